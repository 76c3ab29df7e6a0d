using System;
using System.Data;
using System.Runtime.InteropServices;

namespace AlnoLix_ComTree60 {
	
	/// <summary>
	/// The history collection object for data type SsoPropertyDefinition
	/// </summary>
	[ClassInterface(ClassInterfaceType.AutoDual), ComVisible(true)]
	[System.ComponentModel.Description("The history collection object for data type SsoPropertyDefinition")]
	[Guid("40debb09-fe30-4a4b-81d6-a86ace84f308")]
	public class SsoPropertyDefinitionHistories: System.Collections.DictionaryBase{

		private System.Collections.IDictionary	m_diction;        
        private Root m_Root;
		private DataObjectBase m_Parent;

		internal SsoPropertyDefinitionHistories(Root root) {
			// This instance is kept as an IDictionary so Add and Contains go through the base
			// hashtable.
			m_diction = this; 
			m_Root = root;         
		}

		#region Public Methods

		/// <summary>Tests if the member with the long/Key key is contained in this collection.</summary>
		[DispId(50000)]
		[System.ComponentModel.Description("Tests if the member with the long/Key key is contained in this collection.")]
		public bool Contains(long key) { return m_diction.Contains(key); }

		/// <summary>This method is empty and does nothing. It prevents from being executed.</summary>
		[DispId(50001)]
		[System.ComponentModel.Description("This method is empty and does nothing. It prevents from being executed.")]
		new public void Clear() {}

		#endregion Public Methods

		#region Internal Methods
		/// <summary>
		/// Init the collection with the object related to the parent only </summary>
		///<param name="Parent">The parent can be one of the following types: Object or Property </param>
		[DispId(50002)]
		[System.ComponentModel.Description("Init the collection with the object related to the parent only")]
		public void Init(DataObjectBase Parent)
		{
			try 
			{	
				// A null Parent keeps the earlier parent; without one, GetMembers fails and the
				// error is wrapped in COMTreeException.
				if (Parent != null)
					m_Parent = Parent;
				InitializeCollection();
			}
			catch(Exception ex) 
			{
				throw new COMTreeException(ex);
			}
		}

		/// <summary>return bool depend whether create objects or not</summary>
		
		protected virtual bool InitializeCollection()
		{
			// Members are loaded only while the collection is empty, so repeating Init neither
			// reloads nor duplicates entries.
			if(this.Count == 0)
			{
				this.GetMembers();
				return true;
			}
			return false;
		}
		/// <summary>Retrieves all objects from the database which match the Init decription.</summary>
		private void GetMembers()
		{
			try 
			{		

				// The query selects history rows by the parent's object type and upper-case Guid
				// text.
				DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(),m_Parent.Identification().ToString().ToUpper());
				foreach(DataRow dr in dt.Rows)
				{					
					SsoPropertyDefinitionHistory Obj = CreateMember(dr);
					if(Obj != null) this.AddMemberToCollection(Obj);
				}
			}
			catch(Exception e) {
				throw e;
			}
		}

		/// <summary>
		/// Adds a member to this collection.
		/// </summary>
		/// <param name="Obj">The SsoPropertyDefinitionHistory to be added.</param>
		internal void AddMemberToCollection(SsoPropertyDefinitionHistory Obj) 
		{	
			// Entries are keyed by StampVersion, so a repeated version in the result makes Add
			// throw ArgumentException and stops the load.
			m_diction.Add(Obj.StampVersion, Obj);
		}

		#endregion Internal Methods

		#region Public Properties

		/// <summary>
		/// Returns a SsoPropertyDefinitionHistory by index. Returns null if no SsoPropertyDefinitionHistory with the given index was found.
		/// </summary>
		/// <param name="index">The zero based index of the SsoPropertyDefinitionHistory to be retrieved.</param>
		/// <returns>SsoPropertyDefinitionHistory the SsoPropertyDefinitionHistory with the given index.</returns>
		[DispId(50010)]
		[System.ComponentModel.Description("Returns a SsoPropertyDefinitionHistory by index. Returns null if no SsoPropertyDefinitionHistory with the given index was found.")]
		public SsoPropertyDefinitionHistory Item(int index)
		{	
			int i = -1;
			SsoPropertyDefinitionHistory Obj = null;
			// Positions follow hashtable enumeration order, not version or time order; an index
			// means something only while the content is unchanged.
			SsoPropertyDefinitionHistoriesEnumerator enumerator = GetEnumerator();
			while (enumerator.MoveNext())
			{			
				i++;		
				Obj = enumerator.Current;
				// An index below zero or past the end is never matched, so the method returns null
				// after a full walk.
				if (i == index) return Obj;
			}
			return null;
		}

