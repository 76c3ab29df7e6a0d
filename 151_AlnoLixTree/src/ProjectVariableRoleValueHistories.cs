using System.Collections;
using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	/// <summary>
	/// A object containing collections of members
	/// </summary>	
	public class ProjectVariableRoleValueHistories : DictionaryBase
	{
		/// <summary>
		/// Same object as the base Dictionary, kept so keys and values go through the
		/// DictionaryBase storage that the enumerator walks.
		/// </summary>
		private IDictionary m_diction;
		// these are references not to be destroyed
		private Root m_Root;
		private DataObjectBase m_Parent;
		
		#region --- Constructor ---

		/// <summary>
		/// Internal Constructor
		/// </summary>
		internal ProjectVariableRoleValueHistories()
		{
			m_diction = Dictionary;
		}
		
		#endregion

		#region Public Methods
		/// <summary>
		/// Searches for the specified key and returns true if found; false  otherwise.
		/// </summary>
		/// <param name="key">The key to locate.</param>
		/// <returns></returns>
		public bool Contains(long key)
		{
			return m_diction.Contains(key);
		}
		
		/// <summary>
		/// Does nothing; the loaded histories are kept.
		/// </summary>
		public void Clear()
		{
		}
		
		/// <summary>
		/// Internal initialization.
		/// </summary>
		/// <param name="root">The root object reference of the object.</param>
		/// <param name="Parent">The parent of the object.</param>
		public void Init(Root root, DataObjectBase Parent)
		{
			m_Root = root;
			// A null Parent keeps the earlier parent; GetMembers then needs m_Parent set, so the
			// first Init must pass one.
			if (Parent != null) m_Parent = Parent;
			InitializeCollection();
		}
		
		#endregion

		#region Protected_Methods_and_Properties
		
		/// <summary>
		/// Initializes the collection.
		/// </summary>
		protected virtual bool InitializeCollection()
		{
			// Loads only into an empty collection, so a second Init on a filled one does not
			// reload or add duplicates.
			if (Count == 0)
			{
				GetMembers();
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Get the member from a database. Populate members with data.
		/// </summary>
		private void GetMembers()
		{
			try
			{				
				//call to MO for collection's items
				DataTable tb = this.m_Root.Data.SelectHistoryIDs(this.m_Parent.ObjectType(),this.m_Parent.Identification().ToString().ToUpper());				
				ProjectVariableRoleValueHistory aux = null;
				foreach(DataRow dr in tb.Rows) 
				{
					aux = CreateMember(dr);
					// Rows for which the factory returns null are skipped, so Count can be lower
					// than the row count.
					if(aux != null) AddMemberToCollection(aux);
				}
			}
			catch(System.Exception e)
			{
				throw e;
			}
		}
		
		internal void AddMemberToCollection(ProjectVariableRoleValueHistory Obj)
		{
			// Keyed by StampVersion, so two rows with the same version make Add throw and stop the
			// load part way.
			this.m_diction.Add(Obj.StampVersion,Obj);
		}
		
		#endregion

		#region Public properties
		/// <summary>
		/// Gets the history in the collection, by integer index.
		/// </summary>
		public ProjectVariableRoleValueHistory this [int index] 
		{	
			get 
			{
				// Walks the dictionary in its own enumeration order, which is not tied to version
				// order; an index out of range, negative or too large, gives null rather than an
				// exception.
				int i = -1;
				ProjectVariableRoleValueHistory aux = null;
				ProjectVariableRoleValueHistoriesEnumerator enumerator = GetEnumerator();
				while(enumerator.MoveNext()) 
				{
					i++;
					aux = enumerator.Current;
					if (i == index) return aux;
				}
				return null;
			}
		}
		
		/// <summary>
		/// Creates an enumerator for the histories.
		/// </summary>
		/// <returns></returns>
		private ProjectVariableRoleValueHistoriesEnumerator GetEnumerator() 
		{
			return new ProjectVariableRoleValueHistoriesEnumerator(base.GetEnumerator());
		}
		
		
		/// <summary>
		/// Gets the history in the collection, using a time stamp.
		/// </summary>
		public ProjectVariableRoleValueHistory this [System.DateTime Index]
		{
			get
			{
				return this.TimeStamp(Index);
			}
		}	
		
		private ProjectVariableRoleValueHistory TimeStamp(System.DateTime TimeStamp)
		{
			ProjectVariableRoleValueHistory ms = null;
			ProjectVariableRoleValueHistoriesEnumerator enumerator = GetEnumerator();
			while(enumerator.MoveNext()) 
			{
				ms = enumerator.Current;
				if(ms != null)
				{
					// Needs an exact DateTime match, ticks included; the nearest earlier version
					// is not returned.
					if (ms.StampTime.Equals(TimeStamp))
					{
						return ms;
					}
				}
			}
			return null;
		}
		
		public ProjectVariableRoleValueHistory GetHistoryByVersion(int Version)
		{
			ProjectVariableRoleValueHistory ms = null;
			ProjectVariableRoleValueHistoriesEnumerator enumerator = GetEnumerator();
			while(enumerator.MoveNext()) 
			{
				ms = enumerator.Current;
				// Linear scan; null entries are not checked here, unlike the time lookup.
				if (ms.StampVersion == Version)
				{
					return ms;
				}
			}
			return null;
		}
		#endregion

		#region Class ProjectVariableRoleValueHistoriesEnumerator

		/// <summary>
		/// Helper class to work with generics and indexers and iteration.
		/// </summary>
		public class ProjectVariableRoleValueHistoriesEnumerator 
		{
			/// <summary>
			/// Internal enumerator that is being encapsulating.
			/// </summary>
			IEnumerator baseEnumerator;
			
			/// <summary>
			/// Creates a new instance of the class.
			/// </summary>
			/// <param name="baseEnum">Enumerator being encapulated / wrapped.</param>
			public ProjectVariableRoleValueHistoriesEnumerator(IEnumerator baseEnum)
			{
				baseEnumerator = baseEnum;
			}
			
			/// <summary>
			/// Moves the pointer of the iteration to the next element.
			/// </summary>
			/// <returns></returns>
			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}
			
			/// <summary>
			/// Gets the Current element in the internal collection.
			/// </summary>
			public ProjectVariableRoleValueHistory Current
			{
				get
				{
					object currentElement =  baseEnumerator.Current;					
					// The base enumerator yields DictionaryEntry pairs; the value is the history,
					// the key its version.
					DictionaryEntry Aux = (DictionaryEntry)currentElement;					
					return (ProjectVariableRoleValueHistory)Aux.Value;
				}
			}
			
			/// <summary>
			/// Resets the iteration to start from the first element.
			/// </summary>
			public void Reset()
			{
				baseEnumerator.Reset();
			}
		}
		#endregion
		
		#region Factory methods
		protected internal ProjectVariableRoleValueHistory CreateMember(DataRow dr)
		{
			ProjectVariableRoleValueHistory obj = this.m_Root.Factory.CreateProjectVariableRoleValueHistory(this.m_Root, this.m_Parent);
			// Only the stamp is read from the row here; the other members of a history are loaded
			// apart from it.
			if (obj != null) obj.RefreshStamp(dr);
			return obj;
		}			
		#endregion
	}
}
