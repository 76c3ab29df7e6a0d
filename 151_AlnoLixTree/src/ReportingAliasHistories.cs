/*
 * Holds the history entries of one parent object, keyed by each entry's StampVersion in the
 * Hashtable behind DictionaryBase. Init stores the root and parent. If the collection is still
 * empty, GetMembers queries the history rows for the parent's object type and identification,
 * builds one entry per row through the root's factory, and adds each entry. Lookups by position,
 * by stamp time and by version all walk the same nested enumerator, which unwraps each
 * DictionaryEntry into its ReportingAliasHistory value. Init has to run first, since GetMembers
 * reads m_Root and m_Parent.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Collections;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    public class ReportingAliasHistories : DictionaryBase
    {
        #region Class Variables
        /// <summary>
        /// The same object seen as IDictionary, because DictionaryBase implements Add and Contains
        /// explicitly and only exposes them through that interface.
        /// </summary>
        IDictionary m_diction;
        Root m_Root;
        /// <summary>
        /// The object whose history is loaded; its object type and identification select the rows.
        /// </summary>
        DataObjectBase m_Parent;

        #endregion

        #region Constructor and initializer
        internal ReportingAliasHistories()
        {
            m_diction = this;
        }

        public bool Contains(long key)
        {
            return m_diction.Contains(key);
        }

        public void Clear()
        {

        }

        /// <summary>
        /// A null Parent leaves m_Parent as it was. The collection is filled only while empty, so
        /// calling Init again on a loaded collection neither reloads nor clears it.
        /// </summary>
        public void Init(Root root, DataObjectBase Parent)
        {
            m_Root = root;
            if (Parent != null) {
                m_Parent = Parent;
            }
            this.InitializeCollection();
        }

        protected virtual bool InitializeCollection()
        {
            if (this.Count == 0) {
                this.GetMembers();
                return true;
            }
            return false;
        }

        private void GetMembers()
        {
            try 
            {
                // The identification is passed as upper-case text, and every returned row is
                // offered to CreateMember.
                DataTable tb = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());
                ReportingAliasHistory cr;
                foreach (DataRow dr in tb.Rows)
                {
                    cr = this.CreateMember(dr);
                    // Rows for which the factory returns null are skipped instead of being added.
                    if (cr != null) {
                        this.AddMemberToCollection(cr);
                    }
                }

            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Hashtable.Add throws ArgumentException when two rows share a StampVersion, which stops
        /// the load at that row.
        /// </summary>
        internal void AddMemberToCollection(ReportingAliasHistory Obj)
        {
            m_diction.Add(Obj.StampVersion, Obj);
        }

        /// <summary>
        /// Position follows the Hashtable's enumeration order, not insertion or version order. An
        /// index below zero, or one at or above Count, gives null; with three entries, index 2
        /// returns the third one enumerated.
        /// </summary>
        public ReportingAliasHistory this[int index]
        {
            get
            {
                int i = -1;
                ReportingAliasHistory h = null;
                ReportingAliasHistoriesEnumerator enumerator = this.GetEnumerator();
                while (enumerator.MoveNext()) 
                {
                    i += 1;
                    h = enumerator.Current;
                    if (i == index) { return h; }
                }
                return null;
            }
        }
        private ReportingAliasHistoriesEnumerator GetEnumerator()
        {
            return new ReportingAliasHistoriesEnumerator(base.GetEnumerator());
        }

        public ReportingAliasHistory this[DateTime Index]
        {
            get
            {
                return TimeStamp(Index);
            }
        }

        /// <summary>
        /// Returns the first entry whose StampTime equals the argument tick for tick, or null if
        /// none does.
        /// </summary>
        private ReportingAliasHistory TimeStamp(DateTime TimeStamp)
        {
            ReportingAliasHistory h = null;
            ReportingAliasHistoriesEnumerator enumerator = this.GetEnumerator();
            while (enumerator.MoveNext()) 
            {
                h = enumerator.Current;
                if (h != null) {
                    if (h.StampTime.Equals(TimeStamp)) { return h; }
                }
            }
            return null;
        }

        /// <summary>
        /// Scans the values instead of using the key lookup, and returns the first entry whose
        /// StampVersion matches, or null.
        /// </summary>
        public ReportingAliasHistory GetHistoryByVersion(int Version)
        {
            ReportingAliasHistory h = null;
            ReportingAliasHistoriesEnumerator enumerator = this.GetEnumerator();
            while (enumerator.MoveNext()) 
            {
                h = enumerator.Current;
                if (h.StampVersion == Version) { return h; }
            }
            return null;
        }

        /// <summary>
        /// A null from the factory is passed back unchanged; otherwise the entry's stamp is filled
        /// from the row.
        /// </summary>
        protected internal ReportingAliasHistory CreateMember(DataRow dr)
        {
            ReportingAliasHistory cr = m_Root.Factory.CreateReportingAliasHistory(m_Root, m_Parent);
            if (cr != null) {
                cr.RefreshStamp(dr);
            }
            return cr;
        }

        /// <summary>
        /// A typed wrapper over the Hashtable enumerator; as with any IEnumerator, Current is valid
        /// only after MoveNext has returned true.
        /// </summary>
        public class ReportingAliasHistoriesEnumerator
        {
            private System.Collections.IEnumerator baseEnumerator;

            public ReportingAliasHistoriesEnumerator(System.Collections.IEnumerator baseEnum)
            {
                this.baseEnumerator = baseEnum;
            }

            public bool MoveNext() 
            {
                return this.baseEnumerator.MoveNext();
            }

            public ReportingAliasHistory Current 
            {
                get
                {
                    object current = this.baseEnumerator.Current;
                    // Each raw item is a DictionaryEntry, and the history entry is its Value, not
                    // its key.
                    return (ReportingAliasHistory)((DictionaryEntry)current).Value;
                }
            }
            public void Reset()
            {
                this.baseEnumerator.Reset();
            }
        }
        #endregion

    }
}
