/*
 * Drives the module as the host would and records what it does. The static constructor routes
 * every ZnGeneral.JbMess message into Shown. Click builds a fresh menu through MenuClass.Add and
 * clicks one item. Log returns only the log text written while its action ran. Tests share the
 * static Shown list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;
using ZnCommon.ZnClass;
using ZnDatabaseConnection;
using ZnybInhChongQing.MyClass;

namespace Tests
{
    /// <summary>
    /// Joins the module as the host does, answers its messages and reads what reached the centre.
    /// </summary>
    public static class Host
    {
        public static readonly List<string> Shown = new List<string>();
        private static readonly string LogFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ZnybLog.txt");

        static Host()
        {
            // Returning true answers every yesno question with yes.
            ZnGeneral.Answer = (text, type) => { Shown.Add(text); return true; };
        }

        public static ToolStripDropDownButton Menu()
        {
            var tsddb = new ToolStripDropDownButton("医保");
            // A new drop-down is built on each call, so items from earlier clicks are never
            // reused.
            MenuClass.Add(tsddb, new Form[0], null);
            return tsddb;
        }

        /// <summary>
        /// Clicks a menu item; returns the log of the transactions it sent.
        /// </summary>
        public static string Click(string text)
        {
            return Log(() => Press(Menu().DropDownItems, text));
        }

        public static void Press(ToolStripItemCollection items, string text)
        {
            items.Cast<ToolStripItem>().Single(i => i.Text == text).PerformClick();
        }

        public static T Opened<T>() where T : Form
        {
            // Last picks the most recently opened form of that type.
            return Application.OpenForms.OfType<T>().Last();
        }

        public static string Log(Action action)
        {
            // Shown is cleared first, so afterwards it holds only this action's messages.
            Shown.Clear();
            var start = File.Exists(LogFile) ? new FileInfo(LogFile).Length : 0;
            action();
            var bytes = File.Exists(LogFile) ? File.ReadAllBytes(LogFile) : new byte[0];
            // The log file's length before the action serves as a byte offset, so only the bytes
            // appended during the action are decoded.
            return Encoding.UTF8.GetString(bytes, (int)start, bytes.Length - (int)start);
        }

        public static void Sql(string sql, params object[] args)
        {
            new RunSqlCommon().GetDataTableSql(sql, "t", args);
        }
    }
}
