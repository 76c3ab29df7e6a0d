/*
 * Maps one row of a project data source setting table onto an object in the tree. RefreshMember
 * copies a DataRow into private fields, the public properties read and edit those fields, and
 * UpdateMember writes them back into a row array for saving. Links to other objects are held only
 * as Guids and resolved on demand, first from the root's cache and then by loading a collection
 * filtered on the target's ID column. The XML column is loaded lazily through LoadLazy, and
 * FreeUnchangedLazyProperties can drop it again while it has no unsaved edit. Edits pass through
 * CanChange(true) before a field changes and call SetChanged afterwards.
 */
namespace AlnoLix.Tree
{
    using System;
    using System.Collections.Specialized;
    using System.Data;
    using System.Reflection;
    using ZalneZa.Common;
    using AlnoLix.Tools;

    /// <summary>
    /// Holds user name, password, authentication and connection flags, SAP values and an XML text
    /// for one project data source. It can also be tied to one role-or-authorization object through
    /// a single shared ID.
    /// </summary>
    public class ProjectDataSourceSetting : DataObjectBase
    {
        /// <summary>
        /// Cached ObjectId wrapper around m_ID, created on the first read of Oid.
        /// </summary>
        private ObjectId _id;

        /// <summary>
        /// CLASSNAME and OBJECT_TYPE share one value; ObjectType and ObjectName both return
        /// OBJECT_TYPE.
        /// </summary>
        internal const string CLASSNAME = "ProjectDataSourceSetting";
        internal const string OBJECT_TYPE = "ProjectDataSourceSetting";
        /// <summary>
        /// Agrees with IsSsoMember, which also returns false.
        /// </summary>
        internal const bool OBJECTGROUP_SSO = false;
        /// <summary>
        /// These column names are used to read DataRow values in RefreshMember and to find array
        /// slots in UpdateMember, so changing one changes which column is read and written.
        /// </summary>
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDPROJECTDATASOURCE = "IDProjectDataSource";
        internal const string MEMBER_IDROLEORAUTHORIZATION = "IDRoleOrAuthorization";
        internal const string MEMBER_USERNAME = "UserName";
        internal const string MEMBER_PASSWORD = "Password";
        internal const string MEMBER_USENTAUTHENT = "UseNTAuthent";
        internal const string MEMBER_STOREPASSWORD = "StorePassword";
        internal const string MEMBER_STOREUSERNAME = "StoreUserName";
        internal const string MEMBER_DOCONNECT = "DoConnect";
        internal const string MEMBER_USESAPCLIENT = "UseSAPClient";
        internal const string MEMBER_USESAPLANGUAGE = "UseSAPLanguage";
        internal const string MEMBER_SAPCLIENT = "SAPClient";
        internal const string MEMBER_SAPLANGUAGE = "SAPLanguage";
        internal const string MEMBER_SAPCONNECTIONSTRING = "SAPConnectionString";
        internal const string MEMBER_XML = "XML";
        internal const string MEMBER_IDXMLDEFINITION = "IDXMLDefinition";
        internal const string MEMBER_IDDATABASEAUTHENTICATIONTYPE = "IDDatabaseAuthenticationType";

        /// <summary>
        /// Primary key, returned by ID and Identification() and set through Identification(Guid).
        /// </summary>
        private Guid m_ID;
        private Guid m_IDProjectDataSource;
        /// <summary>
        /// One field serves both AuthorizationObject and ReportingRole; Guid.Empty means neither is
        /// attached and is stored as DBNull.
        /// </summary>
        private Guid m_IDRoleOrAuthorization;
        private String m_UserName;
        private String m_Password;
        private Boolean m_UseNTAuthent;
        private Boolean m_StorePassword;
        private Boolean m_StoreUserName;
        private Boolean m_DoConnect;
        private Boolean m_UseSAPClient;
        private Boolean m_UseSAPLanguage;
        private String m_SAPClient;
        private String m_SAPLanguage;
        private String m_SAPConnectionString;
        /// <summary>
        /// Holds the XML column only after it has been loaded or assigned; it is null before that,
        /// after it is freed, or when the column is DBNull.
        /// </summary>
        private String m_XML;
        /// <summary>
        /// True once m_XML holds a loaded or assigned value; LoadLazy skips reloading while it is
        /// set unless a refresh is requested.
        /// </summary>
        private Boolean m_Lazy_XML;
        /// <summary>
        /// True while m_XML has an edit not yet written. It keeps FreeUnchangedLazyProperties from
        /// discarding the value, and UpdateMemberFinished and LoadLazy clear it.
        /// </summary>
        private Boolean m_Changed_XML;
        private Guid m_IDXMLDefinition;
        private Guid m_IDDatabaseAuthenticationType;

