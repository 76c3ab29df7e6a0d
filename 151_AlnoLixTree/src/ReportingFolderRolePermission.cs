/*
 * Represents one record that links a reporting folder, a model role and a permission by their Guid
 * keys, built on the DataObjectBase load and save cycle. RefreshMember copies a DataRow's four
 * columns into the fields. UpdateMember writes the fields back into a value array at the table's
 * column positions, and DataMembers lists the same four column names. Each object property
 * resolves its stored Guid first through the root's cache and otherwise by loading a collection
 * filtered on that ID. The setters accept only objects under the same root and mark the record
 * changed; saving writes only this row, since lazy loading and child collections are not used.
 */
using System;

namespace AlnoLix.Tree
{
    /// <summary>
    /// ReportingFolderRolePermission の実装クラスです。
    /// </summary>
    public class ReportingFolderRolePermission : DataObjectBase
    {
        internal const string CLASSNAME = "ReportingFolderRolePermission";
        /// <summary>
        /// ObjectType and ObjectName report this value, not CLASSNAME.
        /// </summary>
        internal const string OBJECT_TYPE = "ReportingObjectRolePermission";
        /// <summary>
        /// Returned by IsSsoMember.
        /// </summary>
        internal const bool OBJECTGROUP_SSO = false;
        /// <summary>
        /// These column names are shared by DataMembers, RefreshMember, UpdateMember and the
        /// Property_ accessors, so renaming one changes the mapping everywhere.
        /// </summary>
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDFOLDERREPORT = "IDFolderReport";
        internal const string MEMBER_IDMODELROLE = "IDModelRole";
        internal const string MEMBER_IDPERMISSION = "IDPermission";

        private System.Guid m_ID;
        private System.Guid m_IDFolderReport;
        private System.Guid m_IDModelRole;
        private System.Guid m_IDPermission;

        /// <summary>
        /// Exposes the column names publicly so callers can refer to members without repeating the
        /// literals.
        /// </summary>
        public static string Property_ID { get { return MEMBER_ID; } }
        public static string Property_IDFolderReport { get { return MEMBER_IDFOLDERREPORT; } }
        public static string Property_IDModelRole { get { return MEMBER_IDMODELROLE; } }
        public static string Property_IDPermission { get { return MEMBER_IDPERMISSION; } }

        /// <summary>
        /// Builds a new collection on every call, listing the key column first and then the three
        /// foreign keys.
        /// </summary>
        internal override System.Collections.Specialized.StringCollection DataMembers()
        {
            System.Collections.Specialized.StringCollection col = new System.Collections.Specialized.StringCollection();
            col.Add(MEMBER_ID);
            col.Add(MEMBER_IDFOLDERREPORT);
            col.Add(MEMBER_IDMODELROLE);
            col.Add(MEMBER_IDPERMISSION);
            return col;
        }

        protected internal ReportingFolderRolePermission(DataCollectionBase Parent, bool ReadOnly)
            : base(Parent, ReadOnly)
        { }

        /// <summary>
        /// The Guid key doubles as the identity; the internal overload below lets the base class
        /// assign it.
        /// </summary>
        public override System.Guid Identification() { return m_ID; }
        internal override void Identification(System.Guid ID) { m_ID = ID; }
        internal override string IdentificationColumn() { return MEMBER_ID; }
        internal override bool IsSsoMember() { return OBJECTGROUP_SSO; }
        /// <summary>
        /// Returns true.
        /// </summary>
        internal override bool MultipleParentType() { return true; }
        /// <summary>
        /// This record has no name column, so the identification name is empty and MakeNameUnique
        /// never renames anything.
        /// </summary>
        public override string IdentificationName() { return string.Empty; }
        public override string ObjectType() { return OBJECT_TYPE; }
        public static string ObjectName() { return OBJECT_TYPE; }

        /// <summary>
        /// There are no child collections to reload, so the body does nothing.
        /// </summary>
        protected override void RefreshCollections()
        {
            if (ID == System.Guid.Empty)
            { }
        }
        protected override bool MakeNameUnique()
        { return false; }

        /// <summary>
        /// After the base reset, the three foreign keys go back to Guid.Empty; m_ID is not touched
        /// in this method.
        /// </summary>
        protected internal override void Clear()
        {
            base.Clear();
            m_IDFolderReport = System.Guid.Empty;
            m_IDModelRole = System.Guid.Empty;
            m_IDPermission = System.Guid.Empty;
        }

        /// <summary>
        /// With lazy loading off, RefreshMember reads every column at once and LoadLazy has nothing
        /// to do.
        /// </summary>
        internal override bool SupportLazyLoading()
        { return false; }

