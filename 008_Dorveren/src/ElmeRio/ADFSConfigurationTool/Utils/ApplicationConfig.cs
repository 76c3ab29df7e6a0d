/*
 * Keeps a table of token issuer names and endpoint URLs in an XML file under the SharePoint setup
 * path, and builds the WCF WSHttpBinding settings the tool uses. The three file methods each
 * rebuild the same path from the constants, share no state, and do nothing (or return an empty
 * dictionary) when the layouts folder is missing. ReadConfigFile turns the IFSEndPoint elements
 * into a dictionary. AddTokenIssuerConfig appends one element, creating the folder, file and root
 * element when needed. DeleteTokenIssuerConfig removes matching elements and rewrites the file.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using System.ServiceModel;
using System.Xml;
using Microsoft.SharePoint.Utilities;
using System.IO;
using System.Text;

namespace Dorveren.ElmeRio.ADFSConfigurationTool.Utils
{
    /// <summary>
    /// This class is used to create application configuration values
    /// </summary>
    public class ApplicationConfig
    {
        /// <summary>
        /// Path to user customizable folder
        /// </summary>
        private const string COMPANION_RELATIVE_PATH = "/TEMPLATE/LAYOUTS/Dorveren.ElmeRio";

        /// <summary>
        /// Path to config file relative to the User Configurable folder
        /// </summary>
        private const string TI_RELATIVE_CONFIG_PATH = "/config/";

        /// <summary>
        /// XML Config File Name
        /// </summary>
        private const string TI_CONFIG_FILE_NAME = "adfs_ti.config";

        /// <summary>
        /// XML Root Element Name
        /// </summary>
        private const string XML_ROOT_NODE = "TokenIssuerConfig";

        /// <summary>
        /// XML Endpoint Node Name
        /// </summary>
        private const string ENDPOINT_NODE = "IFSEndPoint";

        /// <summary>
        /// Contains the name of the token issuer a new end point should be associated with
        /// </summary>
        private const string ENDPOINT_TOKENISSUER_ATTR = "TokenIssuerName";

        /// <summary>
        /// Creates a new instance of the WSHttp Inding configuration required by the tool. 
        /// Be sure to change any configuration here if you change the web service configuration
        /// from the  set_binding.config file contained in the Auto Build Tool.
        /// </summary>
        /// <returns></returns>
        public static WSHttpBinding GetWSBindingConfig()
        {
            // Close, open and send time out after 30 seconds and receive after 10 minutes;
            // incoming messages are capped at 65536 bytes; SecurityMode.None means the binding
            // adds neither transport nor message security.
            return new WSHttpBinding
            {
                CloseTimeout = new TimeSpan(0, 0, 30),
                OpenTimeout = new TimeSpan(0, 0, 30),
                ReceiveTimeout = new TimeSpan(0, 10, 0),
                SendTimeout = new TimeSpan(0, 0, 30),
                BypassProxyOnLocal = false,
                TransactionFlow = false,
                HostNameComparisonMode = HostNameComparisonMode.StrongWildcard,
                MaxBufferPoolSize = 524288,
                MaxReceivedMessageSize = 65536,
                MessageEncoding = WSMessageEncoding.Text,
                TextEncoding = System.Text.Encoding.UTF8,
                UseDefaultWebProxy = true,
                AllowCookies = false,
                Security =
                {
                    Mode = SecurityMode.None,
                    Transport =
                    {
                        ClientCredentialType = HttpClientCredentialType.None,
                        ProxyCredentialType = HttpProxyCredentialType.None
                    }
                }
            };
        }
        
        /// <summary>
        /// Returns a Dictionary containing all the Token Issuers and their corresponding End Point values that exist
        /// on the current FarmNode
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, string> ReadConfigFile()
        {
            // Keys are trimmed issuer names; when two elements trim to the same name, the first
            // one in document order wins.
            Dictionary<string, string> tmpTokenIssuers = new Dictionary<string, string>();
            string generalTemplatePath = SPUtility.GetGenericSetupPath(COMPANION_RELATIVE_PATH);
            // A missing layouts folder returns the empty dictionary.
            if (Directory.Exists(generalTemplatePath))
            {
                // Example: "<setup path>/TEMPLATE/LAYOUTS/Dorveren.ElmeRio" + "/config/" +
                // "adfs_ti.config".
                string xmlConfigFilePath = generalTemplatePath + TI_RELATIVE_CONFIG_PATH + TI_CONFIG_FILE_NAME;
                // A missing file also returns the empty dictionary.
                if (File.Exists(xmlConfigFilePath))
                {
                    XmlDocument doc = new XmlDocument();
                    XmlTextReader reader = new XmlTextReader(xmlConfigFilePath);
                    reader.WhitespaceHandling = WhitespaceHandling.None;
                    // With no resolver, DTDs and external entities referenced by the file are not
                    // fetched.
                    reader.XmlResolver = null;

                    // Moves the reader to the root element 
                    reader.Read();
                    doc.Load(reader);
                    reader.Close();

                    // Matches IFSEndPoint elements at any depth, not only direct children of the
                    // root.
                    XmlNodeList endPointList = doc.GetElementsByTagName(ENDPOINT_NODE);
                    foreach (XmlNode item in endPointList)
                    {
                        // An IFSEndPoint without a TokenIssuerName attribute throws a
                        // NullReferenceException here, which reaches the caller.
                        String tmpTokenIssuerName = item.Attributes.GetNamedItem(ENDPOINT_TOKENISSUER_ATTR).Value;
                        // The endpoint text is stored as written, without trimming.
                        String tmpEndPoint = item.InnerText;
                        // Example: elements named " A " and "A" both give key "A"; only the first
                        // is added.
                        if (!tmpTokenIssuers.ContainsKey(tmpTokenIssuerName.Trim()))
                        {
                            tmpTokenIssuers.Add(tmpTokenIssuerName.Trim(), tmpEndPoint);
                        }
                    }
                }
            }
            return tmpTokenIssuers;
        }

        /// <summary>
        /// Removes token issuer info from config file
        /// </summary>
		/// <param name="tokenIssuerName"></param>
        public static void DeleteTokenIssuerConfig(string tokenIssuerName)
        {
            string generalTemplatePath = SPUtility.GetGenericSetupPath(COMPANION_RELATIVE_PATH);
            if (Directory.Exists(generalTemplatePath))
            {
                string configPath = generalTemplatePath+TI_RELATIVE_CONFIG_PATH;
                string xmlConfigFilePath = configPath + TI_CONFIG_FILE_NAME;
                XmlDocument doc = new XmlDocument();

                XmlReaderSettings settings = new XmlReaderSettings();
                XmlReader result = null;

                XmlNodeList nodeList = null;
                bool isNewFile = false;
                // Closing the reader then also closes the file, so the writer below can reopen the
                // same path.
                settings.CloseInput = true;
                
                // Any load failure, whether a missing file or malformed XML, sets isNewFile, and
                // then nothing is written.
                try
                {
                    result = XmlReader.Create(xmlConfigFilePath, settings);
                    doc.Load(result);
                }
                catch
                {
                    isNewFile = true;
                }
                // The reader is null when XmlReader.Create itself threw.
                if (result != null)
                {
                    result.Close();
                }
                if (!isNewFile)
                {
                    // The file is left untouched unless exactly one TokenIssuerConfig element
                    // exists.
                    nodeList = doc.GetElementsByTagName(XML_ROOT_NODE);
                    if (nodeList.Count == 1)
                    {
                        XmlNode rootNode = nodeList.Item(0);
                        if (rootNode.HasChildNodes)
                        {
                            // Works on a copy because RemoveChild changes the live ChildNodes
                            // collection during the loop.
                            List<XmlNode> endPointNodeList = new List<XmlNode>(rootNode.ChildNodes.Cast<XmlNode>());
                            foreach (XmlNode endPointNode in endPointNodeList)
                            {
                                // Every child of the root must be an element with a
                                // TokenIssuerName attribute, or this line throws.
                                String tmpTokenIssuerName = endPointNode.Attributes.GetNamedItem(ENDPOINT_TOKENISSUER_ATTR).Value;

                                if (!string.IsNullOrEmpty(tmpTokenIssuerName))
                                {
                                    // Exact, case-sensitive match without trimming, unlike the
                                    // trimmed keys of ReadConfigFile; every matching element is
                                    // removed.
                                    if (tmpTokenIssuerName.Equals(tokenIssuerName))
                                    {
                                        rootNode.RemoveChild(endPointNode);
                                    }
                                }
                            }
                        }
						// The file is rewritten even when nothing matched, using default writer
						// settings without indentation.
						using (XmlWriter writer = XmlWriter.Create(xmlConfigFilePath))
						{      
							doc.Save(writer);
							writer.Close ();
						}
                    }
                }
            }
        }

        /// <summary>
        /// Adds a new token issuer and end point to the user configurabel file
        /// </summary>
        /// <param name="tokenIssuerName"></param>
        /// <param name="ifsUrl"></param>
        public static void AddTokenIssuerConfig(string tokenIssuerName, string ifsUrl)
        {
            string generalTemplatePath = SPUtility.GetGenericSetupPath(COMPANION_RELATIVE_PATH);
            if (Directory.Exists(generalTemplatePath))
            {
                string configPath = generalTemplatePath + TI_RELATIVE_CONFIG_PATH;
                
                // The config folder is created if absent, so only the layouts folder has to exist
                // beforehand.
                if (!Directory.Exists(configPath))
                {
                    Directory.CreateDirectory(configPath);
                }

                string xmlConfigFilePath = configPath + TI_CONFIG_FILE_NAME;
                XmlDocument doc = new XmlDocument();
                XmlReaderSettings settings = new XmlReaderSettings();
                settings.CloseInput = true;
                XmlReader result = null;
                XmlNode rootNode = null;
                bool isNewFile = false;
                XmlNodeList nodeList = null;
               
                // A missing or unreadable file is treated as new and rebuilt from scratch below.
                try
                {
                    result = XmlReader.Create(xmlConfigFilePath, settings);
                    doc.Load(result);
                }
                catch
                {
                    isNewFile = true;
                }
                if (result != null)
                {
                    result.Close();
                }
                if (!isNewFile)
                {
                    nodeList = doc.GetElementsByTagName(XML_ROOT_NODE);
                    // A loaded document with no TokenIssuerConfig element also takes the new-file
                    // path.
                    if (nodeList.Count == 0)
                    {
                        isNewFile = true;
                    }
                }
                if (isNewFile)
                {
                    // The new document gets an XML declaration and an empty TokenIssuerConfig
                    // root.
                    XmlNode declarationNode = doc.CreateNode(XmlNodeType.XmlDeclaration, string.Empty, string.Empty);
                    doc.AppendChild(declarationNode);
                    XmlElement element1 = doc.CreateElement(XML_ROOT_NODE);
                    doc.AppendChild(element1);
                    nodeList = doc.GetElementsByTagName(XML_ROOT_NODE);
                }
                // If more than one TokenIssuerConfig element is found, nothing is added or
                // written.
                if (nodeList.Count == 1)
                {
                    rootNode = nodeList.Item(0);
                    XmlElement newEndPointElement = doc.CreateElement(ENDPOINT_NODE);
                    // Existing entries are not checked, so adding the same issuer twice gives two
                    // elements; ReadConfigFile then returns the first.
                    newEndPointElement.SetAttribute(ENDPOINT_TOKENISSUER_ATTR, tokenIssuerName);
                    newEndPointElement.InnerText = ifsUrl;
                    rootNode.AppendChild(newEndPointElement);

					// Overwrites the whole file with the updated document.
					using (XmlWriter writer = XmlWriter.Create(xmlConfigFilePath))
					{      
						doc.Save(writer);
						writer.Close ();
					}
                }
            }
        }
    }
}
