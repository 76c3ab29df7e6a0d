/*
 * Represents one persisted link between an application planning role and a permission, with the
 * columns ID, IDRole and IDPermission. RefreshMember and UpdateMember move these fields between a
 * DataRow and a table-ordered array. The role and permission getters resolve Guid keys through the
 * root cache or a one-item collection. The object also owns a child collection of registered role
 * permissions. That collection is created on demand, and refresh, unload, clear and save each
 * reach it only once it exists. Saving writes this object first and then the child collection.
 */
namespace AlnoLix.Tree
{
    //File generated from ORM schema 'DataWarehouse' version '2010120901'
    using System;
    using System.Data;
    using System.Collections.Specialized;
    using ZalneZa.Common.Application;
    using AlnoLix.ServerAPI;
    using AlnoLix.ServerAPI.Database;
    using AlnoLix.Tools;

    /// <summary>
    /// ApplicationPlanningRolePermission is a DEFAULT object class.
    /// </summary>
    public class ApplicationPlanningRolePermission : DataObjectBase
    {
        #region CLASSMEMBER

        /// <summary>
        /// Returns the persistency class name
        /// </summary>
        internal const string CLASSNAME = "ApplicationPlanningRolePermission";
        /// <summary>
        /// Returns the persistency class name
        /// </summary>
        internal const string OBJECT_TYPE = "ProjectOrModelRolePermission";

        #region PERSISTENCY
        /// <summary>
        /// Stays false, matching the false returned by IsSsoMember below.
        /// </summary>
        internal const bool OBJECTGROUP_SSO = false;

        /// <summary>
        /// These names are the keys both RefreshMember and UpdateMember index by, so they must
        /// match the database columns.
        /// </summary>
        internal const String MEMBER_ID = "ID";
        internal const String MEMBER_IDROLE = "IDRole";
        internal const String MEMBER_IDPERMISSION = "IDPermission";

        #region initializing

        /// <summary>
        /// A new StringCollection is returned on every call, so changing it does not affect later
        /// calls.
        /// </summary>
        internal override StringCollection DataMembers()
        {
            return new StringCollection() { MEMBER_ID,
                                MEMBER_IDROLE,
                                MEMBER_IDPERMISSION
                              };
        }

        #endregion initializing
        #endregion PERSISTENCY

        #region Properties

        public static string Property_ID { get { return MEMBER_ID; } }
        public static string Property_IDRole { get { return MEMBER_IDROLE; } }
        public static string Property_IDPermission { get { return MEMBER_IDPERMISSION; } }
        #endregion Properties

        #region Declarations

        /// <summary>
        /// Created by Oid from m_ID on first read and reused after that.
        /// </summary>
        private ZalneZa.Common.ObjectId _id;

        System.Guid m_ID;
        System.Guid m_IDRole;
        System.Guid m_IDPermission;

        /// <summary>
        /// Child collection built by the ApplicationPlanningRoleRegisterredRolePermissions getter.
        /// RefreshCollections, FreeUnchangedLazyProperties and UpdateWithChildCollections use it
        /// only when it is not null, and Clear sets it back to null.
        /// </summary>
        ApplicationPlanningRegisterredRolePermissions m_RegisterredRolePermissions;

        #endregion Declarations

        #region ctor

        protected internal ApplicationPlanningRolePermission(DataCollectionBase<ApplicationPlanningRolePermission> Parent, bool ReadOnly)
            : base(Parent, ReadOnly)
        { }

        #endregion ctor
        #endregion CLASSMEMBER

        #region REPLACEDBASE
        #region identification

        /// <summary
        /// Returns the value of the identifying member
        /// </summary>
        public override System.Guid Identification()
        {
            return m_ID;
        }

        /// <summary
        /// Sets the value of the identifying member
        /// </summary>
        internal override void Identification(System.Guid ID)
        {
            // The key is replaced without CanChange or SetChanged, so the change is not flagged.
            m_ID = ID;
        }

        /// <summary>
        /// Returns persistency column which identifies the object
        /// </summary>
        internal override String IdentificationColumn()
        {
            return MEMBER_ID;
        }

        /// <summary>
        /// Identifies whether the object is an SSO member.
        /// </summary>
        internal override bool IsSsoMember()
        {
            return false;
        }

        /// <summary>
        /// Identifies whether the object can be nested by different parent types.
        /// </summary>
        internal override bool MultipleParentType()
        {
            return true;
        }

