using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Text.RegularExpressions;

namespace DraleDex.DrillbackMigrationTool
{
    /// <summary>
    /// The tool's command line (-server S -database D [-logfile F] [-testrun]), its log (console and
    /// the optional log file) and the text helpers of the drillback migration.
    /// </summary>
    public static class Utilities
    {
        private const string TestRunSwitch = "-testrun";
        private static Dictionary<string, string> appSettings = new Dictionary<string, string>();
        private static StreamWriter logWriter;
        private static string logFileName;

        /// <summary>When set, the rows that would change are reported and none is updated.</summary>
        public static bool TestRun { get; set; }

        /// <summary>The log file; text logged before it is set goes to the console only.</summary>
        public static string LogFileName
        {
            get { return logFileName; }
            set
            {
                CloseLog();
                logFileName = value;
                if (value != null)
                {
                    logWriter = new StreamWriter(value, true);
                }
            }
        }

        /// <summary>
        /// Reads the "-switch value" pairs and the -testrun flag. Null, after the usage text, when
        /// -server or -database is missing.
        /// </summary>
        public static Dictionary<string, string> InitializeAppSettings(string[] args)
        {
            appSettings = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i].Equals(TestRunSwitch, StringComparison.OrdinalIgnoreCase))
                {
                    TestRun = true;
                }
                else if (args[i].StartsWith("-") && i + 1 < args.Length)
                {
                    appSettings[args[i]] = args[++i];
                }
            }

            if (GetAppSettingValue(Constants.Server) == null || GetAppSettingValue(Constants.Database) == null)
            {
                LogConsole("Usage: DrillbackMigrationTool.exe -server <SQL Server> -database <social configuration database> [-logfile <file>] [-testrun]");
                return null;
            }
            return appSettings;
        }

        /// <summary>The value given for a switch, or null when it was not given.</summary>
        public static string GetAppSettingValue(string key)
        {
            string value;
            return appSettings.TryGetValue(key, out value) ? value : null;
        }

        public static void LogConsole(string text)
        {
            Console.WriteLine(text);
        }

        public static void LogText(string text)
        {
            if (logWriter != null)
            {
                logWriter.WriteLine(text);
            }
        }

        public static void LogTextAndConsole(string text)
        {
            LogConsole(text);
            LogText(text);
        }

        public static void LogTextAndConsoleHeading(string text)
        {
            LogTextAndConsole("\r\n" + text + "\r\n" + new string('=', text.Length));
        }

        public static void CloseLog()
        {
            if (logWriter != null)
            {
                logWriter.Close();
                logWriter = null;
            }
        }

        /// <summary>The object as JSON, by its data contract.</summary>
        public static string Serialize<T>(T value)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                new DataContractJsonSerializer(typeof(T)).WriteObject(stream, value);
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        /// <summary>
        /// The text before the first HTML tag, where the given tags (line breaks) count as spaces
        /// rather than as the end of the text; trimmed.
        /// </summary>
        public static string CleanUpLabelText(string text, string[] tags)
        {
            foreach (string tag in tags)
            {
                text = text.Replace(tag, " ");
            }
            int tagStart = text.IndexOf('<');
            return (tagStart < 0 ? text : text.Substring(0, tagStart)).Trim();
        }

        /// <summary>The text of the first element of the given tag, without its inner tags; empty when there is none.</summary>
        public static string GetTagText(string text, string tag)
        {
            Match match = Regex.Match(text, "<" + tag + @"(\s[^>]*)?>(.*?)</" + tag + ">", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            return match.Success ? Regex.Replace(match.Groups[2].Value, "<[^>]*>", " ").Trim() : string.Empty;
        }
    }
}
