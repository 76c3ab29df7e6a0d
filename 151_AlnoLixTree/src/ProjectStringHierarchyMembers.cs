/*
 * Wraps a parent object's ProjectStringHierarchyMember children as a typed collection over the
 * base class's ID-keyed dictionary. Lookups by ID, position or case-insensitive name all pass
 * through CheckTimeStamp and OnAccess first, and each can throw or return null depending on the
 * root's IndexerThrowsException setting. New members come from the root's factory and are linked
 * to the owning hierarchy or parent member. Rows read from data become members through
 * CreateMember. Deleted members can be browsed through a separate read-only trash collection that
 * shares this collection's root and filter.
 */
using System;
using System.Data;
using System.Collections;


namespace AlnoLix.Tree
{
    /// <summary>
    /// Collection that contains ProjectStringHierarchyMember objects.
    /// </summary>
    public class ProjectStringHierarchyMembers : DataCollectionBase
    {

        #region Internal and Protected functions

        /// <summary>
        /// Only the framework builds these collections; the parent is the hierarchy or member that
        /// owns the items.
        /// </summary>
        protected internal ProjectStringHierarchyMembers(DataObjectBase Parent, bool ReadOnly) :
            base(Parent, ReadOnly)
        {
        }




        /// <summary>
        /// Returns the ProjectStringHierarchyMember with the given ID from the Collection, is null if not found.
        /// </summary>
        /// <param name="key">
        /// The ID of the ProjectStringHierarchyMember requested.
        /// </param>
        public ProjectStringHierarchyMember this[System.Guid key]
        {
            get
            {
                // The timestamp check and access hook run before reading the dictionary, so the
                // lookup sees the current contents.
                this.CheckTimeStamp();
                OnAccess();
                object obj = base.m_diction[key];
                // A missing ID becomes an exception only when the root asks indexers to throw;
                // otherwise the caller gets null.
                if (obj == null && this.Root().IndexerThrowsException)
                {
                    throw (new MemberDoesNotExistOrIsNotAccessibleException(this.ObjectType(), key));
                }
                return (ProjectStringHierarchyMember)obj;
            }
        }



        /// <summary>
        /// Returns the ProjectStringHierarchyMember with the given index from the Collection.
        /// </summary>
        /// <param name="Index">
        /// 
        /// </param>
        public ProjectStringHierarchyMember this[int Index]
        {
            get
            {
                // Position is counted from -1 so the first item enumerated matches Index 0.
                int i = -1;
                ProjectStringHierarchyMember item = null;
                // With no order list, position means enumeration order; an Index past the last
                // item falls through and returns null.
                if (this.m_orderlist == null)
                {
                    ProjectStringHierarchyMembersEnumerator enumerator =
                        this.GetEnumerator();
                    while (enumerator.MoveNext())
                    {
                        i++;
                        item = enumerator.Current;
                        if (i == Index)
                        {
                            return item;
                        }
                    }
                }
                else
                {
                    // Members in the dictionary but not yet in the order list are appended at the
                    // next free positions. For example, with 3 listed IDs, 5 stored members and
                    // Index 4, the two unlisted IDs take positions 3 and 4, and the one at
                    // position 4 is returned.
                    if (Index >= this.m_orderlist.Count)
                    {
                        foreach (DictionaryEntry entry in this.m_diction)
                        {
                            DataObjectBase dataObject = (DataObjectBase)entry.Value;
                            Guid id = dataObject.Identification();
                            if (!(this.m_orderlist.ContainsValue(id)))
                            {
                                this.m_orderlist.Add(this.m_orderlist.Count, dataObject.Identification());
                            }
                        }
                    }
                    if (Index < this.m_orderlist.Count)
                    {
                        Guid key = m_orderlist[Index];
                        // The ID indexer is reused here, so a missing member can still throw when
                        // the root is set to do so.
                        return (this[key]);
                    }
                }
                return null;
            }
        }



