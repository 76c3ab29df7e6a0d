/*
 * Keeps project list history entries, each built by CreateHistory through the root's factory from
 * the root and parent.
 */
namespace AlnoLix.Tree
{
  using AlnoLix;
  using AlnoLix.Tools;
  using ZalneZa.Common.Application;

	public class ProjectListHistories: HistoryCollectionBase<ProjectListHistory>
	{
    public ProjectListHistories()
    {
    }

    protected override ProjectListHistory CreateHistory()
    {
      return this.Root.Factory.CreateProjectListHistory(this.Root, this.Parent);
    }
    	}
}
