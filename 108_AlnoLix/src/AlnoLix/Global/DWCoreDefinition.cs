namespace AlnoLix.Global
{
    using System;

    /// <summary>
    /// Static class DWCoreDefinition.
    /// </summary>
    public static class DWCoreDefinition
    {
        /// <summary>
        /// DatabaseVersion
        /// </summary>
        public static readonly DatabaseVersion DatabaseVersion = new DatabaseVersion(1, 12, 5, 2);

        /// <summary>
        /// SqlServerInitializeScriptFile
        /// </summary>
        public const string SqlServerInitializeScriptFile = @"sql\sqlserver\BSA Initial Sql Server.sql";

        /// <summary>
        /// SqlServer Update Script File.
        /// </summary>
        public const string SqlServerUpdateScriptFile = @"sql\sqlserver\BSA Update SQL Server.sql";

        /// <summary>
        /// SqlServer Binary File
        /// </summary>
        public const string SqlServerBinaryFile = @"dbfile\sqlserver\DWCore.mdf";

        /// <summary>
        /// OracleInitializeScriptFile
        /// </summary>
        public const string OracleInitializeScriptFile = @"sql\oracle\BSA Initial Oracle.sql";

        /// <summary>
        /// Oracle Update Script File.
        /// </summary>
        public const string OracleUpdateScriptFile = @"sql\oracle\BSA Update Oracle.sql";

        /// <summary>
        /// Log service name
        /// </summary>
        public const string LogServiceName = "DorverenRepositoryLogService";

        /// <summary>
        /// ColumnID
        /// </summary>
        public const string ColumnID = "ID";

        /// <summary>
        /// ColumnName
        /// </summary>
        public const string ColumnName = "Name";

        /// <summary>
        /// ColumnDescription
        /// </summary>
        public const string ColumnDescription = "Description";

        /// <summary>
        /// ColumnStatus
        /// </summary>
        public const string ColumnStatus = "StampStatus";

        /// <summary>
        /// ColumnStatusUpper
        /// </summary>
        public const string ColumnStatusUpper = "STAMPSTATUS";

        /// <summary>
        /// ColumnTime
        /// </summary>
        public const string ColumnTime = "StampTime";

        /// <summary>
        /// ColumnTimeUpper
        /// </summary>
        public const string ColumnTimeUpper = "STAMPTIME";

        /// <summary>
        /// ColumnActor
        /// </summary>
        public const string ColumnActor = "StampActor";

        /// <summary>
        /// ColumnActorUpper
        /// </summary>
        public const string ColumnActorUpper = "STAMPACTOR";

        /// <summary>
        /// ColumnSID
        /// </summary>
        public const string ColumnSID = "SID";

        /// <summary>
        /// ColumnAutoCreated
        /// </summary>
        public const string ColumnAutoCreated = "AutoCreated";

        /// <summary>
        /// ColumnPassword
        /// </summary>
        public const string ColumnPassword = "Password";

        /// <summary>
        /// ColumnStampVersion
        /// </summary>
        public const string ColumnStampVersion = "StampVersion";

        /// <summary>
        /// ColumnVersion
        /// </summary>
        public const string ColumnVersion = "Version";

        /// <summary>
        /// ColumnDate
        /// </summary>
        public const string ColumnDate = "StampTime";

        /// <summary>
        /// Column permission type
        /// </summary>
        public const string ColumnPermissionType = "Type";

        /// <summary>
        /// Column original name
        /// </summary>
        public const string ColumnOriginal = "OriginalName";

        /// <summary>
        /// Column child order
        /// </summary>
        public const string ColumnChildOrder = "ChildOrder";

        /// <summary>
        /// Column big int
        /// </summary>
        public const string ColumnBigInt = "Int64";

        /// <summary>
        /// Column Culture
        /// </summary>
        public const string ColumnCulture = "Culture";

        /// <summary>
        /// Column Value
        /// </summary>
        public const string ColumnValue = "Value";

        /// <summary>
        /// Column XMLRep
        /// </summary>
        public const string ColumnXMLRepDefinition = "XMLRepDefinition";

        /// <summary>
        /// Column XMLObj
        /// </summary>
        public const string ColumnXMLObjDefinition = "XMLObjDefinition";

        /// <summary>
        /// Column MediaStream
        /// </summary>
        public const string ColumnMediaStream = "MediaStream";

        /// <summary>
        /// Column Enum
        /// </summary>
        public const string ColumnEnum = "Enum";

        /// <summary>
        /// Column Ordering
        /// </summary>
        public const string ColumnOrdering = "Ordering";

        /// <summary>
        /// Column CultureSurrogate
        /// </summary>
        public const string ColumnCultureSurrogate = "Surrogate";

        /// <summary>
        /// Column CultureID
        /// </summary>
        public const string ColumnCultureID = "CultureID";

        /// <summary>
        /// PasswordHistroyEntryDelimiter, can not be changed.
        /// </summary>
        public const char PasswordHistroyEntryDelimiter = '^';

        /// <summary>
        /// Sql server constant.
        /// </summary>
        public const string Const_SqlServer = "SQL Server";

        /// <summary>
        /// Oracle 8i constant
        /// </summary>
        public const string Const_Oracle8i = "Oracle8i";

        /// <summary>
        /// Oracle 9i constant
        /// </summary>
        public const string Const_Oracle9i = "Oracle9i";

        /// <summary>
        /// Culture Table
        /// </summary>
        public const string Culture_Table = "sCulture";

        public const string EverySsoUserGroupID = "D991D942-6FE6-4F29-9537-0D0B2095D4A9";
        
        /// <summary>
        /// Upper bound on password length.
        /// </summary>
        public const int MaxPasswordLength = 100;

        /// <summary>
        /// Placeholder in SQL text that is replaced per database before the statement runs.
        /// </summary>
        public const string NOLOCKHINT = "#NOLOCKHINT#";


        public static readonly String NullObjectID;

        /// <summary>
        /// Reads one setting row by its fixed ID. The NOLOCKHINT placeholder must be substituted
        /// before execution.
        /// </summary>
        public const string CommandTimeoutSqlStatement = "SELECT sObjSetting.Value FROM sObjSetting " + NOLOCKHINT + " WHERE IDObjSetting='B53370CC-A2E3-4374-A93D-13ED07BAAC2C'";
        /// <summary>
        /// Number of days before expiry during which a warning is given.
        /// </summary>
        public const int PasswordExpiresWarningTimeFrame = 5;//expires warning time frame


        /// <summary>
        /// Set of characters accepted as special characters by the strong-password rule. The
        /// backslash is escaped, so the runtime string holds a single backslash.
        /// </summary>
        public const string AllowedSpecialCharactersInAdvanceSecurity = " !“#$%&‘()*+,-./:;<=>?@[\\]^_`{|}~";

        /// <summary>
        /// Static constructor
        /// </summary>
        static DWCoreDefinition()
        {
            Guid logonByPassGuid = Guid.Empty;
            // Gives the all-zero GUID in its "D" string form.
            NullObjectID = logonByPassGuid.ToString();

        }
    }
}
