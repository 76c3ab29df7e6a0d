/*
 * Collects every stored history version of one parent object: one collection for roles and one for
 * replication variables. Init records the Root and the parent, then loads only while the
 * collection is empty. GetMembers asks Root.Data.SelectHistoryIDs for rows by the parent's object
 * type and upper-cased identification. CreateMember builds each item through Root.Factory and
 * fills its stamp, and AddMemberToCollection stores it keyed by StampVersion. Lookups by position,
 * by exact stamp time or by version each walk the stored values.
 */
using System;
using System.Data;
using System.Collections;

namespace AlnoLix.Tree
{
    /// <summary>Collection of instance History for Role</summary>
    public class ModelRoleHistories : DictionaryBase
    {
        /// <summary>
        /// The collection itself seen as IDictionary. DictionaryBase implements Add, Contains and
        /// Values explicitly, so those calls go through this reference.
        /// </summary>
        private IDictionary m_diction;
        private Root m_Root;
        private DataObjectBase m_Parent;

        internal ModelRoleHistories()
        {
            m_diction = this;
        }

        public bool Contains(long key)
        {
            return m_diction.Contains(key);
        }

        public new void Clear()
        {
        }
        
        /// <summary>
        /// A null Parent leaves any earlier parent in place. GetMembers dereferences m_Parent, so a
        /// parent must be set by the time the first load runs.
        /// </summary>
        public void Init(Root root, DataObjectBase Parent)
        {
            m_Root = root;
            if ((Parent == null) == false)
            {
                m_Parent = Parent;
            }
            this.InitializeCollection();
        }
        
        /// <summary>
        /// Loads only when the collection is empty, so a second Init on a filled collection neither
        /// reloads nor adds entries twice. Returns true when a load ran.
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
                // One row per stored version; the parent's identification is passed as upper-case
                // text.
                System.Data.DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());
                ModelRoleHistory obj;
                foreach (System.Data.DataRow dr in dt.Rows)
                {
                    obj = this.CreateMember(dr);
                    // Rows for which the factory returns no object are skipped.
                    if ((obj == null) == false)
                    {
                        this.AddMemberToCollection(obj);
                    }
                }
            }
            catch (Exception objError)
            {
                throw objError;
            }
        }
        
        internal void AddMemberToCollection(ModelRoleHistory Obj)
        {
            // Keyed by StampVersion. A second row with the same version makes Add throw
            // ArgumentException, which ends the load and leaves the rows added before it in place.
            m_diction.Add(Obj.StampVersion, Obj);
        }

        /// <summary>
        /// Positional access by counting through Values. Index 0 gives the first item enumerated,
        /// and a negative index or one at or past Count gives null. The order is the hash table's,
        /// not version order or insertion order.
        /// </summary>
        public ModelRoleHistory this[int index]
        {
            get
            {
                int i = -1;
                ModelRoleHistory hItem = null;
                foreach (ModelRoleHistory hItem_loopVariable in m_diction.Values)
                {
                    hItem = hItem_loopVariable;
                    i = (i + 1);
                    if ((i == index))
                    {
                        return hItem;
                    }
                }
                return null;
            }
        }
        
        /// <summary>
        /// Private, so a foreach over the collection still uses the base enumerator; the loops
        /// below walk m_diction.Values, so each item is a snapshot.
        /// </summary>
        private new ModelRoleHistoriesEnumerator GetEnumerator()
        {
            return new ModelRoleHistoriesEnumerator(base.GetEnumerator());
        }

        public ModelRoleHistory this[DateTime Index]
        {
            get
            {
                return this.TimeStamp(Index);
            }
        }
        
        /// <summary>
        /// Returns the first item whose StampTime equals the argument exactly. DateTime.Equals
        /// compares ticks, so a time that is off by one tick gives null.
        /// </summary>
        private ModelRoleHistory TimeStamp(DateTime TimeStamp)
        {
            ModelRoleHistory hItem = null;
            foreach (ModelRoleHistory hItem_loopVariable in m_diction.Values)
            {
                hItem = hItem_loopVariable;
                if ((hItem == null) == false)
                {
                    if (hItem.StampTime.Equals(TimeStamp))
                    {
                        return hItem;
                    }
                }
            }
            return null;
        }
        
        /// <summary>
        /// Scans linearly on StampVersion instead of doing a key lookup, and returns null when no
        /// item has that version.
        /// </summary>
        public ModelRoleHistory GetHistoryByVersion(int Version)
        {
            ModelRoleHistory hItem = null;
            foreach (ModelRoleHistory hItem_loopVariable in m_diction.Values)
            {
                hItem = hItem_loopVariable;
                if ((hItem.StampVersion == Version))
                {
                    return hItem;
                }
            }
            return null;
        }
        
        /// <summary>
        /// Only RefreshStamp runs here; the item's data fields are not read from this row.
        /// </summary>
        protected internal ModelRoleHistory CreateMember(DataRow dr)
        {
            ModelRoleHistory obj = m_Root.Factory.CreateModelRoleHistory(m_Root, m_Parent);
            if ((obj == null) == false)
            {
                obj.RefreshStamp(dr);
            }
            return obj;
        }

        /// <summary>
        /// Typed wrapper over the dictionary enumerator. Current unboxes the DictionaryEntry and
        /// casts its Value, so it throws before the first MoveNext or after the last, as the base
        /// enumerator does.
        /// </summary>
        public class ModelRoleHistoriesEnumerator
        {
            private IEnumerator baseEnumerator;

            public ModelRoleHistoriesEnumerator(IEnumerator baseEnum)
            {
                baseEnumerator = baseEnum;
            }
            
            public bool MoveNext()
            {
                return baseEnumerator.MoveNext();
            }
            
            public ModelRoleHistory Current
            {
                get
                {
                    DictionaryEntry entry = ((DictionaryEntry)(baseEnumerator.Current));
                    return (ModelRoleHistory)(entry.Value);
                }
            }
            
            public void Reset()
            {
                baseEnumerator.Reset();
            }
        }
    }
}

