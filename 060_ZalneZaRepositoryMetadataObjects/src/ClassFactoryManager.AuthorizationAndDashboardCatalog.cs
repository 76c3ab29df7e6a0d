/*
 * Builds repository metadata objects for application data, authorization and dashboard types by
 * handing construction to one of four sub-factories and then initialising the result against a
 * repository. Each entity kind comes in up to four shapes. A single object is keyed by an ObjectId
 * and routed through the repository cache. A collection is bound to a parent and carries a
 * temporary flag. A history object is built from a parent, and a history list receives the parent
 * only at Init. Whenever a sub-factory returns a non-null object, the in-use flag paired with that
 * sub-factory is set to true, and this file never clears those flags. A null from a sub-factory is
 * passed back unchanged, with no Init call and no flag change.
 */
namespace ZalneZa.Repository.Metadata.Objects {
    public sealed partial class ClassFactoryManager {
        /// <summary>
        /// The whole creation step is the lambda passed to the repository cache call keyed by id.
        /// The data factory call, Init and the in-use flag happen only when the cache invokes that
        /// lambda, not on every call to this method. The id serves as both the cache key and the
        /// identity given to the new object.
        /// </summary>
        internal ApplicationBookingType CreateApplicationBookingType(ZalneZa.Common.ObjectId id) {
            return this._repository.Cache.GetOrAddObject(id, () => {
                ApplicationBookingType applicationBookingType =
                    this._factoryApplicationData.CreateApplicationBookingType();
                // A null from the data factory skips both Init and the flag, so the lambda returns
                // null and _factoryInUseApplicationData keeps whatever value it already had. For
                // example, if nothing else has set it and the factory yields null here, it stays
                // false.
                if (applicationBookingType != null) {
                    // The flag is raised before Init runs, so it is already true if Init throws.
                    this._factoryInUseApplicationData = true;
                    // Init receives the manager's own _repository field rather than a
                    // caller-supplied repository, together with the same id used as the cache key.
                    applicationBookingType.Init(this._repository, id);
                }

                // The lambda's value, possibly null, goes to the cache call, and the method
                // returns what the cache call returns.
                return applicationBookingType;
            }, true);
        }

        /// <summary>
        /// Collections bypass the cache and take no id, so every call goes straight to the data
        /// factory. The parent is handed to the factory, while isTemporary is handed to Init.
        /// </summary>
        internal ApplicationBookingTypes CreateApplicationBookingTypes(DataObjectBase parent, bool isTemporary) {
            ApplicationBookingTypes applicationBookingTypes =
                this._factoryApplicationData.CreateApplicationBookingTypes(parent);
            // For example, CreateApplicationBookingTypes(p, true) passes p to the data factory. If
            // the factory yields a collection c, the method sets the flag, calls
            // c.Init(this._repository, true) and returns c. If it yields null, the method returns
            // null and touches nothing.
            if (applicationBookingTypes != null) {
                this._factoryInUseApplicationData = true;
                // Init binds the collection to this manager's repository and forwards isTemporary
                // unchanged, so the caller alone decides whether the collection is temporary.
                applicationBookingTypes.Init(this._repository, isTemporary);
            }

            return applicationBookingTypes;
        }

        /// <summary>
        /// Uses the same cached pattern as CreateApplicationBookingType. The configuration value is
        /// requested from the data factory with no arguments, and it gets its id only through Init
        /// after construction.
        /// </summary>
        internal ApplicationConfigurationValue CreateApplicationConfigurationValue(ZalneZa.Common.ObjectId id) {
            return this._repository.Cache.GetOrAddObject(id, () => {
                ApplicationConfigurationValue applicationConfigurationValue =
                    this._factoryApplicationData.CreateApplicationConfigurationValue();
                if (applicationConfigurationValue != null) {
                    this._factoryInUseApplicationData = true;
                    applicationConfigurationValue.Init(this._repository, id);
                }

                return applicationConfigurationValue;
            }, true);
        }

        /// <summary>
        /// Builds the configuration value collection without consulting the cache. Two calls with
        /// the same parent each go back to the data factory and each call Init again on whatever
        /// comes back.
        /// </summary>
        internal ApplicationConfigurationValues CreateApplicationConfigurationValues(
            DataObjectBase parent,
            bool isTemporary) {
            ApplicationConfigurationValues applicationConfigurationValues =
                this._factoryApplicationData.CreateApplicationConfigurationValues(parent);
            if (applicationConfigurationValues != null) {
                this._factoryInUseApplicationData = true;
                applicationConfigurationValues.Init(this._repository, isTemporary);
            }

            return applicationConfigurationValues;
        }

        /// <summary>
        /// History objects are initialised against the repository argument rather than
        /// this._repository, so the caller chooses the repository. The parent is used only in the
        /// data factory call and is not passed to Init.
        /// </summary>
        internal ApplicationConfigurationValueHistory CreateApplicationConfigurationValueHistory(
            Repository repository,
            DataObjectBase parent) {
            ApplicationConfigurationValueHistory applicationConfigurationValueHistory =
                this._factoryApplicationData.CreateApplicationConfigurationValueHistory(parent);
            if (applicationConfigurationValueHistory != null) {
                // Here Init comes before the flag, which is the reverse of the cached and
                // collection creators. If Init throws, _factoryInUseApplicationData is left
                // unchanged.
                applicationConfigurationValueHistory.Init(repository);
                this._factoryInUseApplicationData = true;
            }

            return applicationConfigurationValueHistory;
        }

        /// <summary>
        /// The history list is requested from the data factory with no arguments and receives the
        /// parent only through Init(repository, parent). The single history is the opposite: it
        /// gets the parent in the factory call. When the factory returns null, the parent is never
        /// used.
        /// </summary>
        internal ApplicationConfigurationValueHistories CreateApplicationConfigurationValueHistories(
            Repository repository,
            DataObjectBase parent) {
            ApplicationConfigurationValueHistories applicationConfigurationValueHistories =
                this._factoryApplicationData.CreateApplicationConfigurationValueHistories();
            if (applicationConfigurationValueHistories != null) {
                // The list is bound to both the caller's repository and the parent in one Init
                // call, and only after that does the flag rise.
                applicationConfigurationValueHistories.Init(repository, parent);
                this._factoryInUseApplicationData = true;
            }

            return applicationConfigurationValueHistories;
        }

        /// <summary>
        /// Cached creator for ApplicationParticipation. The data factory builds the object with no
        /// identity, and Init attaches the repository and id inside the cache callback.
        /// </summary>
        internal ApplicationParticipation CreateApplicationParticipation(ZalneZa.Common.ObjectId id) {
            return this._repository.Cache.GetOrAddObject(id, () => {
                ApplicationParticipation applicationParticipation =
                    this._factoryApplicationData.CreateApplicationParticipation();
                if (applicationParticipation != null) {
                    this._factoryInUseApplicationData = true;
                    applicationParticipation.Init(this._repository, id);
                }

                return applicationParticipation;
            }, true);
        }

