/*
 * Holds the preferred-role history entries of one parent data object, keyed by each entry's
 * StampVersion and filled once from m_Root.Data.SelectHistoryIDs with the parent's object type and
 * upper-cased identification. Init must run first, since loading needs both the root and the
 * parent it stores. Every row is turned into an entry by the root factory's
 * CreateAleaPreferredRoleHistory and then stamped from that row. Position, timestamp and version
 * lookups scan all entries through the nested enumerator, which unwraps the DictionaryEntry pairs
 * of the base dictionary.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace AlnoLix.Tree
{
    /// <summary>
    /// IDs List
    /// </summary>
    public class AleaPreferredRoleHistories:DictionaryBase
    {
        /// <summary>
        /// Points at this same collection as IDictionary, because DictionaryBase implements Add and
        /// Contains explicitly on that interface.
        /// </summary>
        private IDictionary m_diction;
        private Root m_Root;

        private DataObjectBase m_Parent;



        internal AleaPreferredRoleHistories()		//Internal : Ne peux être instancié que par l'application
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
            // Passing null leaves the previous parent in place; with no parent ever set,
            // GetMembers throws on it.
            if (Parent != null) { m_Parent = Parent; }

            InitializeCollection();
        }
        protected virtual bool InitializeCollection()
        {
            // Only an empty collection is loaded, so calling Init again does not repeat the query
            // or add rows twice; true means a load took place.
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

                AleaPreferredRoleHistory Obj;

                foreach (System.Data.DataRow dr in dt.Rows)
                {
                    Obj = this.CreateMember(dr);
                    // Rows for which the factory returns null are left out.
                    if (Obj != null) { this.AddMemberToCollection(Obj); }
                }

            }
            catch (Exception e) { throw e; }
        }

        internal void AddMemberToCollection(AleaPreferredRoleHistory Obj)
        {
            // A repeated StampVersion makes the underlying Hashtable throw ArgumentException,
            // ending the load with the earlier entries kept.
            m_diction.Add(Obj.StampVersion, Obj);
        }





        /// <summary>
        /// Class indexer for current member
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public AleaPreferredRoleHistory this[int index]
        {
            get
            {
                // find in collection
                int Pos = -1;
                AleaPreferredRoleHistory Obj = null;

                // Counts from 0 in the order the dictionary enumerates, which is hash order, not
                // row order; for index 0 the first entry visited is returned, and any index
                // outside the count gives null.
                AleaPreferredRoleHistoriesEnumerator E = this.GetEnumerator();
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
        private AleaPreferredRoleHistoriesEnumerator GetEnumerator()
        {
            return new AleaPreferredRoleHistoriesEnumerator(base.GetEnumerator());
        }



        public AleaPreferredRoleHistory this[DateTime Index]
        {
            get
            {
                return this.TimeStamp(Index);
            }

        }
        private AleaPreferredRoleHistory TimeStamp(DateTime TimeStamp)
        {
            AleaPreferredRoleHistory Obj = null;

            AleaPreferredRoleHistoriesEnumerator E = this.GetEnumerator();
            while (E.MoveNext())
            {
                Obj = E.Current;
                if (Obj != null)
                {
                    // Match is exact to the tick, as DateTime.Equals ignores Kind and compares
                    // ticks; the first equal stamp wins.
                    if (Obj.StampTime.Equals(TimeStamp)) { return Obj;  }
                }
            }
            // not found
            return null;
        }
        public AleaPreferredRoleHistory GetHistoryByVersion(int Version)
        {
            AleaPreferredRoleHistory Obj = null;


            AleaPreferredRoleHistoriesEnumerator E = this.GetEnumerator();
            while (E.MoveNext())
            {
                Obj = E.Current;
                // Because versions are keys, no two entries can share one, so one match at most.
                if (Obj.StampVersion == Version) { return Obj; }
            }
            // not found
            return null;
        }



        protected internal AleaPreferredRoleHistory CreateMember(System.Data.DataRow dr)
        {
            AleaPreferredRoleHistory Obj= m_Root.Factory.CreateAleaPreferredRoleHistory(m_Root, m_Parent);
            // The row supplies the stamp values before the entry is added under its StampVersion.
            if (Obj != null) { Obj.RefreshStamp(dr); }

            return Obj;
        }
   

        /// <summary>
        /// Class enumerator
        /// </summary>
        public class AleaPreferredRoleHistoriesEnumerator
        {
            IEnumerator baseEnumerator;

            public AleaPreferredRoleHistoriesEnumerator(IEnumerator baseEnum)
            {
                this.baseEnumerator = baseEnum;
            }

            public bool MoveNext()
            {
                return this.baseEnumerator.MoveNext();
            }
            public AleaPreferredRoleHistory Current
            {
                get
                {
                    Object Obj = this.baseEnumerator.Current;
                    // Each enumerated item is a DictionaryEntry; only its value, the history
                    // entry, is returned.
                    return (AleaPreferredRoleHistory)((System.Collections.DictionaryEntry)Obj).Value;
                }
            }
            public void Reset()
            {
                this.baseEnumerator.Reset();
            }
        }

    }//end class
}
