using System;
using System.Data;
using System.Runtime.InteropServices;

namespace AlnoLix_ComTree60 {
	
	/// <summary>
	/// The history collection object for data type XMLType
	/// </summary>
	[ClassInterface(ClassInterfaceType.AutoDual), ComVisible(true)]
	[System.ComponentModel.Description("The history collection object for data type XMLType")]
	[Guid("258af29c-3efc-4de2-9ec8-67cd566e00e4")]
	public class XMLTypeHistories: System.Collections.DictionaryBase{

		private System.Collections.IDictionary	m_diction;        
        private Root m_Root;
		private DataObjectBase m_Parent;

		internal XMLTypeHistories(Root root) {
			// The dictionary view of this instance is kept so Add and Contains use the non-generic
			// IDictionary members.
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
				// A null parent keeps the previous parent; with none set before, loading fails and
				// is wrapped in COMTreeException.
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
			// Loading happens only when the collection is empty, so a second Init does not reload
			// or add duplicates.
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

				// History rows are chosen by parent object type and upper-case ID.
				DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(),m_Parent.Identification().ToString().ToUpper());
				foreach(DataRow dr in dt.Rows)
				{					
					XMLTypeHistory Obj = CreateMember(dr);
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
		/// <param name="Obj">The XMLTypeHistory to be added.</param>
		internal void AddMemberToCollection(XMLTypeHistory Obj) 
		{	
			// StampVersion is the key, so two rows with the same version make Add throw
			// ArgumentException.
			m_diction.Add(Obj.StampVersion, Obj);
		}

		#endregion Internal Methods

		#region Public Properties

		/// <summary>
		/// Returns a XMLTypeHistory by index. Returns null if no XMLTypeHistory with the given index was found.
		/// </summary>
		/// <param name="index">The zero based index of the XMLTypeHistory to be retrieved.</param>
		/// <returns>XMLTypeHistory the XMLTypeHistory with the given index.</returns>
		[DispId(50010)]
		[System.ComponentModel.Description("Returns a XMLTypeHistory by index. Returns null if no XMLTypeHistory with the given index was found.")]
		public XMLTypeHistory Item(int index)
		{	
			int i = -1;
			XMLTypeHistory Obj = null;
			// The order follows the underlying hashtable, not version or time, so an index is
			// stable only while the collection is unchanged.
			XMLTypeHistoriesEnumerator enumerator = GetEnumerator();
			while (enumerator.MoveNext())
			{			
				i++;		
				Obj = enumerator.Current;
				// A negative or too large index walks the whole collection and returns null.
				if (i == index) return Obj;
			}
			return null;
		}

		#endregion Public Properties

		#region XMLTypeHistoriesEnumerator

		public class XMLTypeHistoriesEnumerator
		{
			private System.Collections.IEnumerator baseEnumerator;

			public XMLTypeHistoriesEnumerator(System.Collections.IEnumerator baseEnum)
			{
				this.baseEnumerator = baseEnum; 
			}

			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}

			/// <summary>
			/// Returns the XMLTypeHistory in the collection pointed
			/// to by the current iterator position if the iterator 
			/// is logically between items the function return value 
			/// is unpredicted.
			/// </summary>
			/// <returns>
			/// XMLTypeHistory the current item pointed to by the iterator.
			/// </returns>
			public XMLTypeHistory Current
			{
				get 
				{
					object tmp = baseEnumerator.Current;
					// Dictionary enumeration yields DictionaryEntry items; the value holds the
					// history object.
					return (XMLTypeHistory)((System.Collections.DictionaryEntry)tmp).Value;
				}
			}

			public void Reset()
			{
				baseEnumerator.Reset();
			}
		}

		#endregion XMLTypeHistoriesEnumerator

		private XMLTypeHistoriesEnumerator GetEnumerator()
		{
			return new XMLTypeHistoriesEnumerator(base.GetEnumerator());
		}							

		/// <summary>
		/// Returns a XMLTypeHistory by time stamp.
		/// Returns null if no XMLTypeHistory with the correct timestamp was found.
		/// </summary>
		/// <param name="Index">The time stamp.</param>
		/// <returns>XMLTypeHistory the XMLTypeHistory with the given index.</returns>
		[DispId(50011)]
		[System.ComponentModel.Description("Returns a XMLTypeHistory by time stamp.Returns null if no XMLTypeHistory with the correct timestamp was found.")]
		public XMLTypeHistory ItemByTime(DateTime Index)
		{	
			return TimeStamp(Index);
		}

		/// <summary>
		/// Returns a XMLTypeHistory by time stamp.
		/// Returns null if no XMLTypeHistory with the correct timestamp was found.
		/// </summary>
		/// <param name="TimeStamp">The time stamp of the collection item to be retrieved.</param>
		/// <returns>XMLTypeHistory the XMLTypeHistory with the given time stamp.</returns>
		private XMLTypeHistory TimeStamp(DateTime TimeStamp)
		{
			XMLTypeHistory Obj = null;
			XMLTypeHistoriesEnumerator enumerator = GetEnumerator();
			while (enumerator.MoveNext())
			{						
				Obj = enumerator.Current;
				if (Obj != null)
				{
					// Equals needs an exact DateTime match, so a time between versions finds
					// nothing.
					if (Obj.StampTime.Equals(TimeStamp)) return Obj;
				}
			}
			return null;
		}

		/// <summary>
		/// Returns a XMLTypeHistory by version. Returns null if no XMLTypeHistory with the given version was found.
		/// </summary>
		/// <param name="Version">The version to be retrieved.</param>
		/// <returns>XMLTypeHistory the XMLTypeHistory with the given version.</returns>
		[DispId(50012)]
		[System.ComponentModel.Description("Returns a XMLTypeHistory by version. Returns null if no XMLTypeHistory with the given version was found.")]
		public XMLTypeHistory GetHistoryByVersion(int Version)
		{	
			XMLTypeHistory Obj = null;
			XMLTypeHistoriesEnumerator enumerator = GetEnumerator();
			while (enumerator.MoveNext())
			{						
				Obj = enumerator.Current;
				// This is a linear search even though the dictionary is keyed by version.
				if (Obj.StampVersion == Version) return Obj;
			}
			return null;
		}

		/// <summary>
		/// Method to overwrite to create another Instance derived from DataObjectsBase
		/// </summary>
		protected internal XMLTypeHistory CreateMember(DataRow dr)
		{
			// The null check never fails after new; each row only sets the stamp fields, with the
			// rest loaded later.
			XMLTypeHistory Obj = new XMLTypeHistory(m_Root, m_Parent);
			if (Obj != null)
				Obj.RefreshStamp(dr);
			return Obj;
		}
	}
}
