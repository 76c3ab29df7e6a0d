/*
 * Holds the VisualFrameworkStatusBarItem members of a parent VisualFramework, keyed by Guid in
 * m_diction. Members can be looked up by Guid, by position or by case-insensitive name, and most
 * public entry points call CheckTimeStamp and OnAccess before reading. Lookups that miss return
 * null, or throw when the root's IndexerThrowsException is set. CreateMember turns a DataRow into
 * a member, while Add builds a new inserted member linked to the parent's identification.
 * RummageTrashcan copies entries from m_trashcan into a separate read-only collection, loading
 * them first if none are cached.
 */
using System;
using System.Collections;
using System.Data;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;
using AlnoLix.Tools.Log;

namespace AlnoLix.Tree
{


    ////////////////////////////////////////////////////////////////////////////////
    // VisualFrameworkStatusBarItems class
    ////////////////////////////////////////////////////////////////////////////////
    public class VisualFrameworkStatusBarItems : DataCollectionBase
    {
        protected internal VisualFrameworkStatusBarItems(DataObjectBase Parent, bool ReadOnly)
            : base(Parent, ReadOnly)
        {
        }
        #region VisualFrameworkStatusBarItems

        public VisualFrameworkStatusBarItem this[System.Guid key]
        {
            get
            {
                // Check if the collection has been changed
                CheckTimeStamp();
                OnAccess();

                // A missing key gives null here, so whether the caller sees null or an exception
                // depends only on the root setting checked next.
                object ao = m_diction[key];
                if (ao == null && Root().IndexerThrowsException)
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);
                }

