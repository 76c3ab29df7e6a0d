namespace AlnoLix.Tree
{
    public class ModelReplicationItemParameterHistories : HistoryCollectionBase<ModelReplicationItemParameterHistory>
    {
        protected override ModelReplicationItemParameterHistory CreateHistory()
        {
            // Each history entry is created for the Parent object of this collection.
            return this.Root.Factory.CreateModelReplicationItemParameterHistory(this.Root, Parent);
        }
    }
}
