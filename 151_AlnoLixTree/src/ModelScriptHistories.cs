using System;
using System.Collections;
using System.Data;

namespace AlnoLix.Tree
{
    /// <summary>
    /// Collection for ModelScriptHistorys
    /// Do not initialize, they are already done!
    /// </summary>
    public class ModelScriptHistories : DictionaryBase
    {
        #region Declarations
        /// <summary>
        /// The Collection
        /// </summary>
        private IDictionary m_diction;

        /// <summary>
        /// Keep Track of Root
        /// </summary>
        private Root m_Root;

        /// <summary>
        /// Keep Track of Parent
        /// </summary>
        private DataObjectBase m_Parent;
        #endregion Declarations

        /// <summary>
        /// Internal constructor
        /// </summary>
        internal ModelScriptHistories()
        {
            // The collection points at itself through IDictionary, so Add and Contains go through
            // DictionaryBase's IDictionary implementation, which runs its OnValidate and OnInsert
            // hooks, instead of the protected InnerHashtable.
            this.m_diction = this;
        }

        /// <summary>
        /// Determines whether a member with the specified key exists in the collection
        /// </summary>
        /// <param name="key">Any Value</param>
        /// <returns>True if the Member exists</returns>
        public new bool Contains(long key)
        {
            // Keys are StampVersion values boxed as objects, and the lookup uses the inner
            // Hashtable's key equality, so the key passed here must match the stored key's boxed
            // type and value.
            return this.m_diction.Contains(key);
        }

        /// <summary>
        /// Hides the base Clear; the members of the collection are kept
        /// </summary>
        public new void Clear()
        {
        }

        #region Initialization - Do NOT initialize via Constructor
        //Initialize all collections - not via constructor - this ensures that child nodes are initialized after their parents

        /// <summary>
        /// Init and Get a collection
        /// </summary>
        /// <param name="root">Root of the tree</param>
        /// <param name="Parent">Any AlnoLix.Tree.DataObjectBase derived object that is the sender of the date</param>
        public void Init(Root root, DataObjectBase Parent)
        {
            // Root is always replaced, but a null Parent keeps the parent from an earlier Init.
            // The first Init therefore needs a non-null Parent, or GetMembers fails when it reads
            // m_Parent.
            this.m_Root = root;
            if (Parent != null)
                this.m_Parent = Parent;
            // Loading runs here, not in the constructor, so the parent node is fully set up before
            // its histories are read.
            this.InitializeCollection();
        }

        /// <summary>
        /// Initialize members for collection if empty
        /// </summary>
        protected virtual bool InitializeCollection()
        {
            // Members load only while the collection is empty, so a second Init never reloads or
            // duplicates rows. Clear keeps every member, so a loaded collection stays loaded.
            if (this.Count == 0)
            {
                this.GetMembers();
                return true;
            }
            return false;
        }

        #endregion Initialization - Do NOT initialize via Constructor

        #region Getting Members out of DataBase
        /// <summary>
        /// Create the members (Histories) of an Object
        /// </summary>
        private void GetMembers()
        {
            try
            {
                // The parent's identification is upper-cased before the lookup, so it is always
                // sent in one fixed case. If nothing matches, the table is empty and the
                // collection stays empty.
                DataTable dt = this.m_Root.Data.SelectHistoryIDs(this.m_Parent.ObjectType(), this.m_Parent.Identification().ToString().ToUpper());
                ModelScriptHistory child;
                foreach (DataRow dr in dt.Rows)
                {
                    // A null returned by the factory is skipped, so Count can be lower than the
                    // number of rows.
                    child = this.CreateMember(dr);
                    if (child != null)
                        this.AddMemberToCollection(child);
                }
            }
            catch (Exception ex)
            {
                // Any failure is passed to the caller. Rows added before the failure stay in the
                // collection, so the next Init sees a non-empty collection and does not retry.
                throw ex;
            }
        }

        #endregion Getting Members out of DataBase

        /// <summary>
        /// Add member only via internal access
        /// </summary>
        /// <param name="Obj"></param>
        internal void AddMemberToCollection(ModelScriptHistory Obj)
        {
            // StampVersion is the key, so two rows with the same version make Hashtable.Add throw
            // ArgumentException, and loading stops at that row.
            this.m_diction.Add(Obj.StampVersion, Obj);
        }

        #region Access and Index
        /// <summary>
        /// Index Access - not effective!
        /// </summary>
        public ModelScriptHistory this[int index]
        {
            // Position follows the Hashtable's enumeration order, not version or time order. Each
            // call walks from the start, so a loop over all positions costs n*(n+1)/2 steps, for
            // example 55 steps for 10 members.
            get
            {
                // Starting at -1 makes the first member position 0. A negative index or one of
                // Count or more returns null instead of throwing.
                int i = -1;
                ModelScriptHistory stockChild = null;
                ModelScriptHistoriesEnumerator enumerator = this.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    //increment object count in scope
                    i++;

                    stockChild = enumerator.Current;

                    //If your count is equal to the passed in index, return because you found it!
                    if (i == index)
                        return stockChild;
                }
                //returns null if can't find a match
                return null;
            }
        }

