/*
 * History collection whose CreateHistory builds an ApplicationBookingAccountingHistory entry by
 * calling the root's factory with the root and this collection's parent object.
 */
using System.Data.Common;
using ZalneZa.Common.Application;
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database.DAL;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree
{
	public class ApplicationBookingAccountingHistories : HistoryCollectionBase<ApplicationBookingAccountingHistory>
	{
		protected override ApplicationBookingAccountingHistory CreateHistory() 
        {
			return Root.Factory.CreateApplicationBookingAccountingHistory(Root ,Parent);
		}
	}
}
