/*
 * Holds the history entries of one parent data object, keyed by stamp version and loaded lazily
 * from the root's data layer. Init stores the root and parent, then loads only while the
 * collection is empty: each row returned for the parent's object type and upper-cased
 * identification goes through the root's factory and RefreshStamp before it is added. Lookups by
 * position, stamp time or version all walk the entries through a typed enumerator that unwraps
 * each DictionaryEntry value. Init has to run before any lookup, or the lookups find nothing.
 */
namespace AlnoLix.Tree
{
    using System;
    using System.Collections;
    using System.Data;

    public class AleaRoleAuthorizationObjectHistories : DictionaryBase
    {
        private IDictionary m_diction;
        private Root m_Root;
        private DataObjectBase m_Parent;

        internal AleaRoleAuthorizationObjectHistories()
        {
            // DictionaryBase implements IDictionary.Add and Contains explicitly, so keeping itself
            // as an IDictionary gives the class a way to call them.
            this.m_diction = this;
        }

        public bool Contains(long key)
        {
            // Keys are added as int StampVersion values, so the key is looked up as an int; values
            // outside the int range cannot be present.
            return (key >= int.MinValue) && (key <= int.MaxValue) && this.m_diction.Contains((int) key);
        }

        /// <summary>
        /// The empty body hides the base Clear, so calling it through this type keeps every entry,
        /// and a later Init will not reload.
        /// </summary>
        public void Clear()
        {
        }

        /// <summary>
        /// A null Parent keeps the parent from an earlier Init; if none was ever set, loading fails
        /// when it calls the parent.
        /// </summary>
        public void Init(Root root, DataObjectBase Parent)
        {
            this.m_Root = root;
            if (Parent != null)
            {
                this.m_Parent = Parent;
            }
            this.InitializeCollection();
        }

        /// <summary>
        /// Returns true only when it loaded. A non-empty collection is left as it is, which stops
        /// repeated Init calls from adding the same versions again, since a duplicate key makes the
        /// dictionary's Add throw.
        /// </summary>
        protected virtual bool InitializeCollection()
        {
            if (base.Count == 0)
            {
                this.GetMembers();
                return true;
            }
            return false;
        }

        private void GetMembers()
        {
            // Any failure, including two rows with the same stamp version, reaches the caller and
            // leaves the rows added before it in place.
            try
            {
                DataTable table = this.m_Root.Data.SelectHistoryIDs(this.m_Parent.ObjectType(), this.m_Parent.Identification().ToString().ToUpper());
                foreach (DataRow row in table.Rows)
                {
                    AleaRoleAuthorizationObjectHistory obj2 = this.CreateMember(row);
                    // The factory may return null, and such rows are skipped.
                    if (obj2 != null)
                    {
                        this.AddMemberToCollection(obj2);
                    }
                }
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        internal void AddMemberToCollection(AleaRoleAuthorizationObjectHistory Obj)
        {
            this.m_diction.Add(Obj.StampVersion, Obj);
        }

        public AleaRoleAuthorizationObjectHistory this[int index]
        {
            get
            {
                // Position follows the hashtable's enumeration order, not load order or version
                // order, and each call scans from the start. A negative or too-large index returns
                // null: for example, index 3 on two entries walks both and ends with null.
                int num = -1;
                AleaRoleAuthorizationObjectHistory current = null;
                AleaRoleAuthorizationObjectHistoriesEnumerator bEnumerator = this.GetEnumerator();
                while (bEnumerator.MoveNext())
                {
                    num++;
                    current = bEnumerator.Current;
                    if (num == index)
                    {
                        return current;
                    }
                }
                return null;
            }
        }

        private AleaRoleAuthorizationObjectHistoriesEnumerator GetEnumerator()
        {
            return new AleaRoleAuthorizationObjectHistoriesEnumerator(base.GetEnumerator());
        }

        public AleaRoleAuthorizationObjectHistory this[DateTime Index]
        {
            get
            {
                return this.TimeStamp(Index);
            }
        }

        /// <summary>
        /// Matches only on an exact DateTime.Equals, so the tick counts must agree; the first match
        /// found wins.
        /// </summary>
        private AleaRoleAuthorizationObjectHistory TimeStamp(DateTime TimeStamp)
        {
            AleaRoleAuthorizationObjectHistory current = null;
            AleaRoleAuthorizationObjectHistoriesEnumerator bEnumerator = this.GetEnumerator();
            while (bEnumerator.MoveNext())
            {
                current = bEnumerator.Current;
                if ((current != null) && current.StampTime.Equals(TimeStamp))
                {
                    return current;
                }
            }
            return null;
        }

        /// <summary>
        /// Scans linearly even though versions are the keys, and reads StampVersion without a null
        /// check; values added through AddMemberToCollection cannot be null, because adding reads
        /// Obj.StampVersion first.
        /// </summary>
        public AleaRoleAuthorizationObjectHistory GetHistoryByVersion(int Version)
        {
            AleaRoleAuthorizationObjectHistory current = null;
            AleaRoleAuthorizationObjectHistoriesEnumerator bEnumerator = this.GetEnumerator();
            while (bEnumerator.MoveNext())
            {
                current = bEnumerator.Current;
                if (current.StampVersion == Version)
                {
                    return current;
                }
            }
            return null;
        }

        protected internal AleaRoleAuthorizationObjectHistory CreateMember(DataRow dr)
        {
            AleaRoleAuthorizationObjectHistory obj2 = this.m_Root.Factory.CreateAleaRoleAuthorizationObjectHistory(this.m_Root, this.m_Parent);
            if (obj2 != null)
            {
                obj2.RefreshStamp(dr);
            }
            return obj2;
        }

        public class AleaRoleAuthorizationObjectHistoriesEnumerator
        {
            private IEnumerator baseEnumerator;

            public AleaRoleAuthorizationObjectHistoriesEnumerator(IEnumerator baseEnum)
            {
                this.baseEnumerator = baseEnum;
            }

            public bool MoveNext()
            {
                return this.baseEnumerator.MoveNext();
            }

            public AleaRoleAuthorizationObjectHistory Current
            {
                get
                {
                    object current = this.baseEnumerator.Current;
                    // Each base item is a DictionaryEntry; the cast fails if a value of another
                    // type was stored, and reading before MoveNext or past the end throws from the
                    // base enumerator.
                    return (AleaRoleAuthorizationObjectHistory) ((DictionaryEntry) current).Value;
                }
            }

            public void Reset()
            {
                this.baseEnumerator.Reset();
            }
        }
    }
}
