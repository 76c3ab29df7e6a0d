namespace ZalneZa.ApplicationStudio.WebServices.DataContracts.Services
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using System.Web;
    using System.Web.Configuration;
    using System.Web.SessionState;

    using Credentials;

    /// <summary>
    /// Class holding the url parameters required to make a call to Viewer.
    /// </summary>
    public class UrlParameters : ICloneable
    {
        /// <summary>
        /// Backs Credentials and stays null until credentials are assigned, which never happens on
        /// a clone.
        /// </summary>
        private Credentials.ICredentials _credentials;
        private bool useHttps;
        private string server;
        private int port;
        private string root;
        private bool directLink;
        private bool showScheduledTasks;
        private bool showLogin;        
        private string repositoryName;
        private AuthenticationSystems authenticationSystem;
        private string locale;
        private string projectName;
        private string reportCatalogName;
        private bool useStartReport;
        private string reportGuid;
        private int instanceId;
        private bool singleReportCatalog;
        private bool showReportTree;
        private bool showTitlebar;
        private bool showLogOff;
        private bool showChangePassword;
        private bool showEditAlias;
        private bool showBack;
        private bool showPrintFolder;
        private bool showExcel;
        private bool showPDF;
        private bool showWriteBack;
        private bool showHelp;
        private string currentLanguage;
        private List<Variable> globalVariables;
        private List<Variable> reportVariables;

        /// <summary>
        /// Initializes a new instance of the <see cref="UrlParameters"/> class.
        /// </summary>
        public UrlParameters()
        {
            // Init with defaults
            ShowBack = false;
            // Every viewer feature starts hidden. ShowEditAlias is not set here, but a bool field
            // already starts false.
            ShowChangePassword = false;
            ShowExcel = false;
            ShowLogin = false;
            ShowLogOff = false;
            ShowPDF = false;
            ShowPrintFolder = false;
            ShowTitlebar = false;
            ShowReportTree = false;
            ShowWriteBack = false;
            ShowHelp = false;
            ShowScheduledTasks = false;
            // DirectLink and SingleReportCatalog are the only flags that start true.
            DirectLink = true;
            // Windows is the starting value, so HasAuthenticationSystem is already true on a new
            // instance.
            this.AuthenticationSystem = AuthenticationSystems.Windows;
            // Both lists start empty rather than null so callers can add to them directly, while
            // their setters stay internal.
            this.ReportVariables = new List<Variable>();
            this.GlobalVariables = new List<Variable>();
            SingleReportCatalog = true;
            // A null Locale keeps HasLocale false until a caller sets one.
            this.Locale = null;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UrlParameters"/> class.
        /// </summary>
        public UrlParameters(bool useHttps, string server, int port, string root) : this()
        {
            // The chained parameterless constructor runs first, so these assignments override its
            // defaults and every Show flag stays false.
            this.UseHttps = useHttps;
            this.Server = server;
            this.Port = port;
            this.Root = root;
        }

        
        /// <summary>
        /// Initializes a new instance of the <see cref="UrlParameters"/> class.
        /// </summary>
        public UrlParameters(string server, int port, string root, string repository, string project, string reportCatalog) :
            this(false, server, port, root, repository, project, reportCatalog)
        {

        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="UrlParameters"/> class.
        /// </summary>
        public UrlParameters(bool useHttps, string server, int port, string root, string repository, string project, string reportCatalog) :
            this()
        {
            // The defaults from the parameterless constructor are applied before these values. The
            // overload without useHttps reaches here with false.
            this.UseHttps = useHttps;
            this.Server = server;
            this.Port = port;
            this.Root = root;
            this.RepositoryName = repository;
            this.ProjectName = project;
            this.ReportCatalogName = reportCatalog;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the connection is secure using SSL.
        /// </summary>
        public bool UseHttps
        {
            get { return this.useHttps; }
            set { this.useHttps = value; }
        }

        /// <summary>
        /// Gets or sets the server name.
        /// </summary>
        public string Server
        {
            get { return this.server; }
            set { this.server = value; }
        }

        /// <summary>
        /// Gets or sets the IIS web port on which viewer is running.
        /// </summary>
        public int Port
        {
            // No range check is made, and the parameterless constructor leaves it at 0.
            get { return this.port; }
            set { this.port = value; }
        }

        /// <summary>
        /// Gets or sets the virtual root name of viewer in IIS.
        /// </summary>
        public string Root
        {
            get { return this.root; }
            set { this.root = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether a direct link is used.
        /// </summary>
        public bool DirectLink
        {
            get { return this.directLink;       }
            set { this.directLink   = value;    }
        }

        /// <summary>
        /// Gets or sets a value indicating whether scheduled tasks are shown.
        /// </summary>
        public bool ShowScheduledTasks
        {
            get { return this.showScheduledTasks;       }
            set { this.showScheduledTasks   = value;    }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the login page is shown.
        /// </summary>
        public bool ShowLogin
        {
            get { return this.showLogin;    }
            set { this.showLogin = value;   }
        }

        /// <summary>
        /// Gets or sets the repository.
        /// </summary>
        public string RepositoryName
        {
            get { return repositoryName; }
            set { repositoryName = value; }
        }

        /// <summary>
        /// Gets or sets the authentication system to use when logging in to the repository.
        /// </summary>
        public AuthenticationSystems AuthenticationSystem
        {
            get { return this.authenticationSystem; }
            set { this.authenticationSystem = value; }
        }

        /// <summary>
        /// Gets or sets the preffered Locale.
        /// </summary>
        /// <value>
        /// The Locale.
        /// </value>
        public string Locale
        {
            get { return this.locale;    }
            set { this.locale = value;   }
        }

        /// <summary>
        /// Gets or sets the login credentials used when logging in to the repository
        /// </summary>
        public ICredentials Credentials
        {
            get
            {
                return this._credentials;
            }
            set
            {
                _credentials = value;
                // The authentication system always follows the assigned credentials, so the value
                // must not be null. An AuthenticationSystem set before this is overwritten, and
                // one set afterwards wins.
                this.AuthenticationSystem = _credentials.AuthenticationSystem;
            }
        }
            
        /// <summary>
        /// Gets or sets the project name.
        /// </summary>
        public string ProjectName
        {
            get { return projectName; }
            set { projectName = value; }
        }

        /// <summary>
        /// Gets or sets the name of the report catalog.
        /// </summary>
        public string ReportCatalogName
        {
            get { return reportCatalogName; }
            set { reportCatalogName = value; }
        }
           
        /// <summary>
        /// Gets or sets a value indicating whether UseStartReport has been set.
        /// </summary>
        public bool UseStartReport
        {
            get { return this.useStartReport; }
            set { this.useStartReport = value; }
        }

        /// <summary>
        /// Gets or sets the guid of the report.
        /// </summary>
        public string ReportGuid
        {
            // Kept as a string, so HasReportGuid only checks that something is present, not that
            // it has GUID form.
            get { return reportGuid; }
            set { reportGuid = value; }
        }

        /// <summary>
        /// Gets or sets the instance id.
        /// </summary>
        public int InstanceId
        {
            // Starts at 0, is copied by Clone and is not shown by ToString.
            get { return instanceId; }
            set { instanceId = value; }
        }
        
        /// <summary>
        /// Gets or sets the SingleReportCatalog property.        
        /// </summary>
        public bool SingleReportCatalog
        {
            // Starts true from the parameterless constructor.
            get { return this.singleReportCatalog; }
            set { this.singleReportCatalog = value; }
        }

        #region Helper methods

        /// <summary>
        /// Determines whether the user specified the server property.
        /// </summary>
        /// <value>
        /// <c>true</c> if [has server]; otherwise, <c>false</c>.
        /// </value>
        public bool HasServer
        {
            get
            {
                // Null and empty both count as not given, while a whitespace-only server still
                // counts as given.
                if (String.IsNullOrEmpty(Server))
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Determines whether the user specified the root property.
        /// </summary>
        /// <value>
        /// <c>true</c> if [has root]; otherwise, <c>false</c>.
        /// </value>
        public bool HasRoot
        {
            get
            {
                // Null or empty counts as not given, as for HasServer.
                if (String.IsNullOrEmpty(Root))
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Determines whether the user specified the repository parameter.
        /// </summary>
        /// <value>
        /// <c>true</c> if the user specified the repository parameter; otherwise, <c>false</c>.
        /// </value>
        public bool HasRepository
        {
            // Null or empty means the repository was not specified.
            get { return !String.IsNullOrEmpty(RepositoryName); }
        }

        /// <summary>
        /// Determines whether the user specified the AuthenticationSystem parameter.
        /// </summary>
        /// <value>
        /// <c>True</c> if the user specified the AuthenticationSystem parameter; otherwise, <c>false</c>.
        /// </value>
        public bool HasAuthenticationSystem
        {
            // Only Unknown counts as unspecified. Every constructor sets Windows, so this is true
            // unless a caller or the assigned credentials set Unknown.
            get { return !(AuthenticationSystem == AuthenticationSystems.Unknown); }
        }

        /// <summary>
        /// Determines whether the user specified a projectName parameter.
        /// </summary>
        /// <value>
        /// <c>True</c> if the user specified a projectName parameter; otherwise, <c>false</c>.
        /// </value>
        public bool HasProject
        {
            // Null or empty means no project was given.
            get { return !String.IsNullOrEmpty(ProjectName); }
        }

        /// <summary>
        /// Determines whether the user specified a reportCatalog parameter.
        /// </summary>
        public bool HasReportCatalog
        {
            // Null or empty means no report catalog was given.
            get { return !String.IsNullOrEmpty(ReportCatalogName); }
        }

        /// <summary>
        /// Determines whether the user specified a Guid parameter.
        /// </summary>
        public bool HasReportGuid
        {
            get { return !String.IsNullOrEmpty(ReportGuid); }
        }

        /// <summary>
        /// Determines whether the user specified the Locale parameter.
        /// </summary>
        public bool HasLocale
        {
            get { return !String.IsNullOrEmpty(Locale); }
        }
        #endregion

        /// <summary>
        /// <doc:summary>Gets or sets the ShowReportTree.</doc:summary>
        /// </summary>
        public bool ShowReportTree
        {
            get { return showReportTree; }
            set { showReportTree = value; }
        }

        /// <summary>
        /// <doc:summary>gets or sets the Titlebar</doc:summary>
        /// </summary>
        public bool ShowTitlebar
        {
            get { return showTitlebar; }
            set { showTitlebar = value; }
        }

        /// <summary>
        /// Gets or sets the ShowLogOff value
        /// </summary>
        public bool ShowLogOff
        {
            get { return this.showLogOff; }
            set { this.showLogOff = value; }
        }

        /// <summary>
        /// Gets or sets the ShowChange Password
        /// </summary>
        public bool ShowChangePassword
        {
            get { return this.showChangePassword; }
            set { this.showChangePassword = value; }
        }

        /// <summary>
        /// Gets or sets the Show Edit Alias
        /// </summary>
        public bool ShowEditAlias
        {
            get { return this.showEditAlias; }
            set { this.showEditAlias = value; }
        }


        /// <summary>
        /// Gets or sets if show back is enabled
        /// </summary>
        public bool ShowBack
        {
            get { return this.showBack; }
            set { this.showBack = value; }
        }

        /// <summary>
        /// Gets or sets if print folder is visible
        /// </summary>
        public bool ShowPrintFolder
        {
            get { return showPrintFolder; }
            set { showPrintFolder = value; }
        }


        /// <summary>
        /// Gets or sets if excel export is visible
        /// </summary>
        public bool ShowExcel
        {
            get { return showExcel; }
            set { showExcel = value; }
        }

        /// <summary>
        /// Gets or sets if PDF export is visible
        /// </summary>
        public bool ShowPDF
        {
            get { return this.showPDF; }
            set { this.showPDF = value; }
        }

        /// <summary>
        /// Gets or sets if WriteBack is visible
        /// </summary>
        public bool ShowWriteBack
        {
            get { return this.showWriteBack; }
            set { this.showWriteBack = value; }
        }


        /// <summary>
        /// Gets or sets if help is visible
        /// </summary>
        public bool ShowHelp
        {
            get { return this.showHelp; }
            set { this.showHelp = value; }
        }
        
        /// <summary>
        /// Gets or sets the preffered languageId
        /// </summary>
        public string CurrentLanguage
        {
            get { return currentLanguage; }
            set { currentLanguage = value; }
        }

        /// <summary>
        /// Determines whether the user specified a languageId parameter.
        /// </summary>
        public bool HasCurrentLanguage
        {
            // Checks CurrentLanguage only, since Locale has its own HasLocale check.
            get { return !String.IsNullOrEmpty(CurrentLanguage); }
        }

        /// <summary>
        /// Not copied by Clone and not shown by ToString. Callers can change the contents, but only
        /// this assembly can replace the list itself.
        /// </summary>
        public List<Variable> GlobalVariables
        {
            get { return globalVariables; }
            internal set { globalVariables = value; }
        }

        /// <summary>
        /// Same rules as GlobalVariables: contents can change freely, but only this assembly can
        /// swap the list.
        /// </summary>
        public List<Variable> ReportVariables
        {
            get { return reportVariables; }
            internal set { reportVariables = value; }
        }

        #region Object method overrides
        
        /// <summary>
        /// Converts to string representation.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // Null strings print as Not available, except CurrentLanguage and Locale, which print
            // nothing after their label when null.
            StringBuilder url = new StringBuilder();

            // ReportGuid, InstanceId, ShowScheduledTasks, the credentials and the variable lists
            // do not appear in this text.
            url.Append("Protocol: ").Append(UseHttps ? "https" : "http");
            url.Append(" Server: ").Append(Server ?? "Not available");
            // Port is printed as is, so an unset port shows as 0.
            url.Append(" Port: ").Append(Port.ToString());
            url.Append(" Virtual Directory: ").Append(Root ?? "Not available");
            url.Append(" Repository: ").Append(RepositoryName ?? "Not available");
            url.Append(" Project: ").Append(ProjectName ?? "Not available");
            url.Append(" ReportCatalog: ").Append(ReportCatalogName ?? "Not available");
            url.Append(" AuthenticationSystem: ").Append(AuthenticationSystem.ToString());
            url.Append(" DirecktLink: ").Append(DirectLink);
            url.Append(" ShowBack: ").Append(ShowBack);
            url.Append(" ShowChangePassword: ").Append(ShowChangePassword);
            url.Append(" ShowEditAlias: ").Append(ShowEditAlias);
            url.Append(" ShowExcel: ").Append(ShowExcel);
            url.Append(" ShowHelp: ").Append(ShowHelp);
            url.Append(" ShowLogin: ").Append(ShowLogin);
            url.Append(" ShowLogoff: ").Append(ShowLogOff);
            url.Append(" ShowPDF: ").Append(ShowPDF);
            url.Append(" ShowPrintFolder: ").Append(ShowPrintFolder);
            url.Append(" ShowReportTree: ").Append(ShowReportTree);
            url.Append(" ShowTitleBar: ").Append(ShowTitlebar);
            url.Append(" ShowWriteBack: ").Append(ShowWriteBack);
            url.Append(" UseStartReport: ").Append(UseStartReport);
            url.Append(" CurrentLanguage: ").Append(CurrentLanguage);
            url.Append(" Locale: ").Append(Locale);
            url.Append(" SingleReportCatalog: ").Append(SingleReportCatalog);
            return url.ToString();
        }

        #endregion


        public object Clone()
        {
            // The copy starts from the parameterless constructor, so it gets new empty variable
            // lists instead of the source's variables, and its Credentials stays null.
            var c = new UrlParameters();
            // Copied directly rather than through Credentials, so the clone keeps the source's
            // authentication system without holding its credentials.
            c.AuthenticationSystem = AuthenticationSystem;
            c.DirectLink = DirectLink;
            c.InstanceId = InstanceId;
            c.Port = Port;
            c.ProjectName = ProjectName;
            c.ReportCatalogName = ReportCatalogName;
            c.ReportGuid = ReportGuid;
            c.RepositoryName = RepositoryName;
            c.Root = Root;
            c.Server = Server;
            c.ShowBack=ShowBack;
            c.ShowChangePassword = ShowChangePassword;
            c.ShowEditAlias=ShowEditAlias;
            c.ShowExcel = ShowExcel;
            c.ShowHelp = ShowHelp;
            c.ShowLogin = ShowLogin;
            c.ShowLogOff = ShowLogOff;
            c.ShowPrintFolder=ShowPrintFolder;
            c.ShowPDF = ShowPDF;
            c.ShowReportTree = ShowReportTree;
            c.ShowScheduledTasks = ShowScheduledTasks;
            c.ShowTitlebar = ShowTitlebar;
            c.ShowWriteBack = ShowWriteBack;
            c.UseHttps = UseHttps;
            c.UseStartReport = UseStartReport;
            c.CurrentLanguage = CurrentLanguage;
            c.Locale = Locale;
            c.SingleReportCatalog = SingleReportCatalog;
            // Returned as object to satisfy ICloneable, so callers cast it back to UrlParameters.
            return c;
    }
    }
}
