namespace AlnoLix.Tree {
	using ZalneZa.Common;
	/// <summary>
	/// History collection for ModelDimensionAttributeTable; each entry is created through the
	/// root's class factory.
	/// </summary>
	public class ModelDimensionAttributeTableHistories : HistoryCollectionBase<ModelDimensionAttributeTableHistory> {

		/// <summary>
		/// Overridden method for returning a HistoryBase object. It calls CreateModelDimensionAttributeTableHistory on the class factory.
		/// </summary>
		/// <returns>HistoryBase object</returns>				
		protected override ModelDimensionAttributeTableHistory CreateHistory() {
			// Each history entry is created through the factory with the same root and parent as
			// this collection.
			return this.Root.Factory.CreateModelDimensionAttributeTableHistory(this.Root, Parent);
		}

	}
}
