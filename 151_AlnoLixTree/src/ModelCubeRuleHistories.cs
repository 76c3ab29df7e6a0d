/*
 * Holds the rule history entries of a single parent data object, stored by stamp version. Calling
 * Init loads them once from the root's data layer, and only while the collection is empty. The
 * factory builds each history from one row, and that history is filed under its StampVersion. Each
 * lookup, whether by position, time or version, scans the entries through the nested enumerator,
 * which unwraps each DictionaryEntry into a typed history.
 */
using System;
using System.Collections;
using System.Data;

namespace AlnoLix.Tree
{
    public class ModelCubeRuleHistories : System.Collections.DictionaryBase
    {
        /// <summary>
        /// Points at this collection as IDictionary, so Add and Contains pass through the
        /// DictionaryBase interface implementation and its validation hooks.
        /// </summary>
        private IDictionary m_diction;
        private Root m_Root;
        private DataObjectBase m_Parent;
        
        
        internal ModelCubeRuleHistories()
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
        
        
        public void Init(Root root, DataObjectBase Parent)
        {
            // The root must be set before InitializeCollection runs, since the query and the
            // factory both come from it.
            m_Root = root;
            if ((Parent != null))
            {
                m_Parent = Parent;
            }
            InitializeCollection();
        }
        
        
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
                // The query is keyed by the parent's object type and its upper-cased
                // identification string.
                dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());
                ModelCubeRuleHistory anc = null;
                foreach (DataRow dr in dt.Rows)
                {
                    anc = this.CreateMember(dr);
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
        
        
        internal void AddMemberToCollection(ModelCubeRuleHistory Obj)
        {
            // Using StampVersion as the key means two rows with the same version make Add throw.
            m_diction.Add(Obj.StampVersion, Obj);
        }
        
        
        /// <summary>
        /// Counts entries in enumeration order until the counter reaches index. Asking for index 0
        /// on an empty collection, or for 5 when only 3 entries exist, returns null.
        /// </summary>
        public ModelCubeRuleHistory this[int index]
        {
            get
            {
                int ix = -1;
                ModelCubeRuleHistory member = null;
                ModelCubeRuleHistoriesEnumerator mcE = GetEnumerator();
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
        
        
        private new ModelCubeRuleHistoriesEnumerator GetEnumerator()
        {
            return new ModelCubeRuleHistoriesEnumerator(base.GetEnumerator());
        }
        
        
        /// <param name="Index"></param>
        public ModelCubeRuleHistory this[DateTime Index]
        {
            get
            {
                //获取指定日期的值

                return TimeStamp(Index);
            }
        }
        
        
        /// <param name="TimeStamp"></param>
        private ModelCubeRuleHistory TimeStamp(DateTime TimeStamp)
        {
            ModelCubeRuleHistory obj = null;
            ModelCubeRuleHistoriesEnumerator his = GetEnumerator();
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
        public ModelCubeRuleHistory GetHistoryByVersion(int Version)
        {
            // Returns the entry whose StampVersion equals Version, or null if none matches.
            // Because versions are the keys, at most one entry can match.
            ModelCubeRuleHistory obj = null;
            ModelCubeRuleHistoriesEnumerator his = GetEnumerator();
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

        protected internal ModelCubeRuleHistory CreateMember(DataRow dr)
        {
            ModelCubeRuleHistory objMem;
            // The factory receives the root and the parent, so each history is tied to the object
            // that owns it; RefreshStamp then fills its stamp from the row.
            objMem = m_Root.Factory.CreateModelCubeRuleHistory(m_Root, m_Parent);
            if (objMem != null)
            {
                objMem.RefreshStamp(dr);
            }

            return objMem;
        }
        
        
        public class ModelCubeRuleHistoriesEnumerator
        {
            private IEnumerator baseEnumerator;
            
            
            public ModelCubeRuleHistoriesEnumerator(IEnumerator baseEnum)
            {
                this.baseEnumerator = baseEnum;
            }
            
            
            public bool MoveNext()
            {
                return baseEnumerator.MoveNext();
            }
            
            
            /// <summary>
            /// Valid only after MoveNext has returned true. It casts the value of the current
            /// DictionaryEntry to the typed history.
            /// </summary>
            public ModelCubeRuleHistory Current
            {
                get
                {
                    object obj = baseEnumerator.Current;
                    return (ModelCubeRuleHistory)((DictionaryEntry)(obj)).Value;
                }
            }
            
            
            /// <summary>
            /// Rewinds the underlying enumerator, so the next MoveNext starts again from the first
            /// entry.
            /// </summary>
            public void Reset()
            {
                baseEnumerator.Reset();
            }
        }
    }
}
