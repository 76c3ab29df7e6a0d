using System;
using System.Text;
using AlnoLix.Global;
using Resources = AlnoLix.Resource;
using DWCoreTree = AlnoLix.Tree;
using QuateTo.Resources;
using AlnoLix.Tree;

namespace AlnoLix.Controls
{
    /// <summary>
    /// Datamodelclass for the usersettings
    /// </summary>
    internal class DataSourceSetting : IDataSourceSetting
    {
        #region Memberfields
        // Memberfields from projectLevel
        Guid m_ID;

        // Name for the DefaultSetting (locale aware)
        string m_Name = string.Empty;
        
        /// <summary>
        /// Starts as the shared null-object id.
        /// </summary>
        Guid m_DefaultID = new Guid(DWCoreDefinition.NullObjectID);

        // the alias of the project data source
        string m_Alias = string.Empty;

        // the reportingRole to work for.
        DWCoreTree.ReportingRole m_ReportingRole; 

        // The authorization object
        DWCoreTree.AuthorizationObject m_AuthorizationObject;

        // the dataSource for the ProjectLevel
        DWCoreTree.ProjectDataSourceSetting m_ProjectDataSourceSetting;

        // to provide a way to complete the inherit chain
        DataSourceSetting m_InheritedDataSourceSetting;
             
        // if the user or role wants to inherit
        bool m_Inherit;
        /// <summary>
        /// Null means the setting inherits from the defaults rather than from a role.
        /// </summary>
        DWCoreTree.ReportingRole m_InheritedRole;
        bool m_Default;
        
        // the valid values from the authentication drop down
        System.Collections.ArrayList m_SupportedAuthenticationTypes = new System.Collections.ArrayList();

        string m_ErrorDescription = string.Empty;

        // Projectlevel
        DWCoreTree.DatabaseAuthenticationType m_DatabaseAuthenticationType;
        bool m_Connect;
        
        // the username and password for dB-connection
        string m_UserName = string.Empty;
        bool m_StoreUserName;
        string m_Password = string.Empty;
        bool m_StorePassword;

        // for databases with specific connectionProperties
        DWCoreTree.ProjectDataSourceDriverSpecificProperties m_SpecificDriverProperties;

        /// <summary>
        /// Starts true.
        /// </summary>
        private bool m_Visible = true;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor for Constructing a new UserSetting
        /// </summary>
        /// <param name="oReportingRole"></param>
        /// <param name="oProjectDataSourceSetting"></param>
        /// <param name="bInherit"></param>
        /// <param name="oInheritedRole"></param>
        internal DataSourceSetting(DWCoreTree.ReportingRole oReportingRole, DWCoreTree.ProjectDataSourceSetting oProjectDataSourceSetting, bool bInherit, DWCoreTree.ReportingRole oInheritedRole)
        {
            m_ReportingRole = oReportingRole;
            // oReportingRole must not be null. Its ID and Name become this setting's ID and Name.
            m_ID = m_ReportingRole.ID;
            m_Name = oReportingRole.Name;
            m_ProjectDataSourceSetting = oProjectDataSourceSetting;            
            m_Inherit = bInherit;
            m_InheritedRole = oInheritedRole;
            m_Default = false;
            // InitializeObject must run last, because it reads m_ProjectDataSourceSetting and
            // throws when that is null.
            InitializeObject();
        }

        /// <summary>
        /// Constructor for Constructing a new UserSetting
        /// </summary>
        /// <param name="oAuthorizationObject"></param>
        /// <param name="oProjectDataSourceSetting"></param>
        /// <param name="bInherit"></param>
        /// <param name="oInheritedRole"></param>
        internal DataSourceSetting(DWCoreTree.AuthorizationObject oAuthorizationObject, DWCoreTree.ProjectDataSourceSetting oProjectDataSourceSetting, bool bInherit, DWCoreTree.ReportingRole oInheritedRole)
        {
            m_AuthorizationObject = oAuthorizationObject;
            // oAuthorizationObject must not be null. Its ID and Name become this setting's ID and
            // Name.
            m_ID = m_AuthorizationObject.ID;
            m_Name = oAuthorizationObject.Name;
            m_ProjectDataSourceSetting = oProjectDataSourceSetting;            
            m_Inherit = bInherit;
            m_InheritedRole = oInheritedRole;
            m_Default = false;
            InitializeObject();
        }

