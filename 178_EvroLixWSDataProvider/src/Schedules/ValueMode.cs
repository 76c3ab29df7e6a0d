/*
 * Static, Dynamic or Both, numbered 0 to 2.
 */
namespace EvroLix.WSDataProvider.Schedules
{
  public enum ValueMode
  {
    Static,
    Dynamic,
    Both,
  }
}
