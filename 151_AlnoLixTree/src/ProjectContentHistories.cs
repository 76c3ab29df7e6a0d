/*
 * Loads the history records of one parent data object into a dictionary keyed by each record's
 * StampVersion. Callers can then look them up by position, by stamp time or by version. Init must
 * be called first: it stores the root and parent, then fills the collection once from the root's
 * data layer. Each record is built through the root's factory and refreshed from its data row.
 * Every lookup walks a typed wrapper over the base hashtable enumerator, so position follows hash
 * order rather than load order.
 */
using System;
using System.Data;
using System.Collections;


namespace AlnoLix.Tree
{

    public class ProjectContentHistories : DictionaryBase
    {
        #region Private Data Variables

        /// <summary>
        /// Holds this instance's own dictionary interface, so adds and lookups go through the
        /// hashtable that DictionaryBase keeps.
        /// </summary>
        private IDictionary m_diction;							//链表
        private Root m_Root;										// 根
        private DataObjectBase m_Parent;						// 父对象
        #endregion

        #region Constructor Functions

        /// <summary>
        /// 初始化ProjectContentHistories的实例.
        /// </summary>
        internal ProjectContentHistories()
        {
            m_diction = this;
        }

        /// <summary>
        /// 判测具体的记录是否已经存在于链表中.
        /// </summary>
        /// <param name="key">The Identification of the object.</param>
        /// <returns>true or false.</returns>
        public bool Contains(Int64 key)
        {
            return m_diction.Contains(key);
        }

        /// <summary>
        /// 清除当前链表中的内容.
        /// </summary>
        public new void Clear()
        {

        }

        #endregion

        #region Private Helper Functions
        /// <summary>
        ///  初始化根Root 及对象 数据结构实例.
        /// </summary>
        /// <param name="Root">root of the DataEngine (reference).</param>
        /// <param name="Parent">Object referencing this collection.</param>
        public void Init(Root root, DataObjectBase Parent)
        {
            // store attributes passed in for later use
            m_Root = root;
            // A null parent keeps whichever parent was stored before, and GetMembers needs a
            // parent to be set.
            if (Parent != null) { m_Parent = Parent; }

            // initialize the collection
            InitializeCollection();
        }

        /// <summary>
        /// 在链表尚未初始化时，对链表根行填充.
        /// </summary>
        /// <returns>true the list of the member  have been init.</returns>
        protected virtual bool InitializeCollection()
        {
            // Loading runs only into an empty collection, so a second Init does not add the same
            // versions again. The return value reports whether a load ran.
            if (Count == 0)
            {
                GetMembers();
                return true;
            }
            return false;
        }

        /// <summary>
        /// 添加ProjectContentHistory到链表.
        /// </summary>
        private void GetMembers()
        {
            try
            {
                // Rows are selected by the parent's object type and by its identification as an
                // upper-cased string.
                DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());
                ProjectContentHistory obj;
                foreach (DataRow dr in dt.Rows)
                {
                    obj = CreateMember(dr);
                    // Rows for which the factory yields no object are skipped. Adding two records
                    // with the same StampVersion makes the hashtable throw on the duplicate key.
                    if (obj != null)
                    {
                        AddMemberToCollection(obj);
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// Adds a ProjectContentHistory object to the collection.
        /// </summary>
        /// <param name="Obj">ProjectContentHistory object to be added.</param>
        internal void AddMemberToCollection(ProjectContentHistory Obj)
        {
            // add the object to the hashtable
            m_diction.Add(Obj.StampVersion, Obj);
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Counts entries during enumeration, so index 2 returns the third entry reached. A
        /// negative or too-large index returns null.
        /// </summary>
        public ProjectContentHistory this[int index]
        {
            get
            {
                int i = -1;
                ProjectContentHistory obj = null;

                ProjectContentHistoriesEnumerator objEnum = GetEnumerator();
                while (objEnum.MoveNext())
                {
                    i++;
                    obj = objEnum.Current;
                    if (i == index)
                    {
                        return obj;
                    }
                }
                return null;
            }
        }
        private new ProjectContentHistoriesEnumerator GetEnumerator()
        {
            // The cast reaches the base enumerator, because this class hides GetEnumerator with
            // its typed version.
            return new ProjectContentHistoriesEnumerator(((DictionaryBase)this).GetEnumerator());
        }
        public class ProjectContentHistoriesEnumerator
        {

            private IEnumerator baseEnumerator;

            public ProjectContentHistoriesEnumerator(IEnumerator baseEnum)
            {
                baseEnumerator = baseEnum;
            }

            public bool MoveNext()
            {
                return baseEnumerator.MoveNext();
            }

            public ProjectContentHistory Current
            {
                get
                {
                    Object obj = baseEnumerator.Current;
                    // Each base item is a DictionaryEntry whose Value is the stored history
                    // record.
                    return (ProjectContentHistory)((DictionaryEntry)obj).Value;
                }
            }


            public void Reset()
            {
                baseEnumerator.Reset();
            }

        }

        //ProjectContentHistory index by DateTime.
        public ProjectContentHistory this[DateTime Index]
        {
            get
            {
                return TimeStamp(Index);
            }
        }
        private ProjectContentHistory TimeStamp(DateTime TimeStamp)
        {
            ProjectContentHistory obj = null;

            ProjectContentHistoriesEnumerator objEnum = GetEnumerator();
            while (objEnum.MoveNext())
            {
                obj = objEnum.Current;
                if (obj != null)
                {
                    // Matching uses DateTime equality, so the first entry with exactly the same
                    // stamp time is returned, or null if none has it.
                    if (obj.StampTime.Equals(TimeStamp))
                    {
                        return obj;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 通过版本号获取数据对象
        /// </summary>
        /// <param name="Version">对象版本号</param>
        /// <returns></returns>
        public ProjectContentHistory GetHistoryByVersion(int Version)
        {
            ProjectContentHistory tmp = null;

            ProjectContentHistoriesEnumerator objEnum = GetEnumerator();
            while (objEnum.MoveNext())
            {
                tmp = objEnum.Current;
                // Scans the entries one by one comparing StampVersion, and returns null when no
                // entry matches.
                if (tmp.StampVersion == Version)
                {
                    return tmp;
                }
            }
            return null;
        }

        protected internal ProjectContentHistory CreateMember(DataRow dr)
        {
            // The factory builds the record for this root and parent, and only a non-null result
            // is filled from the row's stamp data.
            ProjectContentHistory ob = m_Root.Factory.CreateProjectContentHistory(m_Root, m_Parent);
            if (ob != null)
            {
                ob.RefreshStamp(dr);
            }
            return ob;
        }

        #endregion
    }

}
