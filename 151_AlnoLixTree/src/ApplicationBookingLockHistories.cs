using System;
using System.Data;
using System.Collections;
namespace AlnoLix.Tree 
{
	/// <summary>
	/// A kind of Collection class of ApplicationBookingLockHistory objects. </summary>
	/// <seealso cref="AlnoLix.Tree.ApplicationBookingLockHistory" />
	public class ApplicationBookingLockHistories: System.Collections.DictionaryBase
	{
		private IDictionary m_diction;
		private Root m_Root;
		private DataObjectBase m_Parent;
		
		///<summary>
		/// Creates an instance of the ApplicationBookingLockHistories object.</summary>
		internal ApplicationBookingLockHistories()
		{
			// The collection stores itself as an IDictionary so that Add and Contains go through
			// the DictionaryBase's explicit interface members.
			m_diction = this;
		}
		
		/// <summary>
		/// Returns whether this collection includes the value.</summary>
		public bool Contains(long key)
		{
			return m_diction.Contains(key);
		}
		
		/// <summary>
		/// Clears the collection.</summary>
		public void Clear()
		{
		}

		/// <summary>
		/// Initializes the collection. </summary>
		/// <param name="root">Is root of the tree to whom the object belongs.</param>
		/// <param name="Parent">Is the object to whom the collection object belongs.</param>
		public void Init(Root root,  DataObjectBase Parent)
		{
			m_Root = root;

			// A null Parent leaves any earlier parent in place, and GetMembers then uses that
			// parent.
			if (Parent != null)
			{
				m_Parent = Parent;
			}
			
			InitializeCollection();
		}

		/// <summary>
		/// Initializes the collection.</summary>
		protected virtual bool InitializeCollection()
		{
			// Members are loaded only while the collection is empty, so calling Init again does
			// not add duplicate entries.
			if (Count == 0)
			{
				GetMembers();
				return true;
			}
	
			return false;
		}

		/// <summary>
		/// Get the collection.</summary>
		private void GetMembers()
		{
			try
			{
				// The history rows are selected by the parent's object type together with its ID
				// in upper case.
				DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());
				ApplicationBookingLockHistory Obj;
				foreach (DataRow dr in dt.Rows)
				{
					Obj = CreateMember(dr);
					if (Obj != null)
						AddMemberToCollection( Obj );
				}		
			}
			catch (System.Exception  e)
			{
				throw e;
			}
		}

		/// <summary>
		/// Add a member to the collection.</summary>
		internal void AddMemberToCollection ( ApplicationBookingLockHistory Obj )
		{
			// Entries are keyed by StampVersion; a second history with the same version makes Add
			// throw.
			m_diction.Add( Obj.StampVersion, Obj );
		}
	
		/// <summary>
		/// Returns the member at this position.</summary>
		/// <param name="index">Is the position of the <see cref="AlnoLix.Tree.ApplicationBookingLockHistory" />.</param>
		public ApplicationBookingLockHistory this[int index]
		{
			get 
			{
				// The position counts entries in the dictionary's enumeration order, starting at
				// 0; an index outside the range returns null.
				int i = -1;
				ApplicationBookingLockHistory m;
				
				ApplicationBookingLockHistoriesEnumerator _enum = GetEnumerator(); 
				while (_enum.MoveNext())
				{
					i = i + 1;
					m = _enum.Current;
					
					if (i == index)
						return m;
				}
				return null;
			}
		}
		
		private ApplicationBookingLockHistoriesEnumerator GetEnumerator()
		{
			return new ApplicationBookingLockHistoriesEnumerator(base.GetEnumerator());
		}
		
		/// <summary>
		/// Returns the member with this TimeStamp.</summary>
		/// <param name="Index">Is the TimeStamp of the <see cref="AlnoLix.Tree.ApplicationBookingLockHistory" />.</param>
		public ApplicationBookingLockHistory this[DateTime Index]
		{
			get 
			{
				return TimeStamp(Index);
			}
		}
		
		/// <summary>
		/// Find a member witht this TimeStamp.</summary>
		private ApplicationBookingLockHistory TimeStamp(DateTime TimeStamp)
		{
			ApplicationBookingLockHistory Obj = null;
			
			ApplicationBookingLockHistoriesEnumerator _e = GetEnumerator();
			while (_e.MoveNext())
			{
				Obj = _e.Current;
				if (Obj != null)
				{
					// Equals requires an exact DateTime match, so a timestamp that differs by even
					// one tick finds nothing.
					if (Obj.StampTime.Equals(TimeStamp))
						return Obj;
				}	
			}
			return null;
		}
		
		/// <summary>
		/// Find a member with the StampVersion.</summary>
		/// <param name="Version">Is the StampVersion of the <see cref="AlnoLix.Tree.ApplicationBookingLockHistory" /> to retrieve.</param>
		public ApplicationBookingLockHistory GetHistoryByVersion(int Version)
		{
			ApplicationBookingLockHistory Obj = null;
			
			ApplicationBookingLockHistoriesEnumerator _e = GetEnumerator();
			while (_e.MoveNext())
			{
				Obj = _e.Current;
				// Unlike the timestamp search, there is no null check here, so a null entry would
				// throw.
				if (Obj.StampVersion == Version)
					return Obj;
			}
			return null;
		}

		
		/// <summary>
		/// Returns a new history with the given datarow.</summary>
		/// <param name="dr">Is the datarow to create a new <see cref="AlnoLix.Tree.ApplicationBookingLockHistory" /> object with.</param>
		protected internal ApplicationBookingLockHistory CreateMember( DataRow dr )
		{
			ApplicationBookingLockHistory history = m_Root.Factory.CreateApplicationBookingLockHistory(m_Root, m_Parent);
			
			if (history != null)
			{			
				history.RefreshStamp(dr);
			}
			return history;
		}
		
		/// <summary>
		/// Enumerator, providing a method to iterate members.</summary>
		public class ApplicationBookingLockHistoriesEnumerator
		{
			IEnumerator baseEnumerator;
			
			/// <summary>
			/// Creates an instance of enumerator over <see cref="AlnoLix.Tree.ApplicationBookingLockHistory" /> objects.</summary>
			/// <param name="baseEnum">An IEnumerator object which we can iterate</param>
			public ApplicationBookingLockHistoriesEnumerator(IEnumerator baseEnum)
			{
				this.baseEnumerator = baseEnum;
			}

			/// <summary>
			/// Moves the enumerator to the next element in the enumerated collection.</summary>			
			public bool MoveNext()
			{
				return this.baseEnumerator.MoveNext();
			}

			/// <summary>
			/// Returns the current element in the enumerated
			/// collection.</summary>
			public ApplicationBookingLockHistory Current
			{
				get
				{
					object o = this.baseEnumerator.Current;
					// Every entry of the base enumerator is a DictionaryEntry, and its Value holds
					// the history object.
					return (ApplicationBookingLockHistory)((System.Collections.DictionaryEntry)o).Value;
				}
			}
		
			/// <summary>
			/// Resets the enumerator to its initial position.</summary>		
			public void Reset()
			{
				this.baseEnumerator.Reset();
			}
		}
	}
}
