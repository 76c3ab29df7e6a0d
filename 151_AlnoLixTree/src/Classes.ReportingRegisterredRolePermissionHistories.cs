/*
 * Keeps the history entries of one parent data object in the inner Hashtable, keyed by
 * StampVersion. Init records the root and the parent and fills the collection only when it is
 * empty. The fill queries the root's data layer with the parent's object type and upper-case ID,
 * builds one entry per returned row through the root factory, and stamps each entry from its row.
 * Lookups by position, by timestamp and by version each run a linear walk through the nested
 * enumerator, and each returns null when nothing matches.
 */
namespace AlnoLix.Tree
{
	using AlnoLix.Tools;
	using System.Data;
	using System;

	public class ReportingRegisterredRolePermissionHistories : System.Collections.DictionaryBase
    {
		/// <summary>
		/// Holds this object as IDictionary, because DictionaryBase implements Add and Contains
		/// explicitly.
		/// </summary>
		private System.Collections.IDictionary m_diction;
		private Root m_Root;
		private DataObjectBase m_Parent;

		internal ReportingRegisterredRolePermissionHistories() 
		{
			m_diction = this;
		}

		/// <summary>
		/// True only if an entry was stored under this key by AddMemberToCollection.
		/// </summary>
		public bool Contains(System.Int64 key)
        {
			return m_diction.Contains(key);
		}

		/// <summary>
		/// This empty method hides DictionaryBase.Clear, so a Clear call on this type removes
		/// nothing.
		/// </summary>
		new public void Clear() 
		{
		}

		public void Init(Root root, DataObjectBase Parent)
        {
			m_Root = root;

			// With a null Parent, the earlier parent is kept; GetMembers depends on m_Parent being
			// set.
			if(Parent != null) 
			{
				m_Parent = Parent; 
			}
			
			this.InitializeCollection() ;
		}

		protected virtual bool InitializeCollection() 
		{
			// Filling happens only for an empty collection, so a second Init keeps the current
			// entries and adds none.
			if (Count == 0) 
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
				// The history rows are selected by the parent's object type and its ID as an
				// upper-case string.
				DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(),m_Parent.Identification().ToString().ToUpper());
				
				ReportingRegisterredRolePermissionHistory Obj;
		
				foreach(DataRow row in dt.Rows) 
				{
					Obj = this.CreateMember(row);
					// An entry the factory did not create is not added.
					if (Obj != null) 
					{
						this.AddMemberToCollection(Obj);
					}
				}
			}
			catch(Exception Exc) 
			{
				throw Exc;
			}
		}

		internal void AddMemberToCollection(ReportingRegisterredRolePermissionHistory Obj)
        {
			// Adding a StampVersion that is already present makes Hashtable.Add throw
			// ArgumentException and aborts the load.
			m_diction.Add(Obj.StampVersion, Obj);
		}

		/// <summary>
		/// Default indexer
		/// </summary> 
		public ReportingRegisterredRolePermissionHistory this[int index]
        {
			get 
			{
				// Counts from -1, so the entry reached first is position 0 and index 3 returns the
				// fourth entry. Positions follow Hashtable order, not version order, and any index
				// outside the range gives null.
				int i = -1;
				ReportingRegisterredRolePermissionHistory Obj = null;

				ReportingRegisterredRolePermissionHistoriesEnumerator enumenum = this.GetEnumerator();
				while (enumenum.MoveNext()) 
				{
					i++;
					Obj = enumenum.Current;
					
					if(i == index) {
						return Obj;
					}
				}
				return null;
			}
		}

		private ReportingRegisterredRolePermissionHistoriesEnumerator GetEnumerator() 
		{
			return new ReportingRegisterredRolePermissionHistoriesEnumerator(base.GetEnumerator());
		}

		/************************************************
		 * Collection functions
		 ***********************************************/

		public ReportingRegisterredRolePermissionHistory this[DateTime Index]
        {
			get 
			{
				return this.TimeStamp(Index) ;
			}
		}


		private ReportingRegisterredRolePermissionHistory TimeStamp(DateTime TimeStamp) 
		{
			ReportingRegisterredRolePermissionHistory Obj = null ;
			
			ReportingRegisterredRolePermissionHistoriesEnumerator enumenum = this.GetEnumerator() ;
			
			while (enumenum.MoveNext()) 
			{
				Obj = enumenum.Current ;

				if(Obj != null)
				{
					// DateTime.Equals compares ticks only, so only an entry stamped with exactly
					// this tick count matches; the first one found is returned.
					if(Obj.StampTime.Equals(TimeStamp)) 
					{
						return Obj ;
					}
				}
			}
			return null ;
		}

		public ReportingRegisterredRolePermissionHistory GetHistoryByVersion(int Version)
        {
			ReportingRegisterredRolePermissionHistory Obj = null;
						
			ReportingRegisterredRolePermissionHistoriesEnumerator enumenum = this.GetEnumerator();
			
			while (enumenum.MoveNext()) 
			{
				Obj = enumenum.Current;
				
				// A linear walk compares every StampVersion with Version and returns the first
				// match, or null when there is none.
				if(Obj.StampVersion == Version) 
				{
					return Obj;
				}
			}
			return null;
		}



		/// <summary>
		/// Creates collection member from DataRow
		/// </summary>
		/// <param name="dr"></param> 
		protected internal ReportingRegisterredRolePermissionHistory CreateMember(DataRow dr)
        {
			// The factory builds the entry for this root and parent, and RefreshStamp then fills
			// its stamp from the row; a null from the factory is passed straight back.
			ReportingRegisterredRolePermissionHistory Obj = m_Root.Factory.CreateReportingRegisterredRolePermissionHistory(m_Root,m_Parent) ;

			if(Obj != null)
			{
				Obj.RefreshStamp(dr);
			}

			return Obj;
		}

		/*************************************************
		 * Enumerator class
		 ************************************************/
		

		/// <summary>
		/// This class represents the enumerator for a Collection
		/// </summary>
		public class ReportingRegisterredRolePermissionHistoriesEnumerator 
		{
			private System.Collections.IEnumerator baseEnumerator;

			public ReportingRegisterredRolePermissionHistoriesEnumerator(System.Collections.IEnumerator baseEnum) 
			{
				this.baseEnumerator = baseEnum;
			}

			public bool MoveNext() 
			{
				return this.baseEnumerator.MoveNext();
			}

			public ReportingRegisterredRolePermissionHistory Current 
			{
				get 
				{
					// Returns the value of the current DictionaryEntry as a typed entry. Call
					// MoveNext first, and do not add to the collection while walking, because that
					// invalidates the base enumerator.
					System.Collections.DictionaryEntry retObj = (System.Collections.DictionaryEntry)baseEnumerator.Current;
					return (ReportingRegisterredRolePermissionHistory)retObj.Value;
				}
			}

			public void Reset() 
			{
				baseEnumerator.Reset();
			}
		}
	}
}
