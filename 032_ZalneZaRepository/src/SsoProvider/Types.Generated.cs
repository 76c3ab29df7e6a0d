/*
 * Numeric log event identifiers, with severity levels in the low values and individual operations
 * numbered from 1001.
 */
namespace ZalneZa.Repository.SsoProvider
{
    internal enum LogId
    {
        CriticalError = 1,
        Error = 2,
        Warning = 3,
        /// <summary>
        /// Operation identifiers start at 1001, clear of the severity codes 1 to 3.
        /// </summary>
        Initialize = 1001,
        Close = 1002,
        InformationalFunction = 1003,
        OpenDialog = 1004,
        CloseDialog = 1005,
        UserGroups = 1006,
        FilterredUsers = 1007,
        MemberValid = 1008,
        CurrentUser = 1009,
        CurrentGroup = 1010,
        UpdateMember = 1011,
        ConfigDefinition = 1012,
        TransformConfig = 1013,
    }
}
