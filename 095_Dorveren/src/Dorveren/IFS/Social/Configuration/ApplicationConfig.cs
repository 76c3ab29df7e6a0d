/*
 * Switches the collaboration site's web.config between claims-based WS-Federation sign-in and
 * Windows sign-in, and registers the site with the service behind AppInfo.ifsClient.
 * AddADFSConfiguration first adds the federation module through the configuration API and saves.
 * It then reloads the same file as raw XML, edits appSettings, modules and the
 * microsoft.identityModel section, saves again, and last calls AddRelyingPartyEntry.
 * AddWindowsConfiguration removes the XML entries again. Both open the file through
 * AuthControl.currentCollaborationSite, so AuthControl.CheckIfCollaborationEngineExists must have
 * set that site first. Errors never reach the caller and show up only as message boxes and
 * output-window lines.
 */
namespace Dorveren.IFS.Social.Configuration
{
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.IO;
    using System.Net.NetworkInformation;
    using System.ServiceModel;
    using System.Text;
    using System.Web.Configuration;
    using System.Windows.Forms;
    using System.Xml;
    using IFS = TordeTix.Web;

    /// <summary>
    /// Static helpers with no state of their own; the site being edited always comes from
    /// AuthControl.currentCollaborationSite.
    /// </summary>
    public class ApplicationConfig
    {
        /// <summary>
        /// Return the binding config for STS service
        /// </summary>
        /// <returns></returns>
        public static WSHttpBinding GetWSBindingConfig()
        {
            // Every binding value is set in code rather than read from app.config, so a client can
            // be built from this binding and an EndpointAddress alone.
            var binding = new WSHttpBinding();

            // Open, close and send each get 30 seconds; ReceiveTimeout, at 10 minutes, is the only
            // longer value.
            binding.CloseTimeout = new TimeSpan(0, 0, 30);
            binding.OpenTimeout = new TimeSpan(0, 0, 30);
            binding.ReceiveTimeout = new TimeSpan(0, 10, 0);
            binding.SendTimeout = new TimeSpan(0, 0, 30);
            binding.BypassProxyOnLocal = false;
            binding.TransactionFlow = false;
            binding.HostNameComparisonMode = HostNameComparisonMode.StrongWildcard;
            // The pool is eight times the largest accepted message: 64 * 1024 * 8 = 524288 bytes
            // against a 65536-byte message limit. WCF rejects a reply larger than 65536 bytes with
            // a quota error, for example a long certificate or IDP XML string.
            binding.MaxBufferPoolSize = 64 * 1024 * 8;
            binding.MaxReceivedMessageSize = 64 * 1024;
            binding.MessageEncoding = WSMessageEncoding.Text;
            binding.TextEncoding = System.Text.Encoding.UTF8;
            binding.UseDefaultWebProxy = true;
            binding.AllowCookies = false;
            // Security is off at both message and transport level, so this binding only talks to a
            // service endpoint that is also exposed with SecurityMode.None.
            var security = binding.Security;
            security.Mode = SecurityMode.None;
            security.Transport.ClientCredentialType = HttpClientCredentialType.None;
            security.Transport.ProxyCredentialType = HttpProxyCredentialType.None;
            return binding;
        }

