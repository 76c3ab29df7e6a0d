/*
 * Holds one replaceable factory for each object family and builds repository objects through those
 * factories. A family's factory can be swapped only before it has produced anything. Each family
 * has three fields: the factory instance, created with its type's parameterless constructor; a
 * flag saying it is still that default; and a flag saying it has already produced an object. The
 * Set methods replace a factory while both flags allow it, and the Is and Can methods only read
 * those flags. The internal Create methods ask a factory for an object, mark that family as used
 * when the result is non-null, and call Init on it, so a custom factory must be installed before
 * the first creation in its family.
 */
#pragma warning disable 1591

namespace ZalneZa.Repository.Metadata.Objects
{
    public sealed partial class ClassFactoryManager
    {
        #region ctor

        /// <summary>
        /// The repository is stored as given, with no null check. The id-keyed creators use its
        /// Cache and pass it to Init, and the collection creators also pass this stored instance to
        /// Init.
        /// </summary>
        internal ClassFactoryManager(Repository repository)
        {
            _repository = repository;
        }

        #endregion ctor

        #region field

        #region ClassFactory

        /// <summary>
        /// Assigned only in the constructor. It is the source of the cache used by the id-keyed
        /// creators and the repository handed to Init in both the id-keyed and collection creators.
        /// </summary>
        private Repository _repository;
        /// <summary>
        /// Starts as a default instance, so the class works without any configuration.
        /// SetClassFactory can swap it once, while _original is still true.
        /// </summary>
        private ClassFactory _factory = new ClassFactory();
        /// <summary>
        /// True while _factory is still the instance created on the line above. A successful
        /// SetClassFactory sets it to false, and nothing in this class sets it back.
        /// </summary>
        private bool _original = true;
        /// <summary>
        /// When true, SetClassFactory refuses to replace a default factory and throws
        /// ClassFactoryAlreadyUsedException instead.
        /// </summary>
        private bool _factoryInUse = false;

        #endregion ClassFactory

        #region ClassFactoryReporting

        /// <summary>
        /// Reporting slot, following the same pattern: the factory, a still-default flag and an
        /// already-used flag, read and written by SetClassFactoryReporting and its two query
        /// methods.
        /// </summary>
        private ClassFactoryReporting _factoryReporting = new ClassFactoryReporting();
        private bool _originalReporting = true;
        private bool _factoryInUseReporting = false;

        #endregion ClassFactoryReporting

        #region ClassFactoryModelingService

        /// <summary>
        /// Modeling service slot: same three-field pattern, guarded by
        /// SetClassFactoryModelingService.
        /// </summary>
        private ClassFactoryModelingService _factoryModelingService = new ClassFactoryModelingService();
        private bool _originalModelingService = true;
        private bool _factoryInUseModelingService = false;

        #endregion ClassFactoryModelingService

        #region ClassFactoryStringHierarchy

        /// <summary>
        /// String hierarchy slot: the default instance stays in place until
        /// SetClassFactoryStringHierarchy replaces it.
        /// </summary>
        private ClassFactoryStringHierarchy _factoryStringHierarchy = new ClassFactoryStringHierarchy();
        private bool _originalStringHierarchy = true;
        private bool _factoryInUseStringHierarchy = false;

        #endregion ClassFactoryStringHierarchy

        #region ClassFactoryProject

        /// <summary>
        /// Project slot. The AleaPreferredRole, AleaRole, AleaRoleAuthorizationObject,
        /// AleaRolePermission and AleaRoleSetting creators below all draw on _factoryProject.
        /// Creating any of those objects therefore locks this slot against replacement.
        /// </summary>
        private ClassFactoryProject _factoryProject = new ClassFactoryProject();
        private bool _originalProject = true;
        /// <summary>
        /// Set to true by any Project-based creator whose factory call returned non-null. Once
        /// true, SetClassFactoryProject throws ClassFactoryAlreadyUsedException if the slot still
        /// holds its default.
        /// </summary>
        private bool _factoryInUseProject = false;

        #endregion ClassFactoryProject

        #region ClassFactorySharedMedia

        /// <summary>
        /// Shared media slot, with the same default-then-replace-once rule.
        /// </summary>
        private ClassFactorySharedMedia _factorySharedMedia = new ClassFactorySharedMedia();
        private bool _originalSharedMedia = true;
        private bool _factoryInUseSharedMedia = false;

        #endregion ClassFactorySharedMedia

        #region ClassFactoryInternal

        /// <summary>
        /// Internal slot, with the same three fields and rule.
        /// </summary>
        private ClassFactoryInternal _factoryInternal = new ClassFactoryInternal();
        private bool _originalInternal = true;
        private bool _factoryInUseInternal = false;

        #endregion ClassFactoryInternal

        #region ClassFactoryALEA

        /// <summary>
        /// ALEA slot, used by CreateAlea, CreateAleas, CreateAleaHistory and CreateAleaHistories.
        /// </summary>
        private ClassFactoryALEA _factoryALEA = new ClassFactoryALEA();
        private bool _originalALEA = true;
        /// <summary>
        /// Set by the four ALEA creators whenever the factory returns a non-null object. From then
        /// on, replacing a still-default ALEA factory fails.
        /// </summary>
        private bool _factoryInUseALEA = false;

        #endregion ClassFactoryALEA

        #region ClassFactoryDashboardFramework

        /// <summary>
        /// Dashboard framework slot, with the same three-field pattern.
        /// </summary>
        private ClassFactoryDashboardFramework _factoryDashboardFramework = new ClassFactoryDashboardFramework();
        private bool _originalDashboardFramework = true;
        private bool _factoryInUseDashboardFramework = false;

        #endregion ClassFactoryDashboardFramework

        #region ClassFactoryVariable

        /// <summary>
        /// Variable slot, with the same three-field pattern.
        /// </summary>
        private ClassFactoryVariable _factoryVariable = new ClassFactoryVariable();
        private bool _originalVariable = true;
        private bool _factoryInUseVariable = false;

        #endregion ClassFactoryVariable

        #region ClassFactoryVisualFramework

        /// <summary>
        /// Visual framework slot, with the same three-field pattern.
        /// </summary>
        private ClassFactoryVisualFramework _factoryVisualFramework = new ClassFactoryVisualFramework();
        private bool _originalVisualFramework = true;
        private bool _factoryInUseVisualFramework = false;

        #endregion ClassFactoryVisualFramework

        #region ClassFactorySSO

        /// <summary>
        /// SSO slot, with the same three-field pattern.
        /// </summary>
        private ClassFactorySSO _factorySSO = new ClassFactorySSO();
        private bool _originalSSO = true;
        private bool _factoryInUseSSO = false;

        #endregion ClassFactorySSO

        #region ClassFactoryDatabaseSource

        /// <summary>
        /// Database source slot, with the same three-field pattern.
        /// </summary>
        private ClassFactoryDatabaseSource _factoryDatabaseSource = new ClassFactoryDatabaseSource();
        private bool _originalDatabaseSource = true;
        private bool _factoryInUseDatabaseSource = false;

        #endregion ClassFactoryDatabaseSource

        #region ClassFactorySecurity

        /// <summary>
        /// Security slot. The AleaRegisterredRolePermission creators below draw on it, so creating
        /// one of those objects locks this slot.
        /// </summary>
        private ClassFactorySecurity _factorySecurity = new ClassFactorySecurity();
        private bool _originalSecurity = true;
        private bool _factoryInUseSecurity = false;

        #endregion ClassFactorySecurity

        #region ClassFactoryGlobal

        /// <summary>
        /// Global slot, with the same three-field pattern.
        /// </summary>
        private ClassFactoryGlobal _factoryGlobal = new ClassFactoryGlobal();
        private bool _originalGlobal = true;
        private bool _factoryInUseGlobal = false;

        #endregion ClassFactoryGlobal

        #region ClassFactoryReportingBook

        /// <summary>
        /// Reporting book slot, with the same three-field pattern.
        /// </summary>
        private ClassFactoryReportingBook _factoryReportingBook = new ClassFactoryReportingBook();
        private bool _originalReportingBook = true;
        private bool _factoryInUseReportingBook = false;

        #endregion ClassFactoryReportingBook

        #region ClassFactoryApplicationData

