/*
 * Gives one Root lazy, cached access to a set of collections. Each property checks its private
 * field on first read. If the field is empty, it asks the Root's Factory for a collection with a
 * null parent and false as the second argument, calls Init with an empty string, stores the result
 * and returns it; later reads return the stored instance. The fields are the only state, and
 * nothing in this class sets them back to null.
 */
using AlnoLix.Tools;

namespace AlnoLix.Tree 
{
    public sealed class TypeInfo
    {
        /// <summary>
        /// Set once by the constructor; every property uses its Factory to build its collection.
        /// </summary>
        private Root m_Root;

        /// <summary>
        /// Each collection field starts null, and null means the collection has not been built yet.
        /// </summary>
        private ReportingBookReportTypes m_ReportingBookReportTypes;

        private MetaTableTypes m_MetaTableTypes;

        private ReportingFolderTypes m_ReportingFolderTypes;

        private DatabaseAuthenticationTypes m_DatabaseAuthenticationTypes;

        private ModelReplicationItemTypes m_ModelReplicationItemTypes;

        private ProjectMediaTypes m_ProjectMediaTypes;

        private ReportingScriptLanguages m_ReportingScriptLanguages;

        private SsoPropertyDataTypes m_SsoPropertyDataTypes;

        private ReportingTypes m_ReportingTypes;

        private SettingAuthenticationLevels m_SettingAuthenticationLevels;

        private VisualFrameworkStatusBarItemTypes m_VisualFrameworkStatusBarItemTypes;

        private AuthorizationObjectTypes m_AuthorizationObjectTypes;

        private SettingDataTypes m_SettingDataTypes;

        private ReportingBookTypes m_ReportingBookTypes;

        private ApplicationAccountPropertys m_ApplicationAccountPropertys;

        private ReportingReportTypes m_ReportingReportTypes;

        private ProjectCacheTypes m_ProjectCacheTypes;

        private PermissionTypes m_PermissionTypes;

        private ReportingScheduleResultTypes m_ReportingScheduleResultTypes;

        private ProjectSharedStringTypes m_ProjectSharedStringTypes;

        private ReportingScheduleDeliveryTypes m_ReportingScheduleDeliveryTypes;
        
        private ApplicationBookingTypes m_ApplicationBookingTypes;

        private ReportingScheduleFormatTypes m_ReportingScheduleFormatTypes;

        private ReportingBookFolderTypes m_ReportingBookFolderTypes;

        private ModelDimensionTypes m_ModelDimensionTypes;

        private VisualFrameworkToolBarItemTypes m_VisualFrameworkToolBarItemTypes;

        private ProjectListTypes m_ProjectListTypes;

        private SettingTypes m_SettingTypes;

        private MetaDataTypes m_MetaDataTypes;

        private ReportingScriptEvents m_ReportingScriptEvents;


        /// <summary>
        /// The root is not checked here; a null root makes the first property read throw
        /// NullReferenceException.
        /// </summary>
        internal TypeInfo (Root root) 
        {
            m_Root = root;
        }


        /// <summary>
        /// The field is assigned before Init runs. If Init throws, later reads return the stored
        /// collection without calling Init again.
        /// </summary>
        public ReportingBookReportTypes ReportingBookReportTypes 
        {
            get 
            {
                if(m_ReportingBookReportTypes == null) 
                {
                    m_ReportingBookReportTypes = m_Root.Factory.CreateReportingBookReportTypes(null, false);
                    m_ReportingBookReportTypes.Init("");
                }
                return m_ReportingBookReportTypes;
            }
        }


        /// <summary>
        /// If the Factory returns null, the Init call throws, the field stays null, and the next
        /// read tries to build the collection again.
        /// </summary>
        public MetaTableTypes MetaTableTypes 
        {
            get 
            {
                if(m_MetaTableTypes == null) 
                {
                    m_MetaTableTypes = m_Root.Factory.CreateMetaTableTypes(null, false);
                    m_MetaTableTypes.Init("");
                }
                return m_MetaTableTypes;
            }
        }


        /// <summary>
        /// Every read after the first returns the same instance, so any change made to it is
        /// visible to all callers of this TypeInfo.
        /// </summary>
        public ReportingFolderTypes ReportingFolderTypes 
        {
            get 
            {
                if(m_ReportingFolderTypes == null) 
                {
                    m_ReportingFolderTypes = m_Root.Factory.CreateReportingFolderTypes(null, false);
                    m_ReportingFolderTypes.Init("");
                }
                return m_ReportingFolderTypes;
            }
        }


