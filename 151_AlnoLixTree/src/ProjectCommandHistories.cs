/*
 * Loads and looks up the command history entries of one parent data object, keyed by StampVersion.
 * Init stores the root and parent; if the collection is empty, GetMembers fetches the parent's
 * history rows through m_Root.Data, builds one entry per row with the root's factory and adds it.
 * Lookups by position, stamp time and version each scan the stored values linearly.
 */
using System;
using System.Collections;
using System.Data;

namespace AlnoLix.Tree
{	
	public class ProjectCommandHistories : System.Collections.DictionaryBase
	{
		private System.Collections.IDictionary m_diction;
		private Root m_Root;
		private DataObjectBase m_Parent;
		
		internal ProjectCommandHistories()
		{
			// DictionaryBase implements IDictionary.Add, Contains and Values explicitly, so the
			// instance is kept as an IDictionary in order to call them.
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
			if (Parent != null)
			{
				m_Parent = Parent;
			}
			
			InitializeCollection();
		}

		protected virtual bool InitializeCollection() 
		{
			// Only an empty collection is loaded; a later Init with entries already present
			// returns false without querying again.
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
			ProjectCommandHistory Obj;
			
			try 
			{	
				// The parent is identified to the data layer by its object type and its
				// identification as an upper-case string.
				dt = this.m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper()); ;
				foreach(DataRow dr in dt.Rows)
				{					
					Obj = this.CreateMember(dr);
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
		internal void AddMemberToCollection(ProjectCommandHistory Obj)
		{
			// The underlying Hashtable throws ArgumentException on a repeated stamp version, and
			// GetMembers passes that exception on.
			m_diction.Add(Obj.StampVersion , Obj);
		}
		public ProjectCommandHistory this[int index] 
		{
			get 
			{
				// i starts at -1 and becomes 0 on the first value, so index 2 returns the third
				// value in enumeration order; a negative index, or one at or past Count, returns
				// null.
				int i;
				i = -1;
				ProjectCommandHistory o;
				o = null;
										
				foreach(ProjectCommandHistory o_loopVariable in m_diction.Values) {
					o = o_loopVariable;
					i++;
					if (i == index) 
					{
						return o;
					}
				}
				
				return null;				
			}			
		}		
		private ProjectCommandHistoriesEnumerator GetEnumerator()
		{
			return new ProjectCommandHistoriesEnumerator(base.GetEnumerator());	
		}
		
		
		public ProjectCommandHistory this[System.DateTime Index]
		{
			get 
			{
				return this.TimeStamp(Index);
			}			
		}
		private ProjectCommandHistory TimeStamp(System.DateTime TimeStamp)
		{
			ProjectCommandHistory o;
			o = null;
			
			// Returns the first entry whose StampTime equals the argument, or null if none does.
			foreach(ProjectCommandHistory o_loopVariable in m_diction.Values) {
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
		public ProjectCommandHistory GetHistoryByVersion(int Version)
		{
			ProjectCommandHistory o;
			o = null;
			
			foreach(ProjectCommandHistory o_loopVariable in m_diction.Values) {
				o = o_loopVariable;
				if (o.StampVersion == Version) 
				{
					return o;
				}
			}
			
			return null;
		}

		protected internal ProjectCommandHistory CreateMember(System.Data.DataRow dr) 
		{
			ProjectCommandHistory o;
			o = m_Root.Factory.CreateProjectCommandHistory(m_Root, this.m_Parent);
			if (o != null)
			{
				o.RefreshStamp(dr);
			}
			return o;
		}
		public class ProjectCommandHistoriesEnumerator
		{
			System.Collections.IEnumerator baseEnumerator;
			
			public ProjectCommandHistoriesEnumerator(System.Collections.IEnumerator baseEnum)
			{
				baseEnumerator = baseEnum;
			}
			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}
			public ProjectCommandHistory Current
			{
				get
				{
					System.Object obj;
					obj = baseEnumerator.Current;
					// Hashtable enumeration yields DictionaryEntry items, so Value is unwrapped
					// and cast to the history type.
					return (ProjectCommandHistory)(((System.Collections.DictionaryEntry)obj).Value);
				}
			}
			public void Reset()
			{
				baseEnumerator.Reset();
			}
		}
	}
}
