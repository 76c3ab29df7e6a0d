/*
 * Holds the history entries of one parent object in a dictionary keyed by each entry's
 * StampVersion. Init stores the root and parent, then fills the dictionary once from the rows that
 * Root.Data.SelectHistoryIDs returns for the parent's object type and upper-cased identification.
 * Each row becomes an entry through the root's factory, which refreshes it from that row. Lookups
 * by position, timestamp and version all walk the dictionary with a typed enumerator that unwraps
 * each DictionaryEntry value. Init has to run before any lookup, since loading reads m_Root and
 * m_Parent.
 */
using System;
using System.Collections;
using System.Data;

namespace AlnoLix.Tree
{
	public class ReportingTaskReportHistories : DictionaryBase
	{
		/// <summary>
		/// Points at this object itself, so calls through it go to DictionaryBase's IDictionary
		/// implementation, which is backed by the inner Hashtable.
		/// </summary>
		IDictionary m_diction;
		
		private Root m_Root;
		private DataObjectBase m_Parent;

		internal ReportingTaskReportHistories(){
			m_diction = this;
		}

		/// <summary>
		/// Keys are the StampVersion values added in AddMemberToCollection.
		/// </summary>
		public bool Contains(long key){
			return m_diction.Contains(key);
		}

		public void Clear(){
		}

		public void Init(Root root, DataObjectBase Parent){
			m_Root = root;
			// With a null Parent, m_Parent keeps whatever value it already had.
			if ((Parent != null)){
				m_Parent = Parent;
			}
			InitializeCollection();
		}

		/// <summary>
		/// Loads only into an empty collection and returns true only then; a second Init on a
		/// filled collection returns false and reloads nothing.
		/// </summary>
		protected virtual bool InitializeCollection(){
			// Collection is refreshed only when newly created
			if ((Count == 0)){
				GetMembers();
                return true;
            }
            return false;
        }

		private void GetMembers(){
			DataTable dt = new DataTable();
			ReportingTaskReportHistory aObj;
			try{
				// Rows are selected by the parent's object type and the upper-cased string form of
				// its identification GUID.
				dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());
				foreach (DataRow dr in dt.Rows){
					aObj = CreateMember(dr);
					if (aObj != null){
						AddMemberToCollection(aObj);
					}
				}
			}catch (Exception error){
				throw error;
			}
		}

		internal void AddMemberToCollection(ReportingTaskReportHistory Obj){
			// A Hashtable key can appear only once, so two rows with the same StampVersion make
			// Add throw ArgumentException.
			m_diction.Add(Obj.StampVersion, Obj);
		}

		/// <summary>
		/// The index counts positions in Hashtable enumeration order, which follows neither
		/// insertion order nor version order. Each call walks from the start, and an index outside
		/// the range returns null.
		/// </summary>
		public ReportingTaskReportHistory this[int index]
        {
            get
            {
                int i = -1;
                ReportingTaskReportHistory sObj = null;
                ReportingTaskReportHistoriesEnumerator oEmu = GetEnumerator();
                while (oEmu.MoveNext())
                {
                    i ++;
                    sObj = oEmu.Current;
                    if (i == index)
                    {
                        return sObj;
                    }
                }
                return null;
            }
		}

		/// <summary>
		/// The private new hides DictionaryBase.GetEnumerator only inside this class; outside
		/// callers still get the base IDictionaryEnumerator.
		/// </summary>
		private new ReportingTaskReportHistoriesEnumerator GetEnumerator(){
			return new ReportingTaskReportHistoriesEnumerator(base.GetEnumerator());
		}


		public ReportingTaskReportHistory this[System.DateTime Index]{
			get {
				return TimeStamp(Index);
			}
		}

		/// <summary>
		/// DateTime.Equals compares ticks exactly, and the first match in enumeration order is
		/// returned.
		/// </summary>
		private ReportingTaskReportHistory TimeStamp(System.DateTime TimeStamp){
			ReportingTaskReportHistory sObj = null;
			ReportingTaskReportHistoriesEnumerator oEmu = GetEnumerator();
			while (oEmu.MoveNext()){
				sObj = oEmu.Current;
				if (sObj != null){
					if (sObj.StampTime.Equals(TimeStamp)){
						return sObj;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Returns the first entry whose StampVersion equals Version, or null when none does.
		/// </summary>
		public ReportingTaskReportHistory GetHistoryByVersion(int Version){
			ReportingTaskReportHistory sObj = null;
			ReportingTaskReportHistoriesEnumerator oEmu = GetEnumerator();
			while (oEmu.MoveNext()){
				sObj = oEmu.Current;
				if (sObj.StampVersion == Version){
					return sObj;
				}
			}
			return null;
		}

		protected internal ReportingTaskReportHistory CreateMember(DataRow dr){
            // The factory may return null, and GetMembers skips such rows.
            ReportingTaskReportHistory aObj = m_Root.Factory.CreateReportingTaskReportHistory(m_Root, m_Parent);
            if (aObj != null)
            {
                aObj.RefreshStamp(dr);
            }
            return aObj;
        }

        /// <summary>
        /// Wraps the base dictionary enumerator so that Current yields the stored history object
        /// instead of a DictionaryEntry.
        /// </summary>
        public class ReportingTaskReportHistoriesEnumerator 
        {
			System.Collections.IEnumerator baseEnumerator;
			public ReportingTaskReportHistoriesEnumerator(System.Collections.IEnumerator baseEnum){
				baseEnumerator = baseEnum;
			}

			public bool MoveNext(){
				return baseEnumerator.MoveNext();
			}

			public ReportingTaskReportHistory Current{
				get {
					object objEntry;
					objEntry = baseEnumerator.Current;
					object objVal;
					objVal = ((System.Collections.DictionaryEntry)objEntry).Value;
					return ((ReportingTaskReportHistory)objVal);
				}
			}

			public void Reset(){
				baseEnumerator.Reset();
			}
        }
	}
}
