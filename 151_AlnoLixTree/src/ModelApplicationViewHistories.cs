/*
 * Keeps the history records of one parent data object, keyed by their stamp version, and lets
 * callers find one by position, by stamp time or by version. Init stores the root and the parent,
 * and it loads only while the collection is empty. The load asks the root's data layer for history
 * rows, turns each row into a history object through the root's factory, and adds it under its
 * StampVersion. Every lookup walks the entries through the nested typed enumerator, so each lookup
 * costs one pass over the collection.
 */
using System;
using System.Collections;
using System.Data;

namespace AlnoLix.Tree
{
    public class ModelApplicationViewHistories : System.Collections.DictionaryBase
    {
        /// <summary>
        /// Refers to this instance as IDictionary, so adds and Contains go through DictionaryBase's
        /// interface members, which run the collection's hooks.
        /// </summary>
        private IDictionary m_diction;
        private Root m_Root;
        private DataObjectBase m_Parent;
        
        
        internal ModelApplicationViewHistories()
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
        /// A null Parent keeps any parent stored by an earlier call. Loading needs a parent from
        /// this call or an earlier one, because GetMembers dereferences it.
        /// </summary>
        public void Init(Root root, DataObjectBase Parent)
        {
            m_Root = root;
            if ((Parent != null))
            {
                m_Parent = Parent;
            }
            InitializeCollection();
        }
        
        
        /// <summary>
        /// Returns true only when it started a load. A second Init on a filled collection therefore
        /// neither reloads nor duplicates rows.
        /// </summary>
        protected virtual bool InitializeCollection()
        {
            if ((Count == 0))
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
                DataTable dt = null;
                // The parent's identification is turned into an upper-case string for the query,
                // so one that prints as "ab12" is sent as "AB12".
                dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());
                ModelApplicationViewHistory anc = null;
                foreach (DataRow dr in dt.Rows)
                {
                    anc = this.CreateMember(dr);
                    // When the factory returns no object for a row, that row is skipped and
                    // nothing is stored for it.
                    if ((anc != null))
                    {
                        AddMemberToCollection(anc);
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        
        
        internal void AddMemberToCollection(ModelApplicationViewHistory Obj)
        {
            // A second member with the same StampVersion makes Add throw, which stops the rest of
            // the load.
            m_diction.Add(Obj.StampVersion, Obj);
        }
        
        
        /// <summary>
        /// Position follows the underlying hashtable's enumeration order, not the order in which
        /// rows were loaded. Index 2 returns the third entry met, and an index below zero or at
        /// least Count gives null.
        /// </summary>
        public ModelApplicationViewHistory this[int index]
        {
            get
            {
                int ix = -1;
                ModelApplicationViewHistory member = null;
                ModelApplicationViewHistoriesEnumerator mcE = GetEnumerator();
                while (mcE.MoveNext())
                {
                    ix++;
                    member = mcE.Current;
                    if ((ix == index))
                    {
                        return member;
                    }
                }
                return null; 
            }
        }
        
        
        /// <summary>
        /// Private, so a foreach outside this class still gets DictionaryEntry items from the base
        /// enumerator.
        /// </summary>
        private new ModelApplicationViewHistoriesEnumerator GetEnumerator()
        {
            return new ModelApplicationViewHistoriesEnumerator(base.GetEnumerator());
        }
        
        
        /// <param name="Index"></param>
        public ModelApplicationViewHistory this[DateTime Index]
        {
            get
            {
                //获取指定日期的值

                return TimeStamp(Index);
            }
        }
        
        
        /// <param name="TimeStamp"></param>
        private ModelApplicationViewHistory TimeStamp(DateTime TimeStamp)
        {
            // Matches only on exact DateTime equality, so a time that differs by one tick finds
            // nothing and null is returned.
            ModelApplicationViewHistory obj = null;
            ModelApplicationViewHistoriesEnumerator his = GetEnumerator();
            while (his.MoveNext())
            {
                obj = his.Current;
                if ((obj != null))
                {
                    if (obj.StampTime.Equals(TimeStamp))
                    {
                        return obj;
                    }
                }
            }
            return null;
        }
        
        
        /// <param name="Version"></param>
        public ModelApplicationViewHistory GetHistoryByVersion(int Version)
        {
            ModelApplicationViewHistory obj = null;
            ModelApplicationViewHistoriesEnumerator his = GetEnumerator();
            while (his.MoveNext())
            {
                obj = his.Current;
                if (obj.StampVersion == Version)
                {
                    return obj;
                }
            }
            return null;
        }

        protected internal ModelApplicationViewHistory CreateMember(DataRow dr)
        {
            ModelApplicationViewHistory objMem;
            objMem = m_Root.Factory.CreateModelApplicationViewHistory(m_Root, m_Parent);
            if (objMem != null)
            {
                objMem.RefreshStamp(dr);
            }

            return objMem;
        }
        
        
        public class ModelApplicationViewHistoriesEnumerator
        {
            private IEnumerator baseEnumerator;
            
            
            public ModelApplicationViewHistoriesEnumerator(IEnumerator baseEnum)
            {
                this.baseEnumerator = baseEnum;
            }
            
            
            public bool MoveNext()
            {
                return baseEnumerator.MoveNext();
            }
            
            
            public ModelApplicationViewHistory Current
            {
                get
                {
                    object obj = baseEnumerator.Current;
                    return (ModelApplicationViewHistory)((DictionaryEntry)(obj)).Value;
                }
            }
            
            
            public void Reset()
            {
                baseEnumerator.Reset();
            }
        }
    }
}
