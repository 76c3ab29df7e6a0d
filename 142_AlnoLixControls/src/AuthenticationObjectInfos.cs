/*
 * Exports and imports per-alias database connection settings for users, roles and the project
 * default as an XML file. Export walks the listed AuthenticationObjectInfo items, their
 * DataSourceSettings and each DataSourceSetting, writing one DatabaseAliasUserSetting element per
 * setting under a versioned root. A private XmlHelper places each attribute or child on whichever
 * element is its current Element. Import checks the root and version, then resolves each row by
 * name to a user, role or default settings set, finds the setting by alias, copies the values in
 * and calls Save. The Reporting property must be set before Import, and Export reads a permission
 * from it.
 */
using System;
using System.Collections;
using System.Text;
using System.IO;
using AlnoLix.Global;
using System.Xml;
using AlnoLix.Resource;
using AlnoLix.Tree;
using AlnoLix.Tools;

namespace AlnoLix.Controls
{
    /// <summary>
    /// Holds AuthenticationObjectInfo items, which Export enumerates; Import does not add to this
    /// list but writes straight into the settings found through Reporting.
    /// </summary>
    internal class AuthenticationObjectInfos : ArrayList
    {
        // the reporting from current project
        private Reporting m_Reporting;
        /// <summary>
        /// Written as the root attribute on export and compared by exact string match on import, so
        /// a file must carry exactly this text to be accepted.
        /// </summary>
        private string m_ExportFileVersion = "1.0";

        internal AuthenticationObjectInfos()
        {   
        }

        /// <summary>
        /// Get/set the reporting to work for
        /// </summary>
        public Reporting Reporting
        {
            get
            {
                return m_Reporting;
            }
            set
            {
                m_Reporting = value;
            }
        }

        /// <summary>
        /// Encryters the string
        /// </summary>
        /// <param name="sString"></param>
        /// <returns></returns>
        private string Crypt(string sString)
        {
            string returnString = string.Empty;

            // Any failure while encoding falls back to the plain input, so the caller always gets
            // a string but it may not be encoded.
            try
            {
                returnString = DWCryptography.CodeTwoWay(sString);
            }
            catch
            {
                returnString = sString;
            }

            return returnString;    
        }

        /// <summary>
        /// Decrypts the string
        /// </summary>
        /// <param name="sString"></param>
        /// <returns></returns>
        private string DeCrypt(string sString)
        {
            string returnString = string.Empty;

            try
            {
                // Looks up the non-public static DecodeTwoWay by reflection; if the method is not
                // found, mi is null and the Invoke below throws, which the catch turns into
                // returning the input unchanged.
                System.Reflection.MethodInfo mi = typeof(DWCryptography).GetMethod("DecodeTwoWay", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic);
                returnString = (string)mi.Invoke(null, new object[] { sString });
            }
            catch
            {
                // On any decoding failure the text is returned as read, so a value that was never
                // encoded passes through as it is.
                returnString = sString;
            }

            return returnString;
        }

        /// <summary>
        /// Adds a timestamp to the file-name
        /// </summary>
        /// <param name="fileName"></param>
        private void AddTimeStampToExportedFileName(ref string fileName)
        {
            try
            {
                // The text comes from the current culture's default date/time format in UTC, so
                // its separators vary by culture; the loop below replaces them.
                string timeStamp = DateTime.Now.ToUniversalTime().ToString();
                StringBuilder timestampToAdd = new StringBuilder();

                foreach (char c in timeStamp)
                {
                    // Dots, colons and spaces each become an underscore so the stamp can sit
                    // inside a file name without adding another extension dot.
                    if ((c == '.') || (c == ':') || (c == ' '))
                    {
                        timestampToAdd.Append('_');
                    }
                    else
                    {
                        timestampToAdd.Append(c);
                    }
                }

                // if there is a point in the filename
                if (fileName.LastIndexOf('.') >= 0)
                {
                    // insert the timestamp before the last "."
                    fileName = fileName.Insert(fileName.LastIndexOf('.'), "_" + timestampToAdd.ToString());
                }
                else
                {
                    // just append the timestamp and the ".xml"
                    fileName = fileName + "_" + timestampToAdd.ToString() + ".xml";
                }

            }
            catch (Exception ex)
            {
                // The ref argument is cleared before rethrowing so the caller is not left holding
                // a half-built name.
                fileName = string.Empty;
                throw ex;
            }            
        }
        
