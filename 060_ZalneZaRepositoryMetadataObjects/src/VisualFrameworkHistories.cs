/*
 * History collection for the VisualFramework type whose CreateHistory obtains each entry from the
 * repository factory with the collection's Parent.
 */
using ZalneZa.Repository.Common.Metadata;

namespace ZalneZa.Repository.Metadata.Objects
{
	public class VisualFrameworkHistories : HistoryCollectionBase<VisualFrameworkHistory>
	{
		#region Private Methods

		protected override VisualFrameworkHistory CreateHistory()
		{
			return Repository.Factory.CreateVisualFrameworkHistory(Repository, Parent);
		}

		#endregion
	}
}
