namespace ZalneZa.Repository.Metadata.Objects
{
    using System;
    using System.Collections;
    using System.Linq;
    using System.Reflection;
    using System.Threading;
    using ZalneZa.Common;
    using ZalneZa.Common.Validation;
    using ZalneZa.Log;
    using ZalneZa.Repository.Common.Metadata;
    using ZalneZa.Repository.Common.Metadata.Selection;
    using ZalneZa.Repository.Contracts.DataContracts;
    using ZalneZa.Repository.Metadata.Exceptions;

    /// <summary>
    /// Represents the state and status of a <see cref="DataObjectBase"/> data.
    /// </summary>
    internal class ObjectRawData
    {
        private static readonly ILogger Log = Logger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region --- ICustomData implementation class ---

        private class CustomDataHandler : ICustomDataEx
        {
            private ObjectRawData _rawData;

            public CustomDataHandler(ObjectRawData rawData)
            {
                _rawData = rawData;
            }

            #region ICustomData implementation

            public T GetData<T>(int index) where T : class
            {
                return _rawData.DoReadOnlyAccess<T>(
                    () =>
                    {
                        var data = GetDataArray();
                        try
                        {
                            return (T)data[index];
                        }
                        catch (ArgumentOutOfRangeException)
                        {
                            throw new IndexOutOfRangeException();
                        }
                    });
            }

            public T GetData<T>(int index, Func<T> factory) where T : class
            {
                // The upgradeable lock lets the read run concurrently with plain readers. The lock
                // is raised to a write lock only when the slot is empty.
                return _rawData.DoUpgradableAccess<T>(() =>
                    {
                        var data = GetDataArray();
                        try
                        {
                            var value = (T)data[index];
                            if (value == null)
                            {
                                _rawData.DoReadWriteAccess(
                                    () =>
                                    {
                                        // The slot is checked again under the write lock, so the
                                        // factory runs at most once per empty slot, even when two
                                        // callers saw null.
                                        if (data[index] == null)
                                        {
                                            var newValue = factory();
                                            // The barrier orders the factory's writes before the
                                            // slot assignment. A reader that sees the new value
                                            // then also sees its fully built content.
                                            Thread.MemoryBarrier();
                                            data[index] = newValue;
                                        }
                                        value = (T)data[index];
                                    });
                            }
                            return value;
                        }
                        catch (ArgumentOutOfRangeException)
                        {
                            throw new IndexOutOfRangeException();
                        }
                    });
            }

            public bool HasValue(int index)
            {
                return _rawData.DoReadOnlyAccess<bool>(
                    () =>
                    {
                        var data = GetDataArray();
                        try
                        {
                            return data[index] != null;
                        }
                        catch (ArgumentOutOfRangeException)
                        {
                            throw new IndexOutOfRangeException();
                        }
                    });
            }

            public void OverwriteData<T>(int index, T newValue) where T : class
            {
                _rawData.DoReadWriteAccess(() =>
                    {
                        var data = GetDataArray();
                        try
                        {
                            data[index] = newValue;
                        }
                        catch (ArgumentOutOfRangeException)
                        {
                            throw new IndexOutOfRangeException();
                        }
                    });
            }

            public bool OverwriteData<T>(int index, Func<T, bool> condition, T newValue) where T : class
            {
                return _rawData.DoUpgradableAccess<bool>(() =>
                {
                    var data = GetDataArray();
                    try
                    {
                        bool result;
                        // The condition is evaluated under the upgradeable lock, and the value is
                        // written only when it returns true. The result is returned either way.
                        if ((result = condition((T)data[index])) == true)
                        {
                            _rawData.DoReadWriteAccess(() =>
                                {
                                    data[index] = newValue;
                                });
                        }
                        return result;
                    }
                    catch (ArgumentOutOfRangeException)
                    {
                        throw new IndexOutOfRangeException();
                    }
                });
            }

            public void Perform<T>(int index, Action<T> action) where T : class
            {
                _rawData.DoReadWriteAccess(() =>
                    {
                        var data = GetDataArray();
                        try
                        {
                            var value = (T)data[index];
                            if (value != null)
                            {
                                action(value);
                            }
                        }
                        catch (ArgumentOutOfRangeException)
                        {
                            throw new IndexOutOfRangeException();
                        }
                    });
            }

            public void ClearData(int index)
            {
                // The default index means there is no custom data slot, and negative indexes are
                // ignored. Clearing therefore never throws for properties without custom data.
                if (index == ObjectRawData.CustomDataDefaultIndex || index < 0)
                {
                    return;
                }

                _rawData.DoReadWriteAccess(
                    () =>
                    {
                        var data = GetDataArray();
                        try
                        {
                            data[index] = null;
                        }
                        catch (ArgumentOutOfRangeException)
                        {
                            throw new IndexOutOfRangeException();
                        }
                    }, true);
            }

            public void ClearAll()
            {
                _rawData.DoReadWriteAccess(() =>
                    {
                        _rawData.PublicCustomData = null;
                        _rawData.PrivateCustomData = null;
                    }, true);
            }

            #endregion

            #region ICustomDataEx implementation

            public void RemoveRelatedCustomData(ObjectDescriptor collectionDescriptor)
            {
                var customDataIndex = _rawData.DataObject.GetCustomDataIndex(collectionDescriptor);
                ClearData(customDataIndex);
            }

            public void RemoveRelatedCustomData(PropertyDescriptor property)
            {
                var customDataIndex = _rawData.DataObject.GetCustomDataIndex(property);
                ClearData(customDataIndex);
            }

            #endregion

            /// <summary>
            /// Returns appropriate data array (public / private version).
            /// </summary>
            private ArrayList GetDataArray()
            {
                // Custom data follows the same public or private version that the current user
                // reads values from. Each version keeps its own array.
                var usePrivateVersion = _rawData.HasPrivateVersion(_rawData.DataObject.CurrentUser);
                if (usePrivateVersion)
                {
                    if (_rawData.PrivateCustomData == null)
                    {
                        _rawData.PrivateCustomData = CreateCustomDataArrayList();
                    }
                }
                else if (_rawData.PublicCustomData == null)
                {
                    _rawData.PublicCustomData = CreateCustomDataArrayList();
                }

                return usePrivateVersion ? _rawData.PrivateCustomData : _rawData.PublicCustomData;
            }

            /// <summary>
            /// Creates array list instance to hold custom data.
            /// </summary>
            /// <returns>
            /// Returns custom data array list.
            /// </returns>
            /// <exception cref="CustomDataNotSupportedException">
            /// Thrown when <see cref="DataObjectBase.CustomDataSize"/> property has not been set.
            /// </exception>
            private ArrayList CreateCustomDataArrayList()
            {
                var size = _rawData.DataObject.CustomDataSize;
                // A size of zero or less means the object type does not support custom data. The
                // array is created only on first use, with every slot null.
                if (size <= CustomDataDefaultSize)
                {
                    throw new CustomDataNotSupportedException(_rawData.DataObject.GetType(), _rawData.DataObject.GetObjectType(), _rawData.DataObject.Id);
                }

                return ArrayList.Repeat(null, size);
            }
        }

        #endregion

        #region --- Constants ---

        /// <summary>
        /// INTERNAL VALUE: Value representing there is no associated custom data value to value.
        /// </summary>
        internal const int CustomDataDefaultIndex = -1;

        /// <summary>
        /// INTERNAL VALUE: Value representing the default custom data size (for objects that do not support it).
        /// </summary>
        internal const int CustomDataDefaultSize = 0;

        #endregion

        #region --- Private variables ---

        /// <summary>
        /// Es wird ein explizites Lock verwendet, damit Internal und External Lock Collections bzw. Monitor nicht vermischt werden, was dann
        /// mehrmaliges Locken (Lock Contention) durchaus in Betracht kommt.
        /// </summary>
        private readonly ReaderWriterLockSlim _syncOperations = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);

        /// <summary>
        /// For performance optimizations.
        /// </summary>
        private readonly byte _lazyDataStartIndex;

        /// <summary>
        /// Includes all relevant metadata.
        /// </summary>
        private RawDataStatus _dataStatus;

        /// <summary>
        /// Number of status items stored between regular and lazy data.
        /// </summary>
        protected const byte StatusItemsCount = 8;

        #endregion

        #region --- Properties ---

        #region --- External ---

        /// <summary>
        /// Name of <see cref="ActorId"/> user.
        /// </summary>
        public string Actor { get; private set; }

        /// <summary>
        /// Gets actor ID.
        /// </summary>
        public ObjectId ActorId { get; private set; }

        #endregion

        #region --- Internal ---

        /// <summary>
        /// Gets/sets related object data object reference.
        /// </summary>
        private DataObjectBase DataObject { get; set; }

        private ArrayList PublicData { get; set; }

        private ArrayList PrivateData { get; set; }

        private ArrayList PublicCustomData { get; set; }

        private ArrayList PrivateCustomData { get; set; }

        /// <summary>
        /// For modularization purposes.
        /// </summary>
        protected virtual ArrayList PublicLazyData
        {
            // The base class keeps no lazy data. Reads return null and writes are ignored unless a
            // derived class overrides these properties.
            get { return null; }
            set { }
        }

