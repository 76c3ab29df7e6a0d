/*
 * Appends error lines to a per-day log file when logging is switched on through shared static
 * state. Program sets IsLoggingConfigured and ApplicationStartupPath at startup, before the form
 * runs. WriteLogFile then builds the path from the startup folder and today's date and writes one
 * line per call. Any failure while writing turns logging off for the rest of the process.
 */
using System;
using System.IO;

namespace Dorveren.PropertyBagConfiguration.Tool
{
    public class Logger
    {
        #region Variables declaration

        private static bool _isLoggingConfigured;
        private static string _applicationStartupPath;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the IsLoggingConfigured
        /// </summary>
        public static bool IsLoggingConfigured
        {
            get { return _isLoggingConfigured; }
            set { _isLoggingConfigured = value; }
        }

        /// <summary>
        /// Gets or sets the ApplicationStartupPath
        /// </summary>
        public static string ApplicationStartupPath
        {
            get { return _applicationStartupPath; }
            set { _applicationStartupPath = value; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Writes a log file for errors
        /// </summary>
        public static void WriteLogFile(string methodName, string message, string stackTrace)
        {
            try
            {
                if (IsLoggingConfigured)
                {
                    //Append to the daily log file
                    if (!string.IsNullOrEmpty(message))
                    {
                        // The file name is today's date in MMddyyyy form, so each day gets its own
                        // file; FileMode.Append creates the file if it is missing and otherwise
                        // adds to its end.
                        using (FileStream fileStream = new FileStream(ApplicationStartupPath + @"\" + DateTime.Today.ToString("MMddyyyy") + ".log", FileMode.Append, FileAccess.Write))
                        {
                            using (StreamWriter streamWriter = new StreamWriter(fileStream))
                            {
                                streamWriter.WriteLine(DateTime.Now + " - " + methodName + " - " + message + " - " + stackTrace);
                                streamWriter.Close();
                            }
                        }
                    }
                }
            }
            catch
            {
                // One failure disables all later logging instead of throwing to the caller.
                IsLoggingConfigured = false;
            }
        }

        #endregion
    }
}
