/*
 * Holds the stamped history records of one parent data object, keyed by each record's
 * StampVersion. Init stores the root and the parent, and when the collection is still empty
 * GetMembers loads the records. It queries the history IDs for the parent's object type and
 * upper-cased identification, has the root's factory create one record per row, and adds each
 * non-null record. Lookups by position, time stamp and version all walk the same wrapped
 * dictionary enumerator.
 */
using System;
using System.Data;
using System.Collections;
using AlnoLix.ServerAPI;
using AlnoLix.Tools;
using System.Runtime.CompilerServices;

namespace AlnoLix.Tree
{
	/// <summary>
	/// This file represents the collection class ReportingReportVariableHistories.
	/// </summary>
	public class ReportingReportVariableHistories : System.Collections.DictionaryBase
	{
		/// <summary>
		/// Refers to this instance, so adds and key checks go through DictionaryBase's IDictionary
		/// implementation.
		/// </summary>
		private System.Collections.IDictionary m_diction;
		private Root m_Root;
		/// <summary>
		/// Supplies the object type and identification for the query, and is handed to every record
		/// the factory creates.
		/// </summary>
		private DataObjectBase m_Parent;
		#region Methods
		#region PROTECTED
		internal ReportingReportVariableHistories()
		{
			this.m_diction = this;
		}
		
		public bool Contains(long key)
		{
			return this.m_diction.Contains(key);
		}
		
		#endregion
		
		/// <summary>
		/// Leaves loaded entries in place, so the Count check in InitializeCollection still blocks
		/// a reload.
		/// </summary>
		public void Clear()
		{
			//Empty Method
		}
		
		public void Init(Root root, DataObjectBase Parent)
        {
			m_Root = root;

			// A null Parent keeps whatever parent an earlier Init stored.
			if (Parent != null)
            {
				m_Parent = Parent; 
			}
			
			InitializeCollection();
		}
		
		protected virtual bool InitializeCollection()
        {
			// Loads only into an empty collection; returns true when a load ran and false when
			// entries were already present.
			if (this.Count == 0)
            {
				GetMembers();
				return true;
			}
			return false;
		}
		
		#region LOAD
		
		/// <summary> 
		/// Find, Load and Create each member of this collection 
		/// </summary> 
		private void GetMembers()
        {
			try
            {
				// The identification is upper-cased before the query, so a Guid formatted as
				// lowercase hex is passed as uppercase.
				DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());
				foreach (DataRow dr in dt.Rows)
                {
					ReportingReportVariableHistory Obj = CreateMember(dr);
					// Rows for which the factory returns null are skipped.
					if (Obj != null)
                    {
						AddMemberToCollection(Obj);
					}
				}
			}
			catch (Exception e)
            {
				throw e;
			}
		}
		
			
		internal void AddMemberToCollection(ReportingReportVariableHistory Obj)
        {
			// Keyed by StampVersion; a second record with the same version makes Add throw, which
			// stops GetMembers partway.
			this.m_diction.Add(Obj.StampVersion, Obj);
		}
		
		#endregion
		
		#region ENUMERATORS
		
		/// <summary>
		/// Counts entries in hash-table enumeration order, not load order: index 0 gives the first
		/// enumerated entry, and a negative or too-large index gives null.
		/// </summary>
		public ReportingReportVariableHistory this[int index]
        {
			get
            {
				int n = -1;
				ReportingReportVariableHistory ItemObj = null;
				
				ReportingReportVariableHistoriesEnumerator em = GetEnumerator();
				while (em.MoveNext())
                {
					n++;
					ItemObj = em.Current;
					if (n == index)
                    {
						return ItemObj;
					}
				}
				return null;
			}
		}
		
		private ReportingReportVariableHistoriesEnumerator GetEnumerator()
        {
			return new ReportingReportVariableHistoriesEnumerator(base.GetEnumerator());
		}
		
		/// <summary>
		/// Wraps the base dictionary enumerator and yields each DictionaryEntry value cast to the
		/// history type.
		/// </summary>
		public class ReportingReportVariableHistoriesEnumerator
        {
			private System.Collections.IEnumerator baseEnumerator;
			
			public ReportingReportVariableHistoriesEnumerator(System.Collections.IEnumerator baseEnum)
            {
				this.baseEnumerator = baseEnum;
			}
			
			public bool MoveNext()
            {
				return this.baseEnumerator.MoveNext();
			}
			
			public ReportingReportVariableHistory Current
            {
				get
                {
					Object Item = this.baseEnumerator.Current;
					return (ReportingReportVariableHistory)((DictionaryEntry)Item).Value;
				}
			}
			
			public void Reset()
            {
				baseEnumerator.Reset();
			}
		}
		#endregion

		public ReportingReportVariableHistory this[DateTime Index]
        {
			get
            {
				return this.TimeStamp(Index);
			}
		}
		
		/// <summary>
		/// Linear scan returning the first record whose StampTime equals the argument; DateTime
		/// equality compares ticks, so 10:00:00.000 and 10:00:00.001 do not match.
		/// </summary>
		private ReportingReportVariableHistory TimeStamp(DateTime TimeStamp)
        {
			ReportingReportVariableHistory Result = null;

			ReportingReportVariableHistoriesEnumerator em = GetEnumerator();
			while (em.MoveNext())
            {
				Result = em.Current;
				if (Result != null)
                {
					if (Result.StampTime.Equals(TimeStamp))
                    {
						return Result;
					}
				}
			}
			return null;
		}
		
		/// <summary>
		/// Scans the entries instead of using the key; gives null when no record has that version.
		/// </summary>
		public ReportingReportVariableHistory GetHistoryByVersion(int Version)
        {
			ReportingReportVariableHistory Result = null;

			ReportingReportVariableHistoriesEnumerator em = this.GetEnumerator();
			while (em.MoveNext())
            {
				Result = em.Current;
				if (Result.StampVersion == Version)
                {
					return Result;
				}
			}
			return null;
		}
		
		protected internal ReportingReportVariableHistory CreateMember(DataRow dr)
        {
			// The factory receives the root and parent; a non-null result is filled from the row
			// by RefreshStamp.
			ReportingReportVariableHistory Obj = m_Root.Factory.CreateReportingReportVariableHistory(m_Root, m_Parent);
			if (Obj != null)
            {
				Obj.RefreshStamp(dr);
			}
			return Obj;
		}
		
		#endregion
	}

}
