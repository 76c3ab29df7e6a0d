/*
 * Parses an XML string with `XmlDocument` and builds the root `Element` tree from its document
 * element, so callers walk `Element` objects instead of XML nodes.
 */
using System.Xml;

namespace EvroLix.WebServices.Application.Classes.Document
{
    /// <summary>
    /// Represents a document
    /// </summary>
    internal class Document
    {
        private XmlDocument _xmlDocument;
        private Element _rootElemet;

        /// <summary>
        /// Null until `LoadFromString` succeeds.
        /// </summary>
        internal Element RootElemet
        {
            get
            {
                return _rootElemet;
            }
        }

        #region Constructor
        /// <summary>
        /// Document 
        /// </summary>
        internal Document()
        {
            _xmlDocument = new XmlDocument();
        }

        #endregion

        #region Public methods


        /// <summary>
        /// Loads the document from XML string
        /// </summary>
        /// <param name="xmlDefinition">XML string</param>
        internal void LoadFromString(string xmlDefinition)
        {
            // If `LoadXml` throws on malformed input, the lines below do not run, so the root from
            // any earlier load stays in place.
            _xmlDocument.LoadXml(xmlDefinition);
            // The root element is built with a null argument and then fills itself from the XML
            // document element.
            _rootElemet = new Element(null);
            _rootElemet.LoadFromXml(_xmlDocument.DocumentElement);
        }


        #endregion
    }
}
