namespace ZalneZa.Repository.Common.Exceptions
{
  /// <summary>
  /// Types of errors produced in the database with the target referencing an element inside the database.
  /// </summary>
  public enum RepositoryDatabaseExceptionType:int
  {
    /// <summary>
    /// Generic not specialized database error. See the repository log file for more detail.
    /// </summary>
    Unknown,
    /// <summary>
    /// Table of the src object type is missing in the database. 
    /// </summary>
    SourceTableMissing,
    /// <summary>
    /// Table of the src object type already extended with columns of the dst object type. 
    /// </summary>
    SourceTableAlreadyExtended,
    /// <summary>
    /// Table of the dst object type already exists in the database.
    /// </summary>
    DestinationTableExisting,
    /// <summary>
    /// History Table missing in the database. 
    /// </summary>
    HistoryTableMissing, 
    /// <summary>
    /// Table of the src object type is not extended with columns of the dst object type. 
    /// </summary>
    ExtendedTableMissing,
    /// <summary>
    /// Definition of the object type is missing in the database. 
    /// </summary>
    ObjectTypeMissing,
    /// <summary>
    /// Definition of the dst type is missing in the database. 
    /// </summary>
    DataTypeIdMissing,
    /// <summary>
    /// Definition of the dst type sql-vendor-specific is missing in the database.
    /// </summary>
    DataTypeSqlDefinitionOfVendorMissing,
    /// <summary>
    /// Main Table ID of the object type is missing in the database. 
    /// </summary>
    MainTableIdForObjectTypeMissing,
    /// <summary>
    /// Main Table Name of the object type is missing in the database.
    /// </summary>
    MainTableNameForObjectTypeMissing,
    /// <summary>
    /// Procedure is missing in the database. 
    /// </summary>
    ProcedureCreationError,
    /// <summary>
    /// Column of the dst type already exists in the src table. 
    /// </summary>
    ColumnExisting, 
    /// <summary>
    /// The procedure implementation prevented the deletion of the object because it cannot delete the object from the src table (e.g. src table missing).
    /// </summary>
    ProcedureImplementationCannotDelete,
    /// <summary>
    /// One or more parameters of the database operation call are missing.
    /// </summary>
    ParameterEmpty,
    /// <summary>
    /// The procedure implementation prevented the checkout undo of the object because it cannot delete the object from the src table (e.g. src table missing).
    /// </summary>
    ProcedureImplementationCannotUndoCheckout,
    /// <summary>
    /// The object is missing in the table or it is not checked out by the current user.
    /// </summary>
    ObjectIdMissingOrNotCheckedOutByUser,
    /// <summary>
    /// The procedure implementation prevented the mass checkout undo of the object because it cannot delete the object from the src table (e.g. src table missing).
    /// </summary>
    ProcedureImplementationCannotUndoCheckoutAll,
    /// <summary>
    /// The procedure implementation prevented the checkout of the object because it cannot update the object from the src table (e.g. src table missing).
    /// </summary>
    ProcedureImplementationCannotCheckout,
    /// <summary>
    /// The object is missing in the database.
    /// </summary>
    ObjectIdMissing,
    /// <summary>
    /// The procedure implementation prevented the  mass checkin of the object because it cannot update the object in the table (maybe is missing the src table).
    /// </summary>
    ProcedureImplementationCannotCheckinAll,
    /// <summary>
    /// The procedure implementation prevented the  checkin of the object because it cannot update the object in the table (maybe is missing the src or the child access table).
    /// </summary>
    ProcedureImplementationCannotCheckin,
    /// <summary>
    /// The procedure implementation prevented the insertion of the object because it cannot insert the row in the table (maybe is missing the src or the child access table).
    /// </summary>
    ObjectIdExisting,
    /// <summary>
    /// The procedure implementation prevented the update of the object because it cannot update the row in the table (maybe is missing the src or the child access table).
    /// </summary>
    ProcedureImplementationCannotUpdate,
    /// <summary>
    /// The primary key on the src table is missing.
    /// </summary>
    PrimaryKeyOnTableMissing,
    /// <summary>
    /// Some problem occurred while checking out the object.
    /// </summary>
    DatabaseErrorOnCheckoutObjectId,
    /// <summary>
    /// The unique constraint replacement (unique post processing) on the DB table already exists.
    /// </summary>
    UniqueConstraintReplacementExisting,
    /// <summary>
    /// The primary table is missing.
    /// </summary>
    PrimaryTableMissing,
    /// <summary>
    /// The property of the extended object (row/column in the extended table) already exist in the database.
    /// </summary>
    ExtendedPropertyOnObjectExisting,
    /// <summary>
    /// The property of the extended object (row/column in the extended table) with different data types already exists in the database.
    /// </summary>
    ExtendedPropertyOnObjectWithDifferentDataTypeExisting,
    /// <summary>
    /// The procedure implementation cannot select extended properties from extended tables( e.g. one extended table is missing).
    /// </summary>
    ProcedureImplementationCannotSelectExtendedProperties,
    /// <summary>
    /// The procedure implementation prevented the update of the extended object properties because it cannot update the row in the extended table (maybe is missing the extended table).
    /// </summary>
    ProcedureImplementationCannotUpdateExtendedProperties,
    /// <summary>
    /// The property of the extended object (row/column in the extended table) is missing in the database.
    /// </summary>
    ExtendedPropertyOnObjectMissing,
    /// <summary>
    /// The procedure implementation prevented the select of the status records of the object because it cannot select the status row in the status table (maybe is missing the status access table).
    /// </summary>
    ProcedureImplementationCannotSelectStatusRecords,
    /// <summary>
    /// The procedure implementation prevented the select of the history of the object because it cannot select rows in the tables (maybe is missing one table in the history access table).
    /// </summary>
    ProcedureImplementationCannotSelectHistoryRecords,
    /// <summary>
    /// The procedure implementation cannot select the history of the extended properties from the extended table( e.g. maybe one extended table is missing).
    /// </summary>
    ProcedureImplementationCannotSelectExtendedPropertyHistoryRecords,
    /// <summary>
    /// The check in is like a delete operation and the procedure implementation has detected that some different objects reference it and use an old revision.
    /// </summary>
    CheckinErrorDeletedObjectHasStillReference,
    /// <summary>
    /// The procedure implementation prevented the select of the refresh of the object because it cannot select the status row in the table status (maybe is missing the status access table).
    /// </summary>
    ObjectAlreadyCheckedOut,
    /// <summary>
    /// The Process has not get any extended property for the object type.
    /// </summary>
    ExtendedPropertiesMissing,
    /// <summary>
    /// The procedure implementation prevented the Undelete of the object because it cannot undelete the row in the table (maybe is missing the src or the child access table).
    /// </summary>
    ProcedureImplementationCannotUnDelete,
    /// <summary>
    /// enough permissions
    /// </summary>
    MissingAdministratorPermission,
    /// <summary>
    /// The insert in use need the add permission.
    /// </summary>
    MissingInsertPermission,
    /// <summary>
    /// The update operation need the edit permission.
    /// </summary>
    MissingUpdatePermission,
    /// <summary>
    /// The delete operation need the delete permission.
    /// </summary>
    MissingDeletePermission,
    /// <summary>
    /// To return read only items the database access need at least a read only permission.
    /// </summary>
    MissingViewPermission,
    /// <summary>
    /// Some operation needs update or delete permission.
    /// </summary>
    MissingUpdateOrDeletePermission,
    /// <summary>
    /// The procedure implementation prevented the mass checkout of the object because it cannot update the object from the src table (e.g. src table missing).
    /// </summary>
    ProcedureImplementationCannotCheckoutAll,
    /// <summary>
    /// The procedure implementation prevented the mass deletion of the object because it cannot delete the object from the src table (e.g. src table missing).
    /// </summary>
    ProcedureImplementationCannotDeleteAll,
    /// <summary>
    /// The procedure implementation prevented the mass Undelete of the object because it cannot undelete the row in the table (maybe is missing the src or the child access table).
    /// </summary>
    ProcedureImplementationCannotUnDeleteAll,
    /// <summary>
    /// The object id to be undeleted is not deleted
    /// </summary>
    ObjectIdNotDeleted,
    /// <summary>
    /// Enough permissions to modify the repository schema.
    /// </summary>
    MissingAdministerRepositoryPermission,
    /// <summary>
    /// Error setting the child objects' sort number.
    /// </summary>
    ReorgChildSortNumbersError,
    /// <summary>
    /// The object cannot be checked out or deleted.
    /// </summary>
    ObjectIsStatic,
    /// <summary>
    /// Permission for inserting created content into the private folder
    /// </summary>
    MissingInsertPrivateFolderPermission,
    /// <summary>
    /// The last administer permission can't be deleted.
    /// </summary>
    DeleteLastAdministerAssignement,
    /// <summary>
    /// All SsoUserGroupss are readonly for Checkout to connect has to be set to a Master Repository.
    /// </summary>
    EverySsoUserGroupIsReadOnly,

