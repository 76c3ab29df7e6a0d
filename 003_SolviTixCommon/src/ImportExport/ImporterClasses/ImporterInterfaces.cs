using System.Collections.Generic;
using SolviTix.Common.ImportExport.Format;

namespace SolviTix.Common.ImportExport.ImporterClasses
{
    /// <summary>
    /// What the import does with one row, as RowClassHandler.ProcessRow finds it.
    /// </summary>
    public enum RowState
    {
        None,
        Unknown,
        NoActionNecessary,
        RowCannotBeImported,
        RowFilteredByImportCondition,
        RowMustBeImported,
        RowMustBeImportedWithNewId,
        RowMustBeUpdated,
        RowMustBeDeleted
    }

    /// <summary>
    /// The rows of the target tables that an import has read or added, per table.
    /// </summary>
    internal interface ITablesCache
    {
        RowClassCache GetRowCache(TableClass table);

        void AddRow(TableClass table, RowClass row);
    }

    /// <summary>
    /// Turns one table content into the table contents the importer runs, in order.
    /// </summary>
    internal interface IEnqueuer
    {
        List<TableContentClass> Enqueue(TableContentClass tableContent);
    }
}
