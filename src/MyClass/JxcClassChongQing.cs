/*
 * Uploads stock-keeping records and settlement lists to the insurance interface; the stock-keeping
 * records are inventory counts, stock levels, purchases, purchase returns and sales. Each
 * stock-keeping method reads a detail row and, where needed, a main row. It looks up the item
 * master row through JxcClass.GeDrtYpxxb using the detail's YP_XMBM and fills a typed input model.
 * It then wraps that model in InputDataModel<T> for the matching InterfaceMethod call, passing
 * InterfacClass.Run as the transport. Every method returns the boolean from that call.
 */
using System.Data;
using Iguojia.Model;
using Iguojia.MyClass;
using Iguojia.YlbzjjJsqd.model;
using ZnCommon.ZnClass;
using ZnDatabaseConnection.ZnPub;
using ZnybInhChongQing.Model;
using Ipublic.Iclass;

namespace ZnybInhChongQing.MyClass
{
    public class JxcClassChongQing
    {
        /// <summary>
        /// Created once by the static constructor from the generic Run delegate for I9001Model,
        /// then shared by every upload method.
        /// </summary>
        static readonly InterfaceMethod _interfaceMethod;
        static JxcClassChongQing()
        {
            _interfaceMethod = new InterfaceMethod(InterfacClass.Run<I9001Model>);
        }
        /// <summary>
        /// 商品盘存数据上传
        /// </summary>
        /// <param name="drMain">盘存主表</param>
        /// <param name="drMx">盘存明细表</param>
        /// <returns></returns>
        public static bool JxcSppc(DataRow drMain, DataRow drMx)
        {
            // Item master row matched on the detail's YP_XMBM; it supplies the catalogue code
            // YP_YPBM and the YP_OTC text used below.
            DataRow drYpxxb = JxcClass.GeDrtYpxxb(drMx["YP_XMBM"]);

            // The OTC argument maps YP_OTC so that exactly 非药品 gives "0" and any other value,
            // including empty, gives "1". The production date is derived by subtracting two years
            // from YP_YXQ. YP_XMBM fills two separate positions.
            InputMedicinesModel t = new InputMedicinesModel(
                JxcClass.GetMxValue(drYpxxb, "YP_YPBM")
                , drMx["YP_XMBM"]
                , drMx["YP_MC"]
                , ZnGeneral.GetValueString(drYpxxb["YP_OTC"]) == "非药品" ? "0" : "1"
                , ZnGeneral.GetDateTimeToString(drMain["PD_RQ"], 10)
                , drMx["YP_PDS"]
                , drMx["YP_PH"]
                , drMx["YP_XMBM"]
                , ZnGeneral.GetDateTimeToString(ZnGeneral.GetValueDateTime(drMx["YP_YXQ"]).AddYears(-2), 10)
                , ZnGeneral.GetDateTimeToString(drMx["YP_YXQ"], 10)
                , ""
                );

            return _interfaceMethod.I3501(new InputDataModel<InputMedicinesModel>(t), InterfacClass.Run);
        }

        /// <summary>
        /// 商品库存数据上传
        /// </summary>
        /// <param name="drMx">库存明细表</param>
        /// <returns></returns>
        public static bool JxcSpkc(DataRow drMx)
        {
            DataRow drYpxxb = JxcClass.GeDrtYpxxb(drMx["YP_XMBM"]);

            // The second argument is the fixed code "107". The last named value comes from
            // IniReadN reading key jbrXm in ZnIgdjm.ini. yp_xmbm and YP_XMBM reach the same column
            // because DataRow name lookup falls back to a case-insensitive match.
            InputMedicineInventoryModel t = new InputMedicineInventoryModel(
                JxcClass.GetMxValue(drYpxxb, "YP_YPBM")
                , "107"
                , drMx["YP_XMBM"]
                , drMx["YP_MC"]
                , drMx["yp_xmbm"]
                , drMx["YP_JJ"]
                , drMx["YP_KC"]
                , ZnGeneral.GetValueString(drYpxxb["YP_OTC"]) == "非药品" ? "0" : "1"
                , ZnGeneral.GetDateTimeToString(drMx["RKRQ"], 19)
                , DataPublic._znrw.IniReadN("ZnIgdjm.ini", "jbrXm", "")
                , ""
                , ""
                );

            return _interfaceMethod.I3502(new InputDataModel<InputMedicineInventoryModel>(t), InterfacClass.Run);
        }