        /// <summary>
        /// Get the value from a xmlNode
        /// </summary>
        /// <param name="oNode"></param>
        /// <returns></returns>
        private string GetStringValueFromNode(XmlNode oNode)
        {            
            string returnValue = string.Empty;

            // A null node, which XmlNodeList also returns for an index past its end, yields an
            // empty string instead of throwing.
            if (oNode != null)
            {
                returnValue = oNode.InnerText;
            }

            return returnValue;
        }

        /// <summary>
        /// Get the value from a xmlNode-attribute
        /// </summary>
        /// <param name="oAttrColl"></param>
        /// <param name="sAttrName"></param>
        /// <returns></returns>
        private string GetStringValueFromAttribute(XmlAttributeCollection oAttrColl, string sAttrName)
        {
            string returnValue = string.Empty;

            // A null collection, as with nodes that carry no attributes, throws inside the try and
            // ends up as an empty string, the same as a missing attribute.
            try
            {
                if (oAttrColl[sAttrName] != null)
                {
                    returnValue = oAttrColl[sAttrName].InnerText;
                }
            }
            catch
            {
                returnValue = string.Empty;
            }

            return returnValue;
        }

        /// <summary>
        /// Exports all dataSourceSettings to the file
        /// </summary> 
        public void Export(string fileNameToSaveXml)
        {
            bool bPassword = false;
            // Administer permission decides only how the user name is written: plain with
            // Crypted="False" for administrators, encoded otherwise; the password is encoded
            // either way.
            bPassword = Reporting.GetInheritedPermission(PermissionID.ObjectPermission.Administer);

            XmlDocument oXmlDocument = new XmlDocument();
            XmlElement oXmlElement_AliasUserSettings = null;
            XmlElement oXmlElement_AliasUserSetting = null;
            XmlElement oXmlSubElementStringValue = null;
            XmlElement oXmlSubElementStringValue_UserName = null;
            XmlElement oXmlSubElementStringValue_Password = null;
            XmlElement oXmlSubSubElement_DatabaseSpecificProperties = null;
            // Built with no element; Element must be set before any Create call, which happens
            // once the root exists.
            XmlHelper helper = new XmlHelper(oXmlDocument);
            
            //Create the root-XMLElement for the DataSourceSettings
            oXmlElement_AliasUserSettings = oXmlDocument.CreateElement("DatabaseAliasUserSettings");
            oXmlDocument.AppendChild(oXmlElement_AliasUserSettings);
            
            // add the attribut to the AliasSettings
            helper.Element = oXmlElement_AliasUserSettings;
            // Import rejects any file whose root lacks this attribute or carries another value.
            helper.CreateAttributForElement("ExportFileVersion", m_ExportFileVersion);

            // Three nested loops produce one DatabaseAliasUserSetting per DataSourceSetting in
            // every DataSourceSettings of every item, all as direct children of the root.
            foreach (AuthenticationObjectInfo oAuthenticationObjectInfo in this)
            {                               
                foreach (DataSourceSettings oRegisteredAliasSettings in oAuthenticationObjectInfo.AuthenticationObjects.Values)
                {
                    // The owner name is the same for every setting in this set and fills the User
                    // or Role attribute below.
                    string sObjectName = oRegisteredAliasSettings.AuthorizationObjectName;

                    foreach (DataSourceSetting oDataSourceSetting in oRegisteredAliasSettings.DataSourceSettingsStore)
                    {
                        // element for AliasUserSetting
                        oXmlElement_AliasUserSetting = oXmlDocument.CreateElement("DatabaseAliasUserSetting");
                        // From here on attributes and children go to this row element until
                        // Element is moved to a sub-element.
                        helper.Element = oXmlElement_AliasUserSetting;
                       
                        // add the attributes to the AliasUserSetting
                        helper.CreateAttributForElement("Name", oDataSourceSetting.Alias);

                        // With no role and no authorization object the row describes the project
                        // default, written with empty User and Role, which Import reads back as a
                        // default row.
                        if ((oRegisteredAliasSettings.ReportingRole == null) && (oRegisteredAliasSettings.AuthorizationObject == null))
                        {
                            //berichtsservers___projekt
                            helper.CreateAttributForElement("User", string.Empty);
                            helper.CreateAttributForElement("Role", string.Empty);
                        }
                        else
                        {
                            if (oRegisteredAliasSettings.AuthorizationObject != null)
                            {
                                //berichtsserver___projekt___user
                                helper.CreateAttributForElement("User", sObjectName);
                                helper.CreateAttributForElement("Role", string.Empty);
                            }
                            // When both a user and a role are set, this branch runs last and its
                            // values replace the User and Role written just before, because Append
                            // replaces same-named attributes.
                            if (oRegisteredAliasSettings.ReportingRole != null)
                            {
                                //berichtsserver___projekt___role
                                helper.CreateAttributForElement("User", string.Empty);
                                helper.CreateAttributForElement("Role", sObjectName);
                            }
                        }
                        // bool.ToString gives "True" or "False", which Convert.ToBoolean reads
                        // back on import.
                        helper.CreateAttributForElement("Inherit", oDataSourceSetting.Inherit.ToString());
                        // Appending before the children are added is fine, because the helper
                        // keeps a reference to this element and later children land on it.
                        oXmlElement_AliasUserSettings.AppendChild(oXmlElement_AliasUserSetting);

                        // Connect
                        helper.CreateChildElement("Connect", oDataSourceSetting.Connect.ToString());
                       
                        // authentication
                        if (oDataSourceSetting.AuthenticationType != null)
                        {
                            // Only the type name is written; Import maps it back with a
                            // case-insensitive lookup among the provider's authentication types,
                            // and an empty name gives null.
                            helper.CreateChildElement("Authentication", oDataSourceSetting.AuthenticationType.Name);
                        }
                        else
                        {    
                            helper.CreateChildElement("Authentication", string.Empty);
                        }
                        
                        //user
                        if (oDataSourceSetting.StoreUserName)
                        {
                            // The Crypted attribute records which form was written so Import knows
                            // whether to decode the user name.
                            if (bPassword)
                            {
                                oXmlSubElementStringValue_UserName = helper.CreateChildElement("UserName", oDataSourceSetting.UserName);
                                helper.Element = oXmlSubElementStringValue_UserName;
                                helper.CreateAttributForElement("Crypted", "False");
                                helper.CreateAttributForElement("Store", "True");
                            }
                            else
                            {
                                oXmlSubElementStringValue_UserName = helper.CreateChildElement("UserName", Crypt(oDataSourceSetting.UserName));
                                helper.Element = oXmlSubElementStringValue_UserName;
                                helper.CreateAttributForElement("Crypted", "True");
                                helper.CreateAttributForElement("Store", "True");
                            }
                        }
                        else
                        {
                            // When the user name is not stored, an empty element with
                            // Store="False" is still written so the password stays the fourth
                            // child that Import reads by position.
                            oXmlSubElementStringValue_UserName = helper.CreateChildElement("UserName", string.Empty);
                            helper.Element = oXmlSubElementStringValue_UserName;
                            helper.CreateAttributForElement("Crypted", "False");
                            helper.CreateAttributForElement("Store", "False");
                        }                       

                        // password
                        helper.Element = oXmlElement_AliasUserSetting;
                        // The helper was moved onto the UserName element above, so the line before
                        // resets it to the row element, else Password would become a child of
                        // UserName.
                        if (oDataSourceSetting.StorePassword)
                        {
                            oXmlSubElementStringValue_Password = helper.CreateChildElement("Password", Crypt(oDataSourceSetting.Password));
                            helper.Element = oXmlSubElementStringValue_Password;
                            helper.CreateAttributForElement("Crypted", "True");
                            helper.CreateAttributForElement("Store", "True");
                        }
                        else
                        {
                            oXmlSubElementStringValue_Password = helper.CreateChildElement("Password", string.Empty);
                            helper.Element = oXmlSubElementStringValue_Password;
                            helper.CreateAttributForElement("Crypted", "False");
                            helper.CreateAttributForElement("Store", "False");
                        }

                        // Created directly on the document and appended by hand so the helper can
                        // then be moved into it for its five children.
                        oXmlSubSubElement_DatabaseSpecificProperties = oXmlDocument.CreateElement("DatabaseSpecificProperties");
                        oXmlElement_AliasUserSetting.AppendChild(oXmlSubSubElement_DatabaseSpecificProperties);
                        helper.Element = oXmlSubSubElement_DatabaseSpecificProperties;

                        // These two are always written empty but must stay first and second, since
                        // Import reads the event agent state, SAP client and SAP language at child
                        // indexes 2, 3 and 4.
                        helper.CreateChildElement("CustomProperties", string.Empty);
                        helper.CreateChildElement("AnalysisServicesLogFile", string.Empty);
                        // The enum name is written as text, for example "Running", and read back
                        // through GetEventAgentStateByName, where an unrecognised name becomes
                        // Error.
                        helper.CreateChildElement("AleaEventAgentState", oDataSourceSetting.AleaEventAgentState.ToString());
                        helper.CreateChildElement("SAPClient", oDataSourceSetting.SAPClient);
                        helper.CreateChildElement("SAPLanguage", oDataSourceSetting.SAPLanguage);
                    }
                }

            }
            // The file is written only after the whole tree is built; an exception earlier in the
            // loops leaves no file.
            oXmlDocument.Save(fileNameToSaveXml);
        }


