/*
 * Loads the stored history entries of one parent object into a dictionary keyed by each entry's
 * StampVersion, then serves them by enumeration position, by exact time stamp or by version. Init
 * records the root and parent and, while the dictionary is empty, asks the root's data layer for
 * the parent's history rows. It has the root's factory build one TestHistory per row and adds each
 * non-null result. Every lookup walks the wrapped dictionary enumerator, so each may scan all
 * entries.
 */
using System;
using System.Collections;
using System.Data.SqlClient;
using System.Data;

namespace AlnoLix.Tree
{
    public class TestHistories : System.Collections.DictionaryBase
    {
        /// <summary>
        /// Holds this same object typed as IDictionary, because DictionaryBase implements Add and
        /// Contains explicitly on that interface.
        /// </summary>
        private System.Collections.IDictionary m_diction;
        private Root m_Root;
        private DataObjectBase m_Parent;

		internal TestHistories()
		{
			m_diction = this;
		}

		public bool Contains(Int64 key)
		{
			return m_diction.Contains(key);
		}

		public void Clear()
		{		  
		  
		}

		/// <summary>
		/// Parent is kept only when non-null, so a later null does not erase an earlier parent; the
		/// load that follows reads m_Parent and needs one to have been set.
		/// </summary>
		public void Init(Root root,DataObjectBase Parent)
		{
			m_Root = root;
			if(Parent != null)
			{
				m_Parent = Parent;
			}
			InitializeCollection();
		}

		/// <summary>
		/// Queries only when empty and returns whether it did; a query that yields no rows leaves
		/// Count at 0, so the next Init queries again.
		/// </summary>
		protected virtual bool InitializeCollection()
		{
			if(Count == 0)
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
                DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(),m_Parent.Identification().ToString().ToUpper());                
                foreach (DataRow dr in dt.Rows)
                {
					TestHistory tmpMember = CreateMember(dr);
					if (tmpMember != null)
                    {
						AddMemberToCollection(tmpMember);
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

		internal void AddMemberToCollection(TestHistory Obj)
		{
			// A second entry with the same StampVersion makes the underlying Hashtable throw
			// ArgumentException, which ends the load with the earlier entries still in place.
			m_diction.Add(Obj.StampVersion, Obj);
		}

		public TestHistory this[int index]
		{
			get
 			{
				// Counts entries in enumeration order, which for a Hashtable-backed dictionary is
				// not insertion or version order; a negative or too large index yields null.
				int objIndex = -1;
				TestHistory Obj = null;
				TestHistoriesEnumerator Enum = GetEnumerator();
				while (Enum.MoveNext()) 
				{
					objIndex += 1;
					Obj = Enum.Current;
					if(objIndex == index)
					{
						return Obj;
					}
				}
				return null;
			}
		}

		private TestHistoriesEnumerator GetEnumerator()
		{
			return new TestHistoriesEnumerator(base.GetEnumerator());
		}

		public TestHistory this[DateTime Index]
		{
			get
			{
				return TimeStamp(Index);
			}
		}

		private TestHistory TimeStamp(DateTime TimeStamp)
		{
			TestHistory Obj = null;

			TestHistoriesEnumerator EnumCol = GetEnumerator();
			while(EnumCol.MoveNext())
			{
				Obj = EnumCol.Current;
				if(Obj != null)
				{
				    // DateTime.Equals compares ticks exactly, so a stamp that differs by a single
				    // tick does not match.
				    if(Obj.StampTime.Equals(TimeStamp))
				    {
                        return Obj;
                    }
                }
			}
            return null;
		}

		public TestHistory GetHistoryByVersion(Int32 Version)
		{
			TestHistory Obj = null;

			TestHistoriesEnumerator EnumCol = GetEnumerator();
	      
			while (EnumCol.MoveNext())
			{
				Obj = EnumCol.Current;
				if (Obj.StampVersion == Version)
				{
					return Obj;
				}
			}

			return null;
		}

        protected internal TestHistory CreateMember(System.Data.DataRow dr)
        {
            TestHistory _obj = m_Root.Factory.CreateTestHistory(m_Root, m_Parent);
            if (_obj != null)
            {
                _obj.RefreshStamp(dr);
            }
            return _obj;
       }

        #region TestHistoriesEnumerator class

        public class TestHistoriesEnumerator
		{
			private System.Collections.IEnumerator baseEnumerator;
			public TestHistoriesEnumerator(System.Collections.IEnumerator baseEnum)
			{
				baseEnumerator = baseEnum;
			}
			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}

			public TestHistory Current
			{
				get
				{				
					object temp = baseEnumerator.Current;
					return (TestHistory)((System.Collections.DictionaryEntry)temp).Value;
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
