/*
 * Walks formula references between schedule lines in the database through OLE DB and caches how
 * each total line breaks down into the lines it adds up. LoadMemberInfo drives the work for a line
 * of formula type T. It reads references one level at a time through getDirectReferenceLine, which
 * fills the member, skip and ending balance caches. merge then flattens each total line, children
 * before parents. GetSourceLines, GetSkipLines and GetEndingBalance later read these caches, and
 * LoadLinePeriodicitiesInfo groups the loaded lines by periodicity.
 */
using System;
using System.Data.OleDb;
using Ixritra.PM.Diagnostics;
using System.Collections;
using System.Text;
namespace Ixritra.PM.Planning
{
	internal class ScheduleDimension : Dimension
	{
		/// <summary>
		/// Maps a parent line id to the lines it references, leaving out X, Q, I, O and B
		/// references; after merging, nested total lines are replaced by their own sources.
		/// </summary>
		private Hashtable _memberCache;
		/// <summary>
		/// Maps a periodicity id to the member ids that have it; each LoadLinePeriodicitiesInfo
		/// call rebuilds it.
		/// </summary>
		private Hashtable _periodicityCache;
		/// <summary>
		/// Maps a line id to referenced lines that themselves reference an O or B line; merging
		/// leaves these unexpanded, and GetSourceLines expands them on demand.
		/// </summary>
		private Hashtable _lineEndingBalanceCache;
		private Hashtable _skipLineIdCache;

		public Hashtable PeriodicityCache{
			get{return _periodicityCache;}
		}

		public ScheduleDimension(OleDbConnection connection, int dimId, string dimType, string dimName, string dimShape, string dimTable, string dimColName, string schema)
			:base(connection, dimId, dimType, dimName, dimShape, dimTable, dimColName, schema)
		{
			_connection = connection;
			_memberCache = new Hashtable();
			_periodicityCache = new Hashtable();
			_lineEndingBalanceCache = new Hashtable();
			_skipLineIdCache = new Hashtable();
		}