        /// <summary>
        /// Application data slot, with the same three-field pattern.
        /// </summary>
        private ClassFactoryApplicationData _factoryApplicationData = new ClassFactoryApplicationData();
        private bool _originalApplicationData = true;
        private bool _factoryInUseApplicationData = false;

        #endregion ClassFactoryApplicationData

        #region ClassFactorySharedString

        /// <summary>
        /// Shared string slot, with the same three-field pattern.
        /// </summary>
        private ClassFactorySharedString _factorySharedString = new ClassFactorySharedString();
        private bool _originalSharedString = true;
        private bool _factoryInUseSharedString = false;

        #endregion ClassFactorySharedString

        #region ClassFactoryDataLink

        /// <summary>
        /// Data link slot, with the same three-field pattern.
        /// </summary>
        private ClassFactoryDataLink _factoryDataLink = new ClassFactoryDataLink();
        private bool _originalDataLink = true;
        private bool _factoryInUseDataLink = false;

        #endregion ClassFactoryDataLink

        #region ClassFactoryStorage

        /// <summary>
        /// Storage slot, with the same three-field pattern.
        /// </summary>
        private ClassFactoryStorage _factoryStorage = new ClassFactoryStorage();
        private bool _originalStorage = true;
        private bool _factoryInUseStorage = false;

        #endregion ClassFactoryStorage

        #region ClassFactoryList

        /// <summary>
        /// List slot, with the same three-field pattern.
        /// </summary>
        private ClassFactoryList _factoryList = new ClassFactoryList();
        private bool _originalList = true;
        private bool _factoryInUseList = false;

        #endregion ClassFactoryList

        #endregion field

        #region SetClassFactory

        /// <summary>
        /// Replaces the default factory at most once. Trace with instances a and b on a fresh
        /// manager: SetClassFactory(a) stores a and clears _original. A second SetClassFactory(a)
        /// is accepted and changes nothing. SetClassFactory(b) then throws
        /// ClassFactoryAlreadySetException. If the slot had already been marked used before any
        /// set, SetClassFactory(a) would instead throw ClassFactoryAlreadyUsedException and the
        /// default would stay.
        /// </summary>
        public void SetClassFactory(ClassFactory cf)
        {
            // A null argument is ignored: no exception is thrown, no field changes, and the
            // current factory stays active.
            if (cf != null)
            {
                // True only while the default instance from the field initializer is still
                // installed.
                if (_original)
                {
                     // A default factory that has already produced objects must not be swapped,
                     // because objects made by the old factory would already exist.
                     if (!_factoryInUse)
                     {
                         // The factory is stored before the flag is cleared. Both happen together,
                         // so IsClassFactorySet turns true exactly when the new instance is live.
                         _factory = cf;
                         _original = false;
                     }
                     else
                     {
                         // The exception receives this manager's runtime type and the factory
                         // currently in use, not the one that was rejected.
                         throw new Exceptions.ClassFactoryAlreadyUsedException(GetType(), _factory);
                     }
                }
                else
                {
                    // Unless the factory type overloads the operator, != compares references here.
                    // Passing the very same instance again is therefore a silent no-op, while a
                    // different instance, even an equivalent one, is rejected.
                    if (cf != _factory)
                    {
                        // Thrown for any second, different factory, whether or not the first one
                        // has produced anything yet.
                        throw new Exceptions.ClassFactoryAlreadySetException(GetType(), _factory);
                    }
                }
            }
        }

        #endregion SetClassFactory

        #region IsClassFactorySet

        /// <summary>
        /// Reports only whether a replacement happened. On a fresh manager it returns false, and
        /// after a successful SetClassFactory it returns true. Marking the slot used does not
        /// change the result.
        /// </summary>
        public bool IsClassFactorySet()
        {
            return !_original;
        }

        #endregion IsClassFactorySet

        #region CanClassFactoryBeSet

        /// <summary>
        /// Both conditions must hold. Fresh manager: true. After SetClassFactory(a): false, even
        /// though SetClassFactory(a) would still be accepted. After the default has been marked
        /// used: false, with IsClassFactorySet also false.
        /// </summary>
        public bool CanClassFactoryBeSet()
        {
            return _original && !_factoryInUse;
        }

        #endregion CanClassFactoryBeSet

        #region SetClassFactoryReporting

        /// <summary>
        /// Same once-only replacement for the reporting factory. Null is ignored, a repeated
        /// identical instance is accepted, and any other instance throws once a factory is set.
        /// </summary>
        public void SetClassFactoryReporting(ClassFactoryReporting cf)
        {
            if (cf != null)
            {
                if (_originalReporting)
                {
                     // Refuses a swap once the default reporting factory has created objects.
                     if (!_factoryInUseReporting)
                     {
                         _factoryReporting = cf;
                         _originalReporting = false;
                     }
                     else
                     {
                         throw new Exceptions.ClassFactoryAlreadyUsedException(GetType(), _factoryReporting);
                     }
                }
                else
                {
                    // A repeat call with the installed instance passes without effect, while any
                    // other instance is rejected.
                    if (cf != _factoryReporting)
                    {
                        throw new Exceptions.ClassFactoryAlreadySetException(GetType(), _factoryReporting);
                    }
                }
            }
        }

        #endregion SetClassFactoryReporting

        #region IsClassFactoryReportingSet

        /// <summary>
        /// True after a successful SetClassFactoryReporting and false before it, regardless of
        /// whether the slot has been used.
        /// </summary>
        public bool IsClassFactoryReportingSet()
        {
            return !_originalReporting;
        }

        #endregion IsClassFactoryReportingSet

        #region CanClassFactoryReportingBeSet

        /// <summary>
        /// False as soon as either a custom reporting factory is installed or the default one has
        /// been used.
        /// </summary>
        public bool CanClassFactoryReportingBeSet()
        {
            return _originalReporting && !_factoryInUseReporting;
        }

        #endregion CanClassFactoryReportingBeSet

        #region SetClassFactoryModelingService

        /// <summary>
        /// Installs a custom modeling service factory under the same rules: null ignored, one
        /// replacement allowed, the identical instance tolerated afterwards.
        /// </summary>
        public void SetClassFactoryModelingService(ClassFactoryModelingService cf)
        {
            if (cf != null)
            {
                if (_originalModelingService)
                {
                     if (!_factoryInUseModelingService)
                     {
                         _factoryModelingService = cf;
                         _originalModelingService = false;
                     }
                     else
                     {
                         // The current default factory, not the argument, is reported in the
                         // exception.
                         throw new Exceptions.ClassFactoryAlreadyUsedException(GetType(), _factoryModelingService);
                     }
                }
                else
                {
                    if (cf != _factoryModelingService)
                    {
                        throw new Exceptions.ClassFactoryAlreadySetException(GetType(), _factoryModelingService);
                    }
                }
            }
        }

        #endregion SetClassFactoryModelingService

        #region IsClassFactoryModelingServiceSet

        /// <summary>
        /// Mirrors _originalModelingService inverted; it says nothing about whether the slot has
        /// produced objects.
        /// </summary>
        public bool IsClassFactoryModelingServiceSet()
        {
            return !_originalModelingService;
        }

        #endregion IsClassFactoryModelingServiceSet

        #region CanClassFactoryModelingServiceBeSet

        /// <summary>
        /// Callers can check this before calling SetClassFactoryModelingService to avoid either
        /// exception. A false result means a set with a new instance would throw.
        /// </summary>
        public bool CanClassFactoryModelingServiceBeSet()
        {
            return _originalModelingService && !_factoryInUseModelingService;
        }

        #endregion CanClassFactoryModelingServiceBeSet

        #region SetClassFactoryStringHierarchy

        /// <summary>
        /// String hierarchy counterpart of SetClassFactory. The first non-null instance replaces
        /// the default if the slot is unused, and later different instances throw.
        /// </summary>
        public void SetClassFactoryStringHierarchy(ClassFactoryStringHierarchy cf)
        {
            if (cf != null)
            {
                if (_originalStringHierarchy)
                {
                     if (!_factoryInUseStringHierarchy)
                     {
                         _factoryStringHierarchy = cf;
                         _originalStringHierarchy = false;
                     }
                     else
                     {
                         throw new Exceptions.ClassFactoryAlreadyUsedException(GetType(), _factoryStringHierarchy);
                     }
                }
                else
                {
                    // After a replacement, only the same instance is accepted again.
                    if (cf != _factoryStringHierarchy)
                    {
                        throw new Exceptions.ClassFactoryAlreadySetException(GetType(), _factoryStringHierarchy);
                    }
                }
            }
        }