        /// <summary>
        /// Add ADFS Configuration
        /// </summary>
        /// <param name="appInfo"></param>
        /// <param name="form"></param>
        public static void AddADFSConfiguration(AppInfo appInfo, MainForm form)
        {
            var backupExtn = Guid.NewGuid().ToString();
            string webConfigPath = string.Empty;

            // Every exception below is caught and reported, so the method never throws. A failure
            // after the first Save still leaves the httpModules entry written, and a failure after
            // the XML save leaves web.config switched to federation.
            try
            {
                // Read new file path from collaboration site
                Configuration webConfig = WebConfigurationManager.OpenWebConfiguration("/", AuthControl.currentCollaborationSite.Name, null, Environment.MachineName);

                // The new section object is replaced at once by GetSection's result. The as-cast
                // gives null when the section is missing or has another type, and then nothing is
                // changed, nothing is saved and no message appears.
                var microsoftIDModel = new Microsoft.IdentityModel.Configuration.MicrosoftIdentityModelSection();
                microsoftIDModel = webConfig.GetSection("microsoft.identityModel")
                    as Microsoft.IdentityModel.Configuration.MicrosoftIdentityModelSection;
                if (microsoftIDModel != null)
                {
                    webConfigPath = webConfig.FilePath;
                    form.AddToOutputWindow("Modifying the web.config file...");

                    // The classic-pipeline entry goes into system.web/httpModules through the
                    // configuration API. The integrated-pipeline entry under
                    // system.webServer/modules is added further down through raw XML. A missing
                    // httpModules section makes httpModulesSection null, and the Add call then
                    // ends in the general catch.
                    var httpModulesSection = webConfig.GetSection("system.web/httpModules")
                        as HttpModulesSection;
                    var httpModuleAction = new HttpModuleAction("WSFederationAuthenticationModule",
                        "Microsoft.IdentityModel.Web.WSFederationAuthenticationModule, Microsoft.IdentityModel, Version=3.5.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35");
                    httpModulesSection.Modules.Add(httpModuleAction);

                    // Save the modified config file
                    webConfig.Save(ConfigurationSaveMode.Modified);

                    // Get the Configuration XML from ConfigurationSection (Alternatively read from the file)
                    var configSectionXML = microsoftIDModel.SectionInformation.GetRawXml();

                    // Open the web.config XML
                    XmlDocument confXmlDoc = new XmlDocument();
                    // The file is loaded only after Save, so the XmlDocument already holds the
                    // httpModules entry just written, and the later XML save keeps it instead of
                    // dropping it.
                    confXmlDoc.Load(webConfigPath);

                    // Add the IFS URL to appSettings.
            XmlNode appSettingsNode = confXmlDoc.SelectSingleNode("/configuration/appSettings");
                    // An IFSUrl entry is appended whenever appSettings exists, with no check for
                    // an earlier one, so each run adds one more; AuthControl.GetIFSUrlIfAvailable
                    // returns the first. With no appSettings element, nothing is written for the
                    // URL.
                    if (appSettingsNode != null)
                    {
                        // addElement reads only the first dictionary of this list, so one
                        // dictionary carries every attribute of the element.
                        List<Dictionary<string, string>> attributes = new List<Dictionary<string, string>>();
                        Dictionary<string, string> attribute = new Dictionary<string, string>();
                        attribute.Add("key", "IFSUrl");
                        attribute.Add("value", appInfo.ifsUrl);
                        attributes.Add(attribute);
                        // The node has to be created by confXmlDoc itself, because AppendChild
                        // only accepts nodes owned by the same document.
                        XmlNode newItemNode = addElement("add", attributes, confXmlDoc);
                        appSettingsNode.AppendChild(newItemNode);
                    }

                    // Add the WSFederation Authentication Module
                    XmlNode modulesNode = confXmlDoc.SelectSingleNode("/configuration/system.webServer/modules");
                    // The manager declares no prefixes, and the unprefixed XPath below matches
                    // only elements that are in no namespace.
                    XmlNamespaceManager ns = new XmlNamespaceManager(confXmlDoc.NameTable);
                    // Check if preconfigured to avoid double configuration
                    XmlNode wfItemNode = modulesNode == null ? null : modulesNode.SelectSingleNode("add[@name='WSFederationAuthenticationModule']", ns);
                    // When system.webServer/modules is missing, no entry is added at all. When an
                    // entry with this name already exists it is kept as is, so reruns add nothing
                    // here.
                    if (modulesNode != null && wfItemNode == null)
                    {
                        List<Dictionary<string, string>> attributes = new List<Dictionary<string, string>>();
                        Dictionary<string, string> attribute = new Dictionary<string, string>();
                        attribute.Add("name", "WSFederationAuthenticationModule");
                        attribute.Add("type",
                            "Microsoft.IdentityModel.Web.WSFederationAuthenticationModule, Microsoft.IdentityModel, Version=3.5.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35");
                        // With managedHandler, IIS runs the module only for requests that managed
                        // code handles in the integrated pipeline.
                        attribute.Add("preCondition", "managedHandler");
                        attributes.Add(attribute);
                        wfItemNode = addElement("add", attributes, confXmlDoc);
                        modulesNode.AppendChild(wfItemNode);
                    }

                    // Add Config Section
                    var nodes = confXmlDoc.GetElementsByTagName("microsoft.identityModel");
                    XmlNode modelNode = null;
                    // GetElementsByTagName searches the whole document, so an existing
                    // microsoft.identityModel element anywhere is reused. Only when there is none
                    // is a new one appended as the last child of the first configuration element.
                    if (nodes.Count == 0)
                    {
                        var configNodes = confXmlDoc.GetElementsByTagName("configuration");
                        // In a file without a configuration element this is null, and the
                        // AppendChild below throws into the general catch.
                        var configNode = configNodes[0];

                        modelNode = addElement("microsoft.identityModel", null, confXmlDoc);
                        configNode.AppendChild(modelNode);
                    }
                    else
                    {
                        modelNode = nodes[0];
                    }

                    var childNodes = modelNode.ChildNodes;
                    XmlNode serviceNode = null;
                    // The first child is taken as the service element whatever its name. An empty
                    // section gets a new service element.
                    if (childNodes.Count == 0)
                    {
                        serviceNode = addElement("service", null, confXmlDoc);
                        modelNode.AppendChild(serviceNode);
                    }
                    else
                    {
                        serviceNode = childNodes[0];
                    }

                    // RemoveAll clears the service element's attributes and children. Each rerun
                    // therefore rebuilds audienceUris, federatedAuthentication, issuerNameRegistry
                    // and certificateValidation from the current AppInfo rather than adding
                    // duplicates.
                    serviceNode.RemoveAll();

                    var audienceURINode = (XmlNode)null;
                    audienceURINode = addElement("audienceUris", null, confXmlDoc);
                    serviceNode.AppendChild(audienceURINode);

                    var attribs = new List<Dictionary<string, string>>();
                    var att = new Dictionary<string, string>();
                    // The realm, for example urn:srv.corp_443:collaboration as built in
                    // AuthControl, is the single audience URI written here.
                    att.Add("value", appInfo.realm);
                    attribs.Add(att);
                    var realmNode = addElement("add", attribs, confXmlDoc);
                    audienceURINode.AppendChild(realmNode);

                    var federatedAuthenticationNode = addElement("federatedAuthentication", null, confXmlDoc);
                    serviceNode.AppendChild(federatedAuthenticationNode);

                    var wsFederationAttribs = new List<Dictionary<string, string>>();
                    var wsFederatonAtt = new Dictionary<string, string>();
                    // true.ToString() writes the string "True", for both passiveRedirectEnabled
                    // and requireHttps.
                    wsFederatonAtt.Add("passiveRedirectEnabled", true.ToString());
                    // The same Issuer string is also written as the name of the trusted issuer
                    // further down, and realm matches the audience URI above.
                    wsFederatonAtt.Add("issuer", appInfo.Issuer);
                    wsFederatonAtt.Add("realm", appInfo.realm);
                    wsFederatonAtt.Add("requireHttps", true.ToString());
                    wsFederationAttribs.Add(wsFederatonAtt);

                    var wsFederationNode = addElement("wsFederation", wsFederationAttribs, confXmlDoc);

                    var attribsCookieHandlerNode = new List<Dictionary<string, string>>();
                    var attCookieHanderNode = new Dictionary<string, string>();

                    // The session cookie gets a fixed name, and requireSsl True means it only
                    // travels over HTTPS, in line with the https binding AuthControl requires.
                    attCookieHanderNode.Add("name", "Dorveren.CollaborationEngine.STS");
                    attCookieHanderNode.Add("requireSsl", true.ToString());
                    attribsCookieHandlerNode.Add(attCookieHanderNode);
                    wsFederationAttribs.Add(wsFederatonAtt);

                    var cookieHandlerNode = addElement("cookieHandler", attribsCookieHandlerNode, confXmlDoc);

                    // wsFederation is placed before cookieHandler. Both elements were built
                    // unattached and join the document only here.
                    federatedAuthenticationNode.AppendChild(wsFederationNode);
                    federatedAuthenticationNode.AppendChild(cookieHandlerNode);

                    var attribsIssuerNameNode = new List<Dictionary<string, string>>();
                    var attIssuerNameRegNode = new Dictionary<string, string>();
                    attIssuerNameRegNode.Add("type",
                        "Microsoft.IdentityModel.Tokens.ConfigurationBasedIssuerNameRegistry, Microsoft.IdentityModel, Version=3.5.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35");
                    attribsIssuerNameNode.Add(attIssuerNameRegNode);
                    // ConfigurationBasedIssuerNameRegistry takes its issuers from the
                    // trustedIssuers child built next, where each one is listed by certificate
                    // thumbprint and name.
                    var issuerNameRegnode = addElement("issuerNameRegistry", attribsIssuerNameNode, confXmlDoc);
                    serviceNode.AppendChild(issuerNameRegnode);

                    var trustedIssuersNode = addElement("trustedIssuers", null, confXmlDoc);
                    issuerNameRegnode.AppendChild(trustedIssuersNode);

                    var attribsTrustedIssuerNode = new List<Dictionary<string, string>>();
                    var attTrustedIssuerNode = new Dictionary<string, string>();
                    // Thumbprint and Issuer come from AppInfo unchanged; a null value here makes
                    // the attribute empty.
                    attTrustedIssuerNode.Add("thumbprint", appInfo.Thumbprint);
                    attTrustedIssuerNode.Add("name", appInfo.Issuer);
                    attribsTrustedIssuerNode.Add(attTrustedIssuerNode);
                    var addnode = addElement("add", attribsTrustedIssuerNode, confXmlDoc);
                    trustedIssuersNode.AppendChild(addnode);
                    var attribsCertValidationNode = new List<Dictionary<string, string>>();
                    var attCertValidationNode = new Dictionary<string, string>();
                    attCertValidationNode.Add("certificateValidationMode", "None");
                    attribsCertValidationNode.Add(attCertValidationNode);

                    var certValidationNode = addElement("certificateValidation", attribsCertValidationNode, confXmlDoc);
                    serviceNode.AppendChild(certValidationNode);

                    // This single save writes all the XML edits at once. The relying party is
                    // registered only after it, so a service failure leaves the file already
                    // changed and shows up through the FaultException catch.
                    confXmlDoc.Save(webConfigPath);

                    form.AddToOutputWindow("Done\n");
                    form.AddToOutputWindow("Add the Application to Dorveren Federation Services....");
                    AddRelyingPartyEntry(appInfo);
                    form.AddToOutputWindow("Done\n");
                    form.AddToOutputWindow("Your web application has been configured as a claims based application.You may close the application.");

                    // File.Delete does not throw when the named file does not exist.
                    File.Delete(webConfigPath + "." + backupExtn);
                    var msg = "Dorveren Social configuration changes has been successfully completed. Please activate the application in IFS before using it.";
                    var caption = "Dorveren IFS Social Configuration";
                    var buttons = MessageBoxButtons.OK;
                    MessageBox.Show(msg, caption, buttons);
                }
            }
            catch (System.ServiceModel.FaultException ex)
            {
                // Faults returned by the service call end up here, and its message is shown
                // together with a pointer to the administrator.
                var reason = ex.Code.ToString();
                var Errormsg = ex.Message + "\nPlease contact your administrator.";
                var caption = "Dorveren IFS Social Configuration";
                var buttons = MessageBoxButtons.OK;
                MessageBox.Show(Errormsg, caption, buttons);
                form.AddToOutputWindow("Error:" + Errormsg + "\n");
            }
            catch (Exception exception)
            {
                // Any other failure, such as a missing configuration element or an XML load error,
                // shows only its message.
                var Errormsg = exception.Message;
                var caption = "Dorveren IFS Social Configuration";
                var buttons = MessageBoxButtons.OK;
                MessageBox.Show(Errormsg, caption, buttons);
                form.AddToOutputWindow("Error:" + exception.Message + "\n");
            }
        }

