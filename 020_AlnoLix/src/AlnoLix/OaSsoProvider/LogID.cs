namespace AlnoLix.OaSsoProvider {
  /// <summary>
  ///   Identifiers of the log events written by the provider
  /// </summary>
  public enum LogID {
    /// <summary>
    /// Values 1 to 3 are general severities. Provider events are numbered from 1201 upward.
    /// </summary>
    CriticalError = 1,
    Error = 2,
    Warning = 3,

    // ***** general usage
    Initialize = 1201,
    Close = 1202,
    InformationalFunction = 1203,

    OpenDialog = 1204,
    CloseDialog = 1205,

    // ***** OA Sso specific
    UserGroups = 1206,
    FilterredUsers = 1207,
    MemberValid = 1208,
    CurrentUser = 1209,

    // ***** provider methods
    General = 1210,
    GetUserGroups = 1211,
    GetGroupUsers = 1212,
    IsValid = 1213,
    GetCurrentUser = 1214,
    D1203 = 1203,
    D1204 = 1204,
    D1205 = 1205,

    // ***** provider base
    ISPB_CONSTRUCTOR_10 = 1220,
    ISPB_INIT_10 = 1221,
    ISPB_INIT_20 = 1222,
    ISPB_CLOSE_10 = 1223,
    ISPB_ENABLESETTINGS_10 = 1224,
    ISPB_GETGROUPIDFILTER_10 = 1225,
    ISPB_GETUSERIDFILTER_10 = 1226,
    ISPB_GETUSERNAMEFILTER_10 = 1227,
    ISPB_GETALLUSERS_10 = 1228,
    ISPB_GETALLGROUPS_10 = 1229,

  }
}
