/*
 * Gathers the saved history entries of a single parent object into a dictionary whose key is the
 * entry's StampVersion. The collection fills itself once, during Init, and only while it is empty.
 * For that it asks the root's data layer for the rows matching the parent's type and upper-cased
 * identification. It then creates one history object per row through the root's factory and stores
 * every non-null result. Reads by position, stamp time or version walk the stored values one by
 * one.
 */
namespace AlnoLix.Tree
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;

    public class ReportingFolderRolePermissionHistories : DictionaryBase
    {
        /// <summary>
        /// Set to this instance, so every add and lookup uses DictionaryBase's own IDictionary
        /// implementation backed by a Hashtable.
        /// </summary>
        private IDictionary m_diction;
        private Root m_Root;
        private DataObjectBase m_Parent;

        internal ReportingFolderRolePermissionHistories()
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

        /// <summary>
        /// When Parent is null the previously stored parent stays in effect for the query.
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
        /// An existing entry blocks the load; true means rows were just read, false means the
        /// collection was already filled.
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
            try
            {
                // Each returned row describes one stored history entry and is passed to
                // CreateMember.
                DataTable tableHistories = this.m_Root.Data.SelectHistoryIDs(this.m_Parent.ObjectType(), this.m_Parent.Identification().ToString().ToUpper());
                foreach (DataRow dr in tableHistories.Rows)
                {
                    ReportingFolderRolePermissionHistory Obj = this.CreateMember(dr);
                    if (Obj != null)
                    {
                        this.AddMemberToCollection(Obj);
                    }
                }
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        /// <summary>
        /// The Hashtable refuses a repeated StampVersion with ArgumentException, which ends the
        /// load at that row.
        /// </summary>
        internal void AddMemberToCollection(ReportingFolderRolePermissionHistory Obj)
        {
            this.m_diction.Add(Obj.StampVersion, Obj);
        }

        /// <summary>
        /// Returns the value at a zero-based position in Hashtable enumeration order, which need
        /// not follow insertion or version order. With three entries, index 2 returns the last one
        /// met, and index 3 or -1 returns null.
        /// </summary>
        public ReportingFolderRolePermissionHistory this[int index]
        {
            get
            {
                int num = -1;
                ReportingFolderRolePermissionHistory retVal = null;
                foreach ( ReportingFolderRolePermissionHistory tempLoopVar_retVal in m_diction.Values )
                {
                    retVal = tempLoopVar_retVal;
                    num++;
                    if (num == index)
                    {
                        return retVal;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Private, so foreach does not bind to it; the loops in this class walk m_diction.Values
        /// to receive history objects instead of DictionaryEntry values.
        /// </summary>
        private ReportingFolderRolePermissionHistoriesEnumerator GetEnumerator()
        {
            return new ReportingFolderRolePermissionHistoriesEnumerator(base.GetEnumerator());
        }

        public ReportingFolderRolePermissionHistory this[DateTime Index]
        {
            get
            {
                return this.TimeStamp(Index);
            }
        }

        /// <summary>
        /// Matches only a DateTime with identical ticks and returns the first such entry found;
        /// null if there is none.
        /// </summary>
        private ReportingFolderRolePermissionHistory TimeStamp(DateTime TimeStamp)
        {
            ReportingFolderRolePermissionHistory retVal = null;
            foreach ( ReportingFolderRolePermissionHistory tempLoopVar_retVal in m_diction.Values )
            {
                retVal = tempLoopVar_retVal;
                if (retVal != null)
                {
                    if (retVal.StampTime.Equals(TimeStamp))
                    {
                        return retVal;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Walks the values and returns the first whose StampVersion equals Version; null when none
        /// matches.
        /// </summary>
        public ReportingFolderRolePermissionHistory GetHistoryByVersion(int Version)
        {
            ReportingFolderRolePermissionHistory retVal = null;
            foreach ( ReportingFolderRolePermissionHistory tempLoopVar_retVal in m_diction.Values )
            {
                retVal = tempLoopVar_retVal;
                if (retVal.StampVersion == Version)
                {
                    return retVal;
                }
            }
            return null;
        }

        /// <summary>
        /// Builds the object from the root and parent first, then fills its stamp from the row; a
        /// null from the factory is passed back unchanged.
        /// </summary>
        protected internal ReportingFolderRolePermissionHistory CreateMember(DataRow dr)
        {
            ReportingFolderRolePermissionHistory histObj = this.m_Root.Factory.CreateReportingFolderRolePermissionHistory(this.m_Root, this.m_Parent);
            if (histObj != null)
            {
                histObj.RefreshStamp(dr);
            }
            return histObj;
        }

        /// <summary>
        /// Turns the base enumerator's DictionaryEntry items into typed history objects, while
        /// MoveNext and Reset simply forward.
        /// </summary>
        public class ReportingFolderRolePermissionHistoriesEnumerator
        {
            private IEnumerator baseEnumerator;

            public ReportingFolderRolePermissionHistoriesEnumerator(IEnumerator baseEnum)
            {
                this.baseEnumerator = baseEnum;
            }

            public bool MoveNext()
            {
                return this.baseEnumerator.MoveNext();
            }

            public ReportingFolderRolePermissionHistory Current
            {
                get
                {
                    // Before the first MoveNext or after the last item, the base enumerator's
                    // Current throws InvalidOperationException.
                    object entry = this.baseEnumerator.Current;
                    return (ReportingFolderRolePermissionHistory)((DictionaryEntry)entry).Value;
                }
            }

            public void Reset()
            {
                this.baseEnumerator.Reset();
            }
        }
    }
}
