/*
 * Keeps the history entries of one parent object in a dictionary keyed by each entry's
 * StampVersion, filled from the database when Init finds it empty. GetMembers asks m_Root.Data for
 * the parent's history rows. CreateMember turns each row into an entry through m_Root.Factory, and
 * AddMemberToCollection stores it. Lookups by position, time stamp or version all walk the nested
 * enumerator, which unwraps dictionary entries into history objects.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;


namespace AlnoLix.Tree
{
	/// <summary>
	/// Summary description for ModelAttributeTableMapHistories.
	/// </summary>
	public class ModelAttributeTableMapHistories : DictionaryBase
	{
		#region Class Attributes	
	
		/// <summary>
		/// Refers to this same object typed as IDictionary, so Add and Contains go through
		/// DictionaryBase's interface implementation. A duplicate StampVersion makes Add throw
		/// ArgumentException, which aborts the load.
		/// </summary>
		private IDictionary m_diction;
		private Root m_Root; 
		private DataObjectBase m_Parent;
		#endregion
		
		internal ModelAttributeTableMapHistories()
		{
			m_diction = this;
		}

		public bool Contains(Int64 key)
		{
			return m_diction.Contains(key);
		}

		public void Clear()
		{
					
		}

		/// <summary>
		/// A null Parent keeps the earlier one, so the first call needs a non-null Parent or
		/// GetMembers fails on m_Parent.
		/// </summary>
		public void Init(Root root, DataObjectBase Parent) 
		{
			m_Root = root;
			
			if(Parent != null) 
			{
				m_Parent = Parent; 
			}		
			
			InitializeCollection();	
		}

		/// <summary>
		/// Returns true when a load was attempted. An empty database result leaves Count at zero,
		/// so the next Init queries again.
		/// </summary>
		protected virtual bool InitializeCollection()				
		{
			if(Count == 0)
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
				// The parent's identification is passed as upper-case text, together with its
				// object type.
				DataTable Ids = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());

				ModelAttributeTableMapHistory obj;
				foreach(DataRow dr in Ids.Rows)
				{				
					obj = CreateMember(dr);

					// A null from the factory skips that row instead of failing the load.
					if (obj != null)
					{
						AddMemberToCollection(obj);
					}
				}
			}
			catch(Exception e)
			{
				throw e;
			}
		}
		
		internal void AddMemberToCollection(ModelAttributeTableMapHistory Obj)
		{
			m_diction.Add(Obj.StampVersion, Obj);
		}

		public ModelAttributeTableMapHistory this[int index]
		{			
			get 
			{		
				// Position follows the dictionary's hash enumeration order, not version or time
				// order. A negative or too large index returns null after walking all entries.
				int i = -1;
				ModelAttributeTableMapHistory obj = null;
				ModelAttributeTableMapHistoriesEnumerator enu = GetEnumerator();								
				while(enu.MoveNext())
				{
					i++;
					obj = enu.Current;
					if(i == index)
					{
						return obj;
					}
				}
				return null;			
			}			
		}

		private new ModelAttributeTableMapHistoriesEnumerator GetEnumerator()
		{
			return new ModelAttributeTableMapHistoriesEnumerator(base.GetEnumerator());
		}

		public ModelAttributeTableMapHistory this[DateTime Index]
		{
			get 
			{
				return TimeStamp(Index);
			}
		}

		private ModelAttributeTableMapHistory TimeStamp(DateTime TimeStamp)
		{
			ModelAttributeTableMapHistory obj = null;
			ModelAttributeTableMapHistoriesEnumerator enu = GetEnumerator();
			while(enu.MoveNext())
			{
				obj = enu.Current;
				if(obj != null)
				{
					// DateTime.Equals compares ticks, so only an exactly equal stamp matches.
					if(obj.StampTime.Equals(TimeStamp))
					{
						return obj;
					}
				}
			}
			return null;			
		}
  
		public ModelAttributeTableMapHistory GetHistoryByVersion(int Version)
		{
			ModelAttributeTableMapHistory obj = null;
			ModelAttributeTableMapHistoriesEnumerator enu = GetEnumerator();
			while(enu.MoveNext())
			{
				obj = enu.Current;
				if(obj.StampVersion == Version)
				{
					return obj;
				}
			}
			return null;			
		}

		protected internal ModelAttributeTableMapHistory CreateMember(DataRow dr)
		{			    
			ModelAttributeTableMapHistory ModelAttributeTableMapHistory = m_Root.Factory.CreateModelAttributeTableMapHistory(m_Root, m_Parent);
			if(ModelAttributeTableMapHistory != null) 
			{
				ModelAttributeTableMapHistory.RefreshStamp(dr);
			}
			return ModelAttributeTableMapHistory;	  			
		}

		public class ModelAttributeTableMapHistoriesEnumerator
		{
			private IEnumerator baseEnumerator;

			public ModelAttributeTableMapHistoriesEnumerator(IEnumerator baseEnum)
			{
				baseEnumerator = baseEnum;
			}

			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}

			public ModelAttributeTableMapHistory Current
			{
				get
				{
					object obj = baseEnumerator.Current;
					return (ModelAttributeTableMapHistory)(((DictionaryEntry)obj).Value);
				}
			}
	
			public void Reset()
			{
				baseEnumerator.Reset();
			}
		}



	}
}
