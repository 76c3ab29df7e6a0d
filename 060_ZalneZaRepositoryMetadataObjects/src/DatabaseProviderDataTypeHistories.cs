/*
 * Builds the history entries of one DatabaseProviderDataType: CreateHistory asks the repository
 * factory for an entry tied to Parent.
 */
using ZalneZa.Repository.Common.Metadata;

namespace ZalneZa.Repository.Metadata.Objects
{
    public class DatabaseProviderDataTypeHistories : HistoryCollectionBase<DatabaseProviderDataTypeHistory>
	{
        protected override DatabaseProviderDataTypeHistory CreateHistory()
		{
			return Repository.Factory.CreateDatabaseProviderDataTypeHistory(Repository, Parent);
		}
	}
}
