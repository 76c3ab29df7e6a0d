using System;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Contracts.DataContracts;


namespace ZalneZa.Repository.Metadata.Objects
{
	//----------------------------------------------------------------------------------------
	// Class ReportingFolderPrintHistories (collection of type ReportingFolderPrintHistory)
	//----------------------------------------------------------------------------------------

	#region ReportingFolderPrintHistories class

	/// <summary>
	/// Represents a collection of type <see cref="ReportingFolderPrintHistory"/>.
	/// </summary>
	[Serializable()]
	public partial class ReportingFolderPrintHistories: HistoryCollectionBase<ReportingFolderPrintHistory>
	{
		/// <summary>
		/// Factory method for creating new history object for dataObject.
		/// </summary>
		/// <returns>New history information as <see cref="ReportingFolderPrintHistory"/> object.</returns>
		protected override ReportingFolderPrintHistory CreateHistory()
		{
			// Each history entry is created for the same repository and parent as this collection.
			return this.Repository.Factory.CreateReportingFolderPrintHistory(this.Repository, Parent);
		}
	}
	#endregion
}
