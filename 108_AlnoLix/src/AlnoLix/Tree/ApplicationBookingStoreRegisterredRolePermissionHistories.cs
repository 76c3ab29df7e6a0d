/*
 * Typed history collection whose only specialization is the hook that the generic
 * HistoryCollectionBase calls to create each entry.
 */
using System.Data.SqlTypes;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerAPI.Server;
using AlnoLix.Tools;
using ZalneZa.Common.Application;

namespace AlnoLix.Tree 
{
	/// <summary>
	/// Collection of ApplicationBookingStoreRegisterredRolePermissionHistories
	/// </summary>
	public class ApplicationBookingStoreRegisterredRolePermissionHistories : HistoryCollectionBase<ApplicationBookingStoreRegisterredRolePermissionHistory>
	{
		#region Factory methods
		/// <summary>
		/// Builds each entry through the root's factory, tying it to the same root and parent.
		/// </summary>
		protected override ApplicationBookingStoreRegisterredRolePermissionHistory CreateHistory()
		{
			return Root.Factory.CreateApplicationBookingStoreRegisterredRolePermissionHistory(Root, Parent);
		}
		#endregion
	}
}
