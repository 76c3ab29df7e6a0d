/*
 * Reads the history snapshots of a model dimension attribute table. Each
 * ModelDimensionAttributeTableHistory holds one snapshot's IDs and ordinal, and its getters call
 * GetMembers while Loaded is false. The Histories collection is keyed by StampVersion. Init sets
 * the root and parent and, when the collection is empty, loads one entry per row returned by
 * SelectHistoryIDs. Its lookups scan the entries in hash order.
 */
using System;
using System.Collections;
using System.Data;

using AlnoLix.Tools;
using AlnoLix.Resource;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Summary description for ModelDimensionAttributeTableHistory.
	/// </summary>
	public class ModelDimensionAttributeTableHistory : HistoryBase
	{

		private System.Guid m_ID;
		private System.Guid m_IDModelDimension;
		private System.Guid m_IDModelAttributeTable;
		private int m_Ordinal;

		internal ModelDimensionAttributeTableHistory(DataObjectBase Parent)
			: base(Parent)
		{}
	
		internal override void RefreshMember(DataRow dr)
		{
			// All four columns are converted without a DBNull check, so each must hold a value in
			// the row.
			m_ID = DWConvertion.ToGuid(dr["ID"]);	
			m_IDModelDimension = DWConvertion.ToGuid(dr["IDModelDimension"]);	
			m_IDModelAttributeTable = DWConvertion.ToGuid(dr["IDModelAttributeTable"]);	
			m_Ordinal = System.Convert.ToInt32(dr["Ordinal"]);	
	
		}
	
		public System.Guid ID 	
		{ 
			get 
			{ 
				if( !this.Loaded )
					this.GetMembers();
				return this.m_ID;
			}
		}
		public System.Guid IDModelDimension 	
		{ 
			get 
			{ 
				if( !this.Loaded )
					this.GetMembers();
				return this.m_IDModelDimension;
			}
		}
		public System.Guid IDModelAttributeTable 	
		{ 
			get 
			{ 
				if( !this.Loaded )
					this.GetMembers();
				return this.m_IDModelAttributeTable;
			}
		}
		public int Ordinal 	
		{ 
			get 
			{ 

				if( !this.Loaded )
					this.GetMembers();
				return this.m_Ordinal;
			}
		}
	}

	/// <summary>
	/// Summary description for ModelDimensionAttributeTableHistories.
	/// </summary>
	public class ModelDimensionAttributeTableHistories : System.Collections.DictionaryBase
	{	
		
		/// <summary>
		/// Points at this collection itself, so Add and Contains go through the DictionaryBase
		/// IDictionary implementation rather than a separate store.
		/// </summary>
		private IDictionary m_diction;
		private Root m_Root;
		private DataObjectBase m_Parent;

		#region constructor - initialization
		internal ModelDimensionAttributeTableHistories()
		{
			this.m_diction = this;
		}
		/// <exclude/>
		public bool Contains(long key)
		{return this.m_diction.Contains(key);}
		/// <exclude/>
		public void Clear()
		{}	

		
		/// <exclude/>
		public void Init(Root root, DataObjectBase Parent)
		{			
			this.m_Root = root;
			// Passing null keeps any parent set by an earlier Init; GetMembers needs that parent
			// for its type and ID.
			if (Parent != null) this.m_Parent = Parent;
			this.InitializeCollection();			
		}
		/// <exclude/>
		protected virtual bool InitializeCollection()
		{
			// Rows are fetched only while the collection is empty, so a second Init on a filled
			// collection returns false and does not reload.
			if(this.Count==0)
			{
				this.GetMembers();
				return true;
			}
			else
				return false;
		}
		/// <exclude/>
		private void GetMembers()
		{
			try
			{
				// The query key is the parent's object type plus its Guid as upper-case text.
				DataTable dt = this.m_Root.Data.SelectHistoryIDs(this.m_Parent.ObjectType(),this.m_Parent.Identification().ToString().ToUpper());
				ModelDimensionAttributeTableHistory l;
	
				foreach(DataRow dr in dt.Rows)
				{
					l= this.CreateMember (dr);
					if (l != null) this.AddMemberToCollection (l);
				
				}

			}
			catch (Exception e)
			{
				throw e;
			}
		}
		/// <exclude/>
		internal void AddMemberToCollection(ModelDimensionAttributeTableHistory Obj)
		{
			
			// Hashtable keys must be unique, so two rows with the same StampVersion make this Add
			// throw ArgumentException.
			m_diction.Add(Obj.StampVersion,Obj);
		}
		#endregion

		#region *** Accessors (Default and ID) ***
		/// <exclude/>
		private ModelDimensionAttributeTableHistories.ModelDimensionAttributeTableHistoriesEnumerator GetEnumerator()
		{
			// Wraps the base enumerator so that Current yields the history object from each
			// DictionaryEntry's Value instead of the entry itself.
			return new ModelDimensionAttributeTableHistories.ModelDimensionAttributeTableHistoriesEnumerator(base.GetEnumerator());
		}
		/// <exclude/>
		public class ModelDimensionAttributeTableHistoriesEnumerator
		{
			private System.Collections.IEnumerator baseEnumerator;
			/// <exclude/>
			public ModelDimensionAttributeTableHistoriesEnumerator(System.Collections.IEnumerator baseEnum)
			{
				this.baseEnumerator = baseEnum;
			}
			/// <exclude/>
			public bool MoveNext()
			{
				return this.baseEnumerator.MoveNext();
			}
			/// <exclude/>
			public ModelDimensionAttributeTableHistory Current
			{
				get
				{
					System.Collections.DictionaryEntry i = (System.Collections.DictionaryEntry) this.baseEnumerator.Current;				
					return (ModelDimensionAttributeTableHistory) i.Value;
				}
			}
			/// <exclude/>
			public void Reset()
			{
				this.baseEnumerator.Reset();
			}
		}
		/// <exclude/>
		public ModelDimensionAttributeTableHistory this[int index]
		{
			// Counts entries as the enumerator returns them, so index 2 yields the third one met.
			// This follows hash order, not version or insertion order, and an index below 0 or
			// past the end gives null.
			get 
			{	int i = -1;
				ModelDimensionAttributeTableHistory o = null;
				ModelDimensionAttributeTableHistories.ModelDimensionAttributeTableHistoriesEnumerator e = this.GetEnumerator();
				while (e.MoveNext())
				{i++; o= e.Current;if (i == index) return o;}
				return null;
			}
		}

		/// <exclude/>
		public ModelDimensionAttributeTableHistory this[DateTime Index]
		{ 
			get 
			{ 
				return this.TimeStamp(Index);
			}
		}
		/// <exclude/>
		private ModelDimensionAttributeTableHistory TimeStamp(DateTime TimeStamp)
		{
			// A linear scan that returns the first entry whose StampTime equals the argument
			// exactly, or null when none match.
			ModelDimensionAttributeTableHistory obj=null;
			ModelDimensionAttributeTableHistories.ModelDimensionAttributeTableHistoriesEnumerator enumerator = this.GetEnumerator();
			while (enumerator.MoveNext())
			{
				obj = enumerator.Current;
				if(obj!=null)
					if(obj.StampTime.Equals(TimeStamp))
						return obj;
			}
			return null;
		}

		/// <exclude/>
		public ModelDimensionAttributeTableHistory GetHistoryByVersion(int Version)
		{
			 ModelDimensionAttributeTableHistory obj = null;
			 ModelDimensionAttributeTableHistories.ModelDimensionAttributeTableHistoriesEnumerator enumerator = this.GetEnumerator();
			while (enumerator.MoveNext())
			{
				obj = enumerator.Current;
				if(obj.StampVersion == Version)
					return obj;
			}
			return null;
		}

		/// <exclude/>
		protected internal ModelDimensionAttributeTableHistory CreateMember (DataRow dr)
		{
			
			// Only RefreshStamp is applied here, so the row supplies the stamp while the ID,
			// dimension, attribute table and ordinal fields stay unset until RefreshMember runs.
			ModelDimensionAttributeTableHistory o = this.m_Root.Factory.CreateModelDimensionAttributeTableHistory (this.m_Root, this.m_Parent);
			if (o != null)
				o.RefreshStamp(dr);
		
			return o;
		}
		#endregion

	}
}
