namespace AlnoLix.ServerAPI.Provider
{
  /// <summary>
  /// Writes administration actions to an audit protocol.
  /// </summary>
  public interface IDatabaseProtocol
  {

    /// <summary>
    /// Protocols an administration action
    /// </summary>
    void ProtocolAdministrationAction(string userName, string action, string module,
    string statusDesc);
  }
}
