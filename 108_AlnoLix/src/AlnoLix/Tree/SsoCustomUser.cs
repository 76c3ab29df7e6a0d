/*
 * Represents one custom SSO user row with its name, identifier, provider type, disabled flag and
 * serialized validity text. RefreshMember and UpdateMember move the seven columns between a
 * DataRow and private fields, and setters go through CanChange and SetChanged. Three child
 * collections (manual groups, roles and property values) are created on first access, but only
 * once the user has a non-empty ID. RefreshCollections reloads them and Clear drops them.
 * UpdateWithChildCollections saves the user first, then property values, manual groups and roles
 * in that order.
 */
using ZalneZa.Common;
using AlnoLix.Tools;
using AlnoLix.Tools.SSO;
using System;
using System.Collections.Specialized;
using ZalneZa.Repository.Sso;
namespace AlnoLix.Tree
{
    public class SsoCustomUser : DataObjectBase
    {
        internal const string CLASSNAME = "SsoCustomUser";
        internal const string OBJECT_TYPE = "SsoCustomUser";
        internal const bool OBJECTGROUP_SSO = true;

        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_SSOTYPE = "SSOType";
        internal const string MEMBER_NAME = "Name";
        internal const string MEMBER_DESCRIPTION = "Description";
        internal const string MEMBER_IDENTIFIER = "Identifier";
        internal const string MEMBER_ACCOUNTDISABLED = "AccountDisabled";
        internal const string MEMBER_VALIDITY = "Validity";

        // public ValidityDate for Validity serialization
        public ValidityDate ValidityDate
        {
            get
            {
                // Each read deserializes Validity into a new ValidityDate, so changing the
                // returned object has no effect until it is assigned back. The setter serializes
                // the value through the Validity setter, which applies CanChange and SetChanged.
                ValidityDate val = new ValidityDate();
                val.Deserialize(Validity);
                return val;
            }
            set
            {
                ValidityDate val = value;
                Validity = val.Serialize();
            }
        }
        public string GetProviderName()
        {
            // Looks up the provider registered under SSOType in the root's SsoManagement. When the
            // lookup yields null, the method returns an empty string instead of a name.
            ISsoProviderInformation p = this.Root().SsoManagement.Providers[SSOType];
            if (p != null)
            {
                return p.Name;
            }
            return string.Empty;
        }
        #region Properties (static)

        public static string Property_ID
        {
            get { return MEMBER_ID; }
        }

        public static string Property_SSOType
        {
            get { return MEMBER_SSOTYPE; }
        }

        public static string Property_Name
        {
            get { return MEMBER_NAME; }
        }

        public static string Property_Description
        {
            get { return MEMBER_DESCRIPTION; }
        }

        public static string Property_Identifier
        {
            get { return MEMBER_IDENTIFIER; }
        }

        public static string Property_AccountDisabled
        {
            get { return MEMBER_ACCOUNTDISABLED; }
        }
        
        public static string Property_Validity
        {
            get { return MEMBER_VALIDITY; }
        }
        #endregion

        /// <summary>
        /// Returns a new collection on each call with the seven column names, ID first and Validity
        /// last.
        /// </summary>
        internal override StringCollection DataMembers()
        {
            StringCollection members = new StringCollection();

            members.Add(MEMBER_ID);
            members.Add(MEMBER_SSOTYPE);
            members.Add(MEMBER_NAME);
            members.Add(MEMBER_DESCRIPTION);
            members.Add(MEMBER_IDENTIFIER);
            members.Add(MEMBER_ACCOUNTDISABLED);
            members.Add(MEMBER_VALIDITY);

            return members;
        }

        #region Constructors

        protected internal SsoCustomUser(
            DataCollectionBase<SsoCustomUser> Parent,
            bool ReadOnly)
            : base(Parent, ReadOnly) { }

        #endregion

        #region DataObjectBase overrides
        public override Guid Identification()
        {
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
            return true; 
        }

