/*
 * Collects the stamped history records of one parent object into a hashtable keyed by StampVersion
 * and lets callers find one by position, stamp time or version. Init sets the root and parent and
 * triggers GetMembers when the collection is empty. GetMembers selects the parent's history rows
 * through m_Root.Data, lets m_Root.Factory make a record for each row and fills it with
 * RefreshStamp. Lookups scan the entries one by one through a typed enumerator.
 */
using System;
using System.Collections;
using System.Data;
namespace AlnoLix.Tree
{
    public class AleaUserSettingHistories : DictionaryBase
    {
        /// <summary>
        /// Points at this collection as IDictionary, because DictionaryBase hides Add and Contains
        /// behind explicit interface members.
        /// </summary>
        private IDictionary m_diction;
        private Root m_Root;
        private DataObjectBase m_Parent;

        #region 架构
        internal AleaUserSettingHistories()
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
            // Null keeps the earlier parent; the first Init must supply one, because GetMembers
            // reads it.
            if (Parent != null)
            {
                m_Parent = Parent;
            }

            InitializeCollection();
        }
        protected virtual Boolean InitializeCollection()
        {


            // Loading happens only while Count is 0, so calling Init again does not add the same
            // rows twice.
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
                    AleaUserSettingHistory aleaRoleObject = CreateMember(dr);
                    // Skips rows for which the factory returns null, so the record count can trail
                    // the row count.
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
        internal void AddMemberToCollection(AleaUserSettingHistory Obj)
        {
            // Adding a second record with the same StampVersion throws in Hashtable.Add and stops
            // the load there.
            m_diction.Add(Obj.StampVersion, Obj);

        }
        /// <summary>
        /// Walks the hashtable in its own enumeration order, so indexes don't follow row order;
        /// negative or too large indexes give null.
        /// </summary>
        public AleaUserSettingHistory this[int index]//采用索引方式操作
        {
            get 
            {
                int i = -1;
                AleaUserSettingHistory Obj = null;
                AleaUserSettingHistoriesEnumerator enu = this.GetEnumerator(); 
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
        private AleaUserSettingHistoriesEnumerator GetEnumerator()
        {
            return new AleaUserSettingHistoriesEnumerator(base.GetEnumerator());
        }
        /// <summary>
        /// Casts the Value of each DictionaryEntry from the base enumerator to the record type.
        /// </summary>
        public class AleaUserSettingHistoriesEnumerator //自定义枚举器
        {
            private IEnumerator baseEnumerator;
            public AleaUserSettingHistoriesEnumerator(IEnumerator baseEnum)
            {
                this.baseEnumerator = baseEnum;
            }
            public Boolean MoveNext()
            {
                return this.baseEnumerator.MoveNext();
            }
            public AleaUserSettingHistory Current//只读属性
            {
                get 
                {
                    object obj = this.baseEnumerator.Current;
                    return (AleaUserSettingHistory)((DictionaryEntry)obj).Value;
                }
            }
            public void Reset()
            {
                this.baseEnumerator.Reset();
            }
        }
        #endregion
        //根据属性时间，检索指定值
        public AleaUserSettingHistory this[DateTime Index]
        {
            get
            {
                return this.TimeStamp(Index);
            }
        }
        /// <summary>
        /// DateTime.Equals compares ticks, so only a record stamped at exactly this time is found;
        /// otherwise null.
        /// </summary>
        private AleaUserSettingHistory TimeStamp(DateTime TimeStamp)
        {
            AleaUserSettingHistory Obj = null;
            AleaUserSettingHistoriesEnumerator enu = this.GetEnumerator();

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

        public AleaUserSettingHistory GetHistoryByVersion(int Version)
        {
            AleaUserSettingHistory Obj = null;
            AleaUserSettingHistoriesEnumerator enu = this.GetEnumerator();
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
        protected internal AleaUserSettingHistory CreateMember(DataRow dr)
        {
            // The factory ties the record to the same root and parent, and RefreshStamp then loads
            // its stamp fields from the row.
            AleaUserSettingHistory member = m_Root.Factory.CreateAleaUserSettingHistory(this.m_Root, this.m_Parent);
            if (member != null)
            {
                member.RefreshStamp(dr);
            }

            return member;
        }

        #endregion
    }


}
