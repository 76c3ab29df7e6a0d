namespace AlnoLix_ComTree60
{
	using System;
	using System.Collections;
	using System.Data;
	using System.Runtime.InteropServices;
	using System.ComponentModel;

	/// <summary>
	/// The history collection object for data type AuthorizationObjectRepositoryRole
	/// </summary>
	[Description("The history collection object for data type AuthorizationObjectRepositoryRole")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[Guid("d85d7b46-9dfe-46d5-a752-cabaedc55865")]
	[ComVisible(true)]
	public class AuthorizationObjectRepositoryRoleHistories: DictionaryBase
	{
		/// <summary>
		/// This is the same object seen as IDictionary, so Add and Contains reach the Hashtable
		/// that DictionaryBase keeps inside.
		/// </summary>
		private IDictionary m_diction;
		private Root m_Root;
		private DataObjectBase m_Parent;

		/// <summary>
		/// Internal usage only
		/// </summary>
		internal AuthorizationObjectRepositoryRoleHistories(Root root)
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
			// Keys are the members' StampVersion values, so this asks whether a given version has
			// been loaded.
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
				// A null Parent keeps the earlier one. If none was ever set, GetMembers fails on
				// m_Parent and Init rethrows that as a COMTreeException.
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
				// Loading only runs while the collection is empty. Clear does nothing, so once
				// rows are in, a later Init with another Parent swaps m_Parent but keeps the old
				// members. A query that returns no rows leaves Count at 0, so the next Init
				// queries again.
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
				// ToUpper uses the current culture, so the data layer always receives the
				// identification in upper case.
				table = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());

				//	Read each row of the table
				foreach(DataRow dr in table.Rows) 
				{
					AuthorizationObjectRepositoryRoleHistory m;

					//	Create the member and add the row to insert the property values in the member
					//	for each column in the row
					m = this.CreateMember(dr);

					//	If there is a valid member: add it
					if (m != null) 
					{
						// Hashtable.Add throws on a repeated StampVersion. That stops the load
						// with the earlier rows kept, and because Count is then above 0, no later
						// Init retries.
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
		internal void AddMemberToCollection(AuthorizationObjectRepositoryRoleHistory Obj) 
		{
			// The key is read from Obj, so RefreshStamp must have run first. A null Obj throws
			// here, which means stored values are never null.
			m_diction.Add(Obj.StampVersion, Obj);
		}

		/// <summary>
		/// Returns a AuthorizationObjectRepositoryRoleHistory by index. Returns null if no AuthorizationObjectRepositoryRoleHistory with the given index was found.
		/// </summary>
		/// <param name="index">The long index of the AuthorizationObjectRepositoryRoleHistory to return.</param>
		/// <returns>The AuthorizationObjectRepositoryRoleHistory by index.</returns>

		[DispId(50010), Description("Returns a AuthorizationObjectRepositoryRoleHistory by index. Returns null if no AuthorizationObjectRepositoryRoleHistory with the given index was found.")]
		public AuthorizationObjectRepositoryRoleHistory Item(int index) 
		{	
			// goes through the collection and throws away all elements before 
			// the given index is reached

			int Count=-1;
			AuthorizationObjectRepositoryRoleHistory tVal=null;
			AuthorizationObjectRepositoryRoleHistoriesEnumerator tEnum = GetEnumerator();
			
			// Positions follow Hashtable enumeration order, which need not match version order. A
			// negative index, or one at or past Count, returns null. Each call walks from the
			// start; for example, index 3 reads four members.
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
		/// <returns>A AuthorizationObjectRepositoryRoleHistoriesEnumerator.</returns>
		private AuthorizationObjectRepositoryRoleHistoriesEnumerator GetEnumerator()
		{
			return new AuthorizationObjectRepositoryRoleHistoriesEnumerator(base.GetEnumerator());
		}
	
		/// <summary>
		/// Returns a AuthorizationObjectRepositoryRoleHistory by time stamp.Returns null if no AuthorizationObjectRepositoryRoleHistory with the correct timestamp was found.
		/// </summary>
		/// <param name="Index">A date time value to find a AuthorizationObjectRepositoryRoleHistory with.</param>
		/// <returns>A AuthorizationObjectRepositoryRoleHistory matching the timestamp.</returns>

		[DispId(50011),Description("Returns a AuthorizationObjectRepositoryRoleHistory by time stamp.Returns null if no AuthorizationObjectRepositoryRoleHistory with the correct timestamp was found.")]
		public AuthorizationObjectRepositoryRoleHistory	ItemByTime( System.DateTime Index)	
		{
			return TimeStamp(Index);
		}


		private AuthorizationObjectRepositoryRoleHistory TimeStamp(System.DateTime TimeStamp) 
		{	
			// goes through the collection and throws away all elements before 
			// the given time stamp is reached

			AuthorizationObjectRepositoryRoleHistory oVal=null;
			AuthorizationObjectRepositoryRoleHistoriesEnumerator oEnum = this.GetEnumerator();
			// A match needs the same Ticks, because DateTime.Equals ignores Kind. A time that
			// falls between two versions finds nothing.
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
		/// Returns a AuthorizationObjectRepositoryRoleHistory by version. Returns null if no AuthorizationObjectRepositoryRoleHistory with the given version was found.
		/// </summary>
		/// <param name="Version">An int version value</param>
		/// <returns>A AuthorizationObjectRepositoryRoleHistory matching the version.</returns>

		[DispId(50012), Description("Returns a AuthorizationObjectRepositoryRoleHistory by version. Returns null if no AuthorizationObjectRepositoryRoleHistory with the given version was found.")]
		public AuthorizationObjectRepositoryRoleHistory GetHistoryByVersion(int Version) 
		{	
			// goes through the collection and throws away all elements before 
			// the given version is reached

			AuthorizationObjectRepositoryRoleHistory oVal;
			AuthorizationObjectRepositoryRoleHistoriesEnumerator oEnum = this.GetEnumerator();

			while(oEnum.MoveNext()) 
			{		
				oVal = oEnum.Current;

				// This is a linear walk over the values rather than a key lookup. No null check is
				// needed since stored values are never null.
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
		protected internal AuthorizationObjectRepositoryRoleHistory CreateMember(DataRow dr)
		{									
			AuthorizationObjectRepositoryRoleHistory Obj =  new AuthorizationObjectRepositoryRoleHistory(m_Root, m_Parent);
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
		public class AuthorizationObjectRepositoryRoleHistoriesEnumerator
		{
			private IEnumerator baseEnumerator;
			/// <summary>
			/// Internal usage only.
			/// </summary>
			/// <param name="baseEnum">The IEnumerator to base this one on.</param>
			public AuthorizationObjectRepositoryRoleHistoriesEnumerator(IEnumerator baseEnum)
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
			public AuthorizationObjectRepositoryRoleHistory Current
			{
				get
				{
					object  ret = baseEnumerator.Current;
					// The Hashtable enumerator yields DictionaryEntry pairs, and the member is the
					// Value. Reading Current before the first MoveNext or after the last throws
					// InvalidOperationException.
					return (AuthorizationObjectRepositoryRoleHistory)((DictionaryEntry)ret).Value;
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
