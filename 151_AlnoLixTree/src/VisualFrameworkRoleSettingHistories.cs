/*
 * Holds the history entries of one parent data object in a dictionary keyed by each entry's
 * version stamp, loaded from the data layer when Init runs on an empty collection. Each row from
 * the history-ID query becomes an entry through the root's factory, which then reads its stamp
 * from that row. Lookups by position, timestamp and version each walk the entries with a typed
 * enumerator instead of using the key. Init must run first, since loading needs both the root and
 * the parent.
 */
using System;
using System.Collections;
using System.Data;

namespace AlnoLix.Tree
{
	public class VisualFrameworkRoleSettingHistories : DictionaryBase
	{
		private IDictionary m_diction = null;
		private Root m_Root = null;
		private DataObjectBase m_Parent;

		internal VisualFrameworkRoleSettingHistories()
		{
			// m_diction is this same object, so Contains and AddMemberToCollection work on the
			// base dictionary's contents.
			m_diction = this;
		}

		public bool Contains(long key)
		{
			return m_diction.Contains(key);
		}

		public void Clear()
		{
		}

		public void Init(Root root, DataObjectBase Parent)
		{
			m_Root = root;
			// A null Parent keeps any parent set by an earlier call, and GetMembers needs one to
			// build its query.
			if (Parent != null) {
				m_Parent = Parent;
			}
			InitializeCollection();
		}

		protected virtual bool InitializeCollection()
		{
			// Loading happens only while the collection is empty, so a second Init on a filled
			// collection does not reload it.
			if (Count == 0) {
				GetMembers();
				return true;
			}
			return false;
		}

		private void GetMembers()
		{
			try {
				// The parent's identification is passed as upper-cased text.
				DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());

				VisualFrameworkRoleSettingHistory loPropertiesItem;
				foreach (DataRow dr in dt.Rows) {
					loPropertiesItem = CreateMember(dr);
					if (loPropertiesItem != null) {
						AddMemberToCollection(loPropertiesItem);
					}
				}
			} catch (Exception ex) {
				throw ex;
			}
		}

		internal void AddMemberToCollection(VisualFrameworkRoleSettingHistory Obj)
		{
			// A second row with the same StampVersion makes Add throw, which ends the whole load.
			m_diction.Add(Obj.StampVersion, Obj);
		}

		public VisualFrameworkRoleSettingHistory this[int index] {
			get {
				// Position follows the hashtable's enumeration order, not version order; a
				// negative or too-large index returns null.
				int totalCount = -1;
				VisualFrameworkRoleSettingHistory keyValue = null;
				VisualFrameworkRoleSettingHistoriesEnumerator myEnumerator = GetEnumerator();
				while (myEnumerator.MoveNext()) {
					totalCount++;
					keyValue = myEnumerator.Current;
					if (totalCount == index) {
						return keyValue;
					}
				}
				return null;
			}
		}

		private VisualFrameworkRoleSettingHistoriesEnumerator GetEnumerator()
		{
			return new VisualFrameworkRoleSettingHistoriesEnumerator(base.GetEnumerator());
		}

		public class VisualFrameworkRoleSettingHistoriesEnumerator
		{
			private IEnumerator baseEnumerator;

			public VisualFrameworkRoleSettingHistoriesEnumerator(IEnumerator baseEnum)
			{
				this.baseEnumerator = baseEnum;
			}

			public bool MoveNext()
			{
				return this.baseEnumerator.MoveNext();
			}

			public VisualFrameworkRoleSettingHistory Current {
				get {
					object obj = baseEnumerator.Current;
					// Each base entry is a DictionaryEntry whose Value holds the history item.
					return (VisualFrameworkRoleSettingHistory)(((System.Collections.DictionaryEntry)obj).Value);
				}
			}

			public void Reset()
			{
				baseEnumerator.Reset();
			}
		}

		public VisualFrameworkRoleSettingHistory this[DateTime Index] {
			get { return TimeStamp(Index); }
		}

		private VisualFrameworkRoleSettingHistory TimeStamp(DateTime TimeStamp)
		{
			VisualFrameworkRoleSettingHistory mobjKeyValue = default(VisualFrameworkRoleSettingHistory);
			VisualFrameworkRoleSettingHistoriesEnumerator myEnumerator = GetEnumerator();
			while (myEnumerator.MoveNext()) {
				mobjKeyValue = myEnumerator.Current;
				if (mobjKeyValue != null) {
					// The match needs an exact DateTime equality, down to the tick.
					if (mobjKeyValue.StampTime.Equals(TimeStamp)) {
						return mobjKeyValue;
					}
				}
			}
			return null;
		}

		public VisualFrameworkRoleSettingHistory GetHistoryByVersion(int Version)
		{
			VisualFrameworkRoleSettingHistory mobjKeyValue = default(VisualFrameworkRoleSettingHistory);
			VisualFrameworkRoleSettingHistories.VisualFrameworkRoleSettingHistoriesEnumerator myEnumerator = GetEnumerator();
			while (myEnumerator.MoveNext()) {
				mobjKeyValue = myEnumerator.Current;
				if (mobjKeyValue.StampVersion == Version) {
					return mobjKeyValue;
				}
			}
			return null;
		}

		protected internal VisualFrameworkRoleSettingHistory CreateMember(DataRow dr)
		{
			// A null from the factory is returned as is, and GetMembers then skips that row.
			VisualFrameworkRoleSettingHistory Obj = m_Root.Factory.CreateVisualFrameworkRoleSettingHistory(m_Root, m_Parent);
			if (Obj != null)
				Obj.RefreshStamp(dr);

			return Obj;
		}
	}
}
