/*
 * Keeps the local state of one database-backed tree object and runs its check-out life cycle:
 * refresh, check-out, check-in, undo check-out, insert or update, delete and undelete. Operations
 * that reach the database first choose the SSO data store or the normal data store from the root,
 * based on IsSsoMember. They then pass the object type and the identification as a string.
 * Subclasses supply the abstract hooks that read a row into the object, fill a row for writing,
 * load or free lazy properties, and refresh child collections. This base tracks the status, stamp,
 * validity, change, newness and out-of-date flags around those hooks. Refresh copies a selected
 * row into the object and clears the out-of-date flag, and OnAccess triggers Refresh when the flag
 * is set and AutomaticRefresh allows it. Database failures go to one handler that logs them and
 * rethrows them as tree exceptions only when the caller asked for exceptions; otherwise the public
 * methods return false.
 */
using System;
using System.Data;
using System.Collections.Specialized;
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;
using System.ServiceModel;

namespace AlnoLix.Tree
{
    /// <summary>
    /// Subclasses describe one object type by implementing the abstract members below. Callers
    /// create the object with a parent collection and a read-only flag, attach the root through
    /// Root(Root), and then use the status properties and life-cycle methods.
    /// </summary>
    public abstract class DataObjectBase : ITreeBase
    {
        #region Fields

        /// <summary>
        /// Three-valued cache for a flag that is fetched from the database on first use. It stores
        /// either "not asked yet" or the answer, so IsStatic and IsInitial query the data store at
        /// most once per instance.
        /// </summary>
        internal enum BoolInfoLoaded
        {
            /// <summary>
            /// Zero is the default value of an enum field, so a newly constructed object starts
            /// with both flags unloaded and needs no explicit initialization.
            /// </summary>
            NotLoaded = 0,
            LoadedTrue = 1,
            LoadedFalse = 2
        }
        protected internal static readonly string WC_PREFIX = "@@";
        /// <summary>
        /// Source of the data stores, the current user, the cache and the culture. It is cleared by
        /// MemberInvalid and by deleting a new object, and Root() returns null from then on.
        /// </summary>
        private Root m_Root;
        /// <summary>
        /// Collection that holds this object. ExecuteDelete and ExecuteCheckin ask it to Terminate
        /// the object, and UndeleteFromTrashcan asks it to Undelete the object again.
        /// </summary>
        private IDataCollectionBase _parent; 
        /// <summary>
        /// Starts true. OnAccess reloads an out-of-date object only while this flag is set, so
        /// turning it off leaves stale values in place until Refresh or Checkout is called.
        /// </summary>
        private bool m_AutomaticRefresh = true;
        /// <summary>
        /// True once lazy properties have been loaded, or when the object was created as new. While
        /// it is set, Refresh asks SelectObject for lazy columns and passes the row to LoadLazy as
        /// well.
        /// </summary>
        internal bool m_LazyLoading;
        /// <summary>
        /// Set by Refreshed() and consumed by IsAvailableInDatabase, which clears it again after
        /// reading.
        /// </summary>
        private bool m_refreshed;
        /// <summary>
        /// Comes from the StampStatus column on refresh, or is set locally by check-out, check-in,
        /// delete and undelete. IsDeleted and GetCheckoutStatus are both derived from it.
        /// </summary>
        private EObjectStatus m_Status;
        private DateTime m_StampTime;
        /// <summary>
        /// Null means "not looked up yet", and an empty string means "looked up, no actor found".
        /// Refresh(DataRow) resets it to null so the next NameOfPersonCheckedoutObject call queries
        /// the database again.
        /// </summary>
        private string m_StampActor;
        private bool m_valid;
        private bool m_ReadOnly;
        private bool m_Changed;
        /// <summary>
        /// Marks an object that exists only locally. While it is set, Update inserts instead of
        /// updating, Refresh skips the database, and Delete only detaches the instance.
        /// </summary>
        private bool m_new;
        /// <summary>
        /// Set by ForceRefresh and cleared by both Refresh paths and by Refreshed. Reading it does
        /// not reload anything; OnAccess does that.
        /// </summary>
        private bool m_OutOfDate;
        private BoolInfoLoaded m_IsStatic;
        private BoolInfoLoaded m_IsInitial;

        #endregion

        #region Abstract
        public abstract Guid Identification();
        public abstract string IdentificationName();
        public abstract string ObjectType();
        internal abstract StringCollection DataMembers();
        internal abstract void Identification(Guid ID);
        internal abstract string IdentificationColumn();
        internal abstract bool IsSsoMember();
        internal abstract bool MultipleParentType();
        internal abstract void RefreshMember(DataRow dr);
        protected abstract void UpdateMember(DataTable dt, ref object[] arr);
        protected abstract void UpdateMemberFinished();
        internal abstract bool UpdateWithChildCollections(bool recursive, bool throwException);
        protected abstract void LoadLazy(DataRow dr, bool refresh);
        internal abstract bool SupportLazyLoading();
        protected abstract void RefreshCollections();
        protected abstract void FreeUnchangedLazyProperties(bool recursive);
        protected abstract bool MakeNameUnique();
        #endregion

        #region Properties

        /// <summary>
        /// Returns null until Root(Root) has been called, and again after the member has been
        /// invalidated or deleted while new.
        /// </summary>
        public Root Root()
        {
            return m_Root;
        }

        /// <summary>
        /// Same field as Root(), exposed as a property.
        /// </summary>
        public Root Metadata => m_Root;

        #region Booleans

        /*! \brief Methods to use if the object is not available anymore
         * 
         * 
         * Methods to use if object is not available anymore - Final method to check if actual object is out of date 
         * This is the main method to check the objects status
         * It is used internally when an object property is accessed 
         * If the object is out of date it will be loaded
         * **AutomaticRefresh** 
         * Property to turn off automatic refresh of a object that is out of date when accessing a field (common when moving objects between databases)
         * Works on an instance level and starts out true
         * Common to use and then turn off by setting to false before variables are accessed 
         * After setting to false Refresh or Checkout should be called to refresh the object in question.
         */
        /// <summary><see cref="AlnoLix.Tree.DataObjectBase.AutomaticRefresh"/></summary>
        public bool AutomaticRefresh
        {
            get { return m_AutomaticRefresh; }
            set
            {
                // Only stores the flag. Switching it back to true does not reload anything by
                // itself; the next OnAccess reloads the object if it is still out of date.
                m_AutomaticRefresh = value;
            }
        }

        /// <summary>
        /// Plain flag read with no side effect, unlike IsCheckedout, which may reload the object.
        /// </summary>
        public bool IsOutOfDate => m_OutOfDate;

        public bool IsValid => m_valid;

        public bool IsReadOnly => m_ReadOnly;

        /// <summary>
        /// Lazily cached database flag. Nothing in this class resets m_IsStatic except CloneState,
        /// so the answer from the first read stays for the life of the instance.
        /// </summary>
        public bool IsStatic
        {
            get
            {
                var result = false;
                switch (m_IsStatic)
                {
                    case BoolInfoLoaded.NotLoaded:
                        // Both the SSO store and the normal store come from the root, so this
                        // needs Root(Root) to have been called.
                        IDWCoreDataObject DataDB = null;
                        if (IsSsoMember())
                            DataDB = Root().SsoData;
                        else
                            DataDB = Root().Data;
                        result = DataDB.IsObjectStatic(Identification().ToString());
                        // Caches the answer as LoadedTrue or LoadedFalse, so the two later cases
                        // return it without a query.
                        if (result)
                            m_IsStatic = BoolInfoLoaded.LoadedTrue;
                        else
                            m_IsStatic = BoolInfoLoaded.LoadedFalse;

                        break;
                    case BoolInfoLoaded.LoadedTrue:
                        result = true;
                        break;
                    case BoolInfoLoaded.LoadedFalse:
                        result = false;
                        break;
                }
                return result;
            }
        }