        /// <summary>
        /// Creates the participation collection for parent and initialises it with this manager's
        /// repository and isTemporary. Nothing is cached, so every call reaches the data factory.
        /// </summary>
        internal ApplicationParticipations CreateApplicationParticipations(DataObjectBase parent, bool isTemporary) {
            ApplicationParticipations applicationParticipations =
                this._factoryApplicationData.CreateApplicationParticipations(parent);
            if (applicationParticipations != null) {
                this._factoryInUseApplicationData = true;
                applicationParticipations.Init(this._repository, isTemporary);
            }

            return applicationParticipations;
        }

        /// <summary>
        /// The data factory builds the participation history from parent, and the history is then
        /// bound to the supplied repository. The application-data flag is set only after Init
        /// returns normally.
        /// </summary>
        internal ApplicationParticipationHistory CreateApplicationParticipationHistory(Repository repository,
            DataObjectBase parent) {
            ApplicationParticipationHistory applicationParticipationHistory =
                this._factoryApplicationData.CreateApplicationParticipationHistory(parent);
            if (applicationParticipationHistory != null) {
                applicationParticipationHistory.Init(repository);
                this._factoryInUseApplicationData = true;
            }

            return applicationParticipationHistory;
        }

        /// <summary>
        /// The data factory creates the participation history list without a parent. Init then
        /// receives both the repository argument and the parent, and after that the flag is raised.
        /// </summary>
        internal ApplicationParticipationHistories
            CreateApplicationParticipationHistories(Repository repository, DataObjectBase parent) {
            ApplicationParticipationHistories applicationParticipationHistories =
                this._factoryApplicationData.CreateApplicationParticipationHistories();
            if (applicationParticipationHistories != null) {
                applicationParticipationHistories.Init(repository, parent);
                this._factoryInUseApplicationData = true;
            }

            return applicationParticipationHistories;
        }

        /// <summary>
        /// Cached creator for ApplicationParticipationEquity, following the same order as the other
        /// cached creators: factory call, flag, Init(this._repository, id), all inside the cache
        /// callback.
        /// </summary>
        internal ApplicationParticipationEquity CreateApplicationParticipationEquity(ZalneZa.Common.ObjectId id) {
            return this._repository.Cache.GetOrAddObject(id, () => {
                ApplicationParticipationEquity applicationParticipationEquity =
                    this._factoryApplicationData.CreateApplicationParticipationEquity();
                if (applicationParticipationEquity != null) {
                    this._factoryInUseApplicationData = true;
                    applicationParticipationEquity.Init(this._repository, id);
                }

                return applicationParticipationEquity;
            }, true);
        }

        /// <summary>
        /// Builds the ApplicationParticipationEquitys collection for parent. The flag is raised
        /// before Init(this._repository, isTemporary), and a null from the factory is returned
        /// without either step.
        /// </summary>
        internal ApplicationParticipationEquitys CreateApplicationParticipationEquitys(DataObjectBase parent,
            bool isTemporary) {
            ApplicationParticipationEquitys applicationParticipationEquitys =
                this._factoryApplicationData.CreateApplicationParticipationEquitys(parent);
            if (applicationParticipationEquitys != null) {
                this._factoryInUseApplicationData = true;
                applicationParticipationEquitys.Init(this._repository, isTemporary);
            }

            return applicationParticipationEquitys;
        }

        /// <summary>
        /// Equity history is built from parent and initialised with the caller's repository.
        /// Because Init precedes the flag, a failing Init does not mark the application-data
        /// factory as used.
        /// </summary>
        internal ApplicationParticipationEquityHistory CreateApplicationParticipationEquityHistory(
            Repository repository,
            DataObjectBase parent) {
            ApplicationParticipationEquityHistory applicationParticipationEquityHistory =
                this._factoryApplicationData.CreateApplicationParticipationEquityHistory(parent);
            if (applicationParticipationEquityHistory != null) {
                applicationParticipationEquityHistory.Init(repository);
                this._factoryInUseApplicationData = true;
            }

            return applicationParticipationEquityHistory;
        }

        /// <summary>
        /// Equity history list takes the parent only at Init. The factory call itself has no
        /// arguments, so the list's link to its parent depends entirely on that Init call.
        /// </summary>
        internal ApplicationParticipationEquityHistories CreateApplicationParticipationEquityHistories(
            Repository repository,
            DataObjectBase parent) {
            ApplicationParticipationEquityHistories applicationParticipationEquityHistories =
                this._factoryApplicationData.CreateApplicationParticipationEquityHistories();
            if (applicationParticipationEquityHistories != null) {
                applicationParticipationEquityHistories.Init(repository, parent);
                this._factoryInUseApplicationData = true;
            }

            return applicationParticipationEquityHistories;
        }

        /// <summary>
        /// Cached creator for ApplicationParticipationChange. A null from the data factory passes
        /// through the cache callback as null, with no Init and no flag.
        /// </summary>
        internal ApplicationParticipationChange CreateApplicationParticipationChange(ZalneZa.Common.ObjectId id) {
            return this._repository.Cache.GetOrAddObject(id, () => {
                ApplicationParticipationChange applicationParticipationChange =
                    this._factoryApplicationData.CreateApplicationParticipationChange();
                if (applicationParticipationChange != null) {
                    this._factoryInUseApplicationData = true;
                    applicationParticipationChange.Init(this._repository, id);
                }

                return applicationParticipationChange;
            }, true);
        }

        /// <summary>
        /// Builds the change collection for parent, and on a non-null result flags the
        /// application-data factory before calling Init with this manager's repository.
        /// </summary>
        internal ApplicationParticipationChanges CreateApplicationParticipationChanges(DataObjectBase parent,
            bool isTemporary) {
            ApplicationParticipationChanges applicationParticipationChanges =
                this._factoryApplicationData.CreateApplicationParticipationChanges(parent);
            if (applicationParticipationChanges != null) {
                this._factoryInUseApplicationData = true;
                applicationParticipationChanges.Init(this._repository, isTemporary);
            }

            return applicationParticipationChanges;
        }

        /// <summary>
        /// Change history is built from parent by the data factory and bound to the caller-supplied
        /// repository. The flag follows Init.
        /// </summary>
        internal ApplicationParticipationChangeHistory CreateApplicationParticipationChangeHistory(
            Repository repository,
            DataObjectBase parent) {
            ApplicationParticipationChangeHistory applicationParticipationChangeHistory =
                this._factoryApplicationData.CreateApplicationParticipationChangeHistory(parent);
            if (applicationParticipationChangeHistory != null) {
                applicationParticipationChangeHistory.Init(repository);
                this._factoryInUseApplicationData = true;
            }

            return applicationParticipationChangeHistory;
        }

