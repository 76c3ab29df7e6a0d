/*
 * Models one manual single-sign-on user row as a data object with one lazily loaded column.
 * RefreshMember copies most columns from a DataRow, LoadLazy fills PasswordHistory on its own, and
 * UpdateMember writes all thirteen columns into a row array. Most getters call OnAccess before
 * returning a field. Setters store a value only when CanChange allows it, and then call
 * SetChanged. Three child collections (manual groups, roles, property values) are created on first
 * read from a where clause built on the user's ID; refresh, unload and save touch only the
 * collections that already exist. ValidityDate and Security wrap the Validity and UserSecurity
 * strings through Serialize and Deserialize.
 */
using System;
using AlnoLix.Tools;
using AlnoLix.Tools.SSO;
namespace AlnoLix.Tree
{
    /// <summary>
    /// Represents the SsoManualUser in the TORVODEX Domain Framework.
    /// </summary>
    public class SsoManualUser : DataObjectBase
    {

        /// <summary>
        /// CLASSNAME and OBJECT_TYPE hold the same text. OBJECT_TYPE is what ObjectType and
        /// ObjectName return.
        /// </summary>
        internal const string CLASSNAME = "SsoManualUser";
        internal const string OBJECT_TYPE = "SsoManualUser";
        /// <summary>
        /// IsSsoMember returns this flag.
        /// </summary>
        internal const bool OBJECTGROUP_SSO = true;

        /// <summary>
        /// These column names are shared by DataMembers, RefreshMember, LoadLazy, UpdateMember and
        /// the static Property_ accessors, so a renamed column needs only its constant changed
        /// here.
        /// </summary>
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_NAME = "Name";
        internal const string MEMBER_DESCRIPTION = "Description";
        internal const string MEMBER_PASSWORD = "Password";
        internal const string MEMBER_PASSWORDDATE = "PasswordDate";
        internal const string MEMBER_FORCEPASSWORDCHANGE = "ForcePasswordChange";
        internal const string MEMBER_PASSWORDLIFETIMECHECKDISABLED = "PasswordLifetimeCheckDisabled";
        internal const string MEMBER_ACCOUNTDISABLED = "AccountDisabled";
        internal const string MEMBER_BADLOGINCOUNT = "BadLoginCount";
        internal const string MEMBER_PASSWORDHISTORY = "PasswordHistory";
        internal const string MEMBER_CULTURE = "Culture";
        internal const string MEMBER_USERSECURITY = "UserSecurity";
        internal const string MEMBER_VALIDITY = "Validity";


        /// <summary>
        /// The defaults hold until RefreshMember or a setter replaces them. Name starts as an empty
        /// string, while the other text fields start as null.
        /// </summary>
        private Guid m_ID = System.Guid.Empty;
        private string m_Name = string.Empty;
        private string m_Description = null;
        private string m_Password = null;
        /// <summary>
        /// Set to the time the object is constructed, until RefreshMember reads the stored date or
        /// the setter changes it.
        /// </summary>
        private System.DateTime m_PasswordDate = System.DateTime.Now;
        private bool m_ForcePasswordChange = false;
        private bool m_PasswordLifetimeCheckDisabled = false;
        private bool m_AccountDisabled = false;
        private int m_BadLoginCount = 0;
        /// <summary>
        /// RefreshMember never reads PasswordHistory. The lazy flag records that the value has been
        /// loaded or set. The changed flag records that it was set since the last load or save.
        /// </summary>
        private string m_PasswordHistory = null;
        // Lazy Values...
        private bool m_Lazy_PasswordHistory = false;
        // Lazy Changed...
        private bool m_Changed_PasswordHistory = false;
        private string m_Culture = null;
        private string m_UserSecurity = null;
        private string m_Validity = null;


        // Collection-Declarations
        private SsoManualUserManualGroups m_SsoManualUserManualGroups = null;
        /// <summary>
        /// Each child collection stays null until its getter runs while the ID is non-empty. While
        /// it is null, RefreshCollections, FreeUnchangedLazyProperties and
        /// UpdateWithChildCollections skip it.
        /// </summary>
        private SsoManualUserRoles m_SsoManualUserRoles = null;
        private SsoManualUserPropertyValues m_SsoManualUserPropertyValues = null;

