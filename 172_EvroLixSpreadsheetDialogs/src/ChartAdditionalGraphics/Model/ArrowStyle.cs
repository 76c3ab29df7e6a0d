/*
 * Lists the shapes drawn at a line end; each XmlEnum attribute fixes the lowercase text
 * XmlSerializer uses.
 */
namespace EvroLix.SpreadsheetDialogs.ChartAdditionalGraphics.Model
{
  /// <summary>
  /// Defines how line end should be painted
  /// </summary>
  public enum ArrowStyle
  {
    /// <summary>
    /// Renaming a member keeps its stored text, since the attribute sets it.
    /// </summary>
    [System.Xml.Serialization.XmlEnum(Name = "none")]
    none,
    [System.Xml.Serialization.XmlEnum(Name = "normal")]
    normal,
    [System.Xml.Serialization.XmlEnum(Name = "open")]
    open,
    [System.Xml.Serialization.XmlEnum(Name = "stealth")]
    stealth,
    [System.Xml.Serialization.XmlEnum(Name = "diamond")]
    diamond,
    [System.Xml.Serialization.XmlEnum(Name = "oval")]
    oval
  }
}
