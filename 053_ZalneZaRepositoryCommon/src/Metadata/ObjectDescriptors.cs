/*
 * Holds one shared instance of each generated descriptor class, reachable through a named static
 * property and through Cache, a dictionary keyed by that descriptor's Id. On first use of the
 * class, the static constructor constructs each descriptor, stores it in its property and adds it
 * to Cache, then lets every cached descriptor run its own InitializeDependencies. Splitting
 * construction from dependency setup means all instances exist before any links between them are
 * made. After the static constructor returns, no member here writes to Cache again, so Get, GetAll
 * and Contains only read a fixed set.
 */
using System;
using System.Collections.Generic;

using static ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses;

namespace ZalneZa.Repository.Common.Metadata
{
	/// <summary>
	/// Static, so there is one set of descriptors for the application domain and no instance to
	/// create or pass around. Every public member is either a read-only property holding one
	/// descriptor or a lookup over Cache, and none of them accepts new descriptors from outside.
	/// </summary>
	public static class ObjectDescriptors
	{
		#region Private Members

		/// <summary>
		/// Maps each descriptor's Id to the same instance held by its property, so Get(Project.Id)
		/// returns the very object stored in Project. readonly only stops the field from being
		/// pointed at another dictionary; its contents are written by InitializeObjects alone.
		/// Dictionary.Add throws ArgumentException on a key already present, so two descriptor
		/// classes reporting the same Id make the static constructor fail.
		/// </summary>
		private static readonly Dictionary<ObjectDescriptorId, ObjectDescriptor> Cache = new Dictionary<ObjectDescriptorId, ObjectDescriptor>();

		#endregion

		#region Object Descriptor Members

		/// <summary>
		/// Every descriptor property has a private setter, so only code inside this class can
		/// assign it, and its one assignment is made in InitializeObjects. Until that line runs the
		/// property reads null, which matters only to code running during InitializeObjects itself,
		/// such as a descriptor constructor touching a property that is assigned later in the list.
		/// </summary>
		public static Alea Alea { get; private set; }
		
		/// <summary>
		/// The Alea entries through AleaUserSetting follow a name pattern that recurs for several
		/// prefixes: PreferredRole, RegisterredRolePermission, Role, RoleAuthorizationObject,
		/// RolePermission, RoleSetting, UserPermission and UserSetting. The same eight suffixes
		/// appear after ApplicationBookingStore, DashboardCatalog, DataLinkModel, ModelingModel,
		/// Project, Reporting and VisualFramework. Nothing in this class derives one set from
		/// another, so each entry of each set needs its own property and its own pair of lines in
		/// InitializeObjects.
		/// </summary>
		public static AleaPreferredRole AleaPreferredRole { get; private set; }
		
		public static AleaRegisterredRolePermission AleaRegisterredRolePermission { get; private set; }
		
		public static AleaRole AleaRole { get; private set; }
		
		public static AleaRoleAuthorizationObject AleaRoleAuthorizationObject { get; private set; }
		
		public static AleaRolePermission AleaRolePermission { get; private set; }
		
		public static AleaRoleSetting AleaRoleSetting { get; private set; }
		
		public static AleaUserPermission AleaUserPermission { get; private set; }
		
		public static AleaUserSetting AleaUserSetting { get; private set; }
		
		/// <summary>
		/// The Application entries mix several sub-prefixes such as ApplicationBooking and
		/// ApplicationParticipation, and among them only ApplicationBookingStore carries the full
		/// recurring role and user set listed at AleaPreferredRole.
		/// </summary>
		public static ApplicationAccountProperty ApplicationAccountProperty { get; private set; }
		
		public static ApplicationActivityLog ApplicationActivityLog { get; private set; }
		
		public static ApplicationAddin ApplicationAddin { get; private set; }
		
		public static ApplicationAttachment ApplicationAttachment { get; private set; }
		
		public static ApplicationBookingAccounting ApplicationBookingAccounting { get; private set; }
		
		public static ApplicationBookingData ApplicationBookingData { get; private set; }
		
		public static ApplicationBookingLock ApplicationBookingLock { get; private set; }
		
		public static ApplicationBookingModule ApplicationBookingModule { get; private set; }
		
		public static ApplicationBookingStore ApplicationBookingStore { get; private set; }
		
		/// <summary>
		/// ApplicationBookingStoreAlias sits beside the eight role and user suffixes of
		/// ApplicationBookingStore but is not part of that recurring set; among the other prefixes
		/// with the set, only Project and Reporting also have an Alias entry.
		/// </summary>
		public static ApplicationBookingStoreAlias ApplicationBookingStoreAlias { get; private set; }
		
		public static ApplicationBookingStorePreferredRole ApplicationBookingStorePreferredRole { get; private set; }
		
		public static ApplicationBookingStoreRegisterredRolePermission ApplicationBookingStoreRegisterredRolePermission { get; private set; }
		
		public static ApplicationBookingStoreRole ApplicationBookingStoreRole { get; private set; }
		
		public static ApplicationBookingStoreRoleAuthorizationObject ApplicationBookingStoreRoleAuthorizationObject { get; private set; }
		
		public static ApplicationBookingStoreRolePermission ApplicationBookingStoreRolePermission { get; private set; }
		
		public static ApplicationBookingStoreRoleSetting ApplicationBookingStoreRoleSetting { get; private set; }
		
		public static ApplicationBookingStoreUserPermission ApplicationBookingStoreUserPermission { get; private set; }
		
		public static ApplicationBookingStoreUserSetting ApplicationBookingStoreUserSetting { get; private set; }
		
		public static ApplicationBookingType ApplicationBookingType { get; private set; }
		
		public static ApplicationConfigurationValue ApplicationConfigurationValue { get; private set; }
		
		public static ApplicationParticipation ApplicationParticipation { get; private set; }
		
		/// <summary>
		/// ApplicationParticipationEquity comes before ApplicationParticipationChange here and in
		/// InitializeObjects, so the lists are not strictly alphabetical. Position has no effect on
		/// lookups, which go through Id, and only shapes the sequence of Add calls.
		/// </summary>
		public static ApplicationParticipationEquity ApplicationParticipationEquity { get; private set; }
		
		public static ApplicationParticipationChange ApplicationParticipationChange { get; private set; }
		
		public static ApplicationParticipationReserve ApplicationParticipationReserve { get; private set; }
		
		public static ApplicationProcess ApplicationProcess { get; private set; }
		
		public static ApplicationReport ApplicationReport { get; private set; }
		
		/// <summary>
		/// AuthorizationObject stands alone, while each RoleAuthorizationObject in the recurring
		/// sets is a separate class constructed separately, with its own Cache entry rather than a
		/// reference to this instance.
		/// </summary>
		public static AuthorizationObject AuthorizationObject { get; private set; }
		
		public static AuthorizationObjectRepositoryRole AuthorizationObjectRepositoryRole { get; private set; }
		
		public static AuthorizationObjectType AuthorizationObjectType { get; private set; }
		
		public static AuthorizationSettingValue AuthorizationSettingValue { get; private set; }
		
		public static ContentProvider ContentProvider { get; private set; }
		
		/// <summary>
		/// Dashboard and DashboardCatalog are separate descriptors. Only DashboardCatalog has the
		/// full recurring set of role and user suffixes, while Dashboard, DashboardFolder and
		/// DashboardObject each have just a RolePermission and a UserPermission entry.
		/// </summary>
		public static Dashboard Dashboard { get; private set; }
		
		public static DashboardCatalog DashboardCatalog { get; private set; }
		
		public static DashboardCatalogPreferredRole DashboardCatalogPreferredRole { get; private set; }
		
		public static DashboardCatalogRegisterredRolePermission DashboardCatalogRegisterredRolePermission { get; private set; }
		
		public static DashboardCatalogRole DashboardCatalogRole { get; private set; }
		
		public static DashboardCatalogRoleAuthorizationObject DashboardCatalogRoleAuthorizationObject { get; private set; }
		
		public static DashboardCatalogRolePermission DashboardCatalogRolePermission { get; private set; }
		
		public static DashboardCatalogRoleSetting DashboardCatalogRoleSetting { get; private set; }
		
		public static DashboardCatalogUserPermission DashboardCatalogUserPermission { get; private set; }
		
		public static DashboardCatalogUserSetting DashboardCatalogUserSetting { get; private set; }
		
		public static DashboardCollapsingDirectionType DashboardCollapsingDirectionType { get; private set; }
		
		public static DashboardFolder DashboardFolder { get; private set; }
		
		public static DashboardFolderRolePermission DashboardFolderRolePermission { get; private set; }
		
		public static DashboardFolderUserPermission DashboardFolderUserPermission { get; private set; }
		
		public static DashboardLayout DashboardLayout { get; private set; }
		
		public static DashboardObjectRolePermission DashboardObjectRolePermission { get; private set; }
		
		public static DashboardObjectUserPermission DashboardObjectUserPermission { get; private set; }
		
		public static DashboardRolePermission DashboardRolePermission { get; private set; }
		
		public static DashboardTheme DashboardTheme { get; private set; }
		
		public static DashboardUserPermission DashboardUserPermission { get; private set; }
		
		public static DashboardWidget DashboardWidget { get; private set; }
		
		public static DashboardWidgetLayout DashboardWidgetLayout { get; private set; }
		
		public static DashboardWidgetNetwork DashboardWidgetNetwork { get; private set; }
		
