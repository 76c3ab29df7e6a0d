/*
 * Numeric ids that the IApplicationLog methods take to tag each log entry. The values are grouped
 * in blocks by area: 30xxx for the models, logins, calculation and drivers, 40001 for the plain
 * application, 50xxx for the application parts, and 55xxx for the COM API, the connector and
 * metadata loading. Several names share one value, so the number alone does not tell which name a
 * caller used.
 */
namespace EltaNor.Common
{
    public enum LogId
    {
        ApplicationMessage = 30001,
        MaxValueExceeded = 30002,

        DWCoreModel = 30100,
        CommonModel = 30101,
        OlapModel = 30102,
        DatabaseModel = 30103,
        ReportingModel = 30104,

        ReportingLogin = 30200,
        ReportingLogout = 30201,
        AliasLogin = 30202,
        AliasLogout = 30203,

        ListCalculation = 30300,
        Writeback = 30301,
        ExecuteMdxQuery = 30302,
        Cache = 30303,
        ClearCache = 30304,

        AleaDriver = 30400,
        BisDriver = 30401,
        DataLinkDriver = 30402,
        OdboDriver = 30403,
        MpcDriver = 30404,
        RelationalDriver = 30405,
        XmlaDriver = 30406,

        AppStudioLogin = 50001,
        WebServicesLogin = 50002,

        BTBridge = 50100,
        MTBridge = 50101,
        UIBridge = 50102,

        OlapCore = 50200,

        Scripting = 50300,
        ScriptingScript = 50301,

        Spreadsheet = 50400,
        ReportLoad = 50401,
        ReportCalculation = 50402,

        Html = 50500,

        Licensing = 50600,
        ClientListDesigner = 50601,
        ASApplication = 50602,

        ComApi = 55001,

        Connector = 55100,
        LoadReportMetadata = 55200,
        LoadBookMetadata = 55201,
        LoadTaskMetadata = 55202,

        PlainApplication = 40001,

        // The ids the database object model (185) logs under.
        DatabaseObjectModel = 30500,
        DatabaseModelException = 30501,
        DatabaseDisconnectedError = 30502,
        DatabaseConnectionInvalidOperation = 30503,
        RelationalDatabaseInvalidConnectionState = 30504,
        ObjectModel_CubeDim = 30505,
        QueryProcessorErrors = 30506,
        MetaDataAccessGeneralInfo = 30507,
        Executor = 30508,
        Mdx = 30509,
        OlapDriver = 30510,
        OlapCache = 30511,
        CachedDatabaseAliasClearedInfo = 30512,
        msgTooManyAxisDimensions = 30513,
        /// <summary>
        /// Unknown holds the top of the 30500 block, so new ids in this block fit between 30514 and
        /// 30598.
        /// </summary>
        Unknown = 30599,
        /// <summary>
        /// e_30103 is an alias with the same value as DatabaseModel, so Enum.ToString may print
        /// either name.
        /// </summary>
        e_30103 = DatabaseModel,

        // The ids the client's application context (182) logs under.
        ApplicationContext = 50700,
        ApplicationManager = 50701,
        UnhandledException = 50702,
        HelpMissing = 50703,

        // The ids the drivers (179, 189) log under.
        MPCDriverException = MpcDriver,
        AleaDriverError = AleaDriver,
    }
}
