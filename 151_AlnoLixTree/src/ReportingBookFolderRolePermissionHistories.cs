/*
 * Loads and holds the change-history records of one parent data object, keyed by each record's
 * stamp version. Init stores the root and parent, then fills the collection from the data layer
 * only while it is empty. Each data row becomes a history object made by the root's factory and
 * refreshed from that row. Lookups by position, by stamp time or by version all scan a typed
 * enumerator that wraps the base dictionary's own enumerator.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using AlnoLix.Tools;
using System.Data;

namespace AlnoLix.Tree
{
	public class ReportingBookFolderRolePermissionHistories : DictionaryBase
	{
		#region "Fields"

		private System.Collections.IDictionary m_diction;
		private Root m_Root;
		private DataObjectBase m_Parent;
		#endregion

		#region "Construction"
		internal ReportingBookFolderRolePermissionHistories()
			: base()
		{

			// Holds the collection itself as an IDictionary, so Add and Contains go through
			// DictionaryBase's interface members on its inner hashtable.
			m_diction = this;
		}
		public bool Contains(long key)
		{
			return m_diction.Contains(key);
		}
		public new void Clear()
		{

		}
		public void Init(Root root, DataObjectBase Parent)
		{
			m_Root = root;
			// A null Parent keeps any parent set earlier.
			if (Parent != null)
				m_Parent = Parent;
			InitializeCollection();
		}

		protected virtual bool InitializeCollection()
		{
			// Loading only when empty means a second Init neither reloads nor duplicates entries.
			if (Count == 0)
			{
				GetMembers();
				return true;
			}
			return false;
		}

		private void GetMembers()
		{
			try
			{
                // Rows are selected by the parent's object type and its identification in upper
                // case.
                DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());

                ReportingBookFolderRolePermissionHistory newObj;
				foreach (DataRow dr in dt.Rows)
				{
					newObj = CreateMember(dr);
					// Rows for which the factory returns null are skipped.
					if (newObj != null)
						AddMemberToCollection(newObj);
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}
		#endregion

		#region Methods
        internal void AddMemberToCollection(ReportingBookFolderRolePermissionHistory Obj)
		{
			// A second history with the same StampVersion makes Add throw, since keys must be
			// unique.
			m_diction.Add(Obj.StampVersion, Obj);
		}
		public ReportingBookFolderRolePermissionHistory this[int index]
		{
			get
			{
				// Position counts entries in the order the hashtable yields them, not load order;
				// index 2 returns the third yielded entry, and a negative or too-large index
				// returns null.
				int i = -1;
				ReportingBookFolderRolePermissionHistory aObj = null;
				ReportingBookFolderRolePermissionHistoriesEnumerator aEnumerator = GetEnumerator();
				while (aEnumerator.MoveNext())
				{
					i++;
					aObj = aEnumerator.Current;
					if (i == index)
						return aObj;
				}
				return null;
			}
		}
		private new ReportingBookFolderRolePermissionHistoriesEnumerator GetEnumerator()
		{
			return new ReportingBookFolderRolePermissionHistoriesEnumerator(base.GetEnumerator());
		}
		public ReportingBookFolderRolePermissionHistory this[DateTime Index]
		{
			get
			{
				return TimeStamp(Index);
			}
		}

		private ReportingBookFolderRolePermissionHistory TimeStamp(DateTime TimeStamp)
		{
			ReportingBookFolderRolePermissionHistory bObj = null;
			ReportingBookFolderRolePermissionHistoriesEnumerator aEnumerator =GetEnumerator();
			while (aEnumerator.MoveNext())
			{
				bObj = aEnumerator.Current;
				if (bObj != null)
				{
					// Needs exact DateTime equality; the first match found is returned.
					if (bObj.StampTime.Equals(TimeStamp))
						return bObj;
				}
			}
			return null;
		}

        public ReportingBookFolderRolePermissionHistory GetHistoryByVersion(int Version)
		{
			ReportingBookFolderRolePermissionHistory bObj = null;
			ReportingBookFolderRolePermissionHistoriesEnumerator aEnumerator = GetEnumerator();
			while (aEnumerator.MoveNext())
			{
				bObj = aEnumerator.Current;
				// A linear scan rather than a key lookup.
				if (bObj.StampVersion == Version)
					return bObj;
			}
			return null;
		}
		#endregion

		#region "Members Manipulation"

        protected internal ReportingBookFolderRolePermissionHistory CreateMember(DataRow dr)
		{
            // The new history is bound to this root and parent before RefreshStamp fills it from
            // the row.
            ReportingBookFolderRolePermissionHistory newObj = m_Root.Factory.CreateReportingBookFolderRolePermissionHistory(m_Root, m_Parent);
			if (newObj != null)
				newObj.RefreshStamp(dr);
			return newObj;
		}

        public class ReportingBookFolderRolePermissionHistoriesEnumerator
		{

			private IEnumerator baseEnumerator;

            public ReportingBookFolderRolePermissionHistoriesEnumerator(IEnumerator baseEnum)
			{
				baseEnumerator = baseEnum;
			}
			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}
            public ReportingBookFolderRolePermissionHistory Current
			{
				get
				{
					object aObj = baseEnumerator.Current;
                    // Each base item is a DictionaryEntry; its Value is the history object.
                    return (ReportingBookFolderRolePermissionHistory)((System.Collections.DictionaryEntry)(aObj)).Value;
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
