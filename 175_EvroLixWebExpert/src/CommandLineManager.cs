#region Using directive.

using System;
using System.Collections.Generic;
using System.IO;
using EvroLix.WebConfiguration;
using EvroLix.WebConfiguration.Configuration;
using EvroLix.WebExpert.Resources;

#endregion

using Strings = EvroLix.WebExpert.Resources.Strings;

namespace EvroLix.WebExpert
{
    #region enum ExpertConfigrationMode

    /// <summary>
    /// Defines the possible configuration modes of the application.
    /// </summary>
    public enum ExpertConfigurationMode
    {
        /// <summary>
        /// The application will be installed by a wizard.
        /// </summary>
        Wizard = 0,

        /// <summary>
        /// The application will over wrtie the website if it already exists,
        /// otherwise it will be installed.
        /// </summary>
        NewOrOverwrite = 1,

        /// <summary>
        /// Installs a new copy.
        /// </summary>
        New = 2,

        /// <summary>
        /// Remove and Installs a new copy
        /// </summary>
        Overwrite = 3,

        /// <summary>
        /// Install based on built-in logic.
        /// Users will not see a wizard.
        /// </summary>
        Automatic = 4,
    }
    #endregion

    #region enum IIsResetMode

    /// <summary>
    /// Defines the possible modes for execut IIS reset.
    /// </summary>
    public enum IIsResetMode
    {
        /// <summary>
        /// Always execute IIS reset.
        /// </summary>
        Yes = 0,

        /// <summary>
        /// Never execute IIS reset.
        /// </summary>
        No = 1,

        /// <summary>
        /// Ask user whehter execute IIS reset.
        /// </summary>
        Ask = 2
    }
    #endregion

    /// <summary>
    /// Helper class for handling command line parameters.
    /// </summary>
    public class CommandLineManager
    {
        #region Class variables

        // Parameter names.
        public const string PARAM_CONFIG_MODE				= "ConfigMode";
        /// <summary>
        /// Parameter names are given as Name=Value and matched ignoring case.
        /// </summary>
        public const string PARAM_WEB_SITE_NAME				= "WebSiteName";
        public const string PARAM_APP_NAME					= "AppName";
        public const string PARAM_AUTH						= "Auth";
        public const string PARAM_PATH						= "Path";
        public const string PARAM_USER_NAME					= "UserName";
        public const string PARAM_USER_PASSWORD				= "UserPassword";
        public const string PARAM_USER_DESCRIPTION			= "UserDescription";
        public const string PARAM_GROUP_NAME				= "GroupName";
        public const string PARAM_GROUP_DESCRIPTION			= "GroupDescription";
        public const string PARAM_CAS_SERVER_NAME			= "CasServerName";
        public const string PARAM_CAS_APPLICATION_NAME		= "CasApplicationName";
        public const string PARAM_CAS_SERVER_PORT			= "CasServerPort";
        public const string PARAM_PTR_SERVER_NAME			= "PtrServerName";
        public const string PARAM_PTR_APPLICATION_NAME		= "PtrApplicationName";
        public const string PARAM_PTR_SERVER_PORT			= "PtrServerPort";
        public const string PARAM_FILTER_NAME				= "FilterName";
        public const string PARAM_FILTER_DESCRIPTION		= "FilterDescription";
        public const string PARAM_FILTER_PATH				= "FilterPath";
        public const string PARAM_IIS_RESET					= "IIsReset";
        /// <summary>
        /// NOTE!! The "Site" command line parameter is only used for backward compatibility.
        /// </summary>
        public const string PARAM_IIS_SITE_NAME				= "Site";

        // IFS
        public const string PARAM_IFS_SERVER_HTTPS			= "IfsServerHttps";
        /// <summary>
        /// Names are matched whole, not by prefix, so this does not collide with IfsServerHttps.
        /// </summary>
        public const string PARAM_IFS_SERVER_HTTP			= "IfsServerHttp";
        public const string PARAM_IFS_CREATEDEFAULTCERTIFICATE
                                                            = "IfsCreateDefaultCertificate";
        public const string PARAM_IFS_APPLICATION_NAME		= "IfsApplicationName";
        public const string PARAM_IFS_PARENTAPPLICATION		= "IfsParentApplication";