        /// <summary>
        /// Returns the identifying name
        /// </summary>
        /// <remarks>The identification method may not return a string, like when it is of datatype integer. Therefore a separate method is provided to request the assosiate name of the member which identifies this business object.</remarks>
        public override string IdentificationName()
        {
            // There is no name member, so an empty string is returned.
            return "";
        }


        #endregion identification
        #region General
        /// <summary>
        /// Returns object type
        /// </summary>
        public override string ObjectType()
        {
            return ApplicationPlanningRolePermission.OBJECT_TYPE;
        }

        /// <summary>
        /// static function ObjectName
        /// </summary>
        public static String ObjectName()
        {
            return ApplicationPlanningRolePermission.OBJECT_TYPE;
        }

        protected override void RefreshCollections()
        {
            if (this.ID != Guid.Empty)
            {
                // Only an existing child collection is refreshed. None is created here, and
                // nothing happens while ID is empty.
                if (m_RegisterredRolePermissions != null)
                    m_RegisterredRolePermissions.ForceRefresh();
            }
        }

        protected override bool MakeNameUnique()
        {
            return false;
        }

        protected internal override void Clear()
        {
            // base.Clear runs first. Then the role and permission keys are reset and the child
            // collection is dropped, so the next getter read rebuilds it. m_ID is private to this
            // class and stays unchanged.
            base.Clear();

            m_IDRole = Guid.Empty;

            m_IDPermission = Guid.Empty;

            m_RegisterredRolePermissions = null;
        }
        #endregion General


        /// <summary>
        /// Lazy loading is disabled
        /// </summary>
        /// <returns></returns>
        internal override bool SupportLazyLoading()
        { return false; }
        internal override void RefreshMember(System.Data.DataRow dr)
        {
            // All three columns are read as Guids through their string form. No column here has a
            // DBNull branch.
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());

            m_IDRole = DWConvertion.ToGuid(dr[MEMBER_IDROLE].ToString());

            m_IDPermission = DWConvertion.ToGuid(dr[MEMBER_IDPERMISSION].ToString());
        }
        /// <summary>
        /// Each field goes to its column's index in dt. A missing column makes IndexOf return -1,
        /// and the assignment then throws IndexOutOfRangeException.
        /// </summary>
        protected override void UpdateMember(System.Data.DataTable dt, ref object[] arr)
        {
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;

            arr[dt.Columns.IndexOf(MEMBER_IDROLE)] = m_IDRole;

            arr[dt.Columns.IndexOf(MEMBER_IDPERMISSION)] = m_IDPermission;
        }

        protected override void UpdateMemberFinished()
        {
        }

