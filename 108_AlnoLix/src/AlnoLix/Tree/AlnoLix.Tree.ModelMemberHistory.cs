/*
 * Builds each ModelMember history entry through the root Factory, passing the root and the owning
 * Parent.
 */
namespace AlnoLix.Tree
{
    public class ModelMemberHistories : HistoryCollectionBase<ModelMemberHistory>
    {
        protected override ModelMemberHistory CreateHistory()
        {
            return this.Root.Factory.CreateModelMemberHistory(this.Root, Parent);
        }
    }
}
