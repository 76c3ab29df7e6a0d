using System;
using System.Collections;
using System.Data;
using System.Data.Common;

using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    #region DatabaseProviderDataTypeHistories
    /// <summary>
    /// Strongly typed collection of DatabaseProviderDataTypeHistory objects.
    /// </summary>
    public class DatabaseProviderDataTypeHistories : DictionaryBase
    {
        /// <summary>
        /// IDictionary members.
        /// </summary>
        private IDictionary m_diction;
        /// <summary>
        /// The current Root the Collection sits in
        /// </summary>
        private Root m_Root;
        /// <summary>
        /// Used to tell what Root, etc
        /// </summary>
        private DataObjectBase m_Parent;
        /// <summary>
        /// This constructor should never be called - use Add
        /// </summary>
        internal DatabaseProviderDataTypeHistories()
        {
            // The dictionary view of this same instance; every add and lookup goes through the
            // IDictionary interface rather than the protected InnerHashtable.
            m_diction = this;
        }
        /// <summary>
        /// Checks whether a version is in the collection
        /// </summary>
        public bool Contains(long key)
        {
            // The key is boxed as a long, so it only matches entries whose StampVersion boxes to a
            // long as well; a boxed int key of equal value would not match in the underlying
            // Hashtable.
            return m_diction.Contains(key);
        }
        /// <summary>
        /// Destroy method - does nothing
        /// </summary>
        public void Clear()
        {
        }
        /// <summary>
        /// Initializes the Collection.
        /// </summary>
        public void Init(Root root, DataObjectBase Parent)
        {
            // Must be set before loading, since GetMembers reads the data layer and the factory
            // from the root.
            m_Root = root;
            // A null parent leaves any earlier parent in place; on a first call it stays null and
            // loading then throws.
            if (Parent != null)
            {
                m_Parent = Parent;
            }
            // Loading happens only while the collection is empty, so calling Init again does not
            // re-read or duplicate versions.
            InitializeCollection();
        }
        /// <summary>
        /// Initializes a Collection
        /// </summary>
        protected virtual bool InitializeCollection()
        {
            // Returns true only when it loaded; an already filled collection is left as it is.
            if (Count == 0)
            {
                GetMembers();
                return true;
            }
            return false;
        }
        /// <summary>
        /// Collects all the Members, for a list all we need is an ID
        /// </summary>
        private void GetMembers()
        {
            try
            {
                // One row per saved version of the parent, queried by its object type and its
                // identification upper-cased, so the stored keys must match in upper case.
                DataTable m_ids = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());
                DatabaseProviderDataTypeHistory p_tmpItem;
                foreach (DataRow dr in m_ids.Rows)
                {
                    // The factory may return null, and such rows are skipped rather than added.
                    p_tmpItem = CreateMember(dr);
                    {
                        if (p_tmpItem != null)
                        {
                            AddMemberToCollection(p_tmpItem);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Rethrowing this way resets the stack trace to this method.
                throw ex;
            }
        }
        /// <summary>
        /// Adds a member to the Collection, keyed by its version
        /// </summary>
        internal void AddMemberToCollection(DatabaseProviderDataTypeHistory Obj)
        {
            // Keys are unique, so two rows with the same version make Add throw ArgumentException
            // and stop the load partway.
            m_diction.Add(Obj.StampVersion, Obj);
        }
        /// <summary>
        /// The default Indexer, by position in the Collection
        /// </summary>
        public DatabaseProviderDataTypeHistory this[int index]
        {
            // Positions follow hash order, not version or time order, and each lookup walks from
            // the start, so a loop over all positions costs quadratic time.
            get
            {
                int i = -1;
                DatabaseProviderDataTypeHistory reportTemplate = default(DatabaseProviderDataTypeHistory);
                DatabaseProviderDataTypeHistoriesEnumerator myEnumerator = GetEnumerator();
                while (myEnumerator.MoveNext())
                {
                    i++;
                    reportTemplate = myEnumerator.Current;
                    if (i == index)
                    {
                        return reportTemplate;
                    }
                }
                // An out-of-range or negative index gives null instead of throwing.
                return null;
            }
        }
        /// <summary>
        /// The Enumerator
        /// </summary>
        new private DatabaseProviderDataTypeHistoriesEnumerator GetEnumerator()
        {
            // Wraps the hashtable enumerator so callers get typed items, not DictionaryEntry
            // values.
            return new DatabaseProviderDataTypeHistoriesEnumerator(base.GetEnumerator());
        }
        /// <summary>
        /// Collection type Indexer
        /// </summary>
        public DatabaseProviderDataTypeHistory this[DateTime Index]
        {
            get
            {
                // Needs an exact DateTime match, ticks included; no nearest version is chosen.
                return TimeStamp(Index);
            }
        }
        /// <summary>
        /// Collection class Indexer
        /// </summary>
        private DatabaseProviderDataTypeHistory TimeStamp(DateTime TimeStamp)
        {
            DatabaseProviderDataTypeHistory tmp = null;
            DatabaseProviderDataTypeHistoriesEnumerator myEnumerator = GetEnumerator();
            while (myEnumerator.MoveNext())
            {
                tmp = myEnumerator.Current;
                if (tmp != null)
                {
                    // DateTime.Equals compares ticks only, ignoring Kind, so local and UTC values
                    // with the same ticks count as equal.
                    if (tmp.StampTime.Equals(TimeStamp))
                    {
                        return tmp;
                    }
                }
            }
            // Null when no version carries that exact time.
            return null;
        }
        /// <summary>
        /// Collection class Indexer
        /// </summary>
        public DatabaseProviderDataTypeHistory GetHistoryByVersion(int Version)
        {
            // Linear scan; unlike the timestamp lookup, this one does not skip null items.
            DatabaseProviderDataTypeHistory tmp = null;
            DatabaseProviderDataTypeHistoriesEnumerator myEnumerator = GetEnumerator();
            while (myEnumerator.MoveNext())
            {
                tmp = myEnumerator.Current;
                if (tmp.StampVersion == Version)
                {
                    return tmp;
                }
            }
            return null;
        }
        /// <summary>
        /// Factory for making a DatabaseProviderDataTypeHistory
        /// </summary>  
        protected internal DatabaseProviderDataTypeHistory CreateMember(DataRow dr)
        {
            // Goes through the root's factory so an overriding subclass can supply its own history
            // type.
            DatabaseProviderDataTypeHistory p_tmp = m_Root.Factory.CreateDatabaseProviderDataTypeHistory(m_Root, m_Parent);
            if (p_tmp != null)
            {
                // The stamp fields, including StampVersion used as the key, come from this row.
                p_tmp.RefreshStamp(dr);
            }
            return p_tmp;
        }
        /// <summary>
        /// Typed wrapper that casts each DictionaryEntry value; it is valid only while the
        /// collection is unchanged.
        /// </summary>
        public class DatabaseProviderDataTypeHistoriesEnumerator
        {
            private IEnumerator baseEnumerator;
            public DatabaseProviderDataTypeHistoriesEnumerator(IEnumerator baseEnum)
            {
                this.baseEnumerator = baseEnum;
            }
            public bool MoveNext()
            {
                return baseEnumerator.MoveNext();
            }
            public DatabaseProviderDataTypeHistory Current
            {
                get
                {
                    object oItem = baseEnumerator.Current;
                    // Throws InvalidCastException if any value is not a
                    // DatabaseProviderDataTypeHistory.
                    return (DatabaseProviderDataTypeHistory)((DictionaryEntry)oItem).Value;
                }
            }
            public void Reset()
            {
                baseEnumerator.Reset();
            }
        }
    }
    #endregion
}
