/*
 * Hands out new, empty bulk containers for the repository's metadata object types. Each typed
 * Create method builds one bulk of its return type from the parent index constant and a null
 * second argument, and none of them reads the stored repository. Only the general bulk methods use
 * the repository given to the constructor. CreateBulk returns an empty GeneralBulk.
 * FromBulkCollection copies a collection's three check-in options onto a new GeneralBulk and then
 * appends the collection to it. No method caches or records what it returns, so every call yields
 * a separate object.
 */
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Contracts;

namespace ZalneZa.Repository.Metadata.Objects {
	/// <summary>
	/// Sealed, and its only state is the repository captured at construction. Because the
	/// constructor is internal, only code in this assembly can build one, and other code receives
	/// an instance. No method reassigns the field, so methods can be called in any order and any
	/// number of times without changing the manager.
	/// </summary>
	public sealed class BulkFactoryManager {

		# region Private Constants

		/// <summary>
		/// Passed as the first constructor argument to each typed bulk below, so changing it here
		/// changes all of them at once. Its value is -1, which no zero-based index can take. The
		/// general bulk methods never use it.
		/// </summary>
		const int NoParentIndex = -1;

		# endregion

		# region Private Variables

		/// <summary>
		/// Assigned only in the constructor and read only by CreateBulk and FromBulkCollection,
		/// which both hand it to the GeneralBulk constructor. The typed Create methods never read
		/// it, so this class does not tie the objects they return to this repository.
		/// </summary>
		Repository _repository;

		# endregion


		# region Constructor(s)

		/// <summary>
		/// Stores the repository as given, with no null check. Every GeneralBulk this manager
		/// builds therefore receives this same instance. Since nothing reassigns the field
		/// afterwards, a manager stays bound for its whole life to the repository it was made with.
		/// </summary>
		internal BulkFactoryManager(Repository repository) {
			this._repository = repository;
		}

		# endregion


		
		/// <summary>
		/// Builds a fresh GeneralBulk on this factory's repository, with the same three check-in
		/// options as the collection, and then appends the collection's content. The collection
		/// passed in is only read here. It is not stored in a field, and it is not changed by this
		/// method beyond whatever AppendBulk does with it. If bulkCollection is null, the
		/// GeneralBulk is constructed first. Reading AutomaticCheckin in the initializer then
		/// throws NullReferenceException, and no bulk is returned.
		/// </summary>
		/// <summary>
		/// The form the typed collections call; the member type does not change the general bulk.
		/// </summary>
		internal Bulk.GeneralBulk FromBulkCollection<T>(Bulk.BulkCollection bulkCollection) {
			// T appears in no parameter, so this call, which gives no type arguments, cannot bind
			// back to the generic overload. It resolves to the non-generic overload below and does
			// not recurse. As a result the bulk returned is the same for every T, and T only
			// serves to let typed callers use one call shape.
			return FromBulkCollection(bulkCollection);
		}

		/// <summary>
		/// Callers without a type argument use this overload directly, and the generic overload
		/// above forwards into it. Both paths therefore produce identical GeneralBulk objects, and
		/// any change to the copying or appending belongs here alone.
		/// </summary>
		internal Bulk.GeneralBulk FromBulkCollection(Bulk.BulkCollection bulkCollection) {
			// The object initializer copies the three options before AppendBulk runs, so the
			// append already sees a bulk whose check-in settings match the source. For example, a
			// collection with AutomaticCheckin true, CheckinComment "import" and CheckinRecursive
			// false yields a bulk holding those same three values before any content is added to
			// it.
			Bulk.GeneralBulk bulk = new Bulk.GeneralBulk(this._repository) {
				AutomaticCheckin = bulkCollection.AutomaticCheckin,
				CheckinComment = bulkCollection.CheckinComment,
				CheckinRecursive = bulkCollection.CheckinRecursive
			};
			// Content is added only after the options are set. If these two steps were swapped,
			// the append would run while the bulk still carried GeneralBulk's default options. If
			// AppendBulk throws, the partly built bulk is dropped and the caller receives no bulk.
			bulk.AppendBulk(bulkCollection);
			// A new bulk is created on each call. Calling twice with the same collection gives two
			// separate GeneralBulk objects, and the manager keeps a reference to neither of them.
			return bulk;
		}

		


		/// <summary>
		/// Unlike FromBulkCollection, this sets no check-in options and appends nothing. The bulk
		/// starts with whatever GeneralBulk's constructor gives it. Callers who need
		/// AutomaticCheckin, CheckinComment or CheckinRecursive assign them afterwards, since the
		/// initializer above shows all three are settable.
		/// </summary>
		public Bulk.GeneralBulk CreateBulk() {
			return new Bulk.GeneralBulk(this._repository);
		}

		/// <summary>
		/// The typed factories start here, and all of them are written the same way. Each returns a
		/// new instance of its declared return type, built from NoParentIndex and null, with
		/// nothing taken from the repository. Because the return type is the concrete bulk class,
		/// callers reach that class's own members without a cast.
		/// </summary>
		public AleaBulk CreateAleaBulk() {
			return new AleaBulk(NoParentIndex, null);
		}

		public AleaPreferredRoleBulk CreateAleaPreferredRoleBulk() {
			return new AleaPreferredRoleBulk(NoParentIndex, null);
		}

		public AleaRegisterredRolePermissionBulk CreateAleaRegisterredRolePermissionBulk() {
			return new AleaRegisterredRolePermissionBulk(NoParentIndex, null);
		}

		public AleaRoleBulk CreateAleaRoleBulk() {
			return new AleaRoleBulk(NoParentIndex, null);
		}

		public AleaRoleAuthorizationObjectBulk CreateAleaRoleAuthorizationObjectBulk() {
			return new AleaRoleAuthorizationObjectBulk(NoParentIndex, null);
		}

		public AleaRolePermissionBulk CreateAleaRolePermissionBulk() {
			return new AleaRolePermissionBulk(NoParentIndex, null);
		}

