/*
 * Holds the history entries of one parent data object, keyed by each entry's StampVersion. Init
 * stores the root and the parent, and the first load asks the root's data layer for the parent's
 * history rows. The root's factory then builds one entry per row, and each entry is filled from
 * its row. Lookups by position, by timestamp and by version all walk the inner Hashtable through
 * the nested typed enumerator, so each lookup is a linear scan.
 */
namespace AlnoLix.Tree
{
	using AlnoLix.Tools;
	using System.Data;
	using System;

	public class ReportingFolderUserPermissionHistories : System.Collections.DictionaryBase
    {
		/// <summary>
		/// Refers to this same object as IDictionary, so the explicitly implemented DictionaryBase
		/// members, such as Add and Contains, can be called directly.
		/// </summary>
		private System.Collections.IDictionary m_diction;
		private Root m_Root;
		private DataObjectBase m_Parent;

		internal ReportingFolderUserPermissionHistories() 
		{
			m_diction = this;
		}

		/// <summary>
		/// Checks the key against the StampVersion keys that AddMemberToCollection stored.
		/// </summary>
		public bool Contains(System.Int64 key)
        {
			return m_diction.Contains(key);
		}

		/// <summary>
		/// Hides DictionaryBase.Clear with an empty body, so calling Clear through this type leaves
		/// every entry in place.
		/// </summary>
		new public void Clear() 
		{
		}

		/// <summary>
		/// A null Parent leaves the previously stored parent unchanged, and the load that follows
		/// reads m_Parent, so a parent must already be set or be passed here.
		/// </summary>
		public void Init(Root root, DataObjectBase Parent)
        {
			m_Root = root;

			if(Parent != null) 
			{
				m_Parent = Parent; 
			}
			
			this.InitializeCollection() ;
		}

		protected virtual bool InitializeCollection() 
		{
			// Loads only while the collection is empty, so calling Init again on a filled
			// collection neither reloads nor adds duplicates.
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
				// The parent's ID is sent as an upper-case string together with the parent's
				// object type.
				DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(),m_Parent.Identification().ToString().ToUpper());
				
				ReportingFolderUserPermissionHistory Obj;
		
				foreach(DataRow row in dt.Rows) 
				{
					Obj = this.CreateMember(row);
					// Rows for which the factory returned no entry are skipped.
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

		internal void AddMemberToCollection(ReportingFolderUserPermissionHistory Obj)
        {
			// Hashtable.Add throws ArgumentException for a key that is already present, so two
			// rows with the same StampVersion stop the load.
			m_diction.Add(Obj.StampVersion, Obj);
		}

		/// <summary>
		/// Default indexer
		/// </summary> 
		public ReportingFolderUserPermissionHistory this[int index]
        {
			get 
			{
				// Counting starts at -1 so the first entry has position 0; for index 2 the loop
				// returns on the third entry. Positions follow Hashtable enumeration order, not
				// load or version order, and a negative or too large index gives null.
				int i = -1;
				ReportingFolderUserPermissionHistory Obj = null;

				ReportingFolderUserPermissionHistoriesEnumerator enumenum = this.GetEnumerator();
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

		private ReportingFolderUserPermissionHistoriesEnumerator GetEnumerator() 
		{
			return new ReportingFolderUserPermissionHistoriesEnumerator(base.GetEnumerator());
		}

		/************************************************
		 * Collection functions
		 ***********************************************/

		public ReportingFolderUserPermissionHistory this[DateTime Index]
        {
			get 
			{
				return this.TimeStamp(Index) ;
			}
		}


		private ReportingFolderUserPermissionHistory TimeStamp(DateTime TimeStamp) 
		{
			ReportingFolderUserPermissionHistory Obj = null ;
			
			ReportingFolderUserPermissionHistoriesEnumerator enumenum = this.GetEnumerator() ;
			
			while (enumenum.MoveNext()) 
			{
				Obj = enumenum.Current ;

				if(Obj != null)
				{
					// DateTime.Equals compares ticks only, so a match must be exact to the tick,
					// and the first match found is returned.
					if(Obj.StampTime.Equals(TimeStamp)) 
					{
						return Obj ;
					}
				}
			}
			return null ;
		}

		public ReportingFolderUserPermissionHistory GetHistoryByVersion(int Version)
        {
			ReportingFolderUserPermissionHistory Obj = null;
						
			ReportingFolderUserPermissionHistoriesEnumerator enumenum = this.GetEnumerator();
			
			while (enumenum.MoveNext()) 
			{
				Obj = enumenum.Current;
				
				// Compares each entry's StampVersion with Version during the scan and returns null
				// when no entry matches.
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
		protected internal ReportingFolderUserPermissionHistory CreateMember(DataRow dr)
        {
			// The new entry is tied to the root and the parent, and RefreshStamp then fills its
			// stamp data from the row.
			ReportingFolderUserPermissionHistory Obj = m_Root.Factory.CreateReportingFolderUserPermissionHistory(m_Root,m_Parent) ;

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
		public class ReportingFolderUserPermissionHistoriesEnumerator 
		{
			private System.Collections.IEnumerator baseEnumerator;

			public ReportingFolderUserPermissionHistoriesEnumerator(System.Collections.IEnumerator baseEnum) 
			{
				this.baseEnumerator = baseEnum;
			}

			public bool MoveNext() 
			{
				return this.baseEnumerator.MoveNext();
			}

			public ReportingFolderUserPermissionHistory Current 
			{
				get 
				{
					// Unwraps the DictionaryEntry produced by the Hashtable enumerator and returns
					// its value. MoveNext must be called first, and changing the collection during
					// a walk invalidates the base enumerator.
					System.Collections.DictionaryEntry retObj = (System.Collections.DictionaryEntry)baseEnumerator.Current;
					return (ReportingFolderUserPermissionHistory)retObj.Value;
				}
			}

			public void Reset() 
			{
				baseEnumerator.Reset();
			}
		}
	}
}
