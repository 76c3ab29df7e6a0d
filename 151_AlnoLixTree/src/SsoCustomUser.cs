using System;
using AlnoLix.Tools;
using System.Data;
using AlnoLix.ServerAPI;
using AlnoLix.LogAPI;

namespace AlnoLix.Tree
{
    #region SsoCustomUser

    /// <summary>
    /// Class <c>SsoCustomUser</c> represents SsoCustomUser object in backend and also its attributtes and properties.
    /// </summary>
    public class SsoCustomUser : DataObjectBase
    {
        #region Consts

        /// <summary>
        /// Constant containing name of represented class.
        /// </summary>
        internal const string CLASSNAME = "SsoCustomUser";

        /// <summary>
        /// Constant containing constant the same as <c>CLASSNAME</c> - needed for special usage.
        /// </summary>
        internal const string OBJECT_TYPE = "SsoCustomUser"; //have to be same as CLASSNAME

        /// <summary>
        /// Constant that inform whether this object is Sso_Member object.
        /// </summary>
        internal const bool OBJECTGROUP_SSO = true;

        /// <summary>
        /// Constant containing name of property <c>ID</c>.
        /// </summary>
        internal const string MEMBER_ID = "ID";

        /// <summary>
        /// Constant containing name of property <c>SSOType</c>.
        /// </summary>
        internal const string MEMBER_SSOTYPE = "SSOType";

        /// <summary>
        /// Constant containing name of property <c>Name</c>.
        /// </summary>
        internal const string MEMBER_NAME = "Name";

        /// <summary>
        /// Constant containing name of property <c>Description</c>.
        /// </summary>
        internal const string MEMBER_DESCRIPTION = "Description";

        /// <summary>
        /// Constant containing name of property <c>Identifier</c>.
        /// </summary>
        internal const string MEMBER_IDENTIFIER = "Identifier";

        /// <summary>
        /// Constant containing name of property <c>AccountDisabled</c>.
        /// </summary>
        internal const string MEMBER_ACCOUNTDISABLED = "AccountDisabled";

        /// <summary>
        /// Constant containing name of property <c>Validity</c>.
        /// </summary>
        internal const string MEMBER_VALIDITY = "Validity";

        #endregion

        #region Properties

        /// <summary>
        /// String constant containing the name of property <c>ID</c>.
        /// </summary>
        public static string Property_ID { get { return MEMBER_ID; } }

        /// <summary>
        /// String constant containing the name of property <c>SSOType</c>.
        /// </summary>
        public static string Property_SSOType { get { return MEMBER_SSOTYPE; } }

        /// <summary>
        /// String constant containing the name of property <c>Name</c>.
        /// </summary>
        public static string Property_Name { get { return MEMBER_NAME; } }

        /// <summary>
        /// String constant containing the name of property <c>Description</c>.
        /// </summary>
        public static string Property_Description { get { return MEMBER_DESCRIPTION; } }

        /// <summary>
        /// String constant containing the name of property <c>Identifier</c>.
        /// </summary>
        public static string Property_Identifier { get { return MEMBER_IDENTIFIER; } }

        /// <summary>
        /// String constant containing the name of property <c>AccountDisabled</c>.
        /// </summary>
        public static string Property_AccountDisabled { get { return MEMBER_ACCOUNTDISABLED; } }

        /// <summary>
        /// String constant containing the name of property <c>Validity</c>.
        /// </summary>
        public static string Property_Validity { get { return MEMBER_VALIDITY; } }

        #endregion

        #region Object Members

        private System.Guid m_ID;
        private System.Guid m_SSOType;
        private string m_Description;
        private bool m_AccountDisabled;
        private string m_Validity;
        private string m_Name = string.Empty;
        private string m_Identifier = string.Empty;

