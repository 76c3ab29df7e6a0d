using System;
using System.Data;
using System.Text;
using System.Collections.Specialized;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;
using ZalneZa.Common;
using ZalneZa.Common.Application;

namespace AlnoLix.Tree
{
	/// <summary>
	/// A Dashboard manages a display of a dashboard folder inside the WebView interface. 
	/// Use its Layouts, Networks and WidgetInstances collections to configure this object.  
	/// </summary>
	public class Dashboard : DataObjectBase
	{
		/// <summary>
		/// A string containing the singular name of the object
		/// </summary>
		internal const string CLASSNAME = "Dashboard";
		/// <summary>
		/// The object type of this tree structure object.
		/// </summary>
		internal const string OBJECT_TYPE = "Dashboard";
		/// <summary>
		/// False indicates that the ObjectGroup is a plain, no Single Sign On, group.  
		/// </summary>
		internal const bool OBJECTGROUP_SSO = false;
		/// <summary>
		/// The Member ID identifies the primary key column ID (nvarchar(40))
		/// </summary>
		internal const string MEMBER_ID = "ID";
		/// <summary>
		/// The Member IDDashboardParentFolder identifies the column IDDashboardParentFolder (nvarchar(40))
		/// </summary>
		internal const string MEMBER_IDDASHBOARDPARENTFOLDER = "IDDashboardParentFolder";
		/// <summary>
		/// The Member Name identifies the unique column Name (nvarchar(254))
		/// </summary>
		internal const string MEMBER_NAME = "Name";
		/// <summary>
		/// The Member IDNameProjectSharedString identifies the column IDNameProjectSharedString (nvarchar(40))
		/// </summary>
		internal const string MEMBER_IDNAMEPROJECTSHAREDSTRING = "IDNameProjectSharedString";
		/// <summary>
		/// The Member IDDescProjectSharedString identifies the column IDDescProjectSharedString (nvarchar(40))
		/// </summary>
		internal const string MEMBER_IDDESCPROJECTSHAREDSTRING = "IDDescProjectSharedString";
		/// <summary>
		/// The Member ChildOrder identifies the column ChildOrder (float)
		/// </summary>
		internal const string MEMBER_CHILDORDER = "ChildOrder";
		/// <summary>
		/// The Member Creator identifies the column Creator (nvarchar(256))
		/// </summary>
		internal const string MEMBER_CREATOR = "Creator";
		/// <summary>
		/// The Member CreationTime identifies the column CreationTime (datetime)
		/// </summary>
		internal const string MEMBER_CREATIONTIME = "CreationTime";
		/// <summary>
		/// The Member LastModifiedTime identifies the column LastModifiedTime (datetime)
		/// </summary>
		internal const string MEMBER_LASTMODIFIEDTIME = "LastModifiedTime";
		/// <summary>
		/// The Member LastModifier identifies the column LastModifier (nvarchar(256))
		/// </summary>
		internal const string MEMBER_LASTMODIFIER = "LastModifier";

	    private ObjectId _id;
	
		private System.Guid m_ID;
		private System.Guid m_IDDashboardParentFolder;
		private System.Guid m_IDNameProjectSharedString;
		private System.Guid m_IDDescProjectSharedString;
		private double m_ChildOrder;
		private string m_LastModifier;

		#region Collections
		private DashboardWidgets m_DashboardWidgets;
		private DashboardLayouts m_DashboardLayouts;
		private DashboardWidgetNetworks m_DashboardWidgetNetworks;
		private DashboardUserPermissions m_DashboardUserPermissions;
		private DashboardRolePermissions m_DashboardRolePermissions;
		#endregion

		#region Methods