		public static DashboardWidgetNetworkNode DashboardWidgetNetworkNode { get; private set; }
		
		public static DatabaseAuthenticationType DatabaseAuthenticationType { get; private set; }
		
		public static DatabaseProvider DatabaseProvider { get; private set; }
		
		public static DatabaseProviderAuthentication DatabaseProviderAuthentication { get; private set; }
		
		public static DatabaseProviderDataType DatabaseProviderDataType { get; private set; }
		
		public static DatabaseProviderType DatabaseProviderType { get; private set; }
		
		/// <summary>
		/// DataLinkConnection and DataLinkDefinition stand alone, whereas DataLinkModel carries the
		/// full recurring set of role and user suffixes.
		/// </summary>
		public static DataLinkConnection DataLinkConnection { get; private set; }
		
		public static DataLinkDefinition DataLinkDefinition { get; private set; }
		
		public static DataLinkModel DataLinkModel { get; private set; }
		
		public static DataLinkModelPreferredRole DataLinkModelPreferredRole { get; private set; }
		
		public static DataLinkModelRegisterredRolePermission DataLinkModelRegisterredRolePermission { get; private set; }
		
		public static DataLinkModelRole DataLinkModelRole { get; private set; }
		
		public static DataLinkModelRoleAuthorizationObject DataLinkModelRoleAuthorizationObject { get; private set; }
		
		public static DataLinkModelRolePermission DataLinkModelRolePermission { get; private set; }
		
		public static DataLinkModelRoleSetting DataLinkModelRoleSetting { get; private set; }
		
		public static DataLinkModelUserPermission DataLinkModelUserPermission { get; private set; }
		
		public static DataLinkModelUserSetting DataLinkModelUserSetting { get; private set; }
		
		public static GlobalDataSource GlobalDataSource { get; private set; }
		
		public static GlobalSetting GlobalSetting { get; private set; }
		
		public static MetaDataType MetaDataType { get; private set; }
		
		public static MetaTableType MetaTableType { get; private set; }
		
		public static ModelingModel ModelingModel { get; private set; }
		
		public static ModelingModelPreferredRole ModelingModelPreferredRole { get; private set; }
		
		public static ModelingModelRegisterredRolePermission ModelingModelRegisterredRolePermission { get; private set; }
		
		public static ModelingModelRole ModelingModelRole { get; private set; }
		
		public static ModelingModelRoleAuthorizationObject ModelingModelRoleAuthorizationObject { get; private set; }
		
		public static ModelingModelRolePermission ModelingModelRolePermission { get; private set; }
		
		public static ModelingModelRoleSetting ModelingModelRoleSetting { get; private set; }
		
		public static ModelingModelUserPermission ModelingModelUserPermission { get; private set; }
		
		public static ModelingModelUserSetting ModelingModelUserSetting { get; private set; }
		
		public static Permission Permission { get; private set; }
		
		public static PermissionType PermissionType { get; private set; }
		
		public static PreferredModelRoleAuthorizationObject PreferredModelRoleAuthorizationObject { get; private set; }
		
		/// <summary>
		/// Project has the largest group of related names: the full recurring role and user set, an
		/// Alias, and sub-groups such as Content, SharedString, StorageAlias, StringHierarchy and
		/// Variable, each entry with its own property and pair in InitializeObjects.
		/// </summary>
		public static Project Project { get; private set; }
		
		public static ProjectAlias ProjectAlias { get; private set; }
		
		public static ProjectAttachment ProjectAttachment { get; private set; }
		
		public static ProjectAttachmentData ProjectAttachmentData { get; private set; }
		
		public static ProjectCacheType ProjectCacheType { get; private set; }
		
		public static ProjectCalculation ProjectCalculation { get; private set; }
		
		public static ProjectConsolidation ProjectConsolidation { get; private set; }
		
		public static ProjectContent ProjectContent { get; private set; }
		
		public static ProjectContentConnection ProjectContentConnection { get; private set; }
		
		public static ProjectContentConnectionSetting ProjectContentConnectionSetting { get; private set; }
		
		public static ProjectContentTask ProjectContentTask { get; private set; }
		
		public static ProjectContentUpdate ProjectContentUpdate { get; private set; }
		
		public static ProjectContentWidgetTemplate ProjectContentWidgetTemplate { get; private set; }
		
		public static ProjectCubeAttribute ProjectCubeAttribute { get; private set; }
		
		public static ProjectDataSource ProjectDataSource { get; private set; }
		
		public static ProjectDataSourceSetting ProjectDataSourceSetting { get; private set; }
		
		public static ProjectDimensionAttribute ProjectDimensionAttribute { get; private set; }
		
		public static ProjectLanguage ProjectLanguage { get; private set; }
		
		public static ProjectLanguageSetting ProjectLanguageSetting { get; private set; }
		
		public static ProjectList ProjectList { get; private set; }
		
		public static ProjectListType ProjectListType { get; private set; }
		
		public static ProjectMediaType ProjectMediaType { get; private set; }
		
		/// <summary>
		/// The ProjectOrModel entries have only six of the recurring suffixes, with no
		/// PreferredRole or RegisterredRolePermission. PreferredModelRoleAuthorizationObject and
		/// RegisterredModelRolePermission appear as separate single entries instead.
		/// </summary>
		public static ProjectOrModelRole ProjectOrModelRole { get; private set; }
		
		public static ProjectOrModelRoleAuthorizationObject ProjectOrModelRoleAuthorizationObject { get; private set; }
		
		public static ProjectOrModelRolePermission ProjectOrModelRolePermission { get; private set; }
		
		public static ProjectOrModelRoleSetting ProjectOrModelRoleSetting { get; private set; }
		
		public static ProjectOrModelUserPermission ProjectOrModelUserPermission { get; private set; }
		
		public static ProjectOrModelUserSetting ProjectOrModelUserSetting { get; private set; }
		
		public static ProjectPreferredRole ProjectPreferredRole { get; private set; }
		
		public static ProjectRegisterredRolePermission ProjectRegisterredRolePermission { get; private set; }
		
		public static ProjectRole ProjectRole { get; private set; }
		
		public static ProjectRoleAuthorizationObject ProjectRoleAuthorizationObject { get; private set; }
		
		public static ProjectRolePermission ProjectRolePermission { get; private set; }
		
		public static ProjectRoleSetting ProjectRoleSetting { get; private set; }
		
		public static ProjectSharedMedia ProjectSharedMedia { get; private set; }
		
		public static ProjectSharedString ProjectSharedString { get; private set; }
		
		public static ProjectSharedStringType ProjectSharedStringType { get; private set; }
		
		public static ProjectSharedStringValue ProjectSharedStringValue { get; private set; }
		
		public static ProjectStatusType ProjectStatusType { get; private set; }
		
		public static ProjectStorageAlias ProjectStorageAlias { get; private set; }
		
		public static ProjectStorageAliasSetting ProjectStorageAliasSetting { get; private set; }
		
		public static ProjectStorageType ProjectStorageType { get; private set; }
		
		public static ProjectStringHierarchy ProjectStringHierarchy { get; private set; }
		
		public static ProjectStringHierarchyMember ProjectStringHierarchyMember { get; private set; }
		
		public static ProjectUserPermission ProjectUserPermission { get; private set; }
		
		public static ProjectUserSetting ProjectUserSetting { get; private set; }
		
		public static ProjectVariable ProjectVariable { get; private set; }
		
		public static ProjectVariableRoleValue ProjectVariableRoleValue { get; private set; }
		
		public static ProjectVariableValue ProjectVariableValue { get; private set; }
		
		public static ProjectVisualizationObject ProjectVisualizationObject { get; private set; }
		
		/// <summary>
		/// RegisterredApplication, RegisterredModelRolePermission and RegisterredRolePermission are
		/// single entries, distinct from the per-prefix RegisterredRolePermission properties of the
		/// recurring sets.
		/// </summary>
		public static RegisterredApplication RegisterredApplication { get; private set; }
		
		public static RegisterredModelRolePermission RegisterredModelRolePermission { get; private set; }
		
		public static RegisterredRolePermission RegisterredRolePermission { get; private set; }
		
		/// <summary>
		/// Reporting has the full recurring role and user set, an Alias, and groups for Book,
		/// Folder, Object, POV, Report, Script and Schedule. Book, BookFolder, Folder, Object and
		/// Report each carry RolePermission, RoleSetting, UserPermission and UserSetting entries
		/// rather than the full eight.
		/// </summary>
		public static Reporting Reporting { get; private set; }
		
		public static ReportingAlias ReportingAlias { get; private set; }
		
		public static ReportingBook ReportingBook { get; private set; }
		
		public static ReportingBookFolder ReportingBookFolder { get; private set; }
		
		public static ReportingBookFolderRolePermission ReportingBookFolderRolePermission { get; private set; }
		
		public static ReportingBookFolderRoleSetting ReportingBookFolderRoleSetting { get; private set; }
		
		public static ReportingBookFolderType ReportingBookFolderType { get; private set; }
		
		public static ReportingBookFolderUserPermission ReportingBookFolderUserPermission { get; private set; }
		
		public static ReportingBookFolderUserSetting ReportingBookFolderUserSetting { get; private set; }
		
		public static ReportingBookReport ReportingBookReport { get; private set; }
		
		public static ReportingBookReportAction ReportingBookReportAction { get; private set; }
		
		public static ReportingBookReportType ReportingBookReportType { get; private set; }
		
