using System;
using System.Data;
using System.Collections.Specialized;
using System.Security.Principal;
using AlnoLix.Tools;
using AlnoLix.LogAPI;
using AlnoLix.ServerAPI;
using AlnoLix.ServerLibrary;
using Tools = AlnoLix.Tools;

namespace AlnoLix.Tree
{
    /// <summary>
    /// TORVODEX DataWarehouse specific UM_DatabaseProviderType
    /// </summary>
    public class DatabaseProviderType : DataObjectBase
    {
		internal const string CLASSNAME = "DatabaseProviderType";
		internal const string OBJECT_TYPE = "DatabaseProviderType";
		internal const bool OBJECTGROUP_SSO = false;
		
		/// <summary>Reserved property name ID</summary>
		internal const string MEMBER_ID = "ID";
		/// <summary>Reserved property name IDProject</summary>
		internal const string MEMBER_IDPROJECT = "IDProject";
		/// <summary>Reserved property name IDDatabaseProvider</summary>
		internal const string MEMBER_IDDATABASEPROVIDER = "IDDatabaseProvider";
		/// <summary>Reserved property name Name</summary>
		internal const string MEMBER_NAME = "Name";
		/// <summary>Reserved property name Caption</summary>
		internal const string MEMBER_CAPTION = "Caption";
		/// <summary>Reserved property name Description</summary>
		internal const string MEMBER_DESCRIPTION = "Description";
		private Guid m_ID;
		private Guid m_IDProject;
		private Guid m_IDDatabaseProvider;
		private string m_Name = string.Empty;
		private string m_Caption = string.Empty;
		private string m_Description;

		/// <summary>Name of the database field ID</summary>
		public static string Property_ID
		{
			get { return MEMBER_ID; }
		}

		/// <summary>Name of the database field IDProject</summary>
		public static string Property_IDProject
		{
			get { return MEMBER_IDPROJECT; }
		}

		/// <summary>Name of the database field IDDatabaseProvider</summary>
		public static string Property_IDDatabaseProvider
		{
			get { return MEMBER_IDDATABASEPROVIDER; }
		}

		/// <summary>Name of the database field Name</summary>
		public static string Property_Name
		{
			get { return MEMBER_NAME; }
		}

		/// <summary>Name of the database field Caption</summary>
		public static string Property_Caption
		{
			get { return MEMBER_CAPTION; }
		}

		/// <summary>Name of the database field Description</summary>
		public static string Property_Description
		{
			get { return MEMBER_DESCRIPTION; }
		}


		internal override StringCollection DataMembers()
		{
			return new StringCollection() 
			{
				MEMBER_ID
				, MEMBER_IDPROJECT
				, MEMBER_IDDATABASEPROVIDER
				, MEMBER_NAME
				, MEMBER_CAPTION
				, MEMBER_DESCRIPTION
			};
		}


