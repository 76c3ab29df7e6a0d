/*
 * Static helpers that build SQL text and run it through a DbHandler's connection, commands and
 * data adapters to inspect and change database objects: probing tables, columns and indexes,
 * creating and dropping tables, indexes and sequences, adding, deleting and reading records, and
 * comparing a table's columns with an expected list. Most methods create an adapter or command,
 * use it once and dispose it before returning. TableExists is the shared probe:
 * CheckDynamicRangesOverlapping and GetCurrentElements call it before querying, and DropTableSafe,
 * which CreateTableSafe calls first, uses it to decide whether to drop.
 */
using System;
using System.Data;
using System.Collections;
using System.Text;

namespace SolviTix.Common {
	#region Class: SolviTix.Common.DBTools
	/// <summary>
	/// Holds only static members; the public constructor does nothing.
	/// </summary>
	public class DBTools {
		public DBTools() {
		}

		/// <summary>
		/// Selects the ID column of srcTable once per where text in whereClauses and collects every
		/// ID that shows up again after it was first seen. OverlappingIds maps each such ID to the
		/// names of the ranges in which it reappeared, joined by a NUL character; the range that
		/// first produced the ID is not listed. Example: ranges A, B and C all yielding ID 7 give
		/// OverlappingIds[7] = "B\0C" if A is read first. Returns true when no ID repeats.
		/// </summary>
		public static bool CheckDynamicRangesOverlapping(DbHandler srcHandler,
		                                                 string srcTable,
		                                                 Hashtable whereClauses,
		                                                 ref Hashtable OverlappingIds) {
			if (srcHandler == null) {
				throw new ArgumentNullException("srcHandler", string.Format(T.PMC("Argument '{0}' must not be null!!"), "srcHandler"));
			}
			if (srcTable == null) {
				throw new ArgumentNullException("srcTable", string.Format(T.PMC("Argument '{0}' must not be null!!"), "srcTable"));
			}
			if (whereClauses == null) {
				throw new ArgumentNullException("whereClauses", string.Format(T.PMC("Argument '{0}' must not be null!!"), "whereClauses"));
			}
			// Holds every ID seen so far across all ranges; Add throws ArgumentException on a
			// repeat, which is how a duplicate is detected, including a repeat inside one range.
			Hashtable ids = new Hashtable();
			// The caller's table is cleared or created here, so it only ever holds results of this
			// call.
			if (OverlappingIds == null) {
				OverlappingIds = new Hashtable();
			} else {
				OverlappingIds.Clear();
			}
			// Order follows Hashtable key enumeration, which is not defined, so which range counts
			// as first for an ID is not fixed.
			string[] ranges = new string[whereClauses.Keys.Count];
			whereClauses.Keys.CopyTo(ranges, 0);
			foreach (string drange in ranges) {
				string sqlWhere = (string)whereClauses[drange];
				if (sqlWhere == null) {
					throw new ArgumentNullException("sqlWhere", string.Format(T.PMC("Argument '{0}' must not be null!!"), "sqlWhere"));
				}
				// Runs once per range, before that range's query.
				if (!TableExists(srcHandler, srcTable)) {
					throw new InvalidOperationException(string.Format(T.PMC("Source table '{0}' does not exist in connection '{1}'!"), srcTable, srcHandler.Connection.ConnectionString));
				}
				IDbDataAdapter adapter = srcHandler.DataAdapter(string.Format("select ID from {0} where {1}", srcTable, sqlWhere));
				DataSet ds = new DataSet();
				adapter.Fill(ds);
				int idCol = ds.Tables[0].Columns["ID"].Ordinal;
				foreach (DataRow dr in ds.Tables[0].Rows) {
					try {
						ids.Add(dr[idCol], dr[idCol]);
					} catch (ArgumentException) {
						if (OverlappingIds.Contains(dr[idCol])) {
							OverlappingIds[dr[idCol]] = (string)OverlappingIds[dr[idCol]] + '\0' + drange;
						} else {
							OverlappingIds.Add(dr[idCol], drange);
						}
					}
				}
				// Disposal goes through a cast to DataAdapter; an adapter of another type raises
				// InvalidCastException, rethrown wrapped in a general Exception.
				try {
					((System.Data.Common.DataAdapter)adapter).Dispose();
				} catch (InvalidCastException e) {
					throw new Exception(T.PMC("Database provider throws an exception while trying to process dynamic range of mapping!"), e);
				}
				adapter = null;
				ds.Dispose();
				ds = null;
			}
			return OverlappingIds.Count == 0;
		}

