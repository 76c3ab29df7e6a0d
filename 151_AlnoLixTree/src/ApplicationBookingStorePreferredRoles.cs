using AlnoLix.ServerConnect;
using AlnoLix.Tools;
using AlnoLix.Tools.Log;
using System;
using System.Collections;
using System.Data;


namespace AlnoLix.Tree
{
    /// <summary>
    /// Helper class used to encapsulate a collection of the class <see cref="ApplicationBookingStorePreferredRole"/>.
    /// </summary>
    public class ApplicationBookingStorePreferredRoles : DataCollectionBase
    {
        /// <summary>
        /// Constructor used to build a specific collection. This constructor should not be used directly. Please use
        /// the factories instead.
        /// <param name="Parent">
        /// The parent object of this collection.
        /// </param>
        /// <param name="ReadOnly">
        /// Specifies whether or not this collection will only accept read only members.
        /// </param>
        /// </summary>
        protected internal ApplicationBookingStorePreferredRoles(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
        {
        }

        /// <summary>
        /// Indexer used to retrieve a member using the unique identification of the class (returned by <see cref="IdentificationColumn"/>).
        /// If the member doesn't exist and the property <see cref="DataRoot.IndexerThrowsException"/> is true then
        /// the exception <see cref="MemberDoesNotExistOrIsNotAccessibleException"/> will be thrown. If the property is false then null or empty
        /// is returned.
        /// </summary>
        /// <param name="key">
        /// The identification, returned by <see cref="IdentificationColumn"/>, of the member to retrieve.
        /// </param>
        public ApplicationBookingStorePreferredRole this[Guid key]
        {
            get
            {
                CheckTimeStamp();
                OnAccess();
                object res = m_diction[key];
                // A null result means no member has that id. It throws only when the root's
                // IndexerThrowsException is set; otherwise callers get null and must check for it.
                if (res == null && this.Root().IndexerThrowsException)
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(this.ObjectType(), key); //DataCollectionBase_MemberNotFoundInCollection_Error_Format
                }
                return (ApplicationBookingStorePreferredRole)res;
            }
        }

