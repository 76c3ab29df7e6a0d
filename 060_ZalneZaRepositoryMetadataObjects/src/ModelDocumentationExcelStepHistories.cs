/*
 * Lets the base history collection get ModelDocumentationExcelStepHistory entries by handing their
 * creation to the repository factory.
 */
using System.Collections.ObjectModel;

namespace ZalneZa.Repository.Metadata.Objects
{
    #region Collection Member Declaration
    #endregion
    
    /// <summary>
	/// Collection class definition.
	/// </summary>
	public class ModelDocumentationExcelStepHistories : HistoryCollectionBase<ModelDocumentationExcelStepHistory>
	{	
		protected override ModelDocumentationExcelStepHistory CreateHistory()
		{
			// This collection's Repository and Parent are passed unchanged, so each entry is tied
			// to the same repository and parent object.
			return this.Repository.Factory.CreateModelDocumentationExcelStepHistory(this.Repository, this.Parent);
		}
    }
}
