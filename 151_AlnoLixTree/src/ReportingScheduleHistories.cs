/*
 * ReportingScheduleHistories is a dictionary of history entries for one parent object, keyed by
 * each entry's StampVersion. Init stores the root and parent, then loads entries only while the
 * dictionary is empty. Loading asks Root.Data.SelectHistoryIDs for rows matching the parent's type
 * and upper-cased id, builds each entry through the factory and RefreshStamp, and adds it. Lookups
 * by position, timestamp or version walk the entries one by one. Init must come before any lookup,
 * because CreateMember needs m_Root and m_Parent.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Collections;

namespace AlnoLix.Tree
{
    public class ReportingScheduleHistories:DictionaryBase
    {
        /// <summary>
        /// DictionaryBase implements IDictionary explicitly, so the instance is kept as an
        /// IDictionary to reach Add and Contains.
        /// </summary>
        IDictionary m_diction;
        private Root m_Root;
        private DataObjectBase m_Parent;

        internal ReportingScheduleHistories()
        {
            m_diction = this;//cache dictionary
        }     
        
        #region Containment

        /// <summary>
        /// The key is matched against the stored StampVersion keys by the underlying dictionary's
        /// equality.
        /// </summary>
        public bool Contains( long key )
        {
            return m_diction.Contains(key );
        }

        #endregion

        #region Clear

        /// <summary>
        /// This method does nothing. Entries stay in place, and InitializeCollection will not
        /// reload while any remain.
        /// </summary>
        public void Clear()
        {
        }

        #endregion

        #region Init

        public void Init(Root root, DataObjectBase Parent)
        {
            m_Root = root;

            // A null Parent keeps any earlier parent. On a first call, a null Parent leaves
            // m_Parent null, and loading then fails when it reads the parent's type.
            if (Parent != null) { m_Parent = Parent; }

            InitializeCollection();
        }

        protected virtual bool InitializeCollection()
        {
            // The return value is true only when this call loaded members; a non-empty collection
            // is left as it is.
            if (this.Count == 0) { GetMembers(); return true; }
            return false;
        }

        #endregion
        #region GetMembers

        private void GetMembers()
        {
            try
            {            
                DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());

                ReportingScheduleHistory Obj;
                foreach (DataRow dr in dt.Rows)
                {
                    Obj = CreateMember(dr);
                    // Rows for which the factory returns null are skipped.
                    if (Obj != null)
                    {
                        AddMemberToCollection(Obj);
                    }
                }

            }
            catch (Exception e)
            {
                throw e;
            }
        }
        
        #endregion
        #region AddMember
        
        internal void AddMemberToCollection(ReportingScheduleHistory Obj)
        {
                // Dictionary Add rejects a duplicate key. Two rows with the same StampVersion
                // would therefore abort the whole load with an exception.
                m_diction.Add(Obj.StampVersion, Obj);
        }
        #endregion


        #region Item

        /// <summary>
        /// The position follows the dictionary's enumeration order, not insertion or version order.
        /// A negative or too-large index returns null after the walk.
        /// </summary>
        public ReportingScheduleHistory this[int index]
        {
            get
            {
                int i;

                i = -1;
                ReportingScheduleHistoriesEnumerator en = GetEnumerator();
                while (en.MoveNext())
        {
                    i++;
                    if ( i == index) { return en.Current; }
                }
                return null;
        }
        }
        private ReportingScheduleHistoriesEnumerator GetEnumerator()
        {
            return new ReportingScheduleHistoriesEnumerator(base.GetEnumerator());
        }

        public ReportingScheduleHistory this[System.DateTime Index]
        {
            get
            {
                return TimeStamp(Index);
            }

        }
        /// <summary>
        /// Find the version
        /// </summary>
        private ReportingScheduleHistory TimeStamp(DateTime TimeStamp)
        {
            ReportingScheduleHistory o = null;
            ReportingScheduleHistoriesEnumerator en = GetEnumerator();
            while (en.MoveNext())
            {
                o = en.Current;
                    if (o != null)
                    {
                    if (o.StampTime.Equals(TimeStamp))
                        {
                        return o;
            }
                }
            }
            return null;
        }


        /// <summary>
        /// The walk compares StampVersion with Version and returns the first match, or null when
        /// none matches.
        /// </summary>
        public ReportingScheduleHistory GetHistoryByVersion(int Version)
        {
            ReportingScheduleHistory OutPut = null;
            ReportingScheduleHistoriesEnumerator en = GetEnumerator();
            while (en.MoveNext())
            {
                OutPut = en.Current;
                if (OutPut.StampVersion == Version)
                {
                    return OutPut;
                }
            }
            return null;            
        }

        protected internal ReportingScheduleHistory CreateMember(DataRow dr)
        {
            ReportingScheduleHistory o;
            // Each new entry is created with the same root and parent, and RefreshStamp then fills
            // it from the row.
            o =m_Root.Factory.CreateReportingScheduleHistory(m_Root,m_Parent);
            if ( o != null )
            {
                o.RefreshStamp(dr );
            }
            return o;
        }

        #endregion

        /// <summary>
        /// The enumerator wraps the dictionary's enumerator. Each DictionaryEntry is unwrapped to
        /// its Value and cast to ReportingScheduleHistory.
        /// </summary>
        public class ReportingScheduleHistoriesEnumerator
        {
            private IEnumerator baseEnumerator;

            public ReportingScheduleHistoriesEnumerator(IEnumerator baseEnum)
            {
                this.baseEnumerator = baseEnum;
            }

            public Boolean MoveNext()
            {
                return baseEnumerator.MoveNext();
            }

            public ReportingScheduleHistory Current
            {
                get
                {
                    object manualObj = baseEnumerator.Current;
                    return (ReportingScheduleHistory)((DictionaryEntry)manualObj).Value;
                }
            }

            public void Reset()
            {
                baseEnumerator.Reset();
            }
        }



    }


}