		public AleaRoleSettingBulk CreateAleaRoleSettingBulk() {
			return new AleaRoleSettingBulk(NoParentIndex, null);
		}

		public AleaUserPermissionBulk CreateAleaUserPermissionBulk() {
			return new AleaUserPermissionBulk(NoParentIndex, null);
		}

		public AleaUserSettingBulk CreateAleaUserSettingBulk() {
			return new AleaUserSettingBulk(NoParentIndex, null);
		}

		/// <summary>
		/// The Application types begin here. None of these methods checks state or catches
		/// exceptions, so anything a bulk constructor throws passes straight to the caller, and the
		/// manager is left unchanged either way.
		/// </summary>
		public ApplicationActivityLogBulk CreateApplicationActivityLogBulk() {
			return new ApplicationActivityLogBulk(NoParentIndex, null);
		}

		public ApplicationAddinBulk CreateApplicationAddinBulk() {
			return new ApplicationAddinBulk(NoParentIndex, null);
		}

		public ApplicationAttachmentBulk CreateApplicationAttachmentBulk() {
			return new ApplicationAttachmentBulk(NoParentIndex, null);
		}

		/// <summary>
		/// The ApplicationBooking methods use the same pair of arguments as all the others. A bulk
		/// made here has no link, through this manager, to any other bulk it has made, because
		/// nothing is recorded between calls.
		/// </summary>
		public ApplicationBookingAccountingBulk CreateApplicationBookingAccountingBulk() {
			return new ApplicationBookingAccountingBulk(NoParentIndex, null);
		}

		public ApplicationBookingDataBulk CreateApplicationBookingDataBulk() {
			return new ApplicationBookingDataBulk(NoParentIndex, null);
		}

		public ApplicationBookingLockBulk CreateApplicationBookingLockBulk() {
			return new ApplicationBookingLockBulk(NoParentIndex, null);
		}

		public ApplicationBookingModuleBulk CreateApplicationBookingModuleBulk() {
			return new ApplicationBookingModuleBulk(NoParentIndex, null);
		}

		public ApplicationBookingStoreBulk CreateApplicationBookingStoreBulk() {
			return new ApplicationBookingStoreBulk(NoParentIndex, null);
		}

		public ApplicationBookingStoreAliasBulk CreateApplicationBookingStoreAliasBulk() {
			return new ApplicationBookingStoreAliasBulk(NoParentIndex, null);
		}

		/// <summary>
		/// Preferred-role, registerred-role-permission, role, role-authorization-object,
		/// role-permission, role-setting, user-permission and user-setting bulks repeat for several
		/// owner types in this class, Alea above being the first. Within each set, the methods
		/// differ only in the class they construct.
		/// </summary>
		public ApplicationBookingStorePreferredRoleBulk CreateApplicationBookingStorePreferredRoleBulk() {
			return new ApplicationBookingStorePreferredRoleBulk(NoParentIndex, null);
		}

		public ApplicationBookingStoreRegisterredRolePermissionBulk CreateApplicationBookingStoreRegisterredRolePermissionBulk() {
			return new ApplicationBookingStoreRegisterredRolePermissionBulk(NoParentIndex, null);
		}

		public ApplicationBookingStoreRoleBulk CreateApplicationBookingStoreRoleBulk() {
			return new ApplicationBookingStoreRoleBulk(NoParentIndex, null);
		}

		public ApplicationBookingStoreRoleAuthorizationObjectBulk CreateApplicationBookingStoreRoleAuthorizationObjectBulk() {
			return new ApplicationBookingStoreRoleAuthorizationObjectBulk(NoParentIndex, null);
		}

		public ApplicationBookingStoreRolePermissionBulk CreateApplicationBookingStoreRolePermissionBulk() {
			return new ApplicationBookingStoreRolePermissionBulk(NoParentIndex, null);
		}

		public ApplicationBookingStoreRoleSettingBulk CreateApplicationBookingStoreRoleSettingBulk() {
			return new ApplicationBookingStoreRoleSettingBulk(NoParentIndex, null);
		}

		public ApplicationBookingStoreUserPermissionBulk CreateApplicationBookingStoreUserPermissionBulk() {
			return new ApplicationBookingStoreUserPermissionBulk(NoParentIndex, null);
		}

		public ApplicationBookingStoreUserSettingBulk CreateApplicationBookingStoreUserSettingBulk() {
			return new ApplicationBookingStoreUserSettingBulk(NoParentIndex, null);
		}

		/// <summary>
		/// As in every typed method, the second argument is the literal null and not a value from
		/// this manager's field. Nothing a caller does to the manager can change what is passed.
		/// </summary>
		public ApplicationConfigurationValueBulk CreateApplicationConfigurationValueBulk() {
			return new ApplicationConfigurationValueBulk(NoParentIndex, null);
		}

		/// <summary>
		/// Equity is declared before Change in this run, so the methods are not strictly in
		/// alphabetical order. Declaration order has no effect on how calls behave, so a new method
		/// can be placed anywhere.
		/// </summary>
		public ApplicationParticipationBulk CreateApplicationParticipationBulk() {
			return new ApplicationParticipationBulk(NoParentIndex, null);
		}

		public ApplicationParticipationEquityBulk CreateApplicationParticipationEquityBulk() {
			return new ApplicationParticipationEquityBulk(NoParentIndex, null);
		}

		public ApplicationParticipationChangeBulk CreateApplicationParticipationChangeBulk() {
			return new ApplicationParticipationChangeBulk(NoParentIndex, null);
		}

		public ApplicationParticipationReserveBulk CreateApplicationParticipationReserveBulk() {
			return new ApplicationParticipationReserveBulk(NoParentIndex, null);
		}

		public ApplicationProcessBulk CreateApplicationProcessBulk() {
			return new ApplicationProcessBulk(NoParentIndex, null);
		}

		public ApplicationReportBulk CreateApplicationReportBulk() {
			return new ApplicationReportBulk(NoParentIndex, null);
		}

