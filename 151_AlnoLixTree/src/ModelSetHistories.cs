/*
 * Loads the history entries of one parent object into a dictionary keyed by each entry's
 * StampVersion, and looks them up by position, timestamp or version. Init stores the root and
 * parent, then InitializeCollection fetches rows through the root's data layer, but only while the
 * dictionary is empty. Each row becomes a ModelSetHistory built by the root's factory and filled
 * from that row. Every lookup walks the nested enumerator, which unwraps dictionary entries to
 * their values, so each lookup is a linear scan.
 */
namespace AlnoLix.Tree
{
    using System;
    using System.Collections;
    using System.Data;
    using AlnoLix.ServerAPI;
    using AlnoLix.ServerConnect;

    public class ModelSetHistories : DictionaryBase
    {
        /// <summary>
        /// The instance itself seen as IDictionary, so Contains and Add go through DictionaryBase's
        /// explicit interface members.
        /// </summary>
        private IDictionary m_diction;
        private Root m_Root;
        private DataObjectBase m_Parent;

        internal ModelSetHistories()
        {
            this.m_diction = this;
        }

        public bool Contains(long key)
        {
            return this.m_diction.Contains(key);
        }

        public void Clear()
        {
        }

        public void Init(Root root, DataObjectBase Parent)
        {
            this.m_Root = root;
            // A null Parent keeps the earlier parent; on a first call it must be non-null, because
            // GetMembers reads its type and identification.
            if (Parent != null)
            {
                this.m_Parent = Parent;
            }
            this.InitializeCollection();
        }

        /// <summary>
        /// Returns true only when it loaded rows; a filled collection is left as is, so a second
        /// Init does not reload.
        /// </summary>
        protected virtual bool InitializeCollection()
        {
            if (this.Count == 0)
            {
                this.GetMembers();
                return true;
            }
            return false;
        }

        private void GetMembers()
        {
            try
            {
                // The parent's identification is passed in its upper-case string form.
                DataTable table = this.m_Root.Data.SelectHistoryIDs(this.m_Parent.ObjectType(), this.m_Parent.Identification().ToString().ToUpper());
                foreach (DataRow row in table.Rows)
                {
                    ModelSetHistory obj = this.CreateMember(row);
                    if (obj != null)
                    {
                        this.AddMemberToCollection(obj);
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        internal void AddMemberToCollection(ModelSetHistory Obj)
        {
            // A second row with the same StampVersion makes Add throw ArgumentException, which
            // stops loading.
            this.m_diction.Add(Obj.StampVersion, Obj);
        }

        /// <summary>
        /// Positions follow the dictionary's enumeration order, not insertion or version order;
        /// with three entries, index 2 gives the third one enumerated and index 3 gives null.
        /// </summary>
        public ModelSetHistory this[int index]
        {
            get
            {
                int num = -1;
                ModelSetHistoriesEnumerator enumerator = this.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    ModelSetHistory history = enumerator.Current;
                    num++;
                    if (num == index)
                    {
                        return history;
                    }
                }
                return null;
            }
        }

        private new ModelSetHistoriesEnumerator GetEnumerator()
        {
            return new ModelSetHistoriesEnumerator(base.GetEnumerator());
        }

        public ModelSetHistory this[DateTime Index]
        {
            get
            {
                return this.TimeStamp(Index);
            }
        }

        /// <summary>
        /// Matches only on exact DateTime equality, ticks included; with no match the result is
        /// null.
        /// </summary>
        private ModelSetHistory TimeStamp(DateTime TimeStamp)
        {
            ModelSetHistoriesEnumerator enumerator = this.GetEnumerator();
            while (enumerator.MoveNext())
            {
                ModelSetHistory history = enumerator.Current;
                if ((history != null) && history.StampTime.Equals(TimeStamp))
                {
                    return history;
                }
            }
            return null;
        }

        public ModelSetHistory GetHistoryByVersion(int Version)
        {
            ModelSetHistoriesEnumerator enumerator = this.GetEnumerator();
            while (enumerator.MoveNext())
            {
                ModelSetHistory history = enumerator.Current;
                if (history.StampVersion == Version)
                {
                    return history;
                }
            }
            return null;
        }

        protected internal ModelSetHistory CreateMember(DataRow dr)
        {
            // The factory may return null, and GetMembers then skips that row.
            ModelSetHistory History = this.m_Root.Factory.CreateModelSetHistory(this.m_Root, this.m_Parent);
            if (History != null)
            {
                History.RefreshStamp(dr);
            }
            return History;
        }
        public class ModelSetHistoriesEnumerator
        {
            private IEnumerator baseEnumerator;

            public ModelSetHistoriesEnumerator(IEnumerator baseEnum)
            {
                this.baseEnumerator = baseEnum;
            }

            public bool MoveNext()
            {
                return this.baseEnumerator.MoveNext();
            }


            public ModelSetHistory Current
            {
                get
                {
                    object obj = this.baseEnumerator.Current;
                    // Each base item is a DictionaryEntry whose Value holds the history object.
                    return (ModelSetHistory)((DictionaryEntry)obj).Value;
                }
            }

            public void Reset()
            {
                this.baseEnumerator.Reset();
            }
        }
    }
}
