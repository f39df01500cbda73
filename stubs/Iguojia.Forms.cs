// Stand-in for the maker's Iguojia windows (Iguojia.MyForm, Iguojia.YlbzjjJsqd.zy, Iguojia.Jxc):
// each lists its rows in a grid and runs its job from a toolbar button.
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Iguojia.Model;
using Iguojia.MyClass;
using Iguojia.YlbzjjJsqd.model;
using ZnCommon.MyControl;
using ZnCommon.ZnClass;

namespace Iguojia.MyForm
{
    /// <summary>
    /// Fills a DataTable of the window's table from the insurance centre.
    /// </summary>
    public delegate void DownloadRoutine(ref DataTable dt, string lb);

    /// <summary>
    /// 医保信息下载: lists the rows of table that match filter; 下载 replaces them with the download.
    /// </summary>
    public class Frm医保信息下载 : GridForm
    {
        public Frm医保信息下载(string title, string table, string filter, DownloadRoutine routine, string lb)
        {
            Text = title;
            var sql = "select * from " + table + " where " + filter;
            List(sql);
            Button("下载", (s, e) =>
            {
                var dt = Sql.GetDataTableSql("select * from " + table + " where 1=2", table);
                routine(ref dt, lb);
                if (dt.Rows.Count == 0) return;
                Sql.RunDataDel(table, filter);
                Sql.AppendDataTableAll(dt, table);
                List(sql);
            });
        }
    }

    /// <summary>
    /// 医保服务查询: one of five queries for a person and a date range.
    /// </summary>
    public class Frm医保服务查询 : GridForm
    {
        public readonly ToolStripComboBox Query = new ToolStripComboBox { DropDownStyle = ComboBoxStyle.DropDownList, AutoSize = false, Width = 180 };

        public Frm医保服务查询(RunDelegate<I1101Model> r1101, RunDelegate<I5201Model> r5201, RunDelegate<I5206Model> r5206,
            RunDelegate<I5202Model> r5202, RunDelegate<I5205Model> r5205, RunDelegate<I9001Model> r9001)
        {
            var sign = new SignIn(r9001);
            var no = Box("人员编号/证件号码");
            var begin = Box("开始日期", DateTime.Today.AddMonths(-1).ToString("yyyy-MM-dd"));
            var end = Box("结束日期", DateTime.Today.ToString("yyyy-MM-dd"));
            Query.Items.AddRange(new object[] { "1101 参保人员信息查询", "5201 查询人员信息", "5206 住院费用信息查询", "5202 个人账户查询信息", "5205 个人对帐查询" });
            Query.SelectedIndex = 0;
            Bar.Items.Add(Query);
            var queries = new Func<object, DataTable>[]
            {
                i => Run(r1101, "1101", sign, i, m => m.insuinfo),
                i => Run(r5201, "5201", sign, i, m => m.mdtrtinfo),
                i => Run(r5206, "5206", sign, i, m => m.cuminfo),
                i => Run(r5202, "5202", sign, i, m => m.diseinfo),
                i => Run(r5205, "5205", sign, i, m => m.feedetail)
            };
            Button("查询", (s, e) => Grid.DataSource = queries[Query.SelectedIndex](new
            {
                data = new { psn_no = no.Text, mdtrt_cert_type = "02", mdtrt_cert_no = no.Text, psn_cert_type = "01", certno = no.Text, begntime = begin.Text, endtime = end.Text }
            }));
        }

        private static DataTable Run<T>(RunDelegate<T> run, string infno, SignIn sign, object input, Func<T, DataTable> rows) where T : class
        {
            T m;
            string msgid;
            return run(infno, "", sign.No, input, out msgid, out m) && m != null ? rows(m) : null;
        }
    }