		/// <summary>
		/// The Authorization types begin here. The manager adds no permission checks of its own to
		/// any of these calls; it only constructs the object and returns it.
		/// </summary>
		public AuthorizationObjectBulk CreateAuthorizationObjectBulk() {
			return new AuthorizationObjectBulk(NoParentIndex, null);
		}

		public AuthorizationObjectRepositoryRoleBulk CreateAuthorizationObjectRepositoryRoleBulk() {
			return new AuthorizationObjectRepositoryRoleBulk(NoParentIndex, null);
		}

		public AuthorizationObjectTypeBulk CreateAuthorizationObjectTypeBulk() {
			return new AuthorizationObjectTypeBulk(NoParentIndex, null);
		}

		public AuthorizationSettingValueBulk CreateAuthorizationSettingValueBulk() {
			return new AuthorizationSettingValueBulk(NoParentIndex, null);
		}

		/// <summary>
		/// These methods take no parameters, so a caller cannot choose the parent index or the
		/// second argument through the manager. Building a bulk with other values means calling
		/// that bulk's constructor directly, where that constructor is accessible.
		/// </summary>
		public ContentProviderBulk CreateContentProviderBulk() {
			return new ContentProviderBulk(NoParentIndex, null);
		}

		/// <summary>
		/// The Dashboard types begin here. Because the manager keeps no list of the bulks it
		/// creates, discarding a returned bulk leaves no trace in the manager.
		/// </summary>
		public DashboardBulk CreateDashboardBulk() {
			return new DashboardBulk(NoParentIndex, null);
		}

		public DashboardCatalogBulk CreateDashboardCatalogBulk() {
			return new DashboardCatalogBulk(NoParentIndex, null);
		}

		/// <summary>
		/// DashboardCatalog carries the full role-related set seen for Alea, each member built with
		/// the same constant and null pair.
		/// </summary>
		public DashboardCatalogPreferredRoleBulk CreateDashboardCatalogPreferredRoleBulk() {
			return new DashboardCatalogPreferredRoleBulk(NoParentIndex, null);
		}

		public DashboardCatalogRegisterredRolePermissionBulk CreateDashboardCatalogRegisterredRolePermissionBulk() {
			return new DashboardCatalogRegisterredRolePermissionBulk(NoParentIndex, null);
		}

		public DashboardCatalogRoleBulk CreateDashboardCatalogRoleBulk() {
			return new DashboardCatalogRoleBulk(NoParentIndex, null);
		}

		public DashboardCatalogRoleAuthorizationObjectBulk CreateDashboardCatalogRoleAuthorizationObjectBulk() {
			return new DashboardCatalogRoleAuthorizationObjectBulk(NoParentIndex, null);
		}

		public DashboardCatalogRolePermissionBulk CreateDashboardCatalogRolePermissionBulk() {
			return new DashboardCatalogRolePermissionBulk(NoParentIndex, null);
		}

		public DashboardCatalogRoleSettingBulk CreateDashboardCatalogRoleSettingBulk() {
			return new DashboardCatalogRoleSettingBulk(NoParentIndex, null);
		}

		public DashboardCatalogUserPermissionBulk CreateDashboardCatalogUserPermissionBulk() {
			return new DashboardCatalogUserPermissionBulk(NoParentIndex, null);
		}

		public DashboardCatalogUserSettingBulk CreateDashboardCatalogUserSettingBulk() {
			return new DashboardCatalogUserSettingBulk(NoParentIndex, null);
		}

		/// <summary>
		/// DashboardFolder has only role-permission and user-permission bulks in this class, not
		/// the wider role set that catalog-style owners have.
		/// </summary>
		public DashboardFolderBulk CreateDashboardFolderBulk() {
			return new DashboardFolderBulk(NoParentIndex, null);
		}

		public DashboardFolderRolePermissionBulk CreateDashboardFolderRolePermissionBulk() {
			return new DashboardFolderRolePermissionBulk(NoParentIndex, null);
		}

		public DashboardFolderUserPermissionBulk CreateDashboardFolderUserPermissionBulk() {
			return new DashboardFolderUserPermissionBulk(NoParentIndex, null);
		}

		public DashboardLayoutBulk CreateDashboardLayoutBulk() {
			return new DashboardLayoutBulk(NoParentIndex, null);
		}

		public DashboardRolePermissionBulk CreateDashboardRolePermissionBulk() {
			return new DashboardRolePermissionBulk(NoParentIndex, null);
		}

		public DashboardThemeBulk CreateDashboardThemeBulk() {
			return new DashboardThemeBulk(NoParentIndex, null);
		}

		public DashboardUserPermissionBulk CreateDashboardUserPermissionBulk() {
			return new DashboardUserPermissionBulk(NoParentIndex, null);
		}

		public DashboardWidgetBulk CreateDashboardWidgetBulk() {
			return new DashboardWidgetBulk(NoParentIndex, null);
		}

		public DashboardWidgetLayoutBulk CreateDashboardWidgetLayoutBulk() {
			return new DashboardWidgetLayoutBulk(NoParentIndex, null);
		}

		public DashboardWidgetNetworkBulk CreateDashboardWidgetNetworkBulk() {
			return new DashboardWidgetNetworkBulk(NoParentIndex, null);
		}

		public DashboardWidgetNetworkNodeBulk CreateDashboardWidgetNetworkNodeBulk() {
			return new DashboardWidgetNetworkNodeBulk(NoParentIndex, null);
		}

		/// <summary>
		/// Unlike CreateBulk, these methods do not pass _repository. The objects they build are the
		/// same whichever repository the manager was constructed with.
		/// </summary>
		public DatabaseProviderBulk CreateDatabaseProviderBulk() {
			return new DatabaseProviderBulk(NoParentIndex, null);
		}

		public DatabaseProviderAuthenticationBulk CreateDatabaseProviderAuthenticationBulk() {
			return new DatabaseProviderAuthenticationBulk(NoParentIndex, null);
		}

		public DatabaseProviderDataTypeBulk CreateDatabaseProviderDataTypeBulk() {
			return new DatabaseProviderDataTypeBulk(NoParentIndex, null);
		}

