namespace ZalneZa.Common.UserInterface.CrashDump {
    /// <summary>Specifies the type of crash dump.</summary>
    public enum CrashDumpType {
        /// <summary>Mini crash dump (Standard contains call stack).</summary>
        Mini,
        /// <summary>Large crash dump (Debugging - contains global variables).</summary>
        Large,
        /// <summary>Full crash dump (Application - contains full memory).</summary>
        Full
    }
}
