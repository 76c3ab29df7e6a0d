using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Reflection;
using SolviTix.Common.ImportExport.Format;
using SolviTix.Common.ImportExport.ImporterClasses;
using SolviTix.Common.Tools;
using Oracle.DataAccess.Client;

namespace SolviTix.Common.ImportExport.ImporterClasses
{
	class TableContentHandler
	{
		private static readonly IPMCLog _logger = PMCLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		/// <summary>
		/// Checks wether the current tablecontent refences something which does not exist in the target database or which does not exist in the current tablecontent
		/// </summary>
		/// <param name="definition">Definition to use</param>
		/// <param name="table">The table which has download or upload foreign relations</param>
		/// <param name="row">The row to check</param>
		/// <returns>A dictionary containing all missing references. This might be null.</returns>
		public static Dictionary<string, List<RowClassValue>> GetMissingReference(DefinitionClass definition, TableClass table, RowClass row)
		{
			_logger.Fine("GetMissingReference: start --- table = " + table.Name);

			Dictionary<string, List<RowClassValue>> missingReferences = new Dictionary<string, List<RowClassValue>>();

			if (table.ManyToOne == null)
			{
				_logger.Fine("GetMissingReference: finnished --- return " + missingReferences);
				return missingReferences;
			}

			foreach (TableClassManyToOne foreignRelation in table.ManyToOne)
			{
				// An empty key list means this relation has no values in the row and is not
				// checked.
				List<RowClassValue> foreignRelationKeys = TransportTools.GetValuesByManyToOneRelation(row, foreignRelation.Key);
				if (foreignRelationKeys.Count == 0)
				{
					// empty, probably managed by the other key
					continue;
				}
				TableClass referencedTable = TransportTools.GetPredefinedTable(definition, foreignRelation.TableRef);
				// Returns at the first missing reference, so the dictionary holds at most one
				// entry; an empty dictionary means nothing is missing.
				if (RowClassHandler.GetMatchingRow(referencedTable, foreignRelationKeys) == null)
				{
					missingReferences[foreignRelation.TableRef] = foreignRelationKeys;
					_logger.Fine("GetMissingReference: finnished --- return " + missingReferences);
					return missingReferences;
				}
			}


			_logger.Fine("GetMissingReference: finnished --- return " + missingReferences);
			return missingReferences;
		}


		/// <summary>
		/// Gets a new local Id for a specified table.
		/// If a new id is generated the auto_generation attributes will be ignored and a new value will be generated to make sure the row has a unique id immedeately.
		/// </summary>
		/// <param name="table">The table we are getting new Ids to</param>
		public static string GetLocalNewId(TableClass table)
		{
			ColumnClass individualColumn = TransportTools.GetSingleKeyColumn(table);

			RowClassCache rowCache = TablesCache.Instance.GetRowCache(table);

			// An empty cache always yields "1", even for text or Auto keys that would otherwise
			// get a GUID.
			if (rowCache.Count == 0)
			{
				return "1";
			}
			if (individualColumn.DataType == DataTypeEnum.Auto
				 || individualColumn.DataType == DataTypeEnum.text)
			{
				Guid guid = Guid.NewGuid();
				return guid.ToString();
			}
			//Get the max user ID for the specified table
			int maxId = -999;
			foreach (RowClass row in rowCache.Values)
			{
				RowClassValue value = TransportTools.GetValueByColumn(row, individualColumn.Name);
				int val = Int32.Parse(value.Value);
				if (val > maxId)
				{
					maxId = val;
				}
			}

			return (maxId + 1).ToString();
		}

		/// <summary>
		/// Gets a new remote Id for a specified table. The table and keys are created locally and not commited until the remote table is created.
		/// </summary>
		/// <param name="dbHandler">The database handler which points to the database to use for getting the remote value by generating a dummy row</param>
		/// <param name="table">The table we are getting new Ids to</param>
		public static string GetNextValue(DbHandler dbHandler, TableClass table)
		{
			string newId = string.Empty;

			ColumnClass individualColumn = TransportTools.GetSingleKeyColumn(table);
			RowClassCache rowCache = TablesCache.Instance.GetRowCache(table);

			if (!string.IsNullOrEmpty(individualColumn.GeneratorPattern))
			{

				//Have a pattern specified
				string pattern = individualColumn.GeneratorPattern;
				// GUID ids are wrapped in braces and regenerated until unused in the cache.
				if (pattern.ToUpper().Equals("GUID"))
				{
					bool exists = true;
					while (exists)
					{
						newId = "{" + Guid.NewGuid().ToString() + "}";
						exists = rowCache.ContainsKey(newId);
					}
				}
				else
				{
					// Any other pattern is a format string with {0} as counter, tried from 0
					// upward until unused. For pattern "K{0}" with K0 and K1 taken, the result is
					// "K2".
					int maxCount = -1;
					bool exists = true;
					while (exists)
					{
						maxCount++;
						newId = string.Format(pattern, maxCount);
						exists = rowCache.ContainsKey(newId);
					}
				}

			}
			else
			{
				// get next keyvalue logic
				{
					// Without a pattern the value comes from the database; the cache is not
					// consulted here.
					newId = GetNextValueFromDb(dbHandler, table, individualColumn);

					// now apply minimum value if defined
					if (!string.IsNullOrEmpty(individualColumn.GeneratorMinval))
					{
						int minVal = 0;
						if (Int32.TryParse(individualColumn.GeneratorMinval, out minVal))
						{
							// Raises the value to the configured minimum, e.g. a database value of
							// 3 with minimum 100 gives "100". A non-numeric database value throws
							// here.
							if (Convert.ToInt32(newId) < minVal)
							{
								newId = minVal.ToString();
							}
						}
						else
						{
							throw new ArgumentException(string.Format(GettextUtil.PMC("GeneratorMinVal value of table {0}, column {1} is not an int."), table.Name, individualColumn.Name));
						}
					}

				}


			}
			return newId;
		}

		/// <summary>
		/// Gets the next value of the primary key for the specified table.
		/// This will directly access the database table inc the keyfield and therefore the key field must be of type number.
		/// </summary>
		/// <param name="dbHandler">The database handler to read the table with</param>
		/// <param name="table">The table to read</param>
		/// <param name="keyColumn">The primary keycolumn for the specifed table</param>
		/// <returns>The next value of the primary key. The value is not incremented, doing this must be performed by the calling method</returns>
		private static string GetNextValueFromDb(DbHandler dbHandler, TableClass table, ColumnClass keyColumn)
		{
			SqlStringHelper sqlStringHelper = dbHandler.GetSqlStringHelper();
			using (IDbCommand comm = dbHandler.CreateCommand())
			{
				comm.CommandText = sqlStringHelper.GetNextKeyStatement(table.Name, keyColumn.Name);
				_logger.Trace("GetNextValueFromDb:" + comm.CommandText);

				IDataReader reader = comm.ExecuteReader();
				try
				{
					String val;
					if (reader.Read())
					{
						// An empty table yields NULL from the statement, which is treated as "1";
						// no row gives the same result.
						if (reader[0] is DBNull)
						{
							val = "1";
						}
						else
						{
							val = reader[0].ToString();
						}
					}
					else
					{
						val = "1";
					}

					return val;
				}
				finally
				{
					// The reader is closed in finally so it does not stay open when reading fails.
					if (!reader.IsClosed)
					{
						reader.Close();
					}
				}
			}
		}
	}
}
