/*
 * Holds one historical version of a project data source setting record, built from a DataRow. The
 * record covers credentials, authentication flags, SAP client and language settings, and an XML
 * definition. RefreshMember maps the row's columns onto private fields. Each public getter calls
 * the inherited GetMembers while Loaded is false and then returns its field.
 */
using System;
using System.Data;
using AlnoLix.Tools;


namespace AlnoLix.Tree
{
	#region ProjectDataSourceSettingHistory
	public class ProjectDataSourceSettingHistory : HistoryBase
	{
		private System.Guid m_ID ;
		private System.Guid m_IDProjectDataSource ;
		private System.Guid m_IDRoleOrAuthorization ;
		private string m_UserName ;
		private string m_Password ;
		private bool m_UseNTAuthent ;
		private bool m_StorePassword ;
		private bool m_StoreUserName ;
		private bool m_DoConnect ;
		private bool m_UseSAPClient ;
		private bool m_UseSAPLanguage ;
		private string m_SAPClient ;
		private string m_SAPLanguage ;
		private string m_SAPConnectionString ;
		private string m_XML ;
		private System.Guid m_IDXMLDefinition ;
		private System.Guid m_IDDatabaseAuthenticationType ;

		internal ProjectDataSourceSettingHistory(DataObjectBase Parent) : base(Parent)
		{
		}
		

		/// <summary>
		/// Nullable columns are checked for DBNull first: text columns become null and Guid columns
		/// become Guid.Empty. ID and IDProjectDataSource are passed to DWConvertion with no such
		/// check.
		/// </summary>
		internal override  void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDProjectDataSource = DWConvertion.ToGuid(dr["IDProjectDataSource"]);
			if(!(dr["IDRoleOrAuthorization"] is System.DBNull)) 
				m_IDRoleOrAuthorization = DWConvertion.ToGuid(dr["IDRoleOrAuthorization"]);
			else
				m_IDRoleOrAuthorization = System.Guid.Empty;
			// UserName and Password may both be null when the row holds DBNull, so callers must
			// handle null strings as well as empty ones.
			if(!(dr["UserName"] is System.DBNull)) 
				m_UserName = (string)dr["UserName"];
			else
				m_UserName = null;
			if(!(dr["Password"] is System.DBNull)) 
				m_Password = (string)dr["Password"];
			else
				m_Password = null;
			// The six flags, UseNTAuthent through UseSAPLanguage, are converted with
			// DWConvertion.ToBoolean and have no DBNull branch of their own.
			m_UseNTAuthent = DWConvertion.ToBoolean(dr["UseNTAuthent"]);
			m_StorePassword = DWConvertion.ToBoolean(dr["StorePassword"]);
			m_StoreUserName = DWConvertion.ToBoolean(dr["StoreUserName"]);
			m_DoConnect = DWConvertion.ToBoolean(dr["DoConnect"]);
			m_UseSAPClient = DWConvertion.ToBoolean(dr["UseSAPClient"]);
			m_UseSAPLanguage = DWConvertion.ToBoolean(dr["UseSAPLanguage"]);
			// The SAP text fields are read independently of UseSAPClient and UseSAPLanguage. A row
			// can hold a SAPClient value while UseSAPClient is false, and the getters return both
			// as read.
			if(!(dr["SAPClient"] is System.DBNull)) 
				m_SAPClient = (string)dr["SAPClient"];
			else
				m_SAPClient = null;
			if(!(dr["SAPLanguage"] is System.DBNull)) 
				m_SAPLanguage = (string)dr["SAPLanguage"];
			else
				m_SAPLanguage = null;
			if(!(dr["SAPConnectionString"] is System.DBNull)) 
				m_SAPConnectionString = (string)dr["SAPConnectionString"];
			else
				m_SAPConnectionString = null;
			// XML and IDXMLDefinition are separate columns, and either one may be empty on its
			// own.
			if(!(dr["XML"] is System.DBNull)) 
				m_XML = (string)dr["XML"];
			else
				m_XML = null;
			if(!(dr["IDXMLDefinition"] is System.DBNull)) 
				m_IDXMLDefinition = DWConvertion.ToGuid(dr["IDXMLDefinition"]);
			else
				m_IDXMLDefinition = System.Guid.Empty;
			if(!(dr["IDDatabaseAuthenticationType"] is System.DBNull)) 
				m_IDDatabaseAuthenticationType = DWConvertion.ToGuid(dr["IDDatabaseAuthenticationType"]);
			else
				m_IDDatabaseAuthenticationType = System.Guid.Empty;
		}

		public System.Guid ID
		{
			get
			{
				// Every getter repeats this check, so the first property read on a fresh instance
				// triggers the load.
				if (!Loaded) GetMembers();
				return m_ID;
			}
		}
		public System.Guid IDProjectDataSource
		{
			get
			{
				if (!Loaded) GetMembers();
				return m_IDProjectDataSource;
			}
		}
		public System.Guid IDRoleOrAuthorization
		{
			get
			{
				if (!Loaded) GetMembers();
				return m_IDRoleOrAuthorization;
			}
		}
		public string UserName
		{
			get
			{
				if (!Loaded) GetMembers();
				return m_UserName;
			}
		}
		public string Password
		{
			get
			{
				// Returns the Password column's text as it was read from the row, with no
				// conversion applied here.
				if (!Loaded) GetMembers();
				return m_Password;
			}
		}
		public bool UseNTAuthent
		{
			get
			{
				if (!Loaded) GetMembers();
				return m_UseNTAuthent;
			}
		}
		public bool StorePassword
		{
			get
			{
				if (!Loaded) GetMembers();
				return m_StorePassword;
			}
		}
		public bool StoreUserName
		{
			get
			{
				if (!Loaded) GetMembers();
				return m_StoreUserName;
			}
		}
		public bool DoConnect
		{
			get
			{
				if (!Loaded) GetMembers();
				return m_DoConnect;
			}
		}
		public bool UseSAPClient
		{
			get
			{
				if (!Loaded) GetMembers();
				return m_UseSAPClient;
			}
		}
		public bool UseSAPLanguage
		{
			get
			{
				if (!Loaded) GetMembers();
				return m_UseSAPLanguage;
			}
		}
		public string SAPClient
		{
			get
			{
				if (!Loaded) GetMembers();
				return m_SAPClient;
			}
		}
		public string SAPLanguage
		{
			get
			{
				if (!Loaded) GetMembers();
				return m_SAPLanguage;
			}
		}
		public string SAPConnectionString
		{
			get
			{
				if (!Loaded) GetMembers();
				return m_SAPConnectionString;
			}
		}
		public string XML
		{
			get
			{
				if (!Loaded) GetMembers();
				return m_XML;
			}
		}
		public System.Guid IDXMLDefinition
		{
			get
			{
				if (!Loaded) GetMembers();
				return m_IDXMLDefinition;
			}
		}
		public System.Guid IDDatabaseAuthenticationType
		{
			get
			{
				if (!Loaded) GetMembers();
				return m_IDDatabaseAuthenticationType;
			}
		}

	}
	#endregion
}
