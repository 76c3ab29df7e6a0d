/*
 * Keeps the history records of one parent object's reporting POV layout media, keyed by each
 * record's stamp version. Init stores the root and parent, then fills the dictionary from the data
 * layer only if it is still empty. That load passes the parent's object type and upper-cased
 * identification to SelectHistoryIDs. Each returned row is turned into a record by the root's
 * factory and stamped from that row. Records are found by enumeration position, by exact stamp
 * time or by version, all by walking a typed enumerator over the dictionary entries.
 */
namespace AlnoLix.Tree
{
    using System;
    using System.Collections;
    using System.Data;

    public class ReportingPOVLayoutMediaHistories : DictionaryBase
    {
        #region Fields (3) 

        /// <summary>
        /// Typed as IDictionary so that Add and Contains use DictionaryBase's explicit interface
        /// implementations and their OnValidate and OnInsert hooks instead of bypassing them.
        /// </summary>
        private IDictionary m_diction;
        private Root m_Root;
        /// <summary>
        /// Read by GetMembers and handed to the factory, so it must be set by some Init call before
        /// the first load.
        /// </summary>
        private DataObjectBase m_Parent;

        #endregion Fields 

        #region Constructors (1) 

        internal ReportingPOVLayoutMediaHistories()
        {
            m_diction = this;
        }

        #endregion Constructors 

        #region Methods (6) 

        // Public Methods (3) 

        public bool Contains(Int64 key)
        {
            return m_diction.Contains(key);
        }

        public void Clear()
        {

        }

        public void Init(Root root, DataObjectBase Parent)
        {
            m_Root = root;
            // Passing null keeps a parent set by an earlier call rather than clearing it.
            if (Parent != null)
            {
                m_Parent = Parent;
            }

            InitializeCollection();
        }

        // Protected Methods (1) 

        protected virtual Boolean InitializeCollection()
        {
            // A non-empty collection is left untouched, which makes repeated Init calls cheap and
            // free of duplicates; the return value reports whether a load ran.
            if (this.Count == 0)
            {
                GetMembers();
                return true;
            }
            else
                return false;
        }

        // Private Methods (2) 

        private void GetMembers()
        {
            try
            {
                // Exceptions from the query, the factory or Add are rethrown to the caller, and
                // rows added before the failure remain in the collection.
                DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());

                ReportingPOVLayoutMediaHistory obj;
                foreach (DataRow dr in dt.Rows)
                {
                    obj = CreateMember(dr);
                    if (obj != null)
                    {
                        AddMemberToCollection(obj);
                    }
                }
            }
            catch (System.Exception E)
            {
                throw E;
            }
        }

        internal void AddMemberToCollection(ReportingPOVLayoutMediaHistory Obj)
        {
            // Adding a second record with an existing StampVersion throws ArgumentException,
            // because hashtable keys cannot repeat.
            m_diction.Add(Obj.StampVersion, Obj);
        }

        #endregion Methods 

        #region Indexers (3) 

        /// <summary>
        /// The counter starts at -1 and rises before each comparison, so index 0 matches the first
        /// entry enumerated. An index below 0 or not below Count walks every entry and yields null.
        /// </summary>
        public ReportingPOVLayoutMediaHistory this[Int32 index]
        {
            get
            {
                Int32 i = -1;
                ReportingPOVLayoutMediaHistory item = null;
                ReportingPOVLayoutMediaHistoriesEnumerator enumer = this.GetEnumerator();
                while (enumer.MoveNext())
                {
                    i += 1;
                    item = enumer.Current;
                    if (i == index)
                    {
                        return item;
                    }
                }
                return null;
            }
        }

        private ReportingPOVLayoutMediaHistoriesEnumerator GetEnumerator()
        {
            return new ReportingPOVLayoutMediaHistoriesEnumerator(base.GetEnumerator());
        }

        public ReportingPOVLayoutMediaHistory this[DateTime Index]
        {
            get
            {
                return TimeStamp(Index);
            }
        }

        #endregion Indexers 

        #region Methods (3) 

        // Private Methods (1) 

        private ReportingPOVLayoutMediaHistory TimeStamp(DateTime TimeStamp)
        {
            // Skips null values and compares StampTime by exact equality, so a time differing by
            // one tick does not match.
            ReportingPOVLayoutMediaHistory item = null;
            ReportingPOVLayoutMediaHistoriesEnumerator enumer = this.GetEnumerator();
            while (enumer.MoveNext())
            {
                item = enumer.Current;
                if (item != null)
                {
                    if (item.StampTime.Equals(TimeStamp))
                    {
                        return item;
                    }
                }
            }
            return null;
        }

        // Public Methods (1) 

        public ReportingPOVLayoutMediaHistory GetHistoryByVersion(Int32 Version)
        {
            // When versions repeat only one can be stored, so at most one entry matches.
            ReportingPOVLayoutMediaHistory item = null;
            ReportingPOVLayoutMediaHistoriesEnumerator enumer = this.GetEnumerator();
            while (enumer.MoveNext())
            {
                item = enumer.Current;
                if (item.StampVersion == Version)
                {
                    return item;
                }
            }
            return null;
        }

        // Protected Internal Methods (1) 

        protected internal ReportingPOVLayoutMediaHistory CreateMember(DataRow dr)
        {
            // The record is built from the root and parent, and RefreshStamp receives the row
            // before the caller keys the record by StampVersion.
            ReportingPOVLayoutMediaHistory obj = m_Root.Factory.CreateReportingPOVLayoutMediaHistory(m_Root, m_Parent);
            if (obj != null)
            {
                obj.RefreshStamp(dr);
            }
            return obj;
        }

        #endregion Methods 

        /// <summary>
        /// Wraps the hashtable enumerator and exposes each entry's Value cast to the record type;
        /// Reset restarts the walk through the base enumerator.
        /// </summary>
        public class ReportingPOVLayoutMediaHistoriesEnumerator
        {
            private System.Collections.IEnumerator baseEnumerator;

            public ReportingPOVLayoutMediaHistoriesEnumerator(System.Collections.IEnumerator baseEnum)
            {

                baseEnumerator = baseEnum;
            }

            public bool MoveNext()
            {

                return baseEnumerator.MoveNext();
            }

            public ReportingPOVLayoutMediaHistory Current
            {
                get
                {

                    object item = baseEnumerator.Current;
                    return (ReportingPOVLayoutMediaHistory)((DictionaryEntry)item).Value;
                }
            }

            public void Reset()
            {
                baseEnumerator.Reset();
            }
        }
    }


}
