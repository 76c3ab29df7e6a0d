/*
 * Collects, for every row of the given content, the non-empty table contents nested below it. Each
 * one is passed through a ManyToOneUpRefEnqeuer tied to the parent table and row, then through a
 * ManyToOneSurrogateKeyUpRefEnqueuer, and the lists they return are gathered. Content without rows
 * gives an empty list.
 */
using System.Collections.Generic;
using SolviTix.Common.ImportExport.Format;
using System.Xml.Serialization;

namespace SolviTix.Common.ImportExport.ImporterClasses
{   
    /// <summary>
    /// This class is responsible for starting the IEnqueuer chain
    /// for the content nested below the rows of the current table.
    /// </summary>
    class OperationCreateEnqueuer : EnqueuerBase
    {
        public OperationCreateEnqueuer(Transport transport, DbHandler dbHandler)
            :base(transport, dbHandler)
        {            
        }

        public override List<TableContentClass> Enqueue(TableContentClass current)
        {
            List<TableContentClass> elements = new List<TableContentClass>();

            if (current.HasRows)
            {                
                // Resolved once per content rather than per row, since all of its rows belong to
                // the same table.
                TableClass table = TransportTools.GetTableFromContent(current, Transport.Definition);

                foreach (RowClass row in current.Row)
                {
                    if (row.HasTableContent)
                    {
                        // Check this row for references
                        foreach (TableContentClass downRefContent in row.TableContent)
                        {
                            if (downRefContent.HasRows)
                            {
                                TableClass downRefContentTable = TransportTools.GetTableFromContent(downRefContent, Transport.Definition);

                                // The parent table, its table reference and the owning row are
                                // passed along with the nested table, so this enqueuer is bound to
                                // the current parent row.
                                IEnqueuer downReference = new ManyToOneUpRefEnqeuer(Transport, DbHandler
                                        , table, current.TableRef, downRefContentTable, row);                                
                                List<TableContentClass> downRefElements = downReference.Enqueue(downRefContent);
                                elements.AddRange(downRefElements);

                                IEnqueuer downSurrogateRefEnq = new ManyToOneSurrogateKeyUpRefEnqueuer(
                                    Transport, DbHandler, downRefContentTable);
                                List<TableContentClass> surrogateElement = downSurrogateRefEnq.Enqueue(downRefContent);
                                elements.AddRange(surrogateElement);

                                // Added after what both enqueuers returned, so their elements come
                                // before the nested content itself in the list.
                                elements.Add(downRefContent);
                            }
                        }
                    }
                }
            }

            return elements;
        }
    }
}
