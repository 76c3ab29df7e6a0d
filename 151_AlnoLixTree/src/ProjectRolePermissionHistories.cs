/*
 * Collects the project role permission history entries of one parent object in a DictionaryBase
 * keyed by StampVersion. When the collection is empty, Init records root and parent and queries
 * the root's data layer for the parent's history IDs, using its object type and upper-cased
 * identification. It creates one entry per row through the root's factory and stamps it from that
 * row. Entries are then reached by enumeration position, exact timestamp or version, each by a
 * linear scan through the typed enumerator.
 */
using System;
using System.Data;
using System.Collections;
using AlnoLix.Tools;


namespace AlnoLix.Tree
{
	#region ProjectRolePermissionHistories
	public class ProjectRolePermissionHistories : DictionaryBase
	{
		private IDictionary m_diction;
		private Root m_Root = null;
		private DataObjectBase m_Parent = null;

		#region constructor
		internal ProjectRolePermissionHistories()
		{
			// Holding this as IDictionary routes Add and Contains to DictionaryBase's interface
			// implementation over its inner Hashtable.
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
		/// Root is always replaced; Parent is replaced only when non-null. The load happens only on
		/// the first Init that finds the collection empty.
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
				// The identification text is upper-cased before the query, so the lookup text is
				// the same whatever case ToString produces.
				System.Data.DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());

				foreach(System.Data.DataRow dr in dt.Rows)
				{
					ProjectRolePermissionHistory obj = CreateMember(dr); 

					if (obj != null)
						AddMemberToCollection(obj);
				}
			}
			catch (Exception err)
			{
				throw err;
			}

		}

		internal void AddMemberToCollection(ProjectRolePermissionHistory Obj)
		{
			// A second entry with an existing StampVersion makes the Hashtable throw
			// ArgumentException. That stops GetMembers midway and leaves the rows added before it
			// in place.
			this.m_diction.Add(Obj.StampVersion, Obj);
		}

		public ProjectRolePermissionHistory this[int index]
		{
			get
			{

				// i starts at -1 so that it equals 0 on the first element. For example, index 2
				// returns the third entry enumerated.
				int i = -1;
				ProjectRolePermissionHistory Obj = null;

				ProjectRolePermissionHistoriesEnumerator objs = this.GetEnumerator();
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

		private ProjectRolePermissionHistoriesEnumerator GetEnumerator()
		{

			return new ProjectRolePermissionHistoriesEnumerator(base.GetEnumerator());
		}


		public ProjectRolePermissionHistory this[DateTime Index]
		{
			get
			{
				return TimeStamp(Index);
			}
		}

		private ProjectRolePermissionHistory TimeStamp(DateTime TimeStamp)
		{
			ProjectRolePermissionHistory rtn = null;

			ProjectRolePermissionHistoriesEnumerator objs = this.GetEnumerator();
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

		/// <summary>
		/// Scans the values instead of using the key, comparing StampVersion with ==, and returns
		/// null when none matches.
		/// </summary>
		public ProjectRolePermissionHistory GetHistoryByVersion (Int32 Version)
		{
			ProjectRolePermissionHistory rtn = null;

			ProjectRolePermissionHistoriesEnumerator objs = this.GetEnumerator();
			while(objs.MoveNext())
			{
				rtn = objs.Current;

				if (rtn.StampVersion == Version)
					return rtn;
			}
			return null;
		}

		protected internal ProjectRolePermissionHistory CreateMember(System.Data.DataRow dr)
		{
			ProjectRolePermissionHistory obj = m_Root.Factory.CreateProjectRolePermissionHistory(m_Root, m_Parent);

 			if (obj != null)
				obj.RefreshStamp(dr);

			return obj;
		}
		#endregion

		#region Enumerator class
		public class ProjectRolePermissionHistoriesEnumerator
		{
			private IEnumerator baseEnumerator;

			public ProjectRolePermissionHistoriesEnumerator(IEnumerator baseEnum)
			{
				baseEnumerator = baseEnum;
			}

			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}

			public ProjectRolePermissionHistory Current
			{
				get
				{
					object o = baseEnumerator.Current;
					// Unwraps the Hashtable's DictionaryEntry and casts its Value. Reading this
					// before MoveNext, or after it has returned false, throws
					// InvalidOperationException from the base enumerator.
					return ((ProjectRolePermissionHistory)((DictionaryEntry)o).Value);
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
