/*
 * Gives each member an explicit integer: the three severity members take 1 to 3, and the remaining
 * members run consecutively from 1001.
 */
namespace ZalneZa.Repository.SsoProvider {
    internal enum LogId {
        CriticalError = 1,
        Error = 2,
        Warning = 3,
        /// <summary>
        /// This block starts at 1001, leaving a gap after the severity codes.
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
