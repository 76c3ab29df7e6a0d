/*
 * During import, handles a many-to-one up-reference from a parent row. When the referenced table
 * is a reference table with a follow-upwards reference to the parent table, it resolves the
 * references for the parent row. It then returns the nested table contents of the incoming rows
 * for further processing.
 */
using SolviTix.Common.ImportExport.Format;
using System;
using System.Collections.Generic;

namespace SolviTix.Common.ImportExport.ImporterClasses
{
	internal class ManyToOneUpRefEnqeuer: EnqueuerBase
	{
		#region fields
		private TableClass _parentTable;
        private TableClass _refTable;
        private RowClass _parentRow;
        private String _parentTableRef;

		#endregion

		#region construction
        public ManyToOneUpRefEnqeuer(Transport transport, DbHandler dbHandler, TableClass parentTable, String parentTableRef, TableClass refTable, RowClass parentRow)
            : base(transport, dbHandler)
		{
            _parentRow = parentRow;
            _parentTable = parentTable;
            _parentTableRef = parentTableRef;
            _refTable = refTable;

		}
		#endregion
		
		#region public interface

        public override List<TableContentClass> Enqueue(TableContentClass tableContent)
        {
            List<TableContentClass> tableContents = new List<TableContentClass>();

            // If this check fails, no references are processed and an empty list is returned.
            Boolean isFollowUpResolved = false;
            if (TransportTools.IsReferenceTable(_refTable))
                isFollowUpResolved = TransportTools.IsFollowUpwardsReference(_refTable, _parentTable);

            if (isFollowUpResolved)
            {
                TableReferenceHandler.ProcessFollowUpRefs(this.Transport, this.DbHandler,
                    _parentTable, _parentTableRef, _parentRow, _refTable, _parentRow.RowState);

                foreach (RowClass row in tableContent.Row)
				{
                    if (row.HasTableContent)
					{
                        foreach (TableContentClass childTableContent in row.TableContent)
						{
                            if (childTableContent.HasRows)
							{
								// Each child inherits the parent row's state before being
								// returned, and child contents without rows are left out.
								RowClassHandler.SetParentRowState(childTableContent.Row, _parentRow.RowState);
                                tableContents.Add(childTableContent);
							}
						}
					}
				}
            }

            return tableContents;
		}

		#endregion
	}
}
