namespace ZalneZa.Repository.Metadata.Objects
{
    using ZalneZa.Common;
    using ZalneZa.Repository.Common;
    using ZalneZa.Repository.Contracts;
    using ZalneZa.Repository.Contracts.DataContracts;
    using ZalneZa.Repository.Contracts.DataContracts.Notifications;
    using ZalneZa.Repository.Common.Exceptions;
    using ZalneZa.Common.Validation;
    using ZalneZa.Repository.Metadata.Exceptions;

    /// <summary>
    /// Collection class holding histories of ModelAttributeTableMap objects.
    /// </summary>
    public class ModelAttributeTableMapHistories : HistoryCollectionBase<ModelAttributeTableMapHistory>
    {
        /// <summary>
        /// Implementation method for History object creation.
        /// </summary>
        protected override ModelAttributeTableMapHistory CreateHistory()
        {
            // Each history entry is bound to the same parent object as the collection that creates
            // it.
            return Repository.Factory.CreateModelAttributeTableMapHistory(this.Repository, Parent);
        }
    }
}