        /// <summary>
        /// Same caching scheme as IsStatic, backed by m_IsInitial and IsObjectInitial.
        /// </summary>
        public bool IsInitial
        {
            get
            {
                var result = false;
                switch (m_IsInitial)
                {
                    case BoolInfoLoaded.NotLoaded:
                        IDWCoreDataObject DataDB = null;
                        if (IsSsoMember())
                            DataDB = Root().SsoData;
                        else
                            DataDB = Root().Data;
                        // The result is stored below, so later reads skip the database.
                        result = DataDB.IsObjectInitial(Identification().ToString());
                        if (result)
                            m_IsInitial = BoolInfoLoaded.LoadedTrue;
                        else
                            m_IsInitial = BoolInfoLoaded.LoadedFalse;

                        break;
                    case BoolInfoLoaded.LoadedTrue:
                        result = true;
                        break;
                    case BoolInfoLoaded.LoadedFalse:
                        result = false;
                        break;
                }
                return result;
            }
        }

        /// <summary>
        /// Combines the local new and deleted flags with the database check-out row to classify the
        /// object. Each read queries the data store, and it can mark the object out of date as a
        /// side effect.
        /// </summary>
        public ObjectDatabaseStatus ObjectStatus
        {
            get
            {
                // Stays Invalid when a check-out row has a Status value outside 0 to 3, because
                // neither switch below has a matching case.
                ObjectDatabaseStatus result = ObjectDatabaseStatus.Invalid;
                // An object created and deleted locally never reached the database, so it is
                // classified without any query.
                if (IsNew && IsDeleted)
                    return ObjectDatabaseStatus.LocalDeleted;

                IDWCoreDataObject DataDB = null;
                if (IsSsoMember())
                    DataDB = Root().SsoData;
                else
                    DataDB = Root().Data;

                // Only the first row of the check-out table is used. It is read for its Actor and
                // Status columns.
                using (DataTable dt = DataDB.CheckoutStatus(Identification().ToString().ToUpper()))
                {
                    if (dt.Rows.Count > 0)
                    {
                        string actor = dt.Rows[0]["Actor"].ToString();
                        // Plain string equality, so the comparison is ordinal and case-sensitive.
                        // The same Status code therefore maps to a "current user" or an "other
                        // user" value.
                        bool user = actor == Root().User().Name;
                        // Example: Actor equals the current user and Status is 3, so the result is
                        // DatabaseNewByCurrentUser. If Actor is someone else and Status is 2, the
                        // result is DatabaseCheckedoutByOtherUser.
                        int status = Convert.ToInt32(dt.Rows[0]["Status"]);
                        if (user)
                        {
                            switch (status)
                            {
                                case 0:
                                    result = ObjectDatabaseStatus.DatabaseNormal;
                                    break;
                                case 1:
                                    result = ObjectDatabaseStatus.DatabaseMarkedDeletedByCurrentUser;
                                    break;
                                case 2:
                                    result = ObjectDatabaseStatus.DatabaseCheckedoutByCurrentUser;
                                    break;
                                case 3:
                                    result = ObjectDatabaseStatus.DatabaseNewByCurrentUser;
                                    break;
                            }
                        }
                        else
                        {
                            switch (status)
                            {
                                case 0:
                                    result = ObjectDatabaseStatus.DatabaseNormal;
                                    break;
                                case 1:
                                    result = ObjectDatabaseStatus.DatabaseMarkedDeletedByOtherUser;
                                    break;
                                case 2:
                                    result = ObjectDatabaseStatus.DatabaseCheckedoutByOtherUser;
                                    break;
                                case 3:
                                    result = ObjectDatabaseStatus.DatabaseNewByOtherUser;
                                    break;
                            }
                        }
                    }
                    else
                    {
                        // With no check-out row, a local new object is LocalNew. Otherwise the
                        // object is counted by type and upper-cased id: a count above zero means
                        // DatabaseNormal, and zero means DatabaseUnknown.
                        if (IsNew)
                        {
                            result = ObjectDatabaseStatus.LocalNew;
                        }
                        else
                        {
                            int count = DataDB.GetObjectCount(ObjectType(), Identification().ToString().ToUpper());
                            if (count > 0)
                                result = ObjectDatabaseStatus.DatabaseNormal;
                            else
                                result = ObjectDatabaseStatus.DatabaseUnknown;
                        }
                    }
                }
                // The database reports a normal object while the local status still says checked
                // out, so ForceRefresh marks the object out of date. The next OnAccess then
                // reloads the real status. Reading IsCheckedout here may itself trigger a refresh.
                if (result == ObjectDatabaseStatus.DatabaseNormal && IsCheckedout)
                {
                    ForceRefresh();
                }

                return result;
            }
        }
        /// <summary><see cref="AlnoLix.Tree.DataObjectBase.NameOfPersonCheckedoutObject"/></summary>
        public string NameOfPersonCheckedoutObject
        {
            // Returns the cached actor, querying the database on first use after a refresh. It
            // returns an empty string when nobody holds the object or when the automatic refresh
            // fails.
            get
            {
                try
                {
                    // Refresh(true) throws on failure. Catching here sets the actor to empty,
                    // which skips the lookup below, so callers get an empty string instead of an
                    // exception.
                    OnAccess();
                }
                catch
                {
                    m_StampActor = string.Empty;
                }
                if (m_StampActor == null)
                {
                    IDWCoreDataObject DataDB = null;
                    if (IsSsoMember())
                        DataDB = Root().SsoData;
                    else
                        DataDB = Root().Data;
                    // Pre-set to empty so that "no check-out row" is also cached. This avoids a
                    // query on every later read until Refresh resets the field to null.
                    m_StampActor = string.Empty;
                    using (DataTable dt = DataDB.CheckoutStatus(Identification().ToString().ToUpper()))
                    {
                        if (dt.Rows.Count > 0)
                        {
                            m_StampActor = dt.Rows[0]["Actor"].ToString();
                        }
                    }
                }

                return m_StampActor;
            }
        }
        /// <summary><see cref="AlnoLix.Tree.DataObjectBase.IsCheckedOutByOtherPerson"/></summary>
        public bool IsCheckedOutByOtherPerson
        {
            // False when no actor is known. Otherwise the actor is compared with the current user
            // name; for example, actor "A" and user "B" gives true.
            get
            {
                string person = NameOfPersonCheckedoutObject;
                if (!string.IsNullOrEmpty(person))
                    return person != Root().User().Name;

                return false;
            }
        }

        /// <summary>
        /// Uncached: each read queries the check-out table. It returns false when there is no row
        /// or the table has no Recursive column.
        /// </summary>
        internal bool IsCheckedOutRecursive
        {
            get
            {
                IDWCoreDataObject DataDB = null;
                if (IsSsoMember())
                    DataDB = Root().SsoData;
                else
                    DataDB = Root().Data;
                using (DataTable dt = DataDB.CheckoutStatus(Identification().ToString().ToUpper()))
                {
                    if (dt.Rows.Count > 0 && dt.Columns.Contains("Recursive"))
                    {
                        // DWConvertion.ToBoolean turns the stored column value into a bool;
                        // ExecuteCheckout uses it to decide whether a recursive request still
                        // needs a database call.
                        bool recursive = DWConvertion.ToBoolean(dt.Rows[0]["Recursive"]);
                        return recursive;
                    }
                }
                return false;
            }
        }
        #endregion

