namespace ZalneZa.Repository.Metadata.Objects
{
    using ZalneZa.Repository.Common;
    using ZalneZa.Common;
    using ZalneZa.Common.Validation;
    using ZalneZa.Repository.Common.Metadata;
    using ZalneZa.Repository.Common.Metadata.Generated;
    using ZalneZa.Repository.Common.Metadata.Selection;
    using ZalneZa.Repository.Contracts.DataContracts;
    using ZalneZa.Repository.Contracts.DataContracts.Notifications;
    using ZalneZa.Repository.Metadata;
    using ZalneZa.Repository.Metadata.Exceptions;
    using ZalneZa.Repository.Metadata.Objects.Bulk;
    using ZalneZa.Repository.Metadata.Objects.View;
    using ZalneZa.Repository.Resources;

    /// <summary>
    /// This collection represents all the SSO permission history records that exists in the means repository.
    /// </summary>
    public class SsoPermissionHistories : HistoryCollectionBase<SsoPermissionHistory>
    {
        #region Overrides

        /// <summary>
        /// Used to create a new instance of the <see cref="SsoPermissionHistory"/> in the derived classes.
        /// </summary>
        /// <returns>The newly created <see cref="SsoPermissionHistory"/>.</returns>
        protected override SsoPermissionHistory CreateHistory()
        {
            // Each history record is created with this collection's parent, so records belong to
            // the object whose history is shown.
            return this.Repository.Factory.CreateSsoPermissionHistory(this.Repository, this.Parent);
        }

        #endregion
    }
}
