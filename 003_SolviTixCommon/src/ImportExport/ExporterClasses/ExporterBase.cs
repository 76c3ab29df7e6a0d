/*
 * Builds an export Transport for one record. Export loads the root row of the table that the
 * subclass names through TableAlias. It then walks the definition's many-to-one and set relations
 * recursively, attaching each related table's rows as nested TableContent under the row that
 * references them. Finally it appends the root content to the ImportUnit and the unit to the
 * Transport. A stack of table names on the current path keeps the walk from re-entering a table it
 * is already exporting, progress messages are raised along the way, and virtual hooks let
 * subclasses add data.
 */
using SolviTix.Common.ImportExport.Format;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SolviTix.Common.ImportExport.ExporterClasses
{
	public abstract class ExporterBase: IExporter
	{
		private Transport _transport;
		private ImportUnitClass _importUnit;
		/// <summary>
		/// Table names on the current recursion path: a name is pushed before and popped after each
		/// nested export, and a relation whose table is already here is skipped.
		/// </summary>
		private Stack<String> _tables;
		/// <summary>
		/// Operation stamped on every nested TableContent; Export sets it, and ExportByOperation
		/// may turn Overwrite into Create for the dependencies.
		/// </summary>
		private OperationEnum _operation;

		private DbHandler _dbHandler;

        #region abstract properties

        protected abstract String TableAlias { get;}

        #endregion

		#region construction

		public ExporterBase(DbHandler dbHandler, Transport transport)
		{
			_dbHandler = dbHandler;
			_transport = transport;
			// One ImportUnit per exporter; each AddTableContentToTransport call adds to this same
			// instance.
			_importUnit = new ImportUnitClass();
			_tables = new Stack<String>();
		}

		#endregion

		#region events

		public event EventHandler<ProgressEventArgs> Progress;

		protected virtual void OnProgress(ProgressEventArgs e)
		{
			if (Progress != null) Progress(this, e);
		}

		#endregion

		#region public interface

		/// <summary>
		/// Records the operation first so the nested exports can read it, builds the whole root
		/// content, and only then adds it to the transport.
		/// </summary>
		public virtual void Export(string id, OperationEnum operation)
		{
			_operation = operation;
			TableContentClass tableContent = ExportByOperation(id, operation);
			AddTableContentToTransport(tableContent);
		}

		#endregion

		#region properties

		protected DbHandler DbHandler
		{
			get { return _dbHandler; }
			set { _dbHandler = value; }
		}

		protected Transport Transport
		{
			get { return _transport; }
			set { _transport = value; }
		}

		protected ImportUnitClass ImportUnit
		{
			get { return _importUnit; }
			set { _importUnit = value; }
		}

		protected OperationEnum Operation
		{
			get { return _operation; }
			set { _operation = value; }
		}

		#endregion

		#region protected methods/functions

		#region element export methods

		/// <summary>
		/// The root content keeps the requested operation. IndicateDelete exports only a deletion
		/// marker row and no dependencies, while every other operation loads the full row and its
		/// relations.
		/// </summary>
		protected virtual TableContentClass ExportByOperation(String id, OperationEnum operation)
		{
			TableContentClass tableContent = new TableContentClass();
			tableContent.TableRef = TransportTools.GetTableRefByTableName(_transport.Definition, TableAlias);
			tableContent.Operation = operation;
			tableContent.OperationSpecified = true;

			TableClass table = TransportTools.GetPredefinedTable(this.Transport.Definition, TableAlias);
			String translatedTableName = TransportTools.GetLocalizedDescription(table.Descriptions);

			RowClass row;
			if (operation == OperationEnum.IndicateDelete)
			{
				OnProgress(new ProgressEventArgs(String.Format(Globalization.PMC("Export delete information for {0} {1}"), translatedTableName, id)));
				row = ExportIndicateDeleteOperation(table, id);
			}
			else
			{
				OnProgress(new ProgressEventArgs(String.Format(Globalization.PMC("Export {0} {1}"), translatedTableName, id)));
				row = ExportNonIndicateDeleteOperations(table, id);

				if (row != null)
				{
					// Pushing the root table stops relations from recursing back into it.
					_tables.Push(table.Name);
					// Only the root keeps Overwrite, so Export(id, Overwrite) yields a root
					// content marked Overwrite and child contents marked Create.
					if (operation == OperationEnum.Overwrite) _operation = OperationEnum.Create;
					// The root passes false, so only its many-to-one relations marked FollowUpRef
					// are followed.
					ExportAllDependencies(table, new RowClass[] { row }, false);
					ExportAdditionalInformation(row, id);
				}
			}

			if (row != null)
				tableContent.Row = TransportTools.AddItemToArray<RowClass>(tableContent.Row, row);

			return tableContent;
		}
        protected virtual RowClass ExportIndicateDeleteOperation(TableClass table, String id)
        {
            RowClass row = TransportTools.GetDeletedRow(table, id);
            return row;
        }

        protected virtual RowClass ExportNonIndicateDeleteOperations(TableClass table, String id)
		{
			RowClass[] rows = TransportTools.GetRows(_dbHandler, table, id);
            // Only the first matching row is used, and no match throws instead of returning null.
            if (rows.Length == 0) throw new Exception(String.Format(Globalization.PMC("Unable to find record with id {0} in table {1}"), id, table.Name));
			return rows[0];
		}

		/// <summary>
		/// When processManyToOne is true, every many-to-one relation is followed; otherwise only
		/// those with FollowUpRef are. Set relations are followed whenever their table is not
		/// already on the path.
		/// </summary>
		protected virtual void ExportAllDependencies(TableClass table, RowClass[] rows, Boolean processManyToOne)
		{
			if (table.ManyToOne != null)
			{
				foreach (TableClassManyToOne manyToOne in table.ManyToOne)
				{
					TableClass manyTable = TransportTools.GetPredefinedTable(_transport.Definition, manyToOne.TableRef);
					if (_tables.Contains(manyTable.Name) == false)
					{
						if (manyToOne.FollowUpRef || processManyToOne)
						{
							String originTable = TransportTools.GetLocalizedDescription(table.Descriptions);
							String destinationTable = TransportTools.GetLocalizedDescription(manyTable.Descriptions);
							OnProgress(new ProgressEventArgs(String.Format(Globalization.PMC("    Export {0} for {1}"), destinationTable, originTable)));
							
							// Push and pop around the call so the stack holds only the current
							// path; the same table can still be exported again under another
							// branch.
							_tables.Push(manyTable.Name);
							ExportManyToOne(table, manyToOne, rows);
							_tables.Pop();
						}
					}
				}
			}

			if (table.Set != null)
			{
				foreach (TableClassSet set in table.Set)
				{
					TableClass setTable = TransportTools.GetPredefinedTable(_transport.Definition, set.TableRef);
					if (_tables.Contains(setTable.Name) == false)
					{
                        String originTable = TransportTools.GetLocalizedDescription(table.Descriptions);
                        String destinationTable = TransportTools.GetLocalizedDescription(setTable.Descriptions);
						OnProgress(new ProgressEventArgs(String.Format(Globalization.PMC("    Export {0} for {1}"), destinationTable, originTable)));

						_tables.Push(setTable.Name);
						ExportSets(table, set, rows);
						_tables.Pop();

                        // Runs after the pop, so the hook sees the path as it was for the origin
                        // table.
                        AfterProcessingSet(table, set, rows);
					}
				}
			}
		}

		/// <summary>
		/// For each origin row, queries the set table with conditions built from that row and
		/// attaches one TableContent to the row. This happens even when no set rows are found, in
		/// which case the content has no rows.
		/// </summary>
		protected virtual void ExportSets(TableClass originTable, TableClassSet set, RowClass[] rows)
		{
			foreach (RowClass row in rows)
			{
				TableClass setTable = TransportTools.GetPredefinedTable(this.Transport.Definition, set.TableRef);
                List<ExportCondition> conditions = TransportTools.GetConditions(originTable, setTable, set, row);
                RowClass[] setRows = TransportTools.GetRows(this.Transport, _dbHandler, setTable, conditions);

				TableContentClass tableContent = new TableContentClass();
				tableContent.Operation = _operation;
				tableContent.OperationSpecified = true;
				row.TableContent = TransportTools.AddItemToArray<TableContentClass>(row.TableContent, tableContent);
				tableContent.TableRef = set.TableRef;
				if (setRows.Length > 0)
				{
					ExportAdditionalInformation(setTable, tableContent, setRows);
					tableContent.Row = TransportTools.AddItemsToArray<RowClass>(tableContent.Row, setRows);
					// The set's own FollowUpRef decides whether all many-to-one relations of the
					// set rows are followed.
					ExportAllDependencies(setTable, setRows, set.FollowUpRef);
				}
			}
		}

		/// <summary>
		/// Unlike sets, a row gets a child content only when GetConditions returns at least one
		/// condition for it; the found rows' own relations follow only FollowUpRef many-to-ones.
		/// </summary>
		protected virtual void ExportManyToOne(TableClass originTable, TableClassManyToOne manyToOne, RowClass[] rows)
		{
			TableClass manyTable = TransportTools.GetPredefinedTable(Transport.Definition, manyToOne.TableRef);
			foreach (RowClass row in rows)
			{
				TableContentClass tableContent = new TableContentClass();
				tableContent.Operation = _operation;
				tableContent.OperationSpecified = true;

                List<ExportCondition> conditions = TransportTools.GetConditions(originTable, manyTable, manyToOne, row);

                if (conditions.Count != 0)
                {
                    RowClass[] manyRows = TransportTools.GetRows(this.Transport, _dbHandler, manyTable, conditions);
                    row.TableContent = TransportTools.AddItemToArray<TableContentClass>(row.TableContent, tableContent);
                    tableContent.TableRef = manyToOne.TableRef;
                    if (manyRows.Length > 0)
                    {
                        ExportAdditionalInformation(manyTable, tableContent, manyRows);
                        tableContent.Row = TransportTools.AddItemsToArray<RowClass>(tableContent.Row, manyRows);
                        ExportAllDependencies(manyTable, manyRows, false);
                    }
                }
			}
		}

		#endregion

		#region additional information methods

		/// <summary>
		/// Hooks for subclasses to add data to the root row or to a nested content; both are empty
		/// here.
		/// </summary>
		protected virtual void ExportAdditionalInformation(RowClass row, string id)
		{

		}

		protected virtual void ExportAdditionalInformation(TableClass table, TableContentClass content, RowClass[] rows)
		{

		}

		#endregion

		#region transport methods

		protected virtual void AddTableContentToTransport(TableContentClass content)
		{
			ImportUnit.TableContent = TransportTools.AddItemToArray<TableContentClass>(ImportUnit.TableContent, content);
			Transport.Content = TransportTools.AddItemToArray<ImportUnitClass>(Transport.Content, ImportUnit);
		}

		#endregion

        /// <summary>
        /// Hook called after each set relation has been exported for the given origin rows; empty
        /// here.
        /// </summary>
        protected virtual void AfterProcessingSet(TableClass table, TableClassSet set, RowClass[] rows)
        {
        }
		#endregion
	}
}