        #region Timestamp
        /// <summary><see cref="AlnoLix.Tree.DataObjectBase.TimeStamp"/></summary>
        public DateTime TimeStamp
        {
            get
            {
                // Set from the StampTime column on refresh, and from the local clock after a
                // successful insert, update or check-in.
                return m_StampTime;
            }
        }
        #endregion

        #region Version
        /// <summary><see cref="AlnoLix.Tree.DataObjectBase.IsDeleted"/></summary>
        public bool IsDeleted => m_Status == EObjectStatus.Deleted;

        /// <summary><see cref="AlnoLix.Tree.DataObjectBase.IsCheckedout"/></summary>
        public bool IsCheckedout
        {
            // Brings the object up to date first when it is stale. If that refresh throws, the
            // local status is used as is, so this property does not pass refresh failures on.
            get
            {
                try
                {
                    OnAccess();
                    return GetCheckoutStatus();
                }
                catch
                {
                    return GetCheckoutStatus();
                }
            }
        }

        /// <summary>
        /// Three statuses count as checked out: Checkedout, Inserted while no longer new, and
        /// Deleted. Because Deleted counts, ExecuteCheckin, ExecuteUndoCheckout and ExecuteUndelete
        /// accept a deleted object.
        /// </summary>
        private bool GetCheckoutStatus()
        {
            return m_Status == EObjectStatus.Checkedout ||
                   (m_Status == EObjectStatus.Inserted && !m_new) || m_Status == EObjectStatus.Deleted;
        }

        /// <summary><see cref="AlnoLix.Tree.DataObjectBase.IsNew"/></summary>
        public bool IsNew => m_new;

        /// <summary><see cref="AlnoLix.Tree.DataObjectBase.IsChanged"/></summary>
        public bool IsChanged => m_Changed;
        #endregion

        #region Miscellaneous
        /// <summary>
        /// Empty string when no root is attached, so it can be read after the object has been
        /// detached.
        /// </summary>
        private string Culture
        {
            get
            {
                if (m_Root != null)
                    return Root().Culture;

                return string.Empty;
            }
        }
        #endregion
        #endregion

        #region Constructors