        /// <summary>
        /// Retrieves the effective permissions for a user or a group (role).
        /// <para>Takes direct user or group (role) permissions, possible indirect permissions and permissions from other origins (types) into account.</para>
        /// </summary>
        /// <param name="userOrGroup">The user or group (role) for which to list the effective permissions.</param>
        /// <param name="whatIf">True, if the check should be performed without taking explicit (non-inherited) permissions into account.</param>
        /// <returns>A Permissions collection. Use the IsUnique property of the result to determine whether you need to initialize it afterwards.</returns>
        public Permissions GetEffectivePermissions(AuthorizationObject userOrGroup, bool whatIf)
	    {
	        if (userOrGroup == null)
	            return null;
	        // Start from a permissions collection flagged unique; Init below fills it with the
	        // filter built from the matching rows.
	        var result = Root().Factory.CreatePermissions(this, true);
	        IDWCoreDataObject data = Root().Data;
            // All IDs go upper-case so the filters match the stored nvarchar(40) text no matter
            // how the Guid was formatted.
            string classId = Identification().ToString().ToUpper();
	        string permissionTypeId = PermissionTypeID.ObjectPermission.ToString().ToUpper();
	        string objectId = userOrGroup.Identification().ToString().ToUpper();
	        string where;
	        // The table is only needed to collect row IDs, so it is disposed as soon as the filter
	        // text is built.
	        using (DataTable dt = data.GetDashboardPermissions(classId, permissionTypeId, objectId, whatIf))
	        {
	            var sb = new StringBuilder();
	            foreach (DataRow dr in dt.Rows)
	            {
	                // Each matching row adds one ID clause, joined with " or ". For example, two
	                // rows give "<prefix>ID='A' or <prefix>ID='B'".
	                string part = WC_PREFIX + MEMBER_ID + "='" + dr[MEMBER_ID].ToString().ToUpper() + "'";
	                if (sb.Length > 0)
	                    sb.Append(" or ");
	                sb.Append(part);
	            }
	            where = sb.ToString();
	        }
	        // With no matching rows the filter would be empty, so "0=1" is used instead to give an
	        // empty collection.
	        if (where.Length <= 0) 
	            where = "0=1";
	        result.Init(where);
            return result;
	    }

        /// <summary>
        /// Retrieves the effective permissions for a specific user group or role.
        /// <para>Takes direct user, group (role) permissions, possible indirect permissions and permissions from other origins (types) into account.</para>
        /// </summary>
        /// <param name="role">The group (role) for which to list the effective permissions.</param>
        /// <param name="whatIf">True, if the check should be performed without taking explicit (non-inherited) permissions into account.</param>
        /// <returns>A Permissions collection. Use the IsUnique property of the result to determine whether you need to initialize it afterwards.</returns>
	    public Permissions GetEffectivePermissions(DashboardCatalogRole role, bool whatIf)
	    {
	        if (role == null)
	            return null;
            // Same pattern as the user overload, but the rows come from the role-specific query,
            // which takes the role ID before the permission type.
            var result = Root().Factory.CreatePermissions(this, true);
	        IDWCoreDataObject data = Root().Data;
	        string classId = Identification().ToString().ToUpper();
	        string roleid = role.Identification().ToString().ToUpper();
	        string permissionTypeId = PermissionTypeID.ObjectPermission.ToString().ToUpper();
	        string where;
	        using (DataTable dt = data.GetDashboardRolePermissions(classId, roleid, permissionTypeId, whatIf))
	        {
	            var sb = new StringBuilder();
	            foreach (DataRow dr in dt.Rows)
	            {
	                string part = WC_PREFIX + MEMBER_ID + "='" + dr[MEMBER_ID].ToString().ToUpper() + "'";
	                if (sb.Length > 0)
	                    sb.Append(" or ");
	                sb.Append(part);
	            }
	            where = sb.ToString();
	        }
	        // No rows means no permissions, so the filter is one that matches nothing.
	        if (where.Length <= 0)
	            where = "0=1";
	        result.Init(where);
	        return result;
	    }

	    /// <summary>
		/// Retrieves the user permissions for the specified user.
		/// </summary>
		/// <remarks>Direct user or group permissions only. No indirect permissions are considered.</remarks>
		/// <param name="user">The user to retrieve the permissions for.</param>
		/// <returns>A DashboardUserPermissions collection.</returns>
		public DashboardUserPermissions GetUserPermissions(AuthorizationObject user)
		{
			// A null user returns null rather than an empty collection, so callers must check for
			// null.
			if (user == null)
				return null;
            // Only direct rows are returned here: the filter matches this dashboard and the exact
            // authorization object, with no role expansion.
            DashboardUserPermissions result = Root().Factory.CreateDashboardUserPermissions(this, IsReadOnly);
			string where = "(" + WC_PREFIX + "IDFolderOrDashboard='" + Identification().ToString().ToUpper() + "') and (" + WC_PREFIX + "IDAuthorizationObject='" + user.Identification().ToString().ToUpper() + "')";
			result.Init(where);
			return result;
		}

		/// <summary>
		/// Returns a value indicating whether the permission is inherited from the parent.
		/// </summary>
		/// <param name="permission">The permission to check retrieve the inheritance.</param>
		/// <returns>true, if it is inherited, false otherwise.</returns>
		public bool GetInheritedPermission(Permission permission)
		{
			if (permission == null)
				return false;
			return GetInheritedPermission(permission.Oid);
		}

