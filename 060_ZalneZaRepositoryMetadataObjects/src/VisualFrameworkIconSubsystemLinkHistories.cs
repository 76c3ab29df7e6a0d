/*
 * History collection for link objects whose CreateHistory requests each entry from the repository
 * factory, passing the collection's Parent.
 */
using ZalneZa.Repository.Common.Metadata;

namespace ZalneZa.Repository.Metadata.Objects
{
	public class VisualFrameworkIconSubsystemLinkHistories : HistoryCollectionBase<VisualFrameworkIconSubsystemLinkHistory>
	{
		#region Private Methods

		protected override VisualFrameworkIconSubsystemLinkHistory CreateHistory()
		{
			return Repository.Factory.CreateVisualFrameworkIconSubsystemLinkHistory(Repository, Parent);
		}

		#endregion
	}
}
