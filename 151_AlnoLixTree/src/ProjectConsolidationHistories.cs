/*
 * Holds the history entries of one parent object, loaded from the data layer and keyed by each
 * entry's StampVersion. Init stores the root and parent, then fills the collection only while it
 * is empty. Each data row becomes an entry through the root's factory and is stamped from that
 * row. Lookups by position, stamp time and version all walk the same typed enumerator instead of
 * reading by key.
 */
#region Namespace

using System;
using System.Data;
using System.Collections;

#endregion

namespace AlnoLix.Tree
{
	public class ProjectConsolidationHistories : System.Collections.DictionaryBase
	{
		#region Constructors
		internal ProjectConsolidationHistories()
		{
			
			// Going through IDictionary sends Add and Contains to DictionaryBase's interface
			// members, which store in its inner hashtable.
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
			if (Parent != null) m_Parent = Parent;
			InitializeCollection();
		}

		protected virtual bool InitializeCollection()
		{
			// Loads only an empty collection, so a second Init neither reloads nor duplicates
			// entries; the result tells whether a load ran.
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
                // History rows are selected by the parent's object type and its identification as
                // an uppercased string.
                DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());

				foreach (DataRow dr in dt.Rows)
				{
					ProjectConsolidationHistory member = CreateMember(dr);
					if (member != null)
						AddMemberToCollection(member);
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}
		internal void AddMemberToCollection(ProjectConsolidationHistory Obj)
		{
			// The hashtable rejects a duplicate key, so two rows with the same StampVersion make
			// Add throw and end the load.
			m_diction.Add(Obj.StampVersion, Obj);
		}
		#endregion


		#region Public Properties
		public ProjectConsolidationHistory this[int index]
		{
			get
			{
				// Positions follow hashtable enumeration order, not row order: index 2 returns the
				// third entry walked, and a negative or too large index returns null.
				int i = -1;
				ProjectConsolidationHistory obj = null;
				ProjectConsolidationHistoriesEnumerator enumerator = GetEnumerator();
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
		private ProjectConsolidationHistoriesEnumerator GetEnumerator()
		{
			return new ProjectConsolidationHistoriesEnumerator(base.GetEnumerator());
		}

		public class ProjectConsolidationHistoriesEnumerator
		{
			IEnumerator baseEnumerator;

			public ProjectConsolidationHistoriesEnumerator(IEnumerator baseEnum)
			{
				this.baseEnumerator = baseEnum;
			}

			public bool MoveNext()
			{
				return this.baseEnumerator.MoveNext();
			}

			public ProjectConsolidationHistory Current
			{
				get
				{
					DictionaryEntry de = (DictionaryEntry)baseEnumerator.Current;
					return (ProjectConsolidationHistory)de.Value;
				}
			}

			public void Reset()
			{
				this.baseEnumerator.Reset();
			}
		}
		#endregion 

		#region Specific Methods
		public ProjectConsolidationHistory this[System.DateTime Index]
		{
			get
			{
				return TimeStamp(Index);
			}
		}

		/// <summary>
		/// Linear scan that returns the first entry whose StampTime equals the argument, or null if
		/// none matches.
		/// </summary>
		private ProjectConsolidationHistory TimeStamp(System.DateTime TimeStamp)
		{
			ProjectConsolidationHistory Obj = null;
			ProjectConsolidationHistoriesEnumerator enumer = GetEnumerator();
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

        public ProjectConsolidationHistory GetHistoryByVersion(int Version)
        {
            ProjectConsolidationHistory Obj = null;
            ProjectConsolidationHistoriesEnumerator enumer = GetEnumerator();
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
        protected internal ProjectConsolidationHistory CreateMember(DataRow dr)
		{
			// A null from the factory is returned as is, and GetMembers skips it rather than
			// adding it.
			ProjectConsolidationHistory member = m_Root.Factory.CreateProjectConsolidationHistory(m_Root, m_Parent);
			if (member != null) member.RefreshStamp(dr);
			return member;
		}
		#endregion
	}	
}
