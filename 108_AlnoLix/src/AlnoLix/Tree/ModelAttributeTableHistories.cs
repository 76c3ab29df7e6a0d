/*
 * Supplies the generic history collection with ModelAttributeTableHistory entries, each created
 * through the root's factory from this collection's Root and Parent.
 */
using AlnoLix.Tree;
using AlnoLix.Tools;
using AlnoLix.ServerAPI;


namespace AlnoLix.Tree
{
	/// <summary>
	/// Collection of ModelAttributeTableHistory objects
	/// </summary>
	public class ModelAttributeTableHistories : HistoryCollectionBase<ModelAttributeTableHistory> 
	{
		#region Betlgen Methodes
		protected override ModelAttributeTableHistory CreateHistory() 
		{
			return this.Root.Factory.CreateModelAttributeTableHistory(this.Root, this.Parent);
		}
		#endregion // End Betlgen Methodes

    }
}
