/*
 * Validates XML-valued properties of a data object against XSD schemas stored as XMLType objects.
 * Check maps the object type to one or more pairs, each made of an XML column and a column holding
 * the schema's id, and calls CheckItem for each pair in turn. CheckItem reads the first row of the
 * Properties table, loads the schema through DataObject.SelectObject and hands both texts to
 * Validate, which parses the XML with schema validation. The first failing pair stops the check,
 * and its XML column name is returned through Property.
 */
namespace AlnoLix.ServerLibrary
{
    using System;
    using System.Data;
    using System.Linq;
    using System.Text;
    using System.Xml;

    /// <summary>
    /// Class to check XML columns
    /// </summary>
    internal class XMLCheck
    {
        /// <summary>
        /// Construction
        /// </summary>
        private XMLCheck()
        {
        }

        /// <summary>
        /// Check if all XML are valid
        /// </summary>
        /// <param name="ObjectType">Object type</param>
        /// <param name="Properties">Properties</param>
        /// <param name="DataObject">DataObject</param>
        /// <param name="Property">Property name of error</param>
        /// <returns>true  (Valid)</returns>
        public static bool Check(string ObjectType, ref DataTable Properties, DWCoreDataObject DataObject, out string Property)
        {
            // Property is cleared first, so it is empty whenever true is returned.
            Property = string.Empty;
            // An empty Properties table, a null DataObject or a null ObjectType counts as valid.
            // So does any object type not listed below.
            if (Properties.Rows.Count > 0 && DataObject != null && ObjectType != null)
            {
                // The tests are separate ifs, not else-ifs, so a type with several XML columns,
                // such as ProjectList or ReportingBook, has each column checked in the order
                // written, and the first failure wins. A new type or column needs its own block
                // with the XML column and its schema id column.
                if (ObjectType == "ApplicationPlanningDefinition" && !CheckItem(ObjectType, "XML", "IDXMLDefinition", ref Properties, DataObject))
                {
                    Property = "XML";
                    return false;
                }

                if (ObjectType == "ApplicationReport" && !CheckItem(ObjectType, "XMLReport", "IDXMLReportDefinition", ref Properties, DataObject))
                {
                    Property = "XMLReport";
                    return false;
                }

                if (ObjectType == "DashboardLayout" && !CheckItem(ObjectType, "XMLTheme", "IDXMLThemeDefinition", ref Properties, DataObject))
                {
                    Property = "XMLTheme";
                    return false;
                }

                if (ObjectType == "DashboardTheme" && !CheckItem(ObjectType, "XMLConfiguration", "IDXMLConfigurationDefinition", ref Properties, DataObject))
                {
                    Property = "XMLConfiguration";
                    return false;
                }

                if (ObjectType == "DashboardWidget" && !CheckItem(ObjectType, "XMLConfiguration", "IDXMLConfigurationDefinition", ref Properties, DataObject))
                {
                    Property = "XMLConfiguration";
                    return false;
                }

                if (ObjectType == "Permission" && !CheckItem(ObjectType, "XMLDefinition", "IDXMLDefinition", ref Properties, DataObject))
                {
                    Property = "XMLDefinition";
                    return false;
                }

                if (ObjectType == "ProjectCalculation" && !CheckItem(ObjectType, "XML", "IDXMLDefinition", ref Properties, DataObject))
                {
                    Property = "XML";
                    return false;
                }

                if (ObjectType == "ProjectContentConnection" && !CheckItem(ObjectType, "XMLConfiguration", "IDXMLConfigurationDefinition", ref Properties, DataObject))
                {
                    Property = "XMLConfiguration";
                    return false;
                }

                if (ObjectType == "ProjectContentConnectionSetting" && !CheckItem(ObjectType, "XMLConfiguration", "IDXMLConfigurationDefinition", ref Properties, DataObject))
                {
                    Property = "XMLConfiguration";
                    return false;
                }

                if (ObjectType == "ProjectContentWidgetTemplate" && !CheckItem(ObjectType, "XMLConfiguration", "IDXMLConfigurationDefinition", ref Properties, DataObject))
                {
                    Property = "XMLConfiguration";
                    return false;
                }

                if (ObjectType == "ProjectDataSource" && !CheckItem(ObjectType, "XML", "IDXMLDefinition", ref Properties, DataObject))
                {
                    Property = "XML";
                    return false;
                }

                if (ObjectType == "ProjectDataSourceSetting" && !CheckItem(ObjectType, "XML", "IDXMLDefinition", ref Properties, DataObject))
                {
                    Property = "XML";
                    return false;
                }

                if (ObjectType == "ProjectList" && !CheckItem(ObjectType, "XML", "IDXMLDefinition", ref Properties, DataObject))
                {
                    Property = "XML";
                    return false;
                }

                // Example: a ProjectList whose XML column is valid but whose XMLObjectRef fails
                // returns false with Property set to XMLObjectRef.
                if (ObjectType == "ProjectList" && !CheckItem(ObjectType, "XMLObjectRef", "IDXMLObjectDefinition", ref Properties, DataObject))
                {
                    Property = "XMLObjectRef";
                    return false;
                }

                if (ObjectType == "ProjectTask" && !CheckItem(ObjectType, "XML", "IDXMLDefinition", ref Properties, DataObject))
                {
                    Property = "XML";
                    return false;
                }

                if (ObjectType == "Reporting" && !CheckItem(ObjectType, "SettingXML", "IDXMLDefinition", ref Properties, DataObject))
                {
                    Property = "SettingXML";
                    return false;
                }

                if (ObjectType == "ReportingBook" && !CheckItem(ObjectType, "XMLPageSettings", "IDXMLPageSettingsDefinition", ref Properties, DataObject))
                {
                    Property = "XMLPageSettings";
                    return false;
                }

                if (ObjectType == "ReportingBook" && !CheckItem(ObjectType, "XMLSettings", "IDXMLSettingsDefinition", ref Properties, DataObject))
                {
                    Property = "XMLSettings";
                    return false;
                }

                if (ObjectType == "ReportingBook" && !CheckItem(ObjectType, "XMLToc", "IDXMLTocDefinition", ref Properties, DataObject))
                {
                    Property = "XMLToc";
                    return false;
                }

                if (ObjectType == "ReportingBookReport" && !CheckItem(ObjectType, "XMLSelection", "IDXMLSelection", ref Properties, DataObject))
                {
                    Property = "XMLSelection";
                    return false;
                }

                if (ObjectType == "ReportingBookReportAction" && !CheckItem(ObjectType, "XMLAction", "IDXMLActionDefinition", ref Properties, DataObject))
                {
                    Property = "XMLAction";
                    return false;
                }

                if (ObjectType == "ReportingReport" && !CheckItem(ObjectType, "XMLContext", "IDXMLContextDefinition", ref Properties, DataObject))
                {
                    Property = "XMLContext";
                    return false;
                }

                if (ObjectType == "ReportingReport" && !CheckItem(ObjectType, "XMLObjectRef", "IDXMLObjectDefinition", ref Properties, DataObject))
                {
                    Property = "XMLObjectRef";
                    return false;
                }

                if (ObjectType == "ReportingReport" && !CheckItem(ObjectType, "XMLReport", "IDXMLReportDefinition", ref Properties, DataObject))
                {
                    Property = "XMLReport";
                    return false;
                }

                if (ObjectType == "ReportingSchedule" && !CheckItem(ObjectType, "XMLDelivery", "IDXMLDeliveryDefinition", ref Properties, DataObject))
                {
                    Property = "XMLDelivery";
                    return false;
                }

                if (ObjectType == "ReportingSchedule" && !CheckItem(ObjectType, "XMLNotification", "IDXMLNotificationDefinition", ref Properties, DataObject))
                {
                    Property = "XMLNotification";
                    return false;
                }

                if (ObjectType == "ReportingScheduleActivity" && !CheckItem(ObjectType, "XMLResult", "IDXMLResultDefinition", ref Properties, DataObject))
                {
                    Property = "XMLResult";
                    return false;
                }

                if (ObjectType == "Setting" && !CheckItem(ObjectType, "XMLDefinition", "IDXMLDefinition", ref Properties, DataObject))
                {
                    Property = "XMLDefinition";
                    return false;
                }

                if (ObjectType == "SsoPermission" && !CheckItem(ObjectType, "XMLDefinition", "IDXMLDefinition", ref Properties, DataObject))
                {
                    Property = "XMLDefinition";
                    return false;
                }
            }
            // Reached when every applicable pair passed or was skipped.
            return true;
        }