        #endregion SetClassFactoryStringHierarchy

        #region IsClassFactoryStringHierarchySet

        /// <summary>
        /// Becomes true on the first successful SetClassFactoryStringHierarchy and stays true.
        /// </summary>
        public bool IsClassFactoryStringHierarchySet()
        {
            return !_originalStringHierarchy;
        }

        #endregion IsClassFactoryStringHierarchySet

        #region CanClassFactoryStringHierarchyBeSet

        /// <summary>
        /// Returns true only on a slot that is still default and unused.
        /// </summary>
        public bool CanClassFactoryStringHierarchyBeSet()
        {
            return _originalStringHierarchy && !_factoryInUseStringHierarchy;
        }

        #endregion CanClassFactoryStringHierarchyBeSet

        #region SetClassFactoryProject

        /// <summary>
        /// Governs the factory shared by all role-related creators below. Calling it after any of
        /// them has returned a non-null object with the default factory throws
        /// ClassFactoryAlreadyUsedException.
        /// </summary>
        public void SetClassFactoryProject(ClassFactoryProject cf)
        {
            if (cf != null)
            {
                if (_originalProject)
                {
                     // _factoryInUseProject is set by CreateAleaPreferredRole, CreateAleaRole,
                     // CreateAleaRolePermission, CreateAleaRoleSetting and the others, so any one
                     // of them closes this path.
                     if (!_factoryInUseProject)
                     {
                         _factoryProject = cf;
                         _originalProject = false;
                     }
                     else
                     {
                         throw new Exceptions.ClassFactoryAlreadyUsedException(GetType(), _factoryProject);
                     }
                }
                else
                {
                    // Repeated configuration with the same project factory instance is harmless,
                    // while a different instance throws.
                    if (cf != _factoryProject)
                    {
                        throw new Exceptions.ClassFactoryAlreadySetException(GetType(), _factoryProject);
                    }
                }
            }
        }

        #endregion SetClassFactoryProject

        #region IsClassFactoryProjectSet

        /// <summary>
        /// True once a custom project factory has been installed.
        /// </summary>
        public bool IsClassFactoryProjectSet()
        {
            return !_originalProject;
        }

        #endregion IsClassFactoryProjectSet

        #region CanClassFactoryProjectBeSet

        /// <summary>
        /// Turns false as soon as any role-related object has been created through the default
        /// project factory, or once a custom factory is installed.
        /// </summary>
        public bool CanClassFactoryProjectBeSet()
        {
            return _originalProject && !_factoryInUseProject;
        }

        #endregion CanClassFactoryProjectBeSet

        #region SetClassFactorySharedMedia

        /// <summary>
        /// Shared media factory replacement, same rules as the other Set methods: null ignored, one
        /// replacement, the identical instance tolerated afterwards.
        /// </summary>
        public void SetClassFactorySharedMedia(ClassFactorySharedMedia cf)
        {
            if (cf != null)
            {
                if (_originalSharedMedia)
                {
                     if (!_factoryInUseSharedMedia)
                     {
                         _factorySharedMedia = cf;
                         _originalSharedMedia = false;
                     }
                     else
                     {
                         throw new Exceptions.ClassFactoryAlreadyUsedException(GetType(), _factorySharedMedia);
                     }
                }
                else
                {
                    // Distinct instances are refused after the first replacement.
                    if (cf != _factorySharedMedia)
                    {
                        throw new Exceptions.ClassFactoryAlreadySetException(GetType(), _factorySharedMedia);
                    }
                }
            }
        }

        #endregion SetClassFactorySharedMedia

        #region IsClassFactorySharedMediaSet

        /// <summary>
        /// True after a successful SetClassFactorySharedMedia.
        /// </summary>
        public bool IsClassFactorySharedMediaSet()
        {
            return !_originalSharedMedia;
        }

        #endregion IsClassFactorySharedMediaSet

        #region CanClassFactorySharedMediaBeSet

        /// <summary>
        /// True only for a default, unused shared media slot.
        /// </summary>
        public bool CanClassFactorySharedMediaBeSet()
        {
            return _originalSharedMedia && !_factoryInUseSharedMedia;
        }

        #endregion CanClassFactorySharedMediaBeSet

        #region SetClassFactoryInternal

        /// <summary>
        /// Internal factory replacement, same once-only rule.
        /// </summary>
        public void SetClassFactoryInternal(ClassFactoryInternal cf)
        {
            if (cf != null)
            {
                if (_originalInternal)
                {
                     if (!_factoryInUseInternal)
                     {
                         _factoryInternal = cf;
                         _originalInternal = false;
                     }
                     else
                     {
                         // Raised when the default internal factory has already been used.
                         throw new Exceptions.ClassFactoryAlreadyUsedException(GetType(), _factoryInternal);
                     }
                }
                else
                {
                    if (cf != _factoryInternal)
                    {
                        throw new Exceptions.ClassFactoryAlreadySetException(GetType(), _factoryInternal);
                    }
                }
            }
        }

        #endregion SetClassFactoryInternal

        #region IsClassFactoryInternalSet

        /// <summary>
        /// Inverse of _originalInternal.
        /// </summary>
        public bool IsClassFactoryInternalSet()
        {
            return !_originalInternal;
        }

        #endregion IsClassFactoryInternalSet

        #region CanClassFactoryInternalBeSet

        /// <summary>
        /// True only while the internal slot is default and unused.
        /// </summary>
        public bool CanClassFactoryInternalBeSet()
        {
            return _originalInternal && !_factoryInUseInternal;
        }

        #endregion CanClassFactoryInternalBeSet

        #region SetClassFactoryALEA

        /// <summary>
        /// Installs the factory used by CreateAlea, CreateAleas, CreateAleaHistory and
        /// CreateAleaHistories. It must run before the first of those returns a non-null object, or
        /// it throws ClassFactoryAlreadyUsedException.
        /// </summary>
        public void SetClassFactoryALEA(ClassFactoryALEA cf)
        {
            if (cf != null)
            {
                if (_originalALEA)
                {
                     // _factoryInUseALEA is set inside those four creators after the factory
                     // returns a non-null object.
                     if (!_factoryInUseALEA)
                     {
                         _factoryALEA = cf;
                         _originalALEA = false;
                     }
                     else
                     {
                         throw new Exceptions.ClassFactoryAlreadyUsedException(GetType(), _factoryALEA);
                     }
                }
                else
                {
                    // Once replaced, only the same instance is accepted again.
                    if (cf != _factoryALEA)
                    {
                        throw new Exceptions.ClassFactoryAlreadySetException(GetType(), _factoryALEA);
                    }
                }
            }
        }

        #endregion SetClassFactoryALEA

        #region IsClassFactoryALEASet

        /// <summary>
        /// True after a successful SetClassFactoryALEA. It stays false if objects were only created
        /// through the default factory.
        /// </summary>
        public bool IsClassFactoryALEASet()
        {
            return !_originalALEA;
        }

        #endregion IsClassFactoryALEASet

        #region CanClassFactoryALEABeSet

        /// <summary>
        /// Lets callers test whether SetClassFactoryALEA would succeed with a new instance.
        /// Example: after one CreateAlea that produced an object, this returns false.
        /// </summary>
        public bool CanClassFactoryALEABeSet()
        {
            return _originalALEA && !_factoryInUseALEA;
        }

        #endregion CanClassFactoryALEABeSet

        #region SetClassFactoryDashboardFramework

        /// <summary>
        /// Dashboard framework factory replacement, same rules.
        /// </summary>
        public void SetClassFactoryDashboardFramework(ClassFactoryDashboardFramework cf)
        {
            if (cf != null)
            {
                if (_originalDashboardFramework)
                {
                     if (!_factoryInUseDashboardFramework)
                     {
                         _factoryDashboardFramework = cf;
                         _originalDashboardFramework = false;
                     }
                     else
                     {
                         throw new Exceptions.ClassFactoryAlreadyUsedException(GetType(), _factoryDashboardFramework);
                     }
                }
                else
                {
                    // Rejects a different second instance and accepts a repeat of the stored one.
                    if (cf != _factoryDashboardFramework)
                    {
                        throw new Exceptions.ClassFactoryAlreadySetException(GetType(), _factoryDashboardFramework);
                    }
                }
            }
        }

