/*
 * Holds the history entries of one parent data object, keyed by each entry's StampVersion, and
 * loads them once from m_Root.Data.SelectHistoryIDs using the parent's object type and upper-cased
 * identification. Init stores the root and parent and must run before any lookup, because loading
 * reads both. Each returned row becomes an entry through the root's factory and RefreshStamp.
 * Lookups by position, timestamp or version walk the dictionary with the nested enumerator, which
 * unwraps each DictionaryEntry value, so every lookup is a linear scan.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace AlnoLix.Tree
{
    /// <summary>
    /// IDs List
    /// </summary>
    public class AleaHistories:DictionaryBase
    {
        /// <summary>
        /// The collection itself seen as IDictionary, since DictionaryBase exposes Add and Contains
        /// only through that interface.
        /// </summary>
        private IDictionary m_diction;
        private Root m_Root;

        private DataObjectBase m_Parent;



        internal AleaHistories()		//Internal : Ne peux être instancié que par l'application
        {
            m_diction = this;
        }


        public bool Contains(long key)
        {
            return m_diction.Contains(key);
        }
        public void Clear() { }

        public void Init(Root root, DataObjectBase Parent)
        {
            m_Root = root;
            // A null Parent keeps whatever parent was set earlier; if none was ever set, loading
            // fails on the null parent.
            if (Parent != null) { m_Parent = Parent; }

            InitializeCollection();
        }
        protected virtual bool InitializeCollection()
        {
            // Loading runs only while the collection is empty, so a second Init neither reloads
            // nor duplicates rows; the return value tells whether a load ran.
            if (Count == 0)
            {
                this.GetMembers();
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
                System.Data.DataTable dt =m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());

                AleaHistory Obj;

                foreach (System.Data.DataRow dr in dt.Rows)
                {
                    Obj = this.CreateMember(dr);
                    // The factory may return null; such rows are skipped rather than stored.
                    if (Obj != null) { this.AddMemberToCollection(Obj); }
                }

            }
            catch (Exception e) { throw e; }
        }

        internal void AddMemberToCollection(AleaHistory Obj)
        {
            // The Hashtable behind DictionaryBase throws ArgumentException when two rows share a
            // StampVersion, which stops the load part-way with earlier rows already added.
            m_diction.Add(Obj.StampVersion, Obj);
        }





        /// <summary>
        /// Class indexer for current member
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public AleaHistory this[int index]
        {
            get
            {
                // find in collection
                int Pos = -1;
                AleaHistory Obj = null;

                // Position counts from 0 in the dictionary's enumeration order, which follows
                // hashing rather than load order; index 2 returns the third entry visited, and a
                // negative or too-large index returns null.
                AleaHistoriesEnumerator E = this.GetEnumerator();
                while (E.MoveNext())
                {
                    Pos++;
                    Obj = E.Current;
                    if (Pos == index)
                    {
                        return Obj;
                    }
                }

                // not found
                return null;
            }

        }
        /// <summary>
        /// Get an enumerator over the members
        /// </summary>
        /// <returns></returns>
        private AleaHistoriesEnumerator GetEnumerator()
        {
            return new AleaHistoriesEnumerator(base.GetEnumerator());
        }



        public AleaHistory this[DateTime Index]
        {
            get
            {
                return this.TimeStamp(Index);
            }

        }
        private AleaHistory TimeStamp(DateTime TimeStamp)
        {
            AleaHistory Obj = null;

            AleaHistoriesEnumerator E = this.GetEnumerator();
            while (E.MoveNext())
            {
                Obj = E.Current;
                if (Obj != null)
                {
                    // DateTime.Equals compares ticks only, so the stamp must match to the tick;
                    // the first match found is returned.
                    if (Obj.StampTime.Equals(TimeStamp)) { return Obj;  }
                }
            }
            // not found
            return null;
        }
        public AleaHistory GetHistoryByVersion(int Version)
        {
            AleaHistory Obj = null;


            AleaHistoriesEnumerator E = this.GetEnumerator();
            while (E.MoveNext())
            {
                Obj = E.Current;
                // Versions are the dictionary keys, so at most one entry can match.
                if (Obj.StampVersion == Version) { return Obj; }
            }
            // not found
            return null;
        }



        protected internal AleaHistory CreateMember(System.Data.DataRow dr)
        {
            AleaHistory Obj= m_Root.Factory.CreateAleaHistory(m_Root, m_Parent);
            // RefreshStamp fills the new entry's stamp fields from the row before the caller keys
            // it by StampVersion.
            if (Obj != null) { Obj.RefreshStamp(dr); }

            return Obj;
        }
   

        /// <summary>
        /// Class enumerator
        /// </summary>
        public class AleaHistoriesEnumerator
        {
            IEnumerator baseEnumerator;

            public AleaHistoriesEnumerator(IEnumerator baseEnum)
            {
                this.baseEnumerator = baseEnum;
            }

            public bool MoveNext()
            {
                return this.baseEnumerator.MoveNext();
            }
            public AleaHistory Current
            {
                get
                {
                    Object Obj = this.baseEnumerator.Current;
                    // Entries are stored as DictionaryEntry pairs; Current yields the value, never
                    // the key.
                    return (AleaHistory)((System.Collections.DictionaryEntry)Obj).Value;
                }
            }
            public void Reset()
            {
                this.baseEnumerator.Reset();
            }
        }

    }//end class
}
