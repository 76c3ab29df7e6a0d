namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Provides access to the content history of a business object.
    /// </summary>
    public class ModelSetStepHistories : HistoryCollectionBase<ModelSetStepHistory>
    {
        /// <summary>
        /// Snapshots are created against the step that owns this collection.
        /// </summary>
        protected override ModelSetStepHistory CreateHistory()
        {
            return this.Repository.Factory.CreateModelSetStepHistory(this.Repository, this.Parent);
        }
    }
}
