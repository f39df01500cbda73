// Stand-in for the maker's ZnCommon library (general helpers, Excel reading, the MySql literal
// helper and the MyC1FlexGrid control) and for the enums of the commercial C1 grid that the
// project sets. The grid shows its DataSource in a plain DataGridView.
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ExcelDataReader;
using WeifenLuo.WinFormsUI.Docking;
using ZnDatabaseConnection;

namespace ZnCommon.ZnClass
{
    /// <summary>
    /// 通用方法
    /// </summary>
    public static class ZnGeneral
    {
        /// <summary>
        /// When set (by a test), answers every message instead of a message box: (text, type) -> answer.
        /// </summary>
        public static Func<string, string, bool> Answer;

        /// <summary>
        /// 提示信息; type "yesno" asks and returns whether the user said yes.
        /// </summary>
        public static bool JbMess(string text, string type = "")
        {
            if (Answer != null) return Answer(text, type);
            if (type == "yesno") return MessageBox.Show(text, "提示", MessageBoxButtons.YesNo) == DialogResult.Yes;
            MessageBox.Show(text, "提示");
            return true;
        }

        public static string GetValueString(object value)
        {
            return value == null || value == DBNull.Value ? "" : value.ToString();
        }

        public static DateTime GetValueDateTime(object value)
        {
            DateTime d;
            return value is DateTime ? (DateTime)value : DateTime.TryParse(GetValueString(value), out d) ? d : DateTime.MinValue;
        }

        /// <summary>
        /// length 10: yyyy-MM-dd; 19: yyyy-MM-dd HH:mm:ss; "" when there is no date.
        /// </summary>
        public static string GetDateTimeToString(object value, int length)
        {
            var d = GetValueDateTime(value);
            return d == DateTime.MinValue ? "" : d.ToString("yyyy-MM-dd HH:mm:ss").Substring(0, length);
        }
    }

    public static class ExcelClass
    {
        /// <summary>
        /// Reads the first sheet; its first row gives the column names.
        /// </summary>
        public static DataTable ExcelToDataTable(string file)
        {
            var dt = new DataTable();
            using (var stream = File.OpenRead(file))
            using (var reader = ExcelReaderFactory.CreateReader(stream))
            {
                while (reader.Read())
                {
                    var values = new object[reader.FieldCount];
                    for (var i = 0; i < values.Length; i++) values[i] = reader.GetValue(i);
                    if (dt.Columns.Count == 0)
                        foreach (var v in values) dt.Columns.Add(ZnGeneral.GetValueString(v).Trim());
                    else
                        dt.Rows.Add(values);
                }
            }
            return dt;
        }
    }
}

namespace ZnCommon.MyDataConnection
{
    public static class MySql
    {
        /// <summary>
        /// The literal MariaDB compares a bit flag with.
        /// </summary>
        public static string SqlBit(bool value)
        {
            return value ? "1" : "0";
        }
    }
}

namespace ZnCommon.MyControl
{
    public class HsComboBox
    {
    }

    /// <summary>
    /// The grid: the C1 settings are kept, the rows are shown in a DataGridView.
    /// </summary>
    public class MyC1FlexGrid : UserControl, ISupportInitialize
    {
        private readonly DataGridView _grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false };
        public MyC1FlexGrid() { Controls.Add(_grid); }
        public bool AutoClipboard { get; set; }
        public new C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum BorderStyle { get; set; }
        public C1.Win.C1FlexGrid.ClipboardCopyModeEnum ClipboardCopyMode { get; set; }
        public string ColumnInfo { get; set; }
        public C1.Win.C1FlexGrid.DrawModeEnum DrawMode { get; set; }
        public HsComboBox HsComboBox { get; set; }
        public C1.Win.C1FlexGrid.KeyActionEnum KeyActionEnter { get; set; }
        public C1.Win.C1FlexGrid.KeyActionEnum KeyActionTab { get; set; }
        public C1.Util.Localization.Language Language { get; set; }
        public C1.Win.C1FlexGrid.RowCollection Rows { get; } = new C1.Win.C1FlexGrid.RowCollection();
        public C1.Win.C1FlexGrid.SelectionModeEnum SelectionMode { get; set; }
        public string StyleInfo { get; set; }
        public object DataSource { get { return _grid.DataSource; } set { _grid.DataSource = value; } }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public static class MyC1GridClass
    {
        /// <summary>
        /// 表格初始化: clears what the grid shows.
        /// </summary>
        public static void C1GridCs(MyC1FlexGrid grid)
        {
            grid.DataSource = null;
        }
    }

    /// <summary>
    /// Shared base of the stand-in windows: a toolbar over a grid, on the module's database.
    /// </summary>
    public class GridForm : DockContent
    {
        public readonly ToolStrip Bar = new ToolStrip();
        public readonly DataGridView Grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false };
        protected readonly RunSqlCommon Sql = new RunSqlCommon();

        public GridForm()
        {
            Controls.Add(Grid);
            Controls.Add(Bar);
            Size = new Size(1000, 560);
        }

        protected ToolStripButton Button(string text, EventHandler click)
        {
            var b = new ToolStripButton(text, null, click);
            Bar.Items.Add(b);
            return b;
        }

        protected ToolStripTextBox Box(string label, string text = "")
        {
            var t = new ToolStripTextBox { Text = text };
            t.TextBox.MinimumSize = new Size(140, 0);
            Bar.Items.AddRange(new ToolStripItem[] { new ToolStripLabel(label), t });
            return t;
        }

        protected void List(string sql, params object[] args)
        {
            Grid.DataSource = Sql.GetDataTableSql(sql, "list", args);
        }
    }
}

namespace C1.Win.C1FlexGrid
{
    public enum ClipboardCopyModeEnum { DataOnly }
    public enum DrawModeEnum { OwnerDraw }
    public enum KeyActionEnum { MoveAcross, MoveDown }
    public enum SelectionModeEnum { RowRange }

    public class RowCollection
    {
        public int Count;
        public int DefaultSize;
    }
}

namespace C1.Win.C1FlexGrid.Util.BaseControls
{
    public enum BorderStyleEnum { Light3D }
}

namespace C1.Util.Localization
{
    public enum Language { Chinese }
}
