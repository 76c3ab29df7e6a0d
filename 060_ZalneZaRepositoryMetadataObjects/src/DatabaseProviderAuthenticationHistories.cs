/*
 * Builds the history entries of one DatabaseProviderAuthentication: CreateHistory asks the
 * repository factory for an entry tied to Parent.
 */
using ZalneZa.Repository.Common.Metadata;

namespace ZalneZa.Repository.Metadata.Objects
{
    public class DatabaseProviderAuthenticationHistories : HistoryCollectionBase<DatabaseProviderAuthenticationHistory>
	{
        protected override DatabaseProviderAuthenticationHistory CreateHistory()
		{
			return Repository.Factory.CreateDatabaseProviderAuthenticationHistory(Repository, Parent);
		}
	}
}
