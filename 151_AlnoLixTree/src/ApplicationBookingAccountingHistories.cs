/*
 * Holds the booking-accounting history entries of one parent object, keyed by each entry's
 * StampVersion in the DictionaryBase's inner hashtable. Init stores the root and parent and loads
 * entries only while the collection is empty. The root's data layer supplies one row per entry,
 * and the root's factory builds and stamps each entry from its row. Lookups by position, timestamp
 * and version all walk the same wrapping enumerator, so each one is a linear scan.
 */
#region Using directives

using System;
using System.Collections;
using System.Data;
using System.Collections.Generic;
using AlnoLix.Tools;

#endregion


namespace AlnoLix.Tree
{
    public class ApplicationBookingAccountingHistories : DictionaryBase
    {
        #region Attributes
        /// <summary>
        /// Points back at this instance, so Add and Contains go through DictionaryBase's
        /// IDictionary interface into its inner hashtable.
        /// </summary>
        private IDictionary m_diction;
        private Root m_Root;
        /// <summary>
        /// Only Init sets this, and only from a non-null argument; GetMembers and CreateMember read
        /// it, so it must be set before the first load.
        /// </summary>
        private DataObjectBase m_Parent;
        #endregion

        #region init and destroy
        internal ApplicationBookingAccountingHistories()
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
        /// A null Parent keeps the parent an earlier call stored. A repeated call neither reloads
        /// nor duplicates entries, because InitializeCollection loads only when Count is zero.
        /// </summary>
        public void Init(Root root, DataObjectBase Parent)
        {
            m_Root = root;
            if (Parent != null) { m_Parent = Parent; }
            InitializeCollection();
        }


        protected virtual Boolean InitializeCollection()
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
                DataTable dt ;
                // The identification is passed as upper-cased text, so the query matches on that
                // form.
                dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());
                ApplicationBookingAccountingHistory member;
                foreach (DataRow drItem in dt.Rows)
                {
                    member = this.CreateMember(drItem);
                    // A row for which the factory yields null is skipped.
                    if (member != null)
                    {
                        this.AddMemberToCollection(member);
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }
        internal void AddMemberToCollection(ApplicationBookingAccountingHistory Obj)
        {
            // A second entry with an equal StampVersion makes the hashtable throw
            // ArgumentException, which aborts GetMembers.
            m_diction.Add(Obj.StampVersion, Obj);
        }
        #endregion

        #region Get from index
        /// <summary>
        /// Position follows the hashtable's enumeration order, not load order. Index 2 returns the
        /// third entry met, and a negative or too-large index returns null.
        /// </summary>
        public ApplicationBookingAccountingHistory this[int index]
        {
            get
            {
                Int32 nIdx = -1;
                ApplicationBookingAccountingHistory obj = null;
                ApplicationBookingAccountingHistoriesEnumerator en = this.GetEnumerator();
                while (en.MoveNext())
                {
                    nIdx++;
                    obj = en.Current;
                    if (nIdx == index)
                    {
                        return obj;
                    }
                }
                return null;
            }
        }

        private ApplicationBookingAccountingHistoriesEnumerator GetEnumerator()
        {
            return new ApplicationBookingAccountingHistoriesEnumerator(base.GetEnumerator());
        }

        /// <summary>
        /// The DictionaryBase enumerator yields DictionaryEntry pairs; Current unwraps each pair to
        /// the stored history value.
        /// </summary>
        public class ApplicationBookingAccountingHistoriesEnumerator
        {
            IEnumerator baseEnumerator;
            public ApplicationBookingAccountingHistoriesEnumerator(IEnumerator baseEnum)
            {
                baseEnumerator = baseEnum;
            }

            public Boolean MoveNext()
            {
                return baseEnumerator.MoveNext();
            }
            public ApplicationBookingAccountingHistory Current
            {
                get
                {
                    Object obj;
                    obj = baseEnumerator.Current;
                    return (ApplicationBookingAccountingHistory)((DictionaryEntry)obj).Value;
                }
            }

            public void Reset()
            {
                baseEnumerator.Reset();
            }
        }


        public ApplicationBookingAccountingHistory this[DateTime Index]
        {
            get
            {
                return this.TimeStamp(Index);
            }
        }

        /// <summary>
        /// Returns the first entry in enumeration order whose StampTime equals the argument
        /// exactly, skips null entries, and returns null when nothing matches.
        /// </summary>
        private ApplicationBookingAccountingHistory TimeStamp(DateTime TimeStamp)
        {
            ApplicationBookingAccountingHistory ret = null;
            ApplicationBookingAccountingHistoriesEnumerator en = this.GetEnumerator();
            while (en.MoveNext())
            {
                ret = en.Current;
                if (ret != null)
                {
                    if (ret.StampTime.Equals(TimeStamp))
                    {
                        return ret;
                    }
                }
            }
            return null;
        }

        public ApplicationBookingAccountingHistory GetHistoryByVersion(int Version)
        {
            ApplicationBookingAccountingHistory ret = null;
            ApplicationBookingAccountingHistoriesEnumerator en = this.GetEnumerator();
            while (en.MoveNext())
            {
                ret = en.Current;
                if (ret.StampVersion == Version)
                {
                    return ret;
                }
            }
            return null;
        }

        #endregion

        #region Create
        /// <summary>
        /// Binds the new entry to the stored root and parent, then fills it from the row. A null
        /// from the factory is returned so the caller can skip it.
        /// </summary>
        protected internal ApplicationBookingAccountingHistory CreateMember(DataRow dr)
        {
            ApplicationBookingAccountingHistory obj = m_Root.Factory.CreateApplicationBookingAccountingHistory(m_Root, m_Parent);
            if (obj != null) { obj.RefreshStamp(dr); }
            return obj;
        }
        #endregion
    }
}
