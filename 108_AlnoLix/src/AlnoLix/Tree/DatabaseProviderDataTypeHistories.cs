 

namespace AlnoLix.Tree
{
	/// <summary>
	/// History collection class for databaseprovider_datatype_history.
	/// </summary>
	/// <remarks>
	/// A collections contain zero or more history objects stored in a memory efficient way - that is, each history object
	/// contains its delta relative to the next in time history object,.
	/// 
	/// History objects are not discoverable by Find, and there is no way
	/// to obtain a history object by using indexers as known from TreeBase directly. To obtain a
	/// specific history object according a point in time, use the current() method with a discriminator
	/// that checks on the point in time.
	/// 
	/// Example: hist.Current(ITreeStructure.ExceptDeletedStateRootChildren) -
	/// 		 hist is a member of type DatabaseProviderDataTypeHistories or HistoriesCOS or DatabaseProviderDataTypeHistory and not null
	/// 		 ExceptDeletedStateRootChildren is a discriminator which excludes delete stamped history objects.
	/// </remarks>
	public class DatabaseProviderDataTypeHistories : HistoryCollectionBase<DatabaseProviderDataTypeHistory>
	{
		protected override DatabaseProviderDataTypeHistory CreateHistory()
		{
			// Each history entry comes from the root's factory, tied to the same root and to the
			// parent object of this collection.
			AlnoLix.ServerAPI.Database.IAPIFactory fact = this.Root.Factory;
			return fact.CreateDatabaseProviderDataTypeHistory(this.Root,
			  													Parent);
		}
	}	
}
