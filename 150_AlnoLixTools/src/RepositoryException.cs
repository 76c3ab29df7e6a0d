/*
 * Defines the repository's database error kinds and an exception that carries one of them. From a
 * SqlException it builds a readable message covering every SqlError, plus a dwDBErr XML document
 * that wraps each error and embeds any DBErr payload. Init then asks ParamXMLConvert for the error
 * number and the User parameter, which set ErrorType, Actor and ErrorNumber. Serialization stores
 * Actor, and ErrorType as a 16-bit value; both serializing and deserializing write the message to
 * LOG.
 */
using System;
using System.Text;
using System.Runtime.Serialization;
using System.Security.Permissions;   // SerializationFormatter
using System.Data.SqlClient; // SqlException
using AlnoLix.Resource; // ParamXMLConvert
using AlnoLix.Tools.Log;

namespace AlnoLix.Tools
{
  /// <summary>
  /// Database specific error types
  /// using values smaller than 100
  /// </summary>
  /// <remarks>
  /// Unused values in repository (values from 114 to 2499) :
  /// PrimaryKeyPredecessorIdMissing = 13
  /// ProcedureImplementationCannotSelectUrlSecurityComponents = 14
  /// SortNumberTooBig = 15
  /// DataTypeNotResizable = 119
  /// ExtendedPropertyShortened = 120
  /// ExtendedPropertyTypeChanged = 121
  /// CheckinErrorExistingObjectReference = 122
  /// CheckinErrorNonExistingObjectReference = 123
  /// DeleteErrorReferenceExisting = 124
  /// CascadingObjectCheckedOut = 125
  /// MissingObject = 2101
  /// DeletedObjectReferencePropertyValueExisting = 2199
  /// Paramerror = 2299
  /// BadLogin = 2399
  /// DuplicateKey = 2402
  /// OneResultSetExpected = 2499
  /// </remarks>
  public enum DWCoreDatabaseExceptionType
  {
    /// <summary>
    /// Init starts every instance at Unknown, and it stays there when there is no XML or parsing
    /// fails; both constructors take Unknown as the cue for their own fallback mapping.
    /// </summary>
    Unknown = 0,
    SourceTableMissing = 1,
    SourceTableAlreadyExtended = 2,
    DestinationTableExisting = 3,
    HistoryTableMissing = 4,
    ExtendedTableMissing = 5,
    ObjectTypeMissing = 6,
    DataTypeIdMissing = 7,
    DataTypeSqlDefinitionOfVendorMissing = 8,
    MainTableIdForObjectTypeMissing = 9,
    MainTableNameForObjectTypeMissing = 10,
    ProcedureCreationError = 11,
    ColumnExisting = 12,

    ProcedureImplementationCannotDelete = 13,
    ParameterEmpty = 14,
    ProcedureImplementationCannotUndoCheckout = 15,
    ObjectIdMissingOrNotCheckedOutByUser = 16,
    ProcedureImplementationCannotUndoCheckoutAll = 17,
    ProcedureImplementationCannotCheckout = 18,
    ObjectIdMissing = 19,
    ProcedureImplementationCannotCheckinAll = 20,
    ProcedureImplementationCannotCheckin = 21,
    ObjectIdExisting = 22,
    ProcedureImplementationCannotUpdate = 23,
    PrimaryKeyOnTableMissing = 24,
    DatabaseErrorOnCheckoutObjectId = 25,
    UniqueConstraintReplacementExisting = 26,
    PrimaryTableMissing = 27,
    ExtendedPropertyOnObjectExisting = 28,
    ExtendedPropertyOnObjectWithDifferentDataTypeExisting = 29,
    ProcedureImplementationCannotSelectExtendedProperties = 30,
    ProcedureImplementationCannotUpdateExtendedProperties = 31,
    ExtendedPropertyOnObjectMissing = 32,
    ProcedureImplementationCannotSelectStatusRecords = 33,
    ProcedureImplementationCannotSelectHistoryRecords = 34,
    ProcedureImplementationCannotSelectExtendedPropertyHistoryRecords = 35,
    CheckinErrorDeletedObjectHasStillReference = 36,
    ObjectAlreadyCheckedOut = 37,
    ExtendedPropertiesMissing = 38,
    ProcedureImplementationCannotUnDelete = 39,
    MissingAdministratorPermission = 40,
    MissingInsertPermission = 41,
    MissingUpdatePermission = 42,
    MissingDeletePermission = 43,
    MissingViewPermission = 44,
    MissingUpdateOrDeletePermission = 45,