    /// <summary>
    /// 医保对账: totals the settlements in GZ_BMAINL for a date range and sends them (3201).
    /// </summary>
    public class Frm医保对账 : GridForm
    {
        public Frm医保对账(RunDelegate<I3201Model> r3201, RunDelegate<I5203Model> r5203, RunDelegate r1, RunDelegate r2, RunDelegate<I9001Model> r9001)
        {
            var sign = new SignIn(r9001);
            var begin = Box("开始日期", DateTime.Today.ToString("yyyy-MM-dd"));
            var end = Box("结束日期", DateTime.Today.ToString("yyyy-MM-dd"));
            Button("对账", (s, e) =>
            {
                List("select count(*) fixmedins_setl_cnt, ifnull(sum(medfee_sumamt),0) medfee_sumamt, ifnull(sum(fund_pay_sumamt),0) fund_pay_sumamt, ifnull(sum(acct_pay),0) acct_pay"
                     + " from GZ_BMAINL where setl_time>=@p0 and setl_time<date_add(@p1, interval 1 day)", begin.Text, end.Text);
                var t = ((DataTable)Grid.DataSource).Rows[0];
                var input = new
                {
                    data = new
                    {
                        insutype = "310", clr_type = "11", setl_optins = SignIn.Ini("mdtrtarea_admvs"), stmt_begndate = begin.Text, stmt_enddate = end.Text,
                        medfee_sumamt = t["medfee_sumamt"], fund_pay_sumamt = t["fund_pay_sumamt"], acct_pay = t["acct_pay"], fixmedins_setl_cnt = t["fixmedins_setl_cnt"]
                    }
                };
                I3201Model m;
                string msgid;
                if (r3201("3201", "", sign.No, input, out msgid, out m) && m != null)
                    ZnGeneral.JbMess("对账结果：" + m.stmtinfo["stmt_rslt_dscr"]);
            });
        }
    }

    /// <summary>
    /// 门诊前台结算: only its person look-up delegate is used here.
    /// </summary>
    public class Frm门诊前台结算 : Form
    {
        public delegate RyxxModel FuncQueryRyxx();
    }
}

namespace Iguojia.YlbzjjJsqd.zy
{
    /// <summary>
    /// 医疗保障基金结算清单: lists the settlements and uploads the chosen one's list.
    /// </summary>
    public class Frm医疗保障基金结算清单 : GridForm
    {
        public Frm医疗保障基金结算清单(Func<JsqdModel, DataRow, bool> upload)
        {
            List("select * from GZ_BMAINL order by setl_time desc");
            Button("上传结算清单", (s, e) =>
            {
                if (Grid.CurrentRow == null) return;
                var dr = ((DataRowView)Grid.CurrentRow.DataBoundItem).Row;
                var model = new JsqdModel
                {
                    setlinfo = new SetlinfoModel
                    {
                        setl_id = dr["setl_id"], mdtrt_id = dr["mdtrt_id"], psn_no = dr["psn_no"], psn_name = dr["psn_name"],
                        certno = dr["certno"], insutype = dr["insutype"], medfee_sumamt = dr["medfee_sumamt"]
                    }
                };
                model.payinfo.Add(new PayinfoModel { fund_pay_type = "310100", fund_payamt = dr["fund_pay_sumamt"] });
                ZnGeneral.JbMess(upload(model, dr) ? "结算清单上传成功" : "结算清单上传失败");
            });
        }
    }
}

namespace Iguojia.Jxc
{
    /// <summary>
    /// 进销存上传: lists the rows (each detail row with its main row) and uploads each.
    /// </summary>
    public class FrmJxc : GridForm
    {
        public FrmJxc(string sql, Func<DataRow, bool> upload)
        {
            List(sql);
            Button("上传", (s, e) =>
            {
                var rows = ((DataTable)Grid.DataSource).Rows.Cast<DataRow>().ToList();
                var ok = rows.Count(upload);
                ZnGeneral.JbMess(string.Format("上传成功{0}条，失败{1}条", ok, rows.Count - ok));
            });
        }
    }

    public class FrmJxc商品盘存 : FrmJxc
    {
        public FrmJxc商品盘存(Func<DataRow, DataRow, bool> upload)
            : base("select * from yk_pdzb m join yk_pdmx d on d.PD_DH=m.PD_DH", r => upload(r, r)) { }
    }

    public class FrmJxc商品库存信息 : FrmJxc
    {
        public FrmJxc商品库存信息(Func<DataRow, bool> upload) : base("select * from yk_kcmx", upload) { }
    }

    public class FrmJxc商品采购 : FrmJxc
    {
        public FrmJxc商品采购(Func<DataRow, DataRow, bool> upload)
            : base("select * from yk_rkzb m join yk_rkmx d on d.RZ_DJH=m.RZ_DJH", r => upload(r, r)) { }
    }

    public class FrmJxc商品采购退货 : FrmJxc
    {
        public FrmJxc商品采购退货(Func<DataRow, DataRow, bool> upload)
            : base("select * from yk_ckzb m join yk_ckmx d on d.CZ_DJH=m.CZ_DJH", r => upload(r, r)) { }
    }

    public class FrmJxc商品销售 : FrmJxc
    {
        public FrmJxc商品销售(Func<DataRow, DataRow, bool> upload)
            : base("select * from mz_cf m join mz_cfmx d on d.CF_CFH=m.CF_CFH", r => upload(r, r)) { }
    }
}
