/*
 * Finds the collaboration site in local IIS and reads the facts that the configuration step needs
 * from it. CheckIfCollaborationEngineExists must run first, because it stores the site in the
 * static currentCollaborationSite, which the other methods here and ApplicationConfig read. While
 * that field is null, GetCollaborationSiteInfo returns null, GetAuthenticationMode returns Windows
 * and GetIFSUrlIfAvailable returns an empty string. GetCollaborationSiteInfo builds the realm and
 * host name from the machine's DNS names and the site's https binding, and asks
 * GetAuthenticationMode whether the site already uses the identity model section.
 */
namespace Dorveren.IFS.Social.Configuration
{
    using System;
    using System.Configuration;
    using System.Net;
    using System.Net.NetworkInformation;
    using System.Windows.Forms;
    using System.Xml;
    using Microsoft.Web.Administration;
    using System.Security.Cryptography.X509Certificates;
    using System.Web.Configuration;

    public class AuthControl
    {
        /// <summary>
        /// Written by CheckIfCollaborationEngineExists and read by every other method here and by
        /// ApplicationConfig.
        /// </summary>
        public static Site currentCollaborationSite;

        /// <summary>
        /// Checks to see if collaboration engine exists
        /// </summary>
        /// <returns></returns>
        public static bool CheckIfCollaborationEngineExists()
        {
            var retValue = false;
            ServerManager serverManager = new ServerManager();
            foreach (var site in serverManager.Sites)
            {
                // The IIS name is lowercased before the comparison, so any casing of the constant
                // matches. The loop does not break, so with several matches the last one wins.
                if (site.Name.ToLower() == Constants.CollaborationSiteName)
                {
                    currentCollaborationSite = site;
                    retValue = true;
                }
            }

            if (!retValue)
            {
                var msg = "Error:Dorveren Social Site was not found. Please make sure that you are running this tool as a administrator.";
                var caption = "Dorveren IFS Social Configuration";
                var buttons = MessageBoxButtons.YesNo;
                MessageBox.Show(msg, caption, buttons);
            }

            return retValue;
        }

        /// <summary>
        /// Returns AppInfo object of collaboration site
        /// </summary>
        /// <returns></returns>
        public static AppInfo GetCollaborationSiteInfo()
        {
            // Returns null when no site has been found. If an error occurs after creation, the
            // partly filled AppInfo is still returned after the message box, so with no https
            // binding the caller sees Port 0.
            AppInfo appInfo = null;
            try
            {
                if (currentCollaborationSite != null)
                {
                    appInfo = new AppInfo();

                    var domainName = IPGlobalProperties.GetIPGlobalProperties().DomainName;
                    var hostName = Dns.GetHostName();


                    var bindings = currentCollaborationSite.Bindings;
                    // Every https binding overwrites Port, Protocol and AuthType, so the last
                    // https binding listed is used; other protocols are ignored.
                    foreach (var binding in bindings)
                    {
                        // read only https type - this will have the certicate
                        if (binding.Protocol.ToLower() == "https")
                        {
                            appInfo.Port = binding.EndPoint.Port;
                            appInfo.Protocol = binding.Protocol.ToLower();

                            var authType = GetAuthenticationMode();
                            appInfo.AuthType = authType;
                        }
                    }

                    appInfo.realm = "urn:" + hostName + "." + domainName + "_" + appInfo.Port + ":collaboration";
                    appInfo.HostName = appInfo.Protocol + "://" + hostName + "." + domainName;

                    if (appInfo.Port == 0)
                    {
                        throw new Exception(
                            "Dorveren Social Web Application does not include a https binding. Please add the bindings in IIS before running this tool");
                    }
                }
            }
            catch (Exception ex)
            {
                var Errormsg = "Error:" + ex.Message;
                var caption = "Dorveren IFS Social Configuration";
                var buttons = MessageBoxButtons.OK;
                MessageBox.Show(Errormsg, caption, buttons);
            }

            return appInfo;
        }

        /// <summary>
        /// // Return the authentication mode (Windows or ADFS). 
        /// </summary>
        /// <returns></returns>
        public static string GetAuthenticationMode()
        {
            // Windows is the result unless a configured microsoft.identityModel section is found;
            // that includes the case where no site is set.
            var retValue = "Windows";

            if (currentCollaborationSite != null)
            {
                try
                {
                    // The IIS view of system.web/authentication is read first. The same site's
                    // web.config is then opened through the .NET configuration API to look for the
                    // identity section.
                    var authType = currentCollaborationSite.GetWebConfiguration().GetSection("system.web/authentication");

                    // Read new file path from site
                    System.Configuration.Configuration config = WebConfigurationManager.OpenWebConfiguration("/", currentCollaborationSite.Name, null, Environment.MachineName);

                    var microsoftIDModel = config.GetSection("microsoft.identityModel")
                        as Microsoft.IdentityModel.Configuration.MicrosoftIdentityModelSection;
                    
                    // When the section is present and configured, the mode attribute is never
                    // read.
                    if (microsoftIDModel != null && microsoftIDModel.IsConfigured)
                    {
                        retValue = "ADFS";
                    }
                    else if(Convert.ToInt32(System.Web.Configuration.AuthenticationMode.Windows) == (Int32)authType.Attributes["mode"].Value)
                    {
                        retValue = "Windows";
                    }
                }
                catch (Exception exc)
                {
                    // Any failure, for example a missing mode attribute, is rethrown with the
                    // message and stack trace in one text. GetCollaborationSiteInfo catches it and
                    // shows it in a message box.
                    throw new Exception("Error occurred while determining authentication scheme used by Dorveren Social. " + exc.Message + "\n" + exc.StackTrace);
                }
            }

            return retValue;
        }
        
        /// <summary>
        /// Get the IFS Url from the web.config if available
        /// </summary>
        /// <returns></returns>
        internal static string GetIFSUrlIfAvailable()
        {
            // Reads back the IFSUrl value that AddADFSConfiguration appends. When there are
            // several entries, the first in document order is returned.
            var url = string.Empty;
            try
            {
                // A null currentCollaborationSite throws here and, like a missing file or a
                // missing value attribute, ends in the catch with an empty result.
                var config = WebConfigurationManager.OpenWebConfiguration("/", currentCollaborationSite.Name, null, Environment.MachineName);

                var webConfigPath = config.FilePath;
                XmlDocument confXmlDoc = new XmlDocument();
                confXmlDoc.Load(webConfigPath);

                // Read the IFS URL from appSettings.
                XmlNode appSettingsNode = confXmlDoc.SelectSingleNode("/configuration/appSettings");
                if (appSettingsNode != null)
                {
                    XmlNamespaceManager ns = new XmlNamespaceManager(confXmlDoc.NameTable);
                    XmlNode wfItemNode = appSettingsNode.SelectSingleNode("add[@key='IFSUrl']", ns);
                    if (wfItemNode != null)
                    {
                        url = wfItemNode.Attributes["value"].Value;
                    }
                }
            }
            catch (Exception)
            {
                // fail silently. Do not expect the site to be overwritten.
                url = string.Empty;
            }

            return url;
        }
    }
}
