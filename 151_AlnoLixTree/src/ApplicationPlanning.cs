/*
 * Defines the tree data object for one application planning record and a read-only history record
 * for its definitions. ApplicationPlanning fills its scalar fields from a DataRow in
 * RefreshMember, writes them back through UpdateMember, and builds each of its six child
 * collections on first access with a filter made from its own ID. Getters call OnAccess before
 * returning a field; setters store a value and call SetChanged only after CanChange(true) passes.
 * UpdateWithChildCollections saves the object itself first, then each child collection already
 * created, and stops at the first failure. The permission and role methods turn rows from the data
 * layer into an ID filter and initialize a new collection with it.
 */
using System;
using System.Data;
using System.Text;
using AlnoLix.Tools;
using AlnoLix.ServerAPI;
using System.Collections.Specialized;
using System.Data.SqlClient;
using AlnoLix.Replication;
using AlnoLix.ServerConnect;
using AlnoLix.Resource;

namespace AlnoLix.Tree
{
    /// <summary>
    /// Read-only history record. Every property getter calls GetMembers while Loaded is false, so
    /// the first read of any one property fills all six fields at once.
    /// </summary>
    public class ApplicationPlanningDefinitionHistory : HistoryBase
    {
        internal ApplicationPlanningDefinitionHistory(DataObjectBase Parent) : base(Parent) {
        }

        /// <summary>
        /// Copies one history row into the fields. Description becomes null and IDXMLDefinition
        /// becomes Guid.Empty when their column holds DBNull, while Name and XML are cast directly,
        /// so a DBNull in either of those throws InvalidCastException.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            this.m_ID = DWConvertion.ToGuid(dr["ID"]);
            this.m_IDApplicationPlanning = DWConvertion.ToGuid(dr["IDApplicationPlanning"]);
            this.m_Name = (string)(dr["Name"]);
            if (!(dr["Description"] is DBNull))
            {
                this.m_Description = (string)(dr["Description"]);
            }
            else
            {
                this.m_Description = null;
            }
            this.m_XML = (string)(dr["XML"]);
            if (!(dr["IDXMLDefinition"] is DBNull))
            {
                this.m_IDXMLDefinition = DWConvertion.ToGuid(dr["IDXMLDefinition"]);
            }
            else
            {
                this.m_IDXMLDefinition = Guid.Empty;
            }
        }

        #region Property
        private Guid m_ID;
        public Guid ID
        {
            get
            {
                if((!(this.Loaded))) 
                {
                    this.GetMembers();
                }
                return m_ID;
            }
        }

        private Guid m_IDApplicationPlanning;
        public Guid IDApplicationPlanning
        {
            get
            {
                if((!(this.Loaded))) 
                {
                    this.GetMembers();
                }
                return m_IDApplicationPlanning;
            }
        }

        private string m_Name;
        public string Name
        {
            get
            {
                if((!(this.Loaded))) 
                {
                    this.GetMembers();
                }
                return m_Name;
            }
        }

        private string m_Description;
        public string Description
        {
            get
            {
                if((!(this.Loaded))) 
                {
                    this.GetMembers();
                }
                return m_Description;
            }
        }

        private string m_XML;
        public string XML
        {
            get
            {
                if((!(this.Loaded))) 
                {
                    this.GetMembers();
                }
                return m_XML;
            }
        }

        private Guid m_IDXMLDefinition;
        public Guid IDXMLDefinition
        {
            get
            {
                if((!(this.Loaded))) 
                {
                    this.GetMembers();
                }
                return m_IDXMLDefinition;
            }
        }

