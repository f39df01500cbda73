/*
 * Tests the 全部对码上传 button of the 医保收费项目对码 window. Each test seeds yp_ypxxb and GZ_YBXM, clicks the
 * button and checks the 3301 transactions in the log and the single message.
 */
using System.Linq;
using Xunit;
using ZnybInterface.MainFrm;

namespace Tests
{
    public class MappingTests
    {
        /// <summary>
        /// Opens 医保收费项目对码 from the menu and clicks its 全部对码上传; returns the log.
        /// </summary>
        private static string UploadAll()
        {
            Host.Click("医保收费项目对码");
            var form = Host.Opened<FrmYbsfxmdm>();
            // The stub builds Bby with no text, so this checks that opening the window through the
            // menu gave the button its caption.
            Assert.Equal("全部对码上传", form.Bby.Text);
            var log = Host.Log(form.Bby.PerformClick);
            form.Close();
            return log;
        }

        [Fact]
        public void UploadSendsEachMappedItemWithACatalogueRow()
        {
            Host.Sql("delete from yp_ypxxb");
            Host.Sql("delete from GZ_YBXM");
            Host.Sql("insert into GZ_YBXM (YKD110, YKA002, YKA003, AAE030) values ('药品', 'XJ01', '阿莫西林胶囊', '2023-01-01')");
            Host.Sql("insert into yp_ypxxb (YP_XMBM, YP_MC, YP_YPBM, YP_SY) values ('Y001', '阿莫西林', 'XJ01', '1'), ('Y002', '布洛芬', 'XM01', '1'), ('Y003', '维C', 'XJ01', '0')");
            var log = UploadAll();
            // Splitting on the 3301 marker gives one more part than there are occurrences, so one
            // part after Skip(1) means exactly one 3301 was sent. Y001 maps to XJ01, which is in
            // GZ_YBXM, so it is sent. Y002's XM01 has no catalogue row and becomes the one unfound
            // item in the message. Y003, with YP_SY '0', is neither sent nor counted.
            Assert.Single(log.Split(new[] { "\"infno\":\"3301\"" }, 0).Skip(1));
            // The begndate value comes from the catalogue row's AAE030.
            Assert.Contains("{\"data\":[{\"fixmedins_hilist_id\":\"Y001\",\"fixmedins_hilist_name\":\"阿莫西林\",\"list_type\":\"101\",\"med_list_codg\":\"XJ01\",\"begndate\":\"2023-01-01\"", log);
            Assert.Equal("上传完成，1条未找到医保目录或上传失败", Host.Shown.Single());
        }

        [Fact]
        public void UploadWithNoMappedItemSaysSo()
        {
            Host.Sql("delete from yp_ypxxb");
            // An empty YP_YPBM counts as not mapped, so nothing is sent.
            Host.Sql("insert into yp_ypxxb (YP_XMBM, YP_MC, YP_YPBM, YP_SY) values ('Y001', '阿莫西林', '', '1')");
            Assert.DoesNotContain("3301", UploadAll());
            Assert.Equal("未发现对码的记录", Host.Shown.Single());
        }
    }
}