        /// <summary>
        /// The first read costs a Factory call and an Init; later reads cost only the null check.
        /// </summary>
        public DatabaseAuthenticationTypes DatabaseAuthenticationTypes 
        {
            get 
            {
                if(m_DatabaseAuthenticationTypes == null) 
                {
                    m_DatabaseAuthenticationTypes = m_Root.Factory.CreateDatabaseAuthenticationTypes(null, false);
                    m_DatabaseAuthenticationTypes.Init("");
                }
                return m_DatabaseAuthenticationTypes;
            }
        }


        /// <summary>
        /// Reading this property never builds any other collection in this class.
        /// </summary>
        public ModelReplicationItemTypes ModelReplicationItemTypes 
        {
            get 
            {
                if(m_ModelReplicationItemTypes == null) 
                {
                    m_ModelReplicationItemTypes = m_Root.Factory.CreateModelReplicationItemTypes(null, false);
                    m_ModelReplicationItemTypes.Init("");
                }
                return m_ModelReplicationItemTypes;
            }
        }


        /// <summary>
        /// The false passed here is in the argument position that other Factory calls in this code
        /// fill with an IsReadOnly value.
        /// </summary>
        public ProjectMediaTypes ProjectMediaTypes 
        {
            get 
            {
                if(m_ProjectMediaTypes == null) 
                {
                    m_ProjectMediaTypes = m_Root.Factory.CreateProjectMediaTypes(null, false);
                    m_ProjectMediaTypes.Init("");
                }
                return m_ProjectMediaTypes;
            }
        }


        /// <summary>
        /// Init gets an empty string here, whereas the ID lookups elsewhere pass a prefixed filter.
        /// </summary>
        public ReportingScriptLanguages ReportingScriptLanguages 
        {
            get 
            {
                if(m_ReportingScriptLanguages == null) 
                {
                    m_ReportingScriptLanguages = m_Root.Factory.CreateReportingScriptLanguages(null, false);
                    m_ReportingScriptLanguages.Init("");
                }
                return m_ReportingScriptLanguages;
            }
        }


        /// <summary>
        /// Cached for the life of this TypeInfo; to get fresh contents you must act on the returned
        /// collection itself.
        /// </summary>
        public SsoPropertyDataTypes SsoPropertyDataTypes 
        {
            get 
            {
                if(m_SsoPropertyDataTypes == null) 
                {
                    m_SsoPropertyDataTypes = m_Root.Factory.CreateSsoPropertyDataTypes(null, false);
                    m_SsoPropertyDataTypes.Init("");
                }
                return m_SsoPropertyDataTypes;
            }
        }


        /// <summary>
        /// Built with a null parent, like all the collections here.
        /// </summary>
        public ReportingTypes ReportingTypes 
        {
            get 
            {
                if(m_ReportingTypes == null) 
                {
                    m_ReportingTypes = m_Root.Factory.CreateReportingTypes(null, false);
                    m_ReportingTypes.Init("");
                }
                return m_ReportingTypes;
            }
        }


        /// <summary>
        /// The same build-once-then-reuse order applies: create, store, Init, return.
        /// </summary>
        public SettingAuthenticationLevels SettingAuthenticationLevels 
        {
            get 
            {
                if(m_SettingAuthenticationLevels == null) 
                {
                    m_SettingAuthenticationLevels = m_Root.Factory.CreateSettingAuthenticationLevels(null, false);
                    m_SettingAuthenticationLevels.Init("");
                }
                return m_SettingAuthenticationLevels;
            }
        }


        /// <summary>
        /// A failure inside Init leaves this field filled, exactly as in ReportingBookReportTypes.
        /// </summary>
        public VisualFrameworkStatusBarItemTypes VisualFrameworkStatusBarItemTypes 
        {
            get 
            {
                if(m_VisualFrameworkStatusBarItemTypes == null) 
                {
                    m_VisualFrameworkStatusBarItemTypes = m_Root.Factory.CreateVisualFrameworkStatusBarItemTypes(null, false);
                    m_VisualFrameworkStatusBarItemTypes.Init("");
                }
                return m_VisualFrameworkStatusBarItemTypes;
            }
        }