        #endregion
    }

    public class ApplicationPlanning : DataObjectBase
    {
        #region Internal Constant

        internal const string CLASSNAME = "ApplicationPlanning";
        internal const string OBJECT_TYPE = "ApplicationPlanning";
        /// <summary>
        /// Returned by IsSsoMember, so changing it changes that answer for every
        /// ApplicationPlanning instance.
        /// </summary>
        internal const bool OBJECTGROUP_SSO = false;

        #endregion

        #region Constant

        // Member Name
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDPROJECT = "IDProject";
        internal const string MEMBER_NAME = "Name";
        internal const string MEMBER_DESCRIPTION = "Description";

        // Property Name
        public static string Property_ID { get { return MEMBER_ID; } }
        public static string Property_IDProject { get { return MEMBER_IDPROJECT; } }
        public static string Property_Name { get { return MEMBER_NAME; } }
        public static string Property_Description { get { return MEMBER_DESCRIPTION; } }

        #endregion

        #region Internals

        /// <summary>
        /// These four column names are the same constants read in RefreshMember and written in
        /// UpdateMember, so adding a column means changing all three methods together.
        /// </summary>
        internal override StringCollection DataMembers() 
        {
            return new StringCollection() { MEMBER_ID
				, MEMBER_IDPROJECT
				, MEMBER_NAME
				, MEMBER_DESCRIPTION
            };
        }

        #endregion

		#region Variable
		
		private Guid m_ID;
		private Guid m_IDProject;
		private string m_Name = string.Empty;
		private string m_Description;
		/// <summary>
		/// The six child collection fields stay null until their property getter first runs with a
		/// non-empty ID; Clear sets them back to null so the next access rebuilds them.
		/// </summary>
		private ApplicationPlanningActivityLogs m_ApplicationPlanningActivityLogs;
		private ApplicationPlanningDefinitions m_ApplicationPlanningDefinitions;
		private ApplicationPlanningUserPermissions m_ApplicationPlanningUserPermissions;
		private ApplicationPlanningRoles m_ApplicationPlanningRoles;
		private ApplicationPlanningPreferredRoles m_ApplicationPlanningPreferredRoles;
		private ApplicationPlanningUserSettings m_ApplicationPlanningUserSettings;
						
		#endregion	
		
		#region Constructor
		
		protected internal ApplicationPlanning(DataCollectionBase Parent, bool ReadOnly)
			: base(Parent, ReadOnly) 
		{
		}

		#endregion

		#region Function and Property
		
		/// <summary>
		/// Reads m_ID directly without OnAccess, as the ID property does, so it returns whatever
		/// RefreshMember or the internal setter stored.
		/// </summary>
		public override System.Guid Identification() 
		{
			return this.m_ID;
		}

        internal override void Identification(System.Guid ID) 
        {
            this.m_ID = ID;
        }
							
		internal override string IdentificationColumn() 
		{
			return ApplicationPlanning.MEMBER_ID;
		}

		internal override bool IsSsoMember()
		{
			return ApplicationPlanning.OBJECTGROUP_SSO;
		}

		internal override bool MultipleParentType()
		{
			return true;
		}
	
		/// <summary>
		/// OnAccess runs first so the returned name reflects loaded data rather than the
		/// empty-string initializer.
		/// </summary>
		public override string IdentificationName() 
		{
			this.OnAccess();
			return this.m_Name;
		}

		public override string ObjectType()
		{
			return ApplicationPlanning.OBJECT_TYPE;
		}

		public static string ObjectName() 
		{
			return ApplicationPlanning.OBJECT_TYPE;
		}

        /// <summary>
        /// An object whose ID is still Guid.Empty has nothing to refresh. Only child collections
        /// already created are forced to refresh, so none are loaded from scratch here.
        /// </summary>
        protected override void RefreshCollections() 
        {
			if(ID == Guid.Empty) return;
			if(this.m_ApplicationPlanningActivityLogs != null) this.m_ApplicationPlanningActivityLogs.ForceRefresh();
			if(this.m_ApplicationPlanningDefinitions != null) this.m_ApplicationPlanningDefinitions.ForceRefresh();
			if(this.m_ApplicationPlanningUserPermissions != null) this.m_ApplicationPlanningUserPermissions.ForceRefresh();
			if(this.m_ApplicationPlanningRoles != null) this.m_ApplicationPlanningRoles.ForceRefresh();
			if(this.m_ApplicationPlanningPreferredRoles != null) this.m_ApplicationPlanningPreferredRoles.ForceRefresh();
			if(this.m_ApplicationPlanningUserSettings != null) this.m_ApplicationPlanningUserSettings.ForceRefresh();
        }

		protected override bool MakeNameUnique()
		{
			return false;
		}

        /// <summary>
        /// Puts the fields back to their initial defaults (empty name, null description) after
        /// base.Clear and drops all child collections, which are rebuilt on the next property
        /// access.
        /// </summary>
        protected internal override void Clear()
        {
            base.Clear();
			this.m_IDProject = Guid.Empty;
			this.m_Name = string.Empty;
			this.m_Description = null;
			this.m_ApplicationPlanningActivityLogs = null;
			this.m_ApplicationPlanningDefinitions = null;
			this.m_ApplicationPlanningUserPermissions = null;
			this.m_ApplicationPlanningRoles = null;
			this.m_ApplicationPlanningPreferredRoles = null;
			this.m_ApplicationPlanningUserSettings = null;
        }

		internal override bool SupportLazyLoading()
		{
			return false;
		}

        /// <summary>
        /// Both GUID columns pass through ToString before DWConvertion.ToGuid. Description maps
        /// DBNull to null; Name is cast directly and so must not be DBNull.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
			this.m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			this.m_IDProject = DWConvertion.ToGuid(dr[MEMBER_IDPROJECT].ToString());
			this.m_Name = (string)(dr[MEMBER_NAME]);
			if(!(dr[MEMBER_DESCRIPTION] is DBNull)) 
			{
				this.m_Description = (string)(dr[MEMBER_DESCRIPTION]);
			}
			else
			{
				this.m_Description = null;
			};
        }

        /// <summary>
        /// Each value goes to the index its column has in dt, so the order of arr follows the
        /// table's columns, not the order in DataMembers.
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

        protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if(this.IsValid)
			{
			}
		}

		/// <summary>
		/// This type has no lazy properties of its own; only when recursive is true does it pass
		/// the unload down to the child collections already created.
		/// </summary>
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
			if(recursive)
			{
				if(m_ApplicationPlanningActivityLogs != null) m_ApplicationPlanningActivityLogs.UnloadLazyProperties(recursive);
				if(m_ApplicationPlanningDefinitions != null) m_ApplicationPlanningDefinitions.UnloadLazyProperties(recursive);
				if(m_ApplicationPlanningUserPermissions != null) m_ApplicationPlanningUserPermissions.UnloadLazyProperties(recursive);
				if(m_ApplicationPlanningRoles != null) m_ApplicationPlanningRoles.UnloadLazyProperties(recursive);
				if(m_ApplicationPlanningPreferredRoles != null) m_ApplicationPlanningPreferredRoles.UnloadLazyProperties(recursive);
				if(m_ApplicationPlanningUserSettings != null) m_ApplicationPlanningUserSettings.UnloadLazyProperties(recursive);
			}
		}

        /// <summary>
        /// Returns true without saving anything when IsValid is false. Otherwise it saves the
        /// object itself only when checked out or new, then asks the created child collections to
        /// save in a fixed order, returning false at the first failure so later collections are
        /// left unsaved.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            if(this.IsValid)
            {
                if(this.IsCheckedout || this.IsNew)
                {
                    if (!Update(throwException)) return false;
                }
                // For example, with recursive true and Definitions failing, activity logs, roles,
                // preferred roles, user settings and user permissions are never attempted.
                if (recursive && (m_ApplicationPlanningDefinitions != null) && !(this.m_ApplicationPlanningDefinitions.UpdateChilds(recursive, throwException))) return false;
                if (recursive && (m_ApplicationPlanningActivityLogs != null) && !(this.m_ApplicationPlanningActivityLogs.UpdateChilds(recursive, throwException))) return false;
                // Unlike the other five, the roles collection is saved even when recursive is
                // false.
                if ((m_ApplicationPlanningRoles != null) && !(this.m_ApplicationPlanningRoles.UpdateChilds(recursive, throwException))) return false;
                if (recursive && (m_ApplicationPlanningPreferredRoles != null) && !(this.m_ApplicationPlanningPreferredRoles.UpdateChilds(recursive, throwException))) return false;
                if (recursive && (m_ApplicationPlanningUserSettings != null) && !(this.m_ApplicationPlanningUserSettings.UpdateChilds(recursive, throwException))) return false;
                if (recursive && (m_ApplicationPlanningUserPermissions != null) && !(this.m_ApplicationPlanningUserPermissions.UpdateChilds(recursive, throwException))) return false;
            }
            return true;
        }
		#endregion	

		#region Property
        public Guid ID
        {
            get
            {
                return this.m_ID;
            }
		}

		public ApplicationPlannings Parent
		{
			get
			{
				this.OnAccess();
				return (ApplicationPlannings)m_Parent;
			}
		}

		/// <summary>
		/// Calls the factory on every read, so each access yields a new histories collection;
		/// callers that reuse it must keep their own reference.
		/// </summary>
		public ApplicationPlanningHistories History
		{
			get
			{
				ApplicationPlanningHistories i = this.Root().Factory.CreateApplicationPlanningHistories(this.Root(), this);
				return i;
			}
		}

		public Guid IDProject
		{
			get
			{
				this.OnAccess();
				return this.m_IDProject;
			}
			set
			{
				// Current values are loaded before the write only when the root allows it. If
				// CanChange(true) refuses, the field keeps its old value and SetChanged is not
				// called; the Name and Description setters follow the same steps.
				if(this.Root().AllowSetterToRefreshMember) this.OnAccess();
				if(this.CanChange(true))
				{
					this.m_IDProject = value;
					this.SetChanged();
				}
			}
		}

		/// <summary>
		/// Returns null when IDProject is Guid.Empty. Otherwise it first looks for a Project in the
		/// root cache; on a miss it builds a Projects collection filtered on the upper-case GUID
		/// and returns the entry with that ID.
		/// </summary>
		public Project Project
		{
			get
			{
				this.OnAccess();
				if(m_IDProject != System.Guid.Empty)
				{
					ITreeBase i = this.Root().Cache.GetObject(m_IDProject);
					if(i is Project) return (Project)i;
					Projects ao = this.Root().Factory.CreateProjects(null, this.IsReadOnly);
					ao.Init(WC_PREFIX + "ID='" + m_IDProject.ToString().ToUpper() + "'");
					return ao[m_IDProject];	
				}
				else return null;
			}
		}

		public string Name
		{
			get
			{
				this.OnAccess();
				return this.m_Name;
			}
			set
			{
				if(this.Root().AllowSetterToRefreshMember) this.OnAccess();
				if(this.CanChange(true))
				{
					this.m_Name = value;
					this.SetChanged();
				}
			}
		}

		public string Description
		{
			get
			{
				this.OnAccess();
				return this.m_Description;
			}
			set
			{
				if(this.Root().AllowSetterToRefreshMember) this.OnAccess();
				if(this.CanChange(true))
				{
					this.m_Description = value;
					this.SetChanged();
				}
			}
		}

		/// <summary>
		/// Stays null for an object whose Identification is still Guid.Empty. Init receives !IsNew
		/// as its second argument, and the collection is cached in the field after the first build.
		/// </summary>
		public ApplicationPlanningActivityLogs ApplicationPlanningActivityLogs
		{
			get
			{
				if(this.m_ApplicationPlanningActivityLogs == null)
				{
					if(this.Identification() != Guid.Empty)
					{
						this.m_ApplicationPlanningActivityLogs = this.Root().Factory.CreateApplicationPlanningActivityLogs(this, this.IsReadOnly);
						this.m_ApplicationPlanningActivityLogs.Init(WC_PREFIX + "IDApplicationPlanning='" + this.Identification().ToString().ToUpper() + "'", !(this.IsNew));					
					}
				}
				return m_ApplicationPlanningActivityLogs;
			}
		}

		public ApplicationPlanningDefinitions ApplicationPlanningDefinitions
		{
			get
			{
				if(this.m_ApplicationPlanningDefinitions == null)
				{
					if(this.Identification() != Guid.Empty)
					{
						this.m_ApplicationPlanningDefinitions = this.Root().Factory.CreateApplicationPlanningDefinitions(this, this.IsReadOnly);
						this.m_ApplicationPlanningDefinitions.Init(WC_PREFIX + "IDApplicationPlanning='" + this.Identification().ToString().ToUpper() + "'", !(this.IsNew));					
					}
				}
				return m_ApplicationPlanningDefinitions;
			}
		}

		/// <summary>
		/// Permissions, roles, preferred roles and user settings filter on IDProjectOrModel, while
		/// activity logs and definitions filter on IDApplicationPlanning.
		/// </summary>
		public ApplicationPlanningUserPermissions ApplicationPlanningUserPermissions
		{
			get
			{
				if(this.m_ApplicationPlanningUserPermissions == null)
				{
					if(this.Identification() != Guid.Empty)
					{
						this.m_ApplicationPlanningUserPermissions = this.Root().Factory.CreateApplicationPlanningUserPermissions(this, this.IsReadOnly);
						this.m_ApplicationPlanningUserPermissions.Init(WC_PREFIX + "IDProjectOrModel='" + this.Identification().ToString().ToUpper() + "'", !(this.IsNew));					
					}
				}
				return m_ApplicationPlanningUserPermissions;
			}
		}

		public ApplicationPlanningRoles ApplicationPlanningRoles
		{
			get
			{
				if(this.m_ApplicationPlanningRoles == null)
				{
					if(this.Identification() != Guid.Empty)
					{
						this.m_ApplicationPlanningRoles = this.Root().Factory.CreateApplicationPlanningRoles(this, this.IsReadOnly);
						this.m_ApplicationPlanningRoles.Init(WC_PREFIX + "IDProjectOrModel='" + this.Identification().ToString().ToUpper() + "'", !(this.IsNew));					
					}
				}
				return m_ApplicationPlanningRoles;
			}
		}

		public ApplicationPlanningPreferredRoles ApplicationPlanningPreferredRoles
		{
			get
			{
				if(this.m_ApplicationPlanningPreferredRoles == null)
				{
					if(this.Identification() != Guid.Empty)
					{
						this.m_ApplicationPlanningPreferredRoles = this.Root().Factory.CreateApplicationPlanningPreferredRoles(this, this.IsReadOnly);
						this.m_ApplicationPlanningPreferredRoles.Init(WC_PREFIX + "IDProjectOrModel='" + this.Identification().ToString().ToUpper() + "'", !(this.IsNew));					
					}
				}
				return m_ApplicationPlanningPreferredRoles;
			}
		}

		public ApplicationPlanningUserSettings ApplicationPlanningUserSettings
		{
			get
			{
				if(this.m_ApplicationPlanningUserSettings == null)
				{
					if(this.Identification() != Guid.Empty)
					{
						this.m_ApplicationPlanningUserSettings = this.Root().Factory.CreateApplicationPlanningUserSettings(this, this.IsReadOnly);
						this.m_ApplicationPlanningUserSettings.Init(WC_PREFIX + "IDProjectOrModel='" + this.Identification().ToString().ToUpper() + "'", !(this.IsNew));					
					}
				}
				return m_ApplicationPlanningUserSettings;
			}
		}

		#endregion

		#region Method

		/// <summary>
		/// A null user gives null. Each returned row adds an ID condition joined by " or ", so rows
		/// A and B give "&lt;prefix&gt;ID='A' or &lt;prefix&gt;ID='B'". With no rows the filter is
		/// "0=1", which matches nothing, so the result is an empty collection rather than an
		/// unfiltered one.
		/// </summary>
		public Permissions GetEffectivePermissions(AuthorizationObject UserOrGroup, bool WhatIf)
		{
			if(UserOrGroup == null) return null;
			string ss = string.Empty;
			
			Permissions i = this.Root().Factory.CreatePermissions(this, true);
			using(DataTable dt = this.Root().Data.GetModelPermissions(this.Identification().ToString().ToUpper(), PermissionTypeID.PlanningPermission.ToString().ToUpper(), UserOrGroup.Identification().ToString().ToUpper(), WhatIf))
			{
				StringBuilder sb = new StringBuilder();
				foreach (DataRow dr in dt.Rows)
				{
					string sID = DataObjectBase.WC_PREFIX + "ID='" + dr[ApplicationPlanning.MEMBER_ID].ToString().ToUpper() + "'";
					if(sb.Length > 0) sb.Append(" or ");
					sb.Append(sID);
				}
				ss = sb.ToString();
			}
			if(ss.Length <= 0) ss = "0=1";
			i.Init(ss);		
			return i;
		}

		/// <summary>
		/// Returns null when the role is null or belongs to a different planning application,
		/// compared by Identification. The filter is built the same way as in the user overload,
		/// using the role's permission rows.
		/// </summary>
		public Permissions GetEffectivePermissions(ApplicationPlanningRole Role, bool WhatIf)
		{
			if(Role == null) return null;
			if(Role.ApplicationPlanning.Identification() != this.Identification()) return null;
			string ss = string.Empty;
			
			Permissions i = this.Root().Factory.CreatePermissions(this, true);
			using(DataTable dt = this.Root().Data.GetModelRolePermissions(Role.Identification().ToString().ToUpper(), PermissionTypeID.PlanningPermission.ToString().ToUpper(), WhatIf))
			{
				StringBuilder sb = new StringBuilder();
				foreach (DataRow dr in dt.Rows)
				{
					string sID = DataObjectBase.WC_PREFIX + "ID='" + dr[ApplicationPlanning.MEMBER_ID].ToString().ToUpper() + "'";
					if(sb.Length > 0) sb.Append(" or ");
					sb.Append(sID);
				}
				ss = sb.ToString();
			}
			if(ss.Length <= 0) ss = "0=1";
			i.Init(ss);		
			return i;
		}

		/// <summary>
		/// Builds one IN list instead of an OR chain: two role rows give "&lt;prefix&gt;ID in
		/// ('A','B')". Each row's ID is parsed with new Guid, so a value that is not GUID text
		/// throws FormatException. No rows gives "0=1" and an empty collection.
		/// </summary>
		public ApplicationPlanningRoles GetEffectiveRoles(AuthorizationObject UserOrGroup)
		{
			if(UserOrGroup == null) return null;
			string ss = string.Empty;
			
			ApplicationPlanningRoles i = this.Root().Factory.CreateApplicationPlanningRoles(this, true);
			using(System.Data.DataTable dt = this.Root().Data.GetModelRoles(this.Identification().ToString().ToUpper(), UserOrGroup.Identification().ToString().ToUpper()))
			{
				StringBuilder sb = new StringBuilder();
				foreach (DataRow dr in dt.Rows)
				{
					System.Guid ID = new System.Guid(dr[ApplicationPlanningRole.MEMBER_ID].ToString());
					string s1 = "'" + ID.ToString().ToUpper() + "'";
					if(sb.Length > 0) sb.Append(",");
					sb.Append(s1);
				}
				ss = sb.ToString();
				if(ss.Length > 0) ss = DataObjectBase.WC_PREFIX + "ID in (" + ss + ")";
			}
			if(ss.Length <= 0) ss = "0=1";
			i.Init(ss);		
			return i;
		}

		/// <summary>
		/// Builds a new collection on every call, not cached in the field, limited to rows that
		/// match both this planning application and the given user.
		/// </summary>
		public ApplicationPlanningUserPermissions GetUserPermissions(AuthorizationObject User)
		{
			if(User == null) return null;			
			ApplicationPlanningUserPermissions i = this.Root().Factory.CreateApplicationPlanningUserPermissions(this, this.IsReadOnly);
			string ss = "(" + DataObjectBase.WC_PREFIX + "IDProjectOrModel='" + this.Identification().ToString().ToUpper() + "') and (" + DataObjectBase.WC_PREFIX + "IDAuthorizationObject='" + User.Identification().ToString().ToUpper() + "')";
			i.Init(ss);		
			return i;
		}

		/// <summary>
		/// A null source gives null without querying; the overload below with a Permission gives
		/// false in the same case.
		/// </summary>
		public string GetInheritedSetting(Setting Source)
		{
			if(Source == null) return null;
			return this.Root().Data.GetModelSetting(this.Identification().ToString().ToUpper(), Source.Identification().ToString().ToUpper());
		}

		public bool GetInheritedPermission(Permission Source)
		{
			if(Source == null) return false;
			return this.Root().Data.HasModelPermission(this.Identification().ToString().ToUpper(), Source.Identification().ToString().ToUpper());
		}

		/// <summary>
		/// No null check is needed because Guid is a value type; Guid.Empty is passed to the data
		/// layer as it is.
		/// </summary>
		public bool GetInheritedPermission(Guid PermissionID)
		{
			return this.Root().Data.HasModelPermission(this.Identification().ToString().ToUpper(), PermissionID.ToString().ToUpper());
		}

		/// <summary>
		/// A null or empty filter returns the cached child collection, which is null for an object
		/// with no ID. Otherwise a new uncached collection with no parent is built, and the
		/// caller's filter is ANDed with this planning application's condition.
		/// </summary>
		public ApplicationPlanningActivityLogs SelectApplicationPlanningActivityLogs(SelectionFilters filters)
		{
			string sFilter = string.Empty;
			if(filters != null) sFilter = filters.ToString();
			if(sFilter.Length <= 0) return this.ApplicationPlanningActivityLogs;
			ApplicationPlanningActivityLogs i = this.Root().Factory.CreateApplicationPlanningActivityLogs(null, this.IsReadOnly);
			string sDefault = AlnoLix.Tree.DataObjectBase.WC_PREFIX + "IDApplicationPlanning='" + this.Identification().ToString().ToUpper() + "'";
			i.Init(sDefault + " AND (" + sFilter + ")");
			return i;
		}

		/// <summary>
		/// Returns the cached collection only when both arguments are null; an order alone still
		/// builds a new collection. The order string goes to Init as a separate argument rather
		/// than into the filter.
		/// </summary>
		public ApplicationPlanningActivityLogs SelectApplicationPlanningActivityLogs(SelectionFilters filters, SelectionOrders orders)
		{
			if((filters == null) && (orders == null)) return this.ApplicationPlanningActivityLogs;
			ApplicationPlanningActivityLogs i = this.Root().Factory.CreateApplicationPlanningActivityLogs(null, this.IsReadOnly); 

			string sFilter = DataObjectBase.WC_PREFIX + "IDApplicationPlanning='" + this.Identification().ToString().ToUpper() + "'";
			string sValue1 = string.Empty;
			if(filters != null) sValue1 = filters.ToString();
			string sValue2 = string.Empty;
			if(orders != null) sValue2 = orders.ToString();
			// The planning application condition always comes first, so a caller's filter can only
			// narrow the rows, and is joined with AND in parentheses.
			if(sValue1.Length > 0) sFilter = sFilter + " AND (" + sValue1 + ")";
			i.Init(sFilter, sValue2);
			return i;
		}

		#endregion
    }
}
