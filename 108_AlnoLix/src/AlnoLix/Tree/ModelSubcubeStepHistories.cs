	using AlnoLix.Common;
	namespace AlnoLix.Tree
	{
	/// <summary>
	/// Collection class of the history objects.
	/// </summary>
	public class ModelSubcubeStepHistories : HistoryCollectionBase<ModelSubcubeStepHistory>
	{
		#region Constructor
		/// <summary>
		/// Constructor of the collection.
		/// </summary>
		public ModelSubcubeStepHistories()
		{
		}
		#endregion
				
		#region Implementation of abstract methods
		/// <summary>
		/// Factory method. Creates a new history object.
		/// </summary>
		/// <returns>A history object</returns>
		protected override ModelSubcubeStepHistory CreateHistory()
		{
		    // Each history entry is created through the root factory, tied to the same root and
		    // parent as this collection.
		    return Root.Factory.CreateModelSubcubeStepHistory(Root, Parent);
		}
		#endregion
	}
}
