/*
 * Represents one record that links a VisualFrameworkRolePermission id to a RegisterredApplication
 * id, using three Guid fields mapped to the ID, IDRolePerm and IDRegisterredApplication columns.
 * RefreshMember reads the fields from a DataRow, and UpdateMember writes them back into a row
 * array. The two reference properties turn the stored ids into objects, trying the root's cache
 * before querying a collection by ID. Their setters accept only objects from the same root and
 * then mark the record changed. The record has no child collections and no lazy members.
 */
using System;

namespace AlnoLix.Tree {
    public class VisualFrameworkRegisterredRolePermission : DataObjectBase {
        protected internal VisualFrameworkRegisterredRolePermission(DataCollectionBase Parent, bool ReadOnly) : base(Parent, ReadOnly) {
        }

        internal const string CLASSNAME = "VisualFrameworkRegisterredRolePermission";
        internal const string OBJECT_TYPE = "RegisterredModelRolePermission";
        internal const bool OBJECTGROUP_SSO = false;
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDROLEPERM = "IDRolePerm";
        internal const string MEMBER_IDREGISTERREDAPPLICATION = "IDRegisterredApplication";
        /// <summary>
        /// Builds a new list on each call. The names match the MEMBER_ constants and the columns
        /// read in RefreshMember.
        /// </summary>
        internal override System.Collections.Specialized.StringCollection DataMembers() {
            return new System.Collections.Specialized.StringCollection() {
        "ID",
        "IDRolePerm",
        "IDRegisterredApplication"
      };
        }

        /// <summary>
        /// Record key; Identification returns it and the internal overload sets it.
        /// </summary>
        private Guid m_ID;
        public static string Property_ID => MEMBER_ID;

        public override Guid Identification() {
            return m_ID;
        }

        internal override void Identification(Guid ID) {
            m_ID = ID;
        }

        internal override string IdentificationColumn() {
            return "ID";
        }

        internal override bool IsSsoMember() {
            return false;
        }

        internal override bool MultipleParentType() {
            return true;
        }

        /// <summary>
        /// There is no name column, so the identification name is always empty.
        /// </summary>
        public override string IdentificationName() {
            return string.Empty;
        }

        public override string ObjectType() {
            return "RegisterredModelRolePermission";
        }

        public static string ObjectName() {
            return "RegisterredModelRolePermission";
        }

        protected override void RefreshCollections() {
        }

        protected override bool MakeNameUnique() {
            return false;
        }

        /// <summary>
        /// Foreign ids. Guid.Empty means unset, and the matching object property then throws.
        /// </summary>
        private Guid m_IDRolePerm;
        private Guid m_IDRegisterredApplication;
        public static string Property_IDRolePerm => MEMBER_IDROLEPERM;

        public static string Property_IDRegisterredApplication => MEMBER_IDREGISTERREDAPPLICATION;

        /// <summary>
        /// Resets the two reference ids; this override does not touch m_ID.
        /// </summary>
        protected internal override void Clear() {
            base.Clear();
            m_IDRolePerm = Guid.Empty;
            m_IDRegisterredApplication = Guid.Empty;
        }

        internal override bool SupportLazyLoading() {
            return false;
        }

        /// <summary>
        /// Each column is read as text and converted with DWConvertion.ToGuid.
        /// </summary>
        internal override void RefreshMember(System.Data.DataRow dr) {
            m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr["ID"].ToString());
            m_IDRolePerm = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDRolePerm"].ToString());
            m_IDRegisterredApplication = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDRegisterredApplication"].ToString());
        }

        /// <summary>
        /// Places each value at its column's index in arr, so the table must contain all three
        /// column names.
        /// </summary>
        protected override void UpdateMember(System.Data.DataTable dt, ref object[] arr) {
            arr[dt.Columns.IndexOf("ID")] = m_ID;
            arr[dt.Columns.IndexOf("IDRolePerm")] = m_IDRolePerm;
            arr[dt.Columns.IndexOf("IDRegisterredApplication")] = m_IDRegisterredApplication;
        }

        protected override void UpdateMemberFinished() {
        }

        /// <summary>
        /// Only evaluates IsValid. With SupportLazyLoading false, there is nothing further to load.
        /// </summary>
        protected override void LoadLazy(System.Data.DataRow dr, bool refresh) {
            _ = IsValid;
        }

        protected override void FreeUnchangedLazyProperties(bool recursive) {
        }

