namespace ZalneZa.Repository.Metadata.Objects
{
    using ZalneZa.Repository.Metadata;
    using ZalneZa.Repository.Common.Metadata;
    using ZalneZa.Repository.Contracts.DataContracts;
    using ZalneZa.Common.Validation;
    using ZalneZa.Common;
    using ZalneZa.Common.Security;
    using ZalneZa.Repository.Metadata.Objects.Bulk;
    using ZalneZa.Repository.Common.Metadata.Selection;
    using ZalneZa.Log;
    using ZalneZa.Repository.Common.Metadata.Generated;

    /// <summary>
    /// ApplicationBookingLock 
	/// All instances of the class ApplicationBookingLock represent an element in the repository
	/// data model. Each instance grants access to the raw repository data corresponding to
	/// this entity.
    /// All instances of objects deriving from DataObjectBase are good candidates for being
    /// cached by the repository, to avoid unnecessary object construction and to prevent multiple
    /// clients from getting different instances of the same object. ApplicationBookingLock
    /// objects are the normal example of such kind of objects.
    /// </summary>
    public class ApplicationBookingLock : DataObjectBase
    {
        #region Constructors

        /// <summary>
        /// Constructs a new instance of <see cref="ApplicationBookingLock"/>.
        /// </summary>
        protected internal ApplicationBookingLock()
            : base()
        {
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Get the instance object type.
        /// </summary>
        /// <returns>The instance object type.</returns>
        public override ObjectDescriptor GetObjectType()
        {
            // Both GetObjectType and the static ObjectType return the same shared descriptor, so
            // every lock instance reports the same type.
            return ObjectType;
        }

        internal override int InitialCapacity
        {
            // Capacity hint for the raw data list. The value 7 matches the Id,
            // IDApplicationBookingStore, Year, Period, Scenario, Company and Consolidation fields
            // that this class reads.
            get { return 7; }
        }

        internal override void Cleanup()
        {
            // Cleanup only invalidates the raw data. A lock has no child collections, so nothing
            // else needs releasing.
            RawData.Invalidate();
        }

        /// <summary>
        /// This body is left empty on purpose: a lock owns no collections, so there is nothing to
        /// invalidate.
        /// </summary>
        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
        }

        protected override void FreeChildUnchangedLazyProperties()
        {
        }

        internal override void OnChildObjectAdded(ZalneZa.Repository.Contracts.DataContracts.Notifications.ObjectInsertedNotification notification)
        {
            // The packet is unwrapped, but the result is ignored because a lock accepts no
            // children.
            ObjectDescriptorPacketExtension.Unwrap(notification.ObjectTypePacket);
        }

        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
        {
        }

        /// <summary>
        /// A lock never accepts a child object, so this always returns false. GetObjectType is
        /// still called on the argument, which fails fast if it is null.
        /// </summary>
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            dataObject.GetObjectType();

