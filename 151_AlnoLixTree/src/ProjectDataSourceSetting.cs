/*
 * Maps one stored data source setting row onto an in-memory tree object. The object holds a user
 * name, a password, flags, SAP client, language and connection-string values, an XML text, and
 * Guid references to a project data source, a role or authorization object, an XML type and a
 * database authentication type. RefreshMember copies a DataRow into the fields, and UpdateMember
 * writes them back into an object array laid out by DataTable column, turning Guid.Empty into
 * DBNull for the optional references. The XML column is loaded separately: LoadLazy reads it on
 * demand, FreeUnchangedLazyProperties can drop it unless it was changed, and UpdateMemberFinished
 * clears the changed flag after a write. Reference getters look in the root's cache first and
 * otherwise load a collection filtered by ID; setters go through CanChange(true) and SetChanged.
 */
using System;
using System.Data;
using System.Collections.Specialized;
using System.Reflection;
using System.ComponentModel;
using AlnoLix.Tools;



namespace AlnoLix.Tree
{
	/// <summary>
	/// Instances are built only through the protected internal constructor, which takes the owning
	/// collection and a read-only flag; the Parent property reads that owner back.
	/// </summary>
	public class ProjectDataSourceSetting : DataObjectBase
	{
		#region members

		// class members 
		internal const string CLASSNAME = "ProjectDataSourceSetting";
		/// <summary>
		/// Returned both by the instance ObjectType and the static ObjectName, and passed into the
		/// exceptions thrown by the ProjectDataSource property.
		/// </summary>
		internal const string OBJECT_TYPE = "ProjectDataSourceSetting";
		/// <summary>
		/// Returned by IsSsoMember, so this object type reports false to the base.
		/// </summary>
		internal const bool OBJECTGROUP_SSO = false;

		/// <summary>
		/// The MEMBER_ names are DataRow and DataTable column names; RefreshMember indexes rows by
		/// them and UpdateMember uses Columns.IndexOf, which returns -1 for an absent column and
		/// makes the array write throw.
		/// </summary>
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDPROJECTDATASOURCE = "IDProjectDataSource";
		internal const string MEMBER_IDROLEORAUTHORIZATION = "IDRoleOrAuthorization";
		internal const string MEMBER_USERNAME = "UserName";
		internal const string MEMBER_PASSWORD = "Password";
		internal const string MEMBER_USENTAUTHENT = "UseNTAuthent";
		internal const string MEMBER_STOREPASSWORD = "StorePassword";
		internal const string MEMBER_STOREUSERNAME = "StoreUserName";
		internal const string MEMBER_DOCONNECT = "DoConnect";
		internal const string MEMBER_USESAPCLIENT = "UseSAPClient";
		internal const string MEMBER_USESAPLANGUAGE = "UseSAPLanguage";
		internal const string MEMBER_SAPCLIENT = "SAPClient";
		internal const string MEMBER_SAPLANGUAGE = "SAPLanguage";
		internal const string MEMBER_SAPCONNECTIONSTRING = "SAPConnectionString";
		/// <summary>
		/// XML is the only column that RefreshMember does not read; LoadLazy reads it instead.
		/// </summary>
		internal const string MEMBER_XML = "XML";
		internal const string MEMBER_IDXMLDEFINITION = "IDXMLDefinition";
		internal const string MEMBER_IDDATABASEAUTHENTICATIONTYPE = "IDDatabaseAuthenticationType";


		// argument members

		private System.Guid m_ID;
		/// <summary>
		/// Required reference: RefreshMember converts it without a DBNull check, and the
		/// ProjectDataSource getter throws while it is Guid.Empty.
		/// </summary>
		private System.Guid m_IDProjectDataSource;
		/// <summary>
		/// One Guid shared by the AuthorizationObject and ReportingRole properties; Guid.Empty
		/// makes IsDefault true and is written back as DBNull.
		/// </summary>
		private System.Guid m_IDRoleOrAuthorization;
		private string m_UserName;
		private string m_Password;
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
		/// <summary>
		/// True once m_XML holds a loaded or assigned value; the XML getter and LoadLazy test it
		/// before reading the row again.
		/// </summary>
		private bool m_Lazy_XML;
		/// <summary>
		/// True after the XML setter runs; while set, FreeUnchangedLazyProperties keeps m_XML, and
		/// LoadLazy or UpdateMemberFinished reset it.
		/// </summary>
		private bool m_Changed_XML;
		/// <summary>
		/// Exposed as XMLTypeID and resolved by the XMLType property.
		/// </summary>
		private System.Guid m_IDXMLDefinition;
		/// <summary>
		/// Backs both DatabaseAuthenticationTypeEnum, through enum attributes, and the
		/// DatabaseAuthenticationType object reference.
		/// </summary>
		private System.Guid m_IDDatabaseAuthenticationType;
		#endregion

