/*
 * Collects the history entries of the parent object given to Init, keyed by StampVersion in the
 * Hashtable behind DictionaryBase. Init records the Root and parent, and then loads once while the
 * collection is empty. GetMembers queries Root.Data.SelectHistoryIDs with the parent's object type
 * and its upper-cased ID. CreateMember builds each entry through the Root factory and fills it
 * with RefreshStamp. Lookups by position, by stamp time and by version each walk the typed
 * enumerator from the first entry.
 */
using System;
using System.Data;
using AlnoLix.Tools;
using System.Collections;

namespace AlnoLix.Tree
{
    /// <summary>
    /// Represents the SsoManualUserRoleHistory in the DW.
    /// </summary>
    /// <remarks>
    /// History of SsoManualUserRole
    /// </remarks>
    public class SsoManualUserRoleHistories : System.Collections.DictionaryBase
    {
        internal SsoManualUserRoleHistories()
        {
            // m_diction refers to this same instance, so Contains and AddMemberToCollection reach
            // the base class's storage through its IDictionary interface.
            m_diction = this;
        }
        public bool Contains(long key)
        {
            return m_diction.Contains(key);
        }
        public void Clear()
        {
        }
        public void Init(Root root, DataObjectBase Parent)
        {
            m_Root = root;
            // Passing null keeps the parent stored by an earlier Init; with no parent stored at
            // all, the load below fails.
            if (Parent != null)
                m_Parent = Parent;

            InitializeCollection();
        }
        protected virtual bool InitializeCollection()
        {
            // A non-empty collection returns false without a query, so calling Init again neither
            // reloads nor duplicates entries.
            if (this.Count == 0)
            {
                GetMembers();
                return true;
            }
            return false;
        }
        private void GetMembers()
        {
            try
            {
                // If m_Parent was never set, this line throws NullReferenceException, and the
                // catch block below throws it again.
                DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());
                foreach (DataRow dr in dt.Rows)
                {
                    SsoManualUserRoleHistory t = CreateMember(dr);
                    // Entries for which the factory returned null are left out rather than added.
                    if (t != null)
                        AddMemberToCollection(t);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        internal void AddMemberToCollection(SsoManualUserRoleHistory Obj)
        {
            // A duplicate StampVersion makes Add throw ArgumentException, which ends the loading
            // loop in GetMembers.
            m_diction.Add(Obj.StampVersion, Obj);
        }
        public SsoManualUserRoleHistory this[int index]
        {
            get
            {
                // i starts at -1, so the first entry met is position 0. For example, index 2
                // returns the third entry in the Hashtable's enumeration order, which need not be
                // version order. Any index outside the range returns null.
                int i = -1;
                SsoManualUserRoleHistory obj = null;

                SsoManualUserRoleHistoriesEnumerator enume = this.GetEnumerator();
                while (enume.MoveNext() )
                {
                    i++;
                    obj = enume.Current;
                    if (i == index)
                        return obj;
                }
                return null;
            }
        }
        private SsoManualUserRoleHistoriesEnumerator GetEnumerator()
        {
            return new SsoManualUserRoleHistoriesEnumerator(base.GetEnumerator());
        }
        public class SsoManualUserRoleHistoriesEnumerator
        {
            #region Declarations
            private System.Collections.IEnumerator baseEnumerator;
            #endregion //Declarations

            #region Implementation
            public SsoManualUserRoleHistoriesEnumerator(System.Collections.IEnumerator baseEnum)
            {
                this.baseEnumerator = baseEnum;
            }

            public bool MoveNext()
            {
                return baseEnumerator.MoveNext();
            }

            public SsoManualUserRoleHistory Current
            {
                get
                {
                    object obj;
                    obj = baseEnumerator.Current;
                    // The cast expects the base enumerator to yield DictionaryEntry items, as
                    // DictionaryBase does, with the history object as Value.
                    return (SsoManualUserRoleHistory)(((System.Collections.DictionaryEntry)(obj)).Value);
                }
            }

            public void Reset()
            {
                baseEnumerator.Reset();
            }
            #endregion //Implementation
        }

        public SsoManualUserRoleHistory this[System.DateTime Index]
        {
            get
            {
                return TimeStamp(Index);
            }
        }

        private SsoManualUserRoleHistory TimeStamp(System.DateTime TimeStamp)
        {
            SsoManualUserRoleHistory obj;
            SsoManualUserRoleHistoriesEnumerator enume = this.GetEnumerator();
            while (enume.MoveNext() )
            {
                obj = enume.Current;
                if (obj != null)
                {
                    // The match is on exact ticks, and the first equal StampTime is returned. No
                    // match returns null.
                    if (obj.StampTime.Equals(TimeStamp))
                    {
                        return obj;
                    }
                }
            }
            return null;
        }

        public SsoManualUserRoleHistory GetHistoryByVersion(int Version)
        {
            SsoManualUserRoleHistory obj;
            SsoManualUserRoleHistoriesEnumerator enume = this.GetEnumerator();
            while (enume.MoveNext())
            {
                obj = enume.Current;
                // Entries are never null, because AddMemberToCollection reads StampVersion before
                // it adds an entry. The first entry with the same version is returned, or null if
                // none has it.
                if (obj.StampVersion == Version)
                {
                    return obj;
                }
            }
            return null;
        }

        protected internal SsoManualUserRoleHistory CreateMember(DataRow dr)
        {
            // RefreshStamp runs only on a non-null object from the factory.
            SsoManualUserRoleHistory anSsoManualUserRole = m_Root.Factory.CreateSsoManualUserRoleHistory(m_Root, m_Parent);

            if (anSsoManualUserRole != null)
                anSsoManualUserRole.RefreshStamp(dr);
            return anSsoManualUserRole;
        }

        #region Declarations
        private System.Collections.IDictionary m_diction;
        Root m_Root;
        DataObjectBase m_Parent;
        #endregion //Declarations
    }
}