		/// <summary>
		/// Returns a value indicating whether the permission is inherited from the parent.
		/// </summary>
		/// <param name="permissionId">The ID of the the permission to check retrieve the inheritance.</param>
		/// <returns>true, if it is inherited, false otherwise.</returns>
		public bool GetInheritedPermission(ObjectId permissionId)
		{
			// The dashboard ID is upper-cased, but the permission ID is passed as ObjectId formats
			// it.
			return Root().Data.HasDashboardPermission(Identification().ToString().ToUpper(), permissionId.ToString());
		}
		#endregion

		/// <summary>
		/// The property name for the ID primary key column ID (nvarchar(40))
		/// </summary>
		public static string Property_ID { get { return MEMBER_ID; } }
		/// <summary>
		/// The property name for the ID column IDDashboardParentFolder (nvarchar(40))
		/// </summary>
		public static string Property_IDDashboardParentFolder { get { return MEMBER_IDDASHBOARDPARENTFOLDER; } }
		/// <summary>
		/// The property name for the unique column Name (nvarchar(254))
		/// </summary>
		public static string Property_Name { get { return MEMBER_NAME; } }
		/// <summary>
		/// The property name for the ID column IDNameProjectSharedString (nvarchar(40))
		/// </summary>
		public static string Property_IDNameProjectSharedString { get { return MEMBER_IDNAMEPROJECTSHAREDSTRING; } }
		/// <summary>
		/// The property name for the ID column IDDescProjectSharedString (nvarchar(40))
		/// </summary>
		public static string Property_IDDescProjectSharedString { get { return MEMBER_IDDESCPROJECTSHAREDSTRING; } }
		/// <summary>
		/// The property name for the column ChildOrder (float)
		/// </summary>
		public static string Property_ChildOrder { get { return MEMBER_CHILDORDER; } }
		/// <summary>
		/// The property name for the column Creator (nvarchar(256))
		/// </summary>
		public static string Property_Creator { get { return MEMBER_CREATOR; } }
		/// <summary>
		/// The property name for the column CreationTime (datetime)
		/// </summary>
		public static string Property_CreationTime { get { return MEMBER_CREATIONTIME; } }
		/// <summary>
		/// The property name for the column LastModifiedTime (datetime)
		/// </summary>
		public static string Property_LastModifiedTime { get { return MEMBER_LASTMODIFIEDTIME; } }
		/// <summary>
		/// The property name for the column LastModifier (nvarchar(256))
		/// </summary>
		public static string Property_LastModifier { get { return MEMBER_LASTMODIFIER; } }

		#region DataCollectionBase Implementation

		/// <summary>
		/// Returns a list of all data properties
		/// </summary>
		/// <returns>A list of all data properties.</returns>
		internal override StringCollection DataMembers()
		{
			// The order here matches the column constants. Every name must exist as a column,
			// because RefreshMember indexes the row by these names.
			return new StringCollection() { MEMBER_ID, MEMBER_IDDASHBOARDPARENTFOLDER, MEMBER_NAME, MEMBER_IDNAMEPROJECTSHAREDSTRING, MEMBER_IDDESCPROJECTSHAREDSTRING, MEMBER_CHILDORDER, MEMBER_CREATOR, MEMBER_CREATIONTIME, MEMBER_LASTMODIFIEDTIME, MEMBER_LASTMODIFIER };
		}
		#endregion

		private string m_Name = "";
		private string m_Creator = "";
		/// <summary>
		/// These default to the construction time until RefreshMember overwrites them from the row.
		/// </summary>
		private DateTime m_CreationTime = DateTime.Now;
		private DateTime m_LastModifiedTime = DateTime.Now;

		/// <summary>
		/// Constructs an empty Dashboard instance.
		/// </summary>
		/// <param name="Parent">The parent collection as a Child within are in the WC hierarchy.</param>
		/// <param name="ReadOnly">True, if as a read only object, otherwise as a object that can be changed.</param>
		protected internal Dashboard (DataCollectionBase<Dashboard> Parent, bool ReadOnly) 
			: base (Parent, ReadOnly) {}

		/// <summary>
		/// Returns the unique object identification.
		/// </summary>
		/// <returns>The unique indentification.</returns>
		public override System.Guid Identification()
		{
			return m_ID;
		}

