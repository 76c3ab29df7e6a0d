/*
 * Wraps a log4net logger so classes can log at Fine and Trace as well as log4net's usual levels,
 * and lets a program pick its configuration file and log file at startup. GetLogger wraps a fresh
 * log4net logger for the type on each call. The usual levels go straight to ILog, while Fine and
 * Trace go through the underlying ILogger. SetConfigPath and SetFileAppenderPath act on the
 * logger's whole repository, so every logger in that repository shares their effect.
 */
using System;
using System.IO;
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Core;

namespace SolviTix.Common
{
    /// <summary>
    /// The log of a class: log4net's levels with Fine and Trace below Debug, and the setup of the log4net
    /// configuration and log file a program chooses at its start.
    /// </summary>
    public interface IPMCLog
    {
        void Error(object message);
        void ErrorFormat(string format, params object[] args);
        void Warn(object message);
        void Warn(object message, Exception exception);
        void WarnFormat(string format, params object[] args);
        void Info(object message);
        void InfoFormat(string format, params object[] args);
        void Debug(object message);
        void Debug(object message, Exception exception);
        void DebugFormat(string format, params object[] args);
        void Fine(object message);
        void FineFormat(string format, params object[] args);
        void Trace(object message);
        void TraceFormat(string format, params object[] args);

        /// <summary>Configures log4net from the given configuration file, if it exists.</summary>
        void SetConfigPath(string configPath);

        /// <summary>Points every file appender of the configuration at the given file.</summary>
        void SetFileAppenderPath(string logFile);
    }

    /// <summary>
    /// Hands out the IPMCLog of a class.
    /// </summary>
    public static class PMCLogManager
    {
        public static IPMCLog GetLogger(Type type)
        {
            return new PMCLog(LogManager.GetLogger(type));
        }

        private class PMCLog : IPMCLog
        {
            private readonly ILog _log;

            public PMCLog(ILog log)
            {
                _log = log;
            }

            /// <summary>
            /// Passing typeof(PMCLog) as the stack boundary makes log4net's location info report
            /// the method that called this wrapper, not the wrapper itself.
            /// </summary>
            private void Log(Level level, object message, Exception exception)
            {
                _log.Logger.Log(typeof(PMCLog), level, message, exception);
            }

            private void LogFormat(Level level, string format, object[] args)
            {
                // Checking the level first skips string.Format when the level is off, so a bad
                // format string throws a FormatException only while that level is enabled.
                if (_log.Logger.IsEnabledFor(level))
                    Log(level, string.Format(format, args), null);
            }

            public void Error(object message) { _log.Error(message); }
            public void ErrorFormat(string format, params object[] args) { _log.ErrorFormat(format, args); }
            public void Warn(object message) { _log.Warn(message); }
            public void Warn(object message, Exception exception) { _log.Warn(message, exception); }
            public void WarnFormat(string format, params object[] args) { _log.WarnFormat(format, args); }
            public void Info(object message) { _log.Info(message); }
            public void InfoFormat(string format, params object[] args) { _log.InfoFormat(format, args); }
            public void Debug(object message) { _log.Debug(message); }
            public void Debug(object message, Exception exception) { _log.Debug(message, exception); }
            public void DebugFormat(string format, params object[] args) { _log.DebugFormat(format, args); }
            /// <summary>
            /// ILog has no Fine or Trace methods, so these two levels go through the raw logger via
            /// Log.
            /// </summary>
            public void Fine(object message) { Log(Level.Fine, message, null); }
            public void FineFormat(string format, params object[] args) { LogFormat(Level.Fine, format, args); }
            public void Trace(object message) { Log(Level.Trace, message, null); }
            public void TraceFormat(string format, params object[] args) { LogFormat(Level.Trace, format, args); }

            public void SetConfigPath(string configPath)
            {
                // A missing file is skipped silently, and the repository keeps whatever
                // configuration it already had.
                if (File.Exists(configPath))
                    XmlConfigurator.Configure(_log.Logger.Repository, new FileInfo(configPath));
            }

            public void SetFileAppenderPath(string logFile)
            {
                // This walks every appender in the repository, so the new path applies to all
                // loggers that share it. Appenders built by a later SetConfigPath take the path
                // from the file instead.
                foreach (IAppender appender in _log.Logger.Repository.GetAppenders())
                {
                    FileAppender fileAppender = appender as FileAppender;
                    if (fileAppender != null)
                    {
                        fileAppender.File = logFile;
                        // The new File value takes effect only after ActivateOptions reopens the
                        // appender.
                        fileAppender.ActivateOptions();
                    }
                }
            }
        }
    }
}
