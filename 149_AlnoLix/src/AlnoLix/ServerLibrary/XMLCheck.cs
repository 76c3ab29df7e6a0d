using System;
using System.IO;
using System.Xml;
using System.Text;
using System.Data;
using System.Xml.Schema;

namespace AlnoLix.ServerLibrary
{
    /// <summary>
    /// Controls the objects regarding XML fields against there Schema definitions
    /// </summary>
    internal class XMLCheck
    {
        #region Constructors
        private XMLCheck()
        {
        }//XMLCheck()

        #endregion Constructors

        #region Publics

        /// <summary>
        /// Checks all given property values of a object, before the values are stored.
        /// </summary>
        /// <param name="ObjectType">The Name of the DWCoreObject</param>
        /// <param name="Properties">All available Properties of a DWCoreObject</param>
        /// <param name="DataObject">A DW Core Data object to get the Xml definition</param>
        /// <param name="Property">Out: Returns on Error the Column Name of the invalid Property</param>
        /// <returns>Valid Return <see langword="true"/>, Invalid Return <see langword="false"/> </returns>
        public static bool Check(String ObjectType, ref DataTable Properties, DWCoreDataObject DataObject, out string Property)
        {
            Property = string.Empty;

            if (Properties.Rows.Count > 0 && DataObject != null && ObjectType != null)
            {
                if (ObjectType == "ApplicationPlanningDefinition")
                {
                    if (!CheckItem(ObjectType, "XML", "IDXMLDefinition", ref Properties, DataObject))
                    {
                        Property = "XML";
                        return false;
                    }
                }
                else if (ObjectType == "Permission")
                {
                    if (!CheckItem(ObjectType, "XMLDefinition", "IDXMLDefinition", ref Properties, DataObject))
                    {
                        Property = "XMLDefinition";
                        return false;
                    }
                }
                else if (ObjectType == "ProjectCalculation")
                {
                    if (!CheckItem(ObjectType, "XML", "IDXMLDefinition", ref Properties, DataObject))
                    {
                        Property = "XML";
                        return false;
                    }
                }
                else if (ObjectType == "ProjectDataSource")
                {
                    if (!CheckItem(ObjectType, "XML", "IDXMLDefinition", ref Properties, DataObject))
                    {
                        Property = "XML";
                        return false;
                    }
                }
                else if (ObjectType == "ProjectDataSourceSetting")
                {
                    if (!CheckItem(ObjectType, "XML", "IDXMLDefinition", ref Properties, DataObject))
                    {
                        Property = "XML";
                        return false;
                    }
                }
                else if (ObjectType == "ProjectList")
                {
                    if (!CheckItem(ObjectType, "XML", "IDXMLDefinition", ref Properties, DataObject))
                    {
                        Property = "XML";
                        return false;
                    }

                    if (!CheckItem(ObjectType, "XMLObjectRef", "IDXMLObjectDefinition", ref Properties, DataObject))
                    {
                        Property = "XMLObjectRef";
                        return false;
                    }
                }
                else if (ObjectType == "ProjectTask")
                {
                    if (!CheckItem(ObjectType, "XML", "IDXMLDefinition", ref Properties, DataObject))
                    {
                        Property = "XML";
                        return false;
                    }
                }
                else if (ObjectType == "Reporting")
                {
                    if (!CheckItem(ObjectType, "SettingXML", "IDXMLDefinition", ref Properties, DataObject))
                    {
                        Property = "SettingXML";
                        return false;
                    }
                }
                else if (ObjectType == "ReportingReport")
                {
                    if (!CheckItem(ObjectType, "XMLContext", "IDXMLContextDefinition", 
                        ref Properties, DataObject))
                    {
                        Property = "XMLContext";
                        return false;
                    }

                    if (!CheckItem(ObjectType, "XMLObjectRef", "IDXMLObjectDefinition", 
                        ref Properties, DataObject))
                    {
                        Property = "XMLObjectRef";
                        return false;
                    }

                    if (!CheckItem(ObjectType, "XMLReport", "IDXMLReportDefinition", 
                        ref Properties, DataObject))
                    {
                        Property = "XMLReport";
                        return false;
                    }
                }
                else if (ObjectType == "Setting")
                {
                    if (!CheckItem(ObjectType, "XMLDefinition", "IDXMLDefinition", ref Properties, DataObject))
                    {
                        Property = "XMLDefinition";
                        return false;
                    }
                }
                else if (ObjectType == "SsoPermission")
                {
                    if (!CheckItem(ObjectType, "XMLDefinition", "IDXMLDefinition", ref Properties, DataObject))
                    {
                        Property = "XMLDefinition";
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Checks a single value of a DWCore objet.
        /// </summary>
        /// <param name="ObjectType">The XML data object type.</param>
        /// <param name="Property">The value with the XML string</param>
        /// <param name="XSDProperty">The XSD reference property</param>
        /// <param name="Properties">A Dataset of all properties of a DWCore Objrect</param>
        /// <param name="DataObject">A DW Core Data object to get the Xml definition</param>
        /// <returns>Valid Return True, Invalid Return False </returns>
        private static bool CheckItem(String ObjectType, string Property, string XSDProperty, ref DataTable Properties, DWCoreDataObject DataObject)
        {
            // check if an XSD entry exists
            if (Properties.Columns.Contains(XSDProperty) && Properties.Columns.Contains(Property) &&
                Properties.Rows[0][XSDProperty] != System.DBNull.Value &&
                Properties.Rows[0][Property] != System.DBNull.Value)
            {
                string XML = Properties.Rows[0][Property].ToString();
                if (XML.Length > 0)
                {
                    // we have a reference to an xsd that we need to load from the server
                    string XSDID = Properties.Rows[0][XSDProperty].ToString().ToUpper();
                    // The id was upper-cased, but the empty Guid string contains only digits and
                    // dashes, so the comparison still matches.
                    if (XSDID != System.Guid.Empty.ToString())
                    {
                        using (DataTable d = DataObject.SelectObject("XMLType", XSDID, true))
                        {
                            if (d.Rows.Count > 0)
                            {
                                if (d.Rows[0]["XSD"] != System.DBNull.Value)
                                {
                                    string XSDString = d.Rows[0]["XSD"].ToString();
                                    return Validate(ref XML, ref XSDString);
                                }
                            }
                        }
                    }
                }
            }

            return true;
        }
        /// <summary>
        /// Does the validation check
        /// </summary>
        /// <param name="xml">The XML string</param>
        /// <param name="xsd">XSD definition</param>
        /// <returns>Valid Return True, Invalid Return False </returns>
        private static bool Validate(ref String xml, ref string xsd)
        {
            // The XML and the schema are both read as UTF-8.
            XmlTextReader xmlReader
                = new XmlTextReader(new MemoryStream(Encoding.UTF8.GetBytes(xml)));
            // Resolvers are null so neither document fetches external entities or included
            // schemas.
            xmlReader.XmlResolver = null;
            XmlReaderSettings xmlReaderSettings = new XmlReaderSettings();
            xmlReaderSettings.ValidationType = ValidationType.Schema;
            xmlReaderSettings.XmlResolver = null;
            XmlTextReader xsdReader = new XmlTextReader(new MemoryStream(Encoding.UTF8.GetBytes(xsd)));
            xsdReader.XmlResolver = null;
            xmlReaderSettings.Schemas.Add(null, xsdReader);

            XmlReader reader = XmlReader.Create(xmlReader, xmlReaderSettings);
            try
            {
                while (reader.Read()) ;
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                reader.Close();
            }
            return true;
        }

        #endregion
    }
}
