using System;
using System.Collections;
using System.Collections.Generic;


namespace AlnoLix.Tree
{
	/// <summary>
	/// Holds one parent's history versions, keyed by StampVersion and loaded once from the data
	/// layer; position, time and version lookups all scan the entries in order.
	/// </summary>
	public class ReportingReportHistories : System.Collections.DictionaryBase
	{
		private IDictionary m_diction;
			private Root m_Root;
		private DataObjectBase m_Parent;

		internal ReportingReportHistories()
		{
			// DictionaryBase implements IDictionary explicitly, so this self-reference is what
			// gives access to Add and Contains on the inner table.
			m_diction = this;
		}

		public bool Contains(long key)
		{
			return m_diction.Contains(key);
		}

		public void Clear()
		{

		}

		/// <summary>
		/// Initializes the collection of it's member object for the given Parent
		/// </summary>
		/// <param name="root"> root of the tree </param>
		/// <param name="Parent"> object in the membership </param>
		public void Init(Root root, DataObjectBase Parent)
		{
			m_Root = root;
			// A null Parent keeps the parent set by an earlier Init, so the collection can be
			// re-initialised with only a new root.
			if (Parent != null)
			{
				m_Parent = Parent;
			}
			// Members load only while the collection is empty, so calling Init again never reloads
			// or duplicates entries.
			InitializeCollection();
		}

		/// <summary>
		/// Initializes the collection of it's member object for the given Parent
		/// </summary>
		protected virtual bool InitializeCollection()
		{

			// True means a load was attempted; an empty result from the data layer still leaves
			// Count at zero.
			if (Count == 0)
			{
				GetMembers();
				return true;
			}
			return false;
		}

		/// <summary>
		/// Retrieve the collection of member objects from the membership
		///  and put them on the collection
		/// </summary>
		private void GetMembers()
		{
			try
			{
				// The parent identification is upper-cased before the query, so the lookup ignores
				// the case it was given in.
				System.Data.DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());

				foreach (System.Data.DataRow dr in dt.Rows)
				{
					ReportingReportHistory thisMember = CreateMember(dr);
					// Rows for which the factory returns no object are skipped rather than stored
					// as null entries.
					if (thisMember != null)
					{
						AddMemberToCollection(thisMember);
					}
				}
			}
			catch (Exception exp)
			{
				throw exp;
			}

		}
		/// <summary>
		/// Adds an object to the membership collection
		/// </summary>
		/// <param name="Obj"> history object to add to the membership</param>
		internal void AddMemberToCollection(ReportingReportHistory Obj)
		{
			// The version is the key; a second row with the same version makes Add throw
			// ArgumentException and ends the load.
			m_diction.Add(Obj.StampVersion, Obj);
		}

		/// <summary>
		/// Returns an member of the membership
		/// by its position in the collection
		/// </summary>
		/// <param name="index">position of the object to get from the membership
		/// </param>
		/// <returns>a history object at the position or null if it does not exist</returns>
		public ReportingReportHistory this[int index] 
		{ 
			get
			{
				// The counter starts at -1 so the first entry matches index 0; a negative or
				// too-large index returns null.
				int i = -1;
				ReportingReportHistory h = null;

				// Positions follow the hash table's enumeration order, not load or version order,
				// and are stable only while the contents are unchanged.
				ReportingReportHistoriesEnumerator it = this.GetEnumerator();
				while(it.MoveNext())
				{
					i++;
					h = it.Current;
					if(i == index)
					{
						return h;
					}
				}
				return null;
			}
		}

		/// <summary>
		/// Return a history enumeration
		/// </summary>
		private ReportingReportHistoriesEnumerator GetEnumerator()
		{
			return new ReportingReportHistoriesEnumerator(base.GetEnumerator());
		}

		/// <summary>
		/// Returns an member of the membership by its time in the collection
		/// </summary>
		/// <param name="Index">time of the object to get from the membership
		/// </param>
		/// <returns>a history object matching the time or null if it does not exist</returns>
		public ReportingReportHistory this[DateTime Index]
		{
			get
			{
				return TimeStamp(Index);
			}
		}
		/// <summary>
		/// This method is used to find the history of a given timestamp
		/// </summary>
		/// <param name="TimeStamp">time of the history</param>
		/// <returns>The history if the timestamp exists or null</returns>
		private ReportingReportHistory TimeStamp(DateTime TimeStamp)
		{
			ReportingReportHistory h = null;
			ReportingReportHistoriesEnumerator it = this.GetEnumerator();

			while( it.MoveNext() )
			{
				h = it.Current;
				if( h != null )
				{
					// Equals compares ticks exactly, so a time differing by any fraction of a
					// second does not match.
					if( h.StampTime.Equals(TimeStamp) )
					{
						return h;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Returns an member of the membership by its version in the collection
		/// </summary>
		/// <param name="Version">version of the history</param>
		/// <returns>The history with the version or null</returns>
		public ReportingReportHistory GetHistoryByVersion(int Version)
		{
			ReportingReportHistory h = null;

			ReportingReportHistoriesEnumerator it = GetEnumerator();

			while (it.MoveNext())
			{
				h = it.Current;

				// Stored values are never null, because adding one reads its StampVersion first.
				if (h.StampVersion == Version)
				{
					return h;
				}

			}
			return null;
		}
		/// <summary>
		/// This method is creats a history member for the current container.
		/// </summary>
		/// <param name="dr">data row to initilized the member</param>
		/// <returns>new history member</returns>
		protected internal ReportingReportHistory CreateMember(System.Data.DataRow dr)
		{
			ReportingReportHistory h = m_Root.Factory.CreateReportingReportHistory(m_Root, m_Parent);

			if (h != null)
			{
				h.RefreshStamp(dr);
			}
			return h;
		}

		public class ReportingReportHistoriesEnumerator
		{
			private IEnumerator baseEnumerator;
			public ReportingReportHistoriesEnumerator(IEnumerator baseEnum)
			{
				this.baseEnumerator = baseEnum;
			}

			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}

			public ReportingReportHistory Current
			{
				get
				{
					object DictionaryObj = baseEnumerator.Current;
					// The inner enumerator yields DictionaryEntry pairs; only the stored history
					// value is returned.
					return (ReportingReportHistory)((DictionaryEntry)DictionaryObj).Value;
				}
			}

			public void Reset()
			{
				baseEnumerator.Reset();
			}

		}

	}
}
