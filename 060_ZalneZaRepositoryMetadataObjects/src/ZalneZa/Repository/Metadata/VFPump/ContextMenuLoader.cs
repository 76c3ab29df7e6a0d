/*
 * Reads a context-menu definition from the id and description attributes of one XML element and
 * exposes them read-only. If an attribute is absent, Id stays 0 and Description stays empty.
 */
using System;
using System.Xml;

namespace ZalneZa.Repository.Metadata.VFPump
{
    class ContextMenuLoader
    {
        #region Variables

        private int id;
        private string description = string.Empty;
        #endregion

        #region Constructors
        public ContextMenuLoader(XmlNode node)
        {
            foreach (XmlAttribute currentAttribute in node.Attributes)
            {
                // Attribute names are lowercased before matching, so "ID" or "Description" are
                // read as well as the lowercase forms.
                switch (currentAttribute.LocalName.ToLower())
                {
                    case "id":
                        // Convert.ToInt32 throws on a non-numeric or out-of-range value, and that
                        // exception stops construction.
                        id = Convert.ToInt32(node.Attributes[currentAttribute.LocalName].Value);
                        break;
                    case "description":
                        description = node.Attributes[currentAttribute.LocalName].Value;
                        break;
                }
            }
        }
        #endregion

        #region Properties

        public string Description
        {
            get { return description; }
        }

        public int Id
        {
            get { return id; }
        }
        #endregion
    }
}