		/// <summary>
		/// Sets the object identification.
		/// </summary>
		/// <param name="ID">The unique indentification.</param>
		internal override void Identification(System.Guid ID)
		{
			m_ID = ID;
		}

		/// <summary>
		/// Returns the column name of the Identification property.
		/// </summary>
		/// <returns>The column name.</returns>
		internal override string IdentificationColumn()
		{
			return MEMBER_ID;
		}

		/// <summary>
		/// Returns true, if its the Dashboard is a SSO object.  
		/// </summary>
		/// <returns>True, if its a SSO object.</returns>
		internal override bool IsSsoMember()
		{
			return OBJECTGROUP_SSO;
		}

		/// <summary>
		/// Returns true, if the object is a multi-parent type. 
		/// </summary>
		/// <returns>True, if the object is a multi-parent type.</returns>
		internal override bool MultipleParentType()
		{
			// True lets this object be listed under more than one parent collection.
			return true;
		}

		/// <summary>
		/// Returns the name that identifies this object.
		/// </summary>
		/// <returns>The Name property.</returns>
		public override string IdentificationName()
		{
			OnAccess();
			return m_Name;
		}

		/// <summary>
		/// Returns the name of the object that instantiated in for objects of this type.
		/// </summary>
		/// <returns>Dashboard.</returns>
		public override string ObjectType()
		{
			return OBJECT_TYPE;
		}

		/// <summary>
		/// Returns the singular name of the class that this instance is representing.
		/// </summary>
		/// <returns>Dashboard.</returns>
		public static string ObjectName()
		{
			return CLASSNAME;
		}

	    /// <summary>
	    /// Triggers a refresh of all collections.
	    /// </summary>
	    protected override void RefreshCollections()
	    {
	        // An unsaved object has no ID to query by, so nothing is refreshed.
	        if (ID == Guid.Empty)
	            return;

	        // Only collections already loaded are refreshed. Unloaded ones stay null and load
	        // fresh on first access.
	        if (m_DashboardWidgets != null)
	            m_DashboardWidgets.ForceRefresh();

	        if (m_DashboardLayouts != null)
	            m_DashboardLayouts.ForceRefresh();

	        if (m_DashboardWidgetNetworks != null)
	            m_DashboardWidgetNetworks.ForceRefresh();

	        if (m_DashboardUserPermissions != null)
	            m_DashboardUserPermissions.ForceRefresh();

	        if (m_DashboardRolePermissions != null)
	            m_DashboardRolePermissions.ForceRefresh();
	    }

        /// <summary>
        /// Indicates when and under which circumstances, UpdateWithChildCollections should call MakeNameUnique, if at all.
        /// </summary>
        /// <returns>
        /// True, if the name has to be unique. For example, if a child object is set,
        /// it will eventually call MakeNameUnique, if the object is a member of its parent and the Name property is valid.
        /// DataCatalogElements use this possibility to enforce that all elements are contained in the Catalog collection.
        /// </returns>
	    protected override bool MakeNameUnique()
	    {
	        // Always true, so UpdateWithChildCollections may enforce a unique Name under the
	        // parent.
	        return true;
	    }

	    /// <summary>
		/// Called by the base class. Initialize all data to its default values (implementation).
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear();
			// m_ChildOrder and the two timestamps are not reset here and keep their earlier
			// values.
			m_IDDashboardParentFolder = System.Guid.Empty;
			m_Name = "";
			m_IDNameProjectSharedString = System.Guid.Empty;
			m_IDDescProjectSharedString = System.Guid.Empty;

			m_Creator = "";
			m_LastModifier = null;
			// Dropping the collections makes the properties rebuild them from the database on the
			// next access.
			m_DashboardWidgets = null;
			m_DashboardLayouts = null;
			m_DashboardWidgetNetworks = null;
			m_DashboardUserPermissions = null;
			m_DashboardRolePermissions = null;
		}
		
		/// <summary>
		/// Returns true, if the collection supports virtual member properties.
		/// </summary>
		/// <remarks>
		/// As data properties are retrieved via a ADO data table, virtual member properties
		/// provide those members in a different way - e.g. by a stored procedure.
		/// </remarks>
		/// <returns>True, if the collection supports virtual member properties.</returns>
		internal override bool SupportLazyLoading()
		{
			return false;
		}

