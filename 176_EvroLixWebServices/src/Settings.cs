/*
 * Reads the web services' settings from webconfig.xml in the application folder and exposes them
 * as properties. Several properties are inverted or combined values of WebServiceSetting. Before
 * LoadConfigFile runs, or when the file is absent, every property reads a default-constructed
 * WebServiceSetting.
 */
using System.Collections.Generic;
using System.IO;
using System.Web;
using AlnoLix.Tools;

namespace EvroLix.WebServices
{
    /// <summary>
    /// The web services' settings: the settings file webconfig.xml in the site's folder (the WebApplicationPath the
    /// configuration tools write it to), read through WebServiceSetting; without it, WebServiceSetting's defaults.
    /// </summary>
    public class Settings
    {
        private const string Const_SettingsFileName = "webconfig.xml";
        private WebServiceSetting m_refSetting = new WebServiceSetting();

        public void LoadConfigFile()
        {
            // When no hosted web application is running, AppDomainAppPath is null, so the app
            // domain's base directory is used instead.
            string folder = HttpRuntime.AppDomainAppPath ?? System.AppDomain.CurrentDomain.BaseDirectory;
            string fileName = Path.Combine(folder, Const_SettingsFileName);
            // A missing file leaves the current settings object unchanged instead of raising an
            // error.
            if (File.Exists(fileName))
            {
                m_refSetting = WebServiceSetting.LoadSettings(fileName);
            }
        }

        public string SelectedLanguage { get { return m_refSetting.CurrentCulture; } }

        /// <summary>Without the dispatcher (018), sessions may start here directly.</summary>
        public bool AllowDirectAccess { get { return !m_refSetting.UseDispatcher; } }

        public string RedirectURL { get { return m_refSetting.DispatcherURL; } }

        public bool AllowManualLogon { get { return m_refSetting.AllowManualLogon; } }

        public string CommonObjectStoreName { get { return m_refSetting.COSName; } }

        /// <summary>
        /// Inverted: true exactly when UseAllAvailableCOS is false.
        /// </summary>
        public bool LoadRepositoryListFromXML { get { return !m_refSetting.UseAllAvailableCOS; } }

        public List<string> CustomRepositoryList { get { return m_refSetting.AvailableCOS; } }

        public bool ShowDetails { get { return m_refSetting.ShowInLogInPage; } }

        public bool ShowOnlyOneCOS { get { return m_refSetting.SingleCOSLogIn; } }

        /// <summary>
        /// The flags form a chain. One project requires one COS and a project name, and one report
        /// catalog also requires a report catalog name. With SingleCOSLogIn false, all three flags
        /// are false.
        /// </summary>
        public bool ShowOnlyOneProject { get { return ShowOnlyOneCOS && !string.IsNullOrEmpty(m_refSetting.ProjectName); } }

        public bool ShowOnlyOneReportCatalog { get { return ShowOnlyOneProject && !string.IsNullOrEmpty(m_refSetting.ReportCatalogName); } }

        public string ProjectName { get { return m_refSetting.ProjectName; } }

        public string ReportCatalogName { get { return m_refSetting.ReportCatalogName; } }
    }
}