                return (VisualFrameworkStatusBarItem)ao;
            }

        }
        #endregion

        public VisualFrameworkStatusBarItem this[int Index]
        {
            get
            {
                // Without an order list, the position is the enumeration order of the dictionary,
                // and a negative or too large Index falls through to null.
                int i = -1;

                if (m_orderlist == null)
                {
                    foreach (VisualFrameworkStatusBarItem ao in this)
                    {
                        i++;
                        if (i == Index)
                        {
                            return ao;
                        }
                    }
                }
                else
                {
                    // Before a lookup past the end, the order list is padded with every dictionary
                    // id it lacks, keyed by the next free position; with 2 listed ids and 5
                    // members, the 3 others get keys 2, 3 and 4.
                    if (Index >= m_orderlist.Count)  // Create orderlist to full collection
                    {
                        foreach (DictionaryEntry de in m_diction)
                        {
                            DataObjectBase ao = (DataObjectBase)de.Value;
                            System.Guid g = ao.Identification();
                            if (!m_orderlist.ContainsValue(g))
                            {
                                m_orderlist.Add(m_orderlist.Count, ao.Identification());
                            }
                        }
                    }

                    if (Index < m_orderlist.Count)
                    {
                        System.Guid g = m_orderlist[Index];
                        // Goes through the Guid indexer, so the timestamp check and the
                        // throw-on-missing rule apply here too.
                        return this[g];
                    }
                }

                return null;
            }
        }

        public VisualFrameworkStatusBarItemsEnumerator GetEnumerator()
        {
            CheckTimeStamp();
            OnAccess();

            return new VisualFrameworkStatusBarItemsEnumerator(base.GetEnumerator());
        }

        public class VisualFrameworkStatusBarItemsEnumerator
        {
            IEnumerator baseEnumerator;
            public VisualFrameworkStatusBarItemsEnumerator(IEnumerator baseEnum)
            {
                baseEnumerator = baseEnum;
            }

            public bool MoveNext()
            {
                return baseEnumerator.MoveNext();
            }

            public VisualFrameworkStatusBarItem Current
            {
                get
                {
                    object obj = baseEnumerator.Current;
                    // The base enumerator yields DictionaryEntry pairs, so the item is taken from
                    // Value rather than cast directly.
                    return (VisualFrameworkStatusBarItem)((DictionaryEntry)obj).Value;
                }
            }

            public void Reset()
            {
                baseEnumerator.Reset();
            }

        }

        internal override string IdentificationColumn()
        {
            return "ID";
        }

        public VisualFrameworkStatusBarItems RummageTrashcan()
        {
            CheckTimeStamp();
            OnAccess();
            // The trash view has no parent, cannot be changed, and shares this collection's root
            // and where clause.
            VisualFrameworkStatusBarItems aos = new VisualFrameworkStatusBarItems(null, true);
            aos.m_isTrash = true;
            aos.Root(Root());
            aos.m_WhereClause = m_WhereClause;
            foreach (object ao in m_trashcan)
            {
                VisualFrameworkStatusBarItem a = (VisualFrameworkStatusBarItem)((DictionaryEntry)ao).Value;
                if (a != null)
                {
                    aos.m_diction.Add(a.Identification(), a);
                }
            }

            if (aos.Count == 0)
            {
                try
                {
                    // Runs only when nothing was cached; loaded members are stored in m_trashcan
                    // by id so later calls reuse them, and a load failure is only logged.
                    aos.Refresh(true);

                    foreach (DataObjectBase obj in aos)
                    {
                        m_trashcan[obj.Identification()] = obj;
                    }
                }
                catch (Exception ee)
                {
                    LOG.WriteError(ee);
                }
            }

            // An empty trash result is reported as null, not as an empty collection.
            if (aos.Count == 0)
            {
                return null;
            }

            return aos;
        }

        public VisualFrameworkStatusBarItem this[string memberName]
        {
            get
            {
                // Check if the collection has been changed
                CheckTimeStamp();
                OnAccess();

                VisualFrameworkStatusBarItem ao = this.Name(memberName);

                if (ao == null && Root().IndexerThrowsException)
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), memberName);
                }

                return ao;
            }
        }

        public bool ContainsName(string name)
        {
            return !(this.Name(name) == null);
        }

        private VisualFrameworkStatusBarItem Name(string membername)
        {
            if (membername == null) return null;

            VisualFrameworkStatusBarItem ao = null;

            foreach (VisualFrameworkStatusBarItem a in this)
            {
                ao = a;
                // Both sides are upper-cased, so "Status" matches "STATUS"; items with a null Name
                // are skipped and the first match wins.
                if (ao != null && ao.Name != null && ao.Name.ToUpper().Equals(membername.ToUpper()))
                {
                    return ao;
                }
            }
            return null;
        }

        public override string ObjectType()
		{
            return "VisualFrameworkStatusBarItem";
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

        internal VisualFramework Parent
        {
            get
            {
                return (VisualFramework)m_Parent;
            }
        }

		protected internal override DataObjectBase CreateMember(DataRow dr)
        {
            // The ID column value is parsed through its string form into the Guid the factory uses
            // for this member.
            System.Guid g = new System.Guid(dr[IdentificationColumn()].ToString());
			VisualFrameworkStatusBarItem ao = Root().Factory.CreateVisualFrameworkStatusBarItem(g, this, IsReadOnly);

            // A member that is already valid or checked out is not refreshed, so its current
            // values are not replaced by the row.
            if (ao != null && !ao.IsValid && !ao.IsCheckedout)
            {
                ao.Refresh(dr);
            }

            // Telling the object the status
            try
            {
                // Any failure while reading StampStatus or initialising the status is swallowed,
                // and the member is still returned.
                EObjectStatus t = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
                ao.InitStatus(t, false);
                ao.PostInitialize();
            }
            catch (Exception)
            {
            }

            return ao;
        }

        public VisualFrameworkStatusBarItem Add()
        {
            return this.Add(System.Guid.NewGuid());
        }

        public VisualFrameworkStatusBarItem Add(System.Guid id)
        {
            OnAccess();
            VisualFrameworkStatusBarItem vfsbi = null;

            if (!IsReadOnly)
            {
                // Factory result may be null, in which case nothing is added and Add returns null.
                VisualFrameworkStatusBarItem ao = Root().Factory.CreateVisualFrameworkStatusBarItem(id, this, IsReadOnly);
                if (ao != null)
                {
                    ao.InitStatus(EObjectStatus.Inserted, true);
                    // Links the new item to the owning framework before PostInitialize and before
                    // it joins the collection.
                    ao.IDVisualFramework = m_Parent.Identification();
                    ao.PostInitialize();
                    this.AddMemberToCollection(ao);
                    vfsbi = ao;
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(ObjectType());
            }

            return vfsbi;
        }
	}

}
