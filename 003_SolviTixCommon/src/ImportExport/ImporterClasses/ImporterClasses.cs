using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using SolviTix.Common.ImportExport.ExporterClasses;
using SolviTix.Common.ImportExport.Format;
using SolviTix.Common.Tools;

namespace SolviTix.Common.ImportExport.ImporterClasses
{
	/// <summary>
	/// Holds many-to-one export classes for all tables in the transport.
	/// </summary>
	internal class RowClassCache : Dictionary<string, RowClass>
	{
		/// <summary>
		/// Returns the first cached row whose identifiers contain every given name/value pair, or
		/// null if there is none. Matching is a linear scan over all rows in each call. Null and
		/// empty string count as equal, so a null value matches a stored empty one. An empty values
		/// list matches the first row enumerated, and an empty cache always yields null.
		/// </summary>
		public RowClass Find(List<RowClassValue> values)
		{
			foreach (RowClass row in this.Values)
			{
				bool allColumnsFound = true;
				foreach (RowClassValue value in values)
				{
					// Search for column in row
					RowClassValue refValue = row.Identifiers.Find(delegate(RowClassValue refRowValueLoop) { return (refRowValueLoop.Name == value.Name && (refRowValueLoop.Value == value.Value || 
						(String.IsNullOrEmpty(refRowValueLoop.Value) && String.IsNullOrEmpty(value.Value)))); });
					if (refValue == null)
					{
						allColumnsFound = false;
						break;
					}
				}

				if (allColumnsFound)
				{
					return row;
				}
			}
			return null; // Not found
		}

        /// <summary>
        /// Matches on the row's IsIdentValues rather than on its key.
        /// </summary>
        public bool TryGetIsIdentValue(RowClass row, out RowClass value)
        {
            value = Find(row.IsIdentValues);
            return value != null; // found if not null
       }

        /// <summary>
        /// The given value is treated as a one-element identifier list and matched by name and
        /// value.
        /// </summary>
        public bool TryGetValue(RowClassValue rowValue, out RowClass value)
        {
            var list = new List<RowClassValue>();
            list.Add(rowValue);
            value = Find(list);
            return value != null; // found if not null
        }
    }

	/// <summary>
	/// Stack StagingFactory content (Enqueuer stage 4)
	/// </summary>
    internal class ManyToOneSurrogateKeyUpRefEnqueuer : EnqueuerBase
    {
        private TableClass _refTable;

        public ManyToOneSurrogateKeyUpRefEnqueuer(Transport transport, DbHandler dbHandler, TableClass refTable) : base(transport, dbHandler)
        {
            _refTable = refTable;
        }