        protected override void LoadLazy(System.Data.DataRow dr, bool refresh)
        {
            if (!IsValid)
                return;
        }

        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
            // The child collection is unloaded only when recursive is true and the collection
            // already exists. It is passed true, so the unload continues below it.
            if (recursive)
            {
                if (m_RegisterredRolePermissions != null)
                    m_RegisterredRolePermissions.UnloadLazyProperties(true);
            }
        }

        #region Update
        /// <summary>
        /// Order: first this object is updated if it is valid and checked out or new. Then an
        /// existing child collection runs UpdateChilds with the same recursive and throwException
        /// values. A false from either step returns false at once. An invalid object returns true
        /// without touching the children.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            if (this.IsValid)
            {
                if (IsCheckedout || IsNew)
                {
                    if (!this.Update(throwException))
                        return false;
                }

                if (m_RegisterredRolePermissions != null && !m_RegisterredRolePermissions.UpdateChilds(recursive, throwException))
                    return false;
            }
            return true;
        }
        #endregion Update

        #region IDataObject support

        #region Unload/Reload

        #region Unload

        #endregion Unload

        #region Reload

        #endregion Reload
        #endregion Unload/Reload

        #endregion IDataObject support
        #endregion REPLACEDBASE

        #region Properties

        #region Get

        public System.Guid ID
        {

            get
            {
                // ID reads the field without OnAccess.
                return m_ID;
            }
        }

        public ZalneZa.Common.ObjectId Oid
        {
            get
            {
                // The ObjectId is created once, from the m_ID value at that moment.
                return _id ?? (_id = new ZalneZa.Common.ObjectId(m_ID));
            }
        }


        public ApplicationPlanningRolePermissionHistories History
        {
            get
            {
                // A new history collection is created through the factory on every read.
                ApplicationPlanningRolePermissionHistories ret = Root().Factory.CreateApplicationPlanningRolePermissionHistories(Root(), this);
                return ret;
            }
        }

        /// <summary>
        /// Description may contain up to 255 chars
        /// </summary>
        public System.Guid ApplicationPlanningRoleID
        {

            get
            {
                return m_IDRole;
            }
            // The internal setter writes m_IDRole directly, with no CanChange or SetChanged.
            internal set
            {
                m_IDRole = value;
            }
        }


        /// <summary>
        /// Description may contain up to 255 chars
        /// </summary>
        public ApplicationPlanningRole ApplicationPlanningRole
        {

            get
            {
                // Neither the role nor the permission getter calls OnAccess. The cache is tried
                // first; on a miss, a collection filtered on the upper-case Guid is loaded and
                // indexed by that Guid. An empty key throws EmptyMemberPropertyException.
                if (m_IDRole != System.Guid.Empty)
                {
                    ITreeBase elem = Root().Cache.GetObject(m_IDRole);
                    if (elem is ApplicationPlanningRole)
                        return (ApplicationPlanningRole)elem;

                    ApplicationPlanningRoles col = Root().Factory.CreateApplicationPlanningRoles(null, IsReadOnly);
                    col.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDRole.ToString().ToUpper() + "'");
                    return col[m_IDRole];
                }
                throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ApplicationPlanningRole");
            }
            set
            {
                // OnAccess runs here only when the root's AllowSetterToRefreshMember is true.
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (CanChange(true))
                {
                    // A null role throws DWCoreEmptyArgumentException, and a role from another
                    // root throws InconsistentMemberPropertyException. Both happen before
                    // SetChanged, so the key changes only for a non-null role of the same root.
                    if (value != null)
                    {
                        if (Root() == value.Root())
                        {
                            m_IDRole = value.Identification();
                        }
                        else
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
                    }
                    else
                        throw new DWCoreEmptyArgumentException("ApplicationPlanningRole");

                    SetChanged();
                }
            }
        }


        /// <summary>
        /// Description may contain up to 255 chars
        /// </summary>
        public System.Guid PermissionID
        {

            get
            {
                return m_IDPermission;
            }
            // Like the role key, this internal setter bypasses CanChange and SetChanged.
            internal set
            {
                m_IDPermission = value;
            }
        }


        /// <summary>
        /// Description may contain up to 255 chars
        /// </summary>
        public Permission Permission
        {

            get
            {
                if (m_IDPermission != System.Guid.Empty)
                {
                    ITreeBase elem = Root().Cache.GetObject(m_IDPermission);
                    if (elem is Permission)
                        return (Permission)elem;

                    Permissions col = Root().Factory.CreatePermissions(null, IsReadOnly);
                    col.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDPermission.ToString().ToUpper() + "'");
                    return col[m_IDPermission];
                }
                throw new EmptyMemberPropertyException(ObjectType(), Identification(), "Permission");
            }
            set
            {
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (CanChange(true))
                {
                    // Same checks as the role setter: null throws DWCoreEmptyArgumentException,
                    // and a Permission from a different root throws
                    // InconsistentMemberPropertyException.
                    if (value != null)
                    {
                        if (Root() == value.Root())
                        {
                            m_IDPermission = value.Identification();
                        }
                        else
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
                    }
                    else
                        throw new DWCoreEmptyArgumentException("Permission");

                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Returns the collection of registered role permissions belonging to this role permission.
        /// </summary>
        public ApplicationPlanningRegisterredRolePermissions ApplicationPlanningRoleRegisterredRolePermissions
        {
            get
            {
                // The collection is built once, and only when this object's ID is not empty.
                // Before that the getter returns null. The where clause filters IDRolePerm by the
                // upper-case ID. The second Init argument is !IsNew, so a new object passes false.
                if (m_RegisterredRolePermissions == null && Identification() != System.Guid.Empty)
                {
                    m_RegisterredRolePermissions = Root().Factory.CreateApplicationPlanningRegisterredRolePermissions(this, IsReadOnly);
                    m_RegisterredRolePermissions.Init(DataObjectBase.WC_PREFIX + "IDRolePerm='" + Identification().ToString().ToUpper() + "'", !this.IsNew);
                }
                return m_RegisterredRolePermissions;
            }
        }


        #endregion Get

        #endregion Properties
    }
}
