/*
 * Lets the base history collection build ModelDocumentationExcelHistory entries through the
 * repository factory.
 */
using System.Collections.ObjectModel;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
	/// Collection class definition.
	/// </summary>
	public class ModelDocumentationExcelHistories : HistoryCollectionBase<ModelDocumentationExcelHistory>
	{	
		protected override ModelDocumentationExcelHistory CreateHistory()
		{
			// Each entry is created for this collection's Parent, which is passed to the factory
			// unchanged.
			return this.Repository.Factory.CreateModelDocumentationExcelHistory(this.Repository, this.Parent);
		}
    }
}
