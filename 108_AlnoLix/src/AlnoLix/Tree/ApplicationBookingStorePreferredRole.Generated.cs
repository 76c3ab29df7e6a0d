/*
 * Holds one preferred role entry that ties an application booking store, an authorization object
 * and a role together by Guid, keyed by its own ID. RefreshMember reads the four columns from a
 * DataRow, UpdateMember writes them back into a row array, and UpdateWithChildCollections decides
 * whether Update runs. Each reference is kept only as a Guid. The typed properties resolve it
 * through the root's cache or, on a miss, through a factory-built collection filtered on that id.
 * Their setters check change rights and the root before storing the new id and calling SetChanged.
 */
using ZalneZa.Common;
using AlnoLix.Tools;
using System.Data;
using System;
using System.Collections.Specialized;
using AlnoLix.Client;
using AlnoLix.ServerAPI;
using ZalneZa.Common.Application;
using AlnoLix.Tree;

namespace AlnoLix.Tree {
    #region ApplicationBookingStorePreferredRole
    public class ApplicationBookingStorePreferredRole : DataObjectBase {
        internal const string CLASSNAME = "ApplicationBookingStorePreferredRole";
        internal const string OBJECT_TYPE = "PreferredModelRoleAuthorizationObject";
        internal const bool OBJECTGROUP_SSO = false;
        /// <summary>
        /// These column names are used as keys by DataMembers, RefreshMember and UpdateMember, and
        /// are exposed through the static Property_ accessors.
        /// </summary>
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDPROJECTORMODEL = "IDProjectOrModel";
        internal const string MEMBER_IDAUTHORIZATIONOBJECT = "IDAuthorizationObject";
        internal const string MEMBER_IDROLE = "IDRole";

        /// <summary>
        /// Cached ObjectId behind Oid, created from m_ID on first read.
        /// </summary>
        private ObjectId _id = null;

        public static string Property_ID {
            get {
                return MEMBER_ID;
            }
        }
        public static string Property_IDProjectOrModel {
            get {
                return MEMBER_IDPROJECTORMODEL;
            }
        }
        public static string Property_IDAuthorizationObject {
            get {
                return MEMBER_IDAUTHORIZATIONOBJECT;
            }
        }
        public static string Property_IDRole {
            get {
                return MEMBER_IDROLE;
            }
        }



        private System.Guid m_ID;
        private System.Guid m_IDProjectOrModel;
        private System.Guid m_IDAuthorizationObject;
        private System.Guid m_IDRole;


        /// <summary>
        /// Builds a new StringCollection of the four column names on every call, so a caller that
        /// changes it does not affect later calls.
        /// </summary>
        internal override StringCollection DataMembers() {
            return new StringCollection {
          MEMBER_ID,
          MEMBER_IDPROJECTORMODEL,
          MEMBER_IDAUTHORIZATIONOBJECT,
          MEMBER_IDROLE
          };
        }

        protected internal ApplicationBookingStorePreferredRole(DataCollectionBase<ApplicationBookingStorePreferredRole> Parent, bool ReadOnly) : base(Parent, ReadOnly) { }

        public override System.Guid Identification() {
            return m_ID;
        }
        internal override void Identification(System.Guid ID) {
            m_ID = ID;
        }
        internal override string IdentificationColumn() {
            return MEMBER_ID;
        }
        internal override bool IsSsoMember() {
            return OBJECTGROUP_SSO;
        }

        internal override bool MultipleParentType() {
            return true;
        }

        public override string IdentificationName() {
            return "";
        }

        public override string ObjectType() {
            return OBJECT_TYPE;
        }

        public static string ObjectName() {
            return OBJECT_TYPE;
        }

        protected override void RefreshCollections() {
        }

        protected override bool MakeNameUnique() {
            return false;
        }

        /// <summary>
        /// After the base reset, the three reference ids go back to Guid.Empty. Until each is set
        /// again, the ApplicationBookingStore, AuthorizationObject and ApplicationBookingStoreRole
        /// getters throw EmptyMemberPropertyException.
        /// </summary>
        protected internal override void Clear() {
            base.Clear();
            m_IDProjectOrModel = Guid.Empty;
            m_IDAuthorizationObject = Guid.Empty;
            m_IDRole = Guid.Empty;
        }

