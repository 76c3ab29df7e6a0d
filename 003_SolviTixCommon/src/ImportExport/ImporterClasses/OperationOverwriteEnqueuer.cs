/*
 * Handles the overwrite operation by running the create path of OperationCreateEnqueuer after
 * first queuing changes to data that already exists. For each incoming row with nested contents,
 * OverwriteContentCreator exports the stored record with the same single key value.
 * ProcessContents then walks that stored tree against the import tree, matching contents by
 * TableRef and rows by key through a RowClassCache. Stored contents absent from the import are
 * marked Delete, and stored rows are flagged Deleted or queued as clones. Matched rows are
 * compared recursively.
 */
using System.Collections.Generic;
using SolviTix.Common.ImportExport.ExporterClasses;
using SolviTix.Common.ImportExport.Format;

namespace SolviTix.Common.ImportExport.ImporterClasses
{
    internal class OperationOverwriteEnqueuer : OperationCreateEnqueuer
    {
        public OperationOverwriteEnqueuer(Transport transport, DbHandler dbHandler) : base(transport, dbHandler)
        {
            
        }

        public override List<TableContentClass> Enqueue(TableContentClass current)
        {
            List<TableContentClass> results = new List<TableContentClass>();

            // Entries from the stored-data comparison are added first, so they come before
            // everything the base create path returns for the same content.
            PrepareOverwriteContents(results, current);

            results.AddRange(base.Enqueue(current));
            
            return results;
        }

        private void PrepareOverwriteContents(List<TableContentClass> results, TableContentClass current)
        {
            if(current.HasRows)
            {
                TableClass tableClass = TransportTools.GetTableFromContent(current, Transport.Definition);
                ColumnClass surrogateColumn = TransportTools.GetSingleKeyColumn(tableClass);

                foreach (RowClass row in current.Row)
                {
                    if (row.HasTableContent)
                    {
                        RowClassValue value = TransportTools.GetValueByColumn(row, surrogateColumn.Name);

                        OverwriteContentCreator creator = new OverwriteContentCreator(DbHandler, Transport, current.TableRef);
                        // The creator exports the stored record for this row's single key value;
                        // if its content has no rows, only the create path handles the row.
                        creator.Export(value.Value, OperationEnum.Delete);

                        if (creator.TableContent.HasRows)
                        {
                            List<TableContentClass> importContents = new List<TableContentClass>(row.TableContent);
                            // Only the first exported row is compared, since a single key value is
                            // looked up.
                            RowClass targetRow = creator.TableContent.Row[0];

                            ProcessContents(results, importContents, targetRow);
                        }
                    }
                }
            }
        }

        private void ProcessContents(List<TableContentClass> results, List<TableContentClass> importContents, RowClass targetRow)
        {
            foreach (TableContentClass targetContent in targetRow.TableContent)
            {
                // Contents are matched by TableRef only; when both sides exist but either has no
                // rows, neither branch below runs and the stored content is left unchanged.
                TableContentClass foundImportContent = importContents.Find(contentLoop => contentLoop.TableRef == targetContent.TableRef);
                if(foundImportContent == null)
                {
                    targetContent.Operation = OperationEnum.Delete;
                }
                else if (targetContent.HasRows && foundImportContent.HasRows)
                {
                    TableClass innerTable = TransportTools.GetTableFromContent(targetContent, Transport.Definition);
                    RowClassCache cache = GetCache(innerTable, foundImportContent.Row);
                    
                    foreach (RowClass innerRow in targetContent.Row)
                    {
                        // With an empty cache no import row can match, so every stored row of this
                        // content is flagged Deleted.
                        if (cache.Count == 0)
                        {
                            innerRow.Deleted = true;
                            continue;
                        }
                        
                        RowState actionNecessary;
                        RowClass foundRow;
                        RowClassHandler.ProcessRowWithoutReferences(Transport.Definition, cache, innerTable, innerRow, out actionNecessary, out foundRow);

                        switch (actionNecessary)
                        {
                            case RowState.RowMustBeUpdated:
                            case RowState.NoActionNecessary:
                                // A matched row is descended into only when both it and the stored
                                // row carry nested contents, repeating this comparison one level
                                // deeper.
                                if (foundRow != null && foundRow.HasTableContent && innerRow.HasTableContent)
                                {
                                    List<TableContentClass> innerImportContents = new List<TableContentClass>(foundRow.TableContent);
                                    ProcessContents(results, innerImportContents, innerRow);
                                }
                                break;
                            case RowState.RowMustBeImported:
                            case RowState.RowMustBeImportedWithNewId:
                                // For these states the stored row's nested contents are queued
                                // first in reversed order, then a clone of its table content
                                // carrying a Deleted-flagged copy of the row.
                                List<TableContentClass> tableContentsReversed = new List<TableContentClass>();
                                tableContentsReversed = TransportTools.ReverseTableContentOrder(innerRow);
                                results.AddRange(tableContentsReversed);

                                TableContentClass newTableContent = (TableContentClass) targetContent.Clone();

                                RowClass rowClass = (RowClass) innerRow.Clone();
                                // Value is taken from the stored row after cloning, so the queued
                                // copy carries the stored row's Value.
                                rowClass.Value = innerRow.Value;
                                rowClass.Deleted = true;

                                newTableContent.Row = TransportTools.AddItemToArray(newTableContent.Row, rowClass);

                                results.Add(newTableContent);
                                break;
                        }
                    }
                }
            }
        }

        private RowClassCache GetCache(TableClass table, RowClass[] rows)
        {
            RowClassCache cache = new RowClassCache();
            foreach (RowClass row in rows)
            {
                // Identifiers are prepared before the key is read, because the cache is keyed by
                // row.Key.
                RowClassHandler.PrepareIdentifiers(table, row);
                cache.Add(row.Key, row);
            }

            return cache;
        }
    }
}
