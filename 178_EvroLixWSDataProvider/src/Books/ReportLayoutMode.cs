/*
 * Where a report's layout comes from: the book or the report.
 */
namespace EvroLix.WSDataProvider.Books
{
  public enum ReportLayoutMode
  {
    Unknown,
    FromBook,
    FromReport,
  }

}