        /// <summary>
        /// Change history list: created without arguments, then bound by Init(repository, parent).
        /// A null result leaves both parameters unused.
        /// </summary>
        internal ApplicationParticipationChangeHistories CreateApplicationParticipationChangeHistories(
            Repository repository,
            DataObjectBase parent) {
            ApplicationParticipationChangeHistories applicationParticipationChangeHistories =
                this._factoryApplicationData.CreateApplicationParticipationChangeHistories();
            if (applicationParticipationChangeHistories != null) {
                applicationParticipationChangeHistories.Init(repository, parent);
                this._factoryInUseApplicationData = true;
            }

            return applicationParticipationChangeHistories;
        }

        /// <summary>
        /// Cached creator for ApplicationParticipationReserve. The id passed in is both the cache
        /// key and the argument to Init, so a cached object and its id stay tied together.
        /// </summary>
        internal ApplicationParticipationReserve CreateApplicationParticipationReserve(ZalneZa.Common.ObjectId id) {
            return this._repository.Cache.GetOrAddObject(id, () => {
                ApplicationParticipationReserve applicationParticipationReserve =
                    this._factoryApplicationData.CreateApplicationParticipationReserve();
                if (applicationParticipationReserve != null) {
                    this._factoryInUseApplicationData = true;
                    applicationParticipationReserve.Init(this._repository, id);
                }

                return applicationParticipationReserve;
            }, true);
        }

        /// <summary>
        /// Builds the reserve collection for parent. isTemporary reaches the collection only
        /// through Init, never through the data factory call.
        /// </summary>
        internal ApplicationParticipationReserves CreateApplicationParticipationReserves(DataObjectBase parent,
            bool isTemporary) {
            ApplicationParticipationReserves applicationParticipationReserves =
                this._factoryApplicationData.CreateApplicationParticipationReserves(parent);
            if (applicationParticipationReserves != null) {
                this._factoryInUseApplicationData = true;
                applicationParticipationReserves.Init(this._repository, isTemporary);
            }

            return applicationParticipationReserves;
        }

        /// <summary>
        /// Reserve history is built from parent and initialised with the repository argument
        /// instead of this._repository.
        /// </summary>
        internal ApplicationParticipationReserveHistory CreateApplicationParticipationReserveHistory(
            Repository repository,
            DataObjectBase parent) {
            ApplicationParticipationReserveHistory applicationParticipationReserveHistory =
                this._factoryApplicationData.CreateApplicationParticipationReserveHistory(parent);
            if (applicationParticipationReserveHistory != null) {
                applicationParticipationReserveHistory.Init(repository);
                this._factoryInUseApplicationData = true;
            }

            return applicationParticipationReserveHistory;
        }

        /// <summary>
        /// Reserve history list, with the parent supplied through Init rather than the factory
        /// call. The flag is set last, after the list has been bound.
        /// </summary>
        internal ApplicationParticipationReserveHistories CreateApplicationParticipationReserveHistories(
            Repository repository,
            DataObjectBase parent) {
            ApplicationParticipationReserveHistories applicationParticipationReserveHistories =
                this._factoryApplicationData.CreateApplicationParticipationReserveHistories();
            if (applicationParticipationReserveHistories != null) {
                applicationParticipationReserveHistories.Init(repository, parent);
                this._factoryInUseApplicationData = true;
            }

            return applicationParticipationReserveHistories;
        }

        /// <summary>
        /// Cached creator for ApplicationProcess, using the same factory-then-flag-then-Init
        /// sequence inside the cache callback as the other application-data types.
        /// </summary>
        internal ApplicationProcess CreateApplicationProcess(ZalneZa.Common.ObjectId id) {
            return this._repository.Cache.GetOrAddObject(id, () => {
                ApplicationProcess applicationProcess = this._factoryApplicationData.CreateApplicationProcess();
                if (applicationProcess != null) {
                    this._factoryInUseApplicationData = true;
                    applicationProcess.Init(this._repository, id);
                }

                return applicationProcess;
            }, true);
        }

        /// <summary>
        /// Builds the ApplicationProcesss collection for parent and initialises it with this
        /// manager's repository and the caller's isTemporary value.
        /// </summary>
        internal ApplicationProcesss CreateApplicationProcesss(DataObjectBase parent, bool isTemporary) {
            ApplicationProcesss applicationProcesss = this._factoryApplicationData.CreateApplicationProcesss(parent);
            if (applicationProcesss != null) {
                this._factoryInUseApplicationData = true;
                applicationProcesss.Init(this._repository, isTemporary);
            }

            return applicationProcesss;
        }

        /// <summary>
        /// Process history is built from parent by the data factory and bound to the supplied
        /// repository. The flag is raised only when an object came back and Init completed.
        /// </summary>
        internal ApplicationProcessHistory CreateApplicationProcessHistory(Repository repository,
            DataObjectBase parent) {
            ApplicationProcessHistory applicationProcessHistory =
                this._factoryApplicationData.CreateApplicationProcessHistory(parent);
            if (applicationProcessHistory != null) {
                applicationProcessHistory.Init(repository);
                this._factoryInUseApplicationData = true;
            }

            return applicationProcessHistory;
        }

        /// <summary>
        /// Process history list: the parameterless factory call is followed by Init(repository,
        /// parent), and only then by the flag.
        /// </summary>
        internal ApplicationProcessHistories CreateApplicationProcessHistories(Repository repository,
            DataObjectBase parent) {
            ApplicationProcessHistories applicationProcessHistories =
                this._factoryApplicationData.CreateApplicationProcessHistories();
            if (applicationProcessHistories != null) {
                applicationProcessHistories.Init(repository, parent);
                this._factoryInUseApplicationData = true;
            }

            return applicationProcessHistories;
        }

        /// <summary>
        /// Cached creator for ApplicationReport. This is the last type here served by
        /// _factoryApplicationData and raising _factoryInUseApplicationData.
        /// </summary>
        internal ApplicationReport CreateApplicationReport(ZalneZa.Common.ObjectId id) {
            return this._repository.Cache.GetOrAddObject(id, () => {
                ApplicationReport applicationReport = this._factoryApplicationData.CreateApplicationReport();
                if (applicationReport != null) {
                    this._factoryInUseApplicationData = true;
                    applicationReport.Init(this._repository, id);
                }

                return applicationReport;
            }, true);
        }

        /// <summary>
        /// Builds the report collection for parent. A non-null result raises the application-data
        /// flag before Init(this._repository, isTemporary).
        /// </summary>
        internal ApplicationReports CreateApplicationReports(DataObjectBase parent, bool isTemporary) {
            ApplicationReports applicationReports = this._factoryApplicationData.CreateApplicationReports(parent);
            if (applicationReports != null) {
                this._factoryInUseApplicationData = true;
                applicationReports.Init(this._repository, isTemporary);
            }

            return applicationReports;
        }