        public const string PARAM_IFS_ADMIN_USER            = "IfsAdminUser";
        public const string PARAM_IFS_ADMIN_PASSWORD        = "IfsAdminPassword";
        public const string PARAM_IFS_SERVER_LOCAL_ADMIN_USER = "IfsServer_LocalAdminUser";
        public const string PARAM_IFS_SERVER_LOCAL_ADMIN_PASSWORD = "IfsServer_LocalAdminPassword";

        // Parameter values.
        public const string PARAM_AUTH_VALUE_WINDOWS				= "Windows";
        public const string PARAM_AUTH_VALUE_BASIC					= "Basic";
        public const string PARAM_AUTH_VALUE_DORVEREN					= "Dorveren";

        public const string PARAM_AUTH_VALUE_DORVEREN_FEDERATION_SERVICES
                                                            = "DorverenFs";

        /// <summary>
        /// Values are matched ignoring case.
        /// </summary>
        public const string PARAM_CONFIGMODE_VALUE_WIZARD			= "Wizard";
        public const string PARAM_CONFIGMODE_VALUE_AUTO             = "Auto";
        public const string PARAM_CONFIGMODE_VALUE_NEWOROVERWRITE	= "NewOrOverwrite";
        public const string PARAM_CONFIGMODE_VALUE_NEW				= "New";
        public const string PARAM_IIS_RESET_VALUE_YES				= "Yes";
        public const string PARAM_IIS_RESET_VALUE_NO				= "No";
        public const string PARAM_IIS_RESET_VALUE_ASK				= "Ask";

        // Variables holding parameter values.
        private ExpertConfigurationMode m_enmConfigurationType		= ExpertConfigurationMode.NewOrOverwrite;
        /// <summary>
        /// Empty strings mark a value as not given, and SetDefaultParamters replaces only those.
        /// </summary>
        private string					m_strPhysicalPath			= "";
        private string					m_strWebSiteName			= "";
        private string					m_strWebSiteID				= "";
        private string					m_strVirtualDirectoryName	= "";
        /// <summary>
        /// Used when Auth is absent, so the Basic defaults then apply.
        /// </summary>
        private AuthenticationType		m_enmAuthenticationType		= AuthenticationType.Basic;
        private string					m_strLocalUserName			= "";
        private string					m_strLocalUserDescription	= "";
        private string					m_strLocalUserPassword		= "";
        private string					m_strLocalGroupName			= "";
        private string					m_strLocalGroupDescription	= "";

        private string                  m_strCasServerName          = "";
        private string                  m_strCasApplicationName     = string.Empty;
        private string					m_strCasServerPort			= "";
        private string					m_strPtrServerName			= "";
        private string					m_strPtrApplicationName		= string.Empty;
        private string					m_strPtrServerPort			= "";
        private string					m_strCasFilterName			= "";
        private string					m_strCasFilterDescription	= "";
        private string					m_strCasFilterPath			= "";
        /// <summary>
        /// No parameter writes these two; only the Dorveren defaults fill them.
        /// </summary>
        private string                  m_strPgtCookieName          = "";
        private string                  m_strPgtSecret              = "";

        private string                  m_strIfsServerHttps         = string.Empty;
        private string                  m_strIfsServerHttp          = string.Empty;
        private string                  m_strIfsApplicationName     = string.Empty;
        private string                  m_strIfsParentApplication   = string.Empty;
        private string                  m_strIfsAdminUser           = string.Empty;
        private string                  m_strIfsAdminPassword       = string.Empty;
        private string                  m_strIfsServer_LocalAdminUser = string.Empty;
        private string                  m_strIfsServer_LocalAdminPassword = string.Empty;
        /// <summary>
        /// True unless IfsCreateDefaultCertificate fails to parse as true, or Windows sign-in is
        /// chosen, whose defaults force it to false after extraction.
        /// </summary>
        private bool                    m_ifsGenerateDefaultCertifcate= true;

