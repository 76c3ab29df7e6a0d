namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Represents a typed collection of type ModelCubeStepHistory.
	/// </summary>
	public class ModelCubeStepHistories : HistoryCollectionBase<ModelCubeStepHistory>
	{
		#region Internal members
		
		/// <summary>
		/// Creates the history element.
		/// </summary>
		/// <returns>The history element.</returns>
		protected override ModelCubeStepHistory CreateHistory()
		{
			// Each history entry is bound to the same parent object as this collection.
			return Repository.Factory.CreateModelCubeStepHistory(this.Repository, Parent);
		}
		
		#endregion
	}
}
