/*
 * Output formats and task kinds for schedules; both enums start at Unknown.
 */
namespace EvroLix.WSDataProvider.Schedules
{
  public enum ScheduleOutputFormat
  {
    Unknown, Html, Pdf, Xml, Excel, ExcelValue, User,
  }

  public enum ScheduleType
  {
    Unknown, Print, Export
  }
}
