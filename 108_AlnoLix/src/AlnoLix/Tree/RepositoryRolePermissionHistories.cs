/*
 * Gives the history collection base its entries by creating each history record through the root
 * factory, bound to the root and the parent.
 */
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Represents a collection of RepositoryRolePermissionHistory objects.
	/// </summary>
	public class RepositoryRolePermissionHistories: HistoryCollectionBase <RepositoryRolePermissionHistory>
	{
        protected override RepositoryRolePermissionHistory CreateHistory()
        {
            return Root.Factory.CreateRepositoryRolePermissionHistory(Root, Parent);
        }

	}
}
