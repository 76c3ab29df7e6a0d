/*
 * History collection whose CreateHistory builds an AleaRoleHistory entry through the root's
 * factory from the root and this collection's parent.
 */
using System.Data.Common;
using ZalneZa.Common.Application;
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database.DAL;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree
{
	public class AleaRoleHistories : HistoryCollectionBase<AleaRoleHistory>
	{
		protected override AleaRoleHistory CreateHistory() 
        {
			return Root.Factory.CreateAleaRoleHistory(Root ,Parent);
		}
	}
}