        /// <summary>
        /// The collection is shared with every caller that reads this property through the same
        /// Root's TypeInfo.
        /// </summary>
        public AuthorizationObjectTypes AuthorizationObjectTypes 
        {
            get 
            {
                if(m_AuthorizationObjectTypes == null) 
                {
                    m_AuthorizationObjectTypes = m_Root.Factory.CreateAuthorizationObjectTypes(null, false);
                    m_AuthorizationObjectTypes.Init("");
                }
                return m_AuthorizationObjectTypes;
            }
        }


        /// <summary>
        /// Returns the cached collection without calling Init again.
        /// </summary>
        public SettingDataTypes SettingDataTypes 
        {
            get 
            {
                if(m_SettingDataTypes == null) 
                {
                    m_SettingDataTypes = m_Root.Factory.CreateSettingDataTypes(null, false);
                    m_SettingDataTypes.Init("");
                }
                return m_SettingDataTypes;
            }
        }


        /// <summary>
        /// The Factory result is stored before Init is called on it.
        /// </summary>
        public ReportingBookTypes ReportingBookTypes 
        {
            get 
            {
                if(m_ReportingBookTypes == null) 
                {
                    m_ReportingBookTypes = m_Root.Factory.CreateReportingBookTypes(null, false);
                    m_ReportingBookTypes.Init("");
                }
                return m_ReportingBookTypes;
            }
        }


        /// <summary>
        /// Follows the same lazy pattern; a null Factory result is retried on the next read.
        /// </summary>
        public ApplicationAccountPropertys ApplicationAccountPropertys 
        {
            get 
            {
                if(m_ApplicationAccountPropertys == null) 
                {
                    m_ApplicationAccountPropertys = m_Root.Factory.CreateApplicationAccountPropertys(null, false);
                    m_ApplicationAccountPropertys.Init("");
                }
                return m_ApplicationAccountPropertys;
            }
        }


        /// <summary>
        /// The first read initializes the collection and later reads reuse it.
        /// </summary>
        public ReportingReportTypes ReportingReportTypes 
        {
            get 
            {
                if(m_ReportingReportTypes == null) 
                {
                    m_ReportingReportTypes = m_Root.Factory.CreateReportingReportTypes(null, false);
                    m_ReportingReportTypes.Init("");
                }
                return m_ReportingReportTypes;
            }
        }


        /// <summary>
        /// Nothing here refreshes the collection after its first Init.
        /// </summary>
        public ProjectCacheTypes ProjectCacheTypes 
        {
            get 
            {
                if(m_ProjectCacheTypes == null) 
                {
                    m_ProjectCacheTypes = m_Root.Factory.CreateProjectCacheTypes(null, false);
                    m_ProjectCacheTypes.Init("");
                }
                return m_ProjectCacheTypes;
            }
        }


        /// <summary>
        /// Lazily created, and independent of all the other fields.
        /// </summary>
        public PermissionTypes PermissionTypes 
        {
            get 
            {
                if(m_PermissionTypes == null) 
                {
                    m_PermissionTypes = m_Root.Factory.CreatePermissionTypes(null, false);
                    m_PermissionTypes.Init("");
                }
                return m_PermissionTypes;
            }
        }


        /// <summary>
        /// Created with a null parent and a false second argument.
        /// </summary>
        public ReportingScheduleResultTypes ReportingScheduleResultTypes 
        {
            get 
            {
                if(m_ReportingScheduleResultTypes == null) 
                {
                    m_ReportingScheduleResultTypes = m_Root.Factory.CreateReportingScheduleResultTypes(null, false);
                    m_ReportingScheduleResultTypes.Init("");
                }
                return m_ReportingScheduleResultTypes;
            }
        }


        /// <summary>
        /// The instance is cached in its field for later reads.
        /// </summary>
        public ProjectSharedStringTypes ProjectSharedStringTypes 
        {
            get 
            {
                if(m_ProjectSharedStringTypes == null) 
                {
                    m_ProjectSharedStringTypes = m_Root.Factory.CreateProjectSharedStringTypes(null, false);
                    m_ProjectSharedStringTypes.Init("");
                }
                return m_ProjectSharedStringTypes;
            }
        }


