/*
 * Gives a single place from which each lookup collection is fetched, creating a collection only
 * when its property is first read. Each getter asks the root's factory for its collection, calls
 * Init on it once, stores it in a private field and hands back that same instance on every later
 * read. No code here clears or reassigns those fields, so each collection is built at most once
 * per TypeInfo instance, and two TypeInfo instances keep separate copies.
 */
namespace AlnoLix.Tree
{
    /// <summary>
    /// 一个访问数据库枚举信息的类
    /// 作为枚举提供者使用
    /// 用于数据库做检验、获取枚举的字符串信息
    /// 也可能用于其他类
    /// </summary>
    public sealed class TypeInfo
    {
        /// <summary>
        /// Source of the Factory used by every getter; it is read at the first access of each
        /// property, not in the constructor, so the factory must be available by then.
        /// </summary>
        private Root m_Root;
        /// <summary>
        /// Internal, so only code in this assembly creates instances; the constructor only stores
        /// the root and builds no collection.
        /// </summary>
        internal TypeInfo(Root root)
        {
            m_Root = root;
        }
        
        /// <summary>
        /// Stays null until ReportingScriptLanguages is first read; only that getter writes it.
        /// </summary>
        ReportingScriptLanguages m_ReportingScriptLanguages;
        public ReportingScriptLanguages ReportingScriptLanguages
        {
            get
            {
                // The null check is the only guard: the first read creates and initializes, and
                // every later read goes straight to the return.
                if (m_ReportingScriptLanguages == null)
                {
                    m_ReportingScriptLanguages = m_Root.Factory.CreateReportingScriptLanguages(null, false);
                    // Init runs after the field is assigned, so if Init throws, the collection
                    // stays cached and later reads return it without calling Init again.
                    m_ReportingScriptLanguages.Init(string.Empty);
                }
                return m_ReportingScriptLanguages;
            }
        }
        
        SsoPropertyDataTypes m_SsoPropertyDataTypes;
        public SsoPropertyDataTypes SsoPropertyDataTypes
        {
            get
            {
                if (m_SsoPropertyDataTypes == null)
                {
                    // The arguments null and false, and the empty string given to Init, are passed
                    // identically by every getter in this class, so the collections differ only in
                    // which factory method builds them.
                    m_SsoPropertyDataTypes = m_Root.Factory.CreateSsoPropertyDataTypes(null, false);
                    m_SsoPropertyDataTypes.Init(string.Empty);
                }
                return m_SsoPropertyDataTypes;
            }
        }
        
        ReportingTypes m_ReportingTypes;
        /// <summary>
        /// No setter is declared, so the instance cached here cannot be swapped from outside and
        /// every reader shares it.
        /// </summary>
        public ReportingTypes ReportingTypes
        {
            get
            {
                if (m_ReportingTypes == null)
                {
                    m_ReportingTypes = m_Root.Factory.CreateReportingTypes(null, false);
                    m_ReportingTypes.Init(string.Empty);
                }
                return m_ReportingTypes;
            }
        }
        
        SettingAuthenticationLevels m_SettingAuthenticationLevels;
        public SettingAuthenticationLevels SettingAuthenticationLevels
        {
            get
            {
                if (m_SettingAuthenticationLevels == null)
                {
                    m_SettingAuthenticationLevels = m_Root.Factory.CreateSettingAuthenticationLevels(null, false);
                    m_SettingAuthenticationLevels.Init(string.Empty);
                }
                return m_SettingAuthenticationLevels;
            }
        }
        
        VisualFrameworkStatusBarItemTypes m_VisualFrameworkStatusBarItemTypes;
        public VisualFrameworkStatusBarItemTypes VisualFrameworkStatusBarItemTypes
        {
            get
            {
                if (m_VisualFrameworkStatusBarItemTypes == null)
                {
                    // Separate TypeInfo objects do not share this collection, since the cache is
                    // an instance field and not a static one.
                    m_VisualFrameworkStatusBarItemTypes = m_Root.Factory.CreateVisualFrameworkStatusBarItemTypes(null, false);
                    m_VisualFrameworkStatusBarItemTypes.Init(string.Empty);
                }
                return m_VisualFrameworkStatusBarItemTypes;
            }
        }
        
