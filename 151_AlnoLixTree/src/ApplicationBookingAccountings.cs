/*
 * Holds ApplicationBookingAccounting objects in the base class's m_diction, keyed by Guid, and
 * offers lookup by Guid or by position, typed enumeration, a trashcan view, creation of members
 * from data rows, and adding new members. Lookups, enumeration and the trashcan view call
 * CheckTimeStamp and OnAccess before reading m_diction. Positional lookup uses m_orderlist when it
 * exists, and otherwise counts steps of the typed enumerator. Members always come from the root's
 * Factory, whether built from a server row in CreateMember or created fresh in Add.
 */
namespace AlnoLix.Tree
{
    using System;
    using System.Collections;
    using AlnoLix.ServerAPI.Database;
    using AlnoLix.Tools;
    
    public class ApplicationBookingAccountings : DataCollectionBase
    {
        protected internal ApplicationBookingAccountings(DataObjectBase Parent, bool ReadOnly) : 
                base(Parent, ReadOnly)
        {
        }
    
    
        // indexer
        public ApplicationBookingAccounting this[System.Guid key]
        {
            get
            {
                CheckTimeStamp();
                this.OnAccess();
                
                // A null result means the key is absent. It throws only when the root's
                // IndexerThrowsException is set, and otherwise null is returned to the caller.
                object tmpobj = m_diction[key];
                if ((tmpobj == null && this.Root().IndexerThrowsException))
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);
                }
                return ((ApplicationBookingAccounting)(tmpobj));
            }
        }
        
        public ApplicationBookingAccounting this[int Index]
        {
            get
            {
                // With no order list, position is the number of MoveNext steps taken. Index 2
                // returns the third item the enumerator yields, and an Index past the end falls
                // through to null. The cost grows with Index.
                int i = -1;
                ApplicationBookingAccounting _item = null;
                
                // ordered or not ?
                if ((m_orderlist == null))
                {
                    // no, return over iteration
                    ApplicationBookingAccountingsEnumerator myenum = GetEnumerator();
                    while (myenum.MoveNext())
                    {
                        i = (i + 1);
                        _item = myenum.Current;
                        if ((i == Index))
                        {
                            return _item;
                        }
                    }
                }
                else
                {
                    // When Index is past the order list, every member whose Guid is not yet listed
                    // is appended under key m_orderlist.Count. With 3 listed entries and 5
                    // members, the two missing ones get keys 3 and 4.
                    if ((Index >= m_orderlist.Count))
                    {
                        foreach (DictionaryEntry _newent in m_diction)
                        {
                            DataObjectBase _curobjectbase = ((DataObjectBase)(_newent.Value));
                            System.Guid _itemval = _curobjectbase.Identification();
                            if (!m_orderlist.ContainsValue(_itemval))
                            {
                                m_orderlist.Add(m_orderlist.Count, _curobjectbase.Identification());
                            }
                        }
                    }
                    // The position resolves to a Guid and goes through the Guid indexer, so the
                    // timestamp check and the IndexerThrowsException rule apply here too.
                    if ((Index < m_orderlist.Count))
                    {
                        System.Guid _itemval = m_orderlist[Index];
                        return this[_itemval];
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Typed wrapper over the base enumerator. It lets foreach over this collection yield
        /// ApplicationBookingAccounting items directly.
        /// </summary>
        public class ApplicationBookingAccountingsEnumerator 
        {        
            private System.Collections.IEnumerator baseEnumerator;
            
            public ApplicationBookingAccountingsEnumerator(System.Collections.IEnumerator baseEnum)
             {
                baseEnumerator = baseEnum;
            }
            
            public bool MoveNext()
            {
                return baseEnumerator.MoveNext();
            }
            
            public  ApplicationBookingAccounting Current
            {
                get
                {
                    object _curo = baseEnumerator.Current;
                    // The base enumerator must yield DictionaryEntry items whose Value is an
                    // ApplicationBookingAccounting, or the casts throw InvalidCastException.
                    return ((ApplicationBookingAccounting)(((DictionaryEntry)(_curo)).Value));
                }
            }
            
            public void Reset()
            {
                baseEnumerator.Reset();
            }
        }
        
        public ApplicationBookingAccountingsEnumerator GetEnumerator()
        {
            this.CheckTimeStamp();
			this.OnAccess();
            return new ApplicationBookingAccountingsEnumerator(base.GetEnumerator());
        }
        
        /// <summary>
        /// Builds a read-only collection with no parent and m_isTrash set, which shares this root
        /// and where clause. It is filled from m_trashcan first and loaded from the server only if
        /// that gives nothing. It returns null, never an empty collection, when both sources are
        /// empty.
        /// </summary>
        public ApplicationBookingAccountings RummageTrashcan()
        {
            this.CheckTimeStamp();
            this.OnAccess();
            ApplicationBookingAccountings _returncoll = new ApplicationBookingAccountings(null, true);
            _returncoll.m_isTrash = true;
            _returncoll.Root(this.Root());
            _returncoll.m_WhereClause = this.m_WhereClause;
            
            // load from trashcan
            foreach (object o in m_trashcan)
            {
                ApplicationBookingAccounting _item = ((ApplicationBookingAccounting)(((DictionaryEntry)(o)).Value));
                if (_item != null)
                {
                    _returncoll.m_diction.Add(_item.Identification(), _item);
                }
            }
            // no load from trashcan, so load from server
            if ((_returncoll.Count == 0))
            {
                try
                {
                    // Server results are written back into m_trashcan, so the next call is served
                    // from memory. A failure is only logged, which leaves the collection empty and
                    // the method returning null.
                    _returncoll.Refresh(true);
                    // update trashcan after load
                    foreach (DataObjectBase _item in _returncoll)
                    {
                        m_trashcan[_item.Identification()] = _item;
                    }
                }
                catch (System.Exception ex)
                {
                    AlnoLix.Tools.Log.LOG.WriteError(ex);
                }
            }
            if ((_returncoll.Count == 0))
            {
                return null;
            }
            return _returncoll;
        }
        
        public override string ObjectType()
        {
            return "ApplicationBookingAccounting";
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
        internal ApplicationBookingData  Parent
        {
            get
            {
                return ((ApplicationBookingData)(m_Parent));
            }
        }
        
        /// <summary>
        /// The row's ID column text is parsed into a Guid, and the item comes from the factory. The
        /// item is refreshed from the row only when it is not yet valid and not checked out, so a
        /// checked-out item keeps its local values.
        /// </summary>
        protected internal override DataObjectBase CreateMember(System.Data.DataRow dr)
        {
            System.Guid ID = new System.Guid(dr[this.IdentificationColumn()].ToString());
            ApplicationBookingAccounting _item = this.Root().Factory.CreateApplicationBookingAccounting(ID, this, IsReadOnly);
            if (((_item != null) 
                        && (!_item.IsValid && !_item.IsCheckedout)))
            {
                _item.Refresh(dr);
            }
            try
            {
                // A missing or non-numeric StampStatus column is swallowed, which skips InitStatus
                // and PostInitialize. A null item also lands in this catch and is returned as
                // null.
                EObjectStatus _objectstatus = ((EObjectStatus)(Convert.ToInt32(dr["StampStatus"])));
                _item.InitStatus(_objectstatus, false);
                _item.PostInitialize();
            }
            catch (Exception)
            {
            }
            return _item;
        }
    
        //= Updating
        public ApplicationBookingAccounting Add()
        {
            // Each call gets a fresh random Guid as the new member's ID.
            return this.Add(System.Guid.NewGuid());
        }
        
        public ApplicationBookingAccounting Add(System.Guid id)
        {
            this.OnAccess();
            ApplicationBookingAccounting _returnobj = null;
            // A read-only collection throws. If the factory returns null, nothing is added and
            // null is returned.
            if (!IsReadOnly)
            {
                ApplicationBookingAccounting _item = this.Root().Factory.CreateApplicationBookingAccounting(id, this, IsReadOnly);
                if ((_item != null))
                {
                    // Order matters: the item is marked Inserted, linked to the parent's ID, and
                    // post-initialized before it joins the collection.
                    _item.InitStatus(EObjectStatus.Inserted, true);
                    _item.IDApplicationBookingData = m_Parent.Identification();
                    _item.PostInitialize();
                    this.AddMemberToCollection(_item);
                    _returnobj = _item;
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(ObjectType());
            }
            return _returnobj;
        }
    
    }
}
