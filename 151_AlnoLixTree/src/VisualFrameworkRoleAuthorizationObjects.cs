/*
 * Holds VisualFrameworkRoleAuthorizationObject members in the base collection's keyed store and
 * gives typed lookup by GUID or by position, enumeration, a trash view and creation of new
 * members. Reads by key and by enumeration first call CheckTimeStamp and OnAccess; the position
 * indexer reaches the members through one of those two paths. Loading from the database goes
 * through CreateMember, which asks the root's factory for each object and then applies the row's
 * stored status. Add builds new members in the Inserted state and links them to the parent role
 * when the parent is one. RummageTrashcan returns a detached read-only collection of trashed
 * members, or null if there are none.
 */
using System;
using System.Collections;
using System.Data;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Resource;
using AlnoLix.Tree;
using AlnoLix.Tools;
using AlnoLix.Tools.Log;
#pragma warning disable 0108
namespace AlnoLix.Tree
{
    public   class VisualFrameworkRoleAuthorizationObjects : DataCollectionBase
    {
        #region Enumerators

        /// <summary>
        /// Iterates the base collection, whose items are DictionaryEntry pairs, and returns each
        /// entry's Value as a typed member; MoveNext and Reset pass straight through.
        /// </summary>
        public  class VisualFrameworkRoleAuthorizationObjectsEnumerator      
        {
            
            private IEnumerator baseEnumerator;

            public VisualFrameworkRoleAuthorizationObjectsEnumerator(IEnumerator baseEnum)
            {
                baseEnumerator = baseEnum;
            }

            public bool MoveNext()
            {
                return baseEnumerator.MoveNext();
            }

            public VisualFrameworkRoleAuthorizationObject Current
            {
                get
                {
                    object o = baseEnumerator.Current;
                    return (VisualFrameworkRoleAuthorizationObject)((DictionaryEntry)o).Value;
                }
            }

            public void Reset()
            {
                baseEnumerator.Reset();
            }
        }
        #endregion Enumerators
        #region Constructor

        /// <summary>
        /// <font color="red"> 构造函数 </font>
        /// </summary>
        protected internal VisualFrameworkRoleAuthorizationObjects(DataObjectBase Parent,bool ReadOnly) : base(Parent,ReadOnly)
        {
        }
        #endregion  Constructor