		/// <summary>
		/// Returns a Hashtable from each ID value's string form to its description string, or to
		/// the ID string itself when colDesc is empty. The table's schema is read first to learn
		/// whether colDesc is a real column, which decides the query form. A repeated ID makes
		/// Hashtable.Add throw ArgumentException.
		/// </summary>
		public static Hashtable GetCurrentElements(DbHandler srcHandler,
		                                           string tableName,
		                                           string sqlWhere,
		                                           string colId,
		                                           string colDesc,
		                                           bool isSourceInAnalytics) {
			Hashtable currElemTable = new Hashtable();
			if (tableName == null) {
				throw new ArgumentNullException("tableName", string.Format(T.PMC("Argument '{0}' must not be null!!"), "tableName"));
			}
			if (sqlWhere == null) {
				throw new ArgumentNullException("sqlWhere", string.Format(T.PMC("Argument '{0}' must not be null!!"), "sqlWhere"));
			}
			// The escaped name is used for the existence check and for both queries below.
			tableName = srcHandler.DatabaseInfo.EscapeTableName(tableName);
			if (!TableExists(srcHandler, tableName)) {
				throw new InvalidOperationException(string.Format(T.PMC("Source table '{0}' does not exist!"), tableName));
			}
			// An empty sqlWhere means no where clause at all.
			string sqlWhereStatment = "";
			if (!sqlWhere.Equals("")) {
				sqlWhereStatment = string.Format(" where {0}", sqlWhere);
			}
			bool hasDescriptionField = false;
			IDbDataAdapter tmpAdapter = srcHandler.DataAdapter(string.Format("select * from {0}", tableName));
			using (DataSet tmpDs = new DataSet()) {
				// FillSchema reads only column metadata, enough to test for colDesc.
				tmpAdapter.FillSchema(tmpDs, SchemaType.Source);
				if (tmpDs.Tables[0].Columns.Contains(colDesc))
					hasDescriptionField = true;
			}
			try {
				((System.Data.Common.DataAdapter)tmpAdapter).Dispose();
			} catch (InvalidCastException e) {
				throw new Exception(T.PMC("Database provider throws an exception while trying to process dynamic range of mapping!"), e);
			}
			string query = "";
			string OrigColId = colId;
			string OrigColDesc = colDesc;
			// When isSourceInAnalytics is true the column names go into the query as given;
			// otherwise HandleColumnNameEscape is applied first.
			if (!isSourceInAnalytics) {
				OrigColId = srcHandler.DatabaseInfo.HandleColumnNameEscape(colId);
				OrigColDesc = srcHandler.DatabaseInfo.HandleColumnNameEscape(colDesc);
			}
			// If colDesc is not a column but is non-empty, the ID column is aliased as colDesc so
			// the lookup below still finds it. Example: colId CODE, colDesc NAME absent gives
			// "select CODE, CODE as NAME from T ..." with names escaped as above.
			if (hasDescriptionField) {
				query = string.Format("select {2}, {3} from {0} {1}", tableName, sqlWhereStatment, OrigColId, OrigColDesc);
			} else if (!colDesc.Equals("")) {
				query = string.Format("select {2}, {2} as {3} from {0} {1}", tableName, sqlWhereStatment, OrigColId, OrigColDesc);
			} else {
				query = string.Format("select {2} from {0} {1}", tableName, sqlWhereStatment, OrigColId);
			}
			IDbDataAdapter sourceAdapter = srcHandler.DataAdapter(query);
			DataSet sourceDs = new DataSet();
			sourceAdapter.Fill(sourceDs);
			// Columns are located by the unescaped names colId and colDesc.
			int idCol = sourceDs.Tables[0].Columns[colId].Ordinal;
			// Stays -1 when colDesc is empty; it is then never read.
			int descCol = -1;
			if (!colDesc.Equals("")) {
				descCol = sourceDs.Tables[0].Columns[colDesc].Ordinal;
			}
			foreach (DataRow dr in sourceDs.Tables[0].Rows) {
				if (!colDesc.Equals("")) {
					currElemTable.Add(dr[idCol].ToString(), dr[descCol].ToString());
				} else {
					currElemTable.Add(dr[idCol].ToString(), dr[idCol].ToString());
				}
			}
			try {
				((System.Data.Common.DataAdapter)sourceAdapter).Dispose();
			} catch (InvalidCastException e) {
				throw new Exception(T.PMC("Database provider throws an exception while trying to process dynamic range of mapping!"), e);
			}
			sourceAdapter = null;
			sourceDs.Dispose();
			sourceDs = null;
			return currElemTable;
		}