        /// <summary>
        /// Kept when IIsReset is absent; an unrecognised value gives No instead.
        /// </summary>
        private IIsResetMode			m_enmIIsResetMode			= IIsResetMode.Ask;
        #endregion

        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="args">
        /// The command line parameters.
        /// </param>
        public CommandLineManager(string[] args)
        {
            // Extraction must run first. The defaults fill only values still empty, and which
            // defaults apply depends on the Auth value just read. Reversed, the defaults would be
            // chosen for the initial Basic type and the site lookup would ignore a given
            // WebSiteName.
            ExtractParameters(args);
            SetDefaultParamters();
        }
        #endregion

        #region method ExtractParameters

        /// <summary>
        /// Extracts the command line parameters and populates the local variables.
        /// </summary>
        /// <param name="args">
        /// The command line parameters.
        /// </param>
        private void ExtractParameters(string[] args)
        {
            // Check which parameters have been entered and set the local variables accordingly.
            foreach (string nameValuePair in args)
            {
                // Each argument is tested against every name in turn. Unknown names and arguments
                // without "=" are ignored without error. A name given twice keeps the later value.
                // Site and WebSiteName write the same field, so whichever comes last wins.
                if (IsParameter(nameValuePair, PARAM_CONFIG_MODE))
                {
                    // An unrecognised ConfigMode value becomes Overwrite, which
                    // AreCommandLineParametersValid then rejects.
                    m_enmConfigurationType = GetConfigurationMode(GetParameterValue(nameValuePair));
                }
                else if (IsParameter(nameValuePair, PARAM_WEB_SITE_NAME))
                {
                    m_strWebSiteName = GetParameterValue(nameValuePair);
                }
                else if (IsParameter(nameValuePair, PARAM_APP_NAME))
                {
                    m_strVirtualDirectoryName = GetParameterValue(nameValuePair);
                }
                else if (IsParameter(nameValuePair, PARAM_AUTH))
                {
                    // An unrecognised Auth value, including an empty one, becomes Dorveren.
                    m_enmAuthenticationType = GetAuthenticationType(GetParameterValue(nameValuePair));
                }
                else if (IsParameter(nameValuePair, PARAM_PATH))
                {
                    m_strPhysicalPath = GetParameterValue(nameValuePair);
                }
                else if (IsParameter(nameValuePair, PARAM_USER_NAME))
                {
                    m_strLocalUserName = GetParameterValue(nameValuePair);
                }
                else if (IsParameter(nameValuePair, PARAM_USER_PASSWORD))
                {
                    m_strLocalUserPassword = GetParameterValue(nameValuePair);
                }
                else if (IsParameter(nameValuePair, PARAM_USER_DESCRIPTION))
                {
                    m_strLocalUserDescription = GetParameterValue(nameValuePair);
                }
                else if (IsParameter(nameValuePair, PARAM_GROUP_NAME))
                {
                    m_strLocalGroupName = GetParameterValue(nameValuePair);
                }
                else if (IsParameter(nameValuePair, PARAM_GROUP_DESCRIPTION))
                {
                    m_strLocalGroupDescription = GetParameterValue(nameValuePair);
                }
                else if (IsParameter(nameValuePair, PARAM_CAS_SERVER_NAME))
                {
                    m_strCasServerName = GetParameterValue(nameValuePair);
                }
                else if (IsParameter(nameValuePair, PARAM_CAS_APPLICATION_NAME))
                {
                    m_strCasApplicationName = GetParameterValue(nameValuePair);
                }
                else if (IsParameter(nameValuePair, PARAM_CAS_SERVER_PORT))
                {
                    m_strCasServerPort = GetParameterValue(nameValuePair);
                }
                else if (IsParameter(nameValuePair, PARAM_PTR_SERVER_NAME))
                {
                    m_strPtrServerName = GetParameterValue(nameValuePair);
                }
                else if (IsParameter(nameValuePair, PARAM_PTR_APPLICATION_NAME))
                {
                    m_strPtrApplicationName = GetParameterValue(nameValuePair);
                }
                else if (IsParameter(nameValuePair, PARAM_PTR_SERVER_PORT))
                {
                    m_strPtrServerPort = GetParameterValue(nameValuePair);
                }
                else if (IsParameter(nameValuePair, PARAM_FILTER_NAME))
                {
                    m_strCasFilterName = GetParameterValue(nameValuePair);
                }
                else if (IsParameter(nameValuePair, PARAM_FILTER_DESCRIPTION))
                {
                    m_strCasFilterDescription = GetParameterValue(nameValuePair);
                }
                else if (IsParameter(nameValuePair, PARAM_FILTER_PATH))
                {
                    m_strCasFilterPath = GetParameterValue(nameValuePair);
                }
                else if (IsParameter(nameValuePair, PARAM_IIS_RESET))
                {
                    m_enmIIsResetMode = GetIIsResetMode(GetParameterValue(nameValuePair));
                }
                else if (IsParameter(nameValuePair, PARAM_IIS_SITE_NAME))
                {
                    // For Backward compatibility.
                    m_strWebSiteName = GetParameterValue(nameValuePair);
                }
                else if (IsParameter(nameValuePair, PARAM_IFS_SERVER_HTTPS))
                {
                    m_strIfsServerHttps = GetParameterValue(nameValuePair);
                }
                else if (IsParameter(nameValuePair, PARAM_IFS_SERVER_HTTP))
                {
                    m_strIfsServerHttp = GetParameterValue(nameValuePair);
                }
                else if (IsParameter(nameValuePair, PARAM_IFS_APPLICATION_NAME))
                {
                    m_strIfsApplicationName = GetParameterValue(nameValuePair);
                }
                else if (IsParameter(nameValuePair, PARAM_IFS_PARENTAPPLICATION))
                {
                    m_strIfsParentApplication = GetParameterValue(nameValuePair);
                }
                else if (IsParameter(nameValuePair, PARAM_IFS_CREATEDEFAULTCERTIFICATE))
                {
                    // bool.TryParse sets its out argument to false when parsing fails. A value
                    // such as "yes", or an empty one, therefore turns certificate generation off
                    // rather than keeping the default of true. "True" and "false" are accepted in
                    // any letter case.
                    bool.TryParse(GetParameterValue(nameValuePair), out m_ifsGenerateDefaultCertifcate);
                }
                else if (IsParameter(nameValuePair, PARAM_IFS_ADMIN_USER))
                {
                    m_strIfsAdminUser = GetParameterValue(nameValuePair);
                }
                else if (IsParameter(nameValuePair, PARAM_IFS_ADMIN_PASSWORD))
                {
                    m_strIfsAdminPassword = GetParameterValue(nameValuePair);
                }
                else if (IsParameter(nameValuePair, PARAM_IFS_SERVER_LOCAL_ADMIN_USER))
                {
                    m_strIfsServer_LocalAdminUser = GetParameterValue(nameValuePair);
                }
                else if (IsParameter(nameValuePair, PARAM_IFS_SERVER_LOCAL_ADMIN_PASSWORD))
                {
                    m_strIfsServer_LocalAdminPassword = GetParameterValue(nameValuePair);
                }
            }
        }
        #endregion