        AuthorizationObjectTypes m_AuthorizationObjectTypes;
        public AuthorizationObjectTypes AuthorizationObjectTypes
        {
            get
            {
                // The first read needs m_Root.Factory to be usable; after that, this getter does
                // not touch the root again for this collection.
                if (m_AuthorizationObjectTypes == null)
                {
                    m_AuthorizationObjectTypes = m_Root.Factory.CreateAuthorizationObjectTypes(null, false);
                    m_AuthorizationObjectTypes.Init(string.Empty);
                }
                return m_AuthorizationObjectTypes;
            }
        }
        
        SettingDataTypes m_SettingDataTypes;
        public SettingDataTypes SettingDataTypes
        {
            get
            {
                if (m_SettingDataTypes == null)
                {
                    m_SettingDataTypes = m_Root.Factory.CreateSettingDataTypes(null, false);
                    m_SettingDataTypes.Init(string.Empty);
                }
                return m_SettingDataTypes;
            }
        }
        
        ReportingBookTypes m_ReportingBookTypes;
        public ReportingBookTypes ReportingBookTypes
        {
            get
            {
                if (m_ReportingBookTypes == null)
                {
                    m_ReportingBookTypes = m_Root.Factory.CreateReportingBookTypes(null, false);
                    m_ReportingBookTypes.Init(string.Empty);
                }
                // Returns the cached reference, so two reads of ReportingBookTypes yield the same
                // object.
                return m_ReportingBookTypes;
            }
        }
        
        ApplicationAccountPropertys m_ApplicationAccountPropertys;
        public ApplicationAccountPropertys ApplicationAccountPropertys
        {
            get
            {
                if (m_ApplicationAccountPropertys == null)
                {
                    m_ApplicationAccountPropertys = m_Root.Factory.CreateApplicationAccountPropertys(null, false);
                    m_ApplicationAccountPropertys.Init(string.Empty);
                }
                return m_ApplicationAccountPropertys;
            }
        }
        
        ReportingReportTypes m_ReportingReportTypes;
        public ReportingReportTypes ReportingReportTypes
        {
            get
            {
                if (m_ReportingReportTypes == null)
                {
                    m_ReportingReportTypes = m_Root.Factory.CreateReportingReportTypes(null, false);
                    m_ReportingReportTypes.Init(string.Empty);
                }
                return m_ReportingReportTypes;
            }
        }
        
        ProjectCacheTypes m_ProjectCacheTypes;
        public ProjectCacheTypes ProjectCacheTypes
        {
            get
            {
                if (m_ProjectCacheTypes == null)
                {
                    // Reading some properties builds only those collections; a property that is
                    // never read never causes a factory call.
                    m_ProjectCacheTypes = m_Root.Factory.CreateProjectCacheTypes(null, false);
                    m_ProjectCacheTypes.Init(string.Empty);
                }
                return m_ProjectCacheTypes;
            }
        }
        
        PermissionTypes m_PermissionTypes;
        public PermissionTypes PermissionTypes
        {
            get
            {
                if (m_PermissionTypes == null)
                {
                    m_PermissionTypes = m_Root.Factory.CreatePermissionTypes(null, false);
                    m_PermissionTypes.Init(string.Empty);
                }
                return m_PermissionTypes;
            }
        }
        
        ReportingScheduleResultTypes m_ReportingScheduleResultTypes;
        public ReportingScheduleResultTypes ReportingScheduleResultTypes
        {
            get
            {
                if (m_ReportingScheduleResultTypes == null)
                {
                    m_ReportingScheduleResultTypes = m_Root.Factory.CreateReportingScheduleResultTypes(null, false);
                    m_ReportingScheduleResultTypes.Init(string.Empty);
                }
                return m_ReportingScheduleResultTypes;
            }
        }
        
