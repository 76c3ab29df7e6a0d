/*
 * Gathers a parent object's history entries into a dictionary keyed by StampVersion. Init saves
 * the root and parent and fills the dictionary only if it is still empty. To fill it, GetMembers
 * queries m_Root.Data.SelectHistoryIDs with the parent's type and upper-cased identification and
 * converts every returned row through the root's factory. Callers can then pick entries by
 * position, by exact time stamp or by version, each found by a linear scan.
 */
using System;
using System.Collections;
using AlnoLix.Tools;
using System.Data;
namespace AlnoLix.Tree {
	public  class ProjectStringHierarchyHistories : System.Collections.DictionaryBase {
		System.Collections.IDictionary m_diction;
		private Root m_Root;
		private DataObjectBase m_Parent;
		internal ProjectStringHierarchyHistories()
		{
			m_diction=this;
		}
		public bool Contains( long key ){
		   return m_diction.Contains(key);			
		}
		public void Clear(){
		}
		public void Init(Root root,DataObjectBase Parent){
			m_Root=root;
			if(Parent!=null){m_Parent=Parent;}
			this.InitializeCollection();
		}
		protected  virtual bool InitializeCollection() {
			// A count of zero is the only trigger for loading. A query that returns no rows leaves
			// the collection empty, so the next Init queries again.
			if (this.Count==0) {
				this.GetMembers();
				return true;
			}
			return false;
		}
		private  void GetMembers(){
			try{
				DataTable dt=m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(),m_Parent.Identification().ToString().ToUpper());
				ProjectStringHierarchyHistory obj;
				foreach(DataRow dr in dt.Rows){
					obj=CreateMember(dr);
					// A factory that returns null for a row simply leaves that row out of the
					// collection.
					if(obj!=null){AddMemberToCollection(obj);}
				}
			}catch(System.Exception ex){throw ex;}
		}
		
		internal void AddMemberToCollection(ProjectStringHierarchyHistory Obj) {
			m_diction.Add(Obj.StampVersion,Obj);
		}
		public  ProjectStringHierarchyHistory this[int index] {
			get {
				int i=-1;
				ProjectStringHierarchyHistory ret=null;
				foreach(ProjectStringHierarchyHistory obj in m_diction.Values){
					i++;
					ret=obj;
					if(i==index){return ret;}
				}
				return null;
			}
		}
		private  ProjectStringHierarchyHistories.ProjectStringHierarchyHistoriesEnumerator GetEnumerator() {
		    // Wraps the base enumerator so that Current yields typed entries instead of
		    // DictionaryEntry pairs. Because this method is private, a foreach from outside the
		    // class uses DictionaryBase's public enumerator.
		    return new ProjectStringHierarchyHistoriesEnumerator(base.GetEnumerator());	
		}
		public ProjectStringHierarchyHistory this[DateTime Index] {
			get {
			    // Delegates to TimeStamp's linear scan. If two entries share a time, the one met
			    // first in enumeration order is returned.
			    return  TimeStamp(Index);
			}
		}
		ProjectStringHierarchyHistory TimeStamp(DateTime TimeStamp)
		{
			ProjectStringHierarchyHistory ret=null;
			foreach (ProjectStringHierarchyHistory obj in m_diction.Values) {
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
		public ProjectStringHierarchyHistory GetHistoryByVersion(int Version)
		{
			ProjectStringHierarchyHistory ret=null;
			foreach (ProjectStringHierarchyHistory obj in m_diction.Values) {
				ret=obj;
				if(ret.StampVersion == Version){return ret;}
			}
			return null;
		}
		protected internal ProjectStringHierarchyHistory CreateMember(DataRow dr){
			// The factory receives the same root and parent that Init stored. Only the stamp is
			// read from the row here, and adding the entry is left to the caller.
			ProjectStringHierarchyHistory cm=m_Root.Factory.CreateProjectStringHierarchyHistory(m_Root,m_Parent);
			if(cm!=null){
				cm.RefreshStamp(dr);
			}
			return cm;
		}
		public class ProjectStringHierarchyHistoriesEnumerator {
			IEnumerator baseEnumerator;
		    public ProjectStringHierarchyHistoriesEnumerator (IEnumerator baseEnum)
		    {
		      baseEnumerator = baseEnum;
		    }
		    public bool MoveNext ()
		    {
		      return baseEnumerator.MoveNext();
		    }
		    public ProjectStringHierarchyHistory Current {
		      get {
		        return 	(ProjectStringHierarchyHistory) ((DictionaryEntry) baseEnumerator.Current).Value;
		      }
		    }
		    public void Reset ()
		    {
		      baseEnumerator.Reset ();
		    }
		}// class Enumerator
	}//ProjectStringHierarchyHistories
}
