/*
 * Loads and looks up the shared string value history entries of one parent data object, keyed by
 * StampVersion. Init records the root and parent. While nothing is stored yet, GetMembers asks
 * m_Root.Data for the parent's history rows and adds one factory-built entry per row. Lookups by
 * position, stamp time and version each scan the stored values in enumeration order.
 */
using System;
using System.Collections;
using System.Data;

namespace AlnoLix.Tree
{	
	public class ProjectSharedStringValueHistories : System.Collections.DictionaryBase
	{
		private System.Collections.IDictionary m_diction;
		private Root m_Root;
		private DataObjectBase m_Parent;
		
		internal ProjectSharedStringValueHistories()
		{
			// Keeps this instance typed as IDictionary, whose Add, Contains and Values members
			// DictionaryBase implements explicitly.
			m_diction = this;			
		}
		public bool Contains(long key)
		{
			return m_diction.Contains(key);
		}
		public new void Clear()
		{
		}
		public void Init(Root root, DataObjectBase Parent) 
		{
			m_Root = root;			
			// A null Parent keeps the parent already stored; GetMembers reads m_Parent, so one
			// must be set before loading.
			if (Parent != null)
			{
				m_Parent = Parent;
			}
			
			InitializeCollection();
		}

		protected virtual bool InitializeCollection() 
		{
			if (this.Count == 0) 
			{
				GetMembers();
				return true;
			}
			else 
			{
				return false;
			}
		}
		private void GetMembers() 
		{
		    System.Data.DataTable dt;
			ProjectSharedStringValueHistory Obj;
			
			try 
			{	
				dt = this.m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper()); ;
				foreach(DataRow dr in dt.Rows)
				{					
					Obj = this.CreateMember(dr);
					// A null result from the factory means the row is left out.
					if (Obj != null) 
					{					
						this.AddMemberToCollection(Obj);
					}
				}
			}
			catch(Exception ex) 
			{
				throw ex;
			} 
		}
		internal void AddMemberToCollection(ProjectSharedStringValueHistory Obj)
		{
			// A duplicate stamp version makes the Hashtable throw ArgumentException.
			m_diction.Add(Obj.StampVersion , Obj);
		}
		public ProjectSharedStringValueHistory this[int index] 
		{
			get 
			{
				int i;
				i = -1;
				ProjectSharedStringValueHistory o;
				o = null;
										
				foreach(ProjectSharedStringValueHistory o_loopVariable in m_diction.Values) {
					o = o_loopVariable;
					// With three values, index 0 returns the first and index 3 returns null,
					// because i is already 0 on the first value.
					i++;
					if (i == index) 
					{
						return o;
					}
				}
				
				return null;				
			}			
		}		
		private ProjectSharedStringValueHistoriesEnumerator GetEnumerator()
		{
			return new ProjectSharedStringValueHistoriesEnumerator(base.GetEnumerator());	
		}
		
		
		public ProjectSharedStringValueHistory this[System.DateTime Index]
		{
			get 
			{
				return this.TimeStamp(Index);
			}			
		}
		private ProjectSharedStringValueHistory TimeStamp(System.DateTime TimeStamp)
		{
			ProjectSharedStringValueHistory o;
			o = null;
			
			foreach(ProjectSharedStringValueHistory o_loopVariable in m_diction.Values) {
				o = o_loopVariable;
				if ((o != null)) {
					if (o.StampTime.Equals(TimeStamp)) 
					{
						return o;
					}
				}
			}
			
			return null;
		}
		public ProjectSharedStringValueHistory GetHistoryByVersion(int Version)
		{
			ProjectSharedStringValueHistory o;
			o = null;
			
			foreach(ProjectSharedStringValueHistory o_loopVariable in m_diction.Values) {
				o = o_loopVariable;
				// Scans the values rather than using the key lookup; returns null when no entry
				// has that version.
				if (o.StampVersion == Version) 
				{
					return o;
				}
			}
			
			return null;
		}

		protected internal ProjectSharedStringValueHistory CreateMember(System.Data.DataRow dr) 
		{
			ProjectSharedStringValueHistory o;
			o = m_Root.Factory.CreateProjectSharedStringValueHistory(m_Root, this.m_Parent);
			if (o != null)
			{
				o.RefreshStamp(dr);
			}
			return o;
		}
		public class ProjectSharedStringValueHistoriesEnumerator
		{
			System.Collections.IEnumerator baseEnumerator;
			
			public ProjectSharedStringValueHistoriesEnumerator(System.Collections.IEnumerator baseEnum)
			{
				baseEnumerator = baseEnum;
			}
			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}
			public ProjectSharedStringValueHistory Current
			{
				get
				{
					System.Object obj;
					obj = baseEnumerator.Current;
					// Unwraps the DictionaryEntry produced by Hashtable enumeration and casts its
					// Value.
					return (ProjectSharedStringValueHistory)(((System.Collections.DictionaryEntry)obj).Value);
				}
			}
			public void Reset()
			{
				baseEnumerator.Reset();
			}
		}
	}
}
