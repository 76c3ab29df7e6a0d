/*
 * Represents one booking store as a repository data object: it reads and writes its own
 * properties, such as name, description, parent project and shared string, and it owns twelve
 * child collections that are created on demand and filtered by this store's id. The lifecycle
 * overrides (invalidation, lazy-property unloading, child-added notifications, bulk loading,
 * recursive update) pass each event on to whichever of those collections already exist. Settings
 * are resolved through a private per-session cache factory, which asks the data layer for
 * effective user or role settings and falls back to the setting's default. Permission,
 * booking-number, journal and deletion calls pass this store's id or an application-data
 * permission type to the base class or to Repository.Data.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
    using System.Linq;
    using ZalneZa.Common.Database.Common;
    using ZalneZa.Repository.Common.Metadata;
    using ZalneZa.Repository.Metadata.Exceptions;
    using ZalneZa.Repository.Metadata.Objects.Bulk;
    using ZalneZa.Repository.Metadata.Cache;
    using ZalneZa.Repository.Contracts;
    using ZalneZa.Repository.Contracts.DataContracts;


    /// <summary>
    /// Each child-collection field below starts as null and is built only when its property is
    /// first read. Most lifecycle overrides therefore test each field for null and act only on
    /// collections that already exist, so calling them never forces a load. LoadDataFromBulk and
    /// AddChildObject with initializeCollection set are the exceptions: they go through the
    /// properties and can create collections.
    /// </summary>
    public class ApplicationBookingStore : DataObjectPermissionsBase
    {
		/// <summary>
		/// Gets a value representing this data object type.
		/// </summary>
		public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.ApplicationBookingStore ObjectType = ObjectDescriptors.ApplicationBookingStore;
        
		/// <summary>
		/// Gets a value representing the entity's name.
		/// </summary>
		/// <value></value>
        public override string IdentificationName 
		{
            // Reads the same stored Name value as the Name property, but goes straight to GetValue
            // rather than through the property.
            get { return GetValue<string>(ObjectType.Properties.Name); }
        }
		
		
        #region /--- Application settings ---/
        /// <summary>
        /// Create application settings value explicitly
        /// </summary>
        /// <param name="setting"></param>
        /// <param name="value"></param>
        /// <param name="checkin"></param>
        /// <returns></returns>
        public ApplicationBookingStoreUserSetting CreateUserSettingValue(Setting setting, string value, bool checkin = false)
        {
            // The collection is created with this store as its parent. If the factory returns
            // null, the method returns null before it builds an item or opens a transaction.
            var settings = Repository.Factory.CreateApplicationBookingStoreUserSettings(this, true);

            if (settings == null)
            {
                return null;
            }

            // Add yields an item that is not yet saved. Because it is new, UpdateUserSettingValue
            // skips the checkout step on the first attempt.
            var newSetting = settings.Add();

            // These three fields (current user, setting and this store's id) are the combination
            // that the catch block below treats as unique. They must be set before the first save
            // attempt.
            newSetting.AuthorizationObject = Metadata.User;
            newSetting.Setting = setting;
            newSetting.IDProjectOrModel = Id;

            // One transaction covers both the first attempt and the fallback. Commit is reached
            // only when no exception escapes either call; an exception other than
            // MemberAlreadyExistsException leaves the using block without committing.
            using (var tran = Metadata.BeginTransaction())
            {
                try
                {
                    // Persists the new item and updates the settings cache. If storage rejects the
                    // key combination as a duplicate, control moves to the catch block, and the
                    // cache is not touched for this attempt.
                    UpdateUserSettingValue(setting, newSetting, value, checkin);
                }
                catch (MemberAlreadyExistsException)
                {
                    // setting value is combination of IDModel, IDAuthorizationobject and IDSetting
                    // so, there can be only one combination, if setting already exists -> Update
                    // Possibly throws exception on update, but this can't be solved with current impl of repo - storage
                    // depends on unique key defined
                    newSetting = SelectUserSetting(setting);
                    // If SelectUserSetting finds no record, newSetting is now null. Nothing is
                    // written in that case, the transaction still commits, and the caller receives
                    // null.
                    if (newSetting != null)
                    {
                        UpdateUserSettingValue(setting, newSetting, value, checkin);
                    }
                }
                tran.Commit();
            }

            // The result is either the newly added item, the existing record that was updated
            // after a duplicate, or null when no existing record was found.
            return newSetting;
        }

        /// <summary>
        /// Calculates effective settings values.
        /// </summary>
        public void CalculateEffectiveSettingsValues()
        {
            // Calls GetCache on the shared factory instance for this SessionData and store and
            // discards the result. The call is made only for the cache state it leaves behind, so
            // that later lookups can use the loaded effective settings.
            ApplicationBookingStoreSettingFactory.Instance.GetCache(SessionData, this);
        }

        /// <summary>
        /// Gets effective setting value. Calculates effective settings values if it is necessary.
        /// </summary>
        /// <param name="setting">Setting to find.</param>
        /// <returns>Effective setting value.</returns>
        public string GetEffectiveSettingValue(Setting setting)
        {
            // A null setting throws here, before any cache or storage access.
            ZalneZa.Common.Validation.ArgumentValidator.IsNotNull("setting", setting);
            // GetEffectiveSetting substitutes the Setting itself when no override is cached, so
            // the type checks below decide where the string comes from.
            var effSetting = GetEffectiveSetting(setting);
            if (effSetting == null)
            {
                return setting.DefaultValue;
            }

            // The checks run from most specific to least. A user override returns its own Value,
            // for example "10". Otherwise a role override returns its Value. If there is no
            // override, the Setting returned as the fallback yields its DefaultValue.
            if (effSetting is ApplicationBookingStoreUserSetting)
            {
                return (effSetting as ApplicationBookingStoreUserSetting).Value;
            }

            if (effSetting is ApplicationBookingStoreRoleSetting)
            {
                return (effSetting as ApplicationBookingStoreRoleSetting).Value;
            }

            if (effSetting is Setting)
            {
                return (effSetting as Setting).DefaultValue;
            }

            // Any other DataObjectBase subtype that is not one of the three handled types gives
            // null.
            return null;
        }

        /// <summary>
        /// Gets effective setting. Calculates effective settings values if it is necessary.
        /// </summary>
        /// <param name="setting">Setting to find.</param>
        /// <returns>user setting if setting was overridden by user, Role setting if setting was 
        /// overridden by roles or default if setting wasn't overridden.</returns>
        public DataObjectBase GetEffectiveSetting(Setting setting)
        {
            // A null argument throws first. The cache is then asked for the entry keyed by
            // setting.Id for this session and store. A null from that lookup makes the Setting
            // object itself the result, and GetEffectiveSettingValue turns that into the setting's
            // DefaultValue.
            ZalneZa.Common.Validation.ArgumentValidator.IsNotNull("setting", setting);

            // try to get setting from the cache, get it from DB if it doesn't exists in the cache
            var effSetting = ApplicationBookingStoreSettingFactory.Instance.GetCachedUserObject(SessionData, this, setting.Id);

            // return default setting if setting wasn't override by user variantLayout or role variantLayout.
            return effSetting ?? setting;
        }

        /// <summary>
        /// Finds the stored user setting for the current user, the given setting and this store. It
        /// uses a filter of three equality conditions joined by And. Each id is compared as an
        /// upper-case string, the same form the collection Init calls below use for this store's
        /// id.
        /// </summary>
        private ApplicationBookingStoreUserSetting SelectUserSetting(Setting setting)
        {
            var filter = new ZalneZa.Repository.Common.Metadata.Selection.SelectionFilter(ApplicationBookingStoreUserSetting.ObjectType.Properties.IDProjectOrModel, ZalneZa.Repository.Common.Metadata.Selection.CompareLogic.Equal, Id.ToString().ToUpper());
            filter.And(ApplicationBookingStoreUserSetting.ObjectType.Properties.IDSetting, ZalneZa.Repository.Common.Metadata.Selection.CompareLogic.Equal, setting.Id.ToString().ToUpper());
            filter.And(ApplicationBookingStoreUserSetting.ObjectType.Properties.IDAuthorizationObject, ZalneZa.Repository.Common.Metadata.Selection.CompareLogic.Equal, Metadata.User.Id.ToString().ToUpper());

            // Unlike the call in CreateUserSettingValue, the second argument here is false. The
            // collection is initialised with the filter rather than through Add.
            var settings = Repository.Factory.CreateApplicationBookingStoreUserSettings(this, false);
            settings.Init(filter);

            return settings.GetOnlyOne();
        }

        /// <summary>
        /// Writes the value, persists it, and only then replaces the cache entry for setting.Id
        /// with a wrapper around userSetting. If Checkout, Checkin or Update throws, the cache
        /// keeps its previous entry, which lets CreateUserSettingValue retry on the existing record
        /// without leaving stale cache data.
        /// </summary>
        private void UpdateUserSettingValue(Setting setting, ApplicationBookingStoreUserSetting userSetting, string value, bool checkin)
        {
            // Only records that already exist are checked out before they are changed; a newly
            // added item goes straight to the save call.
            if (!userSetting.IsNew)
            {
                userSetting.Checkout(true);
            }

            userSetting.Value = value;

            // The checkin flag chooses between checking the record in and doing a plain update.
            // Both calls receive true, and either way the cache refresh below follows.
            if (checkin)
            {
                userSetting.Checkin(true);
            }
            else
            {
                userSetting.Update(true);
            }

            // register setting change with new value
            ApplicationBookingStoreSettingFactory.Instance.Replace(SessionData, this, setting.Id, new ApplicationBookingStoreSetting(setting.Id, userSetting));
        }

        #endregion  /--- Application settings ---/
		
		
        #region /--- As IOwnedData ---/
        /// <summary>
        /// Gets the effective roles of the specified user
        /// </summary>
        /// <param name="userOrGroup">The user or group</param>
        /// <returns>A roles collection</returns>
        public ApplicationBookingStoreRoles GetEffectiveRoles(AuthorizationObject userOrGroup)
        {
            // A null user or group returns null rather than an empty collection.
            if (userOrGroup == null)
            {
                return null;
            }

            // Unlike the ApplicationBookingStoreRoles property, this collection is created with no
            // parent. It is filled from the role ids that Repository.Data.GetModelRoles returns
            // for this store and the given user or group.
            var roles = Repository.Factory.CreateApplicationBookingStoreRoles(null, true);
            if (roles != null)
            {
                // load data, initializes the collection (prevents exception on GetItemNoLoad to be thrown)
                var roleIds = Repository.Data.GetModelRoles(Authentication, Id, userOrGroup.Id);
                roles.Init(roleIds);
                // Marked read-only after Init, so callers receive a fixed snapshot of the
                // effective roles.
                roles.IsReadOnly = true;
            }

            return roles;
        }
        #endregion /--- As IOwnedData ---/
		
        #region /--- As IProtectedData ---/
        /// <summary>
        /// Gets the effective granted and denied permissions of the specified user or group.
        /// </summary>
        /// <param name="userOrGroup">The user or group</param>
        /// <param name="whatIf">true to only generate the permissions as if the user or group is owner of this object; otherwise, false.</param>
        /// <returns>A permissions collection</returns>
        public Permissions GetEffectivePermissions(AuthorizationObject userOrGroup, bool whatIf)
        {
            // Passes the application-data permission type to the base class; the base class works
            // out the granted and denied permissions for the user or group.
            return GetUserGroupPermissions(PermissionTypeID.ApplicationDataPermission, userOrGroup, whatIf);
        }

        /// <summary>
        /// Gets the effective granted and denied permissions of the specified role.
        /// </summary>
        /// <param name="role">The role</param>
        /// <param name="whatIf">true to only generate the permissions as if the role is owner of this object; otherwise, false.</param>
        /// <returns>A permissions collection</returns>
        public Permissions GetEffectivePermissions(ApplicationBookingStoreRole role, bool whatIf)
        {
            // The lambda lets the base class check that the role belongs to this store, by
            // comparing the role's store id with this store's Id. The base class decides whether
            // and when to call it.
            return GetRolePermissions(PermissionTypeID.ApplicationDataPermission, role, () => role.ApplicationBookingStore.Id == Id, whatIf);
        }

        /// <summary>
        /// Gets the granted and denied permissions of the specified user.
        /// </summary>
        /// <param name="user">The user</param>
        /// <returns>A permissions collection</returns>
        public ApplicationBookingStoreUserPermissions GetUserPermissions(AuthorizationObject user)
        {
            // A null user returns null without creating a collection.
            if (user == null)
            {
                return null;
            }

            // Built with no parent. Init filters on two property and value pairs, this store's id
            // and the user's id, both as upper-case strings. The result is then made read-only.
            var permissions = Repository.Factory.CreateApplicationBookingStoreUserPermissions(null, true);
            if (permissions != null)
            {
                // load data, initializes the collection (prevents exception on GetItemNoLoad to be thrown)
                permissions.Init(
                    ApplicationBookingStoreUserPermission.ObjectType.Properties.IDProjectOrModel, Id.ToString().ToUpper(),
                    ApplicationBookingStoreUserPermission.ObjectType.Properties.IDAuthorizationObject, user.Id.ToString().ToUpper()
                );
                permissions.IsReadOnly = true;
            }

            return permissions;
        }

        /// <summary>
        /// Determines whether the specified permission is inherited by this object.
        /// </summary>
        /// <param name="permission">The permission</param>
        /// <returns>true if the specified permission is inherited; otherwise, false.</returns>
        public bool GetInheritedPermission(Permission permission)
        {
            // A null permission counts as not inherited, and nothing is queried.
            if (permission == null)
            {
                return false;
            }

            return GetInheritedPermission(permission.Id);
        }

        /// <summary>
        /// Determines whether the specified permission is inherited by this object.
        /// </summary>
        /// <param name="permissionId">The permission id</param>
        /// <returns>true if the specified permission is inherited; otherwise, false.</returns>
        public bool GetInheritedPermission(ZalneZa.Common.ObjectId permissionId)
        {
            // Delegates to the base class, scoped to the application-data permission type.
            return HasObjectPermission(PermissionTypeID.ApplicationDataPermission, permissionId);
        }

        /// <summary>
        /// Gets a collection of object permissions inherited by this object.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<ZalneZa.Common.ObjectId> InheritedPermissions
        {
            get
            {
                // Lists the current permissions of the application-data permission type that the
                // base class reports for this object.
                return GetCurrentPermissions(PermissionTypeID.ApplicationDataPermission);
            }
        }

        /// <summary>
        /// Gets all effective permissions of multiple users or groups for this instance.
        /// </summary>
        /// <param name="authorizationObjects">Collection of users and groups for that the effective permissions should be exported.</param>
        /// <returns>A string with an <code>Overview</code> element as root containing all permissions for all users and groups.</returns>
        public string GetEffectivePermissionsOverview(System.Collections.Generic.List<AuthorizationObject> authorizationObjects)
        {
            // Passes the list through to the base overload together with this store's Name.
            return GetEffectivePermissionsOverview(authorizationObjects, Name);
        }

        /// <summary>
        /// Gets all permissions inherited for this instance for the specified user or group.
        /// </summary>
        /// <param name="authorizationObject">The user or group for that the inherited permissions should be exported.</param>
        /// <returns>A list containing all inherited permissions for the user or group.</returns>
        public System.Collections.Generic.List<string> GetInheritedPermissionsOverview(AuthorizationObject authorizationObject)
        {
            // Passes the user or group through to the base overload together with this store's
            // Name.
            return GetInheritedPermissionsOverview(authorizationObject, Name);
        }

        internal override System.Collections.Generic.IEnumerable<ZalneZa.Common.ObjectId> GetPermissionTypes()
        {
            // Declares the two permission types this object takes part in: general object
            // permissions and application-data permissions. Order is object permission first.
            return new System.Collections.Generic.List<ZalneZa.Common.ObjectId> { PermissionTypeID.ObjectPermission, PermissionTypeID.ApplicationDataPermission };
        }
        #endregion /--- As IProtectedData ---/
		
		
        #region /--- As IUpdateable ---/
		
        /// <summary>
        /// Audits the model usage.
        /// </summary>
        public void AuditModelUsage()
        {
            // Passes the parent Project to the audit along with this store. Reading Project
            // resolves it from IDProject through Projects.GetOrSelect.
            ApplicationUsageAudit.AuditModelUsage(Project, this);
        }

		#endregion /--- As IUpdateable ---/
		
		
        #region /--- As IApplicationBookingStore ---/

        /// <remarks>
        /// Convenience Wrapper for PFW
        /// </remarks>
        public int GetNextBookingNumber(int year, EApplicationBookingType bookingTypeEnum, string periods, string scenario)
        {
            // Converts the enum to its ObjectId through the Id() extension and forwards to the
            // ObjectId overload, so both paths reach the same data-layer counter.
            return GetNextBookingNumber(year, bookingTypeEnum.Id(), periods, scenario);
        }

        /// <remarks>
        /// Convenience Wrapper for PFW
        /// </remarks>
        public void SetNextBookingNumber(int year, EApplicationBookingType bookingTypeEnum, string periods, string scenario, int value)
        {
            // Same enum-to-ObjectId conversion as the getter wrapper, then forwards the value
            // unchanged.
            SetNextBookingNumber(year, bookingTypeEnum.Id(), periods, scenario, value);
        }


        /// <summary>
        /// Gets the next number of bookingdata associated with the application store object id. This number ist not commited.
        /// </summary>
        /// <param name="year"></param>
        /// <param name="bookingType"></param>
        /// <param name="periods"></param>
        /// <param name="scenario"></param>
        /// <returns></returns>
        public int GetNextBookingNumber(int year, ZalneZa.Common.ObjectId bookingType, string periods, string scenario)
        {
            // This store's Id scopes the counter, and year, booking type, periods and scenario
            // together select it. The data layer returns the number.
            return Repository.Data.GetNextBookingNumber(Id, year, bookingType, periods, scenario);
        }

        /// <summary>
        /// Set the next number of bookingdata associated with the application store object id.
        /// </summary>
        /// <param name="year"></param>
        /// <param name="bookingType"></param>
        /// <param name="periods"></param>
        /// <param name="scenario"></param>
        /// <param name="value"></param>
        public void SetNextBookingNumber(int year, ZalneZa.Common.ObjectId bookingType, string periods, string scenario, int value)
        {
            // Stores value for the counter selected by this store's Id and the same four keys that
            // GetNextBookingNumber uses.
            Repository.Data.SetNextBookingNumber(Id, year, bookingType, periods, scenario, value);
        }

        public System.Collections.Generic.List<ZalneZa.Common.ObjectId> GetBookingDataIDs()
        {
            var result = new System.Collections.Generic.List<ZalneZa.Common.ObjectId>();
            // A null result from the data layer gives an empty list rather than null.
            var idList = Repository.Data.SelectDistinctBookingDataIds(Id);
            if (idList != null)
            {
                // Each returned element is converted with the ToObjectId extension.
                result.AddRange(idList.Cast<object>().Select(objId => objId.ToObjectId()));
            }
            return result;
        }

        /// <summary>
        /// Returns the maximum Journal number which exists for the regarded journal for the specified year, period and scenario.
        /// </summary>
        /// <param name="counter"></param>
        /// <param name="excludeSimulationJournals"></param>
        /// <returns>MaxJournalNumber</returns>
        public int GetMaxJournalNumber(ConsolidationJournalNumberCounter counter, bool excludeSimulationJournals)
        {
            // All selection values come from the counter object (journal type, year, period and
            // scenario). The simulation flag is passed through unchanged.
            return Repository.Data.SelectMaxJournalNumber(counter.JournalType, counter.Year, counter.Period, counter.Scenario, excludeSimulationJournals);
        }

        public System.Collections.Generic.List<string> GetBookingCategories()
        {
            var bookingCategories = new System.Collections.Generic.List<string>();
            // The query takes no store id. Null entries are dropped and the rest are converted
            // with ToString, so {"A", null, "B"} becomes ["A", "B"].
            var list = Repository.Data.SelectDistinctBookingCategories();

            if (list != null)
            {
                bookingCategories.AddRange(list.Cast<object>().Where(category => category != null).Select(category => category.ToString()));
            }

            return bookingCategories;
        }

        public System.Collections.Generic.List<ConsolidationJournalNumberCounter> GetJournalCounters()
        {
            var result = new System.Collections.Generic.List<ConsolidationJournalNumberCounter>();
            // Each row is an ArrayList read by position: 0 is the copy type, 1 the number, 2 the
            // year, 3 the scenario and 4 the period. A null list yields an empty result.
            var list = Repository.Data.SelectJournalCounters();

            if (list != null)
            {
                foreach (System.Collections.ArrayList row in list)
                {
                    // Column 0 is converted to an ObjectId. Columns 1 and 4 go through
                    // Convert.ToInt32, so a numeric value or a numeric string such as "7" both
                    // become 7. Columns 2 and 3 are cast directly and must already be strings,
                    // otherwise an InvalidCastException is thrown.
                    var copytype = row[0].ToObjectId();
                    var number = System.Convert.ToInt32(row[1]);
                    var year = (string)row[2];
                    var scenario = (string)row[3];
                    var period = System.Convert.ToInt32(row[4]);
                    // The constructor's argument order (type, number, year, scenario, period)
                    // differs from how the row is read, so keep these in step if columns change.
                    result.Add(new ConsolidationJournalNumberCounter(copytype, number, year, scenario, period));
                }
            }

            return result;
        }

        /// <summary>
        /// Deletes all booking datas and their informations for this instance
        /// </summary>
        /// <returns>true if deletion was successfull otherwise false</returns>
        public bool DeleteAllBookingDatas()
        {
            // Returns the data layer's result directly; any in-memory ApplicationBookingDatas
            // collection is not touched here.
            return Repository.Data.DeleteAllBookingDatas(Id);
        }

        /// <summary>
        /// Deletes all booking numbers for this instance
        /// </summary>
        public void DeleteAllBookingNumbers()
        {
            // Forwards this store's Id; this store's in-memory collections are left unchanged.
            Repository.Data.DeleteAllBookingNumbers(Id);
        }

        /// <summary>
        /// Deletes all log entries for this instance
        /// </summary>
        public void ClearActivityLog()
        {
            // Forwards this store's Id; the ApplicationActivityLogs collection, if already
            // created, is left unchanged.
            Repository.Data.ClearActivityLog(Id);
        }

        /// <remarks />
        public ApplicationBookingData CreateApplicationBookingData()
        {
            // A separate collection is initialised with ObjectId.Empty as the store filter rather
            // than this store's Id. The new booking is created through that collection without
            // loading the store's main booking collection.
            var bookings = Repository.Factory.CreateApplicationBookingDatas(this, true);
            bookings.Init(ApplicationBookingData.ObjectType.Properties.IDApplicationBookingStore, ZalneZa.Common.ObjectId.Empty.ToString());

            // AddWithoutMainCollectionLoading creates the booking without loading this store's
            // full ApplicationBookingDatas collection.
            var booking = bookings.AddWithoutMainCollectionLoading();
            // If this store's booking collection has already been created, the new booking is
            // added to it so that it stays current. If it has not been created, it is left alone;
            // reading the property later builds it through its own Init.
            if (_collApplicationBookingDatas != null)
            {
                ApplicationBookingDatas.Add(booking);
            }
            return booking;
        }

        /// <summary>
        /// Cancels a booking and removes its effects fom relevant analytical and consolidated data as it would have never existed.
        /// Requires exclusive access to the booking store.
        /// </summary>
        /// <param name="applicationBookingDataId">ApplicationBookingData Id.</param>
        public void CancelBooking(ZalneZa.Common.ObjectId applicationBookingDataId)
        {
            // Throws InvalidOperationException when running as a service, before storage or cache
            // is touched.
            if (RepositoryLibraryUserContext.IsService)
            {
                throw new System.InvalidOperationException("This operation cannot run in SOA.");
            }

            // User and UTC time are captured once, so the stored cancellation and the cached
            // object receive identical values.
            var cancelUser = Metadata.UserName;
            var cancelDate = System.DateTime.UtcNow;

            // Storage is changed first, and the cached copy is updated afterwards. If this call
            // throws, the cache is left unchanged.
            Repository.Data.CancelBookingData(applicationBookingDataId, cancelUser, cancelDate);

            // update ApplicationBookingData object which is in the cache
            // if it's not in the cache, no action is taken
            var appBookingData = Repository.Cache.GetObject<ApplicationBookingData>(applicationBookingDataId, true);
            // When the booking is cached, the cancelled flag, cancelling user and cancel date are
            // written straight into its raw data. Its timestamp is then set to the same
            // cancelDate.
            if (appBookingData != null)
            {
                // set the objects value without changing list (because using the properties setter would - presumably incorrectly - 
                // move the object into deleted and new lists...)
                appBookingData.RawData.ChangeValueDirectly(ApplicationBookingData.ObjectType.Properties.Cancelled, true);
                appBookingData.RawData.ChangeValueDirectly(ApplicationBookingData.ObjectType.Properties.CancelUser, cancelUser);
                appBookingData.RawData.ChangeValueDirectly(ApplicationBookingData.ObjectType.Properties.CancelDate, cancelDate);
                appBookingData.RawData.SetTimeStamp(cancelDate, true);
            }
        }
        #endregion /--- As IApplicationBookingStore ---/
		
		
        #region /--- Overrides of InformationObject ---/
        /// <summary>
        /// Initializes a new instance of the booking store.
        /// </summary>
        protected internal ApplicationBookingStore()
            : base()
        { }

		/// <summary>
		/// Gets a value representing this data object type.
		/// </summary>
		/// <returns>this data object type</returns>
        public override ZalneZa.Repository.Common.Metadata.ObjectDescriptor GetObjectType()
        {
            // Returns the shared static descriptor, so every instance reports the same object
            // type.
            return ObjectType;
        }

        internal override void ExecuteOnInserted()
        {
            // The initializer runs on this store before the base insert handling, so the base sees
            // an initialised object.
            var initializer = new ZalneZa.Repository.Metadata.Objects.Initializer.ApplicationBookingStoreInitializer(this);
            initializer.Initialize();

            base.ExecuteOnInserted();
        }

		internal override int InitialCapacity
		{
			get { return 5; }
		}
        
		/// <summary>
		/// Indicates wether this object should ensure that its name is unique. If so, the name may be modified during a commit.
		/// </summary>
		protected override bool MakeNameUnique
		{
			get { return true; }
		}
		#endregion /--- Overrides of InformationObject ---/
		
		
        #region /--- Overrides of DataObjectBase ---/
        internal override void Cleanup()
        {
            // Drops all twelve collection references so the next property read rebuilds and
            // reloads each one. RawData.Invalidate then marks the object's own values as stale.
            _collApplicationBookingStoreUserSettings = null;
            _collApplicationReports = null;
            _collApplicationParticipations = null;
            _collApplicationActivityLogs = null;
            _collProjectConsolidations = null;
            _collApplicationBookingStoreAliass = null;
            _collApplicationBookingLocks = null;
            _collApplicationBookingDatas = null;
            _collApplicationBookingStoreRoles = null;
            _collApplicationBookingStorePreferredRoles = null;
            _collApplicationBookingStoreUserPermissions = null;
            _collApplicationAttachments = null;

            RawData.Invalidate();
        }
		
        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
            // Passes the same three arguments to each collection that already exists. Collections
            // not yet created are skipped because they will load fresh data when first read.
            if (_collApplicationBookingStoreUserSettings != null)
            {
                _collApplicationBookingStoreUserSettings.Invalidate(recursive, keepPrivateData, invalidationType);
            }
            if (_collApplicationReports != null)
            {
                _collApplicationReports.Invalidate(recursive, keepPrivateData, invalidationType);
            }
            if (_collApplicationParticipations != null)
            {
                _collApplicationParticipations.Invalidate(recursive, keepPrivateData, invalidationType);
            }
            if (_collApplicationActivityLogs != null)
            {
                _collApplicationActivityLogs.Invalidate(recursive, keepPrivateData, invalidationType);
            }
            if (_collProjectConsolidations != null)
            {
                _collProjectConsolidations.Invalidate(recursive, keepPrivateData, invalidationType);
            }
            if (_collApplicationBookingStoreAliass != null)
            {
                _collApplicationBookingStoreAliass.Invalidate(recursive, keepPrivateData, invalidationType);
            }
            if (_collApplicationBookingLocks != null)
            {
                _collApplicationBookingLocks.Invalidate(recursive, keepPrivateData, invalidationType);
            }
            if (_collApplicationBookingDatas != null)
            {
                _collApplicationBookingDatas.Invalidate(recursive, keepPrivateData, invalidationType);
            }
            if (_collApplicationBookingStoreRoles != null)
            {
                _collApplicationBookingStoreRoles.Invalidate(recursive, keepPrivateData, invalidationType);
            }
            if (_collApplicationBookingStorePreferredRoles != null)
            {
                _collApplicationBookingStorePreferredRoles.Invalidate(recursive, keepPrivateData, invalidationType);
            }
            if (_collApplicationBookingStoreUserPermissions != null)
            {
                _collApplicationBookingStoreUserPermissions.Invalidate(recursive, keepPrivateData, invalidationType);
            }
            if (_collApplicationAttachments != null)
            {
                _collApplicationAttachments.Invalidate(recursive, keepPrivateData, invalidationType);
            }
		}
		
		protected override void FreeChildUnchangedLazyProperties()
        {
            // Unloads lazy properties, with recursive set to true, in each existing collection.
            // Collections never created are skipped, so no load is triggered.
            if (_collApplicationBookingStoreUserSettings != null)
            {
                _collApplicationBookingStoreUserSettings.UnloadLazyProperties(recursive: true);
            }
            if (_collApplicationReports != null)
            {
                _collApplicationReports.UnloadLazyProperties(recursive: true);
            }
            if (_collApplicationParticipations != null)
            {
                _collApplicationParticipations.UnloadLazyProperties(recursive: true);
            }
            if (_collApplicationActivityLogs != null)
            {
                _collApplicationActivityLogs.UnloadLazyProperties(recursive: true);
            }
            if (_collProjectConsolidations != null)
            {
                _collProjectConsolidations.UnloadLazyProperties(recursive: true);
            }
            if (_collApplicationBookingStoreAliass != null)
            {
                _collApplicationBookingStoreAliass.UnloadLazyProperties(recursive: true);
            }
            if (_collApplicationBookingLocks != null)
            {
                _collApplicationBookingLocks.UnloadLazyProperties(recursive: true);
            }
            if (_collApplicationBookingDatas != null)
            {
                _collApplicationBookingDatas.UnloadLazyProperties(recursive: true);
            }
            if (_collApplicationBookingStoreRoles != null)
            {
                _collApplicationBookingStoreRoles.UnloadLazyProperties(recursive: true);
            }
            if (_collApplicationBookingStorePreferredRoles != null)
            {
                _collApplicationBookingStorePreferredRoles.UnloadLazyProperties(recursive: true);
            }
            if (_collApplicationBookingStoreUserPermissions != null)
            {
                _collApplicationBookingStoreUserPermissions.UnloadLazyProperties(recursive: true);
            }
            if (_collApplicationAttachments != null)
            {
                _collApplicationAttachments.UnloadLazyProperties(recursive: true);
            }
        }
        
		internal override void OnChildObjectAdded(ZalneZa.Repository.Contracts.DataContracts.Notifications.ObjectInsertedNotification notification)
		{
			// Unwraps the child's type and hands the notification to the first existing collection
			// of that type, then returns. If that collection has not been created, the
			// notification is dropped; a later read of the property loads the child from storage.
			var childObjType = notification.ObjectTypePacket.Unwrap();

			if(_collApplicationBookingStoreUserSettings != null && childObjType.Equals(ObjectDescriptors.ApplicationBookingStoreUserSetting))
			{
				_collApplicationBookingStoreUserSettings.OnObjectAdded(notification);
				return;
			}
			if(_collApplicationReports != null && childObjType.Equals(ObjectDescriptors.ApplicationReport))
			{
				_collApplicationReports.OnObjectAdded(notification);
				return;
			}
			if(_collApplicationParticipations != null && childObjType.Equals(ObjectDescriptors.ApplicationParticipation))
			{
				_collApplicationParticipations.OnObjectAdded(notification);
				return;
			}
			if(_collApplicationActivityLogs != null && childObjType.Equals(ObjectDescriptors.ApplicationActivityLog))
			{
				_collApplicationActivityLogs.OnObjectAdded(notification);
				return;
			}
			if(_collProjectConsolidations != null && childObjType.Equals(ObjectDescriptors.ProjectConsolidation))
			{
				_collProjectConsolidations.OnObjectAdded(notification);
				return;
			}
			if(_collApplicationBookingStoreAliass != null && childObjType.Equals(ObjectDescriptors.ApplicationBookingStoreAlias))
			{
				_collApplicationBookingStoreAliass.OnObjectAdded(notification);
				return;
			}
			if(_collApplicationBookingLocks != null && childObjType.Equals(ObjectDescriptors.ApplicationBookingLock))
			{
				_collApplicationBookingLocks.OnObjectAdded(notification);
				return;
			}
			if(_collApplicationBookingDatas != null && childObjType.Equals(ObjectDescriptors.ApplicationBookingData))
			{
				_collApplicationBookingDatas.OnObjectAdded(notification);
				return;
			}
			if(_collApplicationBookingStoreRoles != null && childObjType.Equals(ObjectDescriptors.ApplicationBookingStoreRole))
			{
				_collApplicationBookingStoreRoles.OnObjectAdded(notification);
				return;
			}
			if(_collApplicationBookingStorePreferredRoles != null && childObjType.Equals(ObjectDescriptors.ApplicationBookingStorePreferredRole))
			{
				_collApplicationBookingStorePreferredRoles.OnObjectAdded(notification);
				return;
			}
			if(_collApplicationBookingStoreUserPermissions != null && childObjType.Equals(ObjectDescriptors.ApplicationBookingStoreUserPermission))
			{
				_collApplicationBookingStoreUserPermissions.OnObjectAdded(notification);
				return;
			}
			if(_collApplicationAttachments != null && childObjType.Equals(ObjectDescriptors.ApplicationAttachment))
			{
				_collApplicationAttachments.OnObjectAdded(notification);
				return;
			}
		}
		
        internal override void OnChildObjectsInBulkAdded(ZalneZa.Repository.Common.Metadata.ObjectDescriptor childObjectType)
		{
			// For a bulk insert, the matching existing collection is invalidated, without
			// recursion and keeping private data, instead of adding items one by one. Its contents
			// are reread on next use. Types without a created collection are ignored.
			if(_collApplicationBookingStoreUserSettings != null && childObjectType.Equals(ObjectDescriptors.ApplicationBookingStoreUserSetting))
			{
				_collApplicationBookingStoreUserSettings.Invalidate(recursive: false, keepPrivateData: true, invalidationType: InvalidationType.Normal);
				return;
			}

			if(_collApplicationReports != null && childObjectType.Equals(ObjectDescriptors.ApplicationReport))
			{
				_collApplicationReports.Invalidate(recursive: false, keepPrivateData: true, invalidationType: InvalidationType.Normal);
				return;
			}

			if(_collApplicationParticipations != null && childObjectType.Equals(ObjectDescriptors.ApplicationParticipation))
			{
				_collApplicationParticipations.Invalidate(recursive: false, keepPrivateData: true, invalidationType: InvalidationType.Normal);
				return;
			}

			if(_collApplicationActivityLogs != null && childObjectType.Equals(ObjectDescriptors.ApplicationActivityLog))
			{
				_collApplicationActivityLogs.Invalidate(recursive: false, keepPrivateData: true, invalidationType: InvalidationType.Normal);
				return;
			}

			if(_collProjectConsolidations != null && childObjectType.Equals(ObjectDescriptors.ProjectConsolidation))
			{
				_collProjectConsolidations.Invalidate(recursive: false, keepPrivateData: true, invalidationType: InvalidationType.Normal);
				return;
			}

			if(_collApplicationBookingStoreAliass != null && childObjectType.Equals(ObjectDescriptors.ApplicationBookingStoreAlias))
			{
				_collApplicationBookingStoreAliass.Invalidate(recursive: false, keepPrivateData: true, invalidationType: InvalidationType.Normal);
				return;
			}

			if(_collApplicationBookingLocks != null && childObjectType.Equals(ObjectDescriptors.ApplicationBookingLock))
			{
				_collApplicationBookingLocks.Invalidate(recursive: false, keepPrivateData: true, invalidationType: InvalidationType.Normal);
				return;
			}

			if(_collApplicationBookingDatas != null && childObjectType.Equals(ObjectDescriptors.ApplicationBookingData))
			{
				_collApplicationBookingDatas.Invalidate(recursive: false, keepPrivateData: true, invalidationType: InvalidationType.Normal);
				return;
			}

			if(_collApplicationBookingStoreRoles != null && childObjectType.Equals(ObjectDescriptors.ApplicationBookingStoreRole))
			{
				_collApplicationBookingStoreRoles.Invalidate(recursive: false, keepPrivateData: true, invalidationType: InvalidationType.Normal);
				return;
			}

			if(_collApplicationBookingStorePreferredRoles != null && childObjectType.Equals(ObjectDescriptors.ApplicationBookingStorePreferredRole))
			{
				_collApplicationBookingStorePreferredRoles.Invalidate(recursive: false, keepPrivateData: true, invalidationType: InvalidationType.Normal);
				return;
			}

			if(_collApplicationBookingStoreUserPermissions != null && childObjectType.Equals(ObjectDescriptors.ApplicationBookingStoreUserPermission))
			{
				_collApplicationBookingStoreUserPermissions.Invalidate(recursive: false, keepPrivateData: true, invalidationType: InvalidationType.Normal);
				return;
			}

			if(_collApplicationAttachments != null && childObjectType.Equals(ObjectDescriptors.ApplicationAttachment))
			{
				_collApplicationAttachments.Invalidate(recursive: false, keepPrivateData: true, invalidationType: InvalidationType.Normal);
				return;
			}

			
		}
		
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
			// The field is tested before the property because of short-circuit evaluation. With
			// initializeCollection false and no created collection, the method returns false
			// without loading anything. With it true, the property getter creates and loads the
			// collection before Add. Unknown types return false.
			var objType = dataObject.GetObjectType();

			if(objType.Equals(ObjectDescriptors.ApplicationBookingStoreUserSetting))
			{
				return (_collApplicationBookingStoreUserSettings != null || initializeCollection) && ApplicationBookingStoreUserSettings.Add((ApplicationBookingStoreUserSetting)dataObject);
			}
			if(objType.Equals(ObjectDescriptors.ApplicationReport))
			{
				return (_collApplicationReports != null || initializeCollection) && ApplicationReports.Add((ApplicationReport)dataObject);
			}
			if(objType.Equals(ObjectDescriptors.ApplicationParticipation))
			{
				return (_collApplicationParticipations != null || initializeCollection) && ApplicationParticipations.Add((ApplicationParticipation)dataObject);
			}
			if(objType.Equals(ObjectDescriptors.ApplicationActivityLog))
			{
				return (_collApplicationActivityLogs != null || initializeCollection) && ApplicationActivityLogs.Add((ApplicationActivityLog)dataObject);
			}
			if(objType.Equals(ObjectDescriptors.ProjectConsolidation))
			{
				return (_collProjectConsolidations != null || initializeCollection) && ProjectConsolidations.Add((ProjectConsolidation)dataObject);
			}
			if(objType.Equals(ObjectDescriptors.ApplicationBookingStoreAlias))
			{
				return (_collApplicationBookingStoreAliass != null || initializeCollection) && ApplicationBookingStoreAliass.Add((ApplicationBookingStoreAlias)dataObject);
			}
			if(objType.Equals(ObjectDescriptors.ApplicationBookingLock))
			{
				return (_collApplicationBookingLocks != null || initializeCollection) && ApplicationBookingLocks.Add((ApplicationBookingLock)dataObject);
			}
			if(objType.Equals(ObjectDescriptors.ApplicationBookingData))
			{
				return (_collApplicationBookingDatas != null || initializeCollection) && ApplicationBookingDatas.Add((ApplicationBookingData)dataObject);
			}
			if(objType.Equals(ObjectDescriptors.ApplicationBookingStoreRole))
			{
				return (_collApplicationBookingStoreRoles != null || initializeCollection) && ApplicationBookingStoreRoles.Add((ApplicationBookingStoreRole)dataObject);
			}
			if(objType.Equals(ObjectDescriptors.ApplicationBookingStorePreferredRole))
			{
				return (_collApplicationBookingStorePreferredRoles != null || initializeCollection) && ApplicationBookingStorePreferredRoles.Add((ApplicationBookingStorePreferredRole)dataObject);
			}
			if(objType.Equals(ObjectDescriptors.ApplicationBookingStoreUserPermission))
			{
				return (_collApplicationBookingStoreUserPermissions != null || initializeCollection) && ApplicationBookingStoreUserPermissions.Add((ApplicationBookingStoreUserPermission)dataObject);
			}
			if(objType.Equals(ObjectDescriptors.ApplicationAttachment))
			{
				return (_collApplicationAttachments != null || initializeCollection) && ApplicationAttachments.Add((ApplicationAttachment)dataObject);
			}
			return false;
		}
		
        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
        {
            // An invalid object returns true without saving itself or any children.
            if (IsValid)
            {
                // Own data is saved only when the object is checked out or new. A failed
                // UpdateData returns false before any child collection is processed.
                if (IsCheckedout || IsNew)
                {
                    if (!UpdateData(throwException, immediateCheckin))
                    {
                        return false;
                    }
                }
                // Children are saved in the fixed order below. The first collection that reports
                // failure stops the sequence with false, and the later collections are not
                // updated.
                if (recursive && _collApplicationBookingStoreUserSettings != null && !_collApplicationBookingStoreUserSettings.UpdateChilds(recursive, throwException, immediateCheckin))
				{
					return false;
				}
                if (recursive && _collApplicationReports != null && !_collApplicationReports.UpdateChilds(recursive, throwException, immediateCheckin))
				{
					return false;
				}
                if (recursive && _collApplicationParticipations != null && !_collApplicationParticipations.UpdateChilds(recursive, throwException, immediateCheckin))
				{
					return false;
				}
                if (recursive && _collApplicationActivityLogs != null && !_collApplicationActivityLogs.UpdateChilds(recursive, throwException, immediateCheckin))
				{
					return false;
				}
                if (recursive && _collProjectConsolidations != null && !_collProjectConsolidations.UpdateChilds(recursive, throwException, immediateCheckin))
				{
					return false;
				}
                if (recursive && _collApplicationBookingStoreAliass != null && !_collApplicationBookingStoreAliass.UpdateChilds(recursive, throwException, immediateCheckin))
				{
					return false;
				}
                if (recursive && _collApplicationBookingLocks != null && !_collApplicationBookingLocks.UpdateChilds(recursive, throwException, immediateCheckin))
				{
					return false;
				}
                if (recursive && _collApplicationBookingDatas != null && !_collApplicationBookingDatas.UpdateChilds(recursive, throwException, immediateCheckin))
				{
					return false;
				}
                // Unlike the other collections, the roles collection is updated whenever it
                // exists, even when recursive is false. The recursive flag is still passed on to
                // its children.
                if (/*** SingleComposition ***/ _collApplicationBookingStoreRoles != null && !_collApplicationBookingStoreRoles.UpdateChilds(recursive, throwException, immediateCheckin))
				{
					return false;
				}
                if (recursive && _collApplicationBookingStorePreferredRoles != null && !_collApplicationBookingStorePreferredRoles.UpdateChilds(recursive, throwException, immediateCheckin))
				{
					return false;
				}
                if (recursive && _collApplicationBookingStoreUserPermissions != null && !_collApplicationBookingStoreUserPermissions.UpdateChilds(recursive, throwException, immediateCheckin))
				{
					return false;
				}
                if (recursive && _collApplicationAttachments != null && !_collApplicationAttachments.UpdateChilds(recursive, throwException, immediateCheckin))
				{
					return false;
				}
            }

            // Reached when the object is invalid, or when its own save and every attempted child
            // save succeeded.
            return true;
        }
		#endregion /--- Overrides of DataObjectBase ---/
		
		
        #region /--- Overrides of RepositoryChildObject ---/
        /// <summary>
        /// A null parent counts as a match. Otherwise the parent must be the project whose id is
        /// stored in IDProject, read through RawData for the given user.
        /// </summary>
        internal override bool IsMyParent(ZalneZa.Repository.Contracts.DataContracts.UserDescriptor user, DataObjectBase parentObject)
        {
            // handle lack of parent in properly
            if (parentObject == null)
            {
                return true;
            }

            // important! safe to call during Commit (UpdateCache)
            if (parentObject.Id == RawData.GetValue<ZalneZa.Common.ObjectId>(user, ObjectType.Properties.IDProject))
            {
                return true;
            }

            return false;
        }

        internal override void OnObjectParentChanged(ZalneZa.Repository.Contracts.DataContracts.UserDescriptor user)
        {
            // Reads IDProject for the given user and passes it to the base handling of a parent
            // change.
            ApplyParentChanges(RawData.GetValue<ZalneZa.Common.ObjectId>(user, ObjectType.Properties.IDProject));
        }
        #endregion /--- Overrides of RepositoryChildObject ---/

		
		#region /--- GROUPS ---/
		internal override void LoadDataFromBulk(System.Collections.Generic.Dictionary<ZalneZa.Repository.Common.Metadata.ObjectDescriptor, BulkLoadData> bulkData)
		{
			// Unlike the other overrides, this one goes through the collection properties. A
			// collection whose type has a key in bulkData is created and initialised if needed,
			// and then filled from the whole dictionary.
			if (bulkData.ContainsKey(ApplicationBookingStoreUserSetting.ObjectType))
			{
				ApplicationBookingStoreUserSettings.LoadDataFromBulk(bulkData);
			}
			if (bulkData.ContainsKey(ApplicationReport.ObjectType))
			{
				ApplicationReports.LoadDataFromBulk(bulkData);
			}
			if (bulkData.ContainsKey(ApplicationParticipation.ObjectType))
			{
				ApplicationParticipations.LoadDataFromBulk(bulkData);
			}
			if (bulkData.ContainsKey(ApplicationActivityLog.ObjectType))
			{
				ApplicationActivityLogs.LoadDataFromBulk(bulkData);
			}
			if (bulkData.ContainsKey(ProjectConsolidation.ObjectType))
			{
				ProjectConsolidations.LoadDataFromBulk(bulkData);
			}
			if (bulkData.ContainsKey(ApplicationBookingStoreAlias.ObjectType))
			{
				ApplicationBookingStoreAliass.LoadDataFromBulk(bulkData);
			}
			if (bulkData.ContainsKey(ApplicationBookingLock.ObjectType))
			{
				ApplicationBookingLocks.LoadDataFromBulk(bulkData);
			}
			if (bulkData.ContainsKey(ApplicationBookingData.ObjectType))
			{
				ApplicationBookingDatas.LoadDataFromBulk(bulkData);
			}
			if (bulkData.ContainsKey(ApplicationBookingStoreRole.ObjectType))
			{
				ApplicationBookingStoreRoles.LoadDataFromBulk(bulkData);
			}
			if (bulkData.ContainsKey(ApplicationBookingStorePreferredRole.ObjectType))
			{
				ApplicationBookingStorePreferredRoles.LoadDataFromBulk(bulkData);
			}
			if (bulkData.ContainsKey(ApplicationBookingStoreUserPermission.ObjectType))
			{
				ApplicationBookingStoreUserPermissions.LoadDataFromBulk(bulkData);
			}
			if (bulkData.ContainsKey(ApplicationAttachment.ObjectType))
			{
				ApplicationAttachments.LoadDataFromBulk(bulkData);
			}
		}
		#endregion /--- GROUPS ---/
		
		
        #region /--- Own members ---/
        public ApplicationBookingStoreHistories History
        {
            get
            {
                // Builds a new history collection on every read; nothing is cached in a field.
                return Repository.Factory.CreateApplicationBookingStoreHistories(Repository, this);
            }
        }
        
        /// <summary>
        /// Gets or sets the Name.
        /// </summary>
        public System.String Name
        {
            get
            {
                return GetValue<System.String>(ObjectType.Properties.Name);
            }
            set
            {
                // Validation runs before the value is stored, for both Name and Description.
                ValidatePropertyValue(ObjectType.Properties.Name, value, "Name");
                SetValue(ObjectType.Properties.Name, value);
            }
        }
        
        /// <summary>
        /// Gets or sets the Description.
        /// </summary>
        public System.String Description
        {
            get
            {
                return GetValue<System.String>(ObjectType.Properties.Description);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.Description, value, "Description");
                SetValue(ObjectType.Properties.Description, value);
            }
        }
        
        /// <summary>
        /// Gets or sets the IDProject.
        /// </summary>
        public ZalneZa.Common.ObjectId IDProject
        {
            get
            {
                return GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDProject);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.IDProject, value, "IDProject");
                SetValue(ObjectType.Properties.IDProject, value);
                // After the new project id is stored, the parent-change handling runs with the
                // current user, so ApplyParentChanges reads the updated value.
                OnObjectParentChanged(CurrentUser);
            }
        }
        
        /// <summary>
        /// Gets the value for the Project related object.
        /// </summary>
        public Project Project
        {
            // Resolves the project from the stored IDProject on each read through
            // Projects.GetOrSelect.
            get { return Projects.GetOrSelect(Repository, GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDProject), true); }
        }
        
        /// <summary>
        /// Gets or sets the internal ProjectSharedString id.
        /// </summary>
        public ZalneZa.Common.ObjectId ProjectSharedStringID
        {
            get
            {
                return GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDProjectSharedString);
            }
            // Internal setter that stores the id without the validation the public setters apply.
            internal set
            {
                SetValue(ObjectType.Properties.IDProjectSharedString, value);
            }
        }
        
        /// <summary>
        /// Gets or sets the ProjectSharedString.
        /// </summary>
        public ProjectSharedString ProjectSharedString
        {
            get { return ProjectSharedStrings.GetOrSelect(Repository, GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDProjectSharedString), true); }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDProjectSharedString, value, "ProjectSharedString");
                // Validation is done against the object. A null object stores a null id, which
                // clears the link.
                var id = value != null ? value.Id : null;
                SetValue(ObjectType.Properties.IDProjectSharedString, id);
            }
        }
        #endregion /--- Own members ---/
		
        
		#region /--- COLLECTIONS ---/
        /// <summary>
        /// Null until the property below is first read, and reset to null by Cleanup.
        /// </summary>
        ApplicationBookingStoreUserSettings _collApplicationBookingStoreUserSettings;
        /// <summary>
        /// Gets the related ApplicationBookingStoreUserSettings collection.
        /// </summary>
        public ApplicationBookingStoreUserSettings ApplicationBookingStoreUserSettings
        {
            get
            {
                // EnsureInitialized builds the collection with this lambda. When Id is null the
                // lambda returns null. The collection inherits IsPartiallyLoaded and is filtered
                // on IDProjectOrModel equal to this store's id as an upper-case string.
                return EnsureInitialized(ref _collApplicationBookingStoreUserSettings, () =>
                {
                    ApplicationBookingStoreUserSettings result = null;
                    if (Id != null)
                    {
                        result = Repository.Factory.CreateApplicationBookingStoreUserSettings(this, false);
                        result.IsPartiallyLoaded = IsPartiallyLoaded;
				        result.Init(ApplicationBookingStoreUserSetting.ObjectType.Properties.IDProjectOrModel, Id.ToString().ToUpper());
                    }
                    return result;
                });
            }
        }
        ApplicationReports _collApplicationReports;
        /// <summary>
        /// Gets the related ApplicationReports collection.
        /// </summary>
        public ApplicationReports ApplicationReports
        {
            get
            {
                // Same lazy pattern, filtered on the report's IDApplicationBookingStore.
                return EnsureInitialized(ref _collApplicationReports, () =>
                {
                    ApplicationReports result = null;
                    if (Id != null)
                    {
                        result = Repository.Factory.CreateApplicationReports(this, false);
                        result.IsPartiallyLoaded = IsPartiallyLoaded;
				        result.Init(ApplicationReport.ObjectType.Properties.IDApplicationBookingStore, Id.ToString().ToUpper());
                    }
                    return result;
                });
            }
        }
        ApplicationParticipations _collApplicationParticipations;
        /// <summary>
        /// Gets the related ApplicationParticipations collection.
        /// </summary>
        public ApplicationParticipations ApplicationParticipations
        {
            get
            {
                // Same lazy pattern, but participations use the IDBookingStore property as their
                // filter key.
                return EnsureInitialized(ref _collApplicationParticipations, () =>
                {
                    ApplicationParticipations result = null;
                    if (Id != null)
                    {
                        result = Repository.Factory.CreateApplicationParticipations(this, false);
                        result.IsPartiallyLoaded = IsPartiallyLoaded;
				        result.Init(ApplicationParticipation.ObjectType.Properties.IDBookingStore, Id.ToString().ToUpper());
                    }
                    return result;
                });
            }
        }
        ApplicationActivityLogs _collApplicationActivityLogs;
        /// <summary>
        /// Gets the related ApplicationActivityLogs collection.
        /// </summary>
        public ApplicationActivityLogs ApplicationActivityLogs
        {
            get
            {
                // Same lazy pattern, filtered on the activity log's IDApplicationBookingStore.
                return EnsureInitialized(ref _collApplicationActivityLogs, () =>
                {
                    ApplicationActivityLogs result = null;
                    if (Id != null)
                    {
                        result = Repository.Factory.CreateApplicationActivityLogs(this, false);
                        result.IsPartiallyLoaded = IsPartiallyLoaded;
				        result.Init(ApplicationActivityLog.ObjectType.Properties.IDApplicationBookingStore, Id.ToString().ToUpper());
                    }
                    return result;
                });
            }
        }
        ProjectConsolidations _collProjectConsolidations;
        /// <summary>
        /// Gets the related ProjectConsolidations collection.
        /// </summary>
        public ProjectConsolidations ProjectConsolidations
        {
            get
            {
                // Same lazy pattern, filtered on the consolidation's IDApplicationBookingStore.
                return EnsureInitialized(ref _collProjectConsolidations, () =>
                {
                    ProjectConsolidations result = null;
                    if (Id != null)
                    {
                        result = Repository.Factory.CreateProjectConsolidations(this, false);
                        result.IsPartiallyLoaded = IsPartiallyLoaded;
				        result.Init(ProjectConsolidation.ObjectType.Properties.IDApplicationBookingStore, Id.ToString().ToUpper());
                    }
                    return result;
                });
            }
        }
        ApplicationBookingStoreAliass _collApplicationBookingStoreAliass;
        /// <summary>
        /// Gets the related ApplicationBookingStoreAliass collection.
        /// </summary>
        public ApplicationBookingStoreAliass ApplicationBookingStoreAliass
        {
            get
            {
                // Same lazy pattern, filtered on the alias's IDApplicationBookingStore.
                return EnsureInitialized(ref _collApplicationBookingStoreAliass, () =>
                {
                    ApplicationBookingStoreAliass result = null;
                    if (Id != null)
                    {
                        result = Repository.Factory.CreateApplicationBookingStoreAliass(this, false);
                        result.IsPartiallyLoaded = IsPartiallyLoaded;
				        result.Init(ApplicationBookingStoreAlias.ObjectType.Properties.IDApplicationBookingStore, Id.ToString().ToUpper());
                    }
                    return result;
                });
            }
        }
        ApplicationBookingLocks _collApplicationBookingLocks;
        /// <summary>
        /// Gets the related ApplicationBookingLocks collection.
        /// </summary>
        public ApplicationBookingLocks ApplicationBookingLocks
        {
            get
            {
                // Same lazy pattern, filtered on the lock's IDApplicationBookingStore.
                return EnsureInitialized(ref _collApplicationBookingLocks, () =>
                {
                    ApplicationBookingLocks result = null;
                    if (Id != null)
                    {
                        result = Repository.Factory.CreateApplicationBookingLocks(this, false);
                        result.IsPartiallyLoaded = IsPartiallyLoaded;
				        result.Init(ApplicationBookingLock.ObjectType.Properties.IDApplicationBookingStore, Id.ToString().ToUpper());
                    }
                    return result;
                });
            }
        }
        ApplicationBookingDatas _collApplicationBookingDatas;
        /// <summary>
        /// Gets the related ApplicationBookingDatas collection.
        /// </summary>
        public ApplicationBookingDatas ApplicationBookingDatas
        {
            get
            {
                // Same lazy pattern, filtered on IDApplicationBookingStore.
                // CreateApplicationBookingData adds new bookings here once this field exists.
                return EnsureInitialized(ref _collApplicationBookingDatas, () =>
                {
                    ApplicationBookingDatas result = null;
                    if (Id != null)
                    {
                        result = Repository.Factory.CreateApplicationBookingDatas(this, false);
                        result.IsPartiallyLoaded = IsPartiallyLoaded;
				        result.Init(ApplicationBookingData.ObjectType.Properties.IDApplicationBookingStore, Id.ToString().ToUpper());
                    }
                    return result;
                });
            }
        }
        ApplicationBookingStoreRoles _collApplicationBookingStoreRoles;
        /// <summary>
        /// Gets the related ApplicationBookingStoreRoles collection.
        /// </summary>
        public ApplicationBookingStoreRoles ApplicationBookingStoreRoles
        {
            get
            {
                // Same lazy pattern, filtered on IDProjectOrModel. PerformUpdate saves this
                // collection even in non-recursive updates.
                return EnsureInitialized(ref _collApplicationBookingStoreRoles, () =>
                {
                    ApplicationBookingStoreRoles result = null;
                    if (Id != null)
                    {
                        result = Repository.Factory.CreateApplicationBookingStoreRoles(this, false);
                        result.IsPartiallyLoaded = IsPartiallyLoaded;
				        result.Init(ApplicationBookingStoreRole.ObjectType.Properties.IDProjectOrModel, Id.ToString().ToUpper());
                    }
                    return result;
                });
            }
        }
        ApplicationBookingStorePreferredRoles _collApplicationBookingStorePreferredRoles;
        /// <summary>
        /// Gets the related ApplicationBookingStorePreferredRoles collection.
        /// </summary>
        public ApplicationBookingStorePreferredRoles ApplicationBookingStorePreferredRoles
        {
            get
            {
                // Same lazy pattern, filtered on the preferred role's IDProjectOrModel.
                return EnsureInitialized(ref _collApplicationBookingStorePreferredRoles, () =>
                {
                    ApplicationBookingStorePreferredRoles result = null;
                    if (Id != null)
                    {
                        result = Repository.Factory.CreateApplicationBookingStorePreferredRoles(this, false);
                        result.IsPartiallyLoaded = IsPartiallyLoaded;
				        result.Init(ApplicationBookingStorePreferredRole.ObjectType.Properties.IDProjectOrModel, Id.ToString().ToUpper());
                    }
                    return result;
                });
            }
        }
        ApplicationBookingStoreUserPermissions _collApplicationBookingStoreUserPermissions;
        /// <summary>
        /// Gets the related ApplicationBookingStoreUserPermissions collection.
        /// </summary>
        public ApplicationBookingStoreUserPermissions ApplicationBookingStoreUserPermissions
        {
            get
            {
                // Same lazy pattern, filtered on IDProjectOrModel. GetUserPermissions builds a
                // separate, read-only collection instead of using this one.
                return EnsureInitialized(ref _collApplicationBookingStoreUserPermissions, () =>
                {
                    ApplicationBookingStoreUserPermissions result = null;
                    if (Id != null)
                    {
                        result = Repository.Factory.CreateApplicationBookingStoreUserPermissions(this, false);
                        result.IsPartiallyLoaded = IsPartiallyLoaded;
				        result.Init(ApplicationBookingStoreUserPermission.ObjectType.Properties.IDProjectOrModel, Id.ToString().ToUpper());
                    }
                    return result;
                });
            }
        }
        ApplicationAttachments _collApplicationAttachments;
        /// <summary>
        /// Gets the related ApplicationAttachments collection.
        /// </summary>
        public ApplicationAttachments ApplicationAttachments
        {
            get
            {
                // Same lazy pattern, filtered on the attachment's IDApplicationBookingStore.
                return EnsureInitialized(ref _collApplicationAttachments, () =>
                {
                    ApplicationAttachments result = null;
                    if (Id != null)
                    {
                        result = Repository.Factory.CreateApplicationAttachments(this, false);
                        result.IsPartiallyLoaded = IsPartiallyLoaded;
				        result.Init(ApplicationAttachment.ObjectType.Properties.IDApplicationBookingStore, Id.ToString().ToUpper());
                    }
                    return result;
                });
            }
        }
		#endregion /--- COLLECTIONS ---/
		
		
        #region /--- Default values ---/
		/// <summary>
		/// Set data array's default values.		
		/// </summary>
		/// <param name="data">empty array</param>
        internal override void InitializeDefaultValues(System.Collections.ArrayList data)
        {
            // Only Name gets a default, the empty string. The other slots keep whatever the array
            // already holds.
            data[ObjectType.Properties.Name.Index] = string.Empty;
        }
        #endregion /--- Default values ---/

        /// <summary>
        /// Per-session cache of effective settings. GetObject and GetObjects fetch one or all
        /// effective settings for the store, CreateObject turns stored data into a wrapper,
        /// CreateNullObject stands for a setting without an override, and GetAvailableObjects lists
        /// the ids that can be looked up. The single shared Instance serves every store.
        /// </summary>
        private class ApplicationBookingStoreSettingFactory : UserObjectsFactory<ApplicationBookingStoreSetting, DataObjectBase, ApplicationBookingStore>                                      
        {
            public static readonly ApplicationBookingStoreSettingFactory Instance = new ApplicationBookingStoreSettingFactory();

            protected override Contracts.DataContracts.TypedObjectData GetObject(ApplicationBookingStore parent, ZalneZa.Common.ObjectId objectId)
            {
                // Asks the data layer for the effective setting of this store for one setting id.
                return parent.Repository.Data.GetEffectiveModelSetting(parent.Id, objectId);
            }

            protected override System.Collections.Generic.List<Contracts.DataContracts.TypedObjectData> GetObjects(ApplicationBookingStore parent)
            {
                // Asks the data layer for all effective settings of this store in one call.
                return parent.Repository.Data.GetEffectiveModelSettings(parent.Id);
            }

            protected override ApplicationBookingStoreSetting CreateObject(ApplicationBookingStore parent, ZalneZa.Common.ObjectId userObjectId, Contracts.DataContracts.TypedObjectData data)
            {
                // The stored type decides the wrapper. For a user or role setting, the setting id
                // is read from the raw data array at that type's IDSetting index. The object is
                // then filled from the same data without pre-reading related data. Any other type
                // gives null.
                var objType = data.ObjectTypePacket.Unwrap();

                if (objType == ObjectDescriptors.ApplicationBookingStoreUserSetting)
                {
                    var settingId = (ZalneZa.Common.ObjectId)data.Data[ApplicationBookingStoreUserSetting.ObjectType.Properties.IDSetting.Index];
                    var setting = parent.Repository.Factory.CreateApplicationBookingStoreUserSetting(userObjectId).TryInitObjectData(data.Data, ZalneZa.Repository.Common.Metadata.Selection.DataLoadingType.NoPreReadingOfNeededData);
                    return new ApplicationBookingStoreSetting(settingId, setting);
                }
                if (objType == ObjectDescriptors.ApplicationBookingStoreRoleSetting)
                {
                    var settingId = (ZalneZa.Common.ObjectId)data.Data[ApplicationBookingStoreRoleSetting.ObjectType.Properties.IDSetting.Index];
                   	var setting = parent.Repository.Factory.CreateApplicationBookingStoreRoleSetting(userObjectId).TryInitObjectData(data.Data, ZalneZa.Repository.Common.Metadata.Selection.DataLoadingType.NoPreReadingOfNeededData);
                    return new ApplicationBookingStoreSetting(settingId, setting);
                }

                return null;                
            }

            protected override ApplicationBookingStoreSetting CreateNullObject(ApplicationBookingStore parent, ZalneZa.Common.ObjectId id)
            {
                // Wraps the id with a null object. This stands for a setting that has no user or
                // role override.
                return new ApplicationBookingStoreSetting(id, null);
            }
                        
            protected override System.Collections.Generic.IEnumerable<ZalneZa.Common.ObjectId> GetAvailableObjects(ApplicationBookingStore parent)
            {
                // Every setting known to the repository counts as available, whether or not this
                // store overrides it.
                return parent.Repository.Settings.Select(s => s.Id);
            }
        }

        /// <summary>
        /// Pairs a setting id with its resolved object: a user setting, a role setting, or null
        /// when there is no override.
        /// </summary>
        private class ApplicationBookingStoreSetting : IdProvider<DataObjectBase>
        {
            public ApplicationBookingStoreSetting(ZalneZa.Common.ObjectId settingId, DataObjectBase dataObject)
                : base(settingId, dataObject)
            { }
        }
    }
}
