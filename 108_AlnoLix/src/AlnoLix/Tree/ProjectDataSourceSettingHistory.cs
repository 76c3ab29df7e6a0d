/*
 * Holds one history row of a data source setting as read-only fields: identifiers, user name and
 * password, connection flags, SAP client, language and connection string, XML text and two further
 * IDs. RefreshMember copies each DataRow column into its field. It turns DBNull into null for
 * strings and into Guid.Empty for optional IDs, while ID, IDProjectDataSource and the six flags
 * are converted with no DBNull branch. Each public property has only a getter. The getter calls
 * the inherited GetMembers whenever Loaded is false and then returns its field.
 */
using System;
using System.Data;

using ZalneZa.Common.Application;

using AlnoLix;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Built with the data object whose history it exposes; no member here can change a field after
	/// RefreshMember has set it.
	/// </summary>
	public class ProjectDataSourceSettingHistory: HistoryBase
	{


		#region Member Variablen


		private System.Guid m_ID;

		private System.Guid m_IDProjectDataSource;

		/// <summary>
		/// Guid.Empty stands for a DBNull column, so callers test for Guid.Empty, not null.
		/// </summary>
		private System.Guid m_IDRoleOrAuthorization;

		/// <summary>
		/// Null when the UserName column held DBNull.
		/// </summary>
		private string m_UserName;

		private string m_Password;

		/// <summary>
		/// The six bool fields have no "missing" state; each holds whatever DWConvertion.ToBoolean
		/// returned.
		/// </summary>
		private bool m_UseNTAuthent;

		private bool m_StorePassword;

		private bool m_StoreUserName;

		private bool m_DoConnect;

		private bool m_UseSAPClient;

		private bool m_UseSAPLanguage;

		private string m_SAPClient;

		private string m_SAPLanguage;

		private string m_SAPConnectionString;

		private string m_XML;

		private System.Guid m_IDXMLDefinition;

		private System.Guid m_IDDatabaseAuthenticationType;

		#endregion


		#region Constructor


		///<summary>
		///Constructor of the history base class. As parent it will have the data object which the user
		///wants the history to get from.
		///</summary>
		///<param name="Parent">The data object of its history is to be extracted from.</param>
		internal ProjectDataSourceSettingHistory(DataObjectBase Parent): base(Parent)
		{
		}

		#endregion


		#region Methods


		///<summary>
		///Internal method to refresh properties of object instance with data.
		///</summary>
		///<param name="dr">Data row.</param>
		internal override void RefreshMember(DataRow dr)
		{
			// Read with no DBNull check, unlike the optional columns that follow, so these two
			// columns are expected to carry values.
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDProjectDataSource = DWConvertion.ToGuid(dr["IDProjectDataSource"]);
			// The DBNull test comes first so DWConvertion.ToGuid only ever sees a non-null value
			// for this optional key.
			if (!(dr["IDRoleOrAuthorization"] is DBNull))
			{
				m_IDRoleOrAuthorization = DWConvertion.ToGuid(dr["IDRoleOrAuthorization"]);
			}
			else
			{
				m_IDRoleOrAuthorization = System.Guid.Empty;
			}
			// The check is needed because a direct (string) cast of DBNull.Value throws
			// InvalidCastException.
			if (!(dr["UserName"] is DBNull))
			{
				m_UserName = (string)dr["UserName"];
			}
			else
			{
				m_UserName = null;
			}
			if (!(dr["Password"] is DBNull))
			{
				m_Password = (string)dr["Password"];
			}
			else
			{
				m_Password = null;
			}
			// Flag columns go straight through DWConvertion.ToBoolean with no DBNull branch of
			// their own.
			m_UseNTAuthent = DWConvertion.ToBoolean(dr["UseNTAuthent"]);
			m_StorePassword = DWConvertion.ToBoolean(dr["StorePassword"]);
			m_StoreUserName = DWConvertion.ToBoolean(dr["StoreUserName"]);
			m_DoConnect = DWConvertion.ToBoolean(dr["DoConnect"]);
			m_UseSAPClient = DWConvertion.ToBoolean(dr["UseSAPClient"]);
			m_UseSAPLanguage = DWConvertion.ToBoolean(dr["UseSAPLanguage"]);
			// The three SAP text columns use the same DBNull-to-null pattern as UserName and
			// Password.
			if (!(dr["SAPClient"] is DBNull))
			{
				m_SAPClient = (string)dr["SAPClient"];
			}
			else
			{
				m_SAPClient = null;
			}
			if (!(dr["SAPLanguage"] is DBNull))
			{
				m_SAPLanguage = (string)dr["SAPLanguage"];
			}
			else
			{
				m_SAPLanguage = null;
			}
			if (!(dr["SAPConnectionString"] is DBNull))
			{
				m_SAPConnectionString = (string)dr["SAPConnectionString"];
			}
			else
			{
				m_SAPConnectionString = null;
			}
			// XML text is stored unparsed as the raw column string.
			if (!(dr["XML"] is DBNull))
			{
				m_XML = (string)dr["XML"];
			}
			else
			{
				m_XML = null;
			}
			// Both trailing optional IDs map DBNull to Guid.Empty, as IDRoleOrAuthorization does.
			if (!(dr["IDXMLDefinition"] is DBNull))
			{
				m_IDXMLDefinition = DWConvertion.ToGuid(dr["IDXMLDefinition"]);
			}
			else
			{
				m_IDXMLDefinition = System.Guid.Empty;
			}
			if (!(dr["IDDatabaseAuthenticationType"] is DBNull))
			{
				m_IDDatabaseAuthenticationType = DWConvertion.ToGuid(dr["IDDatabaseAuthenticationType"]);
			}
			else
			{
				m_IDDatabaseAuthenticationType = System.Guid.Empty;
			}
		}

		#endregion


		#region Properties Historiedaten


		///<summary>
		///ID
		///</summary>
		public System.Guid ID
		{
			// Same pattern in every getter below: while Loaded is false, GetMembers runs before
			// the field is read; once Loaded is true, the stored field is returned directly.
			get
			{
				if (!Loaded)
				{
					GetMembers();
				}
				return m_ID;
			}
		}


		///<summary>
		///IDProjectDataSource
		///</summary>
		public System.Guid IDProjectDataSource
		{
			get
			{
				if (!Loaded)
				{
					GetMembers();
				}
				return m_IDProjectDataSource;
			}
		}


		///<summary>
		///IDRoleOrAuthorization
		///</summary>
		public System.Guid IDRoleOrAuthorization
		{
			get
			{
				if (!Loaded)
				{
					GetMembers();
				}
				return m_IDRoleOrAuthorization;
			}
		}


		///<summary>
		///UserName
		///</summary>
		public string UserName
		{
			get
			{
				if (!Loaded)
				{
					GetMembers();
				}
				return m_UserName;
			}
		}


		///<summary>
		///Password
		///</summary>
		public string Password
		{
			get
			{
				if (!Loaded)
				{
					GetMembers();
				}
				// Null here means the row held DBNull for Password.
				return m_Password;
			}
		}


		///<summary>
		///UseNTAuthent
		///</summary>
		public bool UseNTAuthent
		{
			get
			{
				if (!Loaded)
				{
					GetMembers();
				}
				return m_UseNTAuthent;
			}
		}


		///<summary>
		///StorePassword
		///</summary>
		public bool StorePassword
		{
			get
			{
				if (!Loaded)
				{
					GetMembers();
				}
				return m_StorePassword;
			}
		}


		///<summary>
		///StoreUserName
		///</summary>
		public bool StoreUserName
		{
			get
			{
				if (!Loaded)
				{
					GetMembers();
				}
				return m_StoreUserName;
			}
		}


		///<summary>
		///DoConnect
		///</summary>
		public bool DoConnect
		{
			get
			{
				if (!Loaded)
				{
					GetMembers();
				}
				return m_DoConnect;
			}
		}


		///<summary>
		///UseSAPClient
		///</summary>
		public bool UseSAPClient
		{
			get
			{
				if (!Loaded)
				{
					GetMembers();
				}
				return m_UseSAPClient;
			}
		}


		///<summary>
		///UseSAPLanguage
		///</summary>
		public bool UseSAPLanguage
		{
			get
			{
				if (!Loaded)
				{
					GetMembers();
				}
				return m_UseSAPLanguage;
			}
		}


		///<summary>
		///SAPClient
		///</summary>
		public string SAPClient
		{
			get
			{
				if (!Loaded)
				{
					GetMembers();
				}
				return m_SAPClient;
			}
		}


		///<summary>
		///SAPLanguage
		///</summary>
		public string SAPLanguage
		{
			get
			{
				if (!Loaded)
				{
					GetMembers();
				}
				return m_SAPLanguage;
			}
		}


		///<summary>
		///SAPConnectionString
		///</summary>
		public string SAPConnectionString
		{
			get
			{
				if (!Loaded)
				{
					GetMembers();
				}
				return m_SAPConnectionString;
			}
		}


		///<summary>
		///XML
		///</summary>
		public string XML
		{
			get
			{
				if (!Loaded)
				{
					GetMembers();
				}
				return m_XML;
			}
		}


		///<summary>
		///IDXMLDefinition
		///</summary>
		public System.Guid IDXMLDefinition
		{
			get
			{
				if (!Loaded)
				{
					GetMembers();
				}
				return m_IDXMLDefinition;
			}
		}


		///<summary>
		///IDDatabaseAuthenticationType
		///</summary>
		public System.Guid IDDatabaseAuthenticationType
		{
			get
			{
				if (!Loaded)
				{
					GetMembers();
				}
				// Guid.Empty here means IDDatabaseAuthenticationType was DBNull in the loaded row.
				return m_IDDatabaseAuthenticationType;
			}
		}


		#endregion

	}

}
