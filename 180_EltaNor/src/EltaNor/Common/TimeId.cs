namespace EltaNor.Common
{
    public enum TimeId
    {
        /// <summary>
        /// TimeId values are separate from LogId, in the 60xxx range.
        /// </summary>
        ReportingLogin   = 60001,
        AliasLogin       = 60002,
        ExecuteMdxQuery  = 60003,
        Writeback        = 60004,
        SearchObject     = 60005,
        AppStudioLogin   = 60100,
        WebServicesLogin = 60101,
        ReportLoad       = 60102,
        ReportCalculation = 60103,

        // RT related measurings
        LoadReportMetadata = 60104,
        /// <summary>
        /// These match the LoadReportMetadata, LoadBookMetadata and LoadTaskMetadata LogIds so the
        /// same operation has both a log ID and a time ID.
        /// </summary>
        LoadBookMetadata = 60105,
        LoadTaskMetadata = 60106,

        // The time ids the database object model (185) measures under.
        CachedDatabaseExecuteMDX = 60200,
        SpreadingExecute = 60201,
        MdxExecution = ExecuteMdxQuery,

        // The time ids the drivers (189) measure under.
        MPCExecuteMDX = ExecuteMdxQuery,
        // The names the client forms (186) use.
        ConnectDatabases = 60300,
        // The names the desktop client (160) uses.
        CreateOVApplicationSession = 60301,
        // The name the client's report editor (169) measures a report load under.
        SpreadsheetLoadReport = 60302,
    }
}
