using System;
using System.Collections;
using System.Xml;
using System.IO;
using System.Drawing;
using ZalneZa.Common;

namespace ZalneZa.Repository.Metadata.VFPump
{
    /// <summary>
    /// Shared readers for the child nodes used by several loaders.
    /// </summary>
    class XmlHelper
    {
        /// <summary>
        /// Loads the icons described by the given icon nodes
        /// </summary>
        /// <param name="icons">Icon nodes with name and type attributes</param>
        /// <param name="path">Folder that holds the icon files</param>
        /// <returns>Hashtable of icons by type, or null when there are no icon nodes</returns>
        public static Hashtable GetIcons(XmlNodeList icons, string path)
        {
            Hashtable _icons = null;
            // Callers get null, not an empty table, when no icon nodes exist, so they must check
            // for null.
            if (icons != null && icons.Count > 0)
            {
                _icons = new Hashtable();
                string name, type;
                Icon contents;
                foreach (XmlNode iconNode in icons)
                {
                    name = iconNode.Attributes["name"].Value;
                    type = iconNode.Attributes["type"].Value;
                    // The icon file is opened at load time, so a missing file throws here.
                    contents = new Icon(Path.Combine(path, name));
                    // Hashtable.Add throws on a duplicate type, so each icon type may appear once
                    // per node.
                    _icons.Add(type, contents);
                }
            }
            
            
            return _icons;
        }

        /// <summary>
        /// Gets the name nodes of the tree node element.
        /// </summary>
        /// <param name="nameParent">Name parent node</param>
        /// <returns>Hashtable contains the names add ({locale,name})</returns>
        public static Hashtable GetNames(XmlNode nameParent)
        {
            Hashtable _names = new Hashtable();
            // Each child element's name is the locale key; a repeated locale throws, and an empty
            // child has no FirstChild and throws.
            foreach (XmlNode childNode in nameParent.ChildNodes)
            {
                _names.Add(childNode.LocalName, childNode.FirstChild.Value);
            }
            return _names;
        }

        /// <summary>
        /// Gets the action nodes of the tree node element.
        /// </summary>
        /// <param name="actionNode">Action node</param>
        /// <returns>ArrayList contains the ActionLoader objects</returns>
        public static ArrayList GetActions(XmlNode actionNode)
        {
            ArrayList actions = new ArrayList();
            foreach (XmlNode childNode in actionNode.ChildNodes)
            {
                actions.Add(new ActionLoader(childNode));
            }
            return actions;
        }

        /// <summary>
        /// Unlike GetNames, a null node yields an empty table instead of throwing.
        /// </summary>
        public static Hashtable GetShortcuts(XmlNode shortcutNode)
        {
            Hashtable shortcuts = new Hashtable();            
            if (shortcutNode != null)
            {
                foreach (XmlNode childNode in shortcutNode.ChildNodes)
                {
                    shortcuts.Add(childNode.LocalName, childNode.FirstChild.Value);
                }
            }
            return shortcuts;
        }
    }
}