        #endregion SetClassFactoryDashboardFramework

        #region IsClassFactoryDashboardFrameworkSet

        /// <summary>
        /// True once a custom dashboard framework factory is stored.
        /// </summary>
        public bool IsClassFactoryDashboardFrameworkSet()
        {
            return !_originalDashboardFramework;
        }

        #endregion IsClassFactoryDashboardFrameworkSet

        #region CanClassFactoryDashboardFrameworkBeSet

        /// <summary>
        /// True only for the untouched default dashboard framework slot.
        /// </summary>
        public bool CanClassFactoryDashboardFrameworkBeSet()
        {
            return _originalDashboardFramework && !_factoryInUseDashboardFramework;
        }

        #endregion CanClassFactoryDashboardFrameworkBeSet

        #region SetClassFactoryVariable

        /// <summary>
        /// Variable factory replacement, same rules.
        /// </summary>
        public void SetClassFactoryVariable(ClassFactoryVariable cf)
        {
            if (cf != null)
            {
                if (_originalVariable)
                {
                     if (!_factoryInUseVariable)
                     {
                         _factoryVariable = cf;
                         _originalVariable = false;
                     }
                     else
                     {
                         throw new Exceptions.ClassFactoryAlreadyUsedException(GetType(), _factoryVariable);
                     }
                }
                else
                {
                    // The identical instance passes, any other throws.
                    if (cf != _factoryVariable)
                    {
                        throw new Exceptions.ClassFactoryAlreadySetException(GetType(), _factoryVariable);
                    }
                }
            }
        }

        #endregion SetClassFactoryVariable

        #region IsClassFactoryVariableSet

        /// <summary>
        /// Inverse of _originalVariable.
        /// </summary>
        public bool IsClassFactoryVariableSet()
        {
            return !_originalVariable;
        }

        #endregion IsClassFactoryVariableSet

        #region CanClassFactoryVariableBeSet

        /// <summary>
        /// True only while the variable slot is default and unused.
        /// </summary>
        public bool CanClassFactoryVariableBeSet()
        {
            return _originalVariable && !_factoryInUseVariable;
        }

        #endregion CanClassFactoryVariableBeSet

        #region SetClassFactoryVisualFramework

        /// <summary>
        /// Visual framework factory replacement, same rules.
        /// </summary>
        public void SetClassFactoryVisualFramework(ClassFactoryVisualFramework cf)
        {
            if (cf != null)
            {
                if (_originalVisualFramework)
                {
                     if (!_factoryInUseVisualFramework)
                     {
                         _factoryVisualFramework = cf;
                         _originalVisualFramework = false;
                     }
                     else
                     {
                         throw new Exceptions.ClassFactoryAlreadyUsedException(GetType(), _factoryVisualFramework);
                     }
                }
                else
                {
                    // The identical instance passes, any other throws.
                    if (cf != _factoryVisualFramework)
                    {
                        throw new Exceptions.ClassFactoryAlreadySetException(GetType(), _factoryVisualFramework);
                    }
                }
            }
        }

        #endregion SetClassFactoryVisualFramework

        #region IsClassFactoryVisualFrameworkSet

        /// <summary>
        /// True after a successful SetClassFactoryVisualFramework.
        /// </summary>
        public bool IsClassFactoryVisualFrameworkSet()
        {
            return !_originalVisualFramework;
        }

        #endregion IsClassFactoryVisualFrameworkSet

        #region CanClassFactoryVisualFrameworkBeSet

        /// <summary>
        /// True only while the visual framework slot is default and unused.
        /// </summary>
        public bool CanClassFactoryVisualFrameworkBeSet()
        {
            return _originalVisualFramework && !_factoryInUseVisualFramework;
        }

        #endregion CanClassFactoryVisualFrameworkBeSet

        #region SetClassFactorySSO

        /// <summary>
        /// SSO factory replacement, same rules.
        /// </summary>
        public void SetClassFactorySSO(ClassFactorySSO cf)
        {
            if (cf != null)
            {
                if (_originalSSO)
                {
                     if (!_factoryInUseSSO)
                     {
                         _factorySSO = cf;
                         _originalSSO = false;
                     }
                     else
                     {
                         throw new Exceptions.ClassFactoryAlreadyUsedException(GetType(), _factorySSO);
                     }
                }
                else
                {
                    // The identical instance passes, any other throws.
                    if (cf != _factorySSO)
                    {
                        throw new Exceptions.ClassFactoryAlreadySetException(GetType(), _factorySSO);
                    }
                }
            }
        }

        #endregion SetClassFactorySSO

        #region IsClassFactorySSOSet

        /// <summary>
        /// Inverse of _originalSSO.
        /// </summary>
        public bool IsClassFactorySSOSet()
        {
            return !_originalSSO;
        }

        #endregion IsClassFactorySSOSet

        #region CanClassFactorySSOBeSet

        /// <summary>
        /// True only while the SSO slot is default and unused.
        /// </summary>
        public bool CanClassFactorySSOBeSet()
        {
            return _originalSSO && !_factoryInUseSSO;
        }

        #endregion CanClassFactorySSOBeSet

        #region SetClassFactoryDatabaseSource

        /// <summary>
        /// Database source factory replacement, same rules.
        /// </summary>
        public void SetClassFactoryDatabaseSource(ClassFactoryDatabaseSource cf)
        {
            if (cf != null)
            {
                if (_originalDatabaseSource)
                {
                     if (!_factoryInUseDatabaseSource)
                     {
                         _factoryDatabaseSource = cf;
                         _originalDatabaseSource = false;
                     }
                     else
                     {
                         throw new Exceptions.ClassFactoryAlreadyUsedException(GetType(), _factoryDatabaseSource);
                     }
                }
                else
                {
                    // The identical instance passes, any other throws.
                    if (cf != _factoryDatabaseSource)
                    {
                        throw new Exceptions.ClassFactoryAlreadySetException(GetType(), _factoryDatabaseSource);
                    }
                }
            }
        }

        #endregion SetClassFactoryDatabaseSource

        #region IsClassFactoryDatabaseSourceSet

        /// <summary>
        /// True after a successful SetClassFactoryDatabaseSource.
        /// </summary>
        public bool IsClassFactoryDatabaseSourceSet()
        {
            return !_originalDatabaseSource;
        }

        #endregion IsClassFactoryDatabaseSourceSet

        #region CanClassFactoryDatabaseSourceBeSet

        /// <summary>
        /// True only while the database source slot is default and unused.
        /// </summary>
        public bool CanClassFactoryDatabaseSourceBeSet()
        {
            return _originalDatabaseSource && !_factoryInUseDatabaseSource;
        }

        #endregion CanClassFactoryDatabaseSourceBeSet

        #region SetClassFactorySecurity

        /// <summary>
        /// Installs the factory behind the AleaRegisterredRolePermission creators. Once one of them
        /// has returned a non-null object from the default factory, this throws
        /// ClassFactoryAlreadyUsedException.
        /// </summary>
        public void SetClassFactorySecurity(ClassFactorySecurity cf)
        {
            if (cf != null)
            {
                if (_originalSecurity)
                {
                     if (!_factoryInUseSecurity)
                     {
                         _factorySecurity = cf;
                         _originalSecurity = false;
                     }
                     else
                     {
                         throw new Exceptions.ClassFactoryAlreadyUsedException(GetType(), _factorySecurity);
                     }
                }
                else
                {
                    // The identical instance passes, any other throws.
                    if (cf != _factorySecurity)
                    {
                        throw new Exceptions.ClassFactoryAlreadySetException(GetType(), _factorySecurity);
                    }
                }
            }
        }

        #endregion SetClassFactorySecurity

        #region IsClassFactorySecuritySet

        /// <summary>
        /// True after a successful SetClassFactorySecurity.
        /// </summary>
        public bool IsClassFactorySecuritySet()
        {
            return !_originalSecurity;
        }

        #endregion IsClassFactorySecuritySet

        #region CanClassFactorySecurityBeSet

