/*
 * Checks that the stock windows and the settlement-list window upload their rows. Each case seeds
 * tables, opens the window from its menu entry, presses the upload button and looks for the
 * expected JSON fragment in the log. The constructor resets the shared yp_ypxxb catalogue rows
 * because xUnit creates a new instance for every test. Each case joins its rows to that catalogue
 * for list codes, prescription flags and barcodes.
 */
using System.Linq;
using Iguojia.Jxc;
using Iguojia.YlbzjjJsqd.zy;
using Xunit;
using ZnCommon.MyControl;

namespace Tests
{
    public class UploadTests
    {
        public UploadTests()
        {
            // Y001 is a non-drug and Y002 a prescription drug. That is why the stocktake row for
            // Y001 expects rx_flag "0" and the Y002 rows expect "1".
            Host.Sql("delete from yp_ypxxb; insert into yp_ypxxb values ('Y001', '一次性注射器', 'C0101', '1', '非药品', '6901', 'G01', '重庆医药'),"
                + " ('Y002', '阿莫西林胶囊', 'XJ01', '1', '处方药', '6902', 'G02', '西南药业')");
        }

        /// <summary>
        /// Opens the menu's window and clicks its upload button; returns the log.
        /// </summary>
        private static string Upload<T>(string menu, string button) where T : GridForm
        {
            Host.Click(menu);
            var form = Host.Opened<T>();
            // Only the button press is wrapped, so the returned log holds the upload requests and
            // not the opening of the window.
            var log = Host.Log(() => Host.Press(form.Bar.Items, button));
            form.Close();
            return log;
        }

