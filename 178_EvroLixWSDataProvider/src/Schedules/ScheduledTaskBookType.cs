/*
 * What a scheduled task runs: a kind of book or a single report.
 */
namespace EvroLix.WSDataProvider.Schedules
{
  public enum ScheduledTaskBookType
  {
    Unknown,
    GlobalBook,
    LocalBook,
    SingleReport,
    CustomBook,
    BurstingBook,
  }
}
