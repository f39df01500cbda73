// The host's part (stand-in for the hospital system's main window): its insurance drop-down is
// filled by MenuClass.Add; 医保对账 and the outpatient billing calls go to the module.
using System;
using System.Data;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using ZnCommon.ZnClass;
using ZnDatabaseConnection;
using ZnybInhChongQing.MyClass;

namespace Example
{
    /// <summary>
    /// Builds the whole toolbar in the constructor. The prescription list in _cfh is read from
    /// mz_cf only once, there, so prescriptions added later appear only in a new window.
    /// </summary>
    public class MainForm : Form
    {
        private readonly RunSqlCommon _sql = new RunSqlCommon();
        /// <summary>
        /// Editable drop-down of prescription numbers. 门诊结算_Click reads its Text, so a typed number
        /// that is not in the list is looked up too.
        /// </summary>
        private readonly ToolStripComboBox _cfh = new ToolStripComboBox();

        public MainForm()
        {
            Text = "医院信息系统";
            Width = 1000;
            Height = 600;
            var bar = new ToolStrip();
            var yb = new ToolStripDropDownButton("医保");
            bar.Items.Add(yb);
            MenuClass.Add(yb, MdiChildren, new DockPanel());
            bar.Items.Add("医保对账", null, (s, e) => MenuClass.InZy());
            bar.Items.Add(new ToolStripLabel("处方号"));
            bar.Items.Add(_cfh);
            bar.Items.Add("门诊结算", null, 门诊结算_Click);
            bar.Items.Add("个人账户查询", null, (s, e) =>
            {
                var grxx = new HisClass().QueryGrxx();
                if (grxx != null) ZnGeneral.JbMess(grxx.psn_name + " 个人账户余额：" + grxx.balc);
            });
            Controls.Add(bar);
            foreach (DataRow dr in _sql.GetDataTableSql("select CF_CFH from mz_cf order by id", "mz_cf").Rows) _cfh.Items.Add(dr[0]);
        }

        private void 门诊结算_Click(object sender, EventArgs e)
        {
            // An unknown or empty number matches no mz_cf row, and the click returns before it
            // reads the details or calls the module.
            var cf = _sql.GetDataTableSql("select * from mz_cf where CF_CFH=@p0", "mz_cf", _cfh.Text);
            if (cf.Rows.Count == 0) return;
            var mx = _sql.GetDataTableSql("select * from mz_cfmx where CF_CFH=@p0", "mz_cfmx", _cfh.Text);
            // Only the first matching mz_cf row is settled, together with every mz_cfmx row of
            // that prescription number.
            ZnGeneral.JbMess("医保结算金额：" + new HisClass().Imzjs(cf.Rows[0], mx));
        }

        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new MainForm());
        }
    }
}
