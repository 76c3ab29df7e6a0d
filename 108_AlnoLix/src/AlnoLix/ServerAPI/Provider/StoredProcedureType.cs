/*
 * Kinds of generated stored procedure. Unknown is first, so it is also the enum's default value.
 */
namespace AlnoLix.ServerAPI.Provider
{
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
    UpdateProperty
  }
}
