/*
 * Sets up an IIS-hosted web services application from one SettingsBag. It creates local accounts,
 * creates an IIS site or virtual directory with its authentication, registers ASP.NET, grants
 * rights on the temp folder, and adds or removes single sign-on and federation settings.
 * ConfigureNew runs the full setup in a fixed order and picks the IIS7/7.5, IIS6 or older code
 * path from IISConfiguration.IIsVersion. ChangeConfiguration reapplies accounts, temp rights and
 * IIS6 directory security to an existing install. Every step reads its inputs from the SettingsBag
 * and reports progress through its SendMessage.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;
using Microsoft.Win32;
using System.Security.Principal;
using System.Security.AccessControl;
using System.DirectoryServices;
using System.Configuration;
using System.Messaging;
using System.Threading;
using System.ServiceProcess;
using System.CodeDom;
using System.Text.RegularExpressions;
using EvroLix.WebConfiguration;
using Microsoft.Web.Administration;
using EvroLix.WebConfiguration.Configuration;

namespace EvroLix.WebConfiguration
{
    /// <summary>
    /// Has only static members and constants, so it is used without an instance, and each method
    /// gets all its inputs from the SettingsBag it is passed.
    /// </summary>
    public sealed class WSConfiguration
    {
        /// <summary>
        /// These are const, so their values are copied into any assembly that uses them when it is
        /// compiled; changing one needs those callers rebuilt. Within this class only
        /// WEBSERVICES_PERSISTENCYFILE is read.
        /// </summary>
        public const string WEBSERVICES_GROUP_NAME = "ASWS_GROUP";
        public const string WEBSERVICES_GROUP_DESCRIPTION = "Dorveren PM BSA Application Studio WebServices group for IIS Integrated Authentication";
        public const string WEBSERVICES_NAME = "WebServices";
        public const string WEBSERVICES_USER = "ASWS";
        public const string WEBSERVICES_ApplicationPool = "AppPool";
        public const string WEBSERVICES_USER_PASSWORD = "<webservices-user-password>";
        public const string WEBSERVICES_USER_DESCRIPTION = "Account used for running the Dorveren PM BSA Application Studio WebServices work process (EvroLix.WebHost.exe)";
        public const string WEBSERVICES_CAS_FILTER_NAME = "SolviTixCasIsapiFilter";
        public const string WEBSERVICES_CAS_FILTER_DESCRIPTION = "Dorveren PM internet information service ISAPI filter for Dorveren SSO";
        public const string WEBSERVICES_CAS_PGTCOOKIENAME = "PGT";
        public const string WEBSERVICES_CAS_PGTSECRET = "secret";
        public const string WEBSERVICES_CAS_APPLICATION_NAME = "cas";
        public const string WEBSERVICES_PTR_APPLICATION_NAME = "PMSecurity";
        /// <summary>
        /// Joined to PhysicalPath\temp by CreateTempFolderPersistencyFile, which leaves an empty
        /// file of this name there.
        /// </summary>
        public const string WEBSERVICES_PERSISTENCYFILE = "SolviTixAswsPersistencyFile.txt";

        /// <summary>
        /// Accounts come first because the anonymous IIS user and the temp folder access rule both
        /// name that account, and the NTAccount in SetTempFolderPermissions cannot be resolved for
        /// a name that does not exist yet. IIS work follows, then temp rights and the marker file,
        /// and last the SSO and federation steps. Each of those two runs on every setup, in a
        /// removing form when its authentication type is not chosen.
        /// </summary>
        public static void ConfigureNew(SettingsBag settingsBag)
        {
            ConfigureNewUserGroupAccounts(settingsBag);
            
            settingsBag.SendMessage("");
            settingsBag.SendMessage(Configuration.Messages.GetMsg_IIs_StartingIIsConfiguration());

            // IIS 7 and 7.5 share one path. IIS6 first makes sure ASP.NET is registered and
            // allowed. Every other version falls to the IIS5 path, which only checks ASP.NET
            // registration.
            if (IISConfiguration.IIsVersion == IIsVersions.IIs7 || IISConfiguration.IIsVersion == IIsVersions.IIs75)
            {
                ConfigureNewIIs7(settingsBag);
            }
            else if (IISConfiguration.IIsVersion == IIsVersions.IIs6)
            {
                IIs6EnableAspNetExtension(settingsBag);
                ConfigureNewIIs6(settingsBag);
            }
            else
            {
                IIs5EnableAspNetIsapiFilter(settingsBag);
                ConfigureNewIIs5(settingsBag);
            }
            settingsBag.SendMessage(Configuration.Messages.GetMsg_IIs_FinishedIIsConfiguration());
            settingsBag.SendMessage("");

            // Both temp folder steps expect PhysicalPath to already contain a temp subfolder;
            // neither of them creates it.
            SetTempFolderPermissions(settingsBag);
            // Because this runs after SetTempFolderPermissions, the new file inherits the
            // inheritable rule just placed on the temp folder.
            CreateTempFolderPersistencyFile(settingsBag);

            settingsBag.SendMessage("");

            // Each of these checks AuthenticationType itself, so both are called whatever type was
            // chosen.
            ConfigureNewDorverenSSo(settingsBag);
            ConfigureNewDorverenFederationServices(settingsBag);
        }

        /// <summary>
        /// Either creates a virtual directory under the site or, when none is wanted, configures
        /// the whole site through the IIS6 helper. For Windows authentication it passes false with
        /// empty credentials. Any other type passes true with the local user's name and password,
        /// which become the anonymous identity, as the messages that follow report.
        /// </summary>
        public static void ConfigureNewIIs5(SettingsBag settingsBag)
        {
            if (settingsBag.UseVirutalDirectory)
            {
                if (settingsBag.AuthenticationType == AuthenticationType.Windows)
                {
                    IIS5Application.CreateVirtualDirectoryIIS5(Environment.MachineName, settingsBag.WebSiteAdsiID,
                        settingsBag.VirutalDirectoryName, settingsBag.PhysicalPath, false, "", "");

                    settingsBag.SendMessage(Configuration.Messages.GetMsg_IIs_VirtualDirectoryCreationSucceeded(settingsBag.VirutalDirectoryName, settingsBag.WebSiteName));
                    settingsBag.SendMessage(Configuration.Messages.GetMsg_IIs_PhysicalPath(settingsBag.PhysicalPath));
                    settingsBag.SendMessage(Configuration.Messages.GetMsg_IIs_WindowsAuthenticationIsEnabled());
                }
                else
                {
                    IIS5Application.CreateVirtualDirectoryIIS5(Environment.MachineName, settingsBag.WebSiteAdsiID,
                        settingsBag.VirutalDirectoryName, settingsBag.PhysicalPath, true, settingsBag.LocalUserName, settingsBag.LocalUserPassword);

                    settingsBag.SendMessage(Configuration.Messages.GetMsg_IIs_VirtualDirectoryCreationSucceeded(settingsBag.VirutalDirectoryName, settingsBag.WebSiteName));
                    settingsBag.SendMessage(Configuration.Messages.GetMsg_IIs_PhysicalPath(settingsBag.PhysicalPath));
                    settingsBag.SendMessage(Configuration.Messages.GetMsg_IIs_AnonymousAccessIsEnabled());
                    settingsBag.SendMessage(Configuration.Messages.GetMsg_IIs_AnonymousUser(settingsBag.LocalUserName));
                }
            }
            else
            {
                // Without a virtual directory, authentication and the anonymous account are
                // applied to the site itself, identified by its ADSI id.
                IIS6Application.ConfigureWebSite(settingsBag.WebSiteAdsiID, settingsBag.AuthenticationType, settingsBag.LocalUserName, settingsBag.LocalUserPassword);
                settingsBag.SendMessage(Configuration.Messages.GetMsg_IIs_WebSiteConfiguration(settingsBag.WebSiteName));
            }
        }

        /// <summary>
        /// Has the same two branches as ConfigureNewIIs5 but uses the IIS6 helper for the
        /// directory. In the virtual directory case it also adds an application pool step.
        /// </summary>
        public static void ConfigureNewIIs6(SettingsBag settingsBag)
        {
            if (settingsBag.UseVirutalDirectory)
            {
                if (settingsBag.AuthenticationType == AuthenticationType.Windows)
                {
                    IIS6Application.CreateVirtualDirectoryIIS6(Environment.MachineName, settingsBag.WebSiteAdsiID,
                        settingsBag.VirutalDirectoryName, settingsBag.PhysicalPath, false, "", "");

                    settingsBag.SendMessage(Configuration.Messages.GetMsg_IIs_VirtualDirectoryCreationSucceeded(settingsBag.VirutalDirectoryName, settingsBag.WebSiteName));
                    settingsBag.SendMessage(Configuration.Messages.GetMsg_IIs_PhysicalPath(settingsBag.PhysicalPath));
                    settingsBag.SendMessage(Configuration.Messages.GetMsg_IIs_WindowsAuthenticationIsEnabled());
                }
                else
                {
                    IIS6Application.CreateVirtualDirectoryIIS6(Environment.MachineName, settingsBag.WebSiteAdsiID,
                        settingsBag.VirutalDirectoryName, settingsBag.PhysicalPath, true, settingsBag.LocalUserName, settingsBag.LocalUserPassword);

                    settingsBag.SendMessage(Configuration.Messages.GetMsg_IIs_VirtualDirectoryCreationSucceeded(settingsBag.VirutalDirectoryName, settingsBag.WebSiteName));
                    settingsBag.SendMessage(Configuration.Messages.GetMsg_IIs_PhysicalPath(settingsBag.PhysicalPath));
                    settingsBag.SendMessage(Configuration.Messages.GetMsg_IIs_AnonymousAccessIsEnabled());
                    settingsBag.SendMessage(Configuration.Messages.GetMsg_IIs_AnonymousUser(settingsBag.LocalUserName));
                }
                if (settingsBag.UseVirutalDirectory)
                {
                    // The pool is created only when missing, so a second run over the same machine
                    // reuses it instead of creating it again.
                    if (DoesApplicationPoolExist(settingsBag.ApplicationPoolName) == false)
                    {
                        IIS6Application.CreateApplicationPool(Environment.MachineName, settingsBag.ApplicationPoolName);
                        settingsBag.SendMessage(Configuration.Messages.GetMsg_IIs_AppPoolCreationSucceeded(settingsBag.ApplicationPoolName));
                    }
                    // Binding runs on every call, so a pool that already existed still gets the
                    // directory assigned to it.
                    IIS6Application.AssignVirtualDirectoryToApplicationPool(Environment.MachineName, settingsBag.WebSiteAdsiID, settingsBag.VirutalDirectoryName, settingsBag.ApplicationPoolName);
                    settingsBag.SendMessage(Configuration.Messages.GetMsg_IIs_BindApplicationPoolToVirtualDirectory(settingsBag.ApplicationPoolName, settingsBag.VirutalDirectoryName));
                }
            }
            else
            {

                IIS6Application.ConfigureWebSite(settingsBag.WebSiteAdsiID, settingsBag.AuthenticationType, settingsBag.LocalUserName, settingsBag.LocalUserPassword);
                settingsBag.SendMessage(Configuration.Messages.GetMsg_IIs_WebSiteConfiguration(settingsBag.WebSiteName));
            }
        }

        /// <summary>
        /// ISAPI restrictions are set first on every call. When UseVirutalDirectory is false, that
        /// is the whole of this method's work.
        /// </summary>
        public static void ConfigureNewIIs7(SettingsBag settingsBag)
        {
            IIS7Application.setIsapiRestrictions();

            if (settingsBag.UseVirutalDirectory)
            {
                // The pool is created before the directory because its name is passed to
                // CreateVirtualDirectoryIIS7 together with the SettingsBag.
                if (settingsBag.UseVirutalDirectory == true && DoesApplicationPoolExist(settingsBag.ApplicationPoolName) == false)
                {
                    IIS7Application.CreateIIs7ApplicationPool(settingsBag.ApplicationPoolName);
                    settingsBag.SendMessage(Configuration.Messages.GetMsg_IIs_AppPoolCreationSucceeded(settingsBag.ApplicationPoolName));
                }

                if (settingsBag.AuthenticationType == AuthenticationType.Windows)
                {

                    // IIS7 addresses the site by WebSiteName rather than by the ADSI id that the
                    // IIS5 and IIS6 helpers take.
                    IIS7Application.CreateVirtualDirectoryIIS7(settingsBag.WebSiteName, 
                        settingsBag.VirutalDirectoryName, settingsBag.PhysicalPath, false, "", "", 
                        settingsBag.ApplicationPoolName, settingsBag);

                    settingsBag.SendMessage(Configuration.Messages.GetMsg_IIs_VirtualDirectoryCreationSucceeded(settingsBag.VirutalDirectoryName, settingsBag.WebSiteName));
                    settingsBag.SendMessage(Configuration.Messages.GetMsg_IIs_PhysicalPath(settingsBag.PhysicalPath));
                    settingsBag.SendMessage(Configuration.Messages.GetMsg_IIs_WindowsAuthenticationIsEnabled());
                }
                else
                {
                    IIS7Application.CreateVirtualDirectoryIIS7(settingsBag.WebSiteName, settingsBag.VirutalDirectoryName, 
                        settingsBag.PhysicalPath, true, settingsBag.LocalUserName, settingsBag.LocalUserPassword, 
                        settingsBag.ApplicationPoolName, settingsBag);

                    settingsBag.SendMessage(Configuration.Messages.GetMsg_IIs_VirtualDirectoryCreationSucceeded(settingsBag.VirutalDirectoryName, settingsBag.WebSiteName));
                    settingsBag.SendMessage(Configuration.Messages.GetMsg_IIs_PhysicalPath(settingsBag.PhysicalPath));
                    settingsBag.SendMessage(Configuration.Messages.GetMsg_IIs_AnonymousAccessIsEnabled());
                    settingsBag.SendMessage(Configuration.Messages.GetMsg_IIs_AnonymousUser(settingsBag.LocalUserName));
                }
            }
        }

        /// <summary>
        /// On 32-bit Windows the two actions are exclusive. A missing ASP.NET key leads to
        /// registration alone, and only when the key exists is the web service extension checked
        /// and allowed if needed. 64-bit systems take a separate path that checks both.
        /// </summary>
        public static void IIs6EnableAspNetExtension(SettingsBag settingsBag)
        {
            // -- Make sure ASP.Net is enabled: Add ASP.Net ISAPI ServerExtension if necessary
            if (OSInfo.IsWindows64Bit())
            {
                IIs6EnableAspNetExtension_64Bit(settingsBag);
            }
            else
            {
                if (IISConfiguration.DoesAspNetKeyExist == false)
                {
                    settingsBag.SendMessage(Configuration.Messages.GetMsg_IIS_StartRegisteringAspNet());
                    DotNetInfo.RegisterAspNetInIIs();
                    settingsBag.SendMessage(Configuration.Messages.GetMsg_IIS_FinishedRegisteringAspNet());
                }
                else if (IIS6Application.IsAspNetExtensionAllowed == false)
                {
                    IIS6Application.AllowAspNetWebServiceExtension();
                    settingsBag.SendMessage(Configuration.Messages.GetMsg_IIS6_AllowAspNetExtension());
                }
            }
        }

        /// <summary>
        /// The three checks run independently, so a rerun where everything is in place changes
        /// nothing. Unlike the 32-bit path, registration here depends on whether the extension
        /// exists rather than on the ASP.NET key, and the allow step sends no message.
        /// </summary>
        public static void IIs6EnableAspNetExtension_64Bit(SettingsBag settingsBag)
        {
            if (IIS6Application.IsWow64Enabled() == false)
            {
                // default is 64bit compatibility. We want to set it to 32bit compatibility
                // so that we can register the 32bit .Net ISAPi...
                IIS6Application.SetWow64(true);
            }
            if (IIS6Application.DoesAspNetExtensionExist == false)
            {
                settingsBag.SendMessage(Configuration.Messages.GetMsg_IIS_StartRegisteringAspNet());
                DotNetInfo.RegisterAspNetInIIs();
                settingsBag.SendMessage(Configuration.Messages.GetMsg_IIS_FinishedRegisteringAspNet());
            }
            if (IIS6Application.IsAspNetExtensionAllowed == false)
            {
                IIS6Application.AllowAspNetWebServiceExtension();
            }
        }

        /// <summary>
        /// Only registers ASP.NET when its key is missing. This path has no separate step for
        /// allowing an extension.
        /// </summary>
        public static void IIs5EnableAspNetIsapiFilter(SettingsBag settingsBag)
        {   // -- Make sure ASP.Net is enabled: Add ASP.Net ISAPI Filter if necessary
            if (IISConfiguration.DoesAspNetKeyExist == false)
            {
                settingsBag.SendMessage(Configuration.Messages.GetMsg_IIS_StartRegisteringAspNet());
                DotNetInfo.RegisterAspNetInIIs();
                settingsBag.SendMessage(Configuration.Messages.GetMsg_IIS_FinishedRegisteringAspNet());
            }
        }

        #region BVT support

        /// <summary>
        /// Windows authentication needs a local group, whose name later receives the temp folder
        /// rights. Every other type needs a local user that serves as the anonymous identity. An
        /// existing group or user is left as it is, with no password or description change and no
        /// message.
        /// </summary>
        public static void ConfigureNewUserGroupAccounts(SettingsBag settingsBag)
        {
            if (settingsBag.AuthenticationType == AuthenticationType.Windows)
            {
                Group winGroup = new Group(settingsBag.LocalGroupName);
                if (winGroup.DoesGroupExist == false)
                {
                    Group.CreateGroup(settingsBag.LocalGroupName, settingsBag.LocalGroupDescription);
                    settingsBag.SendMessage(Configuration.Messages.GetMsg_Group_CreatedLocalGroup(settingsBag.LocalGroupName));
                }
            }
            else
            {
                User user = new User(settingsBag.LocalUserName);
                if (user.DoesUserExist == false)
                {
                    User.CreateNewUser(settingsBag.LocalUserName, settingsBag.LocalUserPassword, settingsBag.LocalUserDescription);
                    settingsBag.SendMessage(Configuration.Messages.GetMsg_User_UserAccountCreated(settingsBag.LocalUserName));
                    settingsBag.SendMessage(Configuration.Messages.GetMsg_User_PasswordNeverExpires(settingsBag.LocalUserName));
                }
            }
        }

        /// <summary>
        /// For the SSO type it copies the filter files into IIS and registers the ISAPI filter for
        /// the detected IIS version if not already present. It then imports the CAS and PTR
        /// certificates, writes registry settings and enables the security file. Any other type
        /// only disables the security file under PhysicalPath.
        /// </summary>
        public static void ConfigureNewDorverenSSo(SettingsBag settingsBag)
        {
            if (settingsBag.AuthenticationType == AuthenticationType.DorverenSSO)
            {
                settingsBag.SendMessage(Configuration.Messages.GetMsg_DorverenSSO_Starting());
                // The returned path is what gets registered as the filter binary, while the
                // existence checks below look at CasFilterPath and CasFilterName.
                string fileName = DorverenSSO.MoveFilterDllAndConfigToIIS(settingsBag);

                if (IISConfiguration.IIsVersion == IIsVersions.IIs6)
                {
                    if (!IIS6Application.DoesIsapiFilterExist(settingsBag.WebSiteAdsiID, settingsBag.CasFilterPath, settingsBag.CasFilterName))
                    {
                        IIS6Application.ConfigureIsapiFilter(settingsBag.WebSiteAdsiID, settingsBag.CasFilterName, fileName, settingsBag.CasFilterDescription);
                        settingsBag.SendMessage(Configuration.Messages.GetMsg_DorverenSSO_CreatedFilter(settingsBag.CasFilterName, settingsBag.CasFilterPath, settingsBag.WebSiteName));
                    }
                    else
                    {
                        settingsBag.SendMessage(Configuration.Messages.GetMsg_DorverenSSO_FilterAlreadyDefined(settingsBag.WebSiteName));
                    }
                }
                else if (IISConfiguration.IIsVersion == IIsVersions.IIs5)
                {
                    if (!IIS5Application.DoesIsapiFilterExist(settingsBag.CasFilterPath, settingsBag.CasFilterName))
                    {
                        IIS5Application.ConfigureIsapiFilter(settingsBag.CasFilterName, fileName, settingsBag.CasFilterDescription);
                        settingsBag.SendMessage(Configuration.Messages.GetMsg_DorverenSSO_CreatedFilter(settingsBag.CasFilterName, settingsBag.CasFilterPath, settingsBag.WebSiteName));
                    }
                    else
                    {
                        settingsBag.SendMessage(Configuration.Messages.GetMsg_DorverenSSO_FilterAlreadyDefined(settingsBag.WebSiteName));
                    }
                }
                else
                {
                    // This last branch covers IIS7 and 7.5, and its existence check takes only the
                    // site name, not the filter name or path.
                    if (!IIS7Application.DoesIsapiFilterExist(settingsBag.WebSiteName))
                    {
                        IIS7Application.ConfigureIIs7IsapiFilter(settingsBag.WebSiteName, settingsBag.CasFilterName, fileName, settingsBag.CasFilterDescription);
                        settingsBag.SendMessage(Configuration.Messages.GetMsg_DorverenSSO_CreatedFilter(settingsBag.CasFilterName, settingsBag.CasFilterPath, settingsBag.WebSiteName));
                    }
                    else
                    {
                        settingsBag.SendMessage(Configuration.Messages.GetMsg_DorverenSSO_FilterAlreadyDefined(settingsBag.WebSiteName));
                    }
                }

                // If the first import throws, the same import is tried once more. An exception
                // from that second attempt leaves this method and skips the registry and security
                // file steps.
                try
                {
                    DorverenSSO.ImportCasSSLCertificate(settingsBag, settingsBag.CasUrl);
                }
                catch (Exception)
                {
                    DorverenSSO.ImportCasSSLCertificate(settingsBag, settingsBag.CasUrl);
                }
                //If the CasServerName is the same as the PTR, do not try to import again.
                if (string.Compare(settingsBag.CasServerName, settingsBag.PtrServerName, true) != 0)
                {
                    try
                    {
                        DorverenSSO.ImportCasSSLCertificate(settingsBag, settingsBag.PtrUrl);
                    }
                    catch (Exception)
                    {
                        DorverenSSO.ImportCasSSLCertificate(settingsBag, settingsBag.PtrUrl);
                    }
                }
                // Registry settings and the security file are written only after the certificate
                // imports have succeeded.
                DorverenSSO.SetSolviTixCasRegistrySettings(settingsBag);
                DorverenSSO.EnableCasIsapiSecurityFile(settingsBag);
            }
            else
            {
                // Disable SSO in the WebServices.config file.
                DorverenSSO.DisableCasIsapiSecurityFile(settingsBag.PhysicalPath);
            }
        }

        /// <summary>
        /// Edits two config files through one fluent updater. The main web config only has
        /// impersonation switched, while IfsWebConfigPath receives or loses the identity model,
        /// modules, request validation and service model sections. On the federation path the
        /// configuration service is contacted first to register the application and fetch the
        /// issuer thumbprint.
        /// </summary>
        public static void ConfigureNewDorverenFederationServices(SettingsBag settingsBag)
        {
            IFSWebConfigUpdater webUpdater = new IFSWebConfigUpdater();

            // Every type other than federation removes the federation settings, so switching away
            // from federation takes them out of both files again.
            if (settingsBag.AuthenticationType != AuthenticationType.DorverenFederatedServices)
            {
                settingsBag.SendMessage(Configuration.Messages.GetMsg_IFS_RemoveInformationFromConfigFile());

                // Impersonation is turned back on here, the reverse of the TurnOffImpersonation
                // done on the federation path.
                webUpdater
                    .Open(settingsBag.WebConfigPath)
                        .TurnOnImpersonation()
                    .Write();
                // Each chain runs Open, then edits, then Write on the same reused updater. The
                // webUpdater.SystemWeb arguments are read after Open of this file has run, because
                // C# evaluates the chained receiver before the arguments of the next call.
                webUpdater
                    .Open(settingsBag.IfsWebConfigPath)
                        .RemoveMicrosoftIdentityConfigSection()
                        .RemoveFederationMetadataLocationSetting()
                        .RemoveFederationMetadataLocation()
                        .RemoveDenyUsers(webUpdater.SystemWeb)
                        .RemoveHttpRunTimeRequestValidator(webUpdater.SystemWeb)
                        .RemoveAssembly(webUpdater.SystemWeb)
                        .RemovePagesValidationRequest(webUpdater.SystemWeb)
                        .RemoveHttpModules()
                        .RemoveWebServerModules()
                        .RemoveMicrosoftIdentityModel()
                        .RemoveSystemServiceModel()
                        .Write();
                return;
            }

            // Progress messages are sent before the service is contacted, so they appear even if
            // the call below fails.
            settingsBag.SendMessage(Configuration.Messages.GetMsg_DorverenFs_Starting());

            settingsBag.SendMessage(Configuration.Messages.GetMsg_DorverenFs_TrustEstablished(settingsBag));

            // The service call has to come before the config writes. It stores the signing
            // certificate thumbprint in the SettingsBag, and AddMicrosoftIdentityModel and
            // AddSystemServiceModel read that value back.
            try
            {
                settingsBag.SendMessage(Configuration.Messages.GetMsg_DorverenFs_ContactedURL(settingsBag.IfsServerHttps));

                Security.DorverenFsConfigurationService ifsConfigService = new Security.DorverenFsConfigurationService(settingsBag.IfsServerHttp);
                settingsBag.IfsIssuerCertificateThumbprint = ifsConfigService.GetSigningCertificate();

                string appUrl = settingsBag.GetWebServicesUrl(); //http://myserver/websupport/webservices

                string appName = settingsBag.IfsApplicationName;
                // A blank or whitespace-only name falls back to the virtual directory name. For
                // example, IfsApplicationName " " with directory "ws" registers the application as
                // "ws".
                if (string.IsNullOrWhiteSpace(appName))
                    appName = settingsBag.VirutalDirectoryName;

                ifsConfigService.CreateApplication(
                settingsBag
                , appName
                , appUrl //this is the application endpoint to which users are redirected after sucessful authentication
                , appUrl //this is the url where the IFS service sends users back after logging out
                );

                // Dispose is reached only when both service calls succeed.
                ifsConfigService.Dispose();
            }
            catch (Exception e)
            {
                // Any failure is rethrown as a plain Exception whose text embeds only the original
                // message, without the original attached as inner exception. No config file has
                // been written at this point.
                throw new Exception(Configuration.Messages.GetMsg_IFS_FailedToCommunicateToConfigurationService(e.Message));
            }

            settingsBag.SendMessage(Configuration.Messages.GetMsg_IFS_AddInformationToWebConfigFile());

            // Impersonation is switched off in the main web config, and the second chain ends with
            // the same call on the other file.
            webUpdater
                .Open(settingsBag.WebConfigPath)
                    .TurnOffImpersonation()
                .Write();
            // The metadata, issuer, trust and mex URLs are all derived from IfsServerHttps. The
            // first and fourth arguments of AddMicrosoftIdentityModel are both the web services
            // URL.
            webUpdater
                .Open(settingsBag.IfsWebConfigPath)
                    .AddMicrosoftIdentityConfigSection()
                    .AddFederationMetadataLocationSetting(Security.DorverenFs.GetFederationMetadataUrl(settingsBag.IfsServerHttps))
                    .AddFederationMetadataLocationAllowUsers()
                    .AddDenyUsers(webUpdater.SystemWeb)
                    .AddHttpRunTimeRequestValidator(webUpdater.SystemWeb)
                    .AddAssembly(webUpdater.SystemWeb)
                    .AddPagesValidationRequest(webUpdater.SystemWeb)
                    .AddHttpModules()
                    .AddWebServerModules()
                    .AddMicrosoftIdentityModel(
                        settingsBag.GetWebServicesUrl(), // "http://myserver/websupport/webservices"
                        settingsBag.IfsApplicationCertificateThumbprint,
                        Security.DorverenFs.GetIssuerUrl(settingsBag.IfsServerHttps),
                        settingsBag.GetWebServicesUrl(), // "http://myserver/websupport/webservices"
                        settingsBag.IfsIssuerCertificateThumbprint,
                        Security.DorverenFs.GetIssuerTrustUrl(settingsBag.IfsServerHttps)
                    )
                    .AddSystemServiceModel(
                        settingsBag.IfsIssuerCertificateThumbprint,
                        Security.DorverenFs.GetMexUrl(settingsBag.IfsServerHttps)
                    )
                    .TurnOffImpersonation()
                .Write();
        }

        #endregion

        /// <summary>
        /// This method does not change Web.Config. It only modifies user, group and web folder permissions
        /// </summary>
        /// <param name="settingsBag"></param>
        public static void ChangeConfiguration(SettingsBag settingsBag)
        {

            // Directory security is only changed on IIS6. appHost stays null on other versions and
            // is not used there.
            IIS6Application appHost = null;
            if (IISConfiguration.IIsVersion == IIsVersions.IIs6)
            {
                appHost = IISConfiguration.GetOnVisionIIS6Application(Environment.MachineName, settingsBag.WebSiteAdsiID,
                    settingsBag.VirutalDirectoryName);
                if (settingsBag.AuthenticationType == AuthenticationType.Windows)
                {
                    appHost.DirectorySecurity_AnonymousAuthentication = false;
                    appHost.DirectorySecurity_IntegratedWindowsAuthentication = true;
                }
                else
                {
                    appHost.DirectorySecurity_AnonymousAuthentication = true;
                    appHost.DirectorySecurity_IntegratedWindowsAuthentication = false;
                    appHost.DirectorySecurity_AnonymousUserName = settingsBag.LocalUserName;
                    appHost.DirectorySecurity_AnonymousUserNamePassword = settingsBag.LocalUserPassword;
                }
                // Basic, digest and passport authentication are switched off for either choice,
                // leaving only anonymous or integrated Windows enabled.
                appHost.DirectorySecurity_BasicAuthentication = false;
                appHost.DirectorySecurity_DigestAuthentication = false;
                appHost.DirectorySecurity_DotNetPassportAuthentication = false;

            }


            // Unlike ConfigureNewUserGroupAccounts, no message is sent on creation, and an
            // existing user is reported with a literal English text rather than a message from
            // Configuration.Messages.
            if (settingsBag.AuthenticationType == AuthenticationType.Windows)
            {
                Group winGroup = new Group(settingsBag.LocalGroupName);
                if (winGroup.DoesGroupExist == false)
                {
                    Group.CreateGroup(settingsBag.LocalGroupName, settingsBag.LocalGroupDescription);
                }
            }
            else
            {
                User user = new User(settingsBag.LocalUserName);
                if (user.DoesUserExist == false)
                {
                    User.CreateNewUser(settingsBag.LocalUserName, settingsBag.LocalUserPassword, settingsBag.LocalUserDescription);
                }
                else
                {
                    settingsBag.SendMessage("Local user " + settingsBag.LocalUserName + " already exists");
                }
            }
            // Temp folder rights are applied again on each call. SetAccessRule replaces any rule
            // of the same account and type, so repeating it does not add duplicate entries.
            settingsBag.SendMessage("Start setting temp folder permissions...");
            SetTempFolderPermissions(settingsBag);
            settingsBag.SendMessage("finished setting temp folder permissions successfully!");

            // SSO work is repeated only on IIS6. Here the filter is registered with CasFilterPath
            // before the files are moved, without an existence check, and only the CAS certificate
            // is imported.
            if (IISConfiguration.IIsVersion == IIsVersions.IIs6)
            {
                if (settingsBag.AuthenticationType == AuthenticationType.DorverenSSO)
                {
                    IIS6Application.ConfigureIsapiFilter(settingsBag.WebSiteAdsiID, settingsBag.CasFilterName, settingsBag.CasFilterPath, settingsBag.CasFilterDescription);
                    try
                    {
                        DorverenSSO.ImportCasSSLCertificate(settingsBag, settingsBag.CasUrl);
                    }
                    catch (Exception)
                    {
                        DorverenSSO.ImportCasSSLCertificate(settingsBag, settingsBag.CasUrl);
                    }
                    DorverenSSO.SetSolviTixCasRegistrySettings(settingsBag);
                    DorverenSSO.MoveFilterDllAndConfigToIIS(settingsBag);
                    DorverenSSO.EnableCasIsapiSecurityFile(settingsBag);
                }
                else
                {
                    DorverenSSO.DisableCasIsapiSecurityFile(settingsBag.PhysicalPath);
                }
            }
        }

        /// <summary>
        /// IIS7 and 7.5 look the directory up by the site's Comment value. Every other version goes
        /// through the IIS6 helper with the WebSite object itself.
        /// </summary>
        public static bool DoesVirtualDirectoryExist(string virtualDirectoryName, WebSite webSite)
        {
            if (IISConfiguration.IIsVersion == IIsVersions.IIs7 || IISConfiguration.IIsVersion == IIsVersions.IIs75)
            {
                return IIS7Application.DoesVirtualDirectoryExistInWebSite(virtualDirectoryName, webSite.Comment);
            }
            else
            {
                if (IISConfiguration.IIsVersion == IIsVersions.IIs6)
                    return IIS6Application.DoesVirtualDirectoryExistInWebSite(virtualDirectoryName, webSite);
                else
                    return IIS6Application.DoesVirtualDirectoryExistInWebSite(virtualDirectoryName, webSite);
            }
        }

        /// <summary>
        /// IIS7 and 7.5 delete by the site's Comment value; all other versions delete by its ADSI
        /// id.
        /// </summary>
        public static void DeleteVirtualDirectory(string virtualDirectoryName, WebSite webSite)
        {
            if (IISConfiguration.IIsVersion == IIsVersions.IIs7 || IISConfiguration.IIsVersion == IIsVersions.IIs75)
            {
                IIS7Application.DeleteVirtualDirectory(webSite.Comment, virtualDirectoryName);
            }
            else
            {
                IIS6Application.DeleteVirtualDirectory(webSite.AdsiID, virtualDirectoryName);
            }
        }

        /// <summary>
        /// Uses the IIS7 helper on 7 and 7.5 and the IIS6 helper for every other version, IIS5
        /// included.
        /// </summary>
        public static List<WebSite> GetWebSites()
        {
            if (IISConfiguration.IIsVersion == IIsVersions.IIs7 || IISConfiguration.IIsVersion == IIsVersions.IIs75)
            {
                return IIS7Application.GetIIs7WebSites();
            }
            else
            {
                if (IISConfiguration.IIsVersion == IIsVersions.IIs6)
                    return IIS6Application.GetWebSites();
                else
                    return IIS6Application.GetWebSites();
            }
        }

        /// <summary>
        /// Versions other than IIS6, 7 and 7.5 report false without any check.
        /// </summary>
        public static bool DoesApplicationPoolExist(string applicationPoolName)
        {
            if (IISConfiguration.IIsVersion == IIsVersions.IIs7 || IISConfiguration.IIsVersion == IIsVersions.IIs75)
            {
                return IIS7Application.DoesApplicationPoolExist(applicationPoolName);
            }
            else
            {
                if (IISConfiguration.IIsVersion == IIsVersions.IIs6)
                    return IIS6Application.DoesApplicationPoolExist(applicationPoolName);
            }
            return false;
        }

        /// <summary>
        /// Grants FullControl inside PhysicalPath\temp to the local group for Windows
        /// authentication, or to the local user for other types. The account is qualified with the
        /// machine name unless the machine is a domain controller, where the domain name is used
        /// because a domain controller has no local accounts. Example: member server WEB01 with
        /// group G gives WEB01\G; a controller of domain CORP gives CORP\G.
        /// </summary>
        public static void SetTempFolderPermissions(SettingsBag settingsBag)
        {
            string publicTempFolder = "";

            //Now we determine the folder where we need to set the permissions for Temp
            publicTempFolder = Path.Combine(settingsBag.PhysicalPath, "temp");

            string securityUserName = "";
            //Start trying to find the domain the local machine is a part of.
            string DomainName = System.Environment.MachineName; //We set the Machine name first because there is no more Default domain in .Net library
            try
            {
                // GetComputerDomain throws ActiveDirectoryObjectNotFoundException on a machine not
                // joined to a domain, which lands in the outer catch and keeps the machine name.
                System.DirectoryServices.ActiveDirectory.Domain defaultDomain = System.DirectoryServices.ActiveDirectory.Domain.GetComputerDomain();
                DomainName = defaultDomain.Name;
                settingsBag.SendMessage("The domain of this machine is : '" + (defaultDomain != null ? defaultDomain.Name : "<null>") + "'.");
                try
                {
                    // Asks for a domain controller at this machine's own name. Not finding one
                    // means a member server, so the name is reset to the machine name. Exceptions
                    // of other types from either lookup are not caught and leave the method before
                    // any rights are set.
                    System.DirectoryServices.ActiveDirectory.DirectoryContext myContext = new System.DirectoryServices.ActiveDirectory.DirectoryContext(System.DirectoryServices.ActiveDirectory.DirectoryContextType.DirectoryServer, System.Environment.MachineName);
                    System.DirectoryServices.ActiveDirectory.DomainController objDC = System.DirectoryServices.ActiveDirectory.DomainController.GetDomainController(myContext);
                    settingsBag.SendMessage("This machine has been identified as being a domain controller: '" + (objDC != null ? objDC.Name : "<null>") + "'.");
                }
                catch (System.DirectoryServices.ActiveDirectory.ActiveDirectoryObjectNotFoundException ed)
                {
                    settingsBag.SendMessage("This machine has been identified as NOT being a domain controller: ('" + ed.Message + "').");
                    DomainName = System.Environment.MachineName;
                }
            }
            catch (System.DirectoryServices.ActiveDirectory.ActiveDirectoryObjectNotFoundException ex)
            {
                settingsBag.SendMessage("This machine has been identified as not being part of a domain ('" + ex.Message + "').");
                DomainName = System.Environment.MachineName;
            }
            if (settingsBag.AuthenticationType == AuthenticationType.Windows)
            {
                securityUserName = DomainName + "\\" + settingsBag.LocalGroupName;
            }
            else
            {
                securityUserName = DomainName + "\\" + settingsBag.LocalUserName;
            }

            // Get a DirectorySecurity object that represents the current security settings.
            try
            {
                DirectorySecurity dSecurity = Directory.GetAccessControl(publicTempFolder, AccessControlSections.Access);
                // InheritOnly with container and object inheritance makes the rule apply to the
                // files and subfolders in temp, not to the temp folder's own entry.
                FileSystemAccessRule fileRule = new FileSystemAccessRule(new NTAccount(securityUserName), FileSystemRights.FullControl, InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit, System.Security.AccessControl.PropagationFlags.InheritOnly, System.Security.AccessControl.AccessControlType.Allow);
                // Add the FileSystemAccessRule to the security settings.
                dSecurity.SetAccessRule(fileRule);
                // Set the new access settings.
                Directory.SetAccessControl(publicTempFolder, dSecurity);

                if (settingsBag.AuthenticationType == AuthenticationType.Windows)
                {
                    settingsBag.SendMessage(Configuration.Messages.GetMsg_Group_TempFullControl(DomainName + "\\" + settingsBag.LocalGroupName, publicTempFolder));
                }
                else
                {
                    settingsBag.SendMessage(Configuration.Messages.GetMsg_User_TempFullControl(DomainName + "\\" + settingsBag.LocalUserName, publicTempFolder));
                }
            }
            catch (IdentityNotMappedException)
            {
                // An account name that cannot be resolved to a security identifier ends up here
                // and is rethrown unchanged, and the success message is not sent.
                throw;
            }
        }

        /// <summary>
        /// File.CreateText creates the file or truncates an existing one, so on success an empty
        /// file is left. The writer is closed at once to release the handle.
        /// </summary>
        public static void CreateTempFolderPersistencyFile(SettingsBag settingsBag)
        {
            // create a file version of the session object in the temp folder
            string publicTempFolder = Path.Combine(settingsBag.PhysicalPath, "temp");
            string fileName = Path.Combine(publicTempFolder, WEBSERVICES_PERSISTENCYFILE);

            StreamWriter sw = File.CreateText(fileName);
            sw.Close();
        }
    }
}