        internal override void RefreshMember(System.Data.DataRow dr)
        {
            // Every column is read through ToString and DWConvertion.ToGuid.
            m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            m_IDFolderReport = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDFOLDERREPORT].ToString());
            m_IDModelRole = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDMODELROLE].ToString());
            m_IDPermission = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDPERMISSION].ToString());
        }
        protected override void UpdateMember(System.Data.DataTable dt, ref object[] arr)
        {
            // Each value goes into the slot that matches its column's position in dt, so arr must
            // be sized to dt's columns; a missing column gives IndexOf -1 and the assignment
            // throws.
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDFOLDERREPORT)] = m_IDFolderReport;
            arr[dt.Columns.IndexOf(MEMBER_IDMODELROLE)] = m_IDModelRole;
            arr[dt.Columns.IndexOf(MEMBER_IDPERMISSION)] = m_IDPermission;
        }
        protected override void UpdateMemberFinished()
        { }

        protected override void LoadLazy(System.Data.DataRow dr, bool refresh)
        {
            if (IsValid)
            { }
        }

        protected override void FreeUnchangedLazyProperties(bool recursive)
        { }

        /// <summary>
        /// Writes this row only when the object is valid and is either checked out or new;
        /// recursive is ignored, and false comes back only when Update fails.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            if (IsValid)
            {
                if (IsCheckedout || IsNew)
                {
                    if (!Update(throwException)) return false;
                }
            }
            return true;
        }


        public System.Guid ID { get { return m_ID; } }
        /// <summary>
        /// Calls OnAccess before casting the stored parent to the typed collection.
        /// </summary>
        public new ReportingFolderRolePermissions Parent { get { OnAccess(); return (ReportingFolderRolePermissions)m_Parent; } }
        /// <summary>
        /// Asks the root's factory for a new history collection on every read, so callers should
        /// keep the result rather than read the property repeatedly.
        /// </summary>
        public ReportingFolderRolePermissionHistories History
        {
            get
            {
                ReportingFolderRolePermissionHistories res = this.Root().Factory.CreateReportingFolderRolePermissionHistories(this.Root(), this);
                return res;
            }
        }
        /// <summary>
        /// The internal setter assigns the key directly, skipping CanChange and SetChanged, and the
        /// getter does not call OnAccess.
        /// </summary>
        public System.Guid ReportingFolderID
        {
            get { return m_IDFolderReport; }
            internal set { m_IDFolderReport = value; }
        }
        public ReportingFolder ReportingFolder
        {
            get
            {
                // An empty key throws EmptyMemberPropertyException rather than returning null.
                if (m_IDFolderReport != System.Guid.Empty)
                {
                    ITreeBase res = this.Root().Cache.GetObject(m_IDFolderReport);
                    if (res is ReportingFolder)
                    { return (ReportingFolder)res; }
                    else
                    {
                        // On a cache miss, a collection is loaded with no parent, filtered on the
                        // key. For example, a key of 3f2504e0-4f89-11d3-9a0c-0305e82c3301 becomes
                        // WC_PREFIX plus ID='3F2504E0-4F89-11D3-9A0C-0305E82C3301', and the
                        // collection is then indexed by the same Guid.
                        ReportingFolders coll = this.Root().Factory.CreateReportingFolders(null, IsReadOnly);
                        coll.Init(WC_PREFIX + "ID='" + m_IDFolderReport.ToString().ToUpper() + "'");
                        return coll[m_IDFolderReport];
                    }
                }
                else
                { throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ReportingFolder"); }
            }
            set
            {
                // OnAccess runs first only if the root allows setters to refresh the member.
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                // If CanChange(true) returns false, the assignment is skipped without an
                // exception.
                if (CanChange(true))
                {
                    if (value != null)
                    {
                        // The folder must share this record's root; a folder from another root
                        // throws InconsistentMemberPropertyException and a null value throws
                        // DWCoreEmptyArgumentException.
                        if (this.Root() == value.Root())
                        { m_IDFolderReport = value.Identification(); }
                        else
                        { throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), this.Root().CosID, value.Root().CosID); }
                    }
                    else
                    { throw new AlnoLix.Tools.DWCoreEmptyArgumentException("ReportingFolder"); }
                    // Reached only after a successful assignment, so a rejected value leaves the
                    // record unmarked.
                    SetChanged();
                }
            }
        }
        public System.Guid ReportingRoleID
        {
            get { return m_IDModelRole; }
            internal set { m_IDModelRole = value; }
        }
        /// <summary>
        /// Follows the same cache-then-query lookup and root-checked setter as ReportingFolder,
        /// applied to the model role key.
        /// </summary>
        public ReportingRole ReportingRole
        {
            get
            {
                if (m_IDModelRole != System.Guid.Empty)
                {
                    ITreeBase res = this.Root().Cache.GetObject(m_IDModelRole);
                    if (res is ReportingRole)
                    { return (ReportingRole)res; }
                    else
                    {
                        ReportingRoles coll = this.Root().Factory.CreateReportingRoles(null, IsReadOnly);
                        coll.Init(WC_PREFIX + "ID='" + m_IDModelRole.ToString().ToUpper() + "'");
                        return coll[m_IDModelRole];
                    }
                }
                else
                { throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ReportingRole"); }
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
                    if (value != null)
                    {
                        if (this.Root() == value.Root())
                        { m_IDModelRole = value.Identification(); }
                        else
                        { throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), this.Root().CosID, value.Root().CosID); }
                    }
                    else
                    { throw new AlnoLix.Tools.DWCoreEmptyArgumentException("ReportingRole"); }
                    SetChanged();
                }
            }
        }
        public System.Guid PermissionID
        {
            get { return m_IDPermission; }
            internal set { m_IDPermission = value; }
        }
        /// <summary>
        /// Follows the same lookup and setter rules as ReportingFolder, applied to the permission
        /// key.
        /// </summary>
        public Permission Permission
        {
            get
            {
                if (m_IDPermission != System.Guid.Empty)
                {
                    ITreeBase res = this.Root().Cache.GetObject(m_IDPermission);
                    if (res is Permission)
                    { return (Permission)res; }
                    else
                    {
                        Permissions coll = this.Root().Factory.CreatePermissions(null, IsReadOnly);
                        coll.Init(WC_PREFIX + "ID='" + m_IDPermission.ToString().ToUpper() + "'");
                        return coll[m_IDPermission];
                    }
                }
                else
                { throw new EmptyMemberPropertyException(ObjectType(), Identification(), "Permission"); }
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
                    if (value != null)
                    {
                        if (this.Root() == value.Root())
                        { m_IDPermission = value.Identification(); }
                        else
                        { throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), this.Root().CosID, value.Root().CosID); }
                    }
                    else
                    { throw new AlnoLix.Tools.DWCoreEmptyArgumentException("Permission"); }
                    SetChanged();
                }
            }
        }

    }
}
