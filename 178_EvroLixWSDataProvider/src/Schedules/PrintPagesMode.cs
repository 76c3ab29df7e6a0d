/*
 * Print range: All (0) or a FromTo range (1).
 */
namespace EvroLix.WSDataProvider.Schedules
{
  public enum PrintPagesMode
  {
    All, FromTo
  }
}
