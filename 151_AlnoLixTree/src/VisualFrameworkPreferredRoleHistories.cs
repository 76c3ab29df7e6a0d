/*
 * Gathers the history records of one parent object into a Hashtable-backed dictionary keyed by
 * each record's StampVersion, and answers lookups by enumeration position, exact StampTime or
 * version. Loading happens inside Init, and only while the dictionary holds nothing. The root's
 * data layer returns the parent's history rows, and the root's factory turns each row into a
 * VisualFrameworkPreferredRoleHistory stamped from that row. Null results are dropped.
 */
using System;
using System.Collections;
using System.Data.SqlClient;
using System.Data;

namespace AlnoLix.Tree
{
    public class VisualFrameworkPreferredRoleHistories : System.Collections.DictionaryBase
    {
        private System.Collections.IDictionary m_diction;
        private Root m_Root;
        private DataObjectBase m_Parent;

		internal VisualFrameworkPreferredRoleHistories()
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

		public void Init(Root root,DataObjectBase Parent)
		{
			m_Root = root;
			if(Parent != null)
			{
				m_Parent = Parent;
			}
			InitializeCollection();
		}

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
                // The parent identification is converted to a string and upper-cased before the
                // query, so the data layer receives the same text whatever casing Identification
                // produces.
                DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(),m_Parent.Identification().ToString().ToUpper());                
                foreach (DataRow dr in dt.Rows)
                {
					VisualFrameworkPreferredRoleHistory tmpMember = CreateMember(dr);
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

		internal void AddMemberToCollection(VisualFrameworkPreferredRoleHistory Obj)
		{
			// Add makes no check for an existing key, so a repeated StampVersion in the query
			// results raises ArgumentException out of Init.
			m_diction.Add(Obj.StampVersion, Obj);
		}

		public VisualFrameworkPreferredRoleHistory this[int index]
		{
			get
 			{
				int objIndex = -1;
				VisualFrameworkPreferredRoleHistory Obj = null;
				VisualFrameworkPreferredRoleHistoriesEnumerator Enum = GetEnumerator();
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

		/// <summary>
		/// Wraps the base enumerator so values come back typed instead of as DictionaryEntry pairs;
		/// being private, it is invisible outside, where foreach binds to the inherited public
		/// enumerator.
		/// </summary>
		private VisualFrameworkPreferredRoleHistoriesEnumerator GetEnumerator()
		{
			return new VisualFrameworkPreferredRoleHistoriesEnumerator(base.GetEnumerator());
		}

		public VisualFrameworkPreferredRoleHistory this[DateTime Index]
		{
			get
			{
				return TimeStamp(Index);
			}
		}

		private VisualFrameworkPreferredRoleHistory TimeStamp(DateTime TimeStamp)
		{
			VisualFrameworkPreferredRoleHistory Obj = null;

			VisualFrameworkPreferredRoleHistoriesEnumerator EnumCol = GetEnumerator();
			while(EnumCol.MoveNext())
			{
				Obj = EnumCol.Current;
				if(Obj != null)
				{
				    if(Obj.StampTime.Equals(TimeStamp))
				    {
                        return Obj;
                    }
                }
			}
            return null;
		}

		/// <summary>
		/// Scans the entries in turn and compares StampVersion instead of looking up the key;
		/// returns null when none matches.
		/// </summary>
		public VisualFrameworkPreferredRoleHistory GetHistoryByVersion(Int32 Version)
		{
			VisualFrameworkPreferredRoleHistory Obj = null;

			VisualFrameworkPreferredRoleHistoriesEnumerator EnumCol = GetEnumerator();
	      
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

        /// <summary>
        /// The new object is stamped from the row before it is returned, and its StampVersion then
        /// becomes its key in AddMemberToCollection.
        /// </summary>
        protected internal VisualFrameworkPreferredRoleHistory CreateMember(System.Data.DataRow dr)
        {
            VisualFrameworkPreferredRoleHistory _obj = m_Root.Factory.CreateVisualFrameworkPreferredRoleHistory(m_Root, m_Parent);
            if (_obj != null)
            {
                _obj.RefreshStamp(dr);
            }
            return _obj;
       }

        #region VisualFrameworkPreferredRoleHistoriesEnumerator class

        public class VisualFrameworkPreferredRoleHistoriesEnumerator
		{
			private System.Collections.IEnumerator baseEnumerator;
			public VisualFrameworkPreferredRoleHistoriesEnumerator(System.Collections.IEnumerator baseEnum)
			{
				baseEnumerator = baseEnum;
			}
			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}

			public VisualFrameworkPreferredRoleHistory Current
			{
				get
				{				
					// Reading Current before the first MoveNext, or after MoveNext has returned
					// false, throws InvalidOperationException from the underlying Hashtable
					// enumerator.
					object temp = baseEnumerator.Current;
					return (VisualFrameworkPreferredRoleHistory)((System.Collections.DictionaryEntry)temp).Value;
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
