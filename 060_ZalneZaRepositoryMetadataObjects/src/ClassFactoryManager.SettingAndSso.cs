/*
 * Builds the Setting and SSO metadata objects for a repository by asking one of two factory
 * objects for a new instance and then binding it to the repository with Init. Setting types come
 * from _factoryProject and mark _factoryInUseProject, while every Sso type comes from _factorySSO
 * and marks _factoryInUseSSO; each flag is set only when the factory returned a non-null object.
 * Single objects looked up by ObjectId are built inside a delegate handed to
 * _repository.Cache.GetOrAddObject, so the factory and Init run only when the cache calls that
 * delegate. Collections are created with their parent and initialised with the temporary flag,
 * history objects take the caller's repository rather than _repository, and history collections
 * get their parent through Init instead of the factory. A null from a factory is passed back to
 * the caller unchanged and Init is skipped.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
    using ZalneZa.Common;

    public sealed partial class ClassFactoryManager
    {
        /// <summary>
        /// Returns a SettingType for id through the repository cache. The factory call and Init
        /// live inside the delegate, so nothing is built unless the cache invokes it, and the
        /// method returns whatever GetOrAddObject returns rather than the delegate's local object
        /// directly.
        /// </summary>
        internal SettingType CreateSettingType(ObjectId id)
        {
            return this._repository.Cache.GetOrAddObject<SettingType>(id, delegate {
                SettingType type = this._factoryProject.CreateSettingType();
                // Example: if the factory returns null, type stays null, Init is not called,
                // _factoryInUseProject keeps its earlier value, and null is what the delegate
                // gives the cache.
                if (type != null)
                {
                    // The flag is raised before Init, so an exception from Init still leaves
                    // _factoryInUseProject true; this file only ever sets the flag to true.
                    this._factoryInUseProject = true;
                    // Init receives the same id that was used as the cache key.
                    type.Init(this._repository, id);
                }
                return type;
            }, true);
        }

        /// <summary>
        /// Creates a SettingTypes collection without touching the cache, so each call asks the
        /// factory again. The parent goes only to the factory; Init gets this manager's repository
        /// and the isTemporary flag.
        /// </summary>
        internal SettingTypes CreateSettingTypes(DataObjectBase parent, bool isTemporary)
        {
            SettingTypes types = this._factoryProject.CreateSettingTypes(parent);
            if (types != null)
            {
                this._factoryInUseProject = true;
                types.Init(this._repository, isTemporary);
            }
            return types;
        }

        /// <summary>
        /// Cache-backed SettingValue by id, built the same way as CreateSettingType; the factory's
        /// parameterless CreateSettingValue runs only from inside the delegate.
        /// </summary>
        internal SettingValue CreateSettingValue(ObjectId id)
        {
            return this._repository.Cache.GetOrAddObject<SettingValue>(id, delegate {
                SettingValue value2 = this._factoryProject.CreateSettingValue();
                // A null value2 skips both Init and the flag, and the cache is handed that null.
                if (value2 != null)
                {
                    this._factoryInUseProject = true;
                    value2.Init(this._repository, id);
                }
                return value2;
            }, true);
        }

        /// <summary>
        /// Uncached SettingValues collection: the parent reaches only the factory and isTemporary
        /// reaches only Init.
        /// </summary>
        internal SettingValues CreateSettingValues(DataObjectBase parent, bool isTemporary)
        {
            SettingValues values = this._factoryProject.CreateSettingValues(parent);
            if (values != null)
            {
                this._factoryInUseProject = true;
                values.Init(this._repository, isTemporary);
            }
            return values;
        }

        /// <summary>
        /// Not cached, and Init uses the repository argument instead of this._repository, so the
        /// history is bound to whatever repository the caller passes. The parent is consumed by the
        /// factory only.
        /// </summary>
        internal SettingValueHistory CreateSettingValueHistory(Repository repository, DataObjectBase parent)
        {
            SettingValueHistory history = this._factoryProject.CreateSettingValueHistory(parent);
            if (history != null)
            {
                // Here Init runs before the flag is set, the reverse of the cached and collection
                // methods: if Init throws, this call leaves _factoryInUseProject unchanged.
                history.Init(repository);
                this._factoryInUseProject = true;
            }
            return history;
        }

        /// <summary>
        /// The factory's CreateSettingValueHistories takes no parent; the parent reaches the
        /// histories collection only through Init, together with the caller's repository.
        /// </summary>
        internal SettingValueHistories CreateSettingValueHistories(Repository repository, DataObjectBase parent)
        {
            SettingValueHistories histories = this._factoryProject.CreateSettingValueHistories();
            if (histories != null)
            {
                histories.Init(repository, parent);
                // As in the single-history method, the flag is raised only after Init has
                // returned.
                this._factoryInUseProject = true;
            }
            return histories;
        }

        /// <summary>
        /// Same cache-backed construction as CreateSettingType, but the object comes from
        /// _factorySSO and a non-null result raises _factoryInUseSSO, leaving _factoryInUseProject
        /// alone.
        /// </summary>
        internal SsoCustomGroup CreateSsoCustomGroup(ObjectId id)
        {
            return this._repository.Cache.GetOrAddObject<SsoCustomGroup>(id, delegate {
                SsoCustomGroup group = this._factorySSO.CreateSsoCustomGroup();
                if (group != null)
                {
                    // Raised before Init, so it stays true even if Init throws for this group.
                    this._factoryInUseSSO = true;
                    group.Init(this._repository, id);
                }
                return group;
            }, true);
        }

        /// <summary>
        /// Builds a new SsoCustomGroups collection on every call; a null from the SSO factory skips
        /// Init and leaves _factoryInUseSSO untouched.
        /// </summary>
        internal SsoCustomGroups CreateSsoCustomGroups(DataObjectBase parent, bool isTemporary)
        {
            SsoCustomGroups groups = this._factorySSO.CreateSsoCustomGroups(parent);
            if (groups != null)
            {
                this._factoryInUseSSO = true;
                groups.Init(this._repository, isTemporary);
            }
            return groups;
        }

        /// <summary>
        /// History for a custom group, bound through Init to the repository argument; the parent is
        /// used only by the SSO factory.
        /// </summary>
        internal SsoCustomGroupHistory CreateSsoCustomGroupHistory(Repository repository, DataObjectBase parent)
        {
            SsoCustomGroupHistory history = this._factorySSO.CreateSsoCustomGroupHistory(parent);
            if (history != null)
            {
                // Init first, flag second: a throwing Init means _factoryInUseSSO is not raised by
                // this call.
                history.Init(repository);
                this._factoryInUseSSO = true;
            }
            return history;
        }

        /// <summary>
        /// Parent and repository both go to Init because the SSO factory's histories creator takes
        /// no arguments; a null from it is returned with no other effect.
        /// </summary>
        internal SsoCustomGroupHistories CreateSsoCustomGroupHistories(Repository repository, DataObjectBase parent)
        {
            SsoCustomGroupHistories histories = this._factorySSO.CreateSsoCustomGroupHistories();
            if (histories != null)
            {
                histories.Init(repository, parent);
                this._factoryInUseSSO = true;
            }
            return histories;
        }

        /// <summary>
        /// Cache-backed SsoCustomGroupManualGroup keyed by id. The SSO factory is called only when
        /// the cache runs the delegate, and the result of GetOrAddObject is what the caller
        /// receives.
        /// </summary>
        internal SsoCustomGroupManualGroup CreateSsoCustomGroupManualGroup(ObjectId id)
        {
            return this._repository.Cache.GetOrAddObject<SsoCustomGroupManualGroup>(id, delegate {
                SsoCustomGroupManualGroup group = this._factorySSO.CreateSsoCustomGroupManualGroup();
                if (group != null)
                {
                    this._factoryInUseSSO = true;
                    group.Init(this._repository, id);
                }
                return group;
            }, true);
        }

        /// <summary>
        /// Collection counterpart of CreateSsoCustomGroupManualGroup: nothing is cached, the parent
        /// goes to the factory, and isTemporary goes to Init.
        /// </summary>
        internal SsoCustomGroupManualGroups CreateSsoCustomGroupManualGroups(DataObjectBase parent, bool isTemporary)
        {
            SsoCustomGroupManualGroups groups = this._factorySSO.CreateSsoCustomGroupManualGroups(parent);
            if (groups != null)
            {
                this._factoryInUseSSO = true;
                groups.Init(this._repository, isTemporary);
            }
            return groups;
        }

        /// <summary>
        /// The caller supplies both repository and parent; only repository reaches Init, and
        /// _factoryInUseSSO is raised after Init returns.
        /// </summary>
        internal SsoCustomGroupManualGroupHistory CreateSsoCustomGroupManualGroupHistory(Repository repository, DataObjectBase parent)
        {
            SsoCustomGroupManualGroupHistory history = this._factorySSO.CreateSsoCustomGroupManualGroupHistory(parent);
            if (history != null)
            {
                history.Init(repository);
                this._factoryInUseSSO = true;
            }
            return history;
        }

        /// <summary>
        /// Histories for SsoCustomGroupManualGroup: a parameterless factory call, then
        /// Init(repository, parent), then the flag, with all three skipped after the first if the
        /// factory returns null.
        /// </summary>
        internal SsoCustomGroupManualGroupHistories CreateSsoCustomGroupManualGroupHistories(Repository repository, DataObjectBase parent)
        {
            SsoCustomGroupManualGroupHistories histories = this._factorySSO.CreateSsoCustomGroupManualGroupHistories();
            if (histories != null)
            {
                histories.Init(repository, parent);
                this._factoryInUseSSO = true;
            }
            return histories;
        }

        /// <summary>
        /// Cache-backed SsoCustomGroupPropertyValue by id; when the SSO factory yields null, the
        /// delegate returns null to the cache and Init is never reached.
        /// </summary>
        internal SsoCustomGroupPropertyValue CreateSsoCustomGroupPropertyValue(ObjectId id)
        {
            return this._repository.Cache.GetOrAddObject<SsoCustomGroupPropertyValue>(id, delegate {
                SsoCustomGroupPropertyValue value2 = this._factorySSO.CreateSsoCustomGroupPropertyValue();
                if (value2 != null)
                {
                    this._factoryInUseSSO = true;
                    // The delegate uses this._repository, not a repository parameter, so the
                    // object is bound to the manager's own repository.
                    value2.Init(this._repository, id);
                }
                return value2;
            }, true);
        }

        /// <summary>
        /// Returns a new SsoCustomGroupPropertyValues per call, initialised with this manager's
        /// _repository; the parent does not decide which repository Init receives.
        /// </summary>
        internal SsoCustomGroupPropertyValues CreateSsoCustomGroupPropertyValues(DataObjectBase parent, bool isTemporary)
        {
            SsoCustomGroupPropertyValues values = this._factorySSO.CreateSsoCustomGroupPropertyValues(parent);
            if (values != null)
            {
                this._factoryInUseSSO = true;
                values.Init(this._repository, isTemporary);
            }
            return values;
        }

        /// <summary>
        /// History built from parent by the SSO factory; Init receives the repository passed in,
        /// not _repository.
        /// </summary>
        internal SsoCustomGroupPropertyValueHistory CreateSsoCustomGroupPropertyValueHistory(Repository repository, DataObjectBase parent)
        {
            SsoCustomGroupPropertyValueHistory history = this._factorySSO.CreateSsoCustomGroupPropertyValueHistory(parent);
            if (history != null)
            {
                history.Init(repository);
                this._factoryInUseSSO = true;
            }
            return history;
        }

        /// <summary>
        /// Histories collection whose parent is set through Init; when the factory gives null, the
        /// method returns null without setting the flag.
        /// </summary>
        internal SsoCustomGroupPropertyValueHistories CreateSsoCustomGroupPropertyValueHistories(Repository repository, DataObjectBase parent)
        {
            SsoCustomGroupPropertyValueHistories histories = this._factorySSO.CreateSsoCustomGroupPropertyValueHistories();
            if (histories != null)
            {
                histories.Init(repository, parent);
                this._factoryInUseSSO = true;
            }
            return histories;
        }

        /// <summary>
        /// Cache-backed SsoCustomGroupRole by id. The delegate captures id and this, so Init
        /// receives exactly the id passed to this call.
        /// </summary>
        internal SsoCustomGroupRole CreateSsoCustomGroupRole(ObjectId id)
        {
            return this._repository.Cache.GetOrAddObject<SsoCustomGroupRole>(id, delegate {
                SsoCustomGroupRole role = this._factorySSO.CreateSsoCustomGroupRole();
                if (role != null)
                {
                    this._factoryInUseSSO = true;
                    role.Init(this._repository, id);
                }
                return role;
            }, true);
        }

        /// <summary>
        /// Roles collection built per call with no cache involvement; isTemporary is forwarded to
        /// Init as given.
        /// </summary>
        internal SsoCustomGroupRoles CreateSsoCustomGroupRoles(DataObjectBase parent, bool isTemporary)
        {
            SsoCustomGroupRoles roles = this._factorySSO.CreateSsoCustomGroupRoles(parent);
            if (roles != null)
            {
                this._factoryInUseSSO = true;
                roles.Init(this._repository, isTemporary);
            }
            return roles;
        }

        /// <summary>
        /// Role history: Init(repository) precedes the flag, so a throwing Init leaves
        /// _factoryInUseSSO as it was before the call.
        /// </summary>
        internal SsoCustomGroupRoleHistory CreateSsoCustomGroupRoleHistory(Repository repository, DataObjectBase parent)
        {
            SsoCustomGroupRoleHistory history = this._factorySSO.CreateSsoCustomGroupRoleHistory(parent);
            if (history != null)
            {
                history.Init(repository);
                this._factoryInUseSSO = true;
            }
            return history;
        }

        /// <summary>
        /// Role histories: an argument-free factory call, then Init with the caller's repository
        /// and parent.
        /// </summary>
        internal SsoCustomGroupRoleHistories CreateSsoCustomGroupRoleHistories(Repository repository, DataObjectBase parent)
        {
            SsoCustomGroupRoleHistories histories = this._factorySSO.CreateSsoCustomGroupRoleHistories();
            if (histories != null)
            {
                histories.Init(repository, parent);
                this._factoryInUseSSO = true;
            }
            return histories;
        }

        /// <summary>
        /// Cache-backed SsoCustomUser keyed by id; the manager's own _repository, not a parameter,
        /// is passed to Init.
        /// </summary>
        internal SsoCustomUser CreateSsoCustomUser(ObjectId id)
        {
            return this._repository.Cache.GetOrAddObject<SsoCustomUser>(id, delegate {
                SsoCustomUser user = this._factorySSO.CreateSsoCustomUser();
                if (user != null)
                {
                    // Set before Init, matching every other cached creator in this file.
                    this._factoryInUseSSO = true;
                    user.Init(this._repository, id);
                }
                return user;
            }, true);
        }

        /// <summary>
        /// Users collection: the factory receives parent, Init receives _repository and
        /// isTemporary, and nothing is cached.
        /// </summary>
        internal SsoCustomUsers CreateSsoCustomUsers(DataObjectBase parent, bool isTemporary)
        {
            SsoCustomUsers users = this._factorySSO.CreateSsoCustomUsers(parent);
            if (users != null)
            {
                this._factoryInUseSSO = true;
                users.Init(this._repository, isTemporary);
            }
            return users;
        }

        /// <summary>
        /// User history: Init sees only the caller's repository, while the parent goes to the SSO
        /// factory.
        /// </summary>
        internal SsoCustomUserHistory CreateSsoCustomUserHistory(Repository repository, DataObjectBase parent)
        {
            SsoCustomUserHistory history = this._factorySSO.CreateSsoCustomUserHistory(parent);
            if (history != null)
            {
                history.Init(repository);
                this._factoryInUseSSO = true;
            }
            return history;
        }

        /// <summary>
        /// User histories: the factory call takes no arguments and the parent arrives through Init.
        /// </summary>
        internal SsoCustomUserHistories CreateSsoCustomUserHistories(Repository repository, DataObjectBase parent)
        {
            SsoCustomUserHistories histories = this._factorySSO.CreateSsoCustomUserHistories();
            if (histories != null)
            {
                histories.Init(repository, parent);
                this._factoryInUseSSO = true;
            }
            return histories;
        }

        /// <summary>
        /// SsoCustomUserManualGroup by id via the cache; a null factory result is still what the
        /// delegate returns, and whatever GetOrAddObject then returns goes back to the caller.
        /// </summary>
        internal SsoCustomUserManualGroup CreateSsoCustomUserManualGroup(ObjectId id)
        {
            return this._repository.Cache.GetOrAddObject<SsoCustomUserManualGroup>(id, delegate {
                SsoCustomUserManualGroup group = this._factorySSO.CreateSsoCustomUserManualGroup();
                if (group != null)
                {
                    this._factoryInUseSSO = true;
                    group.Init(this._repository, id);
                }
                return group;
            }, true);
        }

        /// <summary>
        /// Uncached collection of SsoCustomUserManualGroup objects; the parent steers the factory,
        /// while isTemporary and _repository go to Init.
        /// </summary>
        internal SsoCustomUserManualGroups CreateSsoCustomUserManualGroups(DataObjectBase parent, bool isTemporary)
        {
            SsoCustomUserManualGroups groups = this._factorySSO.CreateSsoCustomUserManualGroups(parent);
            if (groups != null)
            {
                this._factoryInUseSSO = true;
                groups.Init(this._repository, isTemporary);
            }
            return groups;
        }

        /// <summary>
        /// A null history from the factory is returned directly, with neither Init nor the flag
        /// touched.
        /// </summary>
        internal SsoCustomUserManualGroupHistory CreateSsoCustomUserManualGroupHistory(Repository repository, DataObjectBase parent)
        {
            SsoCustomUserManualGroupHistory history = this._factorySSO.CreateSsoCustomUserManualGroupHistory(parent);
            if (history != null)
            {
                history.Init(repository);
                this._factoryInUseSSO = true;
            }
            return history;
        }

        /// <summary>
        /// Histories for SsoCustomUserManualGroup, with the parent supplied through Init rather
        /// than the factory.
        /// </summary>
        internal SsoCustomUserManualGroupHistories CreateSsoCustomUserManualGroupHistories(Repository repository, DataObjectBase parent)
        {
            SsoCustomUserManualGroupHistories histories = this._factorySSO.CreateSsoCustomUserManualGroupHistories();
            if (histories != null)
            {
                histories.Init(repository, parent);
                this._factoryInUseSSO = true;
            }
            return histories;
        }

        /// <summary>
        /// Cache-backed SsoCustomUserPropertyValue; the SSO factory call and Init happen only
        /// inside the delegate.
        /// </summary>
        internal SsoCustomUserPropertyValue CreateSsoCustomUserPropertyValue(ObjectId id)
        {
            return this._repository.Cache.GetOrAddObject<SsoCustomUserPropertyValue>(id, delegate {
                SsoCustomUserPropertyValue value2 = this._factorySSO.CreateSsoCustomUserPropertyValue();
                if (value2 != null)
                {
                    this._factoryInUseSSO = true;
                    value2.Init(this._repository, id);
                }
                return value2;
            }, true);
        }

        /// <summary>
        /// New SsoCustomUserPropertyValues on every call, initialised with isTemporary; calling
        /// twice yields two separate factory calls.
        /// </summary>
        internal SsoCustomUserPropertyValues CreateSsoCustomUserPropertyValues(DataObjectBase parent, bool isTemporary)
        {
            SsoCustomUserPropertyValues values = this._factorySSO.CreateSsoCustomUserPropertyValues(parent);
            if (values != null)
            {
                this._factoryInUseSSO = true;
                values.Init(this._repository, isTemporary);
            }
            return values;
        }

        /// <summary>
        /// Property-value history bound through Init to the caller's repository; the flag is set
        /// after that Init.
        /// </summary>
        internal SsoCustomUserPropertyValueHistory CreateSsoCustomUserPropertyValueHistory(Repository repository, DataObjectBase parent)
        {
            SsoCustomUserPropertyValueHistory history = this._factorySSO.CreateSsoCustomUserPropertyValueHistory(parent);
            if (history != null)
            {
                history.Init(repository);
                this._factoryInUseSSO = true;
            }
            return history;
        }

        /// <summary>
        /// Property-value histories: the caller's repository and parent are both handed to Init.
        /// </summary>
        internal SsoCustomUserPropertyValueHistories CreateSsoCustomUserPropertyValueHistories(Repository repository, DataObjectBase parent)
        {
            SsoCustomUserPropertyValueHistories histories = this._factorySSO.CreateSsoCustomUserPropertyValueHistories();
            if (histories != null)
            {
                histories.Init(repository, parent);
                this._factoryInUseSSO = true;
            }
            return histories;
        }

        /// <summary>
        /// Cache-backed SsoCustomUserRole by id; a non-null role raises _factoryInUseSSO before
        /// Init runs.
        /// </summary>
        internal SsoCustomUserRole CreateSsoCustomUserRole(ObjectId id)
        {
            return this._repository.Cache.GetOrAddObject<SsoCustomUserRole>(id, delegate {
                SsoCustomUserRole role = this._factorySSO.CreateSsoCustomUserRole();
                if (role != null)
                {
                    this._factoryInUseSSO = true;
                    role.Init(this._repository, id);
                }
                return role;
            }, true);
        }

        /// <summary>
        /// SsoCustomUserRoles collection created fresh each call; a null result short-circuits
        /// Init.
        /// </summary>
        internal SsoCustomUserRoles CreateSsoCustomUserRoles(DataObjectBase parent, bool isTemporary)
        {
            SsoCustomUserRoles roles = this._factorySSO.CreateSsoCustomUserRoles(parent);
            if (roles != null)
            {
                this._factoryInUseSSO = true;
                roles.Init(this._repository, isTemporary);
            }
            return roles;
        }

        /// <summary>
        /// Role history for custom users; Init takes only the repository argument, and the parent
        /// was already consumed by the factory.
        /// </summary>
        internal SsoCustomUserRoleHistory CreateSsoCustomUserRoleHistory(Repository repository, DataObjectBase parent)
        {
            SsoCustomUserRoleHistory history = this._factorySSO.CreateSsoCustomUserRoleHistory(parent);
            if (history != null)
            {
                history.Init(repository);
                this._factoryInUseSSO = true;
            }
            return history;
        }

        /// <summary>
        /// Role histories for custom users; the empty factory call means the parent's only route
        /// into the object is Init.
        /// </summary>
        internal SsoCustomUserRoleHistories CreateSsoCustomUserRoleHistories(Repository repository, DataObjectBase parent)
        {
            SsoCustomUserRoleHistories histories = this._factorySSO.CreateSsoCustomUserRoleHistories();
            if (histories != null)
            {
                histories.Init(repository, parent);
                this._factoryInUseSSO = true;
            }
            return histories;
        }

        /// <summary>
        /// Cache-backed SsoGlobalPropertyValue; as with the other cached creators, the return value
        /// is what the cache hands back.
        /// </summary>
        internal SsoGlobalPropertyValue CreateSsoGlobalPropertyValue(ObjectId id)
        {
            return this._repository.Cache.GetOrAddObject<SsoGlobalPropertyValue>(id, delegate {
                SsoGlobalPropertyValue value2 = this._factorySSO.CreateSsoGlobalPropertyValue();
                if (value2 != null)
                {
                    this._factoryInUseSSO = true;
                    // Init gets the captured id and this._repository, the same pair every cached
                    // creator here passes.
                    value2.Init(this._repository, id);
                }
                return value2;
            }, true);
        }

        /// <summary>
        /// Global property values collection; the parent is given to the factory, and Init gets
        /// only the repository and isTemporary.
        /// </summary>
        internal SsoGlobalPropertyValues CreateSsoGlobalPropertyValues(DataObjectBase parent, bool isTemporary)
        {
            SsoGlobalPropertyValues values = this._factorySSO.CreateSsoGlobalPropertyValues(parent);
            if (values != null)
            {
                this._factoryInUseSSO = true;
                values.Init(this._repository, isTemporary);
            }
            return values;
        }

        /// <summary>
        /// Global property value history, initialised with the repository argument after the
        /// factory builds it from parent.
        /// </summary>
        internal SsoGlobalPropertyValueHistory CreateSsoGlobalPropertyValueHistory(Repository repository, DataObjectBase parent)
        {
            SsoGlobalPropertyValueHistory history = this._factorySSO.CreateSsoGlobalPropertyValueHistory(parent);
            if (history != null)
            {
                history.Init(repository);
                this._factoryInUseSSO = true;
            }
            return history;
        }

        /// <summary>
        /// Global property value histories; a null factory result returns null and leaves
        /// _factoryInUseSSO as it was.
        /// </summary>
        internal SsoGlobalPropertyValueHistories CreateSsoGlobalPropertyValueHistories(Repository repository, DataObjectBase parent)
        {
            SsoGlobalPropertyValueHistories histories = this._factorySSO.CreateSsoGlobalPropertyValueHistories();
            if (histories != null)
            {
                histories.Init(repository, parent);
                this._factoryInUseSSO = true;
            }
            return histories;
        }

        /// <summary>
        /// Cache-backed SsoManualGroup by id; _factoryInUseSSO rises only if the SSO factory
        /// actually returned an object.
        /// </summary>
        internal SsoManualGroup CreateSsoManualGroup(ObjectId id)
        {
            return this._repository.Cache.GetOrAddObject<SsoManualGroup>(id, delegate {
                SsoManualGroup group = this._factorySSO.CreateSsoManualGroup();
                if (group != null)
                {
                    this._factoryInUseSSO = true;
                    group.Init(this._repository, id);
                }
                return group;
            }, true);
        }

        /// <summary>
        /// Manual groups collection, uncached; the same parent always goes to the factory and never
        /// to Init.
        /// </summary>
        internal SsoManualGroups CreateSsoManualGroups(DataObjectBase parent, bool isTemporary)
        {
            SsoManualGroups groups = this._factorySSO.CreateSsoManualGroups(parent);
            if (groups != null)
            {
                this._factoryInUseSSO = true;
                groups.Init(this._repository, isTemporary);
            }
            return groups;
        }

        /// <summary>
        /// Manual group history: the flag follows Init, so a failed Init leaves it unset by this
        /// call.
        /// </summary>
        internal SsoManualGroupHistory CreateSsoManualGroupHistory(Repository repository, DataObjectBase parent)
        {
            SsoManualGroupHistory history = this._factorySSO.CreateSsoManualGroupHistory(parent);
            if (history != null)
            {
                history.Init(repository);
                this._factoryInUseSSO = true;
            }
            return history;
        }

        /// <summary>
        /// Manual group histories; Init receives the parent because the factory creator has no
        /// parameter for it.
        /// </summary>
        internal SsoManualGroupHistories CreateSsoManualGroupHistories(Repository repository, DataObjectBase parent)
        {
            SsoManualGroupHistories histories = this._factorySSO.CreateSsoManualGroupHistories();
            if (histories != null)
            {
                histories.Init(repository, parent);
                this._factoryInUseSSO = true;
            }
            return histories;
        }

        /// <summary>
        /// Cache-backed SsoManualGroupPropertyValue by id; the delegate body runs only if the cache
        /// calls it.
        /// </summary>
        internal SsoManualGroupPropertyValue CreateSsoManualGroupPropertyValue(ObjectId id)
        {
            return this._repository.Cache.GetOrAddObject<SsoManualGroupPropertyValue>(id, delegate {
                SsoManualGroupPropertyValue value2 = this._factorySSO.CreateSsoManualGroupPropertyValue();
                if (value2 != null)
                {
                    this._factoryInUseSSO = true;
                    value2.Init(this._repository, id);
                }
                return value2;
            }, true);
        }

        /// <summary>
        /// Manual-group property values collection; isTemporary flows straight into Init.
        /// </summary>
        internal SsoManualGroupPropertyValues CreateSsoManualGroupPropertyValues(DataObjectBase parent, bool isTemporary)
        {
            SsoManualGroupPropertyValues values = this._factorySSO.CreateSsoManualGroupPropertyValues(parent);
            if (values != null)
            {
                this._factoryInUseSSO = true;
                values.Init(this._repository, isTemporary);
            }
            return values;
        }

        /// <summary>
        /// History for a manual-group property value; the repository argument, not _repository,
        /// reaches Init.
        /// </summary>
        internal SsoManualGroupPropertyValueHistory CreateSsoManualGroupPropertyValueHistory(Repository repository, DataObjectBase parent)
        {
            SsoManualGroupPropertyValueHistory history = this._factorySSO.CreateSsoManualGroupPropertyValueHistory(parent);
            if (history != null)
            {
                history.Init(repository);
                this._factoryInUseSSO = true;
            }
            return history;
        }

        /// <summary>
        /// Histories for manual-group property values; the parent is routed through Init.
        /// </summary>
        internal SsoManualGroupPropertyValueHistories CreateSsoManualGroupPropertyValueHistories(Repository repository, DataObjectBase parent)
        {
            SsoManualGroupPropertyValueHistories histories = this._factorySSO.CreateSsoManualGroupPropertyValueHistories();
            if (histories != null)
            {
                histories.Init(repository, parent);
                this._factoryInUseSSO = true;
            }
            return histories;
        }

        /// <summary>
        /// Cache-backed SsoManualGroupRole; a null role is returned through the cache with no Init
        /// and no flag.
        /// </summary>
        internal SsoManualGroupRole CreateSsoManualGroupRole(ObjectId id)
        {
            return this._repository.Cache.GetOrAddObject<SsoManualGroupRole>(id, delegate {
                SsoManualGroupRole role = this._factorySSO.CreateSsoManualGroupRole();
                if (role != null)
                {
                    this._factoryInUseSSO = true;
                    role.Init(this._repository, id);
                }
                return role;
            }, true);
        }

        /// <summary>
        /// Manual group roles collection, rebuilt by the factory on each call.
        /// </summary>
        internal SsoManualGroupRoles CreateSsoManualGroupRoles(DataObjectBase parent, bool isTemporary)
        {
            SsoManualGroupRoles roles = this._factorySSO.CreateSsoManualGroupRoles(parent);
            if (roles != null)
            {
                this._factoryInUseSSO = true;
                roles.Init(this._repository, isTemporary);
            }
            return roles;
        }

        /// <summary>
        /// Manual group role history; Init(repository) happens before the flag is raised.
        /// </summary>
        internal SsoManualGroupRoleHistory CreateSsoManualGroupRoleHistory(Repository repository, DataObjectBase parent)
        {
            SsoManualGroupRoleHistory history = this._factorySSO.CreateSsoManualGroupRoleHistory(parent);
            if (history != null)
            {
                history.Init(repository);
                this._factoryInUseSSO = true;
            }
            return history;
        }

        /// <summary>
        /// Manual group role histories; a parameterless factory call, then Init with repository and
        /// parent.
        /// </summary>
        internal SsoManualGroupRoleHistories CreateSsoManualGroupRoleHistories(Repository repository, DataObjectBase parent)
        {
            SsoManualGroupRoleHistories histories = this._factorySSO.CreateSsoManualGroupRoleHistories();
            if (histories != null)
            {
                histories.Init(repository, parent);
                this._factoryInUseSSO = true;
            }
            return histories;
        }

        /// <summary>
        /// Cache-backed SsoManualUser by id, bound to this manager's _repository through Init.
        /// </summary>
        internal SsoManualUser CreateSsoManualUser(ObjectId id)
        {
            return this._repository.Cache.GetOrAddObject<SsoManualUser>(id, delegate {
                SsoManualUser user = this._factorySSO.CreateSsoManualUser();
                if (user != null)
                {
                    this._factoryInUseSSO = true;
                    user.Init(this._repository, id);
                }
                return user;
            }, true);
        }

        /// <summary>
        /// Manual users collection; nothing here caches it, so each call produces the factory's
        /// current result.
        /// </summary>
        internal SsoManualUsers CreateSsoManualUsers(DataObjectBase parent, bool isTemporary)
        {
            SsoManualUsers users = this._factorySSO.CreateSsoManualUsers(parent);
            if (users != null)
            {
                this._factoryInUseSSO = true;
                users.Init(this._repository, isTemporary);
            }
            return users;
        }

        /// <summary>
        /// Manual user history; the parent goes to the factory and the caller's repository goes to
        /// Init.
        /// </summary>
        internal SsoManualUserHistory CreateSsoManualUserHistory(Repository repository, DataObjectBase parent)
        {
            SsoManualUserHistory history = this._factorySSO.CreateSsoManualUserHistory(parent);
            if (history != null)
            {
                history.Init(repository);
                this._factoryInUseSSO = true;
            }
            return history;
        }

        /// <summary>
        /// Manual user histories; when the factory returns an object, both repository and parent go
        /// to Init.
        /// </summary>
        internal SsoManualUserHistories CreateSsoManualUserHistories(Repository repository, DataObjectBase parent)
        {
            SsoManualUserHistories histories = this._factorySSO.CreateSsoManualUserHistories();
            if (histories != null)
            {
                histories.Init(repository, parent);
                this._factoryInUseSSO = true;
            }
            return histories;
        }

        /// <summary>
        /// Cache-backed SsoManualUserManualGroup keyed by id; the factory is reached only through
        /// the delegate.
        /// </summary>
        internal SsoManualUserManualGroup CreateSsoManualUserManualGroup(ObjectId id)
        {
            return this._repository.Cache.GetOrAddObject<SsoManualUserManualGroup>(id, delegate {
                SsoManualUserManualGroup group = this._factorySSO.CreateSsoManualUserManualGroup();
                if (group != null)
                {
                    this._factoryInUseSSO = true;
                    group.Init(this._repository, id);
                }
                return group;
            }, true);
        }

        /// <summary>
        /// Collection for SsoManualUserManualGroup; the parent goes to the factory and isTemporary
        /// to Init.
        /// </summary>
        internal SsoManualUserManualGroups CreateSsoManualUserManualGroups(DataObjectBase parent, bool isTemporary)
        {
            SsoManualUserManualGroups groups = this._factorySSO.CreateSsoManualUserManualGroups(parent);
            if (groups != null)
            {
                this._factoryInUseSSO = true;
                groups.Init(this._repository, isTemporary);
            }
            return groups;
        }

        /// <summary>
        /// History for SsoManualUserManualGroup; Init runs with the repository argument, then the
        /// flag is set.
        /// </summary>
        internal SsoManualUserManualGroupHistory CreateSsoManualUserManualGroupHistory(Repository repository, DataObjectBase parent)
        {
            SsoManualUserManualGroupHistory history = this._factorySSO.CreateSsoManualUserManualGroupHistory(parent);
            if (history != null)
            {
                history.Init(repository);
                this._factoryInUseSSO = true;
            }
            return history;
        }

        /// <summary>
        /// Histories for SsoManualUserManualGroup; the parent is given through Init, not the
        /// factory.
        /// </summary>
        internal SsoManualUserManualGroupHistories CreateSsoManualUserManualGroupHistories(Repository repository, DataObjectBase parent)
        {
            SsoManualUserManualGroupHistories histories = this._factorySSO.CreateSsoManualUserManualGroupHistories();
            if (histories != null)
            {
                histories.Init(repository, parent);
                this._factoryInUseSSO = true;
            }
            return histories;
        }

        /// <summary>
        /// Cache-backed SsoManualUserPropertyValue; a null from the factory is what the cache
        /// receives.
        /// </summary>
        internal SsoManualUserPropertyValue CreateSsoManualUserPropertyValue(ObjectId id)
        {
            return this._repository.Cache.GetOrAddObject<SsoManualUserPropertyValue>(id, delegate {
                SsoManualUserPropertyValue value2 = this._factorySSO.CreateSsoManualUserPropertyValue();
                if (value2 != null)
                {
                    this._factoryInUseSSO = true;
                    value2.Init(this._repository, id);
                }
                return value2;
            }, true);
        }

        /// <summary>
        /// Manual user property values collection, uncached, initialised with _repository and
        /// isTemporary.
        /// </summary>
        internal SsoManualUserPropertyValues CreateSsoManualUserPropertyValues(DataObjectBase parent, bool isTemporary)
        {
            SsoManualUserPropertyValues values = this._factorySSO.CreateSsoManualUserPropertyValues(parent);
            if (values != null)
            {
                this._factoryInUseSSO = true;
                values.Init(this._repository, isTemporary);
            }
            return values;
        }

        /// <summary>
        /// Manual user property value history; a throwing Init means this call never sets
        /// _factoryInUseSSO.
        /// </summary>
        internal SsoManualUserPropertyValueHistory CreateSsoManualUserPropertyValueHistory(Repository repository, DataObjectBase parent)
        {
            SsoManualUserPropertyValueHistory history = this._factorySSO.CreateSsoManualUserPropertyValueHistory(parent);
            if (history != null)
            {
                history.Init(repository);
                this._factoryInUseSSO = true;
            }
            return history;
        }

        /// <summary>
        /// Manual user property value histories; the factory takes no arguments and Init takes
        /// repository and parent.
        /// </summary>
        internal SsoManualUserPropertyValueHistories CreateSsoManualUserPropertyValueHistories(Repository repository, DataObjectBase parent)
        {
            SsoManualUserPropertyValueHistories histories = this._factorySSO.CreateSsoManualUserPropertyValueHistories();
            if (histories != null)
            {
                histories.Init(repository, parent);
                this._factoryInUseSSO = true;
            }
            return histories;
        }

        /// <summary>
        /// Cache-backed SsoManualUserRole; the flag is raised before Init, as in the other cached
        /// creators.
        /// </summary>
        internal SsoManualUserRole CreateSsoManualUserRole(ObjectId id)
        {
            return this._repository.Cache.GetOrAddObject<SsoManualUserRole>(id, delegate {
                SsoManualUserRole role = this._factorySSO.CreateSsoManualUserRole();
                if (role != null)
                {
                    this._factoryInUseSSO = true;
                    role.Init(this._repository, id);
                }
                return role;
            }, true);
        }

        /// <summary>
        /// Manual user roles collection, built on each call from the parent by the SSO factory.
        /// </summary>
        internal SsoManualUserRoles CreateSsoManualUserRoles(DataObjectBase parent, bool isTemporary)
        {
            SsoManualUserRoles roles = this._factorySSO.CreateSsoManualUserRoles(parent);
            if (roles != null)
            {
                this._factoryInUseSSO = true;
                roles.Init(this._repository, isTemporary);
            }
            return roles;
        }

        /// <summary>
        /// Manual user role history; the caller's repository is what Init binds it to.
        /// </summary>
        internal SsoManualUserRoleHistory CreateSsoManualUserRoleHistory(Repository repository, DataObjectBase parent)
        {
            SsoManualUserRoleHistory history = this._factorySSO.CreateSsoManualUserRoleHistory(parent);
            if (history != null)
            {
                history.Init(repository);
                this._factoryInUseSSO = true;
            }
            return history;
        }

        /// <summary>
        /// Manual user role histories; the parent is supplied only through Init.
        /// </summary>
        internal SsoManualUserRoleHistories CreateSsoManualUserRoleHistories(Repository repository, DataObjectBase parent)
        {
            SsoManualUserRoleHistories histories = this._factorySSO.CreateSsoManualUserRoleHistories();
            if (histories != null)
            {
                histories.Init(repository, parent);
                this._factoryInUseSSO = true;
            }
            return histories;
        }

        /// <summary>
        /// Cache-backed SsoPermission by id; the SSO factory builds it only when the delegate runs.
        /// </summary>
        internal SsoPermission CreateSsoPermission(ObjectId id)
        {
            return this._repository.Cache.GetOrAddObject<SsoPermission>(id, delegate {
                SsoPermission permission = this._factorySSO.CreateSsoPermission();
                if (permission != null)
                {
                    this._factoryInUseSSO = true;
                    permission.Init(this._repository, id);
                }
                return permission;
            }, true);
        }

        /// <summary>
        /// Permissions collection; isTemporary is passed to Init and the parent to the factory.
        /// </summary>
        internal SsoPermissions CreateSsoPermissions(DataObjectBase parent, bool isTemporary)
        {
            SsoPermissions permissions = this._factorySSO.CreateSsoPermissions(parent);
            if (permissions != null)
            {
                this._factoryInUseSSO = true;
                permissions.Init(this._repository, isTemporary);
            }
            return permissions;
        }

        /// <summary>
        /// Permission history; Init(repository) completes before _factoryInUseSSO is set.
        /// </summary>
        internal SsoPermissionHistory CreateSsoPermissionHistory(Repository repository, DataObjectBase parent)
        {
            SsoPermissionHistory history = this._factorySSO.CreateSsoPermissionHistory(parent);
            if (history != null)
            {
                history.Init(repository);
                this._factoryInUseSSO = true;
            }
            return history;
        }

        /// <summary>
        /// Permission histories; a null factory result leaves the flag as it was and is returned as
        /// null.
        /// </summary>
        internal SsoPermissionHistories CreateSsoPermissionHistories(Repository repository, DataObjectBase parent)
        {
            SsoPermissionHistories histories = this._factorySSO.CreateSsoPermissionHistories();
            if (histories != null)
            {
                histories.Init(repository, parent);
                this._factoryInUseSSO = true;
            }
            return histories;
        }

        /// <summary>
        /// Cache-backed SsoPropertyDataType. In this file it has only this creator and a collection
        /// creator, with no history or histories variants.
        /// </summary>
        internal SsoPropertyDataType CreateSsoPropertyDataType(ObjectId id)
        {
            return this._repository.Cache.GetOrAddObject<SsoPropertyDataType>(id, delegate {
                SsoPropertyDataType type = this._factorySSO.CreateSsoPropertyDataType();
                if (type != null)
                {
                    this._factoryInUseSSO = true;
                    type.Init(this._repository, id);
                }
                return type;
            }, true);
        }

        /// <summary>
        /// Property data types collection; the same null and Init rules apply as for the other
        /// collections.
        /// </summary>
        internal SsoPropertyDataTypes CreateSsoPropertyDataTypes(DataObjectBase parent, bool isTemporary)
        {
            SsoPropertyDataTypes types = this._factorySSO.CreateSsoPropertyDataTypes(parent);
            if (types != null)
            {
                this._factoryInUseSSO = true;
                types.Init(this._repository, isTemporary);
            }
            return types;
        }

        /// <summary>
        /// Cache-backed SsoPropertyDefinition by id, bound through Init to this._repository.
        /// </summary>
        internal SsoPropertyDefinition CreateSsoPropertyDefinition(ObjectId id)
        {
            return this._repository.Cache.GetOrAddObject<SsoPropertyDefinition>(id, delegate {
                SsoPropertyDefinition definition = this._factorySSO.CreateSsoPropertyDefinition();
                if (definition != null)
                {
                    this._factoryInUseSSO = true;
                    definition.Init(this._repository, id);
                }
                return definition;
            }, true);
        }

        /// <summary>
        /// Property definitions collection, uncached, with the parent going to the factory.
        /// </summary>
        internal SsoPropertyDefinitions CreateSsoPropertyDefinitions(DataObjectBase parent, bool isTemporary)
        {
            SsoPropertyDefinitions definitions = this._factorySSO.CreateSsoPropertyDefinitions(parent);
            if (definitions != null)
            {
                this._factoryInUseSSO = true;
                definitions.Init(this._repository, isTemporary);
            }
            return definitions;
        }

        /// <summary>
        /// Property definition history; Init uses the repository argument and the flag follows it.
        /// </summary>
        internal SsoPropertyDefinitionHistory CreateSsoPropertyDefinitionHistory(Repository repository, DataObjectBase parent)
        {
            SsoPropertyDefinitionHistory history = this._factorySSO.CreateSsoPropertyDefinitionHistory(parent);
            if (history != null)
            {
                history.Init(repository);
                this._factoryInUseSSO = true;
            }
            return history;
        }

        /// <summary>
        /// Property definition histories; the factory takes no arguments, so the parent reaches the
        /// object through Init.
        /// </summary>
        internal SsoPropertyDefinitionHistories CreateSsoPropertyDefinitionHistories(Repository repository, DataObjectBase parent)
        {
            SsoPropertyDefinitionHistories histories = this._factorySSO.CreateSsoPropertyDefinitionHistories();
            if (histories != null)
            {
                histories.Init(repository, parent);
                this._factoryInUseSSO = true;
            }
            return histories;
        }

        /// <summary>
        /// Cache-backed SsoPropertyDefinitionSet by id. It is the only type in this file that has
        /// just a single-object creator, with no collection or history methods.
        /// </summary>
        internal SsoPropertyDefinitionSet CreateSsoPropertyDefinitionSet(ObjectId id)
        {
            return this._repository.Cache.GetOrAddObject<SsoPropertyDefinitionSet>(id, delegate {
                SsoPropertyDefinitionSet set = this._factorySSO.CreateSsoPropertyDefinitionSet();
                if (set != null)
                {
                    // As in every cached creator here, the flag is raised before Init, so it stays
                    // true even if Init throws.
                    this._factoryInUseSSO = true;
                    set.Init(this._repository, id);
                }
                return set;
            }, true);
        }
    }
}