        /// <summary>
        /// Collects the upward table contents below each row of the given content that reference
        /// _refTable. When there are no follow-up upward references, the result is an empty list.
        /// </summary>
        public override List<TableContentClass> Enqueue(TableContentClass tableContent)
        {
            List<TableContentClass> newTableContent = new List<TableContentClass>();

            // Is new or refTable has upwards reference to this table
            Dictionary<string, TableClass> followUpwardsReferences = TransportTools.GetFollowUpwardsReferences(_refTable, Transport.Definition);
            if (followUpwardsReferences.Count > 0)
            {
                // Search all rows for a table content for the refTable
                foreach (RowClass row in tableContent.Row)
                {
                    if (row.HasTableContent)
                    {
                        foreach (TableContentClass upwardTableContent in row.TableContent)
                        {
                            if (followUpwardsReferences.ContainsKey(upwardTableContent.TableRef) && upwardTableContent.HasRows)
                            {
                                RowState parentRowState = RowClassHandler.ProcessRowWithoutReferences(Transport.Definition, _refTable, row);
                                if (parentRowState == RowState.RowMustBeUpdated)
                                {
                                    // Must set up new value, because row must be updated.

                                    // Find up reference row in database. Abort on exception.
                                    RowClassCache refRows = ImportFactory.GetTablesCache.GetRowCache(_refTable);
                                    // The indexer throws KeyNotFoundException when the row is not
                                    // cached. That exception aborts the whole enqueue.
                                    RowClass refRow = refRows[row.Key]; // one or exception
                                    ColumnClass manyToOneSurrogateKeyColumn = TransportTools.GetManyToOneSurrogateKeyColumn(_refTable, upwardTableContent.TableRef);
                                    RowClassValue manyToOneSurrogateKey = TransportTools.GetValueByColumn(refRow, manyToOneSurrogateKeyColumn.Name);

                                    TableClass upwardTable = followUpwardsReferences[upwardTableContent.TableRef];
                                    ColumnClass singleKeyColumn = TransportTools.GetSingleKeyColumn(upwardTable);
                                    // Only the first row of the upward content is redirected. Any
                                    // further rows keep their transported keys.
                                    RowClass upwardRow = upwardTableContent.Row[0];
                                    RowClassValue upwardRowKey = TransportTools.GetValueByColumn(upwardRow, singleKeyColumn.Name);

                                    // Redirect necessary (can happen if OIM_SysTrans etc. have been deleted in the past)
                                    RowClassCache upwardRows = ImportFactory.GetTablesCache.GetRowCache(upwardTable);
                                    RowClassHandler.ProcessRowWithoutReferences(Transport.Definition, upwardTable, upwardRow);
                                    RowClass upwardRowDB;
                                    // Redirects the transported upward row to the database row
                                    // that already owns the surrogate key, but only when the keys
                                    // differ. This lookup happens before the key is overwritten.
                                    if (upwardRows.TryGetValue(manyToOneSurrogateKey.Value, out upwardRowDB) && upwardRowDB.Key != upwardRow.Key)
                                    {
                                        upwardRow.RedirectRow = upwardRowDB; 
                                    }
                                    // This is the reverse case. The database row keyed by the
                                    // transported value points at the transported row. The check
                                    // has to run before SetNewValue on the next line, because it
                                    // reads the original upwardRowKey.Value.
                                    if (upwardRows.TryGetValue(upwardRowKey.Value, out upwardRowDB) && upwardRowDB.Key == upwardRow.Key)
                                    {
                                        upwardRowDB.RedirectRow = upwardRow;
                                    }

                                    // After both redirects are set, the upward row takes the
                                    // database surrogate key. The many-to-one column of the parent
                                    // row then gets the same value, so both sides refer to the
                                    // existing database row.
                                    upwardRowKey.SetNewValue(manyToOneSurrogateKey.Value); 

                                    // Update existing upward reference row
                                    RowClassValue manyToOneKeyColumn = TransportTools.GetValueByColumn(row, manyToOneSurrogateKeyColumn.Name);
                                    manyToOneKeyColumn.SetNewValue(manyToOneSurrogateKey.Value);
                                }
                                // Matching upward contents are returned for every parent state.
                                // Only RowMustBeUpdated rewrites keys before the parent state is
                                // copied onto the rows.
                                newTableContent.Add(upwardTableContent);
                                RowClassHandler.SetParentRowState(upwardTableContent.Row, parentRowState);
                            }
                        }
                    }
                }
            }

            return newTableContent;
        }
    }

    /// <summary>
	/// Table contains information for table and matching of references between transport and database. 
	/// </summary>
	/// <example>
	/// Wants to import a table which contents zone information. Some columns contain references to other tables like mls
	/// tables etc. These references are saved in the zone transport and must now be matched with the actual content
	/// in the database.
	/// </example>
	/// <remarks>
	/// Extended in version 1.30.0.0
	/// </remarks>
	internal class TableReferenceHandler
	{
        private static readonly IPMCLog _logger = PMCLogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
        #region Helper for singleton class

        public static bool IsTableReferenceInformation(TableClass table)
        {
            ColumnClass singleKey = TransportTools.GetSingleKeyColumn(table);
            return singleKey.IsTableRefSpecified && singleKey.IsTableRef;
        }


        public static string GetTableId(TableClass table, RowClass row)
        {
            ColumnClass singleKey = TransportTools.GetSingleKeyColumn(table);
            RowClassValue singleKeyValue = TransportTools.GetValueByColumn(row, singleKey.Name);
            // A row whose key was already replaced reports the old value, so the id still names
            // the table as it was exported.
            return singleKeyValue.HasOldValue ? singleKeyValue.OldValue : singleKeyValue.Value;
        }

