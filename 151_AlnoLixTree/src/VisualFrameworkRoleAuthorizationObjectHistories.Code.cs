/*
 * Loads and holds the stamped history versions of one parent object in a DictionaryBase keyed by
 * each entry's StampVersion. Init stores the root and parent, and when the collection is empty
 * GetMembers asks the root's data layer for that parent's history rows. It builds each entry
 * through the root's factory and adds it. Lookups by position, by stamp time and by version all
 * walk the typed enumerator, which unwraps each DictionaryEntry to its value.
 */
using System;
using System.Collections;
using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.Tree {
	public class VisualFrameworkRoleAuthorizationObjectHistories : DictionaryBase {
		
		private IDictionary m_diction;
		private Root m_Root;
		private DataObjectBase m_Parent;

		internal VisualFrameworkRoleAuthorizationObjectHistories() {
			// m_diction refers to this object as IDictionary, so Contains and Add go through
			// DictionaryBase's explicit interface members.
			m_diction = this;
		}

		public bool Contains(long key) {
			return m_diction.Contains(key);
		}

		public void Clear() {
		}

		public void Init(Root root, DataObjectBase Parent) {
			m_Root = root;
			// A null Parent leaves any parent set earlier in place instead of clearing it.
			if (Parent != null)
				m_Parent = Parent;
			InitializeCollection();
		}

		protected virtual bool InitializeCollection() {
			// Only an empty collection is loaded, so calling Init again does not add the same
			// versions twice; the return value says whether a load took place.
			if (Count==0) {
				GetMembers();
				return true;
			}
			return false;
		}

		private void GetMembers()  {
			try {
				// The parent's identification is upper-cased before the query, so the lookup
				// always passes that text in one case.
				DataTable dtIDs = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(),m_Parent.Identification().ToString().ToUpper());
				VisualFrameworkRoleAuthorizationObjectHistory obj;
				foreach (DataRow dr in dtIDs.Rows) {
					obj = CreateMember(dr);
					if (obj != null)
						AddMemberToCollection(obj);
				}
			}
			catch(Exception ex) {
				throw ex;
			}
		}

		internal void AddMemberToCollection(VisualFrameworkRoleAuthorizationObjectHistory Obj) {
			// Entries are keyed by StampVersion, and a second entry with the same version makes
			// the underlying Hashtable throw ArgumentException.
			m_diction.Add(Obj.StampVersion,Obj);
		}

		public VisualFrameworkRoleAuthorizationObjectHistory this[int index]  {
			get {
				// Positions count from 0 in enumeration order, which follows the hash table rather
				// than load or version order. A negative or too-large index runs past the end and
				// returns null. Each call walks from the start, so reading all n positions this
				// way takes about n²/2 steps.
				int iIndex = -1;
				VisualFrameworkRoleAuthorizationObjectHistory obj = null;
				VisualFrameworkRoleAuthorizationObjectHistoriesEnumerator enumerator = this.GetEnumerator();
				while (enumerator.MoveNext()) {
					++iIndex;
					obj = enumerator.Current;
					if (iIndex==index)
						return obj;
				}
				return null;
			}
		}

		private VisualFrameworkRoleAuthorizationObjectHistoriesEnumerator GetEnumerator() {
			return new VisualFrameworkRoleAuthorizationObjectHistoriesEnumerator(base.GetEnumerator());
		}

		public VisualFrameworkRoleAuthorizationObjectHistory this[DateTime Index] {
			get {
				return TimeStamp(Index);
			}
		}

		private VisualFrameworkRoleAuthorizationObjectHistory TimeStamp(DateTime TimeStamp) {
			VisualFrameworkRoleAuthorizationObjectHistory obj = null;
			VisualFrameworkRoleAuthorizationObjectHistoriesEnumerator enumerator = this.GetEnumerator();
			while (enumerator.MoveNext()) {
				obj = enumerator.Current;
				if (obj!=null) {
					// DateTime.Equals compares ticks exactly, so a stamp time must match to the
					// tick, and the first match in enumeration order wins.
					if (obj.StampTime.Equals(TimeStamp))
						return obj;
				}
			}
			return null;
		}

		public VisualFrameworkRoleAuthorizationObjectHistory GetHistoryByVersion(int Version) {
			VisualFrameworkRoleAuthorizationObjectHistory obj = null;
			VisualFrameworkRoleAuthorizationObjectHistoriesEnumerator enumerator = this.GetEnumerator();
			while (enumerator.MoveNext()) {
				obj = enumerator.Current;
				// Keys are the unique StampVersion values, so at most one entry can match.
				if (obj.StampVersion==Version )
					return obj;
			}
			return null;
		}

		protected internal VisualFrameworkRoleAuthorizationObjectHistory CreateMember(DataRow dr) {
			VisualFrameworkRoleAuthorizationObjectHistory obj = m_Root.Factory.CreateVisualFrameworkRoleAuthorizationObjectHistory(m_Root,m_Parent);
			// A null from the factory is returned unchanged and GetMembers skips it. Otherwise the
			// row goes to RefreshStamp before AddMemberToCollection reads StampVersion as the key.
			if (obj!=null) obj.RefreshStamp(dr);
			return obj;
		}

		public class VisualFrameworkRoleAuthorizationObjectHistoriesEnumerator {
			private IEnumerator baseEnumerator;
			
			public VisualFrameworkRoleAuthorizationObjectHistoriesEnumerator(IEnumerator baseEnum) {
				this.baseEnumerator = baseEnum;
			}

			public bool MoveNext() {
				return this.baseEnumerator.MoveNext();
			}

			public VisualFrameworkRoleAuthorizationObjectHistory Current {
				get {
					object o = this.baseEnumerator.Current;
					// Each base item is a DictionaryEntry, and only its Value, the history object,
					// is returned.
					return (VisualFrameworkRoleAuthorizationObjectHistory)((DictionaryEntry)o).Value;
				}
			}

			public void Reset() {
				this.baseEnumerator.Reset();
			}
		}
	}
}
