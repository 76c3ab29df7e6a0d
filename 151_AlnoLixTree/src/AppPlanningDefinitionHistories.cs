/*
 * Holds one history record for a planning role, filled from a data row, and a keyed collection of
 * planning definition history entries loaded for a parent object. The collection is filled by
 * Init, which asks the root's data layer for history rows matching the parent's object type and
 * upper-cased identification, builds each entry through the root's factory and stores it under its
 * version stamp. Lookups then walk the dictionary by position, by exact stamp time or by version
 * number. Role history fields are read lazily: each property triggers the inherited load while
 * Loaded is false.
 */
using System;
using System.Data;
namespace AlnoLix.Tree
{
	//{begin} User can add attribute here
	//{end} User can add attribute here
	public  class ApplicationPlanningRoleHistory : HistoryBase
	{
		#region Attributes of this class
		private Guid m_ID;
		private Guid m_IDProjectOrModel;
		private string m_Name;
		private string m_Description;
		private DoubleValue m_ChildOrder = new DoubleValue(DoubleValue.DefaultValue, false);
		#endregion
		internal ApplicationPlanningRoleHistory(DataObjectBase Parent) : base (Parent)
		{
		}
		/// <summary>
		/// Copies one row into the fields. ID, IDProjectOrModel and Name are read without a DBNull
		/// check, so a DBNull Name fails the string cast. Description becomes null, and ChildOrder
		/// is marked null, when their columns hold DBNull.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr["ID"]);
			m_IDProjectOrModel = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDProjectOrModel"]);
			m_Name = (string)dr["Name"];
			if(!(dr["Description"] is System.DBNull))
				m_Description = (string)dr["Description"];
			else m_Description = null;
			if(!(dr["ChildOrder"] is System.DBNull))
				m_ChildOrder.Value = Convert.ToDouble(dr["ChildOrder"]);
			else
				m_ChildOrder.SetNull();
		}
		#region Properties of this class
		/// <summary>
		/// Each getter calls the inherited GetMembers first while Loaded is false, so reading any
		/// property can trigger the load.
		/// </summary>
		public Guid ID 
		{ 
			get
			{
		 		if(!Loaded)
		 		{
					GetMembers();
		 		}
				return m_ID;
			} 
		}
		public Guid IDProjectOrModel 
		{ 
			get
			{
		 		if(!Loaded)
		 		{
					GetMembers();
		 		}
				return m_IDProjectOrModel;
			} 
		}
		public string Name 
		{ 
			get
			{
		 		if(!Loaded)
		 		{
					GetMembers();
		 		}
				return m_Name;
			} 
		}  
		public string Description 
		{ 
			get
			{
		 		if(!Loaded)
		 		{
					GetMembers();
		 		}
				return m_Description;
			} 
		}  
		public DoubleValue ChildOrder 
		{ 
			get
			{
		 		if(!Loaded)
		 		{
					GetMembers();
		 		}
				return m_ChildOrder;
			} 
		}  
		#endregion
	}
	public  class ApplicationPlanningDefinitionHistories : System.Collections.DictionaryBase
	{
		/// <summary>
		/// Refers to this instance as IDictionary, so Add and Contains go through the
		/// DictionaryBase's explicit dictionary members.
		/// </summary>
		private System.Collections.IDictionary m_diction;
		private Root m_Root;
		private DataObjectBase m_Parent;
		//{begin} User can add override code here
		
		//{end} User can add override code here
		internal ApplicationPlanningDefinitionHistories()
		{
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
		/// A null Parent keeps whatever parent was set before. A parent must be set before the
		/// first load, because GetMembers reads its object type and identification.
		/// </summary>
		public void Init(Root root, DataObjectBase Parent)
		{
			m_Root = root;
			if (Parent != null)
			{
				m_Parent = Parent;
			}
			InitializeCollection();			
		}
		/// <summary>
		/// Loads only when the collection is empty, so repeated Init calls do not add entries
		/// twice. Returns true when a load was attempted.
		/// </summary>
		protected virtual Boolean InitializeCollection()
		{
			if (Count == 0)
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
				DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());
		
				ApplicationPlanningDefinitionHistory Obj;
				foreach (DataRow drow in dt.Rows)
				{
					Obj = this.CreateMember(drow);
					if (Obj != null)
						this.AddMemberToCollection(Obj);
				}            
			}
			catch(System.Exception exc)
			{
				throw exc;
			}	
		}
		//{begin} User can add attributes/members here
		
		//{end} User can add attributes/members here
		internal void AddMemberToCollection(ApplicationPlanningDefinitionHistory Obj)
		{
			#region begin 
			// Entries are keyed by StampVersion. Adding a second entry with the same version
			// throws ArgumentException from the underlying dictionary.
			m_diction.Add(Obj.StampVersion, Obj);
			#endregion	
			//{begin} User can add code here
			
			//{end} User can add code here		
		}
		/// <summary>
		/// Positions follow the dictionary's enumeration order, which is not insertion order. The
		/// walk stops at the matching position. A negative index, or one at or past Count, returns
		/// null. With three entries, index 2 gives the third entry enumerated.
		/// </summary>
		public ApplicationPlanningDefinitionHistory this[int index]
		{ 
			get 
			{ 
				int i = -1;
				ApplicationPlanningDefinitionHistory Obj = null;
				ApplicationPlanningDefinitionHistoriesEnumerator enumer = GetEnumerator();
				while(enumer.MoveNext())
				{
					i++;
					Obj = enumer.Current;
					if(i == index)
					{
						return Obj;
					}
				}
				return null;
			}  
		}
		//{begin} User can add attributes/members here
		
		//{end} User can add attributes/members here
		public class ApplicationPlanningDefinitionHistoriesEnumerator
		{
			private System.Collections.IEnumerator baseEnumerator;

			public ApplicationPlanningDefinitionHistoriesEnumerator(System.Collections.IEnumerator  baseEnum)
			{
				baseEnumerator = baseEnum;
			}

			//{begin} User can add attributes/members here
			
			//{end} User can add attributes/members here

			public  bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}

			public ApplicationPlanningDefinitionHistory Current
			{
				get
				{
					object obj = baseEnumerator.Current;
					#region begin
					// Base entries are DictionaryEntry pairs; the history object is the Value, not
					// the version key.
					return (ApplicationPlanningDefinitionHistory )((System.Collections.DictionaryEntry)obj).Value; 
					#endregion

					//{begin} Software developer can add attributes/members here  

					//{end} Software developer can add attributes/members here  
				}
			}

			//{begin} User can add attributes/members here
			
			//{end} User can add attributes/members here

			public void  Reset()
			{
				baseEnumerator.Reset();
			}

			//{begin} User can add attributes/members here
			
			//{end} User can add attributes/members here
		}
		private ApplicationPlanningDefinitionHistories.ApplicationPlanningDefinitionHistoriesEnumerator GetEnumerator()
		{
			return new ApplicationPlanningDefinitionHistoriesEnumerator(base.GetEnumerator());
		}
		public ApplicationPlanningDefinitionHistory this[DateTime Index]
		{ 
			get 
			{ 
				return TimeStamp(Index);
			}  
		}
		/// <summary>
		/// Returns the first enumerated entry whose StampTime equals the given time exactly, ticks
		/// included, or null if none matches.
		/// </summary>
		private ApplicationPlanningDefinitionHistory TimeStamp(DateTime TimeStamp)
		{

			ApplicationPlanningDefinitionHistory Obj = null;
			ApplicationPlanningDefinitionHistoriesEnumerator enumer = this.GetEnumerator();
			while (enumer.MoveNext())
			{
				Obj = enumer.Current;
				if (Obj != null)
				{
					if (Obj.StampTime.Equals(TimeStamp))
					{				    
						return Obj;
					}
				}
			}
			return null;
		}  
		/// <summary>
		/// Searches linearly by version rather than by keyed lookup, and returns null when no entry
		/// carries that version.
		/// </summary>
		public ApplicationPlanningDefinitionHistory GetHistoryByVersion(int Version)
		{
			ApplicationPlanningDefinitionHistory Obj = null;
			ApplicationPlanningDefinitionHistoriesEnumerator enumer = this.GetEnumerator();
			while (enumer.MoveNext())
			{
				Obj = enumer.Current;
				if (Obj.StampVersion == Version)
					return Obj;
			}
			return null;
		}
		protected internal ApplicationPlanningDefinitionHistory CreateMember(System.Data.DataRow dr)
		{
			// The factory receives the root and this collection's parent. Rows for which it
			// returns null are skipped, and only non-null results get their stamp fields filled
			// from the row.
			ApplicationPlanningDefinitionHistory obj = m_Root.Factory.CreateApplicationPlanningDefinitionHistory(m_Root, m_Parent);
			if (obj != null)
				obj.RefreshStamp(dr);
			return obj;
		}
	}
}
