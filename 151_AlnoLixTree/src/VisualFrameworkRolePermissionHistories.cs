/*
 * Loads and indexes the stored history entries of one parent data object. Init records the Root
 * and parent and, only while the collection is empty, asks Root.Data for the parent's history rows
 * by object type and upper-cased identification. It builds one entry per row through Root.Factory
 * and stamps it from that row. Entries are keyed by StampVersion, and lookups by position, time
 * stamp or version each walk the dictionary through a typed enumerator that unwraps
 * DictionaryEntry values.
 */
#region

using System;
using System.Collections;
using System.Data;


#endregion

namespace AlnoLix.Tree
{
	public class VisualFrameworkRolePermissionHistories : DictionaryBase
	{
		private IDictionary m_diction;
		private  Root m_Root;
		private  DataObjectBase m_Parent;
		internal VisualFrameworkRolePermissionHistories()
			: base()
		{
			// Routing calls through the IDictionary interface makes Add and Contains use
			// DictionaryBase's own implementation, which runs its validation and insert hooks.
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
			// A null parent keeps whichever parent was set before.
			if (Parent!=null)
				m_Parent = Parent;
			InitializeCollection();
		}
		protected virtual bool InitializeCollection()
		{
			// A collection that already holds entries is not reloaded, so a later Init with
			// another parent keeps the old entries; the result tells whether a load happened.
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
				VisualFrameworkRolePermissionHistory obj;
				foreach (DataRow dr in dtStamps.Rows)
				{
					obj = CreateMember(dr);
					// Rows for which the factory gives no object are skipped.
					if (obj != null)
						AddMemberToCollection(obj);
				}

			}
			catch (Exception ex)
			{
				throw ex;
			}
		}
		internal void AddMemberToCollection(VisualFrameworkRolePermissionHistory Obj)
		{
			// Keyed by StampVersion, so two rows with the same version make Add throw.
			this.m_diction.Add(Obj.StampVersion, Obj);
		}
		public VisualFrameworkRolePermissionHistory this[int index]
		{
			get
			{
				// Starts at -1 so the first entry visited counts as position 0; index 2 returns
				// the third. Positions follow the dictionary's enumeration order, not row order,
				// and an index out of range gives null.
				int i = -1;
				VisualFrameworkRolePermissionHistory obj = null;
				VisualFrameworkRolePermissionHistoriesEnumerator vhe = GetEnumerator();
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
		new private VisualFrameworkRolePermissionHistoriesEnumerator GetEnumerator()
		{
			return new VisualFrameworkRolePermissionHistoriesEnumerator(base.GetEnumerator());
		}
		public class VisualFrameworkRolePermissionHistoriesEnumerator
		{
			private IEnumerator baseEnumerator;
			public VisualFrameworkRolePermissionHistoriesEnumerator(IEnumerator baseEnum)
			{
				baseEnumerator = baseEnum;
			}
			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}
			public VisualFrameworkRolePermissionHistory Current
			{
				get
				{
					object obj = baseEnumerator.Current;
					return (VisualFrameworkRolePermissionHistory)((DictionaryEntry)obj).Value;
				}
			}
			public void Reset()
			{
				baseEnumerator.Reset();
			}
		}
		public VisualFrameworkRolePermissionHistory this[DateTime Index]
		{
			get
			{
				return TimeStamp(Index);
			}
		}
		private  VisualFrameworkRolePermissionHistory TimeStamp(DateTime TimeStamp)
		{
			VisualFrameworkRolePermissionHistory obj=null;
			VisualFrameworkRolePermissionHistoriesEnumerator vhe = GetEnumerator();
			while (vhe.MoveNext())
			{
				obj = vhe.Current;
				if(obj!=null)
					if(obj.StampTime.Equals(TimeStamp))
						return obj;
			}
			return null;
		}
		public VisualFrameworkRolePermissionHistory GetHistoryByVersion(int Version)
		{
			VisualFrameworkRolePermissionHistory obj=null;
			VisualFrameworkRolePermissionHistoriesEnumerator vhe = GetEnumerator();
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
		protected internal VisualFrameworkRolePermissionHistory CreateMember(DataRow dr)
		{
			// The entry shares the collection's Root and parent; RefreshStamp fills it from the
			// row only when the factory returned an object.
			VisualFrameworkRolePermissionHistory obj = m_Root.Factory.CreateVisualFrameworkRolePermissionHistory(m_Root, m_Parent);
			if (obj != null)
				obj.RefreshStamp(dr);
			return obj;
		}
  
 
	}
}
