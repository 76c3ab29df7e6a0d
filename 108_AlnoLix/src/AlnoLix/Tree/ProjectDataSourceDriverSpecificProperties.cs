/*
 * Holds five driver connection settings for a data source and converts them to and from a small
 * XML text. Serialize writes a DriverSpecificSettings root holding a Version element and one
 * element per setting. Deserialize reads that text back and applies the settings only when the
 * stored version is at least 1. The string properties turn null into an empty string, so their
 * getters never return null and Serialize always has text to write.
 */
using System;
using System.Xml;

namespace AlnoLix.Tree
{
    /// <summary>
    /// This class defines a structure to hold the Datasource driver specific
    /// connection parameter. The object can serialized to an Windows-XML-Format,
    /// which allow to upgrade the structure.
    /// </summary>
    public class ProjectDataSourceDriverSpecificProperties
    {

        /// <summary>
        /// Written as the Version element; Deserialize parses it with Convert.ToInt32, so "0001"
        /// reads back as 1 and passes the version check.
        /// </summary>
        private const string VERSION_HEADER = "0001";

        #region Private Data Fields

        private string m_CustomProperties = string.Empty;
        private string m_ASLogFile = string.Empty;
        private int m_AleaEVAState = 0;
        private string m_SAPLanguage = string.Empty;
        private string m_SAPClient = string.Empty;

        #endregion

        #region Constructor

        public ProjectDataSourceDriverSpecificProperties()
        {
        }

        #endregion

        #region Public Properties

        public string CustomProperties
        {
            get
            {
                return this.m_CustomProperties;
            }
            set
            {
                this.m_CustomProperties = value;
                // Null is stored as an empty string; the other string setters do the same, so no
                // string getter returns null.
                if (this.m_CustomProperties == null)
                    m_CustomProperties = string.Empty;
            }
        }

        public string ASLogFile
        {
            get
            {
                return this.m_ASLogFile;
            }
            set
            {
                this.m_ASLogFile = value;
                if (this.m_ASLogFile == null)
                    this.m_ASLogFile = string.Empty;
            }
        }

        public int AleaEVAState
        {
            get
            {
                return this.m_AleaEVAState;
            }
            set
            {
                this.m_AleaEVAState = value;
            }
        }

        public string SAPLanguage
        {
            get
            {
                return this.m_SAPLanguage;
            }
            set
            {
                this.m_SAPLanguage = value;
                if (this.m_SAPLanguage == null)
                    this.m_SAPLanguage = string.Empty;
            }
        }

        public string SAPClient
        {
            get
            {
                return this.m_SAPClient;
            }
            set
            {
                this.m_SAPClient = value;
                if (this.m_SAPClient == null)
                    this.m_SAPClient = string.Empty;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Method to serialize the data to a xml structure.
        /// </summary>
        /// <returns>Xml with the serialized data.</returns>
        public string Serialize()
        {
            // The element order here is the order in the output; Deserialize does not depend on it
            // because it looks up each element by name.
            XmlDocument serializedData = new XmlDocument();
            XmlNode rootElem = serializedData.CreateElement("DriverSpecificSettings");
            serializedData.AppendChild(rootElem);

            XmlNode version = serializedData.CreateElement("Version");
            rootElem.AppendChild(version);
            version.InnerText = VERSION_HEADER;

            XmlNode customProperty = serializedData.CreateElement("CustomProperties");
            rootElem.AppendChild(customProperty);
            customProperty.InnerText = CustomProperties;

            XmlNode aslogFile = serializedData.CreateElement("ASLogFile");
            rootElem.AppendChild(aslogFile);
            aslogFile.InnerText = this.ASLogFile;

            XmlNode alState = serializedData.CreateElement("AleaEVAState");
            rootElem.AppendChild(alState);
            // Written as decimal text and read back in Deserialize with int.Parse; a value of -3
            // is written as "-3".
            alState.InnerText = this.AleaEVAState.ToString();

            XmlNode sapLanguage = serializedData.CreateElement("SAPLanguage");
            rootElem.AppendChild(sapLanguage);
            sapLanguage.InnerText = this.SAPLanguage;

            XmlNode sapClient = serializedData.CreateElement("SAPClient");
            rootElem.AppendChild(sapClient);
            sapClient.InnerText = this.SAPClient;

            // InnerXml returns the markup without an XML declaration, e.g.
            // "<DriverSpecificSettings><Version>0001</Version>...</DriverSpecificSettings>".
            return serializedData.InnerXml;
        }

        /// <summary>
        /// Method to deserialize the xml serialized data to this object.
        /// </summary>
        /// <param name="xml">Xml with serialized data</param>
        public bool Deserialize(string xml)
        {
            // Stays false for null or empty input, for a missing or zero Version and for any
            // exception.
            bool result = false;
            try
            {
                if ((xml != null) &&
                    (xml.Length > 0))
                {
                    XmlDocument serializedData = new XmlDocument();
                    // With no resolver, loading does not fetch external resources that the text
                    // refers to.
                    serializedData.XmlResolver = null;
                    serializedData.LoadXml(xml);

                    int version = 0;
                    XmlNode currentNode = null;
                    // The // paths match at any depth, and SelectSingleNode takes the first match
                    // in document order.
                    currentNode = serializedData.SelectSingleNode("//DriverSpecificSettings//Version");
                    if (currentNode != null)
                    {
                        // A missing Version leaves version at 0, so no field is touched and false
                        // is returned; a non-numeric Version throws and ends in the catch.
                        version = Convert.ToInt32(currentNode.InnerText);
                    }

                    // Every version from 1 up is read with the same element names, so a later
                    // format must keep these names or add its own branch here.
                    if (version >= 1)
                    {
                        currentNode = serializedData.SelectSingleNode("//DriverSpecificSettings//CustomProperties");
                        // An absent element leaves that property at its current value rather than
                        // resetting it.
                        if (currentNode != null)
                        {
                            this.CustomProperties = currentNode.InnerText;
                        }

                        currentNode = serializedData.SelectSingleNode("//DriverSpecificSettings//ASLogFile");
                        if (currentNode != null)
                        {
                            this.ASLogFile = currentNode.InnerText;
                        }

                        currentNode = serializedData.SelectSingleNode("//DriverSpecificSettings//AleaEVAState");
                        if (currentNode != null)
                        {
                            // A non-numeric value throws here; properties assigned above keep
                            // their new values and the method returns false.
                            this.AleaEVAState = int.Parse(currentNode.InnerText);
                        }

                        currentNode = serializedData.SelectSingleNode("//DriverSpecificSettings//SAPLanguage");
                        if (currentNode != null)
                        {
                            this.SAPLanguage = currentNode.InnerText;
                        }

                        currentNode = serializedData.SelectSingleNode("//DriverSpecificSettings//SAPClient");
                        if (currentNode != null)
                        {
                            this.SAPClient = currentNode.InnerText;
                        }

                        result = true;
                    }
                }
            }
            catch (Exception) { }
            // Every exception, malformed XML included, is swallowed above, so callers learn of a
            // failure only from this false result.
            return result;
        }

        #endregion

    }


}
