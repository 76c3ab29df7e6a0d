/*
 * Holds the DatabaseProvider members of one parent in m_diction and offers lookup by Guid, by
 * position and by case-insensitive name, plus creation of new members and a read-only view of
 * removed ones. The Guid and name indexers, GetEnumerator and RummageTrashcan call CheckTimeStamp
 * and OnAccess before reading. The position lookup reaches those calls through GetEnumerator or
 * the Guid indexer. CreateMember turns a loaded DataRow into a member through the root's factory,
 * and Add builds a member with Inserted status and registers it. The nested enumerator unwraps
 * dictionary entries so that callers and foreach loops receive typed members.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Linq;


namespace AlnoLix.Tree
{
    public class DatabaseProviders : DataCollectionBase
    {
        #region Class constructors, destructors

        /// <summary>
        /// Both arguments go straight to the base; RummageTrashcan uses this with a null parent and
        /// true to build its read-only result.
        /// </summary>
        protected internal DatabaseProviders(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
        {
        }

        #endregion

        #region Class Property Declarations

        public DatabaseProvider this[Guid key]
        {
            get
            {
                CheckTimeStamp();
                OnAccess();
                // An unknown key yields null here; whether that null becomes
                // MemberDoesNotExistOrIsNotAccessibleException depends only on the root's
                // IndexerThrowsException flag.
                object res = m_diction[key];
                if (res == null && this.Root().IndexerThrowsException)
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);
                }
                return (DatabaseProvider)res;
            }
        }

        public DatabaseProvider this[Int32 Index]
        {
            get
            {
                Int32 i = -1;
                DatabaseProvider member = null;
                // Without an order list, the position is counted in enumeration order, so Index 2
                // returns the third member yielded. A negative Index, or one at or past the member
                // count, ends the loop and falls through to null.
                if (m_orderlist == null)
                {
                    DatabaseProvidersEnumerator dictEnum = this.GetEnumerator();
                    while (dictEnum.MoveNext())
                    {
                        i++;
                        member = dictEnum.Current;
                        if (i == Index)
                        {
                            return member;
                        }
                    }
                }
                else
                {


                    // When Index is past the cached order, each member id not yet listed is
                    // appended under the key m_orderlist.Count, which keeps the keys consecutive.
                    // Example: with 3 listed ids and 5 members, the two missing ids get keys 3 and
                    // 4, so a request for Index 4 then resolves.
                    if (Index >= m_orderlist.Count)
                    {
                        foreach (DictionaryEntry item in m_diction)
                        {
                            DataObjectBase tmpmember = (DataObjectBase)item.Value;
                            Guid id = tmpmember.Identification();
                            if (!m_orderlist.ContainsValue(id))
                            {
                                m_orderlist.Add(m_orderlist.Count, tmpmember.Identification());

                            }
                        }
                    }

                    if (Index < m_orderlist.Count)
                    {
                        // The position maps to a Guid and the lookup goes through the Guid
                        // indexer, so the timestamp check and the IndexerThrowsException rule
                        // apply here as well.
                        Guid CachedKey = m_orderlist[Index];
                        return this[CachedKey];
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// foreach binds to this public method by pattern, so loops over this collection, including
        /// the one in RummageTrashcan, receive DatabaseProvider values rather than DictionaryEntry
        /// items.
        /// </summary>
        public DatabaseProvidersEnumerator GetEnumerator()
        {
            CheckTimeStamp();
            OnAccess();
            return new DatabaseProvidersEnumerator(base.GetEnumerator());
        }

        /// <summary>
        /// Returns a read-only collection with no parent that shares this root and where clause and
        /// holds the removed members, or null when there are none.
        /// </summary>
        public DatabaseProviders RummageTrashcan()
        {
            CheckTimeStamp();
            OnAccess();
            DatabaseProviders col = new DatabaseProviders(null, true);
            col.m_isTrash = true;
            col.Root(this.Root());

            col.m_WhereClause = m_WhereClause;
            DatabaseProvider item;
            // Null entries in m_trashcan are skipped; the others are keyed by their
            // Identification.
            foreach (DictionaryEntry trashItem in m_trashcan)
            {
                item = (DatabaseProvider)trashItem.Value;
                if (item != null)
                {
                    col.m_diction.Add(item.Identification(), item);
                }
            }
            // Only when nothing was cached does the new collection call Refresh(true); the members
            // it loads are stored back into m_trashcan so a later call finds them without another
            // refresh. Any exception is logged and swallowed, and the result then counts as empty.
            if (col.Count == 0)
            {
                try
                {
                    col.Refresh(true);
                    foreach (DataObjectBase member in col)
                    {
                        m_trashcan[member.Identification()] = member;
                    }
                }
                catch (Exception e)
                {
                    AlnoLix.Tools.Log.LOG.WriteError(e);
                }
            }
            if (col.Count == 0)
            {
                return null;
            }
            return col;
        }

        public DatabaseProvider this[String memberName]
        {
            get
            {
                CheckTimeStamp();
                OnAccess();
                DatabaseProvider res = Name(memberName);
                if (res == null && this.Root().IndexerThrowsException)
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), memberName);
                }
                return res;
            }
        }

        public bool ContainsName(String name)
        {
            // Uses the same scan as the string indexer but never throws for a missing name.
            return !(Name(name) == null);
        }

        /// <summary>
        /// Compares upper-cased names, so "abc" matches "ABC". The first match in enumeration order
        /// wins, and a null argument or a member whose Name is null never matches.
        /// </summary>
        private DatabaseProvider Name(String membername)
        {
            if (membername == null)
            {
                return null;
            }
            DatabaseProvider member = null;
            DatabaseProvidersEnumerator dictEnum = this.GetEnumerator();
            while (dictEnum.MoveNext())
            {
                member = dictEnum.Current;

                if (member != null &&
                        member.Name != null &&
                        member.Name.ToUpper().Equals(membername.ToUpper()))
                {
                    return member;
                }
            }
            return null;
        }




        #endregion


        public override string ObjectType()
        {
            return "DatabaseProvider";
        }

        internal override string IdentificationColumn()
        {
            return DatabaseProvider.MEMBER_ID;
        }

        internal override bool IsSsoMember()
        {
            return DatabaseProvider.OBJECTGROUP_SSO;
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
        /// The member id is parsed from the row's identification column. A member that is already
        /// valid or checked out keeps its current state instead of being overwritten from the row.
        /// </summary>
        protected internal override DataObjectBase CreateMember(DataRow dr)
        {
            Guid id = new Guid(dr[IdentificationColumn()].ToString());
            DatabaseProvider tmp = this.Root().Factory.CreateDatabaseProvider(id, this, IsReadOnly);
            if (tmp != null && !tmp.IsValid && !tmp.IsCheckedout)
            {
                tmp.Refresh(dr);
            }
            // The status comes from the integer StampStatus column. Any failure in this block,
            // such as a missing column or a null member, is swallowed, and the member is returned
            // without the remaining steps.
            try
            {
                AlnoLix.ServerAPI.Database.EObjectStatus status = (AlnoLix.ServerAPI.Database.EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
                tmp.InitStatus(status, false);
                tmp.PostInitialize();
            }
            catch (Exception)
            { }

            return tmp;
        }

        /// <summary>
        /// Delegates with a freshly generated Guid.
        /// </summary>
        public DatabaseProvider Add()
        {
            return Add(Guid.NewGuid());
        }

        /// <summary>
        /// A read-only collection throws CollectionIsReadOnlyException, and a null from the factory
        /// yields null. The status is set to Inserted and PostInitialize runs before the member is
        /// added to the collection.
        /// </summary>
        public DatabaseProvider Add(Guid id)
        {
            OnAccess();
            DatabaseProvider obj = null;
            if (!IsReadOnly)
            {
                DatabaseProvider tmp = this.Root().Factory.CreateDatabaseProvider(id, this, IsReadOnly);
                if (tmp != null)
                {
                    tmp.InitStatus(AlnoLix.ServerAPI.Database.EObjectStatus.Inserted, true);
                    tmp.PostInitialize();
                    AddMemberToCollection(tmp);
                    obj = tmp;
                }
            }
            else
            {
                throw (new CollectionIsReadOnlyException(ObjectType()));
            }
            return obj;
        }
        /// <summary>
        /// Wraps the base enumerator of dictionary entries; Current casts each entry's Value, so a
        /// value that is not a DatabaseProvider throws InvalidCastException.
        /// </summary>
        public class DatabaseProvidersEnumerator
        {
            private IEnumerator baseEnumerator;
            public DatabaseProvidersEnumerator(IEnumerator baseEnum)
            {
                baseEnumerator = baseEnum;
            }
            public bool MoveNext() { return baseEnumerator.MoveNext(); }

            public DatabaseProvider Current
            {
                get
                {
                    object o = baseEnumerator.Current;
                    return (DatabaseProvider)((DictionaryEntry)o).Value;
                }
            }

            public void Reset() { baseEnumerator.Reset(); }

        }


    }
}
