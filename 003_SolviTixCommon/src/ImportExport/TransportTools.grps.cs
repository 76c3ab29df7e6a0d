/*
 * Static helpers used by import and export to read a table definition and move rows between it and
 * a database. Lookups resolve tables by alias or name in the definition's predefined and defined
 * lists, and walk ManyToOne keys and Set keys to get the field lists and relations between tables.
 * Those key lists become ExportCondition lists whose values are filled from a parent row; GetRows
 * turns the conditions into a SELECT, reads every field as a string into RowClass values, and can
 * then add formula columns. Other helpers compare a definition against a database schema, create
 * tables with keys and relations, and order nested content for deletion.
 */
using System;
using System.Data;
using System.Threading;
using System.Collections.Generic;
using SolviTix.Common.ImportExport.Format;
using SolviTix.Common.ImportExport.ExporterClasses;

namespace SolviTix.Common.ImportExport
{
	class TransportTools
	{
		/// <summary>
		/// Fallback UI culture used by GetLocalizedDescription when no description exists for the
		/// current UI culture.
		/// </summary>
		private const string DEFAULT_LOG_CULTURE = "en";

		/// <summary>
		/// This function returns a Table reference out of the predefined table for the given content tableReference
		/// </summary>
		/// <param name="content"></param>
		/// <param name="definition"></param>
		/// <returns></returns>
		public static TableClass GetTableFromContent(TableContentClass content, DefinitionClass definition)
		{
			// Only the content's TableRef is used; the lookup and its exception are in the string
			// overload.
			return GetTableFromContent(content.TableRef, definition);
		}

		/// <summary>
		/// This function returns a Table reference out of the predefined table for the given content tableReference
		/// </summary>
		/// <param name="content"></param>
		/// <param name="definition"></param>
		/// <returns></returns>
		public static TableClass GetTableFromContent(string tableRef, DefinitionClass definition)
		{
			// Only the Predefined list is searched, not definition.Table, so an alias that exists
			// only among defined tables still throws.
			List<TableClass> predefinedList = new List<TableClass>(definition.Predefined);
			// Aliases are compared in upper case, so "customer" and "CUSTOMER" find the same
			// table; if two tables share an alias, the first in list order wins.
			TableClass table = predefinedList.Find(obj => obj.Alias.ToUpper() == tableRef.ToUpper());

			if (table == null)
			{
				throw new System.ArgumentException(string.Format("The referenced table '{0}' was not found in the supplied definition", tableRef));
			}
			else
			{
				return table;
			}
		}

		public static bool IsReferenceTable(TableClass table)
		{
			// True only when the table has two or more ManyToOne relations; a table with exactly
			// one relation does not count.
			return table.ManyToOne != null && table.ManyToOne.Length > 1;
		}

		public static bool IsFollowUpwardsReference(TableClass refTable, TableClass parentTable)
		{
			// With no sets on the parent there is nothing to match, so the method returns false
			// instead of building a list from null.
			if (parentTable.Set == null)
			{
				return false;
			}
			List<TableClassSet> sets = new List<TableClassSet>(parentTable.Set);
            // Uses the first set whose TableRef matches the alias, ignoring case; later sets for
            // the same table are not checked.
            TableClassSet set = sets.Find(obj => obj.TableRef.ToUpper() == refTable.Alias.ToUpper());
			return set != null && set.FollowUpRef;
		}

		public static Dictionary<string, TableClass> GetFollowUpwardsReferences(TableClass refTable, DefinitionClass definition)
		{
			var upList = new Dictionary<string, TableClass>();
			if (refTable.ManyToOne != null)
			{
				foreach (TableClassManyToOne refLoop in refTable.ManyToOne)
				{
					// A relation counts only when FollowUpRef is both specified and true.
					if (refLoop.FollowUpRefSpecified && refLoop.FollowUpRef)
					{
						TableClass t = GetTableByAlias(definition, refLoop.TableRef);
						// Keyed by TableRef, so two follow-up relations to the same TableRef make
						// Dictionary.Add throw an ArgumentException. The value may be null when
						// GetTableByAlias finds no table.
						upList.Add(refLoop.TableRef, t);
					}
				}
			}

			return upList;
		}

		internal static bool HasTableRefColumn(TableClass refTable)
		{
			bool hasTableRef = false;
			foreach (ColumnClass columnLoop in refTable.Column)
			{
				// Only a column that both specifies IsTableRef and sets it true qualifies; the
				// loop stops at the first one.
				if (columnLoop.IsTableRefSpecified && columnLoop.IsTableRef)
				{
					hasTableRef = true;
					break;
				}
			}
			return hasTableRef;
		}

		internal static string GetTableRefColumn(TableClass refTable)
		{
			// Returns an empty string when no column is flagged, which lets callers tell "none"
			// apart without a null check.
			string colName = "";
			foreach (ColumnClass columnLoop in refTable.Column)
			{
				if (columnLoop.IsTableRefSpecified && columnLoop.IsTableRef)
				{
					colName = columnLoop.Name;
					break;
				}
			}
			return colName;
		}

		/// <summary>
		/// Returns true if the row match the supplied ManyToOne structure, or if there is no relation.
		/// </summary>
		/// <param name="row"></param>
		/// <param name="keys"></param>
		/// <returns></returns>
		internal static bool IsFilteredAndValidManyToOne(RowClass row, TableClassManyToOneKey[] keys)
		{
			// With no filter key the row is accepted, so a relation without a filter value never
			// excludes a row.
			bool match = true;

			// Only the first key with a filter value is tested; any further filter keys are
			// ignored.
			TableClassManyToOneKey key = GetManyToOneFilterValueKey(keys);
			if (key != null)
			{
				match = ManyToOneFilterValueMatches(key, row);
			}

			return match;
		}

