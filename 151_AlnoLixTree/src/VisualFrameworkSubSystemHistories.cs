/*
 * Builds a dictionary of the recorded history versions of one parent data object, keyed by
 * StampVersion. Init stores the Root and parent, then loads only if nothing is loaded yet:
 * Root.Data supplies the rows for the parent's object type and upper-cased identification, and
 * each row becomes an entry made by Root.Factory and filled by RefreshStamp. The two indexers and
 * GetHistoryByVersion each scan the entries in turn through the nested enumerator, which casts
 * each DictionaryEntry value to a history object.
 */
#region

using System;
using System.Collections;
using System.Data;


#endregion

namespace AlnoLix.Tree
{
	public class VisualFrameworkSubSystemHistories : DictionaryBase
	{
		private IDictionary m_diction;
		private  Root m_Root;
		private  DataObjectBase m_Parent;
		internal VisualFrameworkSubSystemHistories()
			: base()
		{
			// Keeping the collection as an IDictionary means Add and Contains go through
			// DictionaryBase's interface methods, so its validation and insert hooks run.
			this.m_diction = this;
		}
		public bool Contains(long key)
		{
			return this.m_diction.Contains(key);
		}
		public new void Clear()
		{
		}
       
		public void Init(Root root, DataObjectBase Parent )
		{
			m_Root = root;
			// Passing null keeps the parent from an earlier Init.
			if (Parent!=null)
				m_Parent = Parent;
			InitializeCollection();
		}
		protected virtual bool InitializeCollection()
		{
			// Loads only while empty; a second Init never reloads, even with a different parent,
			// and the result reports whether loading ran.
			if(Count == 0)
			{
				GetMembers();
				return true;
			}
			return false;
		}
		private  void GetMembers()
		{
			try
			{
				DataTable dtStamps = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(),m_Parent.Identification().ToString().ToUpper());
				VisualFrameworkSubSystemHistory obj;
				foreach (DataRow dr in dtStamps.Rows)
				{
					obj = CreateMember(dr);
					// A null from the factory means the row is left out.
					if (obj != null)
						AddMemberToCollection(obj);
				}

			}
			catch (Exception ex)
			{
				throw ex;
			}
		}
		internal void AddMemberToCollection(VisualFrameworkSubSystemHistory Obj)
		{
			// The version is the key, so a repeated version from the data makes Add throw.
			this.m_diction.Add(Obj.StampVersion, Obj);
		}
		public VisualFrameworkSubSystemHistory this[int index]
		{
			get
			{
				// Counts from -1 so the first entry is position 0; for example, index 1 returns
				// the second entry visited. Order is that of the dictionary, and an index past the
				// end or below zero returns null.
				int i = -1;
				VisualFrameworkSubSystemHistory obj = null;
				VisualFrameworkSubSystemHistoriesEnumerator vhe = GetEnumerator();
				while (vhe.MoveNext())
				{
					i = i + 1;
					obj = vhe.Current;
					if (i == index)
						return obj;
				}
				return null;
			}
		}
		new private VisualFrameworkSubSystemHistoriesEnumerator GetEnumerator()
		{
			return new VisualFrameworkSubSystemHistoriesEnumerator(base.GetEnumerator());
		}
		public class VisualFrameworkSubSystemHistoriesEnumerator
		{
			private IEnumerator baseEnumerator;
			public VisualFrameworkSubSystemHistoriesEnumerator(IEnumerator baseEnum)
			{
				baseEnumerator = baseEnum;
			}
			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}
			public VisualFrameworkSubSystemHistory Current
			{
				get
				{
					object obj = baseEnumerator.Current;
					return (VisualFrameworkSubSystemHistory)((DictionaryEntry)obj).Value;
				}
			}
			public void Reset()
			{
				baseEnumerator.Reset();
			}
		}
		public VisualFrameworkSubSystemHistory this[DateTime Index]
		{
			get
			{
				return TimeStamp(Index);
			}
		}
		private  VisualFrameworkSubSystemHistory TimeStamp(DateTime TimeStamp)
		{
			VisualFrameworkSubSystemHistory obj=null;
			VisualFrameworkSubSystemHistoriesEnumerator vhe = GetEnumerator();
			while (vhe.MoveNext())
			{
				obj = vhe.Current;
				// Returns the first entry whose StampTime equals the given time; when none matches
				// the result is null.
				if(obj!=null)
					if(obj.StampTime.Equals(TimeStamp))
						return obj;
			}
			return null;
		}
		public VisualFrameworkSubSystemHistory GetHistoryByVersion(int Version)
		{
			VisualFrameworkSubSystemHistory obj=null;
			VisualFrameworkSubSystemHistoriesEnumerator vhe = GetEnumerator();
			while (vhe.MoveNext())
			{
				obj = vhe.Current;
				if(obj.StampVersion==Version)
					return obj;
			}
			return null;
		}
		//This CreateMember overload takes the Datarow Specified, it is called when initializing the collection of objects
		//It can also be called by functions which need to create a data object from already populated data.
		protected internal VisualFrameworkSubSystemHistory CreateMember(DataRow dr)
		{
			// The new entry is bound to this collection's Root and parent, and only a non-null
			// entry is filled from the row.
			VisualFrameworkSubSystemHistory obj = m_Root.Factory.CreateVisualFrameworkSubSystemHistory(m_Root, m_Parent);
			if (obj != null)
				obj.RefreshStamp(dr);
			return obj;
		}
  
 
	}
}
