/*
 * Tests the catalogue window FrmYpxmDown through the host's menu. Open copies the chosen
 * spreadsheets from the test output's data folder into the catalogue folder beside the test host
 * and opens the window. Press clicks its toolbar buttons by their text. The tests then check the
 * messages Host.Shown collected and the row counts in the shared database, so each test first
 * brings its tables to a known state.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using ZnCommon.MyControl;
using ZnDatabaseConnection;
using ZnybInhChongQing.MyFrm;

namespace Tests
{
    /// <summary>
    /// The window reads its folder beside the running program, here the test host.
    /// </summary>
    public class CatalogueWindowTests : IDisposable
    {
        private static readonly string Dir = Path.Combine(Application.StartupPath, "重庆三大目录");

        /// <summary>
        /// xUnit makes a new instance for each test and disposes it afterwards, so every test
        /// starts without the folder; Open creates it again.
        /// </summary>
        public void Dispose()
        {
            Directory.Delete(Dir, true);
        }

        /// <summary>
        /// Puts the given test spreadsheets into the catalogue folder and opens the window.
        /// </summary>
        private static FrmYpxmDown Open(params string[] files)
        {
            Directory.CreateDirectory(Dir);
            // Removes spreadsheets left by an earlier Open in the same test, so the window sees
            // only the files given this time.
            foreach (var f in Directory.GetFiles(Dir, "*.xlsx")) File.Delete(f);
            // The marker is dropped from the name, so 药品目录缺剂型.xlsx arrives as 药品目录.xlsx and the
            // window reads the faulty sheet under its usual name.
            foreach (var f in files) File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", f), Path.Combine(Dir, f.Replace("缺剂型", "")));
            Host.Click("药品/诊疗/病种下载");
            return Host.Opened<FrmYpxmDown>();
        }

        private static void Press(Form form, string text)
        {
            // Single throws unless the form has exactly one ToolStrip, and Host.Press throws
            // unless exactly one item carries the text.
            Host.Press(form.Controls.OfType<ToolStrip>().Single().Items, text);
        }

        private static int Count(string sql)
        {
            return new RunSqlCommon().GetDataTableSql(sql, "t").Rows.Count;
        }

        [Fact]
        public void ExcelImportReplacesTheCataloguesAndTheGridListsThem()
        {
            var form = Open("病种目录.xlsx", "药品目录.xlsx", "诊疗服务目录.xlsx");
            Press(form, "上传Excel病种/诊疗/药品");
            // A second import runs before the checks, so the three GZ_YBICD10 rows show that the
            // import replaces the rows instead of adding to them.
            Press(form, "上传Excel病种/诊疗/药品");
            Assert.Equal("更新成功！", Host.Shown.Last());
            Assert.Equal(3, Count("select * from GZ_YBICD10"));
            Assert.Equal(1, Count("select * from GZ_YBXM where YKD110='诊疗' and YKA002='001101000010000'"));

            Press(form, "获取药品");
            // The stub grid hands DataSource to its inner DataGridView, so this is the DataTable
            // the window bound.
            var grid = (System.Data.DataTable)form.Controls.OfType<MyC1FlexGrid>().Single().DataSource;
            Assert.Equal(new[] { "阿莫西林胶囊", "布洛芬缓释胶囊" }, grid.Rows.Cast<System.Data.DataRow>().Select(r => r["YKA003"]));
            Assert.Equal("数据获取成功！", Host.Shown.Last());
            form.Close();
        }

        [Fact]
        public void XmlExportThenImportReloadsTheTables()
        {
            var form = Open("病种目录.xlsx", "药品目录.xlsx", "诊疗服务目录.xlsx");
            Press(form, "上传Excel病种/诊疗/药品");
            Press(form, "导出XML格式");
            Assert.Equal("导出成功!", Host.Shown.Last());
            Host.Sql("delete from GZ_YBICD10");
            Host.Sql("delete from GZ_YBXM");
            // Clearing here makes the next assertion cover every message of the XML import, in
            // order.
            Host.Shown.Clear();
            Press(form, "上传Xml病种/诊疗/药品");
            Assert.Equal(new[] { "更新数据库会花费一定时间，请等待完成...", "更新成功！" }, Host.Shown);
            Assert.Equal(2, Count("select * from GZ_YBICD10"));
            Assert.Equal(2, Count("select * from GZ_YBXM where YKD110='药品'"));
            Assert.Equal(1, Count("select * from GZ_YBXM where YKD110='诊疗'"));

            var xml = Path.Combine(Dir, "药品目录.xml");
            // Keeping only the first 200 characters leaves a truncated XML file; the count at 634
            // then shows the failed import kept the two drug rows.
            File.WriteAllText(xml, File.ReadAllText(xml).Substring(0, 200));
            Press(form, "上传Xml病种/诊疗/药品");
            Assert.Equal("更新失败！", Host.Shown.Last());
            Assert.Equal(2, Count("select * from GZ_YBXM where YKD110='药品'"));
            form.Close();
        }

        [Fact]
        public void ExcelImportReportsAMissingFileOrHeader()
        {
            var form = Open("药品目录.xlsx", "诊疗服务目录.xlsx");
            Press(form, "上传Excel病种/诊疗/药品");
            Assert.StartsWith("没有找到病种目录文件：", Host.Shown.Single());
            form.Close();

            // A good import first gives the drug table a known content that the failing import
            // must leave unchanged.
            form = Open("病种目录.xlsx", "药品目录.xlsx", "诊疗服务目录.xlsx");
            Press(form, "上传Excel病种/诊疗/药品");
            form.Close();
            form = Open("病种目录.xlsx", "药品目录缺剂型.xlsx", "诊疗服务目录.xlsx");
            Press(form, "上传Excel病种/诊疗/药品");
            Assert.Equal(new[] { "Excel药品目录不包含标题：剂型", "更新失败！" }, Host.Shown);
            Assert.Equal(2, Count("select * from GZ_YBXM where YKD110='药品'"));

            // The drug sheet now stands in the disease file's place, so it lacks the 病种编码 header.
            // The form is reused because Open would replace the files.
            File.Copy(Path.Combine(Dir, "药品目录.xlsx"), Path.Combine(Dir, "病种目录.xlsx"), true);
            Host.Shown.Clear();
            Press(form, "上传Excel病种/诊疗/药品");
            Assert.Equal("Excel病种目录不包含标题：病种编码", Host.Shown.First());
            Assert.Equal(3, Count("select * from GZ_YBICD10"));
            form.Close();
        }
    }
}
