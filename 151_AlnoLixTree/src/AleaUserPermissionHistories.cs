/*
 * Keeps the stamped history records of one parent object in a hashtable keyed by StampVersion,
 * reachable by position, stamp time or version. Init records the root and parent and, only while
 * the collection is empty, GetMembers loads it. That load reads the parent's history rows from
 * m_Root.Data, gets a record for each from m_Root.Factory and fills it with RefreshStamp. All
 * lookups scan the hashtable through one typed enumerator.
 */
using System;
using System.Collections;
using System.Data;
namespace AlnoLix.Tree
{
    public class AleaUserPermissionHistories : DictionaryBase
    {
        /// <summary>
        /// Refers to this same collection as IDictionary, since DictionaryBase implements Add and
        /// Contains explicitly.
        /// </summary>
        private IDictionary m_diction;
        private Root m_Root;
        private DataObjectBase m_Parent;

        #region 架构
        internal AleaUserPermissionHistories()
        {
            m_diction = this;   // 在这里将类本身赋给DictionaryBase类的IDictionary接口的m_diction
        }
        public bool Contains(long key)
        {
            return m_diction.Contains(key); // 调用了m_diction这个IDictionary接口的contains类                            
        }
        public void Clear()
        {
        }
        public void Init(Root root, DataObjectBase Parent)
        {
            m_Root = root;
            // Passing null keeps the parent from an earlier call; without any parent the load in
            // GetMembers cannot read its type.
            if (Parent != null)
            {
                m_Parent = Parent;
            }

            InitializeCollection();
        }
        protected virtual Boolean InitializeCollection()
        {


            // An already filled collection is left as is and false is returned; only an empty one
            // is loaded.
            if (this.Count == 0)
            {
                this.GetMembers();
                return true;
            }
            else
                return false;


        }
        private void GetMembers()
        {
            try
            {
                // Rows are chosen by the parent's object type and its identification converted to
                // upper case.
                DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());

                foreach (DataRow dr in dt.Rows)
                {
                    AleaUserPermissionHistory aleaRoleObject = CreateMember(dr);
                    // A null from the factory drops that row, so fewer records than rows may
                    // result.
                    if (aleaRoleObject != null)
                    {
                        AddMemberToCollection(aleaRoleObject);
                    }
                }
            }
            catch (Exception err)
            {
                throw err;
            }
        }
        internal void AddMemberToCollection(AleaUserPermissionHistory Obj)
        {
            // A duplicate StampVersion makes Hashtable.Add throw, ending the load with the earlier
            // records kept.
            m_diction.Add(Obj.StampVersion, Obj);

        }
        /// <summary>
        /// Counts entries in hashtable enumeration order, which need not follow row order; an index
        /// out of range returns null.
        /// </summary>
        public AleaUserPermissionHistory this[int index]//采用索引方式操作
        {
            get
            {
                int i = -1;
                AleaUserPermissionHistory Obj = null;
                AleaUserPermissionHistoriesEnumerator enu = this.GetEnumerator();
                while (enu.MoveNext())
                {
                    i++;
                    Obj = enu.Current;
                    if (i == index)
                    {
                        return Obj;
                    }
                }
                return null;

            }
        }
        private AleaUserPermissionHistoriesEnumerator GetEnumerator()
        {
            return new AleaUserPermissionHistoriesEnumerator(base.GetEnumerator());
        }
        /// <summary>
        /// Exposes the base DictionaryEntry enumerator with Current cast from the entry Value to
        /// the record type.
        /// </summary>
        public class AleaUserPermissionHistoriesEnumerator //自定义枚举器
        {
            private IEnumerator baseEnumerator;
            public AleaUserPermissionHistoriesEnumerator(IEnumerator baseEnum)
            {
                this.baseEnumerator = baseEnum;
            }
            public Boolean MoveNext()
            {
                return this.baseEnumerator.MoveNext();
            }
            public AleaUserPermissionHistory Current//只读属性
            {
                get
                {
                    object obj = this.baseEnumerator.Current;
                    return (AleaUserPermissionHistory)((DictionaryEntry)obj).Value;
                }
            }
            public void Reset()
            {
                this.baseEnumerator.Reset();
            }
        }
        #endregion
        //根据属性时间，检索指定值
        public AleaUserPermissionHistory this[DateTime Index]
        {
            get
            {
                return this.TimeStamp(Index);
            }
        }
        /// <summary>
        /// Returns the first record whose StampTime has exactly the same ticks as the argument,
        /// otherwise null.
        /// </summary>
        private AleaUserPermissionHistory TimeStamp(DateTime TimeStamp)
        {
            AleaUserPermissionHistory Obj = null;
            AleaUserPermissionHistoriesEnumerator enu = this.GetEnumerator();

            while (enu.MoveNext())
            {
                Obj = enu.Current;
                if (Obj != null)
                {
                    if (Obj.StampTime.Equals(TimeStamp))
                    {
                        return Obj;
                    }
                }
            }
            return null;

        }

        public AleaUserPermissionHistory GetHistoryByVersion(int Version)
        {
            AleaUserPermissionHistory Obj = null;
            AleaUserPermissionHistoriesEnumerator enu = this.GetEnumerator();
            while (enu.MoveNext())
            {
                Obj = enu.Current;
                if (Obj.StampVersion == Version)
                {
                    return Obj;
                }
            }
            return null;
        }
        #region 添加方法
        protected internal AleaUserPermissionHistory CreateMember(DataRow dr)
        {
            // The new record is tied to the same root and parent before RefreshStamp copies the
            // row into it.
            AleaUserPermissionHistory member = m_Root.Factory.CreateAleaUserPermissionHistory(this.m_Root, this.m_Parent);
            if (member != null)
            {
                member.RefreshStamp(dr);
            }

            return member;
        }

        #endregion
    }


}
