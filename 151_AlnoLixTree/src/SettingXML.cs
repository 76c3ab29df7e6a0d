/*
 * Reads localized texts out of a setting's XML definition: the display name, the description and
 * the value labels of a ValueRange. Each text sits in child elements named after a culture, such
 * as en. Every lookup tries the requested culture, or the current UI culture when none is given,
 * then that culture's parent, then en. Name streams the XML with an XmlTextReader and gathers
 * DisplayName children into a list keyed by lowercased element name, while Description and Values
 * load an XmlDocument and walk the root's direct children. Parse errors are swallowed, so the
 * string methods return null and Values returns null or a partly filled list.
 */
using System;
using System.Threading;
using System.Xml;
using System.IO;
using System.Collections.Generic;
using System.Globalization;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	/// <summary>
	///	Converte un campo XML di definizione di un setting in una stringa.
	///	XML Tipo: 
	///	<Setting>
	///		<DisplayName><en>Shutdown application</en></DisplayName>
	///		<DataType>STRING</DataType>
	///		<ValueRange ValueType="VALUE LIST">
	///			<Value Value="0"><en>Inactive</en></Value>
	///			<Value Value="1"><en>Active</en></Value>
	///		</ValueRange>
	///		<Description><en>Server operation status</en></Description>
	///		<SettingGroup>Application\Filters</SettingGroup>
	///	</Setting>
	/// </summary>
	public class SettingXML
	{
        /// <summary>
        /// Only static helpers are offered; the private constructor keeps the class from being
        /// instantiated.
        /// </summary>
        private SettingXML()
        {
        }

		/// <summary>
		/// Legge il nome da uno XML specifico per i setting
		/// </summary>
        public static string Name(Setting obj, string culture)
        {
            string strResult = String.Empty;

            if (obj != null)
            {
                // Null or empty definitions fall back to obj.Name, but a definition with no
                // matching culture yields null, not obj.Name.
                if (!string.IsNullOrEmpty(obj.XMLDefinition))
                {
                    strResult = Name(obj.XMLDefinition, culture);
                }
                else
                {
                    strResult = obj.Name;
                }
            }

            return strResult;
        }

		/// <summary>
		/// Legge il nome da uno XML specifico per i setting
		/// </summary>
        public static string Name(string XML, string culture)
        {
            string strResult = null;

            if ((XML != null))
            {
                try
                {
                    using (StringReader stringReader = new StringReader(XML))
                    using (XmlTextReader reader = new XmlTextReader(stringReader))
                    {
                        reader.XmlResolver = null;
                        // A culture element is recorded only once both a Setting and a DisplayName
                        // start tag have been seen; elements before them are ignored.
                        bool bolSetting = false;
                        bool bolDisplayName = false;
                        string strActual = string.Empty;
                        SortedList<string, string> lstValue = new SortedList<string, string>();
                        bool bolEnd = false;

                        // Reading stops at the first DisplayName end tag, so Description and
                        // ValueRange entries later in the XML are never read here.
                        while (reader.Read() && !bolEnd)
                        {
                            switch (reader.NodeType)
                            {
                                case XmlNodeType.Element:
                                    {
                                        if (reader.Name == "Setting")
                                        {
                                            bolSetting = true;
                                        }
                                        else if (reader.Name == "DisplayName")
                                        {
                                            bolDisplayName = true;
                                        }
                                        else if (bolSetting)
                                        {
                                            if (bolDisplayName)
                                            {
                                                // Keys are lowercased so the list lookup can ignore
                                                // case; a culture repeated inside DisplayName makes
                                                // Add throw, and the catch leaves the result null.
                                                strActual = reader.Name.ToLowerInvariant();
                                                lstValue.Add(strActual, null);
                                            }
                                        }
                                        break;
                                    }

                                case XmlNodeType.EndElement:
                                    {
                                        if (reader.Name == "DisplayName")
                                        {
                                            bolEnd = true;
                                        }

                                        break;
                                    }

                                case XmlNodeType.Text:
                                    {
                                        // Text goes only to the element opened last, and only
                                        // once, since strActual is cleared; a culture element with
                                        // no text keeps a null value.
                                        if (strActual != string.Empty)
                                        {
                                            lstValue[strActual] = reader.Value;
                                            strActual = string.Empty;
                                        }

                                        break;
                                    }

                                case XmlNodeType.Attribute:
                                    {
                                        // Nulla.
                                        break;
                                    }
                            }
                        }

                        // For example, with <en>Shutdown</en> and <it>Arresto</it> and culture
                        // "it-IT", the key "it-it" is absent, the parent "it" is found and
                        // "Arresto" is returned; "de-DE" finds neither "de-de" nor "de" and
                        // returns "Shutdown".
                        strResult = GetValue(lstValue, culture);
                    }
                }
                catch
                {
                    // Nulla.
                }
            }

            return strResult;
        }

		/// <summary>
		/// Legge la descrizione da uno XML specifico per i setting
		/// </summary>
        public static string Description(Setting obj, string culture)
        {
            string strResult = string.Empty;

            if (obj != null)
            {
                // Only null falls back here; an empty definition is passed on, LoadXml throws on
                // it, and the result is null.
                if (obj.XMLDefinition != null)
                {
                    strResult = Description(obj.XMLDefinition, culture);
                }
                else
                {
                    strResult = obj.Description;
                }
            }

            return strResult;
        }

		/// <summary>
		/// Legge la descrizione da uno XML specifico per i setting
		/// </summary>
        public static string Description(string XML, string culture)
        {
            string strResult = null;

            if ((XML != null))
            {
                try
                {
                    XmlDocument doc = new XmlDocument();
                    doc.XmlResolver = null;
                    doc.LoadXml(XML);

                    // The root must be Setting; any other root gives null.
                    if (doc != null && doc.DocumentElement.Name == "Setting")
                    {
                        for (int i = 0; i < doc.DocumentElement.ChildNodes.Count; i++)
                        {
                            // Only the first Description child is read; later ones are ignored.
                            if (doc.DocumentElement.ChildNodes[i].Name == "Description")
                            {
                                strResult = GetValue(doc.DocumentElement.ChildNodes[i], culture);
                                break;
                            }
                        }
                    }
                }
                catch
                {
                    // Nulla.
                }
            }

            return strResult;
        }

		/// <summary>
		/// Legge i campi di tipo range per i setting
		/// </summary>
        public static SortedList<string, string> Values(string XML, string culture)
        {
            SortedList<string, string> lstResult = null;

            if ((XML != null))
            {
                try
                {
                    XmlDocument doc = new XmlDocument();
                    doc.XmlResolver = null;
                    doc.LoadXml(XML);

                    if (doc != null && doc.DocumentElement.Name == "Setting")
                    {
                        for (int i = 0; i < doc.DocumentElement.ChildNodes.Count; i++)
                        {
                            if (doc.DocumentElement.ChildNodes[i].Name == "ValueRange")
                            {
                                // Each ValueRange child starts a new list, so with several
                                // ValueRange elements only the last one's values are returned.
                                lstResult = new SortedList<string, string>();

                                for (int j = 0; j < doc.DocumentElement.ChildNodes[i].ChildNodes.Count; j++)
                                {
                                    // The ValueType attribute is not checked; every child of
                                    // ValueRange is passed on, and a child with no matching
                                    // culture element adds nothing.
                                    GetValuePair(doc.DocumentElement.ChildNodes[i].ChildNodes[j], culture, ref lstResult);
                                }
                            }
                        }
                    }
                }
                catch
                {
                    // Nulla.
                }
            }

            return lstResult;
        }

        private static void GetValuePair(XmlNode node, string culture, ref SortedList<string, string> result)
        {
            string strCultureToFind = culture;
            // A null or empty culture falls back to the thread's current UI culture name, for
            // example "it-IT".
            if (strCultureToFind == null)
                strCultureToFind = Thread.CurrentThread.CurrentUICulture.Name;
            else if (strCultureToFind.Length == 0)
                strCultureToFind = Thread.CurrentThread.CurrentUICulture.Name;

            // The culture name is used as an XPath child step, so "it-IT" selects a direct <it-IT>
            // child; unlike Name, this match is case-sensitive.
            XmlNode resultNode = node.SelectSingleNode(strCultureToFind);

            if (resultNode == null)
            {
                try
                {
                    // CreateSpecificCulture turns a neutral or specific name into a specific
                    // culture whose Parent is the neutral one, so "it-CH" falls back to an <it>
                    // child; unknown names throw, and the catch leads on to en.
                    CultureInfo cultureToFind = CultureInfo.CreateSpecificCulture(strCultureToFind);

                    if (cultureToFind != null)
                    {
                        resultNode = node.SelectSingleNode(cultureToFind.Parent.Name);
                    }
                }
                catch (Exception)
                {
                    // Ok.
                }
            }

            if (resultNode == null)
                resultNode = node.SelectSingleNode("en");

            if (resultNode != null)
            {
                // The key is the node's Value attribute; a missing attribute or a repeated key
                // throws, and the catch in Values then ends the fill with the list built so far.
                result.Add(node.Attributes["Value"].Value, resultNode.InnerText);
            }
        }

        /// <summary>
        /// Uses the same order as GetValuePair (culture, then parent, then en) and returns the
        /// InnerText of the match, or null when none is found.
        /// </summary>
        private static string GetValue(XmlNode node, string culture)
        {
            string strResult = null;
            string strCultureToFind = culture;
            if (strCultureToFind == null)
                strCultureToFind = Thread.CurrentThread.CurrentUICulture.Name;
            else if (strCultureToFind.Length == 0)
                strCultureToFind = Thread.CurrentThread.CurrentUICulture.Name;

            XmlNode resultNode = node.SelectSingleNode(strCultureToFind);

            if (resultNode == null)
            {
                try
                {
                    CultureInfo cultureToFind = CultureInfo.CreateSpecificCulture(strCultureToFind);

                    if (cultureToFind != null)
                    {
                        resultNode = node.SelectSingleNode(cultureToFind.Parent.Name);
                    }
                }
                catch (Exception)
                {
                    // Ok.
                }
            }

            if (resultNode == null)
                resultNode = node.SelectSingleNode("en");

            if (resultNode != null)
            {
                strResult = resultNode.InnerText;
            }

            return strResult;
        }

        /// <summary>
        /// Legge un valore da un SortedList
        /// </summary>
        private static string GetValue(SortedList<string, string> list, string culture)
        {
            string strResult = null;
            string strCultureToFind = culture;
            if (strCultureToFind == null)
                strCultureToFind = Thread.CurrentThread.CurrentUICulture.Name;
            else if (strCultureToFind.Length == 0)
                strCultureToFind = Thread.CurrentThread.CurrentUICulture.Name;

            // Keys were lowercased when the list was built, so the culture is lowercased too:
            // "it-IT" looks up "it-it".
            if (list.ContainsKey(strCultureToFind.ToLowerInvariant()))
            {
                strResult = list[strCultureToFind.ToLowerInvariant()];
            }
            else
            {
                try
                {
                    CultureInfo cultureToFind = CultureInfo.CreateSpecificCulture(strCultureToFind);

                    if (cultureToFind != null
                        && list.ContainsKey(cultureToFind.Parent.Name.ToLowerInvariant()))
                    {
                        // Parent names are lowercased the same way, so "it-IT" falls back to the
                        // key "it".
                        strResult = list[cultureToFind.Parent.Name.ToLowerInvariant()];
                    }
                }
                catch (Exception)
                {
                    // Ok.
                }

                // en is tried only when neither the culture nor its parent gave a non-null value,
                // including when culture parsing threw.
                if (strResult == null
                    && list.ContainsKey("en"))
                    strResult = list["en"];
            }

            return strResult;
        }
    }
}
