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
	// Class ReportingFolderHistories (collection of type ReportingFolderHistory)
	//----------------------------------------------------------------------------------------

	#region ReportingFolderHistories class

	/// <summary>
	/// Represents a collection of type <see cref="ReportingFolderHistory"/>.
	/// </summary>
	[Serializable()]
	public partial class ReportingFolderHistories: HistoryCollectionBase<ReportingFolderHistory>
	{
		/// <summary>
		/// Factory method for creating new history object for dataObject.
		/// </summary>
		/// <returns>New history information as <see cref="ReportingFolderHistory"/> object.</returns>
		protected override ReportingFolderHistory CreateHistory()
		{
			// Each history entry is created for the same repository and parent as this collection.
			return this.Repository.Factory.CreateReportingFolderHistory(this.Repository, Parent);
		}
	}
	#endregion
}