        ProjectSharedStringTypes m_ProjectSharedStringTypes;
        public ProjectSharedStringTypes ProjectSharedStringTypes
        {
            get
            {
                if (m_ProjectSharedStringTypes == null)
                {
                    m_ProjectSharedStringTypes = m_Root.Factory.CreateProjectSharedStringTypes(null, false);
                    m_ProjectSharedStringTypes.Init(string.Empty);
                }
                return m_ProjectSharedStringTypes;
            }
        }
        
        ReportingScheduleDeliveryTypes m_ReportingScheduleDeliveryTypes;
        public ReportingScheduleDeliveryTypes ReportingScheduleDeliveryTypes
        {
            get
            {
                if (m_ReportingScheduleDeliveryTypes == null)
                {
                    m_ReportingScheduleDeliveryTypes = m_Root.Factory.CreateReportingScheduleDeliveryTypes(null, false);
                    m_ReportingScheduleDeliveryTypes.Init(string.Empty);
                }
                return m_ReportingScheduleDeliveryTypes;
            }
        }
        
        ApplicationBookingTypes m_ApplicationBookingTypes;
        public ApplicationBookingTypes ApplicationBookingTypes
        {
            get
            {
                if (m_ApplicationBookingTypes == null)
                {
                    m_ApplicationBookingTypes = m_Root.Factory.CreateApplicationBookingTypes(null, false);
                    m_ApplicationBookingTypes.Init(string.Empty);
                }
                return m_ApplicationBookingTypes;
            }
        }
        
        ReportingScheduleFormatTypes m_ReportingScheduleFormatTypes;
        public ReportingScheduleFormatTypes ReportingScheduleFormatTypes
        {
            get
            {
                if (m_ReportingScheduleFormatTypes == null)
                {
                    // The order of first reads does not matter: no getter depends on another
                    // collection having been built, only on the root's factory.
                    m_ReportingScheduleFormatTypes = m_Root.Factory.CreateReportingScheduleFormatTypes(null, false);
                    m_ReportingScheduleFormatTypes.Init(string.Empty);
                }
                return m_ReportingScheduleFormatTypes;
            }
        }
        
        ReportingBookFolderTypes m_ReportingBookFolderTypes;
        public ReportingBookFolderTypes ReportingBookFolderTypes
        {
            get
            {
                if (m_ReportingBookFolderTypes == null)
                {
                    m_ReportingBookFolderTypes = m_Root.Factory.CreateReportingBookFolderTypes(null, false);
                    m_ReportingBookFolderTypes.Init(string.Empty);
                }
                return m_ReportingBookFolderTypes;
            }
        }
        
        ModelDimensionTypes m_ModelDimensionTypes;
        public ModelDimensionTypes ModelDimensionTypes
        {
            get
            {
                if (m_ModelDimensionTypes == null)
                {
                    m_ModelDimensionTypes = m_Root.Factory.CreateModelDimensionTypes(null, false);
                    m_ModelDimensionTypes.Init(string.Empty);
                }
                return m_ModelDimensionTypes;
            }
        }
        
        VisualFrameworkToolBarItemTypes m_VisualFrameworkToolBarItemTypes;
        public VisualFrameworkToolBarItemTypes VisualFrameworkToolBarItemTypes
        {
            get
            {
                if (m_VisualFrameworkToolBarItemTypes == null)
                {
                    m_VisualFrameworkToolBarItemTypes = m_Root.Factory.CreateVisualFrameworkToolBarItemTypes(null, false);
                    m_VisualFrameworkToolBarItemTypes.Init(string.Empty);
                }
                return m_VisualFrameworkToolBarItemTypes;
            }
        }
        
        ProjectListTypes m_ProjectListTypes;
        public ProjectListTypes ProjectListTypes
        {
            get
            {
                if (m_ProjectListTypes == null)
                {
                    m_ProjectListTypes = m_Root.Factory.CreateProjectListTypes(null, false);
                    m_ProjectListTypes.Init(string.Empty);
                }
                return m_ProjectListTypes;
            }
        }
        
