/*
 * Persists one ApplicationPlanning row with ID, IDProject, Name and Description, and serves six
 * child collections filtered by this object's ID. RefreshMember copies a row into the fields, and
 * UpdateMember writes them back by column name. Child collections are created on first access and
 * then reused by RefreshCollections, FreeUnchangedLazyProperties and UpdateWithChildCollections,
 * which touch only those already created. The permission and role methods query Root().Data and
 * turn the returned IDs into where clauses for fresh read-only collections.
 */
using System;
using System.Data;
using System.Collections.Specialized;
using System.Text;

using ZalneZa.Common;
using ZalneZa.Common.Application;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	/// <summary>
	///Generated class ApplicationPlanning
	/// </summary>
	public class ApplicationPlanning : DataObjectBase
    {
        #region Const
        /// <summary>
        /// The MEMBER_ constants are the column names used both to read DataRow cells and to find
        /// DataTable column positions, so renaming one must match the table.
        /// </summary>
        internal const string CLASSNAME = "ApplicationPlanning";
        internal const string OBJECT_TYPE = "ApplicationPlanning";
        internal const bool OBJECTGROUP_SSO = false;
      
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDPROJECT = "IDProject";
        internal const string MEMBER_NAME = "Name";
        internal const string MEMBER_DESCRIPTION = "Description";
        
		#endregion

		#region Properties
		/// <summary>
		/// Static accessors expose the column names to callers without an instance.
		/// </summary>
		public static string Property_ID { get { return MEMBER_ID; } }
        public static string Property_IDProject { get { return MEMBER_IDPROJECT; } }
        public static string Property_Name { get { return MEMBER_NAME; } }
        public static string Property_Description { get { return MEMBER_DESCRIPTION; } }
		#endregion

		#region Members

        /// <summary>
        /// Created from m_ID on the first read of Oid and reused afterwards.
        /// </summary>
        private ObjectId _id;
        private Guid m_ID;
        private Guid m_IDProject;
        /// <summary>
        /// Starts as the empty string and Clear resets it to that, while Description resets to
        /// null.
        /// </summary>
        private String m_Name = "";
        private String m_Description;
        
		/// <summary>
		/// All six child collections stay null until their property is read, and Clear sets them
		/// back to null.
		/// </summary>
		private ApplicationPlanningDefinitions m_ApplicationPlanningDefinitions;
		private ApplicationPlanningActivityLogs m_ApplicationPlanningActivityLogs;
		private ApplicationPlanningPreferredRoles m_ApplicationPlanningPreferredRoles;
		private ApplicationPlanningUserPermissions m_ApplicationPlanningUserPermissions;
		private ApplicationPlanningRoles m_ApplicationPlanningRoles;
		private ApplicationPlanningUserSettings m_ApplicationPlanningUserSettings;

		
		#endregion

		#region Constructor/Lifecycle

        protected internal ApplicationPlanning(DataCollectionBase<ApplicationPlanning> Parent, bool ReadOnly)
            : base(Parent, ReadOnly)
        {
        }

		/// <summary>
		/// Returns a new collection on every call, listing the four column names in declaration
		/// order.
		/// </summary>
		internal override StringCollection DataMembers()
		{
			return new StringCollection()
			{ 
                MEMBER_ID,
                MEMBER_IDPROJECT,
                MEMBER_NAME,
                MEMBER_DESCRIPTION
			};
		}
        /// <summary>
        /// Returns the field directly without OnAccess, unlike IdentificationName.
        /// </summary>
        public override Guid Identification()
        {
            return this.m_ID;
        }
		internal override void Identification(Guid ID)
		{
			this.m_ID = ID;
		}
        internal override string IdentificationColumn()
        {
            return MEMBER_ID;
        }
        internal override bool IsSsoMember()
        {
            return false;
        }
        internal override bool MultipleParentType()
        {
            return true;
        }
        public override string IdentificationName()
        {
            this.OnAccess();
            return this.m_Name;
        }
        public override string ObjectType() { return OBJECT_TYPE; }
		
       
        public static string ObjectName() { return OBJECT_TYPE; }
        
        /// <summary>
        /// Does nothing for an object without an ID. Only collections already created are
        /// refreshed, and the others load fresh on first access.
        /// </summary>
        protected override void RefreshCollections()
        {
            if (this.ID == Guid.Empty) return;

            if (this.m_ApplicationPlanningDefinitions != null) this.m_ApplicationPlanningDefinitions.ForceRefresh();
            if (this.m_ApplicationPlanningActivityLogs != null) this.m_ApplicationPlanningActivityLogs.ForceRefresh();
            if (this.m_ApplicationPlanningPreferredRoles != null) this.m_ApplicationPlanningPreferredRoles.ForceRefresh();
            if (this.m_ApplicationPlanningUserPermissions != null) this.m_ApplicationPlanningUserPermissions.ForceRefresh();
            if (this.m_ApplicationPlanningRoles != null) this.m_ApplicationPlanningRoles.ForceRefresh();
            if (this.m_ApplicationPlanningUserSettings != null) this.m_ApplicationPlanningUserSettings.ForceRefresh();
        }
		
        protected override bool MakeNameUnique()
        {
            return false;
        }
		#endregion

        #region LazyLoading

        /// <summary>
        /// Every field but m_ID is reset, so the object keeps its identity. Nulling the child
        /// collections makes their getters rebuild them on next access.
        /// </summary>
        protected internal override void Clear()
        {
            base.Clear();
            this.m_IDProject = Guid.Empty;
            this.m_Name = "";
            this.m_Description = null;
            this.m_ApplicationPlanningDefinitions = null;
            this.m_ApplicationPlanningActivityLogs = null;
            this.m_ApplicationPlanningPreferredRoles = null;
            this.m_ApplicationPlanningUserPermissions = null;
            this.m_ApplicationPlanningRoles = null;
            this.m_ApplicationPlanningUserSettings = null;
        }

        internal override bool SupportLazyLoading()
        {
            return false;
        }

        #endregion

        #region Sql-Access

        /// <summary>
        /// Both IDs pass through ToString before conversion. Name is cast without a DBNull check,
        /// so the row must carry a non-null name, while a DBNull Description becomes null.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
			this.m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			this.m_IDProject = DWConvertion.ToGuid(dr[MEMBER_IDPROJECT].ToString());
			this.m_Name = (String)dr[MEMBER_NAME];
			if (!(dr[MEMBER_DESCRIPTION] is DBNull))
				this.m_Description = (String)dr[MEMBER_DESCRIPTION];
			else
				this.m_Description = null;
        }

        /// <summary>
        /// IndexOf returns -1 for a missing column, so the table must contain all four columns or
        /// the array write throws.
        /// </summary>
        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            arr[dt.Columns.IndexOf(MEMBER_ID)] = this.m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDPROJECT)] = this.m_IDProject;
            arr[dt.Columns.IndexOf(MEMBER_NAME)] = this.m_Name;
            arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = this.m_Description;
        }

        protected override void UpdateMemberFinished()
        {
            
        }



        /// <summary>
        /// Lazy loading is switched off for this type, so the body does no work.
        /// </summary>
        protected override void LoadLazy(DataRow dr, bool refresh)
        {
            if (this.IsValid)
            {
            }
        }

        /// <summary>
        /// This type has no lazy properties of its own. Only a recursive call passes the unload on
        /// to the child collections already created.
        /// </summary>
        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
            if (recursive)
            {
                if (this.m_ApplicationPlanningDefinitions != null) this.m_ApplicationPlanningDefinitions.UnloadLazyProperties(true);
                if (this.m_ApplicationPlanningActivityLogs != null) this.m_ApplicationPlanningActivityLogs.UnloadLazyProperties(true);
                if (this.m_ApplicationPlanningPreferredRoles != null) this.m_ApplicationPlanningPreferredRoles.UnloadLazyProperties(true);
                if (this.m_ApplicationPlanningUserPermissions != null) this.m_ApplicationPlanningUserPermissions.UnloadLazyProperties(true);
                if (this.m_ApplicationPlanningRoles != null) this.m_ApplicationPlanningRoles.UnloadLazyProperties(true);
                if (this.m_ApplicationPlanningUserSettings != null) this.m_ApplicationPlanningUserSettings.UnloadLazyProperties(true);
            }
        }
	
		/// <summary>
		/// Returns true without work when the object is not valid. This object is saved first when
		/// checked out or new, then each created child collection in a fixed order, stopping at the
		/// first false. ApplicationPlanningRoles is updated even when recursive is false. With
		/// recursive false, only this object and its roles are saved.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if (IsValid)
			{
				if (IsCheckedout || IsNew)
				{
					if (!Update(throwException))
						return false;
				}

				if (recursive && m_ApplicationPlanningDefinitions != null)
				{
					if (!m_ApplicationPlanningDefinitions.UpdateChilds(recursive, throwException))
						return false;
				}
				if (recursive && m_ApplicationPlanningActivityLogs != null)
				{
					if (!m_ApplicationPlanningActivityLogs.UpdateChilds(recursive, throwException))
						return false;
				}
				if (m_ApplicationPlanningRoles != null)
				{
					if (!m_ApplicationPlanningRoles.UpdateChilds(recursive, throwException))
						return false;
				}
				if (recursive && m_ApplicationPlanningPreferredRoles != null)
				{
					if (!m_ApplicationPlanningPreferredRoles.UpdateChilds(recursive, throwException))
						return false;
				}
				if (recursive && m_ApplicationPlanningUserSettings != null)
				{
					if (!m_ApplicationPlanningUserSettings.UpdateChilds(recursive, throwException))
						return false;
				}
				if (recursive && m_ApplicationPlanningUserPermissions != null)
				{
					if (!m_ApplicationPlanningUserPermissions.UpdateChilds(recursive, throwException))
						return false;
				}
			}
        	return true;
		}

        #endregion

		#region Member Access
        public Guid ID
        {
            get
            {
                return m_ID;
            }
        }

        /// <summary>
        /// Later reads return the same ObjectId instance.
        /// </summary>
        public ObjectId Oid
        {
            get
            {
                return _id ?? (_id = new ObjectId(m_ID));
            }
        }

        /// <summary>
        /// Asks the factory for a new history collection on every read and caches nothing.
        /// </summary>
        public ApplicationPlanningHistories History
        {
            get
            {
                var oCol = Root().Factory.CreateApplicationPlanningHistories(Root(), this);
        
                return oCol;
            }
        }
  
        public Guid IDProject
        {
            get
            {
                OnAccess();
                return this.m_IDProject;
            }
            // OnAccess runs only when the root allows setters to refresh members. When CanChange
            // refuses, the value is dropped without error.
            set
            {
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (CanChange(true))
                {
                    this.m_IDProject = value;
                    
                    // After the ID changes, the object moves itself into the new project's
                    // ApplicationPlannings collection if it is not already there. Setting
                    // Guid.Empty finds no project, so the parent is left as it is but the object
                    // is still marked changed.
                    if(Project!=null)
						if(!Parent.Equals(Project.ApplicationPlannings))
						{
                       	ApplicationContext.Log.Debug(GetType(), 101,"ApplicationPlanning {0} is changing Parent to {1}",Identification(),Project.Identification());
                       	Parent = Project.ApplicationPlannings;
						}
                    SetChanged();
                }
            }
        }        
        public Project Project
        {
            get
            {
                // The root cache is checked first. On a miss, a separate Projects collection is
                // loaded with only that ID and indexed by it, and the result is not stored on this
                // object.
                if (this.m_IDProject != Guid.Empty)
                {
                    ITreeBase o = Root().Cache.GetObject(this.m_IDProject);
                    if (o is Project)
                        return (Project)o;

                    Projects c = Root().Factory.CreateProjects(null, IsReadOnly);
                    c.Init(DataObjectBase.WC_PREFIX + "ID='" + this.m_IDProject.ToString().ToUpper() + "'");
                    return c[this.m_IDProject];
                }
                return null;
            }
        }
        
        public String Name
        {
            get
            {
                OnAccess();
                return this.m_Name;
            }
            // Same guard as IDProject: an optional OnAccess, then CanChange, with SetChanged only
            // after the value is stored.
            set
            {
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (CanChange(true))
                {
                    this.m_Name = value;
                    SetChanged();
                }
            }
        }
        public String Description
        {
            get
            {
                OnAccess();
                return this.m_Description;
            }
            set
            {
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (CanChange(true))
                {
                    this.m_Description = value;
                    SetChanged();
                }
            }
        }

        public ApplicationPlanningDefinitions ApplicationPlanningDefinitions
        {
            get
            {
                // Returns null while this object has no ID. Definitions and activity logs are
                // filtered on IDApplicationPlanning, while the other four collections use
                // IDProjectOrModel.
                if (this.m_ApplicationPlanningDefinitions == null && Identification() != Guid.Empty)
                {
                    this.m_ApplicationPlanningDefinitions = Root().Factory.CreateApplicationPlanningDefinitions(this, IsReadOnly);
                    this.m_ApplicationPlanningDefinitions.Init(DataObjectBase.WC_PREFIX + "IDApplicationPlanning='" + Identification().ToString().ToUpper() + "'", !IsNew);
                }
                return this.m_ApplicationPlanningDefinitions;
            }
        }  
        
        public ApplicationPlanningActivityLogs ApplicationPlanningActivityLogs
        {
            get
            {
                if (this.m_ApplicationPlanningActivityLogs == null && Identification() != Guid.Empty)
                {
                    this.m_ApplicationPlanningActivityLogs = Root().Factory.CreateApplicationPlanningActivityLogs(this, IsReadOnly);
                    this.m_ApplicationPlanningActivityLogs.Init(DataObjectBase.WC_PREFIX + "IDApplicationPlanning='" + Identification().ToString().ToUpper() + "'", !IsNew);
                }
                return this.m_ApplicationPlanningActivityLogs;
            }
        }  
        
        public ApplicationPlanningPreferredRoles ApplicationPlanningPreferredRoles
        {
            get
            {
                if (this.m_ApplicationPlanningPreferredRoles == null && Identification() != Guid.Empty)
                {
                    this.m_ApplicationPlanningPreferredRoles = Root().Factory.CreateApplicationPlanningPreferredRoles(this, IsReadOnly);
                    this.m_ApplicationPlanningPreferredRoles.Init(DataObjectBase.WC_PREFIX + "IDProjectOrModel='" + Identification().ToString().ToUpper() + "'", !IsNew);
                }
                return this.m_ApplicationPlanningPreferredRoles;
            }
        }  
        
        public ApplicationPlanningUserPermissions ApplicationPlanningUserPermissions
        {
            get
            {
                if (this.m_ApplicationPlanningUserPermissions == null && Identification() != Guid.Empty)
                {
                    this.m_ApplicationPlanningUserPermissions = Root().Factory.CreateApplicationPlanningUserPermissions(this, IsReadOnly);
                    this.m_ApplicationPlanningUserPermissions.Init(DataObjectBase.WC_PREFIX + "IDProjectOrModel='" + Identification().ToString().ToUpper() + "'", !IsNew);
                }
                return this.m_ApplicationPlanningUserPermissions;
            }
        }  
        
        public ApplicationPlanningRoles ApplicationPlanningRoles
        {
            get
            {
                if (this.m_ApplicationPlanningRoles == null && Identification() != Guid.Empty)
                {
                    this.m_ApplicationPlanningRoles = Root().Factory.CreateApplicationPlanningRoles(this, IsReadOnly);
                    this.m_ApplicationPlanningRoles.Init(DataObjectBase.WC_PREFIX + "IDProjectOrModel='" + Identification().ToString().ToUpper() + "'", !IsNew);
                }
                return this.m_ApplicationPlanningRoles;
            }
        }  
        
        public ApplicationPlanningUserSettings ApplicationPlanningUserSettings
        {
            get
            {
                if (this.m_ApplicationPlanningUserSettings == null && Identification() != Guid.Empty)
                {
                    this.m_ApplicationPlanningUserSettings = Root().Factory.CreateApplicationPlanningUserSettings(this, IsReadOnly);
                    this.m_ApplicationPlanningUserSettings.Init(DataObjectBase.WC_PREFIX + "IDProjectOrModel='" + Identification().ToString().ToUpper() + "'", !IsNew);
                }
                return this.m_ApplicationPlanningUserSettings;
            }
        }  
        
        #endregion

        #region Permissions

        /// <summary>
        /// Returns null for a null user or group. Each returned row becomes an ID equality joined
        /// by " or ", so rows A and B give a clause of the form ID='A' or ID='B'. With no rows the
        /// clause becomes "0=1", so the collection matches nothing instead of every permission.
        /// </summary>
        public Permissions GetEffectivePermissions(AuthorizationObject userOrGroup, bool whatIf)
        {
            if (userOrGroup == null)
                return null;

            Permissions oPermissions = Root().Factory.CreatePermissions(this, true);
            IDWCoreDataObject oData = Root().Data;
            string idModel = Identification().ToString().ToUpper();
            string idPermissionType = PermissionTypeID.PlanningPermission.ToString().ToUpper();
            string whereClause;
            // The type filter is always PlanningPermission, and every ID is passed upper-cased as
            // in all the clauses built here.
            using (DataTable dt = oData.GetModelPermissions(idModel, idPermissionType, userOrGroup.Identification().ToString().ToUpper(), whatIf))
            {
                StringBuilder sb = new StringBuilder();
                foreach (DataRow dr in dt.Rows)
                {
                    string condition = DataObjectBase.WC_PREFIX + "ID='" + dr[MEMBER_ID].ToString().ToUpper() + "'";
                    if (sb.Length > 0)
                        sb.Append(" or ");
                    sb.Append(condition);
                }
                whereClause = sb.ToString();
            }
            if (whereClause.Length <= 0)
                whereClause = "0=1";
            oPermissions.Init(whereClause);
            return oPermissions;
        }

        /// <summary>
        /// Returns null for a null role or for a role whose ApplicationPlanning has a different ID
        /// from this one. The clause is then built from the role's permission rows the same way as
        /// in the user overload.
        /// </summary>
        public Permissions GetEffectivePermissions(ApplicationPlanningRole role, bool whatIf)
        {
            if (role == null)
                return null;
            if (role.ApplicationPlanning.Identification() != Identification())
                return null;

            Permissions oPermissions = Root().Factory.CreatePermissions(this, true);
            IDWCoreDataObject oData = Root().Data;
            string idRole = role.Identification().ToString().ToUpper();
            string whereClause;
            using (DataTable dt = oData.GetModelRolePermissions(idRole, PermissionTypeID.PlanningPermission.ToString().ToUpper(), whatIf))
            {
                StringBuilder sb = new StringBuilder();
                foreach (DataRow dr in dt.Rows)
                {
                    string condition = DataObjectBase.WC_PREFIX + "ID='" + dr[MEMBER_ID].ToString().ToUpper() + "'";
                    if (sb.Length > 0)
                        sb.Append(" or ");
                    sb.Append(condition);
                }
                whereClause = sb.ToString();
            }
            if (whereClause.Length <= 0)
                whereClause = "0=1";
            oPermissions.Init(whereClause);
            return oPermissions;
        }

        /// <summary>
        /// Each row ID is parsed as a Guid and written upper-case and quoted into a single "in"
        /// list, so two rows give ID in ('A','B'). Empty results fall back to "0=1".
        /// </summary>
        public ApplicationPlanningRoles GetEffectiveRoles(AuthorizationObject userOrGroup)
        {
            if (userOrGroup == null)
                return null;

            ApplicationPlanningRoles oRoles = Root().Factory.CreateApplicationPlanningRoles(this, true);
            IDWCoreDataObject oData = Root().Data;
            string idModel = Identification().ToString().ToUpper();
            string whereClause;
            using (DataTable dt = oData.GetModelRoles(idModel, userOrGroup.Identification().ToString().ToUpper()))
            {
                StringBuilder sb = new StringBuilder();
                foreach (DataRow dr in dt.Rows)
                {
                    Guid idRole = new Guid(dr[MEMBER_ID].ToString());
                    string quotedId = "'" + idRole.ToString().ToUpper() + "'";
                    if (sb.Length > 0)
                        sb.Append(",");
                    sb.Append(quotedId);
                }
                whereClause = sb.ToString();
                if (whereClause.Length > 0)
                    whereClause = DataObjectBase.WC_PREFIX + "ID in (" + whereClause + ")";
            }
            if (whereClause.Length <= 0)
                whereClause = "0=1";
            oRoles.Init(whereClause);
            return oRoles;
        }

        /// <summary>
        /// Builds a fresh collection each call that matches both this planning and the user. Unlike
        /// the permission queries, it uses this object's IsReadOnly flag rather than true.
        /// </summary>
        public ApplicationPlanningUserPermissions GetUserPermissions(AuthorizationObject user)
        {
            if (user == null)
                return null;

            ApplicationPlanningUserPermissions oCol = Root().Factory.CreateApplicationPlanningUserPermissions(this, IsReadOnly);
            string whereClause = "(" + DataObjectBase.WC_PREFIX + "IDProjectOrModel='" + Identification().ToString().ToUpper() + "') and (" + DataObjectBase.WC_PREFIX + "IDAuthorizationObject='" + user.Identification().ToString().ToUpper() + "')";
            oCol.Init(whereClause);
            return oCol;
        }

        /// <summary>
        /// Returns null for a null source, and otherwise the value Root().Data reports for this
        /// planning and that setting.
        /// </summary>
        public string GetInheritedSetting(Setting source)
        {
            if (source == null)
                return null;
            return Root().Data.GetModelSetting(Identification().ToString().ToUpper(), source.Identification().ToString().ToUpper());
        }

        /// <summary>
        /// Returns false for a null source. The Guid overload passes the ID straight through with
        /// no null case.
        /// </summary>
        public bool GetInheritedPermission(Permission source)
        {
            if (source == null)
                return false;
            return Root().Data.HasModelPermission(Identification().ToString().ToUpper(), source.Identification().ToString().ToUpper());
        }

        public bool GetInheritedPermission(Guid permissionID)
        {
            return Root().Data.HasModelPermission(Identification().ToString().ToUpper(), permissionID.ToString().ToUpper());
        }

        #endregion

        #region Selection

        /// <summary>
        /// With no filter text this returns the cached child collection, which can be null when
        /// there is no ID. Otherwise it returns a parentless collection with a clause of the form
        /// IDApplicationPlanning='X' AND (filter).
        /// </summary>
        public ApplicationPlanningActivityLogs SelectApplicationPlanningActivityLogs(SelectionFilters filters)
        {
            string filter = "";
            if (filters != null)
                filter = filters.ToString();
            if (filter.Length <= 0)
                return this.ApplicationPlanningActivityLogs;

            ApplicationPlanningActivityLogs oCol = Root().Factory.CreateApplicationPlanningActivityLogs(null, IsReadOnly);
            string whereClause = DataObjectBase.WC_PREFIX + "IDApplicationPlanning='" + Identification().ToString().ToUpper() + "'";
            oCol.Init(whereClause + " AND (" + filter + ")");
            return oCol;
        }

        public ApplicationPlanningActivityLogs SelectApplicationPlanningActivityLogs(SelectionFilters filters, SelectionOrders orders)
        {
            // The cached collection is returned only when both arguments are null. Filters that
            // render to empty text leave only the planning clause, which is still combined with
            // any order.
            if (filters == null && orders == null)
                return this.ApplicationPlanningActivityLogs;

            ApplicationPlanningActivityLogs oCol = Root().Factory.CreateApplicationPlanningActivityLogs(null, IsReadOnly);
            string whereClause = DataObjectBase.WC_PREFIX + "IDApplicationPlanning='" + Identification().ToString().ToUpper() + "'";
            string filter = string.Empty;
            if (filters != null)
                filter = filters.ToString();
            string order = string.Empty;
            if (orders != null)
                order = orders.ToString();
            if (filter.Length > 0)
                whereClause = whereClause + " AND (" + filter + ")";
            oCol.Init(whereClause, order);
            return oCol;
        }

        #endregion
	}
}