        /// <summary>
        /// Imports the AuthenticationObjects
        /// </summary>
        /// <param name="sFullFileName"></param>
        /// <returns>True if finished</returns>
        public bool Import(string sFullFileName)
        {
            bool bReturn = false;

            // Every lookup during the import goes through Reporting, so it is checked before the
            // file is touched.
            if (Reporting == null)
            {
                throw new ArgumentException("Reporting");
            }

            XmlDocument oXmlDoc = new XmlDocument();
            // With no resolver, Load does not fetch external DTDs or entities referenced by the
            // file.
            oXmlDoc.XmlResolver = null;

            try
            {
                //check if file exists
                if (File.Exists(sFullFileName))
                {
                    // A malformed file makes Load throw an XmlException, which goes up to the
                    // caller.
                    oXmlDoc.Load(sFullFileName);

                    bReturn = ImportFromXml(oXmlDoc);
                }

            } 
            catch(Exception ex)
            {       
                throw ex;
            }
            // Stays false only when the file does not exist; every other failure ends in an
            // exception.
            return bReturn;
        }

        /// <summary>
        /// Get the reportingRole with the id
        /// </summary>
        /// <param name="ReportingID"></param>
        /// <returns></returns>
        private ReportingRole GetReportingRoleByID(Guid ReportingID)
        {
            ReportingRole returnReportingRole = null;

            // An empty role list returns null without looping.
            if (Reporting.ReportingRoles.Count > 0)
            {
                foreach (ReportingRole oReportingRole in Reporting.ReportingRoles)
                {
                    if (oReportingRole.ID == ReportingID)
                    {
                        returnReportingRole = oReportingRole;
                        break;
                    }
                }
            }

            return returnReportingRole;
        }

