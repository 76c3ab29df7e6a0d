/*
 * Allows only one running instance through a named mutex, sets logging from the first command-line
 * argument, and runs the configuration form; a second instance only shows a notice.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Dorveren.Configuration.classes;
using System.Threading;

namespace Dorveren.Configuration
{
    static class Program
    {
        /// <summary>
        /// Kept in a static field so the named mutex stays referenced while the application runs.
        /// </summary>
        static Mutex s_Mutex;

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            System.Environment.ExitCode = -1;
            string blnLogging = "FALSE";

            s_Mutex = new Mutex(true, "Dorveren.Workspace.Configuration");

            // A zero timeout returns at once: true when this process owns the mutex, false when
            // another instance holds it.
            if (s_Mutex.WaitOne(0,false))
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);

                if (args.Length > 0)
                {
                    blnLogging = args[0];
                    // Case-insensitive, so "true" also enables logging; any other value disables
                    // it.
                    if (blnLogging.ToUpper().Equals("TRUE"))
                    {
                        Logger.IsLoggingConfigured = true;
                        string startupLogPath = Path.Combine("C:\\Temp", "Logs");
                        // Does nothing if the folder already exists.
                        Directory.CreateDirectory(startupLogPath);
                        Logger.ApplicationStartupPath = startupLogPath;
                    }
                    else
                        Logger.IsLoggingConfigured = false;
                }
                else
                    Logger.IsLoggingConfigured = false;
                Application.Run(new DorverenConfiguration());
            }
            else
                MessageBox.Show("Another instance of Dorveren Workspace Configuration Wizard is running.", "Dorveren Workspace Configuration Wizard", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
