namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Provides access to the content history of a business object.
    /// </summary>
    public class ModelSetMemberHistories : HistoryCollectionBase<ModelSetMemberHistory>
    {
        /// <summary>
        /// Each history snapshot is created against the member that owns this collection.
        /// </summary>
        protected override ModelSetMemberHistory CreateHistory()
        {
            return this.Repository.Factory.CreateModelSetMemberHistory(this.Repository, this.Parent);
        }
    }
}