        /// <summary>
        /// Constructor for Constructing a new Default-Setting
        /// </summary>
        /// <param name="oID"></param>
        /// <param name="oProjectDataSourceSetting"></param>       
        internal DataSourceSetting(Guid oID, DWCoreTree.ProjectDataSourceSetting oProjectDataSourceSetting)
        {
            // Default settings take their display name from the resource key
            // ManageDBAlias_Default, and they never inherit.
            m_Name = AlnoLix.Resource.StringResource.Singleton.GetString("ManageDBAlias_Default");
            m_ID = oID;
            m_ProjectDataSourceSetting = oProjectDataSourceSetting;
            m_Inherit = false;
            m_Default = true;
            InitializeObject();
        }
        #endregion

        #region local Properties
        /// <summary>
        /// Get/set the reportingRole
        /// </summary>
        public DWCoreTree.ReportingRole ReportingRole
        {
            get
            {
                return m_ReportingRole;
            }
            set
            {
                m_ReportingRole = value;
            }
        }
        /// <summary>
        /// Get/set the authorizationObject
        /// </summary>
        public DWCoreTree.AuthorizationObject AuthorizationObject
        {
            get
            {
                return m_AuthorizationObject;
            }
            set
            {
                m_AuthorizationObject = value;
            }
        }

        /// <summary>
        /// Get/set the ProjectDataSourceSetting 
        /// </summary>
        public DWCoreTree.ProjectDataSourceSetting ProjectDataSourceSetting
        {
            get
            {
                return m_ProjectDataSourceSetting;
            }
            set
            {
                m_ProjectDataSourceSetting = value;
            }
        }
        
        /// <summary>
        /// Get/set the inheritedRole for the current Role or Default-Settings.
        /// Could be null if the current Role or the inheritedRole is just inherited
        /// from Default
        /// </summary>
        public DWCoreTree.ReportingRole InheritedRole
        {
            get
            {
                return m_InheritedRole;
            }
            set
            {
                m_InheritedRole = value;
            }
        }