        /// <summary>
        /// For modularization purposes.
        /// </summary>
        protected virtual ArrayList PrivateLazyData
        {
            get { return null; }
            set { }
        }

        private DateTime PublicTimeStamp { get; set; }

        private DateTime PrivateTimeStamp { get; set; }

        #endregion

        #endregion

        #region --- Constructor ---

        /// <summary>
        /// Initializes new instance for given <see cref="DataObjectBase"/> object.
        /// </summary>
        /// <param name="dataObject"></param>
        public ObjectRawData(DataObjectBase dataObject)
        {
            // The lazy start skips the simple values and the status items that sit between them in
            // database rows. Example: capacity 20 gives 28.
            _lazyDataStartIndex = (byte)(dataObject.InitialCapacity + StatusItemsCount);
            _dataStatus = RawDataStatus.Invalid;
            DataObject = dataObject;
        }

        #endregion


        #region --- Data storing methods ---

        /// <summary>
        /// Begins write lock for custom initialization.
        /// </summary>
        /// <summary>
        /// True while another thread holds the object's write or read lock.
        /// </summary>
        public bool HasSyncLock
        {
            get
            {
                if (!_syncOperations.TryEnterWriteLock(0))
                    return true;
                _syncOperations.ExitWriteLock();
                return false;
            }
        }

        public void BeginInitialization()
        {
            // This must be paired with EndInitialization on the same thread, because the write
            // lock is thread-affine.
            _syncOperations.EnterWriteLock();
        }

        /// <summary>
        /// Ends custom object data initialization.
        /// </summary>
        public void EndInitialization()
        {
            _syncOperations.ExitWriteLock();
        }

        /// <summary>
        /// Initializes object as new (LocalNew state).
        /// </summary>
        /// <param name="user">
        /// Specifies user to which data are bound.
        /// </param>
        /// <exception cref="System.InvalidOperationException">
        /// The object is not invalid.
        /// </exception>
        public void InitializeAsNew(UserDescriptor user)
        {
            ArgumentValidator.IsNotNull("user", user);

            // Invalidate re-enters the same write lock, which the recursion policy allows.
            _syncOperations.EnterWriteLock();
            try
            {
                // set default / initial data
                Invalidate();

                // timestamp of creation / last change
                ActorId = user.Id;
                Actor = user.Name;
                PrivateTimeStamp = DateTime.Now;

                // set object data and values
                PublicData = ArrayList.Repeat(null, DataObject.InitialCapacity);
                DataObject.InitializeValues(PublicData);
                PublicData[ObjectProperties.IdProperty.Index] = DataObject.Id;
                
                // make private data available immediately for subsequent setters on initial data
                PrivateData = CloneArrayList(PublicData);

                // set lazy data if supported
                if (DataObject.IsSupportingLazyLoading)
                {
                    PublicLazyData = ArrayList.Repeat(null, DataObject.InitialLazyCapacity);
                    PrivateLazyData = CloneArrayList(PublicLazyData);
                }

                // mark as new and changed
                SetStatus(RawDataStatus.LocalNew);
                SetStatus(RawDataStatus.Changed);
                SetStatus(RawDataStatus.LazyDataChanged);

                // data is valid
                UnsetStatus(RawDataStatus.Invalid);
            }
            finally
            {
                _syncOperations.ExitWriteLock();
            }
        }

        /// <summary>
        /// Initializes raw data from database sent by repository.
        /// </summary>
        /// <param name="data">
        /// Database raw data array.
        /// </param>
        /// <param name="loadingType">
        /// Descriptor of loading mode.
        /// </param>
        /// <exception cref="System.ArgumentNullException">
        /// <paramref name="data"/> is <c>null</c>.
        /// </exception>
        /// <exception cref="System.ArgumentException">
        /// <paramref name="data"/> is empty.
        /// </exception>
        public void InitializeFromDatabase(ArrayList data, DataLoadingType loadingType)
        {
            // The data must be non-null and non-empty before the lock is taken.
            ArgumentValidator.IsNotNull("data", data, () => data.Count > 0);

            _syncOperations.EnterWriteLock();
            try
            {
                // set default / initial data
                Invalidate();

                // load data supplied from database
                InternalLoadData(data, loadingType, DataReturnType.DecideByObject);

                // data is valid
                UnsetStatus(RawDataStatus.Invalid);
            }
            finally
            {
                _syncOperations.ExitWriteLock();
            }
        }

        /// <summary>
        /// Initializes raw data from database sent by repository.
        /// </summary>
        /// <param name="user">
        /// Specifies user to which data are bound.
        /// </param>
        /// <param name="data">
        /// Database raw data array.
        /// </param>
        /// <param name="status">
        /// Object status.
        /// </param>
        /// <param name="timeStamp">
        /// Time stamp of notification.
        /// </param>
        /// <exception cref="InvalidOperationException">
        /// This instance is already initialized.
        /// </exception>
        public void InitializeFromNotification(UserDescriptor user, ArrayList data, ObjectStatus status, DateTime timeStamp)
        {
            ArgumentValidator.IsNotNull("user", user);
            ArgumentValidator.IsNotNull("data", data);

            _syncOperations.EnterWriteLock();
            try
            {
                // timestamp of creation / last change
                ActorId = user.Id;
                Actor = user.Name;
                PublicTimeStamp = timeStamp;
                PrivateTimeStamp = PublicTimeStamp;

                // set object data and values
                PublicData = data;

                // consumers use private data when it is available, so private version needs to keep in memory too
                PrivateData = CloneArrayList(PublicData);

                // set status
                _dataStatus = status.ToRawDataStatus();

                // this object is valid
                UnsetStatus(RawDataStatus.Invalid);
            }
            finally
            {
                _syncOperations.ExitWriteLock();
            }
        }

        /// <summary>
        /// Gets time stamp for either public or private data.
        /// </summary>
        /// <param name="user">
        /// Specifies user to which data are bound.
        /// </param>
        public DateTime GetTimeStamp(UserDescriptor user)
        {
            return DoReadOnlyAccess(() =>
                ActorId != null && user.IsMe(ActorId) ? PrivateTimeStamp : PublicTimeStamp);
        }

        /// <summary>
        /// Gets summarized state of object.
        /// </summary>
        /// <param name="suppressRefresh">
        /// When it is <c>true</c> refresh will not be done, even when it is scheduled; otherwise, refresh handling is subject to existing <see cref="DataObjectBase"/> settings.
        /// </param>
        /// <returns>
        /// Summarized state of object.
        /// </returns>
        public ObjectStatus GetObjectStatus(bool suppressRefresh = false)
        {
            return DoReadOnlyAccess(() => _dataStatus.ToObjectStatus(), suppressRefresh);
        }


        /// <summary>
        /// Initializes non existing object.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="data"/> is <c>null</c>.
        /// </exception>
        public void UpdateDataFromNotification(ArrayList data, DataLoadingType loadingType, DateTime timeStamp, bool publicVersion)
        {
            ArgumentValidator.IsNotNull("data", data, () => data.Count > 0);

            DoReadWriteAccess(() =>
            {
                // Notifications only update versions already held in memory. An unloaded version
                // is left to load on demand.
                if (GetDataWithoutLoading(false, publicVersion) == null)
                {
                    return;
                }

                var id = (ObjectId)data[ObjectProperties.IdProperty.Index];
                // The notification must belong to this object. A different Id throws before any
                // data changes.
                if (DataObject.Id != id)
                {
                    throw new InconsistentMemberPropertyException(GetType(), InconsistentMemberPropertyException.Property.Id, DataObject.GetObjectType(), DataObject.Id, id);
                }

                if (publicVersion)
                {
                    InternalLoadData(data, loadingType, DataReturnType.Public);
                    // Custom data of the updated version is dropped because it may depend on the
                    // replaced values.
                    PublicCustomData = null;
                }
                else
                {
                    InternalLoadData(data, loadingType, DataReturnType.Private);
                    PrivateCustomData = null;
                }

                SetTimeStamp(timeStamp, publicVersion);
            });
        }

        /// <summary>
        /// Updates object properties with the results of database call.
        /// </summary>
        /// <param name="data">
        /// Updated data values returned by repository.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="data"/> is <c>null</c>.
        /// </exception>
        /// <exception cref="ArgumentException">
        /// <paramref name="data"/> is empty.
        /// </exception>
        /// <exception cref="InvalidOperationException">
        /// This object is new.
        /// </exception>
        public void UpdateInsertedObject(ArrayList data)
        {
            ArgumentValidator.IsNotNull("data", data);

            DoReadWriteAccess(() =>
            {
                // updates data (implicit validation)...
                ApplyUpdateResults(data);

                // update status related to changes
                UnsetStatus(RawDataStatus.Changed);
                UnsetStatus(RawDataStatus.LazyDataChanged);
            });
        }

