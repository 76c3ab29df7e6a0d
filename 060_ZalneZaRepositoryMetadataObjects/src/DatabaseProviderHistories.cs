namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Represents a typed collection of one or more ZalneZa.Repository.Metadata.Objects.DatabaseProviderHistory.
	/// </summary> 
	public class DatabaseProviderHistories : HistoryCollectionBase<DatabaseProviderHistory> 
	{
		/// <summary>
		/// Creates the history.
		/// </summary>
		/// <returns>Returns a ZalneZa.Repository.Metadata.Objects.DatabaseProviderHistory.</returns>
		protected override DatabaseProviderHistory CreateHistory()
		{
			// Each history is created for this collection's repository and its parent object.
			return base.Repository.Factory.CreateDatabaseProviderHistory(base.Repository, base.Parent);
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="ZalneZa.Repository.Metadata.Objects.DatabaseProviderHistories"/> class.
		/// </summary>
		public DatabaseProviderHistories() {}
	}
}
