	using AlnoLix.Common;
	namespace AlnoLix.Tree
	{
	/// <summary>
	/// Collection class of the history objects.
	/// </summary>
	public class ModelSubcubeHistories : HistoryCollectionBase<ModelSubcubeHistory>
	{
		#region Constructor
		/// <summary>
		/// Constructor of the collection.
		/// </summary>
		public ModelSubcubeHistories()
		{
		}
		#endregion
				
		#region Implementation of abstract methods
		/// <summary>
		/// Factory method. Creates a new history object.
		/// </summary>
		/// <returns>A history object</returns>
		protected override ModelSubcubeHistory CreateHistory()
		{
		    // History entries come from the root factory, bound to this collection's root and
		    // parent.
		    return Root.Factory.CreateModelSubcubeHistory(Root, Parent);
		}
		#endregion
	}
}