        /// <summary>
        /// The user's Name serves as its identification name; OnAccess runs before m_Name is
        /// returned, as in the property getters.
        /// </summary>
        public override string IdentificationName()
        {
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
       

        //Refreshing collections - for new users they don't have ID so they cannout have any collection that uses ID for filter
        protected override void RefreshCollections()
        {
            // Only collections that have already been created are refreshed. Ones never accessed
            // stay null and load on their first read.
            if (ID == Guid.Empty)
                return;

            if (m_SsoCustomUserManualGroups != null)
                m_SsoCustomUserManualGroups.ForceRefresh();
            if (m_SsoCustomUserRoles != null)
                m_SsoCustomUserRoles.ForceRefresh();
            if (m_SsoCustomUserPropertyValues != null)
                m_SsoCustomUserPropertyValues.ForceRefresh();
        }

        //Object has no unique name
        protected override bool MakeNameUnique()
        {
            return false;
        }

        protected internal override void Clear()
        {
            // After the base reset, Name and Identifier go back to empty strings while Description
            // and Validity go to null, which matches how RefreshMember reads them. m_ID is left as
            // it is.
            base.Clear();

            // members
            m_SSOType = Guid.Empty;
            m_Name = "";
            m_Description = null;
            m_Identifier = "";
            m_AccountDisabled = false;
            m_Validity = null;

            // collections
            m_SsoCustomUserManualGroups = null;
            // Nulling the manual groups, roles and property values makes each getter rebuild and
            // re-Init its collection on the next access, as long as the ID is non-empty.
            m_SsoCustomUserRoles = null;
            m_SsoCustomUserPropertyValues = null;
        }

        internal override bool SupportLazyLoading()
        {
            return false;
        }

        internal override void RefreshMember(System.Data.DataRow dr)
        {
            // members

            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            m_SSOType = DWConvertion.ToGuid(dr[MEMBER_SSOTYPE].ToString());
            // Name and Identifier are cast directly and throw InvalidCastException on DBNull.
            // Description and Validity are the nullable columns and map DBNull to null.
            m_Name = (string)dr[MEMBER_NAME];
            if (!(dr[MEMBER_DESCRIPTION] is System.DBNull))
                m_Description = (string)dr[MEMBER_DESCRIPTION];
            else
                m_Description = null;
            m_Identifier = (string)dr[MEMBER_IDENTIFIER];
            m_AccountDisabled = DWConvertion.ToBoolean(dr[MEMBER_ACCOUNTDISABLED]);
            if (!(dr[MEMBER_VALIDITY] is System.DBNull))
                m_Validity = (string)dr[MEMBER_VALIDITY];
            else
                m_Validity = null;
            #region Postponed member fetches
            #endregion
        }

        protected override void UpdateMember(System.Data.DataTable dt, ref object[] arr)
        {

            // members

            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            // Each value is placed at the index Columns.IndexOf finds for its name, so the array
            // follows dt's column order. A missing column yields -1 and throws
            // IndexOutOfRangeException.
            arr[dt.Columns.IndexOf(MEMBER_SSOTYPE)] = m_SSOType;
            arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
            arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
            arr[dt.Columns.IndexOf(MEMBER_IDENTIFIER)] = m_Identifier;
            arr[dt.Columns.IndexOf(MEMBER_ACCOUNTDISABLED)] = m_AccountDisabled;
            arr[dt.Columns.IndexOf(MEMBER_VALIDITY)] = m_Validity;
            #region Postponed updates
            #endregion
        }

        /// <summary>
        /// This method is called after the Update method, when ranked collections were sorted
        /// </summary>
        protected override void UpdateMemberFinished()
        {
        }

        protected override void LoadLazy(System.Data.DataRow dr, bool refresh)
        {
            bool isValid = IsValid;
        }

        /// <summary>
        /// Nothing on the user itself is freed. Only when recursive is set does it ask each created
        /// child collection to unload its lazy properties, passing true down.
        /// </summary>
        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
            // Unload child collections
        
            if (recursive)
            {
                if (m_SsoCustomUserManualGroups != null)
                    m_SsoCustomUserManualGroups.UnloadLazyProperties(true);
                if (m_SsoCustomUserRoles != null)
                    m_SsoCustomUserRoles.UnloadLazyProperties(true);
                if (m_SsoCustomUserPropertyValues != null)
                    m_SsoCustomUserPropertyValues.UnloadLazyProperties(true);
            }
        }

        internal override bool UpdateWithChildCollections
            (bool recursive, bool throwException)
        {
            // Returns true without saving when the user is invalid. For a valid user, Update runs
            // first when the user is checked out or new, and any failing step returns false and
            // stops the remaining ones.
            if (IsValid)
            {
                if (IsCheckedout || IsNew)
                    if (!Update(throwException))
                        return false;
                #region Update child collections
                
                // Property values are saved whether or not recursive is set, manual groups below
                // only on a recursive save, and roles in either case. A collection that is still
                // null is skipped.
                if (m_SsoCustomUserPropertyValues != null
                        && !m_SsoCustomUserPropertyValues.UpdateChilds(recursive, throwException))
                    return false;
				#region Update auto-generated role, group and parameter members
                
                // recursive update
                if (recursive && m_SsoCustomUserManualGroups != null
                        && !m_SsoCustomUserManualGroups.UpdateChilds(recursive, throwException))
                    return false;
                // some generally hidden objects (not editable by customer, no reason to locate children)
                if (m_SsoCustomUserRoles != null
                        && !m_SsoCustomUserRoles.UpdateChilds(recursive, throwException))
                    return false;
                
				#endregion

                #endregion

            }

            return true;

        }
        #endregion

        #region Properties and field constructs (no business logic allowed)

        #region Members

        /// <summary>
        /// Reads m_ID without OnAccess, so checking ID never triggers a refresh.
        /// </summary>
        public Guid ID
        {
            get 
            { 
                return m_ID; 
            }
        }
        
