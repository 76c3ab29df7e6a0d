namespace QuateTo.Controls
{
    /// <summary>
    /// %TORVODEX OnVision Enterprise help topics.
    /// </summary>
    public enum HelpTopics
    {
        /// <summary>
        /// Invalid topic. Shows the table of contents of the corresponding help file.
        /// </summary>
        [HelpTopic("")]
        Title,

        /// <summary>
        /// Currently not available in OnVision Enterprise
        /// </summary>
        [HelpTopic("")]
        FeatureNotIncludedYet,
        /// <summary>
        /// Overview and OnVisionWebServices point to different help pages from the later
        /// OnVision_WebServices topic, so which member a caller picks decides the page that opens.
        /// </summary>
        [HelpTopic("010_Concepts_StructureOfCosAdmin.html")]
        Overview,
        /// <summary>
        /// This member and OnVision_WebServices look alike but name different pages. Keep both
        /// mappings when renaming or merging them.
        /// </summary>
        [HelpTopic("010_Concepts_StructureOfCosAdmin_onVisionWebServices.html")]
        OnVisionWebServices,

        /// <summary>
        /// Change language topic.
        /// </summary>
        [HelpTopic("020_ProgramSettings_Language.html")]
        ChangeLanguage,
        /// <summary>
        /// Change options topic.
        /// </summary>
        [HelpTopic("020_ProgramSettings_Options.html")]
        ChangeOptions,

        /// <summary>
        /// CAS Common Object Stores topic. 
        /// </summary>
        [HelpTopic("030_ComObjStores.html")]
        CommonObjectStores,
        /// <summary>
        /// CAS Common Object Stores Registration Information topic.
        /// </summary>
        [HelpTopic("030_ComObjStores_AdminDbAndRegs_CosRegs.html")]
        CommonObjectStores_Registration,
        /// <summary>
        /// CAS Common Object Stores Registration Information Create Registration topic.
        /// </summary>
        [HelpTopic("030_ComObjStores_AdminDbAndRegs_CosRegs_CreateEditRegs.html")]
        CommonObjectStores_Registrations_Creating,
        /// <summary>
        /// CAS Common Object Stores Registration Information Edit Registration topic.
        /// </summary>
        [HelpTopic("030_ComObjStores_AdminDbAndRegs_CosRegs_CreateEditRegs.html")]
        CommonObjectStores_Registrations_Edit,
        /// <summary>
        /// CAS Common Object Stores Registration Information Export topic.
        /// </summary>
        [HelpTopic("030_ComObjStores_AdminDbAndRegs_ExpImpCopRegs_ExpCosData.html")]
        CommonObjectStores_Registrations_DataTransfer_Export,
        /// <summary>
        /// CAS Common Object Stores Registration Information Import topic.
        /// </summary>
        [HelpTopic("030_ComObjStores_AdminDbAndRegs_ExpImpCopRegs_ImpCosData.html")]
        CommonObjectStores_Registrations_DataTransfer_Import,
        /// <summary>
        /// CAS Common Object Stores Registration Information Copy topic.
        /// </summary>
        [HelpTopic("030_ComObjStores_AdminDbAndRegs_ExpImpCopRegs_CopCosData.html")]
        CommonObjectStores_Registrations_DataTransfer_Copy,
        /// <summary>
        /// CAS Common Object Stores Pending Operations topic.
        /// </summary>
        [HelpTopic("030_ComObjStores_AdminDbAndRegs_OrganizeDbObj_ManagePendOPs.html")]
        CommonObjectStores_ManageObjects_PendingOpertations,

        /// <summary>
        /// CAS Common Object Stores Advanced Cleaning topic.
        /// </summary>
        [HelpTopic("030_ComObjStores_AdminDbAndRegs_AdvCleaning.html")]
        CommonObjectStores_AdvancedCleaning,
        /// <summary>
        /// CAS Common Object Stores Properties topic.
        /// </summary>
        [HelpTopic("030_ComObjStores_AdminDbAndRegs_CosProperties.html")]
        CommonObjectStores_Registrations_Properties,
        /// <summary>
        /// CAS Common Object Stores Reset SSO-Link topic.
        /// </summary>
        [HelpTopic("030_ComObjStores_AdminDbAndRegs_ResetSsoLink.html")]
        CommonObjectStores_Registrations_ResetSSOLink,
        /// <summary>
        /// CAS Common Object Stores Manage DB-Interfaces topic.
        /// </summary>
        [HelpTopic("030_ComObjStores_AdminDbAndRegs_ManagDBInterfaces.html")]
        CommonObjectStores_Registrations_ManageDatabaseInterfaces,
        /// <summary>
        /// CAS Common Object Stores Manage History Data topic.
        /// </summary>
        [HelpTopic("030_ComObjStores_AdminDbAndRegs_ManagHistDat.html")]
        CommonObjectStores_Registrations_ManageHistoryData,
        /// <summary>
        /// CAS Common Object Stores Select Object Types topic.
        /// </summary>
        [HelpTopic("030_ComObjStores_AdminDbAndRegs_ManagHistDat_SelObjTypes.html")]
        CommonObjectStores_Registrations_ManageHistoryData_Select,
        /// <summary>
        /// CAS Common Object Stores Delete History Data topic.
        /// </summary>
        [HelpTopic("030_ComObjStores_AdminDbAndRegs_ManagHistDat_DelHistDatDate.html")]
        CommonObjectStores_Registrations_ManageHistoryData_Delete,
        /// <summary>
        /// CAS Common Object Stores View Database Info topic.
        /// </summary>
        [HelpTopic("030_ComObjStores_AdminDbAndRegs_ViewDbInfo.html")]
        CommonObjectStores_ViewDatabaseInfo,

        /// <summary>
        /// CAS Common Object Stores Single Sign-On Objects topic.
        /// </summary>
        [HelpTopic("030_ComObjStores_CosPm_WorkinWithCosPm_UsersAndGroups.html")]
        CommonObjectStores_Permissions_SingleSignOnObjects,
        /// <summary>
        /// CAS Common Object Stores Roles topic.
        /// </summary>
        [HelpTopic("030_ComObjStores_CosPm_WorkinWithCosPm_Roles.html")]
        CommonObjectStores_Permissions_Roles,
        /// <summary>
        /// CAS Common Object Stores Permissions topic.
        /// </summary>
        [HelpTopic("030_ComObjStores_CosPm_WorkinWithCosPm_Permissions.html")]
        CommonObjectStores_Permissions_Permissions,
        /// <summary>
        /// CAS Common Object Stores Permissions Overview topic.
        /// </summary>
        [HelpTopic("030_ComObjStores_CosPM_WorkinWithCosPm_OvervCosPermAllUsrAndGrps.html")]
        CommonObjectStores_Permissions_Overview,
        /// <summary>
        /// CAS Common Object Stores Extended Properties topic.
        /// </summary>
        [HelpTopic("030_ComObjStores_AdminDbAndRegs_ExtendedProperties.html")]
        ComObjStores_AdminDbAndRegs_ExtendedProperties,

        /// <summary>
        /// CAS Common Object Stores Updating DB topic.
        /// </summary>
        [HelpTopic("030_ComObjStores_AdminDbAndRegs_UpdatingDB.html")]
        ComObjStores_AdminDbAndRegs_UpdatingDB,
        /// <summary>
        /// CAS Common Object Stores Connect Setting SQL topic.
        /// </summary>
        [HelpTopic("030_ComObjStores_AdminDbAndRegs_CosRegs_ConnectSettSQL.html")]
        ComObjStores_AdminDbAndRegs_CosRegs_ConnectSettSQL,
        /// <summary>
        /// CAS Common Object Stores Connect Setting Oracle topic.
        /// </summary>
        [HelpTopic("030_ComObjStores_AdminDbAndRegs_CosRegs_ConnectSettOracle.html")]
        ComObjStores_AdminDbAndRegs_CosRegs_ConnectSettOracle,

        /// <summary>
        /// CAS Authentication Systems topic.
        /// </summary>	
        [HelpTopic("040_Sso_PropAndDataTrans_AdminAuthSys.html")]
        SingleSignOn_Manage_AuthenticationSystems,
        /// <summary>
        /// CAS Authentication Systems Add Authentication System topic.
        /// </summary>
        [HelpTopic("040_Sso_PropAndDataTrans_AdminAuthSys_RegisteringAuthSys.html")]
        SingleSignOn_Manage_AuthenticationSystems_Register,
        /// <summary>
        /// CAS Authentication Systems Add Windows Configuration topic.
        /// </summary>
        [HelpTopic("040_Sso_PropAndDataTrans_AdminAuthSys_AddConfigWindows.html")]
        SingleSignOn_Manage_AuthenticationSystem_Windows,
        /// <summary>
        /// CAS Authentication Systems Add LDAP Configuration topic.
        /// </summary>
        [HelpTopic("040_Sso_PropAndDataTrans_AdminAuthSys_AddConfigLDAP.html")]
        SingleSignOn_Manage_AuthenticationSystem_LDAP,
        /// <summary>
        /// CAS SSO-Settings topic.
        /// </summary>
        [HelpTopic("040_Sso_PropAndDataTrans_SsoSettings.html")]
        SingleSignOn_Properties,


        /// <summary>
        /// CAS SSO Export topic.
        /// </summary>
        [HelpTopic("040_Sso_PropAndDataTrans_ImpExpCop_Exp.html")]
        SingleSignOn_DataTransfer_Export,
        /// <summary>
        /// CAS SSO Import topic.
        /// </summary>
        [HelpTopic("040_Sso_PropAndDataTrans_ImpExpCop_Imp.html")]
        SingleSignOn_DataTransfer_Import,
        /// <summary>
        /// CAS SSO Copy topic.
        /// </summary>
        [HelpTopic("040_Sso_PropAndDataTrans_ImpExpCop_Cop.html")]
        SingleSignOn_DataTransfer_Copy,

        /// <summary>
        /// CAS SSO Overview topic.
        /// </summary>
        [HelpTopic("040_Sso_SsoPm_WorkingWithSsoPm.html")]
        SingleSignOn_Overview,
        /// <summary>
        /// CAS SSO Users topic.
        /// </summary>
        [HelpTopic("040_Sso_SsoPm_WorkingWithSsoPm_UsersGroups.html")]
        SingleSignOn_Users,
        /// <summary>
        /// CAS SSO Groups topic.
        /// </summary>
        [HelpTopic("040_Sso_SsoPm_WorkingWithSsoPm_DecisionWareGroups.html")]
        SingleSignOn_Groups,
        /// <summary>
        /// CAS SSO Roles topic.
        /// </summary>
        [HelpTopic("040_Sso_SsoPm_WorkingWithSsoPm_SsoRoles.html")]
        SingleSignOn_Roles,
        /// <summary>
        /// CAS Manage External Authentication Systems topic.
        /// </summary>
        [HelpTopic("040_Sso_SsoPm_ExternalAuthSys.html")]
        SingleSignOn_Manage_ExternalAuthSys,
        /// <summary>
        /// CAS Manage External Authentication Systems Add External Users/Groups topic.
        /// </summary>
        [HelpTopic("040_Sso_SsoPm_ExternalAuthSys_AddWindowsUsrGroups.html")]
        SingleSignOn_Manage_ExternalAuthSys_Windows,
        /// <summary>
        /// CAS Manage External Authentication Systems Add External Windos Users/Groups topic.
        /// </summary>
        [HelpTopic("040_Sso_PropAndDataTrans_AdminAuthSys_AddConfigWindows.html")]
        SingleSignOn_Properties_ExternalAuthSys_Windows,
        /// <summary>
        /// CAS Manage External Authentication Systems Add Dorveren Users/Groups topic.
        /// </summary>
        [HelpTopic("040_Sso_SsoPm_ExternalAuthSys_AddDorverenUsrGroups.html")]
        SingleSignOn_Manage_AuthenticationSystem_Dorveren,

        /// <summary>
        /// CAS Manage External Authentication Systems Add LDAP Users/Groups topic.
        /// </summary>
        [HelpTopic("040_Sso_SsoPm_ExternalAuthSys_AddLDAPUsrGroups.html")]
        SingleSignOn_Manage_ExternalAuthSys_LDAP,
        /// <summary>
        /// CAS Manage External Authentication Systems Add LDAP configuration topic.
        /// </summary>
        [HelpTopic("040_Sso_PropAndDataTrans_AdminAuthSys_AddConfigLDAP.html")]
        SingleSignOn_Properties_ExternalAuthSys_LDAP,

        /// <summary>
        /// CAS Manage External Authentication Systems Configure OAFUser topic.
        /// </summary>
        [HelpTopic("040_Sso_PropAndDataTrans_AdminAuthSys_AddConfigOAF.html")]
        SingleSignOn_Properties_ExternalAuthSys_OAF,
        /// <summary>
        /// CAS Manage TORVODEX OnVision Security topic.
        /// </summary>
        [HelpTopic("040_Sso_PropAndDataTrans_ManageDWSecurity.html")]
        SingleSignOn_Manage_DecisionWareSecurity,

        /// <summary>
        /// CAS Projects topic.
        /// </summary>
        [HelpTopic("050_Projects_AdminProjects_CreateEditDeleteProject.html")]
        Projects,
        /// <summary>
        /// CAS Projects Create Project topic.
        /// </summary>
        [HelpTopic("050_Projects_AdminProjects_CreateEditDeleteProject.html")]
        Projects_CreatingAndEditing,
        /// <summary>
        /// CAS Projects Export Single Project topic.
        /// </summary>
        [HelpTopic("050_Projects_AdminProjects_ExpImpCopProjectData_ExportSingleProj.html")]
        Project_Single_DataTransfer_Export,
        /// <summary>
        /// CAS Projects Import Single Project topic.
        /// </summary>
        [HelpTopic("050_Projects_AdminProjects_ExpImpCopProjectData_ImportSingleProj.html")]
        Project_Single_DataTransfer_Import,
        /// <summary>
        /// CAS Projects Copy Single Project topic.
        /// </summary>
        [HelpTopic("050_Projects_AdminProjects_ExpImpCopProjectData_CopySingleProj.html")]
        Project_Single_DataTransfer_Copy,
        /// <summary>
        /// CAS Projects Export Projects topic.
        /// </summary>
        [HelpTopic("050_Projects_AdminProjects_ExpImpCopProjectData_ExpProjectData.html")]
        Projects_DataTransfer_Export,
        /// <summary>
        /// CAS Projects Import Projects topic.
        /// </summary>
        [HelpTopic("050_Projects_AdminProjects_ExpImpCopProjectData_ImpProjectData.html")]
        Projects_DataTransfer_Import,
        /// <summary>
        /// CAS Projects Copy Projects topic.
        /// </summary>
        [HelpTopic("050_Projects_AdminProjects_ExpImpCopProjectData_CopProjectData.html")]
        Projects_DataTransfer_Copy,
        /// <summary>
        /// CAS Projects Media Contents topic.
        /// </summary>
        [HelpTopic("050_Projects_AdminProjects_MediaContents.html")]
        Project_Manage_Resources,
        /// <summary>
        /// CAS Projects Text Elements topic.
        /// </summary>
        [HelpTopic("050_Projects_AdminProjects_TextElements.html")]
        Project_Manage_TextElements,
        /// <summary>
        /// CAS Projects Text Elements: Languages topic.
        /// </summary>
        [HelpTopic("050_Projects_AdminProjects_TextElements_Languages.html")]
        Project_Manage_TextElements_Languages,
        /// <summary>
        /// CAS Projects Text Elements: Text Elements topic.
        /// </summary>
        [HelpTopic("050_Projects_AdminProjects_TextElements_TextElements.html")]
        Project_Manage_TextElements_TextElements,

        /// <summary>
        /// CAS Project Permissions: Single Sign-On Objects topic.
        /// </summary>
        [HelpTopic("050_Projects_ProjectPm_WorkingWithProjectPm_UsersGroups.html")]
        Projects_Permissions_SingleSignOnObjects,
        /// <summary>
        /// CAS Project Permissions: Roles topic.
        /// </summary>
        [HelpTopic("050_Projects_ProjectPm_WorkingWithProjectPm_Roles.html")]
        Projects_Permissions_Roles,
        /// <summary>
        /// CAS Project Permissions: Dorveren Roles topic.
        /// </summary>
        [HelpTopic("050_Projects_ProjectPm_WorkingWithProjectPm_Roles.html")]
        Projects_Permissions_DorverenRoles,
        /// <summary>
        /// CAS Project Permissions: Permissions topic.
        /// </summary>
        [HelpTopic("050_Projects_ProjectPm_WorkingWithProjectPm_Permiss.html")]
        Projects_Permissions_Permissions,
        /// <summary>
        /// CAS Project Permissions: Overview topic.
        /// </summary>
        [HelpTopic("050_Projects_ProjectPm_WorkingWithProjectPm_OvrvPermAllUsrGrps.html")]
        Projects_Permissions_Overview,

        /// <summary>
        /// CAS Alea Export Single Alea topic.
        /// </summary>	
        [HelpTopic("060_AleaPm_AdminAleaPm_ExpImpCopAleaPm_ExportAnAleaPm.html")]
        Project_Alea_Single_Export,
        /// <summary>
        /// CAS Alea Import Single Alea topic.
        /// </summary>
        [HelpTopic("060_AleaPm_AdminAleaPm_ExpImpCopAleaPm_ImportAnAleaPm.html")]
        Project_Alea_Single_Import,
        /// <summary>
        /// CAS Alea Copy Single Alea topic.
        /// </summary>		
        [HelpTopic("060_AleaPm_AdminAleaPm_ExpImpCopAleaPm_CopyAnAleaPm.html")]
        Project_Alea_Single_Copy,

        /// <summary>
        /// CAS Alea Management topic.
        /// </summary>
        [HelpTopic("060_AleaPm_AleaPm_WorkingWithAleaPm.html")]
        Projects_Aleas,
        /// <summary>
        /// CAS Alea Management Create Alea topic.
        /// </summary>
        [HelpTopic("060_AleaPm_AleaPm_WorkingWithAleaPm.html")]
        Projects_Alea_CreatingEditing,

        /// <summary>
        /// CAS Alea Permissions: Single Sign-On Objects topic.
        /// </summary>
        [HelpTopic("060_AleaPm_AleaPm_WorkingWithAleaPm_UsersGroups.html")]
        Projects_Alea_SingleSignOnObjects,
        /// <summary>
        /// CAS Alea Permissions: Roles topic.
        /// </summary>
        [HelpTopic("060_AleaPm_AleaPm_WorkingWithAleaPm_Roles.html")]
        Projects_Alea_Roles,
        /// <summary>
        /// CAS Alea Permissions: Dorveren Roles topic.
        /// </summary>
        [HelpTopic("060_AleaPm_AleaPm_WorkingWithAleaPm_Roles.html")]
        Projects_Alea_DorverenRoles,
        /// <summary>
        /// CAS Alea Permissions: Permissions topic.
        /// </summary>
        [HelpTopic("060_AleaPm_AleaPm_WorkingWithAleaPm_Permiss.html")]
        Projects_Alea_Permissions,
        /// <summary>
        /// CAS Alea Permissions: Overview topic.
        /// </summary>
        [HelpTopic("060_AleaPm_AleaPm_WorkingWithAleaPm_OvrvwPermissAllUsrGrps.html")]
        Projects_Alea_Permissions_Overview,

        /// <summary>
        /// CAS Reporting Settings topic.
        /// </summary>
        [HelpTopic("070_RepCatalog_AdminRC_SettingsForRC.html")]
        Projects_Reportings_SettingsForRC,
        /// <summary>
        /// CAS Reporting Global View Options topic.
        /// </summary>
        [HelpTopic("070_RepCatalog_AdminRC_SettingsForRC_Global.html")]
        Projects_Reportings_SettingsForRC_Global,
        /// <summary>
        /// CAS Reporting Role View Options topic.
        /// </summary>
        [HelpTopic("070_RepCatalog_AdminRC_SettingsForRC_Role.html")]
        Projects_Reportings_SettingsForRC_Role,
        /// <summary>
        /// CAS Reporting Personal View Options topic.
        /// </summary>
        [HelpTopic("070_RepCatalog_AdminRC_SettingsForRC_User.html")]
        Projects_Reportings_SettingsForRC_User,
        /// <summary>
        /// CAS Reporting Language Options topic.
        /// </summary>
        [HelpTopic("070_RepCatalog_AdminRC_SettingsForRC_Language.html")]
        Projects_Reportings_SettingsForRC_Language,

        /// <summary>
        /// CAS Reporting Management topic.
        /// </summary>
        [HelpTopic("070_RepCatalog_RcPm_WorkingWithRcPm.html")]
        Projects_Reportings,
        /// <summary>
        /// CAS Reporting Management Create Reporting topic.
        /// </summary>
        [HelpTopic("070_RepCatalog_RcPm_WorkingWithRcPm.html")]
        Projects_Reporting_CreatingEditing,
        /// <summary>
        /// CAS Reporting Permissions: Single Sign-On Objects topic.
        /// </summary>
        [HelpTopic("070_RepCatalog_RcPm_WorkingWithRcPm_UsersGroups.html")]
        Projects_Reporting_SingleSignOn,
        /// <summary>
        /// CAS Reporting Permissions: Roles topic.
        /// </summary>
        [HelpTopic("070_RepCatalog_RcPm_WorkingWithRcPm_Roles.html")]
        Projects_Reporting_Roles,
        /// <summary>
        /// CAS Reporting Permissions: Dorveren Roles topic.
        /// </summary>
        [HelpTopic("070_RepCatalog_RcPm_WorkingWithRcPm_Roles.html")]
        Projects_Reporting_DorverenRoles,
        /// <summary>
        /// CAS Reporting Permissions: Permissions topic.
        /// </summary>
        [HelpTopic("070_RepCatalog_RcPm_WorkingWithRcPm_Permiss.html")]
        Projects_Reporting_Permissions,
        /// <summary>
        /// CAS Reporting Permissions: Overview topic.
        /// </summary>
        [HelpTopic("070_RepCatalog_RcPm_WorkingWithRcPm_OvrvwPermissAllUsrGrps.html")]
        Projects_Reporting_Permissions_Overview,
        /// <summary>
        /// CAS Reporting Management Manage Database aliases topic.
        /// </summary>
        [HelpTopic("070_RepCatalog_AdminRC_DBAliases.html")]
        Projects_Reporting_ManageDataBaseAliases,

        /// <summary>
        /// CAS Consolidation Management topic.
        /// </summary>
        [HelpTopic("075_ConsPm_WorkingWithConsPm.html")]
        Projects_Consolidations,
        /// <summary>
        /// CAS Consolidation Management Create Consolidation topic.
        /// </summary>
        [HelpTopic("075_ConsPm_WorkingWithConsPm.html")]
        Projects_Consolidation_CreatingEditing,
        /// <summary>
        /// CAS Consolidation Permissions: Single Sign-On Objects topic.
        /// </summary>
        [HelpTopic("075_ConsPm_WorkingWithConsPm_UsersGroups.html")]
        Projects_Consolidation_SingleSignOn,
        /// <summary>
        /// CAS Consolidation Permissions: Roles topic.
        /// </summary>
        [HelpTopic("075_ConsPm_WorkingWithConsPm_Roles.html")]
        Projects_Consolidation_Roles,
        /// <summary>
        /// CAS Consolidation Permissions: Permissions topic.
        /// </summary>
        [HelpTopic("075_ConsPm_WorkingWithConsPm_Permiss.html")]
        Projects_Consolidation_Permissions,
        /// <summary>
        /// CAS Consolidation Permissions: Overview topic.
        /// </summary>
        [HelpTopic("075_ConsPm_WorkingWithConsPm_OvrvwPermissAllUsrGrps.html")]
        Projects_Consolidation_Permissions_Overview,

        /// <summary>
        /// CAS General Settings Topic.
        /// </summary>
        [HelpTopic("080_GeneralSettings.html")]
        GeneralSettings,

        /// <summary>
        /// CAS Logfiles Topic
        /// </summary>
        [HelpTopic("080_GeneralSettings_Logging_ConfLog.html")]
        Logging_Log,
        /// <summary>
        /// CAS Logfiles options Topic
        /// </summary>
        [HelpTopic("080_GeneralSettings_Logging_ConfLog_ConfLogMethods.html")]
        Logging_LogConfig,
        /// <summary>
        /// CAS Logfiles filter Topic
        /// </summary>
        [HelpTopic("080_GeneralSettings_Logging_ConfLog_FiltEventsAndAssMeth.html")]
        Logging_LogFilters,

        /// <summary>
        /// CAS LoggingService Topic
        /// </summary>
        [HelpTopic("080_GeneralSettings_Logging_ConfLogService.html")]
        LoggingService_Log,
        /// <summary>
        /// CAS LoggingService options Topic
        /// </summary>
        [HelpTopic("080_GeneralSettings_Logging_ConfLogService_ConfLogMethods.html")]
        LoggingService_LogConfig,
        /// <summary>
        /// CAS LoggingService filter Topic
        /// </summary>
        [HelpTopic("080_GeneralSettings_Logging_ConfLogService_FiltEventsAndAssMeth.html")]
        LoggingService_LogFilters,
        /// <summary>
        /// CAS Logfiles EventIDs Topic
        /// </summary>
        [HelpTopic("080_GeneralSettings_Logging_EventIDs.html")]
        Logging_EventIDs,

        /// <summary>
        /// CAS Web Services Topic Topic
        /// </summary>
        [HelpTopic("080_GeneralSettings_WebServices.html")]
        OnVision_WebServices,

        /// <summary>
        /// CAS Web Services Topic Logon Topic
        /// </summary>
        [HelpTopic("080_GeneralSettings_WebServices_Logon.html")]
        OnVision_WebServices_Logon,

        /// <summary>
        /// CAS Web Services Topic General Topic
        /// </summary>
        [HelpTopic("080_GeneralSettings_WebServices_General.html")]
        OnVision_WebServices_General,

        /// <summary>
        /// CAS Dependencies Topic
        /// </summary>
        [HelpTopic("080_GeneralSettings_ConfFilesAndDep.html")]
        Dependencies,

        /// <summary>
        /// CAS ConfigFile Topic
        /// </summary>
        [HelpTopic("080_GeneralSettings_ConfFilesAndDep_ConfFiles.html")]
        ConfigFile,
        /// <summary>
        /// CAS ConfigFile_New Topic
        /// </summary>
        [HelpTopic("080_GeneralSettings_ConfFilesAndDep_ConfFiles_CreateEditEntConfs.html")]
        ConfigFile_New,
        /// <summary>
        /// CAS ConfigFile_Add Topic
        /// </summary>
        [HelpTopic("080_GeneralSettings_ConfFilesAndDep_ConfFiles_AddingEntConfs.html")]
        ConfigFile_Add,
        /// <summary>
        /// CAS Logfiles AssignProcesses Topic
        /// </summary>
        [HelpTopic("080_GeneralSettings_ComputerProcesses.html")]
        AssignProcesses,
        Depot_ForceCheckin,
        ManageLanguages_Strings,
        ObsoleteUsersGroups,
        ProtocolAdvancedCleaning,
        TranslateStrings_Languages,
        UpdateDatabaseDlg,
        // Topics the admin snap-in (138) asks for; no help page is mapped to them.
        AHSoftwareSystemTechnicalInformationen,
        Admin_Common_CreateSsoLinkOracle,
        Admin_Common_CreateSsoLinkSqlServer,
        Admin_Configuring_the_Repository_Service,
        Admin_Language,
        Admin_ResetSsoDataLink,
        Admin_SnapInView_Properties_SSO,
        AleaProperties_General,
        AleaProperties_Permissions,
        AleaProperties_Permissions_Edit,
        AleaProperties_Permissions_Effective,
        AleaProperties_Permissions_Statistics,
        CheckInCheckOut_Overview,
        Client_DatabaseAliases,
        Config_Projects_ManageMediaFiles,
        ConsolidateData,
        CreateExtendedProperty,
        DWAdmin_Web_Services,
        DWAdmin_Web_Services_General,
        DWAdmin_Web_Services_Logon,
        DecisionWareSecurityManage,
        DotWareCore,
        DotWareCore_GettingStarted,
        Dump_LogServices,
        Dump_Log_User,
        HelpCopyOperationsCommonObjectStore,
        HelpCopyOperationsProjects,
        HelpCopyOperationsSso,
        Help_PermissionManagementDialog,
        Help_PermissionManagementDialog_Ownership,
        Help_PermissionManagementDialog_Permissions,
        Help_ProjectsNode,
        HomeServerList,
        LSFRV,
        LSFTV,
        LSNSFRV,
        LSNSFTV,
        Log_Filter,
        Log_LogService_Filter,
        Main_SSO,
        ManageConfigurationDependencies,
        ManageHistory,
        MediaFilesStreams,
        ObjectExtendedProperty,
        ObjectLevelSecurity,
        ProjectWebAccessOverview,
        ReportingClassicPermissions,
        ReportingClassicPermissionsMerge,
        ReportingExplicitPermissions,
        ReportingSecurity,
        ReportingSetting,
        ReportingSetting_GlobalSetting,
        ReportingSetting_LanguageSetting,
        ReportingSetting_RoleSetting,
        ReportingSetting_UserSetting,
        SSO_AccessPrivileges,
        SSO_DatabaseSetup,
        SSO_Providers,
        ServerAdminRepories,
        SnapInOptions,
        SnapInUtilitiesServerSettings,
        SnapIn_Project_ManageLanguages,
        SnapinPermissionsTabOperationTab,
        SnapinPermissionsTabRoleBasedAssignmentsTab,
        SnapinPermissionsTabUserGroupTab,
        SnapinRepositoriesPermissionnsTab,
        Snapin_ConnectionNode,
        SsoClientCertificate,
        SsoClientCertificateTick,
        SsoDorverenSetting,
        SsoLogonTicket,
        SsoLogonTicketChangeover,
        SsoProviderManagement,
        SsoSAPLogonTicket,
        SsoSAPLogonTicketDestination,
        SsoSingleSignOnWithSAML,
        SysMgmt_Projects_Properties_PermissionsTab,
        SysMgmt_Projects_Properties_PermissionsTab_AdvancedTab,
        SysMgmt_Projects_Properties_PermissionsTab_GroupTab,
        SysMgmt_Projects_Properties_PermissionsTab_RoleTab,
        SysMgmt_Projects_Properties_PermissionsTab_UserTab,
        TMD_Admin_Snapin_ALEAPermission,
        TMD_Admin_Snapin_Config_Dependency,
        Topic10_ExportForm,
        Topic35_ExportSSOUsersOrGroups,
        Topic55_ExportProjects,
        URC_ADMIN_DELETE_ORACLE,
        UtilitiesNode,
        WizardAleaPermCopy,
        WizardAleaPermExport,
        WizardAleaPermImport,
        WizardCOSCopy,
        WizardCOSExport,
        WizardCOSImport,
        WizardSSOCopy,
        WizardSSOExport,
        WizardSSOImport,
        WizardSalesMartCopy,
        WizardSalesMartExport,
        WizardSalesMartImport,
        cosregistration_general,
        cosregistration_new,
        cosregistration_oracle,
        cosregistration_sqlserver,
        dialog_import_object_stores,
        dialog_import_project_content,
        dialog_import_sso_table,
        fctLogPropertiesForm,
        ui_administration_maintenance_sso,
    };


}
