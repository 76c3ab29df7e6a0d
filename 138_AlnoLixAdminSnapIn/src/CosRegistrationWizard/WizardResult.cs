/*
 * Plain data holder for the settings gathered in the registration wizard: naming, database choice
 * and credentials, administration and connection objects, and script options.
 * IWizardPage.Initialize takes a WizardResult and IWizardPage.Result returns one, so pages
 * exchange their data through this type. It only stores values and checks none of them.
 */
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Administration;
using AlnoLix.Tools.Configuration;
using tools = AlnoLix.Tools;
using QuateTo.Controls;

namespace AlnoLix.Admin.SnapIn.CosRegistrationWizard
{
    /// <summary>
    /// Describe the result of a wizard operation
    /// 
    /// </summary>
    class WizardResult
    {
        #region " members "

        CommonObjectStoresNode m_commonObjectStoreNodes = null;

        /// <summary>
        /// Name and description start as empty strings, not null.
        /// </summary>
        string m_RegistrationName = string.Empty;
        string m_RegistrationDescripiton = string.Empty;

        tools.Configuration.DatabaseProviderType m_DatabaseType;
        /// <summary>
        /// Name-and-password authentication is the default until a page assigns another type.
        /// </summary>
        SQLAuthenticationType m_SQLAuthenticationType = SQLAuthenticationType.NamePwd;

        bool m_SQLServerIsConnected;
        /// <summary>
        /// SQL Server and Oracle each have their own administration object, and nothing in this
        /// class ties either one to DatabaseType.
        /// </summary>
        ISqlServerAdministration m_ISQLAdmin;
        IOracleServerAdministration m_IOracleAdmin;
        /// <summary>
        /// A new database is assumed until a page sets this to false.
        /// </summary>
        bool m_DatabaseNew = true;
        COSLoginControl m_COSLogonInformationControl;

        RepositoryConnection m_RepositoryConnection;

        SQLFileType m_SQLFileType;
        string m_SQLScriptFile = string.Empty;

        #endregion

        #region " constructor "
        public WizardResult() {
            // The connection string builder stays null until a page assigns one.
            ConnectionString = null;
        }
        #endregion " constructor "

        #region " properties "

        public string RegistrationName
        {
            get { return m_RegistrationName; }
            set { m_RegistrationName = value; }
        }
        public string RegistrationDescription
        {
            get { return m_RegistrationDescripiton; }
            set { m_RegistrationDescripiton = value; }
        }

        public CommonObjectStoresNode CommonObjectStoresNode
        {
            get { return m_commonObjectStoreNodes; }
            set { m_commonObjectStoreNodes = value; }
        }

        /// <summary>
        /// This auto-property has no backing field among the members above and starts null.
        /// </summary>
        public IRepositoryConfiguration Configuration
        {
            get;
            set;
        }

        public AlnoLix.Tools.Configuration.DatabaseProviderType DatabaseType
        {
            get { return m_DatabaseType; }
            set { m_DatabaseType = value; }
        }

        public bool SQLServerIsConnected
        {
            get { return m_SQLServerIsConnected; }
            set { m_SQLServerIsConnected = value; }
        }

        public ISqlServerAdministration ISQLAdmin
        {
            get { return m_ISQLAdmin; }
            set { m_ISQLAdmin = value; }
        }

        public IOracleServerAdministration IOracleAdmin
        {
            get { return m_IOracleAdmin; }
            set { m_IOracleAdmin = value; }
        }

        public SQLAuthenticationType SQLAuthenticationType
        {
            get { return m_SQLAuthenticationType; }
            set { m_SQLAuthenticationType = value; }
        }

        public bool DatabaseNew
        {
            get { return m_DatabaseNew; }
            set { m_DatabaseNew = value; }
        }

        public COSLoginControl COSLogonInformationControl
        {
            get { return m_COSLogonInformationControl; }
            set { m_COSLogonInformationControl = value; }
        }

        public RepositoryConnection RepositoryConnection
        {
            get { return m_RepositoryConnection; }
            set { m_RepositoryConnection = value; }
        }

        public SQLFileType SQLFileType
        {
            get { return m_SQLFileType; }
            set { m_SQLFileType = value; }
        }

        public string SQLScriptFile
        {
            get { return m_SQLScriptFile; }
            set { m_SQLScriptFile = value; }
        }

        #endregion

        public DWCoreConnectionStringBuilderBase ConnectionString { get; set; }
    }
}
