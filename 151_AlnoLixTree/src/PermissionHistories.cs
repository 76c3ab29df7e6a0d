/*
 * Loads and holds the permission history entries of one parent object, keyed by each entry's
 * StampVersion. Init stores the root and parent, then fills the collection once from the history
 * IDs that the root's data layer returns for the parent's object type and upper-cased
 * identification. Each returned row becomes an entry through the root's factory. Lookups by
 * position, timestamp or version walk the wrapped enumerator, which unwraps each DictionaryEntry
 * into a PermissionHistory.
 */
using System;
using System.Data;
using System.Collections;
using AlnoLix.Tools;


namespace AlnoLix.Tree
{
	#region PermissionHistories
	public class PermissionHistories : DictionaryBase
	{
		private IDictionary m_diction;
		private Root m_Root = null;
		private DataObjectBase m_Parent = null;

		#region constructor
		internal PermissionHistories()
		{
			// m_diction is this instance seen as IDictionary, so Add and Contains go through
			// DictionaryBase's explicit interface members.
			this.m_diction = this;
		}
		#endregion

		#region Methods
		public Boolean Contains(long key)
		{
            return m_diction.Contains(key);
		}

		public void Clear()
		{
		}

		/// <summary>
		/// A null Parent leaves any earlier parent in place. Lookups find nothing until Init or
		/// AddMemberToCollection has added entries.
		/// </summary>
		public void Init(Root root, DataObjectBase Parent)
		{
			m_Root = root;

			if (Parent != null)
			{
				m_Parent = Parent;
			}

			// Initialize
			InitializeCollection();
		}

		/// <summary>
		/// Loads only into an empty collection and returns true when it did, so a second Init on a
		/// filled collection leaves it unchanged.
		/// </summary>
		virtual protected Boolean InitializeCollection()
		{
			if (this.Count == 0)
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
				System.Data.DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());

				foreach(System.Data.DataRow dr in dt.Rows)
				{
					PermissionHistory obj = CreateMember(dr); 

					if (obj != null)
						AddMemberToCollection(obj);
				}
			}
			catch (Exception err)
			{
				throw err;
			}

		}

		internal void AddMemberToCollection(PermissionHistory Obj)
		{
			// DictionaryBase throws ArgumentException if an entry with the same StampVersion is
			// already present.
			this.m_diction.Add(Obj.StampVersion, Obj);
		}

		public PermissionHistory this[int index]
		{
			get
			{

				// Positions follow the underlying Hashtable's enumeration order, not insertion or
				// version order. An index below zero, or at or past Count, returns null.
				int i = -1;
				PermissionHistory Obj = null;

				PermissionHistoriesEnumerator objs = this.GetEnumerator();
				while(objs.MoveNext())
				{
					i++;

					Obj = objs.Current;

					if (i==index)
						return Obj;
				}

				return null;
			}
		}

		private PermissionHistoriesEnumerator GetEnumerator()
		{

			return new PermissionHistoriesEnumerator(base.GetEnumerator());
		}


		public PermissionHistory this[DateTime Index]
		{
			get
			{
				return TimeStamp(Index);
			}
		}

		/// <summary>
		/// Returns the first entry whose StampTime equals the argument exactly, so two times that
		/// differ by a single tick do not match.
		/// </summary>
		private PermissionHistory TimeStamp(DateTime TimeStamp)
		{
			PermissionHistory rtn = null;

			PermissionHistoriesEnumerator objs = this.GetEnumerator();
			while(objs.MoveNext())
			{
				rtn = objs.Current;

				if (rtn != null)
				{
					if (rtn.StampTime.Equals(TimeStamp))
						return rtn;
				}
			}

			return null;
		}

		public PermissionHistory GetHistoryByVersion (Int32 Version)
		{
			PermissionHistory rtn = null;

			PermissionHistoriesEnumerator objs = this.GetEnumerator();
			while(objs.MoveNext())
			{
				rtn = objs.Current;

				if (rtn.StampVersion == Version)
					return rtn;
			}
			return null;
		}

		/// <summary>
		/// A null from the factory is passed back and skipped by GetMembers.
		/// </summary>
		protected internal PermissionHistory CreateMember(System.Data.DataRow dr)
		{
			PermissionHistory obj = m_Root.Factory.CreatePermissionHistory(m_Root, m_Parent);

 			if (obj != null)
				obj.RefreshStamp(dr);

			return obj;
		}
		#endregion

		#region Enumerator class
		public class PermissionHistoriesEnumerator
		{
			private IEnumerator baseEnumerator;

			public PermissionHistoriesEnumerator(IEnumerator baseEnum)
			{
				baseEnumerator = baseEnum;
			}

			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}

			public PermissionHistory Current
			{
				get
				{
					object o = baseEnumerator.Current;
					return ((PermissionHistory)((DictionaryEntry)o).Value);
				}
			}

			public void Reset()
			{
				baseEnumerator.Reset();
			}
		}
		#endregion
	}
	#endregion
}
