/*
 * Histories collection whose CreateHistory builds each entry through the root factory, passing the
 * root and this collection's parent.
 */
using ZalneZa.Common;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	/// <summary>
	///Generated class AuthorizationObjectHistories
	/// </summary>
	public class AuthorizationObjectHistories : HistoryCollectionBase<AuthorizationObjectHistory>
	{
		#region Overrides

		protected override AuthorizationObjectHistory CreateHistory()
		{
			return this.Root.Factory.CreateAuthorizationObjectHistory(this.Root, Parent);
		}
		#endregion
	}
}
