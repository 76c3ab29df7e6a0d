/*
 * History collection whose ReportingScriptHistory entries are built by the root's factory from
 * this collection's Root and Parent.
 */
namespace AlnoLix.Tree
{
  public class ReportingScriptHistories : HistoryCollectionBase<ReportingScriptHistory>
  {
    protected override ReportingScriptHistory CreateHistory()
    {
      return this.Root.Factory.CreateReportingScriptHistory(this.Root, this.Parent);
    }

    public ReportingScriptHistories()
    {
    }
  }
}