        internal override bool SupportLazyLoading() {
            return false;
        }

        /// <summary>
        /// Each column is turned into text before DWConvertion.ToGuid. A column missing from the
        /// row makes the DataRow indexer throw ArgumentException.
        /// </summary>
        internal override void RefreshMember(DataRow dr) {
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            m_IDProjectOrModel = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTORMODEL].ToString());
            m_IDAuthorizationObject = DWConvertion.ToGuid(dr[MEMBER_IDAUTHORIZATIONOBJECT].ToString());
            m_IDRole = DWConvertion.ToGuid(dr[MEMBER_IDROLE].ToString());
        }

        /// <summary>
        /// Each field goes to the index of its column in dt, so the column order of dt does not
        /// matter. All four columns must exist, though: IndexOf returns -1 for a missing name, and
        /// writing arr[-1] throws IndexOutOfRangeException.
        /// </summary>
        protected override void UpdateMember(DataTable dt, ref object[] arr) {
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDPROJECTORMODEL)] = m_IDProjectOrModel;
            arr[dt.Columns.IndexOf(MEMBER_IDAUTHORIZATIONOBJECT)] = m_IDAuthorizationObject;
            arr[dt.Columns.IndexOf(MEMBER_IDROLE)] = m_IDRole;
        }

        /// <summary>
        /// This hook and the two lazy-loading hooks below do nothing here, and the type reports
        /// SupportLazyLoading as false.
        /// </summary>
        protected override void UpdateMemberFinished() {
        }

        protected override void LoadLazy(DataRow dr, bool refresh) {
        }

        protected override void FreeUnchangedLazyProperties(bool recursive) {
        }

        /// <summary>
        /// An invalid object reports success without writing anything. Only a checked-out or new
        /// object calls Update, and a false result from Update is passed up. The method writes only
        /// this object and does not use recursive.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException) {
            if (!IsValid) return true;
            if (IsCheckedout || IsNew) { if (!Update(throwException)) return false; }

            return true;
        }

        public System.Guid ID {
            get {
                return m_ID;
            }
        }
        /// <summary>
        /// Built once from m_ID on first read and reused afterwards.
        /// </summary>
        public ZalneZa.Common.ObjectId Oid {
            get {
                return _id ?? (_id = new ObjectId(m_ID));
            }
        }

        /// <summary>
        /// Each read asks the factory for a new history collection bound to the root and to this
        /// object.
        /// </summary>
        public ApplicationBookingStorePreferredRoleHistories History {
            get {
                ApplicationBookingStorePreferredRoleHistories Histories = Root().Factory.CreateApplicationBookingStorePreferredRoleHistories(Root(), this);
                return Histories;
            }
        }
        /// <summary>
        /// Exposes the IDProjectOrModel column. The internal setter stores the id directly,
        /// skipping the checks and the SetChanged call of the ApplicationBookingStore setter.
        /// </summary>
        public System.Guid ApplicationBookingStoreID {
            get {
                return m_IDProjectOrModel;
            }
            internal set {
                m_IDProjectOrModel = value;
            }
        }
        public ApplicationBookingStore ApplicationBookingStore {
            get {
                // A cached object of the right type is returned at once. Otherwise a parentless
                // collection with the same read-only flag is filtered on the upper-case id and
                // indexed by that id; for example, id 3f2504e0-4f89-11d3-9a0c-0305e82c3301 gives
                // the filter ID='3F2504E0-4F89-11D3-9A0C-0305E82C3301'. An empty id throws instead
                // of returning null.
                if (m_IDProjectOrModel != System.Guid.Empty) {
                    ITreeBase o = Root().Cache.GetObject(m_IDProjectOrModel);
                    if (o is ApplicationBookingStore) return (ApplicationBookingStore)o;
                    ApplicationBookingStores c = Root().Factory.CreateApplicationBookingStores(null, IsReadOnly);
                    c.Init(WC_PREFIX + "ID='" + m_IDProjectOrModel.ToString().ToUpper() + "'");
                    return c[m_IDProjectOrModel];

                }
                throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ApplicationBookingStore");
            }
            set {
                // OnAccess runs first only when the root's AllowSetterToRefreshMember is set. If
                // CanChange(true) is false, the setter returns silently and nothing is stored.
                if (Root().AllowSetterToRefreshMember) {
                    OnAccess();
                }
                if (!CanChange(true)) {
                    return;
                }
                // A null value throws DWCoreEmptyArgumentException. An object from another root
                // throws InconsistentMemberPropertyException carrying both CosIDs. Only a
                // same-root object has its id stored and this object marked changed.
                if (value != null) {
                    if (Root() == value.Root()) {
                        m_IDProjectOrModel = value.Identification();
                    } else {
                        throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
                    }
                } else {
                    throw new DWCoreEmptyArgumentException("ApplicationBookingStore");
                }
                SetChanged();
            }
        }
        /// <summary>
        /// Backs AuthorizationObject. Like ApplicationBookingStoreID, its internal setter bypasses
        /// the checks and does not mark the object changed.
        /// </summary>
        public System.Guid AuthorizationObjectID {
            get {
                return m_IDAuthorizationObject;
            }
            internal set {
                m_IDAuthorizationObject = value;
            }
        }
        public AuthorizationObject AuthorizationObject {
            get {
                // Uses the same cache-then-filtered-collection lookup as ApplicationBookingStore,
                // keyed on m_IDAuthorizationObject; an empty id throws
                // EmptyMemberPropertyException.
                if (m_IDAuthorizationObject != System.Guid.Empty) {
                    ITreeBase o = Root().Cache.GetObject(m_IDAuthorizationObject);
                    if (o is AuthorizationObject) return (AuthorizationObject)o;
                    AuthorizationObjects c = Root().Factory.CreateAuthorizationObjects(null, IsReadOnly);
                    c.Init(WC_PREFIX + "ID='" + m_IDAuthorizationObject.ToString().ToUpper() + "'");
                    return c[m_IDAuthorizationObject];

                }
                throw new EmptyMemberPropertyException(ObjectType(), Identification(), "AuthorizationObject");
            }
            set {
                // Guarded the same way as the ApplicationBookingStore setter: optional OnAccess, a
                // silent return when no change is allowed, and exceptions for null or a foreign
                // root.
                if (Root().AllowSetterToRefreshMember) {
                    OnAccess();
                }
                if (!CanChange(true)) {
                    return;
                }
                if (value != null) {
                    if (Root() == value.Root()) {
                        m_IDAuthorizationObject = value.Identification();
                    } else {
                        throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
                    }
                } else {
                    throw new DWCoreEmptyArgumentException("AuthorizationObject");
                }
                SetChanged();
            }
        }
        /// <summary>
        /// Exposes the IDRole column. The internal setter writes without checks and without
        /// SetChanged.
        /// </summary>
        public System.Guid ApplicationBookingStoreRoleID {
            get {
                return m_IDRole;
            }
            internal set {
                m_IDRole = value;
            }
        }
        public ApplicationBookingStoreRole ApplicationBookingStoreRole {
            get {
                // Resolves m_IDRole through the cache or through a collection filtered on its
                // upper-case text; an empty id throws.
                if (m_IDRole != System.Guid.Empty) {
                    ITreeBase o = Root().Cache.GetObject(m_IDRole);
                    if (o is ApplicationBookingStoreRole) return (ApplicationBookingStoreRole)o;
                    ApplicationBookingStoreRoles c = Root().Factory.CreateApplicationBookingStoreRoles(null, IsReadOnly);
                    c.Init(WC_PREFIX + "ID='" + m_IDRole.ToString().ToUpper() + "'");
                    return c[m_IDRole];

                }
                throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ApplicationBookingStoreRole");
            }
            set {
                // Guarded like the other reference setters before the role's id is stored and
                // SetChanged is called.
                if (Root().AllowSetterToRefreshMember) {
                    OnAccess();
                }
                if (!CanChange(true)) {
                    return;
                }
                if (value != null) {
                    if (Root() == value.Root()) {
                        m_IDRole = value.Identification();
                    } else {
                        throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
                    }
                } else {
                    throw new DWCoreEmptyArgumentException("ApplicationBookingStoreRole");
                }
                SetChanged();
            }
        }
    }
    #endregion ApplicationBookingStorePreferredRole
}
