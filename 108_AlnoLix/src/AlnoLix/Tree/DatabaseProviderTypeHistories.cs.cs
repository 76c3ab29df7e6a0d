/*
 * Collection of database provider type history entries; CreateHistory asks the root's factory for
 * each new entry, passing the root and this collection's Parent.
 */
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerAPI;

namespace AlnoLix.Tree
{
	public class DatabaseProviderTypeHistories : HistoryCollectionBase<DatabaseProviderTypeHistory>
	{
		#region CreateHistory
		protected override DatabaseProviderTypeHistory CreateHistory()
		{
			return this.Root.Factory.CreateDatabaseProviderTypeHistory(this.Root, this.Parent);
		}
		#endregion
		#region CONSTRUCTORS
		public DatabaseProviderTypeHistories()
			: base()
		{
		}
		#endregion
	}
}
