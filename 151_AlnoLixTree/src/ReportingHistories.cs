/*
 * Collects the history entries of one parent object, keyed by StampVersion, and loads them from
 * the data layer when it is first initialized. Init stores the Root and the parent.
 * InitializeCollection then calls GetMembers only while the collection is empty, and GetMembers
 * runs SelectHistoryIDs and turns each row into a ReportingHistory through the Root's factory.
 * Lookups by position, by time stamp and by version all walk the same wrapped dictionary
 * enumerator from the start.
 */
using System;
using System.Collections;
using System.Data;
using System.Xml.Schema;
using AlnoLix.Tools;
using QuateTo.Tools;
using AlnoLix.Resource;

namespace AlnoLix.Tree
{
	// Collections / Definition of Collection of "ReportingHistories"
	public class ReportingHistories : DictionaryBase
	{
		#region Privates Members
		// Collections / Internal Variables
		private IDictionary m_diction;
		private Root m_Root;
		private DataObjectBase m_Parent;
		#endregion

		#region Constructor
		/// <summary>
		/// m_diction refers to this same instance through its IDictionary interface, which gives
		/// access to DictionaryBase's explicitly implemented Contains and Add.
		/// </summary>
		internal ReportingHistories(){m_diction = (this); }
		#endregion
		#region Methods
		public bool Contains(long key){return m_diction.Contains(key); }
		// Public Collections / Methods
		public void Clear(){}
		// Initialize data
		public void Init(Root root, DataObjectBase Parent)
		{
			this.m_Root = root;
			// A null Parent keeps any parent stored earlier. On a first call it leaves m_Parent
			// null, and GetMembers then throws when it dereferences it.
			if(Parent != null)
			{
				this.m_Parent = Parent;
			}
			InitializeCollection();
		}
		// Initialize Member
		protected virtual bool InitializeCollection()
		{
			// Loading happens only on an empty collection, so calling Init again after a load does
			// not query again. The return value tells whether a load ran.
			if(Count == 0)
			{
				// Get Items
				GetMembers();
				return true;
			}
			else
			{
				return false;
			}
		}
		// call stored procedure for get members
		private void GetMembers()
		{
			// The parent's identification is passed as an upper-cased string. Any exception from
			// the query or from building members reaches the caller, and members added before the
			// failure stay in the collection.
			try
			{
				// Loop to take members

				DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(),
					m_Parent.Identification().ToString().ToUpper());
				ReportingHistory obj;
				foreach(DataRow dr in dt.Rows)
				{
					// Take row
					obj = CreateMember(dr);
					// Rows for which the factory returns null are skipped instead of added.
					if(obj != null)
					{
						this.AddMemberToCollection(obj);
					}
				}
			}
			catch(Exception err)
			{
				throw err;
			}
		}
		// Add Item to base collection
		internal void AddMemberToCollection(ReportingHistory Obj)
		{
			// Entries are keyed by StampVersion, so adding a second history with an equal key
			// throws ArgumentException from the underlying Hashtable.
			m_diction.Add(Obj.StampVersion, Obj);
		}
		// Indexers
		public ReportingHistory this[int index]
		{
			get
			{
				// Position follows the dictionary's enumeration order, not the load order. Index 0
				// returns the first entry enumerated, and a negative or too large index returns
				// null.
				int i = -1;
				ReportingHistory reportingHistory = null;
				ReportingHistoriesEnumerator hEnum = this.GetEnumerator();
				while(hEnum.MoveNext())
				{
					i++;
					reportingHistory = hEnum.Current;
					if(i == index){return reportingHistory;}
				}
				return null;
			}
		}
		// Implement IEnumerable
		private ReportingHistoriesEnumerator GetEnumerator()
		{
			return (new ReportingHistoriesEnumerator(base.GetEnumerator()));
		}
		public ReportingHistory this[DateTime Index]
		{
			get
			{
				return this.TimeStamp(Index);
			}
		}
		private ReportingHistory TimeStamp(DateTime TimeStamp)
		{
			ReportingHistory history = null;
			ReportingHistoriesEnumerator hEnum = this.GetEnumerator();
			while(hEnum.MoveNext())
			{
				history = hEnum.Current;
				if(history != null)
				{
					// Needs an exact DateTime match, so a stamp that differs by one tick is not
					// found and the method returns null.
					if(history.StampTime.Equals(TimeStamp))
					{
						return history;						
					}
				}
			}
			return null;
		}		/// <summary>
		/// Find history with specifield Version
		/// </summary>
		/// <param name="Version">version to find</param>
		/// <returns>History with specifield Version</returns>
		public ReportingHistory GetHistoryByVersion(int Version)
		{
			ReportingHistory reportingHistory = null;
			ReportingHistoriesEnumerator hEnum = this.GetEnumerator();
			while(hEnum.MoveNext())
			{
				reportingHistory = hEnum.Current;
				// Returns the first entry found whose StampVersion equals Version, or null if none
				// matches.
				if(reportingHistory.StampVersion == Version){return reportingHistory;}
			}
			return null;
		}
		// Members Process
		protected internal ReportingHistory CreateMember(DataRow dr)
		{
			// The factory chooses the concrete object and may return null. RefreshStamp receives
			// the row only for a non-null object.
			ReportingHistory obj = m_Root.Factory.CreateReportingHistory(m_Root, m_Parent);
			if(obj != null)
			{
				obj.RefreshStamp(dr);
			}
			return obj;
		}
		#endregion

		#region ReportingHistoriesEnumerator
		public class ReportingHistoriesEnumerator
		{
			private IEnumerator baseEnumerator ;
			public ReportingHistoriesEnumerator(IEnumerator baseEnum)
			{
				baseEnumerator = baseEnum;
			}
			public bool MoveNext()
			{
				return baseEnumerator.MoveNext(); 
			}
			public ReportingHistory Current
			{
				get
				{
					object o = baseEnumerator.Current;				
					// Each item of the base enumerator is a DictionaryEntry, so Current unwraps
					// its Value and casts it to ReportingHistory.
					return(ReportingHistory)(((DictionaryEntry)o).Value);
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
