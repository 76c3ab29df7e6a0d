/*
 * Loads the history entries of one parent object into a dictionary keyed by StampVersion and
 * offers lookup by position, exact time stamp or version. Init stores the root and parent and,
 * only while the collection is empty, GetMembers asks the root's data layer for the parent's
 * history rows and turns each into an entry through the factory. Every lookup is a linear walk of
 * the unwrapping enumerator.
 */
using System;
using System.Collections.Generic;

namespace AlnoLix.Tree{
	public class ReportingBookFolderRoleSettingHistories : System.Collections.DictionaryBase
	{
		private System.Collections.IDictionary m_diction;
		private Root m_Root;
		private DataObjectBase m_Parent;

		internal ReportingBookFolderRoleSettingHistories()
		{
			// Adds go through this IDictionary view of the collection itself.
			m_diction = this;
		}

		public bool Contains( long key)
		{
			return m_diction.Contains(key);
		}

		/// <summary>
		/// Hides the base Clear with an empty body, so calling it through this type leaves all
		/// entries in place.
		/// </summary>
		public void Clear()
		{
		}

		public void Init(Root root, DataObjectBase Parent)
		{
			m_Root = root;
			// A null Parent keeps any parent set earlier.
			if (Parent != null)
			{
				m_Parent = Parent;
			}
			InitializeCollection();
		}

		protected virtual bool InitializeCollection()
		{
			// Skipping a non-empty collection keeps a second Init from adding the same
			// StampVersion keys again, which the dictionary would reject with an exception.
			if (this.Count == 0)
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
				System.Data.DataTable history=m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(),m_Parent.Identification().ToString().ToUpper());
				ReportingBookFolderRoleSettingHistory node;
				foreach(System.Data.DataRow dr in history.Rows)
				{
					node=CreateMember(dr);
					if(node!=null)
					{
						AddMemberToCollection(node);
					}
				}
				
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		internal void AddMemberToCollection(ReportingBookFolderRoleSettingHistory Obj)
		{
			// A second entry with an equal StampVersion throws ArgumentException.
			m_diction.Add(Obj.StampVersion, Obj);
		}

		public ReportingBookFolderRoleSettingHistory this[int index]
		{
			get 
			{
				// Position follows the dictionary's hash order, not version order; an index past
				// the end, or a negative one, returns null.
				int i=-1;
				ReportingBookFolderRoleSettingHistory obj=null ;
				ReportingBookFolderRoleSettingHistoriesEnumerator enumerator=this.GetEnumerator();
				while(enumerator.MoveNext())
				{
					i++;
					obj=enumerator.Current;
					if(i==index)//found									
					{
						return obj;
					}
				}
				return null;
			}
			
		}
		
		private ReportingBookFolderRoleSettingHistoriesEnumerator GetEnumerator()
		{
			return new ReportingBookFolderRoleSettingHistoriesEnumerator(base.GetEnumerator() );
		}

		public ReportingBookFolderRoleSettingHistory this[System.DateTime Index]
		{
			get 
			{				
				return TimeStamp(Index);
			}
		}

		private ReportingBookFolderRoleSettingHistory TimeStamp(System.DateTime TimeStamp)
		{
			ReportingBookFolderRoleSettingHistory item=null;
			ReportingBookFolderRoleSettingHistoriesEnumerator enumerator=this.GetEnumerator();
			while(enumerator.MoveNext())
			{
				item=enumerator.Current;
				if(item!=null)
				{
					// Exact DateTime equality; the first match wins.
					if( item.StampTime.Equals(TimeStamp) )
					{
						return item;
					}
				}
			}
			return null;
		}

	
		public ReportingBookFolderRoleSettingHistory GetHistoryByVersion(int Version)
		{
			ReportingBookFolderRoleSettingHistory item=null;
			ReportingBookFolderRoleSettingHistoriesEnumerator enumerator=this.GetEnumerator();
			while(enumerator.MoveNext())
			{
				item=enumerator.Current;
			
				if (item.StampVersion==Version )
				{
					return item;
				}
			}
			return null;
		}
	
		protected internal ReportingBookFolderRoleSettingHistory CreateMember(System.Data.DataRow dr)
		{
			ReportingBookFolderRoleSettingHistory tmp = m_Root.Factory.CreateReportingBookFolderRoleSettingHistory(m_Root,m_Parent);
			if (tmp != null)
			{
				tmp.RefreshStamp(dr);
			}
			return tmp;
		}

		public class ReportingBookFolderRoleSettingHistoriesEnumerator
		{			
			private System.Collections.IEnumerator baseEnumerator;

			public ReportingBookFolderRoleSettingHistoriesEnumerator(System.Collections.IEnumerator baseEnum)
			{
				baseEnumerator=baseEnum;
			}
			
			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}

			public ReportingBookFolderRoleSettingHistory Current 
			{
				get 
				{	  object obj = baseEnumerator.Current;
					// Entries are DictionaryEntry pairs; the history object is the Value.
					return (ReportingBookFolderRoleSettingHistory)((System.Collections.DictionaryEntry)obj).Value;
				}			
			}
			
			public void Reset()
			{
				baseEnumerator.Reset();
			}
		}
	}
}