        /// <summary>
        /// Constructor.
        /// </summary>
        protected internal SsoManualUser(DataCollectionBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
        {
        }

        /// <summary>
        /// Title Constant.
        /// </summary>
        public static string Property_ID
        {
            // The static Property_ accessors expose the column-name constants, so callers can name
            // a member without having an instance.
            get { return MEMBER_ID; }
        }

        /// <summary>
        /// Title Constant.
        /// </summary>
        public static string Property_Name
        {
            get { return MEMBER_NAME; }
        }

        /// <summary>
        /// Title Constant.
        /// </summary>
        public static string Property_Description
        {
            get { return MEMBER_DESCRIPTION; }
        }

        /// <summary>
        /// Title Constant.
        /// </summary>
        public static string Property_Password
        {
            get { return MEMBER_PASSWORD; }
        }

        /// <summary>
        /// Title Constant.
        /// </summary>
        public static string Property_PasswordDate
        {
            get { return MEMBER_PASSWORDDATE; }
        }

        /// <summary>
        /// Title Constant.
        /// </summary>
        public static string Property_ForcePasswordChange
        {
            get { return MEMBER_FORCEPASSWORDCHANGE; }
        }

        /// <summary>
        /// Title Constant.
        /// </summary>
        public static string Property_PasswordLifetimeCheckDisabled
        {
            get { return MEMBER_PASSWORDLIFETIMECHECKDISABLED; }
        }

        /// <summary>
        /// Title Constant.
        /// </summary>
        public static string Property_AccountDisabled
        {
            get { return MEMBER_ACCOUNTDISABLED; }
        }

        /// <summary>
        /// Title Constant.
        /// </summary>
        public static string Property_BadLoginCount
        {
            get { return MEMBER_BADLOGINCOUNT; }
        }

        /// <summary>
        /// Title Constant.
        /// </summary>
        public static string Property_PasswordHistory
        {
            get { return MEMBER_PASSWORDHISTORY; }
        }

        /// <summary>
        /// Title Constant.
        /// </summary>
        public static string Property_Culture
        {
            get { return MEMBER_CULTURE; }
        }

        /// <summary>
        /// Title Constant.
        /// </summary>
        public static string Property_UserSecurity
        {
            get { return MEMBER_USERSECURITY; }
        }

        /// <summary>
        /// Title Constant.
        /// </summary>
        public static string Property_Validity
        {
            get { return MEMBER_VALIDITY; }
        }

        /// <summary>
        /// Builds a new collection on every call. It lists all thirteen columns, including the
        /// lazily loaded PasswordHistory.
        /// </summary>
        internal override System.Collections.Specialized.StringCollection DataMembers()
        {
            System.Collections.Specialized.StringCollection dataMembers = new System.Collections.Specialized.StringCollection();
            dataMembers.Add(MEMBER_ID);
            dataMembers.Add(MEMBER_NAME);
            dataMembers.Add(MEMBER_DESCRIPTION);
            dataMembers.Add(MEMBER_PASSWORD);
            dataMembers.Add(MEMBER_PASSWORDDATE);
            dataMembers.Add(MEMBER_FORCEPASSWORDCHANGE);
            dataMembers.Add(MEMBER_PASSWORDLIFETIMECHECKDISABLED);
            dataMembers.Add(MEMBER_ACCOUNTDISABLED);
            dataMembers.Add(MEMBER_BADLOGINCOUNT);
            dataMembers.Add(MEMBER_PASSWORDHISTORY);
            dataMembers.Add(MEMBER_CULTURE);
            dataMembers.Add(MEMBER_USERSECURITY);
            dataMembers.Add(MEMBER_VALIDITY);
            return dataMembers;
        }

        /// <summary>
        /// ID.
        /// </summary>
        /// <remarks>
        ///  (read-only)
        /// </remarks>
        public override System.Guid Identification()
        {
            // Returns the field without calling OnAccess, unlike IdentificationName. The child
            // collection getters use it to decide whether they can be created yet.
            return m_ID;
        }

        internal override void Identification(Guid ID)
        {
            m_ID = ID;
        }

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
            // Returns true, while the Parent property below still casts the owning collection to
            // SsoManualUsers.
            return true;
        }

