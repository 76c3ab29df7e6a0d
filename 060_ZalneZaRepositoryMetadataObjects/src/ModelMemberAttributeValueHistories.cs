using ZalneZa.Repository.Common;
using ZalneZa.Repository.Contracts.DataContracts;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Represents collection of history for <see cref="ModelMemberAttributeValue"/>.
    /// </summary>
    /// <remarks/>
    public class ModelMemberAttributeValueHistories : HistoryCollectionBase<ModelMemberAttributeValueHistory>
    {
        /// <summary>
        /// Creates the history object.
        /// </summary>
        /// <returns>
        /// History object.
        /// </returns>
        protected override ModelMemberAttributeValueHistory CreateHistory()
        {
            // Each history entry is created for the same parent object whose history this
            // collection lists.
            return Repository.Factory.CreateModelMemberAttributeValueHistory(Repository, Parent);
        }
    }
}
