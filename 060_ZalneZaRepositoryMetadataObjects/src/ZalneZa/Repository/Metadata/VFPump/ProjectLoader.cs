/*
 * Collects project metadata from a list of sibling XML nodes: the text of a "version" node, and a
 * locale-to-name table built from the children of a "name" node. Node names are matched
 * case-insensitively.
 */
using System;
using System.Xml;
using System.Collections;

namespace ZalneZa.Repository.Metadata.VFPump
{
    class ProjectLoader
    {
        #region Variables
        private Hashtable names;
        /// <summary>
        /// Placeholder returned when no version node is present.
        /// </summary>
        private string version = "?.?.?.?";
        #endregion

        #region Constructors
        public ProjectLoader(XmlNodeList nodes)
        {
            foreach (XmlNode node in nodes)
            {
                switch (node.LocalName.ToLower())
                {
                    case "version":
                        this.version = node.FirstChild.Value;
                        break;
                    case "name":
                        // A later "name" node replaces the table built from an earlier one; with
                        // no "name" node, Names stays null.
                        this.names = new Hashtable();
                        foreach (XmlNode name in node.ChildNodes)
                        {
                            // Hashtable.Add throws if a child element name repeats.
                            this.names.Add(name.LocalName, name.FirstChild.Value);
                        }
                        break;
                }
            }
        }
        #endregion

        #region Properties
        public Hashtable Names
        {
            get { return names; }
        }
        public string Version
        {
            get { return version; }
        }
        #endregion
    }
}