        public override string IdentificationName()
        {
            // Runs OnAccess before it reads m_Name, as the Name getter does.
            OnAccess();
            return m_Name;
        }

        public override string ObjectType()
        {
            return OBJECT_TYPE;
        }

        public static string ObjectName()
        {
            return OBJECT_TYPE;
        }


        protected override void RefreshCollections()
        {
            // A user without an ID has nothing to reload. Only the collections already created are
            // told to refresh; the others are built fresh when they are next read.
            if (ID == System.Guid.Empty)
                return;

            if (m_SsoManualUserManualGroups != null)
                m_SsoManualUserManualGroups.ForceRefresh();

            if (m_SsoManualUserRoles != null)
                m_SsoManualUserRoles.ForceRefresh();

            if (m_SsoManualUserPropertyValues != null)
                m_SsoManualUserPropertyValues.ForceRefresh();

        }

        protected override bool MakeNameUnique()
        {
            return false;
        }

        /// <summary>
        /// m_ID and m_PasswordDate keep their values; the lazy PasswordHistory flag is reset. The
        /// child collections are dropped and rebuilt on next access.
        /// </summary>
        protected internal override void Clear()
        {
            base.Clear();
            m_Name = string.Empty;
            m_Description = null;
            m_Password = null;
            m_ForcePasswordChange = false;
            m_PasswordLifetimeCheckDisabled = false;
            m_AccountDisabled = false;
            m_BadLoginCount = 0;
            m_PasswordHistory = null;
            m_Lazy_PasswordHistory = false;
            m_Culture = null;
            m_UserSecurity = null;
            m_Validity = null;

            m_SsoManualUserManualGroups = null;
            m_SsoManualUserRoles = null;
            m_SsoManualUserPropertyValues = null;

        }

        internal override bool SupportLazyLoading()
        {
            return true;
        }

        /// <summary>
        /// Name, PasswordDate and BadLoginCount must not be DBNull. The direct casts throw
        /// InvalidCastException on DBNull, and so does Convert.ToInt32. The optional text columns
        /// turn DBNull into null. PasswordHistory is left to LoadLazy.
        /// </summary>
        internal override void RefreshMember(System.Data.DataRow dr)
        {
            // The ID value goes through its string form before DWConvertion.ToGuid parses it.
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            m_Name = (string)dr[MEMBER_NAME];
            if (!(dr[MEMBER_DESCRIPTION] is System.DBNull))
                m_Description = (string)dr[MEMBER_DESCRIPTION];
            else
                m_Description = null;
            if (!(dr[MEMBER_PASSWORD] is System.DBNull))
                m_Password = (string)dr[MEMBER_PASSWORD];
            else
                m_Password = null;
            m_PasswordDate = (System.DateTime)dr[MEMBER_PASSWORDDATE];
            // The three flags go through DWConvertion.ToBoolean instead of a direct cast.
            m_ForcePasswordChange = DWConvertion.ToBoolean(dr[MEMBER_FORCEPASSWORDCHANGE]);
            m_PasswordLifetimeCheckDisabled = DWConvertion.ToBoolean(dr[MEMBER_PASSWORDLIFETIMECHECKDISABLED]);
            m_AccountDisabled = DWConvertion.ToBoolean(dr[MEMBER_ACCOUNTDISABLED]);
            m_BadLoginCount = Convert.ToInt32(dr[MEMBER_BADLOGINCOUNT]);
            if (!(dr[MEMBER_CULTURE] is System.DBNull))
                m_Culture = (string)dr[MEMBER_CULTURE];
            else
                m_Culture = null;
            if (!(dr[MEMBER_USERSECURITY] is System.DBNull))
                m_UserSecurity = (string)dr[MEMBER_USERSECURITY];
            else
                m_UserSecurity = null;
            if (!(dr[MEMBER_VALIDITY] is System.DBNull))
                m_Validity = (string)dr[MEMBER_VALIDITY];
            else
                m_Validity = null;
        }
        protected override void UpdateMember(System.Data.DataTable dt, ref object[] arr)
        {
            // If PasswordHistory were not loaded yet, m_PasswordHistory would still be null and
            // would be written into arr as null. This call loads it first.
            if (!LazyLoaded()) LoadLazyProperties(true);

            // Each value goes into the slot that dt.Columns.IndexOf returns for its column. A
            // column missing from dt gives -1, and the assignment then throws
            // IndexOutOfRangeException.
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
            arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
            arr[dt.Columns.IndexOf(MEMBER_PASSWORD)] = m_Password;
            arr[dt.Columns.IndexOf(MEMBER_PASSWORDDATE)] = m_PasswordDate;
            arr[dt.Columns.IndexOf(MEMBER_FORCEPASSWORDCHANGE)] = m_ForcePasswordChange;
            arr[dt.Columns.IndexOf(MEMBER_PASSWORDLIFETIMECHECKDISABLED)] = m_PasswordLifetimeCheckDisabled;
            arr[dt.Columns.IndexOf(MEMBER_ACCOUNTDISABLED)] = m_AccountDisabled;
            arr[dt.Columns.IndexOf(MEMBER_BADLOGINCOUNT)] = m_BadLoginCount;
            arr[dt.Columns.IndexOf(MEMBER_PASSWORDHISTORY)] = m_PasswordHistory;
            arr[dt.Columns.IndexOf(MEMBER_CULTURE)] = m_Culture;
            arr[dt.Columns.IndexOf(MEMBER_USERSECURITY)] = m_UserSecurity;
            arr[dt.Columns.IndexOf(MEMBER_VALIDITY)] = m_Validity;
        }