        /// <summary>
        /// Indexer used to retrieve a member at the position indicated by the parameter. If the members were not reordered
        /// then they are returned in the same order as they where added else please refer to the functionality of
        /// reordering members.
        /// </summary>
        /// <param name="Index">
        /// Position where the member is located. The position is zero based.
        /// </param>
        public ApplicationBookingStorePreferredRole this[int Index]
        {
            get
            {
                int n = -1;
                ApplicationBookingStorePreferredRole res = null;
                // With no order list, the position is found by walking the enumeration, so each
                // call costs up to Index steps. An Index outside the members gives null.
                if (m_orderlist == null)
                {
                    ApplicationBookingStorePreferredRolesEnumerator iEnum = this.GetEnumerator();
                    while (iEnum.MoveNext())
                    {
                        n = n + 1;
                        res = iEnum.Current;
                        if (n == Index)
                        {
                            return res;
                        }
                    }
                }
                else
                {
                    if (Index >= m_orderlist.Count)// the collection has been modified and new elements has been added
                    {
                        // Members added after the order list was built are appended at the next
                        // free positions, in dictionary enumeration order. Example: 3 listed
                        // positions (0 to 2) and 5 members give the two unlisted ids positions 3
                        // and 4, so Index 4 then resolves. This runs only when a caller asks past
                        // the current end.
                        foreach (DictionaryEntry val in m_diction)
                        {
                            var o = (DataObjectBase)val.Value;
                            Guid id = o.Identification();
                            if (!m_orderlist.ContainsValue(id))
                            {
                                m_orderlist.Add(m_orderlist.Count, o.Identification());
                            }
                        }
                    }
                    if (Index < m_orderlist.Count)
                    {
                        Guid id = m_orderlist[Index];
                        // Resolution goes through the id indexer, so a listed id whose member is
                        // gone follows that indexer's rule: a throw or null.
                        return this[id];

                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Gets the enumerator for the collection. Used in foreach.
        /// </summary>
        public ApplicationBookingStorePreferredRolesEnumerator GetEnumerator()
        {
            this.CheckTimeStamp();
            this.OnAccess();
            return new ApplicationBookingStorePreferredRolesEnumerator(base.GetEnumerator());
        }

        /// <summary>
        /// Function to recycle the trashcan of the collection making it possible to retrieve objects removed with
        /// the function <see cref="DataObjectBase.Remove"/> and not saved to the backend.
        /// </summary>
        /// <remarks>
        /// Internally this function will check the unique identification of the objects in the trashcan and then bulk all of them
        /// together to fetch an updated copy of each object. This updated copy of the object will replace the original copy of the object
        /// in the trashcan.
        /// The new object returned in the new collection will have proper identification and timestamp and can be used together with function
        /// <see cref="DataRoot.UndoDelete(DataObjectBase)"/> to restore a deleted object.
        /// </remarks>
        /// <returns>A new collection .</returns>
        public ApplicationBookingStorePreferredRoles RummageTrashcan()
        {
            this.CheckTimeStamp();
            this.OnAccess();

            // The result is a separate read-only collection with no parent, marked as trash,
            // sharing this collection's root and filter, so what it finds stays apart from the
            // live members.
            ApplicationBookingStorePreferredRoles aobjTmpCol = new ApplicationBookingStorePreferredRoles(null, true);
            aobjTmpCol.m_isTrash = true;
            aobjTmpCol.Root(this.Root());
            aobjTmpCol.m_WhereClause = m_WhereClause;
            // Members already held in memory are used as they are; null entries are skipped.
            foreach (DictionaryEntry de in m_trashcan)
            {
                ApplicationBookingStorePreferredRole aobjORef;
                aobjORef = (ApplicationBookingStorePreferredRole)(de.Value);
                if (aobjORef != null)
                {
                    aobjTmpCol.m_diction.Add(aobjORef.Identification(), aobjORef);
                }
            }
            // The backend is queried only when memory held no trash member; a non-empty trashcan
            // is returned without fetching fresh copies.
            if (aobjTmpCol.Count == 0)
            {
                try
                {
                    aobjTmpCol.Refresh(true);
                    foreach (var obj in aobjTmpCol)
                    {
                        // Loaded members are written back into this collection's trashcan by id,
                        // replacing any entry with the same id, so a later call finds them in
                        // memory.
                        m_trashcan[obj.Identification()] = obj;
                    }
                }
                catch (Exception e)
                {
                    // A load failure is logged and swallowed; the caller then gets null, the same
                    // as for an empty trashcan.
                    LOG.WriteError(e);
                }
            }

            if (aobjTmpCol.Count == 0)
            {
                // Callers get null rather than an empty collection.
                return null;
            }
            return aobjTmpCol;
        }

        /// <summary>
        /// Returns the name of the class of the objects in this collection. Used to get resource strings with a context.
        /// </summary>
        /// <returns>
        /// The name of the collection class.
        /// </returns>
        public override string ObjectType()
        {
            return ApplicationBookingStorePreferredRole.OBJECT_TYPE;
        }

        internal override string IdentificationColumn()
        {
            // Must name the column CreateMember reads the id from.
            return "ID";
        }

        internal override bool IsSsoMember()
        {
            return false;
        }

        internal override bool MultipleParentType()
        {
            // This collection can hang under more than one parent type, which is why Add checks
            // the parent's type before linking it.
            return true;
        }

        internal override bool CheckoutEnabled()
        {
            return true;
        }

        protected internal override DataObjectBase CreateMember(DataRow dr)
        {
            // A row whose ID column does not parse as a GUID throws here, before any member is
            // created.
            var aid = new Guid(dr[this.IdentificationColumn()].ToString());
            var aobjMeRef = this.Root().Factory.CreateApplicationBookingStorePreferredRole(aid, this,
                                                                           this.IsReadOnly);
            if (aobjMeRef != null)
            {
                // A member that is already valid or checked out keeps its values; only an unfilled
                // one takes the row's values.
                if (!aobjMeRef.IsValid && !aobjMeRef.IsCheckedout)
                {
                    aobjMeRef.Refresh(dr);
                }
                try
                {
                    // StampStatus may be absent from the select. Then the exception is swallowed
                    // and PostInitialize is skipped as well, since it sits in the same try.
                    var status = (AlnoLix.ServerAPI.Database.EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
                    aobjMeRef.InitStatus(status, false); //1.2
                    aobjMeRef.PostInitialize();
                }
                catch (Exception)
                {
                    //there is nothing to do since this was added to get the EObjectStatus
                    //if the select didn't return the stampstatus the this will fail
                }
            }
            return aobjMeRef;
        }

        /// <summary>
        /// Used to add a new member to the collection. After using this function the collection might reside in edit mode (depending on the behaviour of the underlying table).
        /// </summary>
        /// <returns>A reference to the new member.</returns>
        public ApplicationBookingStorePreferredRole Add()
        {
            // Each call gets a fresh random id.
            return Add(Guid.NewGuid());
        }

        /// <summary>
        /// Used to add a new member to the collection with a known id. After using this function the collection might reside in edit mode (depending on the behaviour of the underlying table).
        /// </summary>
        /// <param name="id">The id to assign to the new member.</param>
        /// <returns>A reference to the new object.</returns>
        public ApplicationBookingStorePreferredRole Add(Guid id)
        {
            this.OnAccess();
            ApplicationBookingStorePreferredRole aobjNew = null;
            if (!this.IsReadOnly)
            {
                var aobjMeRef = this.Root().Factory.CreateApplicationBookingStorePreferredRole(id, this, this.IsReadOnly);
                // If the factory returns null, nothing is added and null is returned.
                if (aobjMeRef != null)
                {
                    // Marked as added before the store reference is assigned, so the setter below,
                    // which goes through CanChange and SetChanged, acts on a member already
                    // flagged as new.
                    aobjMeRef.InitStatus(AlnoLix.ServerAPI.Database.EObjectStatus.Inserted, true); //1.2 new, Update COSCollection too

                    // init parent reference
                    if (this.m_Parent is ApplicationBookingStore)
                    {
                        // Only a store parent is linked. Under any other parent type the reference
                        // stays empty, and the member's store getter throws
                        // EmptyMemberPropertyException until it is set.
                        aobjMeRef.ApplicationBookingStore = (ApplicationBookingStore)this.m_Parent;
                    }

                    aobjMeRef.PostInitialize();

                    // The member joins the collection last, after status, parent reference and
                    // PostInitialize are in place.
                    AddMemberToCollection(aobjMeRef);
                    aobjNew = aobjMeRef;
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(this.ObjectType()); // DataCollectionBase_IsReadOnly_Error
            }
            return aobjNew;
        }
        /// <summary>
        /// Type safe enumerator used to return a set of <see cref="ApplicationBookingStorePreferredRole"/> when enumerating the collection.
        /// </summary>
        public class ApplicationBookingStorePreferredRolesEnumerator
        {
            /// <summary>
            /// foreach binds to this class through its public MoveNext and Current, so it needs no
            /// IEnumerator interface.
            /// </summary>
            private IEnumerator baseEnumerator;
            /// <summary>
            /// Constructor used to create a enumerator from a enumerator holding the elements in the collection.
            /// </summary>
            public ApplicationBookingStorePreferredRolesEnumerator(IEnumerator baseEnum)
            {
                this.baseEnumerator = (baseEnum);
            }

            /// <summary>
            /// Function to retrieve next value in the enumerator.
            /// </summary>
            public bool MoveNext()
            {
                return this.baseEnumerator.MoveNext();
            }

            /// <summary>
            /// Function to retrieve the current value in the enumerator.
            /// </summary>
            public ApplicationBookingStorePreferredRole Current
            {
                get
                {
                    object res = (this.baseEnumerator.Current);
                    // The base enumerator yields DictionaryEntry pairs keyed by id; only the
                    // value, the member, is returned. Any other item type fails the cast.
                    return (ApplicationBookingStorePreferredRole)((DictionaryEntry)res).Value;
                }
            }

            /// <summary>
            /// Function to reset the enumerator to the initial position.
            /// </summary>
            public void Reset()
            {
                this.baseEnumerator.Reset();
            }
        }
    }
}
