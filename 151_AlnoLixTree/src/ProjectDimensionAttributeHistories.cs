/*
 * Holds the dimension-attribute history records of one parent object in a hashtable keyed by each
 * record's StampVersion. Init records the root and parent and loads once, only into an empty
 * collection: each row from the data layer's history query becomes a record through the root
 * factory and RefreshStamp, and every non-null record is added under its version. Positional,
 * time-stamp and version lookups scan the stored entries through a typed wrapper around the
 * hashtable enumerator, and each returns null when nothing matches.
 */
using System;
using System.Data;
namespace AlnoLix.Tree
{
	public class ProjectDimensionAttributeHistories:System.Collections.DictionaryBase
	{
		private System.Collections.IDictionary m_diction;
		private Root m_Root;
		private DataObjectBase m_Parent;

		//构造函数
		internal ProjectDimensionAttributeHistories()
		{
			m_diction = this;
		}

		//Contains
		public bool Contains(long key)
		{
			// A long outside the int range returns false without a lookup. For example, 7 is
			// looked up as int 7, while 3,000,000,000 exceeds int.MaxValue and yields false.
			return key >= int.MinValue && key <= int.MaxValue && m_diction.Contains((int)key);
		}

		//Clear
		public void Clear()
		{
		}

		public void Init(Root root,DataObjectBase Parent)
		{
			m_Root = root;
			if (Parent != null)
			{
				m_Parent=Parent;
			}
			// The load is attempted on every Init, but InitializeCollection skips it once entries
			// exist.
			this.InitializeCollection();
		}

		protected virtual bool  InitializeCollection()
		{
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
				// Any exception thrown here or while building members is rethrown from the catch
				// below, so members added before the failure stay in the collection.
				DataTable tDataTable = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(),m_Parent.Identification().ToString().ToUpper());

				ProjectDimensionAttributeHistory tProjectDimensionAttributeHistory;
				foreach(DataRow dr in tDataTable.Rows)
				{
					tProjectDimensionAttributeHistory = this.CreateMember(dr);
					if(tProjectDimensionAttributeHistory!=null)
					{
						this.AddMemberToCollection(tProjectDimensionAttributeHistory);
					}
				}
			}
			catch(Exception e)
			{
				throw(e);
			}
		}

		internal void AddMemberToCollection(ProjectDimensionAttributeHistory Obj)
		{
			// The record's StampVersion becomes its hashtable key. A version that is already
			// present throws instead of replacing the stored record.
			m_diction.Add(Obj.StampVersion, Obj);//添加成员
		}

		public ProjectDimensionAttributeHistory this[int index]
		{
			get
			{
				// Index counts entries as they are enumerated. With two entries, index 1 returns
				// the second one and index 5 returns null.
				int Index = -1;
				ProjectDimensionAttributeHistory Obj = null;
				ProjectDimensionAttributeHistoriesEnumerator thisEnum = this.GetEnumerator();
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

		private ProjectDimensionAttributeHistoriesEnumerator GetEnumerator()
		{
			return new ProjectDimensionAttributeHistoriesEnumerator(base.GetEnumerator());
		}
      
		public ProjectDimensionAttributeHistory this[DateTime Index]
		{
			get
			{
				//先查询在缓存中查询
				return this.TimeStamp(Index);
			}
		}

		private ProjectDimensionAttributeHistory TimeStamp(DateTime TimeStamp)
		{
			ProjectDimensionAttributeHistory Obj = null;
			ProjectDimensionAttributeHistoriesEnumerator thisEnum = this.GetEnumerator();
			while (thisEnum.MoveNext())
			{
				Obj = thisEnum.Current;
				if(Obj != null)
				{
					// Entries whose record is null are skipped, and the first record whose
					// StampTime equals the argument is returned.
					if(Obj.StampTime.Equals(TimeStamp))
					{
						return Obj;
					}
				}
			}
			return null;
		}

		public ProjectDimensionAttributeHistory GetHistoryByVersion(int Version)
		{
			ProjectDimensionAttributeHistory Obj = null;
			ProjectDimensionAttributeHistoriesEnumerator thisEnum = this.GetEnumerator();
			while (thisEnum.MoveNext())
			{
				Obj = thisEnum.Current;
				// Unlike the time-stamp scan, this loop has no null check on the record before
				// reading StampVersion.
				if(Obj.StampVersion == Version)
				{
					return Obj;
				}
			}
			return null;
		}

		#region public class ProjectDimensionAttributeHistoriesEnumerator

		public class ProjectDimensionAttributeHistoriesEnumerator
		{
			private System.Collections.IEnumerator baseEnumerator;
			public ProjectDimensionAttributeHistoriesEnumerator(System.Collections.IEnumerator baseEnum)
			{
				baseEnumerator = baseEnum;
			}

			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}

			public ProjectDimensionAttributeHistory Current
			{
				get
				{
					object current = baseEnumerator.Current;
					// Each hashtable item is a DictionaryEntry, and its Value is the record that
					// was added under the version key.
					return (ProjectDimensionAttributeHistory)((System.Collections.DictionaryEntry)current).Value;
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
		protected internal ProjectDimensionAttributeHistory CreateMember(DataRow dr)
		{
			// Both the root and the parent pass to the factory. A null result is returned as is,
			// and GetMembers skips it.
			ProjectDimensionAttributeHistory tProjectDimensionAttributeHistory = m_Root.Factory.CreateProjectDimensionAttributeHistory(m_Root,m_Parent);
		    if (tProjectDimensionAttributeHistory != null)
		        tProjectDimensionAttributeHistory.RefreshStamp(dr);
		    return tProjectDimensionAttributeHistory;
		}
	}
}