        protected override void UpdateMemberFinished()
        {
            // After a save the history counts as unchanged again, so FreeUnchangedLazyProperties
            // may drop it.
            m_Changed_PasswordHistory = false;
        }

        protected override void LoadLazy(System.Data.DataRow dr, bool refresh)
        {
            // An invalid object keeps its lazy state as it is.
            if (!IsValid)
                return;

            // The condition reduces to "not yet loaded, or refresh is true". For example, with the
            // flag true and refresh false, a value set through the property is kept. With refresh
            // true, a pending edit is overwritten from dr and the changed flag is cleared.
            if (!m_Lazy_PasswordHistory || (m_Lazy_PasswordHistory && refresh != false))
            {
                if (!(dr[MEMBER_PASSWORDHISTORY] is System.DBNull))
                    m_PasswordHistory = (string)dr[MEMBER_PASSWORDHISTORY];
                else
                    m_PasswordHistory = null;
                m_Lazy_PasswordHistory = true;
                m_Changed_PasswordHistory = false;
            }
        }

        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
            // Only a loaded and unchanged history is dropped. An edited one stays in memory so it
            // can still be saved. The next PasswordHistory read loads it again.
            if (m_Lazy_PasswordHistory == true && m_Changed_PasswordHistory == false)
            {
                m_Lazy_PasswordHistory = false;
                m_PasswordHistory = null;
            }

            // The recursive unload reaches only the child collections that already exist.
            if (recursive)
            {
                if (m_SsoManualUserManualGroups != null)
                    m_SsoManualUserManualGroups.UnloadLazyProperties(true);

                if (m_SsoManualUserRoles != null)
                    m_SsoManualUserRoles.UnloadLazyProperties(true);

                if (m_SsoManualUserPropertyValues != null)
                    m_SsoManualUserPropertyValues.UnloadLazyProperties(true);

            }

        }
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            // An invalid object returns true with nothing saved.
            if (IsValid)
            {
                // The user row is updated first, and only when it is checked out or new. After
                // that come property values, then manual groups, then roles, each only if it was
                // created. The first false stops the remaining steps and is returned.
                if (IsCheckedout || IsNew)
                    if (!Update(throwException))
                        return false;


                if (m_SsoManualUserPropertyValues != null)
                    if (!m_SsoManualUserPropertyValues.UpdateChilds(recursive, throwException))
                        return false;

                if (m_SsoManualUserManualGroups != null)
                    if (!m_SsoManualUserManualGroups.UpdateChilds(recursive, throwException))
                        return false;

                if (m_SsoManualUserRoles != null)
                    if (!m_SsoManualUserRoles.UpdateChilds(recursive, throwException))
                        return false;

            }

