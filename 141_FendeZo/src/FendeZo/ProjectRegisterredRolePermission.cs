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
    /// Map of project or model role permission to registerred application. 
    /// </summary>
    [Guid("F2C9F666-45AE-4c08-ADE8-13B3192F1843"),
    Description("Map of project or model role permission to registerred application"),
    ClassInterface(ClassInterfaceType.AutoDual), ComVisible(true)]
    public class ProjectRegisterredRolePermission : DataObjectBase
    {
        // ----------------------------------------------------------
        // --- constructor
        // ----------------------------------------------------------
        #region constructor
        /// <summary>
        /// Constructor of the ProjectRegisterredRolePermission class.
        /// </summary>
        /// <param name="Parent">The parenting data object (for bottom-up referencing)</param>
        /// <param name="ReadOnly">If ReadOnly is true the object is read-only and cannot delete itself</param>
        protected internal ProjectRegisterredRolePermission(DataCollectionBase Parent, Boolean ReadOnly) : base(Parent, ReadOnly)
        {
        }
        #endregion
        // ----------------------------------------------------------
        // --- internals
        // ----------------------------------------------------------
        #region internals
        internal const string OBJECT_TYPE = "RegisterredModelRolePermission";
        internal const Boolean OBJECTGROUP_SSO = false; // stored in the SSO infrastructure

        /// <summary>
        /// Column names shared by RefreshMember and UpdateMember. They must match the table's
        /// column names.
        /// </summary>
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDROLEPERM = "IDRolePerm";
        internal const string MEMBER_IDREGISTERREDAPPLICATION = "IDRegisterredApplication";

        private Guid m_ID;
        private Guid m_IDRolePerm;
        private Guid m_IDRegisterredApplication;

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
            // This type holds no child collections, so there is nothing to refresh beyond the
            // empty-ID check.
            if (ID == Guid.Empty.ToString()) return;
        }
        /// <summary>
        /// Auto-generate a unique string id
        /// </summary>
        /// <returns>true - if the object has been created successfully</returns>
        protected override Boolean MakeNameUnique()
        {
            // The object has no name (IdentificationName is empty), so there is nothing to make
            // unique.
            return false;
        }
        /// <summary>
        /// Clears the current member data
        /// </summary>
        protected internal override void Clear()
        {
            // m_ID is not reset here, so Identification() still returns the previous ID after
            // Clear.
            base.Clear();
            // clear member attributes of the current member
            m_IDRolePerm = Guid.Empty;
            m_IDRegisterredApplication = Guid.Empty;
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
            m_IDRolePerm = DWConvertion.ToGuid(dr[MEMBER_IDROLEPERM].ToString());
            m_IDRegisterredApplication = DWConvertion.ToGuid(dr[MEMBER_IDREGISTERREDAPPLICATION].ToString());
        }
        /// <summary>
        /// Write the properties of the member to the databse (if IsCheckedout() or IsNew())
        /// </summary>
        /// <param name="dt">database table reference</param>
        /// <param name="arr">array of database columns (must be added as needed), make sure the array holds
        /// the right number of properties</param>
        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            // Lazy state is loaded before the row array is filled, so the write does not use
            // unloaded values.
            if (!LazyLoaded())
            {
                LoadLazyProperties(true);
            }
            // IndexOf returns -1 for a missing column, and writing arr[-1] throws. The table must
            // contain all three columns.
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDROLEPERM)] = m_IDRolePerm;
            arr[dt.Columns.IndexOf(MEMBER_IDREGISTERREDAPPLICATION)] = m_IDRegisterredApplication;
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
                // Only new or checked-out objects are written. An invalid or unchanged object
                // returns true without touching the database.
                if (IsCheckedout || IsNew)
                {
                    if (!Update(throwException))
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
                // Guid.ToString gives the lowercase hyphenated form, such as
                // 00000000-0000-0000-0000-000000000000, which is what the empty-ID checks compare
                // against.
                return m_ID.ToString();
            }
        }
        /// <summary>
        /// Returns the parent object.
        /// </summary>
        [DispId(50001)]
        [Description("Returns the parent object.")]
        public ProjectRegisterredRolePermissions Parent
        {
            get
            {
                OnAccess();
                // Throws InvalidCastException if the parent is some other collection type, and
                // returns null when there is no parent.
                return (ProjectRegisterredRolePermissions)(object)m_Parent;
            }
        }
        /// <summary>
        /// return the ProjectRegisterredRolePermissionHistories collection
        /// </summary>
        [DispId(50002)]
        [Description("return the ProjectRegisterredRolePermissionHistories collection")]
        public ProjectRegisterredRolePermissionHistories History
        {
            get
            {
                try
                {
                    // A new history collection is created and initialized on every access. It is
                    // not cached.
                    ProjectRegisterredRolePermissionHistories history = new ProjectRegisterredRolePermissionHistories(Root);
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
        /// referenced id of the project or model role permission object
        /// </summary>
        [DispId(120)]
        [Description("referenced id of the project or model role permission object")]
        public ProjectRolePermission ProjectRolePermission
        {
            get
            {
                try
                {
                    if (m_IDRolePerm != Guid.Empty)
                    {
                        // Each read builds and loads a fresh, parentless collection filtered on
                        // the uppercase Guid, for example
                        // ID='1B4E28BA-2FA1-11D2-883F-0016D3CCA427'. The result is not cached.
                        ProjectRolePermissions coll = Root.Factory.CreateProjectRolePermissions(null, IsReadOnly);
                        coll.Init(WC_PREFIX + "ID='" + m_IDRolePerm.ToString().ToUpper() + "'");
                        // ItemByGuid throws if the referenced permission row is missing or not
                        // accessible.
                        return coll.ItemByGuid(m_IDRolePerm);
                    }
                    // An unset reference throws EmptyMemberPropertyException rather than returning
                    // null.
                    throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "ProjectRolePermission");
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
                    // When CanChange returns false, the assignment is dropped without an error and
                    // the object is not marked changed.
                    if (CanChange(true))
                    {
                        if (value != null)
                        {
                            // Both objects must belong to the same Root instance (reference
                            // equality). Otherwise the exception carries both CosIDs.
                            if (this.Root == value.Root)
                            {
                                m_IDRolePerm = value.Identification();
                            }
                            else
                            {
                                throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), this.Root.CosID, value.Root.CosID);
                            }
                        }
                        else
                        {
                            throw new AlnoLix.Tools.DWCoreEmptyArgumentException("ProjectRolePermission");
                        }
                        // Reached only after a successful assignment; a null or foreign value
                        // throws before the object is marked changed.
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
        /// ID of referenced Registerred Application object
        /// </summary>
        [DispId(130)]
        [Description("ID of referenced Registerred Application object")]
        public RegisterredApplication RegisterredApplication
        {
            get
            {
                try
                {
                    if (m_IDRegisterredApplication != Guid.Empty)
                    {
                        // Same lookup rules as ProjectRolePermission: a fresh filtered collection
                        // on each read, and an exception when the ID is empty or the row is not
                        // found.
                        RegisterredApplications coll = Root.Factory.CreateRegisterredApplications(null, IsReadOnly);
                        coll.Init(WC_PREFIX + "ID='" + m_IDRegisterredApplication.ToString().ToUpper() + "'");
                        return coll.ItemByGuid(m_IDRegisterredApplication);
                    }
                    throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "RegisterredApplication");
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
                    // As in the other setter, a false CanChange leaves the reference unchanged,
                    // and null or a foreign root throws.
                    if (CanChange(true))
                    {
                        if (value != null)
                        {
                            if (this.Root == value.Root)
                            {
                                m_IDRegisterredApplication = value.Identification();
                            }
                            else
                            {
                                throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), this.Root.CosID, value.Root.CosID);
                            }
                        }
                        else
                        {
                            throw new AlnoLix.Tools.DWCoreEmptyArgumentException("RegisterredApplication");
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
        #endregion
    }
}
