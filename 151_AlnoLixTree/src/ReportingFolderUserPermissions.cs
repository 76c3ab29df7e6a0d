/*
 * Keeps the ReportingFolderUserPermission objects loaded for one parent in m_diction, keyed by
 * Guid, and offers typed lookup by key, by position and through a typed enumerator. CreateMember
 * builds a member from a DataRow, applying the row and its StampStatus. Add creates members marked
 * Inserted and links them to the parent when the parent is a ReportingFolder. RummageTrashcan
 * gives a separate read-only view of trashed members, loading m_trashcan by refresh when it starts
 * empty. Key lookup, enumeration and RummageTrashcan call CheckTimeStamp and OnAccess first.
 */
using System;
using System.Collections;
using System.Data;
using AlnoLix.Tools;
using AlnoLix.Tools.Log;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree
{
    public class ReportingFolderUserPermissions : DataCollectionBase
    {
        protected internal ReportingFolderUserPermissions(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly) {}

        public ReportingFolderUserPermission this[Guid key]
        {
            get
            {
                CheckTimeStamp();
                OnAccess();
                // A key not in the dictionary yields null, which throws only if the root's
                // IndexerThrowsException is set and is returned otherwise.
                object o = m_diction[key];
                if (( o == null ) && (this.Root().IndexerThrowsException))
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(this.ObjectType(), key);
                }
                return (ReportingFolderUserPermission) o;
            }
        }

        public ReportingFolderUserPermission this[int Index]
        {
            get
            {
                int i = -1;
                ReportingFolderUserPermission ao = null;

                // Without an order list, members are counted in enumeration order; an Index that
                // is negative or not below Count ends the loop and returns null.
                if (m_orderlist == null) // Use enumerator where order in collection is not relevant
                {
                    ReportingFolderUserPermissionsEnumerator enumerator = this.GetEnumerator();
                    while (enumerator.MoveNext())
                    {
                        i++;
                        ao = enumerator.Current;
                        if (i == Index)
                        {
                            return ao;
                        }
                    }
                }
                else
                {
                    // When Index is past the order list, every member missing from it is appended
                    // under the key equal to the list's current count. For example, with 4 listed
                    // and 5 members, the fifth goes in at 4, so Index 4 finds it.
                    if (Index >= m_orderlist.Count) 
                    {
                        // rehash orderlist (may have been cleared to recreate sortorder or new members were loaded)
                        DataObjectBase aoAdd; 
                        Guid idOld;
                        foreach(DictionaryEntry e in m_diction) 
                        {
                            aoAdd = (DataObjectBase)e.Value;
                            idOld = aoAdd.Identification();

                            // Listed ids are never added again, so earlier positions stay fixed
                            // across rehashes.
                            if (!m_orderlist.ContainsValue(idOld))
                                m_orderlist.Add(m_orderlist.Count, aoAdd.Identification());
                        }
                    }

                    if (Index < m_orderlist.Count) 
                    {
                        Guid id = m_orderlist[Index];
                        // Resolved through the key indexer, which applies the timestamp and access
                        // checks and the missing-key rule.
                        return this[id];
                    }
                }
                // An Index beyond every member returns null.
                return null;
            }
        }

        public ReportingFolderUserPermissionsEnumerator GetEnumerator()
        {
            this.CheckTimeStamp();
            this.OnAccess();
            // foreach on this collection uses this method, so every enumeration runs the timestamp
            // and access checks and yields typed members.
            return new ReportingFolderUserPermissionsEnumerator(base.GetEnumerator());
        }

        public ReportingFolderUserPermissions RummageTrashcan()
        {
            this.CheckTimeStamp();
            this.OnAccess();

            // The view is parentless, read-only and flagged as trash, and takes over this
            // collection's root and where clause.
            ReportingFolderUserPermissions ReportingFolderUserPermissions = new ReportingFolderUserPermissions(null, true);
            ReportingFolderUserPermissions.m_isTrash = true;
            ReportingFolderUserPermissions.Root(this.Root());
            ReportingFolderUserPermissions.m_WhereClause = m_WhereClause;

            ReportingFolderUserPermission ao;
            foreach (DictionaryEntry de in m_trashcan)
            {
                // Null trashcan entries are not copied.
                ao = (ReportingFolderUserPermission)de.Value;
                if (ao != null)
                {
                    ReportingFolderUserPermissions.m_diction.Add(ao.Identification(), ao);
                }
            }
            // initial trashcan is empty, load all objects
            if (ReportingFolderUserPermissions.Count == 0)
            {
                try
                {
                    // An empty trashcan triggers a refresh of the view, and the loaded members are
                    // stored in m_trashcan by id, so the next call copies them instead of
                    // reloading.
                    ReportingFolderUserPermissions.Refresh(true);
                    foreach(DataObjectBase o in ReportingFolderUserPermissions)
                    {
                        m_trashcan[o.Identification()] = o;
                    }
                }
                catch (Exception ex)
                {
                    // Load errors are logged, not rethrown; the caller gets any members loaded
                    // before the error, or null.
                    LOG.WriteError(ex);
                }
            }
            if (ReportingFolderUserPermissions.Count == 0)
            {
                // No trashed members means null, not an empty collection.
                return null;
            }
            return ReportingFolderUserPermissions;
        }

        #region DataCollectionBase
        public override string ObjectType()
        {
            return ReportingFolderUserPermission.OBJECT_TYPE;
        }

        internal override string IdentificationColumn()
        {
            return ReportingFolderUserPermission.MEMBER_ID;
        }

        internal override bool IsSsoMember()
        {
            return ReportingFolderUserPermission.OBJECTGROUP_SSO;

        }

        internal override bool MultipleParentType()
        {
            return true;
        }

        internal override bool CheckoutEnabled()
        {
            return true;
        }

        #endregion

        #region CollectionBase

        protected internal override DataObjectBase CreateMember(DataRow dr)
        {
            // A non-Guid or DBNull id cell makes new Guid throw FormatException.
            Guid id = new Guid(dr[this.IdentificationColumn()].ToString());
            ReportingFolderUserPermission aoNew = Root().Factory.CreateReportingFolderUserPermission(id, this, IsReadOnly);

            if (aoNew != null)
            {
                // Only an object that is neither valid nor checked out takes the row's values; one
                // that is already valid or checked out keeps its own.
                if (!aoNew.IsValid && !aoNew.IsCheckedout)
                    aoNew.Refresh(dr);
                
                try
                {
                    // A missing StampStatus column or DBNull value throws; the empty catch hides
                    // it, and that member's PostInitialize is skipped.
                    EObjectStatus aostatus = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
                    aoNew.InitStatus(aostatus, false);
                    aoNew.PostInitialize();
                }
                catch (Exception)
                {
                    // do nothing
                }
            }
            return aoNew;
        }

        #endregion

        public ReportingFolderUserPermission Add()
        {
            // The new member's id is a freshly generated random Guid.
            return this.Add(Guid.NewGuid());
        }

        public ReportingFolderUserPermission Add(Guid id)
        {
            this.OnAccess();
            ReportingFolderUserPermission aoNew = null;

            // Adding to a read-only collection throws; if the factory returns null, null is
            // returned and the collection is unchanged.
            if (! this.IsReadOnly)
            {
                aoNew = Root().Factory.CreateReportingFolderUserPermission(id, this, IsReadOnly);
                if (aoNew != null)
                {
                    // Marking the member Inserted comes before the folder assignment, so the
                    // setter's CanChange check runs on an inserted object.
                    aoNew.InitStatus(EObjectStatus.Inserted, true);
                    // A parent that is not a ReportingFolder leaves the folder id at Guid.Empty,
                    // and reading ReportingFolder then throws until one is assigned.
                    if (m_Parent is ReportingFolder)
                        aoNew.ReportingFolder = (ReportingFolder) m_Parent;

                    aoNew.PostInitialize();
                    // The member joins the collection only after PostInitialize.
                    base.AddMemberToCollection(aoNew);
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(this.ObjectType());
            }

            return aoNew; 
        }


        public class ReportingFolderUserPermissionsEnumerator
        {
            System.Collections.IEnumerator baseEnumerator;

            public ReportingFolderUserPermissionsEnumerator(System.Collections.IEnumerator baseEnum)
            {
                baseEnumerator = baseEnum;
            }
    
            public bool MoveNext()
            {
                return baseEnumerator.MoveNext();
            }

            public ReportingFolderUserPermission Current
            {
                get 
                {
                    // Base items are DictionaryEntry values whose Value holds the member; another
                    // value type throws InvalidCastException in the cast.
                    Object obj = baseEnumerator.Current;
                    // necessary because dictionary (HashTable) does not contain ReportingFolderUserPermissions but DictionaryEntry
                    return (ReportingFolderUserPermission)((DictionaryEntry)obj).Value;  
                }
            }

            /// <summary>
            /// Reset simply delegates, so it behaves as the base enumerator's Reset does.
            /// </summary>
            public void Reset() { baseEnumerator.Reset(); }
        }
   }
}
