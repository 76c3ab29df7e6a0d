/*
 * Entry points that configure the web services host under IIS from a SettingsBag, either by
 * showing a wizard or by writing the settings directly. Each path first routes the bag's
 * ConfigurationMessage event to Console.Log2Console. It then removes any existing virtual
 * directory of the same name and settles the local account's credentials in the bag. It ends with
 * WSConfiguration.ConfigureNew followed by ExpertEnvironment.ConfigureDCOM, which gets the
 * caller's IIS reset mode.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ServiceModel;
using System.ServiceModel.Discovery;
using EvroLix.WebConfiguration;
using EvroLix.WebConfiguration.Configuration;

namespace EvroLix.WebExpert
{
    /// <summary>
    /// Holds only static methods and no state; each call builds or receives its own SettingsBag.
    /// </summary>
    public class Configuration
    {

        /// <summary>
        /// Opens the wizard dialog with the given bag as its defaults; the first argument is passed
        /// as null.
        /// </summary>
        public static void ExecuteConfiguration_Wizard(SettingsBag defaultSettingsBag)
        {
            if (defaultSettingsBag != null)
            {
                defaultSettingsBag.ConfigurationMessage += Console.Log2Console;
            }

            Forms.ConfigurationWizard.frmConfigurationWizard.ShowConfigurationWizardDialogForNewAswsApplication(null, defaultSettingsBag);
        }

        /// <summary>
        /// Overwrites the configuration for basic or Windows authentication using the user or group
        /// already held in the bag, without creating an account.
        /// </summary>
        public static void ExecuteConfiguration_NewOrOverwriteBasicOrWindows(SettingsBag settingsBag, IIsResetMode iisResetMode)
        {
            if (settingsBag != null)
            {
                settingsBag.ConfigurationMessage += Console.Log2Console;
            }

            // The site is identified by both its name and its ADSI ID from the bag, and that site
            // is used for the existence check and the delete below.
            WebSite iisWebSite = new WebSite(settingsBag.WebSiteName, settingsBag.WebSiteAdsiID);
            if (WSConfiguration.DoesVirtualDirectoryExist(settingsBag.VirutalDirectoryName, iisWebSite))
            {
                WSConfiguration.DeleteVirtualDirectory(settingsBag.VirutalDirectoryName, iisWebSite);
            }

            // The bag's credentials are stored before ConfigureNew reads the bag, and DCOM is
            // configured last.
            ExpertEnvironment.RememberUserNameAndPasswordOrGroupName(settingsBag);
            WSConfiguration.ConfigureNew(settingsBag);
            ExpertEnvironment.ConfigureDCOM(settingsBag, iisResetMode);
        }

        /// <summary>
        /// Same overwrite sequence as the basic variant, but the virtual directory may sit under a
        /// parent application, and it ends with an extra host-config step.
        /// </summary>
        public static void ExecuteConfiguration_NewOrOverwriteDorverenFederationServices(SettingsBag settingsBag, IIsResetMode iisResetMode)
        {
            if (settingsBag != null)
            {
                settingsBag.ConfigurationMessage += Console.Log2Console;
            }

            WebSite iisWebSite = new WebSite(settingsBag.WebSiteName, settingsBag.WebSiteAdsiID);
            string virtualDirPath = string.Empty;
            // With a parent of "/App" and a directory "WS", the joined path "/App/WS" becomes
            // "App/WS" once the first character is removed.
            if (settingsBag.HasIfsParentApplication)
            {
                virtualDirPath = settingsBag.IfsParentApplication + "/" + settingsBag.VirutalDirectoryName;
                virtualDirPath = virtualDirPath.Substring(1);  // the iis implementation of delete virtualDir does not support first slash
            }
            else
            {
                virtualDirPath = settingsBag.VirutalDirectoryName;
            }

            if (WSConfiguration.DoesVirtualDirectoryExist(virtualDirPath, iisWebSite))
            {
                WSConfiguration.DeleteVirtualDirectory(virtualDirPath, iisWebSite);
            }

            // An account already recorded by ExpertEnvironment is reused with its stored name and
            // password. Otherwise an account named ASWS is created, and the bag's name and
            // password are set before the create call.
            if (ExpertEnvironment.IsLocalUserAlreadyDefined)
            {
                settingsBag.LocalUserName = ExpertEnvironment.GetAswsLocalUser();
                settingsBag.LocalUserPassword = ExpertEnvironment.GetAswsLocalUserPassword();
                settingsBag.LocalUserDescription = "Account used for running the Dorveren PM BSA Application Studio WebServices work process (EvroLix.WebHost.exe)";
            }
            else
            {

                // create / overwrite user
                settingsBag.LocalUserName = "ASWS";
                settingsBag.LocalUserPassword = "<LOCAL_USER_PASSWORD>";
                settingsBag.LocalUserDescription = "Account used for running the Dorveren PM BSA Application Studio WebServices work process (EvroLix.WebHost.exe)";


                User.CreateNewUser(settingsBag.LocalUserName, settingsBag.LocalUserPassword, "Account used for running the Dorveren PM BSA Application Studio WebServices work process (EvroLix.WebHost.exe)" );
            }

            // create / overwrite virtual dir
            ExpertEnvironment.RememberUserNameAndPasswordOrGroupName(settingsBag);
            WSConfiguration.ConfigureNew(settingsBag);
            ExpertEnvironment.ConfigureDCOM(settingsBag, iisResetMode);

            // Runs only in this variant, after DCOM, and adds the IIS user group to the host's
            // configuration from the same bag.
            ExpertEnvironment.EnsureIISUserGroupInW2wtshostConfig(settingsBag);
        }

        /// <summary>
        /// The overwrite sequence with a modal SSO dialog placed between the directory delete and
        /// the account handling.
        /// </summary>
        public static void ExecuteConfiguration_NewOrOverwriteDorveren(SettingsBag settingsBag, IIsResetMode iisResetMode)
        {
            if (settingsBag != null)
            {
                settingsBag.ConfigurationMessage += Console.Log2Console;
            }

            WebSite iisWebSite = new WebSite(settingsBag.WebSiteName, settingsBag.WebSiteAdsiID);
            if (WSConfiguration.DoesVirtualDirectoryExist(settingsBag.VirutalDirectoryName, iisWebSite))
            {
                WSConfiguration.DeleteVirtualDirectory(settingsBag.VirutalDirectoryName, iisWebSite);
            }

            // The dialog receives the same bag instance, so values set in it are the ones used by
            // the later steps.
            Forms.frmDorverenSSO dlg = new Forms.frmDorverenSSO();
            dlg.SettingsBag = settingsBag;
            DialogResult dr = dlg.ShowDialog();
            // Any result other than OK returns at once, so the account, ConfigureNew and DCOM
            // steps do not run, although the directory delete above has already happened.
            if (dr != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }
            
            if (ExpertEnvironment.IsLocalUserAlreadyDefined)
            {
                settingsBag.LocalUserName = ExpertEnvironment.GetAswsLocalUser();
                settingsBag.LocalUserPassword = ExpertEnvironment.GetAswsLocalUserPassword();
                settingsBag.LocalUserDescription = "Account used for running the Dorveren PM BSA Application Studio WebServices work process (EvroLix.WebHost.exe)";
            }
            else
            {

                // create / overwrite user
                settingsBag.LocalUserName = "ASWS";
                settingsBag.LocalUserPassword = "<LOCAL_USER_PASSWORD>";
                settingsBag.LocalUserDescription = "Account used for running the Dorveren PM BSA Application Studio WebServices work process (EvroLix.WebHost.exe)";


                User.CreateNewUser(settingsBag.LocalUserName, settingsBag.LocalUserPassword, "Account used for running the Dorveren PM BSA Application Studio WebServices work process (EvroLix.WebHost.exe)" );
            }

            // create / overwrite virtual dir
            ExpertEnvironment.RememberUserNameAndPasswordOrGroupName(settingsBag);

            WSConfiguration.ConfigureNew(settingsBag);
            ExpertEnvironment.ConfigureDCOM(settingsBag, iisResetMode);
        }

        /// <summary>
        /// Configures with no user input: it picks the first IIS site, the "WebServices" directory
        /// and the ASWS account, and clears any existing directory or account of those names
        /// beforehand.
        /// </summary>
        public static void ExecuteConfiguration_ConfigureAutomatically(IIsResetMode iisResetMode)
        {
            SettingsBag defaultSettingsBag = new SettingsBag();
            if (defaultSettingsBag != null)
            {
                defaultSettingsBag.ConfigurationMessage += Console.Log2Console;
            }

            List<WebSite> webSiteList = WSConfiguration.GetWebSites();
            // Throws with a resource message when IIS reports no web sites, before anything is
            // deleted.
            if (webSiteList.Count == 0)
            {
                throw new Exception(Resources.Strings.Msg_NoWebSiteInIIS);
            }

            // select first available web site.
            defaultSettingsBag.WebSiteAdsiID = webSiteList[0].AdsiID;
            // The site's Comment is stored as its name, next to its ADSI ID.
            defaultSettingsBag.WebSiteName = webSiteList[0].Comment;

            // select virtual dir name
            if (WSConfiguration.DoesVirtualDirectoryExist("WebServices", webSiteList[0]))
            {
                WSConfiguration.DeleteVirtualDirectory("WebServices", webSiteList[0]);
            }
            // The directory name is set after the delete, and it also forms the application pool
            // name further down.
            defaultSettingsBag.VirutalDirectoryName = "WebServices";

            // select user
            User user = new User("ASWS");
            // An existing ASWS account is deleted. The method itself does not create one; it only
            // saves the name and password through SaveLocalUser.
            if (user.DoesUserExist)
            {
                user.DeleteUser();
            }

            defaultSettingsBag.LocalUserName = "ASWS";
            defaultSettingsBag.LocalUserPassword = "<LOCAL_USER_PASSWORD>";
            defaultSettingsBag.LocalUserDescription = "Account used for running the Dorveren PM BSA Application Studio WebServices work process (EvroLix.WebHost.exe)";

            // Here the pool name is "WebServicesAppPool". The bag also gets anonymous
            // authentication, the path returned by GetAswsPath as the physical path, and the
            // virtual-directory flag.
            defaultSettingsBag.ApplicationPoolName = defaultSettingsBag.VirutalDirectoryName + "AppPool";
            defaultSettingsBag.AuthenticationType = AuthenticationType.Anonymous;
            defaultSettingsBag.PhysicalPath = ExpertEnvironment.GetAswsPath();
            defaultSettingsBag.UseVirutalDirectory = true;

            // The credentials are saved before ConfigureNew runs, following the same order as the
            // other overwrite paths.
            ExpertEnvironment.SaveLocalUser(defaultSettingsBag.LocalUserName, defaultSettingsBag.LocalUserPassword);
            WSConfiguration.ConfigureNew(defaultSettingsBag);
            ExpertEnvironment.ConfigureDCOM(defaultSettingsBag, iisResetMode);
        }

    }
}
