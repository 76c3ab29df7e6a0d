/*
 * History collection whose CreateHistory makes an AleaUserSettingHistory entry through the root's
 * factory, passing the root and this collection's parent.
 */
using System.Data.Common;
using ZalneZa.Common.Application;
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database.DAL;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree
{
	public class AleaUserSettingHistories : HistoryCollectionBase<AleaUserSettingHistory>
	{
		protected override AleaUserSettingHistory CreateHistory() 
        {
			return Root.Factory.CreateAleaUserSettingHistory(Root ,Parent);
		}
	}
}