		/// <summary>
		/// The "where 0 = 1" query returns no rows but fails when the table is missing. Any
		/// exception, including one from SynchronizeConnections or the connection itself, is
		/// reported as false.
		/// </summary>
		public static bool TableExists(DbHandler dbHandler,
		                               string table) {
			try {
				dbHandler.SynchronizeConnections();

				using (IDbCommand cmd = dbHandler.Connection.CreateCommand()) {
					cmd.CommandText = string.Format("select * from {0} where 0 = 1", dbHandler.DatabaseInfo.EscapeTableName(table));
					IDataReader r = cmd.ExecuteReader();
					r.Close();
					r.Dispose();

					return true;
				}
			} catch (Exception) {
				return false;
			}
		}

		/// <summary>
		/// Both overloads build a "select *" adapter on the table name as passed, unescape the
		/// column name and leave the schema check and adapter disposal to the private helper.
		/// </summary>
		public static bool ColumnExists(DbHandler dbHandler,
		                                string table,
		                                string column) {
			IDbDataAdapter adapter = dbHandler.DataAdapter(string.Format("select * from {0}", table));
			return ColumnExists(adapter, table, dbHandler.DatabaseInfo.UnEscapeColumnName(column));
		}

		public static bool ColumnExists(IDataSession dbSession,
		                                string table,
		                                string column) {
			IDbDataAdapter adapter = dbSession.DataAdapter(string.Format("select * from {0}", table));
			return ColumnExists(adapter, table, dbSession.Engine.DatabaseInfo.UnEscapeColumnName(column));
		}

		/// <summary>
		/// Runs the statement from GetIndexExistsStatement; returns true if it yields at least one
		/// row.
		/// </summary>
		public static bool IndexExists(DbHandler dbHandler,
		                               string index) {
			System.Data.IDbCommand cmd = null;
			IDataReader r;
			bool isExist = false;

			using (cmd = dbHandler.Connection.CreateCommand()) {
				cmd.CommandText = dbHandler.DatabaseInfo.GetIndexExistsStatement(index);
				r = cmd.ExecuteReader();

				if (r.Read()) {
					isExist = true;
				}
				r.Close();
				r.Dispose();
			}
			return isExist;
		}

		/// <summary>
		/// Asks for at most one row via GetTopNRowsStatement; a single row is enough to report the
		/// table as filled.
		/// </summary>
		public static bool TableFilled(DbHandler dbHandler,
		                               string table) {
			string strCheckStatment = dbHandler.DatabaseInfo.GetTopNRowsStatement(1, table);
			System.Data.IDbCommand cmd = null;
			IDataReader r;

			bool isFilled = false;

			using (cmd = dbHandler.Connection.CreateCommand()) {
				cmd.CommandText = strCheckStatment;
				r = cmd.ExecuteReader();

				if (r.Read()) {
					isFilled = true;
				}
				r.Close();
				r.Dispose();
			}

			return isFilled;
		}

