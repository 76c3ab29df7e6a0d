/*
 * Creates each history entry through the root factory, passing the root and the parent object.
 */
namespace AlnoLix.Tree {
	public class ModelAttributeTableMapHistories : HistoryCollectionBase<ModelAttributeTableMapHistory> {
		protected override ModelAttributeTableMapHistory CreateHistory() {
			return Root.Factory.CreateModelAttributeTableMapHistory(Root, Parent);
		}
	}
}