        /// <summary>
        /// Updates data object with the results of database call.
        /// </summary>
        /// <param name="data">
        /// Updated data values returned by repository.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="data"/> is null.
        /// </exception>
        /// <exception cref="InvalidOperationException">
        /// This object is already checked-in.
        /// </exception>
        public void UpdateNewObject(ArrayList data)
        {
            ArgumentValidator.IsNotNull("data", data);

            DoReadWriteAccess(() =>
            {
                // updates data (implicit validation)...
                ApplyUpdateResults(data);

                // update status related to changes
                SetStatus(RawDataStatus.Inserted);
                SetStatus(RawDataStatus.CheckedOut);
                UnsetStatus(RawDataStatus.LocalNew);
                UnsetStatus(RawDataStatus.Changed);
                UnsetStatus(RawDataStatus.LazyDataChanged);
            });
        }

        /// <summary>
        /// Sets value on prepared set of input data (public or private), update it and publish changes.
        /// </summary>
        /// <typeparam name="T">
        /// Type of individual property.
        /// </typeparam>
        /// <param name="databaseUpdater">
        /// Executes database call and returns update results.
        /// </param>
        /// <param name="property">
        /// Destination property.
        /// </param>
        /// <param name="value">
        /// Value to be set.
        /// </param>
        /// <exception cref="System.IndexOutOfRangeException">
        /// The supplied property is out of range defined for individual objects.
        /// </exception>
        /// <exception cref="InvalidOperationException">
        /// <para>- Property supplied is not associated with any object member.</para>
        /// <para>- Cannot cast internal value to supplied type.</para>
        /// </exception>
        public void SetValueAtomically<T>(Func<ArrayList, ArrayList> databaseUpdater, PropertyDescriptor property, T value)
        {
            DoReadWriteAccess(() =>
            {
                // An object that is already checked out cannot be changed atomically, because that
                // would publish another user's pending changes.
                if (CheckStatusNoLock(RawDataStatus.CheckedOut))
                {
                    throw new MemberIsNotCheckedInException(GetType(), DataObject.GetObjectType(), DataObject.Id);
                }

                // load data from database if not done yet and create private data
                PrivateData = CloneArrayList(GetDataLoadMissing(false, true));
                
                if (!IsLazyValue(property))
                {
                    // set new value on required cell and overwrite changed status
                    SetValueInternal(PrivateData, property, value);
                }
                else
                {
                    // load lazy part
                    PrivateLazyData = CloneArrayList(GetDataLoadMissing(true, true));

                    // set new value on required cell and overwrite changed status
                    SetValueInternal(PrivateLazyData, property, value);
                }
                
                // execute database call
                var result = databaseUpdater(GetDataForUpdate());

                // update private data with results
                ApplyUpdateResults(result);

                // private data is now public
                PublishPrivateData(PrivateTimeStamp);

                // clear related associations
                GetCustomDataHandler().RemoveRelatedCustomData(property);

                // clear changed status flags
                UnsetStatus(RawDataStatus.Changed);
                UnsetStatus(RawDataStatus.LazyDataChanged);
            });
        }


        #endregion

        #region --- General status flags handling ---

        /// <summary>
        /// Sets a status flag.
        /// </summary>
        /// <param name="statusFlag">
        /// Status flag to set.
        /// </param>
        /// <param name="set">
        /// When it is <cc>true</cc> flag is set; otherwise, it is unset.
        /// </param>
        private void SetStatus(RawDataStatus statusFlag, bool set = true)
        {
            if (set)
            {
                _dataStatus |= statusFlag;
            }
            else
            {
                _dataStatus &= ~statusFlag;
            }
        }

        /// <summary>
        /// Unsets a status flag.
        /// </summary>
        /// <param name="statusFlag">
        /// Status flag to set.
        /// </param>
        private void UnsetStatus(RawDataStatus statusFlag)
        {
            SetStatus(statusFlag, false);
        }

        /// <summary>
        /// Checks whether all flags specified are set.
        /// </summary>
        /// <param name="status">
        /// Status flag to set.
        /// </param>
        /// <returns>
        /// Returns <c>true</c> when all status flags are set; otherwise, returns <c>false</c>.
        /// </returns>
        private bool CheckStatusNoLock(RawDataStatus status)
        {
            return (_dataStatus & status) == status;
        }

        #endregion

        #region --- Auto managed flags handling ---

        /// <summary>
        /// Checkouts data to private version.
        /// </summary>
        /// <param name="user">
        /// Specifies user to which private data are bound.
        /// </param>
        /// <param name="recursive">
        /// When it is <c>true</c> object is recursively checked-out; otherwise, object is independent (not bound to anyone/anything).
        /// </param>
        /// <param name="timeStamp">
        /// New private timestamp.
        /// </param>
        public void Checkout(UserDescriptor user, bool recursive, DateTime timeStamp)
        {
            ArgumentValidator.IsNotNull("user", user);

            DoReadWriteAccess(() =>
            {
                // create private version of data
                CloneDataAsPrivate(timeStamp);

                // set requested properties
                ActorId = user.Id;
                Actor = user.Name;
                
                // set requested flags
                SetStatus(RawDataStatus.CheckedOut);
                if (recursive)
                {
                    SetStatus(RawDataStatus.CheckedOutRecursively);
                }
            });
        }

        /// <summary>
        /// Checkins private data to public version.
        /// </summary>
        /// <param name="timeStamp">
        /// New public timestamp.
        /// </param>
        public void Checkin(DateTime timeStamp)
        {
            DoReadWriteAccess(() =>
            {
                // make private version public
                PublishPrivateData(timeStamp);

                // remove data-related properties
                ActorId = null;
                Actor = null;

                // remove state flags
                UnsetStatus(RawDataStatus.CheckedOut);
                UnsetStatus(RawDataStatus.CheckedOutRecursively);
                UnsetStatus(RawDataStatus.Inserted);
                // Deleted also covers PrivateDelete, so one flag removal clears both markers.
                UnsetStatus(RawDataStatus.Deleted);   // includes UnsetStatus(RawDataStatus.PrivateDelete);
                UnsetStatus(RawDataStatus.ParentChanged);
            });
        }

        /// <summary>
        /// Discards private data version.
        /// </summary>
        /// <param name="timeStamp">
        /// New public timestamp.
        /// </param>
        public void UndoCheckout(DateTime timeStamp)
        {
            DoReadWriteAccess(() =>
            {
                // remove properties related to data
                Actor = null;
                ActorId = null;
                // Undoing a check-out drops the private version. The public data stays as it is,
                // and only its timestamp is updated.
                PrivateData = null;
                PublicTimeStamp = timeStamp;

                // remove state flags
                UnsetStatus(RawDataStatus.CheckedOut);
                UnsetStatus(RawDataStatus.CheckedOutRecursively);
                UnsetStatus(RawDataStatus.Inserted);
                UnsetStatus(RawDataStatus.Deleted);   // includes UnsetStatus(RawDataStatus.PrivateDelete);
                UnsetStatus(RawDataStatus.ParentChanged);
            });
        }

        /// <summary>
        /// Marks object as deleted or removes mark.
        /// </summary>
        /// <param name="timeStamp">
        /// New private timestamp.
        /// </param>
        /// <param name="undelete">
        /// <c>true</c> when deletion mark should be removed, <c>false</c> otherwise.
        /// </param>
        public void Delete(bool undelete, DateTime timeStamp)
        {
            DoReadWriteAccess(() =>
            {
                if (undelete)
                {
                    // remove mark
                    UnsetStatus(RawDataStatus.Deleted);
                    // Undeleting an object whose deletion cancelled its insert restores the
                    // Inserted flag.
                    if (CheckStatusNoLock(RawDataStatus.PrivateDelete))
                    {
                        SetStatus(RawDataStatus.Inserted);
                        UnsetStatus(RawDataStatus.PrivateDelete);
                    }
                }
                else
                {
                    // set mark
                    SetStatus(RawDataStatus.Deleted);
                    // Deleting an object inserted in this check-out swaps Inserted for
                    // PrivateDelete, so a later undelete can restore it.
                    if (CheckStatusNoLock(RawDataStatus.Inserted))  // used as a Delete/Undelete cancel
                    {
                        SetStatus(RawDataStatus.PrivateDelete);
                        UnsetStatus(RawDataStatus.Inserted);
                    }
                }

                PrivateTimeStamp = timeStamp;

                // history of destroyed rows needs to be destroyed too
                GetCustomDataHandler().ClearAll();
            });
        }

        #endregion

        /// <summary>
        /// Gets data for update operation.
        /// </summary>
        public ArrayList GetDataForUpdate()
        {
            return DoUpgradableAccess(() =>
            {
                // remove shared reference of Object Identifier to avoid unwanted update
                var updateData = CloneArrayList(GetDataLoadMissing(false, false));

                if (DataObject.IsSupportingLazyLoading)
                {
                    // Unchanged lazy values are sent as nulls with the same length, so the update
                    // row always has a fixed layout.
                    if(CheckStatusNoLock(RawDataStatus.LazyDataChanged))
                    {
                        var lazyData = GetDataLoadMissing(true, false);
                        updateData.AddRange(lazyData);
                    }
                    else
                    {
                        updateData.AddRange(ArrayList.Repeat(null, DataObject.InitialLazyCapacity));
                    }
                }

                return updateData;
            });
        }

        #region --- Data reading and writing ---

