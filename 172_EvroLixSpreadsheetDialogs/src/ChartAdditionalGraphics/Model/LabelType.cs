/*
 * Lists label content kinds for chart graphics; the XmlEnum names here differ from the members in
 * case.
 */
namespace EvroLix.SpreadsheetDialogs.ChartAdditionalGraphics.Model
{
  public enum LabelType
  {
    [System.Xml.Serialization.XmlEnum(Name = "Undefined")]
    undefined,
    /// <summary>
    /// For example, customString is written to XML as CustomString, and only that spelling reads
    /// back.
    /// </summary>
    [System.Xml.Serialization.XmlEnum(Name = "CustomString")]
    customString,
    [System.Xml.Serialization.XmlEnum(Name = "Variable")]
    variable,
    [System.Xml.Serialization.XmlEnum(Name = "AverageIncrease")]
    averageIncrease,
    [System.Xml.Serialization.XmlEnum(Name = "Median")]
    median,
    [System.Xml.Serialization.XmlEnum(Name = "AngularCoefficient")]
    angularCoefficient,
    [System.Xml.Serialization.XmlEnum(Name = "AngularCoefficientNormalized")]
    angularCoefficientNormalized,
    [System.Xml.Serialization.XmlEnum(Name = "CustomValue")]
    customValue
  }
}