		#region Properties to get member names

		/// <summary>
		/// The static Property_ getters return the column-name constants, so callers can name
		/// members without repeating the string literals.
		/// </summary>
		public static String Property_ID
		{
			get{return MEMBER_ID;}
		}
		public static String Property_IDProjectDataSource
		{
			get{return MEMBER_IDPROJECTDATASOURCE;}
		}
		public static String Property_IDRoleOrAuthorization
		{
			get{return MEMBER_IDROLEORAUTHORIZATION;}
		}
		public static String Property_UserName
		{
			get{return MEMBER_USERNAME;}
		}
		public static String Property_Password
		{
			get{return MEMBER_PASSWORD;}
		}
		public static String Property_UseNTAuthent
		{
			get{return MEMBER_USENTAUTHENT;}
		}
		public static String Property_StorePassword
		{
			get{return MEMBER_STOREPASSWORD;}
		}
		public static String Property_StoreUserName
		{
			get{return MEMBER_STOREUSERNAME;}
		}
		public static String Property_DoConnect
		{
			get{return MEMBER_DOCONNECT;}
		}
		public static String Property_UseSAPClient
		{
			get{return MEMBER_USESAPCLIENT;}
		}
		public static String Property_UseSAPLanguage
		{
			get{return MEMBER_USESAPLANGUAGE;}
		}
		public static String Property_SAPClient
		{
			get{return MEMBER_SAPCLIENT;}
		}
		public static String Property_SAPLanguage
		{
			get{return MEMBER_SAPLANGUAGE;}
		}
		public static String Property_SAPConnectionString
		{
			get{return MEMBER_SAPCONNECTIONSTRING;}
		}
		public static String Property_XML
		{
			get{return MEMBER_XML;}
		}
		public static String Property_IDXMLDefinition
		{
			get{return MEMBER_IDXMLDEFINITION;}
		}
		public static String Property_IDDatabaseAuthenticationType
		{
			get{return MEMBER_IDDATABASEAUTHENTICATIONTYPE;}
		}

		#endregion

		#region construction

		/// <summary>
		/// Builds a new collection on each call, listing all 17 column names, including the lazily
		/// loaded XML column.
		/// </summary>
		internal override System.Collections.Specialized.StringCollection DataMembers()
		{
			System.Collections.Specialized.StringCollection stringCollection = 
				new System.Collections.Specialized.StringCollection();
			stringCollection.AddRange(new string[]{MEMBER_ID,
						MEMBER_IDPROJECTDATASOURCE,
						MEMBER_IDROLEORAUTHORIZATION,
						MEMBER_USERNAME,
						MEMBER_PASSWORD,
						MEMBER_USENTAUTHENT,
						MEMBER_STOREPASSWORD,
						MEMBER_STOREUSERNAME,
						MEMBER_DOCONNECT,
						MEMBER_USESAPCLIENT,
						MEMBER_USESAPLANGUAGE,
						MEMBER_SAPCLIENT,
						MEMBER_SAPLANGUAGE,
						MEMBER_SAPCONNECTIONSTRING,
						MEMBER_XML,
						MEMBER_IDXMLDEFINITION,
						MEMBER_IDDATABASEAUTHENTICATIONTYPE});

			return stringCollection;
		}
			
		/// <summary>
		/// Runs no setup of its own; fields keep their default values until RefreshMember or the
		/// setters fill them.
		/// </summary>
		protected internal ProjectDataSourceSetting(DataCollectionBase Parent, Boolean ReadOnly) : base(Parent, ReadOnly)
		{
		}
		#endregion

		#region Object methods

		public override System.Guid Identification()
		{
			return m_ID;
		}

		/// <summary>
		/// Internal so that only code in this assembly can assign the identity that
		/// Identification() and ID return.
		/// </summary>
		internal override void Identification(System.Guid ID)
		{
			m_ID = ID;
		}

		internal override string IdentificationColumn()
		{
			return MEMBER_ID;
		}

		internal override bool IsSsoMember()
		{
			return OBJECTGROUP_SSO;
		}
		internal override bool MultipleParentType()
		{
			return true;
		}

		/// <summary>
		/// Returns an empty name because this type has no name column; MakeNameUnique also returns
		/// false.
		/// </summary>
		public override string IdentificationName()
		{
			return String.Empty;
		}