        /// <summary>
        /// Returns property value of specified type.
        /// </summary>
        /// <typeparam name="T">
        /// Specifies the value type.
        /// </typeparam>
        /// <param name="user">
        /// Specifies user to which preferred data private version are bound.
        /// </param>
        /// <param name="property">
        /// Property that identifies requested value.
        /// </param>
        /// <returns>
        /// Returns property value.
        /// </returns>
        /// <exception cref="InvalidOperationException">
        /// The object is marked as invalid.
        /// </exception>
        /// <exception cref="System.IndexOutOfRangeException">
        /// The supplied property is out of range defined for individual objects.
        /// </exception>
        /// <remarks>
        /// Method is used when getting a value.
        /// </remarks>
        public T GetValue<T>(UserDescriptor user, PropertyDescriptor property)
        {
            T value = default(T);

            // The value is read under the read lock only when it is already cached. A miss moves
            // to the write lock, which loads data from the database.
            var valueRetrieved = DoReadOnlyAccess(() => TryGetValueWithoutLoading(user, property, out value));

            if (!valueRetrieved)
            {
                DoReadWriteAccess(() =>
                {
                    // Users other than the checked-out actor read the public version. Only the
                    // actor of a checked-out or new object reads the private one.
                    var data = GetDataLoadMissing(IsLazyValue(property), !HasPrivateVersion(user));
                    value = GetValueInternal<T>(property, data);
                });
            }

            return value;
        }

        /// <summary>
        /// Sets property value of specified type.
        /// </summary>
        /// <typeparam name="T">
        /// Specifies the value type.
        /// </typeparam>
        /// <param name="user">
        /// Specifies user to which modified data private version are bound.
        /// </param>
        /// <param name="property">
        /// Property that identifies destination value.
        /// </param>
        /// <param name="value">
        /// Value to be set.
        /// </param>
        /// <exception cref="InvalidOperationException">
        /// <para>- This object is checked-in any by user different from <paramref name="user"/>.</para>
        /// <para>- The object is marked as invalid.</para>
        /// </exception>
        /// <exception cref="System.IndexOutOfRangeException">
        /// The supplied property is out of range defined for individual objects.
        /// </exception>
        /// <remarks>
        /// Method is used when setting a value.
        /// </remarks>
        public void SetValue<T>(UserDescriptor user, PropertyDescriptor property, T value)
        {
            DoReadWriteAccess(() =>
            {
                // Only the actor of a checked-out or local new object may write, and only into the
                // private version.
                CheckIfValid();
                // bez prethodnog checkout-a ne mogu da se promene podaci mastera
                CheckIfCheckedoutByUser(user);

                var data = GetDataLoadMissing(IsLazyValue(property), false);
                SetValueInternal(data, property, value);
                // Custom data derived from the property is cleared, so it is never read alongside
                // a changed value.
                GetCustomDataHandler().RemoveRelatedCustomData(property);
            });
        }

        #endregion

        #region --- Data state cheching and settings ---

        public bool CheckStatus(RawDataStatus status, bool suppressRefresh = false)
        {
            return DoReadOnlyAccess(() => CheckStatusNoLock(status), suppressRefresh);
        }

        /// <summary>
        /// Checks if a value of a property has been changed.
        /// </summary>
        /// <typeparam name="T">
        /// Specifies the value type.
        /// </typeparam>
        /// <param name="property">
        /// Identifies a property to be checked.
        /// </param>
        /// <param name="previousValue">
        /// Receieves previous value.
        /// </param>
        /// <returns>
        /// <c>True</c> when property has been changed; otherwise, <c>false</c>.
        /// </returns>
        public bool CheckValueChanged<T>(PropertyDescriptor property, out T previousValue)
        {
            T newValue = default(T);
            T oldValue = default(T);

            DoReadOnlyAccess(() =>
            {
                var isLazyValue = IsLazyValue(property);
                var privateData = GetDataWithoutLoading(isLazyValue, false);
                var publicData = GetDataWithoutLoading(isLazyValue, true);

                // A value counts as changed only when both versions are loaded. With either one
                // missing the result is false.
                if (privateData != null && publicData != null)
                {
                    newValue = GetValueInternal<T>(property, privateData);
                    oldValue = GetValueInternal<T>(property, publicData);
                }
            });

            // The comparison uses Equals, so boxed value types with the same value count as
            // unchanged.
            if (Equals(newValue, oldValue))
            {
                previousValue = default(T);
                return false;
            }

            previousValue = oldValue;
            return true;
        }

        /// <summary>
        /// Each call returns a new handler over this instance. The handlers keep no state of their
        /// own.
        /// </summary>
        public ICustomDataEx GetCustomDataHandler()
        {
            return new CustomDataHandler(this);
        }

        #endregion

        #region --- Refresh handling ---

        /// <summary>
        /// Sets that data loading from database is required.
        /// </summary>
        /// <returns>
        /// Returns <c>true</c> when refresh has been requested successfully; otherwise, <c>false</c>.
        /// </returns>
        public bool SetStatusRefreshRequested(InvalidationType invalidationType)
        {
            return DoReadWriteAccessForInvalidation(
                () =>
                {
                    // bug 54668: don't invalidate if nothing has been loaded yet or it is a new object (not saved in database yet)
                    if (CheckStatusNoLock(RawDataStatus.Invalid) || CheckStatusNoLock(RawDataStatus.LocalNew))
                    {
                        return;
                    }

                    SetStatus(RawDataStatus.RefreshRequested);
                }, invalidationType);
        }

        /// <summary>
        /// Checks whether refresh is required.
        /// </summary>
        /// <param name="refreshInfo">
        /// Evaluated timestamp is used when required.
        /// </param>
        /// <param name="resetFlag">
        /// When it is <c>true</c> refresh flag is removed when not required.
        /// </param>
        /// <returns>
        /// When it is <c>true</c> refresh is required; otherwise, it is false.
        /// </returns>
        public bool CheckRefreshRequired(RefreshResult refreshInfo, bool resetFlag)
        {
            return DoReadWriteAccess(() =>
                {
                    if (!CheckStatusNoLock(RawDataStatus.RefreshRequested))
                    {
                        return false;
                    }

                    // The later of the private and public timestamps stands for the newest state
                    // held in memory. It is compared with the database stamp together with the
                    // status value.
                    var timeStamp = PrivateTimeStamp > PublicTimeStamp ? PrivateTimeStamp : PublicTimeStamp;
                    var status = _dataStatus.ToObjectStatus();
                    
                    // bugs 41522, 47636 and 67724: check is refresh needed or not...
                    if (timeStamp == refreshInfo.DatabaseTimeStamp && (int)status == refreshInfo.StampStatus)
                    {
                        // The flags are cleared only on request, so callers that merely probe
                        // leave the pending refresh in place for the next access.
                        if (resetFlag)
                        {
                            UnsetStatus(RawDataStatus.RefreshRequested | RawDataStatus.RefreshRecoveryMode);
                        }

                        return false;
                    }

                    return true;
                }, true);
        }

        /// <summary>
        /// Sets that data loading from database is required, but with special flag which supresses data deletion (by user) if the object
        /// does not exist in database.
        /// </summary>
        /// <param name="invalidationType">
        /// Determines invalidation and object access locking. Recovery mode is always invalidated due to safe data restore, so this parameter always
        /// has the same meaning as <see cref="ObjectRawData.SetStatusRefreshRequested"/> method.
        /// </param>
        /// <returns>
        /// Returns <c>true</c> when refresh has been requested successfully; otherwise, <c>false</c>.
        /// </returns>
        /// <remarks>
        /// There is no performance downgrade if recovery flag replaces existing refresh one.
        /// </remarks>
        public bool SetStatusRecoveryRequested(InvalidationType invalidationType)
        {
            return DoReadWriteAccessForInvalidation(
                () =>
                {
                    // Both flags are set, so a plain refresh already pending is turned into
                    // recovery mode.
                    SetStatus(RawDataStatus.RefreshRequested);
                    SetStatus(RawDataStatus.RefreshRecoveryMode);
                }, invalidationType);
        }
        #endregion

        #region --- Non automanaged flags and other methods ---


        /// <summary>
        /// Marks as initial (default) object.
        /// </summary>
        public void SetStatusInitial()
        {
            DoReadWriteAccess(() => SetStatus(RawDataStatus.Initial));
        }
        
        /// <summary>
        /// Marks as static object.
        /// </summary>
        public void SetStatusStatic()
        {
            DoReadWriteAccess(() => SetStatus(RawDataStatus.Static));
        }

        /// <summary>
        /// Sets flag that parent object has changed but requires no checkout.
        /// </summary>
        public void SetStatusParentChanged()
        {
            DoReadWriteAccess(() => SetStatus(RawDataStatus.ParentChanged));
        }

        /// <summary>
        /// Sets readonly status.
        /// </summary>
        public void SetStatusReadOnly()
        {
            DoReadWriteAccess(() => SetStatus(RawDataStatus.Readonly));
        }

