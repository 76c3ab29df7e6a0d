/*
 * Defines the numeric event codes that exceptions and log entries in the repository layer attach
 * to what they report, grouped into ranges of a hundred by area: general, repository registration,
 * repository, authentication, single sign-on providers, database, replication, model, data access,
 * language management, administration, stored procedures, storage and profiling. Exceptions such
 * as PasswordFormatException and RepositoryRegistrationAlreadyExistException pass one of these
 * codes to their base class. Every value here is distinct, and not every number within a range is
 * assigned.
 */
namespace ZalneZa.Repository.Common
{
	/// <summary>
	/// Holds only public const fields, so each value is copied into calling assemblies at compile
	/// time; changing a number here takes effect elsewhere only once those callers are rebuilt.
	/// </summary>
	public class LogId
	{
		// 2000 - general
		public const int GeneralError = 2000;
		/// <summary>
		/// General codes run 2000 to 2008 with no gaps, so the next free general code is 2009.
		/// </summary>
		public const int NotificationFailed = 2001;
		public const int ServiceNotAvailable = 2002;
		public const int EmptyConnectionString = 2003;
		public const int Security = 2004;
		public const int NotEnoughPermissions = 2005;
		public const int Log = 2006;
		public const int ScriptExecution = 2007;
		public const int Serialization = 2008;

		//2100 RepositoryRegistration
		public const int RepositoryRegistration = 2100;
		/// <summary>
		/// Registration codes fill 2100 to 2116 in sequence, so a new one would take 2117.
		/// </summary>
		public const int AddRepositoryRegistrationFailed = 2101;
		public const int RemoveRepositoryRegistrationFailed = 2102;
		public const int ObtainingRepositoryRegistrationsFailed = 2103;
		public const int UpdateRepositoryRegistrationFailed = 2104;
		public const int RepositoryRegistrationDefinition = 2105;
		/// <summary>
		/// Passed by both public constructors of RepositoryRegistrationAlreadyExistException, so
		/// that exception logs as 2106.
		/// </summary>
		public const int RepositoryRegistrationAlreadyExist = 2106;
		public const int RepositoryRegistrationImportFailed = 2107;
		public const int RepositoryRegistrationMissing = 2108;
		public const int InvalidRepositoryDefinition = 2109;
		public const int ConnectionString = 2110;
		public const int RepositoryRegistrationConfiguration = 2111;
		public const int RepositoryRegistationDeleted = 2112;
		public const int RepositoryRegistationDatabaseChanged = 2113;
		public const int RepositoryRegistrationUsedByService = 2114;
		public const int RepositoryRegistrationNotSoaCompliant = 2115;
		public const int RepositoryRegistrationInvalid = 2116;

		// 2200 - Repository
		public const int RepositoryConnection = 2200;
		/// <summary>
		/// Repository codes fill 2200 to 2217 without gaps.
		/// </summary>
		public const int RepositoryConnectionClosed = 2201;
		public const int MissingRepository = 2202;
		public const int UnsupportedSchemaVersion = 2203;
		public const int UnknownDatabaseStructure = 2204;
		public const int UnsupportedServerVersion = 2205;
		public const int RepositoryTransaction = 2206;
		public const int SsoLink = 2207;
		public const int DeleteRepositorySchema = 2208;
		public const int DeleteRepositorySchemaFailed = 2209;
		public const int UpdateRepositorySchema = 2210;
		public const int UpdateRepositorySchemaFailed = 2211;
		public const int CreateRepositorySchema = 2212;
		public const int CreateRepositorySchemaFailed = 2213;
		public const int RepositoryNotConnected = 2214;
		public const int SsoLinkToSoaRepository = 2215;
		public const int RepositoryDeactivated = 2216;
		public const int NotActivatedDatabaseInterface = 2217;

		// 2300 - Repository Authentication
		public const int RepositoryAuthentication = 2300;
		/// <summary>
		/// Authentication codes skip 2301, 2302 and 2312, which no constant in this class uses; a
		/// new code could take one of them without clashing here, and 2314 follows the highest.
		/// </summary>
		public const int SsoSecurityException = 2303;
		public const int CannotEditStaticUser = 2304;
		public const int PasswordExpired = 2305;
		public const int ForceNewPassword = 2306;
		public const int BadLoginCount = 2307;
		public const int AccountDisabled = 2308;
		/// <summary>
		/// PasswordFormatException logs with this code whatever PasswordFormatErrorType it carries,
		/// so the specific rule broken is found in its FormatError, not here.
		/// </summary>
		public const int InvalidPasswordFormat = 2309;
		public const int TicketExpired = 2310;
		public const int TicketVersion = 2311;
		public const int TicketSerialization = 2313;
		
