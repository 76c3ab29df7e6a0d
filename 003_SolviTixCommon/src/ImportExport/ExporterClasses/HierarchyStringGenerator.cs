/*
 * Builds a string of identifier keys by walking a hierarchy stored in a separate recursion table,
 * whose rows link a record of the main table to a parent record. Create stores the table and
 * resolves the key column and the two linking columns from the recursion table's many-to-one
 * relations. It then starts from the given id and follows the links depth-first, appending the
 * IsIdentifierKey of each record it reaches followed by '#'. The column fields are shared state
 * that PrepareColumnInformation sets, so it must run before the walk, as Create ensures.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SolviTix.Common.ImportExport.Format;
using SolviTix.Common.ImportExport.ImporterClasses;

namespace SolviTix.Common.ImportExport.ExporterClasses
{
    /// <summary>
    /// Der Generator baut den HierachieString für hierarchische Daten für den Export/Import.
    /// </summary>
    public class HierarchyStringGenerator
	{
		#region fields

		private Transport _transport;
		private DbHandler _dbHandler;

		private TableClass _recursionTable;
		private TableClass _table;
		private ColumnClass _keyColumn;
		private ColumnClass _recursionColumn;
		private ColumnClass _recursionParentColumn;

		#endregion

        #region protected properties

        protected Transport Transport
        {
            get { return _transport; }
            set { _transport = value; }
        }

        protected DbHandler DbHandler
        {
            get { return _dbHandler; }
            set { _dbHandler = value; }
        }

        protected TableClass RecursionTable
        {
            get { return _recursionTable; }
            set { _recursionTable = value; }
        }

        protected TableClass Table
        {
            get { return _table; }
            set { _table = value; }
        }

        protected ColumnClass KeyColumn
        {
            get { return _keyColumn; }
            set { _keyColumn = value; }
        }

        protected ColumnClass RecursionColumn
        {
            get { return _recursionColumn; }
            set { _recursionColumn = value; }
        }

        protected ColumnClass RecursionParentColumn
        {
            get { return _recursionParentColumn; }
            set { _recursionParentColumn = value; }
        }

		#endregion

		#region construction

		public HierarchyStringGenerator(Transport transport, DbHandler dbHandler)
		{
			_transport = transport;
			_dbHandler = dbHandler;
		}

		#endregion

        #region public interface

        public string Create(TableClass table, string id)
        {
            _table = table;
            PrepareColumnInformation();
            return CreateHierarchyString(id);
        }

        #endregion

		#region private methods/functions

		/// <summary>
		/// Of the recursion table's many-to-one relations that point at the main table, the one
		/// with IsParentRef supplies the parent column and any other supplies the child column.
		/// Only the first key column of each relation is used, and a later match overwrites an
		/// earlier one; if either column is missing, the method throws.
		/// </summary>
		protected virtual void PrepareColumnInformation()
		{
			_recursionTable = TransportTools.GetPredefinedTable(_transport.Definition, _table.RecursionTableRef);

			_keyColumn = TransportTools.GetSingleKeyColumn(_table);
			foreach (TableClassManyToOne manyToOne in _recursionTable.ManyToOne)
			{
				if (manyToOne.TableRef == _table.Alias)
				{
					if (manyToOne.IsParentRef == false)
						_recursionColumn = TransportTools.GetColumnByName(_recursionTable, manyToOne.Key[0].ColumnRef);
					else
						_recursionParentColumn = TransportTools.GetColumnByName(_recursionTable, manyToOne.Key[0].ColumnRef);
				}
			}
			if (_recursionColumn == null || _recursionParentColumn == null)
				throw new Exception(String.Format(Globalization.PMC("Could not find recursion column for table {0}"), _table.Name));
		}

		/// <summary>
		/// The record with the given id is not written itself, only the records reached from it.
		/// Example: with links A→B and B→C and start id A, the result is B's identifier key, '#',
		/// C's identifier key, '#'.
		/// </summary>
		private string CreateHierarchyString(string id)
		{
            StringBuilder stringBuilder = new StringBuilder();
            RowClass[] rows = GetRecursionRows(id);
            ProcessHierarchyString(stringBuilder, rows);
            return stringBuilder.ToString();
		}

        private void ProcessHierarchyString(StringBuilder hierarchy, RowClass[] recursionRows)
        {
            foreach (RowClass row in recursionRows)
            {
                RowClass[] rows = GetRows(row);

                foreach (RowClass tmpRow in rows)
                {
                    // Fills IsIdentifierKey on the row before it is appended.
                    RowClassHandler.PrepareIdentifiers(_table, tmpRow);

                    hierarchy.Append(tmpRow.IsIdentifierKey).Append("#");

                    RowClassValue keyColumnValue = TransportTools.GetValueByColumn(tmpRow, _keyColumn.Name);
                    // Continues from this record's key value, so each level moves one step further
                    // along the parent links.
                    RowClass[] recursionRowsOfCurrentRow = GetRecursionRows(keyColumnValue.Value);

                    ProcessHierarchyString(hierarchy, recursionRowsOfCurrentRow);
                }
            }
        }

		/// <summary>
		/// Loads the main-table rows whose key equals the parent column value of the given link
		/// row.
		/// </summary>
		protected virtual RowClass[] GetRows(RowClass recursionRow)
		{
			RowClassValue recursionColumnValue = TransportTools.GetValueByColumn(recursionRow, _recursionParentColumn.Name);

			RowClassValue conditionColumnValue = new RowClassValue(_keyColumn.Name, recursionColumnValue.Value);
			List<ExportCondition> conditions = TransportTools.GetConditions(_keyColumn, conditionColumnValue);

			return TransportTools.GetRows(_transport, _dbHandler, _table, conditions, false);
		}

		/// <summary>
		/// Loads the link rows whose child column equals id, i.e. the links leading from that
		/// record to its parents.
		/// </summary>
		protected virtual RowClass[] GetRecursionRows(string id)
		{
            RowClassValue conditionColumnValue = new RowClassValue();
            conditionColumnValue.Name = _recursionColumn.Name;
            conditionColumnValue.Value = id;

			List<ExportCondition> conditions = TransportTools.GetConditions(_recursionColumn, conditionColumnValue);
			return TransportTools.GetRows(_transport, _dbHandler, _recursionTable, conditions, false);
		}

        #endregion
    }
}