            return true;
        }

        /// <summary>
        /// ID.
        /// </summary>
        /// <remarks>
        ///  (read-only)
        /// </remarks>
        public System.Guid ID
        {
            get
            {
                // Unlike the other getters, ID does not call OnAccess.
                return m_ID;
            }
        }

        /// <summary>
        /// Parent.
        /// </summary>
        /// <remarks>
        ///  (read-only)
        /// </remarks>
        public SsoManualUsers Parent
        {
            get
            {
                OnAccess();
                // The cast expects m_Parent to be an SsoManualUsers collection; a parent of
                // another type makes this getter throw InvalidCastException.
                return (SsoManualUsers)m_Parent;
            }
        }

        /// <summary>
        /// History.
        /// </summary>
        public SsoManualUserHistories History
        {
            get
            {
                // The result is not cached. Each read calls the factory again with this user as
                // the parent.
                SsoManualUserHistories anSsoManualUserHistory = Root().Factory.CreateSsoManualUserHistories(Root(), this);
                return anSsoManualUserHistory;
            }
        }

        /// <summary>
        /// Name.
        /// </summary>
        /// <remarks>
        /// Max. length 50
        /// </remarks>
        public string Name
        {
            get
            {
                OnAccess();
                return m_Name;
            }

            set
            {
                // Every setter below follows this pattern. If the Root allows it, OnAccess runs
                // before the write. If CanChange(true) returns false, the value is not stored and
                // SetChanged is not called. Otherwise the field is assigned and SetChanged marks
                // the object as changed.
                if (Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }

                if (CanChange(true))
                {
                    m_Name = value;
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Description.
        /// </summary>
        /// <remarks>
        /// Max. length 300
        /// </remarks>
        public string Description
        {
            get
            {
                OnAccess();
                return m_Description;
            }

            set
            {
                if (Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }

                if (CanChange(true))
                {
                    m_Description = value;
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Password.
        /// </summary>
        /// <remarks>
        /// Max. length 100
        /// </remarks>
        public string Password
        {
            get
            {
                OnAccess();
                return m_Password;
            }

            set
            {
                if (Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }

                if (CanChange(true))
                {
                    m_Password = value;
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// PasswordDate.
        /// </summary>
        public System.DateTime PasswordDate
        {
            get
            {
                OnAccess();
                return m_PasswordDate;
            }

            set
            {
                if (Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }

                if (CanChange(true))
                {
                    m_PasswordDate = value;
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// ForcePasswordChange.
        /// </summary>
        public bool ForcePasswordChange
        {
            get
            {
                OnAccess();
                return m_ForcePasswordChange;
            }

            set
            {
                if (Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }

                if (CanChange(true))
                {
                    m_ForcePasswordChange = value;
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// PasswordLifetimeCheckDisabled.
        /// </summary>
        public bool PasswordLifetimeCheckDisabled
        {
            get
            {
                OnAccess();
                return m_PasswordLifetimeCheckDisabled;
            }

            set
            {
                if (Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }

                if (CanChange(true))
                {
                    m_PasswordLifetimeCheckDisabled = value;
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// AccountDisabled.
        /// </summary>
        public bool AccountDisabled
        {
            get
            {
                OnAccess();
                return m_AccountDisabled;
            }

            set
            {
                if (Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }

                if (CanChange(true))
                {
                    m_AccountDisabled = value;
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// BadLoginCount.
        /// </summary>
        public int BadLoginCount
        {
            get
            {
                OnAccess();
                return m_BadLoginCount;
            }

            set
            {
                if (Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }

                if (CanChange(true))
                {
                    m_BadLoginCount = value;
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// PasswordHistory.
        /// </summary>
        public string PasswordHistory
        {
            get
            {
                OnAccess();
                // The value is loaded only when both this flag and LazyLoaded report it as absent.
                if (!m_Lazy_PasswordHistory && !LazyLoaded())
                    LoadLazyProperties(true);
                return m_PasswordHistory;
            }

            set
            {
                if (Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }

                if (CanChange(true))
                {
                    m_PasswordHistory = value;
                    // The value is marked as both loaded and changed. This keeps LoadLazy without
                    // refresh from overwriting it, and keeps FreeUnchangedLazyProperties from
                    // dropping it before UpdateMemberFinished runs.
                    m_Lazy_PasswordHistory = true;
                    m_Changed_PasswordHistory = true;
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Culture.
        /// </summary>
        /// <remarks>
        /// Max. length 50
        /// </remarks>
        public string Culture
        {
            get
            {
                OnAccess();
                return m_Culture;
            }

            set
            {
                if (Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }

                if (CanChange(true))
                {
                    m_Culture = value;
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// UserSecurity.
        /// </summary>
        public string UserSecurity
        {
            get
            {
                OnAccess();
                return m_UserSecurity;
            }

            set
            {
                if (Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }

                if (CanChange(true))
                {
                    m_UserSecurity = value;
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Validity.
        /// </summary>
        public string Validity
        {
            get
            {
                OnAccess();
                return m_Validity;
            }

            set
            {
                if (Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }

                if (CanChange(true))
                {
                    m_Validity = value;
                    SetChanged();
                }
            }
        }



        /// <summary>
        /// SsoManualUserManualGroups.
        /// </summary>
        public SsoManualUserManualGroups SsoManualUserManualGroups
        {
            get
            {
                // The collection is built once, on the first read after the user has an ID; with
                // an empty ID the getter returns null. The where clause filters IDManualUser on
                // the upper-cased ID. The second Init argument is false for a new user.
                if (m_SsoManualUserManualGroups == null && Identification() != Guid.Empty)
                {
                    // Get the Instance
                    m_SsoManualUserManualGroups = Root().Factory.CreateSsoManualUserManualGroups(this, IsReadOnly);

                    // Init with where....
                    m_SsoManualUserManualGroups.Init(WC_PREFIX + "IDManualUser='" + Identification().ToString().ToUpper() + "'", !IsNew);
                }
                return m_SsoManualUserManualGroups;
            }
        }

        /// <summary>
        /// SsoManualUserRoles.
        /// </summary>
        public SsoManualUserRoles SsoManualUserRoles
        {
            get
            {
                // Like the manual groups getter, but the where clause filters on IDCombAuthObj.
                if (m_SsoManualUserRoles == null && Identification() != Guid.Empty)
                {
                    // Get the Instance
                    m_SsoManualUserRoles = Root().Factory.CreateSsoManualUserRoles(this, IsReadOnly);

                    // Init with where....
                    m_SsoManualUserRoles.Init(WC_PREFIX + "IDCombAuthObj='" + Identification().ToString().ToUpper() + "'", !IsNew);
                }
                return m_SsoManualUserRoles;
            }
        }

        /// <summary>
        /// SsoManualUserPropertyValues.
        /// </summary>
        public SsoManualUserPropertyValues SsoManualUserPropertyValues
        {
            get
            {
                // Same filter column as the roles: IDCombAuthObj, matched against the upper-cased
                // ID.
                if (m_SsoManualUserPropertyValues == null && Identification() != Guid.Empty)
                {
                    // Get the Instance
                    m_SsoManualUserPropertyValues = Root().Factory.CreateSsoManualUserPropertyValues(this, IsReadOnly);

                    // Init with where....
                    m_SsoManualUserPropertyValues.Init(WC_PREFIX + "IDCombAuthObj='" + Identification().ToString().ToUpper() + "'", !IsNew);
                }
                return m_SsoManualUserPropertyValues;
            }
        }

        public ValidityDate ValidityDate
        {
            get
            {
                // Each read builds a new ValidityDate from the Validity string. Changing the
                // returned object does not change the user until it is assigned back.
                ValidityDate val = new ValidityDate();
                val.Deserialize(Validity);
                return val;
            }
            set
            {
                ValidityDate val = value;
                // The setter stores the serialized text through the Validity property, so that
                // property's CanChange check and SetChanged apply.
                Validity = val.Serialize();
            }
        }
        public AlnoLix.Tools.SSO.UserSecurity Security
        {
            get
            {
                // Same pattern as ValidityDate: each read deserializes the UserSecurity string
                // into a new object.
                AlnoLix.Tools.SSO.UserSecurity security = new AlnoLix.Tools.SSO.UserSecurity();
                security.Deserialize(UserSecurity);
                return security;
            }
            set
            {
                AlnoLix.Tools.SSO.UserSecurity security = value;
                // Writing goes through the UserSecurity property, so it is stored only when
                // CanChange allows it.
                UserSecurity = security.Serialize();
            }
        }
    }
}
