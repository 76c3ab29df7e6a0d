namespace ZalneZa.Common.Database.Internal
{
    /// <summary>
    /// Event ids the database exceptions are logged with.
    /// </summary>
    internal static class TraceEventType
    {
        public const int DatabaseObjectNameTooLong = ZalneZa.Common.LogId.DatabaseObjectNameTooLong;
        public const int ConnectionLost = LogId.ConnectionLostError;
        public const int DatabaseAction = LogId.DatabaseActionException;
    }
}
