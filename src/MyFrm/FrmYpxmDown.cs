/*
 * A docked window that loads three catalogues (disease, drug and treatment) into two database
 * tables and shows or exports them. One path reads three spreadsheets from a fixed folder, checks
 * their headers, copies each usable row into a blank row shaped like the target table, and then
 * deletes the old rows and bulk-appends the new ones. A second path reads three XML files the same
 * way, and the export button writes those XML files from the tables. Drug and treatment rows share
 * GZ_YBXM and are told apart by YKD110, which every delete and view filter matches on. The update
 * methods step the toolbar progress bar as they go.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ZnCommon.MyControl;
using ZnCommon.ZnClass;
using ZnDatabaseConnection;

namespace ZnybInhChongQing.MyFrm
{
    public class FrmYpxmDown : WeifenLuo.WinFormsUI.Docking.DockContent
    {
        private ToolStrip toolStrip1;
        private ToolStripButton B更新Xml;
        private ToolStripProgressBar toolStripProgressBar1;
        private ToolStripButton B获取病种;
        private MyC1FlexGrid myC1FlexGrid1;
        private ToolStripButton B获取药品;
        private ToolStripButton B获取诊疗;
        private ToolStripButton B更新EXCEL;
        private ToolStripButton B导出EXCEL;

        /// <summary>
        /// The one helper used for every query, delete and bulk append in this form.
        /// </summary>
        private readonly RunSqlCommon _runsql = new RunSqlCommon();

        /// <summary>
        /// The three .xlsx paths, all under the startup folder, feed the Excel update and are
        /// checked before it starts.
        /// </summary>
        private readonly string _fileBz = Application.StartupPath + "\\重庆三大目录\\病种目录.xlsx";

        private readonly string _fileYp = Application.StartupPath + "\\重庆三大目录\\药品目录.xlsx";

        private readonly string _fileZl = Application.StartupPath + "\\重庆三大目录\\诊疗服务目录.xlsx";

        /// <summary>
        /// The three .xml paths are written by the export and read back by the XML update.
        /// </summary>
        private readonly string _fileBzXml = Application.StartupPath + "\\重庆三大目录\\病种目录.xml";

        private readonly string _fileYpXml = Application.StartupPath + "\\重庆三大目录\\药品目录.xml";

        private readonly string _fileZlXml = Application.StartupPath + "\\重庆三大目录\\诊疗服务目录.xml";

        private IContainer components = null;

        public FrmYpxmDown()
        {
            InitializeComponent();
        }

        private void Form1_Load(object sender, EventArgs e)
        {
        }

        #region 更新

        /// <summary>
        /// When every step succeeds, the bar goes 0, then 15 (added inside UpXml), set to 30, 45,
        /// set to 70, 85, set to 100, and back to 0. A false skips the later loads but still
        /// reaches the fixed 30 and 100 steps.
        /// </summary>
        private void B更新Xml_Click(object sender, EventArgs e)
        {
            toolStripProgressBar1.Value = 0;

            // Declining the prompt returns with the bar at 0 and no table touched.
            if (ZnGeneral.JbMess("更新数据库会花费一定时间，请等待完成...", "yesno") == false) return;

            // An empty filter makes UpXml clear the whole disease table before appending.
            var t = UpXml("GZ_YBICD10", "", _fileBzXml);

            toolStripProgressBar1.Value = 30;

            if (t)
            {
                // This filter matches null or '诊疗' but not an empty YKD110, whereas UpZl's filter
                // also matches ''.
                t = UpXml("GZ_YBXM", "YKD110 is null or YKD110='诊疗'", _fileZlXml);
                toolStripProgressBar1.Value = 70;
            }

            // Drugs load last and only if the treatment load returned true.
            if (t) t = UpXml("GZ_YBXM", "YKD110 is null or YKD110='药品'", _fileYpXml);
            toolStripProgressBar1.Value = 100;

            if (t)
                ZnGeneral.JbMess("更新成功！");
            else
                ZnGeneral.JbMess("更新失败！");

            toolStripProgressBar1.Value = 0;
        }

        /// <summary>
        /// Returns false when the file is missing or cannot be read or inserted. The rows are
        /// deleted only once the file has been read, so a missing or unreadable file deletes
        /// nothing.
        /// </summary>
        private bool UpXml(string table, string where, string file)
        {
            if (!File.Exists(file))
            {
                ZnGeneral.JbMess("没有找到文件：" + file);
                return false;
            }

            try
            {
                // The condition 1=2 returns no rows, which gives an empty table whose columns
                // match the database table, so ReadXml fills rows against that schema.
                var dtData = _runsql.GetDataTableSql("select * from " + table + " where 1=2", table);
                dtData.ReadXml(file);

                if (string.IsNullOrEmpty(where))
                {
                    _runsql.RunDataDel(table);
                }
                else
                {
                    _runsql.RunDataDel(table, where);
                }

                // Adds 15 per call, which gives the 15, 45 and 85 values between the handler's
                // fixed steps.
                toolStripProgressBar1.Value += 15;
                _runsql.AppendDataTableAll(dtData, table);
                return true;
            }
            catch (Exception ex)
            {
                // The full exception text is shown. An exception from AppendDataTableAll arrives
                // after RunDataDel has already run.
                ZnGeneral.JbMess(ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Splits the comma list and trims each name, so spaces after commas do no harm. It stops
        /// at the first header the sheet lacks and names it after the ts prefix.
        /// </summary>
        private bool CheckFiels(DataTable dtExcel, string fiels, string ts)
        {
            foreach (var s in fiels.Split(new[] { ',' }))
            {
                if (!dtExcel.Columns.Contains(s.Trim()))
                {
                    ZnGeneral.JbMess(ts + "不包含标题：" + s.Trim());
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// The whole disease table is deleted only once the spreadsheet has been read and checked.
        /// If the header check or the read fails, the table is kept and the method returns false.
        /// Each successful call adds 33 to the progress bar.
        /// </summary>
        private bool UpBz()
        {
            try
            {
                toolStripProgressBar1.Value += 10;
                var dtData = _runsql.GetDataTableSql("select * from GZ_YBICD10 where 1=2", "GZ_YBICD10");
                var dtExcel = ExcelClass.ExcelToDataTable(_fileBz);

                // All eight headers must be present, and the row loop then reads them by name
                // through GetValue.
                string bt = "病种编码,病种名称,助记码,病种分类,居民病种分类,开始时间,终止时间,国家病种分类";
                if (!CheckFiels(dtExcel, bt, "Excel病种目录")) return false;

                toolStripProgressBar1.Value += 10;

                // IDs start at 0 on every call and increase only for kept rows. If the second
                // sheet row has no name, the third row takes ID 1.
                int i = 0;
                foreach (DataRow dr in dtExcel.Rows)
                {
                    string zds = GetValue(dr, "病种编码");
                    string zdn = GetValue(dr, "病种名称");
                    // A row with an empty code or name is skipped silently and does not count
                    // toward the ID.
                    if (string.IsNullOrEmpty(zds) || string.IsNullOrEmpty(zdn)) continue;
                    var dr_zl = dtData.NewRow();
                    dr_zl["ID"] = i++;
                    dr_zl["YKE120"] = zds;
                    dr_zl["AKA123"] = GetValue(dr, "居民病种分类");
                    dr_zl["YKE121"] = zdn;
                    dr_zl["YKA260"] = GetValue(dr, "助记码");
                    dr_zl["AAE030"] = GetValue(dr, "开始时间");
                    dr_zl["AAE031"] = GetValue(dr, "终止时间");
                    dr_zl["AKA122"] = GetValue(dr, "病种分类");
                    dr_zl["AAE013"] = GetValue(dr, "国家病种分类");
                    dtData.Rows.Add(dr_zl);
                }

                toolStripProgressBar1.Value += 3;

                // The whole table is cleared and then refilled from dtData.
                _runsql.RunDataDel("GZ_YBICD10");
                _runsql.AppendDataTableAll(dtData, "GZ_YBICD10");
                toolStripProgressBar1.Value += 10;
                return true;
            }
            catch (Exception ex)
            {
                ZnGeneral.JbMess(ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Works like UpBz but for drugs. 国家目录代码, not 药品编码, is the required key, and 药品编码 goes into
        /// YAE036. Every row is tagged YKD110='药品', and the call adds 33 to the bar.
        /// </summary>
        private bool UpYp()
        {
            try
            {
                toolStripProgressBar1.Value += 10;
                var dtData = _runsql.GetDataTableSql("select * from GZ_YBXM where 1=2", "GZ_YBXM");
                var dtExcel = ExcelClass.ExcelToDataTable(_fileYp);

                string bt = "医保流水号,药品编码,药品名称,助记码,医疗费用等级,特批价,医疗标准价,规格,药品厂家,国家目录代码,备注,剂型,批准文号,药品本位码,变更时间,终止时间,经办时间";
                if (!CheckFiels(dtExcel, bt, "Excel药品目录")) return false;

                toolStripProgressBar1.Value += 10;

                int i = 0;
                foreach (DataRow dr in dtExcel.Rows)
                {
                    string zds = GetValue(dr, "国家目录代码");
                    string zdn = GetValue(dr, "药品名称");

                    if (string.IsNullOrEmpty(zds) || string.IsNullOrEmpty(zdn)) continue;
                    var dr_zl = dtData.NewRow();
                    // The numbering restarts at 0 here and again in UpZl, so drug and treatment
                    // rows in GZ_YBXM can carry the same ID.
                    dr_zl["ID"] = i++;
                    dr_zl["AAALSH"] = GetValue(dr, "医保流水号");
                    dr_zl["YKD110"] = "药品";
                    dr_zl["YKA002"] = zds;
                    dr_zl["YKA003"] = zdn;
                    dr_zl["YKA389"] = GetValue(dr, "助记码");
                    dr_zl["AKA074"] = GetValue(dr, "规格");
                    dr_zl["AKA101"] = GetValue(dr, "医疗费用等级");
                    dr_zl["YKA829"] = GetValue(dr, "特批价");
                    dr_zl["YKA430"] = GetValue(dr, "医疗标准价");
                    dr_zl["AKA070"] = GetValue(dr, "剂型");
                    dr_zl["YKA601"] = GetValue(dr, "药品厂家");

                    // 经办时间 goes to AAE030 and 变更时间 to AAE031, while 终止时间 goes to YKA606.
                    dr_zl["AAE030"] = GetValue(dr, "经办时间");
                    dr_zl["AAE031"] = GetValue(dr, "变更时间");
                    dr_zl["YAE036"] = GetValue(dr, "药品编码");
                    dr_zl["YKA007"] = GetValue(dr, "批准文号");
                    dr_zl["YKA459"] = GetValue(dr, "药品本位码");
                    dr_zl["YKA606"] = GetValue(dr, "终止时间");
                    dr_zl["YKL824"] = GetValue(dr, "备注");
                    dtData.Rows.Add(dr_zl);
                }

                toolStripProgressBar1.Value += 3;

                // Removes drug rows and untagged rows (null or ''), which leaves treatment rows in
                // the shared table.
                _runsql.RunDataDel("GZ_YBXM", "YKD110 is null or YKD110='' or YKD110='药品'");
                _runsql.AppendDataTableAll(dtData, "GZ_YBXM");
                toolStripProgressBar1.Value += 10;
                return true;
            }
            catch (Exception ex)
            {
                ZnGeneral.JbMess(ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Works like UpYp for treatment items: it reads 单位 into YKA295 and 项目编码 into YAE036, tags
        /// every row '诊疗', and skips the drug-only columns.
        /// </summary>
        private bool UpZl()
        {
            try
            {
                toolStripProgressBar1.Value += 10;
                var dtData = _runsql.GetDataTableSql("select * from GZ_YBXM where 1=2", "GZ_YBXM");
                var dtExcel = ExcelClass.ExcelToDataTable(_fileZl);

                string bt = "医保流水号,项目编码,项目名称,助记码,医疗费用等级,医疗标准价,单位,国家目录代码,备注,变更时间,终止时间,经办时间";
                if (!CheckFiels(dtExcel, bt, "Excel诊疗服务目录")) return false;

                toolStripProgressBar1.Value += 10;

                int i = 0;
                foreach (DataRow dr in dtExcel.Rows)
                {
                    string zds = GetValue(dr, "国家目录代码");
                    string zdn = GetValue(dr, "项目名称");

                    if (string.IsNullOrEmpty(zds) || string.IsNullOrEmpty(zdn)) continue;

                    var dr_zl = dtData.NewRow();
                    dr_zl["ID"] = i++;
                    dr_zl["AAALSH"] = GetValue(dr, "医保流水号");
                    dr_zl["YKD110"] = "诊疗";
                    dr_zl["YKA002"] = zds;
                    dr_zl["YKA003"] = zdn;
                    dr_zl["YKA389"] = GetValue(dr, "助记码");
                    dr_zl["YKA295"] = GetValue(dr, "单位");
                    dr_zl["AKA101"] = GetValue(dr, "医疗费用等级");
                    dr_zl["YKA430"] = GetValue(dr, "医疗标准价");
                    dr_zl["AAE030"] = GetValue(dr, "经办时间");
                    dr_zl["AAE031"] = GetValue(dr, "变更时间");
                    dr_zl["YAE036"] = GetValue(dr, "项目编码");
                    dr_zl["YKA606"] = GetValue(dr, "终止时间");
                    dr_zl["YKL824"] = GetValue(dr, "备注");
                    dtData.Rows.Add(dr_zl);
                }

                toolStripProgressBar1.Value += 3;

                // Untagged rows are also removed here. Drug rows that UpYp has just loaded carry
                // '药品' and stay.
                _runsql.RunDataDel("GZ_YBXM", "YKD110 is null or YKD110='' or  YKD110='诊疗'");
                _runsql.AppendDataTableAll(dtData, "GZ_YBXM");
                toolStripProgressBar1.Value += 10;
                return true;
            }
            catch (Exception ex)
            {
                ZnGeneral.JbMess(ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Returns the trimmed string of the named column, or "" when the sheet lacks it, so a
        /// missing optional column never throws.
        /// </summary>
        private string GetValue(DataRow dr, string fiel)
        {
            if (dr.Table.Columns.Contains(fiel))
                return ZnGeneral.GetValueString(dr[fiel]).Trim();
            File.AppendAllText("d:\\1.txt", fiel + "\r\n");
            return "";
        }

        #endregion 更新

        private void B获取病种_Click(object sender, EventArgs e)
        {
            GetTable("GZ_YBICD10");
        }

        private void B获取药品_Click(object sender, EventArgs e)
        {
            GetTable("GZ_YBXM", "where YKD110='药品'");
        }

        private void B获取诊疗_Click(object sender, EventArgs e)
        {
            GetTable("GZ_YBXM", "where YKD110='诊疗'");
        }

        /// <summary>
        /// The where argument must contain its own "where" keyword, and the default "" loads the
        /// whole table. The grid is reset by C1GridCs before the new table is bound.
        /// </summary>
        private void GetTable(string table, string where = "")
        {
            MyC1GridClass.C1GridCs(myC1FlexGrid1);
            var dtData = _runsql.GetDataTableSql("select * from " + table + " " + where, table);

            myC1FlexGrid1.DataSource = dtData;
            ZnGeneral.JbMess("数据获取成功！");
        }
        #region 获取原本的业务流程

        /// <summary>
        /// All three files are checked before any load, so a missing file leaves every table as it
        /// was. A later failure does not undo earlier loads: if UpYp fails, the disease table has
        /// already been replaced. Three successes take the bar to 3 × 33 = 99, below the bar's 100
        /// maximum, before it is reset.
        /// </summary>
        private void B更新EXCEL_Click_1(object sender, EventArgs e)
        {
            if (!File.Exists(_fileBz))
            {
                ZnGeneral.JbMess("没有找到病种目录文件：" + _fileBz);
                return;
            }

            if (!File.Exists(_fileYp))
            {
                ZnGeneral.JbMess("没有找到药品目录文件：" + _fileYp);
                return;
            }

            if (!File.Exists(_fileZl))
            {
                ZnGeneral.JbMess("没有找到诊疗目录文件：" + _fileZl);
                return;
            }
            toolStripProgressBar1.Value = 0;
            var t = UpBz();
            if (t) t = UpYp();
            if (t) t = UpZl();

            toolStripProgressBar1.Value = 0;
            if (t)
                ZnGeneral.JbMess("更新成功！");
            else
                ZnGeneral.JbMess("更新失败！");
        }

        #endregion

        /// <summary>
        /// The files are written one after another. An exception from any write stops the rest and
        /// the success message.
        /// </summary>
        private void B导出EXCEL_Click(object sender, EventArgs e)
        {
            // Only disease rows whose AAE013 is '1' or '3' are exported, but the XML update later
            // clears the whole disease table and loads just these.
            ToFile("GZ_YBICD10", " where AAE013='1' or AAE013='3'", _fileBzXml);
            ToFile("GZ_YBXM", "where YKD110='药品'", _fileYpXml);
            ToFile("GZ_YBXM", "where YKD110='诊疗'", _fileZlXml);
            ZnGeneral.JbMess("导出成功!");
        }

        private void ToFile(string table, string where, string file)
        {
            var dtData = _runsql.GetDataTableSql("select * from " + table + " " + where, table);
            // WriteXml writes data without a schema. UpXml reads it back into a table whose schema
            // comes from the database.
            dtData.WriteXml(file);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the toolbar and grid and hooks each button's Click and the form's Load. The
        /// toolbar order is Excel update, XML export, XML update, progress bar, and then the three
        /// view buttons.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(FrmYpxmDown));
            toolStrip1 = new ToolStrip();
            B更新EXCEL = new ToolStripButton();
            B导出EXCEL = new ToolStripButton();
            B更新Xml = new ToolStripButton();
            toolStripProgressBar1 = new ToolStripProgressBar();
            B获取病种 = new ToolStripButton();
            B获取药品 = new ToolStripButton();
            B获取诊疗 = new ToolStripButton();
            myC1FlexGrid1 = new MyC1FlexGrid();
            toolStrip1.SuspendLayout();
            ((ISupportInitialize)myC1FlexGrid1).BeginInit();
            SuspendLayout();

            toolStrip1.BackColor = Color.FromArgb(223, 237, 255);
            toolStrip1.GripStyle = ToolStripGripStyle.Hidden;
            toolStrip1.Items.AddRange(new ToolStripItem[] { B更新EXCEL, B导出EXCEL, B更新Xml, toolStripProgressBar1, B获取病种, B获取药品, B获取诊疗 });
            toolStrip1.Location = new Point(0, 0);
            toolStrip1.Name = "toolStrip1";
            toolStrip1.Size = new Size(1182, 38);
            toolStrip1.TabIndex = 1;
            toolStrip1.Text = "toolStrip1";

            B更新EXCEL.Image = Properties.Resources.jb233;
            B更新EXCEL.ImageTransparentColor = Color.Magenta;
            B更新EXCEL.Name = "B更新EXCEL";
            B更新EXCEL.Size = new Size(163, 35);
            B更新EXCEL.Text = "上传Excel病种/诊疗/药品";
            B更新EXCEL.Click += B更新EXCEL_Click_1;

            B导出EXCEL.Image = Properties.Resources.jb233;
            B导出EXCEL.ImageTransparentColor = Color.Magenta;
            B导出EXCEL.Name = "B导出EXCEL";
            B导出EXCEL.Size = new Size(102, 35);
            B导出EXCEL.Text = "导出XML格式";
            B导出EXCEL.ToolTipText = "导出XML";
            B导出EXCEL.Click += B导出EXCEL_Click;

            B更新Xml.Image = Properties.Resources.jb233;
            B更新Xml.ImageTransparentColor = Color.Magenta;
            B更新Xml.Margin = new Padding(5);
            B更新Xml.Name = "B更新Xml";
            B更新Xml.Size = new Size(156, 28);
            B更新Xml.Text = "上传Xml病种/诊疗/药品";
            B更新Xml.Click += B更新Xml_Click;

            toolStripProgressBar1.Margin = new Padding(5);
            toolStripProgressBar1.Name = "toolStripProgressBar1";
            toolStripProgressBar1.Size = new Size(400, 28);

            B获取病种.Image = Properties.Resources.ajb121;
            B获取病种.ImageTransparentColor = Color.Magenta;
            B获取病种.Margin = new Padding(5);
            B获取病种.Name = "B获取病种";
            B获取病种.Size = new Size(76, 28);
            B获取病种.Text = "获取病种";
            B获取病种.ToolTipText = "获取病种";
            B获取病种.Click += B获取病种_Click;

            B获取药品.Image = Properties.Resources.ajb121;
            B获取药品.ImageTransparentColor = Color.Magenta;
            B获取药品.Margin = new Padding(5);
            B获取药品.Name = "B获取药品";
            B获取药品.Size = new Size(76, 28);
            B获取药品.Text = "获取药品";
            B获取药品.ToolTipText = "获取药品";
            B获取药品.Click += B获取药品_Click;

            B获取诊疗.Image = Properties.Resources.ajb121;
            B获取诊疗.ImageTransparentColor = Color.Magenta;
            B获取诊疗.Margin = new Padding(5);
            B获取诊疗.Name = "B获取诊疗";
            B获取诊疗.Size = new Size(76, 28);
            B获取诊疗.Text = "获取诊疗";
            B获取诊疗.ToolTipText = "获取诊疗";
            B获取诊疗.Click += B获取诊疗_Click;

            myC1FlexGrid1.AutoClipboard = true;
            myC1FlexGrid1.BackColor = Color.White;
            myC1FlexGrid1.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.Light3D;
            myC1FlexGrid1.ClipboardCopyMode = C1.Win.C1FlexGrid.ClipboardCopyModeEnum.DataOnly;
            myC1FlexGrid1.ColumnInfo = "1,1,0,0,0,100,Columns:0{Width:40;}\t";
            myC1FlexGrid1.Dock = DockStyle.Fill;
            myC1FlexGrid1.DrawMode = C1.Win.C1FlexGrid.DrawModeEnum.OwnerDraw;
            myC1FlexGrid1.Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, 134);
            myC1FlexGrid1.ForeColor = Color.Black;
            myC1FlexGrid1.HsComboBox = null;
            myC1FlexGrid1.KeyActionEnter = C1.Win.C1FlexGrid.KeyActionEnum.MoveAcross;
            myC1FlexGrid1.KeyActionTab = C1.Win.C1FlexGrid.KeyActionEnum.MoveDown;
            myC1FlexGrid1.Language = C1.Util.Localization.Language.Chinese;
            myC1FlexGrid1.Location = new Point(0, 38);
            myC1FlexGrid1.Name = "myC1FlexGrid1";
            myC1FlexGrid1.Rows.Count = 3;
            myC1FlexGrid1.Rows.DefaultSize = 20;
            myC1FlexGrid1.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.RowRange;
            myC1FlexGrid1.Size = new Size(1182, 511);
            myC1FlexGrid1.StyleInfo = resources.GetString("myC1FlexGrid1.StyleInfo");
            myC1FlexGrid1.TabIndex = 2;

            AutoScaleMode = AutoScaleMode.None;
            ClientSize = new Size(1182, 549);
            Controls.Add(myC1FlexGrid1);
            Controls.Add(toolStrip1);
            Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, 134);
            Name = "FrmYpxmDown";
            Text = "药品/诊疗/病种下载";
            Load += Form1_Load;
            toolStrip1.ResumeLayout(false);
            toolStrip1.PerformLayout();
            ((ISupportInitialize)myC1FlexGrid1).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