        SettingTypes m_SettingTypes;
        public SettingTypes SettingTypes
        {
            get
            {
                if (m_SettingTypes == null)
                {
                    m_SettingTypes = m_Root.Factory.CreateSettingTypes(null, false);
                    m_SettingTypes.Init(string.Empty);
                }
                return m_SettingTypes;
            }
        }
        
        MetaDataTypes m_MetaDataTypes;
        public MetaDataTypes MetaDataTypes
        {
            get
            {
                if (m_MetaDataTypes == null)
                {
                    m_MetaDataTypes = m_Root.Factory.CreateMetaDataTypes(null, false);
                    m_MetaDataTypes.Init(string.Empty);
                }
                return m_MetaDataTypes;
            }
        }
        
        ReportingScriptEvents m_ReportingScriptEvents;
        public ReportingScriptEvents ReportingScriptEvents
        {
            get
            {
                if (m_ReportingScriptEvents == null)
                {
                    m_ReportingScriptEvents = m_Root.Factory.CreateReportingScriptEvents(null, false);
                    m_ReportingScriptEvents.Init(string.Empty);
                }
                return m_ReportingScriptEvents;
            }
        }
        
        ReportingBookReportTypes m_ReportingBookReportTypes;
        public ReportingBookReportTypes ReportingBookReportTypes
        {
            get
            {
                if (m_ReportingBookReportTypes == null)
                {
                    m_ReportingBookReportTypes = m_Root.Factory.CreateReportingBookReportTypes(null, false);
                    m_ReportingBookReportTypes.Init(string.Empty);
                }
                return m_ReportingBookReportTypes;
            }
        }
        
        MetaTableTypes m_MetaTableTypes;
        public MetaTableTypes MetaTableTypes
        {
            get
            {
                if (m_MetaTableTypes == null)
                {
                    m_MetaTableTypes = m_Root.Factory.CreateMetaTableTypes(null, false);
                    m_MetaTableTypes.Init(string.Empty);
                }
                return m_MetaTableTypes;
            }
        }
        
        ReportingFolderTypes m_ReportingFolderTypes;
        public ReportingFolderTypes ReportingFolderTypes
        {
            get
            {
                if (m_ReportingFolderTypes == null)
                {
                    m_ReportingFolderTypes = m_Root.Factory.CreateReportingFolderTypes(null, false);
                    m_ReportingFolderTypes.Init(string.Empty);
                }
                return m_ReportingFolderTypes;
            }
        }
        
        DatabaseAuthenticationTypes m_DatabaseAuthenticationTypes;
        public DatabaseAuthenticationTypes DatabaseAuthenticationTypes
        {
            get
            {
                if (m_DatabaseAuthenticationTypes == null)
                {
                    m_DatabaseAuthenticationTypes = m_Root.Factory.CreateDatabaseAuthenticationTypes(null, false);
                    m_DatabaseAuthenticationTypes.Init(string.Empty);
                }
                return m_DatabaseAuthenticationTypes;
            }
        }
        
        ModelReplicationItemTypes m_ModelReplicationItemTypes;
        public ModelReplicationItemTypes ModelReplicationItemTypes
        {
            get
            {
                if (m_ModelReplicationItemTypes == null)
                {
                    m_ModelReplicationItemTypes = m_Root.Factory.CreateModelReplicationItemTypes(null, false);
                    m_ModelReplicationItemTypes.Init(string.Empty);
                }
                return m_ModelReplicationItemTypes;
            }
        }
        
        ProjectMediaTypes m_ProjectMediaTypes;
        public ProjectMediaTypes ProjectMediaTypes
        {
            get
            {
                if (m_ProjectMediaTypes == null)
                {
                    // If the factory call throws, the field is never assigned and stays null, so
                    // the error reaches the caller of this read and the next read tries again.
                    m_ProjectMediaTypes = m_Root.Factory.CreateProjectMediaTypes(null, false);
                    m_ProjectMediaTypes.Init(string.Empty);
                }
                return m_ProjectMediaTypes;
            }
        }
    }
}
