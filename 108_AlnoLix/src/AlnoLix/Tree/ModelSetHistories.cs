/*
 * Builds each ModelSetHistory for this collection by asking the root's factory, passing the root
 * and the parent object.
 */
using ZalneZa.Common.Application;

using AlnoLix;

namespace AlnoLix.Tree
{
    #region ModelSet histories


    public class ModelSetHistories : HistoryCollectionBase<ModelSetHistory>
    {
		protected override ModelSetHistory CreateHistory()
        {
            return this.Root.Factory.CreateModelSetHistory(this.Root, this.Parent);
        }
    }


    #endregion
}
