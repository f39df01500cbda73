/*
 * Tests the dictionary and catalogue download windows. Each test clears or seeds its table, opens
 * the window from the host's menu, presses 下载 twice and reads the DataTable the grid shows. The
 * row counts after two downloads show that downloading again does not duplicate rows.
 */
using System.Data;
using System.Linq;
using Iguojia.MyForm;
using Xunit;
using ZnDatabaseConnection;

namespace Tests
{
    public class DownloadTests
    {
        /// <summary>
        /// Opens the menu's download window, downloads twice and returns what it lists.
        /// </summary>
        private static DataTable DownloadTwice(string menu)
        {
            Host.Click(menu);
            var form = Host.Opened<Frm医保信息下载>();
            Host.Press(form.Bar.Items, "下载");
            Host.Press(form.Bar.Items, "下载");
            form.Close();
            return (DataTable)form.Grid.DataSource;
        }

        [Fact]
        public void DictionaryDownloadFillsGZ_YBDMB()
        {
            Host.Sql("delete from GZ_YBDMB");
            var rows = DownloadTwice("数据字典下载");
            Assert.Equal(new[] { "310", "390", "11" }, rows.Rows.Cast<DataRow>().Select(r => r["AAA102"]));
            Assert.Equal("职工基本医疗保险", rows.Rows[0]["AAA103"]);
            // Three rows after two downloads means the second download replaced the first.
            Assert.Equal(3, new RunSqlCommon().GetDataTableSql("select * from GZ_YBDMB", "t").Rows.Count);
        }

        [Fact]
        public void CatalogueDownloadReplacesOnlyItsCategory()
        {
            Host.Sql("delete from GZ_YBXM");
            // This row's YKA001 category differs from the downloaded drug catalogue; the total of
            // 3 at 705 is the two downloaded rows plus this one, so it survived.
            Host.Sql("insert into GZ_YBXM (YKA001, YKA002, YKA003) values ('中药饮片', 'T1', '黄芪')");
            var rows = DownloadTwice("西药中成药目录下载");
            Assert.Equal(new[] { "阿莫西林胶囊", "布洛芬缓释胶囊" }, rows.Rows.Cast<DataRow>().Select(r => r["YKA003"]));
            Assert.Equal("XJ01CAA040A001010100001", rows.Rows[0]["YKA002"]);
            Assert.Equal(3, new RunSqlCommon().GetDataTableSql("select * from GZ_YBXM", "t").Rows.Count);
        }
    }
}