        /// <summary>
        /// Add only the windows configuration entries
        /// </summary>
        /// <param name="appInfo"></param>
        /// <param name="form"></param>
        public static void AddWindowsConfiguration(AppInfo appInfo, MainForm form)
        {
            var backupExtn = Guid.NewGuid().ToString();
            string webConfigPath = string.Empty;

            // This works on raw XML alone, and each removal is skipped when its target is missing,
            // so running it again changes nothing more.
            try
            {
                // Read new file path from collaboration site
                Configuration webConfig = WebConfigurationManager.OpenWebConfiguration("/", AuthControl.currentCollaborationSite.Name, null, Environment.MachineName);

                webConfigPath = webConfig.FilePath;
                form.AddToOutputWindow("Modifying the web.config file...");

                // Open the web.config XML
                XmlDocument confXmlDoc = new XmlDocument();
                webConfigPath = webConfig.FilePath;
                confXmlDoc.Load(webConfigPath);

                // Only the first microsoft.identityModel element is removed. If it is not a direct
                // child of the root, RemoveChild throws and the file stays unsaved.
                var microsoftIDModel = confXmlDoc.GetElementsByTagName("microsoft.identityModel");
                if (microsoftIDModel.Count > 0)
                {
                    confXmlDoc.SelectSingleNode("configuration").RemoveChild(microsoftIDModel[0]);
                }

                // Removes the integrated-pipeline entry that AddADFSConfiguration adds; only the
                // first entry with this name is removed.
                XmlNode modulesNode1 = confXmlDoc.SelectSingleNode("/configuration/system.webServer/modules");
                if (modulesNode1 != null)
                {
                    XmlNamespaceManager ns = new XmlNamespaceManager(confXmlDoc.NameTable);
                    // Remove the module if it is configured
                    XmlNode wfItemNode = modulesNode1.SelectSingleNode("add[@name='WSFederationAuthenticationModule']", ns);
                    if (wfItemNode != null)
                    {
                        modulesNode1.RemoveChild(wfItemNode);
                    }
                }

                // Removes the classic-pipeline entry that AddADFSConfiguration wrote through the
                // configuration API, again only the first match.
                XmlNode httpModulesNode2 = confXmlDoc.SelectSingleNode("/configuration/system.web/httpModules");
                if (httpModulesNode2 != null)
                {
                    XmlNamespaceManager ns2 = new XmlNamespaceManager(confXmlDoc.NameTable);
                    // Remove the module if it is configured
                    XmlNode httpItemNode = httpModulesNode2.SelectSingleNode(
                        "add[@name='WSFederationAuthenticationModule']", ns2);
                    if (httpItemNode != null)
                    {
                        httpModulesNode2.RemoveChild(httpItemNode);
                    }
                }

                // Nothing is written before this one save, so an earlier exception leaves
                // web.config unchanged. The IFSUrl appSettings entry is kept, so
                // GetIFSUrlIfAvailable still finds it afterwards.
                confXmlDoc.Save(webConfigPath);
                form.AddToOutputWindow("Done");

                form.AddToOutputWindow(
                    "Your application has been modified to use Windows Authentication. You may close the application now.");

                var msg = "Dorveren Social configuration changes has been successfully completed.";
                var caption = "Dorveren IFS Social Configuration";
                var buttons = MessageBoxButtons.OK;
                MessageBox.Show(msg, caption, buttons);
            }
            catch (Exception exception)
            {
                var Errormsg = exception.Message;
                var caption = "Dorveren IFS Social Configuration";
                var buttons = MessageBoxButtons.OK;
                MessageBox.Show(Errormsg, caption, buttons);
                form.AddToOutputWindow("Error:" + exception.Message + "\n");
            }
        }

