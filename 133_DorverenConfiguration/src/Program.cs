/*
 * Starts the deployment wizard at most once at a time, using a named mutex as the guard. An
 * optional first argument switches logging on, with logs written to C:\Temp\Logs, before the
 * configuration form runs. A second launch only shows a message.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using Dorveren.Configuration.classes;

namespace Dorveren.Configuration
{
    static class Program
    {
        static Mutex s_Mutex = null;
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            string loggingValue = "FALSE";
            s_Mutex = new Mutex(true, "Dorveren.Workspace.Deployment.Wizard");
            // A zero timeout returns at once. It succeeds only when no other process owns the
            // named mutex, so a second launch goes to the message box.
            if (s_Mutex.WaitOne(0, false))
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
               
                if (args.Length > 0)
                {
                    loggingValue = args[0];

                    // The match ignores case, so "true" or "True" enables logging; any other
                    // value, or no argument, leaves it off.
                    if (loggingValue.ToUpper().Equals("TRUE"))
                    {
                        Logger.IsLoggingConfigured = true;
                        string logPath = @"C:\Temp";

                        string logPath2 = System.IO.Path.Combine(logPath, "Logs");
                        // Creates C:\Temp as well if it is missing, and does nothing when the
                        // folder already exists.
                        System.IO.Directory.CreateDirectory(logPath2);
                        Logger.ApplicationStartupPath = logPath2;
                    }
                    else
                        Logger.IsLoggingConfigured = false;
                }
                else
                    Logger.IsLoggingConfigured = false;

                // Blocks until the form's message loop ends.
                Application.Run(new DorverenConfiguration());
            }
            else
                MessageBox.Show("Another instance of Dorveren Workspace Deployment Wizard is running.", 
                    "Dorveren Workspace Configuration Wizard", 
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
