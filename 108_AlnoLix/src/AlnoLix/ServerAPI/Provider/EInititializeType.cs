namespace AlnoLix.ServerAPI.Provider
{
  /// <summary>
  /// Kind of connection a connector is initialised for. This also decides which catalogue objects
  /// ListOfObjects returns.
  /// </summary>
  public enum EInititializeType
  {
    /// <summary>
    /// Db connection to manage endpoints / objects and user / roles / permissions
    /// </summary>
    DataReadWrite,
    /// <summary>
    /// Sso db connection
    /// </summary>
    SsoReadOnly,
    /// <summary>
    /// Sso db connection without bootstrapping
    /// </summary>
    AdminReadOnly
  }
}
