using System;
using System.Xml;
using System.Collections;

namespace AlnoLix.Tree.VFPump
{
    /// <summary>
    /// Loads and persists settings from and into a xml project file
    /// </summary>
    internal class ProjectLoader
    {
        #region Properties

        /// <summary>
        /// Gets the names of the project.
        /// </summary>
        /// <value>The names.</value>
        public Hashtable Names
        {
            get { return names; }
        }

        /// <summary>
        /// Gets the version of the xml project file.
        /// </summary>
        /// <value>The version.</value>
        public string Version
        {
            get { return version; }
        }

        #endregion

        #region Members

        private Hashtable names;
        /// <summary>
        /// This placeholder remains when the XML has no version node.
        /// </summary>
        private string version = "?.?.?.?";

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="ProjectLoader" /> class.
        /// </summary>
        /// <param name="nodes">The nodes.</param>
        public ProjectLoader(XmlNodeList nodes)
        {
            foreach (XmlNode node in nodes)
            {
                // Node names are matched without regard to case.
                switch (node.LocalName.ToLower()) {
                    case "version":
                        // Throws when a version element has no child node.
                        version = node.FirstChild.Value;
                        break;
                    case "name":
                        // multilanguage name
                        names = new Hashtable();
                        foreach (XmlNode child in node.ChildNodes)
                        {
                            // Keys are the child element names, such as language tags. A repeated
                            // child name throws, because Hashtable.Add refuses duplicate keys.
                            names.Add(child.LocalName, child.FirstChild.Value);
                        }
                        break;
                }
            }
        }
    }
}