		public DatabaseProviderTypeBulk CreateDatabaseProviderTypeBulk() {
			return new DatabaseProviderTypeBulk(NoParentIndex, null);
		}

		/// <summary>
		/// Each method body is a single expression with no branching. What it returns therefore
		/// depends only on the constructor of the bulk type it names.
		/// </summary>
		public DataLinkConnectionBulk CreateDataLinkConnectionBulk() {
			return new DataLinkConnectionBulk(NoParentIndex, null);
		}

		public DataLinkDefinitionBulk CreateDataLinkDefinitionBulk() {
			return new DataLinkDefinitionBulk(NoParentIndex, null);
		}

		public DataLinkModelBulk CreateDataLinkModelBulk() {
			return new DataLinkModelBulk(NoParentIndex, null);
		}

		public DataLinkModelPreferredRoleBulk CreateDataLinkModelPreferredRoleBulk() {
			return new DataLinkModelPreferredRoleBulk(NoParentIndex, null);
		}

		public DataLinkModelRegisterredRolePermissionBulk CreateDataLinkModelRegisterredRolePermissionBulk() {
			return new DataLinkModelRegisterredRolePermissionBulk(NoParentIndex, null);
		}

		public DataLinkModelRoleBulk CreateDataLinkModelRoleBulk() {
			return new DataLinkModelRoleBulk(NoParentIndex, null);
		}

		public DataLinkModelRoleAuthorizationObjectBulk CreateDataLinkModelRoleAuthorizationObjectBulk() {
			return new DataLinkModelRoleAuthorizationObjectBulk(NoParentIndex, null);
		}

		public DataLinkModelRolePermissionBulk CreateDataLinkModelRolePermissionBulk() {
			return new DataLinkModelRolePermissionBulk(NoParentIndex, null);
		}

		public DataLinkModelRoleSettingBulk CreateDataLinkModelRoleSettingBulk() {
			return new DataLinkModelRoleSettingBulk(NoParentIndex, null);
		}

		public DataLinkModelUserPermissionBulk CreateDataLinkModelUserPermissionBulk() {
			return new DataLinkModelUserPermissionBulk(NoParentIndex, null);
		}

		public DataLinkModelUserSettingBulk CreateDataLinkModelUserSettingBulk() {
			return new DataLinkModelUserSettingBulk(NoParentIndex, null);
		}

		/// <summary>
		/// GlobalDataSource and GlobalSetting stand alone, with no role or permission companions in
		/// this class.
		/// </summary>
		public GlobalDataSourceBulk CreateGlobalDataSourceBulk() {
			return new GlobalDataSourceBulk(NoParentIndex, null);
		}

		public GlobalSettingBulk CreateGlobalSettingBulk() {
			return new GlobalSettingBulk(NoParentIndex, null);
		}

		/// <summary>
		/// The ModelingModel bulk is followed by eight companions. This is the same layout
		/// DataLinkModel uses above, and each is built the same way.
		/// </summary>
		public ModelingModelBulk CreateModelingModelBulk() {
			return new ModelingModelBulk(NoParentIndex, null);
		}

		public ModelingModelPreferredRoleBulk CreateModelingModelPreferredRoleBulk() {
			return new ModelingModelPreferredRoleBulk(NoParentIndex, null);
		}

		public ModelingModelRegisterredRolePermissionBulk CreateModelingModelRegisterredRolePermissionBulk() {
			return new ModelingModelRegisterredRolePermissionBulk(NoParentIndex, null);
		}

		public ModelingModelRoleBulk CreateModelingModelRoleBulk() {
			return new ModelingModelRoleBulk(NoParentIndex, null);
		}

		public ModelingModelRoleAuthorizationObjectBulk CreateModelingModelRoleAuthorizationObjectBulk() {
			return new ModelingModelRoleAuthorizationObjectBulk(NoParentIndex, null);
		}

		public ModelingModelRolePermissionBulk CreateModelingModelRolePermissionBulk() {
			return new ModelingModelRolePermissionBulk(NoParentIndex, null);
		}

		public ModelingModelRoleSettingBulk CreateModelingModelRoleSettingBulk() {
			return new ModelingModelRoleSettingBulk(NoParentIndex, null);
		}

		public ModelingModelUserPermissionBulk CreateModelingModelUserPermissionBulk() {
			return new ModelingModelUserPermissionBulk(NoParentIndex, null);
		}

		public ModelingModelUserSettingBulk CreateModelingModelUserSettingBulk() {
			return new ModelingModelUserSettingBulk(NoParentIndex, null);
		}

		/// <summary>
		/// PermissionBulk has no owner prefix. It is built like the rest, from the constant and a
		/// null second argument.
		/// </summary>
		public PermissionBulk CreatePermissionBulk() {
			return new PermissionBulk(NoParentIndex, null);
		}

		/// <summary>
		/// The Project types, the longest run in this class, begin with ProjectBulk. No method here
		/// creates a typed bulk from a type argument, since the generic FromBulkCollection returns
		/// a GeneralBulk. A new project bulk type therefore needs its own method written like
		/// these.
		/// </summary>
		public ProjectBulk CreateProjectBulk() {
			return new ProjectBulk(NoParentIndex, null);
		}

		public ProjectAliasBulk CreateProjectAliasBulk() {
			return new ProjectAliasBulk(NoParentIndex, null);
		}

		public ProjectAttachmentBulk CreateProjectAttachmentBulk() {
			return new ProjectAttachmentBulk(NoParentIndex, null);
		}

		public ProjectAttachmentDataBulk CreateProjectAttachmentDataBulk() {
			return new ProjectAttachmentDataBulk(NoParentIndex, null);
		}

		public ProjectCalculationBulk CreateProjectCalculationBulk() {
			return new ProjectCalculationBulk(NoParentIndex, null);
		}

		public ProjectConsolidationBulk CreateProjectConsolidationBulk() {
			return new ProjectConsolidationBulk(NoParentIndex, null);
		}

		public ProjectContentBulk CreateProjectContentBulk() {
			return new ProjectContentBulk(NoParentIndex, null);
		}