        /// <summary>
        /// Check a single item
        /// </summary>
        /// <param name="ObjectType">ObjectType</param>
        /// <param name="Property">Property</param>
        /// <param name="XSDProperty">XSDProperty</param>
        /// <param name="Properties">Properties</param>
        /// <param name="DataObject">DataObject</param>
        /// <returns>true (valid)</returns>
        private static bool CheckItem(string ObjectType, string Property, string XSDProperty, ref DataTable Properties, DWCoreDataObject DataObject)
        {
            // Each guard that fails falls through to return true. A missing column, a DBNull
            // value, an empty XML text, a schema id equal to Guid.Empty's string form, or a schema
            // record without XSD all count as valid. Only XML that has a usable schema can fail.
            if (Properties.Columns.Contains(XSDProperty) && Properties.Columns.Contains(Property))
            {
                // Only row 0 is read; any further rows in Properties are ignored.
                if (Properties.Rows[0][XSDProperty] != System.DBNull.Value && Properties.Rows[0][Property] != System.DBNull.Value)
                {
                    String xml = Properties.Rows[0][Property].ToString();
                    if (xml.Length > 0)
                    {
                        // The id is upper-cased before it is compared with Guid.Empty's string
                        // form and used as the lookup key.
                        String xsdGuid = Properties.Rows[0][XSDProperty].ToString().ToUpper();
                        if (xsdGuid != Guid.Empty.ToString())
                        {
                            // The schema text comes from the XSD column of the first row returned
                            // for this id under XMLType. The returned table is disposed after use.
                            using (DataTable tblOutXSD = DataObject.SelectObject("XMLType", xsdGuid, true))
                            {
                                if (tblOutXSD.Rows.Count > 0 && tblOutXSD.Rows[0]["XSD"] != System.DBNull.Value)
                                {
                                    string xsd = tblOutXSD.Rows[0]["XSD"].ToString();
                                    return XMLCheck.Validate(ref xml, ref xsd);
                                }
                            }
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Validate an XML
        /// </summary>
        /// <param name="xml">xml</param>
        /// <param name="xsd">xsd</param>
        /// <returns>true (valid)</returns>
        private static bool Validate(ref string xml, ref string xsd)
        {
            // ASCIIEncoding.UTF8 is the inherited Encoding.UTF8, so the bytes are UTF-8, not
            // ASCII. Clearing XmlResolver keeps this reader from resolving external DTDs or
            // entities.
            System.Xml.XmlTextReader xmlReader = new System.Xml.XmlTextReader(
                new System.IO.MemoryStream(ASCIIEncoding.UTF8.GetBytes(xml)));
            xmlReader.XmlResolver = null;
            System.Xml.XmlReaderSettings rSettings = new System.Xml.XmlReaderSettings();
            rSettings.ValidationType = System.Xml.ValidationType.Schema;
            // The schema is added with a null target namespace, so the schema's own
            // targetNamespace is used, and its reader resolves nothing external either. An XSD
            // that does not parse throws here, outside the try below, so the exception reaches the
            // caller instead of producing false.
            rSettings.Schemas.Add(null,
                new XmlTextReader(
                    new System.IO.MemoryStream(System.Text.Encoding.UTF8.GetBytes(xsd))) { XmlResolver = null });

            // Wrapping the text reader with ValidationType.Schema makes each Read check the node
            // against the schema. With no ValidationEventHandler set, a validation error is thrown
            // as an exception.
            System.Xml.XmlReader validate = System.Xml.XmlReader.Create(xmlReader, rSettings);
            try
            {
                // The loop only drives the reader to the end and discards the content. Any parse
                // or validation exception becomes false.
                while (validate.Read())
                {
                }
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                validate.Close();
            }
            return true;
        }
    }
}
