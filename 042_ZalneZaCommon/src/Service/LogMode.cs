using System;
using System.Data.Common;

namespace ZalneZa.Common.Service
{
    /// <summary>
    /// Represents log output configuration options.
    /// </summary>
    [Flags]
    public enum LogMode
    {
        /// <summary>
        /// No console output.
        /// </summary>
        None = 0,

        /// <summary>
        /// Logs to Windows service log.
        /// </summary>
        Service = 1,

        /// <summary>
        /// Logs to interactive desktop user console/window.
        /// </summary>
        Console = 2,

        /// <summary>
        /// Logs to debugger output.
        /// </summary>
        DebugOutput = 4,

        /// <summary>
        /// Hands entries to the log client's own target (the log service, or the file of a file log client);
        /// a failure there does not reach the caller.
        /// </summary>
        FireAndForget = Service,

        /// <summary>
        /// Logs to debugger output.
        /// </summary>
        Output = DebugOutput,

        /// <summary>
        /// The default mode of a file log client: entries go to its target.
        /// </summary>
        Info = FireAndForget
    }
}
