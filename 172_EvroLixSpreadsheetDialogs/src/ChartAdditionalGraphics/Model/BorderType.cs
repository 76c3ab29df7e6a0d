/*
 * Lists border shapes; each XmlEnum attribute sets the text XmlSerializer writes, such as
 * roundrectangle, apart from the member identifier.
 */
namespace EvroLix.SpreadsheetDialogs.ChartAdditionalGraphics.Model
{
  /// <summary>
  /// Defines how border should be painted
  /// </summary>
  public enum BorderType
  {
    [System.Xml.Serialization.XmlEnum(Name = "none")]
    none,
    [System.Xml.Serialization.XmlEnum(Name = "rectangle")]
    rectangle,
    [System.Xml.Serialization.XmlEnum(Name = "roundrectangle")]
    roundrectangle,
    [System.Xml.Serialization.XmlEnum(Name = "oval")]
    oval,    
  }
}
