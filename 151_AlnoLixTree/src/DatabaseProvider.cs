using System;
using System.Data;

using AlnoLix.Tools;
using AlnoLix.ServerAPI;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Define a single instance of DatabaseProviders.
	/// </summary>
	public class DatabaseProvider : DataObjectBase
	{
		#region MembersConstant
		/// <summary>
		/// The class name and the object type share one value; ObjectType and ObjectName both
		/// return it.
		/// </summary>
		internal const string CLASSNAME = "DatabaseProvider"; 
		internal const string OBJECT_TYPE = "DatabaseProvider";
		internal const bool OBJECTGROUP_SSO = false;
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_NAME = "Name";
		internal const string MEMBER_DESCRIPTION = "Description";
		internal const string MEMBER_USEODBO = "UseODBO";
		internal const string MEMBER_NTAUTHPOSSIBLE = "NTAuthPossible";
		internal const string MEMBER_ISRDBMS = "IsRDBMS";
		internal const string MEMBER_ISOLAP = "IsOLAP";
		internal const string MEMBER_ISSAP = "IsSAP";
		#endregion

		#region MemberReference

		#region Properties_MembersAccessByName
		/// <summary>
		/// Name of Property to use
		/// </summary>
		public static string Property_ID
		{
			get
			{
				return MEMBER_ID;
			}
		}
		/// <summary>
		/// Name of Property to use
		/// </summary>
		public static string Property_Name
		{
			get
			{
				return MEMBER_NAME;
			}
		}
		/// <summary>
		/// Name of Property to use
		/// </summary>
		public static string Property_Description
		{
			get
			{
				return MEMBER_DESCRIPTION;
			}
		}
		/// <summary>
		/// Name of Property to use
		/// </summary>
		public static string Property_UseODBO
		{
			get
			{
				return MEMBER_USEODBO;
			}
		}
		/// <summary>
		/// Name of Property to use
		/// </summary>
		public static string Property_NTAuthPossible
		{
			get
			{
				return MEMBER_NTAUTHPOSSIBLE;
			}
		}


		/// <summary>
		/// Name of Property to use
		/// </summary>
		public static string Property_IsRDBMS
		{
			get
			{
				return MEMBER_ISRDBMS;
			}
		}
		/// <summary>
		/// Name of Property to use
		/// </summary>
		public static string Property_IsOLAP
		{
			get
			{
				return MEMBER_ISOLAP;
			}
		}
		/// <summary>
		/// Name of Property to use
		/// </summary>
		public static string Property_IsSAP
		{
			get
			{
				return MEMBER_ISSAP;
			}
		}
		#endregion
		#endregion


		#region Members

		/// <summary>
		/// Get a list of the Members of the class
		/// </summary>
		internal override System.Collections.Specialized.StringCollection DataMembers()
		{
			// The order and the names here must match the database columns read in RefreshMember
			// and written in UpdateMember.
			System.Collections.Specialized.StringCollection List = new System.Collections.Specialized.StringCollection();
				List.Add(MEMBER_ID);
				List.Add(MEMBER_NAME);
				List.Add(MEMBER_DESCRIPTION);
				List.Add(MEMBER_USEODBO);
			List.Add(MEMBER_NTAUTHPOSSIBLE);
			List.Add(MEMBER_ISRDBMS);
			List.Add(MEMBER_ISOLAP);
			List.Add(MEMBER_ISSAP);

			return List;
		}

		private Guid m_ID;
		private string m_Name = String.Empty;
		private string m_Description;
		private bool m_UseODBO;
		private bool m_NTAuthPossible;
		private bool m_IsRDBMS;
		private bool m_IsOLAP;
		private bool m_IsSAP;

		private DatabaseProviderDataTypes m_DatabaseProviderDataTypes;

		private DatabaseProviderAuthentications m_DatabaseProviderAuthentications;



		#endregion

		#region Constructors
		/// <summary>
		/// Standard constructor.
		/// </summary>
		/// <param name="Parent">The parent collection.</param>
		/// <param name="ReadOnly">The Read Only level. </param>
		protected internal DatabaseProvider(DataCollectionBase Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
		{
		}

		/// <summary>
		/// Return the ID
		/// </summary>
		public override Guid Identification()
		{
			return m_ID;
		}
		/// <summary>
		/// Set the ID
		/// </summary>
		/// <param name="ID"></param>
		internal override void Identification(Guid ID)
		{
			m_ID = ID;
		}
		internal override string IdentificationColumn()
		{
			return MEMBER_ID;
		}
		/// <summary>
		/// True if the business object should be saved via the sso methods.
		/// </summary>
		internal override bool IsSsoMember()
		{
			return OBJECTGROUP_SSO;
		}
		internal override bool MultipleParentType()
			{
				return true;
			}

		/// <summary>
		/// Returns the name of the ID
		/// </summary>
		public override string IdentificationName()
		{
			OnAccess();
			return this.m_Name;
		}
		public override string ObjectType()
		{
			return OBJECT_TYPE;
		}

		#endregion
		#region Methods

		/// <summary>
		/// Return the object type name
		/// </summary>
		public static string ObjectName () 
		{ 
			return OBJECT_TYPE;
		}
		#region MethodsInternal
		protected override void RefreshCollections()
		{
			// A provider without an ID has no child rows to reload, so the child collections are
			// left as they are.
			if (ID == Guid.Empty) {return;}

			if (m_DatabaseProviderDataTypes != null)
			{
				m_DatabaseProviderDataTypes.ForceRefresh();
			}
			if (m_DatabaseProviderAuthentications != null)
			{
				m_DatabaseProviderAuthentications.ForceRefresh();
			}
		}
		/// <summary>
		/// Set the object name to unique value
		/// </summary>
		protected override bool MakeNameUnique ()
		{
			return false;
		}

		protected internal override void Clear()
		{
			base.Clear();
			m_Name = String.Empty;
			m_Description = null;
			m_UseODBO = false;
			m_NTAuthPossible = false;
			m_IsRDBMS = false;
			m_IsOLAP = false;
			m_IsSAP = false;

			// Child collections are dropped, not cleared; the next property access builds them
			// again from the database.
			m_DatabaseProviderDataTypes = null;
			m_DatabaseProviderAuthentications = null;

		}

		internal override bool SupportLazyLoading()
		{
			return false;
		}
		/// <summary>
		/// Reads the fields from the data fields of the database and puts them into the parameters.
		/// </summary>
		/// <param name="dr">The row to read from.</param>
		internal override void RefreshMember(DataRow dr)
		{
			// Name is cast directly, so a DBNull in that column throws; Description is the only
			// nullable text column here.
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_Name = (string) dr[MEMBER_NAME];
			if (! (dr[ MEMBER_DESCRIPTION ] is System.DBNull)) { m_Description = (string) dr[ MEMBER_DESCRIPTION ]; } else { m_Description = null; }
			m_UseODBO = DWConvertion.ToBoolean(dr[MEMBER_USEODBO]);
			m_NTAuthPossible = DWConvertion.ToBoolean(dr[MEMBER_NTAUTHPOSSIBLE]);
			m_IsRDBMS = DWConvertion.ToBoolean(dr[MEMBER_ISRDBMS]);
			m_IsOLAP = DWConvertion.ToBoolean(dr[MEMBER_ISOLAP]);
			m_IsSAP = DWConvertion.ToBoolean(dr[MEMBER_ISSAP]);
		}
		/// <summary>
		/// Update the member in an update.
		/// </summary>
		/// <param name="dt">The DataTable.</param>
		/// <param name="arr">The array that will be updated.</param>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			// IndexOf returns -1 for a missing column, and writing to arr at -1 throws, so every
			// member must exist in the table.
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
			arr[dt.Columns.IndexOf(MEMBER_USEODBO)] = m_UseODBO;
			arr[dt.Columns.IndexOf(MEMBER_NTAUTHPOSSIBLE)] = m_NTAuthPossible;
			arr[dt.Columns.IndexOf(MEMBER_ISRDBMS)] = m_IsRDBMS;
			arr[dt.Columns.IndexOf(MEMBER_ISOLAP)] = m_IsOLAP;
			arr[dt.Columns.IndexOf(MEMBER_ISSAP)] = m_IsSAP;
		}

		/// <summary>
		/// Called after the DatabaseProvider was updated.
		/// </summary>
		protected override void UpdateMemberFinished()
		{
		}

		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if (IsValid) //security
			{}
		}
		/// <summary>
		/// Unload lazy properties if they are unchanged by user
		/// </summary>
		/// <param name="recursive"></param>
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
			#region recursion
			if (recursive)
			{
				//for all types of collection specific lazy
				if ( m_DatabaseProviderDataTypes != null)
				{
					m_DatabaseProviderDataTypes.UnloadLazyProperties(recursive);
				}
				if ( m_DatabaseProviderAuthentications != null)
				{
					m_DatabaseProviderAuthentications.UnloadLazyProperties(recursive);
				}
			}
			#endregion
		}

		/// <summary>
		/// Update the object and, if recursive, its child collections
		/// </summary>
		/// <param name="recursive">recursive to child collections</param>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if (IsValid) //security if any object this simple will be used as root or parent collection
			{
				// Only checked-out or new providers write themselves; the child collections are
				// still saved when recursive is set.
				if ((IsCheckedout) || (IsNew))
				{
					if (! Update(throwException))
					{
						return false;
					}
				}
				

					// Authentications are saved before data types; the first failure stops the
					// rest and returns false.
					if ((recursive) && (m_DatabaseProviderAuthentications != null))
					{
						if (! m_DatabaseProviderAuthentications.UpdateChilds(recursive, throwException))
						{
							return false;
						}
					}
	
					if ((recursive) && (m_DatabaseProviderDataTypes != null))
					{
						if (! m_DatabaseProviderDataTypes.UpdateChilds(recursive, throwException))
						{
							return false;
						}
					}
	
			}

			return true;
		}
		#endregion

		#region Methods Get

		#endregion
		#region MethodsInternal Get

		#endregion
		#endregion

		#region Properties

		/// <summary>
		/// Access members of the class
		/// </summary>
		public Guid ID
		{
			// Read without OnAccess, because OnAccess relies on the ID and would recurse.
			get
			{
				//DO NOT use OnAccess here THIS WOULD CAUSE INFINITE RECURSION
				return m_ID;
			}
		}

		#region LevelProperties
		public DatabaseProviders Parent
		{ 
			get
			{
                OnAccess();
				return (DatabaseProviders) m_Parent;
			} 
		}

		/// <summary>
		/// Get the list of DatabaseProviderHistory
		/// </summary>
		public DatabaseProviderHistories History
		{ 
			get
			{
				// A new history collection is made on every access, so each read queries the
				// database again.
				DatabaseProviderHistories Obj = Root().Factory.CreateDatabaseProviderHistories( Root (), this );
				return Obj;
			}
		}

		#endregion
		#region Properties

		#region Properties for internal Handling
		#endregion
		#region PropertiesDerivedFromBase

		#endregion
		#region PropertiesMembersReadOnly

		#endregion
		#region PropertiesMembersReadWrite

		/// <summary>
		/// Summary description of Name.
		/// </summary>
		public string Name
		{
			get
			{
				OnAccess();
				return m_Name;
			}
			set
			{
				// The refresh happens before the change, so a refresh cannot overwrite the new
				// value.
				if (this.Root().AllowSetterToRefreshMember) {OnAccess();}
				if (CanChange(true))
				{
					m_Name = value;
					SetChanged();
				}
			}
		}
		/// <summary>
		/// Summary description of Description.
		/// </summary>
		public string Description
		{
			get
			{
				OnAccess();
				return m_Description;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember) {OnAccess();}
				if (CanChange(true))
				{
					m_Description = value;
					SetChanged();
				}
			}
		}
		/// <summary>
		/// Summary description of UseODBO.
		/// </summary>
		public bool UseODBO
		{
			get
			{
				OnAccess();
				return m_UseODBO;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember) {OnAccess();}
				if (CanChange(true))
				{
					m_UseODBO = value;
					SetChanged();
				}
			}
		}
		/// <summary>
		/// Summary description of NTAuthPossible.
		/// </summary>
		public bool NTAuthPossible
		{
			get
			{
				OnAccess();
				return m_NTAuthPossible;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember) {OnAccess();}
				if (CanChange(true))
				{
					m_NTAuthPossible = value;
					SetChanged();
				}
			}
		}
		/// <summary>
		/// Summary description of IsRDBMS.
		/// </summary>
		public bool IsRDBMS
		{
			get
			{
				OnAccess();
				return m_IsRDBMS;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember) {OnAccess();}
				if (CanChange(true))
				{
					m_IsRDBMS = value;
					SetChanged();
				}
			}
		}
		/// <summary>
		/// Summary description of IsOLAP.
		/// </summary>
		public bool IsOLAP
		{
			get
			{
				OnAccess();
				return m_IsOLAP;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember) {OnAccess();}
				if (CanChange(true))
				{
					m_IsOLAP = value;
					SetChanged();
				}
			}
		}
		/// <summary>
		/// Summary description of IsSAP.
		/// </summary>
		public bool IsSAP
		{
			get
			{
				OnAccess();
				return m_IsSAP;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember) {OnAccess();}
				if (CanChange(true))
				{
					m_IsSAP = value;
					SetChanged();
				}
			}
		}
		#endregion
		#region PropertiesMembersDependingLevel

		#endregion
		#region PropertiesMembersReadWrite_LevelSpecific

		#endregion
		#region PropertiesLevelSpecificCollectionAccess

		/// <summary>
		/// Get the list of DatabaseProviderDataTypes
		/// </summary>
		public DatabaseProviderDataTypes DatabaseProviderDataTypes
		{ 
			get
			{
				// Built lazily and only once the provider has an ID; before that the property
				// returns null.
				if ( m_DatabaseProviderDataTypes == null && Identification() != Guid.Empty )
				{ 
					m_DatabaseProviderDataTypes = Root().Factory.CreateDatabaseProviderDataTypes( this, IsReadOnly );
					// The filter uses the uppercase Guid text, and rows are read only when the
					// provider is not new.
					m_DatabaseProviderDataTypes.Init(WC_PREFIX + "IDDatabaseProvider='" + Identification().ToString().ToUpper() + "'",!IsNew);
				}
				return m_DatabaseProviderDataTypes;
			}
		}

		/// <summary>
		/// Get the list of DatabaseProviderAuthentications
		/// </summary>
		public DatabaseProviderAuthentications DatabaseProviderAuthentications
		{ 
			get
			{
				if ( m_DatabaseProviderAuthentications == null && Identification() != Guid.Empty )
				{ 
					m_DatabaseProviderAuthentications = Root().Factory.CreateDatabaseProviderAuthentications( this, IsReadOnly );
					m_DatabaseProviderAuthentications.Init(WC_PREFIX + "IDDatabaseProvider='" + Identification().ToString().ToUpper() + "'",!IsNew);
				}
				return m_DatabaseProviderAuthentications;
			}
		}
		#endregion
		#endregion
		#endregion
	}
}
