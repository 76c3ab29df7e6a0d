/*
 * Starts the Windows Forms tool as a single instance and sets up logging from the first
 * command-line argument before the main form runs. Logging is on only when that argument equals
 * TRUE in any letter case; then C:\Temp\Logs is created and handed to Logger.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.IO;

namespace Dorveren.PropertyBagConfiguration.Tool
{
    static class Program
    {
        #region Variables declaration

        /// <summary>
        /// Kept in a static field so the mutex object stays referenced while Main runs.
        /// </summary>
        private static Mutex s_Mutex;

        #endregion

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            string isLoggingConfigured = "FALSE";

            s_Mutex = new Mutex(true, "Dorveren.PropertyBagConfiguration.Tool");

            // A zero timeout returns at once; the process that created the mutex owns it and
            // passes, while a second process finds it held and shows the message instead.
            if (s_Mutex.WaitOne(0, false))
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);

                if (args.Length > 0)
                {
                    isLoggingConfigured = args[0];

                    if (isLoggingConfigured.ToUpper().Equals("TRUE"))
                    {
                        Logger.IsLoggingConfigured = true;

                        //Check if file directory exists... if not create
                        string infoLogPath = Path.Combine(@"C:\Temp", "Logs");
                        Directory.CreateDirectory(infoLogPath);
                        Logger.ApplicationStartupPath = infoLogPath;
                    }
                    else
                    {
                        Logger.IsLoggingConfigured = false;
                    }
                }
                else
                {
                    Logger.IsLoggingConfigured = false;
                }

                Application.Run(new Dorveren10PropertyBagConfiguration());
            }
            else
            {
                MessageBox.Show("Another instance of Dorveren PropertyBag is running.", "Dorveren PropertyBag Configuration", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
    }
}