        /// <summary>
        /// True when no role or authorization is linked, that is, when the shared ID is Guid.Empty;
        /// unlike the data getters it does not call OnAccess.
        /// </summary>
        public Boolean IsDefault
        { 
            get { return m_IDRoleOrAuthorization == Guid.Empty; }
        }

        public AuthorizationObject AuthorizationObject
        {
            get
            {
                // Resolution order: an object already in the root's cache wins. Otherwise a
                // collection is loaded with a filter of WC_PREFIX followed by ID='<upper-case
                // Guid>' and indexed by the Guid.
                if (m_IDRoleOrAuthorization != Guid.Empty)
                {
                    ITreeBase o = Root().Cache.GetObject(m_IDRoleOrAuthorization);
                    // The cache may hold a ReportingRole under the same Guid; the as-cast then
                    // yields null and the lookup falls through to the query.
                    AuthorizationObject j = o as AuthorizationObject;
                    if (j != null) return j;
                    
                    AuthorizationObjects j2 = Root().Factory.CreateAuthorizationObjects(null, this.IsReadOnly);
                    j2.Init(WC_PREFIX + MEMBER_ID + "='" + m_IDRoleOrAuthorization.ToString().ToUpper() + "'");
                    // An empty result, for example when the Guid belongs to a reporting role,
                    // returns null rather than indexing the collection.
                    if (j2.Count > 0) return j2[m_IDRoleOrAuthorization];
                    else return null;

                }
                else
                {
                    return null;
                }
            }
            set
            {
                // Assigning an authorization object replaces any reporting role linked before,
                // since both share m_IDRoleOrAuthorization.
                if(CanChange(true) == true)
                {
                    if(value != null)
                    {
                        // A value from another root is not linked and raises no exception; the
                        // field is cleared instead, which turns this into the default setting.
                        if(this.Root() == value.Root())
                        {
                            m_IDRoleOrAuthorization = value.Identification();
                        }
                        else
                        {
                            m_IDRoleOrAuthorization = Guid.Empty;
                        }
                    }
                    else
                    {
                        m_IDRoleOrAuthorization = Guid.Empty;
                    }
                    // Runs for every accepted assignment, including null and cross-root values
                    // that only clear the link.
                    SetChanged();
                }
            }
        }

