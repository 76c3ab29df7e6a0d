/*
 * Represents one link between a repository role and a permission, holding its own Guid and the
 * Guids of the two linked objects. The row's three Guid columns are read in RefreshMember and
 * written back in UpdateMember. Each read of the RepositoryRole and Permission getters looks up
 * the linked object again by building a filtered collection through Root.Factory. Their setters
 * accept only objects under the same Root and then mark this object changed. The
 * RegisterredRolePermissions child collection is built on first access and cached; Clear drops it,
 * RefreshCollections reloads it, and UpdateWithChildCollections saves it after this object.
 */
using System;
using System.Data;
using System.ComponentModel;

using AlnoLix.Tools;
using System.Runtime.InteropServices;

namespace FendeZo
{
    /// <summary>
    /// Map of repository role to permission
    /// </summary>
    [Guid("b4ee9f80-3d5d-471e-992b-ffcde867b1c7"), ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual), Description("Map of repository role to permission")]
    public class RepositoryRolePermission : DataObjectBase
    {

        /// <summary>
        /// ObjectType and ObjectName both return this text, and the exceptions thrown by the
        /// property getters and setters include it.
        /// </summary>
        internal const string OBJECT_TYPE = "RepositoryRolePermission";
        /// <summary>
        /// IsSsoMember returns this constant, so this type never reports itself as an SSO member.
        /// </summary>
        internal const bool OBJECTGROUP_SSO = false;

        #region MembersNames

        /// <summary>
        /// Column names shared by RefreshMember, UpdateMember and IdentificationColumn. The lookup
        /// filters also use MEMBER_ID as the key column of the RepositoryRoles and Permissions
        /// tables.
        /// </summary>
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDREPOSITORYROLE = "IDRepositoryRole";
        internal const string MEMBER_IDPERMISSION = "IDPermission";

        #endregion MembersNames

        #region Members

        private System.Guid m_ID;
        private System.Guid m_IDRepositoryRole;
        private System.Guid m_IDPermission;

        /// <summary>
        /// Cached child collection. It stays null until the RegisterredRolePermissions getter runs
        /// for an object with a non-empty ID, and Clear sets it back to null.
        /// </summary>
        private RegisterredRolePermissions m_RegisterredRolePermissions;

        #endregion Members

        /// <summary>
        /// Create an object instance of a RepositoryRolePermission. This method is compatible with class factory method.
        /// </summary>
        protected internal RepositoryRolePermission(DataCollectionBase Parent, bool ReadOnly)
            : base(Parent, ReadOnly)
        {
        }

        #region IdentificationProcedures

        /// <summary>
        /// read-only ID of the data object
        /// </summary>
        [ComVisible(false)]
        public override Guid Identification()
        {
            return m_ID;
        }

        /// <summary>
        /// Sets the Guid that the ID property returns as a string.
        /// </summary>
        internal override void Identification(Guid ID)
        {
            m_ID = ID;
        }

        #endregion IdentificationProcedures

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

        #region ExternalUtility

        /// <summary>
        /// Returns empty string, because RepositoryRolePermission has no name.
        /// </summary>
        [ComVisible(false)]
        public override string IdentificationName()
        {
            return string.Empty;
        }

        /// <summary>
        /// Return the object type as a Text. (DataObjectBase interface)
        /// </summary>
        [ComVisible(false)]
        public override string ObjectType()
        {
            return OBJECT_TYPE;
        }

        [ComVisible(false)]
        public static string ObjectName()
        {
            return OBJECT_TYPE;
        }

        #endregion ExternalUtility

        #region OverridingBaseFunctionality

        protected override void RefreshCollections()
        {
            // ID is compared in its string form, so an object whose Guid is still Guid.Empty has
            // no children to refresh and returns at once.
            if (this.ID == Guid.Empty.ToString())
                return;

            // Only a collection that is already loaded is refreshed. If none is cached, the next
            // getter call builds a fresh one anyway.
            if (m_RegisterredRolePermissions != null)
                m_RegisterredRolePermissions.ForceRefresh();
        }
        /// <summary>
        /// This object has no name, so there is nothing to make unique.
        /// </summary>
        protected override bool MakeNameUnique()
        {
            return false;
        }
        protected internal override void Clear()
        {
            base.Clear();

            // With the references reset to Guid.Empty, the RepositoryRole and Permission getters
            // throw until new values are set. Dropping the cache makes the next access rebuild the
            // child collection.
            m_IDRepositoryRole = Guid.Empty;
            m_IDPermission = Guid.Empty;
            m_RegisterredRolePermissions = null;
        }

        #endregion OverridingBaseFunctionality

        #region StorageProcedures

        internal override void RefreshMember(DataRow dr)
        {
            // Each column is read through ToString and converted with DWConvertion.ToGuid, so the
            // row must have columns with exactly these names.
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            m_IDRepositoryRole = DWConvertion.ToGuid(dr[MEMBER_IDREPOSITORYROLE].ToString());
            m_IDPermission = DWConvertion.ToGuid(dr[MEMBER_IDPERMISSION].ToString());
        }

        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            // Lazy properties are loaded before the values are copied, so that everything is
            // present when the row is built.
            if (!LazyLoaded())
                LoadLazyProperties(true);

            // Each value goes to the slot found by column name, so arr follows the table's column
            // order rather than the order of these lines.
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDREPOSITORYROLE)] = m_IDRepositoryRole;
            arr[dt.Columns.IndexOf(MEMBER_IDPERMISSION)] = m_IDPermission;
        }

        protected override void LoadLazy(DataRow dr, bool refresh)
        {
            if (IsValid)
            { }

            return;
        }

        #endregion StorageProcedures

        #region Manipulation

        /// <summary>
        /// Called on derived class only.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            // An object that is not valid saves nothing and still reports success.
            if (IsValid)
            {
                // Only new or checked-out objects are written. If that write fails, false is
                // returned before any child is touched.
                if (IsCheckedout || IsNew)
                    if (!Update(throwException))
                        return false;

                // A child collection that was never loaded counts as success. Otherwise the result
                // of its UpdateChilds call decides the outcome.
                if (recursive)
                    if (!(m_RegisterredRolePermissions == null || m_RegisterredRolePermissions.UpdateChilds(recursive, throwException)))
                        return false;
            }

            return true;
        }

        #endregion Manipulation

        /// <summary>
        /// read-only ID of the data object
        /// </summary>
        [DispId(50000), Description("read-only ID of the data object")]
        public string ID
        {
            get
            { return m_ID.ToString(); }
        }


        /// <summary>
        /// Returns the parent object.
        /// </summary>
        [DispId(50001), Description("Returns the parent object.")]
        public new RepositoryRolePermissions Parent
        {
            get
            {
                // OnAccess runs before the stored parent is cast to the typed collection and
                // returned.
                OnAccess();
                return (RepositoryRolePermissions)m_Parent;
            }
        }

        /// <summary>
        /// return the RepositoryRolePermissionHistories collection
        /// </summary>
        [DispId(50002), Description("return the RepositoryRolePermissionHistories collection")]
        public RepositoryRolePermissionHistories History
        {
            get
            {
                try
                {
                    // A new history collection is built and initialised for this object on every
                    // read; nothing is cached.
                    RepositoryRolePermissionHistories Histories = new RepositoryRolePermissionHistories(this.Root);
                    Histories.Init(this);
                    return Histories;
                }
                catch (Exception ex)
                { throw new COMTreeException(ex); }
            }
        }


        /// <summary>
        /// Referenced ID of repository role
        /// </summary>
        [DispId(110), Description("Referenced ID of repository role")]
        public RepositoryRole RepositoryRole
        {
            get
            {
                try
                {
                    // For a stored Guid g, the filter becomes WC_PREFIX + "ID='" + the uppercase
                    // text of g + "'", and ItemByGuid(g) picks the match. An empty Guid throws
                    // EmptyMemberPropertyException, which the catch wraps in COMTreeException.
                    if (m_IDRepositoryRole != Guid.Empty)
                    {
                        // The lookup list has no parent and copies this object's read-only flag.
                        RepositoryRoles list = Root.Factory.CreateRepositoryRoles(null, IsReadOnly);
                        list.Init(WC_PREFIX + MEMBER_ID + "='" + m_IDRepositoryRole.ToString().ToUpper() + "'");
                        return list.ItemByGuid(m_IDRepositoryRole);
                    }
                    else
                        throw new EmptyMemberPropertyException(ObjectType(), Identification(), "RepositoryRole");
                }
                catch (Exception ex)
                { throw new COMTreeException(ex); }
            }
            set
            {
                try
                {
                    // When CanChange returns false, the setter does nothing: the value is not
                    // stored and SetChanged is not called.
                    if (CanChange(true))
                    {
                        if (value != null)
                        {
                            // A role from another Root is rejected, and the exception reports both
                            // Roots' CosID values.
                            if (this.Root == value.Root)
                            {
                                m_IDRepositoryRole = value.Identification();
                            }
                            else
                                throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), this.Root.CosID, value.Root.CosID);
                        }
                        else
                            throw new DWCoreEmptyArgumentException("RepositoryRole");

                        // SetChanged runs only after a successful assignment, because a null or
                        // foreign value throws before this point.
                        SetChanged();
                    }
                }
                catch (Exception ex)
                { throw new COMTreeException(ex); }
            }
        }

        /// <summary>
        /// Referenced ID of permission
        /// </summary>
        [DispId(120), Description("Referenced ID of permission")]
        public Permission Permission
        {
            get
            {
                try
                {
                    // Permission is looked up and validated the same way as RepositoryRole above,
                    // using the Permissions collection.
                    if (m_IDPermission != Guid.Empty)
                    {
                        Permissions list = Root.Factory.CreatePermissions(null, IsReadOnly);
                        list.Init(WC_PREFIX + MEMBER_ID + "='" + m_IDPermission.ToString().ToUpper() + "'");
                        return list.ItemByGuid(m_IDPermission);
                    }
                    else
                        throw new EmptyMemberPropertyException(ObjectType(), Identification(), "Permission");
                }
                catch (Exception ex)
                { throw new COMTreeException(ex); }
            }
            set
            {
                try
                {
                    if (CanChange(true))
                    {
                        if (value != null)
                        {
                            if (this.Root == value.Root)
                            {
                                // Only the Guid of the given permission is kept. The getter looks
                                // the object up again from it.
                                m_IDPermission = value.Identification();
                            }
                            else
                                throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), this.Root.CosID, value.Root.CosID);
                        }
                        else
                            throw new DWCoreEmptyArgumentException("Permission");

                        SetChanged();
                    }
                }
                catch (Exception ex)
                { throw new COMTreeException(ex); }
            }
        }


        /// <summary>
        /// Returns the main RegisterredRolePermissions collection.
        /// </summary>
        [DispId(118400), Description("Returns the main RegisterredRolePermissions collection.")]
        public RegisterredRolePermissions RegisterredRolePermissions
        {
            get
            {
                try
                {
                    // The collection is built only once and only after this object has a non-empty
                    // ID. For a new object the getter returns null.
                    if ((m_RegisterredRolePermissions == null) && Identification() != Guid.Empty)
                    {
                        m_RegisterredRolePermissions = Root.Factory.CreateRegisterredRolePermissions(this, IsReadOnly);
                        // The children are filtered on their IDRepositoryRolePermission column
                        // against this object's ID in uppercase, and this object is passed as
                        // their parent.
                        m_RegisterredRolePermissions.Init(WC_PREFIX + "IDRepositoryRolePermission='" + Identification().ToString().ToUpper() + "'");
                    }

                    return m_RegisterredRolePermissions;
                }
                catch (Exception ex) { throw new COMTreeException(ex); }
            }
        }
    }
}