        /// <summary>
        /// Sets or removes status indicating whether all properties have been loaded.
        /// </summary>
        /// <param name="set">
        /// <c>True</c> when partially loaded property is set; otherwise, <c>false</c>.
        /// </param>
        public void SetStatusPartiallyLoaded(bool set)
        {
            DoReadWriteAccess(() =>
            {
                if (set)
                {
                    SetStatus(RawDataStatus.PartiallyLoaded);
                }
                else
                {
                    UnsetStatus(RawDataStatus.PartiallyLoaded);
                }
            }, true);
        }

        /// <summary>
        /// Sets that current
        /// <see cref="DataObjectBase"/> has been recreated accross process boundaries and all subsequent calls targeting object model layer
        /// sould respect the updated <see cref="DataObjectBase.Repository"/> and <see cref="DataObjectBase.EventManager"/> references.
        /// </summary>
        public void SetStatusRecreated()
        {
            DoReadWriteAccess(() => SetStatus(RawDataStatus.Recreated));
        }
        #endregion

        #region --- Automatic data loading metadata ---

        public bool IsLazyValue(PropertyDescriptor property)
        {
            // A property is lazy purely by its index position. Any index at or past the simple
            // values plus the status items belongs to the lazy array.
            return property.Index >= _lazyDataStartIndex;
        }

        /// <summary>
        /// Frees unnecessary memory of lazy data.
        /// </summary>
        public void FreeLazyProperties()
        {
            // Lazy data is dropped only for objects that support lazy loading. The dropped values
            // reload on the next access.
            if (DataObject.IsSupportingLazyLoading)
            {
                DoReadWriteAccess(
                    () =>
                    {
                        PublicLazyData = null;
                        PrivateLazyData = null;
                    });
            }
        }

        /// <summary>
        /// Invalidates only data-related information.
        /// </summary>
        /// <param name="dataLoadingType">
        /// Descriptor of loading mode.
        /// </param>
        /// <param name="publicVersion">
        /// When it is <c>true</c> data related with public version are invalidated; otherwise, data related to private version are invalidated.
        /// </param>
        public void InvalidateData(DataLoadingType dataLoadingType, bool publicVersion)
        {
            _syncOperations.EnterWriteLock();
            try
            {
                // LocalNew data exists only in memory. Dropping it would lose the object, because
                // no database row exists to reload from.
                if (CheckStatusNoLock(RawDataStatus.LocalNew))
                {
                    // don't invalidate local new objects because it clears entire local data (DB don't have it)
                    return;
                }

                if (dataLoadingType.ContainsNonLazyData())
                {
                    if (publicVersion)
                    {
                        PublicData = null;
                    }
                    else
                    {
                        PrivateData = null;
                        // Discarding private values also discards the record of their changes, so
                        // the Changed flags follow the data they describe.
                        UnsetStatus(RawDataStatus.Changed);
                    }
                }

                if (dataLoadingType.ContainsLazyData() && DataObject.IsSupportingLazyLoading)
                {
                    if (publicVersion)
                    {
                        PublicLazyData = null;
                    }
                    else
                    {
                        PrivateLazyData = null;
                        UnsetStatus(RawDataStatus.LazyDataChanged);
                    }
                }
            }
            finally
            {
                _syncOperations.ExitWriteLock();
            }
        }

        /// <summary>
        /// Invalidates data (both public and private) and sets state to <see cref="RawDataStatus.Invalid"/>.
        /// </summary>
        public void Invalidate()
        {
            _syncOperations.EnterWriteLock();
            try
            {
                // remove properties to avoid shared references between new and deleted instances
                Actor = null;
                ActorId = null;
                PublicData = null;
                PrivateData = null;
                // Every cached array, the actor and both timestamps are cleared, and the status is
                // reset to Invalid alone, so all later access throws until the object is
                // initialized again.
                PublicLazyData = null;
                PrivateLazyData = null;
                PublicCustomData = null;
                PrivateCustomData = null;
                PrivateTimeStamp = DateTime.MinValue;
                PublicTimeStamp = DateTime.MinValue;

                _dataStatus = RawDataStatus.Invalid;
            }
            finally
            {
                _syncOperations.ExitWriteLock();
            }
        }

        #endregion

        #region --- Debugging ---

        /// <summary>
        /// Changes property value directly on internal structure for fast simulation creation.
        /// </summary>
        /// <param name="property">
        /// Property that identifies destination value.
        /// </param>
        /// <param name="value">
        /// Value to be set.
        /// </param>
        /// <exception cref="System.InvalidOperationException">
        /// The object is marked as checked out.
        /// </exception>
        /// <exception cref="System.IndexOutOfRangeException">
        /// The supplied property is out of range defined for individual objects.
        /// </exception>
        /// <remarks>
        /// WARNING: This method is for internal use only and is not intended to be exposed to TF.
        /// </remarks>
        public void ChangeValueDirectly<T>(PropertyDescriptor property, T value)
        {
            DoReadWriteAccess(() =>
                {
                    CheckIfValid();

                    // Direct changes are refused while private edits exist, since they write to
                    // the public version.
                    if (CheckStatusNoLock(RawDataStatus.CheckedOut) || CheckStatusNoLock(RawDataStatus.LocalNew))
                    {
                        throw new InvalidOperationException("Object is already checked-out or not saved yet!");
                    }

                    var data = GetDataLoadMissing(IsLazyValue(property), true);
                    // set new value on required cell
                    data[GetValueIndex(property)] = value;
                });
        }

        #endregion

        #region --- Undo framework ---

        /// <summary>
        /// Creates backup of existing raw data content.
        /// </summary>
        /// <returns>
        /// Returns current raw data backup.
        /// </returns>
        public ObjectRawDataBackup CreateBackup()
        {
            // The backup holds copies of the lists, so later edits do not change it. The values
            // inside the lists stay shared.
            return DoReadOnlyAccess(() => new ObjectRawDataBackup()
            {
                Actor = Actor,
                ActorId = ActorId,
                PublicTimeStamp = PublicTimeStamp,
                PrivateTimeStamp = PrivateTimeStamp,
                Status = _dataStatus,
                PublicData = CloneArrayList(PublicData),
                PublicLazyData = CloneArrayList(PublicLazyData),
                PublicCustomData = CloneArrayList(PublicCustomData),
                PrivateData = CloneArrayList(PrivateData),
                PrivateLazyData = CloneArrayList(PrivateLazyData),
                PrivateCustomData = CloneArrayList(PrivateCustomData)
            });
        }

        /// <summary>
        /// Restores raw data content to desired state.
        /// </summary>
        /// <param name="backup">
        /// Backup to be restored.
        /// </param>
        public void RestoreFromBackup(ObjectRawDataBackup backup)
        {
            DoReadWriteAccess(() =>
            {
                Actor = backup.Actor;
                ActorId = backup.ActorId;
                PublicTimeStamp = backup.PublicTimeStamp;
                PrivateTimeStamp = backup.PrivateTimeStamp;
                // The backup's lists are used directly, so one backup should not be restored twice
                // if later edits must not reach it.
                PublicData = backup.PublicData;
                PrivateData = backup.PrivateData;

                // Lazy arrays are restored only for objects that support lazy loading, matching
                // the lazy-data setters.
                if (DataObject.IsSupportingLazyLoading)
                {
                    PublicLazyData = backup.PublicLazyData;
                    PrivateLazyData = backup.PrivateLazyData;
                }

                PublicCustomData = backup.PublicCustomData;
                PrivateCustomData = backup.PrivateCustomData;
                _dataStatus = backup.Status;
            });
        }

        public void RestoreFromData(ArrayList data, DataLoadingType dataLoadingType, DataReturnType returnType, bool lazyPropsLoading)
        {
            DoReadWriteAccess(delegate
            {
                // Recovery mode is read before the flags are cleared on the next lines, because it
                // decides whether private edits are kept.
                var forceRefresh = CheckStatusNoLock(RawDataStatus.RefreshRecoveryMode);
                RestoreData(() => InternalLoadData(data, dataLoadingType, returnType), forceRefresh, lazyPropsLoading);
                // Refresh is suppressed here because this method itself performs the restore and
                // then clears both refresh flags.
                UnsetStatus(RawDataStatus.RefreshRequested | RawDataStatus.RefreshRecoveryMode);
            }, true);
        }

        /// <summary>
        /// Restores raw data content to state from database.
        /// </summary>
        /// <remarks>
        /// Method looks like data restorer aka anti undo. 
        /// </remarks>
        private void RestoreFromDatabase()
        {
            // Both refresh flags are cleared after the reload. OnRefreshed is raised only outside
            // recovery mode, while OnDataChanged is raised for either mode.
            if (CheckStatusNoLock(RawDataStatus.RefreshRequested))
            {
                var forceRefresh = CheckStatusNoLock(RawDataStatus.RefreshRecoveryMode);
                RestoreData(() => LoadDataFromDatabase(DataLoadingType.Full, DataReturnType.DecideByObject), forceRefresh);
                UnsetStatus(RawDataStatus.RefreshRequested | RawDataStatus.RefreshRecoveryMode);
                if (!forceRefresh)
                {
                    DataObject.ExecuteOnRefreshed();
                }

                DataObject.ExecuteOnDataChanged();
            }
        }

