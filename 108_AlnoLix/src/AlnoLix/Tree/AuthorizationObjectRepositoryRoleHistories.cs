/*
 * History collection whose CreateHistory builds an AuthorizationObjectRepositoryRoleHistory entry
 * through the root's factory, passing the root and this collection's parent.
 */
using System.Data.Common;
using ZalneZa.Common.Application;
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database.DAL;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree
{
	public class AuthorizationObjectRepositoryRoleHistories : HistoryCollectionBase<AuthorizationObjectRepositoryRoleHistory>
	{
		protected override AuthorizationObjectRepositoryRoleHistory CreateHistory() 
        {
			return Root.Factory.CreateAuthorizationObjectRepositoryRoleHistory(Root ,Parent);
		}
	}
}