		// 2400 - SsoProvider
		public const int SsoProvider = 2400;
		/// <summary>
		/// 2401 is not assigned; generic provider codes run 2402 to 2412 and must stay below 2450,
		/// where the per-provider block begins.
		/// </summary>
		public const int SsoProviderUnkown = 2402;
		public const int SsoProviderRegistrationFailed = 2403;
		public const int SsoProviderUnregistrationFailed = 2404;
		public const int SsoProviderNotLoaded = 2405;
		public const int SsoProviderConfigurationNotSaved = 2406;
		public const int SsoProviderNotConfigured = 2407;
		public const int SsoProviderAlreadyRegistered = 2408;
		public const int SsoProviderInvalidConfiguration = 2409;
		public const int SsoProviderInvalidType = 2410;
		public const int SsoProviderNotKnown = 2411;
		public const int SsoProviderNotRegistered = 2412;

		// 2450 - SsoProvider per provider type
		public const int SsoProviderWindows = 2450;
		/// <summary>
		/// Per-provider codes share the 2400 hundred with the generic provider codes above,
		/// starting at 2450; they run to 2456, so 2457 is the next free value in this sub-range.
		/// </summary>
		public const int SsoProviderLdap = 2451;
		public const int SsoProviderOaFramework = 2452;
		public const int SsoProviderDorverenFs = 2453;
		public const int SsoProviderDorverenBpa = 2454;
		public const int SsoProviderDorverenSop = 2455;
		public const int SsoProviderDorverenSs = 2456;

		// 2500 - Database
		public const int DatabaseDriver = 2500;
		/// <summary>
		/// Database codes fill 2500 to 2512 in sequence.
		/// </summary>
		public const int DatabaseSqlError = 2501;
		public const int DatabaseServerPaused = 2502;
		public const int DatabaseServerStopped = 2503;
		public const int DatabaseServerWrongAuthentication = 2504;
		public const int DatabaseServerDatabaseNotExist = 2505;
		public const int DatabaseServerDeadlock = 2506;
		public const int SqlCommand = 2507;
		public const int TransactionWrongUser = 2508;
		public const int TransactionTimeout = 2509;
		public const int TransactionLocalRollback = 2510;
		public const int TransactionCommitFailed = 2511;
		public const int ConnectorProtocoling = 2512;

		//2600 - Administration - Replication
		public const int Replication = 2600;
		/// <summary>
		/// Replication codes, together with the designer transfer codes below, form one unbroken
		/// run from 2600 to 2629.
		/// </summary>
		public const int ReplicationSourceConnectionMissing= 2601;
		public const int ReplicationTargetConnectionMissing = 2602;
		public const int ReplicationBothConnectionsMissing = 2603;
		public const int ReplicationSourceUserTableMissing = 2604;
		public const int ReplicationTargetUserTableMissing = 2605;
		public const int ReplicationCheckoutTableMissing = 2606;
		public const int ReplicationReplicationConnectNotInitialized = 2607;
		public const int ReplicationInvalidDataAdapterType = 2608;
		public const int ReplicationUnsupportedProviderType = 2609;
		public const int ReplicationInvalidConnectionType = 2610;
		public const int ReplicationVersionMismatch = 2611;
		public const int ReplicationInvalidImportFile = 2612;
		public const int ReplicationTargetAuthObjNotUpdated = 2613;
		public const int ReplicationTargetUserNotUpdated = 2614;
		public const int ReplicationSourceSettingsNotCheckedIn = 2615;
		public const int ReplicationTargetSettingsNotCheckedIn = 2616;
		public const int ReplicationObjectExport = 2617;
		public const int ReplicationObjectImport = 2618;
		public const int ReplicationObjectAlreadyExist = 2619;
		public const int ReplicationContentReplicationVersionMismatch = 2620;
		public const int ReplicationNoDataSelected = 2621;
		// designer replication/transfer cos data
		public const int DesignerTransferCosData = 2622;
		/// <summary>
		/// The designer transfer codes 2622 to 2626 sit inside the replication hundred rather than
		/// in a range of their own, and the replication codes after them continue from 2627.
		/// </summary>
		public const int DesignerSourceDataNoFound = 2623;
		public const int DesignerTargetDataNoFound = 2624;
		public const int DesignerSourceDataNotSet = 2625;
		public const int DesignerWrongSourceDataVersion = 2626;

		public const int ReplicationAudit = 2627;
		public const int AttachmentsReplicationException = 2628;
		public const int ReplicationPostgresImportNotAllowed = 2629;