		public static ReportingBookRolePermission ReportingBookRolePermission { get; private set; }
		
		public static ReportingBookRoleSetting ReportingBookRoleSetting { get; private set; }
		
		public static ReportingBookType ReportingBookType { get; private set; }
		
		public static ReportingBookUserPermission ReportingBookUserPermission { get; private set; }
		
		public static ReportingBookUserSetting ReportingBookUserSetting { get; private set; }
		
		public static ReportingFolder ReportingFolder { get; private set; }
		
		public static ReportingFolderPrint ReportingFolderPrint { get; private set; }
		
		public static ReportingFolderRolePermission ReportingFolderRolePermission { get; private set; }
		
		public static ReportingFolderRoleSetting ReportingFolderRoleSetting { get; private set; }
		
		public static ReportingFolderType ReportingFolderType { get; private set; }
		
		public static ReportingFolderUserPermission ReportingFolderUserPermission { get; private set; }
		
		public static ReportingFolderUserSetting ReportingFolderUserSetting { get; private set; }
		
		public static ReportingJoinedUser ReportingJoinedUser { get; private set; }
		
		public static ReportingObjectRolePermission ReportingObjectRolePermission { get; private set; }
		
		public static ReportingObjectRoleSetting ReportingObjectRoleSetting { get; private set; }
		
		public static ReportingObjectUserPermission ReportingObjectUserPermission { get; private set; }
		
		public static ReportingObjectUserSetting ReportingObjectUserSetting { get; private set; }
		
		public static ReportingPOV ReportingPOV { get; private set; }
		
		public static ReportingPOVAreaBackground ReportingPOVAreaBackground { get; private set; }
		
		public static ReportingPOVLayout ReportingPOVLayout { get; private set; }
		
		public static ReportingPOVLayoutMedia ReportingPOVLayoutMedia { get; private set; }
		
		public static ReportingPOVSetting ReportingPOVSetting { get; private set; }
		
		public static ReportingPreferredRole ReportingPreferredRole { get; private set; }
		
		public static ReportingRegisterredRolePermission ReportingRegisterredRolePermission { get; private set; }
		
		public static ReportingReport ReportingReport { get; private set; }
		
		public static ReportingReportPrint ReportingReportPrint { get; private set; }
		
		public static ReportingReportRolePermission ReportingReportRolePermission { get; private set; }
		
		public static ReportingReportRoleSetting ReportingReportRoleSetting { get; private set; }
		
		public static ReportingReportScript ReportingReportScript { get; private set; }
		
		public static ReportingReportType ReportingReportType { get; private set; }
		
		public static ReportingReportUserPermission ReportingReportUserPermission { get; private set; }
		
		public static ReportingReportUserSetting ReportingReportUserSetting { get; private set; }
		
		public static ReportingReportVariable ReportingReportVariable { get; private set; }
		
		public static ReportingReportVariableVar ReportingReportVariableVar { get; private set; }
		
		public static ReportingRole ReportingRole { get; private set; }
		
		public static ReportingRoleAuthorizationObject ReportingRoleAuthorizationObject { get; private set; }
		
		public static ReportingRolePermission ReportingRolePermission { get; private set; }
		
		public static ReportingRoleSetting ReportingRoleSetting { get; private set; }
		
		public static ReportingScript ReportingScript { get; private set; }
		
		public static ReportingScriptEvent ReportingScriptEvent { get; private set; }
		
		public static ReportingScriptLanguage ReportingScriptLanguage { get; private set; }
		
		public static ReportingSchedule ReportingSchedule { get; private set; }
		
		public static ReportingScheduleActivity ReportingScheduleActivity { get; private set; }
		
		public static ReportingScheduleDeliveryType ReportingScheduleDeliveryType { get; private set; }
		
		public static ReportingScheduleFormatType ReportingScheduleFormatType { get; private set; }
		
		public static ReportingScheduleResultType ReportingScheduleResultType { get; private set; }
		
		public static ReportingSlice ReportingSlice { get; private set; }
		
		public static ReportingType ReportingType { get; private set; }
		
		public static ReportingUserPermission ReportingUserPermission { get; private set; }
		
		public static ReportingUserSetting ReportingUserSetting { get; private set; }
		
		public static RepositoryRole RepositoryRole { get; private set; }
		
		public static RepositoryRolePermission RepositoryRolePermission { get; private set; }
		
		/// <summary>
		/// Setting is accompanied by SettingAuthenticationLevel, SettingDataType, SettingType and
		/// SettingValue, while GlobalSetting, SsoSetting and the many RoleSetting and UserSetting
		/// entries are separate descriptors with their own Ids.
		/// </summary>
		public static Setting Setting { get; private set; }
		
		public static SettingAuthenticationLevel SettingAuthenticationLevel { get; private set; }
		
		public static SettingDataType SettingDataType { get; private set; }
		
		public static SettingType SettingType { get; private set; }
		
		public static SettingValue SettingValue { get; private set; }
		
		/// <summary>
		/// SsoCustomGroup, SsoCustomUser and SsoManualUser each have ManualGroup, PropertyValue and
		/// Role entries, while SsoManualGroup has only PropertyValue and Role.
		/// </summary>
		public static SsoCustomGroup SsoCustomGroup { get; private set; }
		
		public static SsoCustomGroupManualGroup SsoCustomGroupManualGroup { get; private set; }
		
		public static SsoCustomGroupPropertyValue SsoCustomGroupPropertyValue { get; private set; }
		
		public static SsoCustomGroupRole SsoCustomGroupRole { get; private set; }
		
		public static SsoCustomUser SsoCustomUser { get; private set; }
		
		public static SsoCustomUserManualGroup SsoCustomUserManualGroup { get; private set; }
		
		public static SsoCustomUserPropertyValue SsoCustomUserPropertyValue { get; private set; }
		
		public static SsoCustomUserRole SsoCustomUserRole { get; private set; }
		
		public static SsoGlobalPropertyValue SsoGlobalPropertyValue { get; private set; }
		
		public static SsoManualGroup SsoManualGroup { get; private set; }
		
		public static SsoManualGroupPropertyValue SsoManualGroupPropertyValue { get; private set; }
		
		public static SsoManualGroupRole SsoManualGroupRole { get; private set; }
		
		public static SsoManualUser SsoManualUser { get; private set; }
		
		public static SsoManualUserManualGroup SsoManualUserManualGroup { get; private set; }
		
		public static SsoManualUserPropertyValue SsoManualUserPropertyValue { get; private set; }
		
		public static SsoManualUserRole SsoManualUserRole { get; private set; }
		
		public static SsoPermission SsoPermission { get; private set; }
		
		public static SsoPropertyDataType SsoPropertyDataType { get; private set; }
		
		public static SsoPropertyDefinition SsoPropertyDefinition { get; private set; }
		
		public static SsoPropertyDefinitionSet SsoPropertyDefinitionSet { get; private set; }
		
		public static SsoPropertyValue SsoPropertyValue { get; private set; }
		
		public static SsoProvider SsoProvider { get; private set; }
		
		public static SsoProviderEntry SsoProviderEntry { get; private set; }
		
		public static SsoRole SsoRole { get; private set; }
		
		public static SsoRoleAuthenticationObj SsoRoleAuthenticationObj { get; private set; }
		
		public static SsoRolePermission SsoRolePermission { get; private set; }
		
		public static SsoSetting SsoSetting { get; private set; }
		
		/// <summary>
		/// Test is created, cached and given its dependency pass exactly like the other
		/// descriptors, so GetAll returns it and Get finds it alongside the rest.
		/// </summary>
		public static Test Test { get; private set; }
		
		/// <summary>
		/// VisualFramework has the full recurring role and user set, with its other entries grouped
		/// by Menu, StatusBarItem, ToolBar and TreeNode, several of which have an Action or Type
		/// companion.
		/// </summary>
		public static VisualFramework VisualFramework { get; private set; }
		
		public static VisualFrameworkAction VisualFrameworkAction { get; private set; }
		
		public static VisualFrameworkIconSubsystemLink VisualFrameworkIconSubsystemLink { get; private set; }
		
		public static VisualFrameworkMainMenu VisualFrameworkMainMenu { get; private set; }
		
		public static VisualFrameworkMenu VisualFrameworkMenu { get; private set; }
		
		public static VisualFrameworkMenuAction VisualFrameworkMenuAction { get; private set; }
		
		public static VisualFrameworkMenuItem VisualFrameworkMenuItem { get; private set; }
		
		public static VisualFrameworkMenuItemAction VisualFrameworkMenuItemAction { get; private set; }
		
		public static VisualFrameworkPreferredRole VisualFrameworkPreferredRole { get; private set; }
		
		public static VisualFrameworkRegisterredRolePermission VisualFrameworkRegisterredRolePermission { get; private set; }
		
		public static VisualFrameworkRole VisualFrameworkRole { get; private set; }
		
		public static VisualFrameworkRoleAuthorizationObject VisualFrameworkRoleAuthorizationObject { get; private set; }
		
		public static VisualFrameworkRolePermission VisualFrameworkRolePermission { get; private set; }
		
		public static VisualFrameworkRoleSetting VisualFrameworkRoleSetting { get; private set; }
		
		public static VisualFrameworkStatusBarItem VisualFrameworkStatusBarItem { get; private set; }
		
		public static VisualFrameworkStatusBarItemAction VisualFrameworkStatusBarItemAction { get; private set; }
		