        public ReportingRole ReportingRole
        {
            get
            {
                if (m_IDRoleOrAuthorization != Guid.Empty)
                {
                    ITreeBase o = Root().Cache.GetObject(m_IDRoleOrAuthorization);
                    // Only a cached ReportingRole is returned directly; any other cached type
                    // under this Guid leads to a query of reporting roles.
                    if(o is ReportingRole)
                    {
                        return (ReportingRole)o;
                    }
                    else
                    {
                        ReportingRoles j2 = Root().Factory.CreateReportingRoles(null, this.IsReadOnly);
                        j2.Init(WC_PREFIX + MEMBER_ID + "='" + m_IDRoleOrAuthorization.ToString().ToUpper() + "'");
                        // Indexing through the DataCollectionBase<ReportingRole> view looks the
                        // item up by its Guid; zero rows returns null instead.
                        if(j2.Count > 0) return ((DataCollectionBase<ReportingRole>)j2)[m_IDRoleOrAuthorization];
                        else return null;
                    }
                }
                else
                {
                    return null;
                }
            }
            set
            {
                // Follows the same rules as the AuthorizationObject setter: null or a foreign-root
                // value clears the shared field, which detaches whichever role or authorization
                // was linked.
                if(CanChange(true) == true)
                {
                    if(value != null)
                    {
                        if(this.Root() == value.Root())
                        {
                            m_IDRoleOrAuthorization = value.Identification();
                        }
                        else
                        {
                            m_IDRoleOrAuthorization = Guid.Empty;
                        }
                    }
                    else
                    {
                        m_IDRoleOrAuthorization = Guid.Empty;
                    }
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// The static Property_ accessors return the same column names as the internal MEMBER_
        /// constants, so code outside the assembly can use them.
        /// </summary>
        public static String Property_ID
        {
            get { return MEMBER_ID; }
        }

        public static String Property_IDProjectDataSource
        {
            get { return MEMBER_IDPROJECTDATASOURCE; }
        }

        public static String Property_IDRoleOrAuthorization
        {
            get { return MEMBER_IDROLEORAUTHORIZATION; }
        }

        public static String Property_UserName
        {
            get { return MEMBER_USERNAME; }
        }

        public static String Property_Password
        {
            get { return MEMBER_PASSWORD; }
        }

        public static String Property_UseNTAuthent
        {
            get { return MEMBER_USENTAUTHENT; }
        }

        public static String Property_StorePassword
        {
            get { return MEMBER_STOREPASSWORD; }
        }

        public static String Property_StoreUserName
        {
            get { return MEMBER_STOREUSERNAME; }
        }

        public static String Property_DoConnect
        {
            get { return MEMBER_DOCONNECT; }
        }

        public static String Property_UseSAPClient
        {
            get { return MEMBER_USESAPCLIENT; }
        }

        public static String Property_UseSAPLanguage
        {
            get { return MEMBER_USESAPLANGUAGE; }
        }

        public static String Property_SAPClient
        {
            get { return MEMBER_SAPCLIENT; }
        }

        public static String Property_SAPLanguage
        {
            get { return MEMBER_SAPLANGUAGE; }
        }

        public static String Property_SAPConnectionString
        {
            get { return MEMBER_SAPCONNECTIONSTRING; }
        }

        public static String Property_XML
        {
            get { return MEMBER_XML; }
        }

        public static String Property_IDXMLDefinition
        {
            get { return MEMBER_IDXMLDEFINITION; }
        }

        public static String Property_IDDatabaseAuthenticationType
        {
            get { return MEMBER_IDDATABASEAUTHENTICATIONTYPE; }
        }

        /// <summary>
        /// Lists all seventeen columns this class maps, including XML, which RefreshMember skips
        /// and LoadLazy reads.
        /// </summary>
        internal override StringCollection DataMembers()
        {
            return new StringCollection() {MEMBER_ID, MEMBER_IDPROJECTDATASOURCE, MEMBER_IDROLEORAUTHORIZATION, MEMBER_USERNAME, MEMBER_PASSWORD, 
                                           MEMBER_USENTAUTHENT, MEMBER_STOREPASSWORD, MEMBER_STOREUSERNAME, MEMBER_DOCONNECT, MEMBER_USESAPCLIENT, 
                                           MEMBER_USESAPLANGUAGE, MEMBER_SAPCLIENT, MEMBER_SAPLANGUAGE, MEMBER_SAPCONNECTIONSTRING, 
                                           MEMBER_XML, MEMBER_IDXMLDEFINITION, MEMBER_IDDATABASEAUTHENTICATIONTYPE };
        }
        
        protected internal ProjectDataSourceSetting(DataCollectionBase<ProjectDataSourceSetting> Parent, Boolean ReadOnly) : base(Parent, ReadOnly) 
        { 
        }
        
        public override Guid Identification()
        {
            return m_ID;
        }

        /// <summary>
        /// Sets the key that Identification() and ID return.
        /// </summary>
        internal override void Identification(Guid ID)
        {
            m_ID = ID;
        }

        internal override String IdentificationColumn()
        {
            return MEMBER_ID;
        }

        internal override Boolean IsSsoMember()
        {
            return false;
        }
        
        internal override Boolean MultipleParentType()
        {
            return true;
        }

        /// <summary>
        /// There is no name column, so the identification name is always the empty string.
        /// </summary>
        public override String IdentificationName()
        {
            return "";
        }

        public override String ObjectType()
        { 
            return OBJECT_TYPE;
        }

        public static String ObjectName()
        {
            return OBJECT_TYPE;
        }

        /// <summary>
        /// History is built fresh on each read, so no collection is held here that would need
        /// refreshing.
        /// </summary>
        protected override void RefreshCollections()
        {
        }

        protected override Boolean MakeNameUnique()
        {
            return false;
        }

        /// <summary>
        /// Resets every data field except m_ID to its empty value after the base reset; the two XML
        /// lazy flags are left as they are.
        /// </summary>
        protected internal override void Clear()
        {
            base.Clear();

            m_IDProjectDataSource = Guid.Empty;
            m_IDRoleOrAuthorization = Guid.Empty;
            m_UserName = null;
            m_Password = null;
            m_UseNTAuthent = false;
            m_StorePassword = false;
            m_StoreUserName = false;
            m_DoConnect = false;
            m_UseSAPClient = false;
            m_UseSAPLanguage = false;
            m_SAPClient = null;
            m_SAPLanguage = null;
            m_SAPConnectionString = null;
            m_XML = null;
            m_IDXMLDefinition = Guid.Empty;
            m_IDDatabaseAuthenticationType = Guid.Empty;
        }

        /// <summary>
        /// Enables the lazy path, so XML is filled by LoadLazy rather than RefreshMember.
        /// </summary>
        internal override Boolean SupportLazyLoading()
        {
            return true;
        }

        internal override void RefreshMember(DataRow dr)
        {
            // These two columns are read without a DBNull check; UpdateMember likewise always
            // writes them as Guids, never as DBNull.
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            m_IDProjectDataSource = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTDATASOURCE].ToString());
            // Nullable Guid columns map DBNull to Guid.Empty here, and UpdateMember maps
            // Guid.Empty back to DBNull, so an empty link survives a round trip.
            if(!(dr[MEMBER_IDROLEORAUTHORIZATION] is DBNull)) 
            { 
                m_IDRoleOrAuthorization = DWConvertion.ToGuid(dr[MEMBER_IDROLEORAUTHORIZATION].ToString()); 
            }
            else
            { 
                m_IDRoleOrAuthorization = Guid.Empty; 
            }
            // Nullable text columns map DBNull to null; a non-null value must be a string or the
            // cast throws.
            if(!(dr[MEMBER_USERNAME] is DBNull)) 
            { 
                m_UserName = (String)dr[MEMBER_USERNAME]; 
            }
            else
            { 
                m_UserName = null; 
            }
            if(!(dr[MEMBER_PASSWORD] is DBNull)) 
            { 
                m_Password = (String)dr[MEMBER_PASSWORD]; 
            }
            else
            { 
                m_Password = null; 
            }
            // Flag columns go straight through DWConvertion.ToBoolean with no DBNull branch of
            // their own.
            m_UseNTAuthent = DWConvertion.ToBoolean(dr[MEMBER_USENTAUTHENT]);
            m_StorePassword = DWConvertion.ToBoolean(dr[MEMBER_STOREPASSWORD]);
            m_StoreUserName = DWConvertion.ToBoolean(dr[MEMBER_STOREUSERNAME]);
            m_DoConnect = DWConvertion.ToBoolean(dr[MEMBER_DOCONNECT]);
            m_UseSAPClient = DWConvertion.ToBoolean(dr[MEMBER_USESAPCLIENT]);
            m_UseSAPLanguage = DWConvertion.ToBoolean(dr[MEMBER_USESAPLANGUAGE]);
            if(!(dr[MEMBER_SAPCLIENT] is DBNull)) 
            { 
                m_SAPClient = (String)dr[MEMBER_SAPCLIENT]; 
            }
            else
            { 
                m_SAPClient = null; 
            }
            if(!(dr[MEMBER_SAPLANGUAGE] is DBNull)) 
            { 
                m_SAPLanguage = (String)dr[MEMBER_SAPLANGUAGE]; 
            }
            else
            { 
                m_SAPLanguage = null; 
            }
            if(!(dr[MEMBER_SAPCONNECTIONSTRING] is DBNull)) 
            { 
                m_SAPConnectionString = (String)dr[MEMBER_SAPCONNECTIONSTRING]; 
            }
            else
            { 
                m_SAPConnectionString = null; 
            }
            // Only the XML definition ID is read here; the XML text itself waits for LoadLazy.
            if(!(dr[MEMBER_IDXMLDEFINITION] is DBNull)) 
            { 
                m_IDXMLDefinition = DWConvertion.ToGuid(dr[MEMBER_IDXMLDEFINITION].ToString()); 
            }
            else
            { 
                m_IDXMLDefinition = Guid.Empty; 
            }
            if(!(dr[MEMBER_IDDATABASEAUTHENTICATIONTYPE] is DBNull)) 
            { 
                m_IDDatabaseAuthenticationType = DWConvertion.ToGuid(dr[MEMBER_IDDATABASEAUTHENTICATIONTYPE].ToString()); 
            }
            else
            { 
                m_IDDatabaseAuthenticationType = Guid.Empty; 
            }
        }

        protected override void UpdateMember(DataTable dt, ref Object[] arr)
        {
            // Brings the lazy XML into memory before m_XML is copied into the array. Without this
            // step, an XML that was never read would go into the row as null.
            if(!LazyLoaded())
            {
                LoadLazyProperties(true);
            }
            
            // Each value is placed by looking up its column index in dt, so the array follows the
            // table's column order, not the order of DataMembers.
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDPROJECTDATASOURCE)] = m_IDProjectDataSource;
            // Guid.Empty becomes DBNull for the three optional links, the reverse of
            // RefreshMember's mapping.
            if(m_IDRoleOrAuthorization == Guid.Empty) 
            { 
                arr[dt.Columns.IndexOf(MEMBER_IDROLEORAUTHORIZATION)] = DBNull.Value; 
            }
            else
            { 
                arr[dt.Columns.IndexOf(MEMBER_IDROLEORAUTHORIZATION)] = m_IDRoleOrAuthorization; 
            }

