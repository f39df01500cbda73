/*
 * Builds the envelope of one insurance transaction. The caller gives the transaction number,
 * insured area, sign-in number and body. The constructor fills the institution, area, receiver,
 * version and operator fields from ZnIgdjm.ini, stamps the time and derives the message id from
 * the institution code, the time and a counter.
 */
using System;
using ZnDatabaseConnection.ZnPub;

namespace ZnybInhChongQing.Model
{
    /// <summary>
    /// 交易输入: the request envelope; institution and operator come from ZnIgdjm.ini.
    /// </summary>
    public class InputDataModel
    {
        /// <summary>
        /// Every instance shares this counter and nothing resets it, so only its value modulo 10000
        /// reaches msgid.
        /// </summary>
        private static int _sequence;

        public string infno;
        public string msgid;
        public string mdtrtarea_admvs;
        public string insuplc_admdvs;
        public string recer_sys_code;
        public string infver;
        public string opter_type;
        public string opter;
        public string opter_name;
        public string inf_time;
        public string fixmedins_code;
        public string fixmedins_name;
        public string sign_no;
        public object input;

        public InputDataModel(string infno, string insuplc_admdvs, string sign_no, object input)
        {
            var now = DateTime.Now;
            this.infno = infno;
            this.insuplc_admdvs = insuplc_admdvs;
            this.sign_no = sign_no;
            this.input = input;
            fixmedins_code = Ini("fixmedins_code");
            fixmedins_name = Ini("fixmedins_name");
            mdtrtarea_admvs = Ini("mdtrtarea_admvs");
            recer_sys_code = Ini("recer_sys_code");
            infver = Ini("infver");
            opter_type = Ini("opter_type");
            opter = Ini("opter");
            opter_name = Ini("opter_name");
            inf_time = now.ToString("yyyy-MM-dd HH:mm:ss");
            // With the counter at 12345, the suffix is 12345 % 10000 = 2345, written after the
            // institution code and the 14-digit time stamp. Two requests in the same second differ
            // only by this suffix.
            msgid = fixmedins_code + now.ToString("yyyyMMddHHmmss") + (_sequence++ % 10000).ToString("0000");
        }

        private static string Ini(string key)
        {
            return DataPublic._znrw.IniReadN("ZnIgdjm.ini", key, "");
        }
    }
}