		public static VisualFrameworkStatusBarItemType VisualFrameworkStatusBarItemType { get; private set; }
		
		public static VisualFrameworkSubSystem VisualFrameworkSubSystem { get; private set; }
		
		public static VisualFrameworkToolBar VisualFrameworkToolBar { get; private set; }
		
		public static VisualFrameworkToolBarItem VisualFrameworkToolBarItem { get; private set; }
		
		public static VisualFrameworkToolBarItemType VisualFrameworkToolBarItemType { get; private set; }
		
		public static VisualFrameworkTreeNode VisualFrameworkTreeNode { get; private set; }
		
		public static VisualFrameworkTreeNodeAction VisualFrameworkTreeNodeAction { get; private set; }
		
		public static VisualFrameworkUserPermission VisualFrameworkUserPermission { get; private set; }
		
		public static VisualFrameworkUserSetting VisualFrameworkUserSetting { get; private set; }
		
		/// <summary>
		/// XMLType is the last property, and its pair is the last in InitializeObjects. A new
		/// descriptor needs a property here and a pair there and nothing else in this class,
		/// because the dependency pass and the lookups pick up whatever is in Cache.
		/// </summary>
		public static XMLType XMLType { get; private set; }
		
		#endregion

		/// <summary>
		/// Runs once, before the first access to any static member of ObjectDescriptors, and the
		/// runtime makes other threads that touch the class meanwhile wait until it finishes. If it
		/// throws, for example on a duplicate Id or inside a descriptor's InitializeDependencies,
		/// every later access to the class throws TypeInitializationException wrapping that error
		/// for the rest of the application domain.
		/// </summary>
		static ObjectDescriptors()
		{
			// Initialize is private and called from nowhere else in this class, so its two passes
			// run exactly once.
			Initialize();
		}

		/// <summary>
		/// The two calls must stay in this order. Swapped, InitializeDependencies would enumerate
		/// an empty Cache and set up nothing, and InitializeObjects would then fill Cache with
		/// descriptors whose dependencies never get initialized.
		/// </summary>
		private static void Initialize()
		{
			InitializeObjects();
			InitializeDependencies();
		}

		#region Initialize Objects

