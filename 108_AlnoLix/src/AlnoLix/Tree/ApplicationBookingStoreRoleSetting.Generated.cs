/*
 * Holds one role setting: a role id, a setting id and a nullable string value, keyed by its own
 * ID. Rows come in through RefreshMember and go out through UpdateMember. The public setters check
 * change rights, store the value and call SetChanged. Changing IDRole can also move the object
 * into the settings collection of the newly referenced role, so the parent follows the role. Role
 * returns null for an empty id, while Setting throws.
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
    #region ApplicationBookingStoreRoleSetting
    public class ApplicationBookingStoreRoleSetting : DataObjectBase {
        internal const string CLASSNAME = "ApplicationBookingStoreRoleSetting";
        internal const string OBJECT_TYPE = "ProjectOrModelRoleSetting";
        internal const bool OBJECTGROUP_SSO = false;
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDROLE = "IDRole";
        internal const string MEMBER_IDSETTING = "IDSetting";
        internal const string MEMBER_VALUE = "Value";

        /// <summary>
        /// Cached ObjectId behind Oid, built from m_ID on first read.
        /// </summary>
        private ObjectId _id = null;

        public static string Property_ID {
            get {
                return MEMBER_ID;
            }
        }
        public static string Property_IDRole {
            get {
                return MEMBER_IDROLE;
            }
        }
        public static string Property_IDSetting {
            get {
                return MEMBER_IDSETTING;
            }
        }
        public static string Property_Value {
            get {
                return MEMBER_VALUE;
            }
        }



        private System.Guid m_ID;
        private System.Guid m_IDRole;
        private System.Guid m_IDSetting;
        private string m_Value;


        /// <summary>
        /// Returns a new four-name StringCollection on each call.
        /// </summary>
        internal override StringCollection DataMembers() {
            return new StringCollection {
          MEMBER_ID,
          MEMBER_IDROLE,
          MEMBER_IDSETTING,
          MEMBER_VALUE
          };
        }

        protected internal ApplicationBookingStoreRoleSetting(DataCollectionBase<ApplicationBookingStoreRoleSetting> Parent, bool ReadOnly) : base(Parent, ReadOnly) { }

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
        /// Resets role, setting and value after the base reset. With m_IDSetting empty, the Setting
        /// getter throws and Role returns null.
        /// </summary>
        protected internal override void Clear() {
            base.Clear();
            m_IDRole = Guid.Empty;
            m_IDSetting = Guid.Empty;
            m_Value = null;
        }

        internal override bool SupportLazyLoading() {
            return false;
        }

        /// <summary>
        /// The three id columns go through text to DWConvertion.ToGuid. Only Value is checked for
        /// DBNull, which becomes null; any other content in Value is cast to string.
        /// </summary>
        internal override void RefreshMember(DataRow dr) {
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            m_IDRole = DWConvertion.ToGuid(dr[MEMBER_IDROLE].ToString());
            m_IDSetting = DWConvertion.ToGuid(dr[MEMBER_IDSETTING].ToString());
            if (dr[MEMBER_VALUE] is DBNull) m_Value = null; else m_Value = ((string)(dr[MEMBER_VALUE]));
        }

        /// <summary>
        /// Writes each field at its column's index in dt. All four columns must be present, since
        /// IndexOf gives -1 for a missing name and arr[-1] throws.
        /// </summary>
        protected override void UpdateMember(DataTable dt, ref object[] arr) {
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDROLE)] = m_IDRole;
            arr[dt.Columns.IndexOf(MEMBER_IDSETTING)] = m_IDSetting;
            arr[dt.Columns.IndexOf(MEMBER_VALUE)] = m_Value;
        }

        protected override void UpdateMemberFinished() {
        }

        protected override void LoadLazy(DataRow dr, bool refresh) {
        }

        protected override void FreeUnchangedLazyProperties(bool recursive) {
        }

        /// <summary>
        /// Invalid objects report success with no write. Checked-out or new ones call Update and
        /// pass on a false result. recursive is not used.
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
        public ZalneZa.Common.ObjectId Oid {
            get {
                return _id ?? (_id = new ObjectId(m_ID));
            }
        }

        /// <summary>
        /// Builds a new history collection from the factory on each read.
        /// </summary>
        public ApplicationBookingStoreRoleSettingHistories History {
            get {
                ApplicationBookingStoreRoleSettingHistories Histories = Root().Factory.CreateApplicationBookingStoreRoleSettingHistories(Root(), this);
                return Histories;
            }
        }
        /// <summary>
        /// Unlike SettingID, this getter calls OnAccess before returning the id.
        /// </summary>
        public System.Guid IDRole {
            get {
                OnAccess();
                return m_IDRole;
            }
            set {
                if (Root().AllowSetterToRefreshMember) {
                    OnAccess();
                }
                if (!CanChange(true)) {
                    return;
                }
                // The id is stored before Role is read, so Role resolves the new id. If that role
                // exists and its ApplicationBookingStoreRoleSettings collection is not the current
                // Parent, the move is logged and Parent is reassigned. Setting Guid.Empty makes
                // Role null and leaves Parent unchanged. Role is read up to three times here, each
                // time through the cache or a new filtered collection.
                m_IDRole = value;
                if (Role != null && !Parent.Equals(Role.ApplicationBookingStoreRoleSettings)) {
                    ApplicationContext.Log.Debug(GetType(), 101, "ApplicationBookingStoreRoleSetting {0} is changing Parent to {1}", Identification(), Role.Identification());
                    Parent = Role.ApplicationBookingStoreRoleSettings;
                }
                SetChanged();
            }
        }
        /// <summary>
        /// This property has no OnAccess call and no setter. An empty m_IDRole yields null;
        /// otherwise it returns the cached object of the right type, or the entry found by a
        /// collection filtered on the upper-case id.
        /// </summary>
        public ApplicationBookingStoreRole Role {
            get {
                if (m_IDRole != System.Guid.Empty) {
                    ITreeBase o = Root().Cache.GetObject(m_IDRole);
                    if (o is ApplicationBookingStoreRole) return (ApplicationBookingStoreRole)o;
                    ApplicationBookingStoreRoles c = Root().Factory.CreateApplicationBookingStoreRoles(null, IsReadOnly);
                    c.Init(WC_PREFIX + "ID='" + m_IDRole.ToString().ToUpper() + "'");
                    return c[m_IDRole];

                }
                return null;
            }
        }
        /// <summary>
        /// The internal setter stores the id without checks and without SetChanged.
        /// </summary>
        public System.Guid SettingID {
            get {
                return m_IDSetting;
            }
            internal set {
                m_IDSetting = value;
            }
        }
        public Setting Setting {
            get {
                // OnAccess runs before the lookup. The lookup follows the same cache-then-filter
                // path as Role, but an empty id throws EmptyMemberPropertyException.
                OnAccess();
                if (m_IDSetting != System.Guid.Empty) {
                    ITreeBase o = Root().Cache.GetObject(m_IDSetting);
                    if (o is Setting) return (Setting)o;
                    Settings c = Root().Factory.CreateSettings(null, IsReadOnly);
                    c.Init(WC_PREFIX + "ID='" + m_IDSetting.ToString().ToUpper() + "'");
                    return c[m_IDSetting];
                } else {
                    throw new EmptyMemberPropertyException(ObjectType(), Identification(), "Setting");
                }

            }
            set {
                // Runs OnAccess when the root allows it and returns silently when CanChange(true)
                // is false. Null or an object from another root throws before the id is stored and
                // the object is marked changed.
                if (Root().AllowSetterToRefreshMember) {
                    OnAccess();
                }
                if (!CanChange(true)) {
                    return;
                }
                if (value != null) {
                    if (Root() == value.Root()) {
                        m_IDSetting = value.Identification();
                    } else {
                        throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
                    }
                } else {
                    throw new DWCoreEmptyArgumentException("Setting");
                }
                SetChanged();
            }
        }
        /// <summary>
        /// Null is accepted and stored as is; RefreshMember maps DBNull back to null.
        /// </summary>
        public string Value {
            get {
                OnAccess();
                return m_Value;
            }
            set {
                if (Root().AllowSetterToRefreshMember) {
                    OnAccess();
                }
                if (!CanChange(true)) {
                    return;
                }
                m_Value = value;
                SetChanged();
            }
        }
    }
    #endregion ApplicationBookingStoreRoleSetting
}
