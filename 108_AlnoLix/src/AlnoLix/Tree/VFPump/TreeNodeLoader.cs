/*
 * Reads the settings of one tree node from a vf-tree-node element: numeric ids and a query from
 * its attributes, captions and an optional unique string ID from its first name child, and icons
 * from its icon children. The constructor does all the parsing, and the properties only return the
 * stored results, except UniqueStringID, which creates an ID on first read when none was parsed.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Collections;

using AlnoLix.Tools;

namespace AlnoLix.Tree.VFPump
{
    /// <summary>
    /// Reads a tree node definition from a vf-tree-node element.
    /// </summary>
    internal class TreeNodeLoader
    {
        private string query;
        private int contextMenuId;
        private int subsystemId;
        private int iconProviderSubsystemId;
        private int actionId;
        /// <summary>
        /// names and customIcons stay null unless the constructor saw a vf-tree-node element.
        /// </summary>
        private Hashtable names;
        private Configurator configurator;
        private Hashtable customIcons;
        /// <summary>
        /// Guid.Empty means no usable "un" attribute was found; UniqueStringID replaces it on first
        /// read.
        /// </summary>
        private Guid nameStringUniqueID = Guid.Empty;

        /// <summary>
        /// Fills a TreeNodeLoader class with values 
        /// from a XmlNode element
        /// </summary>
        /// <param name="node"></param>
        /// <param name="configurator"></param>
        public TreeNodeLoader(XmlNode node, Configurator configurator)
        {
            this.configurator = configurator;

            query = string.Empty;

            // Any other element name leaves every field at its default, with query set to "".
            switch (node.LocalName)
            {
                case "vf-tree-node":
                    foreach (XmlAttribute attribute in node.Attributes)
                    {
                        switch (attribute.LocalName)
                        {
                            case "action":
                                // Non-numeric values make Convert.ToInt32 throw out of the
                                // constructor. Unknown attributes are ignored, and absent ones
                                // leave their id at 0.
                                actionId = Convert.ToInt32(node.Attributes[attribute.LocalName].Value);
                                break;
                            case "subsystem":
                                subsystemId = Convert.ToInt32(node.Attributes[attribute.LocalName].Value);
                                break;
                            case "iconprovider":
                                iconProviderSubsystemId = Convert.ToInt32(node.Attributes[attribute.LocalName].Value);
                                break;
                            case "contextmenu":
                                contextMenuId = Convert.ToInt32(node.Attributes[attribute.LocalName].Value);
                                break;
                            case "query":
                                query = node.Attributes[attribute.LocalName].Value;
                                break;
                        }
                    }

                    // Takes the first name child. If there is none, or it has no "un" attribute or
                    // a malformed GUID, the exception is caught and the ID stays empty.
                    XmlElement nameElement = node.SelectNodes("name")[0] as XmlElement;
                    try
                    {
                        string uniqueId = nameElement.Attributes["un"].Value;
                        nameStringUniqueID = new Guid(uniqueId);
                    }
                    catch
                    { }
                    names = XmlHelper.GetNames(nameElement);
                    names = XmlHelper.GetNames(node.SelectNodes("name")[0]);
                    // Icon elements are resolved against the configurator's MediaPath.
                    customIcons = XmlHelper.GetIcons(node.SelectNodes("icon"), this.configurator.MediaPath);
                    break;
            }
        }

        public Guid UniqueStringID
        {
            get
            {
                // The generated GUID is stored, so every later read returns the same value.
                if (nameStringUniqueID == Guid.Empty)
                {
                    nameStringUniqueID = Guid.NewGuid();
                }
                return nameStringUniqueID;
            }
        }

        public int SubsystemId
        {
            get { return subsystemId; }
        }

        public Hashtable CustomIcons
        {
            get { return customIcons; }
        }

        public int IconProviderSubsystemId
        {
            get { return iconProviderSubsystemId; }
        }

        public int ActionId
        {
            get { return actionId; }
        }

        public Hashtable Captions
        {
            get { return names; }
        }

        public string Name
        {
            // Built from the two ids; example: subsystem 4 and action 17 give "VFTNN4.17".
            get { return "VFTNN" + subsystemId.ToString() + "." + actionId.ToString(); }
        }

        public int ContextMenuId
        {
            get { return contextMenuId; }
        }

        public string Query
        {
            get { return query; }
        }
    }
}