		public bool IsBalanceSheetLine(int lineId)
		{
			// The formula type sits at position 2 of the property list loaded for the line, and
			// any type starting with B, in any case, counts as balance sheet. A line with no
			// loaded properties throws rather than returning false.
			if(_memberProperties.Contains(lineId))
			{
				ArrayList ary = (ArrayList)_memberProperties[lineId];
				string sFormType = ((string)ary[2]).ToUpper();
				if(sFormType.StartsWith("B"))
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			else
			{
				throw new ArgumentOutOfRangeException("lineId", lineId, "Can not find the formula type for the line.");
			}
		}

		public bool IsDownFootLine(int lineId)
		{
			StringBuilder sb = new StringBuilder(100);
			sb.Append("select formula_type from ");
			sb.Append(_schema);
			sb.Append(".");
			sb.Append(this.DimensionTable);
			sb.Append(" where mem_id = ?");
			
			OleDbCommand command = new OleDbCommand(sb.ToString(), _connection);
			OleDbParameter param = command.Parameters.Add("mem_id", OleDbType.Integer);
			param.Value = lineId;
			
			// ExecuteScalar returns null when no row matches, which is reported as an unknown
			// line; only a type of T, ignoring case, is a down foot line.
			object returnValue = command.ExecuteScalar();
			command.Dispose();

			if(returnValue != null)
			{
				if( String.Compare(returnValue.ToString(),"T", true) == 0)
					return true;
				else
					return false;
			}
			else
				throw new ArgumentOutOfRangeException("lineId", lineId, "Can not find the formula type for the line.");
		}

		public bool IsEndingBalanceLine(int lineId)
		{
			StringBuilder sb = new StringBuilder(100);
			sb.Append("select count(*) from ");
			sb.Append(_schema);
			sb.Append(".formula_refs f, ");
			sb.Append(_schema);
			sb.Append(".");
			sb.Append(this.DimensionTable);
			sb.Append(" l where f.mem_id =");
			sb.Append(lineId.ToString());
			sb.Append(" and f.line_id = l.mem_id and (l.formula_type = 'O' or l.formula_type = 'B')");
			OleDbCommand command = new OleDbCommand(sb.ToString(), this._connection);
			object val = command.ExecuteScalar();
			command.Dispose();

			// The count covers the line's references whose target has type O or B; any nonzero
			// count makes it an ending balance line.
			if (val != System.DBNull.Value && Convert.ToInt32(val) != 0)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		public void LoadMemberInfo(int lineId)
		{
			ArrayList lineIds = new ArrayList();
			// Expansion runs once per line: a line already in the member cache, or one not of type
			// T, goes straight to loading data for what is cached.
			if(IsDownFootLine(lineId) && !_memberCache.Contains(lineId))
			{
				ArrayList downfootLines = new ArrayList();
				ArrayList allDownLines = new ArrayList();
				allDownLines.Add(lineId);
				Queue q = new Queue();
				q.Enqueue(lineId);
				// begin is true only for the first level, so the root line is never checked for O
				// or B references. Each call drains the queue and refills it with the next level
				// of T lines.
				bool begin = true;
				while(q.Count > 0)
				{
					getDirectReferenceLine(q, allDownLines, begin, downfootLines);
					begin = false;
				}
				// Lines are merged so that each total line comes after the total lines it
				// references. Each child's cached sources are then already expanded when its
				// parent absorbs them.
				ArrayList mergeOrder = new ArrayList();
				addInMergeOrder(lineId, allDownLines, mergeOrder, new Hashtable());
				for(int i = 0; i < mergeOrder.Count; i++)
				{
					// The list's ids are queued before merging, so merge can rewrite the list
					// freely. If 10 lists [20, 30] and 30 was already flattened to [40, 50], 10
					// becomes [20, 40, 50].
					ArrayList memId = (ArrayList)_memberCache[mergeOrder[i]];
					if(memId != null)
					{
						foreach(int id in memId)
						{
							q.Enqueue(id);
						}
						while(q.Count > 0)
						{
							merge((int)mergeOrder[i], memId, (int)q.Dequeue(), downfootLines);
						}
					}
				}
			}
			// The loaded set is the root line plus its sources with ending balance lines expanded,
			// and it gets both property and periodicity data.
			lineIds.Add(lineId);
			if(GetSourceLines(lineId, true) != null)
			{
				lineIds.AddRange(GetSourceLines(lineId, true));
			}

			this.LoadMemberProperty(lineIds);
			this.LoadLinePeriodicitiesInfo(lineIds);
		}

		/// <summary>
		/// Post-order walk limited to allDownLines, with visited stopping repeats and cycles. If 10
		/// lists [20, 30] and 20 lists [30], the order is 30, 20, 10.
		/// </summary>
		private void addInMergeOrder(int lineId, ArrayList allDownLines, ArrayList order, Hashtable visited)
		{
			if(visited.Contains(lineId))
			{
				return;
			}
			visited.Add(lineId, null);
			ArrayList sources = (ArrayList)_memberCache[lineId];
			if(sources != null)
			{
				foreach(int id in sources)
				{
					if(allDownLines.Contains(id))
					{
						addInMergeOrder(id, allDownLines, order, visited);
					}
				}
			}
			order.Add(lineId);
		}

		public ArrayList GetSourceLines(int lineId, bool withEndingBalanceLine)
		{
			ArrayList retVal = new ArrayList();
			ArrayList balanceSheetLineIds = null;
			// The ending balance entry decides which sources are dropped or expanded. A new list
			// is always returned, empty when nothing is cached, so callers may change it.
			if(_lineEndingBalanceCache != null && _lineEndingBalanceCache.Contains(lineId))
			{
				balanceSheetLineIds = (ArrayList)_lineEndingBalanceCache[lineId];
			}
			if(!withEndingBalanceLine)
			{
				// Example: sources [20, 30, 40] with ending balance entry [30] give [20, 40].
				if(_memberCache.Contains(lineId))
				{
					retVal.AddRange((ArrayList)_memberCache[lineId]);
				}

				if(balanceSheetLineIds != null && balanceSheetLineIds.Count != 0)
				{
					foreach(int id in balanceSheetLineIds)
					{
						if(retVal.Contains(id))
						{
							retVal.Remove(id);
						}
					}
				}

			}
			else
			{
				if(_lineEndingBalanceCache.Contains(lineId))
				{
					balanceSheetLineIds = (ArrayList)_lineEndingBalanceCache[lineId];
				}
				if(_memberCache.Contains(lineId))
				{
					retVal.AddRange((ArrayList)_memberCache[lineId]);
				}
				// Ending balance lines are replaced by their own sources, following nested ones
				// through the queue.
				if(balanceSheetLineIds != null && balanceSheetLineIds.Count != 0)
				{
					Queue q = new Queue();
					foreach(int id in balanceSheetLineIds)
					{
						q.Enqueue(id);
					}
					while(q.Count != 0)
					{
						mergeEndingBalanceLine(q, retVal);
					}
				}
			}
			return retVal;
		}

		public ArrayList GetSkipLines(int lineId)
		{
			ArrayList skipLineIds = (ArrayList)_skipLineIdCache[lineId];
			return skipLineIds;
		}

		public ArrayList GetEndingBalance(int lineId)
		{
			if(_lineEndingBalanceCache.Contains(lineId))
			{
				return (ArrayList)_lineEndingBalanceCache[lineId];
			}
			
			return null;
		}

		/// <summary>
		/// Returns the line_id of the first referenced O or B line, or -1 when ExecuteScalar finds
		/// no row.
		/// </summary>
		public int GetOBLine(int lineId)
		{
			string strQuery = "select f.line_id from ";
			strQuery += _schema + ".formula_refs f, ";
			strQuery += _schema + ".";
			strQuery += this.DimensionTable;
			strQuery += " l where f.mem_id =";
			strQuery += lineId.ToString() + " and f.line_id = l.mem_id and (l.formula_type = 'O' or l.formula_type = 'B')";
			OleDbCommand command = new OleDbCommand(strQuery, this._connection);
			TraceFormat.Verbose(string.Format("Get the Openning or Beginning Balance Line for line {0}: {1}", lineId.ToString(), strQuery.ToString()), "Query");
			object val = command.ExecuteScalar();
			command.Dispose();

			if (val == null)
				return -1;

			return Convert.ToInt32(val);
			
		}

		/// <summary>
		/// Drains the whole queue into comma separated id lists of at most 250, joined with or, so
		/// one query covers a whole level. For example, 600 ids become lists of 250, 250 and 100.
		/// </summary>
		private void getDirectReferenceLine(Queue q, ArrayList downfootLines, bool startPoint, ArrayList endingBalanceLines)
		{
			StringBuilder sbQuery = new StringBuilder();
			StringBuilder sbWhere = new StringBuilder();
			ArrayList lineSegment = new ArrayList();
			OleDbCommand command = new OleDbCommand();
			command.Connection = this._connection;
			OleDbDataReader reader;
			int parentLineId;
			int count = 0;
			while(q.Count > 0)
			{
				parentLineId = (int)q.Dequeue();
				if(count > 0)
				{
					sbWhere.Append(", ");
				}
				sbWhere.Append(parentLineId.ToString());
				count++;
				if(count >= 250)
				{
					lineSegment.Add(sbWhere.ToString());
					count = 0;
					sbWhere = new StringBuilder();
				}
			}
			if(sbWhere.Length != 0)
			{
				lineSegment.Add(sbWhere);
			}
			int i;
			// On later levels, parents with an O or B reference are appended to
			// endingBalanceLines, which LoadMemberInfo passes as its downfootLines list.
			if(!startPoint)
			{
				sbQuery.Append("select distinct f.mem_id from ");
				sbQuery.Append(_schema);
				sbQuery.Append(".formula_refs f, ");
				sbQuery.Append(_schema);
				sbQuery.Append(".");
				sbQuery.Append(this.DimensionTable);
				sbQuery.Append(" l where (");
				for(i = 0; i < lineSegment.Count; i++)
				{
					if(i != 0)
					{
						sbQuery.Append(" or ");
					}
					sbQuery.Append(string.Format("(f.mem_id in ({0}))", lineSegment[i].ToString()));
				}
				sbQuery.Append(") and f.line_id = l.mem_id and (l.formula_type = 'O' or l.formula_type = 'B')");
				command.CommandText = sbQuery.ToString();
				TraceFormat.Verbose(string.Format("Get Source Line: {0}", sbQuery.ToString()), "Query");
				reader = command.ExecuteReader();
				while (reader.Read())
				{
					endingBalanceLines.Add(Convert.ToInt32(reader["mem_id"]));
				}
				reader.Close();
			}

			sbQuery.Remove(0, sbQuery.Length);
			sbQuery.Append("select f.mem_id, f.line_id, l.formula_type from ");
			sbQuery.Append(_schema);
			sbQuery.Append(".formula_refs f, ");
			sbQuery.Append(_schema);
			sbQuery.Append(".");
			sbQuery.Append(this.DimensionTable);
			sbQuery.Append(" l where (");
			for(i = 0; i < lineSegment.Count; i++)
			{
				if(i != 0)
				{
					sbQuery.Append(" or ");
				}
				sbQuery.Append(string.Format("(f.mem_id in ({0}))", lineSegment[i].ToString()));
			}
			// Rows are sorted by parent so each parent's references arrive together and its list
			// is created once.
			sbQuery.Append(") and f.line_id = l.mem_id order by f.mem_id");
			command.CommandText = sbQuery.ToString();
			TraceFormat.Verbose(string.Format("Get Source Line: {0}", sbQuery.ToString()), "Query");
			reader = command.ExecuteReader();
			int cId;
			int pId;
			int lastParentId = -1000;
			string formuType;
			bool discard;
			ArrayList sourceLines = null;
			while (reader.Read())
			{
				discard = false;
				cId = Convert.ToInt32(reader["line_id"]);
				pId = Convert.ToInt32(reader["mem_id"]);
				formuType = (string)reader["formula_type"];
				if(String.Compare(formuType, "X", true) == 0 || String.Compare(formuType, "Q", true) == 0 || String.Compare(formuType, "I", true) == 0)
				{
					ArrayList skipLineIds;
					if(_skipLineIdCache.Contains(pId))
					{
						skipLineIds = (ArrayList)_skipLineIdCache[pId];
					}
					else
					{
						skipLineIds = new ArrayList();
						_skipLineIdCache.Add(pId, skipLineIds);
					}
					skipLineIds.Add(cId);
				}
				else if(String.Compare(formuType, "B", true) != 0 && String.Compare(formuType, "O", true) != 0)
				{
					// A parent already in the member cache was expanded by an earlier load, so its
					// references are not added again.
					if(pId != lastParentId)
					{
						lastParentId = pId;
						if(_memberCache.Contains(pId))
						{
							discard = true;
						}
						else
						{
							sourceLines = new ArrayList();
							_memberCache.Add(pId, sourceLines);
						}
					}
					if(!discard)
					{
						sourceLines.Add(cId);
						// New T children join downfootLines and the queue, so the caller's loop
						// reads their references on the next level. Checking the list and the
						// cache keeps each line from being read twice.
						if(String.Compare(formuType, "T", true) == 0 && !downfootLines.Contains(cId) && !_memberCache.Contains(cId))
						{
							downfootLines.Add(cId);
							if(!q.Contains(cId))
							{
								q.Enqueue(cId);
							}
						}
					}
				}
			}
			reader.Close();
			command.Dispose();
		}

		/// <summary>
		/// Folds reference memId into parent sourceId. A cached total line that is not an ending
		/// balance line is replaced by its sources. An ending balance line stays in the list and is
		/// recorded once under the parent. The child's skip lines are appended to the parent's.
		/// </summary>
		private void merge(int sourceId, ArrayList originalList, int memId, ArrayList endingBalanceLines)
		{
			if(_memberCache.Contains(memId) && !endingBalanceLines.Contains(memId) && !_lineEndingBalanceCache.Contains(memId))
			{
				ArrayList ary = (ArrayList)_memberCache[memId];
				originalList.Remove(memId);
				originalList.AddRange(ary);
			}
			if(_lineEndingBalanceCache.Contains(memId) || endingBalanceLines.Contains(memId))
			{
				ArrayList balanceSheetLines;
				if(_lineEndingBalanceCache.Contains(sourceId))
				{
					balanceSheetLines = (ArrayList)_lineEndingBalanceCache[sourceId];
					if(!balanceSheetLines.Contains(memId))
					{
						balanceSheetLines.Add(memId);
					}
				}
				else
				{
					balanceSheetLines = new ArrayList();
					balanceSheetLines.Add(memId);
					_lineEndingBalanceCache.Add(sourceId, balanceSheetLines);
				}
			}
			if(_skipLineIdCache != null && _skipLineIdCache.Contains(memId))
			{
				ArrayList skipLineId = (ArrayList)_skipLineIdCache[memId];
				ArrayList skipLIneX;
				if(_skipLineIdCache.Contains(sourceId))
				{
					skipLIneX = (ArrayList)_skipLineIdCache[sourceId];
				}
				else
				{
					skipLIneX = new ArrayList();
					_skipLineIdCache.Add(sourceId, skipLIneX);
				}
				skipLIneX.AddRange(skipLineId);
			}
		}

		/// <summary>
		/// Each queued line that is cached and still in the list is swapped for its sources, and
		/// its O or B line is removed. Its sources are queued when they are ending balance lines,
		/// and so are the lines recorded under them, so nesting is expanded in the same pass. Lines
		/// not in the list are skipped, which ends repeats. Every step issues database queries per
		/// line.
		/// </summary>
		private void mergeEndingBalanceLine(Queue q, ArrayList sourceLines)
		{
			int line;
			int count = 0;
			while(q.Count != 0)
			{
				line = (int)q.Dequeue();
				if(_memberCache.Contains(line) && sourceLines.Contains(line))
				{
					count++;
					sourceLines.Remove(line);
					sourceLines.AddRange(((ArrayList)_memberCache[line]));
					int id = this.GetOBLine(line);
					if(sourceLines.Contains(id))
					{
						sourceLines.Remove(id);
					}
					foreach(int m in ((ArrayList)_memberCache[line]))
					{
						if(this.IsEndingBalanceLine(m))
						{
							q.Enqueue(m);
						}
						else if(this._lineEndingBalanceCache.Contains(m))
						{
							foreach(int e in ((ArrayList)_lineEndingBalanceCache[m]))
							{
								q.Enqueue(e);
							}
						}
					}
				}
			}
		}

		public void LoadLinePeriodicitiesInfo(ArrayList lineIds)
		{
			// Clearing first means the cache reflects only this call's lines. Rows (10, 1), (20,
			// 1) and (30, 2) give {1: [10, 20], 2: [30]}.
			_periodicityCache.Clear();
			StringBuilder sb = new StringBuilder();
			sb.Append("select distinct lxs.mem_id, ls.pcty_id from ");
			sb.Append(_schema);
			sb.Append(".line_x_set lxs, ");
			sb.Append(_schema);
			sb.Append(".line_set ls where lxs.set_id = ls.set_id and ");
			sb.Append("lxs.mem_id in (");
			StringBuilder inPart = new StringBuilder();
			for(int i = 0; i < lineIds.Count; i++)
			{
				if(inPart.Length != 0)
				{
					inPart.Append(", ");
				}
				inPart.Append(lineIds[i].ToString());
			}
			sb.Append(inPart.ToString());
			sb.Append(") order by lxs.mem_id");
			OleDbCommand command = new OleDbCommand(sb.ToString(), this._connection);
			TraceFormat.Verbose(string.Format("LoadLinePeriodicitiesInfo: {0}.", sb.ToString()), "Query");
			OleDbDataReader reader = command.ExecuteReader();
			while(reader.Read())
			{
				ArrayList lineId;
				if(_periodicityCache.Contains(Convert.ToInt32(reader["pcty_id"])))
				{
					lineId = (ArrayList)_periodicityCache[Convert.ToInt32(reader["pcty_id"])];
				}
				else
				{
					lineId = new ArrayList();
					_periodicityCache.Add(Convert.ToInt32(reader["pcty_id"]), lineId);
				}
				lineId.Add(Convert.ToInt32(reader["mem_id"]));
			}
			reader.Close();
			command.Dispose();
		}
	}
}
