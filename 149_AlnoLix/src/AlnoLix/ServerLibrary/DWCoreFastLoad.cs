/*
 * Keeps in-memory copies of object-type tables, their checked-out counterparts and native tables,
 * each loaded once through the data object, and answers later queries by selecting rows from those
 * copies instead of the database. Load, LoadTables, LoadChildren and LoadPartial fill m_tableList,
 * m_tableDeletedList and m_directivesList. GetObjects, GetDeletedObjects, GetObject and GetTable
 * read those lists and return fresh tables built by CopyTable or CopyNativeTable. Around each
 * database call the loaders switch m_fastLoadIsActive off and back on, which IsActive reports.
 * Parent-child type metadata held in m_ParentChild drives the child loads, and Activate(false) or
 * Dispose clears all state.
 */
using System;
using System.Collections;
using System.Data;
using System.Text;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Global;
using AlnoLix.Tools.Log;

namespace AlnoLix.ServerLibrary
{
	/// <summary>
	/// Internal class for fast data access by
	/// loading data tables into memory.
	/// </summary>
	internal class DWCoreFastLoad : IDWCoreFastLoad, IDisposable
	{
		/// <summary>
		/// Fast loading starts inactive, so Load, LoadTables, LoadPartial and the level-limited
		/// LoadChildren throw DWCoreFastLoadNotActiveException until Activate(true) has been
		/// called.
		/// </summary>
		protected internal DWCoreFastLoad(IDWCoreDataObject data)
		{
			m_data = data;
		}

		#region IDWCoreFastLoad implementation

