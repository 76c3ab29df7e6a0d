/*
 * Builds the history collection for a database provider, giving the base collection entries that
 * the root's factory creates from this collection's Root and Parent.
 */
using AlnoLix.Tree;
using AlnoLix.Tools;
using AlnoLix.ServerAPI;


namespace AlnoLix.Tree
{
	/// <summary>
	/// Collection of DatabaseProviderHistory objects
	/// </summary>
	public class DatabaseProviderHistories : HistoryCollectionBase<DatabaseProviderHistory> 
	{
		#region Betlgen Methodes
		protected override DatabaseProviderHistory CreateHistory() 
		{
			return this.Root.Factory.CreateDatabaseProviderHistory(this.Root, this.Parent);
		}
		#endregion // End Betlgen Methodes

    }
}
