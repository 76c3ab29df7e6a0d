/*
 * Supplies ModelFieldHistory entries to the shared history collection base: CreateHistory asks the
 * root's factory for each one, passing the root and the parent object.
 */
using System.Runtime.CompilerServices;
using AlnoLix.Tools.ObjectRelationalMapping;
using AlnoLix.Tree;
using System.Data.OleDb;
using ZalneZa.Common.Application;

namespace AlnoLix.Tree
{
    public class ModelFieldHistories : HistoryCollectionBase<ModelFieldHistory>
    {
        protected override ModelFieldHistory CreateHistory()
        {
            return this.Root.Factory.CreateModelFieldHistory(this.Root, this.Parent);
        }
    }

}
