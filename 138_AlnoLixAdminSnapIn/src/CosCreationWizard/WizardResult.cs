/*
 * A plain holder of settings with no logic or validation: every property only reads or writes its
 * backing field or an auto-property, so any value, including null, is accepted. One instance is
 * meant to be passed between the steps of a creation process, each step reading what earlier steps
 * wrote. The field initializers set the starting state, so an untouched instance already says to
 * use name and password authentication, create a new database, save the logon data and use the
 * default SQL file.
 */
using System;
using System.Collections;
using AlnoLix.ServerAPI;
using AlnoLix.Tools.Configuration;
using AlnoLix.ServerAPI.Administration;

namespace AlnoLix.Admin.SnapIn.CosCreationWizard
{
	/// <summary>
	/// This class is used to transfer all relevant data 
	/// during the Cos creation process.
	/// </summary>
	internal class WizardResult
	{
		#region -- fields --

		/// <summary>
		/// String fields start as String.Empty, so reading one before it is set gives an empty
		/// string rather than null; the auto-properties CosUserName, CosPassword and Configuration
		/// have no initializer and start as null.
		/// </summary>
		private string m_RegistrationName = String.Empty;
		private string m_RegistrationDescripiton = String.Empty;
		private CommonObjectStoresNode m_commonObjectStoreNodes;
		private DatabaseProviderType m_DatabaseType;
		private bool m_SQLServerIsConnected;
		private ISqlServerAdministration m_ISQLAdmin;
		private IOracleServerAdministration m_IOracleAdmin;
		private RepositoryConnection m_RepositoryConnection;
		/// <summary>
		/// Defaults to name and password authentication until a caller chooses another
		/// SQLAuthenticationType.
		/// </summary>
		private SQLAuthenticationType m_SQLAuthenticationType =
			SQLAuthenticationType.NamePwd;
		private string m_DatabaseIndicateDatabaseName = String.Empty;
		/// <summary>
		/// True by default, so an untouched result describes creating a new database rather than
		/// using an existing one.
		/// </summary>
		private bool m_DatabaseNew = true;
		private bool m_SaveCOSLogonData = true;
		private string m_OracleDatabaseSchema = String.Empty;
		private string m_OracleSchemaPassword = String.Empty;
		/// <summary>
		/// Unlike the other string fields, this one starts with the non-empty value "_TS" instead
		/// of String.Empty.
		/// </summary>
		private string m_OracleDatabaseTablespace = "_TS";
		/// <summary>
		/// No initializer, so this holds the enum's default value until it is set.
		/// </summary>
		private SQLFileType m_SQLFileType;
		private string m_SQLScriptFile = String.Empty;
		private string m_SQLMdfFile = String.Empty;
		private string m_OracleSchemaFile = String.Empty;
		private string m_OracleDatabaseFile = String.Empty;
		private string m_AuthSystemsPath = String.Empty;
		/// <summary>
		/// Created up front, so AuthSystems returns a usable empty list even if no caller ever
		/// assigns one.
		/// </summary>
		private ArrayList m_AuthSystems = new ArrayList();
		private bool m_WindowsSsoProviderChecked;
		private bool m_LdapSsoProviderChecked;
		/// <summary>
		/// Both page flags start as true and change only through their property setters.
		/// </summary>
		private bool m_BeforeDatabaseNamePage = true;
		private bool m_UseDefaultSqlFile = true;
		private bool m_BeforeSqlFilePage = true;
		#endregion -- fields --

		#region -- Constructor --

		public WizardResult()
		{
			// Sets ConnectionString to null explicitly, which matches the default an auto-property
			// already has, so a new instance has no connection string builder.
			ConnectionString = null;
		}
		#endregion -- Constructor --

		#region -- Properties --

		public string RegistrationName
		{
			get
			{
				return m_RegistrationName;
			}
			set
			{
				m_RegistrationName = value;
			}
		}

		public string RegistrationDescription
		{
			get
			{
				return m_RegistrationDescripiton;
			}
			set
			{
				m_RegistrationDescripiton = value;
			}
		}

		public CommonObjectStoresNode CommonObjectStoresNode
		{
			get
			{
				return m_commonObjectStoreNodes;
			}
			set
			{
				m_commonObjectStoreNodes = value;
			}
		}
		/// <summary>
		/// Auto-property with no initializer, so it is null until a caller assigns a configuration.
		/// </summary>
		public IRepositoryConfiguration Configuration
		{
			get;
			set;
		}

		public DatabaseProviderType DatabaseType
		{
			get
			{
				return m_DatabaseType;
			}
			set
			{
				m_DatabaseType = value;
			}
		}

		public bool SQLServerIsConnected
		{
			get
			{
				return m_SQLServerIsConnected;
			}
			set
			{
				m_SQLServerIsConnected = value;
			}
		}

