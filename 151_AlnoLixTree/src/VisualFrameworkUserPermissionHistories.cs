/*
 * Collects the history entries of one parent data object into a dictionary keyed by StampVersion.
 * Init records the Root and parent and loads only into an empty collection: Root.Data returns rows
 * for the parent's object type and upper-cased identification, and Root.Factory makes one entry
 * per row, which RefreshStamp then fills. Lookup by position, by time stamp or by version is a
 * linear walk through the nested enumerator, which unwraps each DictionaryEntry into a typed
 * history entry.
 */
#region

using System;
using System.Collections;
using System.Data;


#endregion

namespace AlnoLix.Tree
{
	public class VisualFrameworkUserPermissionHistories : DictionaryBase
	{
		private IDictionary m_diction;
		private  Root m_Root;
		private  DataObjectBase m_Parent;
		internal VisualFrameworkUserPermissionHistories()
			: base()
		{
			// Calls made through this IDictionary reference reach DictionaryBase's interface
			// implementation, so its validation and insert hooks run on Add.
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
			// A null argument leaves the parent from a previous Init in place.
			if (Parent!=null)
				m_Parent = Parent;
			InitializeCollection();
		}
		protected virtual bool InitializeCollection()
		{
			// Entries already present are kept as they are, so calling Init again with a new
			// parent does not reload; the result says whether a load took place.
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
				VisualFrameworkUserPermissionHistory obj;
				foreach (DataRow dr in dtStamps.Rows)
				{
					obj = CreateMember(dr);
					// Rows the factory turns into no object are dropped.
					if (obj != null)
						AddMemberToCollection(obj);
				}

			}
			catch (Exception ex)
			{
				throw ex;
			}
		}
		internal void AddMemberToCollection(VisualFrameworkUserPermissionHistory Obj)
		{
			// Each entry is stored under its StampVersion, so a duplicate version makes Add throw.
			this.m_diction.Add(Obj.StampVersion, Obj);
		}
		public VisualFrameworkUserPermissionHistory this[int index]
		{
			get
			{
				// Begins at -1 so that the first entry reached is position 0; index 0 returns the
				// first entry visited. Positions follow the dictionary's enumeration order, and an
				// index outside the range yields null.
				int i = -1;
				VisualFrameworkUserPermissionHistory obj = null;
				VisualFrameworkUserPermissionHistoriesEnumerator vhe = GetEnumerator();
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
		new private VisualFrameworkUserPermissionHistoriesEnumerator GetEnumerator()
		{
			return new VisualFrameworkUserPermissionHistoriesEnumerator(base.GetEnumerator());
		}
		public class VisualFrameworkUserPermissionHistoriesEnumerator
		{
			private IEnumerator baseEnumerator;
			public VisualFrameworkUserPermissionHistoriesEnumerator(IEnumerator baseEnum)
			{
				baseEnumerator = baseEnum;
			}
			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}
			public VisualFrameworkUserPermissionHistory Current
			{
				get
				{
					object obj = baseEnumerator.Current;
					return (VisualFrameworkUserPermissionHistory)((DictionaryEntry)obj).Value;
				}
			}
			public void Reset()
			{
				baseEnumerator.Reset();
			}
		}
		public VisualFrameworkUserPermissionHistory this[DateTime Index]
		{
			get
			{
				return TimeStamp(Index);
			}
		}
		private  VisualFrameworkUserPermissionHistory TimeStamp(DateTime TimeStamp)
		{
			VisualFrameworkUserPermissionHistory obj=null;
			VisualFrameworkUserPermissionHistoriesEnumerator vhe = GetEnumerator();
			while (vhe.MoveNext())
			{
				// The first entry whose StampTime equals the requested time is returned; with no
				// match the result is null.
				obj = vhe.Current;
				if(obj!=null)
					if(obj.StampTime.Equals(TimeStamp))
						return obj;
			}
			return null;
		}
		public VisualFrameworkUserPermissionHistory GetHistoryByVersion(int Version)
		{
			VisualFrameworkUserPermissionHistory obj=null;
			VisualFrameworkUserPermissionHistoriesEnumerator vhe = GetEnumerator();
			while (vhe.MoveNext())
			{
				obj = vhe.Current;
				// Versions are compared one entry at a time, and the first entry with the
				// requested version wins; null means none has it.
				if(obj.StampVersion==Version)
					return obj;
			}
			return null;
		}
		//This CreateMember overload takes the Datarow Specified, it is called when initializing the collection of objects
		//It can also be called by functions which need to create a data object from already populated data.
		protected internal VisualFrameworkUserPermissionHistory CreateMember(DataRow dr)
		{
			// The factory binds the entry to this collection's Root and parent; a null result is
			// returned unfilled, and GetMembers then skips it.
			VisualFrameworkUserPermissionHistory obj = m_Root.Factory.CreateVisualFrameworkUserPermissionHistory(m_Root, m_Parent);
			if (obj != null)
				obj.RefreshStamp(dr);
			return obj;
		}
  
 
	}
}
