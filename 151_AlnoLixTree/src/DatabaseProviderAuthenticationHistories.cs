/*
 * Loads the authentication history entries of a parent data object and keeps them in a dictionary
 * keyed by each entry's StampVersion. Init stores the root and parent, then fills the collection
 * only if it is empty. Filling asks m_Root.Data for rows matching the parent's object type and
 * identification, and turns each row into a history through the root's factory and RefreshStamp.
 * Lookups by position, timestamp or version all walk the dictionary values one by one.
 */
using System;
using System.Data;
using System.Collections;
using System.Linq;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    public class DatabaseProviderAuthenticationHistories : DictionaryBase
    {
        #region Declaration
        /// <summary>
        /// Holds this same instance typed as IDictionary, so Add, Contains and Values reach
        /// DictionaryBase's explicit interface members.
        /// </summary>
        IDictionary m_diction;
        Root m_Root;
        /// <summary>
        /// Init keeps the earlier value when passed null, so the first Init needs a non-null parent
        /// or GetMembers fails on m_Parent.
        /// </summary>
        DataObjectBase m_Parent;
        #endregion
        #region Constructor
        internal DatabaseProviderAuthenticationHistories()
        {
            m_diction = this;
        }
        #endregion
        #region Contains 
        public bool Contains(long key)
        {
            return m_diction.Contains(key);
        }
        #endregion
        #region Clear

        new public void Clear()
        {
        }

        #endregion
        #region Init:Init Members List

        public void Init(Root root, DataObjectBase Parent)
        {
            m_Root = root;
            if (Parent != null)
            {
                m_Parent = Parent;
            }
            this.InitializeCollection();
        }
        /// <summary>
        /// Loads only while the collection is empty. A later Init on a filled collection returns
        /// false and adds nothing, so the version keys are not added twice.
        /// </summary>
        protected virtual bool InitializeCollection()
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
                // The identification is upper-cased before the query, so the row selection does
                // not depend on the case ToString produces.
                DataTable dtMembers = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());
                foreach (DataRow dr in dtMembers.Rows)
                {
                    DatabaseProviderAuthenticationHistory m = CreateMember(dr);
                    if (m != null)
                    {
                        AddMemberToCollection(m);
                    }
                }
            }
            catch(Exception ex)
            {
                throw ex;
            }
        }
        internal void AddMemberToCollection(DatabaseProviderAuthenticationHistory Obj)
        {
            // Hashtable rejects a repeated key with ArgumentException, so two rows with the same
            // StampVersion end the load, and the earlier rows stay in the collection.
            m_diction.Add(Obj.StampVersion, Obj);
        }

        #endregion
        #region Rerieve Objects
        #region Index <| Property |> :Object by Index

        /// <summary>
        /// The position follows the dictionary's enumeration order, which Hashtable does not tie to
        /// insertion or version order. An index below 0, or at least Count, returns null.
        /// </summary>
        public DatabaseProviderAuthenticationHistory this[int index]
        {
            get
            {
                int i = -1;

                foreach (DatabaseProviderAuthenticationHistory cur in m_diction.Values)
                {
                    i++;
                    if (i == index) { return cur; }
                }
                return null;
            }
        }
        #endregion
        #region Enumerator :Enumerator

        /// <summary>
        /// Private, so foreach does not bind to it; the loops in this class walk m_diction.Values
        /// to get typed histories. Outside callers enumerate the DictionaryEntry items of
        /// DictionaryBase.
        /// </summary>
        private DatabaseProviderAuthenticationHistoriesEnumerator GetEnumerator()
        {
            return new DatabaseProviderAuthenticationHistoriesEnumerator(base.GetEnumerator());
        }
        #region | MODEL HISTORY ENUMERATOR |
        public class DatabaseProviderAuthenticationHistoriesEnumerator
        {
            System.Collections.IEnumerator baseEnumerator;

            public DatabaseProviderAuthenticationHistoriesEnumerator(System.Collections.IEnumerator baseEnum)
            {
                baseEnumerator = baseEnum;
            }
            public bool MoveNext()
            {
                return baseEnumerator.MoveNext();
            }
            public DatabaseProviderAuthenticationHistory Current
            {
                get
                {
                    object item = baseEnumerator.Current;
                    // Each base item is a DictionaryEntry whose Value is the history.
                    return (DatabaseProviderAuthenticationHistory)((System.Collections.DictionaryEntry)item).Value;
                }
            }
            public void Reset()
            {
                baseEnumerator.Reset();
            }
        }
        #endregion
        #endregion
        #region TimeStamp <| Property |> :DatabaseProviderAuthenticationHistory  TimeStamp
        public DatabaseProviderAuthenticationHistory this[DateTime Index]
        {
            get
            {
                return TimeStamp(Index);
            }
        }
        /// <summary>
        /// DateTime.Equals compares ticks only, so Kind is ignored and the stamp must match to the
        /// tick. The first match in enumeration order is returned, or null if none matches.
        /// </summary>
        private DatabaseProviderAuthenticationHistory TimeStamp(DateTime TimeStamp)
        {
            DatabaseProviderAuthenticationHistory history = null;

            foreach (DatabaseProviderAuthenticationHistory h in m_diction.Values)
            {

                history = h;
                if (history != null)
                {
                    if (history.StampTime.Equals(TimeStamp))
                    {
                        return history;
                    }
                }
            }
            return null;
        }
        #endregion
        #region Version 
        /// <summary>
        /// Scans the values rather than looking up the version key, and returns null when no
        /// history carries this version.
        /// </summary>
        public DatabaseProviderAuthenticationHistory GetHistoryByVersion(int Version)
        {
            DatabaseProviderAuthenticationHistory history = null;
            foreach (DatabaseProviderAuthenticationHistory h in m_diction.Values)
            {
                history = h;
                if (history.StampVersion == Version)
                {
                    return history;
                }
            }
            return null;
        }
        #endregion
        protected internal DatabaseProviderAuthenticationHistory CreateMember(DataRow dr)
        {
            // RefreshStamp fills the new history from the row before AddMemberToCollection reads
            // its StampVersion as the key. When the factory returns null, GetMembers skips the
            // row.
            DatabaseProviderAuthenticationHistory modelHistory = m_Root.Factory.CreateDatabaseProviderAuthenticationHistory(m_Root, m_Parent);
            if (modelHistory != null)
            {
                modelHistory.RefreshStamp(dr);
            }
            return modelHistory;
        }
        #endregion
    }
}
