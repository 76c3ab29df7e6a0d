/*
 * Pulls localized text out of permission XML: Name reads the DisplayName child of a Permission
 * root, and Description reads the Description child. GetValue picks the text for a culture from
 * that node. A null string, a parse error or any other exception returns null.
 */
using System;
using System.Xml;
using System.Globalization;

namespace FendeZo
{
	internal class PermissionXML
	{
		private PermissionXML()
		{
		}

		public static string Name(string XML, string culture)
		{
			string Name = null;

			if (XML != null)
			{
				try
				{
					XmlDocument xml = new XmlDocument();
					// With no resolver, external DTDs and entities are not fetched while the
					// string is loaded.
					xml.XmlResolver = null;
					xml.LoadXml(XML);
					if (xml != null)
					{
						if (xml.DocumentElement.Name == "Permission")
						{
							// Only the first matching child is used.
							for (int i = 0; i < xml.DocumentElement.ChildNodes.Count; i++)
							{
								if (xml.DocumentElement.ChildNodes[i].Name == "DisplayName")
								{
									Name = GetValue(xml.DocumentElement.ChildNodes[i], culture);
									break;
								}
							}
						}
					}
				}
				catch
				{
				}
			}

			return Name;
		}

		public static string Description(string XML, string culture)
		{
			string Description = null;

			if (XML != null)
			{
				try
				{
					XmlDocument xml = new XmlDocument();
					xml.XmlResolver = null;
					xml.LoadXml(XML);
					if (xml != null)
					{
						if (xml.DocumentElement.Name == "Permission")
						{
							for (int i = 0; i < xml.DocumentElement.ChildNodes.Count; i++)
							{
								if (xml.DocumentElement.ChildNodes[i].Name == "Description")
								{
									Description = GetValue(xml.DocumentElement.ChildNodes[i], culture);
									break;
								}
							}
						}
					}
				}
				catch
				{
				}
			}

			return Description;
		}

		private static string GetValue(XmlNode node, string culture)
		{
			string Value = null;
			// For "de-CH" the lookup tries a "de-CH" element, then "de", the parent of the
			// specific culture, then "en". An unknown culture name skips the middle step.
			XmlNode xnode = node.SelectSingleNode(culture);

			if(xnode == null)
			{
				try
				{
					CultureInfo loc = CultureInfo.CreateSpecificCulture(culture);
					if(loc != null)
					{
						xnode = node.SelectSingleNode(loc.Parent.Name);
					}
				}
				catch(Exception)
				{
				}
			}

			if(xnode == null)
			    xnode = node.SelectSingleNode("en");
			    
			if(xnode != null)
			{
				Value = xnode.InnerText;
			}

			return Value;
		}
	}
}