        /// <summary>
        /// Report history is built from parent and initialised with the caller's repository. Init
        /// runs before the flag.
        /// </summary>
        internal ApplicationReportHistory CreateApplicationReportHistory(Repository repository,
            DataObjectBase parent) {
            ApplicationReportHistory applicationReportHistory =
                this._factoryApplicationData.CreateApplicationReportHistory(parent);
            if (applicationReportHistory != null) {
                applicationReportHistory.Init(repository);
                this._factoryInUseApplicationData = true;
            }

            return applicationReportHistory;
        }

        /// <summary>
        /// Report history list, created without arguments. Its parent and repository both come from
        /// this method's parameters through Init.
        /// </summary>
        internal ApplicationReportHistories CreateApplicationReportHistories(Repository repository,
            DataObjectBase parent) {
            ApplicationReportHistories applicationReportHistories =
                this._factoryApplicationData.CreateApplicationReportHistories();
            if (applicationReportHistories != null) {
                applicationReportHistories.Init(repository, parent);
                this._factoryInUseApplicationData = true;
            }

            return applicationReportHistories;
        }

        /// <summary>
        /// From here on, authorization object types come from _factorySecurity and raise
        /// _factoryInUseSecurity instead. The flags are independent: a null from the security
        /// factory leaves _factoryInUseSecurity as it was, whatever the application-data flag
        /// holds.
        /// </summary>
        internal AuthorizationObject CreateAuthorizationObject(ZalneZa.Common.ObjectId id) {
            return this._repository.Cache.GetOrAddObject(id, () => {
                AuthorizationObject authorizationObject = this._factorySecurity.CreateAuthorizationObject();
                if (authorizationObject != null) {
                    // This sets only the security flag, so creating an AuthorizationObject says
                    // nothing about whether the application-data factory has been used.
                    this._factoryInUseSecurity = true;
                    authorizationObject.Init(this._repository, id);
                }

                return authorizationObject;
            }, true);
        }

        /// <summary>
        /// Builds the AuthorizationObjects collection for parent through the security factory. The
        /// collection is not cached and is initialised with this manager's repository and
        /// isTemporary.
        /// </summary>
        internal AuthorizationObjects CreateAuthorizationObjects(DataObjectBase parent, bool isTemporary) {
            AuthorizationObjects authorizationObjects = this._factorySecurity.CreateAuthorizationObjects(parent);
            if (authorizationObjects != null) {
                this._factoryInUseSecurity = true;
                authorizationObjects.Init(this._repository, isTemporary);
            }

            return authorizationObjects;
        }

        /// <summary>
        /// Authorization object history is built from parent by the security factory and bound to
        /// the repository argument. The security flag is set after Init.
        /// </summary>
        internal AuthorizationObjectHistory CreateAuthorizationObjectHistory(Repository repository,
            DataObjectBase parent) {
            AuthorizationObjectHistory authorizationObjectHistory =
                this._factorySecurity.CreateAuthorizationObjectHistory(parent);
            if (authorizationObjectHistory != null) {
                authorizationObjectHistory.Init(repository);
                this._factoryInUseSecurity = true;
            }

            return authorizationObjectHistory;
        }

        /// <summary>
        /// Authorization object history list, taking the parent through Init(repository, parent).
        /// The security factory call takes no arguments.
        /// </summary>
        internal AuthorizationObjectHistories CreateAuthorizationObjectHistories(Repository repository,
            DataObjectBase parent) {
            AuthorizationObjectHistories authorizationObjectHistories =
                this._factorySecurity.CreateAuthorizationObjectHistories();
            if (authorizationObjectHistories != null) {
                authorizationObjectHistories.Init(repository, parent);
                this._factoryInUseSecurity = true;
            }

            return authorizationObjectHistories;
        }

        /// <summary>
        /// Cached creator for AuthorizationObjectRepositoryRole through the security factory. The
        /// flag is raised before Init(this._repository, id), all within the cache callback.
        /// </summary>
        internal AuthorizationObjectRepositoryRole CreateAuthorizationObjectRepositoryRole(ZalneZa.Common.ObjectId id) {
            return this._repository.Cache.GetOrAddObject(id, () => {
                AuthorizationObjectRepositoryRole authorizationObjectRepositoryRole =
                    this._factorySecurity.CreateAuthorizationObjectRepositoryRole();
                if (authorizationObjectRepositoryRole != null) {
                    this._factoryInUseSecurity = true;
                    authorizationObjectRepositoryRole.Init(this._repository, id);
                }

                return authorizationObjectRepositoryRole;
            }, true);
        }

        /// <summary>
        /// Builds the repository role collection for parent. A null from the security factory is
        /// returned as is, with the flag untouched.
        /// </summary>
        internal AuthorizationObjectRepositoryRoles CreateAuthorizationObjectRepositoryRoles(DataObjectBase parent,
            bool isTemporary) {
            AuthorizationObjectRepositoryRoles authorizationObjectRepositoryRoles =
                this._factorySecurity.CreateAuthorizationObjectRepositoryRoles(parent);
            if (authorizationObjectRepositoryRoles != null) {
                this._factoryInUseSecurity = true;
                authorizationObjectRepositoryRoles.Init(this._repository, isTemporary);
            }

            return authorizationObjectRepositoryRoles;
        }

        /// <summary>
        /// Repository role history is built from parent and bound to the caller's repository. Init
        /// precedes the security flag.
        /// </summary>
        internal AuthorizationObjectRepositoryRoleHistory CreateAuthorizationObjectRepositoryRoleHistory(
            Repository repository,
            DataObjectBase parent) {
            AuthorizationObjectRepositoryRoleHistory authorizationObjectRepositoryRoleHistory =
                this._factorySecurity.CreateAuthorizationObjectRepositoryRoleHistory(parent);
            if (authorizationObjectRepositoryRoleHistory != null) {
                authorizationObjectRepositoryRoleHistory.Init(repository);
                this._factoryInUseSecurity = true;
            }

            return authorizationObjectRepositoryRoleHistory;
        }

        /// <summary>
        /// Repository role history list: parameterless factory call, then Init(repository, parent),
        /// then the security flag.
        /// </summary>
        internal AuthorizationObjectRepositoryRoleHistories CreateAuthorizationObjectRepositoryRoleHistories(
            Repository repository,
            DataObjectBase parent) {
            AuthorizationObjectRepositoryRoleHistories authorizationObjectRepositoryRoleHistories =
                this._factorySecurity.CreateAuthorizationObjectRepositoryRoleHistories();
            if (authorizationObjectRepositoryRoleHistories != null) {
                authorizationObjectRepositoryRoleHistories.Init(repository, parent);
                this._factoryInUseSecurity = true;
            }

            return authorizationObjectRepositoryRoleHistories;
        }

        /// <summary>
        /// Cached creator for AuthorizationObjectType from the security factory. The id is the
        /// cache key and is passed to Init after the flag is raised.
        /// </summary>
        internal AuthorizationObjectType CreateAuthorizationObjectType(ZalneZa.Common.ObjectId id) {
            return this._repository.Cache.GetOrAddObject(id, () => {
                AuthorizationObjectType authorizationObjectType =
                    this._factorySecurity.CreateAuthorizationObjectType();
                if (authorizationObjectType != null) {
                    this._factoryInUseSecurity = true;
                    authorizationObjectType.Init(this._repository, id);
                }

                return authorizationObjectType;
            }, true);
        }

