/*
 * Collects the history entries of one parent object into a dictionary keyed by StampVersion. Init
 * records the root and parent, then loads rows from m_Root.Data.SelectHistoryIDs by the parent's
 * type and upper-cased identification, but only when nothing is stored yet. Each row is turned
 * into an entry by the root's factory before it is added. Entries can then be found by position,
 * by exact time stamp or by version.
 */
using System;
using System.Collections;
using AlnoLix.Tools;
using System.Data;
namespace AlnoLix.Tree {
	public  class ProjectRoleHistories : System.Collections.DictionaryBase {
		System.Collections.IDictionary m_diction;
		private Root m_Root;
		private DataObjectBase m_Parent;
		internal ProjectRoleHistories()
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
			if (this.Count==0) {
				this.GetMembers();
				return true;
			}
			return false;
		}
		private  void GetMembers(){
			// A failure from the query, the factory or a duplicate key reaches the caller of Init,
			// and entries added before the failure stay in the collection.
			try{
				DataTable dt=m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(),m_Parent.Identification().ToString().ToUpper());
				ProjectRoleHistory obj;
				foreach(DataRow dr in dt.Rows){
					obj=CreateMember(dr);
					if(obj!=null){AddMemberToCollection(obj);}
				}
			}catch(System.Exception ex){throw ex;}
		}
		
		internal void AddMemberToCollection(ProjectRoleHistory Obj) {
			m_diction.Add(Obj.StampVersion,Obj);
		}
		public  ProjectRoleHistory this[int index] {
			get {
				int i=-1;
				ProjectRoleHistory ret=null;
				foreach(ProjectRoleHistory obj in m_diction.Values){
					i++;
					ret=obj;
					if(i==index){return ret;}
				}
				return null;
			}
		}
		private  ProjectRoleHistories.ProjectRoleHistoriesEnumerator GetEnumerator() {
		    return new ProjectRoleHistoriesEnumerator(base.GetEnumerator());	
		}
		public ProjectRoleHistory this[DateTime Index] {
			get {
			    return  TimeStamp(Index);
			}
		}
		/// <summary>
		/// Returns the first value whose StampTime matches through Equals, so the time must match
		/// exactly. Gives null when nothing matches.
		/// </summary>
		ProjectRoleHistory TimeStamp(DateTime TimeStamp)
		{
			ProjectRoleHistory ret=null;
			foreach (ProjectRoleHistory obj in m_diction.Values) {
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
		public ProjectRoleHistory GetHistoryByVersion(int Version)
		{
			// Scans the values rather than using the dictionary key. No null check is needed
			// because AddMemberToCollection reads StampVersion from every entry before storing it.
			ProjectRoleHistory ret=null;
			foreach (ProjectRoleHistory obj in m_diction.Values) {
				ret=obj;
				if(ret.StampVersion == Version){return ret;}
			}
			return null;
		}
		/// <summary>
		/// Builds an entry with the same root and parent, then fills only its stamp from the row. A
		/// null from the factory is returned unchanged and GetMembers skips it.
		/// </summary>
		protected internal ProjectRoleHistory CreateMember(DataRow dr){
			ProjectRoleHistory cm=m_Root.Factory.CreateProjectRoleHistory(m_Root,m_Parent);
			if(cm!=null){
				cm.RefreshStamp(dr);
			}
			return cm;
		}
		public class ProjectRoleHistoriesEnumerator {
			IEnumerator baseEnumerator;
		    public ProjectRoleHistoriesEnumerator (IEnumerator baseEnum)
		    {
		      baseEnumerator = baseEnum;
		    }
		    public bool MoveNext ()
		    {
		      return baseEnumerator.MoveNext();
		    }
		    public ProjectRoleHistory Current {
		      get {
		        // Each item from the base enumerator is a DictionaryEntry; only its Value, the
		        // history entry, is returned and the key is dropped.
		        return 	(ProjectRoleHistory) ((DictionaryEntry) baseEnumerator.Current).Value;
		      }
		    }
		    public void Reset ()
		    {
		      baseEnumerator.Reset ();
		    }
		}// class Enumerator
	}//ProjectRoleHistories
}
