using System;
using System.Xml;

namespace AlnoLix.Tree
{
    /// <summary>
    /// Provides tooling to parse localized PermissionXML
    /// </summary>
    internal class PermissionXML
    {
        /// <summary>
        /// Prevents a default instance of the <see cref="PermissionXML"/> class from being created.
        /// </summary>
        private PermissionXML() { }

        /// <summary>
        /// Returns the Name or localized name
        /// </summary>
        /// <param name="obj">The permission Setting object</param>
        /// <param name="culture">The culture.</param>
        /// <returns></returns>
        [Obsolete("Function no longer in use. Setting the Name parameter will be obsolete. Name property will be used instead.")]
        public static string Name(Setting obj, string culture)
        {
            // A null obj gives an empty string, but a null result from the XML overload is passed
            // on as null.
            string name = string.Empty;
            if (obj != null)
            {
                if (obj.XMLDefinition != null)
                {
                    name = Name(obj.XMLDefinition, culture);
                }
                else
                {
                    name = obj.Name;
                }
            }
            return name;
        }
        /// <summary>
        /// Returns the Name or localized name
        /// </summary>
        /// <param name="XML"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public static string Name(string XML, string culture)
        {
            // Null is returned for null XML, unparsable XML, a root element other than Permission,
            // or a missing DisplayName.
            string s = null;
            if (XML != null)
            {
                try
                {
                    XmlDocument xdoc = new XmlDocument();
                    // No resolver is set, so external entities and DTDs are not fetched while
                    // parsing.
                    xdoc.XmlResolver = null;
                    xdoc.LoadXml(XML);

                    if (xdoc != null && xdoc.DocumentElement.Name == "Permission")
                    {
                        for (int i = 0; i < xdoc.DocumentElement.ChildNodes.Count; i++)
                        {
                            // Only the first DisplayName child is used.
                            if (xdoc.DocumentElement.ChildNodes[i].Name == "DisplayName")
                            {
                                s = GetValue(xdoc.DocumentElement.ChildNodes[i], culture);
                                break;
                            }
                        }
                    }
                }
                catch
                {
                    // failure while parsing XML
                }
            }
            return s;
        }

        /// <summary>
        /// Returns the Description or localized description for a permission
        /// </summary>
        /// <param name="obj">The permission <see cref="Setting"/> object</param>
        /// <param name="culture">The culture</param>
        /// <returns></returns>
        [Obsolete("Function no longer in use. Setting the Description parameter will be obsolete. Description property will be used instead.")]
        public static string Description(Setting obj, string culture)
        {
            // A null obj gives an empty string; a null result from the XML overload is returned as
            // null.
            string s = string.Empty;
            if (obj != null)
            {
                if (obj.XMLDefinition != null)
                {
                    s = Description(obj.XMLDefinition, culture);
                }
                else
                {
                    s = obj.Description;
                }
            }
            return s;
        }
        /// <summary>
        /// Returns the Description or localized description for a permission
        /// </summary>
        /// <param name="XML"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public static string Description(string XML, string culture)
        {
            // Null is returned for null or unparsable XML, a root element other than Permission,
            // or a missing Description.
            string s = null;
            if (XML != null)
            {
                try
                {
                    XmlDocument xdoc = new XmlDocument();
                    xdoc.XmlResolver = null;
                    xdoc.LoadXml(XML);

                    if (xdoc != null && xdoc.DocumentElement.Name == "Permission")
                    {
                        for (int i = 0; i < xdoc.DocumentElement.ChildNodes.Count; i++)
                        {
                            // Only the first Description child is used.
                            if (xdoc.DocumentElement.ChildNodes[i].Name == "Description")
                            {
                                s = GetValue(xdoc.DocumentElement.ChildNodes[i], culture);
                                break;
                            }
                        }
                    }
                }
                catch
                {
                    // failure while parsing XML
                }
            }
            return s;
        }

        #region PRIVATE

        /// <summary>
        /// Returns the localized attribute value from the XML document
        /// </summary>
        /// <param name="node"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        private static string GetValue(XmlNode node, string culture)
        {
            string s = null;
            string c = culture;
            // Null and empty cultures both fall back to the current UI culture.
            if (c == null)
            {
                c = System.Threading.Thread.CurrentThread.CurrentUICulture.Name;
            }
            else if (c.Length == 0)
            {
                c = System.Threading.Thread.CurrentThread.CurrentUICulture.Name;
            }
            // The culture name is used as an XPath child name, so a name that is not valid XPath
            // throws out of this method.
            XmlNode val = node.SelectSingleNode(c);
            if (val == null)
            {
                try
                {
                    // Go up a level to look for a less specific culture than the request
                    System.Globalization.CultureInfo current = System.Globalization.CultureInfo.CreateSpecificCulture(c);
                    if (current != null)
                    {
                        // For example, for "de-AT" with no de-AT child, the "de" child is tried
                        // next.
                        val = node.SelectSingleNode(current.Parent.Name);
                    }
                }
                catch (Exception)
                {
                    // culture is not valid
                }
            }
            if (val == null)
            {
                // English is the last fallback; if it is missing too, the result is null.
                val = node.SelectSingleNode("en");
            }
            if (val != null)
            {
                s = val.InnerText;
            }
            return s;
        }

        #endregion PRIVATE
    }
}