        /// <summary>
        /// Turns false after the first non-null AleaRegisterredRolePermission creation through the
        /// default factory, or once a custom factory is set.
        /// </summary>
        public bool CanClassFactorySecurityBeSet()
        {
            return _originalSecurity && !_factoryInUseSecurity;
        }

        #endregion CanClassFactorySecurityBeSet

        #region SetClassFactoryGlobal

        /// <summary>
        /// Global factory replacement, same rules.
        /// </summary>
        public void SetClassFactoryGlobal(ClassFactoryGlobal cf)
        {
            if (cf != null)
            {
                if (_originalGlobal)
                {
                     if (!_factoryInUseGlobal)
                     {
                         _factoryGlobal = cf;
                         _originalGlobal = false;
                     }
                     else
                     {
                         throw new Exceptions.ClassFactoryAlreadyUsedException(GetType(), _factoryGlobal);
                     }
                }
                else
                {
                    // The identical instance passes, any other throws.
                    if (cf != _factoryGlobal)
                    {
                        throw new Exceptions.ClassFactoryAlreadySetException(GetType(), _factoryGlobal);
                    }
                }
            }
        }

        #endregion SetClassFactoryGlobal

        #region IsClassFactoryGlobalSet

        /// <summary>
        /// Inverse of _originalGlobal.
        /// </summary>
        public bool IsClassFactoryGlobalSet()
        {
            return !_originalGlobal;
        }

        #endregion IsClassFactoryGlobalSet

        #region CanClassFactoryGlobalBeSet

        /// <summary>
        /// True only while the global slot is default and unused.
        /// </summary>
        public bool CanClassFactoryGlobalBeSet()
        {
            return _originalGlobal && !_factoryInUseGlobal;
        }

        #endregion CanClassFactoryGlobalBeSet

        #region SetClassFactoryReportingBook

        /// <summary>
        /// Reporting book factory replacement, same rules.
        /// </summary>
        public void SetClassFactoryReportingBook(ClassFactoryReportingBook cf)
        {
            if (cf != null)
            {
                if (_originalReportingBook)
                {
                     if (!_factoryInUseReportingBook)
                     {
                         _factoryReportingBook = cf;
                         _originalReportingBook = false;
                     }
                     else
                     {
                         throw new Exceptions.ClassFactoryAlreadyUsedException(GetType(), _factoryReportingBook);
                     }
                }
                else
                {
                    // The identical instance passes, any other throws.
                    if (cf != _factoryReportingBook)
                    {
                        throw new Exceptions.ClassFactoryAlreadySetException(GetType(), _factoryReportingBook);
                    }
                }
            }
        }

        #endregion SetClassFactoryReportingBook

        #region IsClassFactoryReportingBookSet

        /// <summary>
        /// True after a successful SetClassFactoryReportingBook.
        /// </summary>
        public bool IsClassFactoryReportingBookSet()
        {
            return !_originalReportingBook;
        }

        #endregion IsClassFactoryReportingBookSet

        #region CanClassFactoryReportingBookBeSet

        /// <summary>
        /// True only while the reporting book slot is default and unused.
        /// </summary>
        public bool CanClassFactoryReportingBookBeSet()
        {
            return _originalReportingBook && !_factoryInUseReportingBook;
        }

        #endregion CanClassFactoryReportingBookBeSet

        #region SetClassFactoryApplicationData

        /// <summary>
        /// Application data factory replacement, same rules.
        /// </summary>
        public void SetClassFactoryApplicationData(ClassFactoryApplicationData cf)
        {
            if (cf != null)
            {
                if (_originalApplicationData)
                {
                     if (!_factoryInUseApplicationData)
                     {
                         _factoryApplicationData = cf;
                         _originalApplicationData = false;
                     }
                     else
                     {
                         throw new Exceptions.ClassFactoryAlreadyUsedException(GetType(), _factoryApplicationData);
                     }
                }
                else
                {
                    // The identical instance passes, any other throws.
                    if (cf != _factoryApplicationData)
                    {
                        throw new Exceptions.ClassFactoryAlreadySetException(GetType(), _factoryApplicationData);
                    }
                }
            }
        }

        #endregion SetClassFactoryApplicationData

        #region IsClassFactoryApplicationDataSet

        /// <summary>
        /// Inverse of _originalApplicationData.
        /// </summary>
        public bool IsClassFactoryApplicationDataSet()
        {
            return !_originalApplicationData;
        }

        #endregion IsClassFactoryApplicationDataSet

        #region CanClassFactoryApplicationDataBeSet

        /// <summary>
        /// True only while the application data slot is default and unused.
        /// </summary>
        public bool CanClassFactoryApplicationDataBeSet()
        {
            return _originalApplicationData && !_factoryInUseApplicationData;
        }

        #endregion CanClassFactoryApplicationDataBeSet

        #region SetClassFactorySharedString

        /// <summary>
        /// Shared string factory replacement, same rules.
        /// </summary>
        public void SetClassFactorySharedString(ClassFactorySharedString cf)
        {
            if (cf != null)
            {
                if (_originalSharedString)
                {
                     if (!_factoryInUseSharedString)
                     {
                         _factorySharedString = cf;
                         _originalSharedString = false;
                     }
                     else
                     {
                         throw new Exceptions.ClassFactoryAlreadyUsedException(GetType(), _factorySharedString);
                     }
                }
                else
                {
                    // The identical instance passes, any other throws.
                    if (cf != _factorySharedString)
                    {
                        throw new Exceptions.ClassFactoryAlreadySetException(GetType(), _factorySharedString);
                    }
                }
            }
        }

        #endregion SetClassFactorySharedString

        #region IsClassFactorySharedStringSet

        /// <summary>
        /// True after a successful SetClassFactorySharedString.
        /// </summary>
        public bool IsClassFactorySharedStringSet()
        {
            return !_originalSharedString;
        }

        #endregion IsClassFactorySharedStringSet

        #region CanClassFactorySharedStringBeSet

        /// <summary>
        /// True only while the shared string slot is default and unused.
        /// </summary>
        public bool CanClassFactorySharedStringBeSet()
        {
            return _originalSharedString && !_factoryInUseSharedString;
        }

        #endregion CanClassFactorySharedStringBeSet

        #region SetClassFactoryDataLink

        /// <summary>
        /// Data link factory replacement, same rules.
        /// </summary>
        public void SetClassFactoryDataLink(ClassFactoryDataLink cf)
        {
            if (cf != null)
            {
                if (_originalDataLink)
                {
                     if (!_factoryInUseDataLink)
                     {
                         _factoryDataLink = cf;
                         _originalDataLink = false;
                     }
                     else
                     {
                         throw new Exceptions.ClassFactoryAlreadyUsedException(GetType(), _factoryDataLink);
                     }
                }
                else
                {
                    // The identical instance passes, any other throws.
                    if (cf != _factoryDataLink)
                    {
                        throw new Exceptions.ClassFactoryAlreadySetException(GetType(), _factoryDataLink);
                    }
                }
            }
        }

        #endregion SetClassFactoryDataLink

        #region IsClassFactoryDataLinkSet

        /// <summary>
        /// Inverse of _originalDataLink.
        /// </summary>
        public bool IsClassFactoryDataLinkSet()
        {
            return !_originalDataLink;
        }

        #endregion IsClassFactoryDataLinkSet

        #region CanClassFactoryDataLinkBeSet

        /// <summary>
        /// True only while the data link slot is default and unused.
        /// </summary>
        public bool CanClassFactoryDataLinkBeSet()
        {
            return _originalDataLink && !_factoryInUseDataLink;
        }

        #endregion CanClassFactoryDataLinkBeSet

        #region SetClassFactoryStorage

        /// <summary>
        /// Storage factory replacement, same rules.
        /// </summary>
        public void SetClassFactoryStorage(ClassFactoryStorage cf)
        {
            if (cf != null)
            {
                if (_originalStorage)
                {
                     if (!_factoryInUseStorage)
                     {
                         _factoryStorage = cf;
                         _originalStorage = false;
                     }
                     else
                     {
                         throw new Exceptions.ClassFactoryAlreadyUsedException(GetType(), _factoryStorage);
                     }
                }
                else
                {
                    // The identical instance passes, any other throws.
                    if (cf != _factoryStorage)
                    {
                        throw new Exceptions.ClassFactoryAlreadySetException(GetType(), _factoryStorage);
                    }
                }
            }
        }