    ProcedureImplementationCannotCheckoutAll = 46,
    ProcedureImplementationCannotDeleteAll = 47,
    ProcedureImplementationCannotUnDeleteAll = 48,
    ObjectIdNotDeleted = 49,
    MissingAdministerRepositoryPermission = 50,
    ReorgChildSortNumbersError = 51,
    ObjectIsStatic = 52,
    MissingInsertPrivateFolderPermission = 53,
    DeleteLastAdministerAssignement = 54,
    EverySsoUserGroupIsReadOnly = 55,
    
    /// <summary>
    /// No members exist for 56 to 67 or for 71; Init casts the parsed number directly, so such a
    /// number still becomes an ErrorType value whose ToString is just the digits.
    /// </summary>
    ReportingFolderNotUnique = 68,
    ReportingFolderTypeNotCompatible = 69,
    ObjectTypeNotAllowedInCatalog = 70,

    ReportingBookFolderNotUnique = 72,
    ReportingBookFolderTypeNotCompatible = 73,
    ReportingBookTypeNotCompatible = 74,
    ReportingBookReportTypeNotCompatible = 75,

    ReportingReportTypeNotCompatible = 76,
    ReportStyleNoStyleXML = 77,
    StyleXMLWrongType = 78,
    StyleReferenceWrongType = 79,
    StyleReferenceNotStyle = 80,
    LinkReferenceWrongType = 81,
    LinkReferenceNotReport = 82,
    LinkReferenceRequired = 83,
    ReferenceFromWrongCatalog = 84,
    AdhocReportNoXml = 85,
    AdhocXmlWrongType = 86,

    MissingAdministerSchedulesPermission = 87,

    // The kinds of error that the tree's members (151 AlnoLix.Tree, DataObjectBase.HandleDWCoreExceptions) tell apart.
    CheckedoutByOther = 88,
    ChildObjectsExist = 89,
    ELogExtended_UnavailableVersion = 90,
    FieldIsNotAllowed = 91,
    FieldIsRequired = 92,
    FieldNotAllowed = 93,
    FieldRequired = 94,
    ObjectAlreadyExists = 95,
    ObjectDoesNotExist = 96,
    ObjectTypeNone = 97,
    ObjectTypeNotAllowed = 98,
    ObjectTypeNotUnique = 99,
    ReferenceFieldIsNotAllowed = 100,
    ReferenceFieldNotAllowed = 101,
    ReferenceIsRequired = 102,
    ReferenceTypeWrong = 103,
    ReferencedObjectTypeIsNotAllowed = 104,
    ReferencedObjectTypeIsNotUnique = 105,
    ReferencedObjectTypeNone = 106,
    ReferencedObjectTypeNotAllowed = 107,
    ReferencedObjectTypeNotUnique = 108,
    ReferencedObjectTypeWrong = 109,
    StampObjectDoesNotExist = 110,
    Undefined = 111,
    UnkownMultipleUsers = 112,
    WrongCatalogReference = 113,
    CheckinFailed_AlreadyExits = 114,
    CheckinForeignKeyViolation = 115,
    DWCORE_ERROR_ALREADY_EXISTS = 116,
    DWCoreRepositoryIntegrityConstraintViolation = 117,
    DuplicateDataObjectCreated = 118,
    HierarchyLocked = 119,
    IdentifierAlreadyExist = 120,
    ObjectNameAlreadyExists = 121,
    /// <summary>
    /// Through Init's offset of 2000, members 88 to 122 give ErrorNumber values 2088 to 2122.
    /// </summary>
    PrimaryKeyUnique = 122,
  }

