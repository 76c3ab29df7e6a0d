namespace EvroLix.SpreadsheetDialogs.ChartAdditionalGraphics.Model
{
  /// <summary>
  /// Defines how label is aligned in Arrow
  /// </summary>
  public enum Alignment
  {
    /// <summary>
    /// The lowercase XmlEnum names are the values stored in XML.
    /// </summary>
    [System.Xml.Serialization.XmlEnum(Name = "left")]
    left,
    [System.Xml.Serialization.XmlEnum(Name = "center")]
    center,
    [System.Xml.Serialization.XmlEnum(Name = "right")]
    right
  }
}