		/// <summary>
		/// Reads the member values of this object from the given data row.
		/// </summary>
		/// <param name="dr">The data row to read the member values from.</param>
		internal override void RefreshMember(System.Data.DataRow dr)
		{
			// ID columns are read as text and converted, because they are nvarchar(40) columns
			// rather than uniqueidentifier columns.
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDDashboardParentFolder = DWConvertion.ToGuid(dr[MEMBER_IDDASHBOARDPARENTFOLDER].ToString());
			m_Name = (string)dr[MEMBER_NAME];
			m_IDNameProjectSharedString = DWConvertion.ToGuid(dr[MEMBER_IDNAMEPROJECTSHAREDSTRING].ToString());
			// The description string is optional: DBNull is stored as Guid.Empty, and UpdateMember
			// writes Empty back as DBNull.
			if (!(dr[MEMBER_IDDESCPROJECTSHAREDSTRING] is DBNull))
				m_IDDescProjectSharedString = DWConvertion.ToGuid(dr[MEMBER_IDDESCPROJECTSHAREDSTRING].ToString());
			else
				m_IDDescProjectSharedString = System.Guid.Empty;

			m_ChildOrder = Convert.ToDouble(dr[MEMBER_CHILDORDER]);
			// Name, Creator and the timestamps are cast directly, so a DBNull in these columns
			// throws InvalidCastException.
			m_Creator = (string)dr[MEMBER_CREATOR];
			m_CreationTime = (DateTime)dr[MEMBER_CREATIONTIME];
			m_LastModifiedTime = (DateTime)dr[MEMBER_LASTMODIFIEDTIME];
			// LastModifier may be DBNull and maps to null, not to an empty string.
			if (!(dr[MEMBER_LASTMODIFIER] is DBNull))
				m_LastModifier = (string)dr[MEMBER_LASTMODIFIER];
			else
				m_LastModifier = null;
		}