        /// <summary>
        /// 商品采购数据上传
        /// </summary>
        /// <param name="drMain">采购主表</param>
        /// <param name="drMx">采购明细表</param>
        /// <returns></returns>
        public static bool JxcSpcg(DataRow drMain, DataRow drMx)
        {
            DataRow drYpxxb = JxcClass.GeDrtYpxxb(drMx["YP_XMBM"]);

            // Order number taken from the main row's RZ_RKDH as a string; it is passed after the
            // blank argument that follows YP_RKSL.
            string cgdxh = ZnGeneral.GetValueString(drMain["RZ_RKDH"]);

            // RZ_GHS, YP_PH, yp_scdw, YP_PZWH and RZ_ZDR go through JxcClass.GetMxValue rather
            // than being passed raw. The dates are formatted with GetDateTimeToString, and the 0
            // near the end is a fixed numeric argument.
            InputMedicinesPurchaseModel t = new InputMedicinesPurchaseModel(
                JxcClass.GetMxValue(drYpxxb, "YP_YPBM")
                , drMx["YP_XMBM"]
                , drMx["YP_MC"]
                , drMain["RZ_DJH"]
                , drMx["YP_XMBM"]
                , JxcClass.GetMxValue(drMain["RZ_GHS"])
                , ""
                , JxcClass.GetMxValue(drMx["YP_PH"])
                , JxcClass.GetMxValue(drMx["yp_scdw"])
                , JxcClass.GetMxValue(drMx["YP_PZWH"])
                , ZnGeneral.GetDateTimeToString(drMx["YP_SCQ"], 10)
                , ZnGeneral.GetDateTimeToString(drMx["YP_YXQ"], 10)
                , drMx["YP_RKJJ"]
                , drMx["YP_RKSL"]
                , ""
                , cgdxh
                , ZnGeneral.GetValueString(drYpxxb["YP_OTC"]) == "非药品" ? "0" : "1"
                , ZnGeneral.GetDateTimeToString(drMain["RZ_RKRQ"], 19)
                , JxcClass.GetMxValue(drMain["RZ_ZDR"])
                , 0
                , ""
                );

            return _interfaceMethod.I3503(new InputDataModel<InputMedicinesPurchaseModel>(t), InterfacClass.Run);
        }

        /// <summary>
        /// 商品采购退货数据上传
        /// </summary>
        /// <param name="drMain">退货主表</param>
        /// <param name="drMx">退货明细表</param>
        /// <returns></returns>
        public static bool JxcSpcgth(DataRow drMain, DataRow drMx)
        {
            // Order number comes from CZ_RKDH. GetGhs is read at index 1 below, so it must return
            // at least two elements or the upload throws IndexOutOfRangeException.
            string cgdxh = ZnGeneral.GetValueString(drMain["CZ_RKDH"]);
            string[] ghs = JxcClass.GetGhs(drMx["YP_XMBM"]);
            DataRow drYpxxb = JxcClass.GeDrtYpxxb(drMx["YP_XMBM"]);

            // The detail columns here use cp_mc and the CP_ prefix, while both the item lookup and
            // the code arguments still use YP_XMBM.
            InputReturnGoodsModel t = new InputReturnGoodsModel(
                JxcClass.GetMxValue(drYpxxb, "YP_YPBM")
                , drMx["YP_XMBM"]
                , drMx["cp_mc"]
                , drMx["YP_XMBM"]
                , ghs[1]
                , ""
                , ZnGeneral.GetDateTimeToString(drMx["CP_SCQ"], 10)
                , ZnGeneral.GetDateTimeToString(drMx["CP_YXQ"], 10)
                , drMx["CP_JJ"]
                , drMx["CP_XDWSL"]
                , ""
                , cgdxh
                , ZnGeneral.GetValueString(drYpxxb["YP_OTC"]) == "非药品" ? "0" : "1"
                , ZnGeneral.GetDateTimeToString(drMain["CZ_CKRQ"], 19)
                , JxcClass.GetMxValue(drMain["CZ_JSR"])
                , ""
                , ""
                );

            return _interfaceMethod.I3504(new InputDataModel<InputReturnGoodsModel>(t), InterfacClass.Run);
        }