        /// <summary>
        /// Restores raw data content to state provided by data loader.
        /// </summary>
        /// <param name="dataLoader">
        /// Underlying data loading performer.
        /// </param>
        /// <param name="lazyPropsLoading">
        /// Equals <cc>true</cc> when specified lazy load properties while <cc>false</cc> when another data stay unchanged.
        /// </param>
        private void RestoreData(Action dataLoader, bool keepPrivateData, bool lazyPropsLoading = false)
        {
            // The private state is captured before invalidation because InvalidateData below nulls
            // PrivateData and PrivateLazyData and clears the Changed flag.
            var privateStatusChanged = CheckStatusNoLock(RawDataStatus.Changed);
            var privateData = PrivateData;
            var privateLazyData = PrivateLazyData;
            var privateTimeStamp = PrivateTimeStamp;
            // Only the simple part, or only the lazy part, is invalidated. The other group of
            // values stays as it is.
            var loadingType = lazyPropsLoading ? DataLoadingType.Lazy : DataLoadingType.Simple;

            // remove data-related information before reload
            InvalidateData(loadingType, true);
            InvalidateData(loadingType, false);
            GetCustomDataHandler().ClearAll();

            // reload
            dataLoader.Invoke();

            // skip private data recovery for all but checked out objects
            if (CheckStatusNoLock(RawDataStatus.CheckedOut) && privateStatusChanged && keepPrivateData)
            {
                // is private version available?
                GetDataLoadMissing(false, false);

                // keep previous private data when database content is not newer
                if (PrivateTimeStamp <= privateTimeStamp)
                {
                    PrivateData = privateData;
                    PrivateLazyData = privateLazyData;
                }
            }
        }
        #endregion

        #region --- Data loading from database ---

        /// <summary>
        /// Extract stamp relevant data from array.
        /// </summary>
        private void LoadStateProperties(ArrayList data, DataReturnType returnType)
        {
            // This decides which version the stamp timestamp belongs to. It must be evaluated
            // before the status flags below change.
            var isPublic = IsDataPublic(data, returnType);

            ActorId = (ObjectId)data[DataObject.StampActorIndex];
            Actor = data[DataObject.StampActorNameIndex] == null ? null : (string)data[DataObject.StampActorNameIndex];
            SetTimeStamp((DateTime)data[DataObject.StampTimeIndex], isPublic);

            // reset all automatically managed flags
            UnsetStatus(RawDataStatus.Inserted | RawDataStatus.CheckedOut | RawDataStatus.CheckedOutRecursively | RawDataStatus.Deleted | RawDataStatus.PrivateDelete);

            // set state flags (only those provided by database)
            var status = (ObjectStatus)data[DataObject.StampStatusIndex];
            SetStatus(status.ToRawDataStatus());
            if (status.HasFlag(ObjectStatus.Checkedout))
            {
                // The recursive flag is read only when the row says the object is checked out.
                // Otherwise it stays cleared by the reset above.
                SetStatus(RawDataStatus.CheckedOutRecursively, (bool)data[DataObject.CheckedOutRecursivelyIndex]);
            }

            SetStatus(RawDataStatus.Static, (bool)data[DataObject.IsStaticIndex] == true);
            SetStatus(RawDataStatus.Initial, (bool)data[DataObject.IsInitialIndex] == true);

            // set private marker, this is logical value which is stored in-memory only.
            if (returnType == DataReturnType.DecideByObject && !isPublic && CheckStatusNoLock(RawDataStatus.Deleted))
            {
                SetStatus(RawDataStatus.PrivateDelete);
            }
        }

        /// <summary>
        /// Sets data received from repository.
        /// </summary>
        /// <param name="results">
        /// Database raw data array.
        /// </param>
        private void ApplyUpdateResults(ArrayList results)
        {
            // this method can be called after data has been checked-in but before it is removed from idling list
            if (PrivateData == null)
            {
                return;
            }

            var customDataHandler = GetCustomDataHandler();

            // Null entries in the results mean unchanged values, and the current private values
            // are kept for them. Only the first InitialCapacity entries are treated as values.
            for (var i = 0; i < DataObject.InitialCapacity; i++)
            {
                var newValue = results[i];
                if (newValue != null)
                {
                    PrivateData[i] = newValue;

                    // Index 0 is skipped for custom data removal. It is the Id slot used by
                    // InitializeAsNew.
                    if (i > 0)
                    {
                        var property = DataObject.GetObjectType().Properties.FirstOrDefault(prop => prop.Index == i);
                        if (property != null)
                        {
                            customDataHandler.RemoveRelatedCustomData(property);
                        }
                    }
                }
            }

            // The timestamp is taken only when the results include the stamp part and the stamp
            // time is not null.
            if (results.Count > DataObject.InitialCapacity && results[DataObject.StampTimeIndex] != null)
            {
                PrivateTimeStamp = (DateTime)results[DataObject.StampTimeIndex];
            }
        }

        #endregion

        #region --- Private methods ---

        internal void SetTimeStamp(DateTime timeStamp, bool publicVersion)
        {
            if (publicVersion)
            {
                PublicTimeStamp = timeStamp;
            }
            else
            {
                PrivateTimeStamp = timeStamp;
            }
        }

        /// <summary>
        /// Checks whether object is checked-out by specified user.
        /// </summary>
        /// <exception cref="InvalidOperationException">
        /// This object is checked-in any by user different from <paramref name="user"/>.
        /// </exception>
        private void CheckIfCheckedoutByUser(UserDescriptor user)
        {
            if (!CheckStatusNoLock(RawDataStatus.CheckedOut) && !CheckStatusNoLock(RawDataStatus.LocalNew))
            {
                throw new MemberIsNotCheckedOutException(GetType(), DataObject.GetObjectType(), DataObject.Id);
            }

            if (!user.IsMe(ActorId))
            {
                throw new CheckedOutByAnotherUserException(GetType(), DataObject.GetObjectType(), DataObject.Id, Actor);
            }
        }

        /// <summary>
        /// Internally assigns data to raw data object.
        /// </summary>
        /// <param name="data">
        /// Database raw data array.
        /// </param>
        /// <param name="loadingType">
        /// Descriptor of loading mode.
        /// </param>
        /// <param name="dataReturnType">
        /// Descriptor of data version.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="data"/> is <c>null</c>.
        /// </exception>
        /// <exception cref="ArgumentException">
        /// <paramref name="data"/> is empty.
        /// </exception>
        private void InternalLoadData(ArrayList data, DataLoadingType loadingType, DataReturnType dataReturnType)
        {
            var isPublic = IsDataPublic(data, dataReturnType);

            if (loadingType.ContainsNonLazyData())
            {
                // setting data... (create copy and cut off extra part)
                if (isPublic)
                {
                    // A copy of the range is stored, so the caller's list and the stored values
                    // never share one ArrayList instance.
                    PublicData = new ArrayList(data.GetRange(0, DataObject.InitialCapacity));
                }
                else
                {
                    PrivateData = new ArrayList(data.GetRange(0, DataObject.InitialCapacity));
                }

                // update status properties only when it is not synchronous call (there is no status properties in that case)
                if (OperationCallMode.Current != OperationCallType.Sync && data.Count > DataObject.InitialCapacity)
                {
                    LoadStateProperties(data, dataReturnType);
                }
            }

            if (DataObject.IsSupportingLazyLoading && loadingType.ContainsLazyData())
            {
                // this interval is also valid for relational normalization (sync operation) but sync sp has results for simple loading
                if (OperationCallMode.Current != OperationCallType.Sync)
                {
                    if (isPublic)
                    {
                        // Example: with InitialCapacity 20 the lazy block starts at 28, which is
                        // 20 plus the 8 status items. InitialLazyCapacity values are read from
                        // there.
                        PublicLazyData = new ArrayList(data.GetRange(_lazyDataStartIndex, DataObject.InitialLazyCapacity));
                    }
                    else
                    {
                        PrivateLazyData = new ArrayList(data.GetRange(_lazyDataStartIndex, DataObject.InitialLazyCapacity));
                    }
                }
                else
                {
                    // revert lazy data unless they are asynchronously updated to be sure that they are not garbed
                    InvalidateData(DataLoadingType.Lazy, isPublic);
                }
            }
        }

        /// <summary>
        /// Clones public version of data as private version.
        /// </summary>
        /// <param name="timeStamp">
        /// New private timestamp.
        /// </param>
        private void CloneDataAsPrivate(DateTime timeStamp)
        {
            // The private version starts as a copy of every public part, custom data included, and
            // its timestamp is set separately.
            PrivateData = CloneArrayList(PublicData);
            PrivateLazyData = CloneArrayList(PublicLazyData);
            PrivateCustomData = CloneArrayList(PublicCustomData);
            PrivateTimeStamp = timeStamp;
        }