        #endregion SetClassFactoryStorage

        #region IsClassFactoryStorageSet

        /// <summary>
        /// True after a successful SetClassFactoryStorage.
        /// </summary>
        public bool IsClassFactoryStorageSet()
        {
            return !_originalStorage;
        }

        #endregion IsClassFactoryStorageSet

        #region CanClassFactoryStorageBeSet

        /// <summary>
        /// True only while the storage slot is default and unused.
        /// </summary>
        public bool CanClassFactoryStorageBeSet()
        {
            return _originalStorage && !_factoryInUseStorage;
        }

        #endregion CanClassFactoryStorageBeSet

        #region SetClassFactoryList

        /// <summary>
        /// List factory replacement, same rules.
        /// </summary>
        public void SetClassFactoryList(ClassFactoryList cf)
        {
            if (cf != null)
            {
                if (_originalList)
                {
                     if (!_factoryInUseList)
                     {
                         _factoryList = cf;
                         _originalList = false;
                     }
                     else
                     {
                         throw new Exceptions.ClassFactoryAlreadyUsedException(GetType(), _factoryList);
                     }
                }
                else
                {
                    // The identical instance passes, any other throws.
                    if (cf != _factoryList)
                    {
                        throw new Exceptions.ClassFactoryAlreadySetException(GetType(), _factoryList);
                    }
                }
            }
        }

        #endregion SetClassFactoryList

        #region IsClassFactoryListSet

        /// <summary>
        /// Inverse of _originalList.
        /// </summary>
        public bool IsClassFactoryListSet()
        {
            return !_originalList;
        }

        #endregion IsClassFactoryListSet

        #region CanClassFactoryListBeSet

        /// <summary>
        /// True only while the list slot is default and unused.
        /// </summary>
        public bool CanClassFactoryListBeSet()
        {
            return _originalList && !_factoryInUseList;
        }

        #endregion CanClassFactoryListBeSet

        #region CreateAlea

        /// <summary>
        /// Id-keyed creation goes through the repository cache. The id and a construction lambda
        /// are handed to GetOrAddObject, and whatever the cache returns is the result. The ALEA
        /// flag is set inside the lambda, so it changes only when the cache actually invokes the
        /// lambda and the factory returns an object.
        /// </summary>
        internal Alea CreateAlea(ZalneZa.Common.ObjectId id)
        {
            return _repository.Cache.GetOrAddObject(id,
                                                     () =>
                                                     {
                                                         // Uses whichever ALEA factory is installed at the
                                                         // moment the lambda runs.
                                                         Alea alea = _factoryALEA.CreateAlea();
                                                         // A null from the factory is passed back to the
                                                         // cache unchanged. Init is skipped and the ALEA slot
                                                         // stays replaceable.
                                                         if(alea != null)
                                                         {
                                                             // The flag is set before Init, so the slot counts as
                                                             // used even if Init throws.
                                                             _factoryInUseALEA = true;
                                                             // The new object receives the stored repository and
                                                             // the same id used as the cache key.
                                                             alea.Init(_repository, id);
                                                         }
                                                         return alea;
                                                     },
                                                     true);
        }

        #endregion CreateAlea

        #region CreateAleas

        /// <summary>
        /// Collection creation does not consult the cache. Every call asks the ALEA factory again,
        /// passing the parent to the factory, while isTemporary goes to Init together with the
        /// stored repository.
        /// </summary>
        internal Aleas CreateAleas(Objects.DataObjectBase parent, bool isTemporary)
        {
            Aleas aleas = _factoryALEA.CreateAleas(parent);
            if(aleas != null)
            {
                // Marks the ALEA slot used before Init, as the id-keyed creator does.
                _factoryInUseALEA = true;
                aleas.Init(_repository, isTemporary);
            }
            return aleas;
        }

        #endregion CreateAleas

        #region CreateAleaHistory

        /// <summary>
        /// Unlike the creators above, this uses the repository argument rather than the stored
        /// field. The parent goes to the factory, and Init receives only the repository.
        /// </summary>
        internal AleaHistory CreateAleaHistory(Repository repository, DataObjectBase parent)
        {
            AleaHistory aleaHistory = _factoryALEA.CreateAleaHistory(parent);
            if(aleaHistory != null)
            {
                // Init runs before the flag is set here. If Init throws, _factoryInUseALEA keeps
                // its previous value.
                aleaHistory.Init(repository);
                _factoryInUseALEA = true;
            }
            return aleaHistory;
        }

        #endregion CreateAleaHistory

        #region CreateAleaHistories

        /// <summary>
        /// The factory method takes no parent. The parent is supplied through Init along with the
        /// repository argument.
        /// </summary>
        internal AleaHistories CreateAleaHistories(Repository repository, DataObjectBase parent)
        {
            AleaHistories aleaHistories = _factoryALEA.CreateAleaHistories();
            if(aleaHistories != null)
            {
                // Init comes first, so the ALEA slot is marked used only after Init returns.
                aleaHistories.Init(repository, parent);
                _factoryInUseALEA = true;
            }
            return aleaHistories;
        }

        #endregion CreateAleaHistories
        #region CreateAleaPreferredRole

        /// <summary>
        /// Although the object's name starts with Alea, its factory is _factoryProject, so this
        /// creation locks the Project slot, not the ALEA slot. The cache and lambda pattern is the
        /// same as in CreateAlea.
        /// </summary>
        internal AleaPreferredRole CreateAleaPreferredRole(ZalneZa.Common.ObjectId id)
        {
            return _repository.Cache.GetOrAddObject(id,
                                                     () =>
                                                     {
                                                         AleaPreferredRole aleaPreferredRole = _factoryProject.CreateAleaPreferredRole();
                                                         // A null result skips both the flag and Init and is
                                                         // returned through the cache.
                                                         if(aleaPreferredRole != null)
                                                         {
                                                             // Locks SetClassFactoryProject for a slot still
                                                             // holding its default.
                                                             _factoryInUseProject = true;
                                                             aleaPreferredRole.Init(_repository, id);
                                                         }
                                                         return aleaPreferredRole;
                                                     },
                                                     true);
        }

        #endregion CreateAleaPreferredRole

        #region CreateAleaPreferredRoles

        /// <summary>
        /// Uncached collection built by the project factory from the parent. The stored repository
        /// and isTemporary go to Init.
        /// </summary>
        internal AleaPreferredRoles CreateAleaPreferredRoles(Objects.DataObjectBase parent, bool isTemporary)
        {
            AleaPreferredRoles aleaPreferredRoles = _factoryProject.CreateAleaPreferredRoles(parent);
            if(aleaPreferredRoles != null)
            {
                // Any non-null collection marks the Project slot used.
                _factoryInUseProject = true;
                aleaPreferredRoles.Init(_repository, isTemporary);
            }
            return aleaPreferredRoles;
        }

        #endregion CreateAleaPreferredRoles

        #region CreateAleaPreferredRoleHistory

        /// <summary>
        /// History object for preferred roles. The parent is passed to the project factory, and
        /// Init receives the repository argument, not _repository.
        /// </summary>
        internal AleaPreferredRoleHistory CreateAleaPreferredRoleHistory(Repository repository, DataObjectBase parent)
        {
            AleaPreferredRoleHistory aleaPreferredRoleHistory = _factoryProject.CreateAleaPreferredRoleHistory(parent);
            if(aleaPreferredRoleHistory != null)
            {
                // Here Init precedes the flag, so a throwing Init leaves _factoryInUseProject
                // unchanged.
                aleaPreferredRoleHistory.Init(repository);
                _factoryInUseProject = true;
            }
            return aleaPreferredRoleHistory;
        }

        #endregion CreateAleaPreferredRoleHistory

        #region CreateAleaPreferredRoleHistories

        /// <summary>
        /// The project factory creates the container with no arguments. Init then attaches the
        /// repository argument and parent.
        /// </summary>
        internal AleaPreferredRoleHistories CreateAleaPreferredRoleHistories(Repository repository, DataObjectBase parent)
        {
            AleaPreferredRoleHistories aleaPreferredRoleHistories = _factoryProject.CreateAleaPreferredRoleHistories();
            if(aleaPreferredRoleHistories != null)
            {
                // The flag is set only after Init completes.
                aleaPreferredRoleHistories.Init(repository, parent);
                _factoryInUseProject = true;
            }
            return aleaPreferredRoleHistories;
        }