        #region method IsParameter

        /// <summary>
        /// Returns true if a specified NameValuePair is a specified parameter.
        /// </summary>
        /// <param name="currentNameValuePair">
        /// NameValuePair to check.
        /// </param>
        /// <param name="parameterName">
        /// Name of Parameter to check for.
        /// </param>
        /// <returns>
        /// True if a specified NameValuePair is a specified parameter.
        /// </returns>
        private bool IsParameter(string currentNameValuePair, string parameterName)
        {
            // An argument counts as a parameter only when "=" appears after at least one
            // character, so "=x" and a bare word never match. The whole name up to the first "="
            // is compared, ignoring case. Each element of args must be non-null, since IndexOf is
            // called on it.
            if (currentNameValuePair.IndexOf("=") > 0)
            {
                // Extract the name of the parameter
                string strName = currentNameValuePair.Substring(0, currentNameValuePair.IndexOf("="));

                // Compare names
                return (string.Compare(strName, parameterName, true) == 0);
            }

            return false;
        }
        #endregion

        #region method SetDefaultParameters

        /// <summary>
        /// Set default parameters.
        /// </summary>
        private void SetDefaultParamters()
        {
            // Application name
            if (string.IsNullOrEmpty(m_strVirtualDirectoryName))
            {
                // This name is also the base of the application pool name built in GetSettingsBag.
                m_strVirtualDirectoryName = "WebServices";
            }

            // Physical path.
            if (string.IsNullOrEmpty(m_strPhysicalPath))
            {
                m_strPhysicalPath = ExpertEnvironment.GetAswsPath();
            }

            // DorverenFs, and any other type, falls to the last branch, which sets no defaults. Its
            // local user and IFS values stay as given, possibly empty.
            if (m_enmAuthenticationType == AuthenticationType.Basic)
            {
                SetDefaultParameters_BasicAuthentication();
            }
            else if (m_enmAuthenticationType == AuthenticationType.Windows)
            {
                SetDefaultParameters_WindowsAuthentication();
            }
            else if (m_enmAuthenticationType == AuthenticationType.Dorveren)
            {
                SetDefaultParameters_DorverenAuthentication();
            }
            else
            {
                SetDefaultParameters_DorverenFederationServicesAuthentication();
            }

            // Runs in every mode, including Wizard, so the web server's site list is always read
            // during construction.
            SetDefaultParameters_WebSiteIdAndName();
        }

