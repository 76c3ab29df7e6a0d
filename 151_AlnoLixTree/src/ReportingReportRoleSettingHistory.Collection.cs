/*
 * Holds the history entries of one parent object in a DictionaryBase keyed by each entry's
 * StampVersion. Init stores the root and parent. If the dictionary is empty, GetMembers asks the
 * root's data layer for the history IDs of the parent's object type and uppercased identification
 * and creates one entry per row through the factory. Lookups by position, timestamp or version
 * walk the dictionary linearly through a typed enumerator.
 */
using System;
using System.Data;

namespace AlnoLix.Tree
{
	public class ReportingReportRoleSettingHistories : System.Collections.DictionaryBase
	{
		private System.Collections.IDictionary m_diction;
		private Root m_Root;
		private DataObjectBase m_Parent;

		internal ReportingReportRoleSettingHistories()
		{
			// m_diction points to this object typed as IDictionary, so calls through it reach
			// DictionaryBase's explicit interface methods.
			m_diction = this;
		}	



		public bool Contains(long key)
		{
			return m_diction.Contains(key);
		}





		public void Clear()
		{
		}

		/// <summary>
		/// Initialisiert die Collection.
		/// </summary>
		public void Init(Root root, DataObjectBase Parent)
		{
			m_Root = root;
			// A null Parent keeps the parent set by an earlier Init.
			if (Parent != null) m_Parent = Parent;
			InitializeCollection();
		}

		/// <summary>
		/// Protected Methode zur Initialisierung.
		/// </summary>
		protected virtual bool InitializeCollection()
		{
			// Loads only when the dictionary is empty, so a repeated Init does not add rows twice;
			// the result tells whether loading ran.
			if(this.Count == 0) 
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
				DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(),m_Parent.Identification().ToString().ToUpper());
				ReportingReportRoleSettingHistory item;

				foreach (DataRow dr in dt.Rows)
				{	
					item = CreateMember(dr);
					if (item != null)
						AddMemberToCollection(item);
				}								
						
			}
			catch (Exception e)
			{
				throw e;
			} 
		}

		internal void AddMemberToCollection(ReportingReportRoleSettingHistory Obj)	
		{
			// StampVersion is the key, so two rows with the same version make Add throw
			// ArgumentException.
			m_diction.Add(Obj.StampVersion,Obj);
		}	

		public ReportingReportRoleSettingHistory this[int index]  
		{
			get 
			{ 
				// Positions follow the Hashtable enumeration order behind DictionaryBase, which is
				// neither insertion nor version order; an index outside 0 to Count-1 returns null.
				int n = -1;
				ReportingReportRoleSettingHistory item = null; 
				var enumerator = GetEnumerator();
				while(enumerator.MoveNext())
				{
					n = n + 1;
					item = enumerator.Current;
					if (index == n) return item; 
				}
				return null;				
			}
		}
		
		private ReportingReportRoleSettingHistoriesEnumerator GetEnumerator()
		{
			return new ReportingReportRoleSettingHistoriesEnumerator(base.GetEnumerator()); 
		}

		public class ReportingReportRoleSettingHistoriesEnumerator
		{
			private System.Collections.IEnumerator baseEnumerator;
			
			public ReportingReportRoleSettingHistoriesEnumerator(System.Collections.IEnumerator baseEnum)
			{
				baseEnumerator = baseEnum;
			}
			
			public bool MoveNext()
			{
			return baseEnumerator.MoveNext();
			}
			
			public ReportingReportRoleSettingHistory Current
			{
				get
				{
					System.Collections.DictionaryEntry de = (System.Collections.DictionaryEntry)baseEnumerator.Current;
					return (ReportingReportRoleSettingHistory)de.Value;
				}
			}

			public void Reset()
			{
				baseEnumerator.Reset();
			}
		}	

		public ReportingReportRoleSettingHistory this [DateTime Index]
		{
			get
			{
				return TimeStamp(Index);
			}
		}

		private ReportingReportRoleSettingHistory TimeStamp(DateTime TimeStamp)
		{
			ReportingReportRoleSettingHistory item = null;
				
			var enumerator = GetEnumerator();
			while(enumerator.MoveNext())
			{
				item = enumerator.Current;
				if (item != null)
				{
					// DateTime.Equals compares ticks, so the time must match exactly; the first
					// match is returned.
					if (item.StampTime.Equals(TimeStamp))
						return item; 
				}
			}
			return null;
		}


		public ReportingReportRoleSettingHistory GetHistoryByVersion(int Version)
		{
			ReportingReportRoleSettingHistory item = null;
			
			var enumerator = GetEnumerator();
			while(enumerator.MoveNext())
			{
				item = enumerator.Current;
				if (item.StampVersion == Version)
					return item;
			}
			return null;
		}
		

		protected internal ReportingReportRoleSettingHistory CreateMember(DataRow dr)
		{	
			ReportingReportRoleSettingHistory item = m_Root.Factory.CreateReportingReportRoleSettingHistory(m_Root,m_Parent);

			if (item != null)
			{
				// Only the stamp fields are filled here; the entry's data columns are loaded on
				// its first property access.
				item.RefreshStamp(dr);
			}
			return item;
		}

	}
}
