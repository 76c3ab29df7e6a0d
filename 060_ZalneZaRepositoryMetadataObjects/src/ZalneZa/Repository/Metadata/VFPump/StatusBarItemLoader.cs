/*
 * Captures the "type" attribute of a status-bar item element; Type stays null when the attribute
 * is missing.
 */
using System;
using System.Xml;

namespace ZalneZa.Repository.Metadata.VFPump
{
    class StatusBarItemLoader
    {
        #region Variables
        private string type;
        #endregion

        #region Constructors

        public StatusBarItemLoader(XmlNode node)
        {
            foreach (XmlAttribute currentAttribute in node.Attributes)
            {
                // The comparison is case-sensitive, so only an attribute named exactly "type" is
                // read.
                switch (currentAttribute.LocalName)
                {
                    case "type":
                        type = node.Attributes["type"].Value;
                        break;
                }
            }
        }

        #endregion

        #region Properties

        public string Type
        {
            get { return type; }
        }
        #endregion
    }
}
