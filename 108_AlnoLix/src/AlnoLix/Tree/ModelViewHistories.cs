/*
 * Builds each ModelViewHistory for this collection by asking the root's factory, passing the root
 * and the parent object.
 */
using ZalneZa.Common.Application;

using AlnoLix;

namespace AlnoLix.Tree
{
    #region ModelView histories


    public class ModelViewHistories : HistoryCollectionBase<ModelViewHistory>
    {
		protected override ModelViewHistory CreateHistory()
        {
            return this.Root.Factory.CreateModelViewHistory(this.Root, this.Parent);
        }
    }


    #endregion
}