		/// <summary>
		/// Each pair of lines builds one descriptor with its parameterless constructor, keeps it in
		/// the matching property and files it in Cache under the Id the new instance reports.
		/// Because the property is assigned first and Id is read through it, the Cache value and
		/// the property are one and the same object. Descriptor constructors run here, before
		/// InitializeDependencies, so each sees only the properties assigned above its own pair.
		/// </summary>
		private static void InitializeObjects()
		{
			// Cache is already an empty dictionary here, because static field initializers run
			// before the static constructor body. Trace: new Alea() yields instance A, Alea now
			// refers to A, and Cache.Add(A.Id, A) leaves Cache with one entry, so Get(Alea.Id)
			// returns A. Each later pair grows Cache by exactly one entry or, on an Id already
			// taken, throws and stops the rest of this method.
			Alea = new Alea();
			Cache.Add(Alea.Id, Alea);

			// The Id reported at this moment is the key. A Dictionary keeps an entry under the key
			// it was added with, so lookups depend on each descriptor's Id being set by its
			// constructor and staying equal afterwards.
			AleaPreferredRole = new AleaPreferredRole();
			Cache.Add(AleaPreferredRole.Id, AleaPreferredRole);

			AleaRegisterredRolePermission = new AleaRegisterredRolePermission();
			Cache.Add(AleaRegisterredRolePermission.Id, AleaRegisterredRolePermission);

			AleaRole = new AleaRole();
			Cache.Add(AleaRole.Id, AleaRole);

			AleaRoleAuthorizationObject = new AleaRoleAuthorizationObject();
			Cache.Add(AleaRoleAuthorizationObject.Id, AleaRoleAuthorizationObject);

			AleaRolePermission = new AleaRolePermission();
			Cache.Add(AleaRolePermission.Id, AleaRolePermission);

			AleaRoleSetting = new AleaRoleSetting();
			Cache.Add(AleaRoleSetting.Id, AleaRoleSetting);

			AleaUserPermission = new AleaUserPermission();
			Cache.Add(AleaUserPermission.Id, AleaUserPermission);

			AleaUserSetting = new AleaUserSetting();
			Cache.Add(AleaUserSetting.Id, AleaUserSetting);

			ApplicationAccountProperty = new ApplicationAccountProperty();
			Cache.Add(ApplicationAccountProperty.Id, ApplicationAccountProperty);

			ApplicationActivityLog = new ApplicationActivityLog();
			Cache.Add(ApplicationActivityLog.Id, ApplicationActivityLog);

			ApplicationAddin = new ApplicationAddin();
			Cache.Add(ApplicationAddin.Id, ApplicationAddin);

			ApplicationAttachment = new ApplicationAttachment();
			Cache.Add(ApplicationAttachment.Id, ApplicationAttachment);

			ApplicationBookingAccounting = new ApplicationBookingAccounting();
			Cache.Add(ApplicationBookingAccounting.Id, ApplicationBookingAccounting);

			ApplicationBookingData = new ApplicationBookingData();
			Cache.Add(ApplicationBookingData.Id, ApplicationBookingData);

			ApplicationBookingLock = new ApplicationBookingLock();
			Cache.Add(ApplicationBookingLock.Id, ApplicationBookingLock);

			ApplicationBookingModule = new ApplicationBookingModule();
			Cache.Add(ApplicationBookingModule.Id, ApplicationBookingModule);

			ApplicationBookingStore = new ApplicationBookingStore();
			Cache.Add(ApplicationBookingStore.Id, ApplicationBookingStore);

			ApplicationBookingStoreAlias = new ApplicationBookingStoreAlias();
			Cache.Add(ApplicationBookingStoreAlias.Id, ApplicationBookingStoreAlias);

			ApplicationBookingStorePreferredRole = new ApplicationBookingStorePreferredRole();
			Cache.Add(ApplicationBookingStorePreferredRole.Id, ApplicationBookingStorePreferredRole);

			ApplicationBookingStoreRegisterredRolePermission = new ApplicationBookingStoreRegisterredRolePermission();
			Cache.Add(ApplicationBookingStoreRegisterredRolePermission.Id, ApplicationBookingStoreRegisterredRolePermission);

			ApplicationBookingStoreRole = new ApplicationBookingStoreRole();
			Cache.Add(ApplicationBookingStoreRole.Id, ApplicationBookingStoreRole);

			ApplicationBookingStoreRoleAuthorizationObject = new ApplicationBookingStoreRoleAuthorizationObject();
			Cache.Add(ApplicationBookingStoreRoleAuthorizationObject.Id, ApplicationBookingStoreRoleAuthorizationObject);

			ApplicationBookingStoreRolePermission = new ApplicationBookingStoreRolePermission();
			Cache.Add(ApplicationBookingStoreRolePermission.Id, ApplicationBookingStoreRolePermission);

			ApplicationBookingStoreRoleSetting = new ApplicationBookingStoreRoleSetting();
			Cache.Add(ApplicationBookingStoreRoleSetting.Id, ApplicationBookingStoreRoleSetting);

			ApplicationBookingStoreUserPermission = new ApplicationBookingStoreUserPermission();
			Cache.Add(ApplicationBookingStoreUserPermission.Id, ApplicationBookingStoreUserPermission);

			ApplicationBookingStoreUserSetting = new ApplicationBookingStoreUserSetting();
			Cache.Add(ApplicationBookingStoreUserSetting.Id, ApplicationBookingStoreUserSetting);

			ApplicationBookingType = new ApplicationBookingType();
			Cache.Add(ApplicationBookingType.Id, ApplicationBookingType);

			ApplicationConfigurationValue = new ApplicationConfigurationValue();
			Cache.Add(ApplicationConfigurationValue.Id, ApplicationConfigurationValue);

			ApplicationParticipation = new ApplicationParticipation();
			Cache.Add(ApplicationParticipation.Id, ApplicationParticipation);

			ApplicationParticipationEquity = new ApplicationParticipationEquity();
			Cache.Add(ApplicationParticipationEquity.Id, ApplicationParticipationEquity);

			ApplicationParticipationChange = new ApplicationParticipationChange();
			Cache.Add(ApplicationParticipationChange.Id, ApplicationParticipationChange);

			ApplicationParticipationReserve = new ApplicationParticipationReserve();
			Cache.Add(ApplicationParticipationReserve.Id, ApplicationParticipationReserve);

			ApplicationProcess = new ApplicationProcess();
			Cache.Add(ApplicationProcess.Id, ApplicationProcess);

			ApplicationReport = new ApplicationReport();
			Cache.Add(ApplicationReport.Id, ApplicationReport);

			AuthorizationObject = new AuthorizationObject();
			Cache.Add(AuthorizationObject.Id, AuthorizationObject);

			AuthorizationObjectRepositoryRole = new AuthorizationObjectRepositoryRole();
			Cache.Add(AuthorizationObjectRepositoryRole.Id, AuthorizationObjectRepositoryRole);

			AuthorizationObjectType = new AuthorizationObjectType();
			Cache.Add(AuthorizationObjectType.Id, AuthorizationObjectType);

			AuthorizationSettingValue = new AuthorizationSettingValue();
			Cache.Add(AuthorizationSettingValue.Id, AuthorizationSettingValue);

			ContentProvider = new ContentProvider();
			Cache.Add(ContentProvider.Id, ContentProvider);

			// Pairs are independent of each other: deleting one leaves its property null and its
			// descriptor absent from Get, GetAll and the dependency pass, while every other pair
			// still behaves the same.
			Dashboard = new Dashboard();
			Cache.Add(Dashboard.Id, Dashboard);

			DashboardCatalog = new DashboardCatalog();
			Cache.Add(DashboardCatalog.Id, DashboardCatalog);

			DashboardCatalogPreferredRole = new DashboardCatalogPreferredRole();
			Cache.Add(DashboardCatalogPreferredRole.Id, DashboardCatalogPreferredRole);

			DashboardCatalogRegisterredRolePermission = new DashboardCatalogRegisterredRolePermission();
			Cache.Add(DashboardCatalogRegisterredRolePermission.Id, DashboardCatalogRegisterredRolePermission);

			DashboardCatalogRole = new DashboardCatalogRole();
			Cache.Add(DashboardCatalogRole.Id, DashboardCatalogRole);

			DashboardCatalogRoleAuthorizationObject = new DashboardCatalogRoleAuthorizationObject();
			Cache.Add(DashboardCatalogRoleAuthorizationObject.Id, DashboardCatalogRoleAuthorizationObject);

			DashboardCatalogRolePermission = new DashboardCatalogRolePermission();
			Cache.Add(DashboardCatalogRolePermission.Id, DashboardCatalogRolePermission);

			DashboardCatalogRoleSetting = new DashboardCatalogRoleSetting();
			Cache.Add(DashboardCatalogRoleSetting.Id, DashboardCatalogRoleSetting);

			DashboardCatalogUserPermission = new DashboardCatalogUserPermission();
			Cache.Add(DashboardCatalogUserPermission.Id, DashboardCatalogUserPermission);

			DashboardCatalogUserSetting = new DashboardCatalogUserSetting();
			Cache.Add(DashboardCatalogUserSetting.Id, DashboardCatalogUserSetting);

			DashboardCollapsingDirectionType = new DashboardCollapsingDirectionType();
			Cache.Add(DashboardCollapsingDirectionType.Id, DashboardCollapsingDirectionType);

			DashboardFolder = new DashboardFolder();
			Cache.Add(DashboardFolder.Id, DashboardFolder);

			DashboardFolderRolePermission = new DashboardFolderRolePermission();
			Cache.Add(DashboardFolderRolePermission.Id, DashboardFolderRolePermission);

			DashboardFolderUserPermission = new DashboardFolderUserPermission();
			Cache.Add(DashboardFolderUserPermission.Id, DashboardFolderUserPermission);

			DashboardLayout = new DashboardLayout();
			Cache.Add(DashboardLayout.Id, DashboardLayout);

			DashboardObjectRolePermission = new DashboardObjectRolePermission();
			Cache.Add(DashboardObjectRolePermission.Id, DashboardObjectRolePermission);

			DashboardObjectUserPermission = new DashboardObjectUserPermission();
			Cache.Add(DashboardObjectUserPermission.Id, DashboardObjectUserPermission);

			DashboardRolePermission = new DashboardRolePermission();
			Cache.Add(DashboardRolePermission.Id, DashboardRolePermission);

			DashboardTheme = new DashboardTheme();
			Cache.Add(DashboardTheme.Id, DashboardTheme);

			DashboardUserPermission = new DashboardUserPermission();
			Cache.Add(DashboardUserPermission.Id, DashboardUserPermission);

			DashboardWidget = new DashboardWidget();
			Cache.Add(DashboardWidget.Id, DashboardWidget);

			DashboardWidgetLayout = new DashboardWidgetLayout();
			Cache.Add(DashboardWidgetLayout.Id, DashboardWidgetLayout);

			DashboardWidgetNetwork = new DashboardWidgetNetwork();
			Cache.Add(DashboardWidgetNetwork.Id, DashboardWidgetNetwork);

			DashboardWidgetNetworkNode = new DashboardWidgetNetworkNode();
			Cache.Add(DashboardWidgetNetworkNode.Id, DashboardWidgetNetworkNode);

			DatabaseAuthenticationType = new DatabaseAuthenticationType();
			Cache.Add(DatabaseAuthenticationType.Id, DatabaseAuthenticationType);

			DatabaseProvider = new DatabaseProvider();
			Cache.Add(DatabaseProvider.Id, DatabaseProvider);

			DatabaseProviderAuthentication = new DatabaseProviderAuthentication();
			Cache.Add(DatabaseProviderAuthentication.Id, DatabaseProviderAuthentication);

			DatabaseProviderDataType = new DatabaseProviderDataType();
			Cache.Add(DatabaseProviderDataType.Id, DatabaseProviderDataType);

			DatabaseProviderType = new DatabaseProviderType();
			Cache.Add(DatabaseProviderType.Id, DatabaseProviderType);

			DataLinkConnection = new DataLinkConnection();
			Cache.Add(DataLinkConnection.Id, DataLinkConnection);

			DataLinkDefinition = new DataLinkDefinition();
			Cache.Add(DataLinkDefinition.Id, DataLinkDefinition);

			DataLinkModel = new DataLinkModel();
			Cache.Add(DataLinkModel.Id, DataLinkModel);

			DataLinkModelPreferredRole = new DataLinkModelPreferredRole();
			Cache.Add(DataLinkModelPreferredRole.Id, DataLinkModelPreferredRole);

			DataLinkModelRegisterredRolePermission = new DataLinkModelRegisterredRolePermission();
			Cache.Add(DataLinkModelRegisterredRolePermission.Id, DataLinkModelRegisterredRolePermission);

			DataLinkModelRole = new DataLinkModelRole();
			Cache.Add(DataLinkModelRole.Id, DataLinkModelRole);

			DataLinkModelRoleAuthorizationObject = new DataLinkModelRoleAuthorizationObject();
			Cache.Add(DataLinkModelRoleAuthorizationObject.Id, DataLinkModelRoleAuthorizationObject);

			DataLinkModelRolePermission = new DataLinkModelRolePermission();
			Cache.Add(DataLinkModelRolePermission.Id, DataLinkModelRolePermission);

			DataLinkModelRoleSetting = new DataLinkModelRoleSetting();
			Cache.Add(DataLinkModelRoleSetting.Id, DataLinkModelRoleSetting);

			DataLinkModelUserPermission = new DataLinkModelUserPermission();
			Cache.Add(DataLinkModelUserPermission.Id, DataLinkModelUserPermission);

			DataLinkModelUserSetting = new DataLinkModelUserSetting();
			Cache.Add(DataLinkModelUserSetting.Id, DataLinkModelUserSetting);

			GlobalDataSource = new GlobalDataSource();
			Cache.Add(GlobalDataSource.Id, GlobalDataSource);

			GlobalSetting = new GlobalSetting();
			Cache.Add(GlobalSetting.Id, GlobalSetting);

			MetaDataType = new MetaDataType();
			Cache.Add(MetaDataType.Id, MetaDataType);

			MetaTableType = new MetaTableType();
			Cache.Add(MetaTableType.Id, MetaTableType);

			ModelingModel = new ModelingModel();
			Cache.Add(ModelingModel.Id, ModelingModel);

			ModelingModelPreferredRole = new ModelingModelPreferredRole();
			Cache.Add(ModelingModelPreferredRole.Id, ModelingModelPreferredRole);

			ModelingModelRegisterredRolePermission = new ModelingModelRegisterredRolePermission();
			Cache.Add(ModelingModelRegisterredRolePermission.Id, ModelingModelRegisterredRolePermission);

			ModelingModelRole = new ModelingModelRole();
			Cache.Add(ModelingModelRole.Id, ModelingModelRole);

			ModelingModelRoleAuthorizationObject = new ModelingModelRoleAuthorizationObject();
			Cache.Add(ModelingModelRoleAuthorizationObject.Id, ModelingModelRoleAuthorizationObject);

			ModelingModelRolePermission = new ModelingModelRolePermission();
			Cache.Add(ModelingModelRolePermission.Id, ModelingModelRolePermission);

			ModelingModelRoleSetting = new ModelingModelRoleSetting();
			Cache.Add(ModelingModelRoleSetting.Id, ModelingModelRoleSetting);

			ModelingModelUserPermission = new ModelingModelUserPermission();
			Cache.Add(ModelingModelUserPermission.Id, ModelingModelUserPermission);

			ModelingModelUserSetting = new ModelingModelUserSetting();
			Cache.Add(ModelingModelUserSetting.Id, ModelingModelUserSetting);

			Permission = new Permission();
			Cache.Add(Permission.Id, Permission);

			PermissionType = new PermissionType();
			Cache.Add(PermissionType.Id, PermissionType);

			PreferredModelRoleAuthorizationObject = new PreferredModelRoleAuthorizationObject();
			Cache.Add(PreferredModelRoleAuthorizationObject.Id, PreferredModelRoleAuthorizationObject);

			// For example, if a constructor in this region read ObjectDescriptors.Reporting it
			// would get null, because Reporting is assigned further down; only after this method
			// returns do all properties hold instances.
			Project = new Project();
			Cache.Add(Project.Id, Project);

			ProjectAlias = new ProjectAlias();
			Cache.Add(ProjectAlias.Id, ProjectAlias);

			ProjectAttachment = new ProjectAttachment();
			Cache.Add(ProjectAttachment.Id, ProjectAttachment);

			ProjectAttachmentData = new ProjectAttachmentData();
			Cache.Add(ProjectAttachmentData.Id, ProjectAttachmentData);

			ProjectCacheType = new ProjectCacheType();
			Cache.Add(ProjectCacheType.Id, ProjectCacheType);

			ProjectCalculation = new ProjectCalculation();
			Cache.Add(ProjectCalculation.Id, ProjectCalculation);

			ProjectConsolidation = new ProjectConsolidation();
			Cache.Add(ProjectConsolidation.Id, ProjectConsolidation);

			ProjectContent = new ProjectContent();
			Cache.Add(ProjectContent.Id, ProjectContent);

			ProjectContentConnection = new ProjectContentConnection();
			Cache.Add(ProjectContentConnection.Id, ProjectContentConnection);

			ProjectContentConnectionSetting = new ProjectContentConnectionSetting();
			Cache.Add(ProjectContentConnectionSetting.Id, ProjectContentConnectionSetting);

			ProjectContentTask = new ProjectContentTask();
			Cache.Add(ProjectContentTask.Id, ProjectContentTask);

			ProjectContentUpdate = new ProjectContentUpdate();
			Cache.Add(ProjectContentUpdate.Id, ProjectContentUpdate);

			ProjectContentWidgetTemplate = new ProjectContentWidgetTemplate();
			Cache.Add(ProjectContentWidgetTemplate.Id, ProjectContentWidgetTemplate);

			ProjectCubeAttribute = new ProjectCubeAttribute();
			Cache.Add(ProjectCubeAttribute.Id, ProjectCubeAttribute);

			ProjectDataSource = new ProjectDataSource();
			Cache.Add(ProjectDataSource.Id, ProjectDataSource);

			ProjectDataSourceSetting = new ProjectDataSourceSetting();
			Cache.Add(ProjectDataSourceSetting.Id, ProjectDataSourceSetting);

			ProjectDimensionAttribute = new ProjectDimensionAttribute();
			Cache.Add(ProjectDimensionAttribute.Id, ProjectDimensionAttribute);

			ProjectLanguage = new ProjectLanguage();
			Cache.Add(ProjectLanguage.Id, ProjectLanguage);

			ProjectLanguageSetting = new ProjectLanguageSetting();
			Cache.Add(ProjectLanguageSetting.Id, ProjectLanguageSetting);

			ProjectList = new ProjectList();
			Cache.Add(ProjectList.Id, ProjectList);

			ProjectListType = new ProjectListType();
			Cache.Add(ProjectListType.Id, ProjectListType);

			ProjectMediaType = new ProjectMediaType();
			Cache.Add(ProjectMediaType.Id, ProjectMediaType);

			ProjectOrModelRole = new ProjectOrModelRole();
			Cache.Add(ProjectOrModelRole.Id, ProjectOrModelRole);

			ProjectOrModelRoleAuthorizationObject = new ProjectOrModelRoleAuthorizationObject();
			Cache.Add(ProjectOrModelRoleAuthorizationObject.Id, ProjectOrModelRoleAuthorizationObject);

			ProjectOrModelRolePermission = new ProjectOrModelRolePermission();
			Cache.Add(ProjectOrModelRolePermission.Id, ProjectOrModelRolePermission);

			ProjectOrModelRoleSetting = new ProjectOrModelRoleSetting();
			Cache.Add(ProjectOrModelRoleSetting.Id, ProjectOrModelRoleSetting);

			ProjectOrModelUserPermission = new ProjectOrModelUserPermission();
			Cache.Add(ProjectOrModelUserPermission.Id, ProjectOrModelUserPermission);

			ProjectOrModelUserSetting = new ProjectOrModelUserSetting();
			Cache.Add(ProjectOrModelUserSetting.Id, ProjectOrModelUserSetting);

			ProjectPreferredRole = new ProjectPreferredRole();
			Cache.Add(ProjectPreferredRole.Id, ProjectPreferredRole);

			ProjectRegisterredRolePermission = new ProjectRegisterredRolePermission();
			Cache.Add(ProjectRegisterredRolePermission.Id, ProjectRegisterredRolePermission);

			ProjectRole = new ProjectRole();
			Cache.Add(ProjectRole.Id, ProjectRole);

			ProjectRoleAuthorizationObject = new ProjectRoleAuthorizationObject();
			Cache.Add(ProjectRoleAuthorizationObject.Id, ProjectRoleAuthorizationObject);

			ProjectRolePermission = new ProjectRolePermission();
			Cache.Add(ProjectRolePermission.Id, ProjectRolePermission);

			ProjectRoleSetting = new ProjectRoleSetting();
			Cache.Add(ProjectRoleSetting.Id, ProjectRoleSetting);

			ProjectSharedMedia = new ProjectSharedMedia();
			Cache.Add(ProjectSharedMedia.Id, ProjectSharedMedia);

			ProjectSharedString = new ProjectSharedString();
			Cache.Add(ProjectSharedString.Id, ProjectSharedString);

			ProjectSharedStringType = new ProjectSharedStringType();
			Cache.Add(ProjectSharedStringType.Id, ProjectSharedStringType);

			ProjectSharedStringValue = new ProjectSharedStringValue();
			Cache.Add(ProjectSharedStringValue.Id, ProjectSharedStringValue);

			ProjectStatusType = new ProjectStatusType();
			Cache.Add(ProjectStatusType.Id, ProjectStatusType);

			ProjectStorageAlias = new ProjectStorageAlias();
			Cache.Add(ProjectStorageAlias.Id, ProjectStorageAlias);

			ProjectStorageAliasSetting = new ProjectStorageAliasSetting();
			Cache.Add(ProjectStorageAliasSetting.Id, ProjectStorageAliasSetting);

			ProjectStorageType = new ProjectStorageType();
			Cache.Add(ProjectStorageType.Id, ProjectStorageType);

			ProjectStringHierarchy = new ProjectStringHierarchy();
			Cache.Add(ProjectStringHierarchy.Id, ProjectStringHierarchy);

			ProjectStringHierarchyMember = new ProjectStringHierarchyMember();
			Cache.Add(ProjectStringHierarchyMember.Id, ProjectStringHierarchyMember);

			ProjectUserPermission = new ProjectUserPermission();
			Cache.Add(ProjectUserPermission.Id, ProjectUserPermission);

			ProjectUserSetting = new ProjectUserSetting();
			Cache.Add(ProjectUserSetting.Id, ProjectUserSetting);

			ProjectVariable = new ProjectVariable();
			Cache.Add(ProjectVariable.Id, ProjectVariable);

			ProjectVariableRoleValue = new ProjectVariableRoleValue();
			Cache.Add(ProjectVariableRoleValue.Id, ProjectVariableRoleValue);

			ProjectVariableValue = new ProjectVariableValue();
			Cache.Add(ProjectVariableValue.Id, ProjectVariableValue);

			ProjectVisualizationObject = new ProjectVisualizationObject();
			Cache.Add(ProjectVisualizationObject.Id, ProjectVisualizationObject);

			RegisterredApplication = new RegisterredApplication();
			Cache.Add(RegisterredApplication.Id, RegisterredApplication);

			RegisterredModelRolePermission = new RegisterredModelRolePermission();
			Cache.Add(RegisterredModelRolePermission.Id, RegisterredModelRolePermission);

			RegisterredRolePermission = new RegisterredRolePermission();
			Cache.Add(RegisterredRolePermission.Id, RegisterredRolePermission);

			Reporting = new Reporting();
			Cache.Add(Reporting.Id, Reporting);

			ReportingAlias = new ReportingAlias();
			Cache.Add(ReportingAlias.Id, ReportingAlias);

			ReportingBook = new ReportingBook();
			Cache.Add(ReportingBook.Id, ReportingBook);

			ReportingBookFolder = new ReportingBookFolder();
			Cache.Add(ReportingBookFolder.Id, ReportingBookFolder);

			ReportingBookFolderRolePermission = new ReportingBookFolderRolePermission();
			Cache.Add(ReportingBookFolderRolePermission.Id, ReportingBookFolderRolePermission);

			ReportingBookFolderRoleSetting = new ReportingBookFolderRoleSetting();
			Cache.Add(ReportingBookFolderRoleSetting.Id, ReportingBookFolderRoleSetting);

			ReportingBookFolderType = new ReportingBookFolderType();
			Cache.Add(ReportingBookFolderType.Id, ReportingBookFolderType);

			ReportingBookFolderUserPermission = new ReportingBookFolderUserPermission();
			Cache.Add(ReportingBookFolderUserPermission.Id, ReportingBookFolderUserPermission);

			ReportingBookFolderUserSetting = new ReportingBookFolderUserSetting();
			Cache.Add(ReportingBookFolderUserSetting.Id, ReportingBookFolderUserSetting);

			ReportingBookReport = new ReportingBookReport();
			Cache.Add(ReportingBookReport.Id, ReportingBookReport);

			ReportingBookReportAction = new ReportingBookReportAction();
			Cache.Add(ReportingBookReportAction.Id, ReportingBookReportAction);

			ReportingBookReportType = new ReportingBookReportType();
			Cache.Add(ReportingBookReportType.Id, ReportingBookReportType);

			ReportingBookRolePermission = new ReportingBookRolePermission();
			Cache.Add(ReportingBookRolePermission.Id, ReportingBookRolePermission);

			ReportingBookRoleSetting = new ReportingBookRoleSetting();
			Cache.Add(ReportingBookRoleSetting.Id, ReportingBookRoleSetting);

			ReportingBookType = new ReportingBookType();
			Cache.Add(ReportingBookType.Id, ReportingBookType);

			ReportingBookUserPermission = new ReportingBookUserPermission();
			Cache.Add(ReportingBookUserPermission.Id, ReportingBookUserPermission);

			ReportingBookUserSetting = new ReportingBookUserSetting();
			Cache.Add(ReportingBookUserSetting.Id, ReportingBookUserSetting);

			ReportingFolder = new ReportingFolder();
			Cache.Add(ReportingFolder.Id, ReportingFolder);

			ReportingFolderPrint = new ReportingFolderPrint();
			Cache.Add(ReportingFolderPrint.Id, ReportingFolderPrint);

			ReportingFolderRolePermission = new ReportingFolderRolePermission();
			Cache.Add(ReportingFolderRolePermission.Id, ReportingFolderRolePermission);

			ReportingFolderRoleSetting = new ReportingFolderRoleSetting();
			Cache.Add(ReportingFolderRoleSetting.Id, ReportingFolderRoleSetting);

			ReportingFolderType = new ReportingFolderType();
			Cache.Add(ReportingFolderType.Id, ReportingFolderType);

			ReportingFolderUserPermission = new ReportingFolderUserPermission();
			Cache.Add(ReportingFolderUserPermission.Id, ReportingFolderUserPermission);

			ReportingFolderUserSetting = new ReportingFolderUserSetting();
			Cache.Add(ReportingFolderUserSetting.Id, ReportingFolderUserSetting);

			ReportingJoinedUser = new ReportingJoinedUser();
			Cache.Add(ReportingJoinedUser.Id, ReportingJoinedUser);

			ReportingObjectRolePermission = new ReportingObjectRolePermission();
			Cache.Add(ReportingObjectRolePermission.Id, ReportingObjectRolePermission);

			ReportingObjectRoleSetting = new ReportingObjectRoleSetting();
			Cache.Add(ReportingObjectRoleSetting.Id, ReportingObjectRoleSetting);

			ReportingObjectUserPermission = new ReportingObjectUserPermission();
			Cache.Add(ReportingObjectUserPermission.Id, ReportingObjectUserPermission);

			ReportingObjectUserSetting = new ReportingObjectUserSetting();
			Cache.Add(ReportingObjectUserSetting.Id, ReportingObjectUserSetting);

			ReportingPOV = new ReportingPOV();
			Cache.Add(ReportingPOV.Id, ReportingPOV);

			ReportingPOVAreaBackground = new ReportingPOVAreaBackground();
			Cache.Add(ReportingPOVAreaBackground.Id, ReportingPOVAreaBackground);

			ReportingPOVLayout = new ReportingPOVLayout();
			Cache.Add(ReportingPOVLayout.Id, ReportingPOVLayout);

			ReportingPOVLayoutMedia = new ReportingPOVLayoutMedia();
			Cache.Add(ReportingPOVLayoutMedia.Id, ReportingPOVLayoutMedia);

			ReportingPOVSetting = new ReportingPOVSetting();
			Cache.Add(ReportingPOVSetting.Id, ReportingPOVSetting);

			ReportingPreferredRole = new ReportingPreferredRole();
			Cache.Add(ReportingPreferredRole.Id, ReportingPreferredRole);

			ReportingRegisterredRolePermission = new ReportingRegisterredRolePermission();
			Cache.Add(ReportingRegisterredRolePermission.Id, ReportingRegisterredRolePermission);

			ReportingReport = new ReportingReport();
			Cache.Add(ReportingReport.Id, ReportingReport);

			ReportingReportPrint = new ReportingReportPrint();
			Cache.Add(ReportingReportPrint.Id, ReportingReportPrint);

			ReportingReportRolePermission = new ReportingReportRolePermission();
			Cache.Add(ReportingReportRolePermission.Id, ReportingReportRolePermission);

			ReportingReportRoleSetting = new ReportingReportRoleSetting();
			Cache.Add(ReportingReportRoleSetting.Id, ReportingReportRoleSetting);

			ReportingReportScript = new ReportingReportScript();
			Cache.Add(ReportingReportScript.Id, ReportingReportScript);

			ReportingReportType = new ReportingReportType();
			Cache.Add(ReportingReportType.Id, ReportingReportType);

			ReportingReportUserPermission = new ReportingReportUserPermission();
			Cache.Add(ReportingReportUserPermission.Id, ReportingReportUserPermission);

			ReportingReportUserSetting = new ReportingReportUserSetting();
			Cache.Add(ReportingReportUserSetting.Id, ReportingReportUserSetting);

			ReportingReportVariable = new ReportingReportVariable();
			Cache.Add(ReportingReportVariable.Id, ReportingReportVariable);

			ReportingReportVariableVar = new ReportingReportVariableVar();
			Cache.Add(ReportingReportVariableVar.Id, ReportingReportVariableVar);

			ReportingRole = new ReportingRole();
			Cache.Add(ReportingRole.Id, ReportingRole);

			ReportingRoleAuthorizationObject = new ReportingRoleAuthorizationObject();
			Cache.Add(ReportingRoleAuthorizationObject.Id, ReportingRoleAuthorizationObject);

			ReportingRolePermission = new ReportingRolePermission();
			Cache.Add(ReportingRolePermission.Id, ReportingRolePermission);

			ReportingRoleSetting = new ReportingRoleSetting();
			Cache.Add(ReportingRoleSetting.Id, ReportingRoleSetting);

			ReportingScript = new ReportingScript();
			Cache.Add(ReportingScript.Id, ReportingScript);

			ReportingScriptEvent = new ReportingScriptEvent();
			Cache.Add(ReportingScriptEvent.Id, ReportingScriptEvent);

			ReportingScriptLanguage = new ReportingScriptLanguage();
			Cache.Add(ReportingScriptLanguage.Id, ReportingScriptLanguage);

			ReportingSchedule = new ReportingSchedule();
			Cache.Add(ReportingSchedule.Id, ReportingSchedule);

			ReportingScheduleActivity = new ReportingScheduleActivity();
			Cache.Add(ReportingScheduleActivity.Id, ReportingScheduleActivity);

			ReportingScheduleDeliveryType = new ReportingScheduleDeliveryType();
			Cache.Add(ReportingScheduleDeliveryType.Id, ReportingScheduleDeliveryType);

			ReportingScheduleFormatType = new ReportingScheduleFormatType();
			Cache.Add(ReportingScheduleFormatType.Id, ReportingScheduleFormatType);

			ReportingScheduleResultType = new ReportingScheduleResultType();
			Cache.Add(ReportingScheduleResultType.Id, ReportingScheduleResultType);

			ReportingSlice = new ReportingSlice();
			Cache.Add(ReportingSlice.Id, ReportingSlice);

			ReportingType = new ReportingType();
			Cache.Add(ReportingType.Id, ReportingType);

			ReportingUserPermission = new ReportingUserPermission();
			Cache.Add(ReportingUserPermission.Id, ReportingUserPermission);

			ReportingUserSetting = new ReportingUserSetting();
			Cache.Add(ReportingUserSetting.Id, ReportingUserSetting);

			RepositoryRole = new RepositoryRole();
			Cache.Add(RepositoryRole.Id, RepositoryRole);

			RepositoryRolePermission = new RepositoryRolePermission();
			Cache.Add(RepositoryRolePermission.Id, RepositoryRolePermission);

			Setting = new Setting();
			Cache.Add(Setting.Id, Setting);

			SettingAuthenticationLevel = new SettingAuthenticationLevel();
			Cache.Add(SettingAuthenticationLevel.Id, SettingAuthenticationLevel);

			SettingDataType = new SettingDataType();
			Cache.Add(SettingDataType.Id, SettingDataType);

			SettingType = new SettingType();
			Cache.Add(SettingType.Id, SettingType);

			SettingValue = new SettingValue();
			Cache.Add(SettingValue.Id, SettingValue);

			SsoCustomGroup = new SsoCustomGroup();
			Cache.Add(SsoCustomGroup.Id, SsoCustomGroup);

			SsoCustomGroupManualGroup = new SsoCustomGroupManualGroup();
			Cache.Add(SsoCustomGroupManualGroup.Id, SsoCustomGroupManualGroup);

			SsoCustomGroupPropertyValue = new SsoCustomGroupPropertyValue();
			Cache.Add(SsoCustomGroupPropertyValue.Id, SsoCustomGroupPropertyValue);

			SsoCustomGroupRole = new SsoCustomGroupRole();
			Cache.Add(SsoCustomGroupRole.Id, SsoCustomGroupRole);

			SsoCustomUser = new SsoCustomUser();
			Cache.Add(SsoCustomUser.Id, SsoCustomUser);

			SsoCustomUserManualGroup = new SsoCustomUserManualGroup();
			Cache.Add(SsoCustomUserManualGroup.Id, SsoCustomUserManualGroup);

			SsoCustomUserPropertyValue = new SsoCustomUserPropertyValue();
			Cache.Add(SsoCustomUserPropertyValue.Id, SsoCustomUserPropertyValue);

			SsoCustomUserRole = new SsoCustomUserRole();
			Cache.Add(SsoCustomUserRole.Id, SsoCustomUserRole);

			SsoGlobalPropertyValue = new SsoGlobalPropertyValue();
			Cache.Add(SsoGlobalPropertyValue.Id, SsoGlobalPropertyValue);

			SsoManualGroup = new SsoManualGroup();
			Cache.Add(SsoManualGroup.Id, SsoManualGroup);

			SsoManualGroupPropertyValue = new SsoManualGroupPropertyValue();
			Cache.Add(SsoManualGroupPropertyValue.Id, SsoManualGroupPropertyValue);

			SsoManualGroupRole = new SsoManualGroupRole();
			Cache.Add(SsoManualGroupRole.Id, SsoManualGroupRole);

			SsoManualUser = new SsoManualUser();
			Cache.Add(SsoManualUser.Id, SsoManualUser);

			SsoManualUserManualGroup = new SsoManualUserManualGroup();
			Cache.Add(SsoManualUserManualGroup.Id, SsoManualUserManualGroup);

			SsoManualUserPropertyValue = new SsoManualUserPropertyValue();
			Cache.Add(SsoManualUserPropertyValue.Id, SsoManualUserPropertyValue);

			SsoManualUserRole = new SsoManualUserRole();
			Cache.Add(SsoManualUserRole.Id, SsoManualUserRole);

			SsoPermission = new SsoPermission();
			Cache.Add(SsoPermission.Id, SsoPermission);

			SsoPropertyDataType = new SsoPropertyDataType();
			Cache.Add(SsoPropertyDataType.Id, SsoPropertyDataType);

			SsoPropertyDefinition = new SsoPropertyDefinition();
			Cache.Add(SsoPropertyDefinition.Id, SsoPropertyDefinition);

			SsoPropertyDefinitionSet = new SsoPropertyDefinitionSet();
			Cache.Add(SsoPropertyDefinitionSet.Id, SsoPropertyDefinitionSet);

			SsoPropertyValue = new SsoPropertyValue();
			Cache.Add(SsoPropertyValue.Id, SsoPropertyValue);

			SsoProvider = new SsoProvider();
			Cache.Add(SsoProvider.Id, SsoProvider);

			SsoProviderEntry = new SsoProviderEntry();
			Cache.Add(SsoProviderEntry.Id, SsoProviderEntry);

			SsoRole = new SsoRole();
			Cache.Add(SsoRole.Id, SsoRole);

			SsoRoleAuthenticationObj = new SsoRoleAuthenticationObj();
			Cache.Add(SsoRoleAuthenticationObj.Id, SsoRoleAuthenticationObj);

			SsoRolePermission = new SsoRolePermission();
			Cache.Add(SsoRolePermission.Id, SsoRolePermission);

			SsoSetting = new SsoSetting();
			Cache.Add(SsoSetting.Id, SsoSetting);

			Test = new Test();
			Cache.Add(Test.Id, Test);

			VisualFramework = new VisualFramework();
			Cache.Add(VisualFramework.Id, VisualFramework);

			VisualFrameworkAction = new VisualFrameworkAction();
			Cache.Add(VisualFrameworkAction.Id, VisualFrameworkAction);

			VisualFrameworkIconSubsystemLink = new VisualFrameworkIconSubsystemLink();
			Cache.Add(VisualFrameworkIconSubsystemLink.Id, VisualFrameworkIconSubsystemLink);

			VisualFrameworkMainMenu = new VisualFrameworkMainMenu();
			Cache.Add(VisualFrameworkMainMenu.Id, VisualFrameworkMainMenu);

			VisualFrameworkMenu = new VisualFrameworkMenu();
			Cache.Add(VisualFrameworkMenu.Id, VisualFrameworkMenu);

			VisualFrameworkMenuAction = new VisualFrameworkMenuAction();
			Cache.Add(VisualFrameworkMenuAction.Id, VisualFrameworkMenuAction);

			VisualFrameworkMenuItem = new VisualFrameworkMenuItem();
			Cache.Add(VisualFrameworkMenuItem.Id, VisualFrameworkMenuItem);

			VisualFrameworkMenuItemAction = new VisualFrameworkMenuItemAction();
			Cache.Add(VisualFrameworkMenuItemAction.Id, VisualFrameworkMenuItemAction);

			VisualFrameworkPreferredRole = new VisualFrameworkPreferredRole();
			Cache.Add(VisualFrameworkPreferredRole.Id, VisualFrameworkPreferredRole);

			VisualFrameworkRegisterredRolePermission = new VisualFrameworkRegisterredRolePermission();
			Cache.Add(VisualFrameworkRegisterredRolePermission.Id, VisualFrameworkRegisterredRolePermission);

			VisualFrameworkRole = new VisualFrameworkRole();
			Cache.Add(VisualFrameworkRole.Id, VisualFrameworkRole);

			VisualFrameworkRoleAuthorizationObject = new VisualFrameworkRoleAuthorizationObject();
			Cache.Add(VisualFrameworkRoleAuthorizationObject.Id, VisualFrameworkRoleAuthorizationObject);

			VisualFrameworkRolePermission = new VisualFrameworkRolePermission();
			Cache.Add(VisualFrameworkRolePermission.Id, VisualFrameworkRolePermission);

			VisualFrameworkRoleSetting = new VisualFrameworkRoleSetting();
			Cache.Add(VisualFrameworkRoleSetting.Id, VisualFrameworkRoleSetting);

			VisualFrameworkStatusBarItem = new VisualFrameworkStatusBarItem();
			Cache.Add(VisualFrameworkStatusBarItem.Id, VisualFrameworkStatusBarItem);

			VisualFrameworkStatusBarItemAction = new VisualFrameworkStatusBarItemAction();
			Cache.Add(VisualFrameworkStatusBarItemAction.Id, VisualFrameworkStatusBarItemAction);

			VisualFrameworkStatusBarItemType = new VisualFrameworkStatusBarItemType();
			Cache.Add(VisualFrameworkStatusBarItemType.Id, VisualFrameworkStatusBarItemType);

			VisualFrameworkSubSystem = new VisualFrameworkSubSystem();
			Cache.Add(VisualFrameworkSubSystem.Id, VisualFrameworkSubSystem);

			VisualFrameworkToolBar = new VisualFrameworkToolBar();
			Cache.Add(VisualFrameworkToolBar.Id, VisualFrameworkToolBar);

			VisualFrameworkToolBarItem = new VisualFrameworkToolBarItem();
			Cache.Add(VisualFrameworkToolBarItem.Id, VisualFrameworkToolBarItem);

			VisualFrameworkToolBarItemType = new VisualFrameworkToolBarItemType();
			Cache.Add(VisualFrameworkToolBarItemType.Id, VisualFrameworkToolBarItemType);

			VisualFrameworkTreeNode = new VisualFrameworkTreeNode();
			Cache.Add(VisualFrameworkTreeNode.Id, VisualFrameworkTreeNode);

			VisualFrameworkTreeNodeAction = new VisualFrameworkTreeNodeAction();
			Cache.Add(VisualFrameworkTreeNodeAction.Id, VisualFrameworkTreeNodeAction);

			VisualFrameworkUserPermission = new VisualFrameworkUserPermission();
			Cache.Add(VisualFrameworkUserPermission.Id, VisualFrameworkUserPermission);

			VisualFrameworkUserSetting = new VisualFrameworkUserSetting();
			Cache.Add(VisualFrameworkUserSetting.Id, VisualFrameworkUserSetting);

			// Reaching the end of this method without an exception means all Ids were distinct and
			// every property holds its instance, so the dependency pass can begin.
			XMLType = new XMLType();
			Cache.Add(XMLType.Id, XMLType);

		}