    /// <summary>
    /// Not unique join predicate found in the Reporting Folder.
    /// </summary>
    ReportingFolderNotUnique = 67 + 1,
    /// <summary>
    /// The Reporting Folder is a different item type and has to be the same.
    /// </summary>
    ReportingFolderTypeNotCompatible,
    /// <summary>
    /// The Object Item type is not allowed in the Catalog.
    /// </summary>
    ObjectTypeNotAllowedInCatalog,
    /// <summary>
    /// Not unique join predicate found in the Reporting Book Folder.
    /// </summary>
    ReportingBookFolderNotUnique = 71 + 1,
    /// <summary>
    /// The Reporting Book Folder is a different item type and has to be the same.
    /// </summary>
    ReportingBookFolderTypeNotCompatible,
    /// <summary>
    /// The Reporting Book is a different item type and has to be the same.
    /// </summary>
    ReportingBookTypeNotCompatible,
    /// <summary>
    /// The Reporting Book Report is a different item type and has to be the same.
    /// </summary>
    ReportingBookReportTypeNotCompatible,
    /// <summary>
    /// The Reporting Report is a different item type and has to be the same.
    /// </summary>
    ReportingReportTypeNotCompatible,
    /// <summary>
    /// The Stream stored in the style does not contain a xml - data can not be checked in.
    /// </summary>
    ReportStyleNoStyleXml,
    /// <summary>
    /// The Style Xml relation is of the wrong type.
    /// </summary>
    StyleXmlWrongType,
    /// <summary>
    /// The Style Reference relation is of the wrong type.
    /// </summary>
    StyleReferenceWrongType,
    /// <summary>
    /// The Style Reference relation does not reference a style.
    /// </summary>
    StyleReferenceNotStyle,
    /// <summary>
    /// The Reference Link relation is of the wrong type.
    /// </summary>
    LinkReferenceWrongType,
    /// <summary>
    /// The Reference Link relation does not reference a report.
    /// </summary>
    LinkReferenceNotReport,
    /// <summary>
    /// A Reference Link relation is required to actually point to a report.
    /// </summary>
    LinkReferenceRequired,
    /// <summary>
    /// The Reference must come from the same catalog as the containing object.
    /// </summary>
    ReferenceFromWrongCatalog,
    /// <summary>
    /// Definition (xml) of the Ad Hoc report missing.
    /// </summary>
    AdhocReportNoXml,
    /// <summary>
    /// One of the related objects is not an xml object.
    /// </summary>
    AdhocXmlWrongType,
    /// <summary>
    /// Missing permission to modify schedules
    /// </summary>
    MissingAdministerSchedulesPermission,
    /// <summary>
    /// The object cannot be deleted.
    /// </summary>
    ObjectProtected,
    /// <summary>
    /// Cannot delete currently logged on user.
    /// </summary>
    DeleteCurrentlyLoggedOnUser,
    /// <summary>
    /// Specified name is already on use by another content object, which is protected.
    /// </summary>
    UniqueNameProtectedByContent,

    /// <summary>
    /// Source application process does not exist.
    /// </summary>
    SourceApplicationProcessNotExists,
    /// <summary>
    /// Application process version or name does not match expected value.
    /// </summary>
    ApplicationProcessVersionOrNameChanged,
    /// <summary>
    /// The where clause is too long
    /// </summary>
    WhereClauseTooLong,

    // Other names the engine (056) gives the same values.
    ObjectCheckedOutException = ObjectAlreadyCheckedOut
  }
}
