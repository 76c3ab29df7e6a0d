using System;
using System.Windows.Forms;
using System.Threading;
using Dorveren.ElmeRio.ADFSConfigurationTool.Utils;

namespace Dorveren.ElmeRio.ADFSConfigurationTool
{
    /// <summary>
    /// Static class to kik off the application
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            // Subscribe before Application.Run so exceptions thrown on the UI thread open the
            // exception dialog. Exceptions on other threads do not raise this event.
            Application.ThreadException += Application_ThreadException;
            Application.EnableVisualStyles();
            // This must run before the first window is created, or Windows Forms throws
            // InvalidOperationException.
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MdiADFSConfigTool());
        }

        /// <summary>
        /// Shows unhandled exceptions of the UI thread in the exception dialog.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="excp"></param>
        private static void Application_ThreadException(object sender, ThreadExceptionEventArgs excp)
        {
            DorverenException.ShowDorverenException(excp.Exception, "Exception occurred");
        }
    }
}
