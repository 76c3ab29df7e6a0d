/*
 * Creates history entries for a VisualFrameworkRoleAuthorizationObject on demand, each obtained
 * from the repository factory and bound to this collection's Parent.
 */
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;

namespace ZalneZa.Repository.Metadata.Objects
{
	public class VisualFrameworkRoleAuthorizationObjectHistories : HistoryCollectionBase<VisualFrameworkRoleAuthorizationObjectHistory>
	{
		protected override VisualFrameworkRoleAuthorizationObjectHistory CreateHistory()
		{
			return this.Repository.Factory.CreateVisualFrameworkRoleAuthorizationObjectHistory(this.Repository, Parent);
		}
	}
}