        /// <summary>
        /// The GetEnumerator method.
        /// </summary>
        private ModelScriptHistoriesEnumerator GetEnumerator()
        {
            // This wraps a fresh base enumerator on each call, so adding a member during a walk
            // makes the next MoveNext throw InvalidOperationException.
            return new ModelScriptHistoriesEnumerator(base.GetEnumerator());
        }

        /// <summary>
        /// Index Access
        /// </summary>
        public ModelScriptHistory this[DateTime Index]
        {
            get
            {
                // This is an exact match on the stamp time. Only the first match in enumeration
                // order is returned, and null is returned if there is none.
                return this.TimeStamp(Index);
            }
        }
        #endregion Access and Index

        #region Access
        /// <summary>
        /// Private function for Index Access
        /// </summary>
        /// <param name="TimeStamp"></param>
        /// <returns></returns>
        private ModelScriptHistory TimeStamp(DateTime TimeStamp)
        {
            ModelScriptHistory member = null;
            ModelScriptHistoriesEnumerator enumerator = this.GetEnumerator();
            while (enumerator.MoveNext())
            {
                member = enumerator.Current;
                if (member != null)
                {
                    // DateTime.Equals compares ticks only and ignores Kind. A UTC value and a
                    // local value with the same ticks match, while times that differ by one tick
                    // do not.
                    if (member.StampTime.Equals(TimeStamp))
                    {
                        return member;
                    }
                }
            }
            return null;
        }

        public ModelScriptHistory GetHistoryByVersion(int Version)
        {
            ModelScriptHistory vHistory = null;
            ModelScriptHistoriesEnumerator enumerator = this.GetEnumerator();
            while (enumerator.MoveNext())
            {
                vHistory = enumerator.Current;
                // This walks every member instead of looking up the key directly, so it costs
                // O(n). It returns null when no history has that version.
                if (vHistory.StampVersion == Version)
                {
                    return vHistory;
                }
            }
            return null;
        }

        #endregion Access

        #region Create Object and Add to collection
        /// <summary>
        /// Create a new member
        /// </summary>
        /// <param name="dr">DataRow for determination a unique identifier</param>
        /// <returns></returns>
        protected internal ModelScriptHistory CreateMember(DataRow dr)
        {
            // The factory builds the history for this root and parent. Only the stamp is read from
            // the row here, and the remaining values are loaded later by the history itself.
            ModelScriptHistory newMember = m_Root.Factory.CreateModelScriptHistory(m_Root, m_Parent);
            if (newMember != null)
            {
                newMember.RefreshStamp(dr);
            }
            return newMember;
        }
        #endregion Create Object and Add to collection

        #region Helperclasses

        /// <summary>
        /// <p>Implements the Enumerator for the Collection.</p>
        /// <p>This class sits in the Client and is called by client code
        /// to enumerate the members of the collection.</p>
        /// <p>MoveNext and Reset are implemented by wrapping calls to
        /// the same methods by System.Collections.Enumerator Method in the server object over
        /// which it is enumerating. Current is also implemented by using
        /// Enumerator.</p>
        /// </summary>
        public class ModelScriptHistoriesEnumerator
        {
            #region Enumerator Members
            /// <summary>
            /// Wrap System.Collections.IEnumerator.MoveNext
            /// </summary>
            public bool MoveNext()
            {
                return this.baseEnumerator.MoveNext();
            }

            /// <summary>
            /// Wrap System.Collections.IEnumerator.Current
            /// </summary>
            public ModelScriptHistory Current
            {
                get
                {
                    object current = this.baseEnumerator.Current;
                    // Each base item is a DictionaryEntry from the inner Hashtable. Its Value is
                    // the stored history, and its Key is the version.
                    return (ModelScriptHistory)((DictionaryEntry)current).Value;
                }
            }

            /// <summary>
            /// Wrap System.Collections.IEnumerator.Reset
            /// </summary>
            public void Reset()
            {
                this.baseEnumerator.Reset();
            }
            #endregion Enumerator Members

            private IEnumerator baseEnumerator;

            //implement by "wrapping"
            //the base enumerator (IEnumerator) of the base class is being "wrapped"
            /// <summary>
            /// constructor
            /// </summary>
            /// <param name="baseEnum"></param>
            public ModelScriptHistoriesEnumerator(IEnumerator baseEnum)
            {
                // The enumerator shares state with the collection's Hashtable rather than copying
                // it.
                this.baseEnumerator = baseEnum;
            }
        }
        #endregion
    }
}
