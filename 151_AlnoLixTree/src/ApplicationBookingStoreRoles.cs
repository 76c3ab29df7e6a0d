/*
 * Holds the role members of one parent in a dictionary keyed by Guid and gives access to them by
 * Guid, by position and by case-insensitive name, plus a typed enumerator. Each read path calls
 * CheckTimeStamp and OnAccess before it reaches the members. Position lookup uses m_orderlist when
 * it exists and extends it on demand; otherwise it counts through the enumerator. CreateMember
 * builds members from database rows through the root's factory. Add builds new members in the
 * Inserted state. RummageTrashcan returns deleted members as a separate read-only collection,
 * loading them from the store only when none are held in memory.
 */
using System;
using AlnoLix.Tools;
using System.Data;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree
{
    /// <summary>
    /// Members live in m_diction, keyed by their Identification Guid. When m_orderlist is present,
    /// it maps positions 0..Count-1 to those Guids for the integer indexer.
    /// </summary>
    public class ApplicationBookingStoreRoles : DataCollectionBase
    {
        //Constructor
        protected internal ApplicationBookingStoreRoles(DataObjectBase Parent, Boolean ReadOnly) : 
            base(Parent, ReadOnly)
        {	
        }

        //Indexer
        /// <summary>
        /// Key is a Guid
        /// </summary>
        public ApplicationBookingStoreRole this[Guid key]
        {
            get
            {
                // Every read path here (both indexers, GetEnumerator and RummageTrashcan) runs
                // CheckTimeStamp and then OnAccess before m_diction is touched.
                CheckTimeStamp();
                OnAccess();
                    
                Object obj = m_diction[key];
                // A key that is not present yields null. Whether the caller gets that null or an
                // exception depends only on the root's IndexerThrowsException setting.
                if (obj == null && Root().IndexerThrowsException)
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);
                }

                return ((ApplicationBookingStoreRole)obj);
            }
        }

        /// <summary>
        /// Key is an Index
        /// </summary>
        public ApplicationBookingStoreRole this[int Index]
        {
            get
            {
                int currindex = -1;
                
                ApplicationBookingStoreRole child = null;
                
                // Without an order list, the position is the enumeration order. With three
                // members, Index 1 returns the second one enumerated. A negative or too-large
                // Index never matches, so the loop ends and null is returned.
                if (m_orderlist == null) 
                {
                    ApplicationBookingStoreRolesEnumerator Enumerator = GetEnumerator();
                    while (Enumerator.MoveNext())
                    {
                        currindex = currindex + 1;
                        child = Enumerator.Current;
                        if (currindex == Index) return child;
                    }
                }
                else
                {
                    // The order list is extended lazily, and only when the requested position lies
                    // beyond it. Each dictionary member whose Guid is not yet listed is appended
                    // under key Count. For example, a list holding 2 Guids and a dictionary of 3
                    // members gets the third Guid at key 2, and Index 2 then resolves to it.
                    if (Index >= m_orderlist.Count)
                    {
                        DataObjectBase dataobjectbase;
                        Guid dataguid; 
                        foreach(System.Collections.DictionaryEntry entry in m_diction)
                        {
                            dataobjectbase = (DataObjectBase) entry.Value;
                            dataguid = dataobjectbase.Identification();
                            if(!m_orderlist.ContainsValue(dataguid))
                            {
                                m_orderlist.Add(m_orderlist.Count, dataobjectbase.Identification());
                            }
                        }
                    }
                    if (Index < m_orderlist.Count)
                    {
						Guid indexguid = m_orderlist[Index];
						// Resolving through the Guid indexer repeats its checks, so a listed Guid
						// with no member either gives null or throws, as set on the root.
						child = this[indexguid];
						return child;
                    }
                }
                        
                // Reached when Index lies past the last member in either branch.
                return null;
                        
            }
        }

        //GetEnumerator
        public ApplicationBookingStoreRolesEnumerator GetEnumerator()
        {
            CheckTimeStamp();
            OnAccess();
            // The wrapper keeps the base enumerator's order, which is the dictionary order, not
            // the order in m_orderlist.
            return new ApplicationBookingStoreRolesEnumerator(base.GetEnumerator());
        }

        //RummageTrashcan
        public ApplicationBookingStoreRoles RummageTrashcan()
        {
            CheckTimeStamp();
            OnAccess();
            // The result has no parent and is read-only and flagged as trash. It shares this
            // collection's root and where clause, so a refresh of it queries the same scope.
            ApplicationBookingStoreRoles col = 
                new ApplicationBookingStoreRoles(null, true);
            col.m_isTrash = true;
            col.Root(Root());
            col.m_WhereClause = m_WhereClause;
            ApplicationBookingStoreRole datamember;
            foreach(object obj in m_trashcan)
            {
                // Trashcan entries whose value is null are skipped.
                datamember = (ApplicationBookingStoreRole)((System.Collections.DictionaryEntry)obj).Value;
                    
                if (datamember != null) 
                {
                    col.m_diction.Add(datamember.Identification(), datamember);
                }
            }
            // The store is asked only when the in-memory trashcan gave nothing. Members loaded
            // this way are written back into this collection's m_trashcan by Guid, so the next
            // call is served from memory.
            if (col.Count == 0)
            {
                try
                {
                    col.Refresh(true);
                    foreach(DataObjectBase datamember2 in col)
                    {
                        m_trashcan[datamember2.Identification()] = datamember2;
                    }
                }
                catch(Exception ex)
                {	
                    // A failed load is logged and swallowed. The caller then sees null, as for an
                    // empty trashcan.
                    AlnoLix.Tools.Log.LOG.WriteError(ex);
                }
            }
            // An empty result is reported as null, never as an empty collection.
            if (col.Count == 0)
                return null;
            else
                return col;
        }

		//Indexer2
        /// <summary>
        /// Key as a string
        /// </summary>
        public ApplicationBookingStoreRole this[String memberName]
        {
            get 
            {
                CheckTimeStamp();
                OnAccess();

                // A null name or no match gives null here. The root setting then decides between
                // returning null and throwing.
                ApplicationBookingStoreRole child = Name(memberName);
                if (child == null && Root().IndexerThrowsException)
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), memberName);
                }
            
                return child;
            }
        }

        //Contains
        public Boolean ContainsName(String name)
        {
            // This test goes through Name, so it is case-insensitive and false for a null name. It
            // does not consult IndexerThrowsException.
            return (Name(name) == null) ? false : true;
        }

        /// <summary>
        /// Name
        /// </summary>
        private ApplicationBookingStoreRole Name(System.String membername)
        {
            // A null name never matches any member.
            if (membername == null) { return null; }

            ApplicationBookingStoreRole child = null;
            ApplicationBookingStoreRolesEnumerator Enumerator = GetEnumerator();
            while (Enumerator.MoveNext())
            {
                child = Enumerator.Current;
                // Both sides are upper-cased, so "admin" matches a member named "ADMIN". Members
                // with a null Name are skipped, and the first match in enumeration order wins.
                if ((child != null) && (child.Name != null) && child.Name.ToUpper().Equals(membername.ToUpper()))
                {
                    return child;
                }
            }
            return null;
        }

        //Object Type
        public override string ObjectType()
        {
            // This string identifies the collection in the exceptions thrown by the indexers and
            // by Add.
            return "ProjectOrModelRole";
        }

        //Member Infos
        internal override string IdentificationColumn()
        {
            return ApplicationBookingStoreRole.MEMBER_ID;
        }

        internal override Boolean IsSsoMember()
        {
            return ApplicationBookingStoreRole.OBJECTGROUP_SSO;
        }

        internal override bool MultipleParentType()
        {
            return true;
        }

        internal override Boolean CheckoutEnabled()
        {
            return true;
        }

        //Members
        protected internal override DataObjectBase CreateMember(DataRow dr)
        {
            // new Guid throws FormatException when the identification cell does not hold Guid
            // text. This line is outside the try block, so that exception reaches the caller.
            Guid memberid = new Guid(dr[IdentificationColumn()].ToString());

            ApplicationBookingStoreRole child = Root().Factory.CreateApplicationBookingStoreRole(memberid, this, IsReadOnly);
            // Row values are applied only to a member that is neither valid nor checked out. A
            // member that is already loaded or checked out keeps its in-memory values.
            if (child != null && !child.IsValid && !child.IsCheckedout)
            {
                child.Refresh(dr);
            }
            try 
            {
                // Any exception in this block is ignored, for example a missing or non-numeric
                // StampStatus column. The member is then returned without InitStatus or
                // PostInitialize having completed.
                EObjectStatus memberstatus = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
                child.InitStatus(memberstatus, false);
                child.PostInitialize();
            } 
            catch (Exception) { }     
            return child;
        }

        //Add
        public ApplicationBookingStoreRole Add()
        {
            return Add(Guid.NewGuid());
        }

        public ApplicationBookingStoreRole Add(Guid id)
        {
            OnAccess();
            ApplicationBookingStoreRole datamember = null;

            // A read-only collection throws before the factory is called, so nothing is created.
            if (!IsReadOnly)
            {
                datamember = Root().Factory.CreateApplicationBookingStoreRole(id, this, IsReadOnly);
                if (datamember != null)
                {
                    // The order of steps is: status set to Inserted, then the parent store link
                    // when the parent is an ApplicationBookingStore, then PostInitialize, and
                    // finally insertion into the collection. Under any other parent the link is
                    // left unset.
                    datamember.InitStatus(EObjectStatus.Inserted, true);
                    if (m_Parent is ApplicationBookingStore)
                    {
                        datamember.ApplicationBookingStore = (ApplicationBookingStore)m_Parent;
                    }
                    datamember.PostInitialize();
                    AddMemberToCollection(datamember);					
                }
            }
            else throw new CollectionIsReadOnlyException(ObjectType());

            return datamember;
        }
   
        //Enumerator
        public class ApplicationBookingStoreRolesEnumerator
        {
            private System.Collections.IEnumerator baseEnumerator;

            public ApplicationBookingStoreRolesEnumerator(System.Collections.IEnumerator baseEnum)
            {
                baseEnumerator = baseEnum;
            }

            public bool MoveNext()
            {
                return baseEnumerator.MoveNext();
            }

            public ApplicationBookingStoreRole Current
            {
                get
                {
                    object Child = baseEnumerator.Current;
                    // Each base item must be a DictionaryEntry whose Value is a role. Any other
                    // shape throws InvalidCastException.
                    return (ApplicationBookingStoreRole)(((System.Collections.DictionaryEntry)Child).Value);
                }
            }

            public void Reset()
            {
                baseEnumerator.Reset();
            }

        } // end enumerator class
    }
}
