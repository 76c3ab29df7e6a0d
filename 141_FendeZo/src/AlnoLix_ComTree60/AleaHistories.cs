namespace AlnoLix_ComTree60
{
	using System;
	using System.Collections;
	using System.Data;
	using System.Runtime.InteropServices;
	using System.ComponentModel;

	/// <summary>
	/// The history collection object for data type Alea
	/// </summary>
	[Description("The history collection object for data type Alea")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[Guid("d0d0e172-8b9d-40e4-9619-84b00eb4387e")]
	[ComVisible(true)]
	public class AleaHistories: DictionaryBase
	{
		/// <summary>
		/// This is the same object typed as IDictionary, so Add and Contains use the Hashtable
		/// inside DictionaryBase.
		/// </summary>
		private IDictionary m_diction;
		private Root m_Root;
		private DataObjectBase m_Parent;

		/// <summary>
		/// Internal usage only
		/// </summary>
		internal AleaHistories(Root root)
		{
			//	Store local reference
			m_diction = this;
			m_Root = root;
		}

		/// <summary>
		/// Tests if the member with the long/Key key is contained in this collection.
		/// </summary>
		/// <param name="key">The Key of the member you are looking for.</param>
		/// <returns>A boolean value if Contains is true or false.</returns>
		[DispId(50000), Description("Tests if the member with the long/Key key is contained in this collection.")]
		public bool Contains(long key) 
		{
			return m_diction.Contains(key);
		}

		/// <summary>
		/// This method is empty and does nothing. It prevents from being executed.
		/// </summary>
		[DispId(50001),Description("This method is empty and does nothing. It prevents from being executed.")]
		new public void Clear() 
		{
			//	Don't allow execute
		}

		/// <summary>
		/// Init the collection with the object related to the parent only
		/// </summary>
		/// <param name="Parent"></param>
		[DispId(50002), Description("Init the collection with the object related to the parent only")]
		public void Init(DataObjectBase Parent)
		{
			try 
			{
				// A null leaves the previous Parent in place. With none set, GetMembers fails on
				// m_Parent and Init rethrows it as a COMTreeException.
				if (Parent != null)
				{
					m_Parent = Parent;
				}
				//	Initialize the collection: read from Data layer
				InitializeCollection();
			}
			catch (Exception ex) 
			{
				throw new COMTreeException(ex);
			}
		}

		/// <summary>
		/// Internal usage only
		/// </summary>
		/// <returns></returns>
		protected virtual bool InitializeCollection()
		{
			//	If there have been no InitializeCollection calls before: get from Data layer
			if (this.Count == 0)
			{
				// Runs only while Count is 0. Since Clear is empty, members loaded once stay for
				// the life of the object, even if Init later names a different Parent. A query
				// with no rows leaves the collection empty, so it is retried next time.
				GetMembers();
				return true;
			}
			else
				//	There is no necessity to get the members from Data layer
				return false;
		}

		/// <summary>
		/// Internal usage only.
		/// </summary>
		private void GetMembers() 
		{
			System.Data.DataTable table;

			try 
			{
				// The identification is upper-cased with the current culture before it reaches
				// SelectHistoryIDs.
				table = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());

				//	Read each row of the table
				foreach(DataRow dr in table.Rows) 
				{
					AleaHistory m;

					//	Create the member and add the row to insert the property values in the member
					//	for each column in the row
					m = this.CreateMember(dr);

					//	If there is a valid member: add it
					if (m != null) 
					{
						// A second row with the same StampVersion makes Hashtable.Add throw. Rows
						// already added stay, and the non-zero Count then blocks any reload.
						this.AddMemberToCollection(m);
					}
				}
			}
			catch (Exception ex) 
			{	
				throw (ex);
			}
		}	
		


		/// <summary>
		/// Internal usage only.
		/// </summary>
		/// <param name="Obj"></param>
		internal void AddMemberToCollection(AleaHistory Obj) 
		{
			// Reading Obj.StampVersion first means a null Obj throws here, so stored values are
			// never null.
			m_diction.Add(Obj.StampVersion, Obj);
		}

		/// <summary>
		/// Returns a AleaHistory by index. Returns null if no AleaHistory with the given index was found.
		/// </summary>
		/// <param name="index">The long index of the AleaHistory to return.</param>
		/// <returns>The AleaHistory by index.</returns>

		[DispId(50010), Description("Returns a AleaHistory by index. Returns null if no AleaHistory with the given index was found.")]
		public AleaHistory Item(int index) 
		{	
			// goes through the collection and throws away all elements before 
			// the given index is reached

			int Count=-1;
			AleaHistory tVal=null;
			AleaHistoriesEnumerator tEnum = GetEnumerator();
			
			// Order is the Hashtable's enumeration order, not version order. An index below 0, or
			// at least Count, yields null. Index 2 costs three steps from the start.
			while(tEnum.MoveNext()) 
			{
				Count++;
				tVal = tEnum.Current;

				if(Count==index) 
				{
					return tVal;
				}
			}

			//	Return null if no valid member with that index was found
			return null;
		}

		/// <summary>
		/// Returns the enumerator for this Collection
		/// </summary>
		/// <returns>A AleaHistoriesEnumerator.</returns>
		private AleaHistoriesEnumerator GetEnumerator()
		{
			return new AleaHistoriesEnumerator(base.GetEnumerator());
		}
	
		/// <summary>
		/// Returns a AleaHistory by time stamp.Returns null if no AleaHistory with the correct timestamp was found.
		/// </summary>
		/// <param name="Index">A date time value to find a AleaHistory with.</param>
		/// <returns>A AleaHistory matching the timestamp.</returns>

		[DispId(50011),Description("Returns a AleaHistory by time stamp.Returns null if no AleaHistory with the correct timestamp was found.")]
		public AleaHistory	ItemByTime( System.DateTime Index)	
		{
			return TimeStamp(Index);
		}


		private AleaHistory TimeStamp(System.DateTime TimeStamp) 
		{	
			// goes through the collection and throws away all elements before 
			// the given time stamp is reached

			AleaHistory oVal=null;
			AleaHistoriesEnumerator oEnum = this.GetEnumerator();
			// Matches only on equal Ticks and ignores Kind. There is no fallback to the nearest
			// earlier version.
			while(oEnum.MoveNext()) 
			{
				oVal = oEnum.Current;
				if(oVal != null) 
				{
					//	Return the specific object if it was found
					if (oVal.StampTime.Equals(TimeStamp))
					{
						return oVal;
					}
				}
			}

			//	Return null if no valid member with that timestamp was found
			return null;
		}


		/// <summary>
		/// Returns a AleaHistory by version. Returns null if no AleaHistory with the given version was found.
		/// </summary>
		/// <param name="Version">An int version value</param>
		/// <returns>A AleaHistory matching the version.</returns>

		[DispId(50012), Description("Returns a AleaHistory by version. Returns null if no AleaHistory with the given version was found.")]
		public AleaHistory GetHistoryByVersion(int Version) 
		{	
			// goes through the collection and throws away all elements before 
			// the given version is reached

			AleaHistory oVal;
			AleaHistoriesEnumerator oEnum = this.GetEnumerator();

			while(oEnum.MoveNext()) 
			{		
				oVal = oEnum.Current;

				// This is a linear scan rather than a key lookup, and no null check is needed.
				if(oVal.StampVersion == Version) 
				{	
					return oVal;
				}
			}

			//	Return null if no valid member with that version was found
			return null;
		}

		/// <summary>
		/// This is the core internal function to create a new member of this collection
		/// </summary>
		/// <param name="dr"></param>
		/// <returns></returns>
		protected internal AleaHistory CreateMember(DataRow dr)
		{									
			AleaHistory Obj =  new AleaHistory(m_Root, m_Parent);
			if (Obj != null)
			{
				// Must run before AddMemberToCollection, which keys the member by StampVersion.
				Obj.RefreshStamp(dr);
			}
			return	Obj;
		}

		#region Enumerator-Methods
		/// <summary>
		/// Collection enumerator class
		/// </summary>
		public class AleaHistoriesEnumerator
		{
			private IEnumerator baseEnumerator;
			/// <summary>
			/// Internal usage only.
			/// </summary>
			/// <param name="baseEnum">The IEnumerator to base this one on.</param>
			public AleaHistoriesEnumerator(IEnumerator baseEnum)
			{
				baseEnumerator=baseEnum;
			}
			
			/// <summary>
			/// Moves to the next member of the list.
			/// </summary>
			/// <returns>True, if the new member is valid/false otherwise.</returns>
			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}
			
			/// <summary>
			/// The current member of the list.
			/// </summary>
			public AleaHistory Current
			{
				get
				{
					object  ret = baseEnumerator.Current;
					// Each entry is a DictionaryEntry, and the member is its Value. Reading
					// Current before the first MoveNext throws.
					return (AleaHistory)((DictionaryEntry)ret).Value;
				}
			}
			
			/// <summary>
			/// Resets the enumerator.
			/// </summary>
			public void Reset()
			{
				baseEnumerator.Reset();
			}
		}
		#endregion
	}
}
