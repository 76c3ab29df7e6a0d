/*
 * Keeps the history entries of one parent object in a dictionary keyed by each entry's
 * StampVersion. Init stores the root and the parent. While the dictionary is empty, GetMembers
 * asks m_Root.Data.SelectHistoryIDs for rows matching the parent's object type and its upper-cased
 * identification. Each row becomes an entry through the root's factory and is then added. Lookups
 * by position, by time stamp and by version all walk the stored values in the dictionary's
 * enumeration order.
 */
using System;
using System.Collections;
using AlnoLix.Tools;
using System.Data;
namespace AlnoLix.Tree {
	public  class ProjectLanguageHistories : System.Collections.DictionaryBase {
		/// <summary>
		/// Refers to this instance's own IDictionary implementation, so calls through it reach the
		/// inner hashtable that DictionaryBase keeps.
		/// </summary>
		System.Collections.IDictionary m_diction;
		private Root m_Root;
		private DataObjectBase m_Parent;
		internal ProjectLanguageHistories()
		{
			m_diction=this;
		}
		public bool Contains( long key ){
		   return m_diction.Contains(key);			
		}
		public void Clear(){
		}
		/// <summary>
		/// A null Parent keeps the earlier parent. Loading only runs while the collection is empty,
		/// so a second Init on a filled collection reads nothing new.
		/// </summary>
		public void Init(Root root,DataObjectBase Parent){
			m_Root=root;
			if(Parent!=null){m_Parent=Parent;}
			this.InitializeCollection();
		}
		protected  virtual bool InitializeCollection() {
			if (this.Count==0) {
				this.GetMembers();
				return true;
			}
			return false;
		}
		private  void GetMembers(){
			try{
				DataTable dt=m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(),m_Parent.Identification().ToString().ToUpper());
				ProjectLanguageHistory obj;
				foreach(DataRow dr in dt.Rows){
					obj=CreateMember(dr);
					if(obj!=null){AddMemberToCollection(obj);}
				}
			}catch(System.Exception ex){throw ex;}
		}
		
		internal void AddMemberToCollection(ProjectLanguageHistory Obj) {
			// Add throws if two rows carry the same StampVersion, and that exception aborts the
			// loop in GetMembers.
			m_diction.Add(Obj.StampVersion,Obj);
		}
		public  ProjectLanguageHistory this[int index] {
			get {
				// Positions follow the hashtable's enumeration order, not the order rows were
				// loaded in. An index below zero or past the last entry gives null.
				int i=-1;
				ProjectLanguageHistory ret=null;
				foreach(ProjectLanguageHistory obj in m_diction.Values){
					i++;
					ret=obj;
					if(i==index){return ret;}
				}
				return null;
			}
		}
		private  ProjectLanguageHistories.ProjectLanguageHistoriesEnumerator GetEnumerator() {
		    return new ProjectLanguageHistoriesEnumerator(base.GetEnumerator());	
		}
		public ProjectLanguageHistory this[DateTime Index] {
			get {
			    return  TimeStamp(Index);
			}
		}
		ProjectLanguageHistory TimeStamp(DateTime TimeStamp)
		{
			ProjectLanguageHistory ret=null;
			foreach (ProjectLanguageHistory obj in m_diction.Values) {
				ret=obj;
				if(ret!=null){
					if(ret.StampTime.Equals(TimeStamp)){return ret;}
				}
			}
			return null;
		}
		/**
		 * Search the History Object with Version <code>Version</code> in the list of Members. 
		 */
		public ProjectLanguageHistory GetHistoryByVersion(int Version)
		{
			ProjectLanguageHistory ret=null;
			foreach (ProjectLanguageHistory obj in m_diction.Values) {
				ret=obj;
				if(ret.StampVersion == Version){return ret;}
			}
			return null;
		}
		protected internal ProjectLanguageHistory CreateMember(DataRow dr){
			ProjectLanguageHistory cm=m_Root.Factory.CreateProjectLanguageHistory(m_Root,m_Parent);
			if(cm!=null){
				cm.RefreshStamp(dr);
			}
			return cm;
		}
		public class ProjectLanguageHistoriesEnumerator {
			IEnumerator baseEnumerator;
		    public ProjectLanguageHistoriesEnumerator (IEnumerator baseEnum)
		    {
		      baseEnumerator = baseEnum;
		    }
		    public bool MoveNext ()
		    {
		      return baseEnumerator.MoveNext();
		    }
		    public ProjectLanguageHistory Current {
		      get {
		        return 	(ProjectLanguageHistory) ((DictionaryEntry) baseEnumerator.Current).Value;
		      }
		    }
		    public void Reset ()
		    {
		      baseEnumerator.Reset ();
		    }
		}// class Enumerator
	}//ProjectLanguageHistories
}
