using System;

namespace AlnoLix.LogAPI
{
    /// <summary>
    /// The logging of a provider plug-in (BPA, Windows): a text log entry with its id and level, or
    /// an exception. Compiled into each plug-in that logs through it (139, 152).
    /// </summary>
    public interface ILog
    {
        void LOG(LogID logId, LogLevelType logType, params string[] Text);

        void LOG(Exception exception);
    }

    /// <summary>
    /// Ids of the log entries the plug-ins write.
    /// </summary>
    public enum LogID
    {
        // BPA provider
        SSOPROVIDERBPA_INIT = 1301,
        SSOPROVIDERBPA_GET = 1302,
        SSOPROVIDERBPA_RESULT = 1303,

        // Windows provider
        IDS_CLASSNAME = 1401,
        CreateSsoProviderObject = 1402,
        DestroySsoProviderObject = 1403,
        IsValid = 1404,
        GetCurrentUser = 1405,
        GetUserGroups = 1406,
        GetGroupUsers = 1407,
        LOG_UI__INIT = 1410,
        LOG_UI__CLOSE = 1411,
        LOG_UI__GETNAME = 1412,
        LOG_UI__SHOWDIALOG = 1413,
        LOG_UI__SHOWDIALOGRESULT = 1414,
        FRAMEWORK_ExternalProblem = 1420,
    }
}
