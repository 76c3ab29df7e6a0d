/*
 * Supplies the history collection for application booking modules: each new history entry comes
 * from the root's factory, bound to this collection's root and parent.
 */
using AlnoLix.Presentation.Client;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;
using AlnoLix.ClientAPI;

namespace AlnoLix.Tree
{
	public class ApplicationBookingModuleHistories : HistoryCollectionBase<ApplicationBookingModuleHistory>
	{
		protected override ApplicationBookingModuleHistory CreateHistory()
		{
			return Root.Factory.CreateApplicationBookingModuleHistory(Root, Parent);
		}
	}
}
