/*
 * Gives one repository a fixed set of thirty lookup collections, each exposed as a get-only
 * property of this sealed class. The constructor only stores the repository, so no collection is
 * created until its property is first read. Every getter hands three things to
 * ThreadHelper.EnsureInitialized and returns whatever that call returns: its own backing field by
 * reference, its own lock object, and a lambda. Each lambda asks the repository's Factory for the
 * collection, calls its parameterless Init, and then sets IsReadOnly to true before returning it.
 * All thirty sections follow this same create, initialize, freeze order and share no field or lock
 * with one another.
 */
using System;
using ZalneZa.Common.Threading;
using ZalneZa.Repository.Resources;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Container of Type info.
    /// </summary>
    public sealed class TypeInfo
    {
        /// <summary>
        /// The only link to the repository. It is readonly and set once by the constructor. Every
        /// factory lambda below reaches the factory through it, so all collections of one TypeInfo
        /// come from the same repository.
        /// </summary>
        private readonly Repository _repository;

        /// <summary>
        /// Initializes a new instance of the <see cref="TypeInfo" /> class.
        /// </summary>
        /// <param name="repository">The repository.</param>
        internal TypeInfo(Repository repository)
        {
            // A null repository is accepted here without a check. It only fails later, when a
            // property is first read and its lambda dereferences _repository.Factory.
            _repository = repository;
        }

        #region ReportingBookReportTypes
        
        /// <summary>
        /// Backing field for ReportingBookReportTypes; it stays null until the getter is first
        /// read. It is passed by reference so that EnsureInitialized is able to write the created
        /// collection into it. Nothing else in the class assigns it.
        /// </summary>
        private ReportingBookReportTypes _collReportingBookReportTypes;
        /// <summary>
        /// Lock object for this one field only. Each section declares its own, so the lock handed
        /// to EnsureInitialized for one collection is never the one handed over for another.
        /// </summary>
        private readonly object _lockReportingBookReportTypes = new object();

        /// <summary>
        /// Gets the type info instance.
        /// </summary>
        public ReportingBookReportTypes ReportingBookReportTypes
        {
            get
            {
                // The getter keeps no state beyond the field and the lock, and it returns the
                // helper's result unchanged. It never tests _collReportingBookReportTypes itself,
                // so any check for an existing instance is left to EnsureInitialized.
                return ThreadHelper.EnsureInitialized(ref _collReportingBookReportTypes, () =>
                    {
                        // The factory must return a collection here. Unlike
                        // SsoSettings.GetOrSelect, this result is not null-checked, and Init is
                        // called on it directly.
                        ReportingBookReportTypes collReportingBookReportTypes = _repository.Factory.CreateReportingBookReportTypes(null, false);
                        collReportingBookReportTypes.Init();
                        // Init runs before this flag is set, so whatever Init does happens before
                        // the collection is marked read-only. In SsoSettings the same flag makes
                        // Add and AddMany throw CollectionIsReadOnlyException and makes
                        // OnObjectAdded ignore insert notifications.
                        collReportingBookReportTypes.IsReadOnly = true;
                        
                        return collReportingBookReportTypes;
                    }, _lockReportingBookReportTypes);
            }
        }
        #endregion ReportingBookReportTypes

        #region MetaTableTypes
        
        /// <summary>
        /// Null until MetaTableTypes is first read. A TypeInfo whose MetaTableTypes property is
        /// never read never asks the factory for this collection.
        /// </summary>
        private MetaTableTypes _collMetaTableTypes;
        private readonly object _lockMetaTableTypes = new object();

        /// <summary>
        /// Gets the type info instance.
        /// </summary>
        public MetaTableTypes MetaTableTypes
        {
            // Reading this property is the only path that can create MetaTableTypes. The
            // constructor and the other sections never touch _collMetaTableTypes.
            get
            {
                return ThreadHelper.EnsureInitialized(ref _collMetaTableTypes, () =>
                    {
                        MetaTableTypes collMetaTableTypes = _repository.Factory.CreateMetaTableTypes(null, false);
                        collMetaTableTypes.Init();
                        // Freezing comes last, after Init. Moving this line above Init would make
                        // Init run against a collection already flagged read-only.
                        collMetaTableTypes.IsReadOnly = true;
                        
                        return collMetaTableTypes;
                    }, _lockMetaTableTypes);
            }
        }
        #endregion MetaTableTypes

        #region ReportingFolderTypes
        
        private ReportingFolderTypes _collReportingFolderTypes;
        /// <summary>
        /// Readonly, so EnsureInitialized receives the same lock instance for ReportingFolderTypes
        /// on every read for the life of this TypeInfo.
        /// </summary>
        private readonly object _lockReportingFolderTypes = new object();

        /// <summary>
        /// Gets the type info instance.
        /// </summary>
        public ReportingFolderTypes ReportingFolderTypes
        {
            get
            {
                // Same create, Init and freeze sequence as the sections above. Changing this
                // section's factory arguments or step order affects only ReportingFolderTypes,
                // because no field or lock is shared between sections.
                return ThreadHelper.EnsureInitialized(ref _collReportingFolderTypes, () =>
                    {
                        ReportingFolderTypes collReportingFolderTypes = _repository.Factory.CreateReportingFolderTypes(null, false);
                        collReportingFolderTypes.Init();
                        collReportingFolderTypes.IsReadOnly = true;
                        
                        return collReportingFolderTypes;
                    }, _lockReportingFolderTypes);
            }
        }
        #endregion ReportingFolderTypes

        #region DatabaseAuthenticationTypes
        
        /// <summary>
        /// Written only through the ref argument given to EnsureInitialized. No other member of the
        /// class assigns _collDatabaseAuthenticationTypes.
        /// </summary>
        private DatabaseAuthenticationTypes _collDatabaseAuthenticationTypes;
        private readonly object _lockDatabaseAuthenticationTypes = new object();

        /// <summary>
        /// Gets the type info instance.
        /// </summary>
        public DatabaseAuthenticationTypes DatabaseAuthenticationTypes
        {
            get
            {
                return ThreadHelper.EnsureInitialized(ref _collDatabaseAuthenticationTypes, () =>
                    {
                        DatabaseAuthenticationTypes collDatabaseAuthenticationTypes = _repository.Factory.CreateDatabaseAuthenticationTypes(null, false);
                        collDatabaseAuthenticationTypes.Init();
                        // The property returns the collection with IsReadOnly already true. A
                        // caller that needs to add members must not rely on this instance being
                        // writable.
                        collDatabaseAuthenticationTypes.IsReadOnly = true;
                        
                        return collDatabaseAuthenticationTypes;
                    }, _lockDatabaseAuthenticationTypes);
            }
        }
        #endregion DatabaseAuthenticationTypes

        #region ProjectMediaTypes
        
        private ProjectMediaTypes _collProjectMediaTypes;
        /// <summary>
        /// Kept separate from every other lock object, so the lock argument for ProjectMediaTypes
        /// never coincides with the one given for another property.
        /// </summary>
        private readonly object _lockProjectMediaTypes = new object();

        /// <summary>
        /// Gets the type info instance.
        /// </summary>
        public ProjectMediaTypes ProjectMediaTypes
        {
            get
            {
                return ThreadHelper.EnsureInitialized(ref _collProjectMediaTypes, () =>
                    {
                        // The factory is called with null and false, the same pair of arguments
                        // used by every factory call in this class.
                        ProjectMediaTypes collProjectMediaTypes = _repository.Factory.CreateProjectMediaTypes(null, false);
                        collProjectMediaTypes.Init();
                        collProjectMediaTypes.IsReadOnly = true;
                        
                        return collProjectMediaTypes;
                    }, _lockProjectMediaTypes);
            }
        }
        #endregion ProjectMediaTypes

        #region ReportingScriptLanguages
        
        private ReportingScriptLanguages _collReportingScriptLanguages;
        private readonly object _lockReportingScriptLanguages = new object();

        /// <summary>
        /// Gets the type info instance.
        /// </summary>
        public ReportingScriptLanguages ReportingScriptLanguages
        {
            get
            {
                // Every read of ReportingScriptLanguages goes through EnsureInitialized. The
                // lambda object is built on each read, but it only runs when the helper invokes
                // it.
                return ThreadHelper.EnsureInitialized(ref _collReportingScriptLanguages, () =>
                    {
                        ReportingScriptLanguages collReportingScriptLanguages = _repository.Factory.CreateReportingScriptLanguages(null, false);
                        collReportingScriptLanguages.Init();
                        collReportingScriptLanguages.IsReadOnly = true;
                        
                        return collReportingScriptLanguages;
                    }, _lockReportingScriptLanguages);
            }
        }
        #endregion ReportingScriptLanguages

        #region SsoPropertyDataTypes
        
        private SsoPropertyDataTypes _collSsoPropertyDataTypes;
        private readonly object _lockSsoPropertyDataTypes = new object();

        /// <summary>
        /// Gets the type info instance.
        /// </summary>
        public SsoPropertyDataTypes SsoPropertyDataTypes
        {
            get
            {
                return ThreadHelper.EnsureInitialized(ref _collSsoPropertyDataTypes, () =>
                    {
                        // The lambda does no work of its own beyond these three steps. Any loading
                        // for SsoPropertyDataTypes happens inside the factory call or in Init.
                        SsoPropertyDataTypes collSsoPropertyDataTypes = _repository.Factory.CreateSsoPropertyDataTypes(null, false);
                        collSsoPropertyDataTypes.Init();
                        collSsoPropertyDataTypes.IsReadOnly = true;
                        
                        return collSsoPropertyDataTypes;
                    }, _lockSsoPropertyDataTypes);
            }
        }
        #endregion SsoPropertyDataTypes

        #region ReportingTypes
        
        /// <summary>
        /// Starts null like every backing field here. Its only reader and writer is the
        /// ReportingTypes getter, through the ref argument.
        /// </summary>
        private ReportingTypes _collReportingTypes;
        private readonly object _lockReportingTypes = new object();

        /// <summary>
        /// Gets the type info instance.
        /// </summary>
        public ReportingTypes ReportingTypes
        {
            get
            {
                return ThreadHelper.EnsureInitialized(ref _collReportingTypes, () =>
                    {
                        // A null result from CreateReportingTypes would surface as a
                        // NullReferenceException on the next line, raised inside the lambda and
                        // passed out through EnsureInitialized to the caller of the getter.
                        ReportingTypes collReportingTypes = _repository.Factory.CreateReportingTypes(null, false);
                        collReportingTypes.Init();
                        collReportingTypes.IsReadOnly = true;
                        
                        return collReportingTypes;
                    }, _lockReportingTypes);
            }
        }
        #endregion ReportingTypes

        #region SettingAuthenticationLevels
        
        private SettingAuthenticationLevels _collSettingAuthenticationLevels;
        private readonly object _lockSettingAuthenticationLevels = new object();

        /// <summary>
        /// Gets the type info instance.
        /// </summary>
        public SettingAuthenticationLevels SettingAuthenticationLevels
        {
            get
            {
                return ThreadHelper.EnsureInitialized(ref _collSettingAuthenticationLevels, () =>
                    {
                        SettingAuthenticationLevels collSettingAuthenticationLevels = _repository.Factory.CreateSettingAuthenticationLevels(null, false);
                        // The parameterless Init is used for every collection in this class. No id
                        // or source collection is passed, unlike SsoSettings, which calls Init
                        // with an ObjectId or with another collection.
                        collSettingAuthenticationLevels.Init();
                        collSettingAuthenticationLevels.IsReadOnly = true;
                        
                        return collSettingAuthenticationLevels;
                    }, _lockSettingAuthenticationLevels);
            }
        }
        #endregion SettingAuthenticationLevels

        #region VisualFrameworkStatusBarItemTypes
        
        private VisualFrameworkStatusBarItemTypes _collVisualFrameworkStatusBarItemTypes;
        private readonly object _lockVisualFrameworkStatusBarItemTypes = new object();

        /// <summary>
        /// Gets the type info instance.
        /// </summary>
        public VisualFrameworkStatusBarItemTypes VisualFrameworkStatusBarItemTypes
        {
            get
            {
                // If the lambda throws, the exception leaves this getter. Whether a later read
                // tries again depends on EnsureInitialized, because the field is written only
                // through it.
                return ThreadHelper.EnsureInitialized(ref _collVisualFrameworkStatusBarItemTypes, () =>
                    {
                        VisualFrameworkStatusBarItemTypes collVisualFrameworkStatusBarItemTypes = _repository.Factory.CreateVisualFrameworkStatusBarItemTypes(null, false);
                        collVisualFrameworkStatusBarItemTypes.Init();
                        collVisualFrameworkStatusBarItemTypes.IsReadOnly = true;
                        
                        return collVisualFrameworkStatusBarItemTypes;
                    }, _lockVisualFrameworkStatusBarItemTypes);
            }
        }
        #endregion VisualFrameworkStatusBarItemTypes

        #region DashboardCollapsingDirectionTypes
        
        private DashboardCollapsingDirectionTypes _collDashboardCollapsingDirectionTypes;
        /// <summary>
        /// Lock object reserved for DashboardCollapsingDirectionTypes. Removing it or reusing
        /// another section's lock would change what EnsureInitialized synchronizes on for this
        /// field.
        /// </summary>
        private readonly object _lockDashboardCollapsingDirectionTypes = new object();

        /// <summary>
        /// Gets the type info instance.
        /// </summary>
        public DashboardCollapsingDirectionTypes DashboardCollapsingDirectionTypes
        {
            get
            {
                return ThreadHelper.EnsureInitialized(ref _collDashboardCollapsingDirectionTypes, () =>
                    {
                        DashboardCollapsingDirectionTypes collDashboardCollapsingDirectionTypes = _repository.Factory.CreateDashboardCollapsingDirectionTypes(null, false);
                        collDashboardCollapsingDirectionTypes.Init();
                        // Marked read-only before it is returned. This is the same step every
                        // section performs, so no collection in this class leaves its lambda
                        // writable.
                        collDashboardCollapsingDirectionTypes.IsReadOnly = true;
                        
                        return collDashboardCollapsingDirectionTypes;
                    }, _lockDashboardCollapsingDirectionTypes);
            }
        }
        #endregion DashboardCollapsingDirectionTypes

        #region ProjectStatusTypes
        
        private ProjectStatusTypes _collProjectStatusTypes;
        /// <summary>
        /// Per-field lock for ProjectStatusTypes. It is created with the TypeInfo instance, so two
        /// TypeInfo objects never share it.
        /// </summary>
        private readonly object _lockProjectStatusTypes = new object();

        /// <summary>
        /// Gets the type info instance.
        /// </summary>
        public ProjectStatusTypes ProjectStatusTypes
        {
            get
            {
                return ThreadHelper.EnsureInitialized(ref _collProjectStatusTypes, () =>
                    {
                        // Built through the repository held by this TypeInfo. A collection read
                        // from another TypeInfo comes from that instance's own repository and its
                        // own field.
                        ProjectStatusTypes collProjectStatusTypes = _repository.Factory.CreateProjectStatusTypes(null, false);
                        collProjectStatusTypes.Init();
                        collProjectStatusTypes.IsReadOnly = true;
                        
                        return collProjectStatusTypes;
                    }, _lockProjectStatusTypes);
            }
        }
        #endregion ProjectStatusTypes

        #region SettingDataTypes
        
        private SettingDataTypes _collSettingDataTypes;
        private readonly object _lockSettingDataTypes = new object();

        /// <summary>
        /// Gets the type info instance.
        /// </summary>
        public SettingDataTypes SettingDataTypes
        {
            get
            {
                return ThreadHelper.EnsureInitialized(ref _collSettingDataTypes, () =>
                    {
                        // The steps run in a fixed order: obtain from the factory, call Init, set
                        // IsReadOnly, return. The result is assigned to a local first so all three
                        // steps act on the same object.
                        SettingDataTypes collSettingDataTypes = _repository.Factory.CreateSettingDataTypes(null, false);
                        collSettingDataTypes.Init();
                        collSettingDataTypes.IsReadOnly = true;
                        
                        return collSettingDataTypes;
                    }, _lockSettingDataTypes);
            }
        }
        #endregion SettingDataTypes

        #region ReportingBookTypes
        
        /// <summary>
        /// Holds the ReportingBookTypes instance once EnsureInitialized has stored it. Before the
        /// first read the field is null and no factory call for it has been made.
        /// </summary>
        private ReportingBookTypes _collReportingBookTypes;
        private readonly object _lockReportingBookTypes = new object();

        /// <summary>
        /// Gets the type info instance.
        /// </summary>
        public ReportingBookTypes ReportingBookTypes
        {
            get
            {
                return ThreadHelper.EnsureInitialized(ref _collReportingBookTypes, () =>
                    {
                        ReportingBookTypes collReportingBookTypes = _repository.Factory.CreateReportingBookTypes(null, false);
                        collReportingBookTypes.Init();
                        // Setting IsReadOnly here is what the rest of the code sees. The
                        // property's own declaration has no setter, so callers cannot replace this
                        // instance.
                        collReportingBookTypes.IsReadOnly = true;
                        
                        return collReportingBookTypes;
                    }, _lockReportingBookTypes);
            }
        }
        #endregion ReportingBookTypes

        #region ApplicationAccountPropertys
        
        /// <summary>
        /// Backing field for ApplicationAccountPropertys. It follows the same null-until-read rule
        /// as the other sections, with its own lock declared next to it.
        /// </summary>
        private ApplicationAccountPropertys _collApplicationAccountPropertys;
        private readonly object _lockApplicationAccountPropertys = new object();

        /// <summary>
        /// Gets the type info instance.
        /// </summary>
        public ApplicationAccountPropertys ApplicationAccountPropertys
        {
            get
            {
                return ThreadHelper.EnsureInitialized(ref _collApplicationAccountPropertys, () =>
                    {
                        // CreateApplicationAccountPropertys is called with null and false,
                        // matching the arguments of every other factory call in this class.
                        ApplicationAccountPropertys collApplicationAccountPropertys = _repository.Factory.CreateApplicationAccountPropertys(null, false);
                        collApplicationAccountPropertys.Init();
                        collApplicationAccountPropertys.IsReadOnly = true;
                        
                        return collApplicationAccountPropertys;
                    }, _lockApplicationAccountPropertys);
            }
        }
        #endregion ApplicationAccountPropertys

        #region ReportingReportTypes
        
        private ReportingReportTypes _collReportingReportTypes;
        private readonly object _lockReportingReportTypes = new object();

        /// <summary>
        /// Gets the type info instance.
        /// </summary>
        public ReportingReportTypes ReportingReportTypes
        {
            get
            {
                return ThreadHelper.EnsureInitialized(ref _collReportingReportTypes, () =>
                    {
                        // After Init the collection is frozen. Any insert flow that checks
                        // IsReadOnly, as the SsoSettings members do, will treat
                        // ReportingReportTypes as unchangeable.
                        ReportingReportTypes collReportingReportTypes = _repository.Factory.CreateReportingReportTypes(null, false);
                        collReportingReportTypes.Init();
                        collReportingReportTypes.IsReadOnly = true;
                        
                        return collReportingReportTypes;
                    }, _lockReportingReportTypes);
            }
        }
        #endregion ReportingReportTypes

        #region ProjectCacheTypes
        
        private ProjectCacheTypes _collProjectCacheTypes;
        /// <summary>
        /// Lock dedicated to ProjectCacheTypes. Because it is readonly and never exposed, only this
        /// getter passes it to EnsureInitialized.
        /// </summary>
        private readonly object _lockProjectCacheTypes = new object();

        /// <summary>
        /// Gets the type info instance.
        /// </summary>
        public ProjectCacheTypes ProjectCacheTypes
        {
            get
            {
                return ThreadHelper.EnsureInitialized(ref _collProjectCacheTypes, () =>
                    {
                        // The created collection is not linked to any parent object here, since
                        // the first factory argument is null. Only Init and the read-only flag are
                        // applied to it afterwards.
                        ProjectCacheTypes collProjectCacheTypes = _repository.Factory.CreateProjectCacheTypes(null, false);
                        collProjectCacheTypes.Init();
                        collProjectCacheTypes.IsReadOnly = true;
                        
                        return collProjectCacheTypes;
                    }, _lockProjectCacheTypes);
            }
        }
        #endregion ProjectCacheTypes

        #region PermissionTypes
        
        private PermissionTypes _collPermissionTypes;
        private readonly object _lockPermissionTypes = new object();

        /// <summary>
        /// Gets the type info instance.
        /// </summary>
        public PermissionTypes PermissionTypes
        {
            get
            {
                // Reading PermissionTypes does not touch any other collection of this class. Each
                // getter names only its own field, lock and factory method.
                return ThreadHelper.EnsureInitialized(ref _collPermissionTypes, () =>
                    {
                        PermissionTypes collPermissionTypes = _repository.Factory.CreatePermissionTypes(null, false);
                        collPermissionTypes.Init();
                        collPermissionTypes.IsReadOnly = true;
                        
                        return collPermissionTypes;
                    }, _lockPermissionTypes);
            }
        }
        #endregion PermissionTypes

        #region ReportingScheduleResultTypes
        
        private ReportingScheduleResultTypes _collReportingScheduleResultTypes;
        private readonly object _lockReportingScheduleResultTypes = new object();

        /// <summary>
        /// Gets the type info instance.
        /// </summary>
        public ReportingScheduleResultTypes ReportingScheduleResultTypes
        {
            get
            {
                return ThreadHelper.EnsureInitialized(ref _collReportingScheduleResultTypes, () =>
                    {
                        ReportingScheduleResultTypes collReportingScheduleResultTypes = _repository.Factory.CreateReportingScheduleResultTypes(null, false);
                        // Init must succeed before IsReadOnly is set. If Init throws, the flag is
                        // never set and the lambda returns nothing.
                        collReportingScheduleResultTypes.Init();
                        collReportingScheduleResultTypes.IsReadOnly = true;
                        
                        return collReportingScheduleResultTypes;
                    }, _lockReportingScheduleResultTypes);
            }
        }
        #endregion ReportingScheduleResultTypes

        #region ProjectSharedStringTypes
        
        private ProjectSharedStringTypes _collProjectSharedStringTypes;
        private readonly object _lockProjectSharedStringTypes = new object();

        /// <summary>
        /// Gets the type info instance.
        /// </summary>
        public ProjectSharedStringTypes ProjectSharedStringTypes
        {
            get
            {
                // A caller receives exactly the object EnsureInitialized returns. The getter
                // neither copies nor wraps ProjectSharedStringTypes.
                return ThreadHelper.EnsureInitialized(ref _collProjectSharedStringTypes, () =>
                    {
                        ProjectSharedStringTypes collProjectSharedStringTypes = _repository.Factory.CreateProjectSharedStringTypes(null, false);
                        collProjectSharedStringTypes.Init();
                        collProjectSharedStringTypes.IsReadOnly = true;
                        
                        return collProjectSharedStringTypes;
                    }, _lockProjectSharedStringTypes);
            }
        }
        #endregion ProjectSharedStringTypes

        #region ReportingScheduleDeliveryTypes
        
        private ReportingScheduleDeliveryTypes _collReportingScheduleDeliveryTypes;
        /// <summary>
        /// Lock for ReportingScheduleDeliveryTypes. Like every lock field here it is a plain object
        /// used only as an argument to EnsureInitialized.
        /// </summary>
        private readonly object _lockReportingScheduleDeliveryTypes = new object();

        /// <summary>
        /// Gets the type info instance.
        /// </summary>
        public ReportingScheduleDeliveryTypes ReportingScheduleDeliveryTypes
        {
            get
            {
                return ThreadHelper.EnsureInitialized(ref _collReportingScheduleDeliveryTypes, () =>
                    {
                        ReportingScheduleDeliveryTypes collReportingScheduleDeliveryTypes = _repository.Factory.CreateReportingScheduleDeliveryTypes(null, false);
                        collReportingScheduleDeliveryTypes.Init();
                        collReportingScheduleDeliveryTypes.IsReadOnly = true;
                        
                        return collReportingScheduleDeliveryTypes;
                    }, _lockReportingScheduleDeliveryTypes);
            }
        }
        #endregion ReportingScheduleDeliveryTypes

        #region ApplicationBookingTypes
        
        private ApplicationBookingTypes _collApplicationBookingTypes;
        private readonly object _lockApplicationBookingTypes = new object();

        /// <summary>
        /// Gets the type info instance.
        /// </summary>
        public ApplicationBookingTypes ApplicationBookingTypes
        {
            get
            {
                return ThreadHelper.EnsureInitialized(ref _collApplicationBookingTypes, () =>
                    {
                        // A null return from CreateApplicationBookingTypes would make Init fail
                        // inside the lambda. The factory is expected to always provide the
                        // collection.
                        ApplicationBookingTypes collApplicationBookingTypes = _repository.Factory.CreateApplicationBookingTypes(null, false);
                        collApplicationBookingTypes.Init();
                        collApplicationBookingTypes.IsReadOnly = true;
                        
                        return collApplicationBookingTypes;
                    }, _lockApplicationBookingTypes);
            }
        }
        #endregion ApplicationBookingTypes

        #region ReportingScheduleFormatTypes
        
        private ReportingScheduleFormatTypes _collReportingScheduleFormatTypes;
        private readonly object _lockReportingScheduleFormatTypes = new object();

        /// <summary>
        /// Gets the type info instance.
        /// </summary>
        public ReportingScheduleFormatTypes ReportingScheduleFormatTypes
        {
            get
            {
                return ThreadHelper.EnsureInitialized(ref _collReportingScheduleFormatTypes, () =>
                    {
                        // The order is the same as in every section: the collection is initialized
                        // first and only then frozen for callers.
                        ReportingScheduleFormatTypes collReportingScheduleFormatTypes = _repository.Factory.CreateReportingScheduleFormatTypes(null, false);
                        collReportingScheduleFormatTypes.Init();
                        collReportingScheduleFormatTypes.IsReadOnly = true;
                        
                        return collReportingScheduleFormatTypes;
                    }, _lockReportingScheduleFormatTypes);
            }
        }
        #endregion ReportingScheduleFormatTypes

        #region ReportingBookFolderTypes
        
        private ReportingBookFolderTypes _collReportingBookFolderTypes;
        private readonly object _lockReportingBookFolderTypes = new object();

        /// <summary>
        /// Gets the type info instance.
        /// </summary>
        public ReportingBookFolderTypes ReportingBookFolderTypes
        {
            get
            {
                return ThreadHelper.EnsureInitialized(ref _collReportingBookFolderTypes, () =>
                    {
                        // The local variable keeps factory, Init and flag on one instance.
                        // Returning it hands that initialized, read-only collection to
                        // EnsureInitialized for storing in _collReportingBookFolderTypes.
                        ReportingBookFolderTypes collReportingBookFolderTypes = _repository.Factory.CreateReportingBookFolderTypes(null, false);
                        collReportingBookFolderTypes.Init();
                        collReportingBookFolderTypes.IsReadOnly = true;
                        
                        return collReportingBookFolderTypes;
                    }, _lockReportingBookFolderTypes);
            }
        }
        #endregion ReportingBookFolderTypes

        #region VisualFrameworkToolBarItemTypes
        
        private VisualFrameworkToolBarItemTypes _collVisualFrameworkToolBarItemTypes;
        private readonly object _lockVisualFrameworkToolBarItemTypes = new object();

        /// <summary>
        /// Gets the type info instance.
        /// </summary>
        public VisualFrameworkToolBarItemTypes VisualFrameworkToolBarItemTypes
        {
            get
            {
                // The getter adds nothing beyond delegation. The whole lifetime of
                // VisualFrameworkToolBarItemTypes inside TypeInfo is governed by
                // EnsureInitialized, this field and this lock.
                return ThreadHelper.EnsureInitialized(ref _collVisualFrameworkToolBarItemTypes, () =>
                    {
                        VisualFrameworkToolBarItemTypes collVisualFrameworkToolBarItemTypes = _repository.Factory.CreateVisualFrameworkToolBarItemTypes(null, false);
                        collVisualFrameworkToolBarItemTypes.Init();
                        collVisualFrameworkToolBarItemTypes.IsReadOnly = true;
                        
                        return collVisualFrameworkToolBarItemTypes;
                    }, _lockVisualFrameworkToolBarItemTypes);
            }
        }
        #endregion VisualFrameworkToolBarItemTypes

        #region ProjectListTypes
        
        private ProjectListTypes _collProjectListTypes;
        private readonly object _lockProjectListTypes = new object();

        /// <summary>
        /// Gets the type info instance.
        /// </summary>
        public ProjectListTypes ProjectListTypes
        {
            get
            {
                return ThreadHelper.EnsureInitialized(ref _collProjectListTypes, () =>
                    {
                        ProjectListTypes collProjectListTypes = _repository.Factory.CreateProjectListTypes(null, false);
                        // Init takes no arguments, so what ProjectListTypes contains depends only
                        // on the factory and Init, not on any state of this TypeInfo other than
                        // its repository.
                        collProjectListTypes.Init();
                        collProjectListTypes.IsReadOnly = true;
                        
                        return collProjectListTypes;
                    }, _lockProjectListTypes);
            }
        }
        #endregion ProjectListTypes

        #region ProjectStorageTypes
        
        private ProjectStorageTypes _collProjectStorageTypes;
        private readonly object _lockProjectStorageTypes = new object();

        /// <summary>
        /// Gets the type info instance.
        /// </summary>
        public ProjectStorageTypes ProjectStorageTypes
        {
            get
            {
                return ThreadHelper.EnsureInitialized(ref _collProjectStorageTypes, () =>
                    {
                        ProjectStorageTypes collProjectStorageTypes = _repository.Factory.CreateProjectStorageTypes(null, false);
                        // Freezing ProjectStorageTypes here means the same instance is read-only
                        // for every caller that receives it through this property.
                        collProjectStorageTypes.Init();
                        collProjectStorageTypes.IsReadOnly = true;
                        
                        return collProjectStorageTypes;
                    }, _lockProjectStorageTypes);
            }
        }
        #endregion ProjectStorageTypes

        #region SettingTypes
        
        private SettingTypes _collSettingTypes;
        private readonly object _lockSettingTypes = new object();

        /// <summary>
        /// Gets the type info instance.
        /// </summary>
        public SettingTypes SettingTypes
        {
            get
            {
                return ThreadHelper.EnsureInitialized(ref _collSettingTypes, () =>
                    {
                        // SettingTypes is created the same way as the rest. A new section would
                        // need a field, its own lock and a getter following this same three-step
                        // lambda.
                        SettingTypes collSettingTypes = _repository.Factory.CreateSettingTypes(null, false);
                        collSettingTypes.Init();
                        collSettingTypes.IsReadOnly = true;
                        
                        return collSettingTypes;
                    }, _lockSettingTypes);
            }
        }
        #endregion SettingTypes

        #region MetaDataTypes
        
        private MetaDataTypes _collMetaDataTypes;
        private readonly object _lockMetaDataTypes = new object();

        /// <summary>
        /// Gets the type info instance.
        /// </summary>
        public MetaDataTypes MetaDataTypes
        {
            get
            {
                return ThreadHelper.EnsureInitialized(ref _collMetaDataTypes, () =>
                    {
                        // Obtained through _repository.Factory like all the others, so this
                        // collection belongs to the repository given to the constructor.
                        MetaDataTypes collMetaDataTypes = _repository.Factory.CreateMetaDataTypes(null, false);
                        collMetaDataTypes.Init();
                        collMetaDataTypes.IsReadOnly = true;
                        
                        return collMetaDataTypes;
                    }, _lockMetaDataTypes);
            }
        }
        #endregion MetaDataTypes

        #region ReportingScriptEvents
        
        /// <summary>
        /// Last backing field of the class, for ReportingScriptEvents. It is null until the getter
        /// is first read and is written only through EnsureInitialized.
        /// </summary>
        private ReportingScriptEvents _collReportingScriptEvents;
        private readonly object _lockReportingScriptEvents = new object();

        /// <summary>
        /// Gets the type info instance.
        /// </summary>
        public ReportingScriptEvents ReportingScriptEvents
        {
            get
            {
                return ThreadHelper.EnsureInitialized(ref _collReportingScriptEvents, () =>
                    {
                        ReportingScriptEvents collReportingScriptEvents = _repository.Factory.CreateReportingScriptEvents(null, false);
                        collReportingScriptEvents.Init();
                        // ReportingScriptEvents leaves the lambda read-only, the same as every
                        // other collection of this class.
                        collReportingScriptEvents.IsReadOnly = true;
                        
                        return collReportingScriptEvents;
                    }, _lockReportingScriptEvents);
            }
        }
        #endregion ReportingScriptEvents

    }
}
