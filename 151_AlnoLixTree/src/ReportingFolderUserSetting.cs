/*
 * Represents one stored value for a setting, tied to a reporting folder and optionally to an
 * authorization user, on the same DataObjectBase load and save cycle. The user key and the Value
 * column may hold DBNull. RefreshMember turns DBNull into Guid.Empty or null, and UpdateMember
 * writes an empty user key back as DBNull, so a missing user survives a round trip. Most getters
 * call OnAccess before reading a field. Empty folder and user keys yield null rather than an
 * exception, and the user setter clears the link instead of throwing. The setting key behaves as a
 * required reference.
 */
using System;

namespace AlnoLix.Tree
{
    /// <summary>
    /// ReportingFolderUserSetting の実装クラスです。
    /// </summary>
    public class ReportingFolderUserSetting : DataObjectBase
    {
        internal const string CLASSNAME = "ReportingFolderUserSetting";
        /// <summary>
        /// ObjectType and ObjectName report this value, not CLASSNAME.
        /// </summary>
        internal const string OBJECT_TYPE = "ReportingObjectUserSetting";
        internal const bool OBJECTGROUP_SSO = false;
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDFOLDERREPORT = "IDFolderReport";
        internal const string MEMBER_IDAUTHORIZATIONUSER = "IDAuthorizationUser";
        internal const string MEMBER_IDSETTING = "IDSetting";
        internal const string MEMBER_VALUE = "Value";

        private System.Guid m_ID;
        private System.Guid m_IDFolderReport;
        private System.Guid m_IDAuthorizationUser;
        private System.Guid m_IDSetting;
        private string m_Value;

        public static string Property_ID { get { return MEMBER_ID; } }
        public static string Property_IDFolderReport { get { return MEMBER_IDFOLDERREPORT; } }
        public static string Property_IDAuthorizationUser { get { return MEMBER_IDAUTHORIZATIONUSER; } }
        public static string Property_IDSetting { get { return MEMBER_IDSETTING; } }
        public static string Property_Value { get { return MEMBER_VALUE; } }

        /// <summary>
        /// Lists five columns, in the same order as the fields: the key, the folder, the user, the
        /// setting and the value.
        /// </summary>
        internal override System.Collections.Specialized.StringCollection DataMembers()
        {
            System.Collections.Specialized.StringCollection col = new System.Collections.Specialized.StringCollection();
            col.Add(MEMBER_ID);
            col.Add(MEMBER_IDFOLDERREPORT);
            col.Add(MEMBER_IDAUTHORIZATIONUSER);
            col.Add(MEMBER_IDSETTING);
            col.Add(MEMBER_VALUE);
            return col;
        }

        protected internal ReportingFolderUserSetting(DataCollectionBase Parent, bool ReadOnly)
            : base(Parent, ReadOnly)
        { }

        public override System.Guid Identification() { return m_ID; }
        internal override void Identification(System.Guid ID) { m_ID = ID; }
        internal override string IdentificationColumn() { return MEMBER_ID; }
        internal override bool IsSsoMember() { return OBJECTGROUP_SSO; }
        internal override bool MultipleParentType() { return true; }
        public override string IdentificationName() { return string.Empty; }
        public override string ObjectType() { return OBJECT_TYPE; }
        public static string ObjectName() { return OBJECT_TYPE; }

        protected override void RefreshCollections()
        {
            if (ID == System.Guid.Empty)
            { }
        }
        protected override bool MakeNameUnique()
        { return false; }

        /// <summary>
        /// Resets the foreign keys to Guid.Empty and the value to null after the base reset.
        /// </summary>
        protected internal override void Clear()
        {
            base.Clear();
            m_IDFolderReport = System.Guid.Empty;
            m_IDAuthorizationUser = System.Guid.Empty;
            m_IDSetting = System.Guid.Empty;
            m_Value = null;
        }

        internal override bool SupportLazyLoading()
        { return false; }