        public ProjectStringHierarchyMembersEnumerator GetEnumerator()
        {
            this.CheckTimeStamp();
            OnAccess();
            // Wraps the base enumerator so callers get typed members rather than dictionary
            // entries.
            return new ProjectStringHierarchyMembersEnumerator(base.GetEnumerator());
        }




        /// <summary>
        /// Searches for objects in the trashcan that correspond with the current filter-conditions.
        /// Use the RestoreTrash function if you want to restore one ore more objects from the trashcan.
        /// </summary>
        /// <remarks>
        /// </remarks>
        /// <returns>
        /// A ProjectStringHierarchyMembers collection.
        /// </returns>
        public ProjectStringHierarchyMembers RummageTrashcan()
        {
            this.CheckTimeStamp();
            OnAccess();
            // The result has no parent, is read-only and is flagged as trash, so it cannot be used
            // to add members.
            ProjectStringHierarchyMembers retVal = new ProjectStringHierarchyMembers(null, true);
            retVal.m_isTrash = true;
            retVal.Root(this.Root());
            retVal.m_WhereClause = this.m_WhereClause;
            // Trashed members already held by this collection are copied first, keyed by their ID.
            foreach (object entry in this.m_trashcan)
            {
                ProjectStringHierarchyMember item = (ProjectStringHierarchyMember)((DictionaryEntry)entry).Value;
                if (item != null)
                {
                    retVal.m_diction.Add(item.Identification(), item);
                }
            }
            // Only when nothing is held in memory is the trash collection refreshed. What it loads
            // is copied back into this collection's trashcan, so the next call finds it without a
            // refresh. A failed refresh is logged and counts as empty.
            if ((retVal.Count == 0))
            {
                try
                {
                    retVal.Refresh(true);
                    foreach (DataObjectBase item in retVal)
                    {
                        this.m_trashcan[item.Identification()] = item;
                    }
                }
                catch (Exception e)
                {
                    AlnoLix.Tools.Log.LOG.WriteError(e);
                }
            }
            // An empty result is returned as null, not as an empty collection.
            if ((retVal.Count == 0))
            {
                return null;
            }
            return retVal;
        }



        public ProjectStringHierarchyMember this[string memberName]
        {
            get
            {
                this.CheckTimeStamp();
                OnAccess();
                // Name lookup ignores case, so with the root set to throw, an unknown name raises
                // an exception instead of returning null.
                ProjectStringHierarchyMember item = this.Name(memberName);
                if (item == null && this.Root().IndexerThrowsException)
                {
                    throw (new MemberDoesNotExistOrIsNotAccessibleException(this.ObjectType(), memberName));
                }
                return item;
            }
        }



        public bool ContainsName(string name)
        {
            // Goes through the same case-insensitive search as the name indexer, without the
            // throw.
            return !(this.Name(name) == null);
        }



        private ProjectStringHierarchyMember Name(string membername)
        {
            if (membername == null)
            {
                return null;
            }
            ProjectStringHierarchyMember item = null;
            ProjectStringHierarchyMembersEnumerator enumerator =
                this.GetEnumerator();
            while (enumerator.MoveNext())
            {
                item = enumerator.Current;
                // Both names are upper-cased before comparing. The first match in enumeration
                // order wins, and members with a null name are skipped.
                if ((item != null) && (item.Name != null) && item.Name.ToUpper().Equals(membername.ToUpper()))
                {
                    return item;
                }
            }
            return null;
        }



        public override string ObjectType()
        {
            return "ProjectStringHierarchyMember";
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
            return true;
        }



        /// <summary>
        /// Gets the "Item's" Parent
        /// </summary>
        internal DataObjectBase Parent
        {
            get { return m_Parent; }
        }



