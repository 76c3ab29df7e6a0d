/*
 * Keeps the history entries of a parent object in a hashtable keyed by StampVersion. Init records
 * the root and parent and loads rows only into an empty collection, turning each row into a
 * factory-made entry stamped from that row. Reads by position, by stamp time or by version scan
 * the entries in enumeration order.
 */
#region Namespace

using System;
using System.Data;
using System.Collections;

#endregion

namespace AlnoLix.Tree
{
	public class ProjectHistories : System.Collections.DictionaryBase
	{
		#region Constructors
		internal ProjectHistories()
		{
			
			// Add and Contains reach DictionaryBase's inner hashtable through this IDictionary
			// reference.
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
			// Passing a null Parent leaves the previously stored parent in place.
			if (Parent != null) m_Parent = Parent;
			InitializeCollection();
		}

		protected virtual bool InitializeCollection()
		{
			// An already filled collection is left untouched, so repeated Init calls are harmless.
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
                DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());

				foreach (DataRow dr in dt.Rows)
				{
					ProjectHistory member = CreateMember(dr);
					if (member != null)
						AddMemberToCollection(member);
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}
		internal void AddMemberToCollection(ProjectHistory Obj)
		{
			// A second entry with an existing StampVersion makes this Add throw.
			m_diction.Add(Obj.StampVersion, Obj);
		}
		#endregion


		#region Public Properties
		public ProjectHistory this[int index]
		{
			get
			{
				// The counter starts at -1 so the first entry walked is position 0; an index past
				// the end yields null.
				int i = -1;
				ProjectHistory obj = null;
				ProjectHistoriesEnumerator enumerator = GetEnumerator();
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
		private ProjectHistoriesEnumerator GetEnumerator()
		{
			return new ProjectHistoriesEnumerator(base.GetEnumerator());
		}

		public class ProjectHistoriesEnumerator
		{
			IEnumerator baseEnumerator;

			public ProjectHistoriesEnumerator(IEnumerator baseEnum)
			{
				this.baseEnumerator = baseEnum;
			}

			public bool MoveNext()
			{
				return this.baseEnumerator.MoveNext();
			}

			public ProjectHistory Current
			{
				get
				{
					DictionaryEntry de = (DictionaryEntry)baseEnumerator.Current;
					return (ProjectHistory)de.Value;
				}
			}

			public void Reset()
			{
				this.baseEnumerator.Reset();
			}
		}
		#endregion 

		#region Specific Methods
		public ProjectHistory this[System.DateTime Index]
		{
			get
			{
				return TimeStamp(Index);
			}
		}

		private ProjectHistory TimeStamp(System.DateTime TimeStamp)
		{
			ProjectHistory Obj = null;
			ProjectHistoriesEnumerator enumer = GetEnumerator();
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

        /// <summary>
        /// Compares StampVersion on each entry instead of using the key lookup; returns the first
        /// match or null.
        /// </summary>
        public ProjectHistory GetHistoryByVersion(int Version)
        {
            ProjectHistory Obj = null;
            ProjectHistoriesEnumerator enumer = GetEnumerator();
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
        protected internal ProjectHistory CreateMember(DataRow dr)
		{
			// The entry only gets its stamp fields here; RefreshStamp reads them from the row.
			ProjectHistory member = m_Root.Factory.CreateProjectHistory(m_Root, m_Parent);
			if (member != null) member.RefreshStamp(dr);
			return member;
		}
		#endregion
	}	
}