namespace AlnoLix.Tree
{
    /// <summary>Collection of instance History for ModelReplicationVariable</summary>
    public class ModelReplicationVariableHistories : DictionaryBase
    {
        /// <summary>
        /// Uses the same loading, keying and lookup scheme as ModelRoleHistories, here for
        /// replication-variable histories.
        /// </summary>
        private IDictionary m_diction;
        private Root m_Root;
        private DataObjectBase m_Parent;

        internal ModelReplicationVariableHistories()
        {
            m_diction = this;
        }

        public bool Contains(long key)
        {
            return m_diction.Contains(key);
        }

        public new void Clear()
        {
        }
        
        /// <summary>
        /// A null Parent keeps the previous one, and loading happens only on an empty collection.
        /// </summary>
        public void Init(Root root, DataObjectBase Parent)
        {
            m_Root = root;
            if ((Parent == null) == false)
            {
                m_Parent = Parent;
            }
            this.InitializeCollection();
        }
        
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
                // Selects history rows by the parent's object type and its identification in upper
                // case.
                System.Data.DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());
                ModelReplicationVariableHistory obj;
                foreach (System.Data.DataRow dr in dt.Rows)
                {
                    obj = this.CreateMember(dr);
                    if ((obj == null) == false)
                    {
                        this.AddMemberToCollection(obj);
                    }
                }
            }
            catch (Exception objError)
            {
                throw objError;
            }
        }
        
        internal void AddMemberToCollection(ModelReplicationVariableHistory Obj)
        {
            // A duplicate StampVersion key throws from Add and ends the load.
            m_diction.Add(Obj.StampVersion, Obj);
        }

        /// <summary>
        /// Counts through the hash table's enumeration order; an index out of range gives null.
        /// </summary>
        public ModelReplicationVariableHistory this[int index]
        {
            get
            {
                int i = -1;
                ModelReplicationVariableHistory hItem = null;
                foreach (ModelReplicationVariableHistory hItem_loopVariable in m_diction.Values)
                {
                    hItem = hItem_loopVariable;
                    i = (i + 1);
                    if ((i == index))
                    {
                        return hItem;
                    }
                }
                return null;
            }
        }
        
        /// <summary>
        /// Hides the base enumerator only for code inside this class. A foreach from outside still
        /// gets DictionaryEntry items from DictionaryBase.
        /// </summary>
        private new ModelReplicationVariableHistoriesEnumerator GetEnumerator()
        {
            return new ModelReplicationVariableHistoriesEnumerator(base.GetEnumerator());
        }

        public ModelReplicationVariableHistory this[DateTime Index]
        {
            get
            {
                return this.TimeStamp(Index);
            }
        }
        
        /// <summary>
        /// Exact tick match on StampTime; the first match in enumeration order is returned.
        /// </summary>
        private ModelReplicationVariableHistory TimeStamp(DateTime TimeStamp)
        {
            ModelReplicationVariableHistory hItem = null;
            foreach (ModelReplicationVariableHistory hItem_loopVariable in m_diction.Values)
            {
                hItem = hItem_loopVariable;
                if ((hItem == null) == false)
                {
                    if (hItem.StampTime.Equals(TimeStamp))
                    {
                        return hItem;
                    }
                }
            }
            return null;
        }
        
        /// <summary>
        /// Linear scan by version; null when nothing matches.
        /// </summary>
        public ModelReplicationVariableHistory GetHistoryByVersion(int Version)
        {
            ModelReplicationVariableHistory hItem = null;
            foreach (ModelReplicationVariableHistory hItem_loopVariable in m_diction.Values)
            {
                hItem = hItem_loopVariable;
                if ((hItem.StampVersion == Version))
                {
                    return hItem;
                }
            }
            return null;
        }
        protected internal ModelReplicationVariableHistory CreateMember(DataRow dr)
        {
            // Built through the Root's factory with the same parent. A null result is returned as
            // is, and GetMembers skips it.
            ModelReplicationVariableHistory obj = m_Root.Factory.CreateModelReplicationVariableHistory(m_Root, m_Parent);
            if ((obj == null) == false)
            {
                obj.RefreshStamp(dr);
            }
            return obj;
        }

        public class ModelReplicationVariableHistoriesEnumerator
        {
            private IEnumerator baseEnumerator;

            public ModelReplicationVariableHistoriesEnumerator(IEnumerator baseEnum)
            {
                baseEnumerator = baseEnum;
            }

            public bool MoveNext()
            {
                return baseEnumerator.MoveNext();
            }

            /// <summary>
            /// Casts the entry's Value; throws InvalidOperationException when the enumerator is not
            /// on an item.
            /// </summary>
            public ModelReplicationVariableHistory Current
            {
                get
                {
                    DictionaryEntry entry = ((DictionaryEntry)(baseEnumerator.Current));
                    return (ModelReplicationVariableHistory)(entry.Value);
                }
            }

            public void Reset()
            {
                baseEnumerator.Reset();
            }
        }
    }
}
