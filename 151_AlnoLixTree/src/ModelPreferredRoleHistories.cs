using System;
using System.Collections;
using System.Data;

namespace AlnoLix.Tree
{
    /// <summary>
    /// Collection for ModelPreferredRoleHistorys
    /// Do not initialize, they are already done!
    /// </summary>
    public class ModelPreferredRoleHistories : DictionaryBase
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
        internal ModelPreferredRoleHistories()
        {
            // The collection points at itself through IDictionary, so Add and Contains run
            // DictionaryBase's OnValidate and OnInsert hooks.
            this.m_diction = this;
        }

        /// <summary>
        /// Determines whether a member with the specified key exists in the collection
        /// </summary>
        /// <param name="key">Any Value</param>
        /// <returns>True if the Member exists</returns>
        public new bool Contains(long key)
        {
            // The key must match the stored StampVersion in both boxed type and value for the
            // Hashtable lookup to succeed.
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
            // Root is always replaced, but a null Parent keeps the earlier parent. The first Init
            // needs a non-null Parent, or GetMembers fails on m_Parent.
            this.m_Root = root;
            if (Parent != null)
                this.m_Parent = Parent;
            this.InitializeCollection();
        }

        /// <summary>
        /// Initialize members for collection if empty
        /// </summary>
        protected virtual bool InitializeCollection()
        {
            // Members load only while the collection is empty, so repeated Init calls never
            // reload. Clear removes nothing, so the loaded state persists.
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
                // The parent's identification is upper-cased before the lookup. If no rows are
                // found, the collection stays empty.
                DataTable dt = this.m_Root.Data.SelectHistoryIDs(this.m_Parent.ObjectType(), this.m_Parent.Identification().ToString().ToUpper());
                ModelPreferredRoleHistory child;
                foreach (DataRow dr in dt.Rows)
                {
                    // A null factory result is skipped, so Count can be lower than the row count.
                    child = this.CreateMember(dr);
                    if (child != null)
                        this.AddMemberToCollection(child);
                }
            }
            catch (Exception ex)
            {
                // The failure is passed to the caller. Members added before it remain, so a later
                // Init sees a non-empty collection and skips loading.
                throw ex;
            }
        }

        #endregion Getting Members out of DataBase

        /// <summary>
        /// Add member only via internal access
        /// </summary>
        /// <param name="Obj"></param>
        internal void AddMemberToCollection(ModelPreferredRoleHistory Obj)
        {
            // The version is the key, so a duplicate version makes Hashtable.Add throw
            // ArgumentException and stops the load at that row.
            this.m_diction.Add(Obj.StampVersion, Obj);
        }

        #region Access and Index
        /// <summary>
        /// Index Access - not effective!
        /// </summary>
        public ModelPreferredRoleHistory this[int index]
        {
            // Position follows the Hashtable's enumeration order, not version order. Each call
            // rescans from the start, so reading all n positions costs n*(n+1)/2 steps, for
            // example 55 steps for 10 members.
            get
            {
                // Starting at -1 makes the first member position 0. An index that is negative or
                // Count or more returns null.
                int i = -1;
                ModelPreferredRoleHistory stockChild = null;
                ModelPreferredRoleHistoriesEnumerator enumerator = this.GetEnumerator();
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
        private ModelPreferredRoleHistoriesEnumerator GetEnumerator()
        {
            // This wraps a new base enumerator each call, so changing the collection during a walk
            // makes MoveNext throw InvalidOperationException.
            return new ModelPreferredRoleHistoriesEnumerator(base.GetEnumerator());
        }

        /// <summary>
        /// Index Access
        /// </summary>
        public ModelPreferredRoleHistory this[DateTime Index]
        {
            get
            {
                // This is an exact match on the stamp time. It returns the first match in
                // enumeration order, or null if none matches.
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
        private ModelPreferredRoleHistory TimeStamp(DateTime TimeStamp)
        {
            ModelPreferredRoleHistory member = null;
            ModelPreferredRoleHistoriesEnumerator enumerator = this.GetEnumerator();
            while (enumerator.MoveNext())
            {
                member = enumerator.Current;
                if (member != null)
                {
                    // DateTime.Equals compares ticks and ignores Kind, so one tick of difference
                    // means no match.
                    if (member.StampTime.Equals(TimeStamp))
                    {
                        return member;
                    }
                }
            }
            return null;
        }

        public ModelPreferredRoleHistory GetHistoryByVersion(int Version)
        {
            ModelPreferredRoleHistory vHistory = null;
            ModelPreferredRoleHistoriesEnumerator enumerator = this.GetEnumerator();
            while (enumerator.MoveNext())
            {
                vHistory = enumerator.Current;
                // This is a linear scan over all members, and it returns null when the version is
                // absent.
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
        protected internal ModelPreferredRoleHistory CreateMember(DataRow dr)
        {
            // The factory creates the history for this root and parent. Only the stamp is taken
            // from the row, and the remaining values load later on first access.
            ModelPreferredRoleHistory newMember = m_Root.Factory.CreateModelPreferredRoleHistory(m_Root, m_Parent);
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
        public class ModelPreferredRoleHistoriesEnumerator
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
            public ModelPreferredRoleHistory Current
            {
                get
                {
                    object current = this.baseEnumerator.Current;
                    // Each base item is a DictionaryEntry. Its Value is the history and its Key is
                    // the version.
                    return (ModelPreferredRoleHistory)((DictionaryEntry)current).Value;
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
            public ModelPreferredRoleHistoriesEnumerator(IEnumerator baseEnum)
            {
                // The enumerator reads the collection's live Hashtable rather than a copy of it.
                this.baseEnumerator = baseEnum;
            }
        }
        #endregion
    }
}
