/*
 * Caches the setting-history records that belong to one parent object, keyed by each record's
 * StampVersion. The first Init on an empty collection fills it: the data layer returns one row per
 * history of the parent, the factory creates a record for each row, RefreshStamp loads that row
 * into it, and every non-null record goes into the hashtable. Later reads never touch the data
 * layer. They scan the cached entries by position, by exact time stamp or by version number, and
 * each returns null when nothing matches.
 */
using System;
using System.Data;
namespace AlnoLix.Tree
{
	public class ProjectDataSourceSettingHistories:System.Collections.DictionaryBase
	{
		private System.Collections.IDictionary m_diction;
		private Root m_Root;
		private DataObjectBase m_Parent;

		//构造函数
		internal ProjectDataSourceSettingHistories()
		{
			m_diction = this;
		}

		//Contains
		public bool Contains(long key)
		{
			// The keys are int StampVersion values, so the long key is narrowed to int before the
			// lookup.
			return key >= int.MinValue && key <= int.MaxValue && m_diction.Contains((int)key);
		}

		//Clear
		public void Clear()
		{
		}

		public void Init(Root root,DataObjectBase Parent)
		{
			m_Root = root;
			// Only a non-null Parent replaces the stored one. The query in GetMembers reads
			// m_Parent, so the first Init must supply a parent.
			if (Parent != null)
			{
				m_Parent=Parent;
			}
			this.InitializeCollection();
		}

		protected virtual bool  InitializeCollection()
		{
			// Returns true only when it performed the load, and false when entries were already
			// present.
			if(this.Count == 0)
			{
				this.GetMembers();
				return true;
			}
			return false;
		}

		private void GetMembers()
		{

			try
			{
				// The identification is turned into a string and upper-cased before it is passed
				// to the data layer, together with the parent's object type.
				DataTable tDataTable = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(),m_Parent.Identification().ToString().ToUpper());

				ProjectDataSourceSettingHistory tProjectDataSourceSettingHistory;
				foreach(DataRow dr in tDataTable.Rows)
				{
					tProjectDataSourceSettingHistory = this.CreateMember(dr);
					if(tProjectDataSourceSettingHistory!=null)
					{
						this.AddMemberToCollection(tProjectDataSourceSettingHistory);
					}
				}
			}
			catch(Exception e)
			{
				throw(e);
			}
		}

		internal void AddMemberToCollection(ProjectDataSourceSettingHistory Obj)
		{
			// A StampVersion already present makes the hashtable throw, and because of the catch
			// in GetMembers this aborts the rest of the load.
			m_diction.Add(Obj.StampVersion, Obj);//添加成员
		}

		public ProjectDataSourceSettingHistory this[int index]
		{
			get
			{
				// Walks the entries until the counter reaches index. With three entries, index 2
				// returns the third one enumerated and index 3 returns null.
				int Index = -1;
				ProjectDataSourceSettingHistory Obj = null;
				ProjectDataSourceSettingHistoriesEnumerator thisEnum = this.GetEnumerator();
				while (thisEnum.MoveNext())
				{
					Index ++;
					Obj = thisEnum.Current;
					if (Index == index)
					{
						return Obj;
					}
				}
				return null;
			}
		}

		private ProjectDataSourceSettingHistoriesEnumerator GetEnumerator()
		{
			return new ProjectDataSourceSettingHistoriesEnumerator(base.GetEnumerator());
		}
      
		public ProjectDataSourceSettingHistory this[DateTime Index]
		{
			get
			{
				//先查询在缓存中查询
				return this.TimeStamp(Index);
			}
		}

		private ProjectDataSourceSettingHistory TimeStamp(DateTime TimeStamp)
		{
			ProjectDataSourceSettingHistory Obj = null;
			ProjectDataSourceSettingHistoriesEnumerator thisEnum = this.GetEnumerator();
			while (thisEnum.MoveNext())
			{
				Obj = thisEnum.Current;
				if(Obj != null)
				{
					// Returns the first record whose StampTime exactly equals the argument. With
					// no match, or an empty collection, the result is null.
					if(Obj.StampTime.Equals(TimeStamp))
					{
						return Obj;
					}
				}
			}
			return null;
		}

		public ProjectDataSourceSettingHistory GetHistoryByVersion(int Version)
		{
			ProjectDataSourceSettingHistory Obj = null;
			ProjectDataSourceSettingHistoriesEnumerator thisEnum = this.GetEnumerator();
			while (thisEnum.MoveNext())
			{
				Obj = thisEnum.Current;
				// The versions are compared one entry at a time in enumeration order, and the
				// first record whose StampVersion equals Version is returned.
				if(Obj.StampVersion == Version)
				{
					return Obj;
				}
			}
			return null;
		}

		#region public class ProjectDataSourceSettingHistoriesEnumerator
	
		public class ProjectDataSourceSettingHistoriesEnumerator
		{
			private System.Collections.IEnumerator baseEnumerator;
			public ProjectDataSourceSettingHistoriesEnumerator(System.Collections.IEnumerator baseEnum)
			{
				baseEnumerator = baseEnum;
			}

			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}

			public ProjectDataSourceSettingHistory Current
			{
				get
				{
					object current = baseEnumerator.Current;
					// The hashtable yields DictionaryEntry items, so Current unboxes the entry and
					// casts its Value. Reading Current before MoveNext or after it returns false
					// throws.
					return (ProjectDataSourceSettingHistory)((System.Collections.DictionaryEntry)current).Value;
				}
			}

			public void Reset()
			{
				baseEnumerator.Reset();
			}
		}
		#endregion

        /// <summary>
        /// CreateMember
        /// </summary>
		protected internal ProjectDataSourceSettingHistory CreateMember(DataRow dr)
		{
			// The new record is given the root and the parent, and it is filled from the row only
			// when the factory returned one.
			ProjectDataSourceSettingHistory tProjectDataSourceSettingHistory = m_Root.Factory.CreateProjectDataSourceSettingHistory(m_Root,m_Parent);
		    if(tProjectDataSourceSettingHistory!=null)
				tProjectDataSourceSettingHistory.RefreshStamp(dr);
			return tProjectDataSourceSettingHistory;
		}
	}
}