        /// <summary>
        /// Builds the AuthorizationObjectTypes collection for parent and initialises it with this
        /// manager's repository and isTemporary.
        /// </summary>
        internal AuthorizationObjectTypes CreateAuthorizationObjectTypes(DataObjectBase parent, bool isTemporary) {
            AuthorizationObjectTypes authorizationObjectTypes =
                this._factorySecurity.CreateAuthorizationObjectTypes(parent);
            if (authorizationObjectTypes != null) {
                this._factoryInUseSecurity = true;
                authorizationObjectTypes.Init(this._repository, isTemporary);
            }

            return authorizationObjectTypes;
        }

        /// <summary>
        /// Authorization object type history is built from parent by the security factory and
        /// initialised with the repository argument.
        /// </summary>
        internal AuthorizationObjectTypeHistory CreateAuthorizationObjectTypeHistory(Repository repository,
            DataObjectBase parent) {
            AuthorizationObjectTypeHistory authorizationObjectTypeHistory =
                this._factorySecurity.CreateAuthorizationObjectTypeHistory(parent);
            if (authorizationObjectTypeHistory != null) {
                authorizationObjectTypeHistory.Init(repository);
                this._factoryInUseSecurity = true;
            }

            return authorizationObjectTypeHistory;
        }

        /// <summary>
        /// Authorization object type history list, bound to its parent through Init rather than
        /// through the factory call.
        /// </summary>
        internal AuthorizationObjectTypeHistories CreateAuthorizationObjectTypeHistories(Repository repository,
            DataObjectBase parent) {
            AuthorizationObjectTypeHistories authorizationObjectTypeHistories =
                this._factorySecurity.CreateAuthorizationObjectTypeHistories();
            if (authorizationObjectTypeHistories != null) {
                authorizationObjectTypeHistories.Init(repository, parent);
                this._factoryInUseSecurity = true;
            }

            return authorizationObjectTypeHistories;
        }

        /// <summary>
        /// AuthorizationSettingValue is built by _factoryProject rather than _factorySecurity, so
        /// creating one raises _factoryInUseProject. The factory call and the flag in each method
        /// must name the same sub-factory for the flags to reflect which factories produced
        /// objects.
        /// </summary>
        internal AuthorizationSettingValue CreateAuthorizationSettingValue(ZalneZa.Common.ObjectId id) {
            return this._repository.Cache.GetOrAddObject(id, () => {
                AuthorizationSettingValue authorizationSettingValue =
                    this._factoryProject.CreateAuthorizationSettingValue();
                if (authorizationSettingValue != null) {
                    // Only the project flag is set here, before Init runs with this manager's
                    // repository and the cache key id.
                    this._factoryInUseProject = true;
                    authorizationSettingValue.Init(this._repository, id);
                }

                return authorizationSettingValue;
            }, true);
        }

        /// <summary>
        /// Builds the setting value collection for parent through the project factory. isTemporary
        /// is forwarded to Init unchanged.
        /// </summary>
        internal AuthorizationSettingValues CreateAuthorizationSettingValues(DataObjectBase parent,
            bool isTemporary) {
            AuthorizationSettingValues authorizationSettingValues =
                this._factoryProject.CreateAuthorizationSettingValues(parent);
            if (authorizationSettingValues != null) {
                this._factoryInUseProject = true;
                authorizationSettingValues.Init(this._repository, isTemporary);
            }

            return authorizationSettingValues;
        }

        /// <summary>
        /// Setting value history is built from parent and bound to the caller's repository. The
        /// project flag is set after Init.
        /// </summary>
        internal AuthorizationSettingValueHistory CreateAuthorizationSettingValueHistory(Repository repository,
            DataObjectBase parent) {
            AuthorizationSettingValueHistory authorizationSettingValueHistory =
                this._factoryProject.CreateAuthorizationSettingValueHistory(parent);
            if (authorizationSettingValueHistory != null) {
                authorizationSettingValueHistory.Init(repository);
                this._factoryInUseProject = true;
            }

            return authorizationSettingValueHistory;
        }

        /// <summary>
        /// Setting value history list, created with no arguments and given repository and parent
        /// through Init.
        /// </summary>
        internal AuthorizationSettingValueHistories CreateAuthorizationSettingValueHistories(Repository repository,
            DataObjectBase parent) {
            AuthorizationSettingValueHistories authorizationSettingValueHistories =
                this._factoryProject.CreateAuthorizationSettingValueHistories();
            if (authorizationSettingValueHistories != null) {
                authorizationSettingValueHistories.Init(repository, parent);
                this._factoryInUseProject = true;
            }

            return authorizationSettingValueHistories;
        }

        /// <summary>
        /// Content providers come from _factoryDashboardFramework and raise
        /// _factoryInUseDashboardFramework, a fourth flag independent of the application-data,
        /// security and project flags.
        /// </summary>
        internal ContentProvider CreateContentProvider(ZalneZa.Common.ObjectId id) {
            return this._repository.Cache.GetOrAddObject(id, () => {
                ContentProvider contentProvider = this._factoryDashboardFramework.CreateContentProvider();
                if (contentProvider != null) {
                    // The dashboard framework flag rises before Init. Once any dashboard framework
                    // creator in this file returns an object, the flag stays true, because nothing
                    // here resets it.
                    this._factoryInUseDashboardFramework = true;
                    contentProvider.Init(this._repository, id);
                }

                return contentProvider;
            }, true);
        }

        /// <summary>
        /// Builds the content provider collection for parent through the dashboard framework
        /// factory, without the cache.
        /// </summary>
        internal ContentProviders CreateContentProviders(DataObjectBase parent, bool isTemporary) {
            ContentProviders contentProviders =
                this._factoryDashboardFramework.CreateContentProviders(parent);
            if (contentProviders != null) {
                this._factoryInUseDashboardFramework = true;
                contentProviders.Init(this._repository, isTemporary);
            }

            return contentProviders;
        }

        /// <summary>
        /// Content provider history is built from parent and initialised with the repository
        /// argument. The flag is raised after Init.
        /// </summary>
        internal ContentProviderHistory CreateContentProviderHistory(Repository repository, DataObjectBase parent) {
            ContentProviderHistory contentProviderHistory =
                this._factoryDashboardFramework.CreateContentProviderHistory(parent);
            if (contentProviderHistory != null) {
                contentProviderHistory.Init(repository);
                this._factoryInUseDashboardFramework = true;
            }

            return contentProviderHistory;
        }

