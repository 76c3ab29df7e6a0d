/*
 * Modes that IRCInfo.Checked chooses among; Default is the zero value.
 */
namespace EvroLix.SpreadsheetDialogs.PropertyDialogs
{
  public enum RCType
  {
    Default,
    Optimal,
    Custom,
    Variable
  }
}