            // Null strings are placed as null, not as DBNull.Value.
            arr[dt.Columns.IndexOf(MEMBER_USERNAME)] = m_UserName;

            arr[dt.Columns.IndexOf(MEMBER_PASSWORD)] = m_Password;

            arr[dt.Columns.IndexOf(MEMBER_USENTAUTHENT)] = m_UseNTAuthent;
            arr[dt.Columns.IndexOf(MEMBER_STOREPASSWORD)] = m_StorePassword;
            arr[dt.Columns.IndexOf(MEMBER_STOREUSERNAME)] = m_StoreUserName;
            arr[dt.Columns.IndexOf(MEMBER_DOCONNECT)] = m_DoConnect;
            arr[dt.Columns.IndexOf(MEMBER_USESAPCLIENT)] = m_UseSAPClient;
            arr[dt.Columns.IndexOf(MEMBER_USESAPLANGUAGE)] = m_UseSAPLanguage;

            arr[dt.Columns.IndexOf(MEMBER_SAPCLIENT)] = m_SAPClient;

            arr[dt.Columns.IndexOf(MEMBER_SAPLANGUAGE)] = m_SAPLanguage;

            arr[dt.Columns.IndexOf(MEMBER_SAPCONNECTIONSTRING)] = m_SAPConnectionString;
            arr[dt.Columns.IndexOf(MEMBER_XML)] = m_XML;
            if(m_IDXMLDefinition == Guid.Empty) 
            { 
                arr[dt.Columns.IndexOf(MEMBER_IDXMLDEFINITION)] = DBNull.Value; 
            }
            else
            { 
                arr[dt.Columns.IndexOf(MEMBER_IDXMLDEFINITION)] = m_IDXMLDefinition; 
            }
            if(m_IDDatabaseAuthenticationType == Guid.Empty) 
            { 
                arr[dt.Columns.IndexOf(MEMBER_IDDATABASEAUTHENTICATIONTYPE)] = DBNull.Value; 
            }
            else
            { 
                arr[dt.Columns.IndexOf(MEMBER_IDDATABASEAUTHENTICATIONTYPE)] = m_IDDatabaseAuthenticationType; 
            }
        }

