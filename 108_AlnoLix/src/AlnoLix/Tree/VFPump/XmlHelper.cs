/*
 * Turns pump configuration XML into lookup structures. Icon nodes become a Hashtable of loaded
 * icons keyed by their type attribute, name and shortcut children become tables from element name
 * to text, and action children become a list of ActionLoader objects. The methods are static,
 * share no state and can be called in any order.
 */
using System.Collections;
using System.IO;
using System.Xml;

namespace AlnoLix.Tree.VFPump
{
    class XmlHelper
    {

        #region Global Methods

        public static Hashtable GetIcons(XmlNodeList icons, string path)
        {
            // Stays null when icons is null or empty, so callers get null rather than an empty
            // table.
            Hashtable imageList = null;

            if (icons != null && icons.Count > 0)
            {
                imageList = new Hashtable();
                foreach (XmlNode icon in icons)
                {
                    string file = icon.Attributes["name"].Value;
                    string type = icon.Attributes["type"].Value;
                    // The file name is resolved against path, and the Icon constructor throws if
                    // the file cannot be read.
                    System.Drawing.Icon iconFile = new System.Drawing.Icon(Path.Combine(path, file));
                    // Hashtable.Add throws ArgumentException if two icon nodes share a type.
                    imageList.Add(type, iconFile);
                }
            }
            return imageList;
        }

        public static Hashtable GetNames(XmlNode nameParent)
        {
            Hashtable names = new Hashtable();
            foreach (XmlNode name in nameParent.ChildNodes)
            {
                // Key is the child's element name and value its first child's text; a duplicate
                // element name makes Add throw, and an empty element has no FirstChild.
                names.Add(name.LocalName, name.FirstChild.Value);
            }
            return names;
        }

        public static ArrayList GetActions(XmlNode actionNode)
        {
            ArrayList actions = new ArrayList();
            foreach (XmlNode an in actionNode.ChildNodes)
            {
                actions.Add(new ActionLoader(an));
            }
            return actions;
        }

        public static Hashtable GetShortcuts(XmlNode shortcutNode)
        {
            Hashtable shortcuts = new Hashtable();
            // Unlike GetNames, a null node yields an empty table instead of throwing.
            if (shortcutNode != null)
            {
                foreach (XmlNode shortcut in shortcutNode.ChildNodes)
                {
                    shortcuts.Add(shortcut.LocalName, shortcut.FirstChild.Value);
                }
            }
            return shortcuts;
        }

        #endregion

    }
}
