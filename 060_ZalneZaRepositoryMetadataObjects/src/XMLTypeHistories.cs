/*
 * Builds XMLType history entries. CreateHistory gets each one from the repository factory, bound
 * to Parent.
 */
using ZalneZa.Repository.Contracts.DataContracts;

namespace ZalneZa.Repository.Metadata.Objects
{
	public class XMLTypeHistories : HistoryCollectionBase<XMLTypeHistory>
	{
		protected override XMLTypeHistory CreateHistory()
		{
			return Repository.Factory.CreateXMLTypeHistory(Repository, Parent);
		}
	}
}