        /// <summary>
        /// Get the reportingRole by the name
        /// </summary>
        /// <param name="sName"></param>
        /// <returns></returns>
        private ReportingRole GetReportingRoleByName(string sName)
        {
            ReportingRole returnReportingRole = null;

            if (Reporting.ReportingRoles.Count > 0)
            {
                foreach (ReportingRole oReportingRole in Reporting.ReportingRoles)
                {
                    // Names are compared after ToLower, so the match ignores case and the first
                    // role found wins.
                    if (oReportingRole.Name.ToLower() == sName.ToLower())
                    {
                        returnReportingRole = oReportingRole;
                        break;
                    }
                }
            }
            
            return returnReportingRole;
        }

        /// <summary>
        /// Get the authorizationObject by id
        /// </summary>
        /// <param name="AuthorizationObjectID"></param>
        /// <returns></returns>
        private AuthorizationObject GetAuthorizationObjectByID(Guid AuthorizationObjectID)
        {
            AuthorizationObject returnAuthorizationObject = null;
            
            // Only the objects under the root of Reporting are searched; null is returned when
            // none matches.
            foreach (AuthorizationObject oAuthorizationObject in Reporting.Root().AuthorizationObjects)
            {
                if (oAuthorizationObject.ID == AuthorizationObjectID)
                {
                    returnAuthorizationObject = oAuthorizationObject;
                    break;
                }
            }
            return returnAuthorizationObject;
        }

