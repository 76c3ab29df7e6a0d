/*
 * Typed history collection whose only specialization is CreateHistory, called by the generic base
 * whenever it needs a new entry.
 */
using System.Data.SqlTypes;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerAPI.Server;
using AlnoLix.Tools;
using ZalneZa.Common.Application;

namespace AlnoLix.Tree 
{
	/// <summary>
	/// Collection of ApplicationBookingStoreRoleAuthorizationObjectHistories
	/// </summary>
	public class ApplicationBookingStoreRoleAuthorizationObjectHistories : HistoryCollectionBase<ApplicationBookingStoreRoleAuthorizationObjectHistory>
	{
		#region Factory methods
		/// <summary>
		/// Delegates to the root's factory, passing Root and Parent so the entry belongs to this
		/// tree and owner.
		/// </summary>
		protected override ApplicationBookingStoreRoleAuthorizationObjectHistory CreateHistory()
		{
			return Root.Factory.CreateApplicationBookingStoreRoleAuthorizationObjectHistory(Root, Parent);
		}
		#endregion
	}
}
