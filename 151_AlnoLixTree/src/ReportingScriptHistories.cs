/*
 * Collects the history versions of one parent object in a DictionaryBase hashtable keyed by
 * StampVersion. Init stores the root and parent, and then, if nothing is loaded yet, GetMembers
 * reads the parent's history rows from the root's data layer and wraps each one through the
 * factory. Lookups by position, by exact StampTime and by version all walk a typed enumerator over
 * the entries and return null when nothing matches.
 */
using System;
using System.Collections;
using AlnoLix.LogAPI;
using AlnoLix.Tools;
using AlnoLix.Tree;

namespace AlnoLix.Tree
{
    public class ReportingScriptHistories : DictionaryBase
    {
        private IDictionary m_diction;
        private Root m_Root;
        private DataObjectBase m_Parent;

        // Constructor
        internal ReportingScriptHistories()
            : base()
        {
            // Add and Contains are explicit IDictionary members of DictionaryBase, hence this
            // typed self reference.
            this.m_diction = this;
        }

        public Boolean Contains(long key)
        {
            return this.m_diction.Contains(key);
        }

        /// <summary>
        /// The new modifier hides the base Clear only for calls made on this type, which leave the
        /// items in place. Calls through a DictionaryBase or IDictionary reference still empty it.
        /// </summary>
        public new void Clear()
        {
            // Overrider Clear Function
        }

        /// <summary>
        /// A null Parent does not replace a parent stored by an earlier Init.
        /// </summary>
        public void Init(Root root, DataObjectBase Parent)
        {
            this.m_Root = root;
            if (Parent != null)
                this.m_Parent = Parent;
            this.InitializeCollection();
        }

        protected virtual Boolean InitializeCollection()
        {
            // Only an empty collection with a parent is loaded, so calling Init again adds nothing.
            if (this.Count == 0 && this.m_Parent != null)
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
				// Needs a parent; InitializeCollection calls this only when one was given.
				System.Data.DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());
                foreach (System.Data.DataRow dr in dt.Rows)
                {
                    ReportingScriptHistory item = CreateMember(dr);
                    if (item != null)
                        AddMemberToCollection(item);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        internal void AddMemberToCollection(ReportingScriptHistory Obj)
        {
            // A repeated StampVersion makes the hashtable's Add throw ArgumentException.
            this.m_diction.Add(Obj.StampVersion, Obj);
        }

        // Get values of collection by Index of collection items
        public ReportingScriptHistory this[int index]
        {
            // Returns the item at that step of the enumeration, which follows hashtable order
            // rather than load order; any index outside 0 to Count-1 yields null.
            get
            {
                int i = -1;
                ReportingScriptHistory CollectionItem = null;

                ReportingScriptHistoriesEnumerator vEnum = this.GetEnumerator();
                while (vEnum.MoveNext())
                {
                    i++;
                    CollectionItem = vEnum.Current;
                    if (i == index)
                        return CollectionItem;
                }

                return null;
            }
        }

        // Get Enumerator
        private ReportingScriptHistoriesEnumerator GetEnumerator()
        {
            return new ReportingScriptHistoriesEnumerator(base.GetEnumerator());
        }

        // Get by Stamptime
        public ReportingScriptHistory this[DateTime Index]
        {
            get
            {
                return this.TimeStamp(Index);
            }
        }

        // Get By Timestamp
        private ReportingScriptHistory TimeStamp(DateTime TimeStamp)
        {
            // Compares with DateTime.Equals, so only the same tick count matches, and the Kind of
            // the two values plays no part.
            ReportingScriptHistory CollectionItem = null;

            ReportingScriptHistoriesEnumerator vEnum = this.GetEnumerator();
            while (vEnum.MoveNext())
            {
                CollectionItem = vEnum.Current;

                if (CollectionItem != null)
                {
                    if (CollectionItem.StampTime.Equals(TimeStamp))
                        return CollectionItem;
                }
            }

            return null;
        }
        /// <summary>
        /// Exposes MoveNext, Current and Reset of the wrapped hashtable enumerator, with Current
        /// unwrapped from its DictionaryEntry to the stored history item.
        /// </summary>
        public class ReportingScriptHistoriesEnumerator
        {
            private IEnumerator baseEnumerator;

            // Constructor
            public ReportingScriptHistoriesEnumerator(IEnumerator baseEnum)
            {
                this.baseEnumerator = baseEnum;
            }

            // Next
            public bool MoveNext()
            {
                return this.baseEnumerator.MoveNext();
            }

            // CurrentItem
            public ReportingScriptHistory Current
            {
                get
                {
                    object o = this.baseEnumerator.Current;
                    return (ReportingScriptHistory)((DictionaryEntry)o).Value;
                }
            }

            // Reset
            public void Reset()
            {
                this.baseEnumerator.Reset();
            }


        }
        /// <summary>
        /// Linear search on StampVersion; null when no item carries that version.
        /// </summary>
        public ReportingScriptHistory GetHistoryByVersion(int Version)
        {
            ReportingScriptHistory CollectionItem = null;

            ReportingScriptHistoriesEnumerator vEnum = this.GetEnumerator();
            while (vEnum.MoveNext())
            {
                CollectionItem = vEnum.Current;
                if (CollectionItem.StampVersion == Version)
                    return CollectionItem;
            }
            return null;
        }

        /// <summary>
        /// Creates the history object for the stored root and parent, and if the factory gives one,
        /// loads its stamp from the row.
        /// </summary>
        protected internal ReportingScriptHistory CreateMember(System.Data.DataRow dr)
        {
            ReportingScriptHistory item = this.m_Root.Factory.CreateReportingScriptHistory(this.m_Root, this.m_Parent);
            if (item != null)
                item.RefreshStamp(dr);
            return item;
        }

    }
}
