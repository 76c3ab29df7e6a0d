using System;

namespace EltaNor.Common
{
    // Represents an application-wide instance that allows the engine
    // to trace what happens (usage and, when an error occurs with
    // a LogLevel being met, a history of usage until the error occurs)
    // If an error occurs during the execution of any method,
    // CosException is thrown
    public interface IApplicationLog
    {
        // Methods with "format" parameters support the String.Format() pattern
        // (with params keyword, i.e. non-specified values are simply ignored)

        // Critical entries
        void Critical(LogId id, string message);
        /// <summary>
        /// Values beyond the placeholders used in format are ignored.
        /// </summary>
        void Critical(LogId id, string format, params object[] values);

        // Error entries
        void Error(LogId id, string message);
        void Error(LogId id, string format, params object[] values);

        // Warning entries
        void Warning(LogId id, string message);
        void Warning(LogId id, string format, params object[] values);

        // Informational entries
        void Info(LogId id, string message);
        void Info(LogId id, string format, params object[] values);

        // Debug entries - logging service must be initialized
        // with the above LogLevel.Debug level
        void Debug(LogId id, string message);
        void Debug(LogId id, string format, params object[] values);

        // Entries with specified LogLevel
        void Write(LogLevel level, LogId id, string message);
        void Write(LogLevel level, LogId id, string format, params object[] values);
        /// <summary>
        /// The overload without a level passes no LogLevel, so the level used is left to the
        /// implementation.
        /// </summary>
        void Write(LogId id, Exception e);
        void Write(LogLevel level, LogId id, Exception e);

        // Time measurement - a generic one that writes to log when finished
        // so that a value of time taken is written to the log 
        IDisposable Time(TimeId id, string message);
        /// <summary>
        /// Dispose the returned object to end the measurement, typically with a using block.
        /// </summary>
        IDisposable Time(TimeId id, string format, params object[] values);

        // Time measurement split in two methods.
        // StartTimeMeasure() is used to "initialize" a measured scope
        // stack that is then used by EndTimeMeasure() to write to the log
        // the last scope's measured time
        void StartTimeMeasure(TimeId id, string message);
        void StartTimeMeasure(TimeId id, string format, params object[] values);
        /// <summary>
        /// This ends the most recent StartTimeMeasure. Calls must nest and pair up like a stack.
        /// </summary>
        void EndTimeMeasure();

        // Flushes any buffered data to the log
        void Flush();
    }
}
