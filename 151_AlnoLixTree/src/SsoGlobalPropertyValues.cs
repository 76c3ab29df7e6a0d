using System;
using System.Collections;
using System.Data;

using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;
using AlnoLix.Tools.Log;

namespace AlnoLix.Tree
{
    /// <summary>
    /// Root SsoGlobalPropertyValues class. 
    /// </summary>
    public class SsoGlobalPropertyValues : DataCollectionBase
    {
        /// <summary>
        /// Constructor of the class called by the factory component to create new objects
        /// </summary>
        /// <param name="Parent">Pointer to the object that holds this collection.</param> 
        /// <param name="ReadOnly">Flag indicates that the member objects shall be created in read only mode.</param> 
        protected internal SsoGlobalPropertyValues(DataObjectBase Parent, bool ReadOnly)
            : base(Parent, ReadOnly)
        {
        }

        /// <summary>
        /// SsoGlobalPropertyValue access by the object key (ID)
        /// </summary>
        public SsoGlobalPropertyValue this[Guid key]
        {
            get
            {
                // The time stamp check and OnAccess run before the lookup. A missing key gives
                // null, or throws when Root().IndexerThrowsException is set.
                CheckTimeStamp();
                OnAccess();
                object result = m_diction[key];
                if (result == null && this.Root().IndexerThrowsException)
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);
                }

