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
        DebugOutput = 4
    }
}