  //--- class DWCoreDatabaseException __________________________________________

  ///<summary>
  ///Exception class for database operation and protocol errors
  ///</summary>
  ///<remarks>
  /// The class is only used for SQL Server exceptions, but not for Oracle exceptions.
  /// For Oracle exceptions the DADBReorganizeFactory class creates an ODBCException instead (hardcoded).
  ///</remarks>
  [Serializable]
  public class DWCoreDatabaseException : DWCoreException
  {
    ///<summary>
    ///Specialized constructor
    ///</summary>
    public DWCoreDatabaseException(SqlException exception) :
      base(exception, GetErrorMessage(exception))
    {
      // GetErrorMessage has already built the message passed to the base constructor, and Init now
      // parses the XML. If the result is Unknown and SqlException.Number, the number of the first
      // error, is 2627, SQL Server's unique key violation, ErrorType becomes
      // UniqueConstraintReplacementExisting. This mapping leaves ErrorNumber as Init left it.
      this.Init(TransformToXML(exception));
      if ((exception != null) && (this.ErrorType == DWCoreDatabaseExceptionType.Unknown) &&
        (exception.Number == 2627))
        this.ErrorType = DWCoreDatabaseExceptionType.UniqueConstraintReplacementExisting;
    }

    ///<summary>
    ///Specialized constructor
    ///</summary>
    ///<param name="exception">Base exception - should be nested</param>
    ///<param name="error">Error number</param>
    ///<param name="message">Error message text</param>
    ///<param name="xml">XML with detail information</param>
    public DWCoreDatabaseException(Exception exception, int error, string message,
      string xml) : base(exception, message)
    {
      // The fallback for callers that supply their own number and XML: an Unknown result with
      // error 1 maps to UniqueConstraintReplacementExisting. Null or empty xml keeps Init's
      // defaults, so the mapping then depends on error alone.
      this.Init(xml);
      if ((this.ErrorType == DWCoreDatabaseExceptionType.Unknown) && (error == 1))
        this.ErrorType = DWCoreDatabaseExceptionType.UniqueConstraintReplacementExisting;
    }

    ///<summary>
    ///Serialization constructor (ISerializable)
    ///</summary>
    protected DWCoreDatabaseException(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
      // The message goes to LOG on every deserialization, in addition to the write in
      // GetObjectData.
      LOG.WriteError(this.Message);
      this.Actor = info.GetString("Actor");
      // ErrorType is read as Int16 because GetObjectData stores it that way, so the two must
      // change together.
      this.ErrorType = (DWCoreDatabaseExceptionType)info.GetInt16("ErrorType");
    }

