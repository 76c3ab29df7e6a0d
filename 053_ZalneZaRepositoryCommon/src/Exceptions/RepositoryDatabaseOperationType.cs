namespace ZalneZa.Repository.Common.Exceptions
{
  /// <summary>
  /// Types of repository database operation. Some of this operations can produce errors in the database invoking the stored procedures and functions. 
  /// </summary>
  public enum RepositoryDatabaseOperationType
  {
    /// <summary>
    /// Undefined database operation.
    /// </summary>
    Unknown,
    /// <summary>
    /// Database operation Insert record in table.
    /// </summary>
    Insert,
    /// <summary>
    /// Database operation Update record in table.
    /// </summary>
    Update,
    /// <summary>
    /// Database operation Delete or Undelete record in table.
    /// </summary>
    DeleteUndelete,
    /// <summary>
    /// Database operation Get history of record in table.
    /// </summary>
    SelectHistory,
    /// <summary>
    /// Database operation Get history of record in table with statistics.
    /// </summary>
    SelectHistoryStat,
    /// <summary>
    /// Database operation Check in record ot table.
    /// </summary>
    Checkin,
    /// <summary>
    /// Database operation Check out record ot table.
    /// </summary>
    Checkout,
    /// <summary>
    /// Database operation Undo check out record in table.
    /// </summary>
    UndoCheckout,
    /// <summary>
    /// Database operation Refresh record in table.
    /// </summary>
    SelectRefresh,
    /// <summary>
    /// Database operation Return visible records in table.
    /// </summary>
    SelectVisible,
    /// <summary>
    /// Database operation Select record in table.
    /// </summary>
    Select,
    /// <summary>
    /// Database operation extended Select record in table.
    /// </summary>
    SelectEx,
    /// <summary>
    /// Database operation extended Update record in table.
    /// </summary>
    UpdateEx,
    /// <summary>
    /// Database operation extended Select History of record in table.
    /// </summary>
    SelectHistoryEx,
    /// <summary>
    /// Database operation Determine common Permissions.
    /// </summary>
    CommonPermissionCheck
  }
}