		#endregion Public Properties

		#region SsoPropertyDefinitionHistoriesEnumerator

		public class SsoPropertyDefinitionHistoriesEnumerator
		{
			private System.Collections.IEnumerator baseEnumerator;

			public SsoPropertyDefinitionHistoriesEnumerator(System.Collections.IEnumerator baseEnum)
			{
				this.baseEnumerator = baseEnum; 
			}

			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}

			/// <summary>
			/// Returns the SsoPropertyDefinitionHistory in the collection pointed
			/// to by the current iterator position if the iterator 
			/// is logically between items the function return value 
			/// is unpredicted.
			/// </summary>
			/// <returns>
			/// SsoPropertyDefinitionHistory the current item pointed to by the iterator.
			/// </returns>
			public SsoPropertyDefinitionHistory Current
			{
				get 
				{
					object tmp = baseEnumerator.Current;
					// The base enumerator yields DictionaryEntry pairs; the value holds the
					// history object.
					return (SsoPropertyDefinitionHistory)((System.Collections.DictionaryEntry)tmp).Value;
				}
			}

			public void Reset()
			{
				baseEnumerator.Reset();
			}
		}

		#endregion SsoPropertyDefinitionHistoriesEnumerator

		private SsoPropertyDefinitionHistoriesEnumerator GetEnumerator()
		{
			return new SsoPropertyDefinitionHistoriesEnumerator(base.GetEnumerator());
		}							

		/// <summary>
		/// Returns a SsoPropertyDefinitionHistory by time stamp.
		/// Returns null if no SsoPropertyDefinitionHistory with the correct timestamp was found.
		/// </summary>
		/// <param name="Index">The time stamp.</param>
		/// <returns>SsoPropertyDefinitionHistory the SsoPropertyDefinitionHistory with the given index.</returns>
		[DispId(50011)]
		[System.ComponentModel.Description("Returns a SsoPropertyDefinitionHistory by time stamp.Returns null if no SsoPropertyDefinitionHistory with the correct timestamp was found.")]
		public SsoPropertyDefinitionHistory ItemByTime(DateTime Index)
		{	
			return TimeStamp(Index);
		}

		/// <summary>
		/// Returns a SsoPropertyDefinitionHistory by time stamp.
		/// Returns null if no SsoPropertyDefinitionHistory with the correct timestamp was found.
		/// </summary>
		/// <param name="TimeStamp">The time stamp of the collection item to be retrieved.</param>
		/// <returns>SsoPropertyDefinitionHistory the SsoPropertyDefinitionHistory with the given time stamp.</returns>
		private SsoPropertyDefinitionHistory TimeStamp(DateTime TimeStamp)
		{
			SsoPropertyDefinitionHistory Obj = null;
			SsoPropertyDefinitionHistoriesEnumerator enumerator = GetEnumerator();
			while (enumerator.MoveNext())
			{						
				Obj = enumerator.Current;
				if (Obj != null)
				{
					// Only an exactly equal DateTime matches; the nearest earlier version is not
					// returned.
					if (Obj.StampTime.Equals(TimeStamp)) return Obj;
				}
			}
			return null;
		}

		/// <summary>
		/// Returns a SsoPropertyDefinitionHistory by version. Returns null if no SsoPropertyDefinitionHistory with the given version was found.
		/// </summary>
		/// <param name="Version">The version to be retrieved.</param>
		/// <returns>SsoPropertyDefinitionHistory the SsoPropertyDefinitionHistory with the given version.</returns>
		[DispId(50012)]
		[System.ComponentModel.Description("Returns a SsoPropertyDefinitionHistory by version. Returns null if no SsoPropertyDefinitionHistory with the given version was found.")]
		public SsoPropertyDefinitionHistory GetHistoryByVersion(int Version)
		{	
			SsoPropertyDefinitionHistory Obj = null;
			SsoPropertyDefinitionHistoriesEnumerator enumerator = GetEnumerator();
			while (enumerator.MoveNext())
			{						
				Obj = enumerator.Current;
				// Every entry is scanned linearly, though the dictionary key is the same version.
				if (Obj.StampVersion == Version) return Obj;
			}
			return null;
		}

		/// <summary>
		/// Method to overwrite to create another Instance derived from DataObjectsBase
		/// </summary>
		protected internal SsoPropertyDefinitionHistory CreateMember(DataRow dr)
		{
			// Each row sets only the stamp data; the remaining fields of the history are loaded
			// later.
			SsoPropertyDefinitionHistory Obj = new SsoPropertyDefinitionHistory(m_Root, m_Parent);
			if (Obj != null)
				Obj.RefreshStamp(dr);
			return Obj;
		}
	}
}
