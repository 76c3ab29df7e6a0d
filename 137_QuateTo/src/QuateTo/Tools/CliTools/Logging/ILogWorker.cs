using System;

namespace QuateTo.Tools.CliTools.Logging
{
    /// <summary>
    /// Used to logs formatted log messages with different levels of severity.
    /// </summary>
    internal interface ILogWorker
    {
        /// <summary>
        /// Settings that govern how this worker formats and filters the messages it logs.
        /// </summary>
        Settings Settings { get; }
        void DoLog(Level level, Exception cause, string format, params object[] args);
    }
}
