/*
 * Resolves the localized display name or description of a permission from an XML fragment whose
 * root is Permission, and falls back to a default the caller supplies. Name and Description each
 * parse the XML, take the first DisplayName or Description child and pass it to GetValue, which
 * picks a child element named after a culture. Any exception from parsing or lookup is swallowed,
 * so malformed XML yields the default.
 */
using System;
using System.Globalization;
using System.Xml;
using System.Threading;
using ZalneZa.Repository.Contracts.DataContracts;

namespace ZalneZa.Repository.Core.Permissions
{
    /// <summary>
    /// Helper class for reading the XML representation of a permission.
    /// </summary>
    class PermissionXml
    {
        public static string Name(string name, string xml, string culture)
        {
            // The passed-in name is returned when xml is null, the root is not Permission, there
            // is no DisplayName child, no culture child matches, or any exception occurs.
            string ret = name;
            if (xml != null)
            {
                try
                {
                    XmlDocument document = new XmlDocument();
                    document.LoadXml(xml);
                    if (document != null && document.DocumentElement.Name == "Permission")
                    {
                        for (int idx = 0; idx < document.DocumentElement.ChildNodes.Count; idx++)
                        {
                            if (document.DocumentElement.ChildNodes[idx].Name == "DisplayName")
                            {
                                // Only the first DisplayName child is used, and a null from
                                // GetValue keeps the default instead of replacing it with null.
                                ret = GetValue(document.DocumentElement.ChildNodes[idx], culture) ?? ret;
                                break;
                            }
                        }
                    }
                }
                catch { }
            }
            return ret;
        }

        public static string Description(string description, string xml, string culture)
        {
            // Works like Name but looks for the Description child and keeps the passed-in
            // description as the default.
            string ret = description;
            if (xml != null)
            {
                try
                {
                    XmlDocument document = new XmlDocument();
                    document.LoadXml(xml);
                    if (document != null && document.DocumentElement.Name == "Permission")
                    {
                        for (int idx = 0; idx < document.DocumentElement.ChildNodes.Count; idx++)
                        {
                            if (document.DocumentElement.ChildNodes[idx].Name == "Description")
                            {
                                ret = GetValue(document.DocumentElement.ChildNodes[idx], culture) ?? ret;
                                break;
                            }
                        }
                    }
                }
                catch { }
            }
            return ret;
        }

        /// <summary>
        /// Tries three child elements of node in turn: the exact culture name, then its parent
        /// culture, then en. For culture "de-AT" it looks for de-AT, then de, then en, and returns
        /// the InnerText of the first one found, or null if none exists.
        /// </summary>
        private static string GetValue(XmlNode node, string culture)
        {
            string res = null;
            string cult = culture;
            // A null or empty culture means the current thread's UI culture.
            if (cult == null) cult = Thread.CurrentThread.CurrentUICulture.Name;
            else if (cult.Length == 0) cult = Thread.CurrentThread.CurrentUICulture.Name;
            XmlNode culutureNode = node.SelectSingleNode(cult);
            if (culutureNode == null)
            {
                try
                {
                    // CreateSpecificCulture throws for unknown names, and that exception is
                    // ignored so the lookup goes on to the en fallback.
                    CultureInfo c = CultureInfo.CreateSpecificCulture(cult);
                    if (c != null) culutureNode = node.SelectSingleNode(c.Parent.Name);
                }
                catch (Exception) { }
            }
            if (culutureNode == null)
            {
                //Fallback to english culture
                culutureNode = node.SelectSingleNode("en");
            }

            //If we have found a node then we will assign the text
            if (culutureNode != null) res = culutureNode.InnerText;

            //Return result string
            return res;
        }
    }
}
