/*
 * Turns log calls into LogObject records and hands them to the LogRouter singleton. Each public
 * method picks a LogDWCore id and a LogLevelType, builds the message text and goes through Write.
 * Write stamps every record with the machine name, the process name and id, and the user name, and
 * drops the record when no router exists.
 */
using System;
using AlnoLix.LogAPI;

namespace AlnoLix.Tools.Log
{
    /// <summary>
    /// The logging front of the DWCore parts: each call makes a LogObject and hands it to the
    /// LogRouter, which passes it to the sinks whose filters take it. Without a router (no readable
    /// configuration) nothing is written.
    /// </summary>
    public static class LOG
    {
        /// <summary>Gets whether any log filter is enabled, so callers can skip building messages.</summary>
        public static bool FilterDefined
        {
            get
            {
                LogRouter router = LogRouter.Singleton;
                // False both when no router exists and when the router has no filter defined.
                return router != null && router.FilterDefined;
            }
        }

        public static void WriteCriticalError(Exception exception)
        {
            // Exception.ToString gives the type, the message and the stack trace, so the whole
            // trace goes into the message.
            Write(LogDWCore.CriticalError, LogLevelType.CriticalError, exception.ToString());
        }

        public static void WriteCriticalError(string format, params object[] args)
        {
            Write(LogDWCore.CriticalError, LogLevelType.CriticalError, Format(format, args));
        }

        public static void WriteCriticalError(Exception exception, string format, params object[] args)
        {
            // The formatted text comes first, then a line break, then the exception's full text.
            Write(LogDWCore.CriticalError, LogLevelType.CriticalError, Format(format, args) + Environment.NewLine + exception);
        }

        public static void WriteError(Exception exception)
        {
            Write(LogDWCore.Error, LogLevelType.Error, exception.ToString());
        }

        public static void WriteError(string format, params object[] args)
        {
            Write(LogDWCore.Error, LogLevelType.Error, Format(format, args));
        }

        public static void WriteError(Exception exception, string format, params object[] args)
        {
            Write(LogDWCore.Error, LogLevelType.Error, Format(format, args) + Environment.NewLine + exception);
        }

        public static void WriteWarning(string format, params object[] args)
        {
            Write(LogDWCore.Warning, LogLevelType.Warning, Format(format, args));
        }

        public static void WriteWarning(LogDWCore id, string format, params object[] args)
        {
            Write(id, LogLevelType.Warning, Format(format, args));
        }

        public static void WriteInfo(LogDWCore id, string format, params object[] args)
        {
            Write(id, LogLevelType.Info, Format(format, args));
        }

        public static void WriteDebug(LogDWCore id, string format, params object[] args)
        {
            Write(id, LogLevelType.Debug, Format(format, args));
        }

        public static void WriteDebug(LogDWCore id, string[] lines)
        {
            // The lines are joined by single spaces, so { "a", "b" } is logged as "a b".
            Write(id, LogLevelType.Debug, string.Join(" ", lines));
        }

        private static string Format(string format, object[] args)
        {
            // With no arguments the format is used unchanged, so "{x}" stays "{x}". With
            // arguments, string.Format applies and throws FormatException on a placeholder it
            // cannot fill.
            return args == null || args.Length == 0 ? format : string.Format(format, args);
        }

        private static void Write(LogDWCore id, LogLevelType level, string message)
        {
            // The singleton is read once into a local, so the null check and the write use the
            // same router.
            LogRouter router = LogRouter.Singleton;
            if (router != null)
                router.Write(new LogObject(Environment.MachineName, ZalneZa.Common.Applications.CurrentProcessName, System.Diagnostics.Process.GetCurrentProcess().Id,
                    Environment.UserName, (int)id, false, level, message));
        }
    }
}
