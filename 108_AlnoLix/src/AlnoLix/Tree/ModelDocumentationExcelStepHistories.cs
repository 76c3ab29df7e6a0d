/*
 * Supplies the generic history collection with ModelDocumentationExcelStepHistory entries, which
 * CreateHistory builds through the root's factory from this collection's Root and Parent.
 */
using AlnoLix.Tree;
using AlnoLix.Tools;
using AlnoLix.ServerAPI;


namespace AlnoLix.Tree
{
	/// <summary>
	/// Collection of ModelDocumentationExcelStepHistory objects
	/// </summary>
	public class ModelDocumentationExcelStepHistories : HistoryCollectionBase<ModelDocumentationExcelStepHistory> 
	{
		#region Betlgen Methodes
		protected override ModelDocumentationExcelStepHistory CreateHistory() 
		{
			return this.Root.Factory.CreateModelDocumentationExcelStepHistory(this.Root, this.Parent);
		}
		#endregion // End Betlgen Methodes

    }
}
