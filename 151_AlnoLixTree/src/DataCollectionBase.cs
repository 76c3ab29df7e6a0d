/*
 * Keeps an in-memory, Guid-keyed set of data objects of one object type in step with the database.
 * Init stores the where and order clauses, and InitializeCollection loads rows through GetMembers.
 * Refresh later updates known members, adds new ones and drops those no longer in the database.
 * Terminate does not discard deleted members but moves them into a separate trashcan list, from
 * which Undelete can restore checked-out ones. Reads of Count first call CheckTimeStamp and
 * OnAccess, so a stale or invalidated collection reloads itself before answering. Subclasses
 * supply the object type, identity column, member factory and the checkout, single-sign-on and
 * multiple-parent flags.
 */
using System;
using System.Collections;
using System.Data;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    /// <summary>
    /// The base class for all collections
    /// </summary>
    public abstract class DataCollectionBase : System.Collections.DictionaryBase, ITreeBase
    {
        #region MEMBERS

        /// <summary>
        /// Set by UnloadLazyProperties and ForceRefresh and cleared only at the end of a successful
        /// Refresh; OnAccess reloads while it is true.
        /// </summary>
        private bool m_OutOfDate = false;

        /// <summary>
        /// Marks a collection of deleted items: Refresh then selects deleted checked-out rows
        /// instead of normal ones, and CheckTimeStamp skips its refresh.
        /// </summary>
        internal bool m_isTrash = false;

        /// <summary>
        /// Points at this instance itself (set in the constructor), so the Guid-keyed members are
        /// read and written through DictionaryBase's IDictionary implementation.
        /// </summary>
        internal System.Collections.IDictionary m_diction;

        protected System.Collections.Generic.SortedList<int, System.Guid> m_orderlist;

        private bool m_ReadOnly;
        /// <summary>
        /// Time of the last load or refresh, recorded only for multiple-parent types and compared
        /// against the root cache in CheckTimeStamp.
        /// </summary>
        private DateTime m_TimeStamp;

        /// <summary>
        /// When false, OnAccess leaves an out-of-date collection as it is instead of calling
        /// Refresh(true).
        /// </summary>
        private bool m_AutomaticRefresh = true;

        /// <summary>
        /// Passed to SelectObjects on the initial load; when true, each created member also takes
        /// its lazy properties from the same row. Refresh always selects without lazy data.
        /// </summary>
        internal bool m_WithLazyloadProperties = false;

        private System.Guid m_ID;
        private Root m_Root;

        internal DataObjectBase m_Parent;

        /// <summary>
        /// Holds members removed by Terminate, keyed by Guid; Undelete moves them back and Refresh
        /// drops those no longer available in the database.
        /// </summary>
        internal System.Collections.SortedList m_trashcan = new System.Collections.SortedList();
        #endregion

        #region INIT

        /// <summary>
        /// Starts empty, and nothing is loaded until one of the Init overloads runs. Root and
        /// Identification are set separately through the internal setters.
        /// </summary>
        public DataCollectionBase(AlnoLix.Tree.DataObjectBase Parent, bool ReadOnly)
        {
            this.m_diction = this;
            this.m_Parent = Parent;
            this.m_ReadOnly = ReadOnly;
        }
        #endregion

        #region METHODS

        public Root Root()
        {
            return this.m_Root;
        }
        public System.Guid Identification()
        {
            return this.m_ID;
        }
        internal void Root(Root root)
        {
            this.m_Root = root;
        }
        internal void Identification(System.Guid ID)
        {
            this.m_ID = ID;
        }

        #endregion

        #region PROPERTIES

        /// <summary>
        /// May reload before counting: CheckTimeStamp refreshes when the cache reports newer data
        /// for this type, then OnAccess refreshes if the collection was marked out of date and
        /// automatic refresh is on, rethrowing any failure.
        /// </summary>
        public int Count
        {
            get
            {
                CheckTimeStamp();
                OnAccess();
                return base.Count;
            }
        }

        public bool IsOutOfDate
        {
            get { return m_OutOfDate; }
        }
        public bool AutomaticRefresh
        {
            get { return this.m_AutomaticRefresh; }
            set { this.m_AutomaticRefresh = value; }
        }
        public bool IsReadOnly
        {
            get { return this.m_ReadOnly; }

        }
        /// <summary>
        /// Empty when no root has been assigned yet.
        /// </summary>
        public string Culture
        {
            get
            {
                if (m_Root != null)
                    return Root().Culture;
                return string.Empty;
            }
        }

        internal string m_WhereClause = string.Empty;
        internal string m_OrderClause = string.Empty;

        protected internal virtual string WhereClause
        {
            get
            {
                return this.m_WhereClause;
            }
            set
            {
                this.m_WhereClause = value;
            }
        }
        /// <summary>
        /// Order By clause for child collections
        /// </summary>
        protected internal virtual string OrderClause
        {
            get { return this.m_OrderClause; }
            // A null value is stored as an empty string; the where clause setter does no such
            // replacement.
            set 
            { 
                this.m_OrderClause = value;
                if (this.m_OrderClause == null)
                    this.m_OrderClause = string.Empty;
            }
        }
        #endregion

        #region PUBLIC METHODS

        /// <summary>
        /// Looks only at live members; a Guid held in the trashcan returns false.
        /// </summary>
        public bool Contains(Guid key)
        {
            return this.m_diction.Contains(key);
        }


        #endregion

        #region CONTROL_METHODS

        public void Clear()
        {
        }
        /// <summary>
        /// Clearing through the base class or the IDictionary interface ends here and is refused
        /// with an exception; members are otherwise removed one at a time, as Terminate and Refresh
        /// do.
        /// </summary>
        protected override void OnClear()
        {
            throw new MethodClearCannotBeProcessedException();
        }
        #endregion

        #region PRIVATE METHODS

        public void Init(string ParentWhereClause)
        {
            Init(ParentWhereClause, string.Empty);
        }
        /// <summary>
        /// Always retrieves data and uses the given order clause; the overloads taking a bool leave
        /// the order clause as it was.
        /// </summary>
        public void Init(string ParentWhereClause, string OrderClause)
        {
            m_WhereClause = ParentWhereClause;
            m_OrderClause = OrderClause;
            InitializeCollection(true);
        }
        public void Init(string ParentWhereClause, bool retrieveData)
        {
            Init(ParentWhereClause, retrieveData, false);
        }

        /// <summary>
        /// Does not touch m_OrderClause, so any order clause set earlier stays in effect.
        /// </summary>
        public void Init(string ParentWhereClause, bool retrieveData, bool WithLazyloadProperties)
        {
            m_WhereClause = ParentWhereClause;
            m_WithLazyloadProperties = WithLazyloadProperties;
            InitializeCollection(retrieveData);
        }
        /// <summary>
        /// Loads only into an empty collection: with 0 members it optionally fetches rows, stamps
        /// the time and returns true, while with members present it returns false and keeps them
        /// and the old timestamp. A second Init therefore updates the where clause but does not
        /// reload.
        /// </summary>
        protected virtual bool InitializeCollection(bool retrieveData)
        {
            if (base.Count == 0)
            {
                if (retrieveData)
                    GetMembers();
                this.SetTimeStamp();
                return true;
            }
            return false;
        }

        internal abstract string IdentificationColumn();

        public abstract string ObjectType();

        /// <summary>
        /// Refresh(true) rethrows failures, so a read of Count can throw when the reload fails.
        /// </summary>
        protected void OnAccess()
        {
            if (IsOutOfDate && m_AutomaticRefresh)
                Refresh(true);
        }
        #endregion

        #region METHODS

        /// <summary>
        /// Acts only once until the next successful Refresh: the first call marks the collection
        /// out of date, and later calls return at once. Members whose IsValid is false are skipped.
        /// </summary>
        public void UnloadLazyProperties(bool recursive)
        {
            if (!this.m_OutOfDate)
            {
                this.m_OutOfDate = true;

                DataObjectBase obj;
                foreach (DictionaryEntry item in this.m_diction)
                {
                    obj = ((DataObjectBase)(item.Value));

                    if (obj.IsValid)
                    {
                        if (recursive)
                            obj.UnloadLazyPropertiesRecursive();
                        else
                            obj.UnloadLazyProperties();
                    }
                }
            }
        }

        /// <summary>
        /// Unlike UnloadLazyProperties, this always marks the collection and passes the request on
        /// only to members not already out of date.
        /// </summary>
        public void ForceRefresh()
        {
            this.m_OutOfDate = true;
      
            DataObjectBase obj;
            foreach (DictionaryEntry item in this.m_diction)
            {
                obj = ((DataObjectBase)(item.Value));
                if (!obj.IsOutOfDate)
                {
                    ((DataObjectBase)(item.Value)).ForceRefresh();
                }
            }
        }

        public bool Refresh()
        {
            return Refresh(false);
        }

        /// <summary>
        /// Restores a member only when every check passes: non-empty Guid, not already live,
        /// present in the trashcan, still checked out and flagged deleted. Any failed check returns
        /// false with both lists unchanged.
        /// </summary>
        protected internal bool Undelete(System.Guid guid)
        {
            if (guid == System.Guid.Empty)
                return false;

            if (this.m_diction[guid] != null) //if already found
                return false;
            // A guid that is not in the trash can cannot be undeleted.
            if (m_trashcan[guid] == null)
                return false;
            if (!((DataObjectBase)(m_trashcan[guid])).IsCheckedout)
                return false;
            if (!((DataObjectBase)(m_trashcan[guid])).IsDeleted)
                return false;
            this.m_diction[guid] = (DataObjectBase)(m_trashcan[guid]);
            this.m_trashcan.Remove(guid);	            
            return true;
        }

        /// <summary>
        /// Uses the single-sign-on data source when IsSsoMember says so, else the regular one, and
        /// throws NotLoggedInException when none is available. Rows for which CreateMember returns
        /// null are skipped. Deleted checked-out rows are added afterwards, and because they are
        /// flagged deleted, AddMemberToCollection sends them on to the trashcan.
        /// </summary>
        private void GetMembers()
        {
            try
            {
                IDWCoreDataObject data = null;

                if (IsSsoMember())
                    data = this.Root().SsoData;
                else
                    data = this.Root().Data;


                if (data == null)
                    throw new NotLoggedInException();

                using (System.Data.DataTable dt = data.SelectObjects(ObjectType(), this.m_WhereClause, this.m_OrderClause, m_WithLazyloadProperties))
                {
                    DataObjectBase obj;
                    foreach (System.Data.DataRow dr in dt.Rows)
                    {
                        obj = this.CreateMember(dr);

                        if (obj != null)
                        {
                            if (m_WithLazyloadProperties)
                                obj.InitialLoadLazy(dr, false);     

                            AddMemberToCollection(obj);
                        }
                    }
                }

                this.GetDeletedMembers();
            }
            catch (System.Exception e)
            {
                throw e;
            }
        }

        protected internal abstract DataObjectBase CreateMember(System.Data.DataRow dr);


        /// <summary>
        /// Does nothing unless the subclass enables checkout; deleted checked-out rows are read
        /// with the same where clause but no order clause.
        /// </summary>
        private void GetDeletedMembers()
        {
            if (this.CheckoutEnabled())
            {
                
                IDWCoreDataObject data = null;
                if (IsSsoMember())
                    data = this.Root().SsoData;
                else
                    data = this.Root().Data;

                using (System.Data.DataTable dt = data.SelectCheckedOutObjects(ObjectType(), 
                    ECheckoutType.Deleted, this.m_WhereClause, false))
                {
                    DataObjectBase obj;
                    foreach (System.Data.DataRow dr in dt.Rows)
                    {
                        obj = this.CreateMember(dr);
                        AddMemberToCollection(obj);
                    }
                }
            }
        }

        internal abstract bool MultipleParentType();
        internal abstract bool CheckoutEnabled();
        internal abstract bool IsSsoMember();

        /// <summary>
        /// Checks only collections whose type has several parent types: if the root cache reports
        /// the type changed after m_TimeStamp, the collection reloads, except in trash mode. The
        /// parameterless Refresh used here swallows failures and returns false.
        /// </summary>
        internal void CheckTimeStamp()
        {
            if (MultipleParentType() && this.Root().Cache.ObjectTypeIsTimeNewer(ObjectType(), m_TimeStamp) && !m_isTrash)
            {
                this.Refresh();
            }
        }

        /// <summary>
        /// Single-parent collections never get a timestamp, matching CheckTimeStamp, which checks
        /// only multiple-parent types.
        /// </summary>
        internal void SetTimeStamp()
        {
            if (MultipleParentType())
            {
                m_TimeStamp = DateTime.Now;
            }
        }

        /// <summary>
        /// Reconciles the in-memory lists with the database in passes: update or add live members,
        /// refresh trashcan members from deleted checked-out rows, then drop live and trashcan
        /// members whose IsAvailableInDatabase is false. Only after all passes does it stamp the
        /// time and clear the out-of-date flag; with throwException false, any failure returns
        /// false and leaves the flag set.
        /// </summary>
        public bool Refresh(bool throwException)

        {
            try
            {
                IDWCoreDataObject data = null;
                if (IsSsoMember())
                    data = this.Root().SsoData;
                else
                    data = this.Root().Data;

                // Without a data source nothing changes, and throwException picks between
                // NotLoggedInException and returning false.
                if (data == null)

                {
                    if (throwException)
                        throw new NotLoggedInException();
                    else
                        return false;
                }

                    System.Data.DataTable dt;
                if (m_isTrash) // folder for deleted items
                    dt = data.SelectCheckedOutObjects(ObjectType(),
                        ECheckoutType.Deleted, this.m_WhereClause, false);                
                else // normal objects
                    dt = data.SelectObjects(ObjectType(), this.m_WhereClause, this.m_OrderClause, false); //no lazy data here


                System.Guid ZGUID;

                DataObjectBase obj, obj2;
                using (dt)
                {
                    foreach (System.Data.DataRow dr in dt.Rows)
                    {
                        ZGUID = DWConvertion.ToGuid(dr[this.IdentificationColumn()]);

                        obj = (DataObjectBase)this.m_diction[ZGUID];

                        if (obj != null)
                        {
                            // Members whose lazy properties are loaded reload themselves fully
                            // from the database, because the row selected here has no lazy data;
                            // the others update straight from the row.
                            if (obj.SupportLazyLoading() && obj.LazyLoaded())
                            {
                                obj.Refresh(true); 
                            }
                            else
                            {
                                obj.Refresh(dr); 
                            }
                        }
                        else
                        {
                            // A row for which CreateMember returns null is skipped and nothing is
                            // marked refreshed for it.
                            obj2 = this.CreateMember(dr);
                            if (obj2 == null)
                                continue;
                            // A new member flagged deleted goes to the trashcan through
                            // AddMemberToCollection rather than staying in the live set.
                            AddMemberToCollection(obj2);
                            obj = obj2;
                        }
                        //set TimeStamp                      
                        obj.Refreshed();
                    }
                }

                //get checkedout items
                Guid zguid;
                DataObjectBase obj3;
                // This pass runs whatever CheckoutEnabled returns, and deleted rows refresh only
                // objects already in the trashcan; rows for unknown Guids are ignored.
                using (System.Data.DataTable dt2 = data.SelectCheckedOutObjects(ObjectType(), ECheckoutType.Deleted, this.m_WhereClause, false))
                {
                    foreach (System.Data.DataRow dr in dt2.Rows)
                    {
                        zguid = DWConvertion.ToGuid(dr[this.IdentificationColumn()]);
                        obj3 = (DataObjectBase)this.m_trashcan[zguid];
                        if (obj3 != null)
                        {
                            obj3.Refresh(dr);
                            obj3.Refreshed();
                        }
                    }
                }

                //remove deleted
                System.Guid guid;
                DataObjectBase obj4;


                // Entries are copied out first because removing from a dictionary while
                // enumerating it invalidates the enumerator; CopyTo fills the array with
                // DictionaryEntry values, which the loop unpacks.
                object[] keys = new object[this.m_diction.Count];
                this.m_diction.CopyTo(keys, 0);

                foreach (DictionaryEntry item in keys)
                {

                    guid = (System.Guid)(item.Key);
                    obj4 = (DataObjectBase)(this.m_diction[guid]);
                    if (!obj4.IsAvailableInDatabase())
                    {
                        // Keys were taken from Identification() in AddMemberToCollection, so
                        // removing by it removes this very entry.
                        this.m_diction.Remove(obj4.Identification());
                    }
                }


                //trashcan
                keys = new object[this.m_trashcan.Count];
                // The same copy-then-remove pattern clears trashcan entries whose objects are gone
                // from the database.
                this.m_trashcan.CopyTo(keys, 0);

                System.Guid trashguid;
                object value;
                DataObjectBase trashobj;

                foreach (DictionaryEntry item in keys)
                {
                    trashguid = (System.Guid)(item.Key);
                    value = this.m_trashcan[trashguid];
                    trashobj = ((DataObjectBase)(value));
                    if (!trashobj.IsAvailableInDatabase())
                    {
                        this.m_trashcan.Remove(trashobj.Identification());
                    }
                }



                this.SetTimeStamp();
                this.m_OutOfDate = false;

                return true;
            }
            catch (System.Exception e)
            {
                if (throwException)
                    throw e;
            }
            return false;
        }

        /// <summary>
        /// Add throws on a duplicate Guid, as the underlying Hashtable does. A member flagged
        /// deleted is then moved on by Terminate(id, false); if Terminate refuses (read-only
        /// collection or object not checked out), it stays in the live set.
        /// </summary>
        internal void AddMemberToCollection(DataObjectBase Obj)
        {
            m_diction.Add(Obj.Identification(), Obj);
            if (Obj.IsDeleted)
            {
                this.Terminate(Obj.Identification(), false);
            }
        }

        /// <summary>
        /// Stops at the first member whose update fails and returns false, after earlier members
        /// have already been updated. Members are visited in hashtable order, not the order in
        /// m_orderlist.
        /// </summary>
        internal bool UpdateChilds(bool recursive, bool throwException)
        {
            DataObjectBase obj;

            foreach (DictionaryEntry item in this.m_diction)
            {
                obj = (DataObjectBase)(item.Value);
                if (!obj.UpdateWithChildCollections(recursive, throwException))
                    return false;
            }
            return true;
        }
        /// <summary>
        /// Removes a member from the live set: new, never-saved objects are dropped outright, while
        /// saved ones must be checked out and are parked in the trashcan. Returns false for a
        /// read-only collection, an empty Guid or a saved object that is not checked out.
        /// AlsoTrashCan matters only for Guids already in the trashcan.
        /// </summary>
        protected internal bool Terminate(System.Guid guid, bool AlsoTrashCan)
        {

            if (this.m_ReadOnly)
                return false;

            if (guid == System.Guid.Empty)
                return false;

            try
            {
                DataObjectBase obj = (DataObjectBase)(this.m_diction[guid]);

                if (obj != null)
                {
                    if (obj.IsNew)
                    {
                        this.m_diction.Remove(guid);
                    }
                    else
                    {
                        if (!obj.IsCheckedout)
                            return false;

                        this.m_trashcan[guid] = obj;
                        this.m_diction.Remove(guid);
                    }
                }
                else
                {
                    // A guid not in the dictionary is assumed to be in the trash can and is
                    // removed and cleared only with AlsoTrashCan; if it is in neither, obj2 is
                    // null and the catch below handles it.
                    DataObjectBase obj2 = (DataObjectBase)(this.m_trashcan[guid]);
                    if (obj2 != null && !AlsoTrashCan)
                        return true;
                    this.m_trashcan.Remove(guid);
                    obj2.Clear();
                }
            }
            catch (System.NullReferenceException)
            {
                // Checks the trashcan again; if the Guid is absent there too, the collection
                // reloads once without throwing and retries when the Guid has appeared, otherwise
                // MemberDoesNotExistOrIsNotAccessibleException is thrown.
                if (this.m_trashcan[guid] != null)
                {
                    if (AlsoTrashCan)
                        this.m_trashcan.Remove(guid);
                    return true;
                }
                this.Refresh(false);

                if (this.m_diction[guid] != null)
                    return Terminate(guid, AlsoTrashCan);

                throw new MemberDoesNotExistOrIsNotAccessibleException(this.ObjectType(), guid);
            }
            finally
            {
                // Setting m_isTrash for the call keeps CheckTimeStamp from calling Refresh; the
                // caller's flag value is restored afterwards, also when an exception leaves the
                // method.
                bool wasTrash = this.m_isTrash;
                this.m_isTrash = true;
                CheckTimeStamp();
                this.m_isTrash = wasTrash;
            }

            return true;
        }

        /// <summary>
        /// Stores the given list object itself, so later changes made by the caller show in
        /// m_orderlist.
        /// </summary>
        internal void SetIndexOrder(System.Collections.Generic.SortedList<int, System.Guid> idlist)
        {
            this.m_orderlist = idlist;
        }
        #endregion
    }
}
