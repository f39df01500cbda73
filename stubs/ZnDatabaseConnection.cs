// Stand-in for the maker's ZnDatabaseConnection library: SQL on the module's MariaDB database
// (connection string: ConnStr in ZnIgdjm.ini), the loading window, the progress window and the
// ini reader.
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using MySqlConnector;
using ZnDatabaseConnection.ZnPub;

namespace ZnDatabaseConnection
{
    public class RunSqlCommon
    {
        private static MySqlConnection Open()
        {
            var conn = new MySqlConnection(DataPublic._znrw.IniReadN("ZnIgdjm.ini", "ConnStr", ""));
            conn.Open();
            return conn;
        }

        /// <summary>
        /// Runs a query; args are bound to @p0, @p1, ...
        /// </summary>
        public DataTable GetDataTableSql(string sql, string tableName, params object[] args)
        {
            using (var conn = Open())
            using (var cmd = new MySqlCommand(sql, conn))
            using (var da = new MySqlDataAdapter(cmd))
            {
                for (var i = 0; i < args.Length; i++) cmd.Parameters.AddWithValue("@p" + i, args[i]);
                var dt = new DataTable(tableName);
                da.Fill(dt);
                return dt;
            }
        }

        public void RunDataDel(string table, string where = "1=1")
        {
            using (var conn = Open())
            using (var cmd = new MySqlCommand("delete from " + table + " where " + where, conn))
            {
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Inserts the table's added rows, with parameters.
        /// </summary>
        public void AppendDataTableAll(DataTable dt, string table)
        {
            using (var conn = Open())
            using (var da = new MySqlDataAdapter("select * from " + table + " where 1=2", conn))
            using (new MySqlCommandBuilder(da))
            {
                da.Update(dt);
            }
        }
    }
}

namespace ZnDatabaseConnection.ZnLoading
{
    /// <summary>
    /// A small window that says what is going on until Stop.
    /// </summary>
    public static class ZnLoadingClass
    {
        private static Form _form;

        public static void Start(Form owner, string text)
        {
            Stop();
            _form = new Form { Text = text, Width = 360, Height = 80, StartPosition = FormStartPosition.CenterScreen };
            _form.Controls.Add(new Label { Text = text, Dock = DockStyle.Fill });
            _form.Show(owner);
            _form.Refresh();
        }

        public static void Stop()
        {
            if (_form != null) _form.Close();
            _form = null;
        }
    }
}

namespace ZnDatabaseConnection.ZnProgressBar
{
    /// <summary>
    /// A progress window; it closes itself at 100.
    /// </summary>
    public class MyProgressBar
    {
        private readonly ProgressBar _bar = new ProgressBar { Dock = DockStyle.Fill };
        private readonly Form _form = new Form { Text = "进度", Width = 400, Height = 80, StartPosition = FormStartPosition.CenterScreen };

        public MyProgressBar()
        {
            _form.Controls.Add(_bar);
            _form.Show();
        }

        public void PtValue(int value)
        {
            _bar.Value = Math.Min(value, 100);
            _form.Refresh();
            if (value >= 100) _form.Close();
        }
    }
}

namespace ZnDatabaseConnection.ZnPub
{
    public static class DataPublic
    {
        public static readonly IniFile _znrw = new IniFile();
    }

    /// <summary>
    /// Reads "key=value" lines of an ini file beside the program.
    /// </summary>
    public class IniFile
    {
        public string IniReadN(string file, string key, string defaultValue)
        {
            foreach (var line in File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file)))
            {
                if (line.StartsWith(key + "=")) return line.Substring(key.Length + 1).Trim();
            }
            return defaultValue;
        }
    }
}
