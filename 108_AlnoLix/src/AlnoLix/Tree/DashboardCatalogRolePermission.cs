/*
 * Represents one row that links a role ID to a permission ID as a data object in the tree, backed
 * by a table with the columns ID, IDRole and IDPermission. RefreshMember copies a loaded row into
 * the three Guid fields, and UpdateMember writes them back by column name. The
 * DashboardCatalogRole and Permission properties turn the stored IDs into objects, first through
 * the root's cache and otherwise through a collection filtered to that ID. A child collection of
 * registered role permissions is built on first access and then takes part in the refresh, unload
 * and update cascades. Nothing is lazy-loaded, so every field comes from the row at once.
 */
using System;
using System.Data;
using System.Collections.Specialized;
using ZalneZa.Common.Application;
using AlnoLix.Tools;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree
{
	public class DashboardCatalogRolePermission : DataObjectBase
	{
		/// <summary>
		/// The nice className of the class
		/// </summary>
		internal const string CLASSNAME = "DashboardCatalogRolePermission";
		
		
		/// <summary>
		/// The name of the object exposed to outside
		/// </summary>
		internal const string OBJECT_TYPE = "ProjectOrModelRolePermission";
		
		/// <summary>
		/// The equivalent of the old ItemType, now only relevant for communication with non-upgraded components
		/// </summary>
		internal const bool OBJECTGROUP_SSO = false;


        /// <summary>
        /// Column names in the backing table; DataMembers, RefreshMember and UpdateMember all reach
        /// row cells through these strings, so renaming one changes which column is read and
        /// written.
        /// </summary>
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDROLE = "IDRole";
        internal const string MEMBER_IDPERMISSION = "IDPermission";

        /// <summary>
        /// Cache for the Oid property, created from m_ID on first read and reused afterward.
        /// </summary>
        private ZalneZa.Common.ObjectId _id;
        private System.Guid m_ID = System.Guid.Empty; // Explicite 00000000-0000-0000-0000-000000000000
        private System.Guid m_IDRole = System.Guid.Empty;
        private System.Guid m_IDPermission = System.Guid.Empty;

        /// <summary>
        /// Child collection created on first read of
        /// DashboardCatalogRoleRegisterredRolePermissions; while it is null, the refresh, unload
        /// and update cascades skip it.
        /// </summary>
        private DashboardCatalogRegisterredRolePermissions m_RegisterredRolePermissions = null;

        /// <summary>
        /// Returns a new collection on each call, listing the three column names in the order ID,
        /// IDRole, IDPermission.
        /// </summary>
        internal override StringCollection DataMembers()
        {
            StringCollection tmpcoll = new StringCollection();
            tmpcoll.Add(MEMBER_ID);
            tmpcoll.Add(MEMBER_IDROLE);
            tmpcoll.Add(MEMBER_IDPERMISSION);
            return tmpcoll;
        }

        /// <summary>
        /// Property Name for Code Based Access
        /// </summary>
        public static string Property_ID
        {
            get { return MEMBER_ID; }
        }
        /// <summary>
        /// Property Name for Code Based Access
        /// </summary>
        public static string Property_IDRole
        {
            get { return MEMBER_IDROLE; }
        }
        /// <summary>
        /// Property Name for Code Based Access
        /// </summary>
        public static string Property_IDPermission
        {
            get { return MEMBER_IDPERMISSION; }
        }



        /// <summary>
        /// Only the base constructor runs; the Guid fields keep Guid.Empty until RefreshMember or
        /// Identification(Guid) sets them.
        /// </summary>
        protected internal DashboardCatalogRolePermission(DataCollectionBase<DashboardCatalogRolePermission> Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
		{ }

        /// <summary>
        /// Object ID = Primary Key (internal)
        /// </summary>
        public override Guid Identification()
        {
            return m_ID;
        }

        internal override void Identification(Guid ID)
        {
            m_ID = ID;
        }

        internal override string IdentificationColumn() { return MEMBER_ID; }
        internal override bool IsSsoMember() { return false; }
        internal override bool MultipleParentType() { return true; }

        public override string IdentificationName() { return ""; }
        /// <summary>
        /// ObjectType and ObjectName return OBJECT_TYPE, which is not the same string as CLASSNAME,
        /// so comparisons by object type must use OBJECT_TYPE.
        /// </summary>
        public override string ObjectType() { return OBJECT_TYPE; }
        public static string ObjectName() { return OBJECT_TYPE; }

        /// <summary>
        /// is called after object refresh to refresh associated collections
        /// </summary>
        protected override void RefreshCollections()
        {
            /// Invalid object; Do not refresh
            if (ID == System.Guid.Empty)
                return;

            // The child collection is refreshed only if it was already built; an empty ID returns
            // earlier, so an object with no key refreshes nothing.
            if (m_RegisterredRolePermissions != null)
                m_RegisterredRolePermissions.ForceRefresh();
        }

        /// <summary>
        /// Normalize method for global unique object names.
        /// </summary>
        /// <returns></returns>
        protected override bool MakeNameUnique()
        {
            // Always false: IdentificationName returns an empty string, so there is no name to
            // make unique.
            return false;
        }

        /// <summary>
        /// resets all object properties to the initial values
        /// </summary>
        protected internal override void Clear()
        {
            // Base state is reset first; the two reference IDs then go back to Guid.Empty, while
            // m_ID is not touched by this override.
            base.Clear();

            m_IDRole = System.Guid.Empty;
            m_IDPermission = System.Guid.Empty;

            // Dropping the reference means the next read of
            // DashboardCatalogRoleRegisterredRolePermissions creates and initializes a fresh
            // collection for the current ID.
            m_RegisterredRolePermissions = null;
        }

        #region Lazy Loading
        /// <summary>
        /// Returns false, so every member is filled directly by RefreshMember and LoadLazy has
        /// nothing to load.
        /// </summary>
        internal override bool SupportLazyLoading()	{ return false; }

        // called after datatable row is loaded
        internal override void RefreshMember(DataRow dr)
        {
            // Each cell is turned to text before DWConvertion.ToGuid parses it, so the column may
            // hold a Guid or its string form.
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            m_IDRole = DWConvertion.ToGuid(dr[MEMBER_IDROLE].ToString());
            m_IDPermission = DWConvertion.ToGuid(dr[MEMBER_IDPERMISSION].ToString());
        }

        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            // Each value goes to the slot whose index matches its column name in dt;
            // DataColumnCollection.IndexOf returns -1 for a missing name, and writing arr[-1]
            // throws IndexOutOfRangeException, so dt must contain all three columns.
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDROLE)] = m_IDRole;
            arr[dt.Columns.IndexOf(MEMBER_IDPERMISSION)] = m_IDPermission;
        }

        /// <summary>
        /// Empty because this type keeps no per-property change flags that need resetting after a
        /// write.
        /// </summary>
        protected override void UpdateMemberFinished()
        {
        }

        protected override void LoadLazy(DataRow dr, bool refresh)
        {
            if (IsValid)
            {
            }
        }

        /// <summary>
        /// Only the child collection holds unloadable data here; it is unloaded only when recursive
        /// is true, and true is passed on so its members unload their own children.
        /// </summary>
        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
            // free member Properties
            if (recursive && m_RegisterredRolePermissions != null)
                m_RegisterredRolePermissions.UnloadLazyProperties(true);
        }
        #endregion Lazy Loading

        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            // An invalid object reports success without writing anything.
            if (IsValid)
            {
                // Only checked-out or new objects are written; an unchanged object skips its own
                // Update but still cascades to the child collection below.
                if (IsCheckedout || IsNew)
                {
                    if (!Update(throwException)) return false;
                }

                // The cascade runs only when the collection was built, and a false result from it
                // makes the whole call return false.
                if (m_RegisterredRolePermissions != null &&
                    m_RegisterredRolePermissions.UpdateChilds(recursive, throwException) == false)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Object ID = Primary Key
        /// </summary>
        public System.Guid ID
        {
            get { return m_ID; }
        }

        /// <summary>
        /// generate a obj id (singleton)
        /// </summary>

        public ZalneZa.Common.ObjectId Oid
        {
            get
            {
                return _id ?? (_id = new ZalneZa.Common.ObjectId(m_ID));
            }
        }

        ///<summary>
        /// Generate the history object for the DashboardCatalogRolePermission object
        ///</summary>
        public DashboardCatalogRolePermissionHistories History
        {
            get
            {
                // The factory builds a new histories object on every read and nothing is cached
                // here, so each read returns a different instance.
                DashboardCatalogRolePermissionHistories histories = Root().Factory.CreateDashboardCatalogRolePermissionHistories(Root(), this);
                return histories;
            }
        }

        /// <summary>
        /// Raw key of the linked role; the internal setter assigns it without the CanChange check
        /// or SetChanged call that the DashboardCatalogRole setter performs.
        /// </summary>
        public System.Guid DashboardCatalogRoleID
        {
            get { return m_IDRole; }
            // Nice Class Type Property for Inverse and non UID Master Keys
            internal set
            {
                m_IDRole = value;
            }
        }

        /// <summary>
        /// Nice Class Type Property
        /// </summary>
        /// <remarks>Class 'DashboardCatalogRole'</remarks>
        public DashboardCatalogRole DashboardCatalogRole
        {
            get
            {
                // An empty key throws EmptyMemberPropertyException instead of returning null.
                if (m_IDRole != Guid.Empty)
                {
                    // The root's cache is tried first; if it holds no DashboardCatalogRole under
                    // this ID, a parentless collection filtered to that ID is loaded and indexed
                    // by the ID.
                    ITreeBase tmpobj = Root().Cache.GetObject(m_IDRole);
                    if (tmpobj is DashboardCatalogRole)
                        return (DashboardCatalogRole)tmpobj;
                    else
                    {
                        // ParentOrUndefined
                        DashboardCatalogRoles tmpcollection = Root().Factory.CreateDashboardCatalogRoles(null, IsReadOnly);
                        // The filter compares ID with the Guid's text in upper case, so a key with
                        // lower-case hex digits is sent with the same digits upper-cased.
                        tmpcollection.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDRole.ToString().ToUpper() + "'");
                        return tmpcollection[m_IDRole];
                    }
                }
                throw new EmptyMemberPropertyException(ObjectType(), Identification(), "DashboardCatalogRole");
            }
            set
            {
                // When the root allows it, OnAccess runs before the change so the object's state
                // is current first.
                if (Root().AllowSetterToRefreshMember) OnAccess();
                // The key is stored only when CanChange(true) returns true; a null value throws
                // DWCoreEmptyArgumentException and an object from another root throws
                // InconsistentMemberPropertyException, both before SetChanged.
                if (CanChange(true))
                {
                    if (value != null)
                    {
                        // Only the referenced object's Identification is kept, not the object, so
                        // the getter looks it up again on each read.
                        if (this.Root() == value.Root())
                            m_IDRole = value.Identification();
                        else
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), this.Root().CosID, value.Root().CosID);
                    }
                    else
                        throw new DWCoreEmptyArgumentException("DashboardCatalogRole");
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Raw key of the linked permission; like DashboardCatalogRoleID, its internal setter
        /// bypasses CanChange and SetChanged.
        /// </summary>
        public System.Guid PermissionID
        {
            get { return m_IDPermission; }
            // Nice Class Type Property for Inverse and non UID Master Keys
            internal set
            {
                m_IDPermission = value;
            }
        }

        /// <summary>
        /// Nice Class Type Property
        /// </summary>
        /// <remarks>Class 'Permission'</remarks>
        public Permission Permission
        {
            get
            {
                // Same lookup order as DashboardCatalogRole: an empty key throws, then the cache
                // is tried, then a collection filtered to this ID.
                if (m_IDPermission != Guid.Empty)
                {
                    ITreeBase tmpobj = Root().Cache.GetObject(m_IDPermission);
                    if (tmpobj is Permission)
                        return (Permission)tmpobj;
                    else
                    {
                        // ParentOrUndefined
                        Permissions tmpcollection = Root().Factory.CreatePermissions(null, IsReadOnly);
                        tmpcollection.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDPermission.ToString().ToUpper() + "'");
                        return tmpcollection[m_IDPermission];
                    }
                }
                throw new EmptyMemberPropertyException(ObjectType(), Identification(), "Permission");
            }
            set
            {
                // Same checks as the DashboardCatalogRole setter: null and cross-root values
                // throw, and the key is stored only when CanChange(true) allows it.
                if (Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange(true))
                {
                    if (value != null)
                    {
                        if (this.Root() == value.Root())
                            m_IDPermission = value.Identification();
                        else
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), this.Root().CosID, value.Root().CosID);
                    }
                    else
                        throw new DWCoreEmptyArgumentException("Permission");
                    SetChanged();
                }
            }
        }

        ///<summary>
        /// access to collection RegisterredRolePermissions
        ///</summary>
        /// <remarks>Class 'DashboardCatalogRegisterredRolePermissions'</remarks>
        public DashboardCatalogRegisterredRolePermissions DashboardCatalogRoleRegisterredRolePermissions
        {
            get
            {
                // new member collection -> refresh collections manually
                if (m_RegisterredRolePermissions == null && Identification() != System.Guid.Empty)
                {
                    // Built once, and only for an object with a non-empty ID; with an empty ID the
                    // getter returns null and tries again on the next read.
                    m_RegisterredRolePermissions = 
                        Root().Factory.CreateDashboardCatalogRegisterredRolePermissions(this, IsReadOnly);
                    // The collection is filtered on its IDRolePerm column equal to this object's
                    // upper-case ID, and !IsNew is passed as the second argument, so an object not
                    // yet saved passes false.
                    m_RegisterredRolePermissions.Init(WC_PREFIX + "IDRolePerm='" + 
                        Identification().ToString().ToUpper() + "'", !IsNew);
                }
                return m_RegisterredRolePermissions;
            }
        }
    }	// end of DashboardCatalogRolePermission 
}	// endof namespace AlnoLix.Tree 
