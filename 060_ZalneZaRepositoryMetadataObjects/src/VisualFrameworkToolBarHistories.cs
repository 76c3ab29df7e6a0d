/*
 * Supplies a history collection for a tool bar, creating each entry through the repository factory
 * for the parent object.
 */
using ZalneZa.Repository.Common.Metadata;

namespace ZalneZa.Repository.Metadata.Objects
{
    public class VisualFrameworkToolBarHistories : HistoryCollectionBase<VisualFrameworkToolBarHistory>
	{
        protected override VisualFrameworkToolBarHistory CreateHistory()
		{
			return Repository.Factory.CreateVisualFrameworkToolBarHistory(Repository, Parent);
		}
	}
}
