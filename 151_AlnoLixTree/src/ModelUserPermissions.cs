/*
 * Provides a typed collection of ModelUserPermission objects on top of DataCollectionBase. Members
 * are looked up by Guid in the base dictionary, or by position through an order list or by
 * enumeration, and CheckTimeStamp and OnAccess run before each read. Database rows become members
 * through CreateMember. Add creates members through the root's factory, marks them Inserted, links
 * them to a parent Model when there is one, and puts them in the collection. RummageTrashcan
 * builds a separate read-only collection of deleted members and reloads it from the store when the
 * trashcan is empty.
 */
using System;
using System.Collections;
using System.Data;

using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerLibrary;
using AlnoLix.ServerConnect;

namespace AlnoLix.Tree
{
    public class ModelUserPermissions : AlnoLix.Tree.DataCollectionBase
    {
        #region Constructing and Initializing

        protected internal ModelUserPermissions(AlnoLix.Tree.DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
        {
        }
        #endregion

        #region Public members
        /// <summary>
        /// This indexer is used to access and enumerate over collection.
        /// </summary>
        public AlnoLix.Tree.ModelUserPermission this[System.Guid key]
        {
            get
            {
                CheckTimeStamp();
                OnAccess();
                AlnoLix.Tree.ModelUserPermission _object = (AlnoLix.Tree.ModelUserPermission) this.m_diction[key];
                // An unknown key gives null, unless the root is set to make indexers throw.
                if( _object == null && Root().IndexerThrowsException){
                    throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(),key);
                }
                return _object;
            }   
        }

        /// <summary>
        /// This indexer is used to access and enumerate over collection.
        /// </summary>
        public AlnoLix.Tree.ModelUserPermission this[int Index]
        {
            get
            {
                int index = -1;
                AlnoLix.Tree.ModelUserPermission RetVal = null;

                // Without an order list, the position follows the dictionary's enumeration order.
                // Index 2 returns the third member enumerated, and a negative or too-large Index
                // falls through to null.
                if (this.m_orderlist == null)
                {
                    AlnoLix.Tree.ModelUserPermissions.ModelUserPermissionsEnumerator modelUserPermissionsEnum = this.GetEnumerator();
                    while (modelUserPermissionsEnum.MoveNext())
                    {
                        index++;
                        RetVal = modelUserPermissionsEnum.Current;
                        if (index == Index) return RetVal;
                    }
                }
                else
                {
                    // When the position lies past the order list, dictionary members not yet
                    // listed are added with keys that continue from the current count, so
                    // positions already given stay the same. With 3 listed ids and 5 members, the
                    // two missing ids get keys 3 and 4.
                    if (Index >= this.m_orderlist.Count)
                    {
                        foreach (DictionaryEntry de in this.m_diction)
                        {
                            DataObjectBase dob = (DataObjectBase)de.Value;
                            System.Guid id = dob.Identification ();
                            if (!this.m_orderlist.ContainsValue(id))
                            {
                                this.m_orderlist.Add (this.m_orderlist.Count,dob.Identification());
                            }
                        }
                    }
                    
                    if (Index < this.m_orderlist.Count)
                    {
                        System.Guid id = this.m_orderlist[Index];
                        // Going through the Guid indexer applies the timestamp check, the access
                        // hook and the missing-key rule again.
                        return this[id];
                    }
                } 
                return null;
            }
        }

        /// <summary>
        /// Returns typed enumerator over collection.
        /// </summary>
        /// <returns>Enumerator.</returns>
        public AlnoLix.Tree.ModelUserPermissions.ModelUserPermissionsEnumerator GetEnumerator()
        {
            CheckTimeStamp();
            OnAccess();
            return new AlnoLix.Tree.ModelUserPermissions.ModelUserPermissionsEnumerator(base.GetEnumerator());
        }
        /// <summary>
        /// Returns typed enumerator over trashcan collection of elements. This collection contains deleted elements. 
        /// </summary>
        /// <returns>Typed collection of ModelUserPermission. If there are no members in trachcan collection this method returns null.</returns>
        public AlnoLix.Tree.ModelUserPermissions RummageTrashcan()
        {
            CheckTimeStamp();
            OnAccess();
            // The trash collection has no parent and is read-only. m_isTrash marks it, and the
            // copied root and where clause scope its Refresh to the same data.
            AlnoLix.Tree.ModelUserPermissions trashObject = new AlnoLix.Tree.ModelUserPermissions(null, true);
            trashObject.m_isTrash = true;
            trashObject.Root(Root());
            trashObject.m_WhereClause = this.m_WhereClause;
            foreach (DictionaryEntry dicEntry in this.m_trashcan)
            {
                AlnoLix.Tree.ModelUserPermission _object = (AlnoLix.Tree.ModelUserPermission)dicEntry.Value;
                if (_object != null) trashObject.m_diction.Add(_object.Identification(), _object);
            }
            // The store is queried only when the trashcan gave no members. The refreshed members
            // are cached in this collection's trashcan, so later calls find them without a query.
            if (trashObject.Count == 0)
            {
                try
                {
                    trashObject.Refresh(true);
                    foreach (DataObjectBase _object in trashObject)
                    {
                        this.m_trashcan[_object.Identification()] = _object;
                    }
                }
                catch (System.Exception ex)
                {
                    // Errors are logged and swallowed, and the caller then gets null.
                    AlnoLix.Tools.Log.LOG.WriteError(ex);
                };
            }
            // An empty trash gives null, not an empty collection.
            if (trashObject.Count == 0) return null;
            return trashObject;
        }
        #endregion