        /// <summary>
        /// Add this collaboration application as relying party in IFS
        /// </summary>
        /// <param name="appInfo"></param>
        private static void AddRelyingPartyEntry(AppInfo appInfo)
        {
            // Without a client, registration is skipped silently, and AddADFSConfiguration still
            // reports success.
            if (appInfo.ifsClient != null)
            {
                IFS.ServiceModels.Application application = new IFS.ServiceModels.Application();

                // COLLABORATIONENGINE is used when the service lists it, and COMPANION otherwise.
                // A null array from the service throws in the foreach.
                var appTypes = appInfo.ifsClient.GetApplicationTypes();
                var isAppTypeAvailable = false;
                foreach (var appType in appTypes)
                {
                    if (appType == "COLLABORATIONENGINE")
                    {
                        application.ApplicationType = "COLLABORATIONENGINE";
                        isAppTypeAvailable = true;
                        break;
                    }
                }

                if (!isAppTypeAvailable)
                {
                    application.ApplicationType = "COMPANION";
                }

                // Identifier, description and name all take the realm. Reruns for the same host,
                // domain and port therefore send the same identifier to AddOrReplaceApplication.
                application.RelyingPartyIdentifier = appInfo.realm;
                application.Description = appInfo.realm;
                // Pending matches the success message, which asks the user to activate the
                // application afterwards.
                application.Status = IFS.ApplicationStatusEnum.Pending;
                application.URL = appInfo.HostName + ":" + appInfo.Port + "/";
                application.Name = appInfo.realm;

                appInfo.ifsClient.AddOrReplaceApplication(application);
            }
        }