        /// <summary>
        /// Only RowMustBeUpdated does any work. New, new-id, deleted and rejected rows keep their
        /// follow-up references as transported.
        /// </summary>
        public static void ProcessFollowUpRefs(Transport transport, DbHandler dbHandler, TableClass originTable, 
            string originTableAlias, RowClass originRow, TableClass manyToOneTable, RowState originRowState)
        {

            // When the row with the import condition must be updated -> Update follow-up refs
            //
            switch (originRowState)
            {
                case RowState.RowMustBeImported:
                case RowState.RowMustBeImportedWithNewId:
                case RowState.RowMustBeDeleted:
                    {
                        return;
                    }
                case RowState.RowCannotBeImported:
                    {
                        return;
                    }
                case RowState.RowMustBeUpdated:
                    {
                        // Determine the match column between origin and database table
                        ColumnClass matchColumn = TransportTools.GetUpRefMatchColumn(transport.Definition, manyToOneTable);
                        if (matchColumn == null) // up-refs without match column cannot be matched -> abort
                        {
                            return;
                        }

                        // Export up-ref
                        FollowUpRefSetCreator followUpRefSetCreator = new FollowUpRefSetCreator(dbHandler, transport, originTableAlias);
                        ColumnClass keyColumn = TransportTools.GetSingleKeyColumn(originTable);
                        RowClassValue originRowKeyValue = TransportTools.GetValueByColumn(originRow, keyColumn.Name);
                        // Exports the up-reference set as it stands in the database for the origin
                        // key. This gives the destination rows to match against.
                        followUpRefSetCreator.Export(originRowKeyValue.Value, OperationEnum.Create);

                        // When followUpRefSetCreator has content, tablecontent must be added to importRow tablecontent array
                        if (followUpRefSetCreator.TableContent.HasRows)
                        {
                            // Only the first exported row is used as the match target.
                            RowClass refRow = followUpRefSetCreator.TableContent.Row[0]; // ony one row per table content possible

                            // Only if row has table contents this row must be analyzed
                            if (originRow.HasTableContent)
                            {
                                for (int j = 0; j < originRow.TableContent.Length; j++)
                                {
                                    TableContentClass originRowcontent = originRow.TableContent[j];
                                    TableClass originRowContentTable = TransportTools.GetPredefinedTable(transport.Definition, originRowcontent.TableRef);
                                    if (manyToOneTable.Name == originRowContentTable.Name && originRowcontent.HasRows)
                                    {
                                        // The clone starts without rows. Each container row is
                                        // appended to it once, whether it matched or not.
                                        TableContentClass newRows = (TableContentClass)originRowcontent.Clone();
                                        newRows.Row = new RowClass[0];
                                        
                                        // Each row has a table content, pointing to the export condition table (export origin table)
                                        foreach (RowClass originContainerRow in originRowcontent.Row)
                                        {
                                            // If export row has table content, process that content and check for reference table
                                            if (originContainerRow.HasTableContent)
                                            {
                                                // Only the first table content of each container row
                                                // is examined.
                                                TableContentClass expTableContent = originContainerRow.TableContent[0];

                                                if (expTableContent.HasRows)
                                                {
                                                    // Only one row in export up-ref
                                                    RowClass expTblContainerRow = expTableContent.Row[0];
                                                    RowClassValue matchColumnValue = TransportTools.GetValueByColumn(expTblContainerRow, matchColumn.Name);

                                                    // Determine table from table content 
                                                    TableClass refTable = TransportTools.GetTableFromContent(expTableContent, transport.Definition);

                                                    // Find row in ref files with the same value as the match column of the exported form
                                                    RowClass match;
                                                    if (HasMatchColumnValue(transport, refRow, matchColumnValue, manyToOneTable.Name, out match))
                                                    {
                                                        // 1. Exchange origin content with new destination content
                                                        // (Remove content pointing to the export origin, add content 
                                                        // matching the export destination)
                                                        originContainerRow.TableContent = match.TableContent;

                                                        // 2. Exchange old destination with new destination guids
                                                        // in the table contents (collection values and parent / child values)
                                                        TableContentClass refTableContent = match.TableContent[0];
                                                        RowClass refTableContainerRow = refTableContent.Row[0];

                                                        // Use key colum
                                                        ColumnClass singleKeyColumn = TransportTools.GetSingleKeyColumn(refTable);
                                                        RowClassValue oldReferenceDestination = TransportTools.GetValueByColumn(expTblContainerRow, singleKeyColumn.Name);
                                                        RowClassValue newReferenceDestination = TransportTools.GetValueByColumn(refTableContainerRow, singleKeyColumn.Name);
                                                        // The destination key remembers the exported key as
                                                        // its old value. GetTableId later resolves the table
                                                        // name from it.
                                                        newReferenceDestination.SetOldValue(oldReferenceDestination.Value);

                                                        // 3. Exchange origin reference with destination reference
                                                        // (the reference in the origin container row points to the export origin, 
                                                        // must now point to the export destination.
                                                        ColumnClass singleManyToOneColumn = TransportTools.GetSingleManyToOneColumn(manyToOneTable, refTable);
                                                        RowClassValue refTableReferenceValue = TransportTools.GetValueByColumn(match, singleManyToOneColumn.Name);

                                                        // 3. Set old container reference to new container reference
                                                        RowClassValue orgTableReferenceValue = TransportTools.GetValueByColumn(originContainerRow, singleManyToOneColumn.Name);
                                                        orgTableReferenceValue.SetNewValue(refTableReferenceValue.Value);

                                                        // Fix: table references for orgTableReferenceValue
                                                        if (IsTableReferenceInformation(refTable))
                                                        {
                                                            // Determine the table to rename via reference in the match row, better approach, same as origin
                                                            ColumnClass matchRowColumnTable = TransportTools.GetSingleKeyColumn(refTable);
                                                            RowClassValue matchRowTableValue = TransportTools.GetValueByColumn(match.TableContent[0].Row[0], matchRowColumnTable.Name);
                                                            // A null result means the match row's key names no
                                                            // table in the definition. The exported key is then
                                                            // tried as a fallback.
                                                            TableClass matchRowTable = TransportTools.GetTableByName(transport.Definition, matchRowTableValue.Value);

                                                            if (matchRowTable == null)
                                                            {
                                                                RowClassValue originTableReferenceValue = TransportTools.GetValueByColumn(expTblContainerRow, matchRowColumnTable.Name);
                                                                matchRowTable = TransportTools.GetTableByName(transport.Definition, originTableReferenceValue.Value);
                                                            }

                                                            // The table gets a new name only when it was found
                                                            // and its name differs from the destination value.
                                                            if (matchRowTable != null && matchRowTable.Name != matchRowTableValue.Value)
                                                            {
                                                                matchRowTable.NewName = matchRowTableValue.Value;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            newRows.Row = TransportTools.AddItemToArray<RowClass>(newRows.Row, originContainerRow);
                                        }

                                        // Replaces the rows of the processed content and stops.
                                        // Only the first table content matching manyToOneTable is
                                        // handled.
                                        originRow.TableContent[j].Row = newRows.Row;
                                        break;
                                    }
                                }
                            }
                        }
                        break;
                    }
                default:
                    break;
            }
        }

        /// <summary>
        /// Finds the container row under targetRow whose first table content row has the same match
        /// column value. Comparison is plain string equality, so null and empty do not match here,
        /// unlike RowClassCache.Find.
        /// </summary>
        private static bool HasMatchColumnValue(Transport transport, RowClass targetRow, RowClassValue matchColumnValue, string manyToOneTableName, out RowClass resultRow)
        {
            // Only if row has table contents this row must be analyzed
            if (targetRow.HasTableContent)
            {
                foreach (TableContentClass targetRowTableContent in targetRow.TableContent)
                {
                    TableClass targetRowContentTable = TransportTools.GetPredefinedTable(transport.Definition,
                                                                                          targetRowTableContent.TableRef);
                    if (manyToOneTableName == targetRowContentTable.Name && targetRowTableContent.HasRows)
                    {
                        foreach (RowClass targetContainerRow in targetRowTableContent.Row)
                        {
                            // If export row has table content, process that content and check for reference table
                            if (targetContainerRow.HasTableContent)
                            {
                                TableContentClass targetRowExpTableContent = targetContainerRow.TableContent[0];

                                if (targetRowExpTableContent.HasRows)
                                {
                                    RowClass targetRefRow = targetRowExpTableContent.Row[0];
                                    RowClassValue targetMatchColumnValue = TransportTools.GetValueByColumn(targetRefRow,
                                                                                                            matchColumnValue
                                                                                                                .Name);
                                    if (targetMatchColumnValue.Value == matchColumnValue.Value)
                                    {
                                        resultRow = targetContainerRow;
                                        return true;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            resultRow = null;
            return false;
        }

        #region Table references

        /// <summary>
        /// Applies only to rows of a table that stores table-reference information. Such rows can
        /// cause the referenced table to be deleted so the file import recreates it.
        /// </summary>
        public static void ProcessTableReferences(DbHandler dbHandler, DefinitionClass definition, TableClass table, RowClass row)
        {
            if (TableReferenceHandler.IsTableReferenceInformation(table))
            {
                string tableId = GetTableId(table, row); 
                // A refTable that is null is dereferenced by the following lines, so a tableId
                // missing from the definition throws.
                TableClass refTable = TransportTools.GetTableByName(definition, tableId);

                // On update reference tables might change name
                if (row.RowState == RowState.RowMustBeImportedWithNewId)
                {
                    ColumnClass singleKeyColumn = TransportTools.GetSingleKeyColumn(table);
                    RowClassValue singleKeyValue = TransportTools.GetValueByColumn(row, singleKeyColumn.Name);
                    // With a new id, the referenced table is renamed to the transported key.
                    // Deletion then targets the new name.
                    refTable.NewName = singleKeyValue.Value;
                    tableId = refTable.NewName;
                }

                // GetDataTable is called before the state switch, so filtered and rejected rows
                // still read the table.
                DataTable dataTable = TransportTools.GetDataTable(dbHandler, refTable);

                switch (row.RowState)
                {
                    case RowState.RowFilteredByImportCondition: // Import condition can depend on a column only added by import condition, ignore
                        return;
                    case RowState.RowCannotBeImported:
                        return;
                    case RowState.RowMustBeImported:
                    case RowState.RowMustBeImportedWithNewId:
                    case RowState.RowMustBeUpdated:
                        {
                            // Import row: Check if table exists
                            if (dataTable == null)
                            {
                                _logger.DebugFormat("Table {0} does not exist, table must be created via file import.", refTable.Name);
                                return;
                            }

                            // Compare columns of transport table and db table. Transfer null/not null information to transport table.
                            TransportTools.CompareDataTableWithImportTable(dataTable, refTable);

                            if (!refTable.IsIdentical)
                            {
                                _logger.DebugFormat(
                                    "Table {0} is not identical to the import table, delete table and recreate via file import.",
                                    table.Name);
                                // Deletes the table under tableId, which may be the new name,
                                // while the log names the reference table itself.
                                TransportTools.DeleteTable(dbHandler, tableId);
                            }
                            return;
                        }
                    case RowState.RowMustBeDeleted:
                        {
                            // Delete table (if exists)
                            if (dataTable != null)
                            {
                                _logger.DebugFormat("Delete table {0}.", table.Name);
                                TransportTools.DeleteTable(dbHandler, tableId);
                            }
                            return;
                        }
                    default:
                        return;
                }
            }
        }

        #endregion
        #endregion
	}

    /// <summary>
    /// Wraps caching of rows.
    /// </summary>
    /// <remarks>
    /// Extended in version 1.30.0.0
    /// </remarks>
    internal class TablesCache : ITablesCache
    {
        #region Fields

        private static readonly IPMCLog _logger = PMCLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Database handler for statement execution.
        /// </summary>
        private DbHandler _dbHandler;

        /// <summary>
        /// Transport to load database rows.
        /// </summary>
        private Transport _transport;

        /// <summary>
        /// Table rows cache for each table.
        /// </summary>
        private Dictionary<string, RowClassCache> _cache;

        #region Singleton functionality

        private static TablesCache _singleton;
        private static bool _initialized = false;

        #endregion

        #endregion

        #region Ctor

        /// <summary>
        /// Private, so instances come only from Initialize.
        /// </summary>
        private TablesCache(Transport transport, DbHandler dbHandler)
        {
            _dbHandler = dbHandler;
            _transport = transport;
            _cache = new Dictionary<string, RowClassCache>();
        }

        #region Initialization

        static public TablesCache Instance
        {
            get
            {
                // Instance throws until Initialize has run.
                if (!_initialized)
                {
                    throw new Exception("Cannot return singleton instance before initialize.");
                }
                return _singleton;
            }
        }

        /// <summary>
        /// Each call replaces the singleton, which discards all cached rows from the previous
        /// transport.
        /// </summary>
        static public void Initialize(Transport transport, DbHandler dbHandler)
        {
            _singleton = new TablesCache(transport, dbHandler);
            _initialized = true;
        }

        static public bool IsInitialized
        {
            get
            {
                return _initialized;
            }
        }

        #endregion

        #endregion

        #region Cache methods

        /// <summary>
        /// Gets the rows for the given table.
        /// </summary>
        /// <param name="table"></param>
        /// <returns></returns>
        /// <remarks>
        ///  Values in rows are only checked for new values if GetTableRows() is executed from external.
        ///  This is only necessary for reference tables. Implemented in version 1.30.0.0.
        /// </remarks>
        public RowClassCache GetRowCache(TableClass table)
        {
            // Loads the database rows for a table once, on the first request by table name. Later
            // calls return the same cache object, which includes rows added through AddRow.
            if (!_cache.ContainsKey(table.Name))
            {
                // Add rows to cache
                RowClassCache tableContent = GetTableRowsFromDatabase(table);
                _cache.Add(table.Name, tableContent);
                return tableContent;
            }
            else
            {
                RowClassCache tableContent = _cache[table.Name];
                return tableContent;
            }
        }

        /// <summary>
        /// Add an (already) imported row to the table cache.
        /// </summary>
        /// <param name="table"></param>
        /// <param name="row"></param>
        /// <remarks>
        /// Not normal flow, used by optimized tables (added in version 1.40.0.0)
        /// </remarks>
        public void AddRow(TableClass table, RowClass row)
        {
            // NULL rows cause problems in Import Factory.
            // This are rows that are updated, but do not exist in target database
            // and in transport and are not ignored
            if (row.Value == null)
            {
                return;
            }

            RowClassCache rows = GetRowCache(table);
            bool containsRow = rows.ContainsKey(row.Key);

            // This might happen if user managed to create a table and populate it with default ROWS 
            // via table definitions (this happened this way for the BLOBs table!!!)
            if (containsRow)
            {
                // Removing and adding replaces the existing entry. A plain Add would throw on a
                // duplicate key.
                rows.Remove(row.Key);
            }

            rows.Add(row.Key, row); // Overrides older row with same key
        }

        #region Database

        private RowClassCache GetTableRowsFromDatabase(TableClass table)
        {
            // Rows are keyed by row.Key. A duplicate key makes Add throw, and that exception is
            // caught below.
            RowClassCache tableRows = new RowClassCache();
            try
            {
                RowClass[] rows = TransportTools.GetRows(_transport, _dbHandler, table, new List<ExportCondition>());

                foreach (RowClass row in rows)
                {
                    // Marks rows as pre-existing content so they can be told apart from rows added
                    // later through AddRow.
                    row.IsInitialDatabaseContent = true;
                    RowClassHandler.PrepareIdentifiers(table, row);
                    tableRows.Add(row.Key, row);
                }
                return tableRows;
            }
            catch (Exception e)
            {
                // On any failure the rows collected so far are returned. That can be a partial
                // cache or an empty one, and the error is not passed on.
                _logger.Debug("GetTableRowsFromDatabase: Ignored exception, return rows as they are.", e);
                return tableRows;
            }
        }

        /// <summary>
        /// A column may appear in more than one of the three lists. Calculated columns are left out
        /// because they cannot be selected as stored columns.
        /// </summary>
        private string GetTableRowsFromDatabase_GetSqlStatement(TableClass table)
        {
            /* Optimization: Only gets columns really used for further importer operations.
             * If you want rows to be inserted or updated, the statement must return 
             *   a) the key columns
             *   b) update condition columns (update if and only if ...)
             *   c) is ident columns (check equality)
             */

            List<string> keyColumns;
            List<string> updateIfAndOnlyIf;
            List<string> isIdent;
            RowClassHandler.GetKeyAndIsIdentifierColumns(table, out keyColumns, out updateIfAndOnlyIf, out isIdent);

            var builder = new SelectSqlStatementBuilder(_dbHandler.GetSqlStringHelper());

            foreach (string column in keyColumns)
            {
                if (!TransportTools.IsCalculatedColumn(table, column))
                {
                    builder.AddColumn(column);
                }
            }


            foreach (string column in updateIfAndOnlyIf)
            {
                if (!TransportTools.IsCalculatedColumn(table, column))
                {
                    builder.AddColumn(column);
                }
            }

            foreach (string column in isIdent)
            {
                if (!TransportTools.IsCalculatedColumn(table, column))
                {
                    builder.AddColumn(column);
                }
            }

            // No WHERE clause, so every row of the table is read.
            builder.AddFromClause(table.Name);

            _logger.TraceFormat("GetTableRowsFromDatabase_GetSqlStatement: table={0}, statement={1}.", table.Name, builder.ToString());
            return builder.ToString();
        }

        #endregion
        #endregion
    }
}
