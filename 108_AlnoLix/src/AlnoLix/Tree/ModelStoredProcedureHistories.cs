	namespace AlnoLix.Tree
	{
	/// <summary>
	/// Collection class of the history objects.
	/// </summary>
	public class ModelStoredProcedureHistories : HistoryCollectionBase<ModelStoredProcedureHistory>
	{
		#region Constructor
		/// <summary>
		/// Constructor of the collection.
		/// </summary>
		public ModelStoredProcedureHistories()
		{
		}
		#endregion
				
		#region Implementation of abstract methods
		/// <summary>
		/// Factory method. Creates a new history object.
		/// </summary>
		/// <returns>A history object</returns>
		protected override ModelStoredProcedureHistory CreateHistory()
		{
		    // The root factory builds each history entry and links it to this collection's root
		    // and parent.
		    return Root.Factory.CreateModelStoredProcedureHistory(Root, Parent);
		}
		#endregion
	}
}
