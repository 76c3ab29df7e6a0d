using System;
using System.Collections;
using System.Data;
namespace AlnoLix.Tree
{
	/// <summary>
	/// This is a dictionary of the history entries of a data object, keyed by version.
	/// </summary>
	public class SsoManualUserPropertyValueHistories : System.Collections.DictionaryBase
	{
		#region Class Level Variables
		private System.Collections.IDictionary m_diction;
		private Root m_Root;
		private DataObjectBase m_Parent;
		#endregion	
		
	
		#region Constructor
		/// <summary>
		/// Constructs the history collection
		/// </summary>
		internal SsoManualUserPropertyValueHistories()
		{
			// Routing through the IDictionary view stores entries in the base class's inner
			// Hashtable, so an Add with a version key that is already present throws
			// ArgumentException.
			m_diction = this;
		}

		#endregion

		#region Properties
		/// <summary>
		/// Returns whether a key exists in the collection
		/// </summary>
		/// <param name="key">SsoManualUserPropertyValueHistory version</param>
		/// <returns>True or False</returns>
		public bool Contains(long key) 
		{
			return m_diction.Contains(key);
		}
		
		public void Clear()
		{
		}

		#endregion

		#region Public Methods
		/// <summary>
		/// Initializes the member if not already set
		/// </summary>
		/// <param name="root">Associated Root</param>
		/// <param name="Parent">Associated Parent</param>
		public void Init(Root root, DataObjectBase Parent)
		{			
			// A null Parent keeps any parent set by an earlier call. The first call needs a
			// non-null Parent because GetMembers reads it.
			m_Root = root;

			if (Parent != null)
			{
				m_Parent = Parent;
			}
		
			// This loads only while the collection is empty, so calling Init again does not reload
			// or duplicate entries.
			InitializeCollection();
		}
		
		protected virtual bool InitializeCollection()
		{
			//Initializes the collection with the Root Members 
			if (Count == 0)
			{
				// True means the entries were loaded from the data store. False means the existing
				// entries were kept.
				GetMembers();
				return true;
			}
			else
			{
				return false;
			}

		}

		private void GetMembers() 
		{
			try
			{
				// The parent's identification is passed as an upper-case string.
				DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());				
			
				SsoManualUserPropertyValueHistory temp;
				foreach( DataRow dr in dt.Rows)					
				{
					// The stamp is read from the row before the entry is added, so its version is
					// set before it is used as the key.
					temp = CreateMember(dr);
					if (temp != null) 
					{
						// A null from the factory is skipped, so the count can be lower than the
						// number of rows.
						AddMemberToCollection(temp);
					}		
				}		
			}
			catch(Exception exp)
			{
				throw exp;
			}
		}

		internal void AddMemberToCollection(SsoManualUserPropertyValueHistory Obj)
		{
			m_diction.Add(Obj.StampVersion,Obj);
		}
		
		/// <summary>
		/// Get a SsoManualUserPropertyValueHistory from an index
		/// </summary>
		/// <remarks>
		/// This should not be used in any kind of a for loop because the enumerator must step through all the 
		/// members every time accessing this function
		/// </remarks>
		public SsoManualUserPropertyValueHistory this[int index]
		{
			get
			{ 
				// Positions follow the Hashtable's internal order, not version order. A negative
				// or too-large index returns null. Each call walks from the start, so the cost is
				// linear.
				int intIndex = -1;

				SsoManualUserPropertyValueHistory temp = null;

				SsoManualUserPropertyValueHistoriesEnumerator enumerator = GetEnumerator();

				while (enumerator.MoveNext())
				{
					intIndex++;
					temp = enumerator.Current;

					if (intIndex == index)
					{
						return temp;
					}
				}

				return null;
			}
		}		
		
		private SsoManualUserPropertyValueHistoriesEnumerator GetEnumerator() 
		{
			return new SsoManualUserPropertyValueHistoriesEnumerator( base.GetEnumerator() );
		}

		/// <summary>
		/// Get a SsoManualUserPropertyValueHistory by timestamp
		/// </summary>
		public SsoManualUserPropertyValueHistory this[DateTime Index]
		{
			get
			{
				return TimeStamp(Index);

			}
		}		

		private SsoManualUserPropertyValueHistory TimeStamp(DateTime TimeStamp) 
		{
			SsoManualUserPropertyValueHistory hst = null;
			
			SsoManualUserPropertyValueHistoriesEnumerator enumerator = GetEnumerator();			
					
			while(enumerator.MoveNext()) 
			{
				hst = enumerator.Current;	
				if (hst != null) 
				{				
					// DateTime.Equals compares ticks exactly, so a time that differs by any
					// fraction does not match. The first match in hash order is returned.
					if(hst.StampTime.Equals(TimeStamp)) 
					{					
						return hst;
					}
				}
			}

			return null;
		}

		public SsoManualUserPropertyValueHistory GetHistoryByVersion(int Version) 
		{
			SsoManualUserPropertyValueHistory hst = null;
			
			SsoManualUserPropertyValueHistoriesEnumerator enumerator = GetEnumerator();			
					
			while(enumerator.MoveNext()) 
			{
				hst = enumerator.Current;			
				// This is a linear scan by value rather than a key lookup.
				if(hst.StampVersion == Version) 
				{					
					return hst;
				}
			}

			return null;
		}

		 
		/// <summary>
		/// Create a single Member based on the DataRow
		/// </summary>
		/// <param name="dr">DataRow to be used to load the member</param>
		/// <returns>An new instance of a member</returns>		
		protected internal SsoManualUserPropertyValueHistory CreateMember( DataRow  dr) 
		{      
			// The factory may return null, and callers must allow for it.
			SsoManualUserPropertyValueHistory obj = m_Root.Factory.CreateSsoManualUserPropertyValueHistory(m_Root, m_Parent);  
           
			if (obj != null)
			{
				obj.RefreshStamp(dr);
			}
           
			return obj;  
		}		

		#endregion Public Methods

		#region DictionaryEnumerator
		  public class SsoManualUserPropertyValueHistoriesEnumerator
		  {
		  private IEnumerator baseEnumerator;
		   
		     public SsoManualUserPropertyValueHistoriesEnumerator(IEnumerator baseEnum) 
		     {
			     baseEnumerator = baseEnum;
		     }
		 
		     public bool MoveNext() 
		     {
			     return baseEnumerator.MoveNext();
		     }
		 
		     public SsoManualUserPropertyValueHistory Current 
		     {
                 
			     get 
			     {
				     object o = baseEnumerator.Current;
				     // Each base item is a DictionaryEntry, and the history is its Value. Reading
				     // this before MoveNext or after the end throws from the base enumerator.
				     return (SsoManualUserPropertyValueHistory)((DictionaryEntry)o).Value;
			     }
		     }
		 
		     public void Reset() 
		     {
			     baseEnumerator.Reset();
		     }
		  }
		#endregion //DictionaryEnumerator
	 
	}
}