        /// <summary>
        /// Clearing the changed flag once the update finishes lets FreeUnchangedLazyProperties
        /// release the XML again.
        /// </summary>
        protected override void UpdateMemberFinished()
        {
            m_Changed_XML = false;
        }

        /// <summary>
        /// Does nothing for an invalid object. It loads when XML has not been loaded yet or when
        /// refresh is true, because the second half of the condition reduces to refresh alone. A
        /// refresh therefore replaces an unsaved XML edit and clears its changed flag. Example:
        /// after XML = "a" (loaded and changed), LoadLazy(dr, false) keeps "a", while LoadLazy(dr,
        /// true) takes the row's value.
        /// </summary>
        protected override void LoadLazy(DataRow dr, Boolean refresh)
        {
            if(IsValid)
            {
                 if(m_Lazy_XML == false || (m_Lazy_XML == true && refresh != false)) 
                 { 
                    if(!(dr[MEMBER_XML] is DBNull)) 
                    { 
                        m_XML = (String)dr[MEMBER_XML]; 
                    }
                    else
                    { 
                        m_XML = null; 
                    }

                    m_Lazy_XML = true;
                    m_Changed_XML = false;
                }
            }
        }

        /// <summary>
        /// Frees the XML only when it is loaded and unedited, so a pending edit is kept until
        /// UpdateMemberFinished clears its changed flag.
        /// </summary>
        protected override void FreeUnchangedLazyProperties(Boolean recursive)
        {
            if(m_Lazy_XML == true && m_Changed_XML == false)
            {
                 m_Lazy_XML = false;
                 // Clearing the loaded flag lets the XML getter fetch the value again on its next
                 // read, provided LazyLoaded() reports false.
                 m_XML = null;
            }
        }

