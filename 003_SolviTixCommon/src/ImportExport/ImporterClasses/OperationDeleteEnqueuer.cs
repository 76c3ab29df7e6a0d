/*
 * Builds the queue of table contents for a delete operation. For every incoming row it marks the
 * row RowMustBeDeleted, has a DeletionContentCreator export the row's single key value with the
 * Delete operation, and appends the row's nested contents in the order returned by
 * TransportTools.ReverseTableContentOrder.
 */
using System.Collections.Generic;
using SolviTix.Common.ImportExport.ExporterClasses;
using SolviTix.Common.ImportExport.Format;

namespace SolviTix.Common.ImportExport.ImporterClasses
{
    internal class OperationDeleteEnqueuer : EnqueuerBase
    {
        public OperationDeleteEnqueuer(Transport transport, DbHandler dbHandler) : base(transport, dbHandler)
        {
           
        }

        public override List<TableContentClass> Enqueue(TableContentClass tableContent)
        {
            List<TableContentClass> results = new List<TableContentClass>();
            // A content without rows yields an empty list.
            if (tableContent.HasRows)
            {
                TableClass tableClass = TransportTools.GetTableFromContent(tableContent, Transport.Definition);

                foreach (RowClass row in tableContent.Row)
                {
                    row.RowState = RowState.RowMustBeDeleted;

                    DeletionContentCreator contentCreator = new DeletionContentCreator(DbHandler, Transport, tableContent.TableRef, row);
                    
                    ColumnClass surrogateKeyColumn = TransportTools.GetSingleKeyColumn(tableClass);
                    // The creator exports with the Delete operation using the row's value in the
                    // table's single key column.
                    RowClassValue surrogateKeyValue = TransportTools.GetValueByColumn(row, surrogateKeyColumn.Name);
                    contentCreator.Export(surrogateKeyValue.Value, OperationEnum.Delete);

                    List<TableContentClass> tableContentsReversed = new List<TableContentClass>();
                    tableContentsReversed = TransportTools.ReverseTableContentOrder(row);
                    
                    // Rows are handled in array order, so each row's reversed contents follow
                    // those of the row before it.
                    results.AddRange(tableContentsReversed);
                }
            }

            return results;
        }
    }
}
