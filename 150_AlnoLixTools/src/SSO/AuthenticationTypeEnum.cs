namespace AlnoLix.Tools.SSO
{
  /// <summary>
  /// Kinds of authentication
  /// </summary>
  public enum AuthenticationTypeEnum
  {
    /// <summary>
    /// The custom values combine so that CustomUserAndGroups equals CustomUser | CustomGroups,
    /// which is 3.
    /// </summary>
    UserPassword = 0,
    CustomUser = 1,
    CustomGroups = 2,
    CustomUserAndGroups = 3
  }
}