        /// <summary>
        /// Add an XML node with the given details
        /// </summary>
        /// <param name="name"></param>
        /// <param name="nodeData"></param>
        /// <returns></returns>
        static XmlNode addElement(string name, List<Dictionary<string, string>> nodeData, XmlDocument doc)
        {
            // Returns an element that belongs to doc but is not yet attached. A null nodeData
            // gives a bare element. Otherwise only nodeData[0] is read and further dictionaries
            // are ignored, while an empty list throws ArgumentOutOfRangeException.
            XmlElement retValue = doc.CreateElement(name);

            if (nodeData != null)
            {
                var attributeMap = nodeData[0];

                foreach (string key in attributeMap.Keys)
                {
                    // Each key is used as the attribute name, so a key that is not a valid XML
                    // name throws.
                    var attrib = doc.CreateAttribute(key);
                    attrib.Value = attributeMap[key];
                    retValue.Attributes.Append(attrib);
                }
            }

            return retValue;
        }

        /// <summary>
        /// Write this section to a file
        /// </summary>
        /// <param name="section"></param>
        public static void WriteConfigSection(string section)
        {
            // Do not save section
        }

        /// <summary>
        /// Backup the existing web.config file.
        /// </summary>
        /// <param name="s"></param>
        public static void BackupWebConfig(Microsoft.Web.Administration.Site s)
        {
            // Do nothing since we are going ot add w/o disruption.
        }

        /// <summary>
        /// Restore the web.config file from a backup if a backup exists.
        /// </summary>
        /// <param name="s"></param>
        public static void RestoreWebConfig(Microsoft.Web.Administration.Site s)
        {
            // Do nothing since we are going ot add w/o disruption.
        }
    }
}
