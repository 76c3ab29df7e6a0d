namespace ZalneZa.Repository.Metadata.Objects {
    using ZalneZa.Common;
    using ZalneZa.Repository.Common.Metadata;
    using ZalneZa.Repository.Contracts.DataContracts.Notifications;


    /// <summary>
    /// Provides access to <see cref="Navigation.SsoProviderHistory"/> objects.  
    /// <para>
    /// Implements an enhanced-aware Collection type where each item 
    /// is a <see cref="Navigation.SsoProviderHistory"/>.
    /// </para>
    /// </summary>
    public class SsoProviderHistories : HistoryCollectionBase<SsoProviderHistory> {

        /// <inheritdoc />
        protected override SsoProviderHistory CreateHistory() {
            // Each history entry is created for the provider that owns this collection.
            return this.Repository.Factory.CreateSsoProviderHistory(this.Repository,Parent);
        }
    }

}