        /// <summary>
        /// Sets only the parent and the read-only flag. The root has to be attached afterwards
        /// through Root(Root), and the status stays Normal with the object invalid until InitStatus
        /// or a refresh runs.
        /// </summary>
        internal DataObjectBase(IDataCollectionBase Parent, bool ReadOnly)
        {
            _parent = Parent;
            m_ReadOnly = ReadOnly;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Attaches the root that every database-backed member reads its data store, user and cache
        /// from.
        /// </summary>
        public void Root(Root rootObject)
        {
            m_Root = rootObject;
        }

        /// <see cref="AlnoLix.Tree.DataObjectBase.InitialLoadLazy"/>
        internal void InitialLoadLazy(DataRow dr, bool refresh)
        {
            // Passes straight through to LoadLazy. Unlike LoadLazyProperties, it neither sets
            // m_LazyLoading nor calls OnLoadLazyComplete.
            LoadLazy(dr, refresh);
        }
        /// <summary><see cref="AlnoLix.Tree.DataObjectBase.Clear"/></summary>
        protected internal virtual void Clear()
        {
            // Detaches the object from its parent and leaves it invalid, read-only, not new and in
            // Normal status. The root, stamps, change flag and out-of-date flag are left as they
            // were.
            m_valid = false;
            m_ReadOnly = true;
            _parent = null;
            m_Status = EObjectStatus.Normal;
            m_new = false;
            m_refreshed = false;
        }
        /// <summary><see cref="AlnoLix.Tree.DataObjectBase.UpdateProperties"/></summary>
        protected virtual void UpdateProperties()
        {
        } 
        /// <summary><see cref="AlnoLix.Tree.DataObjectBase.AllowDelete"/></summary>
        protected virtual bool AllowDelete()
        {
            // Subclasses return false to make ExecuteDelete give up before any database call; the
            // method then returns false without an exception.
            return true;
        }
        #region OnAccess
        /// <summary><see cref="AlnoLix.Tree.DataObjectBase.OnAccess"/></summary>
        protected void OnAccess()
        {
            // Reloads with exceptions turned on. NameOfPersonCheckedoutObject and IsCheckedout
            // catch those exceptions and fall back to local values.
            if (IsOutOfDate && m_AutomaticRefresh)
                Refresh(true);
        }

        /// <summary><see cref="AlnoLix.Tree.DataObjectBase.OnRefreshComplete"/></summary>
        protected virtual void OnRefreshComplete()
        {
        }
        /// <summary><see cref="AlnoLix.Tree.DataObjectBase.OnLoadLazyComplete"/></summary>
        protected virtual void OnLoadLazyComplete()
        {
        }
        #endregion

        #region SetReadOnly
        /// <summary><see cref="AlnoLix.Tree.DataObjectBase.SetReadOnly"/></summary>
        internal void SetReadOnly(bool readOnly)
        {
            // Only ExecuteCheckout reads this flag in the shown code, where a read-only object
            // cannot be checked out.
            m_ReadOnly = readOnly;
        }

        /// <summary><see cref="AlnoLix.Tree.DataObjectBase.PostInitialize"/></summary>
        public virtual void PostInitialize()
        {
        }

        /// <summary><see cref="AlnoLix.Tree.DataObjectBase.PostChanged"/></summary>
        protected virtual void PostChanged()
        {

        }
        #endregion
        /// <summary><see cref="AlnoLix.Tree.DataObjectBase.ForceRefresh"/></summary>
        public void ForceRefresh()
        {
            // Marks the object stale and then lets the subclass refresh its collections. The
            // object's own fields reload later, through OnAccess or an explicit Refresh.
            m_OutOfDate = true;
            RefreshCollections();
        }
        /// <summary><see cref="AlnoLix.Tree.DataObjectBase.IsAvailableInDatabase"/></summary>
        internal bool IsAvailableInDatabase()
        {
            // Read-once flag: it returns true once after Refreshed() and then false until
            // Refreshed() is called again. For example, two calls in a row after one Refreshed()
            // give true and then false.
            bool result = m_refreshed;
            m_refreshed = false;
            return result;
        }

        /// <summary><see cref="AlnoLix.Tree.DataObjectBase.InitStatus"/></summary>
        internal void InitStatus(EObjectStatus Status, bool NewItem)
        {
            // Marks the object valid with the given status. A new item also counts as lazily
            // loaded, so after it has been inserted, Refresh selects and loads lazy columns too.
            m_Status = Status;
            m_valid = true;
            m_new = NewItem;
            if (m_new) m_LazyLoading = true;
        }
        /// <summary><see cref="AlnoLix.Tree.DataObjectBase.CanChange"/></summary>
        internal bool CanChange(bool throwException)
        {
            // Edits are allowed on a checked-out object or a new one. In every other case this
            // either throws or returns false, depending on throwException.
            if (!IsCheckedout && !IsNew)
            {
                if (throwException)
                    throw new MemberIsNotCheckedOutException(ObjectType(), Identification());
                return false;
            }
            return true;
        }

        /// <summary><see cref="AlnoLix.Tree.DataObjectBase.SetChanged"/></summary>
        internal void SetChanged()
        {
            // Records a pending change, so that the update path of Update writes the object back.
            // It then calls the PostChanged hook.
            m_Changed = true;
            PostChanged();
        }

        /// <summary><see cref="AlnoLix.Tree.DataObjectBase.Parent"/></summary>
        internal IDataCollectionBase Parent
        {
            get { return _parent; }
            set { _parent = value; }
        }

        /// <summary><see cref="AlnoLix.Tree.DataObjectBase.LazyLoaded"/></summary>
        protected internal bool LazyLoaded()
        {
            return m_LazyLoading;
        }

        /// <summary><see cref="AlnoLix.Tree.DataObjectBase.LoadLazyProperties"/></summary>
        internal bool LoadLazyProperties(bool throwException)
        {
            // Loads the lazy columns for this object. It returns false without a query when no
            // root is attached, and also on any failure the handler does not rethrow.
            try
            {
                if (Root() != null)
                {
                    IDWCoreDataObject DataDB = null;
                    if (IsSsoMember())
                        DataDB = Root().SsoData;
                    else
                        DataDB = Root().Data;
                    using (DataTable dt = DataDB.SelectObject(ObjectType(), Identification().ToString().ToUpper(), true))
                    {
                        // Takes the first row of the selection and hands it to LoadLazy with
                        // refresh set to false.
                        DataRow dr = dt.Rows[0];
                        LoadLazy(dr, false);
                    }
                    // Set after a successful load, so that every later Refresh also reloads lazy
                    // columns.
                    m_LazyLoading = true;
                    OnLoadLazyComplete();
                    return true;
                }
                else
                    return false;
            }
            catch (DWCoreDatabaseException ex)
            {
                switch (ex.ErrorType)
                {
                    // ObjectIdMissing is handled locally by invalidating the member. No exception
                    // is raised here even when throwException is true, and the method returns
                    // false.
                    case DWCoreDatabaseExceptionType.ObjectIdMissing:
                        // Member was not found or is out of the user's visibility 
                        // so remove local reference
                        RemoveInvalidMember();
                        break;
                    default:
                        HandleDWCoreExceptions(ex, throwException);
                        break;
                }
            }
            catch (Exception exc)
            {
                HandleDWCoreExceptions(exc, throwException);
            }
            return false;
        }

        /// <summary><see cref="AlnoLix.Tree.DataObjectBase.Refreshed"/></summary>
        internal void Refreshed()
        {
            // Records a refresh that was done outside Refresh(bool): it clears the stale flag and
            // lets IsAvailableInDatabase report true once. OnRefreshComplete runs only for valid,
            // non-deleted objects.
            m_refreshed = true;
            m_OutOfDate = false;
            if (!IsDeleted && IsValid)
                OnRefreshComplete();
        }
        /// <summary><see cref="AlnoLix.Tree.DataObjectBase.Refresh"/></summary>
        public bool Refresh()
        {
            // Non-throwing overload: failures are reported as a false return value.
            return Refresh(false);
        }

        /// <summary><see cref="AlnoLix.Tree.DataObjectBase.Refresh"/></summary>
        public bool Refresh(bool throwException)
        {
            // Reloads the object's row from the database. It returns true when the row was applied
            // or nothing needed loading, and false when the data store is missing, the row is
            // missing, or a swallowed error occurs.
            try
            {
                IDWCoreDataObject DataDB = null;
                if (IsSsoMember())
                    DataDB = Root().SsoData;
                else
                    DataDB = Root().Data;

                if (DataDB == null)
                {
                    if (throwException)
                        throw new NotLoggedInException();

                    return false;
                }

                // A deleted object is not reloaded, so its local Deleted status is not replaced by
                // the StampStatus column.
                if (IsDeleted)
                    return true;

                // A new object has no row yet. Only the stale flag is cleared, so OnAccess stops
                // trying to reload it.
                if (IsNew)
                {
                    m_OutOfDate = false;
                    return true;
                }

                using (DataTable dt = DataDB.SelectObject(ObjectType(), Identification().ToString().ToUpper(), m_LazyLoading))
                {
                    if (dt.Rows.Count > 0)
                    {
                        var dr = dt.Rows[0];

                        // Base fields are applied first, then lazy columns when they were
                        // requested, then the flags. If the id check inside Refresh(DataRow)
                        // throws, none of the flags below change.
                        Refresh(dr);
                        if (m_LazyLoading)
                            LoadLazy(dr, true);
                        m_valid = true;
                        // Any unsaved local edits are replaced by the database values, so the
                        // pending change is dropped.
                        m_Changed = false;
                        m_OutOfDate = false;
                        OnRefreshComplete();
                        return true;
                    }
                        
                    // No row means the member is gone or not visible. It is marked invalid but
                    // keeps its root, unlike the ObjectIdMissing exception path, and the method
                    // falls through to return false.
                    m_valid = false;
                    m_OutOfDate = false;
                    if (throwException)
                        throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), Identification());
                }
            }
            catch (DWCoreDatabaseException ex)
            {
                // Same split as in LoadLazyProperties: a missing id invalidates the member
                // silently, and other database errors go to the shared handler.
                switch (ex.ErrorType)
                {
                    case DWCoreDatabaseExceptionType.ObjectIdMissing:
                        // Member was not found or is out of the user's visibility 
                        // so remove local reference
                        RemoveInvalidMember();
                        break;
                    default:
                        HandleDWCoreExceptions(ex, throwException);
                        break;
                }
            }
            catch (Exception exc)
            {
                HandleDWCoreExceptions(exc, throwException);
            }
            return false;
        }

        /// <summary><see cref="AlnoLix.Tree.DataObjectBase.Refresh(DataRow)"/></summary>
        internal void Refresh(DataRow dr)
        {
            // Parses the identification column as a Guid and compares it with this object's id. A
            // mismatch throws before any field is touched.
            Guid id = new Guid(dr[IdentificationColumn()].ToString());
            if (Identification() != id)
                throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.ID, ObjectType(), Identification(), id);
            RefreshMember(dr);
            
            // A row without a StampStatus column resets the status to Normal. After a Checkout,
            // IsCheckedout would then read false.
            if (dr.Table.Columns.Contains("StampStatus"))
            {
                object o = dr["StampStatus"];
                // The integer is cast directly into EObjectStatus, so a value that is not defined
                // in the enum is stored as is.
                m_Status = (EObjectStatus)Convert.ToInt32(o);
            }
            else
                m_Status = EObjectStatus.Normal;
            // A row without a StampTime column leaves the previous stamp in place.
            if (dr.Table.Columns.Contains("StampTime"))
            {
                object o = dr["StampTime"];
                m_StampTime = Convert.ToDateTime(o);
            }

