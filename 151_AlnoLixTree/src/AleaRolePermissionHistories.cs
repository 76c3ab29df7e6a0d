/*
 * Holds the stamped history records of one parent object in a hashtable keyed by each record's
 * StampVersion, and finds them by position, by stamp time or by version. Init stores the root and
 * parent, then fills an empty collection with GetMembers. GetMembers asks m_Root.Data for the
 * parent's history rows, has m_Root.Factory build one record per row and fills it with
 * RefreshStamp. Every lookup walks the same typed enumerator, so each one is a linear scan.
 */
using System;
using System.Collections;
using System.Data;
namespace AlnoLix.Tree
{
    public class AleaRolePermissionHistories : DictionaryBase
    {
        /// <summary>
        /// This is the collection itself cast to IDictionary, because DictionaryBase exposes Add
        /// and Contains only as explicit interface members.
        /// </summary>
        private IDictionary m_diction;
        private Root m_Root;
        private DataObjectBase m_Parent;

        #region 架构
        internal AleaRolePermissionHistories()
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
        public void Init(Root root,DataObjectBase Parent)
        {
            m_Root = root;
            // A null Parent keeps the earlier one, so the first call needs a non-null Parent for
            // GetMembers to read.
            if (Parent!=null)
            {
                m_Parent = Parent;
            }

            InitializeCollection();
        }
        protected virtual Boolean InitializeCollection()
        {


            // Loads only into an empty collection, so a repeated Init neither reloads nor
            // duplicates; true means a load ran.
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
                DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());

                foreach (DataRow dr in dt.Rows)
                {
                    AleaRolePermissionHistory aleaRoleObject = CreateMember(dr);
                    // Rows the factory yields no object for are skipped, so Count can be below the
                    // row count.
                    if(aleaRoleObject!=null)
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

        internal void AddMemberToCollection(AleaRolePermissionHistory Obj)
        {
            // Hashtable.Add throws on a repeated StampVersion; the exception leaves GetMembers and
            // the records added before it stay.
            m_diction.Add(Obj.StampVersion, Obj);

        }
        /// <summary>
        /// Position follows the hashtable's enumeration order, not row order; with three records
        /// index 2 gives the third enumerated and index 3 or -1 gives null.
        /// </summary>
        public AleaRolePermissionHistory this[int index]//采用索引方式操作
        {
            get 
            {
                int i = -1;
                AleaRolePermissionHistory Obj = null;
                AleaRolePermissionHistoriesEnumerator enu = this.GetEnumerator(); 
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
        private AleaRolePermissionHistoriesEnumerator GetEnumerator()
        {
            return new AleaRolePermissionHistoriesEnumerator(base.GetEnumerator());
        }
        /// <summary>
        /// Wraps the base enumerator of DictionaryEntry pairs; Current casts each entry's Value to
        /// the record type.
        /// </summary>
        public class AleaRolePermissionHistoriesEnumerator //自定义枚举器
        {
            private IEnumerator baseEnumerator;
            public AleaRolePermissionHistoriesEnumerator(IEnumerator baseEnum)
            {
                this.baseEnumerator = baseEnum;
            }
            public Boolean MoveNext()
            {
                return this.baseEnumerator.MoveNext();
            }
            public AleaRolePermissionHistory Current//只读属性
            {
                get 
                {
                    object obj = this.baseEnumerator.Current;
                    return (AleaRolePermissionHistory)((DictionaryEntry)obj).Value;
                }
            }
            public void Reset()
            {
                this.baseEnumerator.Reset();
            }
        }
        #endregion
        //根据属性时间，检索指定值
        public AleaRolePermissionHistory this[DateTime Index]
        {
            get
            {
                return this.TimeStamp(Index);
            }
        }
        /// <summary>
        /// Matches only an exactly equal StampTime (DateTime.Equals compares ticks), returning the
        /// first hit or null.
        /// </summary>
        private AleaRolePermissionHistory TimeStamp(DateTime TimeStamp)
        {
            AleaRolePermissionHistory Obj = null;
            AleaRolePermissionHistoriesEnumerator enu = this.GetEnumerator();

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

        public AleaRolePermissionHistory GetHistoryByVersion(int Version)
        {
            AleaRolePermissionHistory Obj = null;
            AleaRolePermissionHistoriesEnumerator enu = this.GetEnumerator();
            while (enu.MoveNext())
            {
                Obj = enu.Current;
                if (Obj.StampVersion==Version)
                {
                    return Obj;
                }
            }
            return null;
        }

        #region 添加方法
        protected internal AleaRolePermissionHistory CreateMember(DataRow dr)
        {
            // The factory binds the new record to the same root and parent, and RefreshStamp fills
            // it from the row.
            AleaRolePermissionHistory member = m_Root.Factory.CreateAleaRolePermissionHistory(this.m_Root, this.m_Parent);
            if (member!=null)
            {
                member.RefreshStamp(dr);
            }

            return member;
        }

        #endregion
    }


}