        /// <summary>
        /// Set default parameters for basic authentication.
        /// </summary>
        private void SetDefaultParameters_BasicAuthentication()
        {
            // Local User Name
            if (string.IsNullOrEmpty(m_strLocalUserName))
            {
                // Applied only for Basic sign-in. DorverenFs also copies the local user name and
                // password but gets no defaults for them.
                m_strLocalUserName = "ASWS";
            }

            // Local User Password
            if (string.IsNullOrEmpty(m_strLocalUserPassword))
            {
                m_strLocalUserPassword = "<DEFAULT_PASSWORD>";
            }

            // Local User Description
            if (string.IsNullOrEmpty(m_strLocalUserDescription))
            {
                m_strLocalUserDescription = "Account used for running the Northwind PM BSA Application Studio WebServices work process (EvroLix.WebHost.exe)";
            }
        }

        /// <summary>
        /// Set default parameters for windows authentication.
        /// </summary>
        private void SetDefaultParameters_WindowsAuthentication()
        {
            // Local Group Name
            if (string.IsNullOrEmpty(m_strLocalGroupName))
            {
                m_strLocalGroupName = "ASWS_GROUP";
            }

            // Local Group Description
            if (string.IsNullOrEmpty(m_strLocalGroupDescription))
            {
                m_strLocalGroupDescription = "Northwind PM BSA Application Studio WebServices group for IIS Integrated Authentication";
            }

            // Default certificate is used only in IFS
            m_ifsGenerateDefaultCertifcate = false;
        }

        /// <summary>
        /// Set default parameters for single sign-on authentication.
        /// </summary>
        private void SetDefaultParameters_DorverenAuthentication()
        {
            // Each default here applies only when the value is still empty after extraction.
            if (string.IsNullOrEmpty(m_strCasFilterName))
            {
                m_strCasFilterName = "NorthwindPmCasIsapiFilter";
            }

            if (string.IsNullOrEmpty(m_strCasFilterDescription))
            {
                m_strCasFilterDescription = "Northwind PM internet information service ISAPI filter for Northwind SSO";
            }


            if (string.IsNullOrEmpty(m_strCasFilterPath))
            {
                m_strCasFilterPath = ExpertEnvironment.GetDorverenSsoFilterPath();
            }

            // No command-line parameter sets the cookie name or the secret, so in Dorveren mode these
            // defaults are always the values passed on.
            if (string.IsNullOrEmpty(m_strPgtCookieName))
            {
                m_strPgtCookieName = "PGT";
            }

            if (string.IsNullOrEmpty(m_strPgtSecret))
            {
                m_strPgtSecret = "secret";
            }


            if (string.IsNullOrEmpty(m_strPtrApplicationName))
            {
                m_strPtrApplicationName = "PMSecurity";
            }

            if (string.IsNullOrEmpty(m_strCasApplicationName))
            {
                m_strCasApplicationName = "cas";
            }
        }

