/*
 * Gathers the history entries belonging to one parent object, keyed by StampVersion in
 * DictionaryBase's hashtable. Init must run before any lookup, since it supplies the root and
 * parent that the load and the factory use. Loading happens only while the collection is empty:
 * each selected row is made into an entry by the root's factory, stamped from the row, and added
 * unless the factory returned null. Lookups by index, stamp time or version walk the typed
 * enumerator linearly.
 */
#region Namespace

using System;
using System.Data;
using System.Collections;

#endregion

namespace AlnoLix.Tree
{
	public class ProjectRegisterredRolePermissionHistories : System.Collections.DictionaryBase
	{
		#region Constructors
		internal ProjectRegisterredRolePermissionHistories()
		{
			
			// The IDictionary alias makes Add and Contains go through DictionaryBase's interface
			// implementation into its inner hashtable.
			m_diction = this;
		}
		#endregion
	
		#region Private Fields
		private IDictionary m_diction;
		Root m_Root;
		DataObjectBase m_Parent;
		#endregion

		#region Public Methods
		public bool Contains(long key)
		{        
			return m_diction.Contains(key);
		} 

		public void Clear()
		{
		}
		#endregion
	
		#region Initialization Methods
		public void Init(Root root, DataObjectBase Parent)
		{
			m_Root = root;
			// A null Parent does not overwrite a parent set by an earlier Init.
			if (Parent != null) m_Parent = Parent;
			InitializeCollection();
		}

		protected virtual bool InitializeCollection()
		{
			// Returns true only when it performed a load, that is, when no entries were present.
			if (this.Count == 0)
			{
				GetMembers();
				return true;
			}
			else
				return false;
		}

		private void GetMembers()
		{
			try
			{
                // The query uses the parent's object type and its identification converted to an
                // uppercased string.
                DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());

				foreach (DataRow dr in dt.Rows)
				{
					ProjectRegisterredRolePermissionHistory member = CreateMember(dr);
					if (member != null)
						AddMemberToCollection(member);
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}
		internal void AddMemberToCollection(ProjectRegisterredRolePermissionHistory Obj)
		{
			// Duplicate StampVersion keys are rejected by the hashtable with an exception, which
			// aborts the remaining rows.
			m_diction.Add(Obj.StampVersion, Obj);
		}
		#endregion


		#region Public Properties
		public ProjectRegisterredRolePermissionHistory this[int index]
		{
			get
			{
				// Index 0 returns the first entry in hashtable enumeration order, which need not
				// match row order; out-of-range indexes return null.
				int i = -1;
				ProjectRegisterredRolePermissionHistory obj = null;
				ProjectRegisterredRolePermissionHistoriesEnumerator enumerator = GetEnumerator();
				while (enumerator.MoveNext())
				{
					i++;
					obj = enumerator.Current;
					if (i == index)
						return obj;
				}
				return null;
			}
		}
		#endregion

		#region Enumerator
		private ProjectRegisterredRolePermissionHistoriesEnumerator GetEnumerator()
		{
			return new ProjectRegisterredRolePermissionHistoriesEnumerator(base.GetEnumerator());
		}

		public class ProjectRegisterredRolePermissionHistoriesEnumerator
		{
			IEnumerator baseEnumerator;

			public ProjectRegisterredRolePermissionHistoriesEnumerator(IEnumerator baseEnum)
			{
				this.baseEnumerator = baseEnum;
			}

			public bool MoveNext()
			{
				return this.baseEnumerator.MoveNext();
			}

			public ProjectRegisterredRolePermissionHistory Current
			{
				get
				{
					// Every hashtable item is a DictionaryEntry whose Value is the stored history
					// entry.
					DictionaryEntry de = (DictionaryEntry)baseEnumerator.Current;
					return (ProjectRegisterredRolePermissionHistory)de.Value;
				}
			}

			public void Reset()
			{
				this.baseEnumerator.Reset();
			}
		}
		#endregion 

		#region Specific Methods
		public ProjectRegisterredRolePermissionHistory this[System.DateTime Index]
		{
			get
			{
				return TimeStamp(Index);
			}
		}

		/// <summary>
		/// Returns the first entry whose StampTime equals the given time, scanning all entries, or
		/// null.
		/// </summary>
		private ProjectRegisterredRolePermissionHistory TimeStamp(System.DateTime TimeStamp)
		{
			ProjectRegisterredRolePermissionHistory Obj = null;
			ProjectRegisterredRolePermissionHistoriesEnumerator enumer = GetEnumerator();
			while(enumer.MoveNext())
			{
				Obj = enumer.Current;
				if (Obj != null)
					if(Obj.StampTime.Equals(TimeStamp))
						return Obj;
			}
			return null;
		}
		#endregion

        #region Public

        public ProjectRegisterredRolePermissionHistory GetHistoryByVersion(int Version)
        {
            ProjectRegisterredRolePermissionHistory Obj = null;
            ProjectRegisterredRolePermissionHistoriesEnumerator enumer = GetEnumerator();
            while (enumer.MoveNext())
            {
                Obj = enumer.Current;
                if (Obj.StampVersion == Version)
                    return Obj;
            }
            return null;
        }

        #endregion
        #region Protected Members
        protected internal ProjectRegisterredRolePermissionHistory CreateMember(DataRow dr)
		{
			// The factory builds the entry for the stored root and parent; RefreshStamp then fills
			// its stamp from the row.
			ProjectRegisterredRolePermissionHistory member = m_Root.Factory.CreateProjectRegisterredRolePermissionHistory(m_Root, m_Parent);
			if (member != null) member.RefreshStamp(dr);
			return member;
		}
		#endregion
	}	
}
