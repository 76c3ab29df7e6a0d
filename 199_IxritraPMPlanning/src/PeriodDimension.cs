/*
 * Loads period metadata when constructed: every periodicity set id, the set whose SET_ORDER is 1,
 * and a mem_id to col_name table. LoadMemberInfo walks each periodicity's tree breadth-first from
 * member 1 through getChildPeriods, storing parent-to-children lists per set in _setInfo, then
 * merge rewrites each list so intermediate ids are replaced by their children. GetLeafPeriods and
 * GetInBetweenSiblingPeriods read that cache, so they only return expanded lists after
 * LoadMemberInfo has run. The other lookups query the database on each call.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Collections;
using System.Text;

namespace Ixritra.PM.Planning
{
	/// <summary>
	/// Summary description for dimensionPeriod.
	/// </summary>
	internal class PeriodDimension : Dimension
	{
		#region Fields

		// cache all periodicity ids for each period
		private ArrayList setIds;

		/// <summary>
		/// One table, "memberInfo", keyed on mem_id so GetColumnName can use Rows.Find.
		/// </summary>
		private DataSet _memberInfo;
		
		// caching children information
		private Hashtable _setInfo;

		/// <summary>
		/// Set id of the periodicity whose SET_ORDER is 1; GetInBetweenSiblingPeriods uses it as
		/// the finest-grained level.
		/// </summary>
		private int _lowestLevelPeriodicityId;
		#endregion

		#region Constructors
		
		public PeriodDimension(OleDbConnection connection,
			int dimId, string dimType, 
			string dimName, string dimShape, 
			string dimTable, string dimColName, 
			string schema )
			: base(connection, dimId, dimType, dimName,dimShape, dimTable, dimColName, schema) 		{
			this._memberInfo = new DataSet();

			StringBuilder query = new StringBuilder(100);
			query.Append("select set_id from ");
			query.Append(_schema);
			query.Append(".period_set");
			OleDbCommand cmd = new OleDbCommand(query.ToString(), _connection);
			OleDbDataReader dr = cmd.ExecuteReader();
			this.setIds = new ArrayList();
			while(dr.Read())
			{
				setIds.Add(Convert.ToInt32(dr["set_id"]));
			}
			// The reader is closed before the same command object is reused for the scalar query
			// on this connection.
			dr.Close();

			query.Remove(0, query.Length);
			query.Append(string.Format("select {0} ", SET_ID));
			query.Append(string.Format("from {0}.period_set ", _schema));
			query.Append(string.Format("where {0} = 1", SET_ORDER));
			cmd.CommandText = query.ToString();
			object objLowestLevelID = cmd.ExecuteScalar();
			// ExecuteScalar gives null when no row matches and DBNull when the column is null;
			// both mean there is no lowest level, so construction fails.
			if(objLowestLevelID == null || objLowestLevelID == DBNull.Value)
			{
				throw new ApplicationException("Can not find the lowest level periodicity");
			}
			_lowestLevelPeriodicityId = Convert.ToInt32(objLowestLevelID);

			query.Remove(0, query.Length);
			query.Append("select mem_id, col_name from ");
			query.Append(_schema);
			query.Append(".Period");
			OleDbDataAdapter adpt = new OleDbDataAdapter(query.ToString(), _connection);
			adpt.Fill(_memberInfo, "memberInfo");
			DataColumn[] pk = new DataColumn[1];
			pk[0] = _memberInfo.Tables["memberInfo"].Columns["mem_id"];
			// Setting the key fails if Period holds duplicate mem_id values.
			_memberInfo.Tables["memberInfo"].PrimaryKey = pk;
			
			_setInfo = new Hashtable();

			cmd.Dispose();
		}

		public int LowestLevelPeriodicityId
		{
			get{ return _lowestLevelPeriodicityId;}
		}
		#endregion

		#region Member Methods
		
		/// <summary>
		/// Get all leaf member information
		/// </summary>
		public void LoadMemberInfo()
		{
			Queue memberInfoQueue = new Queue();

			foreach(int setId in this.setIds)
			{
				// Sets already in _setInfo are skipped, so a second call does no work for them.
				if(!_setInfo.ContainsKey(setId)) 
				{					
					// Member 1 is used as the root of every periodicity's tree.
					memberInfoQueue.Enqueue(1);
					while(memberInfoQueue.Count != 0)
					{
						// Each call drains the queue and refills it with the next level's
						// expandable children, so this loop runs once per tree level.
						getChildPeriods(memberInfoQueue, setId);					
					}

					// add members that have been processed to master
					Hashtable parentHashtable = (Hashtable)_setInfo[setId];
					// Null when the root had no children in this set.
					if(parentHashtable != null)
					{
						// Unlike the hierarchy dimension, parents are merged in hashtable key
						// order; ids added by a merge are queued too, so every intermediate id
						// is expanded down to leaves.
						foreach(int parentId in parentHashtable.Keys)
						{
							ArrayList childrenIds = (ArrayList)(parentHashtable[parentId]);
							foreach(int childId in childrenIds)
							{
								memberInfoQueue.Enqueue(childId);
							}
							while(memberInfoQueue.Count > 0)
							{
								int queuedId = (int)memberInfoQueue.Dequeue();
								// Example: with {1:[10,11], 10:[100,101]}, processing parent 1
								// queues 10 and 11; dequeuing 10 queues 100 and 101 and merge
								// turns the list into [11,100,101]; 11, 100 and 101 have no
								// entries and leave it unchanged.
								if(parentHashtable.ContainsKey(queuedId))
								{
									foreach(int grandChildId in (ArrayList)parentHashtable[queuedId])
									{
										memberInfoQueue.Enqueue(grandChildId);
									}
								}
								merge(childrenIds, queuedId, setId);
							}
						}
					}
				}
			}	
		}

		/// <summary>
		/// Get column name from period information.
		/// </summary>
		/// <param name="periodList">List of period ids.</param>
		/// <returns> List of column names.</returns>
		public ArrayList GetColumnName(ArrayList periodList)
		{
			DataRow row;
			ArrayList returnList = new ArrayList();
			foreach(int periodId in periodList)
			{
				// One unknown id throws and discards the ids already resolved.
				row = _memberInfo.Tables["memberInfo"].Rows.Find(periodId);
				if(row != null)
				{
					returnList.Add(row["col_name"].ToString());
				}
				else
				{
					throw new ApplicationException("Period id " + periodId.ToString() + "doesn't exist");
				}
			}
			
			return returnList;
		}

		/// <summary>
		/// Get column name from period information
		/// </summary>
		/// <param name="periodId">int period id.</param>
		/// <returns>string column name.</returns>
		public string GetColumnName(int periodId)
		{
			DataRow row = _memberInfo.Tables["memberInfo"].Rows.Find(periodId);
			if(row != null)
			{
				return row["col_name"].ToString();				
			}
			else
			{
				throw new ApplicationException("Period id " + periodId.ToString() + "doesn't exist");
			}
		}
		
		/// <summary>
		/// Get lowest level leaf periods
		/// </summary>
		/// <param name="periodId">Period id.</param>
		/// <param name="periodicityId">Member's periodicity.</param>
		/// <returns>All leaf periods.</returns>
		public ArrayList GetLeafPeriods(int periodId, int periodicityId)
		{
			// The cached list itself is returned, not a copy, so callers that change it change the
			// cache.
			ArrayList periodList = null;
			if(_setInfo.ContainsKey(periodicityId) &&
				((Hashtable)(_setInfo[periodicityId])).ContainsKey(periodId))
			{
				periodList = (ArrayList)((Hashtable)(_setInfo[periodicityId]))[periodId];
			}
			
			// With no cached entry (a leaf, or LoadMemberInfo not yet run) the period stands for
			// itself.
			if(periodList == null)
			{
				periodList = new ArrayList();
				periodList.Add(periodId);
			}
			
			return periodList;
		}
		
		/// <summary>
		/// Get periodicity id
		/// </summary>
		/// <param name="periodId">Period id.</param>
		/// <returns>Periodicity id.</returns>
		public int GetPeriodicityId(int periodId)
		{
			StringBuilder query = new StringBuilder();
			// Only rows with a null MEM_TYPE are matched; when none exists ExecuteScalar returns
			// null and Convert.ToInt32 turns it into 0.
			query.Append(string.Format("SELECT SET_ID FROM {0}.PERIOD_X_SET " +
				"WHERE MEM_ID = {1} and MEM_TYPE IS NULL", _schema, periodId.ToString()));
			
			OleDbCommand cmd = new OleDbCommand(query.ToString(), _connection);
			object id = cmd.ExecuteScalar();
			cmd.Dispose();

			return Convert.ToInt32(id);
		}

		public bool IsLeafPeriod(int periodId)
		{
			// A period with no rows naming it as mem_pid in the dimension table counts as a leaf.
			StringBuilder query = new StringBuilder(50);
			query.Append("SELECT COUNT(*) FROM ");
			query.Append(_schema);
			query.Append(".");
			query.Append(DimensionTable);
			query.Append(" where mem_pid = ");
			query.Append(periodId.ToString());
			OleDbCommand  cmd = new OleDbCommand(query.ToString(), _connection);	
			object count = cmd.ExecuteScalar();
			cmd.Dispose();

			if(Convert.ToInt32(count) == 0)
			{			
				return true;
			}
			return false;
		}

		public bool BelongToPeriodicity(int periodId, int periodicityId)
		{
			StringBuilder query = new StringBuilder();
			query.Append("select mem_id ");
			query.Append(string.Format("from {0}.period_x_set ", _schema));
			query.Append(string.Format(" where {0} = {1} and {2} = {3}", 
				SET_ID, periodicityId.ToString(), MEM_ID, periodId.ToString()));
			OleDbCommand  cmd = new OleDbCommand(query.ToString(), _connection);	
			object returnId = cmd.ExecuteScalar();
			cmd.Dispose();

			// True only when a period_x_set row exists for exactly this period and periodicity.
			if(returnId != null && returnId != DBNull.Value)
			{
				if(Convert.ToInt32(returnId) == periodId)
				{
					return true;
				}
			}

			return false;
		}

		#endregion


		/// <summary>
		/// Helper method for storing child period information into _setInfo
		/// </summary>
		/// <param name="q">Queue of parent period ids; child periods that have children are enqueued.</param>
		/// <param name="setId">Periodicity id.</param>
		private void getChildPeriods(Queue q, int setId)
		{
			Hashtable parentHashtable;	
			ArrayList children = null;

			StringBuilder query = new StringBuilder(200);
			query.Append("select p.mem_id, pxs.mem_type, p.mem_pid from ");
			query.Append(string.Format("{0}.period p, {1}.period_x_set pxs ", _schema, _schema));
			query.Append(string.Format("where p.mem_id = pxs.mem_id and pxs.set_id = {0} ", 
				setId.ToString()));

			StringBuilder parentStr = new StringBuilder(100);
			// All queued parents are fetched in one query, so the queue is emptied here before
			// children are added back to it.
			while(q.Count > 0)
			{
				if(parentStr.Length != 0)
				{
					parentStr.Append(", ");
				}
				parentStr.Append(((int)q.Dequeue()).ToString());
			}
			query.Append(" and p.mem_pid in (");			
			query.Append(parentStr.ToString());
			query.Append(")");
			// Rows are ordered by mem_order, not by parent, so one parent's children can arrive in
			// separate runs; the lookup below reuses the list already stored instead of adding a
			// duplicate key.
			query.Append(" order by p.mem_order");
			OleDbCommand cmd = new OleDbCommand(query.ToString(), _connection);
			Ixritra.PM.Diagnostics.TraceFormat.Verbose(string.Format("Get Children Members: {0}.", query.ToString()), "Query");
			OleDbDataReader dr = cmd.ExecuteReader();	

			int memId;
			int parentId;
			// Sentinel that differs from the first row's parent, so the first row always selects a
			// children list.
			int oldParentId = -100;

			while(dr.Read())
			{			
				memId = Convert.ToInt32(dr["mem_id"]);
				parentId = Convert.ToInt32(dr["mem_pid"]);

				// DBNull.ToString() gives an empty string, so only children with a mem_type value
				// are queued for expansion on the next level.
				if(dr["mem_type"].ToString() != "")
				{
					q.Enqueue(memId);					
				}

				if(parentId != oldParentId)
				{
					oldParentId = parentId;
					if(_setInfo.Contains(setId) && 
						((Hashtable)_setInfo[setId]).Contains(parentId))
					{                       
						children = (ArrayList)((Hashtable)(_setInfo[setId]))[parentId];
					}
					else
					{
						children = new ArrayList();
						if(!_setInfo.Contains(setId))
						{
							parentHashtable = new Hashtable();
							_setInfo.Add(setId, parentHashtable);
						}
						else
						{
							parentHashtable = (Hashtable)_setInfo[setId];
						}
						parentHashtable.Add(parentId, children);
					}
				}
						   
				children.Add(memId);
			}

			dr.Close();
			cmd.Dispose();
		}

		/// <summary>
		/// Replaces the first occurrence of memId in originalList with memId's cached children; ids
		/// without an entry stay as they are.
		/// </summary>
		private void merge(ArrayList originalList, int memId, int setId)
		{
			// it is possible that this member has been processed before 
			// since there is no order
			if(((Hashtable)_setInfo[setId]).ContainsKey(memId))
			{
				ArrayList tempList = (ArrayList)((Hashtable)_setInfo[setId])[memId];
				originalList.Remove(memId);
				originalList.AddRange(tempList);
			}
		}

		/// <summary>
		/// Returns the lowest-level leaves of member 1, in cached order, from startPeriodId through
		/// endPeriodId inclusive; a start of -100 means from the first leaf. Example: leaves
		/// [5,6,7,8], start 6, end 7 gives [6,7]; an end that never appears runs to the last leaf,
		/// and a start that never appears gives an empty list.
		/// </summary>
		public ArrayList GetInBetweenSiblingPeriods(int startPeriodId, int endPeriodId)
		{
			ArrayList returnlist;
			ArrayList allLowestPeriodIds;

			returnlist = new ArrayList();

			// Before LoadMemberInfo this is just [1], since no entry is cached yet.
			allLowestPeriodIds = this.GetLeafPeriods(1, _lowestLevelPeriodicityId);

			bool startLogic = false;

			if(startPeriodId == -100)
			{
				startLogic = true;
			}

			foreach(int i in allLowestPeriodIds)
			{
				if(startPeriodId == i)
					startLogic = true;

				if(startLogic)
					returnlist.Add(i);
				if(endPeriodId == i)
					startLogic = false;
				
			}


			return returnlist;
		}
	}
}
