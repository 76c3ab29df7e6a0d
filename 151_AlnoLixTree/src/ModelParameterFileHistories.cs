using System;
using System.Collections;
using System.Data;

namespace AlnoLix.Tree
{
    /// <summary>
    /// Collection for ModelParameterFileHistorys
    /// Do not initialize, they are already done!
    /// </summary>
    public class ModelParameterFileHistories : DictionaryBase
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
        internal ModelParameterFileHistories()
        {
            // The collection points at itself through IDictionary, so Add and Contains go through
            // DictionaryBase and run its OnValidate and OnInsert hooks.
            this.m_diction = this;
        }

        /// <summary>
        /// Determines whether a member with the specified key exists in the collection
        /// </summary>
        /// <param name="key">Any Value</param>
        /// <returns>True if the Member exists</returns>
        public new bool Contains(long key)
        {
            // The lookup succeeds only when the key equals the stored boxed StampVersion in both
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
            // Root is always replaced, while a null Parent keeps the earlier parent. Before the
            // first load a non-null Parent is required, or m_Parent fails in GetMembers.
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
            // Loading happens only when the collection is empty, so a second Init is a no-op.
            // Clear removes nothing, so members are never reloaded.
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
                // The parent's identification is upper-cased for the lookup. An empty result
                // leaves the collection empty.
                DataTable dt = this.m_Root.Data.SelectHistoryIDs(this.m_Parent.ObjectType(), this.m_Parent.Identification().ToString().ToUpper());
                ModelParameterFileHistory child;
                foreach (DataRow dr in dt.Rows)
                {
                    // Null members from the factory are skipped, so Count can be less than the
                    // number of rows.
                    child = this.CreateMember(dr);
                    if (child != null)
                        this.AddMemberToCollection(child);
                }
            }
            catch (Exception ex)
            {
                // The failure reaches the caller. Rows added before it stay, so a later Init does
                // not retry the load.
                throw ex;
            }
        }

        #endregion Getting Members out of DataBase

        /// <summary>
        /// Add member only via internal access
        /// </summary>
        /// <param name="Obj"></param>
        internal void AddMemberToCollection(ModelParameterFileHistory Obj)
        {
            // The version is the key, so a repeated version makes Hashtable.Add throw
            // ArgumentException at that row.
            this.m_diction.Add(Obj.StampVersion, Obj);
        }

        #region Access and Index
        /// <summary>
        /// Index Access - not effective!
        /// </summary>
        public ModelParameterFileHistory this[int index]
        {
            // Position follows the Hashtable's enumeration order, not version order. Every call
            // restarts the walk, so reading all n positions costs n*(n+1)/2 steps, for example 55
            // steps for 10 members.
            get
            {
                // Starting at -1 gives the first member position 0. A negative index or one of
                // Count or more returns null.
                int i = -1;
                ModelParameterFileHistory stockChild = null;
                ModelParameterFileHistoriesEnumerator enumerator = this.GetEnumerator();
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
        private ModelParameterFileHistoriesEnumerator GetEnumerator()
        {
            // A fresh wrapper is made on each call. Adding a member during a walk makes the next
            // MoveNext throw InvalidOperationException.
            return new ModelParameterFileHistoriesEnumerator(base.GetEnumerator());
        }

        /// <summary>
        /// Index Access
        /// </summary>
        public ModelParameterFileHistory this[DateTime Index]
        {
            get
            {
                // This is an exact stamp-time match that returns the first hit in enumeration
                // order, or null if there is none.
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
        private ModelParameterFileHistory TimeStamp(DateTime TimeStamp)
        {
            ModelParameterFileHistory member = null;
            ModelParameterFileHistoriesEnumerator enumerator = this.GetEnumerator();
            while (enumerator.MoveNext())
            {
                member = enumerator.Current;
                if (member != null)
                {
                    // DateTime.Equals compares ticks only and ignores Kind, so a one-tick
                    // difference is a miss.
                    if (member.StampTime.Equals(TimeStamp))
                    {
                        return member;
                    }
                }
            }
            return null;
        }

        public ModelParameterFileHistory GetHistoryByVersion(int Version)
        {
            ModelParameterFileHistory vHistory = null;
            ModelParameterFileHistoriesEnumerator enumerator = this.GetEnumerator();
            while (enumerator.MoveNext())
            {
                vHistory = enumerator.Current;
                // This scans every member rather than using the key, and it returns null if the
                // version is absent.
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
        protected internal ModelParameterFileHistory CreateMember(DataRow dr)
        {
            // The factory builds the history for this root and parent. The row supplies only the
            // stamp, and the other values load on first access.
            ModelParameterFileHistory newMember = m_Root.Factory.CreateModelParameterFileHistory(m_Root, m_Parent);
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
        public class ModelParameterFileHistoriesEnumerator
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
            public ModelParameterFileHistory Current
            {
                get
                {
                    object current = this.baseEnumerator.Current;
                    // Each base item is a DictionaryEntry whose Value is the history and whose Key
                    // is the version.
                    return (ModelParameterFileHistory)((DictionaryEntry)current).Value;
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
            public ModelParameterFileHistoriesEnumerator(IEnumerator baseEnum)
            {
                // The enumerator walks the collection's live Hashtable rather than a copy.
                this.baseEnumerator = baseEnum;
            }
        }
        #endregion
    }
}
