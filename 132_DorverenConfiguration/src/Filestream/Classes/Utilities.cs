/*
 * Appends timestamped lines to one log file in the current user's application-data folder. Each
 * call opens the file in append mode, writes one line and closes it.
 */
using System;
using System.IO;

namespace Dorveren.Configuration.Filestream.Classes
{
    public static class Utilities
    {
        /// <summary>
        /// Folder for the log file, read once when the class is first used.
        /// </summary>
        public static string path = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

        public static void Logger(String msg)
        {
            StreamWriter sw = new StreamWriter(path + @"\Dorveren.FilestreamConfiguration.Tool.log", true);
            DateTime dTime = DateTime.Now;
            sw.WriteLine(String.Format("{0} : {1}", dTime.ToString(@"MM/dd/yyyy HH:mm:ss"), msg));
            sw.Close();
        }

        /// <summary>
        /// Joins the timestamp and the given values with " : " on one line.
        /// </summary>
        public static void Logger(String msg, string stackTrace)
        {
            StreamWriter sw = new StreamWriter(path + @"\Dorveren.FilestreamConfiguration.Tool.log", true);
            DateTime dTime = DateTime.Now;
            sw.WriteLine(String.Format("{0} : {1} : {2}", dTime.ToString(@"MM/dd/yyyy HH:mm:ss"), msg, stackTrace));
            sw.Close();
        }

        /// <summary>
        /// Every FileStreamConfiguration failure handler goes through this overload, passing the
        /// method name, message and stack trace.
        /// </summary>
        public static void Logger(String funcionName, String msg, string stackTrace)
        {
            StreamWriter sw = new StreamWriter(path + @"\Dorveren.FilestreamConfiguration.Tool.log", true);
            DateTime dTime = DateTime.Now;
            sw.WriteLine(String.Format("{0} : {1} : {2} : {3}", dTime.ToString(@"MM/dd/yyyy HH:mm:ss"), funcionName, msg, stackTrace));
            sw.Close();
        }
    }
}
