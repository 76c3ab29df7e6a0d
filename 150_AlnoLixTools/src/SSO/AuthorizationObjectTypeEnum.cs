namespace AlnoLix.Tools.SSO
{
  /// <summary>
  /// Kinds of authorization objects
  /// </summary>
  public enum AuthorizationObjectTypeEnum
  {
    /// <summary>
    /// Manual and Windows entries are users or groups, and the numeric values do not follow that
    /// grouping.
    /// </summary>
    ManualUser = 0,
    WindowsUser = 1,
    WindowsGroup = 2,
    ManualGroup = 3
  }
}