        /// <summary>
        /// Replaces public version of data with private version.
        /// </summary>
        /// <param name="timeStamp">
        /// New public timestamp.
        /// </param>
        private void PublishPrivateData(DateTime timeStamp)
        {
            // make private version of data part public
            PublicData = PrivateData;
            PrivateData = null;

            // Lazy arrays are moved only when supported. Otherwise both lazy properties stay at
            // their defaults.
            if (DataObject.IsSupportingLazyLoading)
            {
                PublicLazyData = PrivateLazyData;
                PrivateLazyData = null;
            }

            // custom data potentially contains memory of the state before transaction, so that object should be wiped
            PublicCustomData = PrivateCustomData;
            PrivateCustomData = null;

            // check-in does not update public timestamp, update is required here
            PublicTimeStamp = timeStamp;
        }

        /// <summary>
        /// Tries to get property value of specified type.
        /// </summary>
        /// <typeparam name="T">
        /// Specifies the value type.
        /// </typeparam>
        /// <param name="user">
        /// Specifies user to which preferred data private version are bound.
        /// </param>
        /// <param name="property">
        /// Property that identifies requested value.
        /// </param>
        /// <param name="value">
        /// Receives property value when it is already cashed.
        /// </param>
        /// <returns>
        /// <c>True</c> when property exists and its value has been cashed; otherwise, <c>false</c>.
        /// </returns>
        /// <exception cref="InvalidOperationException">
        /// The object is marked as invalid.
        /// </exception>
        /// <exception cref="System.IndexOutOfRangeException">
        /// The supplied property is out of range defined for individual objects.
        /// </exception>
        private bool TryGetValueWithoutLoading<T>(UserDescriptor user, PropertyDescriptor property, out T value)
        {
            var data = GetDataWithoutLoading(IsLazyValue(property), !HasPrivateVersion(user));
            if (data == null)
            {
                value = default(T);
                return false;
            }

            value = GetValueInternal<T>(property, data);
            return true;
        }

        /// <summary>
        /// Gets property value of specified type directly from internal data.
        /// </summary>
        /// <typeparam name="T">
        /// Specifies the value type.
        /// </typeparam>
        /// <param name="property">
        /// Property that identifies requested value.
        /// </param>
        /// <param name="data">
        /// Data being retrieved from.
        /// </param>
        /// <returns>
        /// Requested property value.
        /// </returns>
        /// <exception cref="System.IndexOutOfRangeException">
        /// The supplied property is out of range defined for this data object.
        /// </exception>
        /// <exception cref="System.InvalidCastException">
        /// Requested value cannot be cast to <typeparamref name="T"/>.
        /// </exception>
        private T GetValueInternal<T>(PropertyDescriptor property, ArrayList data)
        {
            try
            {
                var result = data[GetValueIndex(property)];
                return ConvertValue<T>(result);
            }
            catch (ArgumentOutOfRangeException)
            {
                throw new IndexOutOfRangeException();
            }
        }

        /// <summary>
        /// Sets property value of specified type to internal data.
        /// </summary>
        /// <param name="property">
        /// Property that identifies destination value.
        /// </param>
        /// <param name="data">
        /// Data being modified.
        /// </param>
        /// <param name="value">
        /// Value to be set.
        /// </param>
        /// <exception cref="System.IndexOutOfRangeException">
        /// The supplied property is out of range defined for this data object.
        /// </exception>
        private void SetValueInternal(ArrayList data, PropertyDescriptor property, object value)
        {
            try
            {
                // set new value on required cell
                data[GetValueIndex(property)] = value;

                // set changed flags
                SetStatus(RawDataStatus.Changed);
                if (IsLazyValue(property))
                {
                    SetStatus(RawDataStatus.LazyDataChanged);
                }
            }
            catch (ArgumentOutOfRangeException)
            {
                throw new IndexOutOfRangeException();
            }
        }

        /// <summary>
        /// Gets source data array (public / private version, depends on lazy load group) or <c>null</c>.
        /// </summary>
        /// <param name="isLazy">
        /// When it is <c>true</c> lazy-loading data is returned; otherwise, non-lazy data.
        /// </param>
        /// <param name="publicVersion">
        /// When it is <c>true</c> public version is returned; otherwise, private version.
        /// </param>
        /// <returns>
        /// Returns public / private version of lazy / non-lazy data, or <c>null</c> when such data doesn't exist.
        /// </returns>
        /// <exception cref="InvalidOperationException">
        /// The object is marked as invalid.
        /// </exception>
        private ArrayList GetDataWithoutLoading(bool isLazy, bool publicVersion)
        {
            CheckIfValid();

            if (isLazy)
            {
                if (publicVersion && PublicLazyData != null)
                {
                    return PublicLazyData;
                }

                if (!publicVersion && PrivateLazyData != null)
                {
                    return PrivateLazyData;
                }
            }
            else
            {
                if (publicVersion && PublicData != null)
                {
                    return PublicData;
                }

                if (!publicVersion && PrivateData != null)
                {
                    return PrivateData;
                }
            }

            return null;
        }

        /// <summary>
        /// Gets source data array (public / private version, depends on lazy load group).
        /// </summary>
        /// <returns>
        /// Retrieves public whenever possible; otherwise, loads data from database.
        /// </returns>
        /// <remarks>
        /// It is preferred to call this method inside working cycle while <see cref="GetDataWithoutLoading"/> should be called for subsequent iterations.
        /// </remarks>
        private ArrayList GetDataLoadMissing(bool lazyPart, bool publicVersion)
        {
            CheckIfValid();

            var data = GetDataWithoutLoading(lazyPart, publicVersion);
            if (data == null)
            {
                // The write lock is entered again, recursively when a write lock is already held,
                // or as an upgrade from an upgradeable read lock. Loading replaces the cached
                // arrays, so it needs exclusive access.
                _syncOperations.EnterWriteLock();
                try
                {
                    var loadingType = lazyPart ? DataLoadingType.Lazy : DataLoadingType.Full;
                    var returnType = publicVersion ? DataReturnType.Public : DataReturnType.Private;
                    LoadDataFromDatabase(loadingType, returnType);
                    // The array is fetched again after loading. It stays null when the load did
                    // not cover the requested version or part.
                    data = GetDataWithoutLoading(lazyPart, publicVersion);
                }
                finally
                {
                    _syncOperations.ExitWriteLock();
                }
            }

            return data;
        }

        /// <summary>
        /// Loads data from database and updates entire object.
        /// </summary>
        /// <exception cref="InvalidMemberException">
        /// This instance is not initialized correctly.
        /// </exception>
        private void LoadDataFromDatabase(DataLoadingType loadingType, DataReturnType returnType)
        {
            var data = DataObject.Repository.Data.SelectObject(DataObject.GetObjectType(), DataObject.Id, loadingType, returnType);

            // A missing row means the object no longer exists in the database, which is reported
            // as an invalid member instead of leaving the arrays empty.
            if (data != null)
            {
                InternalLoadData(data, loadingType, returnType);
            }
            else
            {
                throw new InvalidMemberException(GetType(), DataObject.GetObjectType(), DataObject.Id);
            }
        }

        /// <summary>
        /// Tries to convert raw value to requested form including sanity value check.
        /// </summary>
        private T ConvertValue<T>(object value)
        {
            // A null value is cast directly. For a non-nullable value type T, the cast of null
            // throws.
            if (value != null)
            {
                var argType = typeof(T);
                var valType = value.GetType();

                // sanity check: supplied value cannot be passed to expected argType if they are different types at this place
                if (!argType.IsAssignableFrom(valType))
                {
                    Log.Info("ObjectRawData.GetValue: Recognized different types: argType: {0}, valType: {1}", argType, valType);

                    // For nullable types, we have two types: a type argument and a nullable type itself...
                    // Let's check whether valType is equals to nullable type argument type. If it is OK.
                    if (!argType.IsGenericType || argType.GetGenericTypeDefinition() != typeof(Nullable<>) || !argType.GetGenericArguments()[0].IsAssignableFrom(valType))
                    {
                        throw new InvalidCastException();
                    }
                }
            }

            return (T)value;
        }
        #endregion

        #region --- Concurrency handling ---

        /// <summary>
        /// Helper for access to the object data with read-only access.
        /// </summary>
        /// <param name="action">
        /// Function to be executed inside read lock.
        /// </param>
        /// <param name="suppressRefresh">
        /// When it is <c>true</c> object is not upgraded to write lock when refresh is needed.
        /// </param>
        /// <returns>
        /// Returns result of executed action.
        /// </returns>
        private T DoReadOnlyAccess<T>(Func<T> action, bool suppressRefresh = false)
        {
            var result = default(T);
            DoReadOnlyAccess(() => { result = action(); }, suppressRefresh);
            return result;
        }

        /// <summary>
        /// Helper for access to the object data with read-only access.
        /// </summary>
        /// <param name="action">
        /// Action to be executed inside read lock.
        /// </param>
        /// <param name="suppressRefresh">
        /// When it is <c>true</c> object is not upgraded to write lock when refresh is needed.
        /// </param>
        private void DoReadOnlyAccess(Action action, bool suppressRefresh = false)
        {
            _syncOperations.EnterReadLock();
            try
            {
                // The action runs under the read lock only when no refresh is pending or the
                // caller asked to skip it. Otherwise nothing runs here and the work moves to the
                // write-lock path below.
                if (suppressRefresh || !CheckStatusNoLock(RawDataStatus.RefreshRequested))
                {
                    action();
                    return;
                }

                // refresh will be required so upgrade lock for refresh
            }
            finally
            {
                _syncOperations.ExitReadLock();
            }

            // ReaderWriterLockSlim cannot upgrade a plain read lock to a write lock, so the read
            // lock is released first and the action runs again under a full write lock, which
            // performs the pending refresh before calling it. Between the two locks another thread
            // may take the write lock, so the action must not depend on anything seen under the
            // read lock.
            DoReadWriteAccess(action);
        }

