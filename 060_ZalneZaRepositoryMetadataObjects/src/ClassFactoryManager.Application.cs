/*
 * Builds repository data objects through three factories (project, application data and security)
 * and prepares each object for use. Single objects with an ObjectId are requested from the
 * repository cache with a delegate; when the cache calls that delegate, it asks the matching
 * factory for a blank instance and initialises it with the manager's repository and that id.
 * Collections get a parent and an isTemporary flag, and history objects and history lists are
 * initialised with a repository passed in by the caller instead of the manager's own. When a
 * factory returns a non-null object, the manager sets the in-use flag for that factory; a null
 * result is passed back unchanged and leaves the flag alone.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
	using ZalneZa.Common;
	using ZalneZa.Repository.Common;

    public sealed partial class ClassFactoryManager
    {
	    /// <summary>
	    /// Returns the AleaUserPermission for id through the repository cache instead of building
	    /// it directly. Construction is wrapped in a delegate, so the project factory is reached
	    /// only if GetOrAddObject invokes it. The third argument, true, is forwarded as is.
	    /// </summary>
	    internal AleaUserPermission CreateAleaUserPermission(ObjectId id)
	    {
		    // The lambda captures the id parameter, and the ref modifier makes the call bind to
		    // the private ref overload. Without ref, the call would resolve to this same internal
		    // method and enter the cache again instead of constructing anything.
		    return _repository.Cache.GetOrAddObject<AleaUserPermission>
			    (id, ()=>CreateAleaUserPermission(ref id), true);
	    }
        /// <summary>
        /// This is the body of the cache delegate. It asks _factoryProject for a blank
        /// AleaUserPermission and binds it to the manager's repository and the id used for the
        /// lookup. A null from the factory is returned as null.
        /// </summary>
        private AleaUserPermission CreateAleaUserPermission(ref ObjectId id)
        {
            AleaUserPermission obj = _factoryProject.CreateAleaUserPermission();
            // The null check covers both the flag and Init. A factory that returns nothing leaves
            // _factoryInUseProject at its earlier value, and the cache receives null.
            if (obj != null)
            {
                // The flag is set before Init, so it is already true if Init throws. The history
                // builders below use the opposite order.
                _factoryInUseProject = true;
                // Init receives the manager's own _repository, not one supplied by the caller,
                // together with the id captured from the internal overload.
                obj.Init(_repository, id);
            }
            return obj;
        }
        /// <summary>
        /// Builds a permission collection for parent without using the cache. The parent reaches
        /// only the factory call, while Init sees only the manager's repository and isTemporary.
        /// Neither argument is checked here.
        /// </summary>
        internal AleaUserPermissions CreateAleaUserPermissions(DataObjectBase parent, bool isTemporary)
        {
            // Unlike the single-object factory call, this one takes the parent, so any handling of
            // the parent happens inside _factoryProject.
            AleaUserPermissions obj = _factoryProject.CreateAleaUserPermissions(parent);
            if (obj != null)
            {
                _factoryInUseProject = true;
                obj.Init(_repository, isTemporary);
            }
            return obj;
        }
        /// <summary>
        /// Builds a history object for parent. The repository comes from the caller and may differ
        /// from the _repository field used by the cached and collection paths above.
        /// </summary>
        internal AleaUserPermissionHistory CreateAleaUserPermissionHistory(Repository repository, DataObjectBase parent)
        {
            AleaUserPermissionHistory obj = _factoryProject.CreateAleaUserPermissionHistory(parent);
            if (obj != null)
            {
                // Init runs before the flag is set, so if Init throws, _factoryInUseProject keeps
                // its previous value. The single-object builder does the reverse and sets the flag
                // first.
                obj.Init(repository);
				_factoryInUseProject = true;
            }
            return obj;
        }
        /// <summary>
        /// Builds the history list. Here the factory call takes no argument, and parent goes to
        /// Init together with the caller's repository, which is the reverse of the single history
        /// method above.
        /// </summary>
        internal AleaUserPermissionHistories CreateAleaUserPermissionHistories(Repository repository, DataObjectBase parent)
        {
            AleaUserPermissionHistories obj = _factoryProject.CreateAleaUserPermissionHistories();
            if (obj != null)
            {
                // Because parent goes to Init rather than to the factory, a factory that returns
                // null never sees the parent.
                obj.Init(repository, parent);
				_factoryInUseProject = true;
            }
            return obj;
        }
	    /// <summary>
	    /// Cached accessor for AleaUserSetting, also backed by the project factory. Example: two
	    /// calls with the same id both pass that id to GetOrAddObject, and the cache, not this
	    /// method, decides whether the second call builds another AleaUserSetting.
	    /// </summary>
	    internal AleaUserSetting CreateAleaUserSetting(ObjectId id)
	    {
		    // A new delegate is allocated on every call, even when the cache already holds the
		    // object; only invoking it does the construction work.
		    return _repository.Cache.GetOrAddObject<AleaUserSetting>
			    (id, ()=>CreateAleaUserSetting(ref id), true);
	    }
        /// <summary>
        /// Runs only when the cache calls the delegate. It returns null without touching
        /// _factoryInUseProject if the project factory returns no AleaUserSetting.
        /// </summary>
        private AleaUserSetting CreateAleaUserSetting(ref ObjectId id)
        {
            AleaUserSetting obj = _factoryProject.CreateAleaUserSetting();
            if (obj != null)
            {
                // Marks the project factory as having produced an object. None of the methods here
                // ever set the flag back to false.
                _factoryInUseProject = true;
                obj.Init(_repository, id);
            }
            return obj;
        }
        /// <summary>
        /// Builds an AleaUserSettings collection. isTemporary is passed straight to Init without
        /// being read here, and parent is only forwarded to the factory.
        /// </summary>
        internal AleaUserSettings CreateAleaUserSettings(DataObjectBase parent, bool isTemporary)
        {
            AleaUserSettings obj = _factoryProject.CreateAleaUserSettings(parent);
            if (obj != null)
            {
                _factoryInUseProject = true;
                // Every collection builder in this class calls Init in this order: repository
                // first, then isTemporary.
                obj.Init(_repository, isTemporary);
            }
            return obj;
        }
        /// <summary>
        /// History builder for AleaUserSetting. Like the permission variant, it takes an explicit
        /// Repository, so the caller decides which repository the history object is initialised
        /// with.
        /// </summary>
        internal AleaUserSettingHistory CreateAleaUserSettingHistory(Repository repository, DataObjectBase parent)
        {
            AleaUserSettingHistory obj = _factoryProject.CreateAleaUserSettingHistory(parent);
            if (obj != null)
            {
                // Init receives only the repository, because the parent was already given to the
                // factory call above.
                obj.Init(repository);
				_factoryInUseProject = true;
            }
            return obj;
        }
        /// <summary>
        /// History list for AleaUserSetting. The project factory builds it with no arguments, and
        /// Init then supplies the repository and parent.
        /// </summary>
        internal AleaUserSettingHistories CreateAleaUserSettingHistories(Repository repository, DataObjectBase parent)
        {
            AleaUserSettingHistories obj = _factoryProject.CreateAleaUserSettingHistories();
            if (obj != null)
            {
                obj.Init(repository, parent);
				_factoryInUseProject = true;
            }
            return obj;
        }
	    /// <summary>
	    /// Cached accessor for ApplicationAccountProperty, the first type in this class served by
	    /// _factoryApplicationData. Its builders set _factoryInUseApplicationData and never the
	    /// project flag, so the type requested determines which flag becomes true.
	    /// </summary>
	    internal ApplicationAccountProperty CreateApplicationAccountProperty(ObjectId id)
	    {
		    // Same delegate pattern as above: the captured id is passed by ref, so the call binds
		    // to the private builder and not back to this method.
		    return _repository.Cache.GetOrAddObject<ApplicationAccountProperty>
			    (id, ()=>CreateApplicationAccountProperty(ref id), true);
	    }
        private ApplicationAccountProperty CreateApplicationAccountProperty(ref ObjectId id)
        {
            // The application-data factory supplies the blank instance. If it returns null,
            // neither _factoryInUseApplicationData nor Init is touched.
            ApplicationAccountProperty obj = _factoryApplicationData.CreateApplicationAccountProperty();
            if (obj != null)
            {
                _factoryInUseApplicationData = true;
                // Binds the object to the manager's repository and id after the flag is set, in
                // the same order as the other cached builders.
                obj.Init(_repository, id);
            }
            return obj;
        }
        /// <summary>
        /// Collection builder for ApplicationAccountProperty. parent goes to the application-data
        /// factory and isTemporary goes to Init, with nothing validated in between.
        /// </summary>
        internal ApplicationAccountPropertys CreateApplicationAccountPropertys(DataObjectBase parent, bool isTemporary)
        {
            ApplicationAccountPropertys obj = _factoryApplicationData.CreateApplicationAccountPropertys(parent);
            if (obj != null)
            {
                _factoryInUseApplicationData = true;
                obj.Init(_repository, isTemporary);
            }
            return obj;
        }
	    /// <summary>
	    /// Cached accessor for ApplicationActivityLog, again through the application-data factory.
	    /// If the factory returns null, the delegate passes null to the cache and
	    /// _factoryInUseApplicationData stays unchanged.
	    /// </summary>
	    internal ApplicationActivityLog CreateApplicationActivityLog(ObjectId id)
	    {
		    return _repository.Cache.GetOrAddObject<ApplicationActivityLog>
			    (id, ()=>CreateApplicationActivityLog(ref id), true);
	    }
        private ApplicationActivityLog CreateApplicationActivityLog(ref ObjectId id)
        {
            // The factory call takes no parameters, so the id is applied only afterwards through
            // Init and the factory cannot depend on it.
            ApplicationActivityLog obj = _factoryApplicationData.CreateApplicationActivityLog();
            if (obj != null)
            {
                _factoryInUseApplicationData = true;
                obj.Init(_repository, id);
            }
            return obj;
        }
        /// <summary>
        /// Collection builder for ApplicationActivityLogs. Like the other collection builders it
        /// skips the cache, so two calls with the same parent make two separate factory calls.
        /// </summary>
        internal ApplicationActivityLogs CreateApplicationActivityLogs(DataObjectBase parent, bool isTemporary)
        {
            ApplicationActivityLogs obj = _factoryApplicationData.CreateApplicationActivityLogs(parent);
            if (obj != null)
            {
                _factoryInUseApplicationData = true;
                obj.Init(_repository, isTemporary);
            }
            return obj;
        }
	    /// <summary>
	    /// Cached accessor for ApplicationAddin. From here through ApplicationBookingStoreAlias,
	    /// each type has a cached single-object builder, a collection builder, a history builder
	    /// and a history-list builder, all on the application-data factory.
	    /// </summary>
	    internal ApplicationAddin CreateApplicationAddin(ObjectId id)
	    {
		    return _repository.Cache.GetOrAddObject<ApplicationAddin>
			    (id, ()=>CreateApplicationAddin(ref id), true);
	    }
        private ApplicationAddin CreateApplicationAddin(ref ObjectId id)
        {
            // A blank ApplicationAddin comes from the application-data factory; the id is attached
            // only by Init below.
            ApplicationAddin obj = _factoryApplicationData.CreateApplicationAddin();
            if (obj != null)
            {
                _factoryInUseApplicationData = true;
                obj.Init(_repository, id);
            }
            return obj;
        }
        /// <summary>
        /// Addin collection: the parent goes to the factory, and isTemporary goes to Init
        /// unchanged.
        /// </summary>
        internal ApplicationAddins CreateApplicationAddins(DataObjectBase parent, bool isTemporary)
        {
            ApplicationAddins obj = _factoryApplicationData.CreateApplicationAddins(parent);
            if (obj != null)
            {
                _factoryInUseApplicationData = true;
                obj.Init(_repository, isTemporary);
            }
            return obj;
        }
        /// <summary>
        /// Addin history: Init uses the caller's repository, not _repository, and the flag is set
        /// only after Init returns normally.
        /// </summary>
        internal ApplicationAddinHistory CreateApplicationAddinHistory(Repository repository, DataObjectBase parent)
        {
            ApplicationAddinHistory obj = _factoryApplicationData.CreateApplicationAddinHistory(parent);
            if (obj != null)
            {
                obj.Init(repository);
				_factoryInUseApplicationData = true;
            }
            return obj;
        }
        /// <summary>
        /// Addin history list: the factory gets no arguments, so the object receives the parent
        /// only through Init.
        /// </summary>
        internal ApplicationAddinHistories CreateApplicationAddinHistories(Repository repository, DataObjectBase parent)
        {
            ApplicationAddinHistories obj = _factoryApplicationData.CreateApplicationAddinHistories();
            if (obj != null)
            {
                obj.Init(repository, parent);
				_factoryInUseApplicationData = true;
            }
            return obj;
        }
	    /// <summary>
	    /// Cached accessor for ApplicationAttachment on the application-data factory. The captured
	    /// id is both the cache key and, through the ref call, the id given to Init.
	    /// </summary>
	    internal ApplicationAttachment CreateApplicationAttachment(ObjectId id)
	    {
		    return _repository.Cache.GetOrAddObject<ApplicationAttachment>
			    (id, ()=>CreateApplicationAttachment(ref id), true);
	    }
        private ApplicationAttachment CreateApplicationAttachment(ref ObjectId id)
        {
            // When the factory returns null, this method returns null without calling Init, so it
            // never produces an attachment that has a factory instance but no repository or id.
            ApplicationAttachment obj = _factoryApplicationData.CreateApplicationAttachment();
            if (obj != null)
            {
                _factoryInUseApplicationData = true;
                obj.Init(_repository, id);
            }
            return obj;
        }
        /// <summary>
        /// Attachment collection, built on each call. There is no cache lookup keyed by parent on
        /// this path.
        /// </summary>
        internal ApplicationAttachments CreateApplicationAttachments(DataObjectBase parent, bool isTemporary)
        {
            ApplicationAttachments obj = _factoryApplicationData.CreateApplicationAttachments(parent);
            if (obj != null)
            {
                _factoryInUseApplicationData = true;
                obj.Init(_repository, isTemporary);
            }
            return obj;
        }
        /// <summary>
        /// Attachment history: parent goes to the factory and repository goes to Init, and the flag
        /// is set last.
        /// </summary>
        internal ApplicationAttachmentHistory CreateApplicationAttachmentHistory(Repository repository, DataObjectBase parent)
        {
            ApplicationAttachmentHistory obj = _factoryApplicationData.CreateApplicationAttachmentHistory(parent);
            if (obj != null)
            {
                obj.Init(repository);
				_factoryInUseApplicationData = true;
            }
            return obj;
        }
        /// <summary>
        /// Attachment history list: nothing goes to the factory, repository and parent go to Init,
        /// and the flag is set last.
        /// </summary>
        internal ApplicationAttachmentHistories CreateApplicationAttachmentHistories(Repository repository, DataObjectBase parent)
        {
            ApplicationAttachmentHistories obj = _factoryApplicationData.CreateApplicationAttachmentHistories();
            if (obj != null)
            {
                obj.Init(repository, parent);
				_factoryInUseApplicationData = true;
            }
            return obj;
        }
	    /// <summary>
	    /// Cached accessor for ApplicationBookingAccounting. The third argument, true, matches the
	    /// value every cached accessor in this class passes to GetOrAddObject.
	    /// </summary>
	    internal ApplicationBookingAccounting CreateApplicationBookingAccounting(ObjectId id)
	    {
		    return _repository.Cache.GetOrAddObject<ApplicationBookingAccounting>
			    (id, ()=>CreateApplicationBookingAccounting(ref id), true);
	    }
        private ApplicationBookingAccounting CreateApplicationBookingAccounting(ref ObjectId id)
        {
            ApplicationBookingAccounting obj = _factoryApplicationData.CreateApplicationBookingAccounting();
            // The null guard keeps Init from being called on a null reference, which would throw
            // NullReferenceException inside the cache delegate.
            if (obj != null)
            {
                _factoryInUseApplicationData = true;
                obj.Init(_repository, id);
            }
            return obj;
        }
        /// <summary>
        /// Accounting collection. Unlike the cached path, the result goes straight back to the
        /// caller, so nothing here prevents two collections for the same parent.
        /// </summary>
        internal ApplicationBookingAccountings CreateApplicationBookingAccountings(DataObjectBase parent, bool isTemporary)
        {
            ApplicationBookingAccountings obj = _factoryApplicationData.CreateApplicationBookingAccountings(parent);
            if (obj != null)
            {
                _factoryInUseApplicationData = true;
                obj.Init(_repository, isTemporary);
            }
            return obj;
        }
        /// <summary>
        /// Accounting history. repository is a parameter here, and this method passes it to Init
        /// without a null check.
        /// </summary>
        internal ApplicationBookingAccountingHistory CreateApplicationBookingAccountingHistory(Repository repository, DataObjectBase parent)
        {
            ApplicationBookingAccountingHistory obj = _factoryApplicationData.CreateApplicationBookingAccountingHistory(parent);
            if (obj != null)
            {
                obj.Init(repository);
				_factoryInUseApplicationData = true;
            }
            return obj;
        }
        /// <summary>
        /// Accounting history list, built by a factory call with no parameters and initialised with
        /// the caller's repository and parent.
        /// </summary>
        internal ApplicationBookingAccountingHistories CreateApplicationBookingAccountingHistories(Repository repository, DataObjectBase parent)
        {
            ApplicationBookingAccountingHistories obj = _factoryApplicationData.CreateApplicationBookingAccountingHistories();
            if (obj != null)
            {
                obj.Init(repository, parent);
				_factoryInUseApplicationData = true;
            }
            return obj;
        }
	    /// <summary>
	    /// Cached accessor for ApplicationBookingData on the application-data factory; same
	    /// delegate and ref-overload pattern as the accessors above.
	    /// </summary>
	    internal ApplicationBookingData CreateApplicationBookingData(ObjectId id)
	    {
		    return _repository.Cache.GetOrAddObject<ApplicationBookingData>
			    (id, ()=>CreateApplicationBookingData(ref id), true);
	    }
        private ApplicationBookingData CreateApplicationBookingData(ref ObjectId id)
        {
            // ApplicationBookingData is built by the application-data factory, so a non-null
            // result sets _factoryInUseApplicationData.
            ApplicationBookingData obj = _factoryApplicationData.CreateApplicationBookingData();
            if (obj != null)
            {
                _factoryInUseApplicationData = true;
                obj.Init(_repository, id);
            }
            return obj;
        }
        /// <summary>
        /// ApplicationBookingDatas collection: parent to the factory, the manager's repository and
        /// isTemporary to Init.
        /// </summary>
        internal ApplicationBookingDatas CreateApplicationBookingDatas(DataObjectBase parent, bool isTemporary)
        {
            ApplicationBookingDatas obj = _factoryApplicationData.CreateApplicationBookingDatas(parent);
            if (obj != null)
            {
                _factoryInUseApplicationData = true;
                obj.Init(_repository, isTemporary);
            }
            return obj;
        }
        /// <summary>
        /// Booking data history, initialised with the caller's repository; the flag stays unchanged
        /// if either the factory returns null or Init throws.
        /// </summary>
        internal ApplicationBookingDataHistory CreateApplicationBookingDataHistory(Repository repository, DataObjectBase parent)
        {
            ApplicationBookingDataHistory obj = _factoryApplicationData.CreateApplicationBookingDataHistory(parent);
            if (obj != null)
            {
                obj.Init(repository);
				_factoryInUseApplicationData = true;
            }
            return obj;
        }
        /// <summary>
        /// Booking data history list: parent is not given to the factory, only to Init.
        /// </summary>
        internal ApplicationBookingDataHistories CreateApplicationBookingDataHistories(Repository repository, DataObjectBase parent)
        {
            ApplicationBookingDataHistories obj = _factoryApplicationData.CreateApplicationBookingDataHistories();
            if (obj != null)
            {
                obj.Init(repository, parent);
				_factoryInUseApplicationData = true;
            }
            return obj;
        }
	    /// <summary>
	    /// Cached accessor for ApplicationBookingLock. The ObjectId passed in is the one the
	    /// private builder gives to Init, because the lambda passes the captured variable itself by
	    /// ref.
	    /// </summary>
	    internal ApplicationBookingLock CreateApplicationBookingLock(ObjectId id)
	    {
		    return _repository.Cache.GetOrAddObject<ApplicationBookingLock>
			    (id, ()=>CreateApplicationBookingLock(ref id), true);
	    }
        private ApplicationBookingLock CreateApplicationBookingLock(ref ObjectId id)
        {
            // Blank lock from the application-data factory; null short-circuits the rest of the
            // method.
            ApplicationBookingLock obj = _factoryApplicationData.CreateApplicationBookingLock();
            if (obj != null)
            {
                _factoryInUseApplicationData = true;
                obj.Init(_repository, id);
            }
            return obj;
        }
        /// <summary>
        /// Lock collection; the cache is not involved and isTemporary is passed through unread.
        /// </summary>
        internal ApplicationBookingLocks CreateApplicationBookingLocks(DataObjectBase parent, bool isTemporary)
        {
            ApplicationBookingLocks obj = _factoryApplicationData.CreateApplicationBookingLocks(parent);
            if (obj != null)
            {
                _factoryInUseApplicationData = true;
                obj.Init(_repository, isTemporary);
            }
            return obj;
        }
        /// <summary>
        /// Lock history: like every history builder in this class, it calls Init with one argument,
        /// the caller's repository.
        /// </summary>
        internal ApplicationBookingLockHistory CreateApplicationBookingLockHistory(Repository repository, DataObjectBase parent)
        {
            ApplicationBookingLockHistory obj = _factoryApplicationData.CreateApplicationBookingLockHistory(parent);
            if (obj != null)
            {
                obj.Init(repository);
				_factoryInUseApplicationData = true;
            }
            return obj;
        }
        /// <summary>
        /// Lock history list: Init takes repository and parent here, two arguments, unlike the
        /// single history builder above.
        /// </summary>
        internal ApplicationBookingLockHistories CreateApplicationBookingLockHistories(Repository repository, DataObjectBase parent)
        {
            ApplicationBookingLockHistories obj = _factoryApplicationData.CreateApplicationBookingLockHistories();
            if (obj != null)
            {
                obj.Init(repository, parent);
				_factoryInUseApplicationData = true;
            }
            return obj;
        }
	    /// <summary>
	    /// Cached accessor for ApplicationBookingModule, served by the application-data factory.
	    /// </summary>
	    internal ApplicationBookingModule CreateApplicationBookingModule(ObjectId id)
	    {
		    return _repository.Cache.GetOrAddObject<ApplicationBookingModule>
			    (id, ()=>CreateApplicationBookingModule(ref id), true);
	    }
        private ApplicationBookingModule CreateApplicationBookingModule(ref ObjectId id)
        {
            // The factory returns an uninitialised module; without the Init call below it would
            // carry neither repository nor id.
            ApplicationBookingModule obj = _factoryApplicationData.CreateApplicationBookingModule();
            if (obj != null)
            {
                _factoryInUseApplicationData = true;
                obj.Init(_repository, id);
            }
            return obj;
        }
        /// <summary>
        /// Module collection: only the factory sees parent, and only Init sees isTemporary.
        /// </summary>
        internal ApplicationBookingModules CreateApplicationBookingModules(DataObjectBase parent, bool isTemporary)
        {
            ApplicationBookingModules obj = _factoryApplicationData.CreateApplicationBookingModules(parent);
            if (obj != null)
            {
                _factoryInUseApplicationData = true;
                obj.Init(_repository, isTemporary);
            }
            return obj;
        }
        /// <summary>
        /// Module history. Its flag is set after Init, so an exception from Init leaves
        /// _factoryInUseApplicationData unchanged.
        /// </summary>
        internal ApplicationBookingModuleHistory CreateApplicationBookingModuleHistory(Repository repository, DataObjectBase parent)
        {
            ApplicationBookingModuleHistory obj = _factoryApplicationData.CreateApplicationBookingModuleHistory(parent);
            if (obj != null)
            {
                obj.Init(repository);
				_factoryInUseApplicationData = true;
            }
            return obj;
        }
        /// <summary>
        /// Module history list, built with no factory arguments, then given the caller's repository
        /// and the parent.
        /// </summary>
        internal ApplicationBookingModuleHistories CreateApplicationBookingModuleHistories(Repository repository, DataObjectBase parent)
        {
            ApplicationBookingModuleHistories obj = _factoryApplicationData.CreateApplicationBookingModuleHistories();
            if (obj != null)
            {
                obj.Init(repository, parent);
				_factoryInUseApplicationData = true;
            }
            return obj;
        }
	    /// <summary>
	    /// Cached accessor for ApplicationBookingStore on the application-data factory; the private
	    /// builder below runs only through the delegate.
	    /// </summary>
	    internal ApplicationBookingStore CreateApplicationBookingStore(ObjectId id)
	    {
		    return _repository.Cache.GetOrAddObject<ApplicationBookingStore>
			    (id, ()=>CreateApplicationBookingStore(ref id), true);
	    }
        private ApplicationBookingStore CreateApplicationBookingStore(ref ObjectId id)
        {
            // If this returns null, the cache delegate yields null and no flag changes.
            ApplicationBookingStore obj = _factoryApplicationData.CreateApplicationBookingStore();
            if (obj != null)
            {
                _factoryInUseApplicationData = true;
                obj.Init(_repository, id);
            }
            return obj;
        }
        /// <summary>
        /// Store collection. parent may be any DataObjectBase as far as this method is concerned,
        /// because it is only forwarded to the factory.
        /// </summary>
        internal ApplicationBookingStores CreateApplicationBookingStores(DataObjectBase parent, bool isTemporary)
        {
            ApplicationBookingStores obj = _factoryApplicationData.CreateApplicationBookingStores(parent);
            if (obj != null)
            {
                _factoryInUseApplicationData = true;
                obj.Init(_repository, isTemporary);
            }
            return obj;
        }
        /// <summary>
        /// Store history: the parent goes to the factory, and the repository argument from the
        /// caller goes to Init.
        /// </summary>
        internal ApplicationBookingStoreHistory CreateApplicationBookingStoreHistory(Repository repository, DataObjectBase parent)
        {
            ApplicationBookingStoreHistory obj = _factoryApplicationData.CreateApplicationBookingStoreHistory(parent);
            if (obj != null)
            {
                obj.Init(repository);
				_factoryInUseApplicationData = true;
            }
            return obj;
        }
        /// <summary>
        /// Store history list: the roles of parent and repository are the reverse of the history
        /// builder above, and both go to Init.
        /// </summary>
        internal ApplicationBookingStoreHistories CreateApplicationBookingStoreHistories(Repository repository, DataObjectBase parent)
        {
            ApplicationBookingStoreHistories obj = _factoryApplicationData.CreateApplicationBookingStoreHistories();
            if (obj != null)
            {
                obj.Init(repository, parent);
				_factoryInUseApplicationData = true;
            }
            return obj;
        }
	    /// <summary>
	    /// Cached accessor for ApplicationBookingStoreAlias, the last type in this class backed by
	    /// the application-data factory.
	    /// </summary>
	    internal ApplicationBookingStoreAlias CreateApplicationBookingStoreAlias(ObjectId id)
	    {
		    return _repository.Cache.GetOrAddObject<ApplicationBookingStoreAlias>
			    (id, ()=>CreateApplicationBookingStoreAlias(ref id), true);
	    }
        private ApplicationBookingStoreAlias CreateApplicationBookingStoreAlias(ref ObjectId id)
        {
            // The factory call takes no id; Init below supplies both the repository and the id.
            ApplicationBookingStoreAlias obj = _factoryApplicationData.CreateApplicationBookingStoreAlias();
            if (obj != null)
            {
                _factoryInUseApplicationData = true;
                obj.Init(_repository, id);
            }
            return obj;
        }
        /// <summary>
        /// Alias collection builder; the type and factory method names end in Aliass, and calls
        /// must use them exactly as written.
        /// </summary>
        internal ApplicationBookingStoreAliass CreateApplicationBookingStoreAliass(DataObjectBase parent, bool isTemporary)
        {
            ApplicationBookingStoreAliass obj = _factoryApplicationData.CreateApplicationBookingStoreAliass(parent);
            if (obj != null)
            {
                _factoryInUseApplicationData = true;
                obj.Init(_repository, isTemporary);
            }
            return obj;
        }
        /// <summary>
        /// Alias history, initialised with the caller's repository and flagged only after Init
        /// succeeds.
        /// </summary>
        internal ApplicationBookingStoreAliasHistory CreateApplicationBookingStoreAliasHistory(Repository repository, DataObjectBase parent)
        {
            ApplicationBookingStoreAliasHistory obj = _factoryApplicationData.CreateApplicationBookingStoreAliasHistory(parent);
            if (obj != null)
            {
                obj.Init(repository);
				_factoryInUseApplicationData = true;
            }
            return obj;
        }
        /// <summary>
        /// Alias history list: the factory takes no arguments, and Init gets the repository and
        /// parent.
        /// </summary>
        internal ApplicationBookingStoreAliasHistories CreateApplicationBookingStoreAliasHistories(Repository repository, DataObjectBase parent)
        {
            ApplicationBookingStoreAliasHistories obj = _factoryApplicationData.CreateApplicationBookingStoreAliasHistories();
            if (obj != null)
            {
                obj.Init(repository, parent);
				_factoryInUseApplicationData = true;
            }
            return obj;
        }
	    /// <summary>
	    /// Cached accessor for ApplicationBookingStorePreferredRole. Although the name starts like
	    /// ApplicationBookingStore, this type and its collection and history builders use
	    /// _factoryProject and _factoryInUseProject, not the application-data pair.
	    /// </summary>
	    internal ApplicationBookingStorePreferredRole CreateApplicationBookingStorePreferredRole(ObjectId id)
	    {
		    return _repository.Cache.GetOrAddObject<ApplicationBookingStorePreferredRole>
			    (id, ()=>CreateApplicationBookingStorePreferredRole(ref id), true);
	    }
        private ApplicationBookingStorePreferredRole CreateApplicationBookingStorePreferredRole(ref ObjectId id)
        {
            // Switching back to the project factory means a non-null result sets
            // _factoryInUseProject here, not _factoryInUseApplicationData.
            ApplicationBookingStorePreferredRole obj = _factoryProject.CreateApplicationBookingStorePreferredRole();
            if (obj != null)
            {
                _factoryInUseProject = true;
                obj.Init(_repository, id);
            }
            return obj;
        }
        /// <summary>
        /// PreferredRole collection on the project factory; parent goes to the factory, and
        /// isTemporary goes to Init.
        /// </summary>
        internal ApplicationBookingStorePreferredRoles CreateApplicationBookingStorePreferredRoles(DataObjectBase parent, bool isTemporary)
        {
            ApplicationBookingStorePreferredRoles obj = _factoryProject.CreateApplicationBookingStorePreferredRoles(parent);
            if (obj != null)
            {
                _factoryInUseProject = true;
                obj.Init(_repository, isTemporary);
            }
            return obj;
        }
        /// <summary>
        /// PreferredRole history, with the caller's repository passed to Init and the project flag
        /// set afterwards.
        /// </summary>
        internal ApplicationBookingStorePreferredRoleHistory CreateApplicationBookingStorePreferredRoleHistory(Repository repository, DataObjectBase parent)
        {
            ApplicationBookingStorePreferredRoleHistory obj = _factoryProject.CreateApplicationBookingStorePreferredRoleHistory(parent);
            if (obj != null)
            {
                obj.Init(repository);
				_factoryInUseProject = true;
            }
            return obj;
        }
        /// <summary>
        /// PreferredRole history list: parent is given only to Init.
        /// </summary>
        internal ApplicationBookingStorePreferredRoleHistories CreateApplicationBookingStorePreferredRoleHistories(Repository repository, DataObjectBase parent)
        {
            ApplicationBookingStorePreferredRoleHistories obj = _factoryProject.CreateApplicationBookingStorePreferredRoleHistories();
            if (obj != null)
            {
                obj.Init(repository, parent);
				_factoryInUseProject = true;
            }
            return obj;
        }
	    /// <summary>
	    /// Cached accessor for ApplicationBookingStoreRegisterredRolePermission. Its group is the
	    /// only one in this class that uses _factorySecurity and _factoryInUseSecurity.
	    /// </summary>
	    internal ApplicationBookingStoreRegisterredRolePermission CreateApplicationBookingStoreRegisterredRolePermission(ObjectId id)
	    {
		    return _repository.Cache.GetOrAddObject<ApplicationBookingStoreRegisterredRolePermission>
			    (id, ()=>CreateApplicationBookingStoreRegisterredRolePermission(ref id), true);
	    }
        private ApplicationBookingStoreRegisterredRolePermission CreateApplicationBookingStoreRegisterredRolePermission(ref ObjectId id)
        {
            // A non-null result from the security factory is what sets _factoryInUseSecurity;
            // every other type here leaves that flag alone.
            ApplicationBookingStoreRegisterredRolePermission obj = _factorySecurity.CreateApplicationBookingStoreRegisterredRolePermission();
            if (obj != null)
            {
                _factoryInUseSecurity = true;
                obj.Init(_repository, id);
            }
            return obj;
        }
        /// <summary>
        /// Security-factory collection: parent goes to the factory, and the manager's repository
        /// and isTemporary go to Init.
        /// </summary>
        internal ApplicationBookingStoreRegisterredRolePermissions CreateApplicationBookingStoreRegisterredRolePermissions(DataObjectBase parent, bool isTemporary)
        {
            ApplicationBookingStoreRegisterredRolePermissions obj = _factorySecurity.CreateApplicationBookingStoreRegisterredRolePermissions(parent);
            if (obj != null)
            {
                _factoryInUseSecurity = true;
                obj.Init(_repository, isTemporary);
            }
            return obj;
        }
        /// <summary>
        /// Security-factory history, initialised with the caller's repository before
        /// _factoryInUseSecurity is set.
        /// </summary>
        internal ApplicationBookingStoreRegisterredRolePermissionHistory CreateApplicationBookingStoreRegisterredRolePermissionHistory(Repository repository, DataObjectBase parent)
        {
            ApplicationBookingStoreRegisterredRolePermissionHistory obj = _factorySecurity.CreateApplicationBookingStoreRegisterredRolePermissionHistory(parent);
            if (obj != null)
            {
                obj.Init(repository);
				_factoryInUseSecurity = true;
            }
            return obj;
        }
        /// <summary>
        /// Security-factory history list, created with no factory arguments and then given
        /// repository and parent.
        /// </summary>
        internal ApplicationBookingStoreRegisterredRolePermissionHistories CreateApplicationBookingStoreRegisterredRolePermissionHistories(Repository repository, DataObjectBase parent)
        {
            ApplicationBookingStoreRegisterredRolePermissionHistories obj = _factorySecurity.CreateApplicationBookingStoreRegisterredRolePermissionHistories();
            if (obj != null)
            {
                obj.Init(repository, parent);
				_factoryInUseSecurity = true;
            }
            return obj;
        }
	    /// <summary>
	    /// Cached accessor for ApplicationBookingStoreRole. From here to the end of the class,
	    /// every type is served by _factoryProject and sets _factoryInUseProject.
	    /// </summary>
	    internal ApplicationBookingStoreRole CreateApplicationBookingStoreRole(ObjectId id)
	    {
		    return _repository.Cache.GetOrAddObject<ApplicationBookingStoreRole>
			    (id, ()=>CreateApplicationBookingStoreRole(ref id), true);
	    }
        private ApplicationBookingStoreRole CreateApplicationBookingStoreRole(ref ObjectId id)
        {
            // Blank role from the project factory; a null result skips Init and the flag.
            ApplicationBookingStoreRole obj = _factoryProject.CreateApplicationBookingStoreRole();
            if (obj != null)
            {
                _factoryInUseProject = true;
                obj.Init(_repository, id);
            }
            return obj;
        }
        /// <summary>
        /// Role collection: the parent reaches only the project factory.
        /// </summary>
        internal ApplicationBookingStoreRoles CreateApplicationBookingStoreRoles(DataObjectBase parent, bool isTemporary)
        {
            ApplicationBookingStoreRoles obj = _factoryProject.CreateApplicationBookingStoreRoles(parent);
            if (obj != null)
            {
                _factoryInUseProject = true;
                obj.Init(_repository, isTemporary);
            }
            return obj;
        }
        /// <summary>
        /// Role history, using the caller's repository for Init and setting the project flag last.
        /// </summary>
        internal ApplicationBookingStoreRoleHistory CreateApplicationBookingStoreRoleHistory(Repository repository, DataObjectBase parent)
        {
            ApplicationBookingStoreRoleHistory obj = _factoryProject.CreateApplicationBookingStoreRoleHistory(parent);
            if (obj != null)
            {
                obj.Init(repository);
				_factoryInUseProject = true;
            }
            return obj;
        }
        /// <summary>
        /// Role history list: repository and parent both go to Init after a factory call with no
        /// arguments.
        /// </summary>
        internal ApplicationBookingStoreRoleHistories CreateApplicationBookingStoreRoleHistories(Repository repository, DataObjectBase parent)
        {
            ApplicationBookingStoreRoleHistories obj = _factoryProject.CreateApplicationBookingStoreRoleHistories();
            if (obj != null)
            {
                obj.Init(repository, parent);
				_factoryInUseProject = true;
            }
            return obj;
        }
	    /// <summary>
	    /// Cached accessor for ApplicationBookingStoreRoleAuthorizationObject on the project
	    /// factory, with the same ref-overload delegate pattern.
	    /// </summary>
	    internal ApplicationBookingStoreRoleAuthorizationObject CreateApplicationBookingStoreRoleAuthorizationObject(ObjectId id)
	    {
		    return _repository.Cache.GetOrAddObject<ApplicationBookingStoreRoleAuthorizationObject>
			    (id, ()=>CreateApplicationBookingStoreRoleAuthorizationObject(ref id), true);
	    }
        private ApplicationBookingStoreRoleAuthorizationObject CreateApplicationBookingStoreRoleAuthorizationObject(ref ObjectId id)
        {
            // Init below gives this object the id it was looked up under; the factory receives no
            // id.
            ApplicationBookingStoreRoleAuthorizationObject obj = _factoryProject.CreateApplicationBookingStoreRoleAuthorizationObject();
            if (obj != null)
            {
                _factoryInUseProject = true;
                obj.Init(_repository, id);
            }
            return obj;
        }
        /// <summary>
        /// AuthorizationObject collection: isTemporary is forwarded to Init unchanged.
        /// </summary>
        internal ApplicationBookingStoreRoleAuthorizationObjects CreateApplicationBookingStoreRoleAuthorizationObjects(DataObjectBase parent, bool isTemporary)
        {
            ApplicationBookingStoreRoleAuthorizationObjects obj = _factoryProject.CreateApplicationBookingStoreRoleAuthorizationObjects(parent);
            if (obj != null)
            {
                _factoryInUseProject = true;
                obj.Init(_repository, isTemporary);
            }
            return obj;
        }
        /// <summary>
        /// AuthorizationObject history, initialised with the caller's repository.
        /// </summary>
        internal ApplicationBookingStoreRoleAuthorizationObjectHistory CreateApplicationBookingStoreRoleAuthorizationObjectHistory(Repository repository, DataObjectBase parent)
        {
            ApplicationBookingStoreRoleAuthorizationObjectHistory obj = _factoryProject.CreateApplicationBookingStoreRoleAuthorizationObjectHistory(parent);
            if (obj != null)
            {
                obj.Init(repository);
				_factoryInUseProject = true;
            }
            return obj;
        }
        /// <summary>
        /// AuthorizationObject history list: the parent goes to Init, not to the factory.
        /// </summary>
        internal ApplicationBookingStoreRoleAuthorizationObjectHistories CreateApplicationBookingStoreRoleAuthorizationObjectHistories(Repository repository, DataObjectBase parent)
        {
            ApplicationBookingStoreRoleAuthorizationObjectHistories obj = _factoryProject.CreateApplicationBookingStoreRoleAuthorizationObjectHistories();
            if (obj != null)
            {
                obj.Init(repository, parent);
				_factoryInUseProject = true;
            }
            return obj;
        }
	    /// <summary>
	    /// Cached accessor for ApplicationBookingStoreRolePermission, backed by the project factory
	    /// rather than the security factory used for the RegisterredRolePermission type.
	    /// </summary>
	    internal ApplicationBookingStoreRolePermission CreateApplicationBookingStoreRolePermission(ObjectId id)
	    {
		    return _repository.Cache.GetOrAddObject<ApplicationBookingStoreRolePermission>
			    (id, ()=>CreateApplicationBookingStoreRolePermission(ref id), true);
	    }
        private ApplicationBookingStoreRolePermission CreateApplicationBookingStoreRolePermission(ref ObjectId id)
        {
            // If the project factory returns null, the delegate returns null and
            // _factoryInUseProject is not set.
            ApplicationBookingStoreRolePermission obj = _factoryProject.CreateApplicationBookingStoreRolePermission();
            if (obj != null)
            {
                _factoryInUseProject = true;
                obj.Init(_repository, id);
            }
            return obj;
        }
        /// <summary>
        /// RolePermission collection, built on each call without a cache lookup.
        /// </summary>
        internal ApplicationBookingStoreRolePermissions CreateApplicationBookingStoreRolePermissions(DataObjectBase parent, bool isTemporary)
        {
            ApplicationBookingStoreRolePermissions obj = _factoryProject.CreateApplicationBookingStoreRolePermissions(parent);
            if (obj != null)
            {
                _factoryInUseProject = true;
                obj.Init(_repository, isTemporary);
            }
            return obj;
        }
        /// <summary>
        /// RolePermission history: the parent goes to the factory, and the caller's repository goes
        /// to Init.
        /// </summary>
        internal ApplicationBookingStoreRolePermissionHistory CreateApplicationBookingStoreRolePermissionHistory(Repository repository, DataObjectBase parent)
        {
            ApplicationBookingStoreRolePermissionHistory obj = _factoryProject.CreateApplicationBookingStoreRolePermissionHistory(parent);
            if (obj != null)
            {
                obj.Init(repository);
				_factoryInUseProject = true;
            }
            return obj;
        }
        /// <summary>
        /// RolePermission history list: the factory takes no arguments, and Init takes repository
        /// and parent.
        /// </summary>
        internal ApplicationBookingStoreRolePermissionHistories CreateApplicationBookingStoreRolePermissionHistories(Repository repository, DataObjectBase parent)
        {
            ApplicationBookingStoreRolePermissionHistories obj = _factoryProject.CreateApplicationBookingStoreRolePermissionHistories();
            if (obj != null)
            {
                obj.Init(repository, parent);
				_factoryInUseProject = true;
            }
            return obj;
        }
	    /// <summary>
	    /// Cached accessor for ApplicationBookingStoreRoleSetting on the project factory.
	    /// </summary>
	    internal ApplicationBookingStoreRoleSetting CreateApplicationBookingStoreRoleSetting(ObjectId id)
	    {
		    return _repository.Cache.GetOrAddObject<ApplicationBookingStoreRoleSetting>
			    (id, ()=>CreateApplicationBookingStoreRoleSetting(ref id), true);
	    }
        private ApplicationBookingStoreRoleSetting CreateApplicationBookingStoreRoleSetting(ref ObjectId id)
        {
            // Blank role setting; Init below supplies both the manager's repository and the id.
            ApplicationBookingStoreRoleSetting obj = _factoryProject.CreateApplicationBookingStoreRoleSetting();
            if (obj != null)
            {
                _factoryInUseProject = true;
                obj.Init(_repository, id);
            }
            return obj;
        }
        /// <summary>
        /// RoleSetting collection: parent goes to the factory, and isTemporary goes to Init.
        /// </summary>
        internal ApplicationBookingStoreRoleSettings CreateApplicationBookingStoreRoleSettings(DataObjectBase parent, bool isTemporary)
        {
            ApplicationBookingStoreRoleSettings obj = _factoryProject.CreateApplicationBookingStoreRoleSettings(parent);
            if (obj != null)
            {
                _factoryInUseProject = true;
                obj.Init(_repository, isTemporary);
            }
            return obj;
        }
        /// <summary>
        /// RoleSetting history; the flag is set after Init, so an exception from Init leaves
        /// _factoryInUseProject as it was.
        /// </summary>
        internal ApplicationBookingStoreRoleSettingHistory CreateApplicationBookingStoreRoleSettingHistory(Repository repository, DataObjectBase parent)
        {
            ApplicationBookingStoreRoleSettingHistory obj = _factoryProject.CreateApplicationBookingStoreRoleSettingHistory(parent);
            if (obj != null)
            {
                obj.Init(repository);
				_factoryInUseProject = true;
            }
            return obj;
        }
        /// <summary>
        /// RoleSetting history list, initialised with the caller's repository and parent.
        /// </summary>
        internal ApplicationBookingStoreRoleSettingHistories CreateApplicationBookingStoreRoleSettingHistories(Repository repository, DataObjectBase parent)
        {
            ApplicationBookingStoreRoleSettingHistories obj = _factoryProject.CreateApplicationBookingStoreRoleSettingHistories();
            if (obj != null)
            {
                obj.Init(repository, parent);
				_factoryInUseProject = true;
            }
            return obj;
        }
	    /// <summary>
	    /// Cached accessor for ApplicationBookingStoreUserPermission on the project factory.
	    /// </summary>
	    internal ApplicationBookingStoreUserPermission CreateApplicationBookingStoreUserPermission(ObjectId id)
	    {
		    return _repository.Cache.GetOrAddObject<ApplicationBookingStoreUserPermission>
			    (id, ()=>CreateApplicationBookingStoreUserPermission(ref id), true);
	    }
        private ApplicationBookingStoreUserPermission CreateApplicationBookingStoreUserPermission(ref ObjectId id)
        {
            // The project factory builds the instance without an id; a null result ends the method
            // with no side effects.
            ApplicationBookingStoreUserPermission obj = _factoryProject.CreateApplicationBookingStoreUserPermission();
            if (obj != null)
            {
                _factoryInUseProject = true;
                obj.Init(_repository, id);
            }
            return obj;
        }
        /// <summary>
        /// UserPermission collection: the cache is bypassed, and the parent goes only to the
        /// factory.
        /// </summary>
        internal ApplicationBookingStoreUserPermissions CreateApplicationBookingStoreUserPermissions(DataObjectBase parent, bool isTemporary)
        {
            ApplicationBookingStoreUserPermissions obj = _factoryProject.CreateApplicationBookingStoreUserPermissions(parent);
            if (obj != null)
            {
                _factoryInUseProject = true;
                obj.Init(_repository, isTemporary);
            }
            return obj;
        }
        /// <summary>
        /// UserPermission history, using the repository passed by the caller rather than
        /// _repository.
        /// </summary>
        internal ApplicationBookingStoreUserPermissionHistory CreateApplicationBookingStoreUserPermissionHistory(Repository repository, DataObjectBase parent)
        {
            ApplicationBookingStoreUserPermissionHistory obj = _factoryProject.CreateApplicationBookingStoreUserPermissionHistory(parent);
            if (obj != null)
            {
                obj.Init(repository);
				_factoryInUseProject = true;
            }
            return obj;
        }
        /// <summary>
        /// UserPermission history list: parent and repository both go to Init.
        /// </summary>
        internal ApplicationBookingStoreUserPermissionHistories CreateApplicationBookingStoreUserPermissionHistories(Repository repository, DataObjectBase parent)
        {
            ApplicationBookingStoreUserPermissionHistories obj = _factoryProject.CreateApplicationBookingStoreUserPermissionHistories();
            if (obj != null)
            {
                obj.Init(repository, parent);
				_factoryInUseProject = true;
            }
            return obj;
        }
	    /// <summary>
	    /// Cached accessor for ApplicationBookingStoreUserSetting, the last type in the class,
	    /// still on the project factory.
	    /// </summary>
	    internal ApplicationBookingStoreUserSetting CreateApplicationBookingStoreUserSetting(ObjectId id)
	    {
		    return _repository.Cache.GetOrAddObject<ApplicationBookingStoreUserSetting>
			    (id, ()=>CreateApplicationBookingStoreUserSetting(ref id), true);
	    }
        private ApplicationBookingStoreUserSetting CreateApplicationBookingStoreUserSetting(ref ObjectId id)
        {
            // If this returns null, neither _factoryInUseProject nor Init is touched.
            ApplicationBookingStoreUserSetting obj = _factoryProject.CreateApplicationBookingStoreUserSetting();
            if (obj != null)
            {
                _factoryInUseProject = true;
                obj.Init(_repository, id);
            }
            return obj;
        }
        /// <summary>
        /// UserSetting collection: the parent goes to the factory, and the manager's repository and
        /// isTemporary go to Init.
        /// </summary>
        internal ApplicationBookingStoreUserSettings CreateApplicationBookingStoreUserSettings(DataObjectBase parent, bool isTemporary)
        {
            ApplicationBookingStoreUserSettings obj = _factoryProject.CreateApplicationBookingStoreUserSettings(parent);
            if (obj != null)
            {
                _factoryInUseProject = true;
                obj.Init(_repository, isTemporary);
            }
            return obj;
        }
        /// <summary>
        /// UserSetting history: the parent goes to the factory, the caller's repository goes to
        /// Init, and the flag is set last.
        /// </summary>
        internal ApplicationBookingStoreUserSettingHistory CreateApplicationBookingStoreUserSettingHistory(Repository repository, DataObjectBase parent)
        {
            ApplicationBookingStoreUserSettingHistory obj = _factoryProject.CreateApplicationBookingStoreUserSettingHistory(parent);
            if (obj != null)
            {
                obj.Init(repository);
				_factoryInUseProject = true;
            }
            return obj;
        }
        /// <summary>
        /// UserSetting history list: the factory takes no arguments, then Init receives repository
        /// and parent before the project flag is set.
        /// </summary>
        internal ApplicationBookingStoreUserSettingHistories CreateApplicationBookingStoreUserSettingHistories(Repository repository, DataObjectBase parent)
        {
            ApplicationBookingStoreUserSettingHistories obj = _factoryProject.CreateApplicationBookingStoreUserSettingHistories();
            if (obj != null)
            {
                obj.Init(repository, parent);
				_factoryInUseProject = true;
            }
            return obj;
        }
	}
}
