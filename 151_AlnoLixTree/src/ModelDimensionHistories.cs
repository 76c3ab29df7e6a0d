/*
 * Keeps the history entries of one parent object in a dictionary keyed by StampVersion. Init
 * records the root and parent and loads rows only when the collection is empty, using
 * SelectHistoryIDs with the parent's object type and upper-case ID. Each row becomes a
 * factory-created ModelDimensionHistory filled by RefreshStamp. The indexers and
 * GetHistoryByVersion search by walking the dictionary with the nested typed enumerator.
 */
using System;
using AlnoLix.Tools;
using System.Data;

			
namespace AlnoLix.Tree 
{
	public class ModelDimensionHistories : System.Collections.DictionaryBase
	{
		private System.Collections.IDictionary m_diction;
		private Root m_Root = null;
		private DataObjectBase m_Parent;
		
		internal ModelDimensionHistories()
		{
			m_diction = this;
		}
		public bool Contains(long key)
		{
			return m_diction.Contains(key);
		}
				
		public void Clear()
		{
		}
		public void Init(Root root, DataObjectBase Parent)
		{
			m_Root = root;
			// Passing null keeps the parent from an earlier call; the first call must supply one,
			// because GetMembers reads its type and ID.
			if(Parent != null) m_Parent = Parent;
			InitializeCollection();
		}
		protected virtual bool InitializeCollection()
		{
			// A non-empty collection is not reloaded, so repeated Init calls keep the entries from
			// the first load.
			if(Count == 0)
			{
				GetMembers();
				return true;
			}
			return false;		
		}
		private void GetMembers()
		{
			try
			{
				DataTable ds = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(),m_Parent.Identification().ToString().ToUpper());
				ModelDimensionHistory drowHistory;
				foreach (DataRow dr in ds.Rows)
				{
					// Rows for which the factory returns null are skipped, so the collection can
					// hold fewer entries than the query returned.
					drowHistory = this.CreateMember(dr);
					if(drowHistory != null)
					{
						AddMemberToCollection(drowHistory);
					}
				}
			}			
			catch(Exception ex)
			{
				throw ex;
			}
		}
		internal void AddMemberToCollection(ModelDimensionHistory Obj)
		{
			// The version number is the key; a repeated StampVersion makes Add throw
			// ArgumentException and stops the load.
			m_diction.Add(Obj.StampVersion,Obj);
		}
		public ModelDimensionHistory this[int index]
		{
			get
			{
				// Counts entries in dictionary enumeration order until the counter reaches index.
				// Index 0 returns the first enumerated entry; an out-of-range index returns null.
				int i = -1;
				ModelDimensionHistory hist = null;
				ModelDimensionHistoriesEnumerator obj = this.GetEnumerator();
				while(obj.MoveNext())
				{
					i++;
					hist = obj.Current;															
					if(i == index)
					{
						return (hist);
					}
				}
				return null;
			}
		}
		private ModelDimensionHistoriesEnumerator GetEnumerator()
		{
			return new ModelDimensionHistoriesEnumerator(base.GetEnumerator());
		}
		public ModelDimensionHistory this[System.DateTime Index]
		{
			get
			{
				return (TimeStamp(Index));
			}
		}
		private ModelDimensionHistory TimeStamp (System.DateTime TimeStamp)
		{
			ModelDimensionHistory TempHistory = null;

			ModelDimensionHistoriesEnumerator obj = this.GetEnumerator();
			while(obj.MoveNext())
			{
				TempHistory = obj.Current;
				if (TempHistory != null)
				{
					// Only an exactly equal DateTime matches; the first such entry is returned.
					if (TempHistory.StampTime.Equals(TimeStamp))
					{
						return (TempHistory);
					}
				}
			}
			return null;
		}
		public ModelDimensionHistory GetHistoryByVersion (int Version)
		{
			ModelDimensionHistory TempHistory = null;

			ModelDimensionHistoriesEnumerator obj = this.GetEnumerator();
			while(obj.MoveNext())
			{
				TempHistory = obj.Current;
				// Stored entries are never null, because only non-null members are added, so no
				// null check is needed here.
				if ((TempHistory.StampVersion == Version))
				{
					return (TempHistory);
				}
			}
			return null;
		}

		protected internal ModelDimensionHistory CreateMember(DataRow dr)
		{
			ModelDimensionHistory member = m_Root.Factory.CreateModelDimensionHistory(m_Root,m_Parent);
			if(member != null)
			{
				member.RefreshStamp(dr);
			}
			return member;
		}
		public class ModelDimensionHistoriesEnumerator
		{
			private System.Collections.IEnumerator baseEnumerator;

			public ModelDimensionHistoriesEnumerator(System.Collections.IEnumerator baseEnum)
			{
				this.baseEnumerator = baseEnum;
			}

			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}
			public ModelDimensionHistory Current
			{
				get
				{
					object obj = baseEnumerator.Current;
					return (ModelDimensionHistory)((System.Collections.DictionaryEntry)obj).Value;
				}
			}
			public void Reset()
			{
				this.baseEnumerator.Reset();
			}
		}		
	}
}