		/// <summary>
		/// Gets all records of one type, filtered with whereClause and orderDefinition
		/// </summary>
		/// <param name="objectType"></param>
		/// <param name="whereClause"></param>
		/// <param name="orderDefinition"></param>
		/// <returns></returns>
		DataTable IDWCoreFastLoad.GetObjects(string objectType, string whereClause, string orderDefinition, bool withLazyProperties)
		{
			if (m_tableList == null)
				return null;
			DataTable result = null;
			// A type with stored directives is answered from memory. Any other type goes to the
			// SQL result cache below, and the result stays null while that cache is off.
			if (m_directivesList.ContainsKey(objectType))
			{
				Directives directives = null;
				try 
				{
					directives = (Directives) m_directivesList[objectType];
					if (directives == null)
						return null;
					// A table loaded without lazy properties cannot satisfy a request that wants
					// them, so null is returned. A table loaded with them answers both kinds of
					// request.
					if (withLazyProperties != directives.WithLazyLoadingProperties && directives.WithLazyLoadingProperties == false)
						return null;
					// A type stored with a non-empty filter (a first partial load) only answers
					// requests with exactly that filter. A type stored with an empty filter
					// answers any filter.
					if (whereClause != directives.WhereClause && directives.WhereClause != string.Empty)
						return null;
					// The "@@" markers are removed so the remaining text can be passed to
					// DataTable.Select as a plain filter expression.
					if (whereClause != null)
						whereClause = whereClause.Replace("@@", string.Empty);
					if (orderDefinition != null)
						orderDefinition = orderDefinition.Replace("@@", string.Empty);

					DataTable table = (DataTable) m_tableList[objectType];
					DataRow[] rows = null;
					// Special case for UA:
					if (whereClause.IndexOf ("IDRole in") > 0)
					{
						try
						{
							// Select roles of ProjectOrModel:
							DataTable tblProjectOrModelRole = (DataTable) m_tableList["ProjectOrModelRole"];
							// The project id is taken as the 36 characters after the third single
							// quote, which is the start of the second quoted literal. For example,
							// in A='x' AND B='<36-char id>' the third quote opens the id. A
							// shorter clause makes Substring throw, and the outer catch turns that
							// into a null result.
							int n = whereClause.IndexOf("'");
							n = whereClause.IndexOf("'", n + 1);
							n = whereClause.IndexOf("'", n + 1);
							string strProject = "IDProjectOrModel='" + whereClause.Substring(n + 1, 36) + "'";
							DataRow[] rowsProjectOrModel = tblProjectOrModelRole.Select(strProject);
							// Holds the ProjectOrModelRole IDs of the project, upper-cased, so
							// that each user assignment's IDRole can be checked with a key lookup.
							SortedList idList = new SortedList();
							foreach (System.Data.DataRow row in rowsProjectOrModel)
								idList.Add(row["ID"].ToString().ToUpper(), null);

							// Delete IDRole filter
							whereClause = whereClause.Substring(0, whereClause.ToUpper().IndexOf("AND"));

							// Select User Assignments
							DataRow[] userAssignments = table.Select(whereClause, orderDefinition);

							// Filter User Assignments for IDProjectOrModel	
							bool[] filter = new bool[userAssignments.Length];
							// Two passes over the selected rows: the first counts the matches to
							// size the array, and the second copies the matches while keeping the
							// order produced by orderDefinition.
							int nRemain = 0;
							for (int i = 0; i < userAssignments.Length; i ++)
							{
								// Both sides are upper-cased, so id values that differ only in
								// letter case still match.
								filter[i] = idList.ContainsKey(userAssignments[i]["IDRole"].ToString().ToUpper());
								if (filter[i] == true)
									nRemain ++;
							}
							rows = new DataRow[nRemain];
							n = 0;
							for (int i = 0; i < userAssignments.Length; i ++)
							{
								if (filter[i] == true)
								{
									rows[n] = userAssignments[i];
									n ++;
								}
							}
						}
						catch (Exception e)
						{
							// The exception is rethrown to the outer catch, which returns null
							// instead.
							throw e;
						}
					}
					else
					{
						// Without the IDRole special case, the cached table is filtered and sorted
						// directly.
						rows = table.Select(whereClause, orderDefinition);
					}
					// ENDE Spezialbehandlung UA
					result = CopyTable(ref objectType, ref table, ref rows);
				} 
				catch ( Exception ) 
				{
					// Error. Return null
					result = null;
				}
			}
			else
			{
				// A type that is not loaded yields null unless SetRememberCache has switched on
				// the result cache.
				if (m_bCacheSql == true)
				{
					// Use cached results
					string sSqlCommand = string.Format("{0}:{1}:{2}:{3}", objectType, whereClause, orderDefinition, withLazyProperties.ToString());
					if (m_SqlList.ContainsKey(sSqlCommand))
						result = ((DataTable) m_SqlList[sSqlCommand]).Copy();
					else
					{
						// The flag is off while the database is queried directly and is set again
						// once the call returns.
						m_fastLoadIsActive = false;
						result = m_data.SelectObjects(objectType, whereClause, orderDefinition, withLazyProperties);
						m_fastLoadIsActive = true;
						// Storing a second copy keeps the returned table and the cached table
						// independent of each other.
						m_SqlList.Add(sSqlCommand, result.Copy());
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Follows the same rules as GetObjects but reads the checked-out tables, takes no sort
		/// order, and on a cache miss calls SelectCheckedOutObjects with ECheckoutType.Checkedout.
		/// </summary>
		public DataTable GetDeletedObjects(string objectType, string whereClause, bool withLazyProperties)
		{
			if (m_tableList == null)
				return null;
			DataTable result = null;
			if (m_directivesList.ContainsKey(objectType))
			{
				Directives directives = null;
				try 
				{
					directives = (Directives) m_directivesList[objectType];
					if (directives == null)
						return null;
					if (withLazyProperties != directives.WithLazyLoadingProperties && directives.WithLazyLoadingProperties == false)
						return null;
					if (whereClause != directives.WhereClause && directives.WhereClause != string.Empty)
						return null;
					if (whereClause != null)
						whereClause = whereClause.Replace("@@", string.Empty);

					// The directive check uses the shared m_directivesList, because Load and
					// LoadPartial always add a type to the normal and checked-out lists together.
					DataTable table = (DataTable) m_tableDeletedList[objectType];
					DataRow[] rows = null;
					// Special case for UA:
					if (whereClause.IndexOf ("IDRole in") > 0)
					{
						try
						{
							// Select roles of ProjectOrModel:
							int n = whereClause.IndexOf("'");
							n = whereClause.IndexOf("'", n + 1);
							n = whereClause.IndexOf("'", n + 1);
							string strProject = "IDProjectOrModel='" + whereClause.Substring(n + 1, 36) + "'";
							// Role IDs from both the normal and the checked-out ProjectOrModelRole
							// tables go into one SortedList. An ID present in both makes Add throw
							// ArgumentException, and the outer catch then returns null. Both
							// tables must be loaded for this path to work.
							SortedList idList = new SortedList();
							DataTable tblProjectOrModelRole = (DataTable) m_tableList["ProjectOrModelRole"];
							DataRow[] rowsProjectOrModel1 = tblProjectOrModelRole.Select(strProject);
							foreach (System.Data.DataRow row in rowsProjectOrModel1)
								idList.Add(row["ID"].ToString().ToUpper(), null);
							tblProjectOrModelRole = (DataTable) m_tableDeletedList["ProjectOrModelRole"];
							DataRow[] rowsProjectOrModel2 = tblProjectOrModelRole.Select(strProject);
							foreach (System.Data.DataRow row in rowsProjectOrModel2)
								idList.Add(row["ID"].ToString().ToUpper(), null);

							// Delete IDRole filter
							whereClause = whereClause.Substring(0, whereClause.ToUpper().IndexOf("AND"));

							// Select User Assignments
							DataRow[] userAssignments = table.Select(whereClause);

							// Filter User Assignments for IDProjectOrModel	
							bool[] filter = new bool[userAssignments.Length];
							int nRemain = 0;
							for (int i = 0; i < userAssignments.Length; i ++)
							{
								filter[i] = idList.ContainsKey(userAssignments[i]["IDRole"].ToString().ToUpper());
								if (filter[i] == true)
									nRemain ++;
							}
							rows = new DataRow[nRemain];
							n = 0;
							for (int i = 0; i < userAssignments.Length; i ++)
							{
								if (filter[i] == true)
								{
									rows[n] = userAssignments[i];
									n ++;
								}
							}
						}
						catch (Exception e)
						{
							throw e;
						}
					}
					else
					{
						rows = table.Select(whereClause);
					}
					// ENDE Spezialbehandlung UA
	
					result = CopyTable(ref objectType, ref table, ref rows);
				} 
				catch ( Exception ) 
				{
					// Error. Return null
					result = null;
				}
			}
			else
			{
				if (m_bCacheSql == true)
				{
					// Use cached results
					string sSqlCommand = string.Format("{0}:{1}:{2}", objectType, whereClause, withLazyProperties.ToString());
					if (m_SqlDeletedList.ContainsKey(sSqlCommand))
						result = ((DataTable) m_SqlDeletedList[sSqlCommand]).Copy();
					else
					{
						m_fastLoadIsActive = false;
						result = m_data.SelectCheckedOutObjects(objectType, ECheckoutType.Checkedout, whereClause, withLazyProperties);
						m_fastLoadIsActive = true;
						m_SqlDeletedList.Add(sSqlCommand, result.Copy());
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Gets a table with the record of objectType and Id
		/// </summary>
		/// <param name="objectType"></param>
		/// <param name="objectID"></param>
		/// <returns></returns>
		DataTable IDWCoreFastLoad.GetObject(string objectType, string objectID, bool withLazyProperties)
		{
			if (m_tableList == null)
				return null;
			DataTable result = null;

			// A null objectID throws here, outside the try block, so the exception reaches the
			// caller. The lower-cased id is also the one used in the cache key below.
			objectID = objectID.ToLower();

			if (m_directivesList.ContainsKey(objectType))
			{
				Directives directives = null;
				try 
				{
					directives = (Directives) m_directivesList[objectType];
					// Unlike GetObjects, the stored filter is not checked here. A partially loaded
					// type therefore answers id lookups from whatever rows it holds.
					if (withLazyProperties != directives.WithLazyLoadingProperties && directives.WithLazyLoadingProperties == false)
						return null;
					DataTable table = (DataTable) m_tableList[objectType];
					// ID is set as the primary key on each call so that Rows.Find can be used. If
					// the table lacks an ID column or holds repeated ID values, this throws and
					// the catch returns null.
					DataColumn[] keys = new DataColumn[1];
					keys[0] = table.Columns["ID"];
					table.PrimaryKey = keys;
					DataRow selectRow = table.Rows.Find(objectID);
					DataRow[] rows = new DataRow[1];
					rows[0] = selectRow;
					result = CopyTable(ref objectType, ref table, ref rows);
				} 
				catch ( Exception ) 
				{
					// Error. Return null
					result = null;
				}
			}
			else
			{
				if (m_bCacheSql == true)
				{
					// Use cached results
					string sSqlCommand = string.Format("{0}:{1}:{2}", objectType, objectID, withLazyProperties.ToString());
					if (m_SqlList.ContainsKey(sSqlCommand))
						result = ((DataTable) m_SqlList[sSqlCommand]).Copy();
					else
					{
						m_fastLoadIsActive = false;
						result = m_data.SelectObject(objectType, objectID, withLazyProperties);
						m_fastLoadIsActive = true;
						m_SqlList.Add(sSqlCommand, result.Copy());
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Gets a native table with targeted names
		/// </summary>
		/// <param name="tableName"></param>
		/// <param name="filter"></param>
		/// <returns></returns>
		DataTable IDWCoreFastLoad.GetTable(string tableName, string filter)
		{
			// Native tables from LoadTables and object-type tables from Load share m_tableList, so
			// this method can also return an object-type table by its type name.
			if (m_tableList == null)
				return null;
			DataTable result = null;
			if (m_tableList.ContainsKey(tableName))
			{
				try 
				{
					DataTable table = (DataTable) m_tableList[tableName];
					// A null or empty filter selects all rows.
					DataRow[] rows = table.Select(filter);
					result = this.CopyNativeTable(ref tableName, ref table, ref rows);
				} 
				catch ( Exception ) 
				{
					// Error. Return null
					result = null;
				}
			}
			return result;
		}


		/// <summary>
		/// Reports false during each database call made by the loaders and after Activate(false).
		/// </summary>
		public bool IsActive() { return m_fastLoadIsActive; }

		#endregion



		/// <summary>
		/// Turns on result caching for types that are not loaded into memory. Close turns it off
		/// again.
		/// </summary>
		public void SetRememberCache()
		{
			m_bCacheSql = true;
		}

		/// <summary>
		/// Activate(true) only sets the flag. Activate(false) also drops every table, cache and
		/// relation through Close.
		/// </summary>
		void IDWCoreFastLoad.Activate(bool activate)
		{
			m_fastLoadIsActive = activate;
			if (m_fastLoadIsActive == false)
			{
				// Close Fastloader
				Close();
			}
		}

		/// <summary>
		/// Returns directives with default values: empty type and filter, lazy flag false, and no
		/// child types.
		/// </summary>
		public IDWCoreFastLoadDirectives CreateDirectives()
		{
			return new Directives();
		}

		public IDWCoreFastLoadDirectives CreateDirectives(string objectType, string whereClause, bool withLazyLoadingProperties, string[] childTypes)
		{
			// Each named child type gets an empty extra filter.
			IDWCoreFastLoadChild[] children = new IDWCoreFastLoadChild[childTypes.Length];
			for (int i = 0; i < childTypes.Length; i ++)
			{
				children[i] = new ChildDef(childTypes[i], string.Empty);
			}
			return new Directives(objectType, whereClause, withLazyLoadingProperties, children);
		}

		public IDWCoreFastLoadDirectives CreateDirectives(string objectType, string whereClause, bool withLazyLoadingProperties, IDWCoreFastLoadChild[] childTypes)
		{
			return new Directives(objectType, whereClause, withLazyLoadingProperties, childTypes);
		}

		public IDWCoreFastLoadChild CreateChild(string objectType, string whereClause)
		{
			return new ChildDef(objectType, whereClause);
		}

		/// <summary>
		/// Loads the full, unfiltered normal and checked-out tables of each type not yet in memory.
		/// Each type is stored with an empty filter, so any filter can be served from it later.
		/// </summary>
		public void Load(bool withLazyProperties, params string[] objectTypes)
		{
			string[] log = new string[objectTypes.Length+1];
			log[0] = "DWCoreFastLoad.Load: ";
			for (int i = 0; i < objectTypes.Length; i ++)
				log[i+1] = objectTypes[i];
			LOG.WriteDebug(LogDWCore.FastLoadTableCount, log);

			if (m_fastLoadIsActive == false)
			{
				throw new DWCoreFastLoadNotActiveException();
			}
			// Capacities are grown by the number of requested types before adding.
			m_tableList.Capacity = m_tableList.Capacity + objectTypes.Length;
			m_tableDeletedList.Capacity = m_tableDeletedList.Capacity + objectTypes.Length;
			m_directivesList.Capacity = m_directivesList.Capacity + objectTypes.Length;
			foreach (string objectType in objectTypes)
			{
				// Load only non existing objectTypes
				if (m_tableList.ContainsKey(objectType) == false)
				{
					// No Fastloading -> switch off Fastloading temporarily
					m_fastLoadIsActive = false;

					// Call the native method
					DataTable normalTable = m_data.SelectObjects(objectType, string.Empty, string.Empty, withLazyProperties);
					LOG.WriteDebug(LogDWCore.FastLoadTableCount, string.Format("{0} normal records loaded on object type {1}", normalTable.Rows.Count.ToString(), objectType));

					DataTable deletedTable = m_data.SelectCheckedOutObjects(objectType, ECheckoutType.Checkedout, string.Empty, withLazyProperties);
					LOG.WriteDebug(LogDWCore.FastLoadTableCount, string.Format("{0} deleted records loaded on object type {1}", deletedTable.Rows.Count.ToString(), objectType));

					// Switch on Fastloading
					m_fastLoadIsActive = true;

					// Store the result to hash tables
					Directives directives = new Directives(objectType, string.Empty, withLazyProperties, null);

					try 
					{
						m_tableList.Add(objectType, normalTable);
						m_tableDeletedList.Add(objectType, deletedTable);
						m_directivesList.Add(objectType, directives);
					} 
					catch ( System.ArgumentException ) 
					{
						// Table has already been inserted. Do not insert now (and ignore the exception, as it doesn't matter).
					} 
					catch ( Exception ) 
					{
					}
				}
			}
			// The type list is logged again once loading has finished.
			LOG.WriteDebug(LogDWCore.FastLoadTableNotFound, log);
		}

		/// <summary>
		/// Walks every descendant type of objectType. m_visitedTypes makes sure each type is
		/// expanded once, even where the relations form cycles. The root type itself is not loaded
		/// by this overload.
		/// </summary>
		public void LoadChildren(string objectType, bool withLazyProperties)
		{
			m_getAllChildren = true;
			m_visitedTypes.Clear();
			LoadRecursive(objectType, -1, withLazyProperties);
			m_getAllChildren = false;
		}

		/// <summary>
		/// Loads the root type, then descends `level` generations. Level 1 loads the children.
		/// Level 2 also loads the grandchildren, because LoadRecursive stops once m_levelCount
		/// reaches the level. Level 0 loads only the root.
		/// </summary>
		public void LoadChildren(string objectType, int level, bool withLazyProperties)
		{
			if (m_fastLoadIsActive == false)
			{
				throw new DWCoreFastLoadNotActiveException();
			}
			// Load the main type as well:
			Load(withLazyProperties, objectType);
			// Now go deeper
			m_levelCount = 0;
			LoadRecursive(objectType, level, withLazyProperties);
		}

		/// <summary>
		/// Loads whole native tables by name into m_tableList only, without directives. GetTable
		/// serves these tables, and GetObjects treats them as not loaded.
		/// </summary>
		public void LoadTables(params string[] tableNames)
		{
			string[] log = new string[tableNames.Length+1];
			log[0] = "DWCoreFastLoad.LoadTable: ";
			for (int i = 0; i < tableNames.Length; i ++)
				log[i+1] = tableNames[i];
			LOG.WriteDebug(LogDWCore.FastLoadTableCount, log);

			if (m_fastLoadIsActive == false)
			{
				throw new DWCoreFastLoadNotActiveException();
			}
			m_tableList.Capacity = m_tableList.Capacity + tableNames.Length;
			foreach (string tableName in tableNames)
			{
				// Load only non existing objectTypes
				if (m_tableList.ContainsKey(tableName) == false)
				{
					// No Fastloading
					m_fastLoadIsActive = false;

					// Call the native method
					string sSql = "SELECT * FROM " + tableName + " #NOLOCKHINT#";
					// The table name is concatenated into the SQL text and run through the data
					// object's IDWCoreSQL.Execute.
					DataTable nativeTable = ((IDWCoreSQL)m_data).Execute(sSql);
					LOG.WriteDebug(LogDWCore.FastLoadTableCount, string.Format("{0} normal records loaded on table {1}", nativeTable.Rows.Count.ToString(), tableName));

					// Switch on Fastloading
					m_fastLoadIsActive = true;

					// Store the result to hash tables
					try 
					{
						m_tableList.Add(tableName, nativeTable);
					} 
					catch ( System.ArgumentException ) 
					{
						// Table has already been inserted. Do not insert now (and ignore the exception, as it doesn't matter).
					} 
					catch ( Exception ) 
					{
					}
				}
			}
			LOG.WriteDebug(LogDWCore.FastLoadTableNotFound, log);
		}

		/// <summary>
		/// Without all-children mode, a non-positive endlevel stops at once. m_levelCount is
		/// incremented on entry and decremented on exit, so it always holds the current depth.
		/// </summary>
		private void LoadRecursive(string objType, int endlevel, bool withLazyProperties)
		{
			if (endlevel <= 0 && m_getAllChildren == false)
				return;
			if (m_getAllChildren == true)
			{
				if (m_visitedTypes.ContainsKey(objType))
					return;
				m_visitedTypes.Add(objType, null);
			}
			m_levelCount ++;

			// A full view is requested here, so a reduced relation set left by LoadPartial is
			// replaced by the full one first.
			string[] childObjectTypes = GetChildObjectTypes(objType, true);
			if (childObjectTypes.Length > 0)
			{
				Load(withLazyProperties, childObjectTypes);

				// Go deeper:
				if (m_getAllChildren == true || (endlevel > 0 && m_levelCount < endlevel))
				{
					foreach (string child in childObjectTypes)
					{
						// A type listed as its own child is not followed.
						if (objType != child)
							LoadRecursive(child, endlevel, withLazyProperties);
					}
				}
			}
			m_levelCount --;
		}

		/// <summary>
		/// For each directive, loads the filtered normal and checked-out rows of its type. The
		/// first load of a type is stored with its filter; later loads are merged into the stored
		/// tables by primary key. Then, for each child type listed in the directive that the
		/// metadata confirms as a real child, loads the child rows whose parent property matches
		/// the collected ids.
		/// </summary>
		public void LoadPartial(IDWCoreFastLoadDirectives[] loadDirectives)
		{
			if (m_fastLoadIsActive == false)
			{
				throw new DWCoreFastLoadNotActiveException();
			}
			m_tableList.Capacity = m_tableList.Capacity + loadDirectives.Length;
			m_tableDeletedList.Capacity = m_tableDeletedList.Capacity + loadDirectives.Length;
			m_directivesList.Capacity = m_directivesList.Capacity + loadDirectives.Length;
			foreach (IDWCoreFastLoadDirectives directives in loadDirectives)
			{
				// The cast runs outside the try block, so directives not created by this class
				// raise InvalidCastException to the caller.
				Directives t_directives = (Directives)directives;
				if (t_directives != null)
				{
					// No Fastloading -> switch off Fastloading temporarily
					m_fastLoadIsActive = false;

					// Call the native method
					DataTable normalTable = m_data.SelectObjects(t_directives.ObjectType, t_directives.WhereClause, string.Empty, t_directives.WithLazyLoadingProperties);
					string s = string.Format("{0} normal records loaded on object type {1} with: {2}", normalTable.Rows.Count.ToString(), t_directives.ObjectType, t_directives.WhereClause); 
					LOG.WriteDebug(LogDWCore.FastLoadTableCount, s);
					DataTable deletedTable = m_data.SelectCheckedOutObjects(t_directives.ObjectType, ECheckoutType.Checkedout, t_directives.WhereClause, t_directives.WithLazyLoadingProperties);
					s = string.Format("{0} deleted records loaded on object type {1} with: {2}", deletedTable.Rows.Count.ToString(), t_directives.ObjectType, t_directives.WhereClause); 
					LOG.WriteDebug(LogDWCore.FastLoadTableCount, s);

					// Switch on Fastloading
					m_fastLoadIsActive = true;

					// Store the result to hash tables
					try 
					{
						string[] m_parentObjectIDs = null;

						if (m_directivesList.ContainsKey(t_directives.ObjectType) == true)		// Data for this type is already stored: Merge data into existing table.
						{
							// Merge the table and delete all merged rows:
							Directives stored = (Directives)m_directivesList[t_directives.ObjectType];
							DataTable destination = (DataTable)m_tableList[t_directives.ObjectType];
							// MergeTable adds only rows whose key is new. normalTable still holds
							// every fetched row, so the ids collected from it include rows that
							// were already stored.
							MergeTable(ref stored, ref destination, ref normalTable);
							// Get the resulting partial dataset:
							using (DataTable localNormalTable = normalTable)
							{
								m_parentObjectIDs = new string[normalTable.Rows.Count];
								for (int i = 0; i < normalTable.Rows.Count; i ++)
								{
									// Collect ids to load their children afterwards
									m_parentObjectIDs[i] = normalTable.Rows[i][stored.Primarykey].ToString().ToUpper();
								}
							}

							// Checked-out rows are merged the same way, and the fetched table is
							// then disposed.
							destination = (DataTable)m_tableDeletedList[t_directives.ObjectType];
							MergeTable(ref stored, ref destination, ref deletedTable);
							using(DataTable localDeletedTable = deletedTable)
							{
							}
						}
						else																	// No data for this type has been stored yet.
						{
							// A filtered first load keeps its filter, so GetObjects serves only
							// that same filter from these partial rows.
							if (t_directives.WhereClause == null)
								t_directives.WhereClause = string.Empty;
							// Primarykey is set to "ID" only when that column exists; the id
							// collection below reads rows by this name.
							if (normalTable.Columns.Contains("ID"))
								t_directives.Primarykey = "ID";

							m_tableList.Add(t_directives.ObjectType, normalTable);
							m_tableDeletedList.Add(t_directives.ObjectType, deletedTable);
							m_directivesList.Add(t_directives.ObjectType, t_directives);

							// Ids are upper-cased before they are used in the child filters.
							m_parentObjectIDs = new string[normalTable.Rows.Count];
							for (int i = 0; i < normalTable.Rows.Count; i ++)
							{
								// Collect ids to load their children afterwards
								m_parentObjectIDs[i] = normalTable.Rows[i][t_directives.Primarykey].ToString().ToUpper();
							}
						}

						if (m_parentObjectIDs.Length > 0)
						{
							// A reduced relation set, for this type and the listed child types, is
							// queried only when no relation table is held yet. GetChildObjectTypes
							// is then called without a full view so that it can use that reduced
							// set.
							IDWCoreFastLoadChild[] descendants = t_directives.ChildTypes;
							GetPartialParentChildRelation(t_directives.ObjectType, ref descendants);
							string[] childObjectTypes = GetChildObjectTypes(t_directives.ObjectType, false);
							if (childObjectTypes.Length > 0)
							{
								// Only listed child types that the metadata confirms as children
								// of this type are followed at this level. The whole list is
								// passed down, so deeper levels can match their own entries.
								for (int c = 0; c < t_directives.ChildTypes.Length; c ++)
								{
									bool childFound = false;
									IDWCoreFastLoadChild child = t_directives.ChildTypes[c];
									for (int i = 0; i < childObjectTypes.Length; i ++)
									{
										if (childObjectTypes[i] == child.ObjectType)
										{
											childFound = true;
											break;
										}
									}
									if (childFound == true)
									{
										// Name of the child property that refers to the parent,
										// taken from the relation metadata.
										string property = GetProperty(t_directives.ObjectType, child.ObjectType);
										IDWCoreFastLoadChild[] t_descendantTypes = t_directives.ChildTypes;
										// Go deeper and load partially again
										LoadReferencedChildren(child.ObjectType, property, t_directives.WithLazyLoadingProperties, ref m_parentObjectIDs, ref t_descendantTypes);
									}
								}
							}
						}
					} 
					catch ( System.ArgumentException ) 
					{
						// Table has already been inserted. Do not insert now (and ignore the exception, as it doesn't matter).
					} 
					catch ( Exception ) 
					{
					}
				}
			}
		}

		/// <summary>
		/// Recursive step used by LoadReferencedChildren, following the same load, merge and
		/// descend steps as the public overload. Unlike that overload, a first load here stores an
		/// empty filter, so GetObjects treats these partial rows as able to serve any filter. The
		/// descendant list becomes the stored child types.
		/// </summary>
		private void LoadPartial(string objectType, string whereClause, bool withLazyLoadingProperties, ref IDWCoreFastLoadChild[] childObjectType)
		{
			if (objectType != null)
			{
				// No Fastloading -> switch off Fastloading temporarily
				m_fastLoadIsActive = false;

				// Call the native method
				DataTable normalTable = m_data.SelectObjects(objectType, whereClause, string.Empty, withLazyLoadingProperties);
				string s = string.Format("{0} normal records loaded on object type {1} with: {2}", normalTable.Rows.Count.ToString(), objectType, whereClause); 
				LOG.WriteDebug(LogDWCore.FastLoadTableCount, s);
				DataTable deletedTable = m_data.SelectCheckedOutObjects(objectType, ECheckoutType.Checkedout, whereClause, withLazyLoadingProperties);
				s = string.Format("{0} deleted records loaded on object type {1} with: {2}", deletedTable.Rows.Count.ToString(), objectType, whereClause); 
				LOG.WriteDebug(LogDWCore.FastLoadTableCount, s);

				// Switch on Fastloading
				m_fastLoadIsActive = true;

				// Store the result to hash tables
				try 
				{
					string[] m_parentObjectIDs = null;
					Directives directives = null;

					if (m_directivesList.ContainsKey(objectType) == true)		// Data for this type is already stored: Merge data into existing table.
					{
						// Merge the table and delete all merged rows:
						directives = (Directives)m_directivesList[objectType];
						DataTable destination = (DataTable)m_tableList[directives.ObjectType];
						MergeTable(ref directives, ref destination, ref normalTable);
						// Get the resulting partial dataset:
						using (DataTable localNormalTable = normalTable)
						{
							m_parentObjectIDs = new string[normalTable.Rows.Count];
							for (int i = 0; i < normalTable.Rows.Count; i ++)
							{
								// Collect ids to load their children afterwards
								m_parentObjectIDs[i] = normalTable.Rows[i][directives.Primarykey].ToString().ToUpper();
							}
						}

						destination = (DataTable)m_tableDeletedList[directives.ObjectType];
						MergeTable(ref directives, ref destination, ref deletedTable);
						using(DataTable localDeletedTable = deletedTable)
						{
						}
					}
					else																	// No data for this type has been stored yet.
					{
						directives = (Directives)CreateDirectives(objectType, string.Empty, withLazyLoadingProperties, childObjectType);
						if (normalTable.Columns.Contains("ID"))
							directives.Primarykey = "ID";

						m_tableList.Add(objectType, normalTable);
						m_tableDeletedList.Add(objectType, deletedTable);
						m_directivesList.Add(directives.ObjectType, directives);

						m_parentObjectIDs = new string[normalTable.Rows.Count];
						for (int i = 0; i < normalTable.Rows.Count; i ++)
						{
							// Collect ids to load their children afterwards
							m_parentObjectIDs[i] = normalTable.Rows[i][directives.Primarykey].ToString().ToUpper();
						}

					}

					if (m_parentObjectIDs.Length > 0)
					{
						// The relation table already held is used as it is; no reduced query is
						// made here.
						string[] childObjectTypes = GetChildObjectTypes(objectType, false);
						if (childObjectTypes.Length > 0)
						{
							// In the merge path the child types come from the stored directives.
							// In the new path they come from the descendant list that was passed
							// in.
							for (int c = 0; c < directives.ChildTypes.Length; c ++)
							{
								bool childFound = false;
								IDWCoreFastLoadChild child = directives.ChildTypes[c];
								for (int i = 0; i < childObjectTypes.Length; i ++)
								{
									if (childObjectTypes[i] == child.ObjectType)
									{
										childFound = true;
										break;
									}
								}
								if (childFound == true)
								{
									string property = GetProperty(objectType, child.ObjectType);
									// Go deeper and load partially again
									LoadReferencedChildren(child.ObjectType, property, withLazyLoadingProperties, ref m_parentObjectIDs, ref childObjectType);
								}
							}
						}
					}
				} 
				catch ( System.ArgumentException ) 
				{
					// Table has already been inserted. Do not insert now (and ignore the exception, as it doesn't matter).
				} 
				catch ( Exception ) 
				{
				}
			}
		}


		/// <summary>
		/// Loads child rows whose parent property holds one of the parent ids, in blocks of
		/// MAX_GUID_BLOCK ids per query. Nothing happens if the child type or the property is null,
		/// for example when GetProperty found no relation.
		/// </summary>
		private void LoadReferencedChildren(string childObjectType, string parentProperty, bool withLazyLoadingProperties, ref string[] parentIDs, ref IDWCoreFastLoadChild[] descendantTypes)
		{
			if (childObjectType != null && parentProperty != null)
			{
				int start = 0;
				while (start < parentIDs.Length)
				{
					StringBuilder in_IDs = new StringBuilder();
					// Both i and start advance, so start carries on across blocks until every id
					// is used.
					for (int i = 0; i < MAX_GUID_BLOCK && start < parentIDs.Length; i ++, start ++)
					{
						if (i > 0)
							in_IDs.Append(",");
						in_IDs.Append("'");
						in_IDs.Append(parentIDs[start]);
						in_IDs.Append("'");
					}
					// Builds, for example, "@@IDParent in ('A','B')". If the first descendant
					// entry for this child type has an extra filter, " AND " and that filter are
					// appended.
					string whereClause = string.Format("@@{0} in ({1})", parentProperty, in_IDs.ToString());
					in_IDs = new StringBuilder();
					in_IDs.Append(whereClause);
					for (int c = 0; c < descendantTypes.Length; c ++)
					{
						if (childObjectType == descendantTypes[c].ObjectType)		// whereClause set
						{
							if (descendantTypes[c].WhereClause != null && descendantTypes[c].WhereClause.Length > 0)
							{
								in_IDs.Append(" AND ");
								in_IDs.Append(descendantTypes[c].WhereClause);
							}
							break;
						}
					}
					whereClause = in_IDs.ToString();

					// LoadPartial can call back into this method for the next generation. The
					// recursion continues as long as rows are loaded and matching child types are
					// found.
					LoadPartial(childObjectType, whereClause, withLazyLoadingProperties, ref descendantTypes);
				}
			}
		}


		/// <summary>
		/// Builds the returned table from the type's schema via SelectBlanco. It drops the columns
		/// the cached table lacks (for example, lazy properties that were not loaded), adds
		/// StampTime and StampStatus when the cached table has them and the schema does not, and
		/// then imports the selected rows. The result shares no rows with the cache.
		/// </summary>
		private DataTable CopyTable(ref string objectType, ref DataTable table, ref DataRow[] rows)
		{
			DataTable newTable = m_data.SelectBlanco(objectType);
			DataColumnCollection columns = table.Columns;
			ArrayList aldeleteColumns = new ArrayList(); 
			int i;
			for (int n = 0; n < newTable.Columns.Count; n++)
			{
				if (columns.Contains(newTable.Columns[n].ColumnName) == false)
					aldeleteColumns.Add(newTable.Columns[n].ColumnName);
			}
			// Spezialbehandlung für StampTime & StampStatus...
			for (i = 0; i < aldeleteColumns.Count; i ++)
				newTable.Columns.Remove((String) aldeleteColumns[i]);
			if (table.Columns.Contains("StampTime") == true && newTable.Columns.Contains("StampTime") == false)
			{
				DataColumn newDataColumn = new DataColumn("StampTime", table.Columns["StampTime"].DataType);
				newTable.Columns.Add(newDataColumn);
			}
			if (table.Columns.Contains("StampStatus") == true && newTable.Columns.Contains("StampStatus") == false)
			{
				DataColumn newDataColumn = new DataColumn("StampStatus", table.Columns["StampStatus"].DataType);
				newTable.Columns.Add(newDataColumn);
			}

			// ImportRow copies the values into the new table's columns.
			for (i = 0; i < rows.Length; i ++)
				newTable.ImportRow(rows[i]);
			return newTable;
		}

		/// <summary>
		/// Works like CopyTable, but the schema comes from the blanco cache or, on a miss, from a
		/// query that is then registered in that cache for reuse.
		/// </summary>
		private DataTable CopyNativeTable(ref string tableName, ref DataTable table, ref DataRow[] rows)
		{
			DataTable newTable = null;
			if (m_BlancoTableCache != null)
				newTable = m_BlancoTableCache.GetTableCopy(tableName);
			if (newTable == null)
			{
				// The condition 0=1 returns the table's columns with no rows.
				string sSql = string.Format("SELECT * FROM {0} #NOLOCKHINT# WHERE 0=1", tableName);
				newTable = ((IDWCoreSQL)m_data).Execute(sSql);
				if (m_BlancoTableCache != null)
					m_BlancoTableCache.Register(tableName, ref newTable);
			}
			DataColumnCollection columns = table.Columns;
			ArrayList aldeleteColumns = new ArrayList(); 
			int i;
			for (int n = 0; n < newTable.Columns.Count; n++)
			{
				if (columns.Contains(newTable.Columns[n].ColumnName) == false)
					aldeleteColumns.Add(newTable.Columns[n].ColumnName);
			}
			// Spezialbehandlung für StampTime & StampStatus...
			for (i = 0; i < aldeleteColumns.Count; i ++)
				newTable.Columns.Remove((String) aldeleteColumns[i]);
			if (table.Columns.Contains("StampTime") == true && newTable.Columns.Contains("StampTime") == false)
			{
				DataColumn newDataColumn = new DataColumn("StampTime", table.Columns["StampTime"].DataType);
				newTable.Columns.Add(newDataColumn);
			}
			if (table.Columns.Contains("StampStatus") == true && newTable.Columns.Contains("StampStatus") == false)
			{
				DataColumn newDataColumn = new DataColumn("StampStatus", table.Columns["StampStatus"].DataType);
				newTable.Columns.Add(newDataColumn);
			}

			for (i = 0; i < rows.Length; i ++)
				newTable.ImportRow(rows[i]);
			return newTable;
		}


		/// <summary>
		/// Appends the source rows whose primary-key text is not already in the destination. Keys
		/// are compared as exact, case-sensitive strings, and ArrayList.Contains is a linear
		/// search, so the cost grows with destination rows times source rows.
		/// </summary>
		private void MergeTable(ref Directives stored, ref DataTable destination, ref DataTable source)
		{
			ArrayList alDestination = new ArrayList(destination.Rows.Count);
			for (int i = 0; i < destination.Rows.Count; i ++)
			{
				string key = destination.Rows[i][stored.Primarykey].ToString();
				alDestination.Add(key);
			}
			for (int i = 0; i < source.Rows.Count; i ++)
			{
				string key = source.Rows[i][stored.Primarykey].ToString();
				if (alDestination.Contains(key) == false)
					destination.ImportRow(source.Rows[i]);
			}
		}


		/// <summary>
		/// Reloads the relations when none are held, when a full view is asked for while only a
		/// reduced set is held, or when the reduced set belongs to another type.
		/// GetFullParentChildRelation re-queries only if no table or a reduced one is held. Returns
		/// child names in metadata order, or an empty array when there are none.
		/// </summary>
		private string[] GetChildObjectTypes(string parentObjectType, bool fullView)
		{

			if (m_ParentChild == null || (fullView == true && m_bReducedRC == true) || (m_sReducedObjectTypes != parentObjectType && m_sReducedObjectTypes.Length > 0))
				GetFullParentChildRelation();
			
			ArrayList marked = new ArrayList();
			
			for (int i = 0, n = m_ParentChild.GetLength(0); i < n; i ++)
			{
				if (m_ParentChild[i][PARENT_IDX] == parentObjectType)
					marked.Add(i);
			}

			string[] childObjectTypes = new string[marked.Count];
			for (int n = 0; n < marked.Count; n ++)
				childObjectTypes[n] = m_ParentChild[(int)marked[n]][CHILD_IDX];

			return childObjectTypes;
		}

		/// <summary>
		/// Returns the property of the first matching parent-child row, or null when there is no
		/// relation table or no match.
		/// </summary>
		private string GetProperty(string parentObjectType, string childObjectType)
		{
			string property = null;
			if (m_ParentChild != null)
			{
				for (int i = 0, n = m_ParentChild.GetLength(0); i < n; i ++)
				{
					if (m_ParentChild[i][CHILD_IDX] == childObjectType && m_ParentChild[i][PARENT_IDX] == parentObjectType)
					{
						property = m_ParentChild[i][PROPERTY_IDX];
						break;
					}
				}
			}
			return property;
		}

		/// <summary>
		/// Reads every parent, child and property triple for the current DatabaseVersion. sObjDep
		/// links a parent type to a child property whose owning type is the child type.
		/// </summary>
		private void GetFullParentChildRelation()
		{
			if (m_ParentChild == null || (m_ParentChild != null && m_bReducedRC == true) )
			{
				string sSQL = "SELECT po.Name as Parent, co.Name as Child, cp.Name as Property "
					+ "FROM sObjType po #NOLOCKHINT#, sObjDep #NOLOCKHINT#, sObjProp cp #NOLOCKHINT#, sObjType co #NOLOCKHINT#, sVersion #NOLOCKHINT#, sVerObjType #NOLOCKHINT# "
					+ "WHERE (po.IDObjType = sObjDep.IDObjTypeParent) "
					+ "AND   (sObjDep.IDObjPropChild = cp.IDObjProp) "
					+ "AND   (cp.IDObjType = co.IDObjType) "
					+ "AND   (sVersion.IDVersion=sVerObjType.IDVersion) "
					+ "AND   (sVerObjType.IDObjType=co.IDObjType) "
					+ "AND   (sVersion.Name='" + DWCoreDefinition.DatabaseVersion + "') ";
				DatabaseConnections connections = ((DWCoreDataObjectBase)m_data).Connections;
				using (DataTable dt = connections.Execute(sSQL))
				{
					m_ParentChild = new String[dt.Rows.Count][];
					for (int i = 0; i < dt.Rows.Count; i ++)
					{
						m_ParentChild[i] = new String[3];
						m_ParentChild[i][PARENT_IDX] = (string) dt.Rows[i][0];
						m_ParentChild[i][CHILD_IDX] = (string) dt.Rows[i][1];
						m_ParentChild[i][PROPERTY_IDX] = (string) dt.Rows[i][2];
					}
				}
				// A full relation set is now held, so later full-view requests need no new query.
				m_bReducedRC = false;
			}
		}

		/// <summary>
		/// Queries a reduced relation set, holding the rows where the parent is objectType or the
		/// child is one of the listed types, only when no relation table exists after the first
		/// check. A reduced set held for another type is first replaced by the full set.
		/// </summary>
		private void GetPartialParentChildRelation(string objectType, ref IDWCoreFastLoadChild[] childTypes)
		{
			if ((m_ParentChild != null && m_bReducedRC == true) || (m_sReducedObjectTypes != objectType && m_sReducedObjectTypes.Length > 0))
				GetFullParentChildRelation();
			if (m_ParentChild == null)
			{
				StringBuilder in_IDs = new StringBuilder();
				for (int i = 0; i < childTypes.Length; i ++)
				{
					if (i > 0)
						in_IDs.Append(",");
					in_IDs.Append("'");
					// Null entries become empty literals, and names are escaped before being
					// placed in the IN list.
					in_IDs.Append(childTypes[i] != null ? EscapeSqlLiteral(childTypes[i].ObjectType) : string.Empty);
					in_IDs.Append("'");
				}
				string allParents = in_IDs.ToString();

				string sSQL = "SELECT po.Name as Parent, co.Name as Child, cp.Name as Property "
					+ "FROM sObjType po #NOLOCKHINT#, sObjDep #NOLOCKHINT#, sObjProp cp #NOLOCKHINT#, sObjType co #NOLOCKHINT#, sVersion #NOLOCKHINT#, sVerObjType #NOLOCKHINT# "
					+ "WHERE(po.IDObjType = sObjDep.IDObjTypeParent) "
					+ "AND (sObjDep.IDObjPropChild = cp.IDObjProp) "
					+ "AND (cp.IDObjType = co.IDObjType) "
					+ "AND (sVersion.IDVersion=sVerObjType.IDVersion) "
					+ "AND (sVerObjType.IDObjType=co.IDObjType) "
					+ "AND (sVersion.Name='" + DWCoreDefinition.DatabaseVersion + "') "
					+ "AND ((po.Name = '" + EscapeSqlLiteral(objectType) + "') "
					+ " OR (co.Name in (" + allParents + ")))";
				DatabaseConnections connections = ((DWCoreDataObjectBase)m_data).Connections;
				using (DataTable dt = connections.Execute(sSQL))
				{
					m_ParentChild = new String[dt.Rows.Count][];
					for (int i = 0; i < dt.Rows.Count; i ++)
					{
						m_ParentChild[i] = new String[3];
						m_ParentChild[i][PARENT_IDX] = (string) dt.Rows[i][0];
						m_ParentChild[i][CHILD_IDX] = (string) dt.Rows[i][1];
						m_ParentChild[i][PROPERTY_IDX] = (string) dt.Rows[i][2];
					}
				}
			
				// m_bReducedRC and m_sReducedObjectTypes record that only this type's subset is
				// held, so later calls know when to switch to the full set.
				m_bReducedRC = true;
				m_sReducedObjectTypes = objectType;
			}
		}

		/// <summary>
		/// Doubles single quotes for SQL string literals, for example a'b becomes a''b. Null stays
		/// null.
		/// </summary>
		private static string EscapeSqlLiteral(string value)
		{
			if (value == null)
				return null;
			return value.Replace("'", "''");
		}

		/// <summary>
		/// Switches off the result cache, drops the relations, disposes and clears every stored
		/// table and cached result, clears the directives, and disposes the blanco cache.
		/// m_fastLoadIsActive is left unchanged.
		/// </summary>
		private void Close()
		{
			m_bCacheSql = false;

			m_ParentChild = null;

			for (int i = 0; i < m_tableList.Count; i ++)
			{
				// The empty using block only disposes each stored table.
				using ((DataTable) m_tableList.GetByIndex(i))
				{
				}
			}
			m_tableList.Clear();
			for (int i = 0; i < m_tableDeletedList.Count; i ++)
			{
				using ((DataTable) m_tableDeletedList.GetByIndex(i))
				{
				}
			}
			m_tableDeletedList.Clear();
			for (int i = 0; i < m_SqlList.Count; i ++)
			{
				using ((DataTable) m_SqlList.GetByIndex(i))
				{
				}
			}
			m_SqlList.Clear();
			for (int i = 0; i < m_SqlDeletedList.Count; i ++)
			{
				using ((DataTable) m_SqlDeletedList.GetByIndex(i))
				{
				}
			}
			m_SqlDeletedList.Clear();
			m_directivesList.Clear();
			if (m_BlancoTableCache != null)
				m_BlancoTableCache.Dispose();
		}


		#region IDisposable Members

		public void Dispose()
		{
			Dispose(true);
			// Take this object off the finalization queue and prevent finalization code for this object from executing a second time.
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// The disposed flag lets Close run at most once. With disposing false, nothing is
		/// released, but the object is still marked as disposed.
		/// </summary>
		private void Dispose(bool disposing)
		{
			if ( !this.disposed ) 
			{
				// If disposing equals true, dispose all managed and unmanaged resources.
				if (disposing)
				{
					// Dispose managed resources.
					this.Close();
				}
			}
			this.disposed = true;        
		}

		#endregion

		#region ChildDef class implementation

		/// <summary>
		/// A child type name plus an optional extra filter that LoadReferencedChildren ANDs onto
		/// the parent-id clause.
		/// </summary>
		private class ChildDef : IDWCoreFastLoadChild
		{
			string m_objectType = string.Empty;
			string m_whereClause = string.Empty;

			protected internal ChildDef() {}
			protected internal ChildDef(string objectType, string whereClause)
			{
				this.m_objectType = objectType;
				this.m_whereClause = whereClause;
			}

			#region IDWCoreFastLoadChild implementation
			public string ObjectType
			{
				get { return m_objectType; }
				set { m_objectType = value; }
			}

			public string WhereClause
			{
				get { return m_whereClause; }
				set { m_whereClause = value; }
			}
			#endregion
		}
		#endregion

		#region Directives class implementation

		/// <summary>
		/// Per-type load settings kept in m_directivesList: filter, lazy flag, primary-key column
		/// and child types. GetObjects and GetDeletedObjects compare requests against the filter
		/// and lazy flag.
		/// </summary>
		private class Directives : IDWCoreFastLoadDirectives
		{
			protected internal Directives() {}

			public Directives(string objectType, string whereClause, bool withLazyLoadingProperties, IDWCoreFastLoadChild[] childTypes)
			{
				this.m_objectType = objectType;
				this.m_whereClause = whereClause;
				this.m_withLazyLoadingProperties = withLazyLoadingProperties;

				// A null child list leaves the default empty array, so loops over ChildTypes never
				// see null.
				if (childTypes != null)
					this.m_childtypes = childTypes;
			}

			#region IDWCoreFastLoadDirectives implementation

			private string m_objectType = string.Empty;
			public string ObjectType
			{
				get { return m_objectType; }
				set { m_objectType = value; }
			}


			private string m_whereClause = string.Empty;
			public string WhereClause
			{
				get { return m_whereClause; }
				set { m_whereClause = value; }
			}


			private bool m_withLazyLoadingProperties = false;
			public bool WithLazyLoadingProperties
			{
				get { return m_withLazyLoadingProperties; }
				set { m_withLazyLoadingProperties = value; }
			}


			/// <summary>
			/// Empty until LoadPartial sets it to "ID". MergeTable and the id collection read rows
			/// by this column name.
			/// </summary>
			private string m_primarykey = string.Empty;
			public string Primarykey
			{
				get { return m_primarykey; }
				set { m_primarykey = value; }
			}


			private IDWCoreFastLoadChild[] m_childtypes = new IDWCoreFastLoadChild[0];
			public IDWCoreFastLoadChild[] ChildTypes
			{
				get { return m_childtypes; }
				set { m_childtypes = value; }
			}

			#endregion
		}
		#endregion


		/// <summary>
		/// A SortedList of DataTables organized by its property 
		/// Name containing all data which is already loaded.
		/// </summary>
		SortedList m_tableList = new System.Collections.SortedList();
		/// <summary>
		/// Checked-out rows per object type, filled under the same keys as m_tableList.
		/// </summary>
		SortedList m_tableDeletedList = new System.Collections.SortedList();

		/// <summary>
		/// The type for which the reduced relation set was loaded; empty until one has been loaded.
		/// </summary>
		string m_sReducedObjectTypes = string.Empty;
		/// <summary>
		/// Each row holds parent, child and property names at PARENT_IDX, CHILD_IDX and
		/// PROPERTY_IDX.
		/// </summary>
		string[][] m_ParentChild;
		const int PARENT_IDX = 0;
		const int CHILD_IDX = 1;
		const int PROPERTY_IDX = 2;
		/// <summary>
		/// True while m_ParentChild holds only a reduced subset from GetPartialParentChildRelation.
		/// </summary>
		bool m_bReducedRC = false;

		/// <summary>
		/// A bool showing, whether to use buffering
		/// </summary>
		bool m_bCacheSql = false;
		/// <summary>
		/// A SortedList of Datatables by their SQL-Command
		/// containing all data which is already loaded.
		/// </summary>
		SortedList m_SqlList = new System.Collections.SortedList();
		/// <summary>
		/// The result cache for GetDeletedObjects, kept apart from the GetObjects cache.
		/// </summary>
		SortedList m_SqlDeletedList = new System.Collections.SortedList();

		/// <summary>
		/// Schema-only native tables by name, reused by CopyNativeTable.
		/// </summary>
		BlancoTableCache m_BlancoTableCache = new BlancoTableCache();

		/// <summary>
		/// Directives per object type. A type's presence here is what makes GetObjects and
		/// GetDeletedObjects serve it from memory.
		/// </summary>
		SortedList m_directivesList = new System.Collections.SortedList();
		
		IDWCoreDataObject m_data = null;
		/// <summary>
		/// Set by Activate, and cleared around each database call made while loading.
		/// </summary>
		bool m_fastLoadIsActive = false;

		/// <summary>
		/// Current recursion depth within LoadRecursive.
		/// </summary>
		int m_levelCount = 0;
		/// <summary>
		/// True only while the all-children LoadChildren overload runs.
		/// </summary>
		bool m_getAllChildren = false;
		/// <summary>
		/// Types already expanded in all-children mode; cleared at the start of each such walk.
		/// </summary>
		SortedList m_visitedTypes = new System.Collections.SortedList();

		// Dispose this Object
		private bool disposed = false; 

		/// <summary>
		/// Ids per IN list. For example, 130 parent ids give blocks of 60, 60 and 10, which means
		/// three queries.
		/// </summary>
		private const int MAX_GUID_BLOCK = 60;

	}
}