        /// <summary>
        /// Gets the user by name
        /// </summary>
        /// <param name="sName"></param>
        /// <returns></returns>
        private AuthorizationObject GetAuthorizationObjectByName(string sName)
        {
            AuthorizationObject returnAuthorizationObject = null;
            
            foreach (AuthorizationObject oAuthorizationObject in Reporting.Root().AuthorizationObjects)
            {
                // Case-insensitive like the role lookup; the User attribute from the file is
                // matched against these names.
                if (oAuthorizationObject.Name.ToLower() == sName.ToLower())
                {
                    returnAuthorizationObject = oAuthorizationObject;
                    break;
                }
            }
            return returnAuthorizationObject;
        }

        /// <summary>
        /// Gets the dataSourceSetting by id
        /// </summary>
        /// <param name="oDataSourceSettings"></param>
        /// <param name="ID"></param>
        /// <returns></returns>
        private DataSourceSetting GetDataSourceSettingByID(DataSourceSettings oDataSourceSettings, System.Guid ID)
        {
            DataSourceSetting returnDataSourceSetting = null;

            // Linear search by ID; null when no setting in the store has it.
            foreach (DataSourceSetting oDataSourceSetting in oDataSourceSettings.DataSourceSettingsStore)
            {
                if (oDataSourceSetting.ID == ID)
                {
                    returnDataSourceSetting = oDataSourceSetting;
                    break;
                }
            }
            return returnDataSourceSetting;            
        }

        /// <summary>
        /// Gets the dataSourceSetting by Alias-name
        /// </summary>
        /// <param name="oDataSourceSettings"></param>
        /// <param name="sAliasName"></param>
        /// <returns></returns>
        private DataSourceSetting GetDataSourceSettingByAlias(DataSourceSettings oDataSourceSettings, string sAliasName)
        {
            DataSourceSetting returnDataSourceSetting = null;

            foreach (DataSourceSetting oDataSourceSetting in oDataSourceSettings.DataSourceSettingsStore)
            {
                // Import uses this to match the file's Name attribute; the comparison ignores case
                // and returns the first hit.
                if (oDataSourceSetting.Alias.ToLower() == sAliasName.ToLower())
                {
                    returnDataSourceSetting = oDataSourceSetting;
                    break;
                }
            }
            return returnDataSourceSetting;
        }

