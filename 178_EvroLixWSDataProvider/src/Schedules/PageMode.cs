/*
 * Numbered from 1, so a default-initialized PageMode matches no member.
 */
namespace EvroLix.WSDataProvider.Schedules
{
  public enum PageMode
  {
    All = 1,
    Even = 2,
    Odd = 3,
    Latest = 4,
  }
}