        /// <summary>
        /// Content provider history list: the parent reaches the list only through Init(repository,
        /// parent).
        /// </summary>
        internal ContentProviderHistories CreateContentProviderHistories(Repository repository,
            DataObjectBase parent) {
            ContentProviderHistories contentProviderHistories =
                this._factoryDashboardFramework.CreateContentProviderHistories();
            if (contentProviderHistories != null) {
                contentProviderHistories.Init(repository, parent);
                this._factoryInUseDashboardFramework = true;
            }

            return contentProviderHistories;
        }

        /// <summary>
        /// Cached creator for Dashboard from the dashboard framework factory. A null from that
        /// factory gives a null lambda result, with no Init and no flag.
        /// </summary>
        internal Dashboard CreateDashboard(ZalneZa.Common.ObjectId id) {
            return this._repository.Cache.GetOrAddObject(id, () => {
                Dashboard dashboard = this._factoryDashboardFramework.CreateDashboard();
                if (dashboard != null) {
                    this._factoryInUseDashboardFramework = true;
                    dashboard.Init(this._repository, id);
                }

                return dashboard;
            }, true);
        }

        /// <summary>
        /// Builds the Dashboards collection for parent. For example, a non-null collection d gets
        /// the flag raised and then d.Init(this._repository, isTemporary) before it is returned.
        /// </summary>
        internal Dashboards CreateDashboards(DataObjectBase parent, bool isTemporary) {
            Dashboards dashboards = this._factoryDashboardFramework.CreateDashboards(parent);
            if (dashboards != null) {
                this._factoryInUseDashboardFramework = true;
                dashboards.Init(this._repository, isTemporary);
            }

            return dashboards;
        }

        /// <summary>
        /// Dashboard history is built from parent and bound to the caller's repository. Init runs
        /// before the flag.
        /// </summary>
        internal DashboardHistory CreateDashboardHistory(Repository repository, DataObjectBase parent) {
            DashboardHistory dashboardHistory = this._factoryDashboardFramework.CreateDashboardHistory(parent);
            if (dashboardHistory != null) {
                dashboardHistory.Init(repository);
                this._factoryInUseDashboardFramework = true;
            }

            return dashboardHistory;
        }

        /// <summary>
        /// Dashboard history list, created without arguments and bound to repository and parent by
        /// Init.
        /// </summary>
        internal DashboardHistories CreateDashboardHistories(Repository repository, DataObjectBase parent) {
            DashboardHistories dashboardHistories = this._factoryDashboardFramework.CreateDashboardHistories();
            if (dashboardHistories != null) {
                dashboardHistories.Init(repository, parent);
                this._factoryInUseDashboardFramework = true;
            }

            return dashboardHistories;
        }

        /// <summary>
        /// Cached creator for DashboardCatalog, the last type in this file served by the dashboard
        /// framework factory.
        /// </summary>
        internal DashboardCatalog CreateDashboardCatalog(ZalneZa.Common.ObjectId id) {
            return this._repository.Cache.GetOrAddObject(id, () => {
                DashboardCatalog dashboardCatalog = this._factoryDashboardFramework.CreateDashboardCatalog();
                if (dashboardCatalog != null) {
                    this._factoryInUseDashboardFramework = true;
                    dashboardCatalog.Init(this._repository, id);
                }

                return dashboardCatalog;
            }, true);
        }

        /// <summary>
        /// Builds the DashboardCatalogs collection for parent and initialises it with this
        /// manager's repository and isTemporary.
        /// </summary>
        internal DashboardCatalogs CreateDashboardCatalogs(DataObjectBase parent, bool isTemporary) {
            DashboardCatalogs dashboardCatalogs = this._factoryDashboardFramework.CreateDashboardCatalogs(parent);
            if (dashboardCatalogs != null) {
                this._factoryInUseDashboardFramework = true;
                dashboardCatalogs.Init(this._repository, isTemporary);
            }

            return dashboardCatalogs;
        }

        /// <summary>
        /// Catalog history is built from parent by the dashboard framework factory and initialised
        /// with the repository argument.
        /// </summary>
        internal DashboardCatalogHistory CreateDashboardCatalogHistory(Repository repository, DataObjectBase parent) {
            DashboardCatalogHistory dashboardCatalogHistory =
                this._factoryDashboardFramework.CreateDashboardCatalogHistory(parent);
            if (dashboardCatalogHistory != null) {
                dashboardCatalogHistory.Init(repository);
                this._factoryInUseDashboardFramework = true;
            }

            return dashboardCatalogHistory;
        }

        /// <summary>
        /// Catalog history list, taking the parent through Init. The dashboard framework flag is
        /// set only after that call returns.
        /// </summary>
        internal DashboardCatalogHistories CreateDashboardCatalogHistories(Repository repository,
            DataObjectBase parent) {
            DashboardCatalogHistories dashboardCatalogHistories =
                this._factoryDashboardFramework.CreateDashboardCatalogHistories();
            if (dashboardCatalogHistories != null) {
                dashboardCatalogHistories.Init(repository, parent);
                this._factoryInUseDashboardFramework = true;
            }

            return dashboardCatalogHistories;
        }

        /// <summary>
        /// Although it belongs to the catalog types, DashboardCatalogPreferredRole is built by
        /// _factoryProject and raises the project flag, not the dashboard framework flag.
        /// </summary>
        internal DashboardCatalogPreferredRole CreateDashboardCatalogPreferredRole(ZalneZa.Common.ObjectId id) {
            return this._repository.Cache.GetOrAddObject(id, () => {
                DashboardCatalogPreferredRole dashboardCatalogPreferredRole =
                    this._factoryProject.CreateDashboardCatalogPreferredRole();
                if (dashboardCatalogPreferredRole != null) {
                    this._factoryInUseProject = true;
                    dashboardCatalogPreferredRole.Init(this._repository, id);
                }

                return dashboardCatalogPreferredRole;
            }, true);
        }

        /// <summary>
        /// Builds the preferred role collection for parent through the project factory. Nothing is
        /// cached, and Init receives this manager's repository.
        /// </summary>
        internal DashboardCatalogPreferredRoles CreateDashboardCatalogPreferredRoles(DataObjectBase parent,
            bool isTemporary) {
            DashboardCatalogPreferredRoles dashboardCatalogPreferredRoles =
                this._factoryProject.CreateDashboardCatalogPreferredRoles(parent);
            if (dashboardCatalogPreferredRoles != null) {
                this._factoryInUseProject = true;
                dashboardCatalogPreferredRoles.Init(this._repository, isTemporary);
            }

            return dashboardCatalogPreferredRoles;
        }

        /// <summary>
        /// Preferred role history is built from parent and bound to the caller-supplied repository.
        /// The project flag follows Init.
        /// </summary>
        internal DashboardCatalogPreferredRoleHistory CreateDashboardCatalogPreferredRoleHistory(
            Repository repository,
            DataObjectBase parent) {
            DashboardCatalogPreferredRoleHistory dashboardCatalogPreferredRoleHistory =
                this._factoryProject.CreateDashboardCatalogPreferredRoleHistory(parent);
            if (dashboardCatalogPreferredRoleHistory != null) {
                dashboardCatalogPreferredRoleHistory.Init(repository);
                this._factoryInUseProject = true;
            }

            return dashboardCatalogPreferredRoleHistory;
        }

