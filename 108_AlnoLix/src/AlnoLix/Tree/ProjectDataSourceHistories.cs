/*
 * Builds each ProjectDataSourceHistory for this collection through the root's factory, passing the
 * root and the parent object, one per CreateHistory call.
 */
using ZalneZa.Common.Application;

using AlnoLix;

namespace AlnoLix.Tree
{
    #region ProjectDataSource histories


    public class ProjectDataSourceHistories : HistoryCollectionBase<ProjectDataSourceHistory>
    {
		protected override ProjectDataSourceHistory CreateHistory()
        {
            return this.Root.Factory.CreateProjectDataSourceHistory(this.Root, this.Parent);
        }
    }


    #endregion
}
