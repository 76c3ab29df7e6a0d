/*
 * Runs once per day (0) or repeats at an interval (1).
 */
namespace EvroLix.WSDataProvider.Schedules
{
  public enum TimeMode
  {
    OncePerDay, RepeatEvery
  }
}
