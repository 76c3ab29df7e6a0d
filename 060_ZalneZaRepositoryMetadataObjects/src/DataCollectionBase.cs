/*
 * Keeps a lazily loaded, filtered set of repository data objects keyed by ObjectId, and loads or
 * refreshes its members from the repository when they are first read after being marked outdated.
 * The Init overloads store the SelectionSettings that describe which rows belong here. Invalidate
 * sets flags in the shared _status value. The next read through InnerCollection or the enumerator
 * then runs OnAccess, which either diffs and reloads the existing members or does a first full
 * load; both build members through the abstract CreateMember. Loading and membership changes run
 * under the _syncReload lock. Enumeration hides members that the current user cannot see or that
 * no longer belong to the parent object.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;

// ReSharper disable once CheckNamespace
namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// The debugger display and proxy read the private counters and enumerator, so inspecting a
    /// collection in the debugger does not start a repository load.
    /// </summary>
    [DebuggerTypeProxy(typeof(DataCollectionBase<>.DebuggerView))]
    [DebuggerDisplay("Type = {TypeName}, Count = {CountDebug}")]
    public abstract class DataCollectionBase<T> : FilteredCollection<ObjectId, T>, IRootCollection
        where T : DataObjectBase
    {
        /// <summary>
        /// Debugger proxy that shows the raw members and status flags without running the
        /// visibility filter or any pending reload.
        /// </summary>
        internal class DebuggerView
        {
            /// <summary>
            /// The collection being inspected; it is only read, never changed.
            /// </summary>
            private readonly DataCollectionBase<T> _inner;

            public DebuggerView(DataCollectionBase<T> inner)
            {
                _inner = inner;
            }

            /// <summary>
            /// RootHidden shows the members straight under the collection node in the debugger
            /// instead of inside an extra Values node.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
            // ReSharper disable once UnusedMember.Local
            public DataObjectBase[] Values
            {
                get
                {
                    // Walks the unfiltered dictionary values, so members hidden from the current
                    // user are listed as well.
                    IEnumerator enumerator = _inner.GetDebugEnumerator();
                    List<DataObjectBase> result = new List<DataObjectBase>();
                    while (enumerator.MoveNext())
                    {
                        result.Add((DataObjectBase)enumerator.Current);
                    }

                    return result.ToArray();
                }
            }

            public bool IsReadOnly
            {
                get
                {
                    return _inner.IsReadOnly;
                }
            }

            public bool IsTemporary
            {
                get
                {
                    return _inner.IsTemporary;
                }
            }

            public UserDescriptor CurrentUser
            {
                get
                {
                    return _inner.CurrentUser;
                }
            }

            public int Count
            {
                get
                {
                    return _inner.CountDebug;
                }
            }
        }

        /// <summary>
        /// Adapter that takes repository notifications and bulk-load calls and forwards them to the
        /// parent collection, which keeps those interface members off the collection's own surface.
        /// </summary>
        private class CollectionHandler : ICollectionNotificationHandler, IBulkLoadingCollectionAccess
        {
            private readonly DataCollectionBase<T> _parentCollection;

            public CollectionHandler(DataCollectionBase<T> parentCollection)
            {
                _parentCollection = parentCollection;
            }

            /// <summary>
            /// Which members an insert adds is decided by the concrete collection's OnObjectAdded.
            /// </summary>
            public void HandleInsertNotification(ObjectInsertedNotification insertedNotification)
            {
                _parentCollection.OnObjectAdded(insertedNotification);
            }

            /// <summary>
            /// Members added in bulk are not merged here; the collection is only marked outdated
            /// (non-recursive, private data kept) so that the next read reloads it.
            /// </summary>
            public void HandleObjectsAddedInBulk()
            {
                _parentCollection.Invalidate(false, true, InvalidationType.Normal);
            }

            /// <summary>
            /// The order matters: the selection is set first, and then the partial flag, which
            /// makes the collection read-only when it is true.
            /// </summary>
            public void Init(SelectionSettings selectionSettings, bool partiallyLoaded)
            {
                _parentCollection.Init(selectionSettings);
                _parentCollection.IsPartiallyLoaded = partiallyLoaded;
            }

            /// <summary>
            /// The whole bulk dictionary is passed on so that the collection can pick out its own
            /// type and hand the rest to its members.
            /// </summary>
            public void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
            {
                _parentCollection.LoadDataFromBulk(bulkData);
            }
        }

        /// <summary>
        /// Used only by DebuggerDisplay to name the member type.
        /// </summary>
        private string TypeName
        {
            get
            {
                return typeof(T).Name;
            }
        }

        /// <summary>
        /// Counts the dictionary directly, with no reload and no visibility filter, so the shown
        /// count can differ from what enumeration returns.
        /// </summary>
        private int CountDebug
        {
            get
            {
                // disable auto-loading
                return _innerCollection.Count;
            }
        }

        /// <summary>
        /// Feeds DebuggerView.Values from the raw dictionary, the same way CountDebug reads the
        /// count.
        /// </summary>
        private IEnumerator GetDebugEnumerator()
        {
            // disable auto-loading
            return _innerCollection.Values.GetEnumerator();
        }


        // collection content
        private readonly ConcurrentDictionary<ObjectId, T> _innerCollection;
        /// <summary>
        /// Trashcan bound to this collection, created once in the constructor and exposed by
        /// RummageTrashcan.
        /// </summary>
        private readonly DataObjectTrashcan<T> _rummageTrashcan;

        /// <summary>
        /// Bit flags (Outdated, Loaded, ReadOnly, Temporary, PartiallyLoaded, KeepPrivateData,
        /// RecursiveRefresh, RecoveryMode) that drive loading and mutability; many properties read
        /// or set single bits of it.
        /// </summary>
        private volatile CollectionStatus _status;
        /// <summary>
        /// Guards loading, reloading and member add/remove. Monitor locks are reentrant, so the
        /// nested lock calls between these methods on one thread do not deadlock.
        /// </summary>
        private readonly object _syncReload = new object();

        /// <summary>
        /// A new collection starts outdated, so the first read triggers a load once Repository and
        /// SelectionSettings have been set through the Init methods.
        /// </summary>
        protected DataCollectionBase(DataObjectBase parentObject)
        {
            ParentObject = parentObject;
            IsReadOnly = false;
            IsTemporary = true;

            // default status
            _status = CollectionStatus.Outdated;

            // content initialization
            _innerCollection = new ConcurrentDictionary<ObjectId, T>();
            _rummageTrashcan = new DataObjectTrashcan<T>(this);
        }

        #region // INITIALIZATION METHODS //

        /// <summary>
        /// Must run before any load, because every query goes through Repository.Data. isTemporary
        /// decides whether members are subscribed to CollectionChanges when they are added.
        /// </summary>
        internal void Init(Repository repository, bool isTemporary)
        {
            Repository = repository;
            IsTemporary = isTemporary;
        }

        /// <summary>
        /// Optional callback that ExecuteOnMemberAdded runs on each newly added member before the
        /// OnMemberAdded hook.
        /// </summary>
        internal Action<T> CustomInitializer { get; set; }

        /// <summary>
        /// Each selection Init overload replaces SelectionSettings and then raises OnInitialized.
        /// None of them clears members or sets the Outdated flag, so the new selection takes effect
        /// on the next load or reload.
        /// </summary>
        internal void InitByName(string name)
        {
            SelectionSettings = new SelectionSettings(name);
            ExecuteOnInitialized();
        }

        /// <summary>
        /// Default SelectionSettings; what they select is defined by SelectionSettings.
        /// </summary>
        internal void Init()
        {
            SelectionSettings = new SelectionSettings();
            ExecuteOnInitialized();
        }

        /// <summary>
        /// Copies the other collection's selection into new settings so that later changes to one
        /// do not go through the other's settings object.
        /// </summary>
        internal void Init(DataCollectionBase<T> collection)
        {
            SelectionSettings = new SelectionSettings(collection.SelectionSettings);
            ExecuteOnInitialized();
        }

        internal void Init(ObjectId id)
        {
            SelectionSettings = new SelectionSettings(id);
            ExecuteOnInitialized();
        }

        internal void Init(IEnumerable<ObjectId> ids)
        {
            SelectionSettings = new SelectionSettings(ids);
            ExecuteOnInitialized();
        }

        internal void Init(PropertyDescriptor property, string value)
        {
            SelectionSettings = new SelectionSettings(property, value);
            ExecuteOnInitialized();
        }

        internal void Init(PropertyDescriptor property1, string value1, PropertyDescriptor property2, string value2)
        {
            SelectionSettings = new SelectionSettings(property1, value1, property2, value2);
            ExecuteOnInitialized();
        }

        /// <summary>
        /// Starts from default settings and adds the filter's string form as a custom filter.
        /// </summary>
        internal void Init(SelectionFilter filter)
        {
            SelectionSettings = new SelectionSettings();
            SelectionSettings.CustomFilters.Add(filter.ToString());
            ExecuteOnInitialized();
        }

        internal void Init(SpecialSelectType type, ObjectId id)
        {
            SelectionSettings = new SelectionSettings(type, id);
            ExecuteOnInitialized();
        }

        /// <summary>
        /// Stores the given settings object itself, not a copy, so the caller and this collection
        /// share it.
        /// </summary>
        internal void Init(SelectionSettings selectionSettings)
        {
            SelectionSettings = selectionSettings;
            ExecuteOnInitialized();
        }

        internal void Init(ObjectId authorizationObjectId, ObjectId id)
        {
            SelectionSettings = new SelectionSettings(authorizationObjectId, id);
            ExecuteOnInitialized();
        }

        /// <summary>
        /// Fills the collection from rows the caller has already fetched. SelectionSettings is not
        /// set and OnInitialized is not raised, unlike the other Init overloads.
        /// </summary>
        internal void Init(
            IEnumerable<ArrayList> dataTable, DataLoadingType loadingType = DataLoadingType.Default)
        {
            LoadMembers(dataTable, loadingType);
        }
        #endregion

        #region // INTERFACE PORT INTERNAL //

        /// <summary>
        /// Marks the collection for reload on next access. keepPrivateData adds the KeepPrivateData
        /// flag. recursive also invalidates every current member, but only when RecursiveRefresh is
        /// not already set; that flag stays until UnsetOutdatedStatus clears it after a reload, so
        /// a second recursive call, including one that comes back here through the members, does
        /// not walk them again.
        /// </summary>
        internal void Invalidate(
            bool recursive = false, bool keepPrivateData = true, InvalidationType invalidationType = InvalidationType.Normal)
        {
            lock (_syncReload)
            {
                // set out-outdated status
                _status |= CollectionStatus.Outdated;
                if (keepPrivateData)
                {
                    _status |= CollectionStatus.KeepPrivateData;
                }

                // step down to child objects
                if (recursive && !_status.HasFlag(CollectionStatus.RecursiveRefresh))
                {
                    // setup recursive refresh
                    _status |= CollectionStatus.RecursiveRefresh;
                    // Iterates the raw dictionary rather than InnerCollection, because going
                    // through InnerCollection would run the pending load that this method is
                    // scheduling.
                    foreach (KeyValuePair<ObjectId, T> collectionMember in _innerCollection)
                    {
                        collectionMember.Value.Invalidate(true, keepPrivateData, invalidationType);
                    }
                }
            }
        }

        #endregion

        #region // MAIN PORT //

        /// <summary>
        /// Name of the id column; derived collections can override it.
        /// </summary>
        internal virtual string IdentificationColumn
        {
            get
            {
                return ObjectProperties.IdProperty.Name;
            }
        }

        /// <summary>
        /// Looked up on each call through the repository registration id, so Repository must
        /// already be set.
        /// </summary>
        public IRepositoryMetadata Metadata
        {
            get
            {
                return RepositoryLibraryUserContext.GetRepositoryMetadata(Repository.Registration.Id);
            }
        }


        /// <summary>
        /// Read-only is a _status bit. Add and ReplaceMember throw when it is set, and setting
        /// IsPartiallyLoaded to true turns it on as well.
        /// </summary>
        public bool IsReadOnly
        {
            get
            {
                return _status.HasFlag(CollectionStatus.ReadOnly);
            }

            internal set
            {
                if (value)
                {
                    _status |= CollectionStatus.ReadOnly;
                }
                else
                {
                    _status &= ~CollectionStatus.ReadOnly;
                }
            }
        }

        /// <summary>
        /// The trashcan instance is fixed for the life of the collection.
        /// </summary>
        public DataObjectTrashcan<T> RummageTrashcan
        {
            get
            {
                return _rummageTrashcan;
            }
        }

        /// <summary>
        /// Lookup by key. A missing or inaccessible member gives null, unless the repository has
        /// IndexerThrowsException set, in which case it throws instead.
        /// </summary>
        public override T this[ObjectId key]
        {
            get
            {
                T res = base[key];

                if (res == null && Repository.IndexerThrowsException)
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(GetType(), GetObjectType(), key);
                }

                return res;
            }
        }

        /// <summary>
        /// The position counts only members that pass the visibility filter and follows the
        /// dictionary's enumeration order, which ConcurrentDictionary does not define. Each call
        /// also enumerates from the start, e.g. index 2 walks the first three visible members.
        /// </summary>
        public T this[int index]
        {
            get
            {
                // ElementAtOrDefault returns null for a negative or too-large index, and that null
                // then goes to the IndexerThrowsException check.
                T res = this.ElementAtOrDefault(index);

                if (res == null && Repository.IndexerThrowsException)
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(
                        GetType(), GetObjectType(), index.ToString(CultureInfo.InvariantCulture));
                }

                return res;
            }
        }

        /// <summary>
        /// A new factory is built on every get, wrapping this collection.
        /// </summary>
        public CollectionViewFactory<DataCollectionBase<T>, T> ViewFactory
        {
            get
            {
                return new CollectionViewFactory<DataCollectionBase<T>, T>(this);
            }
        }

        /// <summary>
        /// Only marks the collection outdated, without private data; the reload happens on the next
        /// read. In the service context nothing happens and false is returned.
        /// </summary>
        public bool Refresh()
        {
            if (!RepositoryLibraryUserContext.IsService)
            {
                Invalidate(false, false, InvalidationType.Normal);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Same as Refresh, but also invalidates every member recursively.
        /// </summary>
        public bool RefreshRecursive()
        {
            if (!RepositoryLibraryUserContext.IsService)
            {
                Invalidate(true, false, InvalidationType.Normal);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Brings lazy properties into memory. When there are members, only those whose raw data
        /// lacks lazy data are re-queried and restored in place. An empty collection is loaded from
        /// its selection with LazyPropertiesOnly instead.
        /// </summary>
        public void LoadLazyProperties()
        {
            // Types without lazy properties have nothing to load.
            if (!GetObjectType().HasLazyLoadingProperties)
            {
                return;
            }

            // Checks the raw dictionary, so a collection that is outdated and was never loaded
            // counts as empty and takes the LazyPropertiesOnly path.
            if (_innerCollection.Any())
            {
                // load just not-exists the hard way
                var settings = new SelectionSettings(_innerCollection.Where(
                    i => !i.Value.RawData.ContainsLazyData).Select(i => i.Value.Id));
                // Every member already holds lazy data, so no query is made.
                if (settings.Ids.Count == 0)
                {
                    return;
                }

                // removeMissing is false, so members missing from this partial result are kept.
                // lazyPropsLoading is true, so RestoreFromData treats the rows as lazy-property
                // loads.
                Reload(
                    () => Repository.Data.SelectObjects(
                        GetObjectType(),
                        settings,
                        DataLoadingType.IncludeLazyProperties,
                        DataReturnType.Original),
                    DataLoadingType.IncludeLazyProperties,
                    false,
                    true);
            }
            else
            {
                LoadMembers(DataLoadingType.LazyPropertiesOnly);
            }
        }

        /// <summary>
        /// Enumerates through the filtered view, which can trigger a pending load first. Members
        /// that report IsValid as false are skipped.
        /// </summary>
        public void UnloadLazyProperties(bool recursive = false)
        {
            foreach (T item in this.Where(item => item.IsValid))
            {
                item.UnloadLazyProperties(recursive);
            }
        }

        /// <summary>
        /// Runs any pending load or reload now instead of waiting for the next read.
        /// </summary>
        public void Touch()
        {
            OnAccess();
        }

        #endregion

        #region // EXTENDABILITY SLOT //

        /// <summary>
        /// Hooks for derived collections, called through the Execute methods below; the base
        /// versions do nothing.
        /// </summary>
        protected virtual void OnInitialized(OperationCallType callType)
        {
        }

        protected virtual void OnMemberAdded(T member, OperationCallType callType)
        {
        }

        protected virtual void OnMemberRemoved(T member, OperationCallType callType)
        {
        }

        internal virtual void ExecuteOnInitialized()
        {
            OnInitialized(OperationCallMode.Current);
        }

        /// <summary>
        /// OnMemberAdded is in a finally block, so it still runs when CustomInitializer throws; the
        /// exception then continues to the caller after the hook.
        /// </summary>
        internal virtual void ExecuteOnMemberAdded(T member)
        {
            try
            {
                if (CustomInitializer != null)
                {
                    CustomInitializer(member);
                }
            }
            finally
            {
                OnMemberAdded(member, OperationCallMode.Current);
            }
        }

        internal virtual void ExecuteOnMemberRemoved(T member)
        {
            OnMemberRemoved(member, OperationCallMode.Current);
        }

        #endregion

        #region // SERVICE PORT INTERNAL //

        /// <summary>
        /// Gets the type of the collection's members.
        /// </summary>
        internal virtual ObjectDescriptor ContentTypeDescriptor
        {
            get { return GetObjectType(); }
        }

        /// <summary>
        /// The descriptor of the member type. It is used for queries, for exception messages and as
        /// the key into bulk-load data.
        /// </summary>
        internal abstract ObjectDescriptor GetObjectType();

        /// <summary>
        /// Runs any pending load before returning the live dictionary. Changes made through it skip
        /// event handlers, subscriptions and the read-only check.
        /// </summary>
        internal ConcurrentDictionary<ObjectId, T> InnerCollection
        {
            get
            {
                OnAccess();
                return _innerCollection;
            }
        }

        /// <summary>
        /// Owner object, or null for a root collection. Its IsNew flag lets an empty outdated
        /// collection skip the query, and every add and remove clears its custom data for this
        /// type.
        /// </summary>
        internal virtual DataObjectBase ParentObject { get; private set; }

        internal SelectionSettings SelectionSettings { get; private set; }

        internal Repository Repository { get; private set; }

        // ReSharper disable once FieldHidesPropertyInHierarchy
        internal bool IsTemporary
        {
            // The constructor sets _status to Outdated alone after this setter runs, so the
            // Temporary bit depends on the later Init(repository, isTemporary) call.
            get
            {
                return _status.HasFlag(CollectionStatus.Temporary);
            }

            // ReSharper disable once PossiblyImpureMethodCallOnReadonlyVariable
            private set
            {
                if (value)
                {
                    _status |= CollectionStatus.Temporary;
                }
                else
                {
                    _status &= ~CollectionStatus.Temporary;
                }
            }
        }

        /// <summary>
        /// True while the Outdated bit is set, i.e. the next read will load or reload. Add uses it
        /// to skip insertions.
        /// </summary>
        internal bool IsRefreshRequested
        {
            get
            {
                return _status.HasFlag(CollectionStatus.Outdated);
            }
        }

        /// <summary>
        /// Set only by the two LoadMembers methods, not by Reload or by bulk loading.
        /// </summary>
        protected bool IsLoaded
        {
            get
            {
                return _status.HasFlag(CollectionStatus.Loaded);
            }
        }

        /// <summary>
        /// Resolved on each call. Visibility filtering during enumeration uses it, so enumeration
        /// needs a repository user context.
        /// </summary>
        internal UserDescriptor CurrentUser
        {
            get
            {
                return RepositoryLibraryUserContext.GetRepositoryUser(Repository.Registration.Id);
            }
        }

        /// <summary>
        /// Builds one member from a raw row. A null result is skipped by every caller, so an
        /// implementation can reject a row this way.
        /// </summary>
        internal abstract T CreateMember(ArrayList data, DataLoadingType loadingType);

        internal abstract void OnObjectAdded(ObjectInsertedNotification insertedNotification);

        /// <summary>
        /// True selects the diff-based reload in ReloadAllMembers; false makes it re-query the
        /// whole selection.
        /// </summary>
        internal virtual bool IsStandardRefresh
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Each get returns a new handler bound to this collection.
        /// </summary>
        internal ICollectionNotificationHandler NotificationHandler
        {
            get
            {
                return new CollectionHandler(this);
            }
        }

        ObjectDescriptor IRootCollection.ContentType { get { return ContentTypeDescriptor; } }

        ICollectionNotificationHandler IRootCollection.NotificationHandler { get { return NotificationHandler; } }

        internal IBulkLoadingCollectionAccess BulkLoadingCollectionAccess
        {
            get
            {
                return new CollectionHandler(this);
            }
        }

        /// <summary>
        /// Setting it to true also makes the collection read-only, and members added afterwards get
        /// the flag too. Setting it to false does not clear read-only.
        /// </summary>
        internal bool IsPartiallyLoaded
        {
            get
            {
                return _status.HasFlag(CollectionStatus.PartiallyLoaded);
            }

            set
            {
                if (value)
                {
                    _status |= CollectionStatus.PartiallyLoaded;
                    IsReadOnly = true;
                }
                else
                {
                    _status &= ~CollectionStatus.PartiallyLoaded;
                }
            }
        }

        #endregion

        #region // MODIFIERS //

        /// <summary>
        /// Double-checked lock: the first, unlocked check avoids locking when nothing is pending,
        /// and the second check, inside the lock, stops a thread that waited from loading again
        /// after another thread already finished.
        /// </summary>
        private void OnAccess()
        {
            // check away invalidation
            if (_status.HasFlag(CollectionStatus.Outdated))
            {
                lock (_syncReload)
                {
                    // check again if member is still not loaded
                    if (_status.HasFlag(CollectionStatus.Outdated))
                    {
                        // Existing members are refreshed in place rather than replaced, which
                        // keeps object identity for callers that hold references.
                        if (_innerCollection.Any())
                        {
                            // replace the existing composites with new data
                            ReloadAllMembers();
                        }
                        else if (ParentObject != null && ParentObject.IsNew)
                        {
                            // No query is made for the collection of a parent that reports IsNew;
                            // the empty collection is simply marked current.
                            UnsetOutdatedStatus();
                        }
                        else
                        {
                            // standard load of collection  members (selectionSettings are given)
                            LoadMembers();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Brings existing members up to date. With standard refresh it asks the repository which
        /// selected objects exist and which changed, drops members that no longer exist, and
        /// re-queries only the changed or new ids. Otherwise it re-queries the whole selection.
        /// </summary>
        private void ReloadAllMembers()
        {
            lock (_syncReload)
            {
                // load just new data
                if (SelectionSettings == null)
                {
                    // Without a selection nothing can be queried. The Outdated flag stays set, so
                    // later reads try again.
                    return;
                }

                // Worked example: members A, B, C and refresh info for A (unchanged), B (changed)
                // and D (new). A's info is removed from the set, C is removed from the collection,
                // and only B and D are reloaded; B is restored in place and D is created.
                if (IsStandardRefresh)
                {
                    // load refresh info BEFORE the reload
                    var collectionRefreshInfo = new HashSet<RefreshResult>(
                        Repository.Data.SelectObjectsForRefresh(
                            GetObjectType(),
                            SelectionSettings,
                            DataReturnType.Original));

                    // check if object UpToDate and keep the unmodified records
                    foreach (KeyValuePair<ObjectId, T> pair in _innerCollection)
                    {
                        T dataObject = pair.Value;
                        // Linear search per member, so the cost grows with members times refresh
                        // rows.
                        RefreshResult info = collectionRefreshInfo
                            .FirstOrDefault(info2 => info2.Id == dataObject.Id);

                        if (info != null)
                        {
                            // Matches whose data is already current are removed from the set,
                            // which leaves only entries that need reloading.
                            if (!dataObject.RawData.CheckRefreshRequired(info, true))
                            {
                                // no new data for this data object
                                collectionRefreshInfo.Remove(info);
                            }
                        }

                        // missing in repository
                        else
                        {
                            // A member missing from the repository is removed, except a locally
                            // created one while RecoveryMode is set. Removing entries while
                            // enumerating is allowed on a ConcurrentDictionary.
                            if (!dataObject.RawData.CheckStatus(RawDataStatus.LocalNew, true)
                                || !_status.HasFlag(CollectionStatus.RecoveryMode))
                            {
                                // remove missing
                                RemoveFromCollectionNoCheck(dataObject.Id);
                            }
                        }
                    }

                    // check if any refreshable items exists
                    if (collectionRefreshInfo.Any())
                    {
                        // The lambda captures the trimmed refresh set and runs only when Reload
                        // calls it, so it queries exactly the ids that are left.
                        Func<IEnumerable<ArrayList>> reloadAction = () =>
                        {
                            SelectionSettings idsSettings = new SelectionSettings(
                                collectionRefreshInfo.Select(o => o.Id));
                            return Repository.Data.SelectObjects(
                                GetObjectType(),
                                idsSettings,
                                DataLoadingType.Default,
                                DataReturnType.Original);
                        };

                        // here is where the missing rawdata retrieved
                        Reload(reloadAction, DataLoadingType.Default, false);
                    }
                }
                else
                {
                    // reload all
                    Reload(
                        () => Repository.Data.SelectObjects(
                            GetObjectType(), SelectionSettings, DataLoadingType.Default, DataReturnType.Original),
                        DataLoadingType.Default,
                        false);
                }

                // The flags are also cleared when nothing needed reloading, so the next read does
                // not diff again.
                UnsetOutdatedStatus();
            }
        }

        /// <summary>
        /// Applies rows from the loader to the collection: known ids are restored in place, unknown
        /// ids become new members through CreateMember, and with removeMissing set, members absent
        /// from the result are dropped. The loader runs inside the lock, so the repository query is
        /// part of the locked section.
        /// </summary>
        internal void Reload(
            Func<IEnumerable<ArrayList>> objectsRawDataLoader,
            DataLoadingType loadingType,
            bool removeMissing,
            bool lazyPropsLoading = false)
        {
            // process data to objects
            lock (_syncReload)
            {
                // Filled only when removeMissing is set; it is the list of ids to keep.
                HashSet<ObjectId> loadedIds = new HashSet<ObjectId>();
                foreach (ArrayList objectRawData in objectsRawDataLoader())
                {
                    // Every row must carry the id in the IdProperty column, since that is how rows
                    // are matched to members.
                    ObjectId id = DataConversion.ToObjectId(objectRawData[ObjectProperties.IdProperty.Index]);

                    T existing;
                    if (_innerCollection.TryGetValue(id, out existing))
                    {
                        // restore data
                        existing.RawData.RestoreFromData(
                            objectRawData, loadingType, DataReturnType.Original, lazyPropsLoading);
                    }
                    else
                    {
                        // create new object
                        T newObj = CreateMember(objectRawData, loadingType);
                        // Adding raises OnMemberAdded and subscribes to member changes, while
                        // restored members raise no event.
                        if (newObj != null)
                        {
                            AddToCollectionNoCheck(newObj);
                        }
                    }

                    if (removeMissing)
                    {
                        loadedIds.Add(id);
                    }
                }

                // remove old data
                if (removeMissing)
                {
                    foreach (KeyValuePair<ObjectId, T> curPair in _innerCollection)
                    {
                        T obj = curPair.Value;
                        // Example: members {1,2,3} and rows for {1,3} leave 2 out of loadedIds, so
                        // 2 is removed unless it is a local new object in recovery mode.
                        if (!loadedIds.Contains(obj.Id))
                        {
                            // don't touch object which are created in the local recover mode
                            if (!obj.RawData.CheckStatus(RawDataStatus.LocalNew, true)
                                || !_status.HasFlag(CollectionStatus.RecoveryMode))
                            {
                                RemoveFromCollectionNoCheck(obj.Id);
                            }
                        }
                    }
                }

                UnsetOutdatedStatus();
            }
        }

        /// <summary>
        /// First load from SelectionSettings. Missing settings, or an id selection with no ids,
        /// return at once and leave the Outdated flag set, so each later read repeats this cheap
        /// check.
        /// </summary>
        private void LoadMembers(DataLoadingType loadingType = DataLoadingType.Default)
        {
            lock (_syncReload)
            {
                if (SelectionSettings == null)
                {
                    return;
                }

                // check if we have ids to select
                if (SelectionSettings.Type == SelectionType.SelectByIds
                    && (SelectionSettings.Ids == null || SelectionSettings.Ids.Count == 0))
                {
                    // no ids to load
                    return;
                }

                // get the results
                try
                {
                    // Query and member creation share one try block, so a failure in either is
                    // reported as an InconsistentDataException. Members added before the failure
                    // stay in the collection, and the status is left unchanged.
                    var dataTable = Repository.Data.SelectObjects(
                        GetObjectType(), SelectionSettings, loadingType, DataReturnType.Original);

                    CreateMembers(dataTable, loadingType);
                }
                catch (Exception ex)
                {
                    throw new InconsistentDataException(
                        GetType(), ex, "Cannot load members of the collection '{0}'.", GetObjectType());
                }

                // Loaded is set and Outdated is cleared only after every row has been processed.
                _status |= CollectionStatus.Loaded;
                UnsetOutdatedStatus();
            }
        }

        /// <summary>
        /// Same as the query-based load but with rows supplied by the caller; SelectionSettings is
        /// neither needed nor checked.
        /// </summary>
        private void LoadMembers(
            IEnumerable<ArrayList> dataTable, DataLoadingType loadingType)
        {
            lock (_syncReload)
            {
                try
                {
                    // Enumerating the rows inside the try also wraps errors from a deferred source
                    // that only runs its query here.
                    foreach (ArrayList o in dataTable)
                    {
                        T newObj = CreateMember(o, loadingType);
                        if (newObj != null)
                        {
                            AddToCollectionNoCheck(newObj);
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new InconsistentDataException(
                        GetType(), ex, "Cannot load members of the collection '{0}'.", GetObjectType());
                }

                _status |= CollectionStatus.Loaded;
                UnsetOutdatedStatus();
            }
        }

        /// <summary>
        /// Adds a member for each row without locking, exception wrapping or status changes; the
        /// callers provide those. Null data is a no-op, and a row whose id is already present is
        /// ignored by the TryAdd below.
        /// </summary>
        internal void CreateMembers(
            IEnumerable<ArrayList> data, DataLoadingType loadingType = DataLoadingType.Default)
        {
            // iterate through the database output
            if (data != null)
            {
                foreach (ArrayList objectRawData in data)
                {
                    T newObj = CreateMember(objectRawData, loadingType);
                    if (newObj != null)
                    {
                        AddToCollectionNoCheck(newObj);
                    }
                }
            }
        }

        /// <summary>
        /// Entry point for inserting an object. Read-only throws. A null object returns false.
        /// While a refresh is pending the object is not added and true is returned, because the
        /// next read reloads the collection anyway.
        /// </summary>
        internal bool Add(DataObjectBase dataObject)
        {
            if (!IsReadOnly)
            {
                if (dataObject != null)
                {
                    if (IsRefreshRequested)
                    {
                        // ignore insertion, reload the collection
                        return true;
                    }

                    // no aditional check - it just an implementation of the interface
                    return AddMemberToCollection(dataObject as T);
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(this.GetType(), GetObjectType());
            }

            return false;
        }

        /// <summary>
        /// OnAccess runs first so that a pending load finishes before the add. If the object were
        /// added to an outdated collection, the following reload would diff against it and could
        /// remove it as missing from the repository.
        /// </summary>
        internal bool AddMemberToCollection(T obj, bool raiseEvent = true)
        {
            lock (_syncReload)
            {
                // load lazy if required
                OnAccess();

                return AddToCollectionNoCheck(obj, raiseEvent);
            }
        }

        /// <summary>
        /// Adds without the refresh or read-only checks. If the id is already present, TryAdd fails
        /// and nothing else happens, so no subscription, no flags and no event, and the result is
        /// false.
        /// </summary>
        private bool AddToCollectionNoCheck(T obj, bool raiseEvent = true)
        {
            lock (_syncReload)
            {
                if (_innerCollection.TryAdd(obj.Id, obj))
                {
                    // allow all changes listening
                    if (!IsTemporary)
                    {
                        // Temporary collections do not follow member change events, so they do not
                        // react to moves, removals or replacements signalled by their members.
                        obj.CollectionChanges += OnHandleCollectionChanges;
                    }

                    // inform parent object about new content
                    if (ParentObject != null)
                    {
                        // remove incomplete custom data
                        ParentObject.CustomDataExtended.RemoveRelatedCustomData(GetObjectType());
                    }

                    // pass partially loaded status flag to children
                    if (IsPartiallyLoaded)
                    {
                        // A partially loaded collection marks each member it receives as partially
                        // loaded too.
                        obj.IsPartiallyLoaded = true;
                    }

                    if (raiseEvent)
                    {
                        ExecuteOnMemberAdded(obj);
                    }

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Like AddMemberToCollection, it runs a pending load first and then removes without
        /// further checks.
        /// </summary>
        internal bool RemoveMemberFromCollection(ObjectId id, bool raiseEvent = true)
        {
            lock (_syncReload)
            {
                // load lazy if required
                OnAccess();

                return RemoveFromCollectionNoCheck(id, raiseEvent);
            }
        }

        /// <summary>
        /// An id that is not present returns false with no side effects. Otherwise it reverses the
        /// work done on add: unsubscribes (unless temporary), clears the parent's custom data and
        /// raises OnMemberRemoved.
        /// </summary>
        private bool RemoveFromCollectionNoCheck(ObjectId id, bool raiseEvent = true)
        {
            lock (_syncReload)
            {
                T obj;
                if (_innerCollection.TryRemove(id, out obj))
                {
                    if (!IsTemporary)
                    {
                        obj.CollectionChanges -= OnHandleCollectionChanges;
                    }

                    // inform parent object about the change
                    if (ParentObject != null)
                    {
                        // remove incomplete custom data
                        ParentObject.CustomDataExtended.RemoveRelatedCustomData(GetObjectType());
                    }

                    if (raiseEvent)
                    {
                        ExecuteOnMemberRemoved(obj);
                    }

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Counts the raw dictionary but returns the first member that passes the visibility
        /// filter. A single hidden member therefore gives null rather than an exception.
        /// </summary>
        internal T GetOnlyOne()
        {
            if (InnerCollection.Count > 1)
            {
                throw new InconsistentDataException(
                    GetType(),
                    "Collection with maximally one element '{0}' was expected, but has {1} elements.",
                    GetObjectType(),
                    InnerCollection.Count);
            }

            return this.FirstOrDefault();
        }

        // this collection has to respect the filter like in this case extended
        // the downcasted version has to have its own custom filter
        internal override bool CollectionFilter(T item)
        {
            // Filters against the user current at the time of the call.
            return CollectionFilter(CurrentUser, item);
        }

        /// <summary>
        /// Each enumeration first triggers any pending load through GetEnumerable, then yields only
        /// members that are visible to the current user and still belong to ParentObject.
        /// </summary>
        public override IEnumerator<T> GetEnumerator()
        {
            return new CollectionEnumerator<T, T>(
                GetEnumerable(), item => CollectionFilter(CurrentUser, item), item => item);
        }

        internal override IEnumerable<T> GetEnumerable()
        {
            return InnerCollection.Select(pair => pair.Value);
        }

        // get the collection value directly (bypass the collectionFilter)
        internal override bool TryGetValue(ObjectId key, out T value)
        {
            // Skips the visibility filter, but still runs any pending load through
            // InnerCollection.
            return InnerCollection.TryGetValue(key, out value);
        }

        /// <summary>
        /// A member that throws InvalidMemberException while being checked is terminated and
        /// treated as not visible, so enumeration goes on without it.
        /// </summary>
        private bool CollectionFilter(UserDescriptor user, T item)
        {
            try
            {
                return item.IsVisibleToMe(user) && item.IsMyParent(user, ParentObject);
            }
            catch (InvalidMemberException)
            {
                // issue true destruction
                item.Terminate();
                return false;
            }
        }

        /// <summary>
        /// Enumerable.All stops at the first member whose PerformUpdate returns false, so later
        /// members are not updated. An empty or fully hidden collection returns true.
        /// </summary>
        internal bool UpdateChilds(bool recursive, bool throwException, bool immediateCheckin)
        {
            return this.All(item => item.PerformUpdate(recursive, throwException, immediateCheckin));
        }

        /// <summary>
        /// Handler subscribed to each member's CollectionChanges in non-temporary collections. It
        /// turns a member's signal into an add, remove or replace here, and ignores other change
        /// types and a null object.
        /// </summary>
        private void OnHandleCollectionChanges(
            UserDescriptor user, DataObjectBase dataObject, CollectionChangeType changeType)
        {
            if (dataObject != null)
            {
                switch (changeType)
                {
                    // Removes the member only if it no longer reports ParentObject as its parent
                    // for the signalled user.
                    case CollectionChangeType.RemoveNotParent:
                        if (!dataObject.IsMyParent(user, ParentObject))
                        {
                            RemoveMemberFromCollection(dataObject.Id);
                        }

                        break;
                    case CollectionChangeType.AddObject:
                        AddMemberToCollection(dataObject as T);
                        break;
                    case CollectionChangeType.RemoveObject:
                        RemoveMemberFromCollection(dataObject.Id);
                        break;
                    case CollectionChangeType.ReplaceObject:
                        ReplaceMember(dataObject as T);
                        break;
                }
            }
        }

        /// <summary>
        /// Typed enumerators for derived collections. The default filter always applies first, so a
        /// caller's filter only sees visible members, and the members are converted to TEx with an
        /// as cast.
        /// </summary>
        protected IEnumerator<TEx> CastedEnumerator<TEx>() where TEx : T
        {
            return new CollectionEnumerator<T, TEx>(
                GetEnumerable(), CollectionFilter, o => o as TEx);
        }

        protected IEnumerator<TEx> CastedEnumerator<TEx>(Func<T, bool> filter)
            where TEx : T
        {
            ArgumentValidator.IsNotNull("filter", filter);

            return new CollectionEnumerator<T, TEx>(
                GetEnumerable(), o => CollectionFilter(o) && filter(o), o => o as TEx);
        }

        protected IEnumerator<TSel> CastedEnumerator<TSel>(Func<T, TSel> selector)
        {
            ArgumentValidator.IsNotNull("selector", selector);

            return new CollectionEnumerator<T, TSel>(
                GetEnumerable(), CollectionFilter, selector);
        }

        protected IEnumerator<TSel> CastedEnumerator<TSel>(Func<T, bool> filter, Func<T, TSel> selector)
        {
            ArgumentValidator.IsNotNull("filter", filter);
            ArgumentValidator.IsNotNull("selector", selector);

            return new CollectionEnumerator<T, TSel>(
                GetEnumerable(), o => CollectionFilter(o) && filter(o), selector);
        }
        #endregion

        #region // HELPER METHODS //

        /// <summary>
        /// Swaps a member for the instance that the repository cache holds under the same id. If
        /// the cache has no object, the old member stays. Both steps run without raising member
        /// events.
        /// </summary>
        private void ReplaceMember(T oldItem)
        {
            ArgumentValidator.IsNotNull("oldItem", oldItem);

            if (IsReadOnly)
            {
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
            }

            // At the moment of execution, there is still old data in the old item 
            // (It has to refresh itself to get new data).
            // New data are in the cached item. Take cached item and put it into the collection.
            T newItem = Repository.Cache.GetObject<T>(oldItem.Id, true);
            if (newItem != null)
            {
                RemoveMemberFromCollection(oldItem.Id, false);
                AddMemberToCollection(newItem, false);
            }
        }

        /// <summary>
        /// Clears RecursiveRefresh and KeepPrivateData together with Outdated, so a recursive
        /// Invalidate after a load walks the members again.
        /// </summary>
        private void UnsetOutdatedStatus()
        {
            _status &=
                ~(CollectionStatus.Outdated | CollectionStatus.RecursiveRefresh | CollectionStatus.KeepPrivateData);
        }

        /// <summary>
        /// Decides whether a bulk-loaded row matches this collection's selection. Property
        /// selections compare the row column's ToString() with the stored string, e.g. a column
        /// holding 5 matches the value "5". Parent-id and negative selections never accept a bulk
        /// row.
        /// </summary>
        internal bool BelongsToCollection(ArrayList data)
        {
            switch (SelectionSettings.Type)
            {
                case SelectionType.SelectAll:
                    return true;
                case SelectionType.NegativeSelection:
                    return false;
                case SelectionType.SelectById:
                    return DataConversion.ToObjectId(
                        data[ObjectProperties.IdProperty.Index]) == SelectionSettings.Id;
                case SelectionType.SelectByIds:
                    return SelectionSettings.Ids.Contains(
                        DataConversion.ToObjectId(data[ObjectProperties.IdProperty.Index]));
                case SelectionType.ByParentId:
                    return false;
                case SelectionType.SelectByProperties:
                    return SelectionSettings.Property.Value == data[SelectionSettings.Property.Key.Index].ToString()
                           && SelectionSettings.Property2.Value
                           == data[SelectionSettings.Property2.Key.Index].ToString();
                case SelectionType.SelectByProperty:
                    return SelectionSettings.Property.Value == data[SelectionSettings.Property.Key.Index].ToString();
                case SelectionType.SelectAuthorizationObjects:
                    return
                        SelectionSettings.Id == DataConversion.ToObjectId(
                            data[ObjectDescriptors.SsoManualGroupRole.Properties.IDRole.Index]);
                default:
                    return false;
            }
        }

        /// <summary>
        /// Called after a bulk load; the base version does nothing.
        /// </summary>
        internal virtual void AllItemsVisibleByDefault()
        {
        }
        #endregion

        #region // INTERFACE PORT EXTERNAL //

        /// <summary>
        /// Replaces the members with the rows of this type from a bulk result that belong to the
        /// selection, marks the collection current, and passes the same bulk dictionary down to
        /// every visible member. When the type is missing from the dictionary, nothing changes.
        /// </summary>
        internal void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
        {
            lock (_syncReload)
            {
                BulkLoadData collectionBulkData;
                if (!bulkData.TryGetValue(GetObjectType(), out collectionBulkData))
                {
                    // nothing to load...
                    return;
                }

                // The dictionary is cleared directly, so old members get no OnMemberRemoved event.
                _innerCollection.Clear();
                CreateMembers(collectionBulkData.Data.Where(BelongsToCollection), collectionBulkData.LoadingType);

                // Clearing Outdated here keeps the enumeration below from starting a repository
                // load; the Loaded flag is not set.
                UnsetOutdatedStatus();

                AllItemsVisibleByDefault();

                // recursive step to child objects, descendants of this collection
                foreach (T curItem in this)
                {
                    // Recursion goes through the filtered enumerator, so only visible members
                    // receive the bulk data.
                    curItem.LoadDataFromBulk(bulkData);
                }
            }
        }
        #endregion
    }
}
