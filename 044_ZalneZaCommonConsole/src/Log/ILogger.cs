using System;

namespace ZalneZa.Common.Console.Log
{
    /// <summary>
    /// Logger of the console tools; messages are composite format strings.
    /// </summary>
    public interface ILogger
    {
        void Debug(string format, params object[] args);

        void Info(string format, params object[] args);

        void Warn(string format, params object[] args);

        void Error(string format, params object[] args);

        void Error(Exception inner, string format, params object[] args);

        void Critical(string format, params object[] args);

        void Critical(Exception inner, string format, params object[] args);

        void WriteLog(LogLevel level, string format, params object[] args);

        void WriteLog(LogLevel level, Exception inner, string format, params object[] args);
    }

    /// <summary>
    /// Severity of a message; a message is written when the configured level is at or above it.
    /// </summary>
    public enum LogLevel
    {
        Critical,
        Error,
        Warn,
        Info,
        Debug
    }
}
