// Stand-in for the host's ZnybInterface library: how the host opens a tool window and adds a menu
// item, and its 医保收费项目对码 window (the hospital's items in yp_ypxxb).
using System;
using System.Windows.Forms;
using ZnCommon.MyControl;

namespace ZnybInterface.MainClass
{
    public static class LoadMenu
    {
        /// <summary>
        /// DockPanelSuite serves no theme here, so each tool opens as its own window.
        /// </summary>
        public static void LoadDockForm(Form form, string title)
        {
            form.Text = title;
            form.Show();
        }
    }

    public static class LoadTools
    {
        public static void AddMainTool(ToolStripDropDownButton tsddb, string text, EventHandler click)
        {
            tsddb.DropDownItems.Add(text, null, click);
        }
    }
}

namespace ZnybInterface.MainFrm
{
    /// <summary>
    /// 医保收费项目对码: the hospital's items with their insurance code and flag.
    /// </summary>
    public class FrmYbsfxmdm : GridForm
    {
        public readonly ToolStripButton Bby;

        public FrmYbsfxmdm()
        {
            List("select YP_XMBM, YP_MC, yp_ypbm, YP_SY from yp_ypxxb");
            Bby = Button("", null);
            Bby.Visible = false;
        }
    }

    public static class LoadFrmYbsfxmdm
    {
        public static FrmYbsfxmdm NewForm()
        {
            return new FrmYbsfxmdm();
        }
    }
}
