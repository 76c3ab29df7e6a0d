using ZalneZa.Repository.Common;
using ZalneZa.Repository.Contracts.DataContracts;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Represents collection of history for <see cref="ModelMember"/>.
    /// </summary>
    /// <remarks/>
    public class ModelMemberHistories : HistoryCollectionBase<ModelMemberHistory>
    {
        /// <summary>
        /// Creates the history object.
        /// </summary>
        /// <returns>
        /// History object.
        /// </returns>
        protected override ModelMemberHistory CreateHistory()
        {
            // Builds history entries bound to the owning member.
            return Repository.Factory.CreateModelMemberHistory(Repository, Parent);
        }
    }
}