        /// <summary>
        /// Method used to obtain data object's properties
        /// </summary>
        internal override System.Collections.Specialized.StringCollection DataMembers()
        {
            return new System.Collections.Specialized.StringCollection()
                {
                    MEMBER_ID, 
                    MEMBER_SSOTYPE, 
                    MEMBER_NAME, 
                    MEMBER_DESCRIPTION, 
                    MEMBER_IDENTIFIER, 
                    MEMBER_ACCOUNTDISABLED, 
                    MEMBER_VALIDITY
                };
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor of <c>SsoCustomUser</c> object
        /// </summary>
        /// <param name="Parent">Reference to parent collectionbase</param>
        /// <param name="ReadOnly">Determine read only data object</param>
        protected internal SsoCustomUser(DataCollectionBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Method used to obtain data object's identification
        /// </summary>
        public override Guid Identification()
        {
            return m_ID;
        }

        /// <summary>
        /// Method used to assign data object's identification
        /// </summary>
        internal override void Identification(System.Guid ID)
        {
            m_ID = ID;
        }

        /// <summary>
        /// Method used to obtain data object's identification column
        /// </summary>
        internal override string IdentificationColumn()
        {
            return MEMBER_ID;
        }

        /// <summary>
        /// Marks this object as a member of the Sso object group, so the base class can treat it
        /// the same way as other Sso members.
        /// </summary>
        internal override bool IsSsoMember()
        {
            return OBJECTGROUP_SSO;
        }

        /// <summary>
        /// Returns true because a custom user can sit under more than one type of parent
        /// collection.
        /// </summary>
        internal override bool MultipleParentType()
        {
            return true;
        }

        /// <summary>
        /// Method used to obtain human readable identification for identifying identity in messages.
        /// </summary>
        public override string IdentificationName()
        {
            OnAccess();
            return m_Name;
        }

        /// <summary>
        /// Method used to obtain data object type name.
        /// </summary>
        public override string ObjectType()
        {
            return CLASSNAME;
        }

        /// <summary>
        /// Method used to obtain name of class
        /// </summary>
        public static string ObjectName()
        {
            return CLASSNAME;
        }

        /// <summary>
        /// Only child collections that were already created get refreshed. A user with an empty ID
        /// has no stored children, so nothing is reloaded for it.
        /// </summary>
        protected override void RefreshCollections()
        {
            if (this.ID == System.Guid.Empty)
            {
                return;
            }
            if (m_SsoCustomUserManualGroups != null)
            {
                m_SsoCustomUserManualGroups.ForceRefresh();
            }
            if (m_SsoCustomUserRoles != null)
            {
                m_SsoCustomUserRoles.ForceRefresh();
            }
            if (m_SsoCustomUserPropertyValues != null)
            {
                m_SsoCustomUserPropertyValues.ForceRefresh();
            }
        }

        /// <summary>
        /// Returns false, so the base class never alters Name to make it unique. Name is taken to
        /// identify the member already, built from source, domain and name.
        /// </summary>
        protected override bool MakeNameUnique()
        {
            return false;
        }

        /// <summary>
        /// After the base state is reset, every field goes back to its initial value. The child
        /// collections are set to null so they are built again the next time they are read.
        /// </summary>
        protected internal override void Clear()
        {
            base.Clear();

            m_SSOType = Guid.Empty;
            m_Name = string.Empty;
            m_Description = null;
            m_Identifier = string.Empty;
            m_AccountDisabled = false;
            m_Validity = null;
            m_SsoCustomUserManualGroups = null;
            m_SsoCustomUserRoles = null;
            m_SsoCustomUserPropertyValues = null;
        }

        /// <summary>
        /// Lazy loading is switched off, so LoadLazy has nothing to load and all members come from
        /// RefreshMember.
        /// </summary>
        internal override bool SupportLazyLoading()
        {
            return false;
        }

        /// <summary>
        /// ID and SSOType are read as text and then turned into Guids. Name and Identifier are cast
        /// straight to String, so a DBNull in either column would throw. Only Description and
        /// Validity may be null.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            m_SSOType = DWConvertion.ToGuid(dr[MEMBER_SSOTYPE].ToString());
            m_Name = (String)dr[MEMBER_NAME];
            if (!(dr[MEMBER_DESCRIPTION] is DBNull))
            {
                m_Description = (String)dr[MEMBER_DESCRIPTION];
            }
            else
            {
                m_Description = null;
            }

            m_Identifier = (String)dr[MEMBER_IDENTIFIER];
            m_AccountDisabled = DWConvertion.ToBoolean(dr[MEMBER_ACCOUNTDISABLED]);
            if (!(dr[MEMBER_VALIDITY] is DBNull))
            {
                m_Validity = (String)dr[MEMBER_VALIDITY];
            }
            else
            {
                m_Validity = null;
            }
        }

        /// <summary>
        /// Each value goes into the slot of its column by name, so the column order of the table
        /// does not matter. Null Description or Validity fields are placed in the array as null.
        /// </summary>
        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_SSOTYPE)] = m_SSOType;
            arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
            arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
            arr[dt.Columns.IndexOf(MEMBER_IDENTIFIER)] = m_Identifier;
            arr[dt.Columns.IndexOf(MEMBER_ACCOUNTDISABLED)] = m_AccountDisabled;
            arr[dt.Columns.IndexOf(MEMBER_VALIDITY)] = m_Validity;
        }

        protected override void UpdateMemberFinished()
        {

        }

        /// <summary>
        /// Method responsible for load data in lazy mode.
        /// </summary>
        protected override void LoadLazy(DataRow dr, bool refresh)
        {
            if (!this.IsValid)
            {
                return;
            }
        }

        /// <summary>
        /// Method responsible for freeing unchanged lazy loaded properties.
        /// </summary>
        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
            if (recursive)
            {
                if (m_SsoCustomUserManualGroups != null)
                {
                    m_SsoCustomUserManualGroups.UnloadLazyProperties(true);
                }
                if (m_SsoCustomUserRoles != null)
                {
                    m_SsoCustomUserRoles.UnloadLazyProperties(true);
                }
                if (m_SsoCustomUserPropertyValues != null)
                {
                    m_SsoCustomUserPropertyValues.UnloadLazyProperties(true);
                }
            }
        }

        /// <summary>
        /// The user row is saved first, so child rows that refer to its ID always have a parent
        /// row. The row itself is written only when it is checked out or new; otherwise only the
        /// children are saved.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            if (this.IsValid)
            {
                if (this.IsCheckedout || this.IsNew)
                {
                    if (!Update(throwException))
                    {
                        return false;
                    }
                }
                // Property values and roles are saved even when recursive is false. Manual groups
                // are saved only on a recursive update. The first failure stops the remaining
                // saves and returns false.
                if (m_SsoCustomUserPropertyValues != null)
                {
                    if (!m_SsoCustomUserPropertyValues.UpdateChilds(recursive, throwException))
                    {
                        return false;
                    }
                }
                if (recursive && m_SsoCustomUserManualGroups != null)
                {
                    if (!m_SsoCustomUserManualGroups.UpdateChilds(recursive, throwException))
                    {
                        return false;
                    }
                }
                if (m_SsoCustomUserRoles != null)
                {
                    if (!m_SsoCustomUserRoles.UpdateChilds(recursive, throwException))
                    {
                        return false;
                    }
                }
            }
            // An invalid object is skipped and still counts as a success.
            return true;
        }

        #endregion

        #region Properties

        public System.Guid ID
        {
            get { return m_ID; }
        }

        /// <summary>
        /// Reference to parent collection
        /// </summary>
        public SsoCustomUsers Parent
        {
            get
            {
                OnAccess();
                return (SsoCustomUsers)m_Parent;
            }
        }

        /// <summary>
        /// Reference to collection of history items
        /// </summary>
        public AlnoLix.Tree.SsoCustomUserHistories History
        {
            get
            {
                // Each read builds a new history collection, so hold on to the result instead of
                // reading the property inside a loop.
                AlnoLix.Tree.SsoCustomUserHistories _History = this.Root().Factory.CreateSsoCustomUserHistories(this.Root(), this);
                return _History;
            }
        }

        /// <summary>
        /// Type of Sso - dependend on Sso Source type of option is link to Sso Source
        /// </summary>
        public Guid SSOType
        {
            get
            {
                OnAccess();
                return m_SSOType;
            }
            set
            {
                // Setters refresh the member from storage first only when the root allows it.
                // Without that, a value loaded later could overwrite the one just set.
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                // CanChange(true) decides whether the change is allowed. If it is refused, the
                // value is dropped without an error and the object is not marked changed.
                if (CanChange(true))
                {
                    m_SSOType = value;
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Name is Unique identification of member in backend (Sso Source + domain + name)
        /// </summary>
        public string Name
        {
            get
            {
                OnAccess();
                return m_Name;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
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
        /// Member Description
        /// </summary>
        public string Description
        {
            get
            {
                OnAccess();
                return m_Description;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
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

        public string Identifier
        {
            get
            {
                OnAccess();
                return m_Identifier;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
                    m_Identifier = value;
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Indicate that account is disabled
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
                if (this.Root().AllowSetterToRefreshMember)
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
        /// User authentcation validity, stored in format: From-DateFormat;To-DateFormat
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
                if (this.Root().AllowSetterToRefreshMember)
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

        private SsoCustomUserManualGroups m_SsoCustomUserManualGroups;
        /// <summary>
        /// Collection of SsoCustomUserManualGroups objects
        /// </summary>
        public SsoCustomUserManualGroups SsoCustomUserManualGroups
        {
            get
            {
                // The collection is created only when first read, and only when the user has an
                // ID. Until then the property returns null. This filter uses the IDCustomUser
                // column.
                if (m_SsoCustomUserManualGroups == null && this.Identification() != Guid.Empty)
                {
                    m_SsoCustomUserManualGroups = this.Root().Factory.CreateSsoCustomUserManualGroups(this, this.IsReadOnly);
                    // The Guid is written in upper case to match how IDs appear in the filter
                    // text. The collection is loaded only for users that are already stored.
                    m_SsoCustomUserManualGroups.Init(WC_PREFIX + "IDCustomUser='" + this.Identification().ToString().ToUpper() + "'", !this.IsNew);
                }
                return m_SsoCustomUserManualGroups;
            }
        }
        private SsoCustomUserRoles m_SsoCustomUserRoles;
        /// <summary>
        /// Collection of SsoCustomUserRoles objects
        /// </summary>
        public SsoCustomUserRoles SsoCustomUserRoles
        {
            get
            {
                if (m_SsoCustomUserRoles == null && this.Identification() != Guid.Empty)
                {
                    m_SsoCustomUserRoles = this.Root().Factory.CreateSsoCustomUserRoles(this, this.IsReadOnly);
                    // Roles and property values are filtered on IDCombAuthObj, unlike manual
                    // groups.
                    m_SsoCustomUserRoles.Init(WC_PREFIX + "IDCombAuthObj='" + this.Identification().ToString().ToUpper() + "'", !this.IsNew);
                }
                return m_SsoCustomUserRoles;
            }
        }
        private SsoCustomUserPropertyValues m_SsoCustomUserPropertyValues;
        /// <summary>
        /// Collection of SsoCustomUserPropertyValues objects
        /// </summary>
        public SsoCustomUserPropertyValues SsoCustomUserPropertyValues
        {
            get
            {
                if (m_SsoCustomUserPropertyValues == null && this.Identification() != Guid.Empty)
                {
                    m_SsoCustomUserPropertyValues = this.Root().Factory.CreateSsoCustomUserPropertyValues(this, this.IsReadOnly);
                    m_SsoCustomUserPropertyValues.Init(WC_PREFIX + "IDCombAuthObj='" + this.Identification().ToString().ToUpper() + "'", !this.IsNew);
                }
                return m_SsoCustomUserPropertyValues;
            }
        }

        public AlnoLix.Tools.SSO.ValidityDate ValidityDate
        {
            get
            {
                // Each read parses Validity into a new ValidityDate, so changing the returned
                // object has no effect until it is assigned back.
                AlnoLix.Tools.SSO.ValidityDate value = new AlnoLix.Tools.SSO.ValidityDate();
                value.Deserialize(this.Validity);
                return value;
            }
            set
            {
                AlnoLix.Tools.SSO.ValidityDate validityDate = value;
                // Assigning goes through the Validity setter, so the same CanChange and
                // change-tracking rules apply.
                this.Validity = validityDate.Serialize();
            }
        }

        /// <summary>
        /// Returns an empty string when no provider is registered for this SSOType.
        /// </summary>
        public string GetProviderName()
        {
            ZalneZa.Repository.Sso.ISsoProviderInformation results = this.Root().SsoManagement.Providers[this.SSOType];
            if (results == null)
            {
                return string.Empty;
            }
            return results.Name;
        }

        #endregion

    }
    #endregion
}