    ///<summary>
    ///Serialization support (ISerializable)
    ///</summary>
    [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
    public override void GetObjectData(SerializationInfo Info, StreamingContext Context)
    {
      LOG.WriteError(this.Message);
      base.GetObjectData(Info, Context);
      //serializing additional data
      Info.AddValue("Actor", this.Actor);
      // ErrorType is narrowed to Int16; the defined members, up to 122, fit in that range.
      Info.AddValue("ErrorType", (Int16)ErrorType);
    }

    #region Public properties

    /// <summary>
    /// Gets the error type of the database exception
    /// </summary>
    public DWCoreDatabaseExceptionType ErrorType { get; private set; }

    /// <summary>
    /// Gets the operator's name
    /// </summary>
    public string Actor { get; private set; }
    #endregion

    #region Private helper methods

    //--- TransformToXML_________________________________________________________
    private static string TransformToXML(SqlException exception)
    {
      // Null gives an empty string, which makes Init keep Unknown and an empty Actor.
      if (exception == null)
        return string.Empty;
      
      // The document has a dwDBErr root with one Native element per SqlError, holding Message,
      // Procedure and Line elements whose val attributes carry the values.
      StringBuilder stringBuilder = new StringBuilder();
      // XML root element
      stringBuilder.Append("<dwDBErr>");

      //--- For each error
      foreach (SqlError sqlError in exception.Errors)
      {
        stringBuilder.Append("<Native>");

        // The ampersand is escaped first; escaping it later would re-escape the ampersands of the
        // entities added for angle brackets and quotes, turning the entity for less-than into text
        // that no longer decodes to that sign.
        string message = sqlError.Message.Replace("&", "&amp;");
        message = message.Replace("<", "&lt;");
        message = message.Replace(">", "&gt;");
        message = message.Replace("\"", "&quot;");

        stringBuilder.Append("<Message val=\"" + message + "\"/>");
        stringBuilder.Append("<Procedure val=\"" + sqlError.Procedure + "\"/>");
        stringBuilder.Append("<Line val=\"" + sqlError.LineNumber + "\"/>"); 

        // RAISERROR with a message text reports number 50000; such a message that starts with a
        // DBErr element is appended unescaped inside Native, so ParamXMLConvert can read it as
        // XML.
        if (sqlError.Number == 50000 && sqlError.Message.StartsWith("<DBErr "))
        {
          // DBError
          stringBuilder.Append(sqlError.Message);
        }
        stringBuilder.Append("</Native>");
      }

      stringBuilder.Append("</dwDBErr>");

      return stringBuilder.ToString();
    }

    //--- GetErrorMessage_________________________________________________________
    private static string GetErrorMessage(SqlException exception)
    {
      // A null exception gives an empty message for the base constructor.
      if (exception == null)
        return string.Empty;
      StringBuilder stringBuilder = new StringBuilder();

      //--- For each error
      foreach (SqlError sqlError in exception.Errors)
      {
        // A newline separates successive errors, with none before the first.
        if (stringBuilder.Length > 0)
          stringBuilder.Append("\n");
        stringBuilder.Append("Database error in procedure " + sqlError.Procedure + ", line " +
          sqlError.LineNumber + ": ");
        // ConvertDBErr turns a DBErr payload into readable text; the raw message is used when it
        // returns null.
        if (sqlError.Number == 50000 && sqlError.Message.StartsWith("<DBErr "))
          stringBuilder.Append(new ParamXMLConvert().ConvertDBErr(sqlError.Message) ?? sqlError.Message);
        else
          stringBuilder.Append(sqlError.Message);
      }

      return stringBuilder.ToString();
    }

    //--- Init___________________________________________________________________
    private void Init(string xml)
    {
      //--- Default values for an unknown dwDBErr
      this.ErrorType = DWCoreDatabaseExceptionType.Unknown;
      // These defaults remain when xml is null or empty, or when parsing throws before ErrorType
      // is set.
      this.Actor = string.Empty;

      //--- If there is an xml-based dwDBErr...
      if (!string.IsNullOrEmpty(xml))
      {
        // Any exception from ParamXMLConvert is swallowed, but finished steps keep their effect:
        // if GetDBErrNumber succeeds and GetDBFunctionParameter throws, ErrorType is set while
        // Actor stays empty and ErrorNumber is not assigned.
        try
        {
          ParamXMLConvert convert = new ParamXMLConvert();

          // The parsed number is cast without checking that it names a member.
          int errorType = convert.GetDBErrNumber(xml);
          //--- The dwDBErr is valid, so use its values
          //--- First convert it into DWCoreDatabaseExceptionType
          this.ErrorType = (DWCoreDatabaseExceptionType)errorType;
          // Actor takes the User parameter of the DBErr function found in the XML.
          this.Actor = convert.GetDBFunctionParameter(xml, "User");
          // ObjectAlreadyCheckedOut, 37, gives 2037, and a parsed 0 gives 2000, while ErrorType
          // stays Unknown.
          this.ErrorNumber = 2000 + (int)this.ErrorType;
        }
        catch
        {
        }
      }
    }

    #endregion
  }
}
