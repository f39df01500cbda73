/*
 * Checks the menu: each entry's caption in order, with separators rendered as "-", and that one
 * entry opens its download window, visible and titled to match.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;
using ZnybInhChongQing.MyFrm;

namespace Tests
{
    public class MenuTests
    {
        [Fact]
        public void AddListsEveryToolInOrderAndOpensTheCatalogueWindow()
        {
            // Separators carry no useful text, so each one is mapped to "-". This keeps the
            // grouping of entries comparable in one joined string.
            var items = Host.Menu().DropDownItems.Cast<ToolStripItem>().Select(i => i is ToolStripSeparator ? "-" : i.Text);
            Assert.Equal("获取人员基本信息,医保卡密码修改,获取定点医疗机构信息,-,数据字典下载,-,药品/诊疗/病种下载,-,西药中成药目录下载,中药饮片目录下载,"
                + "医疗服务项目目录下载,医用耗材目录下载,-,疾病与诊断目录下载,门诊慢特病种目录下载,-,医保收费项目对码,-,医保服务查询,-,"
                + "商品盘存,商品库存,商品采购,商品采购退货,商品销售,医疗保障基金结算清单 ", string.Join(",", items));

            Host.Click("药品/诊疗/病种下载");
            var form = Host.Opened<FrmYpxmDown>();
            Assert.Equal("药品/诊疗/病种下载", form.Text);
            Assert.True(form.Visible);
            form.Close();
        }
    }
}
