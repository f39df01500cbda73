/*
 * Exercises the transaction helpers end to end: reading the card and person, a rejected 1101 call,
 * the password change and the institution lookup. Each test checks the request log and the first
 * message shown.
 */
using Iguojia.Model;
using Xunit;
using ZnybInhChongQing.MyClass;

namespace Tests
{
    public class TransactionTests
    {
        [Fact]
        public void PersonInfoReadsTheCardAndQueriesItsPerson()
        {
            RyxxModel ryxx = null;
            // Reading the person needs two transactions, so both 1161 and 1101 must appear in the
            // log.
            var log = Host.Log(() => ryxx = new HisClass().QueryRyxx());
            Assert.Contains("\"infno\":\"1161\"", log);
            Assert.Contains("\"infno\":\"1101\"", log);
            Assert.Equal("P50010001", ryxx.psn_no);
            Assert.Equal(1280.50m, ryxx.balc);
            Assert.Contains("姓名：张三", Host.Shown[0]);
            Assert.Contains("账户余额：1280.5", Host.Shown[0]);
        }

        [Fact]
        public void RunFailsWithTheCentresErrorAndNoOutput()
        {
            string msgid;
            var m = new I1101Model();
            var ok = true;
            // The centre rejects this ID. Run must return false and set the out model to null,
            // even though it started non-null.
            Host.Log(() => ok = InterfacClass.Run("1101", "", "", new { data = new { certno = "500103000000000000" } }, out msgid, out m));
            Assert.False(ok);
            Assert.Null(m);
            Assert.Contains("【医保后台（-1）】", Host.Shown[0]);
        }

        [Fact]
        public void PasswordChangeSends1163ForTheCard()
        {
            var log = Host.Click("医保卡密码修改");
            Assert.Contains("\"infno\":\"1163\"", log);
            Assert.Contains("\"input\":{\"data\":{\"certno\":\"500103199001011234\",\"card_sn\":\"K50010301\"}}", log);
            Assert.Equal("医保卡密码修改成功", Host.Shown[0]);
        }

        [Fact]
        public void InstitutionInfoShowsWhatTheCentreReturns()
        {
            var log = Host.Click("获取定点医疗机构信息");
            // The request carries an empty institution name. The message pairs the returned code
            // with the name the centre supplied.
            Assert.Contains("\"medinsinfo\":{\"fixmedins_type\":\"1\",\"fixmedins_name\":\"\",\"fixmedins_code\":\"H50010300001\"}", log);
            Assert.Contains("H50010300001 重庆市测试医院", Host.Shown[0]);
        }
    }
}