       #region Protected and internal members
        /// <summary>
        /// This name appears in the missing-member and read-only exceptions raised by this
        /// collection.
        /// </summary>
        public override string ObjectType()
        {
            return "ProjectOrModelUserPermission";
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

        protected internal override DataObjectBase CreateMember(DataRow dr)
        {
            // The ID column is read as text and parsed into a Guid, so a malformed value throws
            // here.
            System.Guid obj_ID = new System.Guid(dr[IdentificationColumn()].ToString());
            AlnoLix.Tree.ModelUserPermission _object = Root().Factory.CreateModelUserPermission(obj_ID, this, IsReadOnly);
            // Row data is applied only to an object that is not yet valid and not checked out, so
            // the values of a checked-out object are not overwritten by the row.
            if (
                _object != null &&
                !_object.IsValid && !_object.IsCheckedout)
            {
                _object.Refresh(dr);
            }
            try
            {
                // The status comes from the StampStatus column. If reading or converting it fails,
                // the exception is ignored and the object is returned without InitStatus or
                // PostInitialize.
                EObjectStatus Status = (AlnoLix.ServerAPI.Database.EObjectStatus)(Convert.ToInt32(dr["StampStatus"]));
                _object.InitStatus(Status, false);
                _object.PostInitialize();
            }
            catch (System.Exception)
            {
            }
            return _object;
        }
        #endregion

        #region Internal members
        public AlnoLix.Tree.ModelUserPermission Add()
        {
            // Each call uses a new random Guid.
            return this.Add(System.Guid.NewGuid());            
        }
        public AlnoLix.Tree.ModelUserPermission Add(System.Guid id)
        {
            OnAccess();
            AlnoLix.Tree.ModelUserPermission newObject = null;
            // A read-only collection throws. If the factory returns null, Add returns null and
            // adds nothing.
            if (!IsReadOnly)
            {
                AlnoLix.Tree.ModelUserPermission _object = Root().Factory.CreateModelUserPermission(id, this, IsReadOnly);
                if (_object != null)
                {
                    _object.InitStatus(EObjectStatus.Inserted, true);
                    // Model is set only when the parent is a Model. Parents of other types leave
                    // it unset.
                    if (m_Parent is AlnoLix.Tree.Model)
                    {
                        _object.Model = (AlnoLix.Tree.Model)m_Parent;
                    }
                    _object.PostInitialize();
                    this.AddMemberToCollection(_object);
                    newObject = _object;
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(this.ObjectType());
            }
            return newObject;
        }
        #endregion

        #region Public enumerator
        /// <summary>
        /// Wraps the base enumerator, whose items are DictionaryEntry pairs, and exposes each
        /// pair's Value as a typed member.
        /// </summary>
        public class ModelUserPermissionsEnumerator
        {
            private IEnumerator baseEnumerator;
            public ModelUserPermissionsEnumerator(
                IEnumerator baseEnum)
            {
                baseEnumerator = baseEnum;
            }
            public bool MoveNext()
            {
                return baseEnumerator.MoveNext();
            }
            public AlnoLix.Tree.ModelUserPermission Current
            {
                get
                {
                    object _object = baseEnumerator.Current;
                    return (AlnoLix.Tree.ModelUserPermission)((DictionaryEntry)_object).Value;
                }
            }
            public void Reset()
            {
                baseEnumerator.Reset();
            }
        }
        #endregion
    }
}