		/// <summary>
		/// Called by the base class, when the Update method is triggered. Writes the member values into the data row.
		/// </summary>
		/// <param name="dt">The data table that represents the object.</param>
		/// <param name="arr">The data row to be updated (as an object array).</param>
		protected override void UpdateMember(System.Data.DataTable dt, ref object[] arr)
		{
			// Columns are located by name, so the order of the array does not depend on the order
			// of DataMembers.
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDDASHBOARDPARENTFOLDER)] = m_IDDashboardParentFolder;
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
			arr[dt.Columns.IndexOf(MEMBER_IDNAMEPROJECTSHAREDSTRING)] = m_IDNameProjectSharedString;
			// Guid.Empty stands for "no description" and is stored as DBNull, mirroring
			// RefreshMember.
			if (m_IDDescProjectSharedString == System.Guid.Empty)
				arr[dt.Columns.IndexOf(MEMBER_IDDESCPROJECTSHAREDSTRING)] = DBNull.Value;
			else
				arr[dt.Columns.IndexOf(MEMBER_IDDESCPROJECTSHAREDSTRING)] = m_IDDescProjectSharedString;

			arr[dt.Columns.IndexOf(MEMBER_CHILDORDER)] = m_ChildOrder;
			arr[dt.Columns.IndexOf(MEMBER_CREATOR)] = m_Creator;
			arr[dt.Columns.IndexOf(MEMBER_CREATIONTIME)] = m_CreationTime;
			arr[dt.Columns.IndexOf(MEMBER_LASTMODIFIEDTIME)] = m_LastModifiedTime;
			// A null LastModifier is written as null, not as DBNull.Value.
			arr[dt.Columns.IndexOf(MEMBER_LASTMODIFIER)] = m_LastModifier;
		}

		/// <summary>
		/// Called by the base class, when the Update method has successfully finished.
		/// </summary>
		protected override void UpdateMemberFinished()
		{
		}

		/// <summary>
		/// Called by the base class (on recursive Update) to update lazy properties.
		/// </summary>
		/// <param name="dr">The data row of the lazy member property.</param>
		/// <param name="refresh">Indicates whether the retrieval must be up to date (or can be retrieved from cache).</param>
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			bool retrieved = IsValid;
		}

		/// <summary>
		/// Called by the base class to free lazy properties that have not been changed.  
		/// </summary>
		/// <param name="recursive">Indicate whether the lazy properties should be released in a recursive manner. </param>
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
            if (recursive)
			{
                if (m_DashboardWidgets != null)
					m_DashboardWidgets.UnloadLazyProperties(true);
			
                if (m_DashboardLayouts != null)
					m_DashboardLayouts.UnloadLazyProperties(true);
			
                if (m_DashboardWidgetNetworks != null)
					m_DashboardWidgetNetworks.UnloadLazyProperties(true);
			
                if (m_DashboardUserPermissions != null)
					m_DashboardUserPermissions.UnloadLazyProperties(true);
			
                if (m_DashboardRolePermissions != null)
					m_DashboardRolePermissions.UnloadLazyProperties(true);
			}
		}

		/// <summary>
		/// Called by the base class to update all its collections.
		/// </summary>
		/// <param name="recursive">Indicate whether the update should be recursive.</param>
		/// <param name="throwException">Indicate whether exceptions should be thrown.</param>
		/// <returns>indicates whether the Update was succesfull.</returns>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if (IsValid)
			{
				// The dashboard row itself is written only when checked out or new. Child
				// collections are still saved afterwards.
				if ((IsCheckedout) || (IsNew))
				{
					if (!Update(throwException))
						return false;
				}
				// Permission collections are saved even when the update is not recursive. Widgets,
				// networks and layouts are saved only when recursive.
				if (m_DashboardRolePermissions != null)
					if (!m_DashboardRolePermissions.UpdateChilds(recursive, throwException))
						return false;
				if (m_DashboardUserPermissions != null)
					if (!m_DashboardUserPermissions.UpdateChilds(recursive, throwException))
						return false;
				// Child saves stop at the first failure and return false. Collections saved
				// earlier are not rolled back here.
				if (recursive && m_DashboardWidgets != null)
					if (!m_DashboardWidgets.UpdateChilds(recursive, throwException))
						return false;
				if (recursive && m_DashboardWidgetNetworks != null)
					if (!m_DashboardWidgetNetworks.UpdateChilds(recursive, throwException))
						return false;
				if (recursive && m_DashboardLayouts != null)
					if (!m_DashboardLayouts.UpdateChilds(recursive, throwException))
						return false;
			}
			return true;
		}

		#region Properties		
		/// <summary>
		/// Returns the object identification (read-only property).
		/// </summary>
		public System.Guid ID
		{
			get { return m_ID; }
		}

        /// <summary>
        /// Retrieve the ObjectId of this Object.
        /// </summary>
        public ObjectId Oid
        {
            // Created lazily from m_ID and cached, so a later change of ID through
            // Identification(Guid) is not reflected.
            get { return _id ?? (_id = new ObjectId(m_ID)); }
        }

	    /// <summary>
	    /// Represent the history of the Dashboard
	    /// </summary>
        public DashboardHistories History
	    {
	        get
	        {
	            // A new histories collection is created on every read and is not cached.
	            var result = Root().Factory.CreateDashboardHistories(Root(), this);
	            return result;
	        }
	    }

	    /// <summary>
		/// Gets or sets the IDDashboardParentFolder property (nvarchar(40)).
		/// </summary>
		public System.Guid IDDashboardParentFolder 
		{ 
			get
			{
				OnAccess();
				return m_IDDashboardParentFolder;
			}
			set		
			{
                // Setters load current data first only if the root allows it. Otherwise an
                // unloaded object may be changed before it is read.
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();
				if (CanChange(true))
				{
					m_IDDashboardParentFolder = value;
					// Assigning a folder also moves the object into that folder's Dashboards
					// collection when it is not already there.
					if ((DashboardParentFolder != null) && (!this.Parent.Equals(DashboardParentFolder.Dashboards)))
					{
                        ApplicationContext.Log.Debug(GetType(), 101, "Dashboard {0} is changing Parent to {1}", Identification(), DashboardParentFolder.Identification());
						Parent = DashboardParentFolder.Dashboards;
					}
					SetChanged();
				}
			}
		}
		
        /// <summary>
		/// Gets the DashboardParentFolder object shortcut (readonly).  
		/// </summary>
		public DashboardFolder DashboardParentFolder
		{
			get 
			{
				if (m_IDDashboardParentFolder != System.Guid.Empty)
				{
					// The cache is tried first. On a miss, a one-row folder collection is loaded
					// by ID.
					ITreeBase browse = Root().Cache.GetObject(m_IDDashboardParentFolder);
					if (browse is DashboardFolder)
						return (DashboardFolder)browse;
					else
					{
						DashboardFolders Folders = Root().Factory.CreateDashboardFolders(null, IsReadOnly);
						Folders.Init(WC_PREFIX + "ID='" + m_IDDashboardParentFolder.ToString().ToUpper() + "'");
						return Folders[m_IDDashboardParentFolder];
					}
				}
				else
					return null;
			}
		}
		
        /// <summary>
		/// Gets or sets the Name property (nvarchar(254)).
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
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();
				if (CanChange(true))
				{
					m_Name = value;
					SetChanged();
				}
			}
		}
		
        /// <summary>
		/// Gets or sets the IDNameProjectSharedString property (nvarchar(40)).
		/// </summary>
		public System.Guid NameProjectSharedStringID 
		{ 
			get
			{
                return m_IDNameProjectSharedString;
			}
			internal set		
			{
			    m_IDNameProjectSharedString = value;
			}
		}
        /// <summary>
        /// Gets or sets the IDNameProjectSharedString object property.  
        /// </summary>
        public ProjectSharedString NameProjectSharedString
		{
			get 
			{
			    OnAccess();
				// The name string is mandatory: an empty ID throws instead of returning null,
				// unlike DescProjectSharedString.
				if (m_IDNameProjectSharedString != System.Guid.Empty)
				{
					ITreeBase browse = Root().Cache.GetObject(m_IDNameProjectSharedString);
					if (browse is ProjectSharedString)
						return (ProjectSharedString)browse;
					else
					{
						ProjectSharedStrings Strings = Root().Factory.CreateProjectSharedStrings(null, IsReadOnly);
						Strings.Init(WC_PREFIX + "ID='" + m_IDNameProjectSharedString.ToString().ToUpper() + "'");
						return Strings[m_IDNameProjectSharedString];
					}
				}
                else
                    throw new EmptyMemberPropertyException(ObjectType(), Identification(), "NameProjectSharedString");
			}
			set		
			{
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();
				if (CanChange(true))
				{
                    if (value != null)
                    {
                        // The string must belong to the same root, so the stored ID refers to the
                        // same repository.
                        if (Root() == value.Root())
                        {
                            m_IDNameProjectSharedString = value.Identification();
                        }
                        else
                        {
                            // A name string from another root is rejected with an exception. The
                            // description setter handles the same case by clearing the reference.
                            throw new InconsistentMemberPropertyException(
                                InconsistentMemberPropertyException.Property.Root,
                                ObjectType(), Root().CosID, value.Root().CosID);
                        }
                    }
                    else
                        throw new DWCoreEmptyArgumentException("NameProjectSharedString");
					// SetChanged is reached only when an ID was assigned; both error paths throw
					// first.
					SetChanged();
				}
			}
		}
		
        /// <summary>
		/// Gets or sets the IDDescProjectSharedString property (nvarchar(40)).
		/// </summary>
		public System.Guid DescProjectSharedStringID 
		{ 
			get
			{
                return m_IDDescProjectSharedString;
			}
			internal set		
			{
			    m_IDDescProjectSharedString = value;
			}
		}
        /// <summary>
        /// Gets or sets the IDDescProjectSharedString object property.  
        /// </summary>
        public ProjectSharedString DescProjectSharedString
		{
			get 
			{
			    OnAccess();
				// An empty ID means no description, and the getter returns null.
				if (m_IDDescProjectSharedString != System.Guid.Empty)
				{
					ITreeBase browse = Root().Cache.GetObject(m_IDDescProjectSharedString);
					if (browse is ProjectSharedString)
						return (ProjectSharedString)browse;
					else
					{
						ProjectSharedStrings Strings = Root().Factory.CreateProjectSharedStrings(null, IsReadOnly);
						Strings.Init(WC_PREFIX + "ID='" + m_IDDescProjectSharedString.ToString().ToUpper() + "'");
						return Strings[m_IDDescProjectSharedString];
					}
				}
				else
					return null;
			}
			set		
			{
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();
				if (CanChange(true))
				{
                    if (value != null)
                    {
                        if (Root() == value.Root())
                        {
                            m_IDDescProjectSharedString = value.Identification();
                        }
                        else
                        {
                            // Don't raise an exception here, just clear the reference.
                            m_IDDescProjectSharedString = Guid.Empty;
                        }
                    }
                    else
                        m_IDDescProjectSharedString = Guid.Empty;
					SetChanged();
				}
			}
		}
		
        /// <summary>
		/// Gets or sets the ChildOrder property (float).
		/// </summary>
		public double ChildOrder 
		{ 
			get
			{
				OnAccess();
				return m_ChildOrder;
			}
			set		
			{
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();
				if (CanChange(true))
				{
					m_ChildOrder = value;
					SetChanged();
				}
			}
		}
		
        /// <summary>
		/// Gets or sets the Creator property (nvarchar(256)).
		/// </summary>
		public string Creator 
		{ 
			get
			{
				OnAccess();
				return m_Creator;
			}
			set		
			{
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();
				if (CanChange(true))
				{
					m_Creator = value;
					SetChanged();
				}
			}
		}
		
        /// <summary>
		/// Gets or sets the CreationTime property (datetime).
		/// </summary>
		public DateTime CreationTime 
		{ 
			get
			{
				OnAccess();
				return m_CreationTime;
			}
			set		
			{
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();
				if (CanChange(true))
				{
					m_CreationTime = value;
					SetChanged();
				}
			}
		}
		
        /// <summary>
		/// Gets or sets the LastModifiedTime property (datetime).
		/// </summary>
		public DateTime LastModifiedTime 
		{ 
			get
			{
				OnAccess();
				return m_LastModifiedTime;
			}
			set		
			{
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();
				if (CanChange(true))
				{
					m_LastModifiedTime = value;
					SetChanged();
				}
			}
		}
		
        /// <summary>
		/// Gets or sets the LastModifier property (nvarchar(256)).
		/// </summary>
		public string LastModifier 
		{ 
			get
			{
				OnAccess();
				return m_LastModifier;
			}
			set		
			{
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();
				if (CanChange(true))
				{
					m_LastModifier = value;
					SetChanged();
				}
			}
		}
		#endregion

		#region Collection Properties
		/// <summary>
		/// Returns all collection DashboardWidgets that have this Dashboard as their Parent.
		/// </summary>
		public DashboardWidgets DashboardWidgets 
		{ 
			get
			{ 
				// Collections are created on first access, only once an ID exists. Before that the
				// property returns null.
				if ((m_DashboardWidgets == null) && (Identification() != System.Guid.Empty))
				{
					m_DashboardWidgets = Root().Factory.CreateDashboardWidgets(this, IsReadOnly);
					// The second argument is !IsNew, so a new dashboard does not load rows from
					// the database.
					m_DashboardWidgets.Init(WC_PREFIX + "IDDashboard='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}
				return m_DashboardWidgets;
			}
		}
		
		/// <summary>
		/// Returns all collection DashboardLayouts that have this Dashboard as their Parent.
		/// </summary>
		public DashboardLayouts DashboardLayouts 
		{ 
			get
			{ 
				if ((m_DashboardLayouts == null) && (Identification() != System.Guid.Empty))
				{
					m_DashboardLayouts = Root().Factory.CreateDashboardLayouts(this, IsReadOnly);
					m_DashboardLayouts.Init(WC_PREFIX + "IDDashboard='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}
				return m_DashboardLayouts;
			}
		}
		
		/// <summary>
		/// Returns all collection DashboardWidgetNetworks that have this Dashboard as their Parent.
		/// </summary>
		public DashboardWidgetNetworks DashboardWidgetNetworks 
		{ 
			get
			{ 
				if ((m_DashboardWidgetNetworks == null) && (Identification() != System.Guid.Empty))
				{
					m_DashboardWidgetNetworks = Root().Factory.CreateDashboardWidgetNetworks(this, IsReadOnly);
					m_DashboardWidgetNetworks.Init(WC_PREFIX + "IDDashboard='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}
				return m_DashboardWidgetNetworks;
			}
		}
		
		/// <summary>
		/// Returns all collection DashboardUserPermissions that have this Dashboard as their Parent.
		/// </summary>
		public DashboardUserPermissions DashboardUserPermissions 
		{ 
			get
			{ 
				if ((m_DashboardUserPermissions == null) && (Identification() != System.Guid.Empty))
				{
					m_DashboardUserPermissions = Root().Factory.CreateDashboardUserPermissions(this, IsReadOnly);
					// Permission rows are linked by IDFolderOrDashboard, shared with folders, not
					// by IDDashboard.
					m_DashboardUserPermissions.Init(WC_PREFIX + "IDFolderOrDashboard='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}
				return m_DashboardUserPermissions;
			}
		}
		
		/// <summary>
		/// Returns all collection DashboardRolePermissions that have this Dashboard as their Parent.
		/// </summary>
		public DashboardRolePermissions DashboardRolePermissions 
		{ 
			get
			{ 
				if ((m_DashboardRolePermissions == null) && (Identification() != System.Guid.Empty))
				{
					m_DashboardRolePermissions = Root().Factory.CreateDashboardRolePermissions(this, IsReadOnly);
					m_DashboardRolePermissions.Init(WC_PREFIX + "IDFolderOrDashboard='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}
				return m_DashboardRolePermissions;
			}
		}

		#endregion
	}	
}