            // Cleared so that NameOfPersonCheckedoutObject queries the current actor on its next
            // read. Collections refresh last, after the object's own fields are set.
            m_StampActor = null;
            RefreshCollections();
        }

        /// <summary>
        /// <see cref="AlnoLix.Tree.DataObjectBase.UnloadLazyProperties"/>
        /// </summary>
        public void UnloadLazyProperties()
        {
            // Frees only this object's unchanged lazy properties and then calls
            // OnLoadLazyComplete. m_LazyLoading is not cleared here, so a later Refresh still asks
            // for lazy columns.
            FreeUnchangedLazyProperties(false);
            OnLoadLazyComplete();
        }

        /// <summary>
        /// <see cref="AlnoLix.Tree.DataObjectBase.UnloadLazyPropertiesRecursive"/>
        /// </summary>
        public void UnloadLazyPropertiesRecursive()
        {
            // Same as UnloadLazyProperties, but it asks the subclass to free lazy properties
            // recursively as well.
            FreeUnchangedLazyProperties(true);
            OnLoadLazyComplete();
        }

        /// <summary>
        /// Entry point used by both ObjectIdMissing paths.
        /// </summary>
        private void RemoveInvalidMember()
        {
            MemberInvalid();
        }

        private void MemberInvalid()
        {
            // Detaches the instance from its root and marks it invalid with no pending change. The
            // status and the parent are left unchanged.
            m_Root = null;
            m_valid = false;
            m_Changed = false;
        }

        /// <summary>
        /// Maps a caught exception to a tree exception. Most cases log through DebugTree first.
        /// When throwException is false nothing is raised, and the calling method goes on to return
        /// false.
        /// </summary>
        private void HandleDWCoreExceptions(Exception exc, bool throwException)
        {
            if (exc is DWCoreDatabaseException)
            {
                DWCoreDatabaseException dbexc = (DWCoreDatabaseException)exc;
                switch (dbexc.ErrorType)
                {
                    // Here, unlike in Refresh and LoadLazyProperties, the member keeps its root
                    // and validity; it is only logged and optionally reported.
                    case DWCoreDatabaseExceptionType.ObjectIdMissingOrNotCheckedOutByUser:
                    case DWCoreDatabaseExceptionType.ObjectIdMissing:
                        // Member was not found or is out of the user's visibility 
                        // so remove local reference
                        string message = "Member does not exist in database.";
                        DebugTree.WriteDBException(message, ObjectType(), Identification().ToString(), GetType().ToString(), dbexc);
                        if (throwException)
                            throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), Identification());
                        break;

                    // Looks up the current holder for the message and the exception, which may
                    // itself query the database; "Unknown" is used when no actor is found.
                    case DWCoreDatabaseExceptionType.ObjectAlreadyCheckedOut:
                        // Object could not be checked out
                        string user = NameOfPersonCheckedoutObject;
                        if (user == null || user == string.Empty)
                            user = "Unknown";
                        message = "Member is already checked out by user: " + user;
                        DebugTree.WriteDBException(message, ObjectType(), Identification().ToString(), GetType().ToString(), dbexc);
                        if (throwException)
                            throw new CheckedOutByAnotherUserException(ObjectType(), Identification(), user);
                        break;

                    case DWCoreDatabaseExceptionType.CheckinErrorDeletedObjectHasStillReference:
                        //Object could not be checked-in
                        message = "Member cannot be deleted. References to this member still exist.";
                        DebugTree.WriteDBException(message, ObjectType(), Identification().ToString(), GetType().ToString(), dbexc);
                        if (throwException)
                            throw new DeletedMemberStillReferencedException(ObjectType(), Identification());
                        break;

                    // Not logged. A new instance deletes itself through the non-throwing Delete(),
                    // which only detaches it from the parent and root, before the prepared
                    // exception is optionally thrown.
                    case DWCoreDatabaseExceptionType.UniqueConstraintReplacementExisting:
                        // Object already exists in database
                        {
                            MemberAlreadyExistsException exist = new MemberAlreadyExistsException(ObjectType(), Identification());
                            if (m_new)
                                Delete(); // if the member exists we cannot have the instance representing it yet!
                            if (throwException)
                                throw exist;
                        }
                        break;
                    
                    // Folder uniqueness errors are logged with the database message and wrapped in
                    // DWCoreObjectTypeNotUniqueException.
                    case DWCoreDatabaseExceptionType.ReportingFolderNotUnique:
                    case DWCoreDatabaseExceptionType.ReportingBookFolderNotUnique:
                        // object of this type already exists in folder 
                        DebugTree.WriteDBException(exc.Message, ObjectType(), Identification().ToString(), GetType().ToString(), dbexc);
                        if (throwException)
                            throw new DWCoreObjectTypeNotUniqueException(dbexc);
                        break;
                    // The five type-compatibility codes share one wrapper,
                    // DWCoreChildObjectTypeNotCompatibleException.
                    case DWCoreDatabaseExceptionType.ReportingFolderTypeNotCompatible:
                    case DWCoreDatabaseExceptionType.ReportingBookFolderTypeNotCompatible:
                    case DWCoreDatabaseExceptionType.ReportingBookTypeNotCompatible:
                    case DWCoreDatabaseExceptionType.ReportingBookReportTypeNotCompatible:
                    case DWCoreDatabaseExceptionType.ReportingReportTypeNotCompatible:
                        // parent folder is incompatible (report type versus book type)
                        DebugTree.WriteDBException(exc.Message, ObjectType(), Identification().ToString(), GetType().ToString(), dbexc);
                        if (throwException)
                            throw new DWCoreChildObjectTypeNotCompatibleException(dbexc);
                        break;

                    // Missing XML for a style or ad hoc report becomes
                    // DWCoreFieldRequiredForObjectTypeException.
                    case DWCoreDatabaseExceptionType.ReportStyleNoStyleXML:
                    case DWCoreDatabaseExceptionType.AdhocReportNoXml:
                        // xml is mandatory for report object
                        DebugTree.WriteDBException(exc.Message, ObjectType(), Identification().ToString(), GetType().ToString(), dbexc);
                        if (throwException)
                            throw new DWCoreFieldRequiredForObjectTypeException(dbexc);
                        break;

                    // XML of the wrong type becomes DWCoreFieldNotAllowedForObjectTypeException.
                    case DWCoreDatabaseExceptionType.StyleXMLWrongType:
                    case DWCoreDatabaseExceptionType.AdhocXmlWrongType:
                        // wrong object type for xml
                        DebugTree.WriteDBException(exc.Message, ObjectType(), Identification().ToString(), GetType().ToString(), dbexc);
                        if (throwException)
                            throw new DWCoreFieldNotAllowedForObjectTypeException(dbexc);
                        break;

                    // A reference of the wrong kind becomes DWCoreReferenceNotAllowedException.
                    case DWCoreDatabaseExceptionType.StyleReferenceWrongType:                    
                    case DWCoreDatabaseExceptionType.LinkReferenceWrongType:
                        DebugTree.WriteDBException(exc.Message, ObjectType(), Identification().ToString(), GetType().ToString(), dbexc);
                        if (throwException)
                            throw new DWCoreReferenceNotAllowedException(dbexc);
                        break;
                    
                    // A reference that points to an object of the wrong type becomes
                    // DWCoreReferencedObjectWrongTypeException.
                    case DWCoreDatabaseExceptionType.StyleReferenceNotStyle:
                    case DWCoreDatabaseExceptionType.LinkReferenceNotReport:
                        DebugTree.WriteDBException(exc.Message, ObjectType(), Identification().ToString(), GetType().ToString(), dbexc);
                        if (throwException)
                            throw new DWCoreReferencedObjectWrongTypeException(dbexc);
                        break;

                    // A missing required link reference becomes DWCoreReferenceRequiredException.
                    case DWCoreDatabaseExceptionType.LinkReferenceRequired:
                        DebugTree.WriteDBException(exc.Message, ObjectType(), Identification().ToString(), GetType().ToString(), dbexc);
                        if (throwException)
                            throw new DWCoreReferenceRequiredException(dbexc);
                        break;

                    // A reference from the wrong catalog becomes
                    // DWCoreWrongCatalogReferenceException.
                    case DWCoreDatabaseExceptionType.ReferenceFromWrongCatalog:
                        DebugTree.WriteDBException(exc.Message, ObjectType(), Identification().ToString(), GetType().ToString(), dbexc);
                        if (throwException)
                            throw new DWCoreWrongCatalogReferenceException(dbexc);
                        break;

                    // An object type that the catalog does not allow becomes
                    // DWCoreObjectTypeNotAllowedInCatalogException.
                    case DWCoreDatabaseExceptionType.ObjectTypeNotAllowedInCatalog:
                        DebugTree.WriteDBException(exc.Message, ObjectType(), Identification().ToString(), GetType().ToString(), dbexc);
                        if (throwException)
                            throw new DWCoreObjectTypeNotAllowedInCatalogException(dbexc);
                        break;

                    // Unmapped codes are rethrown as the original database exception without a log
                    // entry.
                    case DWCoreDatabaseExceptionType.DatabaseFaultWithDetail:
                    case DWCoreDatabaseExceptionType.Unknown:
                    case DWCoreDatabaseExceptionType.DatabaseErrorOnCheckoutObjectId:
                    default:
                        if (throwException)
                            throw dbexc;
                        break;
                }
            }
            else if (exc is DWCoreArgumentException)
            {
                DWCoreArgumentException argexc = (DWCoreArgumentException)exc;
                string message = "ObjectType or MemberID is empty or null.";
                DebugTree.WriteDBException(message, ObjectType(), Identification().ToString(), GetType().ToString(), argexc);
                if (throwException)
                    throw argexc;
            }
            else if (exc is DWCorePropertyLengthIsTooLongException)
            {
                if (throwException)
                    throw exc;
            }
            else if (exc is DWCoreException)
            {
                DWCoreException ex = (DWCoreException)exc;
                string message = "Database connection has been interrupted.";
                DebugTree.WriteDBException(message, ObjectType(), Identification().ToString(), GetType().ToString(), ex);
                if (throwException)
                    throw ex;
            }
            else
            {
                // Any other exception type is rethrown unchanged on request and otherwise dropped.
                if (throwException)
                    throw exc;
            }
        }
        /// <see cref="AlnoLix.Tree.DataObjectBase.Checkout"/>
        public bool Checkout()
        {
            // Non-recursive, non-silent and non-throwing.
            return Checkout(false);
        }

        /// <see cref="AlnoLix.Tree.DataObjectBase.Checkout"/>
        public bool Checkout(bool throwException)
        {
            return ExecuteCheckout(false, throwException, false);
        }

        /// <see cref="AlnoLix.Tree.DataObjectBase.CheckoutRecursive"/>
        public bool CheckoutRecursive(bool Silent)
        {
            // Recursive check-out; Silent is passed to the data store unchanged.
            return CheckoutRecursive(Silent, false);
        }

        /// <see cref="AlnoLix.Tree.DataObjectBase.CheckoutRecursive"/>
        public bool CheckoutRecursive(bool Silent, bool throwException)
        {
            return ExecuteCheckout(Silent, throwException, true);
        }
        /// <summary>
        /// Checks out the object, optionally with its children. It returns the check-out state read
        /// after the attempt, not whether the database call succeeded.
        /// </summary>
        private bool ExecuteCheckout(bool silent, bool throwException, bool recursive)
        {
            // Already checked out counts as success, except for a recursive request on a
            // non-recursive check-out. For example, after Checkout(), CheckoutRecursive goes on to
            // the database call.
            if (IsCheckedout)
            {
                bool recursiveOnCheckout = IsCheckedOutRecursive;
                if (!recursive || recursiveOnCheckout)
                    return true;
            }
            
            // Read-only objects cannot be checked out. An invalid object reports
            // InvalidMemberException rather than the read-only error.
            if (m_ReadOnly)
            {
                if (throwException)
                {
                    if (IsValid == false)
                        throw new InvalidMemberException(ObjectType(), Identification());

                    throw new CollectionIsReadOnlyException(ObjectType(), Identification());
                }
                else
                {
                    return false;
                }
            }

            try
            {
                IDWCoreDataObject DataDB = null;
                if (IsSsoMember())
                    DataDB = Root().SsoData;
                else
                    DataDB = Root().Data;

                if (DataDB == null)
                {
                    if (throwException)
                        throw new NotLoggedInException();

                    return false;
                }

                DataDB.Checkout(ObjectType(), Identification().ToString().ToUpper(), recursive, silent);
                // The status is set locally first, and then Refresh overwrites it with the
                // StampStatus column from the reloaded row. Refresh errors are swallowed when
                // throwException is false.
                m_Status = EObjectStatus.Checkedout;
                Refresh(throwException);
            }
            catch (Exception exc)
            {
                HandleDWCoreExceptions(exc, throwException);
            }

            // Runs even after a swallowed failure, so that children reload their own check-out
            // state.
            if (recursive)
                ForceRefresh();
            return IsCheckedout;
        }

        /// <see cref="AlnoLix.Tree.DataObjectBase.Checkin"/>
        public bool Checkin()
        {
            return Checkin(false);
        }

        /// <see cref="AlnoLix.Tree.DataObjectBase.Checkin"/>
        public bool Checkin(string Comment)
        {
            return Checkin(false, Comment);
        }

        /// <see cref="AlnoLix.Tree.DataObjectBase.Checkin"/>
        public bool Checkin(bool throwException)
        {
            return ExecuteCheckin(throwException, false, string.Empty);
        }

        /// <see cref="AlnoLix.Tree.DataObjectBase.Checkin"/>
        public bool Checkin(bool throwException, string Comment)
        {
            // Every Checkin and CheckinRecursive overload ends in ExecuteCheckin. The overloads
            // without a comment pass an empty comment.
            return ExecuteCheckin(throwException, false, Comment);
        }

        /// <see cref="AlnoLix.Tree.DataObjectBase.CheckinRecursive"/>
        public bool CheckinRecursive()
        {
            return CheckinRecursive(false);
        }

        /// <see cref="AlnoLix.Tree.DataObjectBase.CheckinRecursive"/>
        public bool CheckinRecursive(string Comment)
        {
            return CheckinRecursive(false, Comment);
        }

        /// <see cref="AlnoLix.Tree.DataObjectBase.CheckinRecursive"/>
        public bool CheckinRecursive(bool throwException)
        {
            return ExecuteCheckin(throwException, true, string.Empty);
        }

        /// <see cref="AlnoLix.Tree.DataObjectBase.CheckinRecursive"/>
        public bool CheckinRecursive(bool throwException, string Comment)
        {
            return ExecuteCheckin(throwException, true, Comment);
        }
        /// <summary>
        /// Writes pending changes, checks the object in, and resets the local status. It returns
        /// true when the object no longer reads as checked out.
        /// </summary>
        private bool ExecuteCheckin(bool throwException, bool recursive, string Comment)
        {
            // A new object may be checked in without a prior check-out; its
            // UpdateWithChildCollections call performs the insert.
            if (!IsCheckedout && !IsNew)
            {
                if (throwException)
                    throw new MemberIsNotCheckedOutException(ObjectType(), Identification());
                else
                    return false;
            }

            try
            {
                // A false from UpdateWithChildCollections stops the method before the database
                // check-in, leaving the object checked out.
                if (!IsDeleted)
                {
                    // Update if not Deleted - if deleted then Update has no use
                    if (!UpdateWithChildCollections(recursive, throwException))
                        return false;
                }

                IDWCoreDataObject DataDB = null;
                if (IsSsoMember())
                    DataDB = Root().SsoData;
                else
                    DataDB = Root().Data;

                if (DataDB == null)
                {
                    if (throwException)
                        throw new NotLoggedInException();

                    return false;
                }
                DataDB.Checkin(ObjectType(), Identification().ToString().ToUpper(), recursive, Comment);
                // The stamp comes from the local clock, not from the database.
                m_StampTime = DateTime.Now;

                // A deleted object is removed from its parent for good (Terminate with true), and
                // the cache time for its type is refreshed when the type can have several parents.
                if (IsDeleted)
                {
                    if (_parent != null)
                        _parent.Terminate(Identification(), true);

                    if (MultipleParentType())
                        Root().Cache.ObjectTypeSetTime(ObjectType());
                }
                // The previous status is kept so that the Checkedin hook can tell whether the
                // object was deleted, inserted or just checked out.
                EObjectStatus oldstatus = m_Status;
                m_Status = EObjectStatus.Normal;
                Checkedin(oldstatus, throwException, recursive);
                
            }
            catch (Exception exc)
            {
                HandleDWCoreExceptions (exc, throwException);
            }
            if (recursive)
                ForceRefresh();
            return !IsCheckedout;
        }

        /// <summary>
        /// Hook after a successful check-in. It receives the status from before the reset to Normal
        /// and does nothing by default.
        /// </summary>
        protected virtual void Checkedin(EObjectStatus status, bool throwException, bool recursive)
        {

        }

        /// <see cref="AlnoLix.Tree.DataObjectBase.UndoCheckout"/>
        public bool UndoCheckout()
        {
            return UndoCheckout(false);
        }

        /// <see cref="AlnoLix.Tree.DataObjectBase.UndoCheckout"/>
        public bool UndoCheckout(bool throwException)
        {
            // Non-recursive variant; both recursive and non-recursive variants end in
            // ExecuteUndoCheckout.
            return ExecuteUndoCheckout(throwException, false);
        }

        /// <see cref="AlnoLix.Tree.DataObjectBase.UndoCheckoutRecursive"/>
        public bool UndoCheckoutRecursive()
        {
            return UndoCheckoutRecursive(false);
        }
        /// <see cref="AlnoLix.Tree.DataObjectBase.UndoCheckoutRecursive"/>
        public bool UndoCheckoutRecursive(bool throwException)
        {
            return ExecuteUndoCheckout(throwException, true);
        }
        /// <summary>
        /// Drops the check-out in the database and reloads the row unless the object is unknown
        /// there. It returns true when the object no longer reads as checked out.
        /// </summary>
        private bool ExecuteUndoCheckout(bool throwException, bool recursive)
        {
            if (!IsCheckedout)
            {
                if (throwException)
                    throw new MemberIsNotCheckedOutException(ObjectType(), Identification());
                else
                    return false;
            }

            // A deleted object is first restored to its parent collection. This call sits outside
            // the try block, so its exceptions bypass the shared handler.
            if (IsDeleted) UndeleteFromTrashcan ();
            try
            {
                IDWCoreDataObject DataDB = null;
                if (IsSsoMember())
                    DataDB = Root().SsoData;
                else
                    DataDB = Root().Data;

                if (DataDB == null)
                {
                    if (throwException)
                        throw new NotLoggedInException();

                    return false;
                }

                DataDB.UndoCheckout(ObjectType(), Identification().ToString().ToUpper(), recursive);
                // Reading ObjectStatus queries the database. A DatabaseUnknown result, meaning no
                // check-out row and no stored object, skips the reload.
                m_Status = EObjectStatus.Normal;
                if (ObjectStatus != ObjectDatabaseStatus.DatabaseUnknown)
                {
                    Refresh(throwException);
                }
            }
            catch (Exception exc)
            {
                HandleDWCoreExceptions(exc, throwException);
            }
            if (recursive)
                ForceRefresh();
            return !IsCheckedout;
        }

        /// <see cref="AlnoLix.Tree.DataObjectBase.Update"/>
        public bool Update()
        {
            return Update(false);
        }
        /// <see cref="AlnoLix.Tree.DataObjectBase.Update"/>
        public bool Update(bool throwException)
        {
            // Inserts a new object or writes changes to an existing checked-out one. The data
            // store's blank table for the type gives the row layout that UpdateMember fills.
            IDWCoreDataObject DataDB = null;
            if (IsSsoMember())
                DataDB = Root().SsoData;
            else
                DataDB = Root().Data;
            if (DataDB == null)
            {
                if (throwException)
                    throw new NotLoggedInException();

                return false;
            }

            /***********INSERT***********/
            if (m_new)
            {
                try
                {
                    using (DataTable dt = DataDB.SelectBlanco(ObjectType()))
                    {
                        // One slot per column of the blank table; UpdateMember fills the slots by
                        // column position.
                        object[] arr = new object[dt.Columns.Count];
                        UpdateMember(dt, ref arr);
                        // all empty guids must be converted to DBNull
                        for (int i = 0; i < arr.Length; i++) 
                        {
                            if (arr[i] is Guid) // must be converted due to referential integrity contstraint
                            {
                                // An empty Guid is stored as DBNull. The column is still typed as
                                // Guid, even when the value has just become DBNull.
                                if ((Guid)arr[i] == Guid.Empty)
                                    arr[i] = DBNull.Value;
                                if (dt.Columns[i].DataType != typeof(Guid))
                                    dt.Columns[i].DataType = typeof(Guid);  
                                
                            }
                            
                            // A bool going into a string column is written as "1" or "0". For
                            // example, true becomes "1".
                            if (arr[i] is bool && dt.Columns[i].DataType == typeof(string)) // Delfsv value has boolean type, but string value was expected
                            {
                                arr[i] = (bool)arr[i] ? "1" : "0";
                            }
                        }
                        
                        dt.Rows.Add(arr);
                        DataDB.Insert(ObjectType(), dt);
                    }
                    m_StampTime = DateTime.Now;
                    UpdateMemberFinished();

                    // After the insert the object is no longer new. Because InitStatus set
                    // m_LazyLoading for new items, later refreshes load lazy columns as well.
                    m_new = false;
                    m_Changed = false;
                    UpdateProperties();

                    if (MultipleParentType())
                        Root().Cache.ObjectTypeSetTime(ObjectType());

                    // When MakeNameUnique reports true, the object is reloaded from the database.
                    // Failures of that reload follow throwException.
                    if (MakeNameUnique())
                    {
                        Refresh(throwException);
                    }

                    return true;
                }
                catch (Exception exc)
                {
                    HandleDWCoreExceptions(exc, throwException);
                }
            }
            /***********UPDATE***********/
            else
            {
                // The update path requires a check-out, but the insert path above does not.
                if (IsCheckedout == false)
                {
                    if (throwException)
                        throw new MemberIsNotCheckedOutException(ObjectType(), Identification());
                    else
                        return false;
                }

                try
                {
                    // An unchanged object skips the database write but still runs
                    // UpdateProperties, and the method reports success.
                    if (m_Changed)
                    {
                        using (DataTable dt = DataDB.SelectBlanco(ObjectType()))
                        {
                            object[] arr = new object[dt.Columns.Count];
                            UpdateMember(dt, ref arr);
                            // Each column takes the runtime type of its value, while null and
                            // DBNull leave the column type as it was. For example, an int in a
                            // string column turns the column into Int32.
                            for (int i = 0; i < arr.Length; i++)
                            {
                                if (arr[i] != null)
                                {
                                    if (arr[i].GetType() != typeof(DBNull))
                                        dt.Columns[i].DataType = arr[i].GetType();
                                }
                            }

                            dt.Rows.Add(arr);
                            DataDB.Update(ObjectType(), Identification().ToString().ToUpper(), dt);
                        }
                        
                        m_StampTime = DateTime.Now;
                        UpdateMemberFinished();
                        m_Changed = false;
                        UpdateProperties();

                        if (MakeNameUnique())
                        {
                            Refresh(throwException);
                        }
                    }
                    else
                    {
                        UpdateProperties();
                    }
                    return true;
                }
                catch (Exception exc)
                {
                    HandleDWCoreExceptions(exc, throwException);
                }
            }
            return false;
        }

        /// <see cref="AlnoLix.Tree.DataObjectBase.Delete"/>
        public bool Delete()
        {
            return Delete(false);
        }
        /// <see cref="AlnoLix.Tree.DataObjectBase.Delete"/>
        public bool Delete(bool throwException)
        {
            // Non-recursive variant; every Delete and DeleteRecursive overload ends in
            // ExecuteDelete.
            return ExecuteDelete (throwException, false);
        }
        /// <see cref="AlnoLix.Tree.DataObjectBase.DeleteRecursive"/>
        public bool DeleteRecursive()
        {
            return DeleteRecursive(false);
        }
        /// <see cref="AlnoLix.Tree.DataObjectBase.DeleteRecursive"/>
        public bool DeleteRecursive(bool throwException)
        {
            return ExecuteDelete (throwException, true);
        }
        /// <summary>
        /// Deletes the object in the database, or only locally when it is still new. It returns
        /// true when the object ends up marked Deleted.
        /// </summary>
        private bool ExecuteDelete (bool throwException, bool recursive)
        {
            // The object must be checked out or new. An object that is already deleted is rejected
            // below.
            if (!IsCheckedout && m_new == false)
            {
                if (throwException)
                    throw new MemberIsNotCheckedOutException(ObjectType(), Identification());
                else
                    return false;
            }

            if (IsDeleted)
            {
                if (throwException)
                    throw new MemberAlreadyDeletedException(ObjectType(), Identification());
                else
                    return false;
            }

            try
            {
                // A new object never reached the database, so it is only detached. Its status
                // becomes Deleted only if the parent accepts the Terminate call.
                if (m_new)
                {
                    // We only need to remove to local instance since the
                    // member has not been inserted into the database yet!

                    // if we can't remove that instance return false 
                    if (_parent != null)
                    {
                        if (_parent.Terminate(Identification(), false))
                            m_Status = EObjectStatus.Deleted;
                    }
                    // Root and parent are cleared whether or not Terminate succeeded, so Root()
                    // returns null afterwards.
                    m_Root = null;
                    _parent = null;
                    return IsDeleted;
                }
                else
                {
                    // When AllowDelete returns false, control falls through to the final return
                    // false without any database call.
                    if (AllowDelete())
                    {
                        IDWCoreDataObject DataDB = null;
                        if (IsSsoMember())
                            DataDB = Root().SsoData;
                        else
                            DataDB = Root().Data;

                        if (DataDB == null)
                        {
                            if (throwException)
                                throw new NotLoggedInException();

                            return false;
                        }
                        // The database delete runs before the parent is updated. Terminate with
                        // false keeps the entry available for a later undelete.
                        DataDB.Delete(ObjectType(), Identification().ToString().ToUpper(), recursive);
                        bool ok = true;
                        if (_parent != null)
                        {
                            try
                            {
                                ok = _parent.Terminate(Identification(), false);
                            }
                            catch (MemberDoesNotExistOrIsNotAccessibleException) // this is acceptable, if the member is in another catalog - but we need to remove the reference!
                            {
                                // The parent reference is dropped. ok stays false, so the status
                                // is not set to Deleted and the method returns false, although the
                                // database delete has already run.
                                ok = false;
                                _parent = null;
                            }
                        }
                        if (ok)
                        {
                            m_Status = EObjectStatus.Deleted;
                            if (MultipleParentType())
                                Root().Cache.ObjectTypeSetTime(ObjectType());
                            // For a recursive delete, children are marked stale so they reload
                            // their deleted state.
                            if (recursive)
                                ForceRefresh();
                            return true;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                HandleDWCoreExceptions(exc, throwException);
            }

            return false;
        }
        /// <see cref="AlnoLix.Tree.DataObjectBase.Undelete"/>
        public bool Undelete()
        {
            return Undelete(false);
        }
        /// <see cref="AlnoLix.Tree.DataObjectBase.Undelete"/>
        public bool Undelete(bool throwException)
        {
            // Non-recursive variant; every Undelete and UndeleteRecursive overload ends in
            // ExecuteUndelete.
            return ExecuteUndelete (throwException, false);
        }
        /// <see cref="AlnoLix.Tree.DataObjectBase.UndeleteRecursive"/>
        public bool UndeleteRecursive()
        {
            return UndeleteRecursive(false);
        }
        /// <see cref="AlnoLix.Tree.DataObjectBase.UndeleteRecursive"/>
        public bool UndeleteRecursive(bool throwException)
        {
            return ExecuteUndelete (throwException, true);
        }
        /// <summary>
        /// Restores a deleted, checked-out object in the database and then in its parent
        /// collection. For a new object the try body does nothing, and the method returns false.
        /// </summary>
        private bool ExecuteUndelete (bool throwException, bool recursive)
        {
            if (!IsCheckedout)
            {
                if (throwException)
                    throw new MemberIsNotCheckedOutException(ObjectType(), Identification());
                else
                    return false;
            }

            if (!IsDeleted)
            {
                if (throwException)
                    throw new MemberIsNotDeletedException(ObjectType(), Identification());
                else
                    return false;
            }

            try
            {
                if (!m_new)
                {
                    IDWCoreDataObject DataDB = null;
                    if (IsSsoMember())
                        DataDB = Root().SsoData;
                    else
                        DataDB = Root().Data;

                    if (DataDB == null)
                    {
                        if (throwException)
                            throw new NotLoggedInException();

                        return false;
                    }
                    DataDB.UnDelete(ObjectType(), Identification().ToString().ToUpper(), recursive);
                    if (recursive)
                        ForceRefresh();
                    // The result comes from the local restore, so a parent that refuses Undelete
                    // makes the method return false after the database undelete has already run.
                    return UndeleteFromTrashcan();
                }
            }
            catch (Exception exc)
            {
                HandleDWCoreExceptions(exc, throwException);
            }
            return false;
        }

        /// <summary>
        /// Puts a deleted object back into its parent and sets the status to Checkedout. It returns
        /// false without changes when the object is not Deleted or the parent refuses.
        /// </summary>
        private bool UndeleteFromTrashcan ()
        {
            if (m_Status != EObjectStatus.Deleted || !IsCheckedout) return false;
            if (!_parent.Undelete (Identification())) return false;
            m_Status = EObjectStatus.Checkedout;
            // The type's cache time is refreshed when the type can have several parents, in the
            // same way as after delete and check-in.
            if (MultipleParentType())
                    Root().Cache.ObjectTypeSetTime(ObjectType());
            return true;
        }

        /// <summary>
        /// Copies every state flag and stamp from another instance, including the cached static and
        /// initial flags. The root and parent references are not copied, so the copy keeps its own.
        /// </summary>
        internal void CloneState(DataObjectBase source)
        {
            m_AutomaticRefresh = source.m_AutomaticRefresh;
            m_Changed = source.m_Changed;
            m_IsInitial = source.m_IsInitial;
            m_IsStatic = source.m_IsStatic;
            m_LazyLoading = source.m_LazyLoading;
            m_OutOfDate = source.m_OutOfDate;
            m_ReadOnly = source.m_ReadOnly;
            m_StampActor = source.m_StampActor;
            m_StampTime = source.m_StampTime;
            m_Status = source.m_Status;
            m_new = source.m_new;
            m_refreshed = source.m_refreshed;
            m_valid = source.m_valid;
        }
        #endregion
    }
}