        public ObjectId Oid 
        {
            // The ObjectId is built from m_ID on first read and cached in _id, so later reads
            // return the same ObjectId even after m_ID changes.
            get { return _id ?? (_id = new ObjectId(m_ID)); }
        }
        

        ObjectId _id; Guid m_ID; 
      

        public SsoCustomUserHistories History
        {
            get
            {
                // A new history collection is created on every read, with this user as its owner.
                SsoCustomUserHistories histories = this.Root().Factory.CreateSsoCustomUserHistories(this.Root(), this);
                // Doesn't load from database: no init call
                return histories;
            }
        }
        

        public Guid SSOType
        {
            get
            {
                OnAccess();
                return m_SSOType;
            }
            // As in every setter here, OnAccess runs only when AllowSetterToRefreshMember is set.
            // The value is then stored, and the object marked changed, only if CanChange returns
            // true.
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                    OnAccess();

                if (CanChange())
                {
                    m_SSOType = value;
                    SetChanged();
                }
            }
        }
        Guid m_SSOType;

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
                    OnAccess();

                if (CanChange())
                {
                    m_Name = value;
                    SetChanged();
                }
            }
        }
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
                    OnAccess();

                if (CanChange())
                {
                    m_Description = value;
                    SetChanged();
                }
            }
        }
        string m_Description;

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
                    OnAccess();

                if (CanChange())
                {
                    m_Identifier = value;
                    SetChanged();
                }
            }
        }
        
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
                    OnAccess();

                if (CanChange())
                {
                    m_AccountDisabled = value;
                    SetChanged();
                }
            }
        }
        bool m_AccountDisabled; 
      
        /// <summary>
        /// Holds the serialized text that ValidityDate reads and writes; null means the column was
        /// DBNull.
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
                    OnAccess();

                if (CanChange())
                {
                    m_Validity = value;
                    SetChanged();
                }
            }
        }
        string m_Validity;
        #endregion

        // reference to children collection members
        #region Child collections
        public SsoCustomUserManualGroups SsoCustomUserManualGroups
        {
            get
            {
                // The collection is created only once the user has a non-empty ID; for a user
                // without one, the getter returns null. Init filters on IDCustomUser with the
                // upper-case ID, and its second argument is true only for users that are not new.
                if (m_SsoCustomUserManualGroups == null && Identification() != Guid.Empty)
                {
                    m_SsoCustomUserManualGroups = 
                        this.Root().Factory.CreateSsoCustomUserManualGroups(this, this.IsReadOnly);
                    m_SsoCustomUserManualGroups.Init(
                        DataObjectBase.WC_PREFIX + "IDCustomUser='" + Identification().ToString().ToUpper() + "'", IsNew == false);
                }
                return m_SsoCustomUserManualGroups;
            }
        }

        public SsoCustomUserRoles SsoCustomUserRoles
        {
            get
            {
                // Roles use the same lazy creation but filter on IDCombAuthObj instead of
                // IDCustomUser.
                if (m_SsoCustomUserRoles == null && Identification() != Guid.Empty)
                {
                    m_SsoCustomUserRoles =
						this.Root().Factory.CreateSsoCustomUserRoles(this, this.IsReadOnly);
                    m_SsoCustomUserRoles.Init(
                        DataObjectBase.WC_PREFIX + "IDCombAuthObj='" + Identification().ToString().ToUpper() + "'", IsNew == false);
                }
                return m_SsoCustomUserRoles;
            }
        }

        public SsoCustomUserPropertyValues SsoCustomUserPropertyValues
        {
            get
            {
                // Property values follow the same pattern and also filter on IDCombAuthObj with
                // the upper-case ID.
                if (m_SsoCustomUserPropertyValues == null && Identification() != Guid.Empty)
                {
                    m_SsoCustomUserPropertyValues =
						this.Root().Factory.CreateSsoCustomUserPropertyValues(this, this.IsReadOnly);
                    m_SsoCustomUserPropertyValues.Init(
                        DataObjectBase.WC_PREFIX + "IDCombAuthObj='" + Identification().ToString().ToUpper() + "'", IsNew == false);
                }
                return m_SsoCustomUserPropertyValues;
            }
        }

        #endregion

        // reference to parent object
        #region Parent members
        #endregion
        #endregion

        #region own members

        private string m_Name = "";

        /// <summary>
        /// Identifier starts as an empty string like m_Name above, the same value Clear restores.
        /// </summary>
        private string m_Identifier = "";

        /// <summary>
        /// The three collection fields stay null until their property getter first runs with a
        /// non-empty ID, and Clear sets them back to null.
        /// </summary>
        private SsoCustomUserManualGroups m_SsoCustomUserManualGroups;

        private SsoCustomUserRoles m_SsoCustomUserRoles;

        private SsoCustomUserPropertyValues m_SsoCustomUserPropertyValues;

        #endregion
    }

}