		public ProjectContentConnectionBulk CreateProjectContentConnectionBulk() {
			return new ProjectContentConnectionBulk(NoParentIndex, null);
		}

		public ProjectContentConnectionSettingBulk CreateProjectContentConnectionSettingBulk() {
			return new ProjectContentConnectionSettingBulk(NoParentIndex, null);
		}

		public ProjectContentTaskBulk CreateProjectContentTaskBulk() {
			return new ProjectContentTaskBulk(NoParentIndex, null);
		}

		public ProjectContentUpdateBulk CreateProjectContentUpdateBulk() {
			return new ProjectContentUpdateBulk(NoParentIndex, null);
		}

		public ProjectContentWidgetTemplateBulk CreateProjectContentWidgetTemplateBulk() {
			return new ProjectContentWidgetTemplateBulk(NoParentIndex, null);
		}

		public ProjectCubeAttributeBulk CreateProjectCubeAttributeBulk() {
			return new ProjectCubeAttributeBulk(NoParentIndex, null);
		}

		public ProjectDataSourceBulk CreateProjectDataSourceBulk() {
			return new ProjectDataSourceBulk(NoParentIndex, null);
		}

		public ProjectDataSourceSettingBulk CreateProjectDataSourceSettingBulk() {
			return new ProjectDataSourceSettingBulk(NoParentIndex, null);
		}

		public ProjectDimensionAttributeBulk CreateProjectDimensionAttributeBulk() {
			return new ProjectDimensionAttributeBulk(NoParentIndex, null);
		}

		public ProjectLanguageBulk CreateProjectLanguageBulk() {
			return new ProjectLanguageBulk(NoParentIndex, null);
		}

		public ProjectLanguageSettingBulk CreateProjectLanguageSettingBulk() {
			return new ProjectLanguageSettingBulk(NoParentIndex, null);
		}

		public ProjectListBulk CreateProjectListBulk() {
			return new ProjectListBulk(NoParentIndex, null);
		}

		/// <summary>
		/// The Project role-related set sits in the middle of the Project run rather than at its
		/// end. Like the other sets, it repeats the one-line pattern for each member.
		/// </summary>
		public ProjectPreferredRoleBulk CreateProjectPreferredRoleBulk() {
			return new ProjectPreferredRoleBulk(NoParentIndex, null);
		}

		public ProjectRegisterredRolePermissionBulk CreateProjectRegisterredRolePermissionBulk() {
			return new ProjectRegisterredRolePermissionBulk(NoParentIndex, null);
		}

		public ProjectRoleBulk CreateProjectRoleBulk() {
			return new ProjectRoleBulk(NoParentIndex, null);
		}

		public ProjectRoleAuthorizationObjectBulk CreateProjectRoleAuthorizationObjectBulk() {
			return new ProjectRoleAuthorizationObjectBulk(NoParentIndex, null);
		}

		public ProjectRolePermissionBulk CreateProjectRolePermissionBulk() {
			return new ProjectRolePermissionBulk(NoParentIndex, null);
		}

		public ProjectRoleSettingBulk CreateProjectRoleSettingBulk() {
			return new ProjectRoleSettingBulk(NoParentIndex, null);
		}

		public ProjectSharedMediaBulk CreateProjectSharedMediaBulk() {
			return new ProjectSharedMediaBulk(NoParentIndex, null);
		}

		public ProjectSharedStringBulk CreateProjectSharedStringBulk() {
			return new ProjectSharedStringBulk(NoParentIndex, null);
		}

		public ProjectSharedStringValueBulk CreateProjectSharedStringValueBulk() {
			return new ProjectSharedStringValueBulk(NoParentIndex, null);
		}

		public ProjectStorageAliasBulk CreateProjectStorageAliasBulk() {
			return new ProjectStorageAliasBulk(NoParentIndex, null);
		}

		public ProjectStorageAliasSettingBulk CreateProjectStorageAliasSettingBulk() {
			return new ProjectStorageAliasSettingBulk(NoParentIndex, null);
		}

		public ProjectStringHierarchyBulk CreateProjectStringHierarchyBulk() {
			return new ProjectStringHierarchyBulk(NoParentIndex, null);
		}

		public ProjectStringHierarchyMemberBulk CreateProjectStringHierarchyMemberBulk() {
			return new ProjectStringHierarchyMemberBulk(NoParentIndex, null);
		}

		public ProjectUserPermissionBulk CreateProjectUserPermissionBulk() {
			return new ProjectUserPermissionBulk(NoParentIndex, null);
		}

		public ProjectUserSettingBulk CreateProjectUserSettingBulk() {
			return new ProjectUserSettingBulk(NoParentIndex, null);
		}

		public ProjectVariableBulk CreateProjectVariableBulk() {
			return new ProjectVariableBulk(NoParentIndex, null);
		}

		public ProjectVariableRoleValueBulk CreateProjectVariableRoleValueBulk() {
			return new ProjectVariableRoleValueBulk(NoParentIndex, null);
		}

		public ProjectVariableValueBulk CreateProjectVariableValueBulk() {
			return new ProjectVariableValueBulk(NoParentIndex, null);
		}

		public ProjectVisualizationObjectBulk CreateProjectVisualizationObjectBulk() {
			return new ProjectVisualizationObjectBulk(NoParentIndex, null);
		}

		/// <summary>
		/// These two types carry no owner prefix. Both are built exactly like the owner-specific
		/// bulks around them.
		/// </summary>
		public RegisterredApplicationBulk CreateRegisterredApplicationBulk() {
			return new RegisterredApplicationBulk(NoParentIndex, null);
		}

		public RegisterredRolePermissionBulk CreateRegisterredRolePermissionBulk() {
			return new RegisterredRolePermissionBulk(NoParentIndex, null);
		}

		/// <summary>
		/// The Reporting types begin here, with book, folder, POV, report, role, schedule and slice
		/// groups following. Every one returns a fresh object on each call.
		/// </summary>
		public ReportingBulk CreateReportingBulk() {
			return new ReportingBulk(NoParentIndex, null);
		}