        /// <summary>
        /// Checks the file version
        /// </summary>
        /// <param name="sFileVersion"></param>
        /// <returns></returns>
        private bool CheckFileVersion(string sFileVersion)
        {
            bool returnBoolean = false;

            // Ordinal equality, so "1.0" passes while "1.00" or a missing attribute, read as
            // empty, fails.
            if (sFileVersion == m_ExportFileVersion)
            {
                returnBoolean = true;
            }

            return returnBoolean;
        }


        /// <summary>
        /// Imports the dataSourceSettings from the selected xml file
        /// </summary>
        /// <param name="oXmlDoc"></param>
        /// <returns></returns>
        private bool ImportFromXml(XmlDocument oXmlDoc)
        {
            bool bReturn = false;
            // Set again for every row, so its value always belongs to the current node.
            bool bDefault = false;

            try
            {
                // Get the header
                XmlNode oXmlNode = oXmlDoc.SelectSingleNode("/DatabaseAliasUserSettings");

                // The root must be named DatabaseAliasUserSettings, matching what Export writes.
                if (oXmlNode == null)
                {
                    throw new DWCoreManageDataSourceInvalidImportFileException();
                }

                //Check the fileversion
                string sFileVersion = GetStringValueFromAttribute(oXmlNode.Attributes, "ExportFileVersion");

                if (!CheckFileVersion(sFileVersion))
                {
                    throw new DWCoreManageDataSourceWrongExportFileVersionException();
                }

                // Each child of the root is treated as one DatabaseAliasUserSetting row, in file
                // order, and each matched row is saved on its own.
                foreach (XmlNode node in oXmlNode)
                {
                    // Get the name of the DatabaseAliasUserSetting
                    string sAlias = GetStringValueFromAttribute(node.Attributes, "Name");

                    string sUser = GetStringValueFromAttribute(node.Attributes, "User");
                    string sRole = GetStringValueFromAttribute(node.Attributes, "Role");

                    // A missing Inherit attribute counts as "False", because Convert.ToBoolean
                    // would throw on an empty string.
                    string sInherit = GetStringValueFromAttribute(node.Attributes, "Inherit");
                    if (sInherit.Length == 0)
                    {
                        sInherit = "False";
                    }

                    // These start null for every row, so a name that is not found leaves
                    // oDataSourceSettings null and the row is skipped silently.
                    AuthorizationObject oAuthorizationObject = null;
                    ReportingRole oReportingRole = null;
                    DataSourceSettings oDataSourceSettings = null;

                    if ((sUser.Length == 0) && (sRole.Length == 0))
                    {
                        // get the default - aliases
                        oDataSourceSettings = new DataSourceSettings(Reporting, true);
                        // bDefault marks a default row and is cleared again for user and role
                        // rows, so only default rows pass the check below unconditionally.
                        bDefault = true;
                    }
                    else
                    {
                        bDefault = false;
                        // A User or Role that names nothing in the project produces no settings
                        // set, so no exception is raised for unknown names.
                        if (sUser.Length > 0)
                        {
                            oAuthorizationObject = GetAuthorizationObjectByName(sUser);

                            if (oAuthorizationObject != null)
                            {
                                oDataSourceSettings = new DataSourceSettings(Reporting, oAuthorizationObject, true);
                            }
                        }
                        // Checked after the user, so when both attributes are filled and the role
                        // exists, the role's settings replace the user's.
                        if (sRole.Length > 0)
                        {
                            oReportingRole = GetReportingRoleByName(sRole);

                            if (oReportingRole != null)
                            {
                                oDataSourceSettings = new DataSourceSettings(Reporting, oReportingRole, true);
                            }
                        }
                    }

                    // Get all DatabaseAliasUserSettings
                    if (oDataSourceSettings != null)
                    {
                        // The alias must already exist in the loaded set; rows for aliases missing
                        // from the project are ignored.
                        DataSourceSetting oDataSourceSetting = GetDataSourceSettingByAlias(oDataSourceSettings, sAlias);

                        if (oDataSourceSetting != null)
                        {
                            // Example: the file says Inherit="True" and the stored user setting
                            // has Inherit false, so the values differ and the row is applied; with
                            // equal values a user or role row is skipped, while a default row is
                            // always applied.
                            if ((bDefault) || (oDataSourceSetting.Inherit != Convert.ToBoolean(sInherit)))
                            {
                                //Connect
                                string sConnect = GetStringValueFromNode(node.ChildNodes[0]);

                                //Authentication
                                string sAuthentication = GetStringValueFromNode(node.ChildNodes[1]);

                                //UserName
                                string sCrypted = GetStringValueFromAttribute(node.ChildNodes[2].Attributes, "Crypted");
                                // The Store flag is read as text and later converted with
                                // Convert.ToBoolean, which accepts only "True" or "False" in any
                                // case and throws otherwise.
                                string sStoreUserName = GetStringValueFromAttribute(node.ChildNodes[2].Attributes, "Store");
                                // Children are read by position, so the order Connect,
                                // Authentication, UserName, Password, DatabaseSpecificProperties
                                // written by Export must be kept.
                                string sUserName = GetStringValueFromNode(node.ChildNodes[2]);
                                // The case-insensitive check accepts both "True" and "true"; any
                                // other value leaves the user name as read.
                                if (sCrypted.ToLower() == "true")
                                {
                                    sUserName = DeCrypt(sUserName);
                                }

                                //Password
                                sCrypted = GetStringValueFromAttribute(node.ChildNodes[3].Attributes, "Crypted");
                                // Export always encodes the password, so it is decoded below
                                // whenever it is stored; the Crypted value read here is not
                                // consulted.
                                string sStorePassword = GetStringValueFromAttribute(node.ChildNodes[3].Attributes, "Store");
                                string sPassword = GetStringValueFromNode(node.ChildNodes[3]);

                                // Read by position inside DatabaseSpecificProperties; only the
                                // last three of these five values are assigned to the setting.
                                string sCustomProperties = GetStringValueFromNode(node.ChildNodes[4].ChildNodes[0]);
                                string sAnalysisProperties = GetStringValueFromNode(node.ChildNodes[4].ChildNodes[1]);

                                string sAleaProperty = GetStringValueFromNode(node.ChildNodes[4].ChildNodes[2]);
                                string sSAPClient = GetStringValueFromNode(node.ChildNodes[4].ChildNodes[3]);
                                string sSAPLanguage = GetStringValueFromNode(node.ChildNodes[4].ChildNodes[4]);

                                // Connect must be "True" or "False"; any other text, including an
                                // empty element, makes Convert.ToBoolean throw and ends the
                                // import.
                                oDataSourceSetting.Connect = Convert.ToBoolean(sConnect);
                                oDataSourceSetting.Inherit = Convert.ToBoolean(sInherit);
                                // An authentication name not offered by the provider gives null,
                                // and Save then skips copying the connection values.
                                oDataSourceSetting.AuthenticationType = oDataSourceSetting.GetAuthenticationTypeByName(sAuthentication);
                                oDataSourceSetting.StoreUserName = Convert.ToBoolean(sStoreUserName);
                                oDataSourceSetting.StorePassword = Convert.ToBoolean(sStorePassword);

                                // When the flag is off, the setting keeps the user name it already
                                // had.
                                if (oDataSourceSetting.StoreUserName)
                                {
                                    // The user name is taken as read from the file, decoded when
                                    // it was written with Crypted="True".
                                    oDataSourceSetting.UserName = sUserName;
                                }

                                if (oDataSourceSetting.StorePassword)
                                {
                                    // Decoding falls back to the text as read when it fails.
                                    oDataSourceSetting.Password = DeCrypt(sPassword);
                                }

                                oDataSourceSetting.SAPClient = sSAPClient;
                                oDataSourceSetting.SAPLanguage = sSAPLanguage;
                                // An unknown name turns into EventAgentState.Error instead of
                                // throwing.
                                oDataSourceSetting.AleaEventAgentState = oDataSourceSetting.GetEventAgentStateByName(sAleaProperty);

                                // Save writes into the project: with Inherit true it deletes an
                                // existing user or role entry, or returns without change if none
                                // exists; otherwise it adds or checks out the entry, copies the
                                // values and checks it in.
                                oDataSourceSetting.Save();
                            }
                        }
                    }
                }

                // Reached only when all rows went through; an exception stops the loop, and rows
                // saved before it stay saved.
                bReturn = true;
                

            }
            catch (Exception ex)
            {
                throw ex;
            }

            return bReturn;

        }