		/// <summary>
		/// Contructor called by the Factory only
		/// </summary>
		protected internal DatabaseProviderType(DataCollectionBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
		{
		}


		/// <summary>
		///ID getter
		/// </summary>
		/// <returns>ID</returns>
		public override Guid Identification()
		{
			return m_ID;
		}

		/// <summary>
		/// Save object's ID.
		/// ID is a record identificator in a database.
		/// </summary>
		/// <param name="ID">ID</param>
		internal override void Identification(Guid ID)
		{
			m_ID = ID;
		}
	
		/// <summary>
		/// ID column name getter
		/// </summary>
		/// <returns>ID column name </returns>
		internal override string IdentificationColumn()
		{
			return MEMBER_ID;
		}

		/// <summary>
		/// Object is part of SSO property
		/// </summary>
		/// <returns>True if object is part of SSO object</returns>
		internal override bool IsSsoMember()
		{
			return OBJECTGROUP_SSO;
		}

		/// <summary>
		/// Object collection can contain the same object with defferent parents
		/// </summary>
		/// <returns>True if object collection can contain the same object with defferent parents</returns>
		internal override bool MultipleParentType()
		{
			return true;
		}

		/// <summary>
		/// Name property getter
		/// Every time accesses its value refreshes access time 
		/// </summary>
		/// <returns>Name</returns>
		public override string IdentificationName()
		{
			OnAccess();	
			return m_Name;
		}

		/// <summary>
		/// Typeof collection getter used by SecurityTypes
		/// </summary>
        /// <returns>The curren collection type DatabaseProviderType</returns>
		public override string ObjectType()
		{
			return OBJECT_TYPE;
		}

		/// <summary>
		/// Clasa name getter used by the Factory
		/// </summary>
		/// <returns>Name of the class</returns>
		public static string ObjectName()
		{
			return CLASSNAME;
		}

		/// <summary>
		/// Refresh child collections
		/// </summary>
		protected override void RefreshCollections()
		{
			// No child collections are loaded for this type; an unsaved object with an empty ID
			// returns at once.
			if (ID == Guid.Empty)
				return;

		}

		/// <summary>
		/// Object is maked unique
		/// If Name and FullName is used then FullName is maked unique based on Name else Name is maked unique 
		/// </summary>
		/// <returns>True if object is maked unique</returns>
		protected override bool MakeNameUnique()
		{
			// Name uniqueness is requested for this type, unlike ApplicationReport, which returns
			// false.
			return true;
		}

		/// <summary>
		/// Clear all instance varibles after Consolidate() or refresh
		/// </summary>
		protected internal override void Clear()
		{
			// Base state is cleared first, then every member except m_ID is reset. Name and
			// Caption go back to empty strings, while Description goes back to null because its
			// column may be DBNull.
			base.Clear();
			m_IDProject = Guid.Empty;
			m_IDDatabaseProvider = Guid.Empty;
			m_Name = string.Empty;
			m_Caption = string.Empty;
			m_Description = null;

		}

		/// <summary>
		/// Support of lazy loading for selective loading and updating of large database members.
		/// </summary>
		/// <returns>True if obect supports LazyLoading </returns>
		internal override bool SupportLazyLoading()
		{
			return false;
		}



		/// <summary>
		/// Uppdate values of the instance's variables after reading respective database table row.
		/// </summary>
		/// <param name="dr">Values of the database row</param>
		internal override void RefreshMember(DataRow dr)
		{
			// Guid columns are read through their string form, so any value whose ToString gives a
			// GUID text is accepted.
			m_ID	 = DWConvertion.ToGuid(dr[MEMBER_ID].ToString())	;
			m_IDProject	 = DWConvertion.ToGuid(dr[MEMBER_IDPROJECT].ToString())	;
			m_IDDatabaseProvider	 = DWConvertion.ToGuid(dr[MEMBER_IDDATABASEPROVIDER].ToString())	;
			// Name and Caption are cast directly with no DBNull check, so a DBNull in either
			// column throws InvalidCastException here.
			m_Name	 = (string)dr[MEMBER_NAME]	;
			m_Caption	 = (string)dr[MEMBER_CAPTION]	;

			// Description is the only nullable text column: DBNull maps to null and a null field
			// is written back as it stands.
			if ((dr[MEMBER_DESCRIPTION] is DBNull == false))
			{
				m_Description	 = (string)dr[MEMBER_DESCRIPTION]	;
			}
			else
			{
				m_Description = null;
			}
			

		}

		/// <summary>
		/// Uppdate database's LazyLoadable member
		/// </summary>
		/// <param name="dt">Database table</param>
		/// <param name="arr">values of the database member</param>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			// Each value is placed by its column index in dt, so the array order follows the table
			// and not DataMembers. A column missing from dt gives index -1 and an out-of-range
			// exception.
			arr[dt.Columns.IndexOf(MEMBER_ID)]	 = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDPROJECT)]	 = m_IDProject;
			arr[dt.Columns.IndexOf(MEMBER_IDDATABASEPROVIDER)]	 = m_IDDatabaseProvider;
			arr[dt.Columns.IndexOf(MEMBER_NAME)]	 = m_Name;
			arr[dt.Columns.IndexOf(MEMBER_CAPTION)]	 = m_Caption;
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)]	 = m_Description;
		}

		/// <summary>
		/// Uppdate database's LazyLoadable member
		/// </summary>
		protected override void UpdateMemberFinished()
		{
		}


		/// <summary>
		/// Load database's LazyLoadable member
		/// </summary>
		/// <param name="dr">values of the database member</param>
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			// Nothing is lazy loaded because SupportLazyLoading returns false; the validity check
			// is the whole body.
			if ((IsValid == false))
			{
				return;
			}
        }


		/// <summary>
		/// Free all LazyLoadable members which are not changed
		/// </summary>
		/// <param name="recursive">Recursively free also child objects</param>
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
		}


		/// <summary>
		/// Update all changes made
		/// Update also child collections
		/// </summary>
		/// <returns>True if all instances are updated</returns>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{	
			// It would be nice to update each instance only once but that is too complex to be implemented now
			// Check before IsValid is not possible because colletions from tables which contains external ID-s arent't updated 

			if (IsValid)
			{
				// Only checked-out or new objects are written, so an unchanged valid object
				// reports success without a database call. The recursive flag is unused because
				// there are no child collections.
				if (IsCheckedout || IsNew)
				{
					if(Update(throwException) == false)
					{
						return false;
					}
				}
			}

			return true;
		}


		/// <summary>
		/// ID  getter
		/// </summary>
		public Guid ID
		{
	        get	{ return m_ID; }
		}
	
		/// <summary>
		/// Collection of DatabaseProviderType objects
		/// </summary>
		public DatabaseProviderTypes Parent
		{
			get
			{
				OnAccess();
				return (DatabaseProviderTypes)m_Parent;
			}
		}

		/// <summary>
		/// Identified by collection of DatabaseProviderTypeHistory objects
		/// </summary>
		public DatabaseProviderTypeHistories History
		{
			get
			{
				// A new history collection is built through the factory on every read, so callers
				// should keep the result rather than read History repeatedly.
				DatabaseProviderTypeHistories hsts = Root().Factory.CreateDatabaseProviderTypeHistories(Root(), this);
				return hsts;
			}
		}

		/// <summary>
		/// IDProject getter and setter
		/// </summary>
		/// <remarks>
		/// Property type is a child reference and it can contain a reference to null 
		/// </remarks>
		public Guid IDProject
		{
			// Unlike DatabaseProvider, IDProject may be Guid.Empty, and Project then returns null.
			get	{ OnAccess(); return m_IDProject; }
			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					// AllowSetterToRefreshMember decides whether the setter refreshes the object
					// before CanChange is checked.
					OnAccess();	// what if he want to change ID of not yet created object and there is always one created.(might be changed)
				}

				// When CanChange returns false the assignment is silently skipped and SetChanged
				// is not called.
				if (CanChange(true))
				{
					m_IDProject = value;

					SetChanged();
				}
			}
		}

		/// <summary>
		/// Project object pointed by IDProject property
		/// </summary>
		public Project Project
		{
			get
			{
				OnAccess();

				if (m_IDProject != Guid.Empty)
				{ 
					// The root cache is consulted first; only on a miss is a collection loaded,
					// filtered on the ID column with the upper-case GUID text.
					ITreeBase t = Root().Cache.GetObject(m_IDProject);
					if (t is Project)
					{
						return (Project)t;
					}
					// The lookup collection has no parent and inherits this object's read-only
					// state.
					Projects o = Root().Factory.CreateProjects(null, IsReadOnly);
					o.Init(WC_PREFIX + Project.Property_ID + "='" + m_IDProject.ToString().ToUpper() + "'");
					return o[m_IDProject];
				}

				return null;
			}
		}


		/// <summary>
		/// IDDatabaseProvider getter and setter
		/// </summary>
		/// <remarks>
		/// Property type is a child reference and mandatory 
		/// </remarks>
		public Guid DatabaseProviderID
		{
			// The internal setter bypasses CanChange and SetChanged, so it does not mark the
			// object as changed.
			get	{ return m_IDDatabaseProvider; }
            internal set { m_IDDatabaseProvider = value; }
		}

		/// <summary>
		/// DatabaseProvider object pointed by IDDatabaseProvider property
		/// </summary>
		public DatabaseProvider DatabaseProvider
		{
			get
			{
				OnAccess();

				// The provider reference is mandatory: an empty ID throws
				// EmptyMemberPropertyException instead of returning null.
				if (m_IDDatabaseProvider != Guid.Empty)
				{ 
					ITreeBase t = Root().Cache.GetObject(m_IDDatabaseProvider);
					if (t is DatabaseProvider)
					{
						return (DatabaseProvider)t;
					}
					DatabaseProviders o = Root().Factory.CreateDatabaseProviders(null, IsReadOnly);
					o.Init(WC_PREFIX + DatabaseProvider.Property_ID + "='" + m_IDDatabaseProvider.ToString().ToUpper() + "'");
					return o[m_IDDatabaseProvider];
				}

				throw new EmptyMemberPropertyException(ObjectType(), Identification(), "DatabaseProvider");
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();	// what if he want to change ID of not yet created object and there is always one created.(might be changed)
				}

				if (CanChange(true))
				{
					// Null is rejected, and so is a provider from another root, because its ID
					// would not resolve in this root's cache and lookups.
					if (value != null)
					{
						if (Root() == value.Root())
						{
							m_IDDatabaseProvider = value.Identification();
						}
						else
						{
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
						}
					}
					else
					{
						throw new DWCoreEmptyArgumentException("DatabaseProvider");
					}

					SetChanged();
				}
			}
		}

		/// <summary>
		/// Name getter and setter
		/// </summary>
		/// <remarks>
		/// Property makes part of object's name together with its Parent
		/// </remarks>
		public string Name
		{
			get	{ OnAccess(); return m_Name; }
			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();	// what if he want to change ID of not yet created object and there is always one created.(might be changed)
				}

				if (CanChange(true))
				{
					m_Name = value;

					SetChanged();
				}
			}
		}

		/// <summary>
		/// Caption getter and setter
		/// </summary>
		/// <remarks>
		/// Property type is string and can contain maximum of 255 characters. Mandatory field 
		/// </remarks>
		public string Caption
		{
			get	{ OnAccess(); return m_Caption; }
			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();	// what if he want to change ID of not yet created object and there is always one created.(might be changed)
				}

				if (CanChange(true))
				{
					m_Caption = value;

					SetChanged();
				}
			}
		}

		/// <summary>
		/// Description getter and setter
		/// </summary>
		/// <remarks>
		/// Property type is string and can contain maximum of 512 characters.
		/// </remarks>
		public string Description
		{
			get	{ OnAccess(); return m_Description; }
			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();	// what if he want to change ID of not yet created object and there is always one created.(might be changed)
				}

				if (CanChange(true))
				{
					m_Description = value;

					SetChanged();
				}
			}
		}
	}
}