                return ((SsoGlobalPropertyValue)result);
            }
        }

        /// <summary>
        /// SsoGlobalPropertyValue access by the index
        /// </summary>
        public SsoGlobalPropertyValue this[int Index]
        {
            // Without an order list this walks the enumerator, so a call costs up to Count steps,
            // and an index past the end gives null. With an order list, an index beyond its end
            // first appends every dictionary member not yet listed, in dictionary order, at the
            // next free position. Example: a list of 2 and a dictionary of 4 with Index 3 appends
            // the two missing members at 2 and 3 and returns the one at 3.
            get
            {
                int i = -1;
                SsoGlobalPropertyValue item = null;

                if (m_orderlist == null)
                {
                    SsoGlobalPropertyValuesEnumerator e = GetEnumerator();
                    while (e.MoveNext())
                    {
                        ++i;
                        item = e.Current;
                        if (i == Index)
                        {
                            return item;
                        }
                    }
                }
                else
                {
                    // The current orderlist may not match the diction size,
                    // so it is completed bit by bit with the missing members.

                    if (Index >= m_orderlist.Count)
                    {/* build the correct order list */
                        foreach (DictionaryEntry entry in m_diction)
                        {
                            DataObjectBase obj = (DataObjectBase)entry.Value;
                            Guid objectId = obj.Identification();
                            if (!m_orderlist.ContainsValue(objectId))
                            {
                                m_orderlist.Add(m_orderlist.Count, obj.Identification());
                            }
                        }
                    }
                    if (Index < m_orderlist.Count)
                    {
                        Guid itemkey = m_orderlist[Index];
                        // The lookup goes through this[Guid], so a listed key no longer in the
                        // dictionary can throw instead of returning null.
                        return this[itemkey];
                    }
                    else
                    {
                        return null;
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// returns the Enumerator of a collection
        /// </summary>
        /// <returns></returns>
        public SsoGlobalPropertyValuesEnumerator GetEnumerator()
        {
            CheckTimeStamp();
            OnAccess();
            return new SsoGlobalPropertyValuesEnumerator(base.GetEnumerator());
        }

        /// <summary>
        ///  A new collection is returned, that can be used to rummage through the trashcan
        /// </summary>
        /// <returns>SsoGlobalPropertyValues</returns>
        public SsoGlobalPropertyValues RummageTrashcan()
        {
            // The result is a separate read-only collection marked as trash that shares Root and
            // the where clause. It is filled first from the cached trashcan, skipping null
            // entries. Only when that leaves it empty is it refreshed from the database, and the
            // loaded objects are then cached in this trashcan. A failure there is logged, not
            // thrown. When nothing is found the result is null, not an empty collection.
            CheckTimeStamp();
            OnAccess();
            SsoGlobalPropertyValues coll = new SsoGlobalPropertyValues(null, true);
            coll.m_isTrash = true;
            // must not enable trash flag (collection fops) on callers instance
            coll.Root(Root());
            coll.m_WhereClause = m_WhereClause;
            SsoGlobalPropertyValue obj;
            foreach (DictionaryEntry kvp in m_trashcan)
            {
                obj = (SsoGlobalPropertyValue)kvp.Value;
                if (obj != null)
                {
                    coll.m_diction.Add(obj.Identification(), obj);
                }
            }
            if (coll.Count == 0)
            {
                try
                {
                    coll.Refresh(true);
                    foreach (SsoGlobalPropertyValue theobj in coll)
                    {
                        m_trashcan[theobj.Identification()] = theobj;
                    }
                }
                catch (Exception exc)
                {
                    LOG.WriteError(exc);
                }
            }
            if (coll.Count == 0)
            {
                return null;
            }
            return coll;
        }

        /// <summary>
        /// Collection type holder for all member objects. The object type is  a string equals to the first 8 characters of the user name of the owner of that type.
        /// </summary>
        /// <returns>String</returns> 
        public override String ObjectType()
        {
            return SsoGlobalPropertyValue.OBJECT_TYPE;
        }

        internal override string IdentificationColumn()
        {
            // you will never have to change this function
            return SsoGlobalPropertyValue.MEMBER_ID;
        }

        internal override bool IsSsoMember()
        {
            // you will never have to change this function
            return SsoGlobalPropertyValue.OBJECTGROUP_SSO;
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
        /// new Guid throws when the ID column does not hold a GUID string. The row is applied only
        /// to an object that is neither valid nor checked out, so a cached or edited member keeps
        /// its state. A missing or unconvertible StampStatus is ignored, and PostInitialize is then
        /// skipped as well.
        /// </summary>
        protected internal override DataObjectBase CreateMember(DataRow dr)
        {

            Guid objectId = new Guid(dr[IdentificationColumn()].ToString());
            SsoGlobalPropertyValue obj = Root().Factory.CreateSsoGlobalPropertyValue(objectId, this, IsReadOnly);
            if (obj != null)
            {
                if (!obj.IsValid && !obj.IsCheckedout)
                {
                    obj.Refresh(dr);
                }
            }

            try
            {
                EObjectStatus status = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
                obj.InitStatus(status, false);
                obj.PostInitialize();
            }
            catch (Exception)
            {
                // Ignore exception if status is not defined in DW, so we don't get problem with old DW system
            }

            return obj;
        }

        /// <summary>
        /// This function adds a new member to the collection. The member is initialized
        /// with a new and unique id, so the ID, that is returned by the Identification() function
        /// during creation time, may be different from the id on database level.
        /// </summary>
        /// <returns>SsoGlobalPropertyValue</returns>
        public SsoGlobalPropertyValue Add()
        {
            return Add(Guid.NewGuid());
        }

        /// <summary>
        /// This function adds a new member to the collection. The member is initialized
        /// with the passed id. This method is required to synchronize the object
        /// with an existing object with the same id.
        /// </summary>
        /// <param name="id">Contains the ID of the Object</param>
        /// <returns>SsoGlobalPropertyValue</returns>
        public SsoGlobalPropertyValue Add(Guid id)
        {
            OnAccess();
            SsoGlobalPropertyValue obj = null;
            // A read-only collection throws. When the factory returns null, nothing is added and
            // null is returned.
            if (!IsReadOnly)
            {
                obj = Root().Factory.CreateSsoGlobalPropertyValue(id, this, IsReadOnly);
                if (obj != null)
                {
                    obj.InitStatus(EObjectStatus.Inserted, true);
                    obj.PostInitialize();

                    // add member to the collection
                    AddMemberToCollection(obj);
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(ObjectType());
            }
            return obj;
        }

        /// <summary>
        /// Root SsoGlobalPropertyValueiterator class. Access is defined by standard IEnumerator insterface
        /// </summary>
        public class SsoGlobalPropertyValuesEnumerator
        {
            // Declare an enumerator to implement iteration.
            private IEnumerator baseEnumerator;

            /// <summary>
            /// Wraps the base enumerator; Current expects DictionaryEntry items and returns their
            /// value.
            /// </summary>
            public SsoGlobalPropertyValuesEnumerator(IEnumerator baseEnum)
            {
                this.baseEnumerator = baseEnum;
            }

            public bool MoveNext()
            {
                return baseEnumerator.MoveNext();
            }
            public SsoGlobalPropertyValue Current
            {
                get
                {
                    object entryAsObject = baseEnumerator.Current;
                    DictionaryEntry entry = (DictionaryEntry)entryAsObject;
                    return ((SsoGlobalPropertyValue)entry.Value);
                }
            }
            public void Reset()
            {
                baseEnumerator.Reset();
            }

        }

    }
}
