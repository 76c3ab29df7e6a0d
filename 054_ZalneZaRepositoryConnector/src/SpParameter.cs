using System;
using ZalneZa.Common;
using ZalneZa.Common.Extenders;
using ZalneZa.Repository.Common.Metadata.Selection;

namespace ZalneZa.Repository.Connector
{
    /// <summary>
    /// Encapsulates parameters used in stored prodedure calls
    /// </summary>
    public class SpParameter
    {
        /// <summary>
        /// Class containing default values for parameter values
        /// </summary>
        public static class Default
        {
            /// <summary>
            /// Empty string constant to avoid retyping confusion
            /// </summary>
            private const string EmptyStr = "";

            /// <summary>
            /// Default type
            /// </summary>
            public const StoredProcedureType Type = StoredProcedureType.Unknown;

            /// <summary>
            /// Default object ID
            /// </summary>
            public static readonly ObjectId ObjectId = ObjectId.Empty;

            /// <summary>
            /// Default user ID
            /// </summary>
            public static readonly ObjectId UserId = ObjectId.Empty;

            /// <summary>
            /// Default where clause
            /// </summary>
            public const string WhereClause = EmptyStr;

            /// <summary>
            /// Default order clause definition
            /// </summary>
            public const string OrderDefinition = EmptyStr;

            /// <summary>
            /// Default loading type
            /// </summary>
            public static readonly DataLoadingType LoadingType = DataLoadingType.NotLazyOnly;

            /// <summary>
            /// Default return type
            /// </summary>
            public static readonly DataReturnType ReturnType = DataReturnType.Public;

            /// <summary>
            /// Defautl lazy load flag
            /// </summary>
            public const bool LazyLoad = false;

            /// <summary>
            /// Default property name
            /// </summary>
            public const string PropertyName = EmptyStr;

            /// <summary>
            /// Default property value
            /// </summary>
            public const string Value = EmptyStr;

            /// <summary>
            /// Default delete flag
            /// </summary>
            public const bool Deleted = false;

            /// <summary>
            /// Default recursive flag
            /// </summary>
            public const bool Recursive = false;

            /// <summary>
            /// Default silent flag
            /// </summary>
            public const bool Silent = false;

            /// <summary>
            /// Default comment
            /// </summary>
            public const string Comment = EmptyStr;

            /// <summary>
            /// Default object permission flag (returns only this objects that current user are grandet ot have permissions on)
            /// </summary>
            public const bool AllPermissions = false;

            /// <summary>
            /// Defualt start row
            /// </summary>
            public const int StartRow = 1;

            /// <summary>
            /// Default page size
            /// </summary>
            public const int PageSize = 0;
        }

        #region Private fields

        /// <summary>
        /// These backing fields are never null once the constructor has run, because the setters
        /// map null to an empty string.
        /// </summary>
        private string _whereClause;
        private string _comment;
        private string _orderDefinition;

        #endregion Private fields

        #region Constructors

        /// <summary>
        /// Constructs parameter object containing stored procedure parameters
        /// </summary>
        public SpParameter()
            : this(StoredProcedureType.Unknown, false, Default.ObjectId, null) { }

        /// <summary>
        /// Constructs parameter object containing stored procedure parameters
        /// </summary>
        /// <param name="type">Type of stored procedure (select/insert/update/checkin/...)</param>
        public SpParameter(StoredProcedureType type)
            : this(type, false, Default.ObjectId, null) { }

        /// <summary>
        /// Constructs parameter object containing stored procedure parameters
        /// </summary>
        /// <param name="type">Type of stored procedure (select/insert/update/checkin/...)</param>
        /// <param name="recursive">If this is true, the strored procedure will be invoked recursively</param>
        public SpParameter(StoredProcedureType type, bool recursive)
            : this(type, recursive, Default.ObjectId, null) { }

        /// <summary>
        /// Constructs parameter object containing stored procedure parameters
        /// </summary>
        /// <param name="type">Type of stored procedure (select/insert/update/checkin/...)</param>
        /// <param name="recursive">If this is true, the strored procedure will be invoked recursively</param>
        /// <param name="whereClause">Where clause used in the select stored procedure</param>
        public SpParameter(StoredProcedureType type, bool recursive, string whereClause)
            : this(type, recursive, Default.ObjectId, whereClause) { }