		/// <summary>
		/// Get values (formated to match the chiild columns name) to support a companion many to one table update.
		/// </summary>
		/// <param name="row"></param>
		/// <param name="keys"></param>
		/// <returns></returns>
		internal static List<RowClassValue> GetValuesByManyToOneRelation(RowClass row, TableClassManyToOneKey[] keys)
		{
			List<RowClassValue> values = new List<RowClassValue>();

			// The key array is copied to a List only to use Find on it.
			List<TableClassManyToOneKey> keyList = new List<TableClassManyToOneKey>(keys);

			foreach (RowClassValue value in row.Value)
			{
				// A row value is matched to a key by exact, case-sensitive column name, and only
				// to keys without a filter value.
				TableClassManyToOneKey key = keyList.Find(delegate(TableClassManyToOneKey key1)
				{
					return key1.ColumnRef == value.Name && string.IsNullOrEmpty(key1.FilterValue);
				});

				if (key != null)
				{
					// Empty or null row values add nothing, so the result can hold fewer entries
					// than there are keys.
					if (!string.IsNullOrEmpty(value.Value))
					{
						RowClassValue v = new RowClassValue();
						// Check Pattern
						if (key.IsFilterPattern)
						{
							// The filter value's characters become split separators, and the row
							// value is divided into two parts that go to PKColumn and PKColumn2.
							char[] splitChar = key.FilterValue.ToCharArray();

							// This will really only work with one char value.
							string[] parts = value.Value.Split(splitChar);
							v.Value = parts[0];
							v.Name = key.PKColumn;
							RowClassValue v2 = new RowClassValue();
							v2.Value = parts[1];
							v2.Name = key.PKColumn2;
							// The second part is added before the first, so in the result v2 comes
							// ahead of v for the same key.
							values.Add(v2);
						}
						else if (key.HasFilterValue)
						{
							v.Value = key.FilterValue;
							v.Name = key.PKColumn;
						}
						else
						{
							// In the plain case the value keeps its content and is renamed to the
							// master table's PKColumn, for example ColumnRef "CUST_ID" = "42"
							// becomes PKColumn "ID" = "42".
							v.Value = value.Value;
							v.Name = key.PKColumn;
						}
						values.Add(v);
					}
				}
			}

			return values;
		}

		/// <summary>
		/// Returns true if the row has a matching filter column value
		/// </summary>
		/// <param name="filterKey"></param>
		/// <param name="row"></param>
		/// <returns></returns>
		internal static bool ManyToOneFilterValueMatches(TableClassManyToOneKey filterKey, RowClass row)
		{
			// Only the first row value with the key's column name is compared; the comparison is
			// exact and case-sensitive.
			foreach (RowClassValue v in row.Value)
			{
				if (v.Name == filterKey.ColumnRef)
				{
					return v.Value == filterKey.FilterValue;
				}
			}

			// A row without the filter column never matches.
			return false;
		}

		/// <summary>
		/// Returns one filter key in an array of keys or None if not found
		/// </summary>
		/// <param name="keys">An array of all foreign keys in a many to one table</param>
		/// <returns>The filtered ManyToOneKey or null if not found</returns>
		internal static TableClassManyToOneKey GetManyToOneFilterValueKey(TableClassManyToOneKey[] keys)
		{
			foreach (TableClassManyToOneKey key in keys)
			{
				if (!string.IsNullOrEmpty(key.FilterValue))
				{
					return key;
				}
			}

			return null;

		}

		internal static TableColumnInfo.ColumnDataType ColumnTypeFromDataType(DataTypeEnum dataTypeEnum)
		{
			// DBString is the default, so definition types without a case here, such as byte or
			// long, are created as string columns.
			TableColumnInfo.ColumnDataType columnType = TableColumnInfo.ColumnDataType.DBString;

			switch (dataTypeEnum)
			{
				case DataTypeEnum.blob:
					columnType = TableColumnInfo.ColumnDataType.DBBlob;
					break;
				case DataTypeEnum.@bool:
					columnType = TableColumnInfo.ColumnDataType.DBBoolean;
					break;
				case DataTypeEnum.date:
					columnType = TableColumnInfo.ColumnDataType.DBDate;
					break;
				case DataTypeEnum.@float:
					columnType = TableColumnInfo.ColumnDataType.DBDouble;
					break;
				case DataTypeEnum.@int:
					columnType = TableColumnInfo.ColumnDataType.DBInteger;
					break;
				case DataTypeEnum.@string:
					columnType = TableColumnInfo.ColumnDataType.DBString;
					break;
				case DataTypeEnum.text:
					columnType = TableColumnInfo.ColumnDataType.DBMemo;
					break;
				case DataTypeEnum.datetime:
					columnType = TableColumnInfo.ColumnDataType.DbTimestamp;
					break;
			}

			return columnType;
		}

		internal static string[] GetManyToOneDetailFields(TableClassManyToOne manyToOne)
		{
			List<string> fieldList = new List<string>();

			// Detail fields are the ColumnRef of each key, in key order; they pair by position
			// with GetManyToOneMasterFields.
			foreach (TableClassManyToOneKey keyloop in manyToOne.Key)
			{
				fieldList.Add(keyloop.ColumnRef);
			}

			return fieldList.ToArray();
		}

		internal static List<string> GetManyToOneDetailFieldsList(TableClassManyToOne manyToOne)
		{
			List<string> fieldList = new List<string>();

			foreach (TableClassManyToOneKey keyloop in manyToOne.Key)
			{
				fieldList.Add(keyloop.ColumnRef);
			}

			return fieldList;
		}

