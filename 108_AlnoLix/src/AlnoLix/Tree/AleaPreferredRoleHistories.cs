/*
 * History collection whose CreateHistory makes an AleaPreferredRoleHistory entry through the
 * root's factory, passing the root and this collection's parent.
 */
using System.Data.Common;
using ZalneZa.Common.Application;
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database.DAL;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree
{
	public class AleaPreferredRoleHistories : HistoryCollectionBase<AleaPreferredRoleHistory>
	{
		protected override AleaPreferredRoleHistory CreateHistory() 
        {
			return Root.Factory.CreateAleaPreferredRoleHistory(Root ,Parent);
		}
	}
}