		public ReportingAliasBulk CreateReportingAliasBulk() {
			return new ReportingAliasBulk(NoParentIndex, null);
		}

		public ReportingBookBulk CreateReportingBookBulk() {
			return new ReportingBookBulk(NoParentIndex, null);
		}

		public ReportingBookFolderBulk CreateReportingBookFolderBulk() {
			return new ReportingBookFolderBulk(NoParentIndex, null);
		}

		public ReportingBookFolderRolePermissionBulk CreateReportingBookFolderRolePermissionBulk() {
			return new ReportingBookFolderRolePermissionBulk(NoParentIndex, null);
		}

		public ReportingBookFolderRoleSettingBulk CreateReportingBookFolderRoleSettingBulk() {
			return new ReportingBookFolderRoleSettingBulk(NoParentIndex, null);
		}

		public ReportingBookFolderUserPermissionBulk CreateReportingBookFolderUserPermissionBulk() {
			return new ReportingBookFolderUserPermissionBulk(NoParentIndex, null);
		}

		public ReportingBookFolderUserSettingBulk CreateReportingBookFolderUserSettingBulk() {
			return new ReportingBookFolderUserSettingBulk(NoParentIndex, null);
		}

		public ReportingBookReportBulk CreateReportingBookReportBulk() {
			return new ReportingBookReportBulk(NoParentIndex, null);
		}

		public ReportingBookReportActionBulk CreateReportingBookReportActionBulk() {
			return new ReportingBookReportActionBulk(NoParentIndex, null);
		}

		public ReportingBookRolePermissionBulk CreateReportingBookRolePermissionBulk() {
			return new ReportingBookRolePermissionBulk(NoParentIndex, null);
		}

		public ReportingBookRoleSettingBulk CreateReportingBookRoleSettingBulk() {
			return new ReportingBookRoleSettingBulk(NoParentIndex, null);
		}

		public ReportingBookUserPermissionBulk CreateReportingBookUserPermissionBulk() {
			return new ReportingBookUserPermissionBulk(NoParentIndex, null);
		}

		public ReportingBookUserSettingBulk CreateReportingBookUserSettingBulk() {
			return new ReportingBookUserSettingBulk(NoParentIndex, null);
		}

		public ReportingFolderBulk CreateReportingFolderBulk() {
			return new ReportingFolderBulk(NoParentIndex, null);
		}

		public ReportingFolderPrintBulk CreateReportingFolderPrintBulk() {
			return new ReportingFolderPrintBulk(NoParentIndex, null);
		}

		public ReportingFolderRolePermissionBulk CreateReportingFolderRolePermissionBulk() {
			return new ReportingFolderRolePermissionBulk(NoParentIndex, null);
		}

		public ReportingFolderRoleSettingBulk CreateReportingFolderRoleSettingBulk() {
			return new ReportingFolderRoleSettingBulk(NoParentIndex, null);
		}

		public ReportingFolderUserPermissionBulk CreateReportingFolderUserPermissionBulk() {
			return new ReportingFolderUserPermissionBulk(NoParentIndex, null);
		}

		public ReportingFolderUserSettingBulk CreateReportingFolderUserSettingBulk() {
			return new ReportingFolderUserSettingBulk(NoParentIndex, null);
		}

		public ReportingJoinedUserBulk CreateReportingJoinedUserBulk() {
			return new ReportingJoinedUserBulk(NoParentIndex, null);
		}

		/// <summary>
		/// The POV group covers area background, layout, layout media and setting bulks. None of
		/// these receives a reference to ReportingPOVBulk from this manager, so the manager links
		/// no bulk to another.
		/// </summary>
		public ReportingPOVBulk CreateReportingPOVBulk() {
			return new ReportingPOVBulk(NoParentIndex, null);
		}

		public ReportingPOVAreaBackgroundBulk CreateReportingPOVAreaBackgroundBulk() {
			return new ReportingPOVAreaBackgroundBulk(NoParentIndex, null);
		}

		public ReportingPOVLayoutBulk CreateReportingPOVLayoutBulk() {
			return new ReportingPOVLayoutBulk(NoParentIndex, null);
		}

		public ReportingPOVLayoutMediaBulk CreateReportingPOVLayoutMediaBulk() {
			return new ReportingPOVLayoutMediaBulk(NoParentIndex, null);
		}

		public ReportingPOVSettingBulk CreateReportingPOVSettingBulk() {
			return new ReportingPOVSettingBulk(NoParentIndex, null);
		}

		public ReportingPreferredRoleBulk CreateReportingPreferredRoleBulk() {
			return new ReportingPreferredRoleBulk(NoParentIndex, null);
		}

		public ReportingRegisterredRolePermissionBulk CreateReportingRegisterredRolePermissionBulk() {
			return new ReportingRegisterredRolePermissionBulk(NoParentIndex, null);
		}

		public ReportingReportBulk CreateReportingReportBulk() {
			return new ReportingReportBulk(NoParentIndex, null);
		}

		public ReportingReportPrintBulk CreateReportingReportPrintBulk() {
			return new ReportingReportPrintBulk(NoParentIndex, null);
		}

		public ReportingReportRolePermissionBulk CreateReportingReportRolePermissionBulk() {
			return new ReportingReportRolePermissionBulk(NoParentIndex, null);
		}

		public ReportingReportRoleSettingBulk CreateReportingReportRoleSettingBulk() {
			return new ReportingReportRoleSettingBulk(NoParentIndex, null);
		}

		public ReportingReportScriptBulk CreateReportingReportScriptBulk() {
			return new ReportingReportScriptBulk(NoParentIndex, null);
		}

		public ReportingReportUserPermissionBulk CreateReportingReportUserPermissionBulk() {
			return new ReportingReportUserPermissionBulk(NoParentIndex, null);
		}

		public ReportingReportUserSettingBulk CreateReportingReportUserSettingBulk() {
			return new ReportingReportUserSettingBulk(NoParentIndex, null);
		}