        /// <summary>
        /// Set default parameters for IFS authentication.
        /// </summary>
        private void SetDefaultParameters_DorverenFederationServicesAuthentication()
        {
        }

        /// <summary>
        /// Set default Website ID and name.
        /// </summary>
        private void SetDefaultParameters_WebSiteIdAndName()
        {
            // Read before the branch because both the first-site default and the name lookup need
            // it.
            List<WebSite> lstWebSites = EvroLix.WebConfiguration.WSConfiguration.GetWebSites();

            // With no site name given and no sites found, name and ID both stay empty and
            // NewOrOverwrite fails validation.
            if (string.IsNullOrEmpty(m_strWebSiteName))
            {
                // If user has not entered a web site name, use the name and ID
                // of the first web site (if any).
                if (lstWebSites.Count > 0)
                {
                    // Get name and ID.
                    m_strWebSiteName = lstWebSites[0].Comment;
                    m_strWebSiteID = lstWebSites[0].AdsiID;
                }
            }
            else
            {
                // Loop all web sites and find the webs site ID corresponding
                // to the entered web site name.
                foreach (WebSite curSite in lstWebSites)
                {
                    // Matching is against the site's Comment, ignoring case, and the first match
                    // wins. With no match the ID stays empty: the given name is kept, but
                    // NewOrOverwrite validation fails.
                    if (string.Compare(curSite.Comment, m_strWebSiteName, true) == 0)
                    {
                        // Web site name found, get its ID.
                        m_strWebSiteID = curSite.AdsiID;
                        break;
                    }
                }
            }
        }
        #endregion

        #region method AreCommandLineParametersValid

