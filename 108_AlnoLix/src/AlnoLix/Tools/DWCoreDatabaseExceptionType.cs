/*
 * Codes for database-layer failures, grouped by area. Most values are implicit, counting up from
 * Unknown = 0, and a few explicit values leave gaps between groups.
 */
namespace AlnoLix.Tools
{
  public enum DWCoreDatabaseExceptionType
  {
    Unknown = 0, // an sql server exception or database exception that has not been handled at all //
    /// <summary>
    /// In this unbroken run from SourceTableMissing to ProcedureImplementationCannotUnDelete, the
    /// values are 1 to 39. Inserting a member anywhere here shifts the value of every member after
    /// it, up to the next explicit value.
    /// </summary>
    SourceTableMissing,
    SourceTableAlreadyExtended,
    DestinationTableExisting,
    HistoryTableMissing,
    ExtendedTableMissing,
    ObjectTypeMissing,
    DataTypeIdMissing,
    DataTypeSqlDefinitionOfVendorMissing,
    MainTableIdForObjectTypeMissing,
    MainTableNameForObjectTypeMissing,
    ProcedureCreationError,
    ColumnExisting,
    ProcedureImplementationCannotDelete,
    ParameterEmpty,
    ProcedureImplementationCannotUndoCheckout,
    ObjectIdMissingOrNotCheckedOutByUser,
    ProcedureImplementationCannotUndoCheckoutAll,
    ProcedureImplementationCannotCheckout,
    ObjectIdMissing,
    ProcedureImplementationCannotCheckinAll,
    ProcedureImplementationCannotCheckin,
    ObjectIdExisting,
    ProcedureImplementationCannotUpdate,
    PrimaryKeyOnTableMissing,
    DatabaseErrorOnCheckoutObjectId,
    UniqueConstraintReplacementExisting,
    PrimaryTableMissing,
    ExtendedPropertyOnObjectExisting,
    ExtendedPropertyOnObjectWithDifferentDataTypeExisting,
    ProcedureImplementationCannotSelectExtendedProperties,
    ProcedureImplementationCannotUpdateExtendedProperties,
    ExtendedPropertyOnObjectMissing,
    ProcedureImplementationCannotSelectStatusRecords,
    ProcedureImplementationCannotSelectHistoryRecords,
    ProcedureImplementationCannotSelectExtendedPropertyHistoryRecords,
    CheckinErrorDeletedObjectHasStillReference,
    ObjectAlreadyCheckedOut,
    ExtendedPropertiesMissing,
    ProcedureImplementationCannotUnDelete,
    #region Sec Start
    /// <summary>
    /// These continue the count, from 40 to 45.
    /// </summary>
    MissingAdministratorPermission,					
    MissingInsertPermission,						
    MissingUpdatePermission,						
    MissingDeletePermission,						
    MissingViewPermission,							
    MissingUpdateOrDeletePermission,
    #endregion
    /// <summary>
    /// These take 46, 47 and 48. ObjectIdNotDeleted is then 49 and
    /// MissingAdministerRepositoryPermission is 50.
    /// </summary>
    ProcedureImplementationCannotCheckoutAll,	
    ProcedureImplementationCannotDeleteAll,		
    ProcedureImplementationCannotUnDeleteAll,
    #region Missing Objects
    ObjectIdNotDeleted,
    #endregion
    #region Missing Administrative Rights
    MissingAdministerRepositoryPermission,
    #endregion   
    #region Catalog Problems
    /// <summary>
    /// ReorgChildSortNumbersError is 51 and ObjectIsStatic is 52.
    /// </summary>
    ReorgChildSortNumbersError,
    ObjectIsStatic,
    #endregion
    #region Sec Start 22x

    /// <summary>
    /// Implicitly 53.
    /// </summary>
    MissingInsertPrivateFolderPermission,

    #endregion

    /// <summary>
    /// DeleteLastAdministerAssignement is 54 and EverySsoUserGroupIsReadOnly is 55.
    /// </summary>
    DeleteLastAdministerAssignement,
    EverySsoUserGroupIsReadOnly,

    #region Reporting Service Catalog definition problems

    /// <summary>
    /// The explicit 68 leaves 56 to 67 unused. The two following members are 69 and 70.
    /// </summary>
    ReportingFolderNotUnique = 68,
    ReportingFolderTypeNotCompatible,

    ObjectTypeNotAllowedInCatalog,

    /// <summary>
    /// The explicit 72 leaves 71 unused, and the run continues up to
    /// ReportingReportTypeNotCompatible at 76.
    /// </summary>
    ReportingBookFolderNotUnique = 72,
    ReportingBookFolderTypeNotCompatible,
    ReportingBookTypeNotCompatible,
    ReportingBookReportTypeNotCompatible,
    ReportingReportTypeNotCompatible,

    #endregion

    #region Reporting Service Report definition problems

    /// <summary>
    /// Implicit numbering would also give 77, so this explicit value only fixes the number in
    /// place.
    /// </summary>
    ReportStyleNoStyleXML = 77,
    StyleXMLWrongType,
    StyleReferenceWrongType,
    StyleReferenceNotStyle,
    LinkReferenceWrongType,
    LinkReferenceNotReport,

    LinkReferenceRequired,
    ReferenceFromWrongCatalog,

    AdhocReportNoXml,
    AdhocXmlWrongType,

    MissingAdministerSchedulesPermission,

    NoProcessForVersion,
    /// <summary>
    /// Last member, with the value 89.
    /// </summary>
    VersionedProcessInvalidOperation
    #endregion
  }

}
