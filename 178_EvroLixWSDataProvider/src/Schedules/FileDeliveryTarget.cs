/*
 * Where scheduled output files go; None is the zero default.
 */
namespace EvroLix.WSDataProvider.Schedules
{
  public enum FileDeliveryTarget
  {
    None,
    FileSystem,
    Sharepoint,
    Ftp
  }
}
