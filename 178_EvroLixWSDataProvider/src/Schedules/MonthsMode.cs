/*
 * Month pattern for a schedule: every month, or chosen months.
 */
namespace EvroLix.WSDataProvider.Schedules
{
  public enum MonthsMode
  {
    EveryMonth,
    MonthsOfYear,
  }
}
