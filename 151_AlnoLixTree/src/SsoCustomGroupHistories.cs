/*
 * Keeps the history entries of one owner in a dictionary keyed by StampVersion. Init stores the
 * root and parent, then loads the entries only if the dictionary is empty. Loading asks
 * m_Root.Data.SelectHistoryIDs for rows by the parent's object type and upper-cased Guid text, and
 * builds each entry through the factory. Lookups by position, timestamp or version walk the
 * entries one by one through the wrapping enumerator, so Init must run before any of them.
 */
using System;
using System.Data;
using System.Collections;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	public class SsoCustomGroupHistories : DictionaryBase
	{

        /// <summary>
        /// Wraps the dictionary's enumerator and casts each entry's Value to SsoCustomGroupHistory.
        /// </summary>
        public class SsoCustomGroupHistoriesEnumerator
        {
            private IEnumerator baseEnumerator;

            public SsoCustomGroupHistoriesEnumerator(IEnumerator baseEnum)
            {
                baseEnumerator = baseEnum;
            }

            public bool MoveNext()
            {
                return baseEnumerator.MoveNext();
            }

            public SsoCustomGroupHistory Current
            {
                get
                {
                    Object obj = baseEnumerator.Current;

                    return (SsoCustomGroupHistory)((DictionaryEntry)obj).Value;
                }

            }

            public void Reset()
            {
                baseEnumerator.Reset();
            }
        }
		
		// 字典
		private IDictionary m_diction;
		// Root
		private Root m_Root;
		// 持有对象
		private DataObjectBase m_Parent;
		internal SsoCustomGroupHistories()
		 {
		    // Points at this object's own IDictionary view, so an Add through m_diction goes into
		    // the DictionaryBase's inner hashtable.
		    m_diction = this;
		}
		
		// 判断是否存在
		public bool Contains(long key)
		{
		    return m_diction.Contains(key);
		}
		
		/// <summary>
		/// Hides DictionaryBase.Clear with an empty body, so calling Clear through this type leaves
		/// every entry in place. A call made through a DictionaryBase reference still reaches the
		/// base Clear.
		/// </summary>
		public new void Clear()
		{
			// 没有垃圾回收
		}
		
		/// <summary>
		/// A null Parent keeps the previous m_Parent. Because loading happens only when the
		/// dictionary is empty, a repeated Init does not reload.
		/// </summary>
		public void Init(Root root, DataObjectBase Parent)
		{
			m_Root = root;
			if (Parent != null)
			{
				m_Parent = Parent;
			}
			InitializeCollection();
		}
		
		#region " Commit Delayed Load "
		// A點 : 調用 GetMembers
		protected virtual bool InitializeCollection()
		{
			// Returns true only when it started a load. A non-empty collection is left as it is.
			if (this.Count == 0)
			{
				GetMembers();
				return true;
			}
			else
			{
				return false;
			}
		}
		
		private void GetMembers()
		{
			try
			{
				DataTable dt;

                // The owner's Guid is passed as upper-case text, for example
                // "3F2504E0-4F89-11D3-9A0C-0305E82C3301".
                dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());

				// 逐行寫入 Collection
				foreach (DataRow dr in dt.Rows)
				{
					SsoCustomGroupHistory Obj;
					Obj = CreateMember(dr);
					if (Obj != null)
					{
						AddMemberToCollection(Obj);
					}
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}
		#endregion
		
		/// <summary>
		/// 加入歷史對象到集合中
		/// </summary>
		/// <param name="Obj">歷史對象</param>
		/// <remarks></remarks>
		internal void AddMemberToCollection(SsoCustomGroupHistory Obj)
		{
            // Keyed by StampVersion, so a second entry with an existing version makes the
            // hashtable throw ArgumentException.
            m_diction.Add(Obj.StampVersion, Obj);
        }
        
        public SsoCustomGroupHistory this[int index]
        {
            get
            {
                // Counts entries in hashtable enumeration order, which is neither insertion order
                // nor version order. Index 2 returns the third entry visited, and a negative or
                // too-large index returns null after a full scan.
                int i = -1;

                SsoCustomGroupHistory obj = null;
                SsoCustomGroupHistoriesEnumerator diction = this.GetEnumerator();
                while (diction.MoveNext())
                {
                    i++;
                    obj = diction.Current;
                    if (i == index)
                    {
                        return obj;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// This method is private, so callers outside the class still get DictionaryBase's public
        /// GetEnumerator.
        /// </summary>
        private SsoCustomGroupHistoriesEnumerator GetEnumerator()
        {
            return new SsoCustomGroupHistoriesEnumerator(base.GetEnumerator());
        }
        
        public SsoCustomGroupHistory this[System.DateTime Index]
        {
            get
            {
                return TimeStamp(Index);
            }
        }
        
        /// <summary>
        /// Returns the first entry whose StampTime equals the argument, or null if none does.
        /// DateTime.Equals compares ticks only, so the Kind of each value does not matter.
        /// </summary>
        private SsoCustomGroupHistory TimeStamp(System.DateTime TimeStamp)
        {
            SsoCustomGroupHistory obj = null;
            SsoCustomGroupHistoriesEnumerator diction = this.GetEnumerator();
            while (diction.MoveNext())
            {
                obj = diction.Current;
                if (obj != null)
                {
                    if (obj.StampTime.Equals(TimeStamp))
                    {
                        return obj;
                    }
                }
            }
            return null;
        }
        
        public SsoCustomGroupHistory GetHistoryByVersion(int Version)
        {
            SsoCustomGroupHistory obj = null;
            SsoCustomGroupHistoriesEnumerator diction = this.GetEnumerator();
            while (diction.MoveNext())
            {
                obj = diction.Current;
                // Gives the first entry whose StampVersion equals Version, or null after a full
                // scan.
                if (obj.StampVersion == Version)
                {
                    return obj;
                }
            }
            return null;
        }

		protected internal SsoCustomGroupHistory CreateMember(DataRow dr)
		{
			SsoCustomGroupHistory Obj;
			// The factory may return null. In that case RefreshStamp is skipped, and GetMembers
			// leaves that row out.
			Obj = m_Root.Factory.CreateSsoCustomGroupHistory(m_Root, m_Parent);
			if (Obj != null)
				Obj.RefreshStamp(dr);

			return Obj;
		}
	}
}