		internal static string[] GetManyToOneMasterFields(TableClassManyToOne manyToOne)
		{
			List<string> fieldList = new List<string>();

			foreach (TableClassManyToOneKey keyloop in manyToOne.Key)
			{
				// Master fields are the PKColumn of each key in the referenced table, in the same
				// order as the detail fields.
				fieldList.Add(keyloop.PKColumn);
			}

			return fieldList.ToArray();
		}

		internal static string[] GetSetMasterFields(TableClassSet set)
		{
			List<string> fieldList = new List<string>();

			// Master fields on a set are its ColumnRef values, in key order.
			foreach (TableClassSetKey key in set.Key)
			{
				// Don't add implied relationships.
				if (key.ColumnRef != null)
				{
					fieldList.Add(key.ColumnRef);
				}
			}

			return fieldList.ToArray();
		}

		internal static string[] GetSetDetailFields(TableClassSet set)
		{
			List<string> fieldList = new List<string>();

			foreach (TableClassSetKey key in set.Key)
			{
				// Don't add implied relationships.
				if (!string.IsNullOrEmpty(key.ColumnRef))
				{
					fieldList.Add(key.FKColumn);
				}
			}

			return fieldList.ToArray();
		}

		internal static TableClassSet FindRelatedSet(TableClass table, TableClassManyToOne manyToOne, DefinitionClass definition)
		{
			TableClassSet set = null;

			// Both sides are joined into comma strings, so a match needs the same fields in the
			// same order: "A,B" does not match "B,A".
			string[] masterFields = GetManyToOneMasterFields(manyToOne);
			string masterFieldString = string.Join(",", masterFields);

			string[] detailFields = GetManyToOneDetailFields(manyToOne);
			string detailFieldString = string.Join(",", detailFields);

			// The set is searched on the table the ManyToOne points to, because the relation is
			// described from that side as a Set pointing back at this table.
			TableClass otherTable = GetTableByAlias(definition, manyToOne.TableRef);

			if (otherTable.Set != null)
			{
				foreach (TableClassSet setLoop in otherTable.Set)
				{
					// The alias test here is exact and case-sensitive, unlike the upper-case
					// lookups elsewhere in this class.
					if (setLoop.TableRef == table.Alias)
					{
						string[] setMasterFields = GetSetMasterFields(setLoop);
						string setMasterFieldString = string.Join(",", setMasterFields);

						string[] setDetailFields = GetSetDetailFields(setLoop);
						string setDetailFieldString = string.Join(",", setDetailFields);

						// The fields have to match as well.
						if (setMasterFieldString == masterFieldString && setDetailFieldString == detailFieldString)
						{
							set = setLoop;
							break;
						}
					}
				}
			}

			return set;
		}

		internal static TableClass GetTableByAlias(DefinitionClass definition, string alias)
		{
			// Predefined tables are searched first; definition.Table is searched only on a miss,
			// so a predefined alias hides a defined table with the same alias.
			List<TableClass> predefinedList = new List<TableClass>(definition.Predefined);
			TableClass loop = predefinedList.Find(obj => obj.Alias.ToUpper() == alias.ToUpper());

			if (loop == null && definition.Table != null)
			{
				List<TableClass> definedList = new List<TableClass>(definition.Table);
				loop = definedList.Find(obj => obj.Alias.ToUpper() == alias.ToUpper());
			}

			// Null when neither list holds the alias; callers that need a table use
			// GetPredefinedTable, which throws.
			return loop;
		}

