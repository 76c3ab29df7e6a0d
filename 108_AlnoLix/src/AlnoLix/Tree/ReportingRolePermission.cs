namespace AlnoLix.Tree
{
    using System;
    using System.Collections.Specialized;
    using System.Data;
    using ZalneZa.Common;
    using AlnoLix.ServerAPI.Database;
    using AlnoLix.ServerAPI.Tree;
    using AlnoLix.Tools;
  
    /// <summary>
    /// Links one reporting role to one permission; the row is keyed by ID and carries only the role
    /// and permission IDs.
    /// </summary>
    [Serializable]
    public class ReportingRolePermission : DataObjectBase
    {
        internal const string CLASSNAME = "ReportingRolePermission";
        /// <summary>
        /// The object type string differs from the class name, so lookups by type must use this
        /// value, not CLASSNAME.
        /// </summary>
        internal const string OBJECT_TYPE = "ProjectOrModelRolePermission";
        internal const Boolean OBJECTGROUP_SSO = false;
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDROLE = "IDRole";
        internal const string MEMBER_IDPERMISSION = "IDPermission";

        #region PROPERTIES
        ObjectId _id;
        private Guid m_ID;
        private Guid m_IDRole;
        private Guid m_IDPermission;
        #endregion

        #region EVENTS
        #endregion

        #region IMPLEMENTED_INTERFACES
        #endregion

        private ReportingRegisterredRolePermissions m_RegisterredRolePermissions;


        public static string Property_ID
        {
            get { return MEMBER_ID; }
        }

        public static string Property_IDRole
        {
            get { return MEMBER_IDROLE; }
        }

        public static string Property_IDPermission
        {
            get { return MEMBER_IDPERMISSION; }
        }

        /// <summary>
        /// Column names the member reads and writes; RefreshMember and UpdateMember must stay in
        /// step with this list.
        /// </summary>
        internal override StringCollection DataMembers()
        {
            return new StringCollection() { MEMBER_ID
							,MEMBER_IDROLE
							,MEMBER_IDPERMISSION
							 };
        }

        protected internal ReportingRolePermission(DataCollectionBase<ReportingRolePermission> Parent, Boolean ReadOnly)
            : base(Parent, ReadOnly) { }

        /// <summary>
        /// this method is used to get the Id of the member.
        /// </summary>
        /// <returns></returns>
        public override Guid Identification()
        {
            return m_ID;

        }
        /// <summary>
        /// this method is used to Initilize the ID of the Current Member.
        /// </summary>
        /// <param name="ID">ID of the Member</param>
        internal override void Identification(Guid ID)
        {
            m_ID = ID;
        }

        /// <summary>
        /// Method to get the Column Name of the Member used as the ID in the underlying database.
        /// </summary>
        /// <returns>Database Column Name that is used as the ID for the Member</returns>
        internal override string IdentificationColumn()
        {
            return MEMBER_ID;
        }

        /// <summary>
        /// Determines if the underlying database table structure for this member is used by the SSO.
        /// </summary>
        /// <returns>True if the underlying database table structure for this member is used by the SSO else false.</returns>
        internal override Boolean IsSsoMember()
        {
            return OBJECTGROUP_SSO;
        }

        /// <summary>
        /// Used to identify multiple parent type.
        /// </summary>
        /// <returns>True if the derived member has multiple parent type.</returns>
        internal override Boolean MultipleParentType()
        {
            return true;
        }

        /// <summary>
        /// The link has no name of its own, so the name is always empty.
        /// </summary>
        public override string IdentificationName()
        {
            return "";
        }

        /// <summary>
        /// Returns a string representation of the object type 
        /// </summary>
        /// <returns> object type string value </returns>
        public override string ObjectType()
        {
            return OBJECT_TYPE;
        }

        /// <summary>
        /// Returns the type of Object.
        /// </summary>
        /// <returns></returns>
        public static string ObjectName()
        {
            return OBJECT_TYPE;
        }

        /// <summary>
        /// this method is used to refresh all associated collections.
        /// </summary>
        protected override void RefreshCollections()
        {
            // A member with no ID has no child rows to reload.
            if (ID == Guid.Empty)
                return;
            // The child collection is only refreshed once it has been built; an unbuilt one loads
            // fresh on first access anyway.
            if (m_RegisterredRolePermissions != null)
                m_RegisterredRolePermissions.ForceRefresh();
        }        

        /// <summary>
        /// Returning false leaves naming alone, as the link has no name.
        /// </summary>
        protected override bool MakeNameUnique()
        {
            return false;
        }

        #region Base Class DataObjectBase methods
        #endregion
        /// <summary>
        /// Resets the class members to their defaults
        /// </summary>
        protected internal override void Clear()
        {
            base.Clear();
            m_IDRole = Guid.Empty;
            m_IDPermission = Guid.Empty;
    
            // Dropping the cached child collection makes the next access rebuild it for the new
            // state.
            m_RegisterredRolePermissions = null;

        }

        internal override Boolean SupportLazyLoading()
        {
            return false;
        }

        /// <summary>
        /// Every listed column must exist in the row; a missing one throws, as the indexer does not
        /// skip it.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            m_IDRole = DWConvertion.ToGuid(dr[MEMBER_IDROLE].ToString());
            m_IDPermission = DWConvertion.ToGuid(dr[MEMBER_IDPERMISSION].ToString());
        }

        /// <summary>
        /// IndexOf returns -1 for a missing column, so the table must hold all three columns or the
        /// array write fails.
        /// </summary>
        protected override void UpdateMember(DataTable dt, ref Object[] arr)
        {
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDROLE)] = m_IDRole;
            arr[dt.Columns.IndexOf(MEMBER_IDPERMISSION)] = m_IDPermission;
        }

        #region Patterns

        protected override void UpdateMemberFinished() { }

        protected override void LoadLazy(DataRow dr, bool refresh) { if (IsValid) { } }
        /// <summary>
        /// Only the child collection is unloaded, and only on a recursive call, since this member
        /// keeps no lazy fields itself.
        /// </summary>
        protected override void FreeUnchangedLazyProperties(bool recursive) { if (recursive) { if (m_RegisterredRolePermissions != null) m_RegisterredRolePermissions.UnloadLazyProperties(recursive); } }

        /// <summary>
        /// This function is helpful in updating all the child collections  if exists in the Member.
        /// </summary>
        /// <param name="recursive">if set to <c>true</c> [recursive].</param>
        /// <param name="throwException">if set to <c>true</c> [throw exception].</param>
        /// <returns>true if child collections are updated. otherwise false.</returns>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            if (IsValid)
            {

                // Only checked-out or new members are written; unchanged ones skip straight to
                // their children.
                if(IsCheckedout || IsNew)
					if(!Update(throwException))
						return false;
                // Children are saved after the parent, so a new parent row exists before its child
                // rows refer to it; the first failure stops the chain.
                if (m_RegisterredRolePermissions != null)
                    if (!m_RegisterredRolePermissions.UpdateChilds(recursive, throwException))
                        return false;
            }
            return true;
        }
		#endregion

        #region PROPERTIES (IDataObject)
        /// <summary>
        /// Get the ID of the member.
        /// </summary>
        public Guid ID
        {
            get
            {
                return m_ID;

            }
        }
        /// <summary>
        /// Get the ObjectId for the current object.
        /// </summary>
        public ObjectId Oid
        {
            get
            {
                // The ObjectId is built once from the current ID; changing the ID later through
                // Identification(Guid) leaves the cached one stale.
                return _id ?? (_id = new ObjectId(m_ID));
            }
        }
        /// <summary>
        /// Get the History object holding all of the previous values of the current object.
        /// </summary>
        public ReportingRolePermissionHistories History
        {
            get
            {
                ReportingRolePermissionHistories hist;
                // A new history collection is created on every access, so callers should keep the
                // result rather than read History repeatedly.
                hist = (ReportingRolePermissionHistories)Root().Factory.CreateReportingRolePermissionHistories(Root(), this);
                return hist;
            }
        }
        #endregion

        #region PROPERTIES (Member's)
        public Guid ReportingRoleID
        {
            get
            {
                return m_IDRole;
            }
            internal set
            {
                m_IDRole = value;
            }
        }

        public ReportingRole ReportingRole
        {
            get
            {
                // An empty role ID means no role was set; this throws rather than returning null.
                if (m_IDRole != Guid.Empty)
                {
                    // The cache is tried first to avoid a database query when the role is already
                    // loaded.
                    ITreeBase obj = Root().Cache.GetObject(m_IDRole);
                    if (obj is ReportingRole)
                        return (ReportingRole)obj;
                    
                    // On a cache miss the role is loaded alone by a where clause on its
                    // upper-cased ID, in a collection with no parent.
                    ReportingRoles tmp = (ReportingRoles)Root().Factory.CreateReportingRoles(null, IsReadOnly);
                    tmp.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDRole.ToString().ToUpper() + "'");
                    return tmp[m_IDRole];
                }
                throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ReportingRole");
                
                
            }
            set
            {
                // When the root allows it, the member is loaded before the change so the new value
                // is not overwritten by a later load.
                if (Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange(true))
                {
                    if (value != null)
                    {
                        // Only objects from the same root may be linked, as the ID would be
                        // meaningless in another repository.
                        if (Root() == value.Root())
                            m_IDRole = value.Identification();
                        else
                            throw new InconsistentMemberPropertyException(
                                InconsistentMemberPropertyException.Property.Root,
                                ObjectType(), Root().CosID, value.Root().CosID);
                    }
                    else throw new DWCoreEmptyArgumentException("ReportingRole");
                    // Marks the member for saving only after the new ID is stored; a rejected
                    // value throws before this point.
                    SetChanged();
                }
            }
        }

        public Guid PermissionID
        {
            get
            {
                return m_IDPermission;
            }
            internal set
            {
                m_IDPermission = value;
            }
        }

        public Permission Permission
        {
            get
            {
                if (m_IDPermission != Guid.Empty)
                {
                    // Same cache-first lookup as for the role, falling back to a one-row load of
                    // Permission by ID.
                    ITreeBase obj = Root().Cache.GetObject(m_IDPermission);
                    if (obj is Permission)
                        return (Permission)obj;
                    
                    Permissions tmp = (Permissions)Root().Factory.CreatePermissions(null, IsReadOnly);
                    tmp.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDPermission.ToString().ToUpper() + "'");
                    return tmp[m_IDPermission];
                }
                throw new EmptyMemberPropertyException(ObjectType(), Identification(), "Permission");
            }
            set
            {
                if (Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange(true))
                {
                    if (value != null)
                    {
                        if (Root() == value.Root())
                            m_IDPermission = value.Identification();
                        else
                            throw new InconsistentMemberPropertyException(
                                InconsistentMemberPropertyException.Property.Root,
                                ObjectType(), Root().CosID, value.Root().CosID);
                    }
                    else throw new DWCoreEmptyArgumentException("Permission");
                    SetChanged();
                }
            }
        }

        public ReportingRegisterredRolePermissions ReportingRoleRegisterredRolePermissions
        {
            get
            {
                // Built only on first access and only when the member has an ID, so a member with
                // an empty ID returns null.
                if (m_RegisterredRolePermissions == null && Identification() != Guid.Empty)
                {
                    m_RegisterredRolePermissions = (ReportingRegisterredRolePermissions)Root().Factory.CreateReportingRegisterredRolePermissions(this, this.IsReadOnly);
                    // A new member has no saved child rows, so the second argument asks for no
                    // database load in that case.
                    m_RegisterredRolePermissions.Init(DataObjectBase.WC_PREFIX + "IDRolePerm='" + Identification().ToString().ToUpper() + "'", !IsNew);
                }
                return m_RegisterredRolePermissions;
            }
        }
        #endregion
    }
}
