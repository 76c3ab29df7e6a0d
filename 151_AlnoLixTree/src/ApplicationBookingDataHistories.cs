using System;
using System.Data;
using System.Collections;
using DWC = AlnoLix.Tree;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Represents collections of ApplicationBookingDataHistory objects.
	/// </summary>
	public class ApplicationBookingDataHistories : DictionaryBase
	{
		/// <summary>
		/// Points at this object so its IDictionary members can be called directly.
		/// </summary>
		private IDictionary m_diction;
		private Root m_Root;
		private DataObjectBase m_Parent;
		
		internal ApplicationBookingDataHistories()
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
					ApplicationBookingDataHistory obj = this.CreateMember(dr);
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
		internal void AddMemberToCollection(ApplicationBookingDataHistory Obj)
		{
			// Keyed by StampVersion; two rows with the same version make Add throw
			// ArgumentException.
			m_diction.Add(Obj.StampVersion, Obj);
		}

		/// <summary>
		/// Walks the dictionary in its own enumeration order, which follows no set sorting;
		/// out-of-range indexes return null.
		/// </summary>
		public ApplicationBookingDataHistory this[int index]
		{
			get
			{
				int i = -1;
				ApplicationBookingDataHistory obj = null;
				ApplicationBookingDataHistoriesEnumerator pe = this.GetEnumerator();
				while (pe.MoveNext())
				{
					i = i + 1;
					obj = pe.Current;
					if (i == index) return obj;
				}
				return null;
			}
		}

		private ApplicationBookingDataHistories.ApplicationBookingDataHistoriesEnumerator GetEnumerator() 
		{
			return new ApplicationBookingDataHistories.ApplicationBookingDataHistoriesEnumerator(base.GetEnumerator());
		}

		/// <summary>
		/// Indexer for this ApplicationBookingDataHistories object based on the TimeStamp.
		/// </summary>
		public ApplicationBookingDataHistory this[DateTime Index] { get { return this.TimeStamp(Index); } }

		private ApplicationBookingDataHistory TimeStamp(DateTime TimeStamp)
		{
			ApplicationBookingDataHistory ph = null;
			ApplicationBookingDataHistoriesEnumerator enumer = this.GetEnumerator();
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
		/// Return the ApplicationBookingDataHistory object based on Version Number.
		/// </summary>
		/// <param name="Version">Version Number</param>
		/// <returns>ApplicationBookingDataHistory object.</returns>
        public ApplicationBookingDataHistory GetHistoryByVersion(Int32 Version)
		{
			ApplicationBookingDataHistory ph = null;
			ApplicationBookingDataHistoriesEnumerator enumer = this.GetEnumerator();
			while (enumer.MoveNext())
			{
				ph = enumer.Current;
				if (ph.StampVersion == Version)
				{
					return ph;
				}
			}
			return null;
		}


		/// <summary>
		/// Obtains a ApplicationBookingDataHistory based on a DataRow.
		/// </summary>
		/// <remarks>
		/// This method will not add the ApplicationBookingDataHistory object to the collection.
		/// </remarks>
		/// <param name="dr">DataRow consisting of data with which to determine the ApplicationBookingDataHistory</param>
		/// <returns>ApplicationBookingDataHistory based on the provided DataRow</returns>
		protected internal ApplicationBookingDataHistory CreateMember(DataRow dr)
		{
            ApplicationBookingDataHistory obj = m_Root.Factory.CreateApplicationBookingDataHistory(m_Root, m_Parent);
			// Only stamp data is loaded here; the full member data is read later through the
			// history object.
			if (obj != null) obj.RefreshStamp(dr);
			return obj;
		}

		#region ApplicationBookingDataHistoriesEnumerator

		public class ApplicationBookingDataHistoriesEnumerator
		{
			private IEnumerator baseEnumerator;

			public ApplicationBookingDataHistoriesEnumerator(IEnumerator baseEnum)
			{
				this.baseEnumerator = baseEnum;
			}

			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}

            public ApplicationBookingDataHistory Current
			{
				get
				{
					object obj = baseEnumerator.Current;
					// DictionaryBase yields DictionaryEntry items; the stored value is the history
					// object.
					return (ApplicationBookingDataHistory)((DictionaryEntry)obj).Value;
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
