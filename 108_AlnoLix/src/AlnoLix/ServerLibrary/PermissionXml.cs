using System;
using System.Xml;
using System.Globalization;
using System.Threading;

namespace AlnoLix.ServerLibrary
{
	/// <summary>
	/// Reads permission xml on server site.
	/// </summary>
	internal class PermissionXml
	{
		private PermissionXml()
		{
		}

		/// <summary>
		/// Gets the name for an authorization object, based on a language specific name or
		/// per default the common language "en".
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="xml">The XML definition.</param>
		/// <param name="culture">The language of the required name.</param>
		/// <returns></returns>
		public static string Name(string name, string xml, string culture)
		{
			string result = name;

			if (xml != null)
			{
				try
				{
					XmlDocument document = new XmlDocument();
					document.LoadXml(xml);
					if (document != null)
					{
						if (document.DocumentElement.Name == "Permission")
						{
							for (int i = 0; i < document.DocumentElement.ChildNodes.Count; i++)
							{
								if (document.DocumentElement.ChildNodes[i].Name == "DisplayName")
								{
									result = GetValue(document.DocumentElement.ChildNodes[i], culture) ?? result;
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

			return result;
		}

		/// <summary>
		/// Gets the description for an authorization object, based on a language specific
		/// description or per default the common language "en".
		/// </summary>
		/// <param name="description">The description.</param>
		/// <param name="xml">The XML.</param>
		/// <param name="culture">The culture.</param>
		/// <returns></returns>
		public static string Description(string description, string xml, string culture)
		{
			string result = description;

			if (xml != null)
			{
				try
				{
					XmlDocument document = new XmlDocument();
					document.LoadXml(xml);
					if (document != null)
					{
						if (document.DocumentElement.Name == "Permission")
						{
							for (int i = 0; i < document.DocumentElement.ChildNodes.Count; i++)
							{
								if (document.DocumentElement.ChildNodes[i].Name == "Description")
								{
									result = GetValue(document.DocumentElement.ChildNodes[i], culture) ?? result;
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

			return result;
		}

		/// <summary>
		/// Gets the value.
		/// </summary>
		/// <param name="node">The node.</param>
		/// <param name="culture">The culture.</param>
		/// <returns></returns>
		private static string GetValue(XmlNode node, string culture)
		{
			string result = null;
			string check = culture;
			if (check == null)
			{
				check = Thread.CurrentThread.CurrentUICulture.Name;
			}
			else if (check.Length == 0)
			{
				check = Thread.CurrentThread.CurrentUICulture.Name;
			}

			XmlNode localized = node.SelectSingleNode(check);

			if (localized == null)
			{
				try
				{
					// Culture names that cannot be created are ignored here, and lookup moves on
					// to "en".
					CultureInfo cultureInfo = CultureInfo.CreateSpecificCulture(check);
					if (cultureInfo != null)
					{
						localized = node.SelectSingleNode(cultureInfo.Parent.Name);
					}
				}
				catch (Exception)
				{
				}
			}

			if (localized == null)
			{
				localized = node.SelectSingleNode("en");
			}
			
			if (localized != null)
			{
				result = localized.InnerText;
			}

			return result;
		}
	}
}
