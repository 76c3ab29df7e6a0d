/*
 * Loads the update histories of one parent data object from the root's data layer and keeps them
 * in a dictionary keyed by each history's StampVersion. Init stores the root and parent and then
 * triggers a one-time load through InitializeCollection and GetMembers, which turn each returned
 * row into a history through the root's factory. Lookups by position, by timestamp or by version
 * all walk the same dictionary enumerator, so they follow the dictionary's enumeration order
 * rather than the order the rows were loaded.
 */
using System;
using System.Data;
using System.Collections;
using AlnoLix.Tools;

namespace AlnoLix.Tree {
	public class ProjectContentUpdateHistories: DictionaryBase {
		/// <summary>
		/// Points at this same object seen as IDictionary, so Add and Contains go through
		/// DictionaryBase's interface implementation.
		/// </summary>
		IDictionary m_diction;
		Root m_Root;
		DataObjectBase m_Parent;
		internal  ProjectContentUpdateHistories(){
			m_diction = this;
		}
		public bool Contains(long key){
			return m_diction.Contains(key);
		}
		public void Clear() { }
		public void Init(Root root, DataObjectBase Parent){
			this.m_Root = root;
			// A null Parent keeps whatever parent was set before; GetMembers dereferences
			// m_Parent, so one must be set before the first load.
			if(Parent != null){ this.m_Parent = Parent; }
			this.InitializeCollection();
		}

		// If the Collection is not loaded, is loaded, return true.
		// Do not attach any event handlers here! (they would be attached twice)
		protected virtual bool InitializeCollection(){
			// Loading happens only while the collection is empty, so calling Init again does not
			// load or add rows a second time.
			if(this.Count ==0 ) {
				GetMembers() ;
				return true;
			}
			return false;
		}
		#region GetMembers

		private void GetMembers() {
			try {
				// Rows are selected by the parent's object type and the upper-cased string form of
				// its identification; the factory may return null, and such rows are skipped.
				DataTable dt = this.m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());
				foreach (DataRow dr in dt.Rows) {
					ProjectContentUpdateHistory sdt = this.CreateMember(dr);
					if (sdt != null) this.AddMemberToCollection(sdt);
				}
			}
			catch (System.Exception ex) {
				throw ex;
			}

		}
		#endregion GetMembers

		#region this [int];

		internal void AddMemberToCollection (ProjectContentUpdateHistory Obj){
			// StampVersion is the key, so two rows with the same version make Add throw an
			// ArgumentException.
			this.m_diction.Add(Obj.StampVersion,Obj);
		}
		/// <summary>
		/// Summary description: Returns an element in the defined Index.
		/// </summary>
		public ProjectContentUpdateHistory this [ int index ] {
			get {
				// Counts entries while enumerating, so a lookup costs up to Count steps; a
				// negative index or one of Count or more returns null.
				int i = -1 ;
				ProjectContentUpdateHistory back = null ;  
				ProjectContentUpdateHistories.ProjectContentUpdateHistoriesEnumerator en = this.GetEnumerator() ;
				while( en.MoveNext())  {
					i ++ ;
					back = en.Current ;
					if ( i == index ) return back ; 
				}
				return null ;
			}
		}
		private ProjectContentUpdateHistories.ProjectContentUpdateHistoriesEnumerator GetEnumerator()  {
			return ( new ProjectContentUpdateHistoriesEnumerator ( this.m_diction.GetEnumerator ())) ;
		}
		#endregion
		#region this [DateTime];

		/// <summary>
		/// Summary description: Returns an element in the defined Index.
		/// </summary>
		public ProjectContentUpdateHistory this [ DateTime Index ] {
			get {
				return TimeStamp(Index);
			}
		}
		private ProjectContentUpdateHistory TimeStamp ( DateTime TimeStamp ) {
			// DateTime.Equals needs an exact tick match, so a value that differs only in
			// milliseconds returns null.
			ProjectContentUpdateHistory back = null ;  
			ProjectContentUpdateHistories.ProjectContentUpdateHistoriesEnumerator en = this.GetEnumerator() ;
			while( en.MoveNext())  {
				back = en.Current ;
				if (back != null)
					if (back.StampTime.Equals(TimeStamp)) return back;
			}
			return null ;
		}

		#endregion

		public ProjectContentUpdateHistory GetHistoryByVersion(int Version) {
			// Returns the first history whose version matches, or null if none does.
			ProjectContentUpdateHistory back = null;
			ProjectContentUpdateHistories.ProjectContentUpdateHistoriesEnumerator en = this.GetEnumerator();
			while (en.MoveNext()) {
				back = en.Current;
				if (back.StampVersion == Version) return back;
			}
			return null;
		}
	

		protected internal ProjectContentUpdateHistory CreateMember (DataRow dr)  {
			// Creates the history with the root and parent, and RefreshStamp fills it from the
			// row; a null result is passed back unfilled.
			ProjectContentUpdateHistory t = this.m_Root.Factory.CreateProjectContentUpdateHistory(this.m_Root, this.m_Parent);
			if (t != null) {
				t.RefreshStamp(dr);
			}
			return t;
		}

		// Enumerator:
		public class ProjectContentUpdateHistoriesEnumerator {
			private IEnumerator baseEnumerator ;
			public ProjectContentUpdateHistoriesEnumerator(IEnumerator baseEnum){
				this.baseEnumerator = baseEnum ;
			}				
			public bool MoveNext() {  
				return this.baseEnumerator.MoveNext();  
			}
			public ProjectContentUpdateHistory Current { 
				get  {
					object current = this.baseEnumerator.Current ;
					// Dictionary entries are unwrapped to their values, so callers get the history
					// itself rather than the key/value pair.
					return (ProjectContentUpdateHistory)(((System.Collections.DictionaryEntry)current).Value);
				}
			}
			public void Reset()  { 
				this.baseEnumerator.Reset();  
			}
		}
	}
}
