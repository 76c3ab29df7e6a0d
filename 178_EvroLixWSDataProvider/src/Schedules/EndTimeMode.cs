/*
 * Schedule end choice: Never is 0 and Choose is 1.
 */
namespace EvroLix.WSDataProvider.Schedules
{
  public enum EndTimeMode
  {
    Never, Choose
  }
}
