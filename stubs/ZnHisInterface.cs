// Stand-in for the maker's ZnHisInterface: the person look-up, the account and the outpatient
// settlement that the host's billing runs through the insurance centre.
using System;
using System.Collections.Generic;
using System.Data;
using Iguojia.Model;
using Iguojia.MyClass;
using Iguojia.MyForm;
using ZnCommon.ZnClass;
using ZnDatabaseConnection;

namespace ZnHisInterface.SfClass
{
    public class HisInterface
    {
        private readonly SignIn _sign;

        public HisInterface(RunDelegate<I9001Model> run9001) { _sign = new SignIn(run9001); }

        /// <summary>
        /// 人员信息: reads the card (1161), then the person by its certificate number (1101).
        /// </summary>
        public RyxxModel QueryRyxx(RunDelegate<I1101Model> r1101, RunDelegate<I1161Model> r1161, RunDelegate<I1161Model> r1161b, RunDelegate<I2001Model> r2001,
            RunDelegate<I5301Model> r5301, RunDelegate<I5302Model> r5302, RunDelegate<I5303Model> r5303, RunDelegate<I5304Model> r5304)
        {
            I1161Model card;
            I1101Model m;
            string msgid;
            if (!r1161("1161", "", _sign.No, new { data = new { } }, out msgid, out card) || card == null) return null;
            var input = new { data = new { mdtrt_cert_type = "02", mdtrt_cert_no = card.certno, card_sn = card.card_sn, psn_cert_type = "01", certno = card.certno } };
            if (!r1101("1101", "", _sign.No, input, out msgid, out m) || m == null) return null;
            var insu = m.insuinfo.Rows[0];
            var ryxx = new RyxxModel
            {
                psn_no = m.baseinfo["psn_no"],
                psn_name = m.baseinfo["psn_name"],
                certno = m.baseinfo["certno"],
                insutype = ZnGeneral.GetValueString(insu["insutype"]),
                insuplc_admdvs = ZnGeneral.GetValueString(insu["insuplc_admdvs"]),
                balc = Convert.ToDecimal(insu["balc"])
            };
            ZnGeneral.JbMess(string.Format("姓名：{0}\r\n证件号码：{1}\r\n险种类型：{2}\r\n账户余额：{3}", ryxx.psn_name, ryxx.certno, ryxx.insutype, ryxx.balc));
            return ryxx;
        }

        /// <summary>
        /// 个人账户
        /// </summary>
        public GrxxModel QueryGrxx(RyxxModel ryxx)
        {
            return ryxx == null ? null : new GrxxModel { psn_name = ryxx.psn_name, balc = ryxx.balc };
        }

        /// <summary>
        /// 门诊结算 of a prescription (mz_cf row, its mz_cfmx rows): 2201 visit, 2204 fees, 2206 and
        /// 2207 settlement, recorded in GZ_BMAINL; jzqbfy is the total the centre settled.
        /// </summary>
        public void IguojiaMzjs(DataRow drCf, DataTable dtMx, out decimal jzqbfy, Frm门诊前台结算.FuncQueryRyxx queryRyxx,
            RunDelegate<I2201Model> r2201, RunDelegate run, RunDelegate<I2204Model> r2204, RunDelegate<I2304Model> r2304)
        {
            jzqbfy = 0;
            var ryxx = queryRyxx();
            if (ryxx == null) return;
            I2201Model visit;
            I2204Model fees;
            I2304Model setl;
            object o;
            string msgid;
            var time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            var mdtrtinfo = new
            {
                ryxx.psn_no, ryxx.insutype, begntime = time, mdtrt_cert_type = "02", mdtrt_cert_no = ryxx.certno,
                ipt_otp_no = drCf["CF_CFH"], dr_name = drCf["CF_YS"], dept_name = drCf["CF_KS"]
            };
            if (!r2201("2201", ryxx.insuplc_admdvs, _sign.No, new { mdtrtinfo }, out msgid, out visit) || visit == null) return;
            var mdtrtId = visit.data["mdtrt_id"];
            var sum = 0m;
            var feedetail = new List<object>();
            foreach (DataRow dr in dtMx.Rows)
            {
                var amount = Math.Round(Convert.ToDecimal(dr["XY_SJ"]) * Convert.ToDecimal(dr["XY_ZJL"]), 2);
                sum += amount;
                feedetail.Add(new
                {
                    feedetl_sn = feedetail.Count + 1, mdtrt_id = mdtrtId, ryxx.psn_no, med_type = "11", fee_ocur_time = time,
                    med_list_codg = JxcClass.GetYpxxbFielValue(dr["XMBM"], "YP_YPBM"), medins_list_codg = dr["XMBM"],
                    det_item_fee_sumamt = amount, cnt = dr["XY_ZJL"], pric = dr["XY_SJ"]
                });
            }
            if (!r2204("2204", ryxx.insuplc_admdvs, _sign.No, new { feedetail }, out msgid, out fees)) return;
            var data = new
            {
                ryxx.psn_no, mdtrt_cert_type = "02", mdtrt_cert_no = ryxx.certno, med_type = "11", medfee_sumamt = sum,
                psn_setlway = "01", mdtrt_id = mdtrtId, chrg_bchno = drCf["CF_CFH"], ryxx.insutype, acct_used_flag = "1"
            };
            if (!run("2206", ryxx.insuplc_admdvs, _sign.No, new { data }, out o, out msgid)
                || !r2304("2207", ryxx.insuplc_admdvs, _sign.No, new { data }, out msgid, out setl) || setl == null) return;

            var sql = new RunSqlCommon();
            var dt = sql.GetDataTableSql("select * from GZ_BMAINL where 1=2", "GZ_BMAINL");
            var row = dt.NewRow();
            foreach (DataColumn c in dt.Columns)
            {
                if (setl.setlinfo.ContainsKey(c.ColumnName)) row[c] = setl.setlinfo[c.ColumnName];
            }
            row["psn_name"] = ryxx.psn_name;
            row["CF_CFH"] = drCf["CF_CFH"];
            dt.Rows.Add(row);
            sql.AppendDataTableAll(dt, "GZ_BMAINL");
            jzqbfy = Convert.ToDecimal(setl.setlinfo["medfee_sumamt"]);
        }
    }
}
