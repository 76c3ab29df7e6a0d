using System;

namespace AlnoLix.Global 
{
	#region global definition -- class
	//This static class stores global definitions used accross core class library
	public static class DWCoreDefinition 
	{
		/// <summary>
		/// Relative paths with a leading backslash, meant to be appended to an installation root.
		/// </summary>
		public const string SqlServerInitializeScriptFile="\\sql\\sqlserver\\BSA Initial Sql Server.sql";
		public const string SqlServerUpdateScriptFile="\\sql\\sqlserver\\BSA Update SQL Server.sql";
		public const string SqlServerBinaryFile="\\dbfile\\sqlserver\\DWCore.mdf";

		public const string OracleInitializeScriptFile="\\sql\\oracle\\BSA Initial Oracle.sql";
		public const string OracleSchemaFile="\\sql\\oracle\\Create Oracle Custom Schema.sql";
		public const string OracleUpdateScriptFile="\\sql\\oracle\\BSA Update Oracle.sql";

		//Log track
		public const string LogServiceName="DorverenRepositoryLogService";

		public const string ColumnID="ID";
		public const string ColumnName="Name";
		public const string ColumnDescription="Description";
		/// <summary>
		/// The upper-case variants exist for databases that report column names in upper case.
		/// </summary>
		public const string ColumnStatus="StampStatus";
		public const string ColumnStatusUpper="STAMPSTATUS";
		public const string ColumnTime="StampTime";
		public const string ColumnTimeUpper="STAMPTIME";
		public const string ColumnActor="StampActor";
		public const string ColumnActorUpper="STAMPACTOR";
		public const string ColumnSID="SID";
		public const string ColumnAutoCreated="AutoCreated";
		public const string ColumnPassword="Password";
		public const string ColumnStampVersion = "StampVersion";
		public const string ColumnVersion="Version";
		/// <summary>
		/// Holds the same column as ColumnTime.
		/// </summary>
		public const string ColumnDate="StampTime";
		public const string ColumnPermissionType="Type";
		public const string ColumnOriginal="OriginalName";
		public const string ColumnChildOrder="ChildOrder";
		public const string ColumnBigInt="Int64";
		public const string ColumnCulture="Culture";
		public const string ColumnValue="Value";
		public const string ColumnXMLRepDefinition="XMLRepDefinition";
		public const string ColumnXMLObjDefinition="XMLObjDefinition";
		public const string ColumnMediaStream="MediaStream";
		public const string ColumnEnum="Enum";
		public const string ColumnOrdering="Ordering";
		public const string ColumnCultureSurrogate = "Surrogate";
		public const string ColumnCultureID = "CultureID";
		
		/// <summary>
		/// Separates the stored entries within the password history string, so the character must
		/// not be allowed to appear inside a stored entry.
		/// </summary>
		public const char PasswordHistroyEntryDelimiter = '^';

		//Database type constant
		public const string Const_SqlServer = "SQL Server";
		public const string Const_Oracle8i = "Oracle8i";
		public const string Const_Oracle9i = "Oracle9i";

		public const string Culture_Table = "sCulture";

		/// <summary>
		/// The Guid.Empty text form, used as the id that stands for no object.
		/// </summary>
		public static readonly string NullObjectID = Guid.Empty.ToString();

		/// <summary>
		/// Current DW schema version
		/// </summary>
		public static readonly DatabaseVersion DatabaseVersion;

		public const string EverySsoUserGroupID = "D991D942-6FE6-4F29-9537-0D0B2095D4A9";

		// This is the maximum length of each password we store, because below is the password history length. 
		// Since sSecurity uses varchar(100), we set this value at 100.
		public const int MaxPasswordLength = 100;

		// ******************************* PASSWORD EXPIRATION WARNING *************************************

		// define charaters that are allowed in password labels
		public const string AllowedSpecialCharactersInAdvanceSecurity = " !“#$%&‘()*+,-./:;<=>?@[\\]^_`{|}~";

		// show warning for X Days before password expiration date
		public const int PasswordExpiresWarningTimeFrame = 5;

		// ******************************** COMMAND TIMEOUT ***************************************************

		// when getting command timeout, we may not want to acquire repository lock.  so any SQL query should not hold repository lock.
		// hence the temporary solution is to add "NOLOCKHINT" before the table name when defining the SQL statement
		public const string NOLOCKHINT = "#NOLOCKHINT#";
		/// <summary>
		/// The hint token is a placeholder to be replaced per database before the statement runs;
		/// it must not be executed verbatim.
		/// </summary>
		public const string CommandTimeoutSqlStatement = "SELECT sObjSetting.Value FROM sObjSetting #NOLOCKHINT# WHERE IDObjSetting='B53370CC-A2E3-4374-A93D-13ED07BAAC2C'";

		/// <summary>
		/// The static constructor sets the current schema version once, before DWCoreDefinition is
		/// first used; raise it whenever the schema scripts change.
		/// </summary>
		static DWCoreDefinition()
		{
			// Corresponds to latest DW schema version
			DatabaseVersion = new DatabaseVersion(1, 11, 4, 1);
		}
	}
	#endregion

	[global::System.AttributeUsage(global::System.AttributeTargets.Field)]
	public sealed class EnumMemberAttribute : global::System.Attribute
	{
		private string m_ResID;
		private string m_DisplayString;
		private string m_SaveValue;

		public EnumMemberAttribute(string ResID, string DisplayString,string SaveValue)
		{
			m_ResID = ResID;
			m_DisplayString = DisplayString;
			m_SaveValue = SaveValue;
		}

		public string ResID
		{
			get
			{
				return m_ResID;
			}
		}

		public string DisplayName
		{
			get
			{
				return m_DisplayString;
			}
		}

		public string SaveValue
		{
			get
			{
				return m_SaveValue;
			}
		}
	}
}
