namespace ZalneZa.Repository.Metadata.Objects {
    using ZalneZa.Common;
    using ZalneZa.Repository.Common.Metadata;
    using ZalneZa.Repository.Contracts.DataContracts.Notifications;


    /// <summary>
    /// Provides access to <see cref="Navigation.SsoProviderEntryHistory"/> objects.  
    /// <para>
    /// Implements an enhanced-aware Collection type where each item 
    /// is a <see cref="Navigation.SsoProviderEntryHistory"/>.
    /// </para>
    /// </summary>
    public class SsoProviderEntryHistories : HistoryCollectionBase<SsoProviderEntryHistory> {

        /// <inheritdoc />
        protected override SsoProviderEntryHistory CreateHistory() {
            // Each history entry is created for this collection's parent object.
            return this.Repository.Factory.CreateSsoProviderEntryHistory(this.Repository,Parent);
        }
    }

}