		public override string ObjectType()
		{
			return OBJECT_TYPE;
		}
		public static string ObjectName()
		{
			return OBJECT_TYPE;
		}

		/// <summary>
		/// Left empty because this type owns no child collections; UpdateWithChildCollections
		/// likewise updates only the object itself.
		/// </summary>
		protected override void RefreshCollections()
		{
			
		}
		#endregion
		
		#region Override methods

		protected override Boolean MakeNameUnique()
		{
			return false;
		}

		protected internal override void Clear()
		{
			// After base.Clear, every argument field is reset except m_ID and the two XML lazy
			// flags, which keep their values.
			base.Clear();
			// clear arguments
			m_IDProjectDataSource = System.Guid.Empty;
			m_IDRoleOrAuthorization = System.Guid.Empty;
			m_UserName = null;
			m_Password = null;
			m_UseNTAuthent = false;
			m_StorePassword = false;
			m_StoreUserName = false;
			m_DoConnect = false;
			m_UseSAPClient = false;
			m_UseSAPLanguage = false;
			m_SAPClient = null;
			m_SAPLanguage = null;
			m_SAPConnectionString = null;
			m_XML = null;
			m_IDXMLDefinition = System.Guid.Empty;
			m_IDDatabaseAuthenticationType = System.Guid.Empty;

		}

		/// <summary>
		/// Returning true lets the base use LoadLazy and FreeUnchangedLazyProperties for the XML
		/// column.
		/// </summary>
		internal override Boolean SupportLazyLoading()
		{
			return true;
		}

