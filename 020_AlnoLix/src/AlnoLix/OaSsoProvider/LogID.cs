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

  }
}