        /// <summary>
        /// Preferred role history list: parameterless project factory call, then Init(repository,
        /// parent), then the flag.
        /// </summary>
        internal DashboardCatalogPreferredRoleHistories CreateDashboardCatalogPreferredRoleHistories(
            Repository repository,
            DataObjectBase parent) {
            DashboardCatalogPreferredRoleHistories dashboardCatalogPreferredRoleHistories =
                this._factoryProject.CreateDashboardCatalogPreferredRoleHistories();
            if (dashboardCatalogPreferredRoleHistories != null) {
                dashboardCatalogPreferredRoleHistories.Init(repository, parent);
                this._factoryInUseProject = true;
            }

            return dashboardCatalogPreferredRoleHistories;
        }

        /// <summary>
        /// DashboardCatalogRegisterredRolePermission is built by _factorySecurity, unlike the
        /// neighbouring catalog role types. The catalog area is therefore spread across three
        /// sub-factories and their three flags.
        /// </summary>
        internal DashboardCatalogRegisterredRolePermission CreateDashboardCatalogRegisterredRolePermission(
            ZalneZa.Common.ObjectId id) {
            return this._repository.Cache.GetOrAddObject(id, () => {
                DashboardCatalogRegisterredRolePermission dashboardCatalogRegisterredRolePermission =
                    this._factorySecurity.CreateDashboardCatalogRegisterredRolePermission();
                if (dashboardCatalogRegisterredRolePermission != null) {
                    this._factoryInUseSecurity = true;
                    dashboardCatalogRegisterredRolePermission.Init(this._repository, id);
                }

                return dashboardCatalogRegisterredRolePermission;
            }, true);
        }

        /// <summary>
        /// Builds the DashboardCatalogRegisterredRolePermissions collection for parent through the
        /// security factory, with the flag raised before Init.
        /// </summary>
        internal DashboardCatalogRegisterredRolePermissions CreateDashboardCatalogRegisterredRolePermissions(
            DataObjectBase parent, bool isTemporary) {
            DashboardCatalogRegisterredRolePermissions dashboardCatalogRegisterredRolePermissions =
                this._factorySecurity.CreateDashboardCatalogRegisterredRolePermissions(parent);
            if (dashboardCatalogRegisterredRolePermissions != null) {
                this._factoryInUseSecurity = true;
                dashboardCatalogRegisterredRolePermissions.Init(this._repository, isTemporary);
            }

            return dashboardCatalogRegisterredRolePermissions;
        }

        /// <summary>
        /// History for the registered role permission is built from parent by the security factory
        /// and initialised with the repository argument.
        /// </summary>
        internal DashboardCatalogRegisterredRolePermissionHistory CreateDashboardCatalogRegisterredRolePermissionHistory(
            Repository repository,
            DataObjectBase parent) {
            DashboardCatalogRegisterredRolePermissionHistory dashboardCatalogRegisterredRolePermissionHistory =
                this._factorySecurity.CreateDashboardCatalogRegisterredRolePermissionHistory(parent);
            if (dashboardCatalogRegisterredRolePermissionHistory != null) {
                dashboardCatalogRegisterredRolePermissionHistory.Init(repository);
                this._factoryInUseSecurity = true;
            }

            return dashboardCatalogRegisterredRolePermissionHistory;
        }

        /// <summary>
        /// History list for the registered role permission, bound to repository and parent through
        /// Init. The security flag is set afterwards.
        /// </summary>
        internal DashboardCatalogRegisterredRolePermissionHistories
            CreateDashboardCatalogRegisterredRolePermissionHistories(Repository repository, DataObjectBase parent) {
            DashboardCatalogRegisterredRolePermissionHistories dashboardCatalogRegisterredRolePermissionHistories =
                this._factorySecurity.CreateDashboardCatalogRegisterredRolePermissionHistories();
            if (dashboardCatalogRegisterredRolePermissionHistories != null) {
                dashboardCatalogRegisterredRolePermissionHistories.Init(repository, parent);
                this._factoryInUseSecurity = true;
            }

            return dashboardCatalogRegisterredRolePermissionHistories;
        }

        /// <summary>
        /// Cached creator for DashboardCatalogRole, back on _factoryProject. The project flag and
        /// Init(this._repository, id) follow a non-null result.
        /// </summary>
        internal DashboardCatalogRole CreateDashboardCatalogRole(ZalneZa.Common.ObjectId id) {
            return this._repository.Cache.GetOrAddObject(id, () => {
                DashboardCatalogRole dashboardCatalogRole = this._factoryProject.CreateDashboardCatalogRole();
                if (dashboardCatalogRole != null) {
                    this._factoryInUseProject = true;
                    dashboardCatalogRole.Init(this._repository, id);
                }

                return dashboardCatalogRole;
            }, true);
        }

        /// <summary>
        /// Builds the catalog role collection for parent. A null from the project factory returns
        /// null, with no Init and no flag.
        /// </summary>
        internal DashboardCatalogRoles CreateDashboardCatalogRoles(DataObjectBase parent, bool isTemporary) {
            DashboardCatalogRoles dashboardCatalogRoles =
                this._factoryProject.CreateDashboardCatalogRoles(parent);
            if (dashboardCatalogRoles != null) {
                this._factoryInUseProject = true;
                dashboardCatalogRoles.Init(this._repository, isTemporary);
            }

            return dashboardCatalogRoles;
        }

        /// <summary>
        /// Catalog role history is built from parent and bound to the caller's repository. Init
        /// runs before the project flag.
        /// </summary>
        internal DashboardCatalogRoleHistory CreateDashboardCatalogRoleHistory(Repository repository,
            DataObjectBase parent) {
            DashboardCatalogRoleHistory dashboardCatalogRoleHistory =
                this._factoryProject.CreateDashboardCatalogRoleHistory(parent);
            if (dashboardCatalogRoleHistory != null) {
                dashboardCatalogRoleHistory.Init(repository);
                this._factoryInUseProject = true;
            }

            return dashboardCatalogRoleHistory;
        }

        /// <summary>
        /// Catalog role history list: created without a parent, then given repository and parent by
        /// Init.
        /// </summary>
        internal DashboardCatalogRoleHistories CreateDashboardCatalogRoleHistories(Repository repository,
            DataObjectBase parent) {
            DashboardCatalogRoleHistories dashboardCatalogRoleHistories =
                this._factoryProject.CreateDashboardCatalogRoleHistories();
            if (dashboardCatalogRoleHistories != null) {
                dashboardCatalogRoleHistories.Init(repository, parent);
                this._factoryInUseProject = true;
            }

            return dashboardCatalogRoleHistories;
        }

