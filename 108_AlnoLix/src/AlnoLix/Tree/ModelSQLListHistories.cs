/*
 * Builds each ModelSQLListHistory for this collection through the root's factory, passing the root
 * and the parent object.
 */
using ZalneZa.Common.Application;

using AlnoLix;

namespace AlnoLix.Tree
{
    #region ModelSQLList histories


    public class ModelSQLListHistories : HistoryCollectionBase<ModelSQLListHistory>
    {
		protected override ModelSQLListHistory CreateHistory()
        {
            return this.Root.Factory.CreateModelSQLListHistory(this.Root, this.Parent);
        }
    }


    #endregion
}
