/*
 * Day patterns a schedule can follow; EveryDay is zero.
 */
namespace EvroLix.WSDataProvider.Schedules
{
  public enum DaysMode
  {
    EveryDay,
    DaysOfMonth,
    EveryPeriod,
    DaysOfWeek,
  }
}
