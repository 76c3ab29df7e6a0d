/*
 * Keeps one parent object's history records in a hashtable keyed by each record's StampVersion,
 * and loads them from the data layer only when first needed. Init stores the root and parent, then
 * calls InitializeCollection, which runs GetMembers only while the collection is empty. GetMembers
 * asks the data layer for the history rows of the parent's object type and upper-cased
 * identification, builds one record per row through the root's factory and adds each non-null
 * record. Lookups by position, by time stamp and by version all walk the same typed enumerator
 * over the hashtable.
 */
using System;
using System.Data;
namespace AlnoLix.Tree
{
	public class ProjectDataSourceHistories:System.Collections.DictionaryBase
	{
		private System.Collections.IDictionary m_diction;
		private Root m_Root;
		private DataObjectBase m_Parent;

		//构造函数
		internal ProjectDataSourceHistories()
		{
			// Holds this object through its IDictionary interface, so Add and Contains take
			// DictionaryBase's interface path into the inner hashtable.
			m_diction = this;
		}

		//Contains
		public bool Contains(long key)
		{
			return m_diction.Contains(key);
		}

		//Clear
		public void Clear()
		{
		}

		public void Init(Root root,DataObjectBase Parent)
		{
			m_Root = root;
			// A null Parent keeps whatever parent an earlier Init stored, and GetMembers needs a
			// parent to build its query.
			if (Parent != null)
			{
				m_Parent=Parent;
			}
			this.InitializeCollection();
		}

		protected virtual bool  InitializeCollection()
		{
			// A second Init after a load has added members does not query again, so rows are never
			// added twice this way.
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
				DataTable tDataTable = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(),m_Parent.Identification().ToString().ToUpper());

				ProjectDataSourceHistory tProjectDataSourceHistory;
				foreach(DataRow dr in tDataTable.Rows)
				{
					tProjectDataSourceHistory = this.CreateMember(dr);
					if(tProjectDataSourceHistory!=null)
					{
						this.AddMemberToCollection(tProjectDataSourceHistory);
					}
				}
			}
			catch(Exception e)
			{
				throw(e);
			}
		}

		internal void AddMemberToCollection(ProjectDataSourceHistory Obj)
		{
			// Hashtable.Add throws on a key that is already present, so two rows with the same
			// StampVersion stop the load with an exception.
			m_diction.Add(Obj.StampVersion, Obj);//添加成员
		}

		public ProjectDataSourceHistory this[int index]
		{
			get
			{
				// The counter starts at -1 and is incremented before the compare, so index 0
				// returns the first entry. A negative index, or one of Count or more, returns
				// null. Positions follow the hashtable's enumeration order, not the order the rows
				// were loaded.
				int Index = -1;
				ProjectDataSourceHistory Obj = null;
				ProjectDataSourceHistoriesEnumerator thisEnum = this.GetEnumerator();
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

		private ProjectDataSourceHistoriesEnumerator GetEnumerator()
		{
			return new ProjectDataSourceHistoriesEnumerator(base.GetEnumerator());
		}
      
		public ProjectDataSourceHistory this[DateTime Index]
		{
			get
			{
				//先查询在缓存中查询
				return this.TimeStamp(Index);
			}
		}

		private ProjectDataSourceHistory TimeStamp(DateTime TimeStamp)
		{
			ProjectDataSourceHistory Obj = null;
			ProjectDataSourceHistoriesEnumerator thisEnum = this.GetEnumerator();
			while (thisEnum.MoveNext())
			{
				Obj = thisEnum.Current;
				if(Obj != null)
				{
					if(Obj.StampTime.Equals(TimeStamp))
					{
						return Obj;
					}
				}
			}
			return null;
		}

		public ProjectDataSourceHistory GetHistoryByVersion(int Version)
		{
			ProjectDataSourceHistory Obj = null;
			ProjectDataSourceHistoriesEnumerator thisEnum = this.GetEnumerator();
			while (thisEnum.MoveNext())
			{
				Obj = thisEnum.Current;
				if(Obj.StampVersion == Version)
				{
					return Obj;
				}
			}
			return null;
		}

		#region public class ProjectDataSourceHistoriesEnumerator
	
		public class ProjectDataSourceHistoriesEnumerator
		{
			private System.Collections.IEnumerator baseEnumerator;
			public ProjectDataSourceHistoriesEnumerator(System.Collections.IEnumerator baseEnum)
			{
				baseEnumerator = baseEnum;
			}

			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}

			public ProjectDataSourceHistory Current
			{
				get
				{
					object current = baseEnumerator.Current;
					return (ProjectDataSourceHistory)((System.Collections.DictionaryEntry)current).Value;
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
		protected internal ProjectDataSourceHistory CreateMember(DataRow dr)
		{
			// A null from the factory is returned unchanged and GetMembers skips it. Otherwise the
			// row is applied through RefreshStamp before the caller reads StampVersion as the key.
			ProjectDataSourceHistory tProjectDataSourceHistory = m_Root.Factory.CreateProjectDataSourceHistory(m_Root,m_Parent);
			if(tProjectDataSourceHistory!=null)
			    tProjectDataSourceHistory.RefreshStamp(dr);
			return tProjectDataSourceHistory;
		}
	}
}
