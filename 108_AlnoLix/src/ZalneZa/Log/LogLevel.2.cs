namespace ZalneZa.Log {
    /// <summary>
    /// Values rise from most severe (Critical 0) to most verbose (Debug 4). Keep this numeric order
    /// when adding levels.
    /// </summary>
    public enum LogLevel {
        /// <summary>The log level for Critical messages.</summary>
        Critical = 0x00,
        /// <summary>The log level for Errors messages.</summary>
        Error = 0x01,
        /// <summary>The log level for Warnings messages.</summary>
        Warn = 0x02,
        /// <summary>The log level for Information messages.</summary>
        Info = 0x03,
        /// <summary>The log level for Debugging messages.</summary>
        Debug = 0x04,
    }
}
