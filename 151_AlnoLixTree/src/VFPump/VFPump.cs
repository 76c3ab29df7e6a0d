/*
 * Turns XML configuration into lookup tables and per-node settings for a tree. XmlHelper's static
 * methods flatten child elements into hashtables keyed by element name or by an attribute, load
 * icon files from a media folder, and wrap action elements in loaders. TreeNodeLoader reads the
 * attributes of one vf-tree-node element into integer ids and a query string. It then calls
 * XmlHelper to fill its captions and icons, taking the media folder from the Configurator it is
 * given.
 */
namespace AlnoLix.Tree.VFPump
{
    using System;
    using System.Collections;
    using System.IO;
    using System.Xml;
    using System.Drawing;

    class XmlHelper
    {
        // ------------------------------------------------------------------------------------------
        // Load icons into a hashtable.
        // ------------------------------------------------------------------------------------------
        public static Hashtable GetIcons(XmlNodeList icons, string path)
        {
            // Stays null rather than empty when the list is null or has no items, so callers of
            // this method, unlike the others here, must check for null.
            Hashtable list = null;
            if (icons != null && icons.Count > 0)
            {
                list = new Hashtable();
                string iconName, iconType;
                Icon icn;
                foreach (XmlNode node in icons)
                {
                    // Both attributes must be present on every icon element; the type becomes the
                    // key, so two icons of the same type make Hashtable.Add throw.
                    iconName = node.Attributes["name"].Value;
                    iconType = node.Attributes["type"].Value;
                    // The icon is loaded at configuration time from the file found by joining the
                    // given folder and the name attribute with Path.Combine.
                    icn = new Icon(Path.Combine(path, iconName));
                    list.Add(iconType, icn);
                }

            }
            return list;
        }

        // ------------------------------------------------------------------------------------------
        // Load name collection into a hashtable.
        // ------------------------------------------------------------------------------------------
        public static Hashtable GetNames(XmlNode nameParent)
        {
            // Each child element adds its local name as key and the value of its first child, its
            // text, as value; for example, caption with text Orders gives caption mapped to
            // Orders. The parent must not be null, and a repeated element name makes Add throw.
            Hashtable list = new Hashtable();
            foreach (XmlNode node in nameParent.ChildNodes)
            {
                list.Add(node.LocalName, node.FirstChild.Value);
            }
            return list;
        }

        public static ArrayList GetActions(XmlNode actionNode)
        {
            // Every child node of the action element gets its own ActionLoader, and the list keeps
            // document order.
            ArrayList actions = new ArrayList();
            foreach (XmlNode xmlNode in actionNode.ChildNodes)
            {
                actions.Add(new ActionLoader(xmlNode));
            }
            return actions;
        }

        public static Hashtable GetShortcuts(XmlNode shortcutNode)
        {
            Hashtable shortcuts = new Hashtable();
            // A missing shortcut element is allowed here and yields an empty table, not null.
            if (shortcutNode != null)
            {
                foreach (XmlNode node in shortcutNode.ChildNodes)
                {
                    shortcuts.Add(node.LocalName, node.FirstChild.Value);
                }
            }
            return shortcuts;
        }
    }

    /// <summary>
    /// Holds the settings of one tree node as read from its XML element; nothing changes them after
    /// construction, and all are exposed read-only.
    /// </summary>
    class TreeNodeLoader
    {
        private string query;

        private int contextMenuId;

        private int subsystemId;

        private int iconProviderSubsystemId;

        private int actionId;

        private Hashtable names;

        private Configurator configurator;

        private Hashtable customIcons;

        // ------------------------------------------------------------------------------------------
        // Tree node object constructor.
        // ------------------------------------------------------------------------------------------
        public TreeNodeLoader(XmlNode node, Configurator configurator)
        {
            this.configurator = configurator;
            // Set first so that Query never returns null, even when the element has no query
            // attribute or is not a vf-tree-node.
            this.query = string.Empty;

            // Only vf-tree-node elements are read; for any other element the ids stay 0 and the
            // caption and icon tables stay null.
            switch (node.LocalName)
            {
                case "vf-tree-node":
                    foreach (XmlAttribute attr in node.Attributes)
                    {
                        // Attributes not listed are ignored, and a missing numeric attribute
                        // leaves its id at 0; text that is not an integer makes Convert.ToInt32
                        // throw.
                        switch (attr.LocalName)
                        {
                            case "action":
                                this.actionId = Convert.ToInt32(node.Attributes[attr.LocalName].Value);
                                continue;

                            case "subsystem":
                                this.subsystemId = Convert.ToInt32(node.Attributes[attr.LocalName].Value);
                                continue;

                            case "iconprovider":
                                this.iconProviderSubsystemId = Convert.ToInt32(node.Attributes[attr.LocalName].Value);
                                continue;

                            case "contextmenu":
                                this.contextMenuId = Convert.ToInt32(node.Attributes[attr.LocalName].Value);
                                continue;
                            case "query":
                                {
                                    this.query = node.Attributes[attr.LocalName].Value;

                                    // This break leaves only the inner switch, so the loop still
                                    // goes on to the next attribute, just like the continue
                                    // statements above.
                                    break;
                                }
                        }
                    }

                    // Only the first name child is used, and one must exist, since the match is
                    // passed on without a check.
                    names = XmlHelper.GetNames(node.SelectNodes("name")[0]);
                    // With no icon children this leaves CustomIcons null, because GetIcons returns
                    // null for an empty list.
                    customIcons = XmlHelper.GetIcons(node.SelectNodes("icon"), this.configurator.MediaPath);
                    break;
            }
        }

        #region Public Members
        public int SubsystemId
        {
            get
            {
                return subsystemId;
            }
        }

        // ------------------------------------------------------------------------------------------
        // Icon collection of a tree node.
        // ------------------------------------------------------------------------------------------
        public Hashtable CustomIcons
        {
            get
            {
                return customIcons;
            }
        }

        public int IconProviderSubsystemId
        {
            get
            {
                return iconProviderSubsystemId;
            }
        }

        public int ActionId
        {
            get
            {
                return actionId;
            }
        }

        // ------------------------------------------------------------------------------------------
        // Name collection of a tree node.
        // ------------------------------------------------------------------------------------------
        public Hashtable Captions
        {
            get
            {
                return names;
            }
        }

        public string Name
        {
            get
            {
                // Joins the subsystem and action ids, so subsystem 3 and action 12 give VFTNN3.12;
                // two nodes with the same pair get the same name, whatever their other ids.
                return "VFTNN" + this.subsystemId + "." + this.actionId;
            }
        }

        public int ContextMenuId
        {
            get
            {
                return contextMenuId;
            }
        }

        public string Query
        {
            get
            {
                return query;
            }
        }
        #endregion
    }
}