        #endregion CreateAleaPreferredRoleHistories
        #region CreateAleaRegisterredRolePermission

        /// <summary>
        /// The role permission here comes from the security factory, so a non-null creation locks
        /// the Security slot. Lookup and creation go through the repository cache by id.
        /// </summary>
        internal AleaRegisterredRolePermission CreateAleaRegisterredRolePermission(ZalneZa.Common.ObjectId id)
        {
            return _repository.Cache.GetOrAddObject(id,
                                                     () =>
                                                     {
                                                         AleaRegisterredRolePermission aleaRegisterredRolePermission = _factorySecurity.CreateAleaRegisterredRolePermission();
                                                         // A null from the security factory is returned as
                                                         // is, without Init and without marking the slot.
                                                         if(aleaRegisterredRolePermission != null)
                                                         {
                                                             // The flag precedes Init, so the Security slot is
                                                             // locked even if Init fails.
                                                             _factoryInUseSecurity = true;
                                                             aleaRegisterredRolePermission.Init(_repository, id);
                                                         }
                                                         return aleaRegisterredRolePermission;
                                                     },
                                                     true);
        }

        #endregion CreateAleaRegisterredRolePermission

        #region CreateAleaRegisterredRolePermissions

        /// <summary>
        /// Uncached security-factory collection keyed to the parent. Init gets the stored
        /// repository and isTemporary.
        /// </summary>
        internal AleaRegisterredRolePermissions CreateAleaRegisterredRolePermissions(Objects.DataObjectBase parent, bool isTemporary)
        {
            AleaRegisterredRolePermissions aleaRegisterredRolePermissions = _factorySecurity.CreateAleaRegisterredRolePermissions(parent);
            if(aleaRegisterredRolePermissions != null)
            {
                // Marks the Security slot used before Init.
                _factoryInUseSecurity = true;
                aleaRegisterredRolePermissions.Init(_repository, isTemporary);
            }
            return aleaRegisterredRolePermissions;
        }

        #endregion CreateAleaRegisterredRolePermissions

        #region CreateAleaRegisterredRolePermissionHistory

        /// <summary>
        /// History via the security factory. The repository argument, not the stored one, is handed
        /// to Init.
        /// </summary>
        internal AleaRegisterredRolePermissionHistory CreateAleaRegisterredRolePermissionHistory(Repository repository, DataObjectBase parent)
        {
            AleaRegisterredRolePermissionHistory aleaRegisterredRolePermissionHistory = _factorySecurity.CreateAleaRegisterredRolePermissionHistory(parent);
            if(aleaRegisterredRolePermissionHistory != null)
            {
                // Init precedes the flag, so an exception from Init leaves the Security slot's
                // used flag as it was.
                aleaRegisterredRolePermissionHistory.Init(repository);
                _factoryInUseSecurity = true;
            }
            return aleaRegisterredRolePermissionHistory;
        }

        #endregion CreateAleaRegisterredRolePermissionHistory

        #region CreateAleaRegisterredRolePermissionHistories

        /// <summary>
        /// The histories container is created without the parent, which is supplied to Init
        /// afterwards.
        /// </summary>
        internal AleaRegisterredRolePermissionHistories CreateAleaRegisterredRolePermissionHistories(Repository repository, DataObjectBase parent)
        {
            AleaRegisterredRolePermissionHistories aleaRegisterredRolePermissionHistories = _factorySecurity.CreateAleaRegisterredRolePermissionHistories();
            if(aleaRegisterredRolePermissionHistories != null)
            {
                // The Security slot is marked used only after this Init returns.
                aleaRegisterredRolePermissionHistories.Init(repository, parent);
                _factoryInUseSecurity = true;
            }
            return aleaRegisterredRolePermissionHistories;
        }

        #endregion CreateAleaRegisterredRolePermissionHistories
        #region CreateAleaRole

        /// <summary>
        /// Id-keyed role lookup through the cache, built by the project factory. A non-null
        /// creation locks the Project slot.
        /// </summary>
        internal AleaRole CreateAleaRole(ZalneZa.Common.ObjectId id)
        {
            return _repository.Cache.GetOrAddObject(id,
                                                     () =>
                                                     {
                                                         AleaRole aleaRole = _factoryProject.CreateAleaRole();
                                                         // Null skips Init and the flag and is returned
                                                         // through the cache.
                                                         if(aleaRole != null)
                                                         {
                                                             // The flag is set before Init, as in the other
                                                             // cached creators.
                                                             _factoryInUseProject = true;
                                                             aleaRole.Init(_repository, id);
                                                         }
                                                         return aleaRole;
                                                     },
                                                     true);
        }

        #endregion CreateAleaRole

        #region CreateAleaRoles

        /// <summary>
        /// Uncached role collection from the project factory for the given parent. isTemporary goes
        /// to Init with the stored repository.
        /// </summary>
        internal AleaRoles CreateAleaRoles(Objects.DataObjectBase parent, bool isTemporary)
        {
            AleaRoles aleaRoles = _factoryProject.CreateAleaRoles(parent);
            if(aleaRoles != null)
            {
                _factoryInUseProject = true;
                aleaRoles.Init(_repository, isTemporary);
            }
            return aleaRoles;
        }

        #endregion CreateAleaRoles

        #region CreateAleaRoleHistory

        /// <summary>
        /// Role history: the parent goes to the factory, the repository argument to Init.
        /// </summary>
        internal AleaRoleHistory CreateAleaRoleHistory(Repository repository, DataObjectBase parent)
        {
            AleaRoleHistory aleaRoleHistory = _factoryProject.CreateAleaRoleHistory(parent);
            if(aleaRoleHistory != null)
            {
                // Init before the flag, so a failure in Init leaves the Project slot unmarked by
                // this call.
                aleaRoleHistory.Init(repository);
                _factoryInUseProject = true;
            }
            return aleaRoleHistory;
        }

        #endregion CreateAleaRoleHistory

        #region CreateAleaRoleHistories

        /// <summary>
        /// The container comes from a parameterless factory call, and the parent reaches it only
        /// through Init.
        /// </summary>
        internal AleaRoleHistories CreateAleaRoleHistories(Repository repository, DataObjectBase parent)
        {
            AleaRoleHistories aleaRoleHistories = _factoryProject.CreateAleaRoleHistories();
            if(aleaRoleHistories != null)
            {
                aleaRoleHistories.Init(repository, parent);
                _factoryInUseProject = true;
            }
            return aleaRoleHistories;
        }

        #endregion CreateAleaRoleHistories
        #region CreateAleaRoleAuthorizationObject

        /// <summary>
        /// Cached creation of a role authorization object by id, again drawing on the project
        /// factory and locking its slot.
        /// </summary>
        internal AleaRoleAuthorizationObject CreateAleaRoleAuthorizationObject(ZalneZa.Common.ObjectId id)
        {
            return _repository.Cache.GetOrAddObject(id,
                                                     () =>
                                                     {
                                                         AleaRoleAuthorizationObject aleaRoleAuthorizationObject = _factoryProject.CreateAleaRoleAuthorizationObject();
                                                         // A null result bypasses Init and the flag.
                                                         if(aleaRoleAuthorizationObject != null)
                                                         {
                                                             // Set before Init.
                                                             _factoryInUseProject = true;
                                                             aleaRoleAuthorizationObject.Init(_repository, id);
                                                         }
                                                         return aleaRoleAuthorizationObject;
                                                     },
                                                     true);
        }

        #endregion CreateAleaRoleAuthorizationObject

        #region CreateAleaRoleAuthorizationObjects

        /// <summary>
        /// Uncached collection of role authorization objects. The factory receives the parent, and
        /// Init receives the stored repository and isTemporary.
        /// </summary>
        internal AleaRoleAuthorizationObjects CreateAleaRoleAuthorizationObjects(Objects.DataObjectBase parent, bool isTemporary)
        {
            AleaRoleAuthorizationObjects aleaRoleAuthorizationObjects = _factoryProject.CreateAleaRoleAuthorizationObjects(parent);
            if(aleaRoleAuthorizationObjects != null)
            {
                _factoryInUseProject = true;
                aleaRoleAuthorizationObjects.Init(_repository, isTemporary);
            }
            return aleaRoleAuthorizationObjects;
        }

