/*
 * Drives the service query, reconciliation, outpatient settlement and account balance paths
 * through Host. Results are checked against the captured request log, the messages shown and the
 * rows left in GZ_BMAINL. Each test seeds its tables with Host.Sql first, because the code under
 * test reads those tables directly.
 */
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Iguojia.MyForm;
using Xunit;
using ZnDatabaseConnection;
using ZnybInhChongQing.MyClass;

namespace Tests
{
    public class ServiceTests
    {
        [Fact]
        public void ServiceQueryShowsTheRowsOrTheCentresError()
        {
            Host.Click("医保服务查询");
            var form = Host.Opened<Frm医保服务查询>();
            form.Bar.Items.OfType<ToolStripTextBox>().First().Text = "500103199001011234";
            // Index 1 is the query kind that sends transaction 5201. The grid then holds a single
            // row whose psn_no is the ID typed in.
            form.Query.SelectedIndex = 1;
            var log = Host.Log(() => Host.Press(form.Bar.Items, "查询"));
            Assert.Contains("\"infno\":\"5201\"", log);
            Assert.Equal("500103199001011234", ((DataTable)form.Grid.DataSource).Rows.Cast<DataRow>().Single()["psn_no"]);

            // The centre answers this ID with a -1 error. The grid was filled by the previous
            // query, so the null check shows that a failed query clears it rather than leaving
            // stale rows.
            form.Bar.Items.OfType<ToolStripTextBox>().First().Text = "500103000000000000";
            form.Query.SelectedIndex = 0;
            Host.Log(() => Host.Press(form.Bar.Items, "查询"));
            Assert.StartsWith("【医保后台（-1）】", Host.Shown.Single());
            Assert.Null(form.Grid.DataSource);
            form.Close();
        }

        [Fact]
        public void ReconciliationSendsTheTotalsOfTheDaysSettlements()
        {
            // S3 is two days old and must be left out. S1 and S2 give 25+12.5=37.50 in fees,
            // 0+2=2.00 from the fund, 25+10.5=35.50 from the account, and a count of 2.
            Host.Sql("delete from GZ_BMAINL; insert into GZ_BMAINL (setl_id, medfee_sumamt, fund_pay_sumamt, acct_pay, setl_time) values"
                + " ('S1', 25, 0, 25, now()), ('S2', 12.5, 2, 10.5, now()), ('S3', 99, 0, 99, now() - interval 2 day)");
            MenuClass.InZy();
            var form = Host.Opened<Frm医保对账>();
            var log = Host.Log(() => Host.Press(form.Bar.Items, "对账"));
            form.Close();
            Assert.Contains("\"medfee_sumamt\":37.50,\"fund_pay_sumamt\":2.00,\"acct_pay\":35.50,\"fixmedins_setl_cnt\":2}", log);
            Assert.Equal("对账结果：对账平: 2笔, 医疗费用37.50元, 基金支付2.00元, 个人账户35.50元", Host.Shown.Single());
        }

        [Fact]
        public void OutpatientSettlementReturnsThePrescriptionsTotalAndRecordsIt()
        {
            Host.Sql("delete from GZ_BMAINL; delete from mz_cf; delete from mz_cfmx; insert into mz_cf (id, CF_CFH, CF_KS, CF_YS) values (1, 'CF100', '内科', 'D01');"
                + " insert into mz_cfmx (CF_CFH, XMBM, XY_SJ, XY_ZJL) values ('CF100', 'Y002', 12.5, 2), ('CF100', 'Y001', 3.2, 3)");
            var sql = new RunSqlCommon();
            // The amount is price times quantity summed over the detail rows: 12.5×2 + 3.2×3 = 25
            // + 9.6 = 34.6. The same figure lands in the single GZ_BMAINL row, with psn_no
            // P50010001.
            var amount = new HisClass().Imzjs(sql.GetDataTableSql("select * from mz_cf", "mz_cf").Rows[0], sql.GetDataTableSql("select * from mz_cfmx", "mz_cfmx"));
            Assert.Equal(34.6m, amount);
            var row = sql.GetDataTableSql("select * from GZ_BMAINL", "GZ_BMAINL").Rows.Cast<DataRow>().Single();
            Assert.Equal("CF100", row["CF_CFH"]);
            Assert.Equal("P50010001", row["psn_no"]);
            Assert.Equal(34.6m, row["medfee_sumamt"]);
        }

        [Fact]
        public void AccountQueryReturnsThePersonsBalance()
        {
            // This is the same balance the person-info read reports for the card.
            Assert.Equal(1280.50m, new HisClass().QueryGrxx().balc);
        }
    }
}
