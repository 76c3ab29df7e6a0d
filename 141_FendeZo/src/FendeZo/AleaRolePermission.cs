using System;
using System.Runtime.Remoting;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Data;
using System.Data.Odbc;
using System.Data.OleDb;

using AlnoLix.Tools.Log;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;

namespace FendeZo
{
    /// <summary>
    /// Map of project/model role to permission.
    /// </summary>
    [Guid("F4D88C9A-CBBD-477d-90E0-F70B85A0C1FE"),
    Description("Map of project/model role to permission"),
    ClassInterface(ClassInterfaceType.AutoDual), ComVisible(true)]
    public class AleaRolePermission : DataObjectBase
    {
        // ----------------------------------------------------------
        // --- constructor
        // ----------------------------------------------------------
        #region constructor
        /// <summary>
        /// Constructor of the AleaRolePermission class.
        /// </summary>
        /// <param name="Parent">The parenting data object (for bottom-up referencing)</param>
        /// <param name="ReadOnly">If ReadOnly is true the object is read-only and cannot delete itself</param>
        protected internal AleaRolePermission(DataCollectionBase Parent, Boolean ReadOnly) : base(Parent, ReadOnly)
        {
        }
        #endregion
        // ----------------------------------------------------------
        // --- internals
        // ----------------------------------------------------------
        #region internals
        internal const string OBJECT_TYPE = "ProjectOrModelRolePermission";
        internal const Boolean OBJECTGROUP_SSO = false; // stored in the SSO infrastructure

        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDROLE = "IDRole";
        internal const string MEMBER_IDPERMISSION = "IDPermission";

        private Guid m_ID;
        private Guid m_IDRole;
        private Guid m_IDPermission;