        #region Properties
        /// <summary>
        /// <font color="red"> 通过Key访问 </font>
        /// </summary>
        public VisualFrameworkRoleAuthorizationObject this[Guid key]
        {
            get
            {
                CheckTimeStamp();
                OnAccess();
                // The base lookup may give null for an absent key; whether that becomes an
                // exception depends on the root's IndexerThrowsException flag.
                object o = m_diction[key];
                if (o == null && Root().IndexerThrowsException)
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);
                }
                return (VisualFrameworkRoleAuthorizationObject)o;
            }
        }
		
        /// <summary>
        /// <font color="red"> 通过Idx访问 </font>
        /// </summary>
        public  VisualFrameworkRoleAuthorizationObject this[int Index]
        {
            get
            {
                // Counting begins at -1 so that the first member enumerated is position 0; for
                // Index 0 the loop returns on its first pass.
                int counter = -1;
                VisualFrameworkRoleAuthorizationObject current = null;     
                if (m_orderlist == null)
                {
                    // With no order list, position means enumeration order, and the full walk
                    // costs one step per member up to Index.
                    VisualFrameworkRoleAuthorizationObjectsEnumerator enumer = GetEnumerator();
                    while (enumer.MoveNext())
                    {
                        counter++;
                        current = enumer.Current;
                        if (counter == Index)
                        {
                            return current;
                        }
                    }
                }
                else
                {
                    // Requests past the end of the order list first append each unlisted member,
                    // using the list's current count as its new position, so ordering for already
                    // listed members is preserved.
                    if (Index >= m_orderlist.Count)
                    {
                        foreach (DictionaryEntry de in m_diction)
                        {
                            DataObjectBase currentBase = (DataObjectBase)de.Value;
                            Guid key2 = currentBase.Identification();
                            if (!m_orderlist.ContainsValue(key2))
                            {
                                m_orderlist.Add(m_orderlist.Count, currentBase.Identification());
                            }
                        }
                    }

                    // If Index is still out of range after the catch-up, or negative, null is
                    // returned instead of an exception.
                    if (Index < m_orderlist.Count)
                    {
                        Guid key = m_orderlist[Index];
                        return this[key];
                    }
                }
                return null;
            }
        }
        #endregion  Properties

        #region GetNext
        /// <summary>
        /// <font color="red"> 获取枚举值 </font>
        /// </summary>
        public VisualFrameworkRoleAuthorizationObjectsEnumerator GetEnumerator()
        {
            CheckTimeStamp();
            OnAccess();
            return new VisualFrameworkRoleAuthorizationObjectsEnumerator(base.GetEnumerator());
        }
        #endregion  GetNext
        #region Trashcan


        /// <summary>
        /// <font color="red"> 仿造回收站对象 </font>
        /// </summary>
        
        public  VisualFrameworkRoleAuthorizationObjects RummageTrashcan()
        {
            CheckTimeStamp();
            OnAccess();
            // The trash view has no parent and is read-only; it copies the root and where clause
            // so that its own refresh works under the same selection as this collection.
            VisualFrameworkRoleAuthorizationObjects collection = new VisualFrameworkRoleAuthorizationObjects(null,true);
            collection.m_isTrash = true; 
            collection.Root(Root());
            collection.m_WhereClause = m_WhereClause;
            //将回收站的对象加载到子集合中
            foreach (DictionaryEntry o in m_trashcan)
            {
                // Entries are cast directly; a trashcan value of another type would throw here.
                VisualFrameworkRoleAuthorizationObject newobj = (VisualFrameworkRoleAuthorizationObject)o.Value; 
                if (newobj != null)
                {
                    collection.m_diction.Add(newobj.Identification(), newobj); 
                }
            }
            //进一步由数据库中查找
            if (collection.Count == 0)
            {
                try
                {
                    collection.Refresh(true); 
                    foreach (DataObjectBase o in collection)
                    {
                        // Refreshed members are cached into this collection's trashcan keyed by
                        // identification, replacing any entry with the same key.
                        m_trashcan[o.Identification()] = o;
                    }
                } 
                catch (Exception e)
                {
                    // Any exception from the refresh or caching is logged, leaving the collection
                    // with whatever it held at that point.
                    LOG.WriteError(e);
                }
            }
            if (collection.Count == 0)
            {
                // Callers receive null for an empty trash and must check before iterating.
                return null;
            }
            return collection;
        }
        #endregion  Trashcan

        #region ReferenceCount

        /// <summary> 返回文档对象类型
        /// </summary>
        /// <returns></returns>
        
        public override string ObjectType()
        {
            // This string names the type in the not-found and read-only exceptions raised by this
            // collection.
            return "ModelRoleAuthorizationObject";
        }
        #region  Identification

        internal override string IdentificationColumn()
        {
            return "ID";
        }

        #endregion

        #region SSO Members

        internal override bool IsSsoMember()
        {
            return false;
        }

        #endregion

        #region Multiple Parents

        internal override bool MultipleParentType()
        {
            return true;
        }

        #endregion Multiple Parents
        #region Action
        internal override bool CheckoutEnabled()
        {
            return true;
        }

        #endregion  Action
        #endregion  Reference Counting


        #region Help
        protected internal override DataObjectBase CreateMember(DataRow dr)
        {
            // ID text is parsed into a GUID before the try block, so a bad ID propagates as an
            // exception.
            Guid tempID = new Guid(dr[IdentificationColumn()].ToString());
            VisualFrameworkRoleAuthorizationObject co = Root().Factory.CreateVisualFrameworkRoleAuthorizationObject(tempID, this, IsReadOnly);
            // Row data is applied only to objects that are neither valid yet nor checked out,
            // leaving cached or checked-out objects unchanged.
            if (co != null && !co.IsValid && !co.IsCheckedout)
            {
                co.Refresh(dr); 
            }
            try
            {
                // The stored status comes from the StampStatus column as an integer cast to
                // EObjectStatus; any failure in this block, including a null from the factory, is
                // swallowed and the object returned without status or PostInitialize.
                EObjectStatus status = (EObjectStatus) Convert.ToInt32(dr["StampStatus"]);
                co.InitStatus(status,false);
                co.PostInitialize();
            }
            catch (Exception)
            {
            }
            return co;
        }
        #endregion  Help
        #region Action

        /// <summary> Add New object to collection
        /// </summary>
        /// <returns></returns>
        
        public VisualFrameworkRoleAuthorizationObject Add()
        {
            // Delegates with a new random GUID, so each call creates a distinct identity.
            return Add(Guid.NewGuid());
        }

        /// <summary> Add New object to collection
        /// </summary>
        /// <returns></returns>
        ///
        public VisualFrameworkRoleAuthorizationObject Add(Guid id)
        {
            OnAccess();
            VisualFrameworkRoleAuthorizationObject co = null;
            // Read-only collections, including the trash view, throw CollectionIsReadOnlyException
            // instead of creating anything.
            if (!IsReadOnly)
            {
                co = Root().Factory.CreateVisualFrameworkRoleAuthorizationObject(id, this, IsReadOnly); 
                if (co != null)
                {
                    co.InitStatus(EObjectStatus.Inserted,true);
                    // The role link is set only when the parent is a VisualFrameworkRole; under
                    // any other parent the new object stays unlinked.
                    if (m_Parent is VisualFrameworkRole)
                    {
                        co.VisualFrameworkRole =(VisualFrameworkRole) m_Parent; 
                    }
                    co.PostInitialize();
                    // Joins the collection last, after status and PostInitialize have run.
                    AddMemberToCollection(co);
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(ObjectType());
            }
            return co;
        }
        #endregion Action
    }
}
