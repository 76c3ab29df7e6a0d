namespace EltaNor.Panes
{
  /// <summary>
  /// Operation, uvnitř které volám Test.
  /// </summary>
  public enum ObjectDatabaseExistenceTestOperation
  {
    /// <summary>
    /// Names the operation during which the existence test runs.
    /// </summary>
    Adding,
    Selecting,
    Deleting,
    Editing,
    Refreshing,
  }
}
