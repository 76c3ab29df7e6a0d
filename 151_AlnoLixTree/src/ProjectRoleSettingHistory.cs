/*
 * Holds two history types. ProjectRoleSettingHistory keeps the four fields of a past row; each
 * getter first calls GetMembers when the base class reports that the object is not Loaded, and
 * RefreshMember fills the fields from a DataRow. ProjectRoleAuthorizationObjectHistories is a
 * dictionary of ProjectRoleAuthorizationObjectHistory objects keyed by StampVersion. Its Init
 * stores the root and the parent, then loads the parent's history rows, but only while the
 * dictionary is empty; each row becomes an object through the root's factory and RefreshStamp. The
 * lookups by position, by stamp time and by version all walk the same enumerator in dictionary
 * order.
 */
using System;
using System.Collections;
using AlnoLix.Tools;
using System.Data;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Summary description for ProjectRoleSettingHistory.
	/// </summary>
	public class ProjectRoleSettingHistory:HistoryBase
	{
        private Guid m_ID;
        private Guid m_IDRole;
        private Guid m_IDSetting;
		private string m_Value;

		internal ProjectRoleSettingHistory(DataObjectBase Parent):base(Parent)
		{
		}
		internal override void RefreshMember(DataRow dr)
		{
			// The raw column values go to DWConvertion.ToGuid without a ToString call. Value maps
			// DBNull to null.
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDRole = DWConvertion.ToGuid(dr["IDRole"]);
			m_IDSetting = DWConvertion.ToGuid(dr["IDSetting"]);
			if(!(dr["Value"] is System.DBNull))
				m_Value = (string)dr["Value"];
			else
				m_Value = null;

		}
        public Guid ID
		{
			get
			{
				// The first getter read on an unloaded object triggers GetMembers; once Loaded is
				// true, reads return the stored fields.
				if(!this.Loaded)
					GetMembers();
				return m_ID;
			}
		}
        public Guid IDRole
		{
			get
			{
				if(!this.Loaded)
					GetMembers();
				return m_IDRole;
			}
		}
        public Guid IDSetting
		{
			get
			{
				if(!this.Loaded)
					GetMembers();
				return m_IDSetting;
			}
		}
		public string Value
		{
			get
			{
				if(!this.Loaded)
					GetMembers();
				return m_Value;
			}
		}
	}
 	public class ProjectRoleAuthorizationObjectHistories:DictionaryBase
	{
		/// <summary>
		/// m_diction is this object seen through IDictionary, so Add and Contains use the
		/// DictionaryBase's own inner table.
		/// </summary>
		private System.Collections.IDictionary m_diction;
		private Root m_Root;
		private DataObjectBase m_Parent;
		
		//Constructor
		internal ProjectRoleAuthorizationObjectHistories()
		{
			m_diction = this;
		}
		/// <summary>
		/// Keys are int StampVersion values, so the long key is narrowed to int before the lookup.
		/// </summary>
		public bool Contains(long key)
		{
			return key >= int.MinValue && key <= int.MaxValue && m_diction.Contains((int)key);
		}
		
		public void Clear()
		{
		}
		
		public void Init(Root root, DataObjectBase Parent)
		{
			m_Root = root;
			// A null Parent leaves m_Parent as it was. On a fresh instance it then stays null, and
			// GetMembers throws a NullReferenceException when it calls m_Parent.ObjectType().
			if (Parent != null)
			{
				m_Parent = Parent;
			}
			
			this.InitializeCollection();
		}
		
		protected virtual bool InitializeCollection()
		{
         	// Loading happens only when the dictionary is empty. A second Init on a filled
         	// collection keeps the existing entries and returns false.
         	if(Count==0)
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
			
				// Rows are selected by the parent's object type and its ID in upper case.
				DataTable sqlt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());
				ProjectRoleAuthorizationObjectHistory newObj;
				
				
				foreach(DataRow dr in sqlt.Rows)
				{     
					
					newObj=CreateMember(dr);
					// A row for which the factory returns null is skipped rather than added.
					if(newObj!=null)
						AddMemberToCollection(newObj);
					
				}
			}
			catch(Exception e)
			{
				throw e;
			}
		}
	#region methods to manipulate the collection
		
			internal void AddMemberToCollection(ProjectRoleAuthorizationObjectHistory Obj)
			{
			   // A second object with the same StampVersion makes Add throw ArgumentException,
			   // which ends GetMembers.
			   m_diction.Add(Obj.StampVersion, Obj);
			}
        public class ProjectRoleAuthorizationObjectHistoriesEnumerator
		{
			private IEnumerator baseEnumerator;
			public ProjectRoleAuthorizationObjectHistoriesEnumerator(IEnumerator baseEnum)
			{
				baseEnumerator = baseEnum; 
			}
			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}
         
			public ProjectRoleAuthorizationObjectHistory Current
			{
				get
				{
					object ret= baseEnumerator.Current;
					return (ProjectRoleAuthorizationObjectHistory)((DictionaryEntry)ret).Value;
				}
			}
			public void Reset() 
			{
				baseEnumerator.Reset();
			}
		}
		private ProjectRoleAuthorizationObjectHistoriesEnumerator GetEnumerator()
		{
			return new ProjectRoleAuthorizationObjectHistoriesEnumerator(base.GetEnumerator());
		}
		#endregion

		/// <summary>
		/// The index counts positions in the hash table's enumeration order, not in version order.
		/// An index that is negative or too large returns null.
		/// </summary>
		public ProjectRoleAuthorizationObjectHistory this[int index] 
		{
			get 
			{ 
				int i=-1;
				ProjectRoleAuthorizationObjectHistory r=null;
				ProjectRoleAuthorizationObjectHistoriesEnumerator en = GetEnumerator();
				while(en.MoveNext())
				{
					i++;
					r = en.Current;
					if (i==index)
					{
						return r;
					}
				}
				return null;
			}
		}
		
		public ProjectRoleAuthorizationObjectHistory this[System.DateTime  Index] // TimeIndexer
		{
			get{return TimeStamp(Index);}
		}
		
		/// <summary>
		/// Matching requires exact DateTime equality, and the first match in enumeration order
		/// wins.
		/// </summary>
		private ProjectRoleAuthorizationObjectHistory TimeStamp(System.DateTime TimeStamp) //return index according to indexkey.
		{
			ProjectRoleAuthorizationObjectHistory h=null;
			ProjectRoleAuthorizationObjectHistoriesEnumerator en = GetEnumerator();
			while(en.MoveNext())
			{
				h=en.Current;
				if(h!=null)
				{
					if(h.StampTime.Equals(TimeStamp))
						return h;
				}
			}
			return null;
		}
		/// <summary>
		/// Unlike TimeStamp, this loop does not check for null entries.
		/// </summary>
		public ProjectRoleAuthorizationObjectHistory GetHistoryByVersion(int Version)
		{
			ProjectRoleAuthorizationObjectHistory h=null;
			ProjectRoleAuthorizationObjectHistoriesEnumerator en = GetEnumerator();
			while(en.MoveNext())
			{
				h = en.Current;
				if(h.StampVersion==Version)
					return h;
			}
			return null;
		}
		
		protected internal ProjectRoleAuthorizationObjectHistory CreateMember(DataRow dr)
		{
			// Only RefreshStamp is applied to the new object, so its content is whatever the
			// factory and that call provide.
			ProjectRoleAuthorizationObjectHistory newProp=m_Root.Factory.CreateProjectRoleAuthorizationObjectHistory(m_Root, m_Parent);
			if (newProp != null)
			{
				newProp.RefreshStamp(dr);
			}
			return newProp;
		}
	}
}