        /// <summary>
        /// Get/set the errorDescription
        /// </summary>
        public string ErrorDescription
        {
            get
            {
                return m_ErrorDescription;
            }
            set
            {
                m_ErrorDescription = value;
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// To work for the inherited settings without other knowledge
        /// see comment for InheritedRole
        /// </summary>
        public DataSourceSetting InheritedDataSourceSetting
        {
            get
            {
                // never create any settings if we are the default
                if ((m_InheritedDataSourceSetting == null)
                    && !Default
                    && Inherit
                    && (InheritedRole != null))
                {
                    // The default-setting constructor is used, so the created object has Default
                    // true, InheritedRole null and the role's ID. Its data comes from the role's
                    // entry, or from the default entry when the role has none.
                    m_InheritedDataSourceSetting = new DataSourceSetting(InheritedRole.ID
                        , GetInheritedProjectDataSourceSetting(m_ProjectDataSourceSetting.ProjectDataSource));
                }

                return m_InheritedDataSourceSetting;
            }
        }
        
        /// <summary>
        /// true if the roles inherited object is default
        /// a little bit more convinient
        /// </summary>
        public bool InheritFromDefault
        {
            get
            {
                // True only for non-default settings without InheritedRole. Defaults always return
                // false.
                if (!this.Default)
                {
                    if (InheritedRole == null)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Get the name of the inherit-object
        /// </summary>
        public string InheritObjectName
        {
            get
            {
                // the name of the inherit Object
                // defaultsettings will never have an inherit object
                if (!Default)
                {
                    // Non-default settings without a role show the localized default name.
                    if (InheritedRole != null)
                    {
                        return InheritedRole.Name;
                    }
                    else
                    {
                        return AlnoLix.Resource.StringResource.Singleton.GetString("ManageDBAlias_Default");
                    }


                }
                // defaultsettings will never have an inherit object
                return string.Empty;
            }
        }

        /// <summary>
        /// Get/set the object-id 
        /// </summary>
        public Guid ID
        {
            get
            {
                return m_ID;
            }
            set
            {
                m_ID = value;
            }
        }

        /// <summary>
        /// Get/set the ProjectDataSource-alias
        /// </summary>
        public string Alias
        {
            get
            {
                return m_Alias;
            }
            set
            {
                m_Alias = value;
            }
        }


        
        /// <summary>
        /// Get/set whether to connect
        /// </summary>
        public bool Connect
        {
            get
            {
                return m_Connect;
            }
            set
            {
                m_Connect = value;
            }
        }        

        /// <summary>
        /// Get/set the isDefault
        /// </summary>
        public bool Default
        {
            get
            {
                return m_Default;
            }
            set
            {
                m_Default = value;
            }
        }

        /// <summary>
        /// Get/set whether to inherit
        /// </summary>
        public bool Inherit
        {
            get
            {
                return m_Inherit;
            }
            set
            {
                m_Inherit = value;
            }
        }

        /// <summary>
        /// Get/set the database-driver-AuthenticationType
        /// </summary>
        public DatabaseAuthenticationType AuthenticationType
        {
            get
            {
                return m_DatabaseAuthenticationType;
            }
            set
            {
                m_DatabaseAuthenticationType = value;
            }
        }
        
        /// <summary>
        /// Get/set the dB-username
        /// </summary>
        public string UserName
        {
            get
            {
                return m_UserName;
            }
            set
            {
                m_UserName = value;
            }
        }
        
        /// <summary>
        /// Get/set whether to store the username
        /// </summary>
        public bool StoreUserName
        {
            get
            {
                return m_StoreUserName;
            }
            set
            {
                m_StoreUserName = value;
            }
        }
        
        /// <summary>
        /// Get/set the password for dB-connection
        /// </summary>
        public string Password
        {
            get
            {
                return m_Password;
            }
            set
            {
                m_Password = value;               
            }
        }
        
        /// <summary>
        /// Get/set whether to store the password
        /// </summary>
        public bool StorePassword
        {
            get
            {
                return m_StorePassword;
            }
            set
            {
                m_StorePassword = value;
            }
        }

        /// <summary>
        /// Get the enabled Database types
        /// </summary>
        public System.Collections.ArrayList SupportedAuthenticationTypes
        {
            get
            {
                return m_SupportedAuthenticationTypes;
            }
        }

        #region provider specific Properties

        /// <summary>
        /// Get/set the sapClient
        /// </summary>
        public string SAPClient
        {
            get
            {
                // GetProviderSpecificInfo always creates this object during construction, so the
                // null branches apply only if it is later cleared.
                if (m_SpecificDriverProperties == null)
                {
                    return string.Empty;
                }
                return m_SpecificDriverProperties.SAPClient;
            }
            set
            {
                if (m_SpecificDriverProperties != null)
                {
                    m_SpecificDriverProperties.SAPClient = value;
                }
            }
        }

        /// <summary>
        /// Get/set the sapLanguage
        /// </summary>
        public string SAPLanguage
        {
            get
            {
                if (m_SpecificDriverProperties == null)
                {
                    return string.Empty;
                }
                return m_SpecificDriverProperties.SAPLanguage;
            }
            set
            {
                if (m_SpecificDriverProperties != null)
                {
                    m_SpecificDriverProperties.SAPLanguage = value;
                }
            }
        }

        /// <summary>
        /// Get/set the ale-EVA state
        /// </summary>
        public EventAgentState AleaEventAgentState
        {
            get
            {
                if (m_SpecificDriverProperties == null)
                {
                    // Error is returned when no provider properties exist.
                    return EventAgentState.Error;
                }
                return (EventAgentState)m_SpecificDriverProperties.AleaEVAState;
            }
            set
            {
                if (m_SpecificDriverProperties != null)
                {
                    // The state is stored as its int value in the provider properties.
                    m_SpecificDriverProperties.AleaEVAState = (int)value;
                }
            }
        }
        #endregion

        public bool Visible
        {
            get
            {
                return m_Visible;
            }
            set
            {
                m_Visible = value;
            }
        }     
        #endregion

        #region utilityMethods
        /// <summary>
        /// Initialize all DataSourceSetting from data model.
        /// Get all other data.
        /// </summary>
        private void InitializeObject()
        {
            // Copies the stored entry into the fields. Later edits change only this object until
            // Save writes them back.
            try
            {
                if (m_ProjectDataSourceSetting == null)
                {
                    throw new ArgumentNullException("m_ProjectDataSourceSetting");
                }

                GetSupportedAuthenticationTypes();

                // The first project alias wins. Without any aliases, the data source name is used.
                if (m_ProjectDataSourceSetting.ProjectDataSource.ProjectAliass.Count > 0)
                {
                    m_Alias = m_ProjectDataSourceSetting.ProjectDataSource.ProjectAliass[0].Name;
                }
                else
                {
                    m_Alias = m_ProjectDataSourceSetting.ProjectDataSource.Name;
                }

                Alias = m_Alias;
                AuthenticationType = m_ProjectDataSourceSetting.DatabaseAuthenticationType;
                Inherit = m_Inherit;
                Connect = m_ProjectDataSourceSetting.DoConnect;
                UserName = m_ProjectDataSourceSetting.UserName;
                StoreUserName = m_ProjectDataSourceSetting.StoreUserName;
                Password = m_ProjectDataSourceSetting.Password;
                StorePassword = m_ProjectDataSourceSetting.StorePassword;

                // Must run after m_ProjectDataSourceSetting is known, because it reads its XML.
                GetProviderSpecificInfo();                          
            }
            catch (NullReferenceException) // NullPointerException 
            {
                throw;
            }
            catch (Exception oException)
            {
                throw oException;
            }
        }

        /// <summary>
        /// Load the retrieved XML string into a data object
        /// </summary>
        private void GetProviderSpecificInfo ()
        {
            // A fresh object is always created. Empty or null XML leaves its default values, which
            // Save then writes as XML.
            m_SpecificDriverProperties = new ProjectDataSourceDriverSpecificProperties();
            if (ProjectDataSourceSetting.XML != null && ProjectDataSourceSetting.XML.Length > 0)
            {
                m_SpecificDriverProperties.Deserialize(ProjectDataSourceSetting.XML);
            }
        }

        /// <summary>
        /// Gets the raw databasetypes from the projectLevel
        /// Merges the qualified types into the m_SupportedAuthenticationTypes
        /// </summary>
        private void GetSupportedAuthenticationTypes()
        {
            // fill the m_SupportedAuthenticationTypes from m_ProjectDataSourceSetting.ProjectDataSource
            foreach (DatabaseProviderAuthentication oDatabaseProviderAuthentication in m_ProjectDataSourceSetting.ProjectDataSource.DatabaseProvider.DatabaseProviderAuthentications)
            {
                // Only the names are kept, in provider order.
                m_SupportedAuthenticationTypes.Add(oDatabaseProviderAuthentication.DatabaseAuthenticationType.Name);
            }
        }

        /// <summary>
        /// Get the datbaseAuthenticationType by a name
        /// </summary>
        /// <param name="sName"></param>
        public DatabaseAuthenticationType GetAuthenticationTypeByName(string sName )
        {
            DatabaseAuthenticationType returnDatabaseAuthenticationType = null;
                        
            foreach (DatabaseProviderAuthentication oDatabaseProviderAuthentication in m_ProjectDataSourceSetting.ProjectDataSource.DatabaseProvider.DatabaseProviderAuthentications)
            {
                // The match ignores case. sName must not be null, and no match returns null.
                if (oDatabaseProviderAuthentication.DatabaseAuthenticationType.Name.ToLower() == sName.ToLower())
                {
                    returnDatabaseAuthenticationType = oDatabaseProviderAuthentication.DatabaseAuthenticationType;
                    break;
                }
            }

            return returnDatabaseAuthenticationType;
        }

        /// <summary>
        /// Get the eventAgentState by a name
        /// </summary>
        /// <param name="sName"></param>
        public EventAgentState GetEventAgentStateByName(string sName)
        {
            EventAgentState returnEventAgentState = EventAgentState.Error;

            // Names are compared in lower case, and any unlisted name maps to Error.
            switch (sName.ToLower())
            {
                case "any":
                    returnEventAgentState = EventAgentState.Any;
                    break;
                case "deactivated":
                    returnEventAgentState = EventAgentState.Deactivated;
                    break;
                case "paused":
                    returnEventAgentState = EventAgentState.Paused;
                    break;
                case "running":
                    returnEventAgentState = EventAgentState.Running;
                    break;
                case "stopped":
                    returnEventAgentState = EventAgentState.Stopped;
                    break;
                default:
                    returnEventAgentState = EventAgentState.Error;
                    break;
            }
            
            return returnEventAgentState;
        }

        /// <summary>
        /// Get the dataSourceSetting from the Role, the user inherits from
        /// (used to work for the inherited settings for the current role)
        /// </summary>
        /// <param name="oDataSource"></param>
        /// <returns></returns>
        private ProjectDataSourceSetting GetInheritedProjectDataSourceSetting(ProjectDataSource oDataSource)
        {
            ProjectDataSourceSetting oInheritedProjectDataSourceSetting = null;
            ProjectDataSourceSetting oDefaultProjectDataSourceSetting = null;

            foreach (ProjectDataSourceSetting oProjectDataSourceSetting in oDataSource.ProjectDataSourceSettings)
            {
                // the oInheritedRole could be null if is imports from default.
                if (m_InheritedRole != null && oProjectDataSourceSetting.ReportingRole == m_InheritedRole)
                {
                    oInheritedProjectDataSourceSetting = oProjectDataSourceSetting;
                    break;
                }

                if (oProjectDataSourceSetting.IsDefault)
                {
                    oDefaultProjectDataSourceSetting = oProjectDataSourceSetting;
                }
            }

            if (oInheritedProjectDataSourceSetting != null)
            {
                return oInheritedProjectDataSourceSetting;
            }

            return oDefaultProjectDataSourceSetting;

        }

        /// <summary>
        /// Get the dataSourceSetting by a specific Object
        /// </summary>
        /// <param name="oAuthorizationObject"></param>
        /// <returns></returns>
        private ProjectDataSourceSetting GetProjectDataSourceSettingByAuthorizationObject(AuthorizationObject oAuthorizationObject)
        {
            // Loop all dataSourceSetting from the project to determine which of them has the current object as Owner
            if (this.ProjectDataSourceSetting != null)
            {
                foreach (ProjectDataSourceSetting oProjectDataSourceSetting in ProjectDataSourceSetting.ProjectDataSource.ProjectDataSourceSettings)
                {
                    // Default entries are skipped. Ownership is checked by reference equality on
                    // the authorization object.
                    if (oProjectDataSourceSetting.IsDefault == false)
                    {
                        if (oProjectDataSourceSetting.AuthorizationObject == oAuthorizationObject)
                        {
                            //the dataSourceSetting is for the current object
                            return oProjectDataSourceSetting;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Get the dataSourceSetting by a specific Object
        /// </summary>
        /// <param name="oReportingRole"></param>
        /// <returns></returns>
        private ProjectDataSourceSetting GetProjectDataSourceSettingByAuthorizationObject(ReportingRole oReportingRole)
        {
            // Loop all dataSourceSetting from the project to determine which of them has the current object as Owner
            if (this.ProjectDataSourceSetting != null)
            {
                foreach (ProjectDataSourceSetting oProjectDataSourceSetting in ProjectDataSourceSetting.ProjectDataSource.ProjectDataSourceSettings)
                {
                    if (oProjectDataSourceSetting.IsDefault == false)
                    {
                        // Default entries are skipped. Ownership is checked by reference equality
                        // on the role.
                        if (oProjectDataSourceSetting.ReportingRole == oReportingRole)
                        {
                            //the dataSourceSetting is for the current object
                            return oProjectDataSourceSetting;
                        }
                    }
                }
            }
            return null;
        }
        #endregion

        #region save
        /// <summary>
        /// Save the settings
        /// </summary>
        public bool Save()
        {
            bool returnBoolean = false;
            bool bDeleted = false;
            bool bInserted = false;

            // Kept so that a failure can point the setting back at the original entry and undo its
            // checkout.
            ProjectDataSourceSetting oProjectDataSourceSetting_old = ProjectDataSourceSetting;

            try
            {
                // we have to add a new one or edit the orig settings
                if (m_AuthorizationObject != null)
                {
                    // With no entry of its own yet and no inheritance, a new one is added and owned
                    // by this user. A new entry is not checked out or deleted below.
                    if (GetProjectDataSourceSettingByAuthorizationObject(m_AuthorizationObject) == null)
                    {
                        if (Inherit)
                        {
                            return true;
                        }
                        // set to the new one
                        ProjectDataSourceSetting = ProjectDataSourceSetting.ProjectDataSource.ProjectDataSourceSettings.Add();
                        ProjectDataSourceSetting.AuthorizationObject = m_AuthorizationObject;
                        bInserted = true;
                    }
                }
                else if (m_ReportingRole != null)
                {
                    if (GetProjectDataSourceSettingByAuthorizationObject(m_ReportingRole) == null)
                    {
                        if (Inherit)
                        {
                            return true;
                        }
                        // set to the new one
                        ProjectDataSourceSetting = ProjectDataSourceSetting.ProjectDataSource.ProjectDataSourceSettings.Add();
                        ProjectDataSourceSetting.ReportingRole = m_ReportingRole;
                        bInserted = true;
                    }
                }

                if (!bInserted)
                {                    
                    // An existing entry that now inherits is deleted. The field writes below are
                    // skipped, but Checkin still runs.
                    if (Inherit)
                    {
                        ProjectDataSourceSetting.Checkout(true);
                        ProjectDataSourceSetting.Delete();
                        bDeleted = true;
                    }
                    else
                    {
                        ProjectDataSourceSetting.Checkout(true);
                    }
                }

                if (!bDeleted && AuthenticationType != null)
                {
                    if (ProjectDataSourceSetting.DatabaseAuthenticationType != AuthenticationType)
                    {
                        ProjectDataSourceSetting.DatabaseAuthenticationType = AuthenticationType;
                    }
                    
                    ProjectDataSourceSetting.DoConnect = Connect;
                    
                    // Credentials are cleared and both Store flags set true before the type check,
                    // so types other than the two below always end with empty values and Store
                    // true.
                    ProjectDataSourceSetting.Password = string.Empty;
                    ProjectDataSourceSetting.UserName = string.Empty;

                    ProjectDataSourceSetting.StorePassword = true;
                    ProjectDataSourceSetting.StoreUserName = true;
                   
                    //all DatabaseAuthenticationTypes with UserName need UserName and Password. All Others doesn't need this.
                    //If this check isn't done a derbyDriver (anywhereNet) can't be registered, because of an error
                    if (AuthenticationType.Enum == (int)DWCoreTree.EDatabaseAuthenticationType.Basic
                        || AuthenticationType.Enum == (int)DWCoreTree.EDatabaseAuthenticationType.Windows) 
                    {
                        if (StoreUserName)
                        {
                            ProjectDataSourceSetting.UserName = UserName;                            
                        }
                        ProjectDataSourceSetting.StoreUserName = StoreUserName;

                        if (StorePassword)
                        {
                            ProjectDataSourceSetting.Password = Password;                            
                        }
                        ProjectDataSourceSetting.StorePassword = StorePassword;
                    }

                    // Always set after construction, so the provider XML is normally rewritten on
                    // every save.
                    if (m_SpecificDriverProperties != null)
                    {
                        ProjectDataSourceSetting.XML = m_SpecificDriverProperties.Serialize();
                    }

                    // Always set to false on save.
                    ProjectDataSourceSetting.UseNTAuthent = false;
                }

                // Runs in every successful path, including after Delete.
                ProjectDataSourceSetting.Checkin(true);

                returnBoolean = true;
            }
            catch (Exception oException)
            {
                // Restores the original entry and undoes its checkout if one is pending, then
                // rethrows so the caller sees the failure.
                ProjectDataSourceSetting = oProjectDataSourceSetting_old;

                if (ProjectDataSourceSetting != null)
                {                    
                    if (ProjectDataSourceSetting.IsCheckedout)
                    {
                        ProjectDataSourceSetting.UndoCheckout();
                    }
                }
                throw oException;
            }

           
            return returnBoolean;
        }
        #endregion
    }
}
