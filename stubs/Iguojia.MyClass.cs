// Stand-in for the maker's Iguojia.MyClass: the transaction runner delegates, the sign-in, the
// transactions the module sends (InterfaceMethod) and the item look-ups in yp_ypxxb (JxcClass).
using System;
using System.Data;
using System.Linq;
using Newtonsoft.Json.Linq;
using ZnCommon.ZnClass;
using ZnDatabaseConnection;
using ZnDatabaseConnection.ZnPub;
using Iguojia.Model;

namespace Iguojia.MyClass
{
    /// <summary>
    /// Sends one transaction; the reply's output comes back as T.
    /// </summary>
    public delegate bool RunDelegate<T>(string infno, string insuplc_admdvs, string sign_no, object input, out string msgid, out T t);

    /// <summary>
    /// Sends one transaction; the reply's output comes back untyped.
    /// </summary>
    public delegate bool RunDelegate(string infno, string insuplc_admdvs, string sign_no, object input, out object outData, out string msgid);

    /// <summary>
    /// 签到 (9001): signs in once through the runner it is given and keeps the sign_no.
    /// </summary>
    public class SignIn
    {
        private readonly RunDelegate<I9001Model> _run;
        private string _no;

        public SignIn(RunDelegate<I9001Model> run) { _run = run; }

        public string No
        {
            get
            {
                I9001Model m;
                string msgid;
                if (_no == null && _run("9001", "", "", new { signIn = new { opter_no = Ini("opter"), mac = "", ip = "127.0.0.1" } }, out msgid, out m) && m != null)
                    _no = m.signinoutb["sign_no"];
                return _no ?? "";
            }
        }

        public static string Ini(string key)
        {
            return DataPublic._znrw.IniReadN("ZnIgdjm.ini", key, "");
        }
    }

    public class InterfaceMethod
    {
        private readonly SignIn _sign;

        public InterfaceMethod(RunDelegate<I9001Model> run9001) { _sign = new SignIn(run9001); }

        /// <summary>
        /// 字典下载 into GZ_YBDMB rows.
        /// </summary>
        public void I1901(ref DataTable dt, RunDelegate<I1901Model> run)
        {
            I1901Model m;
            string msgid;
            if (run("1901", "", _sign.No, new { data = new { type = "", parentValue = "", admdvs = "", date = "", vali_flag = "1" } }, out msgid, out m) && m != null)
                Fill(dt, m.list, null, null, "AAA100", "type", "AAA102", "value", "AAA103", "label");
        }

        public void I1301(ref DataTable dt, RunDelegate<I9102Model> run9102, RunDelegate run)
        {
            Download("1301", dt, run9102, run, "YKA001", "西药中成药", "YKA002", "med_list_codg", "YKA003", "drug_genname");
        }

        public void I1302(ref DataTable dt, RunDelegate<I9102Model> run9102, RunDelegate run)
        {
            Download("1302", dt, run9102, run, "YKA001", "中药饮片", "YKA002", "med_list_codg", "YKA003", "tcmherb_name");
        }

        public void I1305(ref DataTable dt, RunDelegate<I9102Model> run9102, RunDelegate run)
        {
            Download("1305", dt, run9102, run, "YKA001", "医疗服务目", "YKA002", "med_list_codg", "YKA003", "medsrvc_name");
        }

        public void I1306(ref DataTable dt, RunDelegate<I9102Model> run9102, RunDelegate run)
        {
            Download("1306", dt, run9102, run, "YKA001", "医用耗材", "YKA002", "med_list_codg", "YKA003", "mcs_name");
        }

        public void I1307(ref DataTable dt, RunDelegate<I9102Model> run9102, RunDelegate run)
        {
            Download("1307", dt, run9102, run, null, null, "YKE120", "diag_code", "YKE121", "diag_name");
        }

        public void I1309(ref DataTable dt, RunDelegate<I9102Model> run9102, RunDelegate run)
        {
            Download("1309", dt, run9102, run, "AKB020", "门诊慢特病种", "AKA120", "opsp_dise_code", "AKA121", "opsp_dise_name");
        }

        /// <summary>
        /// A catalogue transaction answers a file number; 9102 downloads that file's rows.
        /// </summary>
        private void Download(string infno, DataTable dt, RunDelegate<I9102Model> run9102, RunDelegate run, string lbColumn, string lb, params string[] map)
        {
            object o;
            I9102Model m;
            string msgid;
            if (!run(infno, "", _sign.No, new { data = new { ver = "0" } }, out o, out msgid)) return;
            var fileNo = ((JObject)o)["file_qury_no"];
            if (run9102("9102", "", _sign.No, new { fsDownloadIn = new { file_qury_no = fileNo, fixmedins_code = SignIn.Ini("fixmedins_code") } }, out msgid, out m) && m != null)
                Fill(dt, m.data, lbColumn, lb, map);
        }