		public ISqlServerAdministration ISQLAdmin
		{
			get
			{
				return m_ISQLAdmin;
			}
			set
			{
				m_ISQLAdmin = value;
			}
		}

		public IOracleServerAdministration IOracleAdmin
		{
			get
			{
				return m_IOracleAdmin;
			}
			set
			{
				m_IOracleAdmin = value;
			}
		}

		public SQLAuthenticationType SQLAuthenticationType
		{
			get
			{
				return m_SQLAuthenticationType;
			}
			set
			{
				m_SQLAuthenticationType = value;
			}
		}

		public string DatabaseIndicateDatabaseName
		{
			get
			{
				return m_DatabaseIndicateDatabaseName;
			}
			set
			{
				m_DatabaseIndicateDatabaseName = value;
			}
		}

		public bool DatabaseNew
		{
			get
			{
				return m_DatabaseNew;
			}
			set
			{
				m_DatabaseNew = value;
			}
		}

		/// <summary>
		/// CosUserName and CosPassword are auto-properties and start as null, not String.Empty like
		/// the other string values.
		/// </summary>
		public string CosUserName
		{
			get;
			set;
		}

		public string CosPassword
		{
			get;
			set;
		}

		public RepositoryConnection RepositoryConnection
		{
			get
			{
				return m_RepositoryConnection;
			}
			set
			{
				m_RepositoryConnection = value;
			}
		}

		public bool SaveCOSLogonData
		{
			get
			{
				return m_SaveCOSLogonData;
			}
			set
			{
				m_SaveCOSLogonData = value;
			}
		}

		public string OracleDatabaseSchema
		{
			get
			{
				return m_OracleDatabaseSchema;
			}
			set
			{
				m_OracleDatabaseSchema = value;
			}
		}

		public string OracleSchemaPassword
		{
			get
			{
				return m_OracleSchemaPassword;
			}
			set
			{
				m_OracleSchemaPassword = value;
			}
		}

		public string OracleDatabaseTablespace
		{
			get
			{
				return m_OracleDatabaseTablespace;
			}
			set
			{
				m_OracleDatabaseTablespace = value;
			}
		}

		public SQLFileType SQLFileType
		{
			get
			{
				return m_SQLFileType;
			}
			set
			{
				m_SQLFileType = value;
			}
		}

		public string SQLScriptFile
		{
			get
			{
				return m_SQLScriptFile;
			}
			set
			{
				m_SQLScriptFile = value;
			}
		}

		public string SQLMdfFile
		{
			get
			{
				return m_SQLMdfFile;
			}
			set
			{
				m_SQLMdfFile = value;
			}
		}

		public string OracleSchemaFile
		{
			get
			{
				return m_OracleSchemaFile;
			}
			set
			{
				m_OracleSchemaFile = value;
			}
		}

		public string OracleDatabaseFile
		{
			get
			{
				return m_OracleDatabaseFile;
			}
			set
			{
				m_OracleDatabaseFile = value;
			}
		}

		public ArrayList AuthSystems
		{
			get
			{
				// Returns the list instance itself, so items a caller adds or removes change this
				// object's state directly.
				return m_AuthSystems;
			}
			set
			{
				// Replaces the whole list; a null value is stored as given and later callers of
				// the getter then receive null.
				m_AuthSystems = value;
			}
		}
		public string AuthSystemsPath
		{
			get
			{
				return m_AuthSystemsPath;
			}
			set
			{
				m_AuthSystemsPath = value;
			}
		}
		public bool WindowsSsoProviderChecked
		{
			get
			{
				return m_WindowsSsoProviderChecked;
			}
			set
			{
				m_WindowsSsoProviderChecked = value;
			}
		}
		public bool LdapSsoProviderChecked
		{
			get
			{
				return m_LdapSsoProviderChecked;
			}
			set
			{
				m_LdapSsoProviderChecked = value;
			}
		}
		public bool UseDefaultSqlFile
		{
			get
			{
				return m_UseDefaultSqlFile;
			}
			set
			{
				m_UseDefaultSqlFile = value;
			}
		}

		public bool BeforeDatabaseNamePage
		{
			get
			{
				return this.m_BeforeDatabaseNamePage;
			}
			set
			{
				this.m_BeforeDatabaseNamePage = value;
			}
		}
		
		public bool BeforeSqlFilePage
		{
			get
			{
				return this.m_BeforeSqlFilePage;
			}
			set
			{
				this.m_BeforeSqlFilePage = value;
			}
		}

		/// <summary>
		/// Null after construction and changed only through this setter.
		/// </summary>
		public AlnoLix.ServerAPI.DWCoreConnectionStringBuilderBase ConnectionString {get;set;}
		#endregion

	}
}