        /// <summary>
        /// Private Class for working with xmlDocument
        /// </summary>
        private class XmlHelper{
            
            /// <summary>
            /// Every element and attribute is created from this document, so new nodes belong to it
            /// and can be appended.
            /// </summary>
            private XmlDocument document;
            /// <summary>
            /// The current target; callers move it between the row, UserName, Password and
            /// DatabaseSpecificProperties elements as they build each row.
            /// </summary>
            private XmlElement element;

            public XmlDocument Document
            {
                get
                {
                    return document;
                }
                set
                {
                    document = value;
                }
            }

            public XmlElement Element
            {
                get
                {
                    return element;
                }
                set
                {
                    element = value;
                }
            }

            /// <summary>
            /// Constructor for normal use.
            /// </summary>
            /// <param name="someDocument">The document this helper gets hooked onto.</param>
            /// <param name="someElement">The element this helper gets hooked onto.</param>
            public XmlHelper(XmlDocument someDocument, XmlElement someElement)
            {
                Document = someDocument;
                Element = someElement;
            }

            /// <summary>
            /// Constructor for rare cases, when only the document is needed.
            /// </summary>
            /// <param name="someDocument">The document this helper gets hooked onto.</param>
            public XmlHelper(XmlDocument someDocument)
            {
                // Element stays null here, so a Create call before Element is set throws.
                Document = someDocument;
            }

