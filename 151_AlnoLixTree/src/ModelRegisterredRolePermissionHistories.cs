/*
 * Keeps the history entries of one parent object, loaded once from the root's data layer and keyed
 * by each entry's StampVersion. Init stores the root and parent, then loads only if the collection
 * is empty. GetMembers queries the history rows for the parent, CreateMember builds each entry
 * through the root's factory and fills it from its row, and AddMemberToCollection stores it.
 * Lookups by position, timestamp or version all walk the same typed enumerator over the
 * dictionary's entries.
 */
using System;
using System.Data;

namespace AlnoLix.Tree
{
    public class ModelRegisterredRolePermissionHistories : System.Collections.DictionaryBase
    {
        private System.Collections.IDictionary m_diction;
        private Root m_Root;
        private DataObjectBase m_Parent;
        internal ModelRegisterredRolePermissionHistories()
            : base()
        {
            // Routes Contains and Add through the IDictionary interface of DictionaryBase, which
            // runs its validation and insert hooks.
            m_diction = this;
        }

        #region Properties

        public bool Contains(long key)
        {
            return m_diction.Contains(key);
        }

        public void Clear()
        {
        }
        #endregion
        public void Init(Root root, DataObjectBase Parent)
        {
            m_Root = root;
            // A null Parent leaves any earlier parent in place; the load below reads m_Parent, so
            // it must already be set by then.
            if (Parent != null)
            {
                m_Parent = Parent;
            }
            InitializeCollection();
        }

        /// <summary>
        /// Returns true only when it loaded rows, so calling Init again on a filled collection
        /// neither reloads nor duplicates entries.
        /// </summary>
        protected virtual bool InitializeCollection()
        {
            if (Count == 0)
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
                // Rows are selected by the parent's object type and by its identification as an
                // upper-case string.
                DataTable dtRoles = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());
                foreach (DataRow drRole in dtRoles.Rows)
                {
                    ModelRegisterredRolePermissionHistory oRole = CreateMember(drRole);
                    if (oRole != null)
                    {
                        AddMemberToCollection(oRole);
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        internal void AddMemberToCollection(ModelRegisterredRolePermissionHistory Obj)
        {
            // The version is the key, so two rows with the same StampVersion make the underlying
            // Add throw ArgumentException.
            m_diction.Add(Obj.StampVersion , Obj);
        }

        public class ModelRegisterredRolePermissionHistoriesEnumerator
        {
            private System.Collections.IEnumerator baseEnumerator;

            public ModelRegisterredRolePermissionHistoriesEnumerator(System.Collections.IEnumerator baseEnum)
            {
                baseEnumerator = baseEnum;
            }

            public bool MoveNext()
            {
                return (baseEnumerator.MoveNext());
            }

            public ModelRegisterredRolePermissionHistory Current
            {
                get
                {
                    object o = baseEnumerator.Current;
                    // Each base item is a DictionaryEntry; only its Value, the history object, is
                    // returned.
                    System.Collections.DictionaryEntry de = (System.Collections.DictionaryEntry)o;
                    return (ModelRegisterredRolePermissionHistory)de.Value;
                }
            }

            public void Reset()
            {
                baseEnumerator.Reset();
            }
        }

        /// <summary>
        /// Position follows the enumeration order of the backing hashtable, not the load order, and
        /// a negative or too large index returns null. Each call walks from the start, so index 2
        /// reads three entries.
        /// </summary>
        public ModelRegisterredRolePermissionHistory this[int index]
        {
            get
            {
                int i = -1;
                ModelRegisterredRolePermissionHistory objFounded = null;

                ModelRegisterredRolePermissionHistoriesEnumerator myEnumerator = this.GetEnumerator();
                while (myEnumerator.MoveNext())
                {
                    i += 1;
                    objFounded = myEnumerator.Current;
                    if (i == index)
                    {
                        return objFounded;
                    }
                }

                return null;
            }
        }
        private ModelRegisterredRolePermissionHistoriesEnumerator GetEnumerator()
        {
            return new ModelRegisterredRolePermissionHistoriesEnumerator(base.GetEnumerator());
        }
        public ModelRegisterredRolePermissionHistory this[System.DateTime Index]
        {
            get
            {
                return TimeStamp(Index);
            }
        }
        private ModelRegisterredRolePermissionHistory TimeStamp(System.DateTime TimeStamp)
        {
            ModelRegisterredRolePermissionHistory objFounded = null;
            ModelRegisterredRolePermissionHistoriesEnumerator myEnumerator = this.GetEnumerator();
            while (myEnumerator.MoveNext())
            {
                objFounded = myEnumerator.Current;
                if (objFounded != null)
                {
                    // Matches only an exact DateTime value; the first match in enumeration order
                    // wins.
                    if (objFounded.StampTime.Equals(TimeStamp))
                    {
                        return objFounded;
                    }
                }
            }
            return null;
        }

        public ModelRegisterredRolePermissionHistory GetHistoryByVersion(int Version)
        {
            ModelRegisterredRolePermissionHistory objFounded = null;
            ModelRegisterredRolePermissionHistoriesEnumerator myEnumerator = this.GetEnumerator();
            while (myEnumerator.MoveNext())
            {
                objFounded = myEnumerator.Current;
                if (objFounded.StampVersion == Version)
                {
                    return objFounded;
                }
            }
            return null;

        }


        protected internal ModelRegisterredRolePermissionHistory CreateMember(DataRow dr)
        {
            // The factory may return null, and GetMembers then skips that row.
            ModelRegisterredRolePermissionHistory objnew =
                m_Root.Factory.CreateModelRegisterredRolePermissionHistory(m_Root, m_Parent);
            if (objnew != null)
            {
                objnew.RefreshStamp(dr);
            }
            return objnew;
        }
    }
}
