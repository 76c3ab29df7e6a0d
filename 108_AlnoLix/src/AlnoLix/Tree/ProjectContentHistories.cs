/*
 * Builds project content history entries: CreateHistory passes the collection's Root and Parent to
 * the root's factory.
 */
using AlnoLix.Tools;
using ZalneZa.Common.Log;
using ZalneZa.Common.Application;
using System.Windows.Forms;
namespace AlnoLix.Tree
{
    public class ProjectContentHistories : HistoryCollectionBase<ProjectContentHistory>
    {
        protected override ProjectContentHistory CreateHistory()
        {
            return this.Root.Factory.CreateProjectContentHistory(this.Root, this.Parent);
        }
    }
}
