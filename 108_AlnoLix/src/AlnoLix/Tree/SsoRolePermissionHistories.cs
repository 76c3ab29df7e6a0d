/*
 * Supplies its base history collection with new SsoRolePermissionHistory entries, each built by
 * the root's factory from the root and this collection's parent.
 */
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;
using System.Collections.Concurrent;

namespace AlnoLix.Tree
{
	public class SsoRolePermissionHistories : HistoryCollectionBase<SsoRolePermissionHistory> 
	{
		public SsoRolePermissionHistories() 
		{
		}

		protected override SsoRolePermissionHistory CreateHistory() 
		{
			return this.Root.Factory.CreateSsoRolePermissionHistory(this.Root, Parent);	
		}
		
	}

}
