/*
 * Distinguishes KPI from Measure items, with Unknown as the zero default.
 */
namespace EvroLix.SpreadsheetDialogs.KPIDialog
{
  public enum KPIType
  {
    Unknown,
    KPI,
    Measure
  }
}
