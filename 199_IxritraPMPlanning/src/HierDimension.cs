using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Text;

namespace Ixritra.PM.Planning
{
	/// <summary>
	/// Summary description for dimension hier.
	/// </summary>
	/// 
	internal class HierDimension : Dimension
	{
		#region Fields
		private Hashtable _memberCache = new Hashtable();
		
		private Hashtable _skipMembers = new Hashtable();

		#endregion

		#region Constructors

		/// <summary>
		/// Create a dimension object
		/// </summary>
		/// <param name="connection">connection to database.</param>
		/// <param name="dimId">dimension id.</param>
		/// <param name="dimType">dimension type.</param>
		/// <param name="dimName">dimension name.</param>
		/// <param name="dimShape">dimension shape.</param>
		/// <param name="dimTable">dimension table name.</param>
		/// <param name="dimColName">dimension column name.</param>
		/// <param name="schema">database schema.</param>
		public HierDimension(OleDbConnection connection, int dimId, string dimType, 
			string dimName, string dimShape, string dimTable, string dimColName, 
			string schema ) : base(connection, dimId, dimType,dimName, dimShape, 
			dimTable, dimColName, schema)
		{
			if(connection == null)
			{
				throw new ArgumentNullException("connection");
			}			

			// need to check if the connection is open
			if(string.Compare(connection.State.ToString(), "Close", true) == 0)
			{
				throw new ApplicationException("The connection to the database is not open");
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Load leaf descendant member ids and initailize dimension
		/// <para>When EL-Tree is used, Ixritra Dimension does not differentiate consolidated 
		/// members and leaf members. There is only one EL-Tree for a hierarchy. We will
		/// need to separate consolidated member and leaf members in this case.</para>
		/// </summary>
		/// <param name="memId">topmost parent member for which leaf members will be loaded.</param>
		public void LoadMemberInfo(int memId)
		{			
			// Leaf lists are cached per member, so a repeat call for a member already loaded skips
			// the database and goes straight to loading properties.
			if(!_memberCache.Contains(memId))
			{
				// a queue of ids for member that has not been processed
				Queue memberIdQueue = new Queue();

				StringBuilder query = new StringBuilder();
				query.Append(string.Format("select {0} from {1}.{2}_x_set ", 
					SET_ID, _schema, DimensionTable));
				query.Append(string.Format("where {0} = ?", MEM_ID));
				OleDbCommand  cmd = new OleDbCommand(query.ToString(), _connection);

				OleDbParameter paramForMem = cmd.Parameters.Add(MEM_ID, OleDbType.Integer);
				paramForMem.Value = memId;
				// ExecuteScalar returns null when no row matches and DBNull when the row's set id
				// is null; both mean the member has no hierarchy and are rejected below.
				object objHierarchy = cmd.ExecuteScalar();
				if(objHierarchy == null)
				{
					throw new ArgumentException("The member " + 
						memId.ToString() + "doesn't belong to any hierarchy in dimension " + DimensionName);
				}
				else if(objHierarchy == DBNull.Value)
				{
					throw new ArgumentException("The member " + 
						memId.ToString() + "doesn't belong to any hierarchy in dimension " + DimensionName);
				}

				// top most members in the hierarchy that will be processed second
				ArrayList topMostMems = new ArrayList();
				// Breadth-first walk: each call drains the whole queue in one query and enqueues
				// the consolidated children it finds, so the loop ends when a level adds no new
				// parents.
				memberIdQueue.Enqueue(memId);
				while(memberIdQueue.Count != 0)
				{
					// enqueue child id
					GetChildrenMemIds(memberIdQueue, topMostMems, Convert.ToInt32(objHierarchy));
				}

				// add members that have been processed to master
				ArrayList childrenIds = null;
				// Parents were recorded top-down, so walking the list backwards merges the deepest
				// parents first; a higher parent then picks up lists whose children were already
				// replaced by their leaves.
				if(topMostMems.Count != 0)
				{
					// start from the bottom, add all processed members into master of their parent
					for(int i = topMostMems.Count - 1; i >=0; i--)
					{
						childrenIds = (ArrayList)(_memberCache[topMostMems[i]]);

						// the child members may have been processed before since there is no order
						if(childrenIds == null)
						{							
							continue;
						}
						foreach(int childId in childrenIds)
						{
							// The children are queued apart from the list because Merge changes
							// childrenIds while the queue is being drained.
							memberIdQueue.Enqueue(childId);
						}
						while(memberIdQueue.Count > 0)
						{
							Merge((int)topMostMems[i], childrenIds, (int)memberIdQueue.Dequeue());
						}
					}
				}

				cmd.Dispose();
			}
			// get all member ids from _memberCache
			ArrayList memIdList = new ArrayList();
			memIdList.Add(memId);
			// A member with no consolidated children has no cache entry, so only the member itself
			// is passed on.
			if(GetLeafDescendants(memId) != null)
			{
				memIdList.AddRange(GetLeafDescendants(memId));
			}
			
			LoadMemberProperty(memIdList);
		}

		/// <summary>
		/// Gets a list of leaf memebers under current dimension
		/// </summary>
		/// <param name="memId">Member to look for.</param>
		/// <returns>ArrayList of leaf descendants.</returns>
		public ArrayList GetLeafDescendants(int memId)
		{
			return (ArrayList)_memberCache[memId];
		}

		/// <summary>
		/// A member is a leaf when no row in the tree table names it as parent; the id is put
		/// straight into the query text.
		/// </summary>
		public bool IsLeafMember(int memId)
		{
			StringBuilder query = new StringBuilder(50);
			query.Append(string.Format("SELECT COUNT(*) FROM {0}.{1}_tree ", 
				_schema, DimensionTable));
			query.Append(string.Format("where {0} = ", MEM_PID));
			query.Append(memId.ToString());
			OleDbCommand  cmd = new OleDbCommand(query.ToString(), _connection);	
			object count = cmd.ExecuteScalar();
			cmd.Dispose();

			if(Convert.ToInt32(count) == 0)
			{			
				return true;
			}
			return false;
		}
		#endregion

		#region Helper methods

		/// <summary>
		/// Gets child members ids.
		/// </summary>
		/// <param name="memberIdQueue">Member ids.</param>
		/// <param name="parentIds">Parent Id.</param>
		/// <param name="hierarchyId">Hierarchy Id</param>		
		private void GetChildrenMemIds(Queue memberIdQueue, ArrayList parentIds, int hierarchyId)
		{
			ArrayList newMemIds = new ArrayList();

			bool isOrganizational = false;
			// Only organization structure dimensions read elim_status and may route children into
			// the skip lists.
			if(string.Compare(DimensionType, "ORGANIZATIONSTRUCTURE", true) == 0)
			{
				isOrganizational = true;
			}

			// Members already in the cache were expanded earlier and are dropped, so a shared
			// subtree is queried once.
			while(memberIdQueue.Count != 0)
			{
				int memberId = (int)memberIdQueue.Dequeue();
				if(!_memberCache.Contains(memberId))
				{
					newMemIds.Add(memberId);
				}
			}
			
			if(newMemIds.Count != 0)
			{
				string tempTable = null;
				try
				{
					StringBuilder query = new StringBuilder(600);
					// From 250 ids up, the parent ids go into a temporary table instead of a
					// literal IN list to keep the query text short.
					if(newMemIds.Count >= 250)
					{	
						tempTable = CreateTempTable(_connection, newMemIds);

						// Rows are ordered by parent id so that each parent's children arrive
						// together; the reader below depends on this to start a new list only when
						// the parent id changes.
						query.Append("select dt.mem_pid, d.mem_id, d.mem_type, dt.mem_consolidate");
						if(isOrganizational)
						{
							query.Append(", d.elim_status");
						}
						query.Append(string.Format(" from {0}.{1} d, ", 
							_schema, DimensionTable));
						query.Append(string.Format("{0}.{1}_tree dt ", 
							_schema, DimensionTable));
						query.Append(string.Format("where d.{0} = dt.{1} and dt.{2} = {3}", 
							MEM_ID, MEM_ID, SET_ID, hierarchyId.ToString()));
						query.Append(string.Format(" and (dt.{0} in (select mem_id from {1}))", 
							MEM_PID, tempTable));			
						query.Append(string.Format(" order by dt.{0}", 
							MEM_PID));			
					}
					else
					{
						StringBuilder memberStr = new StringBuilder();
						foreach(int id in newMemIds)
						{
							if(memberStr.Length != 0)
							{
								memberStr.Append(",");
							}
							memberStr.Append(id.ToString());
						}

						query.Append("select dt.mem_pid, d.mem_id, d.mem_type, dt.mem_consolidate");
						if(isOrganizational)
						{
							query.Append(", d.elim_status");
						}
						query.Append(string.Format(" from {0}.{1} d, ", 
							_schema, DimensionTable));
						query.Append(string.Format("{0}.{1}_tree dt ", 
							_schema, DimensionTable));
						query.Append(string.Format("where d.{0} = dt.{1} and dt.{2} = {3}", 
							MEM_ID, MEM_ID, SET_ID, hierarchyId.ToString()));
						query.Append(string.Format(" and dt.{0} in ({1})", 
							MEM_PID, memberStr.ToString()));			
						query.Append(string.Format(" order by dt.{0}", 
							MEM_PID));			
					}

					OleDbCommand cmd = new OleDbCommand(query.ToString(), _connection);		
					Ixritra.PM.Diagnostics.TraceFormat.Verbose(string.Format("Get Children Members: {0}.", query.ToString()), "Query");
					
					OleDbDataReader dr = cmd.ExecuteReader();
					ArrayList childrenIds = null;				
					string consolidateStatus;
					string hierarchyStatus = null; // hierarchy status
					int parentId;
					// -1000 is a starting value that no real parent id matches, so the first row
					// always opens a new parent list.
					int oldParentId = -1000;
					bool belongToParentList = false;
					
					while(dr.Read())
					{		
						parentId = Convert.ToInt32(dr[MEM_PID]);
						int memId = Convert.ToInt32(dr[MEM_ID]);
						consolidateStatus = dr["mem_consolidate"].ToString();

						if(isOrganizational)
						{
							if(dr["elim_status"] != DBNull.Value)
							{
								hierarchyStatus = dr["elim_status"].ToString();
							}
							else
							{
								hierarchyStatus = "";
							}
						}


						// filter out all non-consolidated members
						if(string.Compare(consolidateStatus, "Y", true) == 0)
						{
							// if is an organizational dimension, need to treat
							// differently for valid elimination hierarchy
							if(isOrganizational)
							{
								// valid elimination hierarchy
								if((string.Compare(hierarchyStatus, "E", true) == 0) || 
									(string.Compare(hierarchyStatus, "O", true) == 0))
								{
									ArrayList list;
									if(_skipMembers.Contains(parentId))
									{
										list = (ArrayList)_skipMembers[parentId];
									}
									else
									{
										list = new ArrayList();
										_skipMembers.Add(parentId, list);
									}
									list.Add(memId);
							
									// Elimination members (status E or O) are kept only in the
									// skip list under their parent and are neither cached nor
									// expanded.
									continue;
								}
							}

							// if it is the same parent, just add to that list
							if(parentId != oldParentId)
							{
								belongToParentList = false;
								oldParentId = parentId;
								if(_memberCache.Contains(parentId))
								{
									// This parent member has been processed before,
									// do not add its children again
									belongToParentList = true;
								}
								else
								{
									//or the parent member has not been processed yet
									childrenIds = new ArrayList();
									_memberCache.Add(parentId, childrenIds);
								}
								// Every parent seen in this pass is recorded in order, and
								// LoadMemberInfo later merges them in reverse.
								parentIds.Add(parentId);
							}

							if(!belongToParentList)
							{
								childrenIds.Add(memId);
								// Only children of type C are expanded; any other child stays in
								// the list as a leaf.
								if((String.Compare((string)dr["mem_type"], "C", true) == 0) && !_memberCache.Contains(memId))
								{
									// enqueue memId if it is a consolidated element
									memberIdQueue.Enqueue(memId);
								}
							}
						
						}
					}

					dr.Close();
					cmd.Dispose();
				}
				catch(Exception)
				{
					throw;
				}
				finally
				{
					// The temporary table is truncated and dropped in finally so that it is
					// removed even when the query or the reader throws.
					if(tempTable != null)
					{
						string strCommand = "TRUNCATE TABLE " + tempTable;
                        OleDbCommand cmd = new OleDbCommand(strCommand, _connection);
                        cmd.ExecuteNonQuery();
                        cmd.Dispose();
 
						string strCommand1 = "DROP TABLE " + tempTable;
                        OleDbCommand cmd1 = new OleDbCommand(strCommand1, _connection);
                        cmd1.ExecuteNonQuery();
                        cmd1.Dispose();	
					}
				}
			}
		}

		/// <summary>
		/// Returns null when the member has no elimination children recorded under it.
		/// </summary>
		public ArrayList GetSkipMembers(int memId)
		{
			return (ArrayList)_skipMembers[memId];
		}

		/// <summary>
		/// Merge child list(s) into parent list
		/// </summary>
		/// <param name="sourceId">Parent id.</param>
		/// <param name="originalList">List of ids for members whose id is the parent id.</param>
		/// <param name="memId">Current member we are looking at.</param>
		private void Merge(int sourceId, ArrayList originalList, int memId)
		{
			// it is possible that this member has been processed before since there is no order		
			if(_memberCache.Contains(memId))
			{
				// A consolidated child in the list is replaced by its own leaf list, e.g. [5, 7]
				// with 7 holding [8, 9] becomes [5, 8, 9].
				ArrayList list = (ArrayList)(_memberCache[memId]);
				originalList.Remove(memId);
				originalList.AddRange(list);
			}

			// for skip members, only need to add the skip member list to its parent
			if(_skipMembers != null && _skipMembers.Count != 0)
			{
				if(_skipMembers.Contains(memId))
				{
					ArrayList sourceSkipMembers;
					if(_skipMembers.Contains(sourceId))
					{
						sourceSkipMembers = (ArrayList)_skipMembers[sourceId];
					}
					else
					{
						sourceSkipMembers = new ArrayList();
						_skipMembers.Add(sourceId, sourceSkipMembers);
					}
					// Skip lists are passed up one level per merge, so the top member gathers the
					// elimination members of the whole subtree.
					sourceSkipMembers.AddRange((ArrayList)_skipMembers[memId]);
				}
			}
		}
		
		#endregion
	}
}