        /// <summary>
        /// Built once per TypeInfo on the first get.
        /// </summary>
        public ReportingScheduleDeliveryTypes ReportingScheduleDeliveryTypes 
        {
            get 
            {
                if(m_ReportingScheduleDeliveryTypes == null) {
                    m_ReportingScheduleDeliveryTypes = m_Root.Factory.CreateReportingScheduleDeliveryTypes(null, false);
                    m_ReportingScheduleDeliveryTypes.Init("");
                }
                return m_ReportingScheduleDeliveryTypes;
            }
        }

        
        /// <summary>
        /// If the Factory returns null, this read throws and the next read retries.
        /// </summary>
        public ApplicationBookingTypes ApplicationBookingTypes 
        {
            get 
            {
                if(m_ApplicationBookingTypes == null) 
                {
                    m_ApplicationBookingTypes = m_Root.Factory.CreateApplicationBookingTypes(null, false);
                    m_ApplicationBookingTypes.Init("");
                }
                return m_ApplicationBookingTypes;
            }
        }


        /// <summary>
        /// Init runs once, and only on the first successful creation.
        /// </summary>
        public ReportingScheduleFormatTypes ReportingScheduleFormatTypes 
        {
            get 
            {
                if(m_ReportingScheduleFormatTypes == null) 
                {
                    m_ReportingScheduleFormatTypes = m_Root.Factory.CreateReportingScheduleFormatTypes(null, false);
                    m_ReportingScheduleFormatTypes.Init("");
                }
                return m_ReportingScheduleFormatTypes;
            }
        }


        /// <summary>
        /// Every later read shares the stored instance.
        /// </summary>
        public ReportingBookFolderTypes ReportingBookFolderTypes 
        {
            get 
            {
                if(m_ReportingBookFolderTypes == null) 
                {
                    m_ReportingBookFolderTypes = m_Root.Factory.CreateReportingBookFolderTypes(null, false);
                    m_ReportingBookFolderTypes.Init("");
                }
                return m_ReportingBookFolderTypes;
            }
        }


        /// <summary>
        /// This read never triggers the loading of another collection.
        /// </summary>
        public ModelDimensionTypes ModelDimensionTypes 
        {
            get 
            {
                if(m_ModelDimensionTypes == null) 
                {
                    m_ModelDimensionTypes = m_Root.Factory.CreateModelDimensionTypes(null, false);
                    m_ModelDimensionTypes.Init("");
                }
                return m_ModelDimensionTypes;
            }
        }


        /// <summary>
        /// The field is stored before Init, so a failing Init is not retried.
        /// </summary>
        public VisualFrameworkToolBarItemTypes VisualFrameworkToolBarItemTypes 
        {
            get 
            {
                if(m_VisualFrameworkToolBarItemTypes == null) 
                {
                    m_VisualFrameworkToolBarItemTypes = m_Root.Factory.CreateVisualFrameworkToolBarItemTypes(null, false);
                    m_VisualFrameworkToolBarItemTypes.Init("");
                }
                return m_VisualFrameworkToolBarItemTypes;
            }
        }


        /// <summary>
        /// Cached until this TypeInfo is discarded.
        /// </summary>
        public ProjectListTypes ProjectListTypes 
        {
            get 
            {
                if(m_ProjectListTypes == null) 
                {
                    m_ProjectListTypes = m_Root.Factory.CreateProjectListTypes(null, false);
                    m_ProjectListTypes.Init("");
                }
                return m_ProjectListTypes;
            }
        }


        /// <summary>
        /// The Factory builds the collection and Init is then called with an empty string.
        /// </summary>
        public SettingTypes SettingTypes 
        {
            get 
            {
                if(m_SettingTypes == null) 
                {
                    m_SettingTypes = m_Root.Factory.CreateSettingTypes(null, false);
                    m_SettingTypes.Init("");
                }
                return m_SettingTypes;
            }
        }


        /// <summary>
        /// Only the first read reaches the Factory.
        /// </summary>
        public MetaDataTypes MetaDataTypes 
        {
            get 
            {
                if(m_MetaDataTypes == null) 
                {
                    m_MetaDataTypes = m_Root.Factory.CreateMetaDataTypes(null, false);
                    m_MetaDataTypes.Init("");
                }
                return m_MetaDataTypes;
            }
        }


        /// <summary>
        /// The last of the lazily cached collections; it follows the same create, store, Init and
        /// return order as the others.
        /// </summary>
        public ReportingScriptEvents ReportingScriptEvents 
        {
            get 
            {
                if(m_ReportingScriptEvents == null) 
                {
                    m_ReportingScriptEvents = m_Root.Factory.CreateReportingScriptEvents(null, false);
                    m_ReportingScriptEvents.Init("");
                }
                return m_ReportingScriptEvents;
            }
        }

    }
}
