/*
 * Keeps ApplicationPlanningActivityLog objects in a GUID-keyed dictionary and offers lookup by key
 * or by position, typed enumeration, a view of trashed members and creation of new members. Loaded
 * rows become members through CreateMember, which gets the object from the root's factory and
 * refreshes it from the row. Add builds a new inserted member tied to the parent's ID. The key
 * indexer, GetEnumerator and RummageTrashcan call CheckTimeStamp and OnAccess before reading the
 * dictionary. The nested enumerator unwraps the base enumerator's DictionaryEntry items into typed
 * members.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Collections;
using System.ComponentModel;
using AlnoLix.Tree;
using AlnoLix.Tools.Log;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerLibrary;
using AlnoLix.Tools;


namespace AlnoLix.Tree
{
    public class ApplicationPlanningActivityLogs : DataCollectionBase
    {
        protected internal ApplicationPlanningActivityLogs(DataObjectBase Parent, bool ReadOnly): base(Parent, ReadOnly)
        {
        }
        
        public ApplicationPlanningActivityLog this[System.Guid key]
        {
            get
            {
                // A missing key gives null unless the root's IndexerThrowsException is set, in
                // which case MemberDoesNotExistOrIsNotAccessibleException is raised.
                this.CheckTimeStamp();
                this.OnAccess();
                Object obj = m_diction[key];
                if (obj == null && this.Root().IndexerThrowsException)
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);
                }
                return (ApplicationPlanningActivityLog)obj;
            }
        }

        public ApplicationPlanningActivityLog this[int Index]
        {
            get
            {
                // Positions are zero-based. Without an order list the members are enumerated and
                // the Index-th one is returned; a negative or too large Index gives null.
                int loop = -1;
                ApplicationPlanningActivityLog member = null;
                
                if (m_orderlist == null)
                {
                    #region pull all of the members and just iterate..
                    ApplicationPlanningActivityLogsEnumerator  enumerator = GetEnumerator();
                    while (enumerator.MoveNext())
                    {
                        loop++;
                        member = enumerator.Current;
                        if (loop == Index)
                        {
                            return member;
                        }
                    }
                    #endregion
                }
                else
                {
                    #region let the order list decide how to find by order

                    // When Index is past the order list, members that are in the dictionary but
                    // not in the list are added at the next positions, in dictionary order. For
                    // example, with 3 listed and 5 members, asking for Index 4 adds the two extra
                    // GUIDs at 3 and 4 and then returns the one at 4.
                    if (Index >= m_orderlist.Count)
                    {
                        foreach (System.Collections.DictionaryEntry dictionentry in m_diction)
                        {
                            DataObjectBase doo = (DataObjectBase)dictionentry.Value;
                            System.Guid Uid = doo.Identification();
                            if(!m_orderlist.ContainsValue(Uid))
                            {
                                m_orderlist.Add(m_orderlist.Count, doo.Identification());
                            }
                        }
                    }

                    if (Index < m_orderlist.Count)
                    {
                        System.Guid Uid = m_orderlist[Index];
                        // Goes through the key indexer, so the time stamp check, OnAccess and the
                        // IndexerThrowsException rule apply here too.
                        return this[Uid];
                    }

                    #endregion
                }
                return null;
            }
        }

        public ApplicationPlanningActivityLogsEnumerator GetEnumerator()
        {
            this.CheckTimeStamp();
            this.OnAccess();
            return new ApplicationPlanningActivityLogsEnumerator(base.GetEnumerator());
        }

        // recycle bin related stuffs
        public ApplicationPlanningActivityLogs RummageTrashcan()
        {
            // Builds a parentless, read-only collection flagged as trash that shares this root and
            // where clause, and copies every non-null entry of m_trashcan into it.
            this.CheckTimeStamp();
            this.OnAccess();
            ApplicationPlanningActivityLogs col = new ApplicationPlanningActivityLogs(null, true);
            col.m_isTrash = true;
            col.Root(this.Root());
            col.m_WhereClause = this.m_WhereClause;
            foreach (object entry in m_trashcan)
            {
                ApplicationPlanningActivityLog doo = (ApplicationPlanningActivityLog)((System.Collections.DictionaryEntry)entry).Value;
                if (doo != null)
                {
                    col.m_diction.Add(doo.Identification(), doo);
                }
            }

            // If the trash cache is empty, the trash collection is refreshed from storage and what
            // it finds is stored back into m_trashcan for later calls. Any failure is logged and
            // treated as no result.
            if (col.Count == 0)
            {
                try
                {
                    col.Refresh(true);
                    foreach (DataObjectBase doo in col)
                    {
                        m_trashcan[doo.Identification()] = doo;
                    }
                }
                catch(Exception exc)
                {
                    AlnoLix.Tools.Log.LOG.WriteError(exc);
                }
            }
            // An empty result comes back as null, never as an empty collection.
            if (col.Count == 0)
            {
                return null;
            }
            return col;
        }

        public override string ObjectType()
        {
            return "ApplicationPlanningActivityLog";
        }


        internal override string IdentificationColumn()
        {
            return "ID";
        }

        internal override bool IsSsoMember()
        {
            return false;
        }

        internal override bool MultipleParentType()
        {
            return true;
        }


        internal override bool CheckoutEnabled()
        {
            return false;
        }

        internal ApplicationPlanning Parent
        {
            get
            {
                // Casts without calling OnAccess. A parent of another type makes the cast throw
                // InvalidCastException.
                return (ApplicationPlanning)m_Parent;
            }
        }


        protected internal override DataObjectBase CreateMember(DataRow dr)
        {
            // The ID column's text is parsed with new Guid, so a value that is not GUID text
            // throws FormatException before any member is created.
            System.Guid id = new System.Guid(dr[this.IdentificationColumn()].ToString());

            #region Create ApplicationPlanningActivityLog Object and Call its init procedure
            ApplicationPlanningActivityLog res = this.Root().Factory.
                CreateApplicationPlanningActivityLog(id, this, this.IsReadOnly);
            if (res != null)
            {
                // Rows only refresh objects that are neither valid nor checked out. A member that
                // the factory hands back already loaded or checked out keeps its current state.
                if (!res.IsValid && !res.IsCheckedout)
                {
                    res.Refresh(dr);
                }
                // Status is always Normal for this collection. Exceptions from InitStatus or
                // PostInitialize are swallowed, and the member is still returned.
                try
                {
                    EObjectStatus status = EObjectStatus.Normal;
                    res.InitStatus(status, false);
                    res.PostInitialize();
                }
                catch (Exception)
                {
                }

            }
            #endregion Create ApplicationPlanningActivityLog Object
            return res;

        }
        
        public ApplicationPlanningActivityLog Add()
        {
            return this.Add(System.Guid.NewGuid());
        }

        /// <summary>
        /// Throws CollectionIsReadOnlyException on a read-only collection, which includes any
        /// collection returned by RummageTrashcan.
        /// </summary>
        public ApplicationPlanningActivityLog Add(System.Guid id)
        {
            this.OnAccess();
            ApplicationPlanningActivityLog obj = null;
            if (!IsReadOnly)
            {
                #region Create ApplicationPlanningActivityLog Object and Call its init procedure
                ApplicationPlanningActivityLog res = this.Root().Factory.CreateApplicationPlanningActivityLog(id, this, this.IsReadOnly);
                if (res != null)
                {

                    res.InitStatus(EObjectStatus.Inserted, true);
                        // Links the new log to the owning planning through the parent's ID, so
                        // this step needs a non-null parent.
                        res.IDApplicationPlanning = m_Parent.Identification();

                    res.PostInitialize();
                    this.AddMemberToCollection(res);
                    obj = res;
                }
                #endregion Create ApplicationPlanningActivityLog Object

            }
            else
            {
                throw new CollectionIsReadOnlyException(ObjectType());
            }
            return obj;
        }
        public class ApplicationPlanningActivityLogsEnumerator
        {
            private System.Collections.IEnumerator baseEnumerator;

            public ApplicationPlanningActivityLogsEnumerator(System.Collections.IEnumerator baseEnum)
            {
                baseEnumerator = baseEnum;
            }

            public bool MoveNext()
            {
                return baseEnumerator.MoveNext();
            }

            public ApplicationPlanningActivityLog Current
            {
                get
                {
                    object obj = baseEnumerator.Current;
                    // Each base item must be a DictionaryEntry whose Value is a member; any other
                    // item makes the casts throw.
                    return (ApplicationPlanningActivityLog) ((System.Collections.DictionaryEntry)obj).Value;
                }
            }


            public void Reset()
            {
                baseEnumerator.Reset();
            }


        }

    }
}
