/*
 * History collection for an action whose CreateHistory asks the repository factory for each entry,
 * bound to the collection's Parent.
 */
using ZalneZa.Repository.Common.Metadata;

namespace ZalneZa.Repository.Metadata.Objects
{
	public class VisualFrameworkActionHistories : HistoryCollectionBase<VisualFrameworkActionHistory>
	{
		#region Private Methods

		protected override VisualFrameworkActionHistory CreateHistory()
		{
			return Repository.Factory.CreateVisualFrameworkActionHistory(Repository, Parent);
		}

		#endregion
	}
}
