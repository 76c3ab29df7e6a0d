/*
 * Collects the history entries of one parent data object in a Hashtable keyed by StampVersion.
 * When Init runs on an empty collection, the root's data layer returns the history rows for the
 * parent's type and upper-case ID. Each row then becomes an entry built by the root factory and
 * stamped from that row. Position, timestamp and version lookups each scan the entries in order
 * through the nested typed enumerator.
 */
namespace AlnoLix.Tree
{
	using AlnoLix.Tools;
	using System.Data;
	using System;

	public class ReportingJoinedUserHistories : System.Collections.DictionaryBase
    {
		/// <summary>
		/// Same object seen as IDictionary, which gives access to the explicitly implemented Add
		/// and Contains of DictionaryBase.
		/// </summary>
		private System.Collections.IDictionary m_diction;
		private Root m_Root;
		private DataObjectBase m_Parent;

		internal ReportingJoinedUserHistories() 
		{
			m_diction = this;
		}

		public bool Contains(System.Int64 key)
        {
			return m_diction.Contains(key);
		}

		/// <summary>
		/// The empty body hides the base Clear, so entries stay in the collection when Clear is
		/// called on this type.
		/// </summary>
		new public void Clear() 
		{
		}

		public void Init(Root root, DataObjectBase Parent)
        {
			m_Root = root;

			// Passing null keeps whatever parent was stored before, yet GetMembers reads m_Parent.
			if(Parent != null) 
			{
				m_Parent = Parent; 
			}
			
			this.InitializeCollection() ;
		}

		protected virtual bool InitializeCollection() 
		{
			// An already filled collection is not reloaded, which keeps repeated Init calls from
			// adding the same versions twice.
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
				DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(),m_Parent.Identification().ToString().ToUpper());
				
				ReportingJoinedUserHistory Obj;
		
				foreach(DataRow row in dt.Rows) 
				{
					Obj = this.CreateMember(row);
					// A null result from the factory means the row is left out.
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

		internal void AddMemberToCollection(ReportingJoinedUserHistory Obj)
        {
			// A repeated StampVersion makes Hashtable.Add throw ArgumentException, which ends the
			// load.
			m_diction.Add(Obj.StampVersion, Obj);
		}

		/// <summary>
		/// Default indexer
		/// </summary> 
		public ReportingJoinedUserHistory this[int index]
        {
			get 
			{
				// Starts at -1 so the first entry is position 0; index 1 returns the second entry
				// walked. The order is the Hashtable's, and an index outside 0 to Count-1 returns
				// null.
				int i = -1;
				ReportingJoinedUserHistory Obj = null;

				ReportingJoinedUserHistoriesEnumerator enumenum = this.GetEnumerator();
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

		private ReportingJoinedUserHistoriesEnumerator GetEnumerator() 
		{
			return new ReportingJoinedUserHistoriesEnumerator(base.GetEnumerator());
		}

		/************************************************
		 * Collection functions
		 ***********************************************/

		public ReportingJoinedUserHistory this[DateTime Index]
        {
			get 
			{
				return this.TimeStamp(Index) ;
			}
		}


		private ReportingJoinedUserHistory TimeStamp(DateTime TimeStamp) 
		{
			ReportingJoinedUserHistory Obj = null ;
			
			ReportingJoinedUserHistoriesEnumerator enumenum = this.GetEnumerator() ;
			
			while (enumenum.MoveNext()) 
			{
				Obj = enumenum.Current ;

				if(Obj != null)
				{
					// The match needs equal ticks, since DateTime.Equals compares ticks only; the
					// first equal entry is returned.
					if(Obj.StampTime.Equals(TimeStamp)) 
					{
						return Obj ;
					}
				}
			}
			return null ;
		}

		public ReportingJoinedUserHistory GetHistoryByVersion(int Version)
        {
			ReportingJoinedUserHistory Obj = null;
						
			ReportingJoinedUserHistoriesEnumerator enumenum = this.GetEnumerator();
			
			while (enumenum.MoveNext()) 
			{
				Obj = enumenum.Current;
				
				// Walks all entries instead of using the key and returns the first one with this
				// version, or null.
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
		protected internal ReportingJoinedUserHistory CreateMember(DataRow dr)
        {
			// Creates the entry through the root factory for this root and parent, and then
			// RefreshStamp copies the row's stamp values into it.
			ReportingJoinedUserHistory Obj = m_Root.Factory.CreateReportingJoinedUserHistory(m_Root,m_Parent) ;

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
		public class ReportingJoinedUserHistoriesEnumerator 
		{
			private System.Collections.IEnumerator baseEnumerator;

			public ReportingJoinedUserHistoriesEnumerator(System.Collections.IEnumerator baseEnum) 
			{
				this.baseEnumerator = baseEnum;
			}

			public bool MoveNext() 
			{
				return this.baseEnumerator.MoveNext();
			}

			public ReportingJoinedUserHistory Current 
			{
				get 
				{
					// Casts the current Hashtable item to DictionaryEntry and returns its value.
					// It is valid only after MoveNext returned true and while the collection is
					// not changed.
					System.Collections.DictionaryEntry retObj = (System.Collections.DictionaryEntry)baseEnumerator.Current;
					return (ReportingJoinedUserHistory)retObj.Value;
				}
			}

			public void Reset() 
			{
				baseEnumerator.Reset();
			}
		}
	}
}