            /// <summary>
            /// Creates a child element for the element in this helper (with the given type and text).
            /// </summary>
            /// <param name="elementName">Child element type.</param>
            /// <param name="elementValue">Text for the child element.</param>
            /// <returns>The newly created child element.</returns>
            public XmlElement CreateChildElement(string elementName, string elementValue)
            {
                // The new child is appended at the end of Element's children, so the call order
                // fixes the positions that Import later reads by index.
                XmlElement oElementChild = Document.CreateElement(elementName);
                // InnerText is escaped when saved, so any characters in the value are stored as
                // text and not parsed as markup.
                oElementChild.InnerText = elementValue;
                Element.AppendChild(oElementChild);

                return oElementChild;
            }

            /// <summary>
            /// Convenience function for creating element with non-string value.
            /// </summary>
            /// <param name="elementName">Child element type.</param>
            /// <param name="elementValue">Text for the child element.</param>
            /// <returns>The newly created child element.</returns>
            public XmlElement CreateChildElement(string elementName, int elementValue)
            {
                XmlElement childElement = Document.CreateElement(elementName);
                // The number is written with int.ToString in the current culture.
                childElement.InnerText = elementValue.ToString();
                Element.AppendChild(childElement);
                
                return childElement;
            }

            /// <summary>
            /// Creates an attribute for the element in this helper.
            /// </summary>
            /// <param name="attributName">The attribute's name.</param>
            /// <param name="attributValue">The attribute's value.</param>
            public void CreateAttributForElement(string attributName, string attributValue)
            {
                XmlAttribute oAttrGuid = Document.CreateAttribute(attributName);
                oAttrGuid.InnerText = attributValue;
                // If Element already has an attribute with this name, Append replaces it.
                Element.Attributes.Append(oAttrGuid);
            }

        }
    }
}
