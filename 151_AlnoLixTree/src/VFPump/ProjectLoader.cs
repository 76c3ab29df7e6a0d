/*
 * Walks a list of XML nodes and keeps two things: the text of a version element and a table built
 * from the children of a name element. Each table entry maps a child's element name to that
 * child's text. Nodes with any other name are skipped.
 */
using System;
using System.Collections;
using System.Xml;

namespace AlnoLix.Tree.VFPump
{
    class ProjectLoader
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

        /// <summary>
        /// This placeholder is what Version returns when no version node is in the list.
        /// </summary>
        private string version = "?.?.?.?";

        public string Version
        {
            get
            {
                return version;
            }
        }

        #endregion

        #region constructor

        public ProjectLoader(XmlNodeList nodes)
        {
            foreach (XmlNode node in nodes)
            {
                switch (node.LocalName.ToLower())
                {
                    case "version":
                        // Takes the value of the first child, which must be a text node. An empty
                        // version element has no first child, and the read throws.
                        version = node.FirstChild.Value;
                        break;
                    case "name":
                        // Each name node starts a new table, so only the last one's entries
                        // survive. Names stays null when the list has no name node.
                        names = new Hashtable();
                        foreach (XmlNode cNode in node.ChildNodes)
                        {
                            // Hashtable.Add throws ArgumentException if two children share an
                            // element name.
                            names.Add(cNode.LocalName, cNode.FirstChild.Value);
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        #endregion
    }
}
