/*
 * Appends one line per call to a daily log file in the folder held in ApplicationStartupPath. It
 * writes only after a caller has set IsLoggingConfigured to true and set that path. Any exception
 * while writing turns logging off for the rest of the process.
 */
using System;
using System.IO;
namespace Dorveren.Configuration.classes
{
    public class Logger
    {
        private static bool m_IsLoggingConfigured = false;
        private static string m_ApplicationStartupPath;
        public static bool IsLoggingConfigured
        {
            get { return m_IsLoggingConfigured; }
            set { m_IsLoggingConfigured = value; }
        }
        public static string ApplicationStartupPath
        {
            get { return m_ApplicationStartupPath; }
            set { m_ApplicationStartupPath = value; }
        }
        public static void WriteLogFile(string methodName, string message, string stackTrace)
        {
            try
            {
                if (IsLoggingConfigured)
                {
                    if (!string.IsNullOrEmpty(message))
                    {
                        // One file per day, named by two-digit month and day and four-digit year.
                        // FileMode.Append creates the file if it is missing and otherwise adds to
                        // its end.
                        using (FileStream stream = new FileStream($"{ApplicationStartupPath}\\{DateTime.Today.ToString("MMddyyyy")}.log", FileMode.Append, FileAccess.Write))
                        {
                            using (StreamWriter writer = new StreamWriter(stream))
                            {
                                // Fields are joined with " - ", and a null methodName or
                                // stackTrace simply leaves an empty field.
                                writer.WriteLine($"{DateTime.Now} - {methodName} - {message} - {stackTrace}");
                                writer.Close();
                            }
                        }
                    }
                }
            }
            catch
            {
                // The exception is swallowed, and logging stays off until a caller sets
                // IsLoggingConfigured to true again.
                IsLoggingConfigured = false;
            }
        }
    }
}