		public ReportingReportVariableBulk CreateReportingReportVariableBulk() {
			return new ReportingReportVariableBulk(NoParentIndex, null);
		}

		public ReportingReportVariableVarBulk CreateReportingReportVariableVarBulk() {
			return new ReportingReportVariableVarBulk(NoParentIndex, null);
		}

		public ReportingRoleBulk CreateReportingRoleBulk() {
			return new ReportingRoleBulk(NoParentIndex, null);
		}

		public ReportingRoleAuthorizationObjectBulk CreateReportingRoleAuthorizationObjectBulk() {
			return new ReportingRoleAuthorizationObjectBulk(NoParentIndex, null);
		}

		public ReportingRolePermissionBulk CreateReportingRolePermissionBulk() {
			return new ReportingRolePermissionBulk(NoParentIndex, null);
		}

		public ReportingRoleSettingBulk CreateReportingRoleSettingBulk() {
			return new ReportingRoleSettingBulk(NoParentIndex, null);
		}

		public ReportingScriptBulk CreateReportingScriptBulk() {
			return new ReportingScriptBulk(NoParentIndex, null);
		}

		public ReportingScheduleBulk CreateReportingScheduleBulk() {
			return new ReportingScheduleBulk(NoParentIndex, null);
		}

		public ReportingScheduleActivityBulk CreateReportingScheduleActivityBulk() {
			return new ReportingScheduleActivityBulk(NoParentIndex, null);
		}

		public ReportingSliceBulk CreateReportingSliceBulk() {
			return new ReportingSliceBulk(NoParentIndex, null);
		}

		public ReportingUserPermissionBulk CreateReportingUserPermissionBulk() {
			return new ReportingUserPermissionBulk(NoParentIndex, null);
		}

		public ReportingUserSettingBulk CreateReportingUserSettingBulk() {
			return new ReportingUserSettingBulk(NoParentIndex, null);
		}

		/// <summary>
		/// Although the type name mentions the repository, this bulk is built without _repository,
		/// just like every other typed bulk.
		/// </summary>
		public RepositoryRoleBulk CreateRepositoryRoleBulk() {
			return new RepositoryRoleBulk(NoParentIndex, null);
		}

		public RepositoryRolePermissionBulk CreateRepositoryRolePermissionBulk() {
			return new RepositoryRolePermissionBulk(NoParentIndex, null);
		}

		/// <summary>
		/// SettingBulk and SettingValueBulk are separate factories. Creating one does not create
		/// the other.
		/// </summary>
		public SettingBulk CreateSettingBulk() {
			return new SettingBulk(NoParentIndex, null);
		}

		public SettingValueBulk CreateSettingValueBulk() {
			return new SettingValueBulk(NoParentIndex, null);
		}

		/// <summary>
		/// The Sso types begin here, covering custom and manual groups and users, property
		/// definitions, providers, roles and settings, each with a one-line factory.
		/// </summary>
		public SsoCustomGroupBulk CreateSsoCustomGroupBulk() {
			return new SsoCustomGroupBulk(NoParentIndex, null);
		}

		public SsoCustomGroupManualGroupBulk CreateSsoCustomGroupManualGroupBulk() {
			return new SsoCustomGroupManualGroupBulk(NoParentIndex, null);
		}

		public SsoCustomGroupPropertyValueBulk CreateSsoCustomGroupPropertyValueBulk() {
			return new SsoCustomGroupPropertyValueBulk(NoParentIndex, null);
		}

		public SsoCustomGroupRoleBulk CreateSsoCustomGroupRoleBulk() {
			return new SsoCustomGroupRoleBulk(NoParentIndex, null);
		}

		public SsoCustomUserBulk CreateSsoCustomUserBulk() {
			return new SsoCustomUserBulk(NoParentIndex, null);
		}

		public SsoCustomUserManualGroupBulk CreateSsoCustomUserManualGroupBulk() {
			return new SsoCustomUserManualGroupBulk(NoParentIndex, null);
		}

		public SsoCustomUserPropertyValueBulk CreateSsoCustomUserPropertyValueBulk() {
			return new SsoCustomUserPropertyValueBulk(NoParentIndex, null);
		}

		public SsoCustomUserRoleBulk CreateSsoCustomUserRoleBulk() {
			return new SsoCustomUserRoleBulk(NoParentIndex, null);
		}

		public SsoGlobalPropertyValueBulk CreateSsoGlobalPropertyValueBulk() {
			return new SsoGlobalPropertyValueBulk(NoParentIndex, null);
		}

		public SsoManualGroupBulk CreateSsoManualGroupBulk() {
			return new SsoManualGroupBulk(NoParentIndex, null);
		}

		public SsoManualGroupPropertyValueBulk CreateSsoManualGroupPropertyValueBulk() {
			return new SsoManualGroupPropertyValueBulk(NoParentIndex, null);
		}

		public SsoManualGroupRoleBulk CreateSsoManualGroupRoleBulk() {
			return new SsoManualGroupRoleBulk(NoParentIndex, null);
		}

		public SsoManualUserBulk CreateSsoManualUserBulk() {
			return new SsoManualUserBulk(NoParentIndex, null);
		}

		public SsoManualUserManualGroupBulk CreateSsoManualUserManualGroupBulk() {
			return new SsoManualUserManualGroupBulk(NoParentIndex, null);
		}

		public SsoManualUserPropertyValueBulk CreateSsoManualUserPropertyValueBulk() {
			return new SsoManualUserPropertyValueBulk(NoParentIndex, null);
		}

		public SsoManualUserRoleBulk CreateSsoManualUserRoleBulk() {
			return new SsoManualUserRoleBulk(NoParentIndex, null);
		}

		public SsoPermissionBulk CreateSsoPermissionBulk() {
			return new SsoPermissionBulk(NoParentIndex, null);
		}

		public SsoPropertyDefinitionBulk CreateSsoPropertyDefinitionBulk() {
			return new SsoPropertyDefinitionBulk(NoParentIndex, null);
		}