        #endregion CreateAleaRoleAuthorizationObjects

        #region CreateAleaRoleAuthorizationObjectHistory

        /// <summary>
        /// The parent goes to the factory and the repository argument to Init. The flag follows
        /// Init.
        /// </summary>
        internal AleaRoleAuthorizationObjectHistory CreateAleaRoleAuthorizationObjectHistory(Repository repository, DataObjectBase parent)
        {
            AleaRoleAuthorizationObjectHistory aleaRoleAuthorizationObjectHistory = _factoryProject.CreateAleaRoleAuthorizationObjectHistory(parent);
            if(aleaRoleAuthorizationObjectHistory != null)
            {
                // If Init throws, _factoryInUseProject is not changed by this call.
                aleaRoleAuthorizationObjectHistory.Init(repository);
                _factoryInUseProject = true;
            }
            return aleaRoleAuthorizationObjectHistory;
        }

        #endregion CreateAleaRoleAuthorizationObjectHistory

        #region CreateAleaRoleAuthorizationObjectHistories

        /// <summary>
        /// Parameterless factory call, then Init with the repository argument and parent, then the
        /// flag.
        /// </summary>
        internal AleaRoleAuthorizationObjectHistories CreateAleaRoleAuthorizationObjectHistories(Repository repository, DataObjectBase parent)
        {
            AleaRoleAuthorizationObjectHistories aleaRoleAuthorizationObjectHistories = _factoryProject.CreateAleaRoleAuthorizationObjectHistories();
            if(aleaRoleAuthorizationObjectHistories != null)
            {
                aleaRoleAuthorizationObjectHistories.Init(repository, parent);
                _factoryInUseProject = true;
            }
            return aleaRoleAuthorizationObjectHistories;
        }

        #endregion CreateAleaRoleAuthorizationObjectHistories
        #region CreateAleaRolePermission

        /// <summary>
        /// Cached role permission by id, built by the project factory, not the security factory
        /// used for AleaRegisterredRolePermission.
        /// </summary>
        internal AleaRolePermission CreateAleaRolePermission(ZalneZa.Common.ObjectId id)
        {
            return _repository.Cache.GetOrAddObject(id,
                                                     () =>
                                                     {
                                                         AleaRolePermission aleaRolePermission = _factoryProject.CreateAleaRolePermission();
                                                         // A null result is handed back through the cache
                                                         // without Init or the flag.
                                                         if(aleaRolePermission != null)
                                                         {
                                                             // Set before Init, so even a failing Init locks the
                                                             // Project slot.
                                                             _factoryInUseProject = true;
                                                             aleaRolePermission.Init(_repository, id);
                                                         }
                                                         return aleaRolePermission;
                                                     },
                                                     true);
        }

        #endregion CreateAleaRolePermission

        #region CreateAleaRolePermissions

        /// <summary>
        /// Uncached role permission collection. The parent goes to the project factory, and
        /// isTemporary to Init.
        /// </summary>
        internal AleaRolePermissions CreateAleaRolePermissions(Objects.DataObjectBase parent, bool isTemporary)
        {
            AleaRolePermissions aleaRolePermissions = _factoryProject.CreateAleaRolePermissions(parent);
            if(aleaRolePermissions != null)
            {
                _factoryInUseProject = true;
                aleaRolePermissions.Init(_repository, isTemporary);
            }
            return aleaRolePermissions;
        }

        #endregion CreateAleaRolePermissions

        #region CreateAleaRolePermissionHistory

        /// <summary>
        /// Role permission history: the parent goes to the factory, the repository argument to
        /// Init, and the flag is set after Init.
        /// </summary>
        internal AleaRolePermissionHistory CreateAleaRolePermissionHistory(Repository repository, DataObjectBase parent)
        {
            AleaRolePermissionHistory aleaRolePermissionHistory = _factoryProject.CreateAleaRolePermissionHistory(parent);
            if(aleaRolePermissionHistory != null)
            {
                // An exception here leaves the Project slot's used flag as it was before the call.
                aleaRolePermissionHistory.Init(repository);
                _factoryInUseProject = true;
            }
            return aleaRolePermissionHistory;
        }

        #endregion CreateAleaRolePermissionHistory

        #region CreateAleaRolePermissionHistories

        /// <summary>
        /// The container is built without the parent, and Init supplies the repository argument and
        /// parent before the flag is set.
        /// </summary>
        internal AleaRolePermissionHistories CreateAleaRolePermissionHistories(Repository repository, DataObjectBase parent)
        {
            AleaRolePermissionHistories aleaRolePermissionHistories = _factoryProject.CreateAleaRolePermissionHistories();
            if(aleaRolePermissionHistories != null)
            {
                aleaRolePermissionHistories.Init(repository, parent);
                _factoryInUseProject = true;
            }
            return aleaRolePermissionHistories;
        }

        #endregion CreateAleaRolePermissionHistories
        #region CreateAleaRoleSetting

        /// <summary>
        /// Cached role setting by id from the project factory. Like the other id-keyed creators,
        /// the flag changes only if the cache invokes the lambda and the factory returns non-null.
        /// </summary>
        internal AleaRoleSetting CreateAleaRoleSetting(ZalneZa.Common.ObjectId id)
        {
            return _repository.Cache.GetOrAddObject(id,
                                                     () =>
                                                     {
                                                         AleaRoleSetting aleaRoleSetting = _factoryProject.CreateAleaRoleSetting();
                                                         // A null result skips Init and the flag.
                                                         if(aleaRoleSetting != null)
                                                         {
                                                             // Set before Init.
                                                             _factoryInUseProject = true;
                                                             aleaRoleSetting.Init(_repository, id);
                                                         }
                                                         return aleaRoleSetting;
                                                     },
                                                     true);
        }

        #endregion CreateAleaRoleSetting

        #region CreateAleaRoleSettings

        /// <summary>
        /// Uncached role setting collection. The parent goes to the project factory, and the stored
        /// repository and isTemporary go to Init.
        /// </summary>
        internal AleaRoleSettings CreateAleaRoleSettings(Objects.DataObjectBase parent, bool isTemporary)
        {
            AleaRoleSettings aleaRoleSettings = _factoryProject.CreateAleaRoleSettings(parent);
            if(aleaRoleSettings != null)
            {
                // Any non-null collection locks the Project slot.
                _factoryInUseProject = true;
                aleaRoleSettings.Init(_repository, isTemporary);
            }
            return aleaRoleSettings;
        }

        #endregion CreateAleaRoleSettings

        #region CreateAleaRoleSettingHistory

        /// <summary>
        /// Role setting history: the parent goes to the factory, the repository argument to Init,
        /// and the flag is set afterwards.
        /// </summary>
        internal AleaRoleSettingHistory CreateAleaRoleSettingHistory(Repository repository, DataObjectBase parent)
        {
            AleaRoleSettingHistory aleaRoleSettingHistory = _factoryProject.CreateAleaRoleSettingHistory(parent);
            if(aleaRoleSettingHistory != null)
            {
                // If Init throws, the flag assignment below is never reached.
                aleaRoleSettingHistory.Init(repository);
                _factoryInUseProject = true;
            }
            return aleaRoleSettingHistory;
        }

        #endregion CreateAleaRoleSettingHistory

        #region CreateAleaRoleSettingHistories

        /// <summary>
        /// Last of the histories creators. It builds the container with no arguments, initialises
        /// it with the repository argument and parent, and only then marks the Project slot used.
        /// </summary>
        internal AleaRoleSettingHistories CreateAleaRoleSettingHistories(Repository repository, DataObjectBase parent)
        {
            AleaRoleSettingHistories aleaRoleSettingHistories = _factoryProject.CreateAleaRoleSettingHistories();
            if(aleaRoleSettingHistories != null)
            {
                // The flag is set only once this Init has returned.
                aleaRoleSettingHistories.Init(repository, parent);
                _factoryInUseProject = true;
            }
            return aleaRoleSettingHistories;
        }

        #endregion CreateAleaRoleSettingHistories
    }
}

#pragma warning restore 1591
