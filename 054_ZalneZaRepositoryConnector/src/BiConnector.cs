namespace ZalneZa.Repository.Connector
{
  /// <summary>
  /// Selects the connection mode; only DataReadWrite allows data to be written.
  /// </summary>
  public enum InitializeType
  {
    DataReadWrite,
    SsoReadOnly,
    AdminReadOnly
  }

  /// <summary>
  /// Kinds of stored procedures; Unknown is the default value, so a type that was never set is
  /// treated as unknown.
  /// </summary>
  public enum StoredProcedureType
  {
    Unknown,

    Checkin,
    CheckinAll,

    Checkout,
    CheckoutAll,

    UndoCheckout,
    UndoCheckoutAll,

    Delete,
    DeleteAll,

    UnDelete,
    UnDeleteAll,

    SelectBlanco,
    SelectId,
    SelectExtended,
    SelectWhere,
    SelectHistoryIDs,
    SelectHistory,
    SelectExtendedHistory,
    UpdateProperty,
    SelectObjectVersion,
    SelectVisibleObjects,
    SelectObjectForRefresh,
    SelectObjectVersionPage
  }
}
