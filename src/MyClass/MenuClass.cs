/*
 * Builds the insurance tool menu and opens the forms behind it. Add fills a drop-down button with
 * entries grouped by separators, each wired to a private click handler. Most handlers create a
 * form and dock it with LoadMenu.LoadDockForm, passing in InterfacClass.Run delegates, HisClass
 * download methods or JxcClassChongQing upload methods. The item-code mapping handler adds a bulk
 * upload button. That button walks every mapped item, finds its catalogue row and uploads it
 * through HisClass.I3301 while showing progress. Helpers shared across handlers live in static
 * fields set up once.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Iguojia.Model;
using Iguojia.MyClass;
using WeifenLuo.WinFormsUI.Docking;
using ZnCommon.MyDataConnection;
using ZnCommon.ZnClass;
using ZnDatabaseConnection;
using ZnDatabaseConnection.ZnLoading;
using ZnDatabaseConnection.ZnProgressBar;
using ZnybInterface.MainClass;
using ZnybInterface.MainFrm;
using ZnybInhChongQing.MyFrm;
using Iguojia.MyForm;
using Iguojia.YlbzjjJsqd.zy;
using Iguojia.Jxc;

namespace ZnybInhChongQing.MyClass
{
    public class MenuClass
    {
        /// <summary>
        /// Shared by the handlers: HisClass handles person queries, catalogue downloads and the
        /// per-item mapping upload, and RunSqlCommon runs the bulk upload's queries.
        /// </summary>
        private static readonly HisClass _hisClass = new HisClass();
        private static readonly RunSqlCommon _runsqlcommon = new RunSqlCommon();
        private static readonly InterfaceMethod _interfaceMethod;

        static MenuClass()
        {
            // Built with the generic Run delegate for I9001Model; the password and
            // institution-info handlers use it.
            _interfaceMethod = new InterfaceMethod(InterfacClass.Run<I9001Model>);
        }

        /// <summary>
        /// 医保
        /// </summary>
        public static void InZy()
        {
            // The reconciliation form gets five Run delegates. The two non-generic ones resolve to
            // whichever Run overload matches each constructor parameter's delegate type.
            LoadMenu.LoadDockForm(new Frm医保对账(
                    InterfacClass.Run<I3201Model>,
                    InterfacClass.Run<I5203Model>,
                    InterfacClass.Run,
                    InterfacClass.Run,
                    InterfacClass.Run<I9001Model>
                ), "医保对账");
        }

        public static void OutYb(Form[] mdiChildren, DockPanel dockPanel)
        {
        }

        /// <summary>
        /// 添加工具按钮
        /// </summary>
        /// <param name="tsddb"></param>
        /// <param name="mdiChildren"></param>
        /// <param name="dockPanel"></param>
        public static void Add(ToolStripDropDownButton tsddb, Form[] mdiChildren, DockPanel dockPanel)
        {
            // Entries appear in call order and each separator starts a new group, so moving a call
            // moves the item in the menu.
            LoadTools.AddMainTool(tsddb, "获取人员基本信息", B获取人员基本信息_Click);
            LoadTools.AddMainTool(tsddb, "医保卡密码修改", B修改密码_Click_Click);
            LoadTools.AddMainTool(tsddb, "获取定点医疗机构信息", B获取定点医疗机构信息_Click);

            tsddb.DropDownItems.Add(new ToolStripSeparator());
            LoadTools.AddMainTool(tsddb, "数据字典下载", B数据字典下载_Click);
            tsddb.DropDownItems.Add(new ToolStripSeparator());
            LoadTools.AddMainTool(tsddb, "药品/诊疗/病种下载", B药品目录下载_Click);
            tsddb.DropDownItems.Add(new ToolStripSeparator());
            LoadTools.AddMainTool(tsddb, "西药中成药目录下载", B西药中成药目录下载_Click);
            LoadTools.AddMainTool(tsddb, "中药饮片目录下载", B中药饮片目录下载_Click);
            LoadTools.AddMainTool(tsddb, "医疗服务项目目录下载", B医疗服务项目目录下载_Click);
            LoadTools.AddMainTool(tsddb, "医用耗材目录下载", B医用耗材目录下载_Click);
            tsddb.DropDownItems.Add(new ToolStripSeparator());
            LoadTools.AddMainTool(tsddb, "疾病与诊断目录下载", B疾病与诊断目录下载_Click);
            LoadTools.AddMainTool(tsddb, "门诊慢特病种目录下载", B门诊慢特病种目录下载_Click);

            tsddb.DropDownItems.Add(new ToolStripSeparator());
            LoadTools.AddMainTool(tsddb, "医保收费项目对码", B医保收费项目对码_Click);

            tsddb.DropDownItems.Add(new ToolStripSeparator());
            LoadTools.AddMainTool(tsddb, "医保服务查询", B医保服务查询_Click);

            tsddb.DropDownItems.Add(new ToolStripSeparator());
            LoadTools.AddMainTool(tsddb, "商品盘存", B商品盘存_Click);
            LoadTools.AddMainTool(tsddb, "商品库存", B商品库存_Click);
            LoadTools.AddMainTool(tsddb, "商品采购", B商品采购_Click);
            LoadTools.AddMainTool(tsddb, "商品采购退货", B商品采购退货_Click);
            LoadTools.AddMainTool(tsddb, "商品销售", B商品销售_Click);
            LoadTools.AddMainTool(tsddb, "医疗保障基金结算清单 ", B医疗保障基金结算清单_Click);


        }

        private static void B获取人员基本信息_Click(object sender, EventArgs e)
        {
            _hisClass.QueryRyxx();
        }

        private static void B修改密码_Click_Click(object sender, EventArgs e)
        {
            _interfaceMethod.I1163(InterfacClass.Run<I1161Model>);
        }

        private static void B获取定点医疗机构信息_Click(object sender, EventArgs e)
        {
            _interfaceMethod.I1201("1", InterfacClass.Run<I1201Model>);
        }

        private static void B数据字典下载_Click(object sender, EventArgs e)
        {
            // Each catalogue download form gets a caption, a table name, a SQL filter string, the
            // HisClass method that performs the download and an empty last argument; the filter
            // 1=1 matches all rows.
            Frm医保信息下载 t = new Frm医保信息下载
                ("数据字典下载", "GZ_YBDMB", "1=1", _hisClass.I1901, "");
            LoadMenu.LoadDockForm(t, "数据字典下载");
        }

        private static void B药品目录下载_Click(object sender, EventArgs e)
        {
            var t = new FrmYpxmDown();
            LoadMenu.LoadDockForm(t, "药品/诊疗/病种下载");
        }

        private static void B西药中成药目录下载_Click(object sender, EventArgs e)
        {
            // The four downloads into GZ_YBXM differ only in their YKA001 filter text and their
            // HisClass method.
            Frm医保信息下载 t = new Frm医保信息下载
                ("西药中成药目录下载", "GZ_YBXM", "YKA001='西药中成药'", _hisClass.I1301, "");
            LoadMenu.LoadDockForm(t, "西药中成药目录下载");
        }

        private static void B中药饮片目录下载_Click(object sender, EventArgs e)
        {
            Frm医保信息下载 t = new Frm医保信息下载
                ("中药饮片目录下载", "GZ_YBXM", "YKA001='中药饮片'", _hisClass.I1302, "");
            LoadMenu.LoadDockForm(t, "中药饮片目录下载");
        }

        private static void B医疗服务项目目录下载_Click(object sender, EventArgs e)
        {
            Frm医保信息下载 t = new Frm医保信息下载
                ("医疗服务项目目录下载", "GZ_YBXM", "YKA001='医疗服务目'", _hisClass.I1305, "");
            LoadMenu.LoadDockForm(t, "医疗服务项目目录下载");
        }

        private static void B医用耗材目录下载_Click(object sender, EventArgs e)
        {
            Frm医保信息下载 t = new Frm医保信息下载
                ("医用耗材目录下载", "GZ_YBXM", "YKA001='医用耗材'", _hisClass.I1306, "");
            LoadMenu.LoadDockForm(t, "医用耗材目录下载");
        }

        private static void B疾病与诊断目录下载_Click(object sender, EventArgs e)
        {
            Frm医保信息下载 t = new Frm医保信息下载
                ("疾病与诊断目录下载", "GZ_YBICD10", "1=1", _hisClass.I1307, "");
            LoadMenu.LoadDockForm(t, "疾病与诊断目录下载");
        }

        private static void B门诊慢特病种目录下载_Click(object sender, EventArgs e)
        {
            Frm医保信息下载 t = new Frm医保信息下载
                ("门诊慢特病种目录下载", "GZ_YBCYBRYLB", "AKB020='门诊慢特病种'", _hisClass.I1309, "");
            LoadMenu.LoadDockForm(t, "门诊慢特病种目录下载");
        }

        #region 医保收费项目对码
        /// <summary>
        /// Holds the most recently opened mapping form; each click replaces it with a new instance.
        /// </summary>
        private static FrmYbsfxmdm _frmYbsfxmdm;
        private static void B医保收费项目对码_Click(object sender, EventArgs e)
        {

            // NewForm may return null, in which case nothing opens. Otherwise Bby is shown,
            // relabelled and wired to Bby_Click on that new form instance.
            _frmYbsfxmdm = LoadFrmYbsfxmdm.NewForm();
            if (_frmYbsfxmdm == null)
            {
                return;
            }
            _frmYbsfxmdm.Bby.Visible = true;
            _frmYbsfxmdm.Bby.Text = "全部对码上传";
            _frmYbsfxmdm.Bby.Click += Bby_Click;
            LoadMenu.LoadDockForm(_frmYbsfxmdm, "医保收费项目对码");
        }

        private static void Bby_Click(object sender, EventArgs e)
        {
            // Selects items whose YP_SY equals the literal MySql.SqlBit gives for true and whose
            // yp_ypbm is neither null nor empty.
            DataTable dtYpxxb = _runsqlcommon.GetDataTableSql(
                string.Format("select * from yp_ypxxb where  YP_SY ={0} and yp_ypbm is not null and yp_ypbm<>''"
                    , MySql.SqlBit(true)), "yp_ypxxb");
            // The count is held as a decimal so the progress division below is not integer
            // division; an empty result shows a message and stops.
            var d = (decimal)dtYpxxb.Rows.Count;
            if (d == 0)
            {
                ZnGeneral.JbMess("未发现对码的记录");
                return;
            }
            var jd = new MyProgressBar();
            var i = 0; //起始值
            var n = 0; //未上传
            foreach (DataRow dr in dtYpxxb.Rows)
            {
                // Single quotes are doubled for the SQL literal. Only the first matching catalogue
                // row is used; items with no match, or whose upload fails, are counted.
                DataTable dt = _runsqlcommon.GetDataTableSql(string.Format("select * from GZ_YBXM where yka002='{0}'", ZnGeneral.GetValueString(dr["yp_ypbm"]).Replace("'", "''")), "GZ_YBXM");
                if (dt.Rows.Count == 0 || !_hisClass.I3301(dr, dt.Rows[0]))
                {
                    n++;
                }
                i++;
                // With 8 rows, after the third row 3 / 8 * 100 = 37.5, which the cast turns into
                // 37; after the loop the bar is set to 100 regardless.
                jd.PtValue((int)(i / d * 100));
            }
            jd.PtValue(100);
            // n counts items that had no catalogue match or a failed I3301 call. Zero gives a
            // plain success message; otherwise the count is reported.
            ZnGeneral.JbMess(n == 0 ? "上传成功" : string.Format("上传完成，{0}条未找到医保目录或上传失败", n));
        }
        #endregion

        private static void B医保服务查询_Click(object sender, EventArgs e)
        {
            // Six generic Run delegates, each bound to a different output model type, are handed
            // to the query form.
            var t = new Frm医保服务查询(InterfacClass.Run<I1101Model>//参保人员信息查询
                                  , InterfacClass.Run<I5201Model>//查询人员信息
                                  , InterfacClass.Run<I5206Model>//住院费用信息查询
                                  , InterfacClass.Run<I5202Model>//个人账户查询信息
                                  , InterfacClass.Run<I5205Model>//个人对帐查询
                                  , InterfacClass.Run<I9001Model>
                    );
            LoadMenu.LoadDockForm(t, "医保服务查询");
        }

        #region 医疗保障基金结算清单
        private static void B医疗保障基金结算清单_Click(object sender, EventArgs e)
        {
            // The settlement form gets JxcClassChongQing.Ylbzjjjsqd as its upload delegate.
            Frm医疗保障基金结算清单 f = new Frm医疗保障基金结算清单(JxcClassChongQing.Ylbzjjjsqd);
            LoadMenu.LoadDockForm(f, "Frm医疗保障基金结算清单");
        }
        #endregion

        #region 进销存
        /// <summary>
        /// 商品盘存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        static void B商品盘存_Click(object sender, EventArgs e)
        {
            // Each stock-keeping form gets the matching JxcClassChongQing upload method as a
            // delegate and is docked with its class name as the second argument.
            FrmJxc商品盘存 f = new FrmJxc商品盘存(JxcClassChongQing.JxcSppc);
            LoadMenu.LoadDockForm(f, "FrmJxc商品盘存");
        }

        /// <summary>
        /// 商品库存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        static void B商品库存_Click(object sender, EventArgs e)
        {
            FrmJxc商品库存信息 f = new FrmJxc商品库存信息(JxcClassChongQing.JxcSpkc);
            LoadMenu.LoadDockForm(f, "FrmJxc商品库存信息");
        }

        /// <summary>
        /// 商品采购
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        static void B商品采购_Click(object sender, EventArgs e)
        {
            FrmJxc商品采购 f = new FrmJxc商品采购(JxcClassChongQing.JxcSpcg);
            LoadMenu.LoadDockForm(f, "FrmJxc商品采购");
        }

        /// <summary>
        /// 商品采购退货
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        static void B商品采购退货_Click(object sender, EventArgs e)
        {
            FrmJxc商品采购退货 f = new FrmJxc商品采购退货(JxcClassChongQing.JxcSpcgth);
            LoadMenu.LoadDockForm(f, "FrmJxc商品采购退货");
        }

        /// <summary>
        /// 商品销售
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        static void B商品销售_Click(object sender, EventArgs e)
        {
            FrmJxc商品销售 f = new FrmJxc商品销售(JxcClassChongQing.JxcSpXS);
            LoadMenu.LoadDockForm(f, "FrmJxc商品销售");
        }
        #endregion

    }
}