        /// <summary>
        /// See DataCollectionBase.CreateMember
        /// </summary>
        protected internal override DataObjectBase CreateMember(DataRow dr)
        {
            // The ID column text must parse as a GUID, or constructing the Guid throws before any
            // member is created.
            Guid ID = new Guid(dr[this.IdentificationColumn()].ToString());
            ProjectStringHierarchyMember item = this.Root().Factory.CreateProjectStringHierarchyMember(ID, this, this.IsReadOnly);

            // Only a member that is not yet valid and not checked out is refreshed from the row,
            // so local edits on a checked-out member are kept.
            if (item != null && !item.IsValid && !item.IsCheckedout)
            {
                item.Refresh(dr);
            }
            try
            {
                // Any failure while reading StampStatus or initializing is swallowed, and the
                // member is returned as it stands.
                AlnoLix.ServerAPI.Database.EObjectStatus ost = (AlnoLix.ServerAPI.Database.EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
                item.InitStatus(ost, false);
                item.PostInitialize();
            }
            catch (Exception)
            {

            }
            return item;
        }




        /// <summary>
        /// Creates and adds a new ProjectStringHierarchyMember object to the current ProjectStringHierarchyMembers collection. A new ID
        /// will automatically be generated.
        /// </summary>
        /// <returns>
        /// Reference ot the newly created ProjectStringHierarchyMember object.
        /// </returns>
        /// 
        public ProjectStringHierarchyMember Add()
        {
            // Each call produces a fresh GUID, so repeated calls never collide on ID.
            return (this.Add(System.Guid.NewGuid()));
        }



        /// <summary>
        /// Use CreateInstance to obtain a reference to a new ProjectStringHierarchyMember object. The object will be added to the collection when calling Update() on the collection.
        /// </summary>
        /// <param name="id"></param>
        /// <returns>
        /// </returns>
        public ProjectStringHierarchyMember Add(Guid id)
        {

            OnAccess();
            ProjectStringHierarchyMember item = null;
            if ((!(this.IsReadOnly)))
            {
                // On a writable collection the member is created through the root's factory and
                // marked Inserted.
                item = this.Root().Factory.CreateProjectStringHierarchyMember(id, this, this.IsReadOnly);
                if (item != null)
                {
                    item.InitStatus(AlnoLix.ServerAPI.Database.EObjectStatus.Inserted, true);
                    // When the parent is itself a member of this type, the new member is nested.
                    // It takes the parent's hierarchy ID and records the parent as its parent
                    // member. Otherwise the parent is the hierarchy itself, and its ID becomes the
                    // hierarchy ID.
                    if ((item.GetType() == this.m_Parent.GetType()))
                    {
                        item.IDProjectStringHierarchy = ((ProjectStringHierarchyMember)this.m_Parent).IDProjectStringHierarchy;
                    }
                    else
                    {
                        item.IDProjectStringHierarchy = this.m_Parent.Identification();
                    }
                    if ((item.GetType() == this.m_Parent.GetType()))
                    {
                        item.IDParentStringHierarchyMember = this.m_Parent.Identification();
                    }
                    item.PostInitialize();
                    // The member is placed in this collection right away, after PostInitialize.
                    this.AddMemberToCollection(item);
                }
            }
            else
            {
                // On a read-only collection, such as a trash result, adding always throws.
                throw (new CollectionIsReadOnlyException(this.ObjectType()));
            }
            return item;
        }




        /// <summary>
        /// Typed enumerator
        /// </summary>
        public class ProjectStringHierarchyMembersEnumerator
        {
            private IEnumerator baseEnumerator;

            public ProjectStringHierarchyMembersEnumerator(IEnumerator baseEnum)
            {
                baseEnumerator = baseEnum;
            }



            public bool MoveNext()
            {
                return baseEnumerator.MoveNext();
            }



            public ProjectStringHierarchyMember Current
            {
                get
                {
                    object value;
                    value = this.baseEnumerator.Current;
                    // Each underlying item is a DictionaryEntry whose Value is the member.
                    return ((ProjectStringHierarchyMember)(((DictionaryEntry)value).Value));
                }
            }



            public void Reset()
            {
                this.baseEnumerator.Reset();
            }
        }
        #endregion
    }
}
