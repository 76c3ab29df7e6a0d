/*
 * Declares two enumerations: InitializeType with three values, and StoredProcedureType, which
 * names stored procedure call kinds. Its later members are aliases that reuse the numbers of
 * earlier members and add no new values. Since every number is implicit, inserting a member before
 * others renumbers all later members and the aliases bound to them.
 */
namespace ZalneZa.Repository.Connector
{
  /// <summary>
  /// DataReadWrite is member 0, so default(InitializeType) yields it.
  /// </summary>
  public enum InitializeType
  {
    DataReadWrite,
    SsoReadOnly,
    AdminReadOnly
  }

  public enum StoredProcedureType
  {
    /// <summary>
    /// As member 0, Unknown is the value of default(StoredProcedureType) and of any unassigned
    /// field of this type.
    /// </summary>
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
    SelectObjectVersionPage,

    // The kinds the storage drivers select their procedure parameters by.
    DoNothing,
    GetExtendedProperties,
    ExistExtendedProperty,
    HardDelete,
    DropObject,
    SoftDelete,
    SoftDeleteAndUndelete,

    BaseCategoryQuery,
    BaseCategoryQueryEx,
    Select,
    SelectChildrenObjectIds,
    SelectLazyProperties,
    SelectEditionDate,
    SelectNextEditionDate,
    DeleteCommand,
    DeleteCommandEx,
    PurgeCommand,
    PurgeCommandEx,
    SetDeleted,
    SetDeletedEx,
    SetUndeleted,
    SetUndeletedEx,

    Check,
    Export,
    ExportWhereUsed,
    DeleteWhereUsed,
    UndeleteWhereUsed,
    Purge,
    PurgeWhereUsed,
    GetObject,
    GetObjectForRevert,
    GetObjectUses,
    GetObjectWhereUsed,
    GetObjectVersion,
    GetObjectVersionProperty,

    // Other names the engine (056) gives the same values.
    ListVersion = SelectObjectVersion,
    ListVersionPage = SelectObjectVersionPage,
    SelectVisibleWP = SelectVisibleObjects,
    SelectManyManyWOP = SelectObjectForRefresh,
    SelectSpecialManyWP = SelectObjectVersion,
    SelectLogicalHistory = SelectHistoryIDs,
    DeleteRecursive = Delete,
    UndeleteRecursive = UnDelete,

    // Other names the drivers give the engine's selects with a where clause.
    SelectObjectsPageResultType = SelectObjectVersion,
    SelectObjectsPageResultTypeFast = SelectObjectVersionPage,
    SelectObjectsReference = SelectObjectForRefresh,
    SelectExtendedProperties = SelectVisibleObjects,
    SelectCommand = SelectObjectVersion,
    SelectCommandId = SelectObjectForRefresh,
    SelectCommandJoin = SelectWhere,
    SelectCommandPaged = SelectObjectVersionPage,
    SelectIdCommandEx = SelectVisibleObjects,
    GetObjectType = SelectObjectForRefresh,
    GetObjectPermissions = SelectVisibleObjects,
    GetObjectDefinitionStatic = SelectObjectVersion,
    GetObjectDefinitionDynamic = SelectWhere,
    GetObjectDefinitionDynamicPaging = SelectObjectVersionPage
  }
}