        /// <summary>
        /// Cached creator for DashboardCatalogRoleAuthorizationObject through the project factory,
        /// even though AuthorizationObject itself comes from the security factory above.
        /// </summary>
        internal DashboardCatalogRoleAuthorizationObject CreateDashboardCatalogRoleAuthorizationObject(
            ZalneZa.Common.ObjectId id) {
            return this._repository.Cache.GetOrAddObject(id, () => {
                DashboardCatalogRoleAuthorizationObject dashboardCatalogRoleAuthorizationObject =
                    this._factoryProject.CreateDashboardCatalogRoleAuthorizationObject();
                if (dashboardCatalogRoleAuthorizationObject != null) {
                    this._factoryInUseProject = true;
                    dashboardCatalogRoleAuthorizationObject.Init(this._repository, id);
                }

                return dashboardCatalogRoleAuthorizationObject;
            }, true);
        }

        /// <summary>
        /// Builds the role authorization object collection for parent through the project factory
        /// and initialises it with this manager's repository and isTemporary.
        /// </summary>
        internal DashboardCatalogRoleAuthorizationObjects CreateDashboardCatalogRoleAuthorizationObjects(
            DataObjectBase parent, bool isTemporary) {
            DashboardCatalogRoleAuthorizationObjects dashboardCatalogRoleAuthorizationObjects =
                this._factoryProject.CreateDashboardCatalogRoleAuthorizationObjects(parent);
            if (dashboardCatalogRoleAuthorizationObjects != null) {
                this._factoryInUseProject = true;
                dashboardCatalogRoleAuthorizationObjects.Init(this._repository, isTemporary);
            }

            return dashboardCatalogRoleAuthorizationObjects;
        }

        /// <summary>
        /// Role authorization object history is built from parent and initialised with the
        /// repository argument. The project flag follows Init.
        /// </summary>
        internal DashboardCatalogRoleAuthorizationObjectHistory CreateDashboardCatalogRoleAuthorizationObjectHistory(
            Repository repository,
            DataObjectBase parent) {
            DashboardCatalogRoleAuthorizationObjectHistory dashboardCatalogRoleAuthorizationObjectHistory =
                this._factoryProject.CreateDashboardCatalogRoleAuthorizationObjectHistory(parent);
            if (dashboardCatalogRoleAuthorizationObjectHistory != null) {
                dashboardCatalogRoleAuthorizationObjectHistory.Init(repository);
                this._factoryInUseProject = true;
            }

            return dashboardCatalogRoleAuthorizationObjectHistory;
        }

        /// <summary>
        /// Role authorization object history list, bound to its parent only through
        /// Init(repository, parent).
        /// </summary>
        internal DashboardCatalogRoleAuthorizationObjectHistories
            CreateDashboardCatalogRoleAuthorizationObjectHistories(Repository repository, DataObjectBase parent) {
            DashboardCatalogRoleAuthorizationObjectHistories dashboardCatalogRoleAuthorizationObjectHistories =
                this._factoryProject.CreateDashboardCatalogRoleAuthorizationObjectHistories();
            if (dashboardCatalogRoleAuthorizationObjectHistories != null) {
                dashboardCatalogRoleAuthorizationObjectHistories.Init(repository, parent);
                this._factoryInUseProject = true;
            }

            return dashboardCatalogRoleAuthorizationObjectHistories;
        }

        /// <summary>
        /// Cached creator for DashboardCatalogRolePermission from the project factory. This differs
        /// from the registered role permission, which the security factory builds.
        /// </summary>
        internal DashboardCatalogRolePermission CreateDashboardCatalogRolePermission(ZalneZa.Common.ObjectId id) {
            return this._repository.Cache.GetOrAddObject(id, () => {
                DashboardCatalogRolePermission dashboardCatalogRolePermission =
                    this._factoryProject.CreateDashboardCatalogRolePermission();
                if (dashboardCatalogRolePermission != null) {
                    this._factoryInUseProject = true;
                    dashboardCatalogRolePermission.Init(this._repository, id);
                }

                return dashboardCatalogRolePermission;
            }, true);
        }

        /// <summary>
        /// Builds the catalog role permission collection for parent. A non-null result raises the
        /// project flag before Init.
        /// </summary>
        internal DashboardCatalogRolePermissions CreateDashboardCatalogRolePermissions(DataObjectBase parent,
            bool isTemporary) {
            DashboardCatalogRolePermissions dashboardCatalogRolePermissions =
                this._factoryProject.CreateDashboardCatalogRolePermissions(parent);
            if (dashboardCatalogRolePermissions != null) {
                this._factoryInUseProject = true;
                dashboardCatalogRolePermissions.Init(this._repository, isTemporary);
            }

            return dashboardCatalogRolePermissions;
        }

        /// <summary>
        /// Catalog role permission history is built from parent by the project factory and bound to
        /// the caller's repository.
        /// </summary>
        internal DashboardCatalogRolePermissionHistory CreateDashboardCatalogRolePermissionHistory(
            Repository repository,
            DataObjectBase parent) {
            DashboardCatalogRolePermissionHistory dashboardCatalogRolePermissionHistory =
                this._factoryProject.CreateDashboardCatalogRolePermissionHistory(parent);
            if (dashboardCatalogRolePermissionHistory != null) {
                dashboardCatalogRolePermissionHistory.Init(repository);
                this._factoryInUseProject = true;
            }

            return dashboardCatalogRolePermissionHistory;
        }

        /// <summary>
        /// Catalog role permission history list: parameterless factory call, then Init(repository,
        /// parent), then the project flag.
        /// </summary>
        internal DashboardCatalogRolePermissionHistories CreateDashboardCatalogRolePermissionHistories(
            Repository repository,
            DataObjectBase parent) {
            DashboardCatalogRolePermissionHistories dashboardCatalogRolePermissionHistories =
                this._factoryProject.CreateDashboardCatalogRolePermissionHistories();
            if (dashboardCatalogRolePermissionHistories != null) {
                dashboardCatalogRolePermissionHistories.Init(repository, parent);
                this._factoryInUseProject = true;
            }

            return dashboardCatalogRolePermissionHistories;
        }

        /// <summary>
        /// Cached creator for DashboardCatalogRoleSetting through the project factory, following
        /// the same sequence as every other cached creator here. The id keys the cache and is given
        /// to Init, and the project flag rises only when an object is returned.
        /// </summary>
        internal DashboardCatalogRoleSetting CreateDashboardCatalogRoleSetting(ZalneZa.Common.ObjectId id) {
            return this._repository.Cache.GetOrAddObject(id, () => {
                DashboardCatalogRoleSetting dashboardCatalogRoleSetting =
                    this._factoryProject.CreateDashboardCatalogRoleSetting();
                // As with the other cached creators, a null from the project factory means neither
                // the flag nor Init runs, and the lambda returns null to the cache call.
                if (dashboardCatalogRoleSetting != null) {
                    this._factoryInUseProject = true;
                    dashboardCatalogRoleSetting.Init(this._repository, id);
                }

                return dashboardCatalogRoleSetting;
            }, true);
        }
    }
}