		internal static TableClass GetTableByName(DefinitionClass definition, string name)
		{
			if (definition.Table != null)
			{
				List<TableClass> definedList = new List<TableClass>(definition.Table);
				// Matches on Name only, ignoring case; a NewName is not considered here (see
				// GetTableByNameOrNewName).
				TableClass loop = definedList.Find(obj => obj.Name.ToUpper() == name.ToUpper());

				return loop;
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Add an item to the end of a possibly null array.
		/// </summary>
		/// <param name="list">This list should not be null.</param>
		/// <param name="item"></param>
		/// <returns></returns>
		public static T[] AddItemToArray<T>(T[] list, T item)
		{
			List<T> newList = null;

			if (list != null)
			{
				// A new list and array are always built, so the returned array is never the one
				// passed in and callers must store the result.
				newList = new List<T>(list);
			}
			else
			{
				newList = new List<T>();
			}
			newList.Add(item);

			return newList.ToArray();
		}

		/// <summary>
		/// Add items to the end of a possibly null array.
		/// </summary>
		/// <param name="list">This list should not be null.</param>
		/// <param name="item"></param>
		/// <returns></returns>
		public static T[] AddItemsToArray<T>(T[] list, T[] items)
		{
			List<T> newList = null;

			if (list != null)
			{
				newList = new List<T>(list);
			}
			else
			{
				newList = new List<T>();
			}

			// Items must not be null, since the foreach would throw a NullReferenceException.
			foreach(T addItemLoop in items)
			{
				newList.Add(addItemLoop);
			}

			return newList.ToArray();
		}

		/// <summary>
		/// Find and return a table's alias from a predefined table list based on the given table's database name.
		/// <remarks>Returns the given name if no table was found.</remarks>
		/// </summary>
		/// <param name="definition">The current definition that contains the predefined table list</param>
		/// <param name="tableName">The database name of a table</param>
		/// <returns>Returns the table's alias if found, otherwise the given tableName</returns>
		public static string GetTableRefByTableName(DefinitionClass definition, string tableName)
		{
			// Searches only predefined tables by their database name, ignoring case.
			List<TableClass> predefinedList = new List<TableClass>(definition.Predefined);
			TableClass table = predefinedList.Find(obj => obj.Name.ToUpper() == tableName.ToUpper());

			// Fall back to name if not found
			if (table == null)
			{
				// Returning the name itself lets callers use a table that is not predefined as
				// though the name were its alias.
				return tableName;
			}

			return table.Alias;
		}

		/// <summary>
		/// Mark a given row as deleted and set the key value to the supplied id
		/// </summary>
		/// <param name="row"></param>
		/// <param name="id"></param>
		public static RowClass GetDeletedRow(TableClass table, string id)
		{
			RowClass deletedRow = new RowClass();

			RowClassValue rcv = new RowClassValue();
			// Only the first key column is used, so a table with a compound key gets a row holding
			// just one key value; a table with no key makes keyCol null and the next line throws.
			ColumnClass keyCol = GetSingleKeyColumn(table);
			rcv.Name = keyCol.Name;
			rcv.Value = id;

			// The new row carries only the key value and nothing else.
			deletedRow.Value = AddItemToArray<RowClassValue>(deletedRow.Value, rcv);

			return deletedRow;
		}

		public static IDataReader GetReader(DbHandler handler, string sql)
		{
			IDbCommand cmd = handler.CreateCommand();
			cmd.CommandText = sql;
			// The caller owns the returned reader and must close it; GetRows(handler, sql) does so
			// in its finally block.
			return cmd.ExecuteReader();
		}

		public static RowClass[] GetRows(DbHandler handler, TableClass table, string id)
		{
			return GetRows(handler, table, new string[]{id});
		}

		public static RowClass[] GetRows(DbHandler handler, TableClass table, string[] values)
		{
			// k walks key columns in column order; the k-th key column is paired with values[k],
			// so the values array must follow that order.
			int k = 0;

			// Create the SQL to handle
			SelectSqlStatementBuilder selectBuilder = new SelectSqlStatementBuilder(handler.GetSqlStringHelper());
			foreach (ColumnClass col in table.Column)
			{
				// Calculated columns have no database column, so they are neither selected nor
				// filtered.
				if (!col.IsCalculated)
				{
					selectBuilder.AddColumn(col.Name);
					if (col.IsKey)
					{
						// Key columns beyond the supplied values get no WHERE term, so passing one
						// id for a two-column key filters on the first key column only.
						if (k < values.Length)
						{
							selectBuilder.AddWhereClauseColumnValue(table.Name, col.Name,
								SelectSqlStatementBuilder.Operators.IsEqual,
								values[k],
								SelectSqlStatementBuilder.Operators.AND);
						}
						k++;
					}
				}
			}

			selectBuilder.AddFromClause(table.Name);
			return GetRows(handler, selectBuilder.ToString());
		}

		public static List<ExportCondition> GetConditions(TableClass originTable, TableClass table, TableClassManyToOne manyToOne, RowClass row)
		{
			List<ExportCondition> conditions = new List<ExportCondition>();

			foreach (TableClassManyToOneKey manyToOneKey in manyToOne.Key)
			{
				// Each ManyToOne key becomes one condition: Column is the child's ColumnRef in the
				// origin table and DetailColumn the matching PKColumn in the referenced table.
				ExportCondition konditision = new ExportCondition();
				konditision.Column = GetColumnByName(originTable, manyToOneKey.ColumnRef);
				konditision.DetailColumn = GetColumnByName(table, manyToOneKey.PKColumn);
				conditions.Add(konditision);
			}

			// Sync conditions from row values
			return SyncConditionValuesFromRow(conditions, row);
		}

		/// <summary>
		/// Synchronise conditions with values from a given row.
		/// </summary>
		/// <param name="conditions"></param>
		/// <param name="row"></param>
		/// <returns></returns>
		/// <remarks>Conditions referring to tables upwards in the structure will have to get their values from the row.
		///
		public static List<ExportCondition> SyncConditionValuesFromRow(List<ExportCondition> conditions, RowClass row)
		{
			// Matching is by exact column name; a condition whose column is absent from the row
			// keeps its previous value, possibly none.
			foreach (RowClassValue value in row.Value)
			{
				List<ExportCondition> conds = conditions;
				ExportCondition found = conds.Find(loop => loop.HasColumn && loop.Column.Name == value.Name);

				if (found != null)
				{
					// The list is changed in place and also returned, so callers holding the same
					// list see the new values.
					found.Value = value.Value;
				}
			}

			return conditions;
		}

		public static List<ExportCondition> GetConditions(ColumnClass column, RowClassValue value)
		{
			List<ExportCondition> conds = new List<ExportCondition>();

			// A condition with only a DetailColumn and a fixed value; nothing names a source
			// column for it.
			ExportCondition k = new ExportCondition();
			k.DetailColumn = column;
			k.Value = value.Value;

			conds.Add(k);
			return conds;
		}

		public static RowClass[] GetRows(Transport transport, DbHandler handler, TableClass table, List<ExportCondition> conditions, bool processCalculatedColumns)
		{
			SelectSqlStatementBuilder selectBuilder = new SelectSqlStatementBuilder(handler.GetSqlStringHelper());
			List<ColumnClass> postProcessedCols = new List<ColumnClass>();

			foreach (ColumnClass col in table.Column)
			{
				if (!col.IsCalculated)
				{
					// A column is selected unless DontExport is both specified and true.
					if ((col.DontExportSpecified && !col.DontExport) || (!col.DontExportSpecified))
                    {
                        selectBuilder.AddColumn(col.Name);
                    }
                }
				else if (col.IsCalculated)
				{
					// Calculated columns are gathered for after the query and are dropped entirely
					// when processCalculatedColumns is false.
					if (processCalculatedColumns)
					{
						postProcessedCols.Add(col);
					}
				}
				
			}

			selectBuilder.AddFromClause(table.Name);

			foreach (ExportCondition kondition in conditions)
			{
				// Conditions without a value add no WHERE term, so a condition that the sync step
				// left unfilled widens the query instead of narrowing it.
				if (kondition.HasValue)
				{
					selectBuilder.AddWhereClauseColumnValue(table.Name, kondition.DetailColumn.Name,
						SelectSqlStatementBuilder.Operators.IsEqual,
						ConvertValueToColumnType(kondition.Value, kondition.DetailColumn),
						SelectSqlStatementBuilder.Operators.AND);
				}
			}

			RowClass[] rows = GetRows(handler, selectBuilder.ToString());

			if (processCalculatedColumns && postProcessedCols.Count > 0)
			{
				// The formula generators are keyed by the table's first key column, so each row
				// must contain that column's value.
				ColumnClass keycol = GetSingleKeyColumn(table);
				foreach (RowClass rowLoop in rows)
				{
					foreach (ColumnClass colLoop in postProcessedCols)
					{
						if (colLoop.HasFormula)
						{
							switch (colLoop.Formula)
							{
								// For each row the generated string is added as a new value named
								// after the calculated column; formulas with no case here add
								// nothing.
								case "hierarchy-string":
                                    // A new generator is created for every row and column that use
                                    // this formula.
                                    HierarchyStringGenerator hsGenerator = new HierarchyStringGenerator(transport, handler);
									RowClassValue keyValue = GetValueByColumn(rowLoop, keycol.Name);
									string hierarchyStr = hsGenerator.Create(table, keyValue.Value);
									RowClassValue newCol = new RowClassValue(colLoop.Name, hierarchyStr, true);
									rowLoop.Value = AddItemToArray<RowClassValue>(rowLoop.Value, newCol);
									break;
								case "self-referenced-hierarchy-string":
									SelfReferencedTableStringGenerator sfStrGenerator = new SelfReferencedTableStringGenerator(transport, handler);
									RowClassValue keyValue2 = GetValueByColumn(rowLoop, keycol.Name);
									string hierarchyStr2 = sfStrGenerator.Create(table, keyValue2.Value);
									RowClassValue newCol2 = new RowClassValue(colLoop.Name, hierarchyStr2, true);
									rowLoop.Value = AddItemToArray<RowClassValue>(rowLoop.Value, newCol2);
									break;
							}
						}
					}
				}
			}
			return rows;
		}

		public static RowClass[] GetRows(Transport transport, DbHandler handler, TableClass table, List<ExportCondition> conditions)
		{
			return GetRows(transport, handler, table, conditions, true);
		}

		public static RowClass[] GetRows(DbHandler handler, string sql)
		{
			IDataReader reader = GetReader(handler, sql);
			List<RowClass> rows = new List<RowClass>();
			try
			{
				while (reader.Read())
				{
					List<RowClassValue> rowItems = new List<RowClassValue>();
					for (int i = 0; i < reader.FieldCount; i++)
					{
						RowClassValue col = new RowClassValue();
						col.Name = reader.GetName(i);
						// Boolean fields are written as "1" or "0" through Convert.ToInt32, and
						// NULL becomes an empty string.
						if (reader.GetFieldType(i) == typeof(bool))
						{
							if (reader.GetValue(i) == System.DBNull.Value)
							{
								col.Value = "";
							}
							else
							{
								col.Value  = System.Convert.ToInt32(reader.GetValue(i)).ToString();
							}
						}
						else
						{
							// All other fields use ToString, so a database NULL (DBNull) also
							// becomes an empty string and numbers and dates take the current
							// culture's format.
							col.Value = reader.GetValue(i).ToString();
						}

						rowItems.Add(col);
					}
					RowClass row = new RowClass();
					row.Value = rowItems.ToArray();
					rows.Add(row);
				}
			}
			finally
			{
				// Closing in finally frees the reader even when reading or converting a field
				// throws.
				if (!reader.IsClosed)
				{
					reader.Close();
				}
			}
			return rows.ToArray();
		}

		public static List<ColumnClass> GetKeyColumns(TableClass table)
		{
			List<ColumnClass> keyColumns = new List<ColumnClass>();

			// Key columns are returned in column order, the same order GetRows uses to pair key
			// values.
			foreach (ColumnClass col in table.Column)
			{
				if (col.IsKey)
				{
					keyColumns.Add(col);
				}
			}

			return keyColumns;
		}

		public static ColumnClass GetSingleKeyColumn(TableClass table)
		{

			// Returns the first key column only; callers that dereference the result fail on a
			// table without a key.
			foreach (ColumnClass col in table.Column)
			{
				if (col.IsKey)
				{
					return col;
				}
			}
			// This is a serious error it the parent does not return a column!
			return null;
		}

		public static RowClassValue GetValueByColumn(RowClass row, string columnName)
		{
			// Exact, case-sensitive name match; the first value with the name wins and null means
			// none.
			foreach(RowClassValue col in row.Value)
			{
				if (col.Name == columnName)
				{
					return col;
				}
			}
			return null;
		}

		public static object ConvertValueToColumnType(string value, ColumnClass column)
		{
			// Null and empty strings are returned unchanged, so an empty value never reaches
			// Convert and never throws.
			if (string.IsNullOrEmpty(value))
			{
				return value;
			}

			switch (column.DataType)
			{
				case DataTypeEnum.blob:
				case DataTypeEnum.@byte:
					return value;
				case DataTypeEnum.@float:
					return Convert.ToDouble(value);
				case DataTypeEnum.@bool:
					// Boolean values must be numeric text such as "1" or "0", which become 1 or 0;
					// "true" makes Convert.ToInt32 throw a FormatException.
					return Convert.ToInt32(value);
				case DataTypeEnum.@int:
					return Convert.ToInt32(value);
				case DataTypeEnum.@long:
					// Long values are converted to 64-bit.
					return Convert.ToInt64(value);
				case DataTypeEnum.@string:
				case DataTypeEnum.text:
					return value;
				case DataTypeEnum.datetime:
					return value;
				case DataTypeEnum.date:
					return value;
				default:
					return value;
			}
		}

		public static ColumnClass GetColumnByName(TableClass table, string name)
		{
			// Exact, case-sensitive match on the column name; null when no column has it.
			foreach (ColumnClass column in table.Column)
			{
				if (column.Name == name)
				{
					return column;
				}
			}
			return null;
		}

		public static object GetColumnByNameAndConvertValueToColumnType(TableClass table, string columnName, string value)
		{
			ColumnClass column = GetColumnByName(table, columnName);
			// A missing column leaves column null, which makes ConvertValueToColumnType throw for
			// any non-empty value.
			return ConvertValueToColumnType(value, column);
		}

		public static void DeleteTable(DbHandler dbHandler, string tableName)
		{
			TableHandler tableHandler = new TableHandler(dbHandler, tableName);
			tableHandler.Delete();
		}

		public static void CompareDataTableWithImportTable(DataTable dataTable, TableClass table)
		{
			List<string> missingColumnsInDatabase = new List<string>();
			Dictionary<DataColumn, ColumnClass> differingColumns = new Dictionary<DataColumn, ColumnClass>();

			// First pass: every definition column is checked against the database table; a column
			// is either missing, differing by type or length, or it matches.
			foreach(ColumnClass column in table.Column)
			{
				if (!dataTable.Columns.Contains(column.Name))
				{
					missingColumnsInDatabase.Add(column.Name);
					continue;
				}
				DataColumn dataColumn = dataTable.Columns[column.Name];
				// Type is checked before length, so a column that differs in both is recorded
				// once, with the file's column as the value.
				if (!TypesMatch(column, dataColumn))
				{
					differingColumns[dataColumn] = column;
					continue;
				}
				// Length is compared only when the definition gives one; int.Parse throws if that
				// length is not a number.
				if (column.Length != null && dataColumn.MaxLength != int.Parse(column.Length))
				{
					differingColumns[dataColumn] = column;
					continue;
				}
			}

			List<string> missingColumnsInFile = new List<string>();
			// Second pass in the other direction: database columns with no same-named definition
			// column are missing in the file.
			foreach (DataColumn column in dataTable.Columns)
			{
				bool colFound = false;
				foreach (ColumnClass fileColumn in table.Column)
				{
					if (fileColumn.Name == column.ColumnName)
					{
						colFound = true;
						break;
					}
				}
				if (!colFound)
				{
					missingColumnsInFile.Add(column.ColumnName);
				}
			}

			// The results are stored on the TableClass itself, so each call replaces those of an
			// earlier comparison.
			table.MissingColumnsInFile = missingColumnsInFile;
			table.MissingColumnsInDatabase = missingColumnsInDatabase;
			table.DifferingColumns = differingColumns;

		}

		public static bool TypesMatch(ColumnClass fileColumn, DataColumn dbColumn)
		{
			// Each definition type is mapped to the .NET types the database column may report;
			// anything else returns false.
			switch (fileColumn.DataType)
			{
				case DataTypeEnum.@string:
					if (dbColumn.DataType != typeof(string))
					{
						return false;
					}
					break;
				case DataTypeEnum.blob:
					// Blob columns match only when the database column reports type object.
					if (dbColumn.DataType != typeof(object))
					{
						return false;
					}
					break;
				case DataTypeEnum.@bool:
					if (dbColumn.DataType != typeof(bool))
					{
						return false;
					}
					break;
				case DataTypeEnum.date:
					if (dbColumn.DataType != typeof(System.DateTime))
					{
						return false;
					}
					break;
				case DataTypeEnum.@float:
					if (dbColumn.DataType != typeof(double))
					{
						return false;
					}
					break;
				case DataTypeEnum.@int:
					// Integer columns accept both short and int, so a 16-bit database column also
					// counts as matching.
					if (dbColumn.DataType != typeof(short) && dbColumn.DataType != typeof(int))
					{
						return false;
					}
					break;
				case DataTypeEnum.text:
					if (dbColumn.DataType != typeof(string))
					{
						return false;
					}
					break;
				case DataTypeEnum.datetime:
					if (dbColumn.DataType != typeof(System.DateTime))
					{
						return false;
					}
					break;
				default:
					// Definition types with no case here (for example byte and long)
					// always count as differing.
					return false;
			}

			return true;
		}

		internal static void AddContentToStack(Stack<TableContentClass> contents, RowClass row)
		{
			// Depth-first walk: each content block is pushed before the contents of its own rows.
			if (row.HasTableContent)
			{
				foreach (TableContentClass tableContentLoop in row.TableContent)
				{
					if (tableContentLoop.HasRows)
					{
						contents.Push(tableContentLoop);
					
						foreach (RowClass tableRowLoop in tableContentLoop.Row)
						{
							// This is a delete, so mark the row a such.
							tableRowLoop.Deleted = true;
							AddContentToStack(contents, tableRowLoop);
						}
					}
				}
			}
		}

		internal static List<TableContentClass> ReverseTableContentOrder(RowClass row)
		{
			List<TableContentClass> newList = new List<TableContentClass>();
			Stack<TableContentClass> contents = new Stack<TableContentClass>();

			// The row's own content is pushed first and its descendants later, so popping puts the
			// deepest content first.
			AddContentToStack(contents, row);

			// Example: content A holds a row with content B; A is pushed, then B, and the list
			// comes out as B, A, child content ahead of its parent.
			while (contents.Count > 0)
			{
				TableContentClass content = contents.Pop();
				newList.Add(content);
			}

			return newList;
		}

		// Localization
		internal static string GetLocalizedDescription(DescriptionsClassDescription[] descriptions)
		{
			// The culture name is compared exactly, so "de-DE" finds only descriptions tagged
			// "de-DE", not "de".
			string cultureName = Thread.CurrentThread.CurrentUICulture.Name;
			string description = "";

			if (descriptions != null)
			{
				description = GetDescriptionForCulture(descriptions, cultureName);
				// Falls back to the "en" description only when the current culture found none; a
				// null array yields an empty string.
				if (string.IsNullOrEmpty(description) && cultureName != DEFAULT_LOG_CULTURE)
				{
					description = GetDescriptionForCulture(descriptions, DEFAULT_LOG_CULTURE);
				}
			}

			return description;
		}

		internal static string GetDescriptionForCulture(DescriptionsClassDescription[] descriptions, string culture)
		{
			string description = "";
			if (descriptions != null)
			{
				foreach (DescriptionsClassDescription loop in descriptions)
				{
					// The first description with the exact lang wins; an empty string means none
					// was found.
					if (loop.lang == culture)
					{
						description = loop.Value;
						break;
					}
				}
			}
			return description;
		}

		internal static bool IsCalculatedColumn(TableClass table, string columnName)
		{
			ColumnClass column = GetColumnByName(table, columnName);
			// The column must exist; a name not in the table makes column null and this line
			// throws.
			return column.IsCalculated;
		}

		internal static ColumnClass GetSingleManyToOneColumn(TableClass manyToOneTable, TableClass upRefTable)
		{
			foreach (TableClassManyToOne manyToOneLoop in manyToOneTable.ManyToOne)
			{
				// Uses the first ManyToOne whose TableRef equals the alias exactly, and from it
				// only the first key's column.
				if (manyToOneLoop.TableRef == upRefTable.Alias)
				{
					return GetColumnByName(manyToOneTable, manyToOneLoop.Key[0].ColumnRef);
				}
			}
			return null;
		}

		internal static IdentifierInformation GetIdentifierInfo(TableClass table)
		{
			IdentifierInformation retValue = IdentifierInformation.Unknown;
			List<ColumnClass> tableCollect = new List<ColumnClass>();
			List<ColumnClass> identCollect = new List<ColumnClass>();
			List<ColumnClass> nonIdentCollect = new List<ColumnClass>();

			// Three lists are built in one pass: all key columns, every column marked as
			// identifier, and key columns explicitly marked as not identifier.
			foreach (ColumnClass column in table.Column)
			{
				if (column.IsIdentifier)
				{
					identCollect.Add(column);
				}
				if (column.IsIdentifierSpecified && !column.IsIdentifier && column.IsKey)
				{
					nonIdentCollect.Add(column);
				}
				if (column.IsKey)
				{
					tableCollect.Add(column);
				}
			}

			//
			// Determine identifier case
			//
			if (tableCollect.Count > 0 && identCollect.Count == 0 && nonIdentCollect.Count == 0)
			{
				retValue = IdentifierInformation.Key;
			}

			// Any identifier column on a table with keys gives IsIdent, even if some keys are
			// explicitly not identifiers.
			if (tableCollect.Count > 0 && identCollect.Count > 0)
			{
				retValue = IdentifierInformation.IsIdent;
			}

			// SurrogateKey needs every key column to be explicitly not an identifier; for two keys
			// with only one so marked, no test passes and the result stays Unknown.
			if (tableCollect.Count > 0 && identCollect.Count == 0 && nonIdentCollect.Count == tableCollect.Count)
			{
				retValue = IdentifierInformation.SurrogateKey;
			}

			return retValue;
		}

		internal static ColumnClass GetUpRefMatchColumn(DefinitionClass definition, TableClass table)
		{
			foreach (TableClassManyToOne manyToOneLoop in table.ManyToOne)
			{
				// The first ManyToOne that names an UpRefMatchColumn decides; later ones are not
				// read.
				if (!string.IsNullOrEmpty(manyToOneLoop.UpRefMatchColumn))
				{
					// Throws when the referenced alias cannot be found, instead of returning null.
					TableClass upRefTable = GetPredefinedTable(definition, manyToOneLoop.TableRef);
					ColumnClass upRefColumn = GetColumnByName(upRefTable, manyToOneLoop.UpRefMatchColumn);
					return upRefColumn;
				}
			}
			return null;
		}

		internal static TableClass GetPredefinedTable(DefinitionClass definition, string alias)
		{
			// Despite its name, this searches defined tables as well through GetTableByAlias; only
			// a total miss throws.
			TableClass t = GetTableByAlias(definition, alias);
			if (t == null)
			{
				// The message template goes through mcTMTran.PMC before the alias is filled in.
				throw new System.Exception(string.Format(mcTMTran.PMC("Could not find table by alias {0}."), alias));
			}
			return t;
		}

		public static List<ExportCondition> GetConditions(TableClass originTable, TableClass table, TableClassSet set, RowClass row)
		{
			List<ExportCondition> conditions = new List<ExportCondition>();

			foreach (TableClassSetKey setKey in set.Key)
			{
				ExportCondition konditision = new ExportCondition();

				// If the table is not an ancestor of the parent, get the value from the row.
				// The Column is the ColumnRef on the parent table
				konditision.DetailColumn = GetColumnByName(table, setKey.FKColumn);
				if (setKey.IsFilterPattern)
				{
					ColumnClass left =GetColumnByName(originTable, setKey.ColumnRef);
					ColumnClass right = GetColumnByName(originTable, setKey.ColumnRef2);

					RowClassValue l = GetValueByColumn(row, left.Name);
					RowClassValue r = GetValueByColumn(row, right.Name);

					// A pattern key joins two parent row values around the filter value, for
					// example "A" + "-" + "7" gives "A-7". Both columns must exist and be present
					// in the row.
					konditision.Value = l.Value + setKey.FilterValue + r.Value;
				}
				else if (setKey.HasFilterValue)
				{
					// A plain filter key uses its filter value as a constant instead of reading
					// the row.
					konditision.Value = setKey.FilterValue;
				}

				else
				{
					// Otherwise only Column is set, and SyncConditionValuesFromRow then copies the
					// parent row's value for that column.
					konditision.Column = GetColumnByName(originTable, setKey.ColumnRef);
				}
				conditions.Add(konditision);
			}

			// Sync conditions from row values
			return SyncConditionValuesFromRow(conditions, row);
		}

		internal static TableClass GetTableByNameOrNewName(DefinitionClass definition, string name)
		{
			List<TableClass> definedList = new List<TableClass>(definition.Table);
			// A table matches by its database Name or by its NewName, ignoring case;
			// definition.Table must not be null here.
			TableClass loop = definedList.Find(obj => obj.Name.ToUpper() == name.ToUpper() || (obj.HasNewName && obj.NewName.ToUpper() == name.ToUpper()));

			return loop;
		}

		internal static ColumnClass GetManyToOneSurrogateKeyColumn(TableClass refTable, string tableRef)
		{
			if (refTable.ManyToOne != null)
			{
				foreach (TableClassManyToOne manyToOneLoop in refTable.ManyToOne)
				{
					// Only follow-up relations to exactly this tableRef count; the result is the
					// first key's column in refTable.
					if (manyToOneLoop.FollowUpRefSpecified && manyToOneLoop.FollowUpRef && manyToOneLoop.TableRef == tableRef)
					{
						return GetColumnByName(refTable, manyToOneLoop.Key[0].ColumnRef);
					}
				}
			}

			return null;
		}

		internal static void CreateTable(DbHandler dbHandler, DefinitionClass definition, string tableName)
		{
			// Nothing happens when no table in the definition has this name or new name.
			TableClass inputTable = GetTableByNameOrNewName(definition, tableName);

			if (inputTable != null)
			{
				// Create Columns (make primary key)
				List<TableColumnInfo> colInfo = new List<TableColumnInfo>();
				List<string> keyColsInfo = new List<string>();
				foreach (ColumnClass col in inputTable.Column)
				{
					TableColumnInfo.ColumnDataType t = ColumnTypeFromDataType(col.DataType);
					TableColumnInfo info;
					if (col.DataType == DataTypeEnum.@string)
					{
						// Only string columns pass a length; Convert.ToInt32 turns a null Length
						// into 0.
						info = new TableColumnInfo(col.Name, t, col.AllowNull, Convert.ToInt32(col.Length));
					}
					else
					{
						info = new TableColumnInfo(col.Name, t, col.AllowNull);
					}
					colInfo.Add(info);
					// A column becomes part of the primary key only when IsKey is both specified
					// and true.
					if (col.IsKeySpecified && col.IsKey)
					{
						keyColsInfo.Add(col.Name);
					}
				}
				// The table must exist before the primary key and relations are added, so this
				// order is required.
				TableHandler.CreateTable(dbHandler, tableName, colInfo.ToArray());

				// Add Primary Key
				TableHandler th = new TableHandler(dbHandler, tableName);
				th.CreatePrimaryKey(keyColsInfo.ToArray());

				// Create Dependencies
				if (inputTable.ManyToOne != null)
				{
					foreach (TableClassManyToOne manyToOne in inputTable.ManyToOne)
					{
						// Detail and master field arrays are paired by position, matching the
						// ManyToOne key order.
						string[] detailFields = GetManyToOneDetailFields(manyToOne);
						string[] masterFields = GetManyToOneMasterFields(manyToOne);

						// A relation is created only when the referenced table declares a Set back
						// to this table with the same fields.
						TableClassSet set = FindRelatedSet(inputTable, manyToOne, definition);

						if (set != null)
						{
							// Trigger and cascade default to false when the set does not specify
							// them; the single cascade flag is passed for both cascade arguments.
							bool hasTrigger = set.UseTriggerSpecified? set.UseTrigger: false;
							bool hasCascade = set.CascadeSpecified ? set.Cascade : false;

							TableClass associatedTable = GetTableByAlias(definition, manyToOne.TableRef);
							string associatedTableName = associatedTable.Name;
							// The related table is addressed by its new name when it has one,
							// matching the name used when that table was created.
							if (associatedTable.HasNewName)
							{
								associatedTableName = associatedTable.NewName;
							}

							th.CreateRelation(associatedTableName, detailFields, masterFields, hasTrigger, hasCascade, hasCascade);
						}
					}
				}
			}
		}

		internal static DataTable GetDataTable(DbHandler dbHandler, TableClass table)
		{
			if (table == null)
			{
				return null;
			}

			// Get a data the first time
			DataSet dataSet = new DataSet();
			SelectSqlStatementBuilder builder = new SelectSqlStatementBuilder(dbHandler.GetSqlStringHelper());
			// SELECT * on the table's new name, when it has one, returns every database column for
			// the schema read.
			builder.AddWildcard();
			string tableName = table.Name;
			if (table.HasNewName)
			{
				tableName = table.NewName;
			}

			builder.AddFromClause(tableName);

			try
			{
				IDbDataAdapter adapter = dbHandler.DataAdapter(builder.ToString());
				using ((IDisposable)adapter)
				{
					adapter.MissingSchemaAction = MissingSchemaAction.AddWithKey;
					// FillSchema loads only the column schema and keys; no rows are read into the
					// DataTable.
					adapter.FillSchema(dataSet, SchemaType.Source);
					// The DataTable is named after the definition's Name even when NewName was
					// queried.
					dataSet.Tables[0].TableName = table.Name;
				}
			}
			catch (Exception)
			{
				// Any error here, such as a missing table, is recorded as TableExists = false and
				// gives null rather than an exception.
				table.TableExists = false;
				return null;
			}

			table.TableExists = true;

			return dataSet.Tables[0];
		}
	}
}
