/*
 * Loads and indexes the saved versions of one parent object. Init stores the root and parent, then
 * fills the collection from SelectHistoryIDs only while it is empty. It creates one
 * ReportingPOVLayoutHistory per row through the factory and keys each by StampVersion. Lookups by
 * position, time stamp or version walk the entries with a typed enumerator over the underlying
 * dictionary.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Collections;


namespace AlnoLix.Tree
{
    public class ReportingPOVLayoutHistories : DictionaryBase
    {
        /// <summary>
        /// Points at this instance, so adds and lookups go through the IDictionary side of
        /// DictionaryBase and reach its inner table.
        /// </summary>
        IDictionary m_diction;
        Root m_Root;
        DataObjectBase m_Parent; // optional

        internal ReportingPOVLayoutHistories()
        {
            m_diction = this;
        }

        public bool Contains(long key)
        {
            return m_diction.Contains(key);
        }

        /// <summary>
        /// Calling Clear through this type does nothing, and the entries stay in place.
        /// </summary>
        public new void Clear()
        {
        }

        public void Init(Root root, DataObjectBase Parent)
        {
            m_Root = root;
            // A null Parent leaves any earlier parent in place. GetMembers needs a parent, because
            // it reads the parent's type and ID.
            if (Parent != null) 
                m_Parent = Parent;

            InitializeCollection();
        }

        protected virtual bool InitializeCollection()
        {
            // Loads only while empty, so a second Init on a filled collection neither reloads nor
            // adds entries and returns false.
            if (this.Count == 0) // Load from DB 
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
                // The parent's ID is passed in upper case, together with its object type.
                System.Data.DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());
                foreach (System.Data.DataRow dr in dt.Rows)
                {
                    ReportingPOVLayoutHistory Obj = CreateMember(dr);
                    if (Obj != null) 
                        AddMemberToCollection(Obj);
                }
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }

        internal void AddMemberToCollection(ReportingPOVLayoutHistory Obj)
        {
            // Entries are keyed by StampVersion; adding a second history with the same version
            // throws, because the underlying Hashtable rejects duplicate keys.
            m_diction.Add(Obj.StampVersion, Obj);
        }

        public ReportingPOVLayoutHistory this[int index]
        {
            get
            {
                // Counts entries in enumeration order, which for a hash table is not version
                // order. Index 0 returns the first entry met, and a negative or too large index
                // returns null.
                int i = -1;
                ReportingPOVLayoutHistory Temp = null;

                ReportingPOVLayoutHistoriesEnumerator enumerator = GetEnumerator();
                while (enumerator.MoveNext()) 
                {
                    i++;
                    Temp = enumerator.Current;
                    if (i == index) 
                        return Temp;
                }
                return null;
            }
        }

        // enumerator for dictionary
        private ReportingPOVLayoutHistoriesEnumerator GetEnumerator()
        {
            return new ReportingPOVLayoutHistoriesEnumerator(base.GetEnumerator());
        }

        public ReportingPOVLayoutHistory this[System.DateTime Index]
        {
            get
            {
                return TimeStamp(Index);
            }
        }

        private ReportingPOVLayoutHistory TimeStamp(System.DateTime TimeStamp)
        {
            ReportingPOVLayoutHistory result = null;

            ReportingPOVLayoutHistoriesEnumerator enumerator = GetEnumerator();
            while (enumerator.MoveNext()) 
            {
                result = enumerator.Current;
                // Needs an exact DateTime match; the first match is returned, and null if none
                // matches.
                if (result != null && result.StampTime.Equals(TimeStamp)) 
                    return result;
            }
            return null;
        }

        public ReportingPOVLayoutHistory GetHistoryByVersion(int Version)
        {
            ReportingPOVLayoutHistory result = null;

            ReportingPOVLayoutHistoriesEnumerator enumerator = GetEnumerator();
            while (enumerator.MoveNext()) 
            {
                result = enumerator.Current;
                // Returns the first entry whose StampVersion equals Version, or null if none does.
                if (result.StampVersion == Version) 
                    return result;
            }
            return null;
        }

        protected internal ReportingPOVLayoutHistory CreateMember(DataRow dr)
        {
            // The factory receives the root and the parent. RefreshStamp fills the stamp data from
            // the row, and a null from the factory is handed back so GetMembers skips it.
            ReportingPOVLayoutHistory Obj = m_Root.Factory.CreateReportingPOVLayoutHistory(m_Root, m_Parent);
            if (Obj != null) 
                Obj.RefreshStamp(dr);

            return Obj;
        }

        public class ReportingPOVLayoutHistoriesEnumerator
        {
            // private variable
            private System.Collections.IEnumerator baseEnumerator;

            public ReportingPOVLayoutHistoriesEnumerator(System.Collections.IEnumerator baseEnum)
            {
                baseEnumerator = baseEnum;
            }

            // move to next entry
            public bool MoveNext()
            {
                return baseEnumerator.MoveNext();
            }

            // get value from current entry
            public ReportingPOVLayoutHistory Current
            {
                get
                {
                    // Each entry is a DictionaryEntry whose Value is the history object.
                    System.Object dictEntry = baseEnumerator.Current;
                    return (ReportingPOVLayoutHistory)((System.Collections.DictionaryEntry)dictEntry).Value;
                }
            }

            // reset
            public void Reset()
            {
                baseEnumerator.Reset();
            }
        }
    }
}
