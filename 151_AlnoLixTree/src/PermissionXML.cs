/*
 * Reads localized display names and descriptions of permissions. The text comes from a Setting's
 * XML definition when it has one, and from its plain Name or Description otherwise. Both XML
 * overloads parse the string, require a root element named Permission, and take its first direct
 * child named DisplayName or Description. GetValue then picks a culture-named sub-element of that
 * child. Parse errors are swallowed, so callers get null instead of an exception.
 */
using System;
using System.Threading;
using System.Xml;

namespace AlnoLix.Tree
{
    internal class PermissionXML
    {
        private PermissionXML() { }

        /// <summary>
        /// Returns empty for a null setting. The XML path can still return null when the definition
        /// has no matching element or fails to parse.
        /// </summary>
        public static string Name(Setting obj, string culture)
        {
            string ret = string.Empty;

            if (obj != null)
            {
                if (obj.XMLDefinition != null)
                    ret = Name(obj.XMLDefinition, culture);
                else
                    ret = obj.Name;
            }

            return ret;
        }

        public static string Name(string XML, string culture)
        {
            string name = null;

            if (XML != null)
            {
                try
                {
                    XmlDocument doc = new XmlDocument();
                    // With no resolver, LoadXml does not fetch any external DTDs or entities the
                    // definition references.
                    doc.XmlResolver = null;
                    doc.LoadXml(XML);

                    // Reading the xml
                    if (doc != null && doc.DocumentElement.Name == "Permission")
                    {
                        // Only direct children of the root are scanned, and the loop stops at the
                        // first DisplayName.
                        for (int i = 0; i < doc.DocumentElement.ChildNodes.Count; ++i)
                        {
                            if (doc.DocumentElement.ChildNodes[i].Name == "DisplayName")
                            {
                                name = GetValue(doc.DocumentElement.ChildNodes[i], culture);

                                break;
                            }
                        }
                    }
                }
                catch
                {
                }
            }
            return name;
        }

        /// <summary>
        /// Mirrors Name: empty for a null setting, otherwise the XML lookup or the plain
        /// Description.
        /// </summary>
        public static string Description(Setting obj, string culture)
        {
            string ret = string.Empty;

            if (obj != null)
            {
                if (obj.XMLDefinition != null)
                    ret = Description(obj.XMLDefinition, culture);
                else
                    ret = obj.Description;
            }

            return ret;
        }

        public static string Description(string XML, string culture)
        {
            string description = null;

            if (XML != null)
            {
                try
                {
                    XmlDocument doc = new XmlDocument();
                    doc.XmlResolver = null;
                    doc.LoadXml(XML);

                    // Reading the xml
                    if (doc != null && doc.DocumentElement.Name == "Permission")
                    {
                        for (int i = 0; i < doc.DocumentElement.ChildNodes.Count; ++i)
                        {
                            if (doc.DocumentElement.ChildNodes[i].Name == "Description")
                            {
                                description = GetValue(doc.DocumentElement.ChildNodes[i], culture);
                                break;
                            }
                        }
                    }
                }
                catch
                {
                }
            }
            return description;
        }

        /// <summary>
        /// Picks the child element named after the culture, falling back in turn. Example: culture
        /// "fr-CA" tries &lt;fr-CA&gt;, then &lt;fr&gt; (the specific culture's parent), then
        /// &lt;en&gt;. A null or empty culture starts from the thread's UI culture name. Returns
        /// null when none of these exists, even if the node holds text directly.
        /// </summary>
        private static string GetValue(XmlNode node, string culture)
        {
            string txt = null;

            // 1 - Search for culture
            string cul = culture;
            // Use system culture if necessary
            if (cul == null) cul = Thread.CurrentThread.CurrentUICulture.Name;
            else if (cul.Length == 0) cul = Thread.CurrentThread.CurrentUICulture.Name;

            XmlNode ret = node.SelectSingleNode(cul);
            if (ret == null)
            {
                try
                {
                    // An unknown culture name makes this throw. The exception is swallowed, so the
                    // search still falls back to en.
                    System.Globalization.CultureInfo info = System.Globalization.CultureInfo.CreateSpecificCulture(cul);
                    if (info != null)
                    {
                        // 2 - Retry with the parent node (i.e. xx instead of xx-XX).
                        ret = node.SelectSingleNode(info.Parent.Name);
                    }
                }
                catch (Exception)
                {
                }
            }
            // 3 - Search in english if necessary
            if (ret == null)
            {
                ret = node.SelectSingleNode("en");
            }
            // 4 - Use the generic display name
            if (ret != null)
            {
                txt = ret.InnerText;
            }
            return txt;
        }
    }
}
