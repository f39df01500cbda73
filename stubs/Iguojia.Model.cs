// Stand-in for the maker's Iguojia.Model and Iguojia.YlbzjjJsqd.model: the transaction models,
// with fields only where a stand-in reads them (lists the UI shows are DataTables).
using System.Collections.Generic;
using System.Data;

namespace Iguojia.Model
{
    public class I9001Model { public Dictionary<string, string> signinoutb; }
    public class I1101Model { public Dictionary<string, string> baseinfo; public DataTable insuinfo; }
    public class I1161Model { public string certno; public string card_sn; }
    public class I1201Model { public DataTable medinsinfo; }
    public class I1901Model { public DataTable list; }
    public class I9102Model { public DataTable data; }
    public class I2001Model { }
    public class I2201Model { public Dictionary<string, string> data; }
    public class I2204Model { }
    public class I2304Model { public Dictionary<string, string> setlinfo; }
    public class I3201Model { public Dictionary<string, string> stmtinfo; }
    public class I5201Model { public DataTable mdtrtinfo; }
    public class I5202Model { public DataTable diseinfo; }
    public class I5203Model { }
    public class I5205Model { public DataTable feedetail; }
    public class I5206Model { public DataTable cuminfo; }
    public class I5301Model { }
    public class I5302Model { }
    public class I5303Model { }
    public class I5304Model { }

    /// <summary>
    /// 人员信息
    /// </summary>
    public class RyxxModel
    {
        public string psn_no;
        public string psn_name;
        public string certno;
        public string insutype;
        public string insuplc_admdvs;
        public decimal balc;
    }

    /// <summary>
    /// 个人账户
    /// </summary>
    public class GrxxModel
    {
        public string psn_name;
        public decimal balc;
    }

    public class InputDataModel<T>
    {
        public T data;
        public InputDataModel(T data) { this.data = data; }
    }

    /// <summary>
    /// 4101 结算清单上传
    /// </summary>
    public class InputDataModel<T1, T2, T3, T4, T5, T6, T7>
    {
        public T1 setlinfo;
        public T2 payinfo;
        public T3 opspdiseinfo;
        public T4 diseinfo;
        public T5 iteminfo;
        public T6 oprninfo;
        public T7 icuinfo;

        public InputDataModel(T1 setlinfo, T2 payinfo, T3 opspdiseinfo, T4 diseinfo, T5 iteminfo, T6 oprninfo, T7 icuinfo)
        {
            this.setlinfo = setlinfo;
            this.payinfo = payinfo;
            this.opspdiseinfo = opspdiseinfo;
            this.diseinfo = diseinfo;
            this.iteminfo = iteminfo;
            this.oprninfo = oprninfo;
            this.icuinfo = icuinfo;
        }
    }
}

namespace Iguojia.YlbzjjJsqd.model
{
    /// <summary>
    /// 医疗保障基金结算清单
    /// </summary>
    public class JsqdModel
    {
        public SetlinfoModel setlinfo;
        public List<PayinfoModel> payinfo = new List<PayinfoModel>();
        public List<OpspdiseinfoModel> opspdiseinfo = new List<OpspdiseinfoModel>();
        public List<DiseinfoModel> diseinfo = new List<DiseinfoModel>();
        public List<IteminfoModel> iteminfo = new List<IteminfoModel>();
        public List<OprninfoModel> oprninfo = new List<OprninfoModel>();
        public List<IcuinfoModel> icuinfo = new List<IcuinfoModel>();
    }

    public class SetlinfoModel
    {
        public object setl_id;
        public object mdtrt_id;
        public object psn_no;
        public object psn_name;
        public object certno;
        public object insutype;
        public object medfee_sumamt;
    }

    public class PayinfoModel
    {
        public string fund_pay_type;
        public object fund_payamt;
    }

    public class OpspdiseinfoModel { }
    public class DiseinfoModel { }
    public class IteminfoModel { }
    public class OprninfoModel { }
    public class IcuinfoModel { }
}
