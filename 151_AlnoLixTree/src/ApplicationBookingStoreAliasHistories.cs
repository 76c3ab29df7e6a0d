using System;
using System.Data;
using System.Collections;
using DWC = AlnoLix.Tree;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Represents collections of ApplicationBookingStoreAliasHistory objects.
	/// </summary>
	public class ApplicationBookingStoreAliasHistories : DictionaryBase
	{
		/// <summary>
		/// Points at this object so its IDictionary members can be called directly.
		/// </summary>
		private IDictionary m_diction;
		private Root m_Root;
		private DataObjectBase m_Parent;
		
		internal ApplicationBookingStoreAliasHistories()
		{
			m_diction = this;
		}

		public bool Contains(Int64 key)
		{
			return m_diction.Contains(key);
		}

		/// <summary>
		/// Hides DictionaryBase.Clear with an empty body, so calling it on this type removes
		/// nothing.
		/// </summary>
		public void Clear()
		{
		}

		/// <summary>
		/// Initializes the history collection.
		/// </summary>
		/// <param name="root">The root object.</param>
		/// <param name="Parent">The parent object of these collection objects.</param>
		public void Init(Root root, DataObjectBase Parent)
		{
			m_Root = root;
			// A null Parent leaves any earlier parent in place; with none, GetMembers fails on
			// m_Parent.
			if (Parent != null) 
			{
				m_Parent = Parent;
			}
			this.InitializeCollection();
		}

		/// <summary>
		/// Initializes the collection into list or dictionary.
		/// </summary>
		/// <returns>If the collection was initialized</returns>
		protected virtual bool InitializeCollection()
		{
			// Loads only when empty, so calling Init again keeps the existing entries.
			if (this.Count == 0)
			{ 
				this.GetMembers();
				return true;
			}
			return false;
		}

		/// <summary>
		/// Creates the data objects.
		/// </summary>
		private void GetMembers()
		{
			try
			{
				// History rows are found by the parent's object type and upper-cased ID.
				DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());
				foreach (DataRow dr in dt.Rows)
				{
					ApplicationBookingStoreAliasHistory obj = this.CreateMember(dr);
					if (obj != null)
					{
						AddMemberToCollection(obj);
					}
				}
			}
			catch(Exception e)
			{
				// Rethrowing with "throw e" resets the stack trace to this method.
				throw e;
			}
		}
		internal void AddMemberToCollection(ApplicationBookingStoreAliasHistory Obj)
		{
			// Keyed by StampVersion; two rows with the same version make Add throw
			// ArgumentException and stop the load.
			m_diction.Add(Obj.StampVersion, Obj);
		}

		/// <summary>
		/// Walks the dictionary in its own enumeration order, which follows no set sorting;
		/// out-of-range indexes return null.
		/// </summary>
		public ApplicationBookingStoreAliasHistory this[int index]
		{
			get
			{
				int i = -1;
				ApplicationBookingStoreAliasHistory obj = null;
				ApplicationBookingStoreAliasHistoriesEnumerator pe = this.GetEnumerator();
				while (pe.MoveNext())
				{
					i = i + 1;
					obj = pe.Current;
					if (i == index) return obj;
				}
				return null;
			}
		}

		private ApplicationBookingStoreAliasHistories.ApplicationBookingStoreAliasHistoriesEnumerator GetEnumerator() 
		{
			return new ApplicationBookingStoreAliasHistories.ApplicationBookingStoreAliasHistoriesEnumerator(base.GetEnumerator());
		}

		/// <summary>
		/// Indexer for this ApplicationBookingStoreAliasHistories object based on the TimeStamp.
		/// </summary>
		public ApplicationBookingStoreAliasHistory this[DateTime Index] { get { return this.TimeStamp(Index); } }

		private ApplicationBookingStoreAliasHistory TimeStamp(DateTime TimeStamp)
		{
			ApplicationBookingStoreAliasHistory ph = null;
			ApplicationBookingStoreAliasHistoriesEnumerator enumer = this.GetEnumerator();
			while (enumer.MoveNext())
			{
				ph = enumer.Current;
				if (ph != null)
				{
					// Exact DateTime equality, so a time that differs by a single tick matches
					// nothing and null is returned.
					if (ph.StampTime.Equals(TimeStamp))
					{
						return ph;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Return the ApplicationBookingStoreAliasHistory object based on Version Number.
		/// </summary>
		/// <param name="Version">Version Number</param>
		/// <returns>ApplicationBookingStoreAliasHistory object.</returns>
        public ApplicationBookingStoreAliasHistory GetHistoryByVersion(Int32 Version)
		{
			ApplicationBookingStoreAliasHistory ph = null;
			ApplicationBookingStoreAliasHistoriesEnumerator enumer = this.GetEnumerator();
			while (enumer.MoveNext())
			{
				ph = enumer.Current;
				// The version is compared across every entry rather than read through the
				// dictionary key.
				if (ph.StampVersion == Version)
				{
					return ph;
				}
			}
			return null;
		}


		/// <summary>
		/// Obtains a ApplicationBookingStoreAliasHistory based on a DataRow.
		/// </summary>
		/// <remarks>
		/// This method will not add the ApplicationBookingStoreAliasHistory object to the collection.
		/// </remarks>
		/// <param name="dr">DataRow consisting of data with which to determine the ApplicationBookingStoreAliasHistory</param>
		/// <returns>ApplicationBookingStoreAliasHistory based on the provided DataRow</returns>
		protected internal ApplicationBookingStoreAliasHistory CreateMember(DataRow dr)
		{
            ApplicationBookingStoreAliasHistory obj = m_Root.Factory.CreateApplicationBookingStoreAliasHistory(m_Root, m_Parent);
			// Only stamp data is loaded here; the full member data is read later through the
			// history object.
			if (obj != null) obj.RefreshStamp(dr);
			return obj;
		}

		#region ApplicationBookingStoreAliasHistoriesEnumerator

		public class ApplicationBookingStoreAliasHistoriesEnumerator
		{
			private IEnumerator baseEnumerator;

			public ApplicationBookingStoreAliasHistoriesEnumerator(IEnumerator baseEnum)
			{
				this.baseEnumerator = baseEnum;
			}

			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}

            public ApplicationBookingStoreAliasHistory Current
			{
				get
				{
					object obj = baseEnumerator.Current;
					// DictionaryBase yields DictionaryEntry items; the stored value is the history
					// object.
					return (ApplicationBookingStoreAliasHistory)((DictionaryEntry)obj).Value;
				}
			}

			public void Reset()
			{
				baseEnumerator.Reset();
			}
		}
		#endregion

	}
}
