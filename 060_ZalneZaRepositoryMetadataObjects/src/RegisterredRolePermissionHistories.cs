/*
 * History collection whose CreateHistory override builds each version object through the
 * repository factory, passing it the repository and the Parent being tracked.
 */
using ZalneZa.Repository.Common.Metadata;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// History collection for <see cref="RegisterredRolePermission"/>.
	/// </summary>
	public class RegisterredRolePermissionHistories : HistoryCollectionBase<RegisterredRolePermissionHistory>
	{
		protected override RegisterredRolePermissionHistory CreateHistory()
		{
			return Repository.Factory.CreateRegisterredRolePermissionHistory(Repository, Parent);
		}
	}
}