        /// <summary>
        /// Helper for access to the object data with upgradable read access.
        /// </summary>
        /// <param name="action">
        /// Function to be executed inside upgradable read lock.
        /// </param>
        /// <param name="suppressRefresh">
        /// When it is <c>true</c> object is not upgraded to write lock when refresh is needed.
        /// </param>
        /// <returns>
        /// Returns result of executed action.
        /// </returns>
        private T DoUpgradableAccess<T>(Func<T> action, bool suppressRefresh = false)
        {
            var result = default(T);
            DoUpgradableAccess(() => { result = action(); }, suppressRefresh);
            return result;
        }

        /// <summary>
        /// Helper for access to the object data with upgradable read access.
        /// </summary>
        /// <param name="action">
        /// Action to be executed inside upgradable read lock.
        /// </param>
        /// <param name="suppressRefresh">
        /// When it is <c>true</c> object is not upgraded to write lock when refresh is needed.
        /// </param>
        private void DoUpgradableAccess(Action action, bool suppressRefresh = false)
        {
            _syncOperations.EnterUpgradeableReadLock();
            try
            {
                // An upgradeable read lock may enter the write lock while it is held. The refresh
                // and the action therefore run inside it through DoReadWriteAccess, with no window
                // for another writer.
                if (!suppressRefresh && CheckStatusNoLock(RawDataStatus.RefreshRequested))
                {
                    DoReadWriteAccess(action);
                    return;
                }

                action();
            }
            finally
            {
                _syncOperations.ExitUpgradeableReadLock();
            }
        }

        /// <summary>
        /// Helper for access to the object data with read-write access.
        /// </summary>
        /// <param name="action">
        /// Function to be executed inside write lock.
        /// </param>
        /// <param name="suppressRefresh">
        /// When it is <c>true</c> object is not refreshed when refresh is needed.
        /// </param>
        /// <returns>
        /// Returns result of executed action.
        /// </returns>
        private T DoReadWriteAccess<T>(Func<T> action, bool suppressRefresh = false)
        {
            var result = default(T);
            DoReadWriteAccess(() => { result = action(); }, suppressRefresh);
            return result;
        }

        /// <summary>
        /// Helper for access to the object data with read-write access.
        /// </summary>
        /// <param name="action">
        /// Action to be executed inside write lock.
        /// </param>
        /// <param name="suppressRefresh">
        /// When it is <c>true</c> object is not refreshed when refresh is needed.
        /// </param>
        private void DoReadWriteAccess(Action action, bool suppressRefresh = false)
        {
            _syncOperations.EnterWriteLock();
            try
            {
                // Every write access first reloads pending database state, so the action always
                // sees refreshed data. Callers pass suppressRefresh when they manage the refresh
                // flags themselves, or when a reload would undo what they are doing.
                if (!suppressRefresh && CheckStatusNoLock(RawDataStatus.RefreshRequested))
                {
                    RestoreFromDatabase();
                }

                action();
            }
            finally
            {
                _syncOperations.ExitWriteLock();
            }
        }

        /// <summary>
        /// Helper for access to the object data with read-write access for invalidation.
        /// </summary>
        /// <param name="action">
        /// Action to be executed inside write lock when possible.
        /// </param>
        /// <returns>
        /// Returns <c>true</c> when operation is done in read/write access context; otherwise, <c>false</c>.
        /// </returns>
        private bool DoReadWriteAccessForInvalidation(Action action, InvalidationType invalidationType)
        {
            bool lockSuccess = false;
            try
            {
                // InvalidateImmediately waits for the write lock. Every other mode gives up at
                // once when another thread holds the lock, so a busy object is never blocked on
                // invalidation.
                if (invalidationType != InvalidationType.InvalidateImmediately)
                {
                    // The zero timeout makes this a non-blocking attempt. On failure the object is
                    // queued for later invalidation, but only in the ForInvalidationQueue mode and
                    // only when a queue exists. The method then returns false and no flag is
                    // changed.
                    if (!(lockSuccess = _syncOperations.TryEnterWriteLock(0)))
                    {
                        if (invalidationType == InvalidationType.ForInvalidationQueue && DataObject.Repository.InvalidationQueue != null)
                        {
                            DataObject.Repository.InvalidationQueue.Add(DataObject);
                        }

                        return false;
                    }
                }

                // With the recursive lock policy this enters the write lock a second time on top
                // of the one just taken. Refresh is suppressed so that invalidation only sets
                // flags and never triggers a database load.
                DoReadWriteAccess(action, true);
                return true;
            }
            finally
            {
                // Only the lock taken by TryEnterWriteLock is released here. The nested
                // DoReadWriteAccess releases its own entry.
                if (lockSuccess)
                {
                    _syncOperations.ExitWriteLock();
                }
            }
        }

        #endregion

        /// <summary>
        /// Checks whether related object is valid i.e. initialized.
        /// </summary>
        private void CheckIfValid()
        {
            // This uses the locking CheckStatus, which re-enters the lock held by the caller under
            // the recursion policy.
            if (CheckStatus(RawDataStatus.Invalid))
            {
                throw new InvalidMemberException(GetType(), DataObject.GetObjectType(), DataObject.Id);
            }
        }

        /// <summary>
        /// Creates copy of supplied array list for internal private data purposes.
        /// </summary>
        /// <param name="data">
        /// Source data which needs to be copied.
        /// </param>
        /// <returns>
        /// Copy of source data for local use.
        /// </returns>
        private ArrayList CloneArrayList(ArrayList data)
        {
            // it is possible that sourceData is null due to assignment of undefined public version
            return data == null ? null : (ArrayList)data.Clone();
        }

        #region --- Private version checking ---

        /// <summary>
        /// Tells whether specified user works with private data version.
        /// </summary>
        private bool HasPrivateVersion(UserDescriptor user)
        {
            // Private data belongs only to the recorded actor, and only while the object is
            // checked out or new. A null user always gets the public version.
            return user != null && user.IsMe(ActorId) && (CheckStatusNoLock(RawDataStatus.CheckedOut) || CheckStatusNoLock(RawDataStatus.LocalNew));
        }

        /// <summary>
        /// Gets whether to use private or public data version (based on supplied data and internal location).
        /// </summary>
        /// <param name="data">
        /// Data from database.
        /// </param>
        /// <param name="returnType">
        /// Data version requesting descriptor.
        /// </param>
        private bool IsDataPublic(ArrayList data, DataReturnType returnType)
        {
            // return whatever is requested from database
            if (returnType == DataReturnType.Public)
            {
                return true;
            }
            
            // return what is requested when context is well known
            if (returnType == DataReturnType.Private)
            {
                return false;
            }

            /* When using DataReturnType.DecideByObject use data stamp to decide how packet should be handled (as a public or private version).
             Private object returns everything it has, public object returns it publicly. 
             Here it is tricky there is no checkout context, so database stored procedures need to provide with a hint by themselves. 
             That is stored in IsPublic attribute of the stamp. */
            return (bool)data[DataObject.IsPublicIndex];
        }
        #endregion

        private int GetValueIndex(PropertyDescriptor property)
        {
            // Lazy property indexes are absolute and are shifted into their own array. Example:
            // lazy start 28 and property index 30 give slot 2 of the lazy array. Simple properties
            // use their index as it is.
            return property.Index >= _lazyDataStartIndex ? property.Index - _lazyDataStartIndex : property.Index;
        }

        /// <summary>
        /// Gets property value associated with specified property directly from internal data without conversion.
        /// </summary>
        /// <param name="user">
        /// User circumstances determining appropriate value location.
        /// </param>
        /// <param name="property">
        /// Property that identifies requested value.
        /// </param>
        /// <returns>
        /// Returns property value without value conversion i.e. directly as stored in internal data.
        /// </returns>
        internal object GetValueForDebug(UserDescriptor user, PropertyDescriptor property)
        {
            // debug variable inspector needs a property value without value conversion
            var data = GetDataWithoutLoading(IsLazyValue(property), !HasPrivateVersion(user));
            return data == null ? null : GetValueInternal<object>(property, data);
        }

        internal ArrayList GetDataForDebug(bool lazy, bool publicData)
        {
            return GetDataWithoutLoading(lazy, publicData);
        }

        internal ArrayList GetCustomDataForDebug(bool publicData)
        {
            return publicData ? PublicCustomData : PrivateCustomData;
        }

        internal bool ContainsLazyData
        {
            get
            {
                // The type must have lazy properties and at least one lazy version must be loaded
                // for this to be true.
                return DataObject.GetObjectType().HasLazyLoadingProperties && (PublicLazyData != null || PrivateLazyData != null);
            }
        }
    }
}
