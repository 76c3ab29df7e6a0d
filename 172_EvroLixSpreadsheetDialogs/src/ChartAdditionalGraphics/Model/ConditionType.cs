/*
 * Lists the ways a condition is evaluated against chart points; each XmlEnum attribute fixes the
 * text XmlSerializer stores, and undefined is the zero default.
 */
namespace EvroLix.SpreadsheetDialogs.ChartAdditionalGraphics.Model
{
  /// <summary>
  /// Defines how condition is evaluated against point
  /// </summary>
  public enum ConditionType
  {
    [System.Xml.Serialization.XmlEnum(Name = "undefined")]
    undefined,

    [System.Xml.Serialization.XmlEnum(Name = "maximum")]
    maximum,

    [System.Xml.Serialization.XmlEnum(Name = "minimum")]
    minimum,

    [System.Xml.Serialization.XmlEnum(Name = "average")]
    average,
    
    [System.Xml.Serialization.XmlEnum(Name = "custom")]
    custom,

    [System.Xml.Serialization.XmlEnum(Name = "variable")]
    variable,

    [System.Xml.Serialization.XmlEnum(Name = "category")]
    category,

    /// <summary>
    /// Stored as categoryFirst, matching the member's own camel-case spelling exactly.
    /// </summary>
    [System.Xml.Serialization.XmlEnum(Name = "categoryFirst")]
    categoryFirst,

    [System.Xml.Serialization.XmlEnum(Name = "categoryLast")]
    categoryLast
  }
}
