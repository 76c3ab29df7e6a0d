/*
 * Kinds of repository report; Unknown is the zero default value.
 */
using QuateTo.Tools.Xml;

namespace EvroLix.WSDataProvider.Reports
{
  public enum ReportType
  {
    Unknown,
    Standard,
    Style,
    Template,
    Link,
    Snapshot,
    Analysis
  }
}
