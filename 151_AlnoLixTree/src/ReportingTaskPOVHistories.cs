using System;
using System.Collections;
using System.Data;
namespace AlnoLix.Tree
{
	/// <summary>
	/// This is a dictionary of the history entries of a data object, keyed by version.
	/// </summary>
	public class ReportingTaskPOVHistories : System.Collections.DictionaryBase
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
		internal ReportingTaskPOVHistories()
		{
			// Routing through the IDictionary view stores entries in the base class's inner
			// Hashtable, so adding an existing version key throws ArgumentException.
			m_diction = this;
		}

		#endregion

		#region Properties
		/// <summary>
		/// Returns whether a key exists in the collection
		/// </summary>
		/// <param name="key">ReportingTaskPOVHistory version</param>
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
			m_Root = root;

			// A null Parent keeps the parent from an earlier call. The first call needs one,
			// because GetMembers reads it.
			if (Parent != null)
			{
				m_Parent = Parent;
			}
		
			// This loads only while the collection is empty, so repeated calls do not reload or
			// duplicate entries.
			InitializeCollection();
		}
		
		protected virtual bool InitializeCollection()
		{
			//Initializes the collection with the Root Members 
			if (Count == 0)
			{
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
				// The parent's identification is passed upper-cased.
				DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());				
			
				ReportingTaskPOVHistory temp;
				foreach( DataRow dr in dt.Rows)					
				{
					// RefreshStamp runs before the add, so StampVersion is set before it becomes
					// the key.
					temp = CreateMember(dr);
					if (temp != null) 
					{
						// A null from the factory is skipped, so the count may be lower than the
						// row count.
						AddMemberToCollection(temp);
					}		
				}		
			}
			catch(Exception exp)
			{
				throw exp;
			}
		}

		internal void AddMemberToCollection(ReportingTaskPOVHistory Obj)
		{
			m_diction.Add(Obj.StampVersion,Obj);
		}
		
		/// <summary>
		/// Get a ReportingTaskPOVHistory from an index
		/// </summary>
		/// <remarks>
		/// This should not be used in any kind of a for loop because the enumerator must step through all the 
		/// members every time accessing this function
		/// </remarks>
		public ReportingTaskPOVHistory this[int index]
		{
			get
			{ 
				// Order is the Hashtable's internal order, not version order. An index outside the
				// range returns null. Each call walks from the start.
				int intIndex = -1;

				ReportingTaskPOVHistory temp = null;

				ReportingTaskPOVHistoriesEnumerator enumerator = GetEnumerator();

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
		
		private ReportingTaskPOVHistoriesEnumerator GetEnumerator() 
		{
			return new ReportingTaskPOVHistoriesEnumerator( base.GetEnumerator() );
		}

		/// <summary>
		/// Get a ReportingTaskPOVHistory by timestamp
		/// </summary>
		public ReportingTaskPOVHistory this[DateTime Index]
		{
			get
			{
				return TimeStamp(Index);

			}
		}		

		private ReportingTaskPOVHistory TimeStamp(DateTime TimeStamp) 
		{
			ReportingTaskPOVHistory hst = null;
			
			ReportingTaskPOVHistoriesEnumerator enumerator = GetEnumerator();			
					
			while(enumerator.MoveNext()) 
			{
				hst = enumerator.Current;	
				if (hst != null) 
				{				
					// The tick values must be exactly equal. The first match in hash order wins.
					if(hst.StampTime.Equals(TimeStamp)) 
					{					
						return hst;
					}
				}
			}

			return null;
		}

		public ReportingTaskPOVHistory GetHistoryByVersion(int Version) 
		{
			ReportingTaskPOVHistory hst = null;
			
			ReportingTaskPOVHistoriesEnumerator enumerator = GetEnumerator();			
					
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
		protected internal ReportingTaskPOVHistory CreateMember( DataRow  dr) 
		{      
			// The factory may return null, and callers must allow for it.
			ReportingTaskPOVHistory obj = m_Root.Factory.CreateReportingTaskPOVHistory(m_Root, m_Parent);  
           
			if (obj != null)
			{
				obj.RefreshStamp(dr);
			}
           
			return obj;  
		}		

		#endregion Public Methods

		#region DictionaryEnumerator
		  public class ReportingTaskPOVHistoriesEnumerator
		  {
		  private IEnumerator baseEnumerator;
		   
		     public ReportingTaskPOVHistoriesEnumerator(IEnumerator baseEnum) 
		     {
			     baseEnumerator = baseEnum;
		     }
		 
		     public bool MoveNext() 
		     {
			     return baseEnumerator.MoveNext();
		     }
		 
		     public ReportingTaskPOVHistory Current 
		     {
                 
			     get 
			     {
				     object o = baseEnumerator.Current;
				     // Base items are DictionaryEntry values, and the history is the Value.
				     // Reading this before MoveNext or past the end throws from the base
				     // enumerator.
				     return (ReportingTaskPOVHistory)((DictionaryEntry)o).Value;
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
