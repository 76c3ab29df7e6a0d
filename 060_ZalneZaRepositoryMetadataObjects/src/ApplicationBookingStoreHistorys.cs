/*
 * Two history collections, one for booking store aliases and one for booking stores. Each differs
 * only in how CreateHistory builds an entry: it asks the repository factory for the matching
 * history type, passing the collection's Repository and Parent.
 */
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects;

namespace ZalneZa.Repository.Metadata.Objects
{
    public class ApplicationBookingStoreAliasHistories : HistoryCollectionBase<ApplicationBookingStoreAliasHistory>
    {
        public ApplicationBookingStoreAliasHistories()
        {
        }

        protected override ApplicationBookingStoreAliasHistory CreateHistory()
        {
            // The new entry is built with the collection's own Repository and Parent, so it is
            // tied to the same owner.
            return Repository.Factory.CreateApplicationBookingStoreAliasHistory(Repository, Parent);
        }
    }

    public class ApplicationBookingStoreHistories : HistoryCollectionBase<ApplicationBookingStoreHistory>
    {
        public ApplicationBookingStoreHistories()
        {
        }

        protected override ApplicationBookingStoreHistory CreateHistory()
        {
            // The same pattern as the alias collection, but the factory builds an
            // ApplicationBookingStoreHistory.
            return Repository.Factory.CreateApplicationBookingStoreHistory(Repository, Parent);
        }
    }
}
