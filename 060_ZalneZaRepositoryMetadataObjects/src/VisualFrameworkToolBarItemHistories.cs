/*
 * Supplies a history collection for a tool bar item, creating each entry through the repository
 * factory for the parent.
 */
using ZalneZa.Repository.Common.Metadata;

namespace ZalneZa.Repository.Metadata.Objects
{
    public class VisualFrameworkToolBarItemHistories : HistoryCollectionBase<VisualFrameworkToolBarItemHistory>
	{
        protected override VisualFrameworkToolBarItemHistory CreateHistory()
		{
			return Repository.Factory.CreateVisualFrameworkToolBarItemHistory(Repository, Parent);
		}
	}
}