        /// <summary>
        /// map: pairs of (column of dt, field of the rows).
        /// </summary>
        private static void Fill(DataTable dt, DataTable rows, string lbColumn, string lb, params string[] map)
        {
            foreach (DataRow r in rows.Rows)
            {
                var nr = dt.NewRow();
                for (var i = 0; i < map.Length; i += 2) nr[map[i]] = r[map[i + 1]];
                if (lbColumn != null) nr[lbColumn] = lb;
                dt.Rows.Add(nr);
            }
        }

        /// <summary>
        /// 目录对照上传: an item of yp_ypxxb and its GZ_YBXM row.
        /// </summary>
        public bool I3301(DataRow drxm, DataRow dryb, RunDelegate run)
        {
            var data = new
            {
                fixmedins_hilist_id = drxm["YP_XMBM"],
                fixmedins_hilist_name = drxm["YP_MC"],
                list_type = ZnGeneral.GetValueString(dryb["YKD110"]) == "诊疗" ? "201" : "101",
                med_list_codg = dryb["YKA002"],
                begndate = dryb["AAE030"],
                enddate = dryb["YKA606"],
                aprvno = dryb["YKA007"],
                spec = dryb["AKA074"],
                memo = ""
            };
            return Send("3301", new { data = new[] { data } }, run);
        }

        /// <summary>
        /// 医保卡密码修改: reads the card (1161), then sends 1163 for it.
        /// </summary>
        public void I1163(RunDelegate<I1161Model> run)
        {
            I1161Model card, m;
            string msgid;
            if (!run("1161", "", _sign.No, new { data = new { } }, out msgid, out card) || card == null) return;
            var ok = run("1163", "", _sign.No, new { data = new { card.certno, card.card_sn } }, out msgid, out m);
            ZnGeneral.JbMess(ok ? "医保卡密码修改成功" : "医保卡密码修改失败");
        }

        /// <summary>
        /// 定点医疗机构信息查询
        /// </summary>
        public void I1201(string type, RunDelegate<I1201Model> run)
        {
            I1201Model m;
            string msgid;
            var input = new { medinsinfo = new { fixmedins_type = type, fixmedins_name = "", fixmedins_code = SignIn.Ini("fixmedins_code") } };
            if (run("1201", "", _sign.No, input, out msgid, out m) && m != null && m.medinsinfo != null)
                ZnGeneral.JbMess(string.Join("\r\n", m.medinsinfo.Rows.Cast<DataRow>().Select(r => string.Join(" ", r.ItemArray))));
        }

        public bool I3501(object input, RunDelegate run) { return Send("3501", input, run); }
        public bool I3502(object input, RunDelegate run) { return Send("3502", input, run); }
        public bool I3503(object input, RunDelegate run) { return Send("3503", input, run); }
        public bool I3504(object input, RunDelegate run) { return Send("3504", input, run); }
        public bool I3505(object input, RunDelegate run) { return Send("3505", input, run); }
        public bool I4101(object input, RunDelegate run) { return Send("4101", input, run); }

        private bool Send(string infno, object input, RunDelegate run)
        {
            object o;
            string msgid;
            return run(infno, "", _sign.No, input, out o, out msgid);
        }
    }

    /// <summary>
    /// 药品信息 look-ups in yp_ypxxb by YP_XMBM.
    /// </summary>
    public static class JxcClass
    {
        public static DataRow GeDrtYpxxb(object xmbm)
        {
            var dt = new RunSqlCommon().GetDataTableSql("select * from yp_ypxxb where YP_XMBM=@p0", "yp_ypxxb", xmbm);
            return dt.Rows.Count > 0 ? dt.Rows[0] : dt.NewRow();
        }

        public static string GetMxValue(DataRow dr, string field)
        {
            return dr == null || !dr.Table.Columns.Contains(field) ? "" : GetMxValue(dr[field]);
        }

        public static string GetMxValue(object value)
        {
            return ZnGeneral.GetValueString(value).Trim();
        }

        /// <summary>
        /// 供货商: code, name.
        /// </summary>
        public static string[] GetGhs(object xmbm)
        {
            var dr = GeDrtYpxxb(xmbm);
            return new[] { GetMxValue(dr, "YP_GHSBM"), GetMxValue(dr, "YP_GHSMC") };
        }

        public static string GetYpxxbFielValue(object xmbm, string field)
        {
            return GetMxValue(GeDrtYpxxb(xmbm), field);
        }
    }
}