        /// <summary>
        /// 商品销售数据上传
        /// </summary>
        /// <param name="drMain">销售主表</param>
        /// <param name="drMx">销售明细表</param>
        /// <returns></returns>
        public static bool JxcSpXS(DataRow drMain, DataRow drMx)
        {
            string cfh = ZnGeneral.GetValueString(drMain["CF_CFH"]);
            string kssj = ZnGeneral.GetValueString(drMain["CF_KS"]).Trim();
            // GetYsbm takes the trimmed CF_KS text and CF_YS. Its result is read at indexes 1 and
            // 3, so it needs at least four elements.
            string[] ysbm = MyPublic.GetYsbm(kssj, ZnGeneral.GetValueString(drMain["CF_YS"]));
            DataRow drYpxxb = JxcClass.GeDrtYpxxb(drMx["YP_XMBM"]);

            // If ysbm[3] is empty, the argument after the two repeated ysbm pairs becomes "-". A
            // blank or whitespace-only BZ gives "0", otherwise "1", and BZ itself is passed next.
            // cfh and the main row id each appear twice, and CF_CFRQ is converted to a DateTime
            // before formatting.
            InputMedicinesSaleModel t = new InputMedicinesSaleModel(
                JxcClass.GetMxValue(drYpxxb, "YP_YPBM")
                , drMx["XMBM"]
                , drMx["xy_ym"]
                , drMx["yp_xmbm"]
                , "1"
                , ysbm[3]
                , ysbm[1]
                , "1"
                , ysbm[3]
                , ysbm[1]
                , string.IsNullOrEmpty(ysbm[3])? "-" : ysbm[3]
                , string.IsNullOrEmpty(ZnGeneral.GetValueString(drMain["BZ"]).Trim()) ? "0" : "1"
                , drMain["BZ"]
                , cfh
                , "-"
                , "1"
                , drMain["CF_SFZ"]
                , drMain["CF_XM"]
                , JxcClass.GetMxValue(drMx["XY_PH"])
                , ZnGeneral.GetDateTimeToString(drMx["XY_SCQ"], 10)
                , ZnGeneral.GetDateTimeToString(drMx["XY_YXQ"], 10)
                , ZnGeneral.GetValueString(drYpxxb["YP_OTC"]) == "非药品" ? "0" : "1"
                , "1"
                , drMx["XY_SJ"], cfh
                , "0"
                , drMain["id"]
                , drMain["id"], "1"
                , "-"
                , JxcClass.GetYpxxbFielValue(drMx["XMBM"], "YP_TM")
                , "-"
                , drMx["XY_ZJL"]
                , ZnGeneral.GetDateTimeToString(ZnGeneral.GetValueDateTime(drMain["CF_CFRQ"]), 19), ysbm[1], ""
                );
            return _interfaceMethod.I3505(new InputDataModel<InputMedicinesSaleModel>(t), InterfacClass.Run);
        }
        /// <summary>
        /// 医保结算清单
        /// </summary>
        /// <param name="model">结算清单</param>
        /// <param name="drGzBmainl"></param>
        /// <returns></returns>
        public static bool Ylbzjjjsqd(JsqdModel model, DataRow drGzBmainl)
        {
            // Passes the model's seven sections in a fixed order: setlinfo, payinfo, opspdiseinfo,
            // diseinfo, iteminfo, oprninfo, icuinfo. The generic type arguments must follow that
            // same order.
            return _interfaceMethod.I4101(new InputDataModel<SetlinfoModel, System.Collections.Generic.List<PayinfoModel>, System.Collections.Generic.List<OpspdiseinfoModel>, System.Collections.Generic.List<DiseinfoModel>, System.Collections.Generic.List<IteminfoModel>, System.Collections.Generic.List<OprninfoModel>, System.Collections.Generic.List<IcuinfoModel>>(model.setlinfo, model.payinfo, model.opspdiseinfo, model.diseinfo, model.iteminfo, model.oprninfo, model.icuinfo), InterfacClass.Run);
        }
    }
}
