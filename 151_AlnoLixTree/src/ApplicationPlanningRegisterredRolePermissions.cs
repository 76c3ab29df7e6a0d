/*
 * Keeps ApplicationPlanningRegisterredRolePermission objects in a GUID-keyed dictionary and offers
 * lookup by key or by position, typed enumeration, a trash view and creation of members.
 * CreateMember turns a loaded row into a member through the root's factory and sets its status
 * from the row's StampStatus column. Add creates a new inserted member and links it to the parent
 * when the parent is an ApplicationPlanningRolePermission. The key indexer, GetEnumerator and
 * RummageTrashcan run CheckTimeStamp and OnAccess before reading the dictionary. The nested
 * enumerator turns the base enumerator's DictionaryEntry items into typed members.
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
    public class ApplicationPlanningRegisterredRolePermissions : DataCollectionBase
    {
        protected internal ApplicationPlanningRegisterredRolePermissions(DataObjectBase Parent, bool ReadOnly): base(Parent, ReadOnly)
        {
        }
        
        public ApplicationPlanningRegisterredRolePermission this[System.Guid key]
        {
            get
            {
                this.CheckTimeStamp();
                this.OnAccess();
                // A key that is not in the dictionary yields null. When the root's
                // IndexerThrowsException is on, it raises
                // MemberDoesNotExistOrIsNotAccessibleException instead.
                Object obj = m_diction[key];
                if (obj == null && this.Root().IndexerThrowsException)
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);
                }
                return (ApplicationPlanningRegisterredRolePermission)obj;
            }
        }

        public ApplicationPlanningRegisterredRolePermission this[int Index]
        {
            get
            {
                int loop = -1;
                ApplicationPlanningRegisterredRolePermission member = null;
                
                // With no order list, positions follow enumeration order and count from zero. An
                // Index below zero, or at or past the count, falls through to null.
                if (m_orderlist == null)
                {
                    #region pull all of the members and just iterate..
                    ApplicationPlanningRegisterredRolePermissionsEnumerator  enumerator = GetEnumerator();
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

                    // An order list shorter than the requested Index is first topped up with any
                    // dictionary members it lacks, each at the next free position. For example,
                    // with 2 of 4 members listed and Index 3, two GUIDs are added at 2 and 3, and
                    // then position 3 is read.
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
                        // Resolves through the key indexer, so the time stamp check and the
                        // throwing rule apply here as well.
                        return this[Uid];
                    }

                    #endregion
                }
                return null;
            }
        }

        public ApplicationPlanningRegisterredRolePermissionsEnumerator GetEnumerator()
        {
            this.CheckTimeStamp();
            this.OnAccess();
            return new ApplicationPlanningRegisterredRolePermissionsEnumerator(base.GetEnumerator());
        }

        // recycle bin related stuffs
        public ApplicationPlanningRegisterredRolePermissions RummageTrashcan()
        {
            // The result is a new read-only collection with no parent, marked as trash and given
            // this root and where clause. It is filled with each non-null member held in
            // m_trashcan.
            this.CheckTimeStamp();
            this.OnAccess();
            ApplicationPlanningRegisterredRolePermissions col = new ApplicationPlanningRegisterredRolePermissions(null, true);
            col.m_isTrash = true;
            col.Root(this.Root());
            col.m_WhereClause = this.m_WhereClause;
            foreach (object entry in m_trashcan)
            {
                ApplicationPlanningRegisterredRolePermission doo = (ApplicationPlanningRegisterredRolePermission)((System.Collections.DictionaryEntry)entry).Value;
                if (doo != null)
                {
                    col.m_diction.Add(doo.Identification(), doo);
                }
            }

            // If nothing is cached, the collection is refreshed from storage. Members found there
            // are remembered in m_trashcan, and an error is written to the log rather than thrown.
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
            // Callers get null instead of an empty collection.
            if (col.Count == 0)
            {
                return null;
            }
            return col;
        }

        public override string ObjectType()
        {
            // This type name differs from the class name, and it is the name that exceptions
            // raised by this collection report.
            return "RegisterredModelRolePermission";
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
            // Checkout is enabled for this collection, whereas the activity log collection returns
            // false.
            return true;
        }

        protected internal override DataObjectBase CreateMember(DataRow dr)
        {
            // new Guid parses the ID column's text and throws FormatException for anything that is
            // not GUID text, before the factory is called.
            System.Guid id = new System.Guid(dr[this.IdentificationColumn()].ToString());

            #region Create ApplicationPlanningRegisterredRolePermission Object and Call its init procedure
            ApplicationPlanningRegisterredRolePermission res = this.Root().Factory.
                CreateApplicationPlanningRegisterredRolePermission(id, this, this.IsReadOnly);
            if (res != null)
            {
                // An object that is already valid or checked out is not refreshed from the row, so
                // it keeps its in-memory data.
                if (!res.IsValid && !res.IsCheckedout)
                {
                    res.Refresh(dr);
                }
                try
                {
                    // StampStatus is converted to an int and cast to EObjectStatus. A missing
                    // column, a value Convert.ToInt32 cannot handle, or a failure in InitStatus or
                    // PostInitialize is swallowed, and the member is returned without those steps
                    // completed.
                    EObjectStatus status = (EObjectStatus) Convert.ToInt32(dr["StampStatus"]);
                    res.InitStatus(status, false);
                    res.PostInitialize();
                }
                catch (Exception)
                {
                }

            }
            #endregion Create ApplicationPlanningRegisterredRolePermission Object
            return res;

        }
        
        public ApplicationPlanningRegisterredRolePermission Add()
        {
            return this.Add(System.Guid.NewGuid());
        }

        /// <summary>
        /// Refused on a read-only collection with CollectionIsReadOnlyException. If the factory
        /// returns null, null is returned and nothing is added.
        /// </summary>
        public ApplicationPlanningRegisterredRolePermission Add(System.Guid id)
        {
            this.OnAccess();
            ApplicationPlanningRegisterredRolePermission obj = null;
            if (!IsReadOnly)
            {
                #region Create ApplicationPlanningRegisterredRolePermission Object and Call its init procedure
                ApplicationPlanningRegisterredRolePermission res = this.Root().Factory.CreateApplicationPlanningRegisterredRolePermission(id, this, this.IsReadOnly);
                if (res != null)
                {

                    res.InitStatus(EObjectStatus.Inserted, true);
// The parent link is set only when the owning object is an ApplicationPlanningRolePermission.
// Under any other parent, the new member is added without it.
if((m_Parent is ApplicationPlanningRolePermission))
{res.ApplicationPlanningRolePermission = (ApplicationPlanningRolePermission)m_Parent;
}
                    res.PostInitialize();
                    this.AddMemberToCollection(res);
                    obj = res;
                }
                #endregion Create ApplicationPlanningRegisterredRolePermission Object

            }
            else
            {
                throw new CollectionIsReadOnlyException(ObjectType());
            }
            return obj;
        }
        public class ApplicationPlanningRegisterredRolePermissionsEnumerator
        {
            private System.Collections.IEnumerator baseEnumerator;

            public ApplicationPlanningRegisterredRolePermissionsEnumerator(System.Collections.IEnumerator baseEnum)
            {
                baseEnumerator = baseEnum;
            }

            public bool MoveNext()
            {
                return baseEnumerator.MoveNext();
            }

            public ApplicationPlanningRegisterredRolePermission Current
            {
                get
                {
                    object obj = baseEnumerator.Current;
                    // Unwraps the DictionaryEntry from the base enumerator; any other item type
                    // makes the cast throw InvalidCastException.
                    return (ApplicationPlanningRegisterredRolePermission) ((System.Collections.DictionaryEntry)obj).Value;
                }
            }


            public void Reset()
            {
                baseEnumerator.Reset();
            }


        }

    }
}