		/// <summary>
		/// Replaces any table of the same name with one built from the DataTable's columns. Every
		/// Unique column joins one composite primary key named "PK" plus the unescaped table name;
		/// e.g. table ORDERS with Unique columns A and B adds ", CONSTRAINT PKORDERS PRIMARY KEY
		/// (A, B)", with the key name escaped.
		/// </summary>
		public static void CreateTableSafe(DbHandler dbHandler,
		                                   DataTable table) {
			System.Data.IDbCommand cmd = null;

			using (cmd = dbHandler.Connection.CreateCommand()) {
				// The drop must run before the create statement, or creating an existing table
				// would fail.
				DropTableSafe(dbHandler, table.TableName);

				ArrayList primaryKeys = new ArrayList();
				StringBuilder cols = new StringBuilder();

				foreach (DataColumn col in table.Columns) {
					if (cols.Length > 0) {
						cols.Append(", ");
					}
					if (col.Unique) {
						primaryKeys.Add(col.ColumnName);
					}

					cols.Append(dbHandler.DatabaseInfo.GetDbColumnDefinitionSql(col, true));
				}
				string primaryKeyStr = "";

				if (primaryKeys.Count > 0) {
					string[] keys = new string[primaryKeys.Count];
					primaryKeys.CopyTo(keys);
					string key_name = dbHandler.DatabaseInfo.EscapeTableName("PK" + dbHandler.DatabaseInfo.UnEscapeTableName(table.TableName));
					primaryKeyStr = string.Format(", CONSTRAINT {0} PRIMARY KEY ({1})", key_name, string.Join(", ", keys));
				}

				cmd.CommandText = string.Format("create table {0} ({1} {2})", table.TableName, cols.ToString(), primaryKeyStr);
				cmd.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// SynchronizeConnections runs after the drop; a failing drop throws before reaching it.
		/// </summary>
		public static void DropTable(DbHandler dbHandler,
		                             string table) {
			string strDropTableStatement = string.Format("DROP TABLE {0}", dbHandler.DatabaseInfo.EscapeTableName(table));
			System.Data.IDbCommand cmd = null;

			using (cmd = dbHandler.Connection.CreateCommand()) {
				cmd.CommandText = strDropTableStatement;
				cmd.ExecuteNonQuery();
			}
			dbHandler.SynchronizeConnections();
		}

		public static void DropTableSafe(DbHandler dbHandler,
		                                 string table) {
			if (TableExists(dbHandler, table)) {
				DropTable(dbHandler, table);
			}
		}
		/// <summary>
		/// Every error is swallowed, so a missing index or table produces no failure. The statement
		/// uses the table.index form.
		/// </summary>
		public static void DropIndexSafe(DbHandler dbHandler,
		                                 string table,
		                                 string index) {
			try {
				string strDropIndexStatement = string.Format("DROP INDEX {0}.{1}", dbHandler.DatabaseInfo.EscapeTableName(table), dbHandler.DatabaseInfo.EscapeTableName(index));
				System.Data.IDbCommand cmd = null;

				using (cmd = dbHandler.Connection.CreateCommand()) {
					cmd.CommandText = strDropIndexStatement;
					cmd.ExecuteNonQuery();
				}
			}
			catch {
			}
		}

		/// <summary>
		/// Unlike DropTable, no SynchronizeConnections follows, and errors propagate.
		/// </summary>
		public static void DropSequence(DbHandler dbHandler,
		                                string sequence) {
			string strDropTableStatement = string.Format("DROP SEQUENCE {0}", dbHandler.DatabaseInfo.EscapeTableName(sequence));
			System.Data.IDbCommand cmd = null;

			using (cmd = dbHandler.Connection.CreateCommand()) {
				cmd.CommandText = strDropTableStatement;
				cmd.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Loads all rows of the table, appends values as one new row, so their order must match
		/// the table's columns, and sends it through the insert command from CommandBuilderProxy.
		/// </summary>
		public static void AddRecord(DbHandler dbHandler,
		                             string table,
		                             object[] values) {
			string query = string.Format("select * from {0}", table);
			IDbDataAdapter tmpAdapter = dbHandler.DataAdapter(query);
			tmpAdapter.InsertCommand = dbHandler.CommandBuilderProxy(query).GetInsertCommand();
			using (DataSet ds = new DataSet()) {
				tmpAdapter.Fill(ds);

				using (DataTable tbl = ds.Tables[0]) {
					tbl.Rows.Add(values);
					tmpAdapter.Update(ds);
				}
			}
			try {
				((IDisposable)tmpAdapter).Dispose();
			} catch (Exception)
			{}
		}

		/// <summary>
		/// Each ids entry becomes "name = 'value'" with single quotes doubled, joined by "and";
		/// e.g. {A: "O'B"} gives "where A = 'O''B'". An empty ids gives no where clause, so every
		/// row is deleted. Values must be strings or the cast throws.
		/// </summary>
		public static void DeleteRecord(DbHandler dbHandler,
		                                string table,
		                                Hashtable ids) {
			System.Data.IDbCommand cmd = null;
			using (cmd = dbHandler.Connection.CreateCommand()) {
				StringBuilder wherePart = new StringBuilder();
				foreach (string idName in ids.Keys) {
					if (wherePart.Length > 0) {
						wherePart.Append(" and ");
					}
					wherePart.AppendFormat("{0} = '{1}'", idName, ((String)ids[idName]).Replace("'", "''"));
				}

				if (wherePart.Length > 0) {
					wherePart.Insert(0, " where ");
				}

				cmd.CommandText = string.Format("delete from {0} {1}", dbHandler.DatabaseInfo.EscapeTableName(table), wherePart.ToString());
				cmd.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Returns the first table filled into the DataSet; the DataSet is disposed, but the table
		/// is handed back to the caller.
		/// </summary>
		public static DataTable GetRecords(DbHandler dbHandler,
		                                   string table) {
			IDbDataAdapter tmpAdapter = dbHandler.DataAdapter(string.Format("select * from {0}", table));
			DataTable tbl;

			using (DataSet ds = new DataSet()) {
				tmpAdapter.Fill(ds);
				tbl = ds.Tables[0];
			}
			try {
				((IDisposable)tmpAdapter).Dispose();
			} catch (Exception)
			{}
			return tbl;
		}

		/// <summary>
		/// Compares cols with the table's columns, upper-casing both sides when DatabaseInfo says
		/// names are not case sensitive. missingColumns receives the absent names in their original
		/// spelling and order; a null entry is always counted missing. Returns true when none are
		/// missing.
		/// </summary>
		public static bool CheckTableSchema(DbHandler dbHandler,
		                                    string[] cols,
		                                    string tableName,
		                                    ref string[] missingColumns) {
			IDbDataAdapter dbAdapter = dbHandler.DataAdapter(string.Format("select * from {0} where 0 = 1", tableName));
			DataSet schema = new DataSet();

			// The "0 = 1" filter keeps FillSchema from needing data; only column metadata is read.
			dbAdapter.FillSchema(schema, SchemaType.Source);
			ArrayList tableCols = new ArrayList();
			ArrayList missingCols = new ArrayList();

			foreach (DataColumn column in schema.Tables[0].Columns) {
				string colname = column.ColumnName;
				if (!dbHandler.DatabaseInfo.CaseSensitiveColumnNames) {
					colname = colname.ToUpper();
				}
				tableCols.Add(colname);
			}

			foreach (string factCol in cols) {
				string compareCol = factCol;
				if (!dbHandler.DatabaseInfo.CaseSensitiveColumnNames && compareCol != null) {
					compareCol = compareCol.ToUpper();
				}
				if (!tableCols.Contains(compareCol)) {
					missingCols.Add(factCol);
				}
			}
			try {
				((System.Data.Common.DataAdapter)dbAdapter).Dispose();
			} catch (InvalidCastException e) {
				throw new Exception(T.PMC("Database provider throws an exception while trying to check fact table schema!"), e);
			}
			dbAdapter = null;
			schema.Dispose();
			schema = null;
			missingColumns = new string[missingCols.Count];

			int i = 0;
			foreach (string missingCol in missingCols) {
				missingColumns[i] = missingCol;
				i++;
			}
			return missingCols.Count == 0;
		}

		#region Return an array of SQL compatible values
		/// <summary>
		/// Changes the given array in place and returns that same array; a null element throws.
		/// </summary>
		public static string[] MakeSqlCompatible(string[] tmp) {
			for (int i = tmp.GetLowerBound(0);i<=tmp.GetUpperBound(0);i++){
				tmp[i] = MakeSqlCompatible(tmp[i]);
			}
			return tmp;
		}
		#endregion

		#region Return a string with all ' replaced by ''
		/// <summary>
		/// Doubles every single quote, e.g. "O'B" becomes "O''B".
		/// </summary>
		public static string MakeSqlCompatible(string tmp) {
			return tmp.Replace("'","''");
		}
		#endregion

		#region private helpers.
		/// <summary>
		/// Reads only the schema of the adapter's query and checks the column name against it. The
		/// adapter is disposed here, with any error ignored, so callers must not reuse it.
		/// </summary>
		private static bool ColumnExists(IDbDataAdapter adapter, string table, string column)
		{
			bool isExist = false; DataSet ds = new DataSet();
			adapter.FillSchema(ds, SchemaType.Source);
			DataTable dataTable = ds.Tables[0];
			// if columns contains the specific column name then return true else return false
			if (dataTable.Columns.Contains(column))
			{
				isExist = true;
			}
			dataTable.Dispose(); 
			ds.Dispose();
			try
			{
				((IDisposable)adapter).Dispose();
			}
			catch (Exception)
			{ }
			return isExist;
		}
		#endregion
	}
	#endregion
}
