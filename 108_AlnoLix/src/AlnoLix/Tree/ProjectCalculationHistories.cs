using AlnoLix.Tools;
using AlnoLix.ServerAPI.Collections;
using System.ServiceModel;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Contains a collection of ProjectCalculationHistory objects.
	/// </summary>
	public class ProjectCalculationHistories : HistoryCollectionBase<ProjectCalculationHistory>
	{
		/// <summary>
		/// Creates a History
		/// </summary>
		protected override ProjectCalculationHistory CreateHistory()
		{
			// The history is created through the root factory, so that each entry is bound to the
			// same root and parent as the collection.
			return this.Root.Factory.CreateProjectCalculationHistory(this.Root,this.Parent);
		}
	}
}