        /// <summary>
        /// Writes only a valid record that is checked out or new. Returns false only when that
        /// Update fails, and true when nothing needed writing.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException) {
            if (IsValid && (IsCheckedout || IsNew) && !Update(throwException)) {
                return false;
            }
            return true;
        }

        public Guid ID => m_ID;

        public VisualFrameworkRegisterredRolePermissions Parent {
            get {
                OnAccess();
                return (VisualFrameworkRegisterredRolePermissions)(object)m_Parent;
            }
        }

        public VisualFrameworkRegisterredRolePermissionHistories History {
            get {
                // Creates a new histories collection through the factory on every access, passing
                // the root and this record.
                VisualFrameworkRegisterredRolePermissionHistories permissionHistories = Root().Factory.CreateVisualFrameworkRegisterredRolePermissionHistories(Root(), this);
                return permissionHistories;
            }
        }

        /// <summary>
        /// Raw id with no lookup. The internal setter skips the checks and the SetChanged call that
        /// the object setter applies.
        /// </summary>
        public Guid VisualFrameworkRolePermissionID {
            get {
                return m_IDRolePerm;
            }
            internal set {
                m_IDRolePerm = value;
            }
        }

        /// <summary>
        /// Resolution order: first the root cache, if it holds an object of the right type under
        /// the id. Otherwise a collection filtered on ID equal to the upper-cased Guid text is
        /// initialized and indexed by the id. A missing record therefore yields null or an
        /// exception, depending on the root's indexer setting.
        /// </summary>
        public VisualFrameworkRolePermission VisualFrameworkRolePermission {
            get {
                if (m_IDRolePerm != Guid.Empty) {
                    ITreeBase file = Root().Cache.GetObject(m_IDRolePerm);
                    if (file is VisualFrameworkRolePermission) {
                        return (VisualFrameworkRolePermission)file;
                    }
                    VisualFrameworkRolePermissions permissions = Root().Factory.CreateVisualFrameworkRolePermissions(null, IsReadOnly);
                    permissions.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDRolePerm.ToString().ToUpper() + "'");
                    return permissions[m_IDRolePerm];
                }
                throw new EmptyMemberPropertyException(ObjectType(), this.Identification(), "VisualFrameworkRolePermission");
            }
            // OnAccess runs first only when the root allows setters to refresh. If CanChange(true)
            // is false, the assignment is ignored. A null value, or one from another root, throws
            // before anything changes. SetChanged marks the record modified only after the id is
            // stored.
            set {
                if (Root().AllowSetterToRefreshMember) {
                    OnAccess();
                }
                if (CanChange(true)) {
                    if (value != null) {
                        if (Root() == value.Root()) {
                            m_IDRolePerm = value.Identification();
                        }
                        else {
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
                        }
                    }
                    else {
                        throw new AlnoLix.Tools.DWCoreEmptyArgumentException("VisualFrameworkRolePermission");
                    }
                    SetChanged();
                }
            }
        }

        public Guid RegisterredApplicationID {
            get {
                return m_IDRegisterredApplication;
            }
            internal set {
                m_IDRegisterredApplication = value;
            }
        }

        /// <summary>
        /// Same cache-then-query lookup as VisualFrameworkRolePermission, using the application id
        /// and a RegisterredApplications collection.
        /// </summary>
        public RegisterredApplication RegisterredApplication {
            get {
                if (m_IDRegisterredApplication != Guid.Empty) {
                    ITreeBase file = Root().Cache.GetObject(m_IDRegisterredApplication);
                    if (file is RegisterredApplication) {
                        return (RegisterredApplication)file;
                    }
                    RegisterredApplications applications = Root().Factory.CreateRegisterredApplications(null, IsReadOnly);
                    applications.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDRegisterredApplication.ToString().ToUpper() + "'");
                    return applications[m_IDRegisterredApplication];
                }
                throw new EmptyMemberPropertyException(ObjectType(), this.Identification(), "RegisterredApplication");
            }
            // Same guards as the other setter: refresh when allowed, the CanChange gate, the null
            // and cross-root checks, then SetChanged.
            set {
                if (Root().AllowSetterToRefreshMember) {
                    OnAccess();
                }
                if (CanChange(true)) {
                    if (value != null) {
                        if (Root() == value.Root()) {
                            m_IDRegisterredApplication = value.Identification();
                        }
                        else {
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
                        }
                    }
                    else {
                        throw new AlnoLix.Tools.DWCoreEmptyArgumentException("RegisterredApplication");
                    }
                    SetChanged();
                }
            }
        }
    }
}