        /// <summary>
        /// Saves only this object. Nothing is written when it is invalid, or when it is neither
        /// checked out nor new, and true is returned in those cases. False comes back only from a
        /// failed Update(throwException).
        /// </summary>
        internal override Boolean UpdateWithChildCollections(Boolean recursive, Boolean throwException)
        {
            if(IsValid)
            {
                if(IsCheckedout || IsNew)
                {
                    if (Update(throwException) == false)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        public Guid ID 
        {
            get { return m_ID; }
        }

        public ZalneZa.Common.ObjectId Oid
        {
            get
            {
                // Built once from m_ID on the first read and reused afterwards.
                if (_id == null) _id = new ZalneZa.Common.ObjectId(m_ID);
                return _id;
            }
        }

        public ProjectDataSourceSettingHistories History
        {
            get
            {
                // Creates a new history collection bound to this setting on every read, so a
                // caller that needs it several times should keep the returned instance.
                ProjectDataSourceSettingHistories o = Root().Factory.CreateProjectDataSourceSettingHistories(this.Root(), this);
                return o;
            }
        }

        public Guid ProjectDataSourceID
        {
            get{ return m_IDProjectDataSource; }
            // The internal setter changes the link without CanChange or SetChanged, unlike the
            // ProjectDataSource setter.
            internal set{ m_IDProjectDataSource = value; }
        }

        public ProjectDataSource ProjectDataSource 
        {
            get
            {
                // This link is required: an empty Guid throws EmptyMemberPropertyException instead
                // of returning null.
                if(m_IDProjectDataSource != Guid.Empty)
                {
                    ITreeBase o = Root().Cache.GetObject(m_IDProjectDataSource);
                    if(o is ProjectDataSource)
                    {
                        return (ProjectDataSource)o;
                    }
                    // On a cache miss, data sources are loaded with an ID filter built from the
                    // upper-case Guid, and the match is taken by indexing with that Guid.
                    ProjectDataSources j = Root().Factory.CreateProjectDataSources(null, this.IsReadOnly);
                    j.Init(WC_PREFIX + MEMBER_ID + "='" + m_IDProjectDataSource.ToString().ToUpper() + "'");
                    return j[m_IDProjectDataSource];
                }
                else
                {
                    throw new EmptyMemberPropertyException(ObjectType(), this.Identification(), "ProjectDataSource");
                }
            }
            set
            {
                // When AllowSetterToRefreshMember is on, OnAccess runs before the change, as it
                // does in the getters.
                if(this.Root().AllowSetterToRefreshMember) 
                    OnAccess();
                if(CanChange(true) == true)
                {
                    // Unlike the optional links, a null value or one from another root throws
                    // instead of clearing the field, so this property can never set the link to
                    // empty.
                    if (value != null)
                    {
                        if (this.Root() == value.Root())
                        {
                            m_IDProjectDataSource = value.Identification();
                        }
                        else
                        {
                            throw new InconsistentMemberPropertyException(
                                InconsistentMemberPropertyException.Property.Root, 
                                ObjectType(), 
                                Root().CosID, 
                                value.Root().CosID);
                        }
                    }
                    else
                    {
                        throw new DWCoreEmptyArgumentException("ProjectDataSource");
                    }
                    // Reached only after the Guid was assigned, because both failure branches
                    // throw.
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// This pattern holds for each simple property below. The getter calls OnAccess before
        /// returning the field. The setter calls OnAccess first when AllowSetterToRefreshMember is
        /// on, then changes the field and calls SetChanged only if CanChange(true) allows it;
        /// otherwise the assignment is ignored without an error.
        /// </summary>
        public String UserName
        {
            get
            {
                OnAccess();
                return m_UserName;
            }
            set
            {
                if(this.Root().AllowSetterToRefreshMember) 
                    OnAccess();
                if(CanChange(true) == true)
                {
                    m_UserName = value;
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Kept and written back as the plain string in the Password column; this class applies no
        /// conversion to it.
        /// </summary>
        public String Password
        {
            get
            {
                OnAccess();
                return m_Password;
            }
            set
            {
                if(this.Root().AllowSetterToRefreshMember) 
                    OnAccess();
                if(CanChange(true) == true)
                {
                    m_Password = value;
                    SetChanged();
                }
            }
        }

        public Boolean UseNTAuthent
        {
            get
            {
                OnAccess();
                return m_UseNTAuthent;
            }
            set
            {
                if(this.Root().AllowSetterToRefreshMember) 
                    OnAccess();
                if(CanChange(true) == true)
                {
                    m_UseNTAuthent = value;
                    SetChanged();
                }
            }
        }

        public Boolean StorePassword
        {
            get
            {
                OnAccess();
                return m_StorePassword;
            }
            set
            {
                if(this.Root().AllowSetterToRefreshMember) 
                    OnAccess();
                if(CanChange(true) == true)
                {
                    m_StorePassword = value;
                    SetChanged();
                }
            }
        }

        public Boolean StoreUserName
        {
            get
            {
                OnAccess();
                return m_StoreUserName;
            }
            set
            {
                if(this.Root().AllowSetterToRefreshMember) 
                    OnAccess();
                if(CanChange(true) == true)
                {
                    m_StoreUserName = value;
                    SetChanged();
                }
            }
        }

        public Boolean DoConnect
        {
            get
            {
                OnAccess();
                return m_DoConnect;
            }
            set
            {
                if(this.Root().AllowSetterToRefreshMember) 
                    OnAccess();
                if(CanChange(true) == true)
                {
                    m_DoConnect = value;
                    SetChanged();
                }
            }
        }

        public Boolean UseSAPClient
        {
            get
            {
                OnAccess();
                return m_UseSAPClient;
            }
            set
            {
                if(this.Root().AllowSetterToRefreshMember) 
                    OnAccess();
                if(CanChange(true) == true)
                {
                    m_UseSAPClient = value;
                    SetChanged();
                }
            }
        }

        public Boolean UseSAPLanguage
        {
            get
            {
                OnAccess();
                return m_UseSAPLanguage;
            }
            set
            {
                if(this.Root().AllowSetterToRefreshMember) 
                    OnAccess();
                if(CanChange(true) == true)
                {
                    m_UseSAPLanguage = value;
                    SetChanged();
                }
            }
        }

        public String SAPClient
        {
            get
            {
                OnAccess();
                return m_SAPClient;
            }
            set
            {
                if(this.Root().AllowSetterToRefreshMember) 
                    OnAccess();
                if(CanChange(true) == true)
                {
                    m_SAPClient = value;
                    SetChanged();
                }
            }
        }

        public String SAPLanguage
        {
            get
            {
                OnAccess();
                return m_SAPLanguage;
            }
            set
            {
                if(this.Root().AllowSetterToRefreshMember) 
                    OnAccess();
                if(CanChange(true) == true)
                {
                    m_SAPLanguage = value;
                    SetChanged();
                }
            }
        }

        public String SAPConnectionString
        {
            get
            {
                OnAccess();
                return m_SAPConnectionString;
            }
            set
            {
                if(this.Root().AllowSetterToRefreshMember) 
                    OnAccess();
                if(CanChange(true) == true)
                {
                    m_SAPConnectionString = value;
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Unlike the other text properties, this value may not be in memory yet and is fetched on
        /// the first read.
        /// </summary>
        public String XML
        {
            get
            {
                OnAccess();
                // Loads through LoadLazyProperties only when the XML has been neither loaded nor
                // assigned and the object's lazy members are not yet marked loaded.
                if(!m_Lazy_XML && !LazyLoaded())
                {
                    LoadLazyProperties(true);
                }
                return m_XML;
            }
            set
            {
                if(this.Root().AllowSetterToRefreshMember) 
                    OnAccess();
                if(CanChange(true) == true)
                {
                    // Marking the value as loaded and changed stops a non-refresh LoadLazy from
                    // replacing it, and stops FreeUnchangedLazyProperties from dropping it before
                    // it is saved.
                    m_XML = value;
                    m_Lazy_XML = true;
                    m_Changed_XML = true;
                    SetChanged();
                }
            }
        }

        public Guid XMLTypeID
        { 
            get { return m_IDXMLDefinition; }
            // The internal setter assigns the Guid without CanChange or SetChanged.
            internal set{ m_IDXMLDefinition = value; }
        }

        /// <summary>
        /// Optional link: an empty Guid gives null, and a cache miss loads XML types filtered by
        /// the upper-case Guid.
        /// </summary>
        public XMLType XMLType 
        {
            get
            {
                if(m_IDXMLDefinition != Guid.Empty)
                {
                    ITreeBase o = Root().Cache.GetObject(m_IDXMLDefinition);
                    if(o is XMLType)
                    {
                        return (XMLType)o;
                    }
                    XMLTypes j = Root().Factory.CreateXMLTypes(null, this.IsReadOnly);
                    j.Init(WC_PREFIX + MEMBER_ID + "='" + m_IDXMLDefinition.ToString().ToUpper() + "'");
                    return j[m_IDXMLDefinition];
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if(this.Root().AllowSetterToRefreshMember) 
                    OnAccess();
                if(CanChange(true) == true)
                {
                    if (value != null)
                    {
                        // A type from another root clears the link rather than throwing.
                        if (this.Root() == value.Root())
                        {
                            m_IDXMLDefinition = value.Identification();
                        }
                        else
                        {
                            m_IDXMLDefinition = Guid.Empty;
                        }
                    }
                    else
                    {
                        m_IDXMLDefinition = Guid.Empty;
                    }
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Maps the stored Guid to an enum member by reflection. Each public static field of
        /// EDatabaseAuthenticationType is checked for an EnumMetaIdentificationAttribute whose ID
        /// equals the Guid's upper-case string. Guid.ToString gives the hyphenated form, so the
        /// attribute ID must be written in that same upper-case hyphenated form to match. When no
        /// field matches, Unknown is returned.
        /// </summary>
        public EDatabaseAuthenticationType DatabaseAuthenticationTypeEnum
        {
            get
            {
                OnAccess();
                Type t = typeof(EDatabaseAuthenticationType);
                foreach (FieldInfo fi in t.GetFields(BindingFlags.Public | BindingFlags.Static))
                {
                    Object[] attributes = fi.GetCustomAttributes(false);
                    for (int i = 0; i < attributes.Length; i++)
                    {
                        if(attributes[i].GetType() == typeof(EnumMetaIdentificationAttribute) && m_IDDatabaseAuthenticationType.ToString().ToUpper() == ((EnumMetaIdentificationAttribute)attributes[i]).ID)
                        {
                            // The field is static, so the object passed to GetValue is ignored,
                            // and the enum member's value is returned.
                            return (EDatabaseAuthenticationType)fi.GetValue(fi);
                        }
                    }
                }

                return EDatabaseAuthenticationType.Unknown;
            }
            set
            {
                if(this.Root().AllowSetterToRefreshMember) 
                    OnAccess();
                // The enum value's name selects its field. A value with no named field, such as an
                // integer cast outside the enum, gives null, and the assignment is then ignored
                // without calling CanChange.
                Type t = value.GetType();
                FieldInfo fi = t.GetField(value.ToString(), BindingFlags.Public | BindingFlags.Static);
                if(fi != null && CanChange(true) == true)
                {
                    Object[] attributes = fi.GetCustomAttributes(false);
                    for (int i = 0; i < attributes.Length; i++)
                    {
                        if(attributes[i].GetType() == typeof(EnumMetaIdentificationAttribute))
                        {
                            // The attribute ID is parsed as a Guid, so a malformed ID throws
                            // FormatException here; SetChanged runs once for each matching
                            // attribute.
                            m_IDDatabaseAuthenticationType = new Guid(((EnumMetaIdentificationAttribute)attributes[i]).ID);
                            SetChanged();
                        }
                    }
                }
            }
        }

        public Guid DatabaseAuthenticationTypeID
        { 
            get { return m_IDDatabaseAuthenticationType; }
            // The internal setter assigns the Guid without CanChange or SetChanged.
            internal set{ m_IDDatabaseAuthenticationType = value; }
        }

        /// <summary>
        /// Resolves the same Guid that DatabaseAuthenticationTypeEnum maps, but to an object: the
        /// cache is checked first, then a filtered load of DatabaseAuthenticationTypes is indexed
        /// through its DataCollectionBase&lt;DatabaseAuthenticationType&gt; view.
        /// </summary>
        public DatabaseAuthenticationType DatabaseAuthenticationType 
        {
            get
            {
                if(m_IDDatabaseAuthenticationType != Guid.Empty)
                {
                    ITreeBase o = Root().Cache.GetObject(m_IDDatabaseAuthenticationType);
                    if(o is DatabaseAuthenticationType)
                    {
                        return (DatabaseAuthenticationType)o;
                    }
                    DatabaseAuthenticationTypes j = Root().Factory.CreateDatabaseAuthenticationTypes(null, this.IsReadOnly);
                    j.Init(WC_PREFIX + MEMBER_ID + "='" + m_IDDatabaseAuthenticationType.ToString().ToUpper() + "'");
                    return ((DataCollectionBase<DatabaseAuthenticationType>)j)[m_IDDatabaseAuthenticationType];
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if(this.Root().AllowSetterToRefreshMember) 
                    OnAccess();
                if(CanChange(true) == true)
                {
                    if (value != null)
                    {
                        // A null value or one from another root clears the link instead of
                        // throwing.
                        if (this.Root() == value.Root())
                        {
                            m_IDDatabaseAuthenticationType = value.Identification();
                        }
                        else
                        {
                            m_IDDatabaseAuthenticationType = Guid.Empty;
                        }
                    }
                    else
                    {
                        m_IDDatabaseAuthenticationType = Guid.Empty;
                    }
                    SetChanged();
                }
            }
        }
    }
}
