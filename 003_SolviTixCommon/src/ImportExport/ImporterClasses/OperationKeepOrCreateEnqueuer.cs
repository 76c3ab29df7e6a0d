/*
 * Queues the children of a keep-or-create content rather than the content itself. For each row,
 * every nested table content that has rows goes through two up-reference enqueuers and is then
 * queued. ManyToOneUpRefEnqeuer receives the parent table, its TableRef and the parent row, while
 * ManyToOneSurrogateKeyUpRefEnqueuer receives only the inner table.
 */
using System.Collections.Generic;
using SolviTix.Common.ImportExport.Format;

namespace SolviTix.Common.ImportExport.ImporterClasses
{
    internal class OperationKeepOrCreateEnqueuer : EnqueuerBase
    {

        public OperationKeepOrCreateEnqueuer(Transport transport, DbHandler dbHandler) : base(transport, dbHandler)
        {
           
        }

        public override List<TableContentClass> Enqueue(TableContentClass current)
        {
            List<TableContentClass> results = new List<TableContentClass>();

            if (current.HasRows)
            {
                TableClass tableClass = TransportTools.GetTableFromContent(current, Transport.Definition);

                foreach (RowClass row in current.Row)
                {
                    // Rows without nested contents, and nested contents without rows, add nothing,
                    // so a flat content yields an empty list.
                    if (row.HasTableContent)
                    {
                        foreach (TableContentClass innerTableContent in row.TableContent)
                        {
                            if (innerTableContent.HasRows)
                            {
                                TableClass innerTableClass = TransportTools.GetTableFromContent(innerTableContent, Transport.Definition);

                                IEnqueuer enqMTOUp = new ManyToOneUpRefEnqeuer(Transport, DbHandler, tableClass, current.TableRef, innerTableClass, row);
                                List<TableContentClass> enqMTOUpreslut = enqMTOUp.Enqueue(innerTableContent);
                                
                                results.AddRange(enqMTOUpreslut);
                                
                                IEnqueuer enqMTOUpSurr = new ManyToOneSurrogateKeyUpRefEnqueuer(Transport, DbHandler, innerTableClass);
                                List<TableContentClass> enqMTOUpSurrReslut = enqMTOUpSurr.Enqueue(innerTableContent);
                                
                                results.AddRange(enqMTOUpSurrReslut);
                                
                                // For each nested content the order is up-reference results, then
                                // surrogate-key results, then the nested content itself, so
                                // whatever those enqueuers return is queued ahead of it.
                                results.Add(innerTableContent);

                            }
                        }
                    }
                }
            }

            return results;
        }
    }
}