        /// <summary>
        /// Constructs parameter object containing stored procedure parameters
        /// </summary>
        /// <param name="type">Type of stored procedure (select/insert/update/checkin/...)</param>
        /// <param name="recursive">If this is true, the strored procedure will be invoked recursively</param>
        /// <param name="objectId">Object ID of the stored procedure parameter</param>
        /// <param name="whereClause">Where clause used in the select stored procedure</param>
        public SpParameter(StoredProcedureType type, bool recursive, ObjectId objectId, string whereClause = "")
        {
            // Every constructor overload ends here, so this list is the single place where the
            // Default values are applied. Keep it in step with the Default class when a member is
            // added there.
            Type = type;
            Recursive = recursive;
            ObjectId = objectId;
            // A null where clause becomes an empty string in the setter, so WhereClause is never
            // null after construction.
            WhereClause = whereClause;
            // The assignments below go through the property setters, so OrderDefinition and
            // Comment are normalised just as later assignments are.
            OrderDefinition = string.Empty;
            LazyLoad = false;
            PropertyName = string.Empty;
            Value = string.Empty;
            Deleted = false;
            Silent = false;
            Comment = string.Empty;
            LoadingType = Default.LoadingType;
            ReturnType = Default.ReturnType;
            UserId = Default.UserId;
            AllPermissions = false;
            // PageSize 0 with StartRow 1 is the default state. IsToCheckTotalPageCount stays false
            // until a caller sets StartRow to 0 as well.
            PageSize = 0;
            StartRow = 1;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// ID of the acting user
        /// </summary>
        public ObjectId UserId { get; set; }

        /// <summary>
        /// If true, value stored in ObjectId field will be ignored and all objects from the database will be returned
        /// </summary>
        public bool AllPermissions { get; set; }

        /// <summary>
        /// Selectes what type of objects are stored in the database (fully loaded, shallow loaded...)
        /// </summary>
        public DataLoadingType LoadingType { get; set; }

        /// <summary>
        /// Selects what return type should object returned by GetDataObject method (object list or single object)
        /// </summary>
        public DataReturnType ReturnType { get; set; }

        /// <summary>
        /// Selects row number from which to start returning objects (used in paging)
        /// </summary>
        public int StartRow { get; set; }

        /// <summary>
        /// Selects number of objects to return (used in paging)
        /// </summary>
        public int PageSize { get; set; }

        /// <summary>
        /// Property in which to store total number of objects in the database
        /// </summary>
        public int ObjectTotalCount { get; set; }

        /// <summary>
        /// Selectes the name of the parameter which receives the count of returned objects (used in paging)
        /// </summary>
        public string ObjectCountParameterName { get; set; }

        /// <summary>
        /// If true, value of [Type] parameter indicates that the called stored procedure is a selectng stored procedure.
        /// False otherwise.
        /// </summary>
        public bool IsSelect
        {
            get
            {
                // SelectObjectVersionPage must be listed here as well as in CanAddArgumentUser. A
                // new select type must be added in both places.
                return
                    this.Type == StoredProcedureType.SelectBlanco
                    || this.Type == StoredProcedureType.SelectExtended
                    || this.Type == StoredProcedureType.SelectExtendedHistory
                    || this.Type == StoredProcedureType.SelectHistory
                    || this.Type == StoredProcedureType.SelectHistoryIDs
                    || this.Type == StoredProcedureType.SelectId
                    || this.Type == StoredProcedureType.SelectObjectForRefresh
                    || this.Type == StoredProcedureType.SelectObjectVersion
                    || this.Type == StoredProcedureType.SelectVisibleObjects
                    || this.Type == StoredProcedureType.SelectWhere
                    || this.Type == StoredProcedureType.SelectObjectVersionPage;
            }
        }

        /// <summary>
        /// If true, value of [Type] parameter allows UserId parameter
        /// </summary>
        public bool CanAddArgumentUser
        {
            get
            {
                // This is not the negation of IsSelect. SelectBlanco, SelectExtended and SelectId
                // are selects that still accept the user argument, and every non-select type
                // accepts it too.
                return
                    this.Type != StoredProcedureType.SelectObjectVersion
                    && this.Type != StoredProcedureType.SelectWhere
                    && this.Type != StoredProcedureType.SelectVisibleObjects
                    && this.Type != StoredProcedureType.SelectObjectForRefresh
                    && this.Type != StoredProcedureType.SelectHistoryIDs
                    && this.Type != StoredProcedureType.SelectHistory
                    && this.Type != StoredProcedureType.SelectExtendedHistory
                    && this.Type != StoredProcedureType.SelectObjectVersionPage;
            }
        }

        /// <summary>
        /// Indicates whether value of the [Type] property allows add of Oracle output argument
        /// </summary>
        public bool CanAddOracleOutputArgument
        {
            get
            {
                // Only the check-in, check-out, undo, delete and undelete types, plus their All
                // variants, refuse the Oracle output argument. Every other type, including
                // Unknown, allows it.
                return this.Type != StoredProcedureType.Checkin
                    && this.Type != StoredProcedureType.CheckinAll
                    && this.Type != StoredProcedureType.Checkout
                    && this.Type != StoredProcedureType.CheckoutAll
                    && this.Type != StoredProcedureType.UndoCheckout
                    && this.Type != StoredProcedureType.UndoCheckoutAll
                    && this.Type != StoredProcedureType.Delete
                    && this.Type != StoredProcedureType.DeleteAll
                    && this.Type != StoredProcedureType.UnDelete
                    && this.Type != StoredProcedureType.UnDeleteAll;
            }
        }

        /// <summary>
        /// Indicates whether StoredProcedure has to be checked for total page count
        /// </summary>
        public bool IsToCheckTotalPageCount
        {
            get
            {
                // Both values must be exactly zero. PageSize 0 with the default StartRow of 1
                // returns false.
                return this.PageSize == 0 &&
                    this.StartRow == 0;
            }
        }

        /// <summary>
        /// Type of stored procedure (select/insert/update/checkin/...)
        /// </summary>
        public StoredProcedureType Type { get; set; }

        /// <summary>
        /// Object ID of the stored procedure parameter
        /// </summary>
        public ObjectId ObjectId { get; set; }

        /// <summary>
        /// If true, deleted objects will be returned
        /// </summary>
        public bool Deleted { get; set; }

        /// <summary>
        /// If this is true, the strored procedure will be invoked recursively
        /// </summary>
        public bool Recursive { get; set; }

        /// <summary>
        /// Comment
        /// </summary>
        public string Comment
        {
            get { return _comment; }
            set
            {
                // Single quotes are doubled, so "it's" is stored as "it''s". Reading the value
                // back returns the escaped text. Assigning an already escaped value doubles the
                // quotes again, giving "it''''s".
                _comment = (!string.IsNullOrEmpty(value))
                               ? value.Replace("'", "''")
                               : string.Empty;
            }
        }

        /// <summary>
        /// If this is true, the repository instance will record the operation on the target object with silent resolution, enabling the system to sent minimal information to the users subscribed to updates
        /// </summary>
        public bool Silent { get; set; }

        /// <summary>
        /// History record ID used only in stored procedures that support this options (type SelectExtendedHistory)
        /// </summary>
        public long HistoryId { get; set; }

        /// <summary>
        /// Selection clause in a format understandable by current repository provider
        /// </summary>
        public string WhereClause
        {
            get
            {
                return _whereClause;
            }
            set
            {
                // The null check lets consumers append the clause without testing for null. An
                // empty string means no filter.
                _whereClause = value ?? string.Empty;
            }
        }

        /// <summary>
        /// Property used to specify the order of returned objects in a format understandable by current repository provider
        /// </summary>
        public string OrderDefinition
        {
            get
            {
                return _orderDefinition;
            }
            set
            {
                // An empty string means no ordering was requested. The value is never null.
                _orderDefinition = value ?? string.Empty;
            }
        }

        /// <summary>
        /// Property name to load when of SelectId type SelectExtended
        /// </summary>
        public string PropertyName { get; set; }

        /// <summary>
        /// Value of a property defined by [PropertyName] to load when of SelectId type SelectExtended
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// Lazy load flag when used in the select
        /// </summary>
        public bool LazyLoad { get; set; }

        #endregion Properties
    }
}