            return false;
        }

        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
        {
            // Only objects that are valid and either checked out or new are written. Every other
            // case counts as success with nothing to do.
            if (IsValid)
            {
                if (IsCheckedout || IsNew)
                {
                    // A failed write returns false only when UpdateData reports failure. Any
                    // recursion over children is skipped because a lock has none.
                    if (!UpdateData(throwException, immediateCheckin))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            // A null parent is taken as a match, so callers that ask without a parent always get
            // true.
            if (parentObject == null)
            {
                return true;
            }

            // A lock's parent is the ApplicationBookingStore named by IDApplicationBookingStore.
            // The value is read as seen by the given user.
            if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDApplicationBookingStore))
            {
                return true;
            }

            return false;
        }

        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            // The parent links are updated to the store id that the user now sees. The
            // IDApplicationBookingStore setter calls this after every change.
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDApplicationBookingStore));
        }

        internal override void LoadDataFromBulk(System.Collections.Generic.Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
        {
        }

        #endregion

        #region Public Properties

        #region Navigation

        /// <summary>
        /// Gets the collection of historic versions of the current object.
        /// </summary>
        public ApplicationBookingLockHistories History
        {
            // A new history collection is built on every get, so callers should keep the returned
            // object rather than read this property again and again.
            get { return Repository.Factory.CreateApplicationBookingLockHistories(Repository, this); }
        }

        #endregion // Navigation

        #region Properties
        #region IDApplicationBookingStore

        /// <summary>
        /// Gets or sets the IDApplicationBookingStore property.
        /// </summary>
        public ObjectId IDApplicationBookingStore
        {
            get { return GetValue<ObjectId>(ObjectType.Properties.IDApplicationBookingStore); }

            set
            {
                // The value is validated before it is stored, so a rejected value leaves both the
                // property and the parent link unchanged.
                ValidatePropertyValue(ObjectType.Properties.IDApplicationBookingStore, value, "IDApplicationBookingStore");
                SetValue<ObjectId>(ObjectType.Properties.IDApplicationBookingStore, value);
                // The parent link is re-applied only after SetValue, so it reads the new store id.
                // Swapping these two lines would link the lock to the old store.
                OnObjectParentChanged(CurrentUser);
            }
        }

        /// <summary>
        /// Gets the ApplicationBookingStore referenced by the IDApplicationBookingStore property.
        /// </summary>
        public ApplicationBookingStore ApplicationBookingStore
        {
            // The store is looked up on every get, from the cache or by a select. A null or empty
            // id gives null.
            get { return ApplicationBookingStores.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDApplicationBookingStore)); }
        }

        #endregion // IDApplicationBookingStore

        /// <summary>
        /// Gets or sets the <see cref="Year"/> property.
        /// </summary>
        public int Year
        {
            get { return GetValue<int>(ObjectType.Properties.Year); }

            set
            {
                ValidatePropertyValue<int>(ObjectType.Properties.Year, value, "Year");
                SetValue<int>(ObjectType.Properties.Year, value);
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="Period"/> property.
        /// </summary>
        public string Period
        {
            get { return GetValue<string>(ObjectType.Properties.Period); }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.Period, value, "Period");
                SetValue<string>(ObjectType.Properties.Period, value);
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="Scenario"/> property.
        /// </summary>
        public string Scenario
        {
            get { return GetValue<string>(ObjectType.Properties.Scenario); }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.Scenario, value, "Scenario");
                SetValue<string>(ObjectType.Properties.Scenario, value);
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="Company"/> property.
        /// </summary>
        public string Company
        {
            get { return GetValue<string>(ObjectType.Properties.Company); }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.Company, value, "Company");
                SetValue<string>(ObjectType.Properties.Company, value);
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="Consolidation"/> property.
        /// </summary>
        public string Consolidation
        {
            get { return GetValue<string>(ObjectType.Properties.Consolidation); }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.Consolidation, value, "Consolidation");
                SetValue<string>(ObjectType.Properties.Consolidation, value);
            }
        }

        #endregion // Properties

        #endregion //Public Properties

        #region Object default values creation

        internal override void InitializeDefaultValues(System.Collections.ArrayList data)
        {
            // The defaults are 0 for Year and an empty string for the text fields.
            // IDApplicationBookingStore gets no default here, and Add sets it from the parent
            // collection.
            data[ObjectType.Properties.Year.Index] = 0;
            data[ObjectType.Properties.Period.Index] = string.Empty;
            data[ObjectType.Properties.Scenario.Index] = string.Empty;
            data[ObjectType.Properties.Company.Index] = string.Empty;
            data[ObjectType.Properties.Consolidation.Index] = string.Empty;
        }

        #endregion

        /// <value>
		/// Gets a reference to the repository object description for the <see cref="ApplicationBookingLock"/> type.
		/// </value>
        public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.ApplicationBookingLock ObjectType = ObjectDescriptors.ApplicationBookingLock;
    }

    #region History

    /// <summary>
	/// Collection of history for ApplicationBookingLock.
    /// </summary>
    public class ApplicationBookingLockHistories : HistoryCollectionBase<ApplicationBookingLockHistory>
    {
        /// <summary>
        /// Creates an ApplicationBookingLock history object.
        /// </summary>
        /// <returns>A new history object.</returns>
        protected override ApplicationBookingLockHistory CreateHistory()
        {
            return Repository.Factory.CreateApplicationBookingLockHistory(Repository, Parent);
        }

        public ApplicationBookingLockHistories() : base() { }
    }

    /// <summary>
    /// Class that gives access to a historic version of a ApplicationBookingLock object.
    /// </summary>
    public class ApplicationBookingLockHistory : HistoryBase
    {
        internal ApplicationBookingLockHistory(DataObjectBase parent) : base(parent) { }

        /// <summary>
        /// Gets IDApplicationBookingStore - 
        /// </summary>
        public ObjectId IDApplicationBookingStore
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ApplicationBookingLock.Properties.IDApplicationBookingStore);
            }
        }

        /// <summary>
        /// Gets Year - 
        /// </summary>
        public int Year
        {
            get
            {
                OnAccess();
                return RawData.GetValue<int>(ObjectDescriptors.ApplicationBookingLock.Properties.Year);
            }
        }

        /// <summary>
        /// Gets Period - 
        /// </summary>
        public string Period
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>(ObjectDescriptors.ApplicationBookingLock.Properties.Period);
            }
        }

        /// <summary>
        /// Gets Scenario - 
        /// </summary>
        public string Scenario
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>(ObjectDescriptors.ApplicationBookingLock.Properties.Scenario);
            }
        }

        /// <summary>
        /// Gets Company - 
        /// </summary>
        public string Company
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>(ObjectDescriptors.ApplicationBookingLock.Properties.Company);
            }
        }

        /// <summary>
        /// Gets Consolidation - 
        /// </summary>
        public string Consolidation
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>(ObjectDescriptors.ApplicationBookingLock.Properties.Consolidation);
            }
        }
    }

    #endregion
}