        /// <summary>
        /// True if the command line parameters are valid.
        /// </summary>
        public bool AreCommandLineParametersValid
        {
            // Wizard and Automatic pass without further checks, and NewOrOverwrite needs a
            // resolved site name and ID. New and Overwrite always fail here. Since any
            // unrecognised ConfigMode value maps to Overwrite, a mistyped mode fails as well.
            get
            {
                // Check if in wizard mode.
                if (m_enmConfigurationType == ExpertConfigurationMode.Wizard)
                {
                    return true;
                }

                if (m_enmConfigurationType == ExpertConfigurationMode.Automatic)
                {
                    return true;
                }

                // Check if the mode is set to NewOrOverwrite and the web site has an ID and name.
                if (( m_enmConfigurationType == ExpertConfigurationMode.NewOrOverwrite ) &&
                        AreWebSiteIdAndNameParametersValid())
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// True if the web site name and ID parameters are valid.
        /// </summary>
        /// <returns></returns>
        private bool AreWebSiteIdAndNameParametersValid()
        {
            if (( !string.IsNullOrEmpty(m_strWebSiteName) ) &&
                ( !string.IsNullOrEmpty(m_strWebSiteID) ))
            {
                return true;
            }

            return false;
        }
        #endregion

        #region method GetMessageOfWrongCommandLineParameters

        /// <summary>
        /// Returns a string describing the supported command line parameters.
        /// </summary>
        public string GetMessageOfWrongCommandLineParameters()
        {
            return( Strings.Msg_SupportedCommandLineParameters );
        }
        #endregion

        #region method GetParameterValue

        /// <summary>
        /// Returns the value portion of nameValuePair.
        /// </summary>
        /// <param name="nameValuePair"></param>
        /// <returns></returns>
        private string GetParameterValue(string nameValuePair)
        {
            // The value is everything after the first "=", untrimmed, so "UserPassword=a=b" yields
            // "a=b". "Name=" yields an empty string, which the defaults step treats as not given.
            int dividerIndex = nameValuePair.IndexOf("=");

            if (dividerIndex > 0)
            {
                if (dividerIndex + 1 < nameValuePair.Length)
                {
                    return nameValuePair.Substring(dividerIndex + 1);
                }
                return "";
            }
            return "";
        }
        #endregion

        #region GetAuthenticationType

        /// <summary>
        /// Returns the authenication type corresponding to the enterede param value.
        /// </summary>
        /// <param name="parameterValue"></param>
        /// <returns></returns>
        private AuthenticationType GetAuthenticationType(string parameterValue)
        {
            // Matching ignores case. Any text other than Windows, Basic or DorverenFs, including an
            // empty value, falls through to Dorveren.
            if (string.Compare(PARAM_AUTH_VALUE_WINDOWS, parameterValue, true) == 0)
            {
                return AuthenticationType.Windows;
            }

            if (string.Compare(PARAM_AUTH_VALUE_BASIC, parameterValue, true) == 0)
            {
                return AuthenticationType.Basic;
            }

            if (string.Compare(PARAM_AUTH_VALUE_DORVEREN_FEDERATION_SERVICES, parameterValue, true) == 0)
            {
                return AuthenticationType.DorverenFs;
            }

            return AuthenticationType.Dorveren;
        }
        #endregion

        #region GetConfigurationMode

        /// <summary>
        /// Returns the configuration mode corresponding to the entered param value.
        /// </summary>
        /// <param name="parameterValue"></param>
        /// <returns></returns>
        private ExpertConfigurationMode GetConfigurationMode(string parameterValue)
        {
            // Matching ignores case. No text maps to Overwrite directly; it is only the fallback.
            if (string.Compare(PARAM_CONFIGMODE_VALUE_WIZARD, parameterValue, true) == 0)
            {
                return ExpertConfigurationMode.Wizard;
            }

            if (string.Compare(PARAM_CONFIGMODE_VALUE_AUTO, parameterValue, true) == 0)
            {
                return ExpertConfigurationMode.Automatic;
            }

            if (string.Compare(PARAM_CONFIGMODE_VALUE_NEWOROVERWRITE, parameterValue, true) == 0)
            {
                return ExpertConfigurationMode.NewOrOverwrite;
            }

            if (string.Compare(PARAM_CONFIGMODE_VALUE_NEW, parameterValue, true) == 0)
            {
                return ExpertConfigurationMode.New;
            }

            return ExpertConfigurationMode.Overwrite;
        }
        #endregion

        #region GetIIsResetMode

        /// <summary>
        /// Returns the IIsResetMode corresponding to the entered param value.
        /// </summary>
        /// <param name="parameterValue"></param>
        /// <returns></returns>
        private IIsResetMode GetIIsResetMode(string parameterValue)
        {
            // Unrecognised or empty values give No. So "IIsReset=" differs from leaving the
            // parameter out, which keeps Ask. The field is assigned here as well as by the caller.
            if (string.Compare(PARAM_IIS_RESET_VALUE_ASK, parameterValue, true) == 0)
            {
                return (m_enmIIsResetMode = IIsResetMode.Ask);
            }
            else if (string.Compare(PARAM_IIS_RESET_VALUE_YES, parameterValue, true) == 0)
            {
                return (m_enmIIsResetMode = IIsResetMode.Yes);
            }

            return (m_enmIIsResetMode = IIsResetMode.No);
        }
        #endregion

        #region method GetSettingsBag

        /// <summary>
        /// Returns a settings bag containing the values from the parameters
        /// specified on the command line.
        /// </summary>
        /// <returns></returns>
        public SettingsBag GetSettingsBag()
        {
            SettingsBag objSettingsBag = new SettingsBag();

            objSettingsBag.PhysicalPath = m_strPhysicalPath;
            objSettingsBag.AuthenticationType = m_enmAuthenticationType;
            objSettingsBag.VirutalDirectoryName = m_strVirtualDirectoryName;
            // Derived from the application name: the default "WebServices" gives
            // "WebServicesAppPool".
            objSettingsBag.ApplicationPoolName = m_strVirtualDirectoryName + "AppPool";
            objSettingsBag.WebSiteName = m_strWebSiteName;
            objSettingsBag.WebSiteAdsiID = m_strWebSiteID;
            // The virtual directory is turned off only when the application name is empty and both
            // site name and ID are set.
            if (string.IsNullOrEmpty(m_strVirtualDirectoryName) &&
                !string.IsNullOrEmpty(m_strWebSiteID) && !string.IsNullOrEmpty(m_strWebSiteName))
            {
                objSettingsBag.UseVirutalDirectory = false;
            }
            else
            {
                objSettingsBag.UseVirutalDirectory = true;
            }

            // Only the fields for the chosen sign-in type are copied, and the rest keep the bag's
            // own defaults. Basic is handled by the final else branch.
            if (m_enmAuthenticationType == AuthenticationType.Windows)
            {
                objSettingsBag.LocalGroupName = m_strLocalGroupName;
                objSettingsBag.LocalGroupDescription = m_strLocalGroupDescription;
            }
            else if (m_enmAuthenticationType == AuthenticationType.Dorveren)
            {
                objSettingsBag.CasFilterName = m_strCasFilterName;
                objSettingsBag.CasFilterDescription = m_strCasFilterDescription;
                objSettingsBag.CasFilterPath = m_strCasFilterPath;
                objSettingsBag.CasApplicationName = m_strCasApplicationName;
                objSettingsBag.PtrApplicationName = m_strPtrApplicationName;
                objSettingsBag.PGTCookieName = m_strPgtCookieName;
                objSettingsBag.PGTSecret = m_strPgtSecret;
            }
            else if (m_enmAuthenticationType == AuthenticationType.DorverenFs)
            {
                // DorverenFs passes the local user name and password but not the description, and no
                // defaults were set for them in this mode.
                objSettingsBag.LocalUserName = m_strLocalUserName;
                objSettingsBag.LocalUserPassword = m_strLocalUserPassword;

                objSettingsBag.IfsServerHttps = objSettingsBag.EnsureTrailingSlash(m_strIfsServerHttps);
                objSettingsBag.IfsServerHttp = objSettingsBag.RemoveTrailingSlash(m_strIfsServerHttp);
                objSettingsBag.IfsParentApplication = m_strIfsParentApplication;
                objSettingsBag.IfsApplicationName = m_strIfsApplicationName;
                objSettingsBag.IfsGenerateDefaultCertifcate = m_ifsGenerateDefaultCertifcate;
                objSettingsBag.IfsApplicationCertificateThumbprint = m_strIfsApplicationName;

                objSettingsBag.IfsAdminUser = m_strIfsAdminUser;
                objSettingsBag.IfsAdminPassword = m_strIfsAdminPassword;
                objSettingsBag.IfsServer_LocalAdminUser = m_strIfsServer_LocalAdminUser;
                objSettingsBag.IfsServer_LocalAdminPassword = m_strIfsServer_LocalAdminPassword;
                
            }
            else
            {
                objSettingsBag.LocalUserName = m_strLocalUserName;
                objSettingsBag.LocalUserPassword = m_strLocalUserPassword;
                objSettingsBag.LocalUserDescription = m_strLocalUserDescription;
            }

            return objSettingsBag;
        }
        #endregion

        #region ExpertConfigurationMode

        /// <summary>
        /// Gets the configuration mode.
        /// </summary>
        public ExpertConfigurationMode ExpertConfigurationMode
        {
            // NewOrOverwrite when ConfigMode is absent.
            get { return m_enmConfigurationType; }
        }
        #endregion

        #region WebSiteName

        /// <summary>
        /// Gets the name of the web site.
        /// </summary>
        public string WebSiteName
        {
            // If no name was given, this is the first site's name, or empty when the server has
            // none.
            get { return m_strWebSiteName; }
        }
        #endregion

        #region VirtualDirectoryName

        /// <summary>
        /// Gets the name of the virtual directory.
        /// </summary>
        public string VirtualDirectoryName
        {
            // "WebServices" when no AppName was given, so never empty after construction.
            get { return m_strVirtualDirectoryName; }
        }
        #endregion

        #region IIsResetMode

        /// <summary>
        /// Gets status of IIS reset.
        /// </summary>
        public IIsResetMode IIsResetMode
        {
            get { return m_enmIIsResetMode; }
        }
        #endregion
    }
}
