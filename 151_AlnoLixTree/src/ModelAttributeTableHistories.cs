using System;
using System.Data;
using System.Collections;

namespace AlnoLix.Tree
{
	/// <summary>
	/// History entries of a model attribute table, keyed by version.
	/// </summary>
	public class ModelAttributeTableHistories:DictionaryBase//IDictionary
	{
		private IDictionary m_diction;
		private Root m_Root;
		private DataObjectBase m_Parent; 
		internal ModelAttributeTableHistories()
		{
			// The collection reaches its own DictionaryBase storage through the IDictionary
			// interface, so Contains and Add go through the base class checks.
			this.m_diction = this;
		}
		public bool Contains(long key)
		{
			return m_diction.Contains(key);
		}
		/// <summary>
		/// Hides the base Clear and does nothing, so the loaded entries stay and a later Init will
		/// not reload them.
		/// </summary>
		public	void Clear()
		{
		}

        public void Init(Root root, DataObjectBase Parent)
		{
			m_Root = root;
			// A null parent keeps the previous parent, and a first call with null fails once
			// GetMembers reads the parent.
			if( Parent != null )
			{
				m_Parent = Parent;
			}

			InitializeCollection();
		}

		// initialize the list
		protected virtual bool InitializeCollection()
		{
			
			// Loads only while empty, so repeated Init calls never add duplicates, which Add would
			// reject by throwing.
			if( this.Count == 0 )
			{
				// Fetch members
				GetMembers();

				return true;
			}

			return false;
		}
	
		/// <summary>
		/// Populates the list from the database.
		/// </summary>
		private void GetMembers()
		{
			try
			{
				DataTable dtblFolders = m_Root.Data.SelectHistoryIDs(this.m_Parent.ObjectType(), this.m_Parent.Identification().ToString().ToUpper());

				foreach(DataRow rowFolder in dtblFolders.Rows)
				{
					ModelAttributeTableHistory history = this.CreateMember(rowFolder);
					if( history != null )
					{
						this.AddMemberToCollection(history);
					}
				}

			}
			catch(Exception error)
			{
				// Rethrowing the caught object resets its stack trace to this line.
				throw(error);
			}
		}
	
		internal void AddMemberToCollection(ModelAttributeTableHistory Obj)
		{
			// The key is the stamp version, so two rows with the same version make Add throw and
			// stop the load.
			m_diction.Add(Obj.StampVersion, Obj);
		}

		/// <summary>
		/// The list instance indexer by position.
		/// </summary>
		public ModelAttributeTableHistory this[int index]
		{
			//Returns the specified element from the list.
			get
			{
				// Counts from -1 so the first entry gets position 0; positions follow hashtable
				// order, not version or time order.
				int	index2 = -1;		// Index

				ModelAttributeTableHistory obj = null;

				ModelAttributeTableHistoriesEnumerator Set = GetEnumerator();
				
				while(Set.MoveNext())
				{
					index2++;

					obj =Set.Current;

					if(index2 == index)
					{
						return(obj);
					}
				}

				// A negative or too large position gives null rather than an exception.
				return(null);
			}
		}


		private	ModelAttributeTableHistoriesEnumerator GetEnumerator() 
		{
			return new ModelAttributeTableHistoriesEnumerator(base.GetEnumerator());
		}  

		/// <summary>
		/// Implements an Enumerator class so this object works in a foreach statement.
		/// </summary>
		public class ModelAttributeTableHistoriesEnumerator 
		{
			System.Collections.IEnumerator baseEnumerator;

			public ModelAttributeTableHistoriesEnumerator(System.Collections.IEnumerator baseEnum) 
			{
				baseEnumerator = baseEnum;
			}

			public bool MoveNext() 
			{
				return baseEnumerator.MoveNext();
			}

			public ModelAttributeTableHistory Current 
			{
				get 
				{
					object retVal=  baseEnumerator.Current;
					return((ModelAttributeTableHistory)((DictionaryEntry)retVal).Value);
				}
			}

			public void Reset() 
			{
				baseEnumerator.Reset();
			}
		}


		/// <summary>
		/// The list instance indexer by time stamp.
		/// </summary>
		public ModelAttributeTableHistory this[DateTime Index]
		{
			//Returns the specified element from the list.
			get
			{
				return TimeStamp(Index);
			}
		}

		private ModelAttributeTableHistory TimeStamp(DateTime TimeStamp)
		{
			ModelAttributeTableHistory obj = null;
			ModelAttributeTableHistoriesEnumerator Set = GetEnumerator();
			
			while(Set.MoveNext())
			{
				obj = Set.Current;

				if(obj != null)
				{
					// Needs an exact DateTime match, ticks included; the first match in
					// enumeration order wins.
					if(obj.StampTime.Equals(TimeStamp))
					{
						return obj;

					}
				}
			}
			
			return null;
		}

		public ModelAttributeTableHistory GetHistoryByVersion(int Version)
		{
			ModelAttributeTableHistory List = null;
			ModelAttributeTableHistoriesEnumerator Set = GetEnumerator();
			while(Set.MoveNext())
			{
				List =Set.Current;
				// A linear scan; Contains takes a long key while the stored key is the stamp
				// version.
				if(List.StampVersion == Version)
				{
					return(List);
				}
			}
			return(null);
		}
		protected internal ModelAttributeTableHistory CreateMember(DataRow dr)
		{
			ModelAttributeTableHistory obj = null;

			// Create the specialized object
			obj = this.m_Root.Factory.CreateModelAttributeTableHistory(m_Root, this.m_Parent);
			if( obj != null )
			{
				// Refresh the object stamp
				obj.RefreshStamp(dr);
			}

			return(obj);
		}
		
	}
}
