/*
 * Supplies ModelImportExportHistory entries to the shared history collection base: CreateHistory
 * asks the root's factory for each one, passing along both the root and the parent object.
 */
using System.Runtime.CompilerServices;
using AlnoLix.Tools.ObjectRelationalMapping;
using AlnoLix.Tree;
using System.Data.OleDb;
using ZalneZa.Common.Application;

namespace AlnoLix.Tree
{
    public class ModelImportExportHistories : HistoryCollectionBase<ModelImportExportHistory>
    {
        protected override ModelImportExportHistory CreateHistory()
        {
            return this.Root.Factory.CreateModelImportExportHistory(this.Root, this.Parent);
        }
    }

}