        internal override void RefreshMember(System.Data.DataRow dr)
        {
            m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            m_IDFolderReport = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDFOLDERREPORT].ToString());
            // A DBNull user column is stored as Guid.Empty, which the getters treat as no user.
            if (!(dr[MEMBER_IDAUTHORIZATIONUSER] is System.DBNull))
            { m_IDAuthorizationUser = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDAUTHORIZATIONUSER].ToString()); }
            else
            { m_IDAuthorizationUser = System.Guid.Empty; }
            m_IDSetting = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDSETTING].ToString());
            // A non-null Value is cast directly to string, so the column must hold text or the
            // cast throws.
            if (!(dr[MEMBER_VALUE] is System.DBNull))
            { m_Value = (string)dr[MEMBER_VALUE]; }
            else
            { m_Value = null; }
        }
        protected override void UpdateMember(System.Data.DataTable dt, ref object[] arr)
        {
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDFOLDERREPORT)] = m_IDFolderReport;
            // Guid.Empty is written back as DBNull, which mirrors the read above.
            if (m_IDAuthorizationUser == System.Guid.Empty)
            { arr[dt.Columns.IndexOf(MEMBER_IDAUTHORIZATIONUSER)] = System.DBNull.Value; }
            else
            { arr[dt.Columns.IndexOf(MEMBER_IDAUTHORIZATIONUSER)] = m_IDAuthorizationUser; }
            arr[dt.Columns.IndexOf(MEMBER_IDSETTING)] = m_IDSetting;
            // m_Value is placed as it is; a null reference is not turned into DBNull here.
            arr[dt.Columns.IndexOf(MEMBER_VALUE)] = m_Value;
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
        /// recursive is ignored.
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
        public new ReportingFolderUserSettings Parent { get { OnAccess(); return (ReportingFolderUserSettings)m_Parent; } }
        /// <summary>
        /// Asks the root's factory for a new history collection on every read.
        /// </summary>
        public ReportingFolderUserSettingHistories History
        {
            get
            {
                ReportingFolderUserSettingHistories res = this.Root().Factory.CreateReportingFolderUserSettingHistories(this.Root(), this);
                return res;
            }
        }
        /// <summary>
        /// Unlike the other key properties, this one has a public setter guarded by CanChange. It
        /// accepts any Guid, including Guid.Empty, without checking that a folder exists.
        /// </summary>
        public System.Guid IDFolderReport
        {
            get
            {
                OnAccess();
                return m_IDFolderReport;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
                    m_IDFolderReport = value;
                    SetChanged();
                }
            }
        }
        /// <summary>
        /// Read-only. It returns null for an empty key; otherwise it looks in the cache and then
        /// queries by the uppercase ID filter.
        /// </summary>
        public ReportingFolder FolderReport
        {
            get
            {
                OnAccess();
                if (m_IDFolderReport != System.Guid.Empty)
                {
                    ITreeBase res = this.Root().Cache.GetObject(m_IDFolderReport);
                    if (res is ReportingFolder)
                    { return (ReportingFolder)res; }
                    else
                    {
                        ReportingFolders coll = this.Root().Factory.CreateReportingFolders(null, IsReadOnly);
                        coll.Init(WC_PREFIX + "ID='" + m_IDFolderReport.ToString().ToUpper() + "'");
                        return coll[m_IDFolderReport];
                    }
                }
                else
                { return null; }
            }
        }
        /// <summary>
        /// The internal setter bypasses CanChange and SetChanged, and the getter skips OnAccess.
        /// </summary>
        public System.Guid AuthorizationUserID
        {
            get { return m_IDAuthorizationUser; }
            internal set { m_IDAuthorizationUser = value; }
        }
        /// <summary>
        /// Returns null when no user is linked; otherwise it uses the same cache-then-query lookup
        /// as FolderReport.
        /// </summary>
        public AuthorizationObject AuthorizationUser
        {
            get
            {
                OnAccess();
                if (m_IDAuthorizationUser != System.Guid.Empty)
                {
                    ITreeBase res = this.Root().Cache.GetObject(m_IDAuthorizationUser);
                    if (res is AuthorizationObject)
                    { return (AuthorizationObject)res; }
                    else
                    {
                        AuthorizationObjects coll = this.Root().Factory.CreateAuthorizationObjects(null, IsReadOnly);
                        coll.Init(WC_PREFIX + "ID='" + m_IDAuthorizationUser.ToString().ToUpper() + "'");
                        return coll[m_IDAuthorizationUser];
                    }
                }
                else
                { return null; }
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
                    // A null value or a user from another root clears the link to Guid.Empty
                    // instead of throwing, and UpdateMember then saves that as DBNull.
                    if (value != null)
                    {
                        if (this.Root() == value.Root())
                        { m_IDAuthorizationUser = value.Identification(); }
                        else
                        { m_IDAuthorizationUser = System.Guid.Empty; }
                    }
                    else
                    { m_IDAuthorizationUser = System.Guid.Empty; }
                    // The record is marked changed even when the link was cleared.
                    SetChanged();
                }
            }
        }
        public System.Guid SettingID
        {
            get { return m_IDSetting; }
            internal set { m_IDSetting = value; }
        }
        /// <summary>
        /// Unlike the folder and the user, an empty setting key throws
        /// EmptyMemberPropertyException, and the setter rejects null or a setting from another
        /// root.
        /// </summary>
        public Setting Setting
        {
            get
            {
                OnAccess();
                if (m_IDSetting != System.Guid.Empty)
                {
                    ITreeBase res = this.Root().Cache.GetObject(m_IDSetting);
                    if (res is Setting)
                    { return (Setting)res; }
                    else
                    {
                        Settings coll = this.Root().Factory.CreateSettings(null, IsReadOnly);
                        coll.Init(WC_PREFIX + "ID='" + m_IDSetting.ToString().ToUpper() + "'");
                        return coll[m_IDSetting];
                    }
                }
                else
                { throw new EmptyMemberPropertyException(ObjectType(), Identification(), "Setting"); }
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
                        { m_IDSetting = value.Identification(); }
                        else
                        { throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), this.Root().CosID, value.Root().CosID); }
                    }
                    else
                    { throw new AlnoLix.Tools.DWCoreEmptyArgumentException("Setting"); }
                    SetChanged();
                }
            }
        }
        /// <summary>
        /// Accepts any string, including null; SetChanged runs only when CanChange(true) allows the
        /// change.
        /// </summary>
        public string Value
        {
            get
            {
                OnAccess();
                return m_Value;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
                    m_Value = value;
                    SetChanged();
                }
            }
        }

    }
}
