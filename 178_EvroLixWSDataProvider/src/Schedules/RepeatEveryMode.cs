/*
 * Interval unit for repeating: Minutes is 0 and Hours is 1.
 */
namespace EvroLix.WSDataProvider.Schedules
{
  public enum RepeatEveryMode
  {
    Minutes,
    Hours,
  }
}
