/*
 * Lists history records for a data link connection; CreateHistory supplies each entry, which the
 * repository factory builds for this collection's Repository and Parent object.
 */
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
	public class DataLinkConnectionHistories : HistoryCollectionBase<DataLinkConnectionHistory>
	{
		protected override DataLinkConnectionHistory CreateHistory()
		{
			return this.Repository.Factory.CreateDataLinkConnectionHistory(this.Repository, Parent);
		}	
	}
}
