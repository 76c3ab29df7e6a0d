namespace ZalneZa.Repository.Common.Metadata.Administration
{
  /// <summary>
  /// Information about repository area for protocol.
  /// </summary>
  public enum ProtocolGroup
  {
    /// <summary>
    /// Repository objects.
    /// </summary>
    DataObject,
    /// <summary>
    /// SSO link.
    /// </summary>
    SsoLink,
    /// <summary>
    /// Operations with repository in pending mode.
    /// </summary>
    PendingOperations,
    /// <summary>
    /// Advance cleaning of repository.
    /// </summary>
    AdvanceCleaning,
    /// <summary>
    /// User management.
    /// </summary>
    UserManagement,
    /// <summary>
    /// Authentication systems.
    /// </summary>
    AuthenticationSystem,
    /// <summary>
    /// Schedule activities.
    /// </summary>
    ScheduleActivities,
    /// <summary>
    /// Transaction history.
    /// </summary>
    History,
    /// <summary>
    /// Repository settings.
    /// </summary>
    RepositorySetting,
    /// <summary>
    /// Sso settings.
    /// </summary>
    SsoSettings,

    // Members the engine (056) names.
    Management,
    OtherOperation,
    RepositoryStructure,
    Security,
    WriteLog
  }
}