		internal override void RefreshMember(System.Data.DataRow dr)
		{
			// member values
			m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			// ID and IDProjectDataSource are converted from their string form through
			// DWConvertion.ToGuid with no DBNull test, unlike the optional Guid columns below.
			m_IDProjectDataSource = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDPROJECTDATASOURCE].ToString());
			// DBNull becomes Guid.Empty here; UpdateMember turns Guid.Empty back into DBNull, so a
			// missing role survives a read and write cycle.
			if (!(dr[MEMBER_IDROLEORAUTHORIZATION] is System.DBNull))
			{
				m_IDRoleOrAuthorization = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDROLEORAUTHORIZATION].ToString());
			}
			else
			{
				m_IDRoleOrAuthorization = System.Guid.Empty;
			}
			if (!(dr[MEMBER_USERNAME] is System.DBNull))
			{
				// A direct cast, so a non-DBNull value in this column must already be a string.
				m_UserName = (string) dr[MEMBER_USERNAME];
			}
			else
			{
				m_UserName = null;
			}
			if (!(dr[MEMBER_PASSWORD] is System.DBNull))
			{
				m_Password = (string) dr[MEMBER_PASSWORD];
			}
			else
			{
				m_Password = null;
			}
			// The flag columns go straight to DWConvertion.ToBoolean; this method does not test
			// them for DBNull.
			m_UseNTAuthent = DWConvertion.ToBoolean(dr[MEMBER_USENTAUTHENT]);
			m_StorePassword = DWConvertion.ToBoolean(dr[MEMBER_STOREPASSWORD]);
			m_StoreUserName = DWConvertion.ToBoolean(dr[MEMBER_STOREUSERNAME]);
			m_DoConnect = DWConvertion.ToBoolean(dr[MEMBER_DOCONNECT]);
			m_UseSAPClient = DWConvertion.ToBoolean(dr[MEMBER_USESAPCLIENT]);
			m_UseSAPLanguage = DWConvertion.ToBoolean(dr[MEMBER_USESAPLANGUAGE]);
			if (!(dr[MEMBER_SAPCLIENT] is System.DBNull))
			{
				m_SAPClient = (string) dr[MEMBER_SAPCLIENT];
			}
			else
			{
				m_SAPClient = null;
			}
			if (!(dr[MEMBER_SAPLANGUAGE] is System.DBNull))
			{
				m_SAPLanguage = (string) dr[MEMBER_SAPLANGUAGE];
			}
			else
			{
				m_SAPLanguage = null;
			}
			if (!(dr[MEMBER_SAPCONNECTIONSTRING] is System.DBNull))
			{
				m_SAPConnectionString = (string) dr[MEMBER_SAPCONNECTIONSTRING];
			}
			else
			{
				m_SAPConnectionString = null;
			}
			
			// The XML column is skipped between these reads; it reaches m_XML only through
			// LoadLazy or the XML setter.
			if (!(dr[MEMBER_IDXMLDEFINITION] is System.DBNull))
			{
				m_IDXMLDefinition = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDXMLDEFINITION].ToString());
			}
			else
			{
				m_IDXMLDefinition = System.Guid.Empty;
			}
			if (!(dr[MEMBER_IDDATABASEAUTHENTICATIONTYPE] is System.DBNull))
			{
				m_IDDatabaseAuthenticationType = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDDATABASEAUTHENTICATIONTYPE].ToString());
			}
			else
			{
				m_IDDatabaseAuthenticationType = System.Guid.Empty;
			}
		}

		/// <param name="dt">DataTable</param>
		/// <param name="arr">object[]</param>
		protected override void UpdateMember(System.Data.DataTable dt, ref object[] arr)
		{
			// Lazy properties are loaded before the array is filled, so the m_XML written below
			// holds the loaded text and not a value released by FreeUnchangedLazyProperties.
			if (!LazyLoaded()) 
			{
				LoadLazyProperties(true);
			}
			// Each value is written at the position of its column in dt, so arr must be at least
			// as long as dt.Columns.
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDPROJECTDATASOURCE)] = m_IDProjectDataSource;
			// The reverse of the mapping in RefreshMember: for a default setting with no role or
			// authorization, this column receives DBNull.
			if (m_IDRoleOrAuthorization == System.Guid.Empty)
			{
				arr[dt.Columns.IndexOf(MEMBER_IDROLEORAUTHORIZATION)] = System.DBNull.Value;
			}
			else
			{
				arr[dt.Columns.IndexOf(MEMBER_IDROLEORAUTHORIZATION)] = m_IDRoleOrAuthorization;
			}
			// String fields are copied as they are, so a null field stays null in arr rather than
			// becoming DBNull.Value.
			arr[dt.Columns.IndexOf(MEMBER_USERNAME)] = m_UserName;
			arr[dt.Columns.IndexOf(MEMBER_PASSWORD)] = m_Password;
			arr[dt.Columns.IndexOf(MEMBER_USENTAUTHENT)] = m_UseNTAuthent;
			arr[dt.Columns.IndexOf(MEMBER_STOREPASSWORD)] = m_StorePassword;
			arr[dt.Columns.IndexOf(MEMBER_STOREUSERNAME)] = m_StoreUserName;
			arr[dt.Columns.IndexOf(MEMBER_DOCONNECT)] = m_DoConnect;
			arr[dt.Columns.IndexOf(MEMBER_USESAPCLIENT)] = m_UseSAPClient;
			arr[dt.Columns.IndexOf(MEMBER_USESAPLANGUAGE)] = m_UseSAPLanguage;
			arr[dt.Columns.IndexOf(MEMBER_SAPCLIENT)] = m_SAPClient;
			arr[dt.Columns.IndexOf(MEMBER_SAPLANGUAGE)] = m_SAPLanguage;
			arr[dt.Columns.IndexOf(MEMBER_SAPCONNECTIONSTRING)] = m_SAPConnectionString;
			arr[dt.Columns.IndexOf(MEMBER_XML)] = m_XML;
			if (m_IDXMLDefinition == System.Guid.Empty)
			{
				arr[dt.Columns.IndexOf(MEMBER_IDXMLDEFINITION)] = System.DBNull.Value;
			}
			else
			{
				arr[dt.Columns.IndexOf(MEMBER_IDXMLDEFINITION)] = m_IDXMLDefinition;
			}
			if (m_IDDatabaseAuthenticationType == System.Guid.Empty)
			{
				arr[dt.Columns.IndexOf(MEMBER_IDDATABASEAUTHENTICATIONTYPE)] = System.DBNull.Value;
			}
			else
			{
				arr[dt.Columns.IndexOf(MEMBER_IDDATABASEAUTHENTICATIONTYPE)] = m_IDDatabaseAuthenticationType;
			}

		}

		protected override void UpdateMemberFinished()
		{
			// After a write, the XML counts as unchanged again, so FreeUnchangedLazyProperties may
			// release it.
			m_Changed_XML = false;
		}
		
		/// <summary>
		/// Load Lazy properties. 
		/// </summary>
		protected override void LoadLazy(System.Data.DataRow dr, Boolean refresh)
		{
			// Nothing is read unless IsValid; the condition reduces to "not yet loaded, or refresh
			// requested".
			if (IsValid)
			{
				// For example, with XML already loaded and refresh false the row is not read; with
				// refresh true the row value replaces m_XML, including a value set through the XML
				// setter.
				if (!m_Lazy_XML || (m_Lazy_XML && refresh))
				{
					if (!(dr[MEMBER_XML] is System.DBNull))
					{
						m_XML = (string) dr[MEMBER_XML];
					}
					else
					{
						m_XML = null;
					}


					// Marks the XML as loaded and unchanged, so later getter calls return m_XML
					// without reading the row.
					m_Lazy_XML = true;
					m_Changed_XML = false;
				}
			}
		}

		/// <summary>
		/// Set all lazy loaded properties with Value = null as LazyLoad=false. This release memory, but forces a LazyLoading
		/// next time any lazy loaded property is accessed.
		/// </summary>
		protected override void FreeUnchangedLazyProperties(Boolean recursive)
		{
			// Only XML that was loaded and not changed is released; the recursive flag is not used
			// because there are no children.
			if (m_Lazy_XML && (!m_Changed_XML))
			{
				m_Lazy_XML = false;
				m_XML = null;
			}
		}
		
		internal override Boolean UpdateWithChildCollections(Boolean recursive, Boolean throwException)
		{
			// Update runs only for a valid object that is checked out or new; other objects return
			// true without writing, and false is returned only when Update fails.
			if (IsValid)
			{
				if (IsCheckedout || IsNew)
				{
					if (!Update(throwException))
					{
						return false;
					}
				}
			}
			return true;
		}
		#endregion
		
		#region members properties

		/// <summary>
		/// Read only property ID
		/// </summary>
		public System.Guid ID
		{
			get {return m_ID;}
		}
		/// <summary>
		/// Read only property Parent
		/// </summary>
		public ProjectDataSourceSettings Parent
		{
			get 
			{
				// Calls OnAccess before casting m_Parent; a null parent yields null through the
				// cast.
				OnAccess();
				return (ProjectDataSourceSettings) m_Parent;
			}
		}
		/// <summary>
		/// Read only property History
		/// </summary>
		public ProjectDataSourceSettingHistories History
		{
			get 
			{
				// A new history collection is built through the root's factory on every read; the
				// result is not cached.
				ProjectDataSourceSettingHistories objs = this.Root().Factory.CreateProjectDataSourceSettingHistories(
					this.Root(), 
					this);
				return objs;
			}
		}
		/// <summary>
		/// Gets ProjectDataSource ID.
		/// </summary>
		public System.Guid ProjectDataSourceID
		{
			get {return m_IDProjectDataSource;}
			// The internal setter assigns directly, with no OnAccess, CanChange or SetChanged
			// call, unlike the ProjectDataSource setter.
			internal set {m_IDProjectDataSource = value;}
		}

		/// <summary>
		/// Gets ProjectDataSource. 
		/// </summary>
		public ProjectDataSource ProjectDataSource
		{
			get 
			{
				// Lookup order: the root cache first, and only if it holds no ProjectDataSource
				// under this ID, a collection loaded with the filter WC_PREFIX plus ID='GUID in
				// upper case'.
				if (m_IDProjectDataSource != System.Guid.Empty)
				{			
					ITreeBase obj = this.Root().Cache.GetObject(m_IDProjectDataSource);
					if ((obj != null) && (obj is ProjectDataSource))
					{
						return (ProjectDataSource) obj;
					}
					else
					{
						ProjectDataSources objs = this.Root().Factory.CreateProjectDataSources(null, this.IsReadOnly);
						objs.Init(WC_PREFIX + MEMBER_ID + "='" + m_IDProjectDataSource.ToString().ToUpper() + "'");
						return objs[m_IDProjectDataSource];									
					}
				}
				else
				{
					// This reference is required, so Guid.Empty throws instead of returning null
					// as XMLType and DatabaseAuthenticationType do.
					throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ProjectDataSource");
				}
			}
			set
			{
				// Setters call OnAccess only when the root's AllowSetterToRefreshMember is true.
				if(this.Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}

				// When CanChange(true) returns false, the assignment is skipped with no exception
				// from this setter.
				if (CanChange(true))
				{					
					// Null and objects from another root both throw here, whereas the XMLType,
					// DatabaseAuthenticationType and role setters clear the reference instead.
					if (value != null)
					{
						if (this.Root() == value.Root())
						{
							m_IDProjectDataSource = value.Identification();
						}
						else
						{
							throw new InconsistentMemberPropertyException(
								InconsistentMemberPropertyException.Property.Root,
								ObjectType(), 
								this.Root().CosID,
								value.Root().CosID);
						}
					}
					else
					{
						throw new DWCoreEmptyArgumentException("ProjectDataSource");
					}
					// Reached only after a successful assignment, because both failure branches
					// above throw.
					SetChanged();
				}
			}
		}
		/// <summary>
		/// Gets or sets UserName.
		/// </summary>
		public string UserName 
		{
			get 
			{
				// Like the other plain getters, this calls OnAccess before returning the field;
				// the setter accepts any value, null included, once CanChange(true) passes.
				OnAccess();
				return m_UserName;
			}
			set
			{
				if(this.Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}

				if (CanChange(true))
				{
					m_UserName = value;
					SetChanged();
				}
				
			}
		}
		/// <summary>
		/// Gets or sets Password.
		/// </summary>
		public string Password 
		{
			get 
			{
				OnAccess();
				return m_Password;
			}
			set
			{
				if(this.Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}

				if (CanChange(true))
				{
					m_Password = value;
					SetChanged();
				}
				
			}
		}
		/// <summary>
		/// Gets or sets UseNTAuthent.
		/// </summary>
		public bool UseNTAuthent 
		{
			get 
			{
				OnAccess();
				return m_UseNTAuthent;
			}
			set
			{
				if(this.Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}

				if (CanChange(true))
				{
					m_UseNTAuthent = value;
					SetChanged();
				}
				
			}
		}
		/// <summary>
		/// Gets or sets StorePassword.
		/// </summary>
		public bool StorePassword 
		{
			get 
			{
				OnAccess();
				return m_StorePassword;
			}
			set
			{
				if(this.Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}

				if (CanChange(true))
				{
					m_StorePassword = value;
					SetChanged();
				}
				
			}
		}
		/// <summary>
		/// Gets or sets StoreUserName.
		/// </summary>
		public bool StoreUserName 
		{
			get 
			{
				OnAccess();
				return m_StoreUserName;
			}
			set
			{
				if(this.Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}

				if (CanChange(true))
				{
					m_StoreUserName = value;
					SetChanged();
				}
				
			}
		}
		/// <summary>
		/// Gets or sets DoConnect.
		/// </summary>
		public bool DoConnect 
		{
			get 
			{
				OnAccess();
				return m_DoConnect;
			}
			set
			{
				if(this.Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}

				if (CanChange(true))
				{
					m_DoConnect = value;
					SetChanged();
				}
				
			}
		}
		/// <summary>
		/// Gets or sets UseSAPClient.
		/// </summary>
		public bool UseSAPClient 
		{
			get 
			{
				OnAccess();
				return m_UseSAPClient;
			}
			set
			{
				if(this.Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}

				if (CanChange(true))
				{
					m_UseSAPClient = value;
					SetChanged();
				}
				
			}
		}
		/// <summary>
		/// Gets or sets UseSAPLanguage.
		/// </summary>
		public bool UseSAPLanguage 
		{
			get 
			{
				OnAccess();
				return m_UseSAPLanguage;
			}
			set
			{
				if(this.Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}

				if (CanChange(true))
				{
					m_UseSAPLanguage = value;
					SetChanged();
				}
				
			}
		}
		/// <summary>
		/// Gets or sets SAPClient.
		/// </summary>
		public string SAPClient 
		{
			get 
			{
				OnAccess();
				return m_SAPClient;
			}
			set
			{
				if(this.Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}

				if (CanChange(true))
				{
					m_SAPClient = value;
					SetChanged();
				}
				
			}
		}
		/// <summary>
		/// Gets or sets SAPLanguage.
		/// </summary>
		public string SAPLanguage 
		{
			get 
			{
				OnAccess();
				return m_SAPLanguage;
			}
			set
			{
				if(this.Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}

				if (CanChange(true))
				{
					m_SAPLanguage = value;
					SetChanged();
				}
				
			}
		}
		/// <summary>
		/// Gets or sets SAPConnectionString.
		/// </summary>
		public string SAPConnectionString 
		{
			get 
			{
				OnAccess();
				return m_SAPConnectionString;
			}
			set
			{
				if(this.Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}

				if (CanChange(true))
				{
					m_SAPConnectionString = value;
					SetChanged();
				}
				
			}
		}
		
		/// <summary>
		/// Gets or sets XML.
		/// </summary>
		public string XML 
		{
			get 
			{
				OnAccess();
				// The row is read only if XML has not been loaded into m_XML and the object as a
				// whole is not lazy loaded.
				if (!m_Lazy_XML && (!this.LazyLoaded()))
				{
					this.LoadLazyProperties(true);
				}
				return m_XML;
			}
			set
			{
				if(this.Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}

				if (CanChange(true))
				{
					m_XML = value;
					// Setting both flags makes the assigned text win over the stored one: LoadLazy
					// without refresh keeps it, and FreeUnchangedLazyProperties does not release
					// it.
					m_Lazy_XML = true;
					m_Changed_XML = true;
					SetChanged();
				}
				
			}
		}
		/// <summary>
		/// Gets or sets XMLType ID.
		/// </summary>
		public System.Guid XMLTypeID
		{
			get { return m_IDXMLDefinition; }
			// Writes the Guid directly, without CanChange or SetChanged, like ProjectDataSourceID.
			internal set { m_IDXMLDefinition = value; }
		}

		/// <summary>
		/// Gets or sets XMLType. 
		/// </summary>
		public XMLType XMLType
		{
			get 
			{
				// Same cache-then-collection lookup as ProjectDataSource, but Guid.Empty returns
				// null, and this getter makes no OnAccess call.
				if (m_IDXMLDefinition != System.Guid.Empty)
				{			
					ITreeBase obj = this.Root().Cache.GetObject(m_IDXMLDefinition);
					if ((obj != null) && (obj is XMLType))
					{
						return (XMLType) obj;
					}
					else
					{
						XMLTypes objs = this.Root().Factory.CreateXMLTypes(null, this.IsReadOnly);
						objs.Init(WC_PREFIX + MEMBER_ID + "='" + m_IDXMLDefinition.ToString().ToUpper() + "'");
						return objs[m_IDXMLDefinition];									
					}
				}
				else
				{
					return null;
				}
			}
			set
			{
				if(this.Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}

				if (CanChange(true))
				{
					if (value != null)
					{
						// An XMLType from another root clears the reference instead of throwing,
						// and SetChanged still runs.
						if (this.Root() == value.Root())
						{
							m_IDXMLDefinition = value.Identification();
						}
						else
						{
							m_IDXMLDefinition = System.Guid.Empty;
						}
					}
					else
					{
						m_IDXMLDefinition = System.Guid.Empty;
					}
					SetChanged();
				}
			}
		}
		
		/// <summary>
		/// This property can not be null.
		/// </summary>
		public EDatabaseAuthenticationType DatabaseAuthenticationTypeEnum
		{
			get 
			{
				OnAccess();
				// Get the type of the specified enumeration.
				Type type = typeof(EDatabaseAuthenticationType);

				// Iterate through all the fields returned and collect 
				// Enum attributes that are defined.
				foreach (FieldInfo fi in type.GetFields(BindingFlags.Static | BindingFlags.Public)) 
				{
					object[] attribs = fi.GetCustomAttributes(false);

					for(int i=0; i < attribs.Length; i++)
					{
						if((attribs[i].GetType() == typeof(EnumMetaIdentificationAttribute)) && (m_IDDatabaseAuthenticationType.ToString().ToUpper() == ((EnumMetaIdentificationAttribute) attribs[i]).ID))
						{
							return (EDatabaseAuthenticationType) fi.GetValue(fi);
						}
					}
				}
				// Returned when no enum field carries an attribute with a matching ID.
				return EDatabaseAuthenticationType.Unknown;
			}
			set 
			{
				if(this.Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}

				// Get the type of the specified enumeration.
				Type type = value.GetType();

				// Look up the field of the value and collect 
				// Enum attributes that are defined.
				FieldInfo fieldInfo = type.GetField(value.ToString(), BindingFlags.Static | BindingFlags.Public);
				
				// The field is found by the enum value's name, so a value that is not a named
				// member gives a null fieldInfo and leaves the stored ID unchanged.
				if(CanChange(true) && fieldInfo != null)
				{
					object[] attribs = fieldInfo.GetCustomAttributes(false);
					for(int i=0; i < attribs.Length; i++)
					{
						if (attribs[i].GetType() == typeof(EnumMetaIdentificationAttribute))
						{
							// The attribute ID is parsed with new Guid, which throws a
							// FormatException for text that is not a valid Guid; each matching
							// attribute assigns and calls SetChanged.
							m_IDDatabaseAuthenticationType = new Guid(((EnumMetaIdentificationAttribute) attribs[i]).ID);
							SetChanged();
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Gets or sets DatabaseAuthenticationType ID.
		/// </summary>
		public System.Guid DatabaseAuthenticationTypeID
		{
			get { return m_IDDatabaseAuthenticationType; }
			// Writes the Guid directly, without change tracking, like the other internal ID
			// setters.
			internal set { m_IDDatabaseAuthenticationType = value; }
		}

		/// <summary>
		/// Gets or sets DatabaseAuthenticationType. 
		/// </summary>
		public DatabaseAuthenticationType DatabaseAuthenticationType
		{
			get 
			{
				// Resolved the same way as XMLType: null for Guid.Empty, otherwise from the cache
				// or a collection filtered by ID.
				if (m_IDDatabaseAuthenticationType != System.Guid.Empty)
				{			
					ITreeBase obj = this.Root().Cache.GetObject(m_IDDatabaseAuthenticationType);
					if ((obj != null) && (obj is DatabaseAuthenticationType))
					{
						return (DatabaseAuthenticationType) obj;
					}
					else
					{
						DatabaseAuthenticationTypes objs = this.Root().Factory.CreateDatabaseAuthenticationTypes(null, this.IsReadOnly);
						objs.Init(WC_PREFIX + MEMBER_ID + "='" + m_IDDatabaseAuthenticationType.ToString().ToUpper() + "'");
						return objs[m_IDDatabaseAuthenticationType];									
					}
				}
				else
				{
					return null;
				}
			}
			set
			{
				if(this.Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}

				if (CanChange(true))
				{
					if (value != null)
					{
						if (this.Root() == value.Root())
						{
							// A value from another root, or null, clears the reference; SetChanged
							// runs in every case that passes CanChange.
							m_IDDatabaseAuthenticationType = value.Identification();
						}
						else
						{
							m_IDDatabaseAuthenticationType = System.Guid.Empty;
						}
					}
					else
					{
						m_IDDatabaseAuthenticationType = System.Guid.Empty;
					}
					SetChanged();
				}
			}
		}
		
		/// <summary>
		/// Gets whether the setting is the default setting or not.
		/// The default settings is by default not valid and is only used as a base
		/// settings set for all other settings.
		/// </summary>
		public bool IsDefault
		{
			// True exactly when no role or authorization reference is set, which includes after
			// either role setter gets null or an object from another root.
			get { return (m_IDRoleOrAuthorization==System.Guid.Empty); }
		}

		#endregion

		#region References properties

		public AuthorizationObject AuthorizationObject
		{
			get 
			{
				// Because the ID is shared, a ReportingRole in the cache under this ID fails the
				// type test here; the AuthorizationObjects query then usually finds nothing and
				// the getter returns null.
				if (m_IDRoleOrAuthorization != System.Guid.Empty)
				{			
					ITreeBase obj = this.Root().Cache.GetObject(m_IDRoleOrAuthorization);
					if ((obj != null) && (obj is AuthorizationObject))
					{
						return (AuthorizationObject) obj;
					}
					else
					{
						AuthorizationObjects objs = this.Root().Factory.CreateAuthorizationObjects(null, this.IsReadOnly);
						objs.Init(WC_PREFIX + MEMBER_ID + "='" + m_IDRoleOrAuthorization.ToString().ToUpper() + "'");
						// Unlike ProjectDataSource and XMLType, the collection indexer is used
						// only when the query found at least one object; otherwise control falls
						// through to return null.
						if (objs.Count>0)
							return objs[m_IDRoleOrAuthorization];
					}
				}
				return null;
			}
			set
			{
				// This setter does not call OnAccess, unlike the other setters; it overwrites the
				// shared ID that ReportingRole also reads.
				if (CanChange(true))
				{
					if (value != null)
					{
						if (this.Root()==value.Root())
						{
							m_IDRoleOrAuthorization = value.Identification();
						}
						else
						{
							m_IDRoleOrAuthorization = System.Guid.Empty;
						}
					}
					else
					{
						m_IDRoleOrAuthorization = System.Guid.Empty;
					}
					SetChanged();
				}
			}
		}

		public ReportingRole ReportingRole
		{
			get 
			{
				// Mirrors AuthorizationObject: the shared ID resolves to a ReportingRole from the
				// cache or from a filtered ReportingRoles query, otherwise null.
				if (m_IDRoleOrAuthorization != System.Guid.Empty)
				{			
					ITreeBase obj = this.Root().Cache.GetObject(m_IDRoleOrAuthorization);
					if ((obj != null) && (obj is ReportingRole))
					{
						return (ReportingRole) obj;
					}
					else
					{
						ReportingRoles objs = this.Root().Factory.CreateReportingRoles(null, this.IsReadOnly);
						objs.Init(WC_PREFIX + MEMBER_ID + "='" + m_IDRoleOrAuthorization.ToString().ToUpper() + "'");
						if (objs.Count>0)
							return objs[m_IDRoleOrAuthorization];
					}
				}
				return null;
			}
			set
			{
				// Assigning a ReportingRole replaces any AuthorizationObject reference, since both
				// setters write the same field.
				if (CanChange(true))
				{
					if (value != null)
					{
						if (this.Root()==value.Root())
						{
							m_IDRoleOrAuthorization = value.Identification();
						}
						else
						{
							m_IDRoleOrAuthorization = System.Guid.Empty;
						}
					}
					else
					{
						m_IDRoleOrAuthorization = System.Guid.Empty;
					}
					SetChanged();
				}
			}
		}
		#endregion

	
	}
}
