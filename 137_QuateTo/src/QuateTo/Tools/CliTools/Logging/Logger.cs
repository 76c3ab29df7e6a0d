/*
 * Routes log calls through static level methods to one lazily created Logger that owns a single
 * ILogWorker. Either Initialize overload hands that worker to a LogInitializer, configured from an
 * ini file beside the entry executable or from raw command-line arguments. Debug, Info, Warn and
 * Error differ only in the level and optional exception they pass. Plain text is brace-escaped
 * first, while format overloads pass format and arguments through unchanged.
 */
namespace QuateTo.Tools.CliTools.Logging
{
    using System;
    using System.IO;
    using System.Reflection;

    /// <summary>
    /// Singleton Logger for internal cli-tools needs and console 'start up' reports.
    /// </summary>
    public class Logger
    {
        Logger()
        {
            _worker = new LogWorker();
        }

        /// <summary>
        /// Created on first use by any static method, so the worker exists before Initialize or any
        /// log call reaches it.
        /// </summary>
        static Logger Instance
        {
            get { return _instance ?? (_instance = new Logger()); }
        }

        /// <summary>
        /// Read default logger setting from ini file. ini file is executable's name with .ini.
        /// </summary>
        public static void Initialize()
        {
            var fileName = Assembly.GetEntryAssembly().GetName().Name;
            // Builds the ini path from the entry assembly's folder and name; for an executable
            // named Tool in C:\bin this gives C:\bin\Tool.ini.
            fileName = string.Format("{0}\\{1}.ini", Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), fileName);
            // Without the ini file nothing is configured and the worker keeps whatever state its
            // constructor gave it.
            if (!File.Exists(fileName))
            {
                return;
            }

            var initializer = new LogInitializer(Instance._worker);
            initializer.Initialize(fileName);
        }

        /// <summary>
        /// Configures the same shared worker as the ini overload, from parsed command-line
        /// arguments instead of a file.
        /// </summary>
        internal static void Initialize(RawArguments rawArgs)
        {
            var initializer = new LogInitializer(Instance._worker);
            initializer.Initialize(rawArgs);
        }


        public static void Debug(string text)
        {
            Instance.WriteLog(Level.Debug, null, text);
        }

        public static void Debug(string format, params object[] args)
        {
            Instance.WriteLog(Level.Debug, null, format, args);
        }

        public static void Info(string text)
        {
            Instance.WriteLog(Level.Info, null, text);
        }

        public static void Info(string format, params object[] args)
        {
            Instance.WriteLog(Level.Info, null, format, args);
        }

        public static void Warn(Exception cause, string text)
        {
            Instance.WriteLog(Level.Warn, cause, text);
        }

        public static void Warn(Exception cause, string format, params object[] args)
        {
            Instance.WriteLog(Level.Warn, cause, format, args);
        }

        public static void Warn(string text)
        {
            Instance.WriteLog(Level.Warn, null, text);
        }

        public static void Warn(string format, params object[] args)
        {
            Instance.WriteLog(Level.Warn, null, format, args);
        }

        public static void Error(Exception cause, string text)
        {
            Instance.WriteLog(Level.Error, cause, text);
        }

        public static void Error(Exception cause, string format, params object[] args)
        {
            Instance.WriteLog(Level.Error, cause, format, args);
        }

        public static void Error(string text)
        {
            Instance.WriteLog(Level.Error, null, text);
        }

        public static void Error(string format, params object[] args)
        {
            Instance.WriteLog(Level.Error, null, format, args);
        }

        private void WriteLog(Level level, Exception cause, string text)
        {
            // Doubles braces so the text reads as a format string whose braces are all literal,
            // e.g. "a{b}" becomes "a{{b}}"; args is null because there is nothing to substitute,
            // and a null text throws NullReferenceException here.
            var encTxt = text.Replace("{", "{{").Replace("}", "}}");
            _worker.DoLog(level, cause, encTxt, null);
        }


        private void WriteLog(Level level, Exception cause, string format, params object[] args)
        {
            _worker.DoLog(level, cause, format, args);
        }


        private readonly ILogWorker _worker;

        static Logger _instance;
    }
}
