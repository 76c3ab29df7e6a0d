/*
 * Reads localized texts out of a setting's XML definition, whose root element is Setting. The Name
 * overloads stream the first DisplayName element into a culture-to-text list, while Description
 * and Values load the whole document and read child elements per culture. Every lookup tries the
 * requested culture, or the current UI culture when none is given, then that culture's parent,
 * then "en". Parse and lookup exceptions are swallowed, so callers of the XML overloads get null
 * or partial results instead of errors.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;

namespace AlnoLix.Tree
{
    public class SettingXML
    {

        /// <summary>
        /// A private constructor leaves only the static members usable.
        /// </summary>
        private SettingXML() { }

        /// <summary>
        /// Returns "" for a null Setting. It parses XMLDefinition when that is non-empty, which may
        /// yield null, and otherwise falls back to the plain Name.
        /// </summary>
        public static string Name(Setting obj, string culture)
        {
            string result = string.Empty;
            if (obj != null)
            {
                if (!string.IsNullOrEmpty(obj.XMLDefinition))
                {
                    result = Name(obj.XMLDefinition, culture);
                }
                else
                {
                    result = obj.Name;
                }
            }
            return result;
        }

        public static string Name(string XML, string culture)
        {
            string result = null;

            if (XML != null)
            {
                try
                {
                    using (TextReader _reader = new StringReader(XML))
                    {
                        using (XmlTextReader _cont = new XmlTextReader(_reader))
                        {
                            // With no resolver, external DTDs and entities referenced by the XML
                            // are not fetched.
                            _cont.XmlResolver = null;
                            bool settingIn = false;
                            bool displayNamesIn = false;
                            string lastName = string.Empty;
                            SortedList<string, string> names = new SortedList<string, string>();
                            bool finished = false;
                            while (_cont.Read() && !finished)
                            {
                                switch (_cont.NodeType)
                                {
                                    case XmlNodeType.Element:
                                        // Culture elements count only while inside both Setting
                                        // and DisplayName. Example:
                                        // <Setting><DisplayName><en>Speed</en><fr>Vitesse</fr></DisplayName></Setting>
                                        // yields {"en":"Speed","fr":"Vitesse"}. Keys are
                                        // lower-cased, so <en-GB> is stored as "en-gb".
                                        if (_cont.Name == "Setting")
                                        {
                                            settingIn = true;
                                        }
                                        else if (_cont.Name == "DisplayName")
                                        {
                                            displayNamesIn = true;
                                        }
                                        else if (settingIn)
                                        {
                                            if (displayNamesIn)
                                            {
                                                lastName = _cont.Name.ToLowerInvariant();
                                                // A second element with the same culture name makes
                                                // Add throw; the empty catch then leaves the method
                                                // returning null.
                                                names.Add(lastName, null);
                                            }
                                        }
                                        break;
                                    case XmlNodeType.EndElement:
                                        // Reading stops at the end of the first DisplayName, so
                                        // later elements are ignored.
                                        if (_cont.Name == "DisplayName")
                                        {
                                            finished = true;
                                        }
                                        break;
                                    case XmlNodeType.Text:
                                        // Only the first text after a culture element is stored.
                                        // lastName is then cleared so stray text is skipped, and
                                        // an empty culture element keeps a null value.
                                        if (lastName != string.Empty)
                                        {
                                            names[lastName] = _cont.Value;
                                            lastName = string.Empty;
                                        }
                                        break;
                                    case XmlNodeType.Attribute:
                                        break;
                                }
                            }
                            result = GetValue(names, culture);
                        }
                    }
                }
                catch 
                { }
            }
            return result;
        }

        /// <summary>
        /// Same null and fallback rules as Name(Setting, string), using Description instead of
        /// Name.
        /// </summary>
        public static string Description(Setting obj, string culture)
        {
            string result = string.Empty;
            if (obj != null)
            {
                if (!string.IsNullOrEmpty(obj.XMLDefinition))
                {
                    result = Description(obj.XMLDefinition, culture);
                }
                else
                {
                    result = obj.Description;
                }
            }
            return result;
        }

        public static string Description(string XML, string culture)
        {
            string result = null;
            if (XML != null)
            {
                try
                {
                    XmlDocument doc = new XmlDocument();
                    doc.XmlResolver = null;
                    doc.LoadXml(XML);

                    if (doc != null)
                    {
                        // Only a document whose root is Setting is searched, and only its first
                        // Description child is used; any other shape returns null.
                        if (doc.DocumentElement.Name == "Setting")
                        {
                            for (int i = 0; i < doc.DocumentElement.ChildNodes.Count; i++)
                            {
                                if (doc.DocumentElement.ChildNodes[i].Name == "Description")
                                {
                                    result = GetValue(doc.DocumentElement.ChildNodes[i], culture);
                                    break;
                                }
                            }
                        }
                    }
                }
                catch
                { }
            }
            return result;
        }

        /// <summary>
        /// Maps each ValueRange child's Value attribute to its localized text. Without a ValueRange
        /// the result is null. A later ValueRange replaces the list built from an earlier one, and
        /// an exception part-way leaves the pairs already added in the returned list.
        /// </summary>
        public static SortedList<string, string> Values(string XML, string culture)
        {
            SortedList<string, string> result = null;
            if (XML != null)
            {
                try
                {
                    XmlDocument doc = new XmlDocument();
                    doc.XmlResolver = null;
                    doc.LoadXml(XML);

                    if (doc != null)
                    {
                        if (doc.DocumentElement.Name == "Setting")
                        {
                            for (int i = 0; i < doc.DocumentElement.ChildNodes.Count; i++)
                            {
                                if (doc.DocumentElement.ChildNodes[i].Name == "ValueRange")
                                {
                                    result = new SortedList<string, string>();
                                    for (int j = 0; j < doc.DocumentElement.ChildNodes[i].ChildNodes.Count; j++)
                                    {
                                        GetValuePair(doc.DocumentElement.ChildNodes[i].ChildNodes[j], culture, ref result);
                                    }
                                }
                            }
                        }
                    }
                }
                catch
                { }
            }
            return result;
        }

        private static void GetValuePair(XmlNode node, string culture, ref SortedList<string, string> result)
        {
            // A null or empty culture falls back to the current thread's UI culture name.
            string cult = culture;
            if (cult == null)
            {
                cult = Thread.CurrentThread.CurrentUICulture.Name;
            }
            else if (cult.Length == 0)
            {
                cult = Thread.CurrentThread.CurrentUICulture.Name;
            }

            // The culture name is used as an XPath child-element name and matched
            // case-sensitively. Example: "en-GB" with no <en-GB> child tries
            // CreateSpecificCulture("en-GB").Parent.Name, which is "en", and then the explicit
            // "en" fallback.
            XmlNode selectedValue = node.SelectSingleNode(cult);
            if (selectedValue == null)
            {
                // try child culture (en-GB => en) 
                try
                {
                    CultureInfo ci = CultureInfo.CreateSpecificCulture(cult);
                    if (ci != null)
                    {
                        selectedValue = node.SelectSingleNode(ci.Parent.Name);
                    }
                }
                catch (Exception)
                { }
            }
            if (selectedValue == null) // Fallback to English
            {
                selectedValue = node.SelectSingleNode("en");
            }

            if (selectedValue != null)
            {
                // An entry with none of the tried cultures is left out. A missing Value attribute
                // or a repeated Value key throws, and Values catches it.
                result.Add(node.Attributes["Value"].Value, selectedValue.InnerText);
            }
        }

        /// <summary>
        /// Same culture order as GetValuePair, returning the chosen element's InnerText, or null
        /// when none matches.
        /// </summary>
        private static string GetValue(XmlNode node, string culture)
        {
            string result = null;

            string cult = culture;
            if (cult == null)
            {
                cult = Thread.CurrentThread.CurrentUICulture.Name;
            }
            else if (cult.Length == 0)
            {
                cult = Thread.CurrentThread.CurrentUICulture.Name;
            }
            XmlNode values = node.SelectSingleNode(cult);
            if (values == null)
            {
                // try child culture (en-GB => en) 
                try
                {
                    CultureInfo ci = CultureInfo.CreateSpecificCulture(cult);
                    if (ci != null)
                    {
                        values = node.SelectSingleNode(ci.Parent.Name);
                    }
                }
                catch (Exception)
                { }
            }

            if (values == null) // Fallback to English
            {
                values = node.SelectSingleNode("en");
            }

            if (values != null)
            {
                result = values.InnerText;
            }
            return result;
        }

        /// <summary>
        /// Get value string from list using supported cultures logic 
        /// Fall back to "en"
        /// </summary>
        /// <param name="list"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        private static string GetValue(SortedList<string, string> list, string culture)
        {
            string result = null;

            string cult = culture;
            if (cult == null)
            {
                cult = Thread.CurrentThread.CurrentUICulture.Name;
            }
            else if (cult.Length == 0)
            {
                cult = Thread.CurrentThread.CurrentUICulture.Name;
            }

            // Keys were lower-cased by Name, so the culture is lower-cased before lookup. An exact
            // hit is returned even when its stored text is null, and in that case no fallback is
            // tried.
            if ( list.ContainsKey(cult.ToLowerInvariant()) )
            { // easy...
                result = list[cult.ToLowerInvariant()];
            }
            else
            { // try child culture (en-GB => en)
                try
                {
                    // Example: "sv-SE" missing tries "sv". CreateSpecificCulture throws for
                    // unknown names; that is swallowed and the "en" fallback still runs.
                    CultureInfo ci = CultureInfo.CreateSpecificCulture(cult);
                    if (ci != null && list.ContainsKey(ci.Parent.Name.ToLowerInvariant()))
                    {
                         result = list[ci.Parent.Name.ToLowerInvariant()];
                    }
                }
                catch (Exception)
                { }

                // Fallback to English
                if (result == null && list.ContainsKey("en"))
                {
                    result = list["en"];
                }
            }
            return result;
        }
    }
}