		#endregion

		/// <summary>
		/// Second pass of the static constructor: each cached descriptor gets one call, with every
		/// other descriptor already constructed and reachable through the properties or Get. The
		/// dependency logic itself belongs to ObjectDescriptor and its subclasses; this method only
		/// supplies the moment and the full set.
		/// </summary>
		private static void InitializeDependencies()
		{
			// Dictionary promises no enumeration order, so one descriptor's InitializeDependencies
			// cannot count on another's having run before it. Cache is private and nothing outside
			// InitializeObjects adds to it, so the collection does not change during this loop and
			// the enumerator stays valid.
			foreach (var objectDescriptor in GetAll())
            {
				// An exception from any one call ends the loop, leaving the descriptors not yet
				// visited without their dependencies.
				objectDescriptor.InitializeDependencies();
            }
		}

		#region Helper Members

		/// <summary>
		/// Uses the dictionary indexer, which throws KeyNotFoundException for an Id not in Cache
		/// instead of returning null. Code in this assembly can check first with Contains. The
		/// result is the same instance as the matching named property, but typed as the
		/// ObjectDescriptor base, so a cast is needed to reach members of the specific class.
		/// </summary>
		public static ObjectDescriptor Get(ObjectDescriptorId id)
		{
			return Cache[id];
		}

		/// <summary>
		/// Returns Cache.Values itself, the dictionary's live value collection rather than a
		/// snapshot, exposed only as IEnumerable. Callers see the fixed set built by the static
		/// constructor, in an order Dictionary does not guarantee.
		/// </summary>
		public static IEnumerable<ObjectDescriptor> GetAll()
		{
			return Cache.Values;
		}

		/// <summary>
		/// Reports whether an Id has a cached descriptor without throwing, letting code in this
		/// assembly guard a call to Get. Being internal, it is not visible to other assemblies
		/// unless they are granted access through InternalsVisibleTo.
		/// </summary>
		internal static bool Contains(ObjectDescriptorId id)
		{
			return Cache.ContainsKey(id);
		}

		#endregion

	}
}
