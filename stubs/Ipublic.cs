// Stand-in for the maker's Ipublic library: the log, the doctor look-up and JSON (Newtonsoft).
using System;
using System.IO;
using Newtonsoft.Json;
using ZnCommon.ZnClass;
using ZnDatabaseConnection;

namespace Ipublic.Iclass
{
    public static class MyPublic
    {
        /// <summary>
        /// Appends to ZnybLog.txt beside the program.
        /// </summary>
        public static void LogWrite(string text)
        {
            File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ZnybLog.txt"),
                DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss ") + text + Environment.NewLine);
        }

        /// <summary>
        /// 医生编码: code, name, department, insurance doctor code (gy_ysb; by code or name).
        /// </summary>
        public static string[] GetYsbm(string ks, string ys)
        {
            var dt = new RunSqlCommon().GetDataTableSql(
                "select YS_BM, YS_XM, YS_KS, YS_YBBM from gy_ysb where YS_KS=@p0 and (YS_BM=@p1 or YS_XM=@p1)", "gy_ysb", ks, ys);
            if (dt.Rows.Count == 0) return new[] { "", ys, ks, "" };
            return Array.ConvertAll(dt.Rows[0].ItemArray, ZnGeneral.GetValueString);
        }
    }

    public static class Json
    {
        public static string ToJson(object value)
        {
            return JsonConvert.SerializeObject(value);
        }

        public static T ToModel<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }
    }
}
