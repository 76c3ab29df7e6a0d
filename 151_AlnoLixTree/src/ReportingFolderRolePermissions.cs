/*
 * Holds the ReportingFolderRolePermission objects loaded for one parent, keyed by Guid in
 * m_diction, and gives typed access by key, by position and by enumeration. CreateMember turns a
 * DataRow into a member. Add creates new members marked Inserted and links them to the parent
 * folder when the parent is one. RummageTrashcan returns a separate read-only collection of
 * trashed members, filling m_trashcan from a refresh the first time it is empty. Key lookup,
 * enumeration and RummageTrashcan call CheckTimeStamp and OnAccess before touching members.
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
    public class ReportingFolderRolePermissions : DataCollectionBase
    {
        protected internal ReportingFolderRolePermissions(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly) {}

        public ReportingFolderRolePermission this[Guid key]
        {
            get
            {
                CheckTimeStamp();
                OnAccess();
                // A missing key gives null from the dictionary; it becomes an exception only when
                // the root's IndexerThrowsException is set, otherwise null is returned.
                object o = m_diction[key];
                if (( o == null ) && (this.Root().IndexerThrowsException))
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(this.ObjectType(), key);
                }
                return (ReportingFolderRolePermission) o;
            }
        }

        public ReportingFolderRolePermission this[int Index]
        {
            get
            {
                int i = -1;
                ReportingFolderRolePermission ao = null;

                // Without an order list, the position is counted in enumeration order, so a
                // negative Index or one not below Count returns null.
                if (m_orderlist == null) // Use enumerator where order in collection is not relevant
                {
                    ReportingFolderRolePermissionsEnumerator enumerator = this.GetEnumerator();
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
                    // An Index past the order list first appends every member not yet listed, each
                    // under a key equal to the list's current count. For example, with 2 listed
                    // and 3 members, the third is appended at 2, and Index 2 then returns it.
                    if (Index >= m_orderlist.Count) 
                    {
                        // rehash orderlist (may have been cleared to recreate sortorder or new members were loaded)
                        DataObjectBase aoAdd; 
                        Guid idOld;
                        foreach(DictionaryEntry e in m_diction) 
                        {
                            aoAdd = (DataObjectBase)e.Value;
                            idOld = aoAdd.Identification();

                            // Ids already in the list keep their position, so repeated rehashes
                            // add no duplicates.
                            if (!m_orderlist.ContainsValue(idOld))
                                m_orderlist.Add(m_orderlist.Count, aoAdd.Identification());
                        }
                    }

                    if (Index < m_orderlist.Count) 
                    {
                        Guid id = m_orderlist[Index];
                        // The id goes back through the key indexer, so the timestamp check, the
                        // access check and the missing-key rule apply.
                        return this[id];
                    }
                }
                // Positions beyond all members give null, not an exception.
                return null;
            }
        }

        public ReportingFolderRolePermissionsEnumerator GetEnumerator()
        {
            this.CheckTimeStamp();
            this.OnAccess();
            // foreach over this collection binds to this method, so enumerating also runs the
            // timestamp and access checks, and each item comes out typed.
            return new ReportingFolderRolePermissionsEnumerator(base.GetEnumerator());
        }

        public ReportingFolderRolePermissions RummageTrashcan()
        {
            this.CheckTimeStamp();
            this.OnAccess();

            // The trash view has no parent, is read-only and is flagged as trash, but shares this
            // collection's root and where clause.
            ReportingFolderRolePermissions ReportingFolderRolePermissions = new ReportingFolderRolePermissions(null, true);
            ReportingFolderRolePermissions.m_isTrash = true;
            ReportingFolderRolePermissions.Root(this.Root());
            ReportingFolderRolePermissions.m_WhereClause = m_WhereClause;

            ReportingFolderRolePermission ao;
            foreach (DictionaryEntry de in m_trashcan)
            {
                ao = (ReportingFolderRolePermission)de.Value;
                // Null entries in m_trashcan are skipped.
                if (ao != null)
                {
                    ReportingFolderRolePermissions.m_diction.Add(ao.Identification(), ao);
                }
            }
            // initial trashcan is empty, load all objects
            if (ReportingFolderRolePermissions.Count == 0)
            {
                try
                {
                    // With the trashcan still empty, the trash view is refreshed, and each loaded
                    // member is stored in m_trashcan by id, so later calls copy them without
                    // reloading.
                    ReportingFolderRolePermissions.Refresh(true);
                    foreach(DataObjectBase o in ReportingFolderRolePermissions)
                    {
                        m_trashcan[o.Identification()] = o;
                    }
                }
                catch (Exception ex)
                {
                    // A failed load is logged and swallowed; the caller then gets whatever was
                    // loaded before the failure, or null if nothing was.
                    LOG.WriteError(ex);
                }
            }
            if (ReportingFolderRolePermissions.Count == 0)
            {
                // An empty trash is reported as null rather than as an empty collection.
                return null;
            }
            return ReportingFolderRolePermissions;
        }

        #region DataCollectionBase
        public override string ObjectType()
        {
            return ReportingFolderRolePermission.OBJECT_TYPE;
        }

        internal override string IdentificationColumn()
        {
            return ReportingFolderRolePermission.MEMBER_ID;
        }

        internal override bool IsSsoMember()
        {
            return ReportingFolderRolePermission.OBJECTGROUP_SSO;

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
            // new Guid throws FormatException when the id cell's text is not a Guid, including a
            // DBNull cell, which becomes an empty string.
            Guid id = new Guid(dr[this.IdentificationColumn()].ToString());
            ReportingFolderRolePermission aoNew = Root().Factory.CreateReportingFolderRolePermission(id, this, IsReadOnly);

            if (aoNew != null)
            {
                // The row is applied only to an object that is neither valid nor checked out, so
                // one the factory returns already valid or checked out keeps its current values.
                if (!aoNew.IsValid && !aoNew.IsCheckedout)
                    aoNew.Refresh(dr);
                
                try
                {
                    // A missing StampStatus column or a DBNull value throws here; the catch
                    // swallows it, which also skips PostInitialize for that member.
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

        public ReportingFolderRolePermission Add()
        {
            // Each call uses a fresh random Guid as the new member's id.
            return this.Add(Guid.NewGuid());
        }

        public ReportingFolderRolePermission Add(Guid id)
        {
            this.OnAccess();
            ReportingFolderRolePermission aoNew = null;

            // A read-only collection throws instead of returning null; a null from the factory is
            // returned as is, with nothing added.
            if (! this.IsReadOnly)
            {
                aoNew = Root().Factory.CreateReportingFolderRolePermission(id, this, IsReadOnly);
                if (aoNew != null)
                {
                    // Status is set to Inserted before the folder is assigned, so the setter's
                    // CanChange check sees an object already marked inserted.
                    aoNew.InitStatus(EObjectStatus.Inserted, true);
                    // The member is linked only when the parent is a ReportingFolder; otherwise
                    // its folder id stays Guid.Empty and the ReportingFolder getter throws until
                    // one is set.
                    if (m_Parent is ReportingFolder)
                        aoNew.ReportingFolder = (ReportingFolder) m_Parent;

                    aoNew.PostInitialize();
                    // The member is added only after PostInitialize has run on it.
                    base.AddMemberToCollection(aoNew);
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(this.ObjectType());
            }

            return aoNew; 
        }

        public class ReportingFolderRolePermissionsEnumerator
        {
            System.Collections.IEnumerator baseEnumerator;

            public ReportingFolderRolePermissionsEnumerator(System.Collections.IEnumerator baseEnum)
            {
                baseEnumerator = baseEnum;
            }
    
            public bool MoveNext()
            {
                return baseEnumerator.MoveNext();
            }

            public ReportingFolderRolePermission Current
            {
                get 
                {
                    // Each base item is a DictionaryEntry, and its Value is cast to the member
                    // type; any other value type throws InvalidCastException.
                    Object obj = baseEnumerator.Current;
                    // necessary because dictionary (HashTable) does not contain ReportingFolderRolePermissions but DictionaryEntry
                    return (ReportingFolderRolePermission)((DictionaryEntry)obj).Value;  
                }
            }

            /// <summary>
            /// Reset is passed straight through, so its behaviour is that of the base enumerator.
            /// </summary>
            public void Reset() { baseEnumerator.Reset(); }
        }
   }
}
