/*
 * Reads a toolbar entry from an XML element. It takes the id and description attributes, matched
 * without regard to case, and a names table from the first name child through XmlHelper.GetNames.
 * It also offers a combined name built from the id and description.
 */
using System;
using System.Xml;
using System.Collections;

namespace AlnoLix.Tree.VFPump
{
    class ToolBarLoader
    {
        #region indexer

        private Hashtable names;

        public Hashtable Names
        {
            get
            {
                return names;
            }
        }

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

        /// <summary>
        /// Joins id and description with a dot. For example, id 3 and description Main give 3.Main.
        /// With no description attribute the name ends in a bare dot, such as 3.
        /// </summary>
        public string Name
        {
            get
            {
                return id.ToString() + "." + description;
            }
        }

        #endregion

        #region constructor
        public ToolBarLoader(XmlNode node)
        {
            foreach (XmlAttribute attr in node.Attributes)
            {
                switch (attr.LocalName.ToLower())
                {
                    case "id":
                        // A non-numeric id makes Convert.ToInt32 throw FormatException. A missing
                        // id stays 0.
                        id = Convert.ToInt32(node.Attributes[attr.LocalName].Value);
                        break;
                    case "description":
                        description = node.Attributes[attr.LocalName].Value;
                        break;
                    default:
                        break;
                }
            }
            // Runs after the attribute loop. With no name child, the [0] indexer yields null, and
            // that null is what gets passed to GetNames.
            names = XmlHelper.GetNames(node.SelectNodes("name")[0]);
        }

        #endregion
    }
}
