using System;

namespace QuateTo.Tools.CliTools.Logging
{
    /// <summary>
    /// Values are distinct bits, so levels can be combined into a mask; None is zero and sets no
    /// bit.
    /// </summary>
    [Flags]
    internal enum Level
    {
        /// <summary>
        /// No messages are logged.
        /// </summary>
        None = 0,

        /// <summary>
        /// Only error messages are logged.
        /// </summary>
        Error = 1,

        /// <summary>
        /// Only warning and error messages are logged.
        /// </summary>
        Warn = 2,

        /// <summary>
        /// Only informational, warning and error messages are logged.
        /// </summary>
        Info = 4,

        /// <summary>
        /// All messages are logged.
        /// </summary>
        Debug = 8
    }
}
