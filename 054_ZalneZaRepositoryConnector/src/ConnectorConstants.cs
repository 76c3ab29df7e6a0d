/*
 * Shared constants for the repository connector: sentinel values, ids of rows in the sObjSetting
 * table, audit table metadata and SQL templates whose placeholders are filled with string.Format.
 */
using ZalneZa.Common;
using ZalneZa.Common.Extenders;

namespace ZalneZa.Repository.Connector
{
    public static class ConnectorConstants
    {
		public const int NotDefinedProcessVersionId = -1;

		/// <summary>
		/// Text form of the empty ObjectId, computed once when the class is initialized.
		/// </summary>
		public static readonly string NullObjectId = ObjectId.Empty.ToString();
		
		public static readonly ObjectId CommandTimeoutSetting = new ObjectId("B53370CC-A2E3-4374-A93D-13ED07BAAC2C");
		public static readonly ObjectId AuditSetting = new ObjectId("9C3B143A-2995-45E3-BE2F-EC5C3B8D26CD");

        public const string AuditTable = "sAuditEx";
		public const int AuditTableCustomColumnCount = 14;
		/// <summary>
		/// Computed once from the DatabaseAuditColumn enum when the class is initialized, not on
		/// each use.
		/// </summary>
		public static readonly string AuditColumnsList = EnumExtender.ToCommaSeparatedList<DatabaseAuditColumn>();

		/// <summary>
		/// {0} goes between the table name and WHERE, and GetCommandTimeout passes an empty string
		/// there; {1} is the setting id, which is quoted as a string literal.
		/// </summary>
		public const string    SystemSettingSelectCommand = "SELECT sObjSetting.Value FROM sObjSetting {0} WHERE IDObjSetting='{1}'";
		public const string    SystemSettingUpdateCommand = "UPDATE sObjSetting SET Value = '{0}' WHERE IDObjSetting='{1}'";

		/// <summary>
		/// Each stamp column name has an upper-case twin for comparisons against upper-cased names.
		/// </summary>
		public const string    ColumnStatus       = "StampStatus";
		public const string    ColumnStatusUpper  = "STAMPSTATUS";
		public const string    ColumnTime         = "StampTime";
		public const string    ColumnTimeUpper    = "STAMPTIME";
		public const string    ColumnActor        = "StampActor";
		public const string    ColumnActorUpper   = "STAMPACTOR";

		public const string    NoLocking          = "#NOLOCKHINT#";
    }
}
