/*
 * Outcome of a task run; Unknown is the zero default.
 */
namespace EvroLix.WSDataProvider.Schedules
{
  public enum ExecutionStatus
  {
    Unknown,
    Success,
    Failed,
    Terminated,
  }
}