        /// <summary>
        /// Child collection created lazily by the AleaRegisterredRolePermissions getter. It is
        /// dropped by Clear, refreshed by RefreshCollections and written by
        /// UpdateWithChildCollections.
        /// </summary>
        private AleaRegisterredRolePermissions m_RegisterredRolePermissions;
        #endregion
        #region virtual interface for the specific data type
        /// <summary>
        /// Description in the base class
        /// </summary>
        [ComVisible(false)]
        public override Guid Identification()
        {
            return m_ID;
        }
        /// <summary>
        /// Description in the base class
        /// </summary>
        internal override void Identification(System.Guid ID)
        {
            m_ID = ID;
        }
        /// <summary>
        /// Description in the base class
        /// </summary>
        internal override String IdentificationColumn()
        {
            return MEMBER_ID;
        }
        /// <summary>
        /// Description in the base class
        /// </summary>
        internal override Boolean IsSsoMember()
        {
            return false;
        }
        /// <summary>
        /// Description in the base class
        /// </summary>
        internal override Boolean MultipleParentType()
        {
            return true;
        }
        /// <summary>
        /// Description in the base class
        /// </summary>
        [ComVisible(false)]
        public override String IdentificationName()
        {
            return String.Empty;
        }
        /// <summary>
        /// Description in the base class
        /// </summary>
        [ComVisible(false)]
        public override String ObjectType()
        {
            return OBJECT_TYPE;
        }
        /// <summary>
        /// A static function to return the object type
        /// </summary>
        /// <returns></returns>
        [ComVisible(false)]
        public static String ObjectName()
        {
            return OBJECT_TYPE;
        }
        /// <summary>
        /// Refresh all collections
        /// </summary>
        protected override void RefreshCollections()
        {
            // An object with the empty ID has no stored children to refresh.
            if (ID == Guid.Empty.ToString()) return;

            // Only a child collection that was already loaded is refreshed. One never accessed is
            // loaded fresh on its first read.
            if (m_RegisterredRolePermissions != null)
            {
                m_RegisterredRolePermissions.ForceRefresh();
            }
        }
        /// <summary>
        /// Auto-generate a unique string id
        /// </summary>
        /// <returns>true - if the object has been created successfully</returns>
        protected override Boolean MakeNameUnique()
        {
            return false;
        }
        /// <summary>
        /// Clears the current member data
        /// </summary>
        protected internal override void Clear()
        {
            base.Clear();
            // clear member attributes of the current member
            m_IDRole = Guid.Empty;
            m_IDPermission = Guid.Empty;

            // Dropping the cached collection makes the next getter call reload it for whatever
            // data the object holds then.
            m_RegisterredRolePermissions = null;

        }
        /// <summary>
        /// Copy data from the underlaying datatable referenceset (readonly)
        /// </summary>
        /// <param name="dr">source datarow section</param>
        internal override void RefreshMember(DataRow dr)
        {
            // Values are read through their string form. A DBNull cell becomes an empty string
            // before ToGuid converts it.
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            m_IDRole = DWConvertion.ToGuid(dr[MEMBER_IDROLE].ToString());
            m_IDPermission = DWConvertion.ToGuid(dr[MEMBER_IDPERMISSION].ToString());
        }
        /// <summary>
        /// Write the properties of the member to the databse (if IsCheckedout() or IsNew())
        /// </summary>
        /// <param name="dt">database table reference</param>
        /// <param name="arr">array of database columns (must be added as needed), make sure the array holds
        /// the right number of properties</param>
        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            // Lazy state is loaded before the row array is filled. The child collection is not
            // part of this row.
            if (!LazyLoaded())
            {
                LoadLazyProperties(true);
            }
            // IndexOf returns -1 for a missing column, and writing arr[-1] throws. The table must
            // contain ID, IDRole and IDPermission.
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDROLE)] = m_IDRole;
            arr[dt.Columns.IndexOf(MEMBER_IDPERMISSION)] = m_IDPermission;
        }
        /// <summary>
        /// Lazy access the properties which are not normally copied (because there is a performace downside)
        /// </summary>
        /// <param name="dr">a datarow which is used to lazy access the properties. The datarow is obtained
        /// from a database cursor</param>
        /// <param name="refresh">refresh or create cached properties</param>
        protected override void LoadLazy(DataRow dr, Boolean refresh)
        {
            if (!IsValid) return;
        }
        /// <summary>
        /// Update all childs (if not null)
        /// </summary>
        /// <param name="recursive">recursively update all childs. This flag is recognized from each child</param>
        /// <param name="throwException">throw an exception on error</param>
        /// <returns>true - if no rows have been blocked during update</returns>
        internal override Boolean UpdateWithChildCollections(Boolean recursive, Boolean throwException)
        {
            if (IsValid)
            {
                // This object's own row is written first. If that fails, the children are not
                // attempted and false is returned.
                if (IsCheckedout || IsNew)
                {
                    if (!Update(throwException))
                    {
                        return false;
                    }
                }

                // Children are written even when this object itself is unchanged. A collection
                // that was never loaded is skipped, so only accessed children can be saved.
                if (m_RegisterredRolePermissions != null)
                {
                    // The recursive flag is passed on unchanged, and each child decides whether to
                    // go deeper.
                    if (!m_RegisterredRolePermissions.UpdateChilds(recursive, throwException))
                    {
                        return false;
                    }
                }

            }
            return true;
        }
        #endregion
        // ----------------------------------------------------------
        // --- access members
        // ----------------------------------------------------------
        #region access operations
        /// <summary>
        /// read-only ID of the data object
        /// </summary>
        [DispId(50000)]
        [Description("read-only ID of the data object")]
        public String ID
        {
            get
            {
                return m_ID.ToString();
            }
        }
        /// <summary>
        /// Returns the parent object.
        /// </summary>
        [DispId(50001)]
        [Description("Returns the parent object.")]
        public AleaRolePermissions Parent
        {
            get
            {
                OnAccess();
                // Throws InvalidCastException if the parent is some other collection type, and
                // returns null when there is no parent.
                return (AleaRolePermissions)(object)m_Parent;
            }
        }
        /// <summary>
        /// return the AleaRolePermissionHistories collection
        /// </summary>
        [DispId(50002)]
        [Description("return the AleaRolePermissionHistories collection")]
        public AleaRolePermissionHistories History
        {
            get
            {
                try
                {
                    // A new history collection is created and initialized on every access. It is
                    // not cached.
                    AleaRolePermissionHistories history = new AleaRolePermissionHistories(Root);
                    history.Init(this);
                    return history;
                }
                catch (Exception exc)
                {
                    throw new COMTreeException(exc);
                }
            }
        }
        /// <summary>
        /// Referenced ID of the application or model role
        /// </summary>
        [DispId(110)]
        [Description("Referenced ID of the application or model role")]
        public AleaRole AleaRole
        {
            get
            {
                try
                {
                    if (m_IDRole != Guid.Empty)
                    {
                        // Each read builds a fresh, parentless collection filtered on the
                        // uppercase Guid, so the returned role is not tied to this object and is
                        // not cached.
                        AleaRoles coll = Root.Factory.CreateAleaRoles(null, IsReadOnly);
                        coll.Init(WC_PREFIX + "ID='" + m_IDRole.ToString().ToUpper() + "'");
                        return coll.ItemByGuid(m_IDRole);
                    }
                    // An unset role reference throws EmptyMemberPropertyException rather than
                    // returning null.
                    throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "AleaRole");
                }
                catch (Exception exc)
                {
                    throw new COMTreeException(exc);
                }
            }
            set
            {
                try
                {
                    // When CanChange returns false, the assignment is dropped without an error.
                    // Null or a role from another Root throws instead.
                    if (CanChange(true))
                    {
                        if (value != null)
                        {
                            if (this.Root == value.Root)
                            {
                                m_IDRole = value.Identification();
                            }
                            else
                            {
                                throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), this.Root.CosID, value.Root.CosID);
                            }
                        }
                        else
                        {
                            throw new AlnoLix.Tools.DWCoreEmptyArgumentException("AleaRole");
                        }
                        // Reached only after a successful assignment, so a rejected value leaves
                        // the changed state as it was.
                        SetChanged();
                    }
                }
                catch (Exception exc)
                {
                    throw new COMTreeException(exc);
                }
            }
        }
        /// <summary>
        /// Referenced ID of the permission
        /// </summary>
        [DispId(120)]
        [Description("Referenced ID of the permission")]
        public Permission Permission
        {
            get
            {
                try
                {
                    if (m_IDPermission != Guid.Empty)
                    {
                        // Same lookup rules as AleaRole: a fresh filtered collection on each read,
                        // and an exception when the ID is empty or the row is not found.
                        Permissions coll = Root.Factory.CreatePermissions(null, IsReadOnly);
                        coll.Init(WC_PREFIX + "ID='" + m_IDPermission.ToString().ToUpper() + "'");
                        return coll.ItemByGuid(m_IDPermission);
                    }
                    throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "Permission");
                }
                catch (Exception exc)
                {
                    throw new COMTreeException(exc);
                }
            }
            set
            {
                try
                {
                    // As in the AleaRole setter, a false CanChange leaves the reference unchanged,
                    // and null or a foreign root throws.
                    if (CanChange(true))
                    {
                        if (value != null)
                        {
                            if (this.Root == value.Root)
                            {
                                m_IDPermission = value.Identification();
                            }
                            else
                            {
                                throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), this.Root.CosID, value.Root.CosID);
                            }
                        }
                        else
                        {
                            throw new AlnoLix.Tools.DWCoreEmptyArgumentException("Permission");
                        }
                        SetChanged();
                    }
                }
                catch (Exception exc)
                {
                    throw new COMTreeException(exc);
                }
            }
        }
        /// <summary>
        /// Returns the main AleaRegisterredRolePermissions collection.
        /// </summary>
        [DispId(118300)]
        [Description("Returns the main AleaRegisterredRolePermissions collection.")]
        public AleaRegisterredRolePermissions AleaRegisterredRolePermissions
        {
            get
            {
                try
                {
                    // Created once and reused until Clear drops it. RefreshCollections reloads it
                    // in place.
                    if (m_RegisterredRolePermissions == null)
                    {
                        // With an empty ID the getter returns null and caches nothing, so a later
                        // read tries again.
                        if (this.Identification() != Guid.Empty)
                        {
                            m_RegisterredRolePermissions = Root.Factory.CreateAleaRegisterredRolePermissions(this, IsReadOnly);
                            // This object is the parent of the collection, which holds rows whose
                            // IDRolePerm equals this object's ID in uppercase, such as
                            // IDRolePerm='1B4E28BA-2FA1-11D2-883F-0016D3CCA427'.
                            m_RegisterredRolePermissions.Init(WC_PREFIX + "IDRolePerm='" + Identification().ToString().ToUpper() + "'");
                        }
                    }
                    return m_RegisterredRolePermissions;
                }
                catch (Exception exc)
                {
                    throw new COMTreeException(exc);
                }
            }
        }
        #endregion
    }
}
