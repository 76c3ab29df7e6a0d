/*
 * Reads localized text from an XML definition string. It selects the DisplayName or Description
 * element, then an element named after the culture, falling back to the parent culture and then
 * "en". Blank input, a missing element or any exception yields null.
 */
using System.Globalization;
using ZalneZa.Common.Xml;

namespace ZalneZa.Repository.Metadata.Objects
{

  internal static class XmlDefinition
  {
    public static string GetName(string xml, string culture)
    {
      return GetNodeValue(xml, "DisplayName", culture);
    }

    public static string GetDescription(string xml, string culture)
    {
      return GetNodeValue(xml, "Description", culture);
    }

    /// <summary>
    /// Example: "de-AT" is tried, then "de", then "en", and null is returned if none matches.
    /// Loader exceptions are not caught here.
    /// </summary>
    public static string GetNodeCultureSpecificValue(XmlLoader loader, string culture)
    {
      if (!loader.SelectElement(culture))
      {
        culture = GetMainCulture(culture);
        if (culture == null || !loader.SelectElement(culture))
        {
          if (!loader.SelectElement("en"))
            return null;
        }
      }
      string value;
      loader.ReadElement<string>(out value);
      return value;
    }

    private static string GetNodeValue(string xml, string nodeName, string culture)
    {
      if (string.IsNullOrEmpty(xml))
        return null;
      try
      {
        XmlLoader loader = new XmlLoader(xml);
        if (loader.SelectElement(nodeName))
          return GetNodeCultureSpecificValue(loader, culture);
      }
      catch
      {
      }
      return null;
    }

    /// <summary>
    /// Returns the parent culture's name. For a neutral culture, an unknown name or null, it
    /// returns null; exceptions are swallowed.
    /// </summary>
    private static string GetMainCulture(string culture)
    {
      try
      {
        CultureInfo cultureInfo = CultureInfo.GetCultureInfo(culture);
        if (cultureInfo != null && cultureInfo.Parent != CultureInfo.InvariantCulture)
          return cultureInfo.Parent.Name;
      }
      catch
      {
      }
      return null;
    }
  }
}