		// 2700 - Model
		public const int RepositoryModel = 2700;
		/// <summary>
		/// Model codes run in sequence from 2701 to 2738; the five after that follow in the listed
		/// order, which is not numeric.
		/// </summary>
		public const int ObjectCheckedOutByOtherUser = 2701;
		public const int MemberDoesNotExistOrIsNotAccessible = 2702;
		public const int DeletedMemberStillReferenced = 2703;
		public const int MemberIsNotCheckedOut = 2704;
		public const int InconsistentMemberProperty = 2705;
		public const int MemberAlreadyDeleted = 2706;
		public const int MemberIsNotDeleted = 2707;
		public const int ObjectCollectionIsReadOnly = 2708;
		public const int ClassFactoryAlreadySet = 2709;
		public const int ClassFactoryAlreadyUsed = 2710;
		public const int EmptyMemberProperty = 2711;
		public const int InvalidMember = 2712;
		public const int MemberAlreadyExists = 2713;
		public const int WrongModelReference = 2714;
		public const int ObjectTypeNotAllowedInModel = 2715;
		public const int ObjectTypeNotUnique = 2716;
		public const int ChildObjectTypeNotCompatible = 2717;
		public const int ReferenceRequired = 2718;
		public const int ReferenceNotAllowed = 2719;
		public const int ReferencedObjectWrongType = 2720;
		public const int FieldRequiredForObjectType = 2721;
		public const int FieldNotAllowedForObjectType = 2722;
		public const int ClientLibraryCache = 2723;
		public const int VisualFrameworkPump = 2724;
		public const int ObsoleteMethod = 2725;
		public const int InconsistentData = 2726;
		public const int CustomEventException = 2727;
		public const int FirstTimeCheckinHasToBeRecursive = 2728;
		public const int ObjectProtected = 2729;
		public const int CustomDataNotSupported = 2730;
		public const int DeletedCurrentlyLoggedOnUser = 2731;
		public const int UniqueNameProtectedByContent = 2732;
		public const int MemberIsNotCheckedIn = 2733;
		public const int ObjectCannotBeCheckedout = 2734;
		public const int ChildOrderReorganizationErrorr = 2735;
		public const int ObjectIsStatic = 2736;
		public const int LastAdministerAssignmentDeleted = 2737;
		public const int EverySsoGroupCannotBeDeleted = 2738;

		/// <summary>
		/// 2743 is listed before 2739 though it is the highest model code; taking the number after
		/// the last line of this block (2742) would give 2743, which is already used, so a new
		/// model code should take 2744.
		/// </summary>
		public const int SourceApplicationProcessNotExists = 2743;
		public const int ApplicationProcessVersionOrNameChanged = 2739;

		public const int SelectionConditionTooLong = 2740;

		public const int ProjectVisualizationObjectXmlError = 2741;

		public const int CollectionRestriction = 2742;

		// 2800 - DataAccess
		public const int DataAccess = 2800;
		/// <summary>
		/// Data access codes fill 2800 to 2810 in sequence.
		/// </summary>
		public const int DatabaseSelectObject = 2801;
		public const int PropertyTooLong = 2802;
		public const int PropertyEmpty = 2803;
		public const int InvalidObjectType = 2804;
		public const int DataTableStructure = 2805;
		public const int InvalidXmlSchema = 2806;
		public const int FailedToObtainListOfRepositories = 2807;
		public const int FailedToObtainListOfNetworkServers = 2808;
		public const int FailedToObtainListOfDatabases = 2809;
		public const int PropertyInvalidCharacter = 2810;

		//2900 - ManageLanguages
		public const int ManageLangaugesError = 2900;
		/// <summary>
		/// Language management codes fill 2900 to 2905.
		/// </summary>
		public const int InvalidImportFile = 2901;
		public const int ManageLanguagesImportWrongFileFormat = 2902;
		public const int ManageLanguagesImportUnknownLanguage = 2903;
		public const int ManageLanguagesWrongProject = 2904;
		public const int ManageLanguagesWrongImportFileVersion = 2905;

		// 3000 - General Administration
		public const int Administration = 3000;
		/// <summary>
		/// Administration codes fill 3000 to 3011.
		/// </summary>
		public const int FailedToDeleteInvalidCheckedOutObject = 3001;
		public const int FailedToRetrieveCheckedOutObjects = 3002;
		public const int CheckedOutObjectFailedToUndoCheckout = 3003;
		public const int CheckedOutObjectFailedToCheckin = 3004;
		public const int CheckedOutObjectFailedToForceDelete = 3005;
		public const int FailedToRetrieveObsoleteUserGroups = 3006;
		public const int FailedToDeleteObsoleteUserGroup = 3007;
		public const int FailedToRetrieveUserDataInfo = 3008;
		public const int FailedToDeleteObject = 3009;
		public const int FailedToRetrieveProtocols = 3010;
		public const int FailedToTransferSsoObjects = 3011;	
		
		// 3100 - Stored Procedure
		public const int StoredProcedureError = 3100;

		// 3500 - Storage System
		public const int StorageSystem = 3500;
		/// <summary>
		/// Storage codes fill 3500 to 3503; the stored procedure and profiling ranges hold a single
		/// code each, leaving the rest of those hundreds free.
		/// </summary>
		public const int StorageSaveError = 3501;
		public const int StorageLoadError = 3502;
		public const int StorageDeleteError = 3503;	

		// 4000 profiling
		public const int ProfilingEvent = 4000;
	}
}