        /// <summary>
        /// Each case gives the menu entry, the SQL seeding its document tables, and a fragment of
        /// the expected request. Several values come from outside the document rows: list codes and
        /// the barcode from yp_ypxxb, the return's supplier name from the catalogue rather than the
        /// return header, and the sale's doctor fields from gy_ysb. Both sale document numbers come
        /// from mz_cf's id of 7. Prices are expected with four decimals and counts with two.
        /// </summary>
        [Theory]
        [InlineData("商品盘存", "delete from yk_pdzb; delete from yk_pdmx; insert into yk_pdzb values ('PD1', '2026-12-01');"
            + " insert into yk_pdmx values ('PD1', 'Y001', '一次性注射器', 10, 'B01', '2028-06-30')",
            "{\"med_list_codg\":\"C0101\",\"fixmedins_hilist_id\":\"Y001\",\"fixmedins_hilist_name\":\"一次性注射器\",\"rx_flag\":\"0\",\"invdate\":\"2026-12-01\","
            + "\"inv_cnt\":10.00,\"manu_lotnum\":\"B01\",\"fixmedins_bchno\":\"Y001\",\"manu_date\":\"2026-06-30\",\"expy_end\":\"2028-06-30\",\"memo\":\"\"}")]
        [InlineData("商品库存", "delete from yk_kcmx; insert into yk_kcmx values ('Y002', '阿莫西林胶囊', 2.5, 100, '2026-12-01 08:30:00')",
            "{\"med_list_codg\":\"XJ01\",\"inv_chg_type\":\"107\",\"fixmedins_hilist_id\":\"Y002\",\"fixmedins_hilist_name\":\"阿莫西林胶囊\",\"fixmedins_bchno\":\"Y002\","
            + "\"pric\":2.5000,\"cnt\":100.00,\"rx_flag\":\"1\",\"inv_chg_time\":\"2026-12-01 08:30:00\",\"inv_chg_opter_name\":\"张医保\"")]
        [InlineData("商品采购", "delete from yk_rkzb; delete from yk_rkmx; insert into yk_rkzb values ('RK1', 'CG001', '重庆医药', '2026-12-02 09:00:00', '王五');"
            + " insert into yk_rkmx values ('RK1', 'Y002', '阿莫西林胶囊', 'B02', '重庆药业', '国药准字H1', '2026-01-01', '2028-01-01', 2.5, 50)",
            "\"dynt_no\":\"RK1\",\"fixmedins_bchno\":\"Y002\",\"spler_name\":\"重庆医药\",\"spler_pmtno\":\"\",\"manu_lotnum\":\"B02\",\"prodentp_name\":\"重庆药业\","
            + "\"aprvno\":\"国药准字H1\",\"manu_date\":\"2026-01-01\",\"expy_end\":\"2028-01-01\",\"finl_trns_pric\":2.5000,\"purc_retn_cnt\":50.00,\"purc_invo_codg\":\"\","
            + "\"purc_invo_no\":\"CG001\",\"rx_flag\":\"1\",\"purc_retn_stoin_time\":\"2026-12-02 09:00:00\",\"purc_retn_opter_name\":\"王五\",\"prod_geay_flag\":0")]
        [InlineData("商品采购退货", "delete from yk_ckzb; delete from yk_ckmx; insert into yk_ckzb values ('CK1', 'CG001', '2026-12-03 10:00:00', '赵六');"
            + " insert into yk_ckmx values ('CK1', 'Y002', '阿莫西林胶囊', '2026-01-01', '2028-01-01', 2.5, 5)",
            "\"fixmedins_hilist_name\":\"阿莫西林胶囊\",\"fixmedins_bchno\":\"Y002\",\"spler_name\":\"西南药业\",\"spler_pmtno\":\"\",\"manu_date\":\"2026-01-01\","
            + "\"expy_end\":\"2028-01-01\",\"finl_trns_pric\":2.5000,\"purc_retn_cnt\":5.00,\"purc_invo_codg\":\"\",\"purc_invo_no\":\"CG001\",\"rx_flag\":\"1\","
            + "\"purc_retn_stoin_time\":\"2026-12-03 10:00:00\",\"purc_retn_opter_name\":\"赵六\"")]
        [InlineData("商品销售", "delete from mz_cf; delete from mz_cfmx; delete from gy_ysb; insert into gy_ysb values ('D01', '李医生', '内科', 'YS500001');"
            + " insert into mz_cf values (7, 'CF001', '内科', 'D01', '张三', '500103199001011234', '2026-12-04 11:00:00', '');"
            + " insert into mz_cfmx values ('CF001', 'Y002', 'Y002', '阿莫西林胶囊', 'B02', '2026-01-01', '2028-01-01', 12.5, 2)",
            "\"fixmedins_bchno\":\"Y002\",\"prsc_dr_cert_type\":\"1\",\"prsc_dr_certno\":\"YS500001\",\"prsc_dr_name\":\"李医生\",\"phar_cert_type\":\"1\","
            + "\"phar_certno\":\"YS500001\",\"phar_name\":\"李医生\",\"phar_prac_cert_no\":\"YS500001\",\"hi_feesetl_type\":\"0\",\"setl_id\":\"\",\"mdtrt_sn\":\"CF001\","
            + "\"psn_no\":\"-\",\"psn_cert_type\":\"1\",\"certno\":\"500103199001011234\",\"psn_name\":\"张三\",\"manu_lotnum\":\"B02\",\"manu_date\":\"2026-01-01\","
            + "\"expy_end\":\"2028-01-01\",\"rx_flag\":\"1\",\"trdn_flag\":\"1\",\"finl_trns_pric\":12.5000,\"rxno\":\"CF001\",\"rx_circ_flag\":\"0\",\"rtal_docno\":7,"
            + "\"stoout_no\":7,\"bchno\":\"1\",\"drug_trac_codg\":\"-\",\"drug_prod_barc\":\"6902\",\"shelf_posi\":\"-\",\"sel_retn_cnt\":2.00,"
            + "\"sel_retn_time\":\"2026-12-04 11:00:00\",\"sel_retn_opter_name\":\"李医生\",\"memo\":\"\"}")]
        public void StockUploadSendsEachRowsFields(string menu, string rows, string sent)
        {
            // Each case seeds exactly one detail row, so one success and no failures are expected.
            Host.Sql(rows);
            Assert.Contains(sent, Upload<FrmJxc>(menu, "上传"));
            Assert.Equal("上传成功1条，失败0条", Host.Shown.Single());
        }

        [Fact]
        public void SettlementListUploadsTheChosenSettlement()
        {
            Host.Sql("delete from GZ_BMAINL; insert into GZ_BMAINL (setl_id, mdtrt_id, psn_no, psn_name, medfee_sumamt, fund_pay_sumamt, setl_time)"
                + " values ('S1', 'M1', 'P50010001', '张三', 25, 0, now())");
            // The menu caption ends with a space, and the click must match it exactly.
            var log = Upload<Frm医疗保障基金结算清单>("医疗保障基金结算清单 ", "上传结算清单");
            Assert.Contains("\"infno\":\"4101\"", log);
            Assert.Contains("\"input\":{\"setlinfo\":{\"setl_id\":\"S1\",\"mdtrt_id\":\"M1\",\"psn_no\":\"P50010001\",\"psn_name\":\"张三\"", log);
            // A fund payment of 0 is still sent as one payinfo entry, with fund type 310100 and
            // amount 0.00.
            Assert.Contains("\"payinfo\":[{\"fund_pay_type\":\"310100\",\"fund_payamt\":0.00}]", log);
            Assert.Equal("结算清单上传成功", Host.Shown.Single());
        }
    }
}
