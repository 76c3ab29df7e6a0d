/*
 * Gives the generic history collection its ModelCubeRuleHistory entries, each created by the
 * root's factory from this collection's Root and Parent.
 */
using AlnoLix.Tree;
using AlnoLix.Tools;
using AlnoLix.ServerAPI;


namespace AlnoLix.Tree
{
	/// <summary>
	/// Collection of ModelCubeRuleHistory objects
	/// </summary>
	public class ModelCubeRuleHistories : HistoryCollectionBase<ModelCubeRuleHistory> 
	{
		#region Betlgen Methodes
		protected override ModelCubeRuleHistory CreateHistory() 
		{
			return this.Root.Factory.CreateModelCubeRuleHistory(this.Root, this.Parent);
		}
		#endregion // End Betlgen Methodes

    }
}