		public SsoPropertyDefinitionSetBulk CreateSsoPropertyDefinitionSetBulk() {
			return new SsoPropertyDefinitionSetBulk(NoParentIndex, null);
		}

		public SsoProviderBulk CreateSsoProviderBulk() {
			return new SsoProviderBulk(NoParentIndex, null);
		}

		public SsoProviderEntryBulk CreateSsoProviderEntryBulk() {
			return new SsoProviderEntryBulk(NoParentIndex, null);
		}

		public SsoRoleBulk CreateSsoRoleBulk() {
			return new SsoRoleBulk(NoParentIndex, null);
		}

		public SsoRolePermissionBulk CreateSsoRolePermissionBulk() {
			return new SsoRolePermissionBulk(NoParentIndex, null);
		}

		public SsoSettingBulk CreateSsoSettingBulk() {
			return new SsoSettingBulk(NoParentIndex, null);
		}

		/// <summary>
		/// TestBulk is built like every other bulk, and the manager treats it no differently.
		/// </summary>
		public TestBulk CreateTestBulk() {
			return new TestBulk(NoParentIndex, null);
		}

		/// <summary>
		/// The VisualFramework types begin here, covering menus, toolbars, status bar items, tree
		/// nodes and their action bulks, plus the role-related set seen for other owners.
		/// </summary>
		public VisualFrameworkBulk CreateVisualFrameworkBulk() {
			return new VisualFrameworkBulk(NoParentIndex, null);
		}

		public VisualFrameworkActionBulk CreateVisualFrameworkActionBulk() {
			return new VisualFrameworkActionBulk(NoParentIndex, null);
		}

		public VisualFrameworkIconSubsystemLinkBulk CreateVisualFrameworkIconSubsystemLinkBulk() {
			return new VisualFrameworkIconSubsystemLinkBulk(NoParentIndex, null);
		}

		public VisualFrameworkMainMenuBulk CreateVisualFrameworkMainMenuBulk() {
			return new VisualFrameworkMainMenuBulk(NoParentIndex, null);
		}

		public VisualFrameworkMenuBulk CreateVisualFrameworkMenuBulk() {
			return new VisualFrameworkMenuBulk(NoParentIndex, null);
		}

		public VisualFrameworkMenuActionBulk CreateVisualFrameworkMenuActionBulk() {
			return new VisualFrameworkMenuActionBulk(NoParentIndex, null);
		}

		public VisualFrameworkMenuItemBulk CreateVisualFrameworkMenuItemBulk() {
			return new VisualFrameworkMenuItemBulk(NoParentIndex, null);
		}

		public VisualFrameworkMenuItemActionBulk CreateVisualFrameworkMenuItemActionBulk() {
			return new VisualFrameworkMenuItemActionBulk(NoParentIndex, null);
		}

		public VisualFrameworkPreferredRoleBulk CreateVisualFrameworkPreferredRoleBulk() {
			return new VisualFrameworkPreferredRoleBulk(NoParentIndex, null);
		}

		public VisualFrameworkRegisterredRolePermissionBulk CreateVisualFrameworkRegisterredRolePermissionBulk() {
			return new VisualFrameworkRegisterredRolePermissionBulk(NoParentIndex, null);
		}

		public VisualFrameworkRoleBulk CreateVisualFrameworkRoleBulk() {
			return new VisualFrameworkRoleBulk(NoParentIndex, null);
		}

		public VisualFrameworkRoleAuthorizationObjectBulk CreateVisualFrameworkRoleAuthorizationObjectBulk() {
			return new VisualFrameworkRoleAuthorizationObjectBulk(NoParentIndex, null);
		}

		public VisualFrameworkRolePermissionBulk CreateVisualFrameworkRolePermissionBulk() {
			return new VisualFrameworkRolePermissionBulk(NoParentIndex, null);
		}

		public VisualFrameworkRoleSettingBulk CreateVisualFrameworkRoleSettingBulk() {
			return new VisualFrameworkRoleSettingBulk(NoParentIndex, null);
		}

		public VisualFrameworkStatusBarItemBulk CreateVisualFrameworkStatusBarItemBulk() {
			return new VisualFrameworkStatusBarItemBulk(NoParentIndex, null);
		}

		public VisualFrameworkStatusBarItemActionBulk CreateVisualFrameworkStatusBarItemActionBulk() {
			return new VisualFrameworkStatusBarItemActionBulk(NoParentIndex, null);
		}

		public VisualFrameworkSubSystemBulk CreateVisualFrameworkSubSystemBulk() {
			return new VisualFrameworkSubSystemBulk(NoParentIndex, null);
		}

		public VisualFrameworkToolBarBulk CreateVisualFrameworkToolBarBulk() {
			return new VisualFrameworkToolBarBulk(NoParentIndex, null);
		}

		public VisualFrameworkToolBarItemBulk CreateVisualFrameworkToolBarItemBulk() {
			return new VisualFrameworkToolBarItemBulk(NoParentIndex, null);
		}

		public VisualFrameworkTreeNodeBulk CreateVisualFrameworkTreeNodeBulk() {
			return new VisualFrameworkTreeNodeBulk(NoParentIndex, null);
		}

		public VisualFrameworkTreeNodeActionBulk CreateVisualFrameworkTreeNodeActionBulk() {
			return new VisualFrameworkTreeNodeActionBulk(NoParentIndex, null);
		}

		public VisualFrameworkUserPermissionBulk CreateVisualFrameworkUserPermissionBulk() {
			return new VisualFrameworkUserPermissionBulk(NoParentIndex, null);
		}

		public VisualFrameworkUserSettingBulk CreateVisualFrameworkUserSettingBulk() {
			return new VisualFrameworkUserSettingBulk(NoParentIndex, null);
		}

		/// <summary>
		/// XMLTypeBulk is the last typed factory. A method added after it follows the same pattern:
		/// construct the bulk from NoParentIndex and null and return it.
		/// </summary>
		public XMLTypeBulk CreateXMLTypeBulk() {
			return new XMLTypeBulk(NoParentIndex, null);
		}
	}
}
