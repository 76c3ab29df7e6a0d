/*
 * Reads and writes IIS 7 configuration for one web application, and offers static helpers that
 * install and check applications, application pools, ISAPI filters and IIS feature components.
 * Instance members reach Microsoft.Web.Administration through reflection. The assembly is loaded
 * once from the system InetSrv folder and its types are cached in static fields. Refresh then
 * resolves the server manager, site, application, first virtual directory, web configuration and
 * application pool that every later property read starts from. The static helpers use the same
 * library through compile-time types, each opening and disposing its own ServerManager and
 * committing before it returns. Installed features are read from registry values under the InetStp
 * Components key, and most checks come in pairs: a raw getter, and an Info getter that wraps the
 * result with a localized caption and an ok flag in a WSPropertyInfo.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.IO;
using EvroLix.WebConfiguration.Configuration;
using Microsoft.Web.Administration;
using Microsoft.Win32;
using System.DirectoryServices;
using System.Linq;

namespace EvroLix.WebConfiguration
{
    /// <summary>
    /// An IISApplication bound to one site name and one application path. Every instance getter
    /// reads through the handles that Refresh set, so Refresh must run again before changes made in
    /// IIS since then can be seen.
    /// </summary>
    public class IIS7Application : IISApplication
    {
        // new feature keys
        private const string RegistryKey_BasicAuthentication = "BasicAuthentication";
        /// <summary>
        /// Registry value name read through DoesInetStpComponentValueExist. It also drives
        /// GetWarningMessage_MissingWindowsAuthenticationComponent and the optional-components
        /// warning.
        /// </summary>
        private const string RegistryKey_WindowsAuthentication = "WindowsAuthentication";

        /// <summary>
        /// Public, unlike the other value names. IsAspNetInstalled and the mandatory-components
        /// check read it.
        /// </summary>
        public const string RegistryKey_ASPNET = "ASPNET";

        /// <summary>
        /// Value names under the Components key. DefaultDocument, StaticContent and both
        /// compression values make up the mandatory list in
        /// GetCriticalMessage_MissingMandatoryComponents.
        /// </summary>
        private const string RegistryKey_DefaultDocument = "DefaultDocument";
        private const string RegistryKey_StaticContent = "StaticContent";
        private const string RegistryKey_ISAPIFilter = "ISAPIFilter";
        private const string RegistryKey_ISAPIExtensions = "ISAPIExtensions";
        private const string RegistryKey_HttpCompressionStatic = "HttpCompressionStatic";
        private const string RegistryKey_HttpCompressionDynamic = "HttpCompressionDynamic";

        /// <summary>
        /// Path below HKEY_LOCAL_MACHINE. On a 32-bit OS it is opened directly, and on a 64-bit OS
        /// it is read through Tools.Registry64.
        /// </summary>
        private const string RegistryKey_IIs7Components = @"SOFTWARE\Microsoft\InetStp\Components";

        /// <summary>
        /// Managed runtime version written into every pool created by CreateIIs7ApplicationPool.
        /// </summary>
        private const string DotNet4Version = "v4.0";

        /// <summary>
        /// Shared by all instances and loaded once per process. It stays null until the constructor
        /// or GetVistaWebServicesApplications calls CreateAssembyObject.
        /// </summary>
        private static Assembly s_refAdministrationAssembly = null;
        private string m_strSite;
        private string m_strPath;
        /// <summary>
        /// Location path for GetSection calls: the site name followed directly by the application
        /// path, so "Default Web Site" and "/reports" give "Default Web Site/reports".
        /// </summary>
        private string m_strSectionPath;
        private string m_strApplicationPoolName;
        /// <summary>
        /// Reflected library objects, all set by Refresh. Property getters invoke members on them,
        /// so results reflect the configuration loaded at the last Refresh.
        /// </summary>
        private object m_refServerManagerObject = null;
        private object m_refSiteObject = null;
        private object m_refApplicationObject = null;
        private object m_refVirtualDirectoryObject = null;
        private object m_refConfigurationObject = null;
        /// <summary>
        /// Scratch slot. Every getter that reads a configuration section overwrites it before use,
        /// so no value carries over between calls.
        /// </summary>
        private object m_refConfigurationSectionObject = null;
        private object m_refApplicationPoolObject = null;

        /// <summary>
        /// Types cached by CreateAssembyObject. Refresh and the getters call InvokeMember on them,
        /// so they must be filled before any instance method runs.
        /// </summary>
        private static Type s_refServerManagerType;
        private static Type s_refSiteType;
        private static Type s_refSiteCollectionType;
        private static Type s_refApplicationType;
        private static Type s_refApplicationCollectionType;
        private static Type s_refVirtualDirectoryType;
        private static Type s_refVirtualDirectoryCollectionType;
        private static Type s_ConfigurationType;
        private static Type s_ConfigurationSectionType;
        private static Type s_ConfigurationElementType;
        private static Type s_ConfigurationElementCollectionType;
        private static Type s_ApplicationPoolType;
        private static Type s_ApplicationPoolCollectionType;

        public IIS7Application(string site, string path)
        {
            // The assembly must be loaded before Refresh, because Refresh depends on the static
            // type fields that loading fills in.
            if (s_refAdministrationAssembly == null)
            {
                s_refAdministrationAssembly = CreateAssembyObject();
            }
            m_strSite = site;
            m_strPath = path;
            // No separator is inserted, because the application path already starts with "/".
            m_strSectionPath = site + path;

            // Resolves all handles now, so the instance is usable as soon as construction returns.
            Refresh();
        }

        /// <summary>
        /// Rebuilds every handle from a new ServerManager. The order is fixed: the site is found by
        /// name in Sites, then the application by path within that site, then the first virtual
        /// directory of that application, then the web configuration for the same site and path,
        /// and finally the pool named by the application.
        /// </summary>
        public void Refresh()
        {
            m_refServerManagerObject = s_refAdministrationAssembly.CreateInstance("Microsoft.Web.Administration.ServerManager");
            object objectSites = s_refServerManagerType.InvokeMember("Sites", BindingFlags.GetProperty, null, m_refServerManagerObject, null);
            this.m_refSiteObject = s_refSiteCollectionType.InvokeMember("get_Item", BindingFlags.InvokeMethod, null, objectSites, new object[] { m_strSite });
            object objectApplications = s_refSiteType.InvokeMember("Applications", BindingFlags.GetProperty, null, m_refSiteObject, null);
            this.m_refApplicationObject = s_refApplicationCollectionType.InvokeMember("get_Item", BindingFlags.InvokeMethod, null, objectApplications, new object[] { m_strPath });
            object virtualDirectories = s_refApplicationType.InvokeMember("VirtualDirectories", BindingFlags.GetProperty, null, m_refApplicationObject, null);
            // Index 0 is taken as the application's own directory. VirtualDirectoryLocalPath and
            // the credential getters read only this one.
            this.m_refVirtualDirectoryObject = s_refVirtualDirectoryCollectionType.InvokeMember("get_Item", BindingFlags.InvokeMethod, null, virtualDirectories, new object[] { 0 });

            // Web configuration for this site and path. The section getters additionally pass
            // m_strSectionPath as the location.
            this.m_refConfigurationObject = s_refServerManagerType.InvokeMember("GetWebConfiguration",
                BindingFlags.InvokeMethod, null, m_refServerManagerObject, new object[] { m_strSite, m_strPath });

            // get application pool name 
            this.m_strApplicationPoolName = (string)s_refApplicationType.InvokeMember("ApplicationPoolName",
                BindingFlags.GetProperty, null, m_refApplicationObject, null);

            // build application pool object
            object objectApplicationPools = s_refServerManagerType.InvokeMember("ApplicationPools",
                    BindingFlags.GetProperty, null, m_refServerManagerObject, null);
            // Looked up by the name read just above, so this lookup must come after the
            // ApplicationPoolName read.
            this.m_refApplicationPoolObject = s_ApplicationPoolCollectionType.InvokeMember("get_Item",
                BindingFlags.InvokeMethod, null, objectApplicationPools, new object[] { m_strApplicationPoolName });

        }


        #region IIs7 Web Server 
        /// <summary>
        /// True when the ASPNET value under the Components key is above zero. On a 32-bit OS
        /// without that key, the call throws VistaInetStpComponentsRegistryKeyException.
        /// </summary>
        public bool IsAspNetInstalled
        {
            get
            {
                return DoesInetStpComponentValueExist(RegistryKey_ASPNET);
            }
        }

        /// <summary>
        /// The caption is the fixed text "ASP.NET", and the ok flag equals the installed state, so
        /// a missing feature is shown as not ok.
        /// </summary>
        public WSPropertyInfo IsAspNetInstalledInfo
        {
            get
            {
                WSPropertyInfo esInfo = null;
                if (IsAspNetInstalled)
                {
                    // installed
                    esInfo = new WSPropertyInfo("ASP.NET", Strings.Singleton.GetStringByID("IIS_IIs7TheFeatureIsInstalled"), true);
                }
                else
                {
                    // not installed
                    esInfo = new WSPropertyInfo("ASP.NET", Strings.Singleton.GetStringByID("IIS_IIs7TheFeatureIsNotInstalled"), false);
                }
                return esInfo;
            }
        }

        /// <summary>
        /// Same registry test as IsAspNetInstalled, applied to the StaticContent value.
        /// </summary>
        public bool IsStaticContentInstalled
        {
            get
            {
                return DoesInetStpComponentValueExist(RegistryKey_StaticContent);
            }
        }

        /// <summary>
        /// Localized caption with an installed or not-installed text. The ok flag follows the
        /// installed state.
        /// </summary>
        public WSPropertyInfo IsStaticContentInstalledInfo
        {
            get
            {
                WSPropertyInfo esInfo = null;
                if (IsStaticContentInstalled)
                {
                    // installed
                    esInfo = new WSPropertyInfo(Strings.Singleton.GetStringByID("IIS_IIs7StaticContent"),
                        Strings.Singleton.GetStringByID("IIS_IIs7TheFeatureIsInstalled"), true);
                }
                else
                {
                    // not installed
                    esInfo = new WSPropertyInfo(Strings.Singleton.GetStringByID("IIS_IIs7StaticContent"),
                        Strings.Singleton.GetStringByID("IIS_IIs7TheFeatureIsNotInstalled"), false);
                }
                return esInfo;
            }
        }

        /// <summary>
        /// Registry test for the static content compression feature.
        /// </summary>
        public bool IsHttpStaticContentCompressionInstalled
        {
            get
            {
                return DoesInetStpComponentValueExist(RegistryKey_HttpCompressionStatic);
            }
        }


        /// <summary>
        /// The caption comes from the generated resource class rather than Strings.Singleton. The
        /// ok flag follows the installed state.
        /// </summary>
        public WSPropertyInfo IsHttpStaticContentCompressionInstalledInfo
        {
            get
            {
                WSPropertyInfo esInfo = null;
                if (IsHttpStaticContentCompressionInstalled)
                {
                    // installed
                    esInfo = new WSPropertyInfo(EvroLix.WebConfiguration.Resources.Strings.Cap_HttpStaticContentCompression, Strings.Singleton.GetStringByID("IIS_IIs7TheFeatureIsInstalled"), true);
                }
                else
                {
                    // not installed
                    esInfo = new WSPropertyInfo(EvroLix.WebConfiguration.Resources.Strings.Cap_HttpStaticContentCompression, Strings.Singleton.GetStringByID("IIS_IIs7TheFeatureIsNotInstalled"), false);
                }
                return esInfo;
            }
        }

        /// <summary>
        /// Registry test for the dynamic content compression feature.
        /// </summary>
        public bool IsHttpDynamicContentCompressionInstalled
        {
            get
            {
                return DoesInetStpComponentValueExist(RegistryKey_HttpCompressionDynamic);
            }
        }


        /// <summary>
        /// Same shape as the static compression Info getter, with the dynamic caption.
        /// </summary>
        public WSPropertyInfo IsHttpDynamicContentCompressionInstalledInfo
        {
            get
            {
                WSPropertyInfo esInfo = null;
                if (IsHttpDynamicContentCompressionInstalled)
                {
                    // installed
                    esInfo = new WSPropertyInfo(EvroLix.WebConfiguration.Resources.Strings.Cap_HttpDynamicContentCompression, Strings.Singleton.GetStringByID("IIS_IIs7TheFeatureIsInstalled"), true);
                }
                else
                {
                    // not installed
                    esInfo = new WSPropertyInfo(EvroLix.WebConfiguration.Resources.Strings.Cap_HttpDynamicContentCompression, Strings.Singleton.GetStringByID("IIS_IIs7TheFeatureIsNotInstalled"), false);
                }
                return esInfo;
            }
        }

        /// <summary>
        /// Registry test for the DefaultDocument feature value.
        /// </summary>
        public bool IsDefaultDocumentInstalled
        {
            get
            {
                return DoesInetStpComponentValueExist(RegistryKey_DefaultDocument);
            }
        }

        /// <summary>
        /// Installed is ok, not installed is not ok.
        /// </summary>
        public WSPropertyInfo IsDefaultDocumentInstalledInfo
        {
            get
            {
                WSPropertyInfo esInfo = null;
                if (IsDefaultDocumentInstalled)
                {
                    // installed
                    esInfo = new WSPropertyInfo(Strings.Singleton.GetStringByID("IIS_IIs7DefaultDocument"),
                        Strings.Singleton.GetStringByID("IIS_IIs7TheFeatureIsInstalled"), true);
                }
                else
                {
                    // not installed
                    esInfo = new WSPropertyInfo(Strings.Singleton.GetStringByID("IIS_IIs7DefaultDocument"),
                        Strings.Singleton.GetStringByID("IIS_IIs7TheFeatureIsNotInstalled"), false);
                }
                return esInfo;
            }
        }

        /// <summary>
        /// Registry test for the BasicAuthentication feature value.
        /// </summary>
        public bool IsBasicAuthenticationInstalled
        {
            get
            {
                return DoesInetStpComponentValueExist(RegistryKey_BasicAuthentication);
            }
        }

        /// <summary>
        /// Reuses the directory-security basic authentication caption. The ok flag follows the
        /// installed state.
        /// </summary>
        public WSPropertyInfo IsBasicAuthenticationInstalledInfo
        {
            get
            {
                WSPropertyInfo esInfo = null;
                if (IsBasicAuthenticationInstalled)
                {
                    // installed
                    esInfo = new WSPropertyInfo(Strings.Singleton.GetStringByID("IIS_DirectorySecurity_BasicAuthentication"),
                        Strings.Singleton.GetStringByID("IIS_IIs7TheFeatureIsInstalled"), true);
                }
                else
                {
                    // not installed
                    esInfo = new WSPropertyInfo(Strings.Singleton.GetStringByID("IIS_DirectorySecurity_BasicAuthentication"),
                        Strings.Singleton.GetStringByID("IIS_IIs7TheFeatureIsNotInstalled"), false);
                }
                return esInfo;
            }
        }

        /// <summary>
        /// Registry test for the WindowsAuthentication feature value.
        /// </summary>
        public bool IsWindowsAuthenticationInstalled
        {
            get
            {
                return DoesInetStpComponentValueExist(RegistryKey_WindowsAuthentication);
            }
        }

        /// <summary>
        /// Installed is ok, not installed is not ok.
        /// </summary>
        public WSPropertyInfo IsWindowsAuthenticationInstalledInfo
        {
            get
            {
                WSPropertyInfo esInfo = null;
                if (IsWindowsAuthenticationInstalled)
                {
                    // installed
                    esInfo = new WSPropertyInfo(Strings.Singleton.GetStringByID("IIS_IIs7WindowsAuthentication"),
                        Strings.Singleton.GetStringByID("IIS_IIs7TheFeatureIsInstalled"), true);
                }
                else
                {
                    // not installed
                    esInfo = new WSPropertyInfo(Strings.Singleton.GetStringByID("IIS_IIs7WindowsAuthentication"),
                        Strings.Singleton.GetStringByID("IIS_IIs7TheFeatureIsNotInstalled"), false);
                }
                return esInfo;
            }
        }

        /// <summary>
        /// Scans the server-wide isapiCgiRestriction list and returns the allowed flag of the first
        /// entry whose path ends with the ASP.NET ISAPI DLL name from DotNetInfo; later matching
        /// entries are ignored. When no entry matches, the result is false, the same as for a
        /// disallowed entry.
        /// </summary>
        public bool IsIsapiRestrictionEnabled
        {
            get
            {
                // Uses the compile-time ServerManager rather than the reflected one, and disposes
                // it before returning.
                using (ServerManager iis = new ServerManager())
                {
                    Microsoft.Web.Administration.Configuration config = iis.GetApplicationHostConfiguration();
                    ConfigurationSection isapiCgiRestrictionSection = config.GetSection("system.webServer/security/isapiCgiRestriction");
                    ConfigurationElementCollection myCollection = isapiCgiRestrictionSection.GetCollection();
                    foreach (ConfigurationElement myElement in myCollection)
                    {
                        // Case-insensitive suffix match through isAspNet32BitFilter.
                        if (isAspNet32BitFilter(((String)myElement.GetAttribute("path").Value)))
                            return (bool)myElement.GetAttributeValue("allowed");
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// The caption joins the resource text, a space, DotNetInfo.MajorMinorBuildVersion and the
        /// full ISAPI DLL path in parentheses. The ok flag is the allowed state.
        /// </summary>
        public WSPropertyInfo IsIsapiRestrictionEnabledInfo
        {
            get
            {
                bool enabled = IsIsapiRestrictionEnabled;
                string captionText = EvroLix.WebConfiguration.Resources.Strings.Cap_IsapiAndCgiRestrictionAspNet + " " + DotNetInfo.MajorMinorBuildVersion +
                    " (" + DotNetInfo.AspNetIsapiDllFullPath + ")";

                if (enabled)
                {
                    // funktioniert
                    return new WSPropertyInfo(captionText, EvroLix.WebConfiguration.Resources.Strings.IIS_WebServiceExtension_Allowed, true);
                }
                else
                {
                    // fehlt
                    return new WSPropertyInfo(captionText, EvroLix.WebConfiguration.Resources.Strings.IIS_WebServiceExtension_NotAllowed, false);
                }
            }
        }

        /// <summary>
        /// Physical path of the first virtual directory. Only the %SystemDrive% token is expanded:
        /// with SystemDrive set to "C:", "%SystemDrive%\inetpub\wwwroot\app" becomes
        /// "C:\inetpub\wwwroot\app". Any other environment variable stays as written.
        /// </summary>
        public override string VirtualDirectoryLocalPath
        {
            get
            {
                string path = (string)s_refVirtualDirectoryType.InvokeMember("PhysicalPath", BindingFlags.GetProperty, null, m_refVirtualDirectoryObject, null);

                //if the variable is set to something like "%SystemDrive%\inetpub\wwwroot\onVisionSDK3\"
                if (path.Contains("%SystemDrive%"))
                {
                    path = path.Replace("%SystemDrive%", System.Environment.GetEnvironmentVariable("SystemDrive"));
                }

                return path;
            }
        }

        /// <summary>
        /// Tests ParentIISApplication for null, which builds and refreshes a complete new instance
        /// just for this check.
        /// </summary>
        public virtual Boolean HasParentIISApplication
        {
            get
            {
                return (this.ParentIISApplication != null);
            }
        }

        /// <summary>
        /// Each call returns a new instance for the same site, so the parent is reloaded from IIS
        /// every time. For example, "/a/b/c" yields the parent "/a/b".
        /// </summary>
        public virtual IIS7Application ParentIISApplication
        {
            get
            {
                // The parent path is the path with its last segment dropped. "/a/b" splits into
                // "", "a", "b" and becomes "/a". "/a" leaves only "" and has no parent.
                string[] parts = m_strPath.Split('/');
                List<string> temp = new List<string>(parts);
                //ParentSite(s):   0,   /section, /section/section
                temp.RemoveAt(temp.Count - 1);
                // The list keeps at least the leading empty segment for any path starting with
                // "/". The parent is built only when a segment beyond that one remains.
                if (temp.Count > 1)
                {
                    string parentsPath = string.Join("/", temp);
                    // The constructor's Refresh loads the site, application, configuration and
                    // pool for the parent path.
                    return new IIS7Application(m_strSite, parentsPath);
                }
                return null;
            }
        }


        /// <summary>
        /// Ok only when the expanded path exists as a directory on this computer.
        /// </summary>
        public override WSPropertyInfo VirtualDirectoryLocalPathInfo
        {
            get
            {
                string path = this.VirtualDirectoryLocalPath;
                string displayName = Strings.Singleton.GetStringByID("IIS_IIs7PhysicalPath");
                string displayValue = path;
                bool stateOk = Directory.Exists(path);
                return new WSPropertyInfo(displayName, displayValue, stateOk);
            }
        }


        /// <summary>
        /// An empty UserName on the first virtual directory means IIS uses the application user.
        /// Any other value, null included, is classed as a specific user.
        /// </summary>
        public PhysicalPathCredentialsType PhysicalPathCredentials
        {
            get
            {
                string user = (string)s_refVirtualDirectoryType.InvokeMember("UserName", BindingFlags.GetProperty, null, m_refVirtualDirectoryObject, null);

                if (user == "")
                {
                    return PhysicalPathCredentialsType.ApplicationUser;
                }
                else
                {
                    return PhysicalPathCredentialsType.SpecificUser;
                }
            }
        }
        /// <summary>
        /// The application-user case is flagged ok, and the specific-user case not ok.
        /// </summary>
        public WSPropertyInfo PhysicalPathCredentialsInfo
        {
            get
            {
                string displayName = Strings.Singleton.GetStringByID("IIS_IIs7PhysicalPathCredentials");
                string displayValue = "";
                bool bOk = true;
                if (this.PhysicalPathCredentials == PhysicalPathCredentialsType.ApplicationUser)
                {
                    displayValue = Strings.Singleton.GetStringByID("IIS_IIs7ApplicationUser");
                    bOk = true;
                }
                else
                {
                    displayValue = Strings.Singleton.GetStringByID("IIS_IIs7SpecificUser");
                    bOk = false;
                }
                return new WSPropertyInfo(displayName, displayValue, bOk);
            }
        }

        /// <summary>
        /// Raw UserName of the first virtual directory. It is empty exactly when
        /// PhysicalPathCredentials reports ApplicationUser.
        /// </summary>
        public string PhysicalPathSpecificUser
        {
            get
            {
                return (string)s_refVirtualDirectoryType.InvokeMember("UserName", BindingFlags.GetProperty, null, m_refVirtualDirectoryObject, null);
            }
        }

        /// <summary>
        /// Reads the impersonate attribute of system.web/identity at this application's location,
        /// overwriting the shared section slot.
        /// </summary>
        public bool IsAspNetImpersonationEnabled
        {
            get
            {
                m_refConfigurationSectionObject = s_ConfigurationType.InvokeMember("GetSection",
                    BindingFlags.InvokeMethod, null, m_refConfigurationObject, new object[] { "system.web/identity", m_strSectionPath });

                bool result = (bool)s_ConfigurationSectionType.InvokeMember("GetAttributeValue",
                    BindingFlags.InvokeMethod, null, m_refConfigurationSectionObject, new object[] { "impersonate" });

                return result;
            }
        }

        /// <summary>
        /// Reads the section twice, once for the text in GetImpersonationEnabled and once for the
        /// flag. Here, impersonation turned on counts as ok.
        /// </summary>
        public WSPropertyInfo IsAspNetImpersonationEnabledInfo
        {
            get
            {
                string displayName;
                string displayValue;
                GetImpersonationEnabled(out displayName, out displayValue);
                bool bOk = IsAspNetImpersonationEnabled;
                return new WSPropertyInfo(displayName, displayValue, bOk);
            }
        }

        /// <summary>
        /// Fills the caption and an Enabled or Disabled text. Both Info variants call it, so they
        /// differ only in their ok flag.
        /// </summary>
        private void GetImpersonationEnabled(out string displayName, out string displayValue)
        {
            displayName = Strings.Singleton.GetStringByID("IIS_IIs7AspNetImpersonation");
            if (IsAspNetImpersonationEnabled)
                displayValue = Strings.Singleton.GetStringByID("Const_Enabled");
            else
                displayValue = Strings.Singleton.GetStringByID("Const_Disabled");
        }

        /// <summary>
        /// Same text as IsAspNetImpersonationEnabledInfo but with the flag inverted, so
        /// impersonation turned off counts as ok here.
        /// </summary>
        public WSPropertyInfo IsAspNetImpersonationEnabledInfoIFS
        {
            get
            {
                string displayName;
                string displayValue;
                GetImpersonationEnabled(out displayName, out displayValue);
                bool bOk = !IsAspNetImpersonationEnabled;
                return new WSPropertyInfo(displayName, displayValue, bOk);
            }
        }

        /// <summary>
        /// Opens its own ServerManager and finds the site and application by exact, case-sensitive
        /// name and path. It then loads web.config from the physical path of the application's root
        /// virtual directory ("/") as a mapped exe configuration. Returns false when the site or
        /// application is missing; otherwise returns true when GetSection finds
        /// "configSections/sections".
        /// </summary>
        public bool HasMicrosoftIdentityConfigSection
        {
            get
            {
                using (ServerManager iisServerManager = new ServerManager())
                {
                    var site =
                        iisServerManager.Sites.FirstOrDefault(x => x.Name == this.m_strSite);
                    if (site == null) 
                        return false;

                    var application = 
                        site.Applications.FirstOrDefault(x => x.Path == this.m_strPath);
                    if(application == null) 
                        return false;

                    var vDir = application.VirtualDirectories.FirstOrDefault(vdir => vdir.Path == "/");

                    System.Configuration.ExeConfigurationFileMap fileMap = new System.Configuration.ExeConfigurationFileMap();
                    // A backslash is appended before the file name, so "C:\inetpub\app" gives
                    // "C:\inetpub\app\web.config".
                    fileMap.ExeConfigFilename = vDir.PhysicalPath + "\\web.config";
                    System.Configuration.Configuration config = System.Configuration.ConfigurationManager.OpenMappedExeConfiguration(fileMap, System.Configuration.ConfigurationUserLevel.None);
                    var child = config.GetSection("configSections/sections");
                    return (child != null);
                }
            }

            
        }

        /// <summary>
        /// An empty userName in system.web/identity means the authenticated request user is
        /// impersonated. Any other value is a specific account.
        /// </summary>
        public AspNeImpersonationType AspNeImpersonationType
        {
            get
            {
                m_refConfigurationSectionObject = s_ConfigurationType.InvokeMember("GetSection",
                    BindingFlags.InvokeMethod, null, m_refConfigurationObject, new object[] { "system.web/identity", m_strSectionPath });

                string user = (string)s_ConfigurationSectionType.InvokeMember("GetAttributeValue",
                    BindingFlags.InvokeMethod, null, m_refConfigurationSectionObject, new object[] { "userName" });

                if (user == "")
                {
                    return AspNeImpersonationType.AuthenticationUser;
                }
                else
                {
                    return AspNeImpersonationType.SpecificUser;
                }
            }
        }
        /// <summary>
        /// The authenticated-user case is ok, and the specific-user case not ok.
        /// </summary>
        public WSPropertyInfo AspNeImpersonationTypeInfo
        {
            get
            {
                string displayName = Strings.Singleton.GetStringByID("IIS_IIs7AspNetImpersonationType");
                string displayValue = "";
                bool bOk = true;
                if (this.AspNeImpersonationType == AspNeImpersonationType.AuthenticationUser)
                {
                    displayValue = Strings.Singleton.GetStringByID("IIS_IIs7AuthenticatedUser");
                    bOk = true;
                }
                else
                {
                    displayValue = Strings.Singleton.GetStringByID("IIS_IIs7SpecificUser");
                    bOk = false;
                }
                return new WSPropertyInfo(displayName, displayValue, bOk);
            }
        }

        /// <summary>
        /// enabled attribute of anonymousAuthentication. The location m_strSite + m_strPath is the
        /// same text as m_strSectionPath.
        /// </summary>
        public override bool DirectorySecurity_AnonymousAuthentication
        {
            get
            {
                m_refConfigurationSectionObject = s_ConfigurationType.InvokeMember("GetSection",
                    BindingFlags.InvokeMethod, null, m_refConfigurationObject, new object[] { "system.webServer/security/authentication/anonymousAuthentication", m_strSite + m_strPath });

                bool result = (bool)s_ConfigurationSectionType.InvokeMember("GetAttributeValue",
                    BindingFlags.InvokeMethod, null, m_refConfigurationSectionObject, new object[] { "enabled" });

                return result;

            }
        }

        /// <summary>
        /// Shows Enabled or Disabled, and the ok flag is true in both cases, so this getter only
        /// displays.
        /// </summary>
        public override WSPropertyInfo DirectorySecurity_AnonymousAuthenticationInfo
        {
            get
            {
                string displayName = Strings.Singleton.GetStringByID("IIS_IIs7AnonymousAuthentication");
                string displayValue = "";
                if (this.DirectorySecurity_AnonymousAuthentication)
                {
                    displayValue = Strings.Singleton.GetStringByID("Const_Enabled");
                }
                else
                {
                    displayValue = Strings.Singleton.GetStringByID("Const_Disabled");
                }
                bool bOk = true;
                return new WSPropertyInfo(displayName, displayValue, bOk);
            }
        }

        /// <summary>
        /// userName attribute of anonymousAuthentication at this location.
        /// </summary>
        public override string DirectorySecurity_AnonymousUserName
        {
            get
            {
                m_refConfigurationSectionObject = s_ConfigurationType.InvokeMember("GetSection",
                    BindingFlags.InvokeMethod, null, m_refConfigurationObject, new object[] { "system.webServer/security/authentication/anonymousAuthentication", m_strSectionPath });

                string result = (string)s_ConfigurationSectionType.InvokeMember("GetAttributeValue",
                    BindingFlags.InvokeMethod, null, m_refConfigurationSectionObject, new object[] { "userName" });

                return result;

            }
        }
        /// <summary>
        /// An empty name is shown as the application pool identity text and flagged not ok. A named
        /// account is shown as written and flagged ok.
        /// </summary>
        public override WSPropertyInfo DirectorySecurity_AnonymousUserNameInfo
        {
            get
            {
                string displayName = Strings.Singleton.GetStringByID("IIS_IIs7AnonymousUserName");
                string displayValue = "";
                string sAnonymousUserName = this.DirectorySecurity_AnonymousUserName;
                bool bOk = true;
                if (sAnonymousUserName == "")
                {
                    bOk = false;
                    displayValue = Strings.Singleton.GetStringByID("IIS_IIs7ApplicationPoolIdentity");
                }
                else
                {
                    displayValue = sAnonymousUserName;
                    bOk = true;
                }
                return new WSPropertyInfo(displayName, displayValue, bOk);
            }
        }

        /// <summary>
        /// enabled attribute of basicAuthentication at this application's location.
        /// </summary>
        public override bool DirectorySecurity_BasicAuthentication
        {
            get
            {
                m_refConfigurationSectionObject = s_ConfigurationType.InvokeMember("GetSection",
                    BindingFlags.InvokeMethod, null, m_refConfigurationObject, new object[] { "system.webServer/security/authentication/basicAuthentication", m_strSectionPath });

                bool result = (bool)s_ConfigurationSectionType.InvokeMember("GetAttributeValue",
                    BindingFlags.InvokeMethod, null, m_refConfigurationSectionObject, new object[] { "enabled" });

                return result;
            }
        }

        /// <summary>
        /// The value is the bool's ToString, "True" or "False", not a localized text. The ok flag
        /// is always true.
        /// </summary>
        public override WSPropertyInfo DirectorySecurity_BasicAuthenticationInfo
        {
            get
            {
                string displayName = Strings.Singleton.GetStringByID("IIS_IIs7BasicAuthentication");
                string displayValue = this.DirectorySecurity_BasicAuthentication.ToString();
                bool bOk = true;
                return new WSPropertyInfo(displayName, displayValue, bOk);
            }
        }

        /// <summary>
        /// enabled attribute of windowsAuthentication, using the same location text as
        /// m_strSectionPath.
        /// </summary>
        public override bool DirectorySecurity_IntegratedWindowsAuthentication
        {
            get
            {
                m_refConfigurationSectionObject = s_ConfigurationType.InvokeMember("GetSection",
                    BindingFlags.InvokeMethod, null, m_refConfigurationObject, new object[] { "system.webServer/security/authentication/windowsAuthentication", m_strSite + m_strPath });

                bool result = (bool)s_ConfigurationSectionType.InvokeMember("GetAttributeValue",
                    BindingFlags.InvokeMethod, null, m_refConfigurationSectionObject, new object[] { "enabled" });

                return result;

            }
        }

        /// <summary>
        /// Shows "True" or "False" from ToString, with the ok flag always true.
        /// </summary>
        public override WSPropertyInfo DirectorySecurity_IntegratedWindowsAuthenticationInfo
        {
            get
            {
                string displayName = Strings.Singleton.GetStringByID("IIS_IIs7WindowsAuthentication");
                string displayValue = this.DirectorySecurity_IntegratedWindowsAuthentication.ToString();
                bool bOk = true;
                return new WSPropertyInfo(displayName, displayValue, bOk);
            }
        }

        /// <summary>
        /// enabled attribute of system.webServer/defaultDocument at this location.
        /// </summary>
        public override bool IsDefaultContentPageEnabled
        {
            get
            {
                m_refConfigurationSectionObject = s_ConfigurationType.InvokeMember("GetSection",
                    BindingFlags.InvokeMethod, null, m_refConfigurationObject, new object[] { "system.webServer/defaultDocument", m_strSectionPath });

                bool result = (bool)s_ConfigurationSectionType.InvokeMember("GetAttributeValue",
                    BindingFlags.InvokeMethod, null, m_refConfigurationSectionObject, new object[] { "enabled" });

                return result;
            }
        }
        /// <summary>
        /// Walks the defaultDocument files list by index through reflection. Returns true at the
        /// first entry whose Value equals Const_DefaultPage ignoring case; an empty list gives
        /// false.
        /// </summary>
        public override bool IsDefaultAspxIncluded
        {
            get
            {
                string valueFile = "";

                m_refConfigurationSectionObject = s_ConfigurationType.InvokeMember("GetSection",
                    BindingFlags.InvokeMethod, null, m_refConfigurationObject, new object[] { "system.webServer/defaultDocument", m_strSectionPath });

                // files is a child element, and its entries are reached through GetCollection on
                // that element.
                object objDefaultDocumentFilesCollection = s_ConfigurationSectionType.InvokeMember("GetChildElement",
                    BindingFlags.InvokeMethod, null, m_refConfigurationSectionObject, new object[] { "files" });

                object _objDefaultDocumentFilesCollection = s_ConfigurationElementType.InvokeMember("GetCollection",
                    BindingFlags.InvokeMethod, null, objDefaultDocumentFilesCollection, null);

                int iCount = (int)s_ConfigurationElementCollectionType.InvokeMember("Count",
                    BindingFlags.GetProperty, null, _objDefaultDocumentFilesCollection, null);

                object _objDefaultDocumentFilesCollectionItem = null;
                for (int iIndex = 0; iIndex < iCount; iIndex++)
                {
                    _objDefaultDocumentFilesCollectionItem = s_ConfigurationElementCollectionType.InvokeMember("get_Item",
                        BindingFlags.InvokeMethod, null, _objDefaultDocumentFilesCollection, new object[] { iIndex });

                    valueFile = (string)s_ConfigurationElementType.InvokeMember("GetAttributeValue",
                        BindingFlags.InvokeMethod, null, _objDefaultDocumentFilesCollectionItem, new object[] { "Value" });
                    // Case-insensitive, so entries that differ from the constant only in letter
                    // case also match.
                    if (String.Compare(valueFile, Const_DefaultPage, true) == 0)
                        return true;
                }

                return false;
            }
        }
        /// <summary>
        /// Derived from the application's path. "/" yields the site name; otherwise one leading
        /// slash is dropped, so "/reports" gives "reports" and "/portal/api" gives "portal/api".
        /// </summary>
        public override string Name
        {
            get
            {
                string path = (string)s_refApplicationType.InvokeMember("Path", BindingFlags.GetProperty, null, m_refApplicationObject, null);
                if (path == "/")
                {
                    return m_strSite;
                }
                else
                {
                    if (path.Length > 0)
                    {
                        if (path.Substring(0, 1) == "/")
                        {
                            path = path.Substring(1);
                        }
                    }
                    return path;
                }
            }

        }

        /// <summary>
        /// Delegates to the base GetWSVersion, passing the expanded physical path.
        /// </summary>
        public override Version OVWSVersion
        {
            get
            {
                return this.GetWSVersion(this.VirtualDirectoryLocalPath);
            }
        }

        /// <summary>
        /// Fixed answer: content is always reported as a directory on this computer.
        /// </summary>
        public override VirtualDirectoryContentsSourceTypes VirtualDirectoryContentsSource
        {
            get
            {
                return VirtualDirectoryContentsSourceTypes.DirectoryLocatedOnThisComputer;
            }
        }
        #endregion

        #region IIS7 Application Pool
        /// <summary>
        /// Cached by Refresh; this getter does not read IIS again.
        /// </summary>
        public string ApplicationPoolName
        {
            get
            {
                return m_strApplicationPoolName;
            }
        }

        /// <summary>
        /// Shown as plain information, with no ok or not-ok judgment.
        /// </summary>
        public WSPropertyInfo ApplicationPoolInfo
        {
            get
            {
                return new WSPropertyInfo(Strings.Singleton.GetStringByID("Cap_ApplicationPool"), this.ApplicationPoolName, WSPropertyInfoValueType.Info, null);
            }

        }

        /// <summary>
        /// The reflected value is a library enum. Its ToString is compared with "Classic" ignoring
        /// case, and any other value maps to integrated.
        /// </summary>
        public ManagedPipelineMode ManagedPipelineMode
        {
            get
            {
                object modePipeline = s_ApplicationPoolType.InvokeMember("ManagedPipelineMode",
                    BindingFlags.GetProperty, null, m_refApplicationPoolObject, null);

                if (String.Compare(modePipeline.ToString(), "Classic", true) == 0)
                    return EvroLix.WebConfiguration.ManagedPipelineMode.Classic;
                else
                    return EvroLix.WebConfiguration.ManagedPipelineMode.integrated;

            }

        }

        /// <summary>
        /// Classic is flagged ok, and integrated not ok.
        /// </summary>
        public WSPropertyInfo ManagedPipelineModeInfo
        {
            get
            {
                string displayName = Strings.Singleton.GetStringByID("IIS_IIs7ManagedPipelineMode");
                string displayValue = "";
                bool bOk = true;
                if (this.ManagedPipelineMode == EvroLix.WebConfiguration.ManagedPipelineMode.Classic)
                {
                    displayValue = Strings.Singleton.GetStringByID("IIS_IIs7Classic");
                    bOk = true;
                }
                else
                {
                    displayValue = Strings.Singleton.GetStringByID("IIS_IIs7Integrated");
                    bOk = false;
                }
                return new WSPropertyInfo(displayName, displayValue, bOk);
            }
        }

        /// <summary>
        /// ManagedRuntimeVersion of the pool as text, such as "v4.0".
        /// </summary>
        public string DotNetFrameworkVersion
        {
            get
            {
                object valueManagedPipelineMode = s_ApplicationPoolType.InvokeMember("ManagedRuntimeVersion",
                BindingFlags.GetProperty, null, m_refApplicationPoolObject, null);

                return valueManagedPipelineMode.ToString();

            }

        }

        /// <summary>
        /// Reads the pool value up to twice. An empty version shows the no-managed-code text and is
        /// not ok; otherwise the flag is ok only when the text equals DotNetInfo.MajorMinorVersion
        /// ignoring case.
        /// </summary>
        public WSPropertyInfo DotNetFrameworkVersionInfo
        {
            get
            {
                string displayName = Strings.Singleton.GetStringByID("IIS_IIs7DotNetVersion");
                string displayValue = "";
                bool bOk = true;
                if (this.DotNetFrameworkVersion != "")
                {
                    displayValue = this.DotNetFrameworkVersion;
                    if (String.Compare(DotNetInfo.MajorMinorVersion, displayValue, true) == 0)
                    {
                        bOk = true;
                    }
                    else
                    {
                        bOk = false;
                    }
                }
                else
                {
                    displayValue = Strings.Singleton.GetStringByID("IIS_IIs7NoManagedCode");
                    bOk = false;
                }
                return new WSPropertyInfo(displayName, displayValue, bOk);
            }
        }

        #endregion

        #region IIS7 Identity
        /// <summary>
        /// Rescans every site for applications holding the marker DLL and compares their Name
        /// values with this one, ignoring case. Because Name drops the site name for non-root
        /// applications, a "/reports" application with the DLL on a different site also makes this
        /// true.
        /// </summary>
        public override bool Exists
        {
            get
            {
                List<IISApplication> iisApplications = GetVistaWebServicesApplications();
                foreach (IISApplication iisApplication in iisApplications)
                {
                    if (String.Compare(iisApplication.Name, this.Name, true) == 0)
                    {
                        return true;
                    }
                }
                return false;
            }

        }

        /// <summary>
        /// Ignores its argument and always returns the Sid of the Network Service account.
        /// </summary>
        public override EltaNor.WindowsSecurity.Sid GetNotImpersonatedCodeIdentity(IISApplication iisApplication)
        {
            // identity of unimpersonated IIS 7 operations: NETWORK SERVICE
            return new EltaNor.WindowsSecurity.Sid("Network Service");
        }
        #endregion


        #region Static methods
        /// <summary>
        /// Registry test for one Components value. On a 64-bit OS it delegates to the 64-bit
        /// helper. Otherwise it opens the key under HKLM, throws when the key is absent, and
        /// returns true only for a value that converts to an integer above zero. A missing value
        /// comes back from GetValue as null, which Convert.ToInt32 turns into 0, so it reads as not
        /// installed.
        /// </summary>
        public static bool DoesInetStpComponentValueExist(string valueName)
        { // since this method is relies on the inetstp components key it only works on vista OS where the component are available

            if (OSInfo.IsWindows64Bit())
            {
                return DoesInetStpComponentValueExist64bit(valueName);
            }

            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(RegistryKey_IIs7Components))
            {
                if (key == null)
                {
                    throw new VistaInetStpComponentsRegistryKeyException();
                }
                return (Convert.ToInt32(key.GetValue(valueName)) > 0);
            }
        }

        /// <summary>
        /// Reads the value as a string through Tools.Registry64. Returns true only when that string
        /// is exactly one character whose character code equals 1.
        /// </summary>
        public static bool DoesInetStpComponentValueExist64bit(string valueName)
        {
            // since this method is relies on the inetstp components key it only works on vista OS where the component are available
            string iiStpComponentValue = Tools.Registry64.GetLocalMachineKeyValue(RegistryKey_IIs7Components, valueName);

            if (iiStpComponentValue.Length == 1 && iiStpComponentValue[0] == 1)
                return true;
            else
                return false;

        }



        /// <summary>
        /// Collects every application, on every site, whose first virtual directory holds
        /// bin\EvroLix.WebServices.dll. Sites or applications with no virtual directory
        /// are skipped.
        /// </summary>
        public static List<IISApplication> GetVistaWebServicesApplications()
        {
            List<IISApplication> iisApplications = new List<IISApplication>();

            // The static type fields are used below, so the assembly is loaded here as well when
            // no instance has been built yet.
            if (s_refAdministrationAssembly == null)
            {
                s_refAdministrationAssembly = CreateAssembyObject();
            }

            object vdirs = null;

            object siteObject = null;
            object applicationObject = null;
            object applications = null;
            object virtDirObject = null;

            int numberOfApplications = 0;
            int numberOfVirtDirs = 0;

            string siteName = "";
            string presumablePath = "";

            // inet mgr
            object serverObject = s_refAdministrationAssembly.CreateInstance("Microsoft.Web.Administration.ServerManager");
            // A fresh reflected ServerManager, separate from the one held by any instance.
            object sites = s_refServerManagerType.InvokeMember("Sites", BindingFlags.GetProperty, null, serverObject, null);


            // Sites, applications and virtual directories are all walked by index through Count
            // and get_Item.
            int numberOfSites = (int)s_refSiteCollectionType.InvokeMember("Count", BindingFlags.GetProperty, null, sites, null);

            for (int siteIndex = 0; siteIndex < numberOfSites; siteIndex++)
            {
                siteObject = s_refSiteCollectionType.InvokeMember("get_Item", BindingFlags.InvokeMethod, null, sites, new object[] { siteIndex });
                siteName = (string)s_refSiteType.InvokeMember("Name", BindingFlags.GetProperty, null, siteObject, null);

                applications = s_refSiteType.InvokeMember("Applications", BindingFlags.GetProperty, null, siteObject, null);
                numberOfApplications = (int)s_refApplicationCollectionType.InvokeMember("Count", BindingFlags.GetProperty, null, applications, null);
                for (int applicationIndex = 0; applicationIndex < numberOfApplications; applicationIndex++)
                {
                    // rerieve virtual directories
                    applicationObject = s_refApplicationCollectionType.InvokeMember("get_Item", BindingFlags.InvokeMethod, null, applications, new object[] { applicationIndex });
                    // A path such as "/reports", passed unchanged to the new instance's
                    // constructor.
                    presumablePath = (string)s_refApplicationType.InvokeMember("Path", BindingFlags.GetProperty, null, applicationObject, null);
                    vdirs = s_refApplicationType.InvokeMember("VirtualDirectories", BindingFlags.GetProperty, null, applicationObject, null);
                    numberOfVirtDirs = (int)s_refVirtualDirectoryCollectionType.InvokeMember("Count", BindingFlags.GetProperty, null, vdirs, null);

                    // determine the file path
                    if (numberOfVirtDirs > 0)
                    {
                        // Only the first virtual directory is checked, the same one Refresh will
                        // pick.
                        virtDirObject = s_refVirtualDirectoryCollectionType.InvokeMember("get_Item", BindingFlags.InvokeMethod, null, vdirs, new object[] { 0 });
                        string filePath = (string)s_refVirtualDirectoryType.InvokeMember("PhysicalPath", BindingFlags.GetProperty, null, virtDirObject, null);

                        // Same %SystemDrive% expansion as VirtualDirectoryLocalPath, so both
                        // places test the same directory.
                        if (filePath.Contains("%SystemDrive%"))
                        {
                            filePath = filePath.Replace("%SystemDrive%", System.Environment.GetEnvironmentVariable("SystemDrive"));
                        }

                        // Each hit constructs a full instance, whose own Refresh loads the site,
                        // application, configuration and pool again.
                        if (File.Exists(Path.Combine(filePath, @"bin\EvroLix.WebServices.dll")))
                            iisApplications.Add(new IIS7Application(siteName, presumablePath));
                    }

                }
            }
            return iisApplications;
        }
        #endregion

        #region VirtualDirectory
        /// <summary>
        /// Loads Microsoft.Web.Administration.dll from the InetSrv folder below the system folder,
        /// for example C:\Windows\system32\InetSrv. It stores the assembly in
        /// s_refAdministrationAssembly itself and fills every cached Type field; it also returns
        /// the assembly, so callers that assign the result store the same object.
        /// </summary>
        private static Assembly CreateAssembyObject()
        {
            // get assembly object
            string fileName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), @"InetSrv\Microsoft.Web.Administration.dll");

            // A missing file throws before any load attempt, and the type fields stay unset.
            if (!File.Exists(fileName))
                throw new MicrosoftWebManagementAssemblyNotFoundException();

            try
            {
                s_refAdministrationAssembly = Assembly.LoadFrom(fileName);
            }
            catch (Exception)
            {
                // Any load failure is replaced by this exception type, so the original exception
                // does not reach callers.
                throw new MicrosoftWebManagementAssemblyLoadException();
            }


            // pre-cache the necessary type objects
            s_refServerManagerType = s_refAdministrationAssembly.GetType("Microsoft.Web.Administration.ServerManager");
            s_refSiteCollectionType = s_refAdministrationAssembly.GetType("Microsoft.Web.Administration.SiteCollection");
            s_refSiteType = s_refAdministrationAssembly.GetType("Microsoft.Web.Administration.Site");
            s_refApplicationCollectionType = s_refAdministrationAssembly.GetType("Microsoft.Web.Administration.ApplicationCollection");
            s_refApplicationType = s_refAdministrationAssembly.GetType("Microsoft.Web.Administration.Application");
            s_refVirtualDirectoryType = s_refAdministrationAssembly.GetType("Microsoft.Web.Administration.VirtualDirectory");
            s_refVirtualDirectoryCollectionType = s_refAdministrationAssembly.GetType("Microsoft.Web.Administration.VirtualDirectoryCollection");
            s_ConfigurationType = s_refAdministrationAssembly.GetType("Microsoft.Web.Administration.Configuration");
            s_ConfigurationSectionType = s_refAdministrationAssembly.GetType("Microsoft.Web.Administration.ConfigurationSection");
            s_ConfigurationElementType = s_refAdministrationAssembly.GetType("Microsoft.Web.Administration.ConfigurationElement");
            s_ConfigurationElementCollectionType = s_refAdministrationAssembly.GetType("Microsoft.Web.Administration.ConfigurationElementCollection");
            s_ApplicationPoolType = s_refAdministrationAssembly.GetType("Microsoft.Web.Administration.ApplicationPool");
            s_ApplicationPoolCollectionType = s_refAdministrationAssembly.GetType("Microsoft.Web.Administration.ApplicationPoolCollection");
            return s_refAdministrationAssembly;
        }

        #endregion

        #region static consts, methods and properties
        /// <summary>
        /// Creates an application under the named site, assigns its pool, and sets either anonymous
        /// or Windows authentication for it in applicationHost.config. The site is matched by name
        /// ignoring case and then fetched through the Sites indexer using the caller's spelling.
        /// When settings name a parent application, the new path is nested under it and the
        /// parent's physical path is written back into settings.
        /// </summary>
        public static void CreateVirtualDirectoryIIS7(string webSiteName, string virtualDirectoryName, string physicalPath,
            bool anonymousAuthentication, string anonymousUserName, string anonymousPassword, string applicationPoolName, SettingsBag settings)
        {
            using (ServerManager iis = new ServerManager())
            {
                Site site = null;
                foreach (Site webserver in iis.Sites)
                {
                    if (string.Compare(webserver.Name, webSiteName, true) == 0)
                    {
                        site = iis.Sites[webSiteName];
                        break;
                    }
                }
                // A binding is created only for Dorveren Federated Services authentication, and only
                // when a certificate thumbprint is given or a default certificate is requested.
                if (!string.IsNullOrEmpty(settings.IfsApplicationCertificateThumbprint) || settings.IfsGenerateDefaultCertifcate)
                {
                    // A binding is created only when both this check and the certificate check
                    // above hold.
                    if (settings.AuthenticationType == AuthenticationType.DorverenFederatedServices)
                    {
                        EvroLix.WebConfiguration.IIS.IIS7Bindings.CreateBinding(iis, site, settings);
                    }
                }

                // With parent "/portal" and name "api", the path becomes "/portal/api"; without a
                // parent, name "api" gives "/api".
                string path = String.Empty;
                if (settings.HasIfsParentApplication)
                {
                    // The parent is matched by exact path, and a missing parent aborts before
                    // anything is added.
                    var application = site.Applications.FirstOrDefault(x => x.Path == settings.IfsParentApplication);
                    if (application == null)
                    {
                        throw new Exception(string.Format("Parent application {0} is not available.", settings.IfsParentApplication));
                    }
                    // The parent's root virtual directory ("/") supplies the physical path stored
                    // in settings.
                    var vDir = application.VirtualDirectories.FirstOrDefault(vdir => vdir.Path == "/");
                    settings.IfsParentApplicationPhysicalPath = vDir.PhysicalPath;
                    path = settings.IfsParentApplication + "/" + virtualDirectoryName;
                }
                else
                {
                    path = "/" + virtualDirectoryName;
                }

                // physicalPath becomes the root virtual directory of the new application.
                Application virtualDirectory = site.Applications.Add(path, physicalPath);

                virtualDirectory.ApplicationPoolName = applicationPoolName;
                // The first commit saves the application and its pool assignment before the
                // authentication sections are edited.
                iis.CommitChanges();

                Microsoft.Web.Administration.Configuration config = iis.GetApplicationHostConfiguration();
                // The location path is built from the site and the application path, for example
                // "Default Web Site/reports".
                ConfigurationSection anonAuthenticationSection = config.GetSection("system.webServer/security/authentication/anonymousAuthentication", webSiteName + path);
                // Both sections use the same location, so they always end up in opposite states.
                ConfigurationSection winAuthenticationSection = config.GetSection("system.webServer/security/authentication/windowsAuthentication", webSiteName + path);


                // set value
                if (anonymousAuthentication)
                {
                    // Anonymous mode turns anonymous access on with the given account and
                    // password, and turns Windows authentication off.
                    anonAuthenticationSection.SetAttributeValue("enabled", true);
                    anonAuthenticationSection.SetAttributeValue("userName", anonymousUserName);
                    anonAuthenticationSection.SetAttributeValue("password", anonymousPassword);
                    winAuthenticationSection.SetAttributeValue("enabled", false);
                }
                else
                {
                    // Otherwise the reverse applies: anonymous access off and Windows
                    // authentication on. No credentials are written in this case.
                    anonAuthenticationSection.SetAttributeValue("enabled", false);
                    winAuthenticationSection.SetAttributeValue("enabled", true);

                }

                // The second commit saves the authentication settings.
                iis.CommitChanges();
            }
        }

        /// <summary>
        /// Registers ASP.NET first if its filter is missing. It then sets allowed on the first
        /// isapiCgiRestriction entry that matches the ASP.NET ISAPI DLL and commits. If no entry
        /// matches, nothing is changed or saved.
        /// </summary>
        public static void setIsapiRestrictions()
        {
            InstallAspNet();

            using (ServerManager iis = new ServerManager())
            {
                Microsoft.Web.Administration.Configuration config = iis.GetApplicationHostConfiguration();
                ConfigurationSection section = config.GetSection("system.webServer/security/isapiCgiRestriction");
                ConfigurationElementCollection myCollection = section.GetCollection();
                foreach (ConfigurationElement myElement in myCollection)
                {
                    if (isAspNet32BitFilter(((String)myElement.GetAttribute("path").Value)))
                    {
                        // Written as the string "true". IsIsapiRestrictionEnabled reads it back as
                        // a bool.
                        myElement.SetAttributeValue("allowed", "true");
                        iis.CommitChanges();
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Returns at once when any server-level isapiFilters entry ends with the DotNetInfo filter
        /// DLL name, ignoring case. Only when none does is DotNetInfo.RegisterAspNetInIIs called,
        /// and that happens while this ServerManager is still open.
        /// </summary>
        public static void InstallAspNet()
        {
            using (ServerManager iis = new ServerManager())
            {
                Microsoft.Web.Administration.Configuration config = iis.GetApplicationHostConfiguration();
                ConfigurationSection section = config.GetSection("system.webServer/isapiFilters");
                ConfigurationElementCollection myCollection = section.GetCollection();
                string filterPath;
                foreach (ConfigurationElement myElement in myCollection)
                {
                    filterPath = ((String)myElement.GetAttribute("path").Value);
                    if (filterPath.EndsWith(DotNetInfo.FrameworkVersionAspnetFilterDll, StringComparison.OrdinalIgnoreCase))
                        return;
                }
                DotNetInfo.RegisterAspNetInIIs();
            }
        }

        /// <summary>
        /// Case-insensitive suffix test against DotNetInfo.FrameworkVersionAspnetIsapiDll, so a
        /// full path matches whenever it ends with that text.
        /// </summary>
        public static bool isAspNet32BitFilter(string filterPath)
        {
            return filterPath.EndsWith(DotNetInfo.FrameworkVersionAspnetIsapiDll, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Matches pool names ignoring case and returns at the first hit.
        /// </summary>
        public static bool DoesApplicationPoolExist(string appPoolName)
        {
            using (ServerManager iis = new ServerManager())
            {
                foreach (Microsoft.Web.Administration.ApplicationPool appPool in iis.ApplicationPools)
                {
                    if (string.Compare(appPoolName, appPool.Name, true) == 0) return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Adds a pool in Classic pipeline mode running as LocalSystem, with the v4.0 runtime, a
        /// zero idle timeout (which IIS treats as no idle shutdown) and user profile loading. On a
        /// 64-bit OS it also enables 32-bit applications. Nothing is saved until CommitChanges at
        /// the end.
        /// </summary>
        public static void CreateIIs7ApplicationPool(string appPoolName)
        {
            using (ServerManager iis = new ServerManager())
            {
                Microsoft.Web.Administration.ApplicationPool appPool = iis.ApplicationPools.Add(appPoolName);
                appPool.ManagedPipelineMode = Microsoft.Web.Administration.ManagedPipelineMode.Classic;
                appPool.ProcessModel.IdentityType = ProcessModelIdentityType.LocalSystem;
                if (OSInfo.IsWindows64Bit())
                {
                    appPool.Enable32BitAppOnWin64 = true;
                }
                appPool.ManagedRuntimeVersion = DotNet4Version;
                appPool.ProcessModel.IdleTimeout = TimeSpan.Zero;
                appPool.ProcessModel.LoadUserProfile = true;
                iis.CommitChanges();
            }
        }

        /// <summary>
        /// One WebSite per IIS site, holding the site name and its numeric id as text.
        /// </summary>
        public static List<WebSite> GetIIs7WebSites()
        {
            using (ServerManager iis = new ServerManager())
            {
                List<WebSite> sites = new List<WebSite>();

                foreach (Site site in iis.Sites)
                {
                    sites.Add(new WebSite(site.Name, site.Id.ToString()));
                }
                return sites;
            }
        }

        /// <summary>
        /// The site name is matched ignoring case, and application paths are compared with "/" +
        /// name. So "api" finds "/api" but not "/portal/api", while "portal/api" finds the nested
        /// one.
        /// </summary>
        public static bool DoesVirtualDirectoryExistInWebSite(string virtualDirectoryName, string webSiteName)
        {
            using (ServerManager iis = new ServerManager())
            {
                foreach (Site site in iis.Sites)
                {
                    if (string.Compare(webSiteName, site.Name, true) == 0)
                    {
                        foreach (Application virtualDirectory in site.Applications)
                        {
                            if (string.Compare("/" + virtualDirectoryName, virtualDirectory.Path, true) == 0)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Appends a filter element with the given name and path to isapiFilters at the site's
        /// location, and commits at once.
        /// </summary>
        public static void ConfigureIIs7IsapiFilter(string webSiteName, string filterName, string filterPath, string filterDescription)
        {
            using (ServerManager iis = new ServerManager())
            {
                Microsoft.Web.Administration.Configuration config = iis.GetApplicationHostConfiguration();
                ConfigurationSection section = config.GetSection("system.webServer/isapiFilters", webSiteName);
                ConfigurationElementCollection filterCollection = section.GetCollection();

                ConfigurationElement addElement = filterCollection.CreateElement("filter");
                addElement["name"] = filterName;
                addElement["path"] = filterPath;
                filterCollection.Add(addElement);
                iis.CommitChanges();
            }
        }

        /// <summary>
        /// Checks the filter entries in isapiFilters for the site. Returns true when one entry's
        /// file name, the text after the last backslash, equals the fixed DLL name below, ignoring
        /// case.
        /// </summary>
        public static bool DoesIsapiFilterExist(string webSiteName)
        {
            using (ServerManager iis = new ServerManager())
            {
                Microsoft.Web.Administration.Configuration config = iis.GetApplicationHostConfiguration();
                ConfigurationSection section = config.GetSection("system.webServer/isapiFilters", webSiteName);
                ConfigurationElementCollection filterCollection = section.GetCollection();
                string filterPath = null;
                string filterPathFileName = null;
                foreach (ConfigurationElement filterItem in filterCollection)
                {
                    if (string.Compare(filterItem.ElementTagName, "filter", true) == 0)
                    {
                        filterPath = (string)filterItem.GetAttributeValue("path");
                        // With no backslash, LastIndexOf gives -1, so the start index is 0 and the
                        // whole path serves as the file name.
                        filterPathFileName = filterPath.Substring(filterPath.LastIndexOf(@"\") + 1);
                        if (string.Compare("CASIsapi.dll", filterPathFileName, true) == 0)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Removes the first application of the named site whose path equals "/" + name, ignoring
        /// case, commits, and returns immediately. When nothing matches, IIS is left unchanged and
        /// no error is raised.
        /// </summary>
        public static void DeleteVirtualDirectory(string webSiteName, string virtualDirectoryName)
        {
            using (ServerManager iis = new ServerManager())
            {
                foreach (Site site in iis.Sites)
                {
                    if (string.Compare(webSiteName, site.Name, true) == 0)
                    {
                        foreach (Application virtualDirectory in site.Applications)
                        {
                            if (string.Compare("/" + virtualDirectoryName, virtualDirectory.Path, true) == 0)
                            {
                                site.Applications.Remove(virtualDirectory);
                                iis.CommitChanges();
                                return;
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region 
        /// <summary>
        /// An empty string means the ISAPI Filters component is present; otherwise the warning
        /// resource text is returned.
        /// </summary>
        public static string GetWarningMessage_MissingISAPIFiltersComponent()
        {
            if (!DoesInetStpComponentValueExist(RegistryKey_ISAPIFilter))
            {
                return EvroLix.WebConfiguration.Resources.Strings.Msg_IIS7_MissingIsapiFiltersComponent;
            }
            return "";
        }

        /// <summary>
        /// An empty string means Windows authentication is installed; otherwise the warning
        /// resource text is returned.
        /// </summary>
        public static string GetWarningMessage_MissingWindowsAuthenticationComponent()
        {
            if (!DoesInetStpComponentValueExist(RegistryKey_WindowsAuthentication))
            {
                return EvroLix.WebConfiguration.Resources.Strings.Msg_IIS7_MissingWindowsAuthenticationComponent;
            }
            return "";
        }

        /// <summary>
        /// Checks the five feature values in order and returns the critical message at the first
        /// missing one; an empty string means all are installed. On a 32-bit OS, any of these
        /// checks can throw when the Components key is absent.
        /// </summary>
        public static string GetCriticalMessage_MissingMandatoryComponents()
        {
            string[] Keys = { RegistryKey_DefaultDocument, RegistryKey_StaticContent, RegistryKey_ASPNET,
                                  RegistryKey_HttpCompressionStatic, RegistryKey_HttpCompressionDynamic };

            foreach (string key in Keys)
            {
                if (!DoesInetStpComponentValueExist(key))
                {
                    return EvroLix.WebConfiguration.Resources.Strings.Msg_IIS7_MissingMandatoryComponents;
                }
            }
            return "";
        }


        /// <summary>
        /// Same pattern as the mandatory check, with only the Windows authentication value in the
        /// list.
        /// </summary>
        public static string GetWarningMessage_MissingOptionalComponents()
        {
            string[] Keys = { RegistryKey_WindowsAuthentication };

            foreach (string key in Keys)
            {
                if (!DoesInetStpComponentValueExist(key))
                {
                    return EvroLix.WebConfiguration.Resources.Strings.Msg_IIS7_MissingOptionalComponents;
                }
            }

            return "";
        }

        /// <summary>
        /// Fixed resource text, returned whatever is installed.
        /// </summary>
        public static string GetMessage_HowToInstallComponents()
        {
            return EvroLix.WebConfiguration.Resources.Strings.Msg_IIS7_HowToInstallComponents;
        }
        #endregion
    }
}
