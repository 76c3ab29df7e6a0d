/*
 * Reads the id and description attributes of one XML element into read-only properties. Attribute
 * names are matched without regard to case, and any other attribute is ignored.
 */
using System;
using System.Xml;

namespace AlnoLix.Tree.VFPump
{
    class ContextMenuLoader
    {
        #region indexer

        private int id;

        public int Id
        {
            get
            {
                return id;
            }
        }

        private string description = string.Empty;

        public string Description
        {
            get
            {
                return description;
            }
        }

        #endregion

        #region constructor
        public ContextMenuLoader(XmlNode node)
        {
            foreach (XmlAttribute attr in node.Attributes)
            {
                // Lower-casing the name makes ID, Id and id all count as the same attribute.
                switch (attr.LocalName.ToLower())
                {
                    case "id":
                        // Convert.ToInt32 throws FormatException on a non-numeric value. An
                        // element without an id attribute leaves Id at 0.
                        id = Convert.ToInt32(node.Attributes[attr.LocalName].Value);
                        break;
                    case "description":
                        description = node.Attributes[attr.LocalName].Value;
                        break;
                    default:
                        break;
                }
            }
        }

        #endregion
    }
}
