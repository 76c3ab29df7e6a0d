using System;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.AnalysisServices.AdomdClient;

namespace Ixritra.PM.Olap
{
	#region Common Types
	// OlapServerType replaces IConstants.ASVersionInfo
	public enum OlapServerType
	{
		/// <summary>
		/// Zero is the default for an uninitialised field, so an unset server type reads as
		/// Unknown.
		/// </summary>
		Unknown    = 0,
		AS         = 1,
		Alea       = 2
	}

	// OlapServerVersion replaces IOLAPServerFactory.OLAPProvider
	public enum OlapServerVersion
	{
		/// <summary>
		/// Zero is the default for an uninitialised field, so an unset version reads as Unknown;
		/// the numbers differ from OlapServerType, so Alea is 2 there and 3 here and the two enums
		/// cannot be cast into each other.
		/// </summary>
		Unknown    = 0,
		AS2000     = 1,
		AS2005     = 2,
		Alea       = 3,
		Version80  = AS2000
	}

	/// <summary>
	/// Implicit values None = 0, FromCubeDefinition = 1, ToCubeDefinition = 2, so a default value
	/// means no sync.
	/// </summary>
	public enum CubeDefinitionSyncOption
	{
		None,
		FromCubeDefinition,
		ToCubeDefinition
	}

	public enum CubeDefinitionSyncOperation
	{
		// must exactly match string equivalent CUBE_DEFINITION_ZONE_* values in IConstants.cs
		// - although order is irrelevant, numbers must be contiguous
		All = 0,
		/// <summary>
		/// Values follow on from All = 0 as 1, 2 and 3; inserting a member in the middle renumbers
		/// those after it.
		/// </summary>
		Role,
		Calculation,
		Attribute
	}

	public enum EditAction
	{
		/// <summary>
		/// Zero is the default, so an action never set reads as Unknown rather than Add.
		/// </summary>
		Unknown = 0,
		Add,
		Edit,
		Move
	}

	/// <summary>
	/// Same strings as AttributeType.ID and AttributeType.Name; change both together so lookups
	/// keep matching.
	/// </summary>
	public struct AttributeName
	{
		public const string ID = "ID";
		public const string Name = "Name";
	}
	#endregion

	#region IOlapServerInterop
	/// <summary>Defines the contract for interoperability with an Olap server</summary>
	public interface IOlapServerInterop
	{
		/// <summary>
		/// Expected to be called before any partition lock, unlock or processing call, and paired
		/// with OlapDisconnect.
		/// </summary>
		void OlapConnect(string olapConnectString);

		void OlapDisconnect();

		/// <summary>
		/// A partition locked here should be released with UnlockPartition using the same database,
		/// cube and partition names.
		/// </summary>
		void LockPartition(string databaseName, string cubeName, string partitionName, LockType lockType);

		void UnlockPartition(string databaseName, string cubeName, string partitionName);

		// Wrapper for MpcProcess.ProcessIncremental(string databaseName, string cubeName, string partitionName, string filter)
		void ProcessMpcPartitionIncremental(string databaseName, string cubeName, string partitionName, string filter);
	}
	#endregion

	#region CubeDefinition Interfaces
	/// <summary>
	/// Logical table keys; each has a matching default physical name in
	/// DefaultCubeDefinitionTableName, so adding a key here needs the matching entry there.
	/// </summary>
	public struct CubeDefinitionTableType		// TYPE_*
	{
		public const string AttributeDefs = "AttributeDefs";
		public const string AttributeValuesBase = "AttributeValuesBase";
		public const string Cubes = "Cubes";
		public const string CubesXDims = "CubesXDims";
		public const string Roles = "Roles";
		public const string DbRolePermissions = "DbRolePermissions";
		public const string CubeRolePermissions = "CubeRolePermissions";
		public const string Dimensions = "Dimensions";
		public const string MdxCubeCommand = "MdxCubeCommand";
		public const string SysParams = "SysParams";
		public const string Currency = "Currency"; // :: INTERNAL Only

		/// <summary>
		/// Suffix keys pair with the underscored suffixes in DefaultCubeDefinitionTableName, such
		/// as MultiLevel with _ML.
		/// </summary>
		public const string LevelsSuffix = "Levels";
		public const string MultiLevelSuffix = "MultiLevel";
		public const string BaseSuffix = "Base"; // for fat cubes
		public const string WritebackSuffix = "Writeback"; // for fat cubes
		public const string ShadowSuffix = "Shadow"; // for fat cubes
	}

	/// <summary>
	/// Suffixes are appended to a base name, for example FINPER with BaseSuffix gives FINPER_BASE
	/// and with WritebackSuffix gives FINPER_WRITEBACK.
	/// </summary>
	public struct DefaultCubeDefinitionTableName
	{
		public const string AttributeDefs = "ATTRIBUTE_DEFS";
		public const string AttributeValuesBase = "ATTRIBUTE_VALUES_BASE";
		public const string Cubes = "CUBES";
		public const string CubesXDims = "CUBES_X_DIMS";
		public const string Roles = "ROLES";
		public const string DbRolePermissions = "DB_ROLE_PERMISSIONS";
		public const string CubeRolePermissions = "CUBE_ROLE_PERMISSIONS";
		public const string Dimensions = "DIMENSIONS";
		public const string MdxCubeCommand = "MDXCUBECOMMAND";
		public const string SysParams = "SYS_PARAMS";
		public const string Currency = "CURR_WRITEBACK"; // :: INTERNAL Only

		public const string LevelsSuffix = "_LEVELS";
		public const string MultiLevelSuffix = "_ML";
		public const string BaseSuffix = "_BASE"; // for fat cubes
		public const string WritebackSuffix = "_WRITEBACK"; // for fat cubes
		public const string ShadowSuffix = "_SHADOW"; // for fat cubes
	}
	#endregion

	#region MPC
	/// <summary>
	/// Values are distinct powers of two except MergeWritebackAndOlapProcess, so options can be
	/// combined with | and tested with &amp;.
	/// </summary>
	[Flags]
	public enum MpcProcessOption
	{
		ChangedDimensions = 1,		// process the dimensions which have changed since the last process was performed
		AllDimensions = 2, 			// process all dimensions that are used on the cube
		MergeWriteback = 4, 		// merges the writeback and base tables
		OlapProcess = 8, 			// run the cube process
		/// <summary>
		/// Equals MergeWriteback | OlapProcess (4 + 8), so checking for this value with a bitwise
		/// test is the same as asking for both steps together.
		/// </summary>
		MergeWritebackAndOlapProcess = 12,
		/// <summary>
		/// Can be combined with OlapProcess or MergeWritebackAndOlapProcess; per the note, OLAP
		/// processing is then still skipped, so a caller must test this bit before acting on
		/// OlapProcess.
		/// </summary>
		NeverDoOlapProcess = 16		// OLAP processing is never done no matter what other options are specified.
	}

	public enum MpcModelInfoType
	{
		Databases,
		Cubes,
		Dimensions,
		Datasources,
		Roles,
		CellCalcs,
		MemberCalcs,
		Attributes,
		NamedSets,
		Partitions
	}

	/// <summary>
	/// Each value is a separate bit so several changes can be recorded in one value; None (0) means
	/// no bit is set, and testing for it with &amp; always yields zero, so compare for equality
	/// instead.
	/// </summary>
	[Flags]
	public enum DimensionState
	{
		None						= 0x0, /// Edits do not effect the structure of the dimension - Do not requires new cube.
		ChangeType					= 0x1,	/// Changes to the members visibility (AccountType) - Requires new cube.
		ChangeAllLevel				= 0x2,	/// Changes to the all level name - Requires new cube.
		DeleteMember				= 0x4,	/// Deleting dimension members - Requires new cube.
		AddParentChildMember		= 0x8,	/// Adding members to the Parent-Child dimensions - Requires new cube.
		ChangeMemberProperty		= 0x10, /// Changes to member's custom properties (column type or column name) - Requires new cube.
		ChangeUnaryOperator			= 0x20, /// Move Move member in Parent-Child dimension - Requires new cube.
		ChangeCustomRollup			= 0x40, /// Changes to custom rollups of financial dimensions - Requires new cube.
		ChangeLevelNamingTemplate	= 0x80, /// Changes to Naming Templates of Multi Level and Parent-Child dimensions - Requires new cube.
		AddLevel					= 0x100, /// Changes to structure in a multilxevel dimension - Requires new cube.
		ChangeMemberParent			= 0x200, /// Move member in Multilevel dimension - Requires new cube.
		AddMultiLevelMember			= 0x400, /// Adding members to the multi level dimension - Requires new cube 'cos of pathing to unbalance member.
		AddSharedMember				= 0x800, /// Adding Shared Members to dimensions - Shared members that require the replication of attributes required the cube to be processed.
		/// <summary>
		/// 0x1000 is not assigned; any new flag must use a bit not already taken so combined values
		/// stay unambiguous.
		/// </summary>
		ChangeMemberName			= 0x2000,
		RebuildEntireDimension		= 0x4000
	}
	#endregion
}
namespace Ixritra.PM.Olap.Constants
{
	/// <summary>
	/// Attribute keys stored as plain strings; lookups match on exact text, so a change here must
	/// match the stored data.
	/// </summary>
	public struct AttributeType // :: Only constants at the moment that are used multiple times in BPi.Olap.dll
	{
		public const string AccountType = "AccountType";
		public const string AccountSign = "AccountSign";
		public const string AllLevel = "AllLevel";
		public const string CurrencySymbol = "CurrencySymbol";
		public const string Desc = "Desc";
		public const string Description = "Description";
		public const string DefaultCurrency = "DefaultCurrency";
		public const string DimMembers = "DIM_MEMBERS";
		public const string DimShape = "DimShape";
		public const string DimTable = "DimTable";
		public const string DimType = "DimType";
		public const string FactTableCol = "FactTableCol";
		public const string Formula = "Formula";
		public const string FormulaType = "FormulaType";
		public const string HierName = "HierName";
		public const string ID = "ID";
		public const string Integer = "Integer";
		public const string LevelNameTemplate = "LevelNameTemplate";
		public const string MemberOptions = "MemberOptions";
		public const string Name = "Name";
		public const string Order = "Order";
		public const string OriginalMember = "OriginalMember";
		public const string PRFormat = "PRFormat";
		public const string Periodicity = "Periodicity";
		public const string RateID = "RateID";
		public const string RateSetType = "RateSetType";
		public const string RateType = "RateType";
		public const string RollupFormula = "RollupFormula";
		public const string RollupInAllDims = "RollupInAllDims";
		public const string RollupOperator = "RollupOperator";
		public const string String = "String";
		public const string TranslationType = "TranslationType";
		public const string UnaryRollups = "UnaryRollups";
		public const string VarianceType = "VarianceType";
	}

	/// <summary>
	/// Base names for fact tables; the table name suffixes from DefaultCubeDefinitionTableName are
	/// appended to these.
	/// </summary>
	public struct DefaultFactTableBaseName
	{
		public const string MPC = "FINPER";
		public const string MPCExchangeRates = "XCHANGE";
		public const string StrategyManagement = "PLANFACT";
		public const string Planning = "FACTTABLE";
	}

	#region TraceCategory
	/// <summary>
	/// Category strings are compared as text by trace listeners, so renaming one silently separates
	/// its messages from existing filters.
	/// </summary>
	internal struct TraceCategory
	{
		public const string OlapServer = "OlapServer"; /// Provides base trace messages for implementors.
		public const string OlapToolsDso = "OlapToolsDso"; /// Standard messages and warnings for classes using DSO.
		public const string OlapToolsAmo = "OlapToolsAmo"; /// Standard messages and warnings for classes using AMO.
		public const string OlapToolsAlea = "OlapToolsAlea";
		public const string OlapClientToolsAS2000 = "OlapCli2000"; /// OlapClient messages and errors for AS2000.
		public const string OlapClientToolsAS2005 = "OlapCli2005"; /// OlapClient messages and errors for AS2005.
		public const string OlapClientToolsAlea = "OlapCliAlea"; /// OlapClient messages and errors for Alea.
	}
	#endregion TraceCategory
}
namespace Ixritra.PM.Olap.Constants.CubeDefinition
{
	#region AttributeDefs
	/// <summary>
	/// DIM_ID here must hold a value from DimensionsColumn.ID for the attribute to belong to a
	/// known dimension.
	/// </summary>
	public struct AttributeDefsColumn // SEQUENCE -> ORDER BY DIM_ID, ATTR_NAME
	{
		/// <summary>
		/// Same column name as CubesXDimsColumn.DimensionID and DimensionsColumn.ID, so joins can
		/// match on the column text.
		/// </summary>
		public const string DimensionID = "DIM_ID"; /// @DimensionID_t (foreign key to DIMENSIONS)
		public const string Name = "ATTR_NAME";	/// @AttributeName_t
		public const string Type = "ATTR_TYPE";		/// @AttributeType_t (e.g. Integer, String)
		public const string ColumnName = "COLUMN_NAME";
		public const string ColumnType = "COLUMN_TYPE";
	}
	#endregion AttributeDefs

	#region CubeRolePermissions
	public struct CubeRolePermissionsColumn // SEQUENCE ?
	{
		public const string RoleID = "ROLE_ID"; /// @RoleID_t (foreign key to ROLES)
		public const string CubeID = "CUBE_ID";	/// @CubeID_t (foreign key to CUBES)

		public const string EnforcementLocation = "ENFORCEMENTLOCATION";
		public const string Dimension = "DIMENSION";
		public const string Access = "ACCESS";
		public const string AllowDrillThrough = "ALLOWDRILLTHROUGH";
		public const string AllowLinking = "ALLOWLINKING";
		public const string AllowSqlQueries = "ALLOWSQLQUERIES";
		public const string CellRead = "CELLREAD";
		public const string CellReadContingent = "CELLREADCONTINGENT";
		public const string CellWrite = "CELLWRITE";
		public const string Process = "PROCESS";
		public const string ReadDefinition = "READDEFINITION";
	}
	#endregion CubeRolePermissions

	#region Cubes
	/// <summary>
	/// CUBE_ID is shared with CubesXDimsColumn, CubeRolePermissionsColumn and MdxCubeCommandColumn
	/// as the join column.
	/// </summary>
	public struct CubesColumn // SEQUENCE -> ORDER BY CUBE_NAME, CUBE_ID
	{
		public const string ID = "CUBE_ID";	/// @CubeID_t - In BPi Cube Browser, this was AS.CUBE_CODE. Users have no way of knowing CUBE_CODE, not even admins.
		/// The name of the cube.  Can contain alphanums, spaces, hyphens, underscores, asterisks and pluses. // Name of cube in DSO; the CUBE TYPE attribute defines what the source database is.
		/// Valid names begin with a letter, but do not contain periods (.), exclamations (!), semicolons (;), asterisks (*), colons (:), forward slashes (/), backslashes (\), backticks (`), apostrophes ('), single-quotes ('), or angle brackets (< or >). Additionally, keywords like 'cube', 'dimension', 'key', 'member', 'measure', and 'level' are disallowed.
		public const string Name = "CUBE_NAME";	/// @TableName_t
		public const string Description = "CUBE_DESC"; /// @Description_t

		/// The Visual Basic expression for the fact (or base fact in the case of Fat Cubes) table
		public const string FactTableName = "FACT_TABLE"; /// @FactTableName_t - note for Fat Cubes that this is the _BASE moniker.
		public const string Type = "CUBE_TYPE"; /// @ItemCode_t - replacing Constants.CubeType
		/// <summary>
		/// Unlike the other column names this one is mixed case; lookups that compare
		/// case-sensitively must use it exactly as written.
		/// </summary>
		public const string IgnoreCmdSave = "IgnoreCmdSave";
		public const string WriteEnabled = "WRITE_ENABLED";
	}
	#endregion Cubes

	#region CubesXDims
	/// <summary>
	/// Link table between cubes and dimensions; each row pairs one CUBE_ID with one DIM_ID.
	/// </summary>
	public struct CubesXDimsColumn // SEQUENCE ?
	{
		public const string CubeID = "CUBE_ID";	/// @CubeID_t (foreign key to CUBES)
		public const string DimensionID = "DIM_ID"; /// @DimensionID_t (foreign key to DIMENSIONS)
		/// The order of the dimension within the cube - See notes for <see cref="Ixritra.PM.Olap.OlapClient.CreateCube()"/>
		public const string DimensionOrder = "DIM_ORDER";
	}
	#endregion CubesXDims

	#region DbRolePermissions
	public struct DbRolePermissionsColumn // SEQUENCE ?
	{
		public const string RoleID = "ROLE_ID"; /// @RoleID_t (foreign key to ROLES)

		public const string EnforcementLocation = "ENFORCEMENTLOCATION";
		public const string Dimension = "DIMENSION";
		public const string Administer = "ADMINISTER";
		public const string Process = "PROCESS";
		public const string ReadDefinition = "READDEFINITION";
	}
	#endregion DbRolePermissions

	#region Dimension
	/// <summary>
	/// Member rows are read in MEM_ORDER, so that order decides member order in the built
	/// dimension.
	/// </summary>
	public struct DimensionColumn // SEQUENCE -> ORDER BY MEM_ORDER
	{
		public const string MemberID = "MEM_ID"; /// @ParentMemberID_t
		/// @MemberName_t - The name of the member. Can contain alphanums, spaces, hyphens, underscores, asterisks, parentheses, and pluses.
		/// Valid names begin with a letter, but do not contain periods (.), semi-colons (;), or, exclamation points (!)
		public const string Name = "MEM_NAME";
		/// @Description_t - This is used when using the member names written in BI Managers, where the text will appear on the report if $CBINFO.DescIn uses this attribute. It acts as a name magnet to point back at the member; therefore no new placements on PlanWeb is required if the Member name changes for things such as period descriptions (e.g. Week 1, Wk #1 etc)
		public const string Description = "MEM_DESC";
		/// @OriginalMemberID_t - The account number relates to PlanWeb's Copy Member Formulas via original member mapping;
		/// i.e. only those accounts with a non-empty ORIG_MEMBER value are copied when using Copy Member Formulas
		public const string OriginalMemberID = "ORIG_MEMBER";
	}
	#endregion Dimension

	#region Dimensions
	/// <summary>
	/// The ID column name is shared with AttributeDefsColumn and CubesXDimsColumn.
	/// </summary>
	public struct DimensionsColumn // SEQUENCE -> ORDER BY DIM_NAME, DIM_ID
	{
		// ? NVARCHAR(128) in UseCase1
		public const string ID = "DIM_ID"; /// @DimensionID_t
		public const string Name = "DIM_NAME"; /// @DimensionName_t
		public const string Description = "DIM_DESC"; /// @Description_t
		/// @ItemCode_t dimension type (e.g. manditory). See DimensionManager.cs
		public const string Type = "DIM_TYPE";
		/// @DimensionShape_t A value of SNOWFLAKE nests the Level 1 Dim Table within the Level 2 Dim Table; NORMAL indicates a one-level down relationship
		public const string Shape = "DIM_SHAPE";
		/// @ItemCode_t
		public const string TableName = "DIM_TABLE";
		public const string UseUnaryRollups = "UNARY_ROLLUPS";
		public const string AllLevel = "ALL_LEVEL";
		/// @ItemCode_t DEFAULT, SINGLE, MULTIPLE
		public const string LevelNaming = "LEVEL_NAMING";
		/// @BPiColumnName_t	- Note ColumnName only goes to VersionFactTable level
		public const string FactTableColumnName = "DIM_COL_NAME";
		// :: Actually "MEM_BALANCE" but using existing dimension column as it is unused for DimType="DynamicUnaryParentChild"
		public const string DimChanges = "DIM_CHANGES";
		/// @MemberUName_t
		public const string DefaultMember = "DEFAULT_MEM_UNAME";
		public const string CustomRollup = "CUST_ROLLUP";
	}
	#endregion Dimensions

	#region Levels
	/// <summary>
	/// Column names describe one row per level of a multi level dimension table.
	/// </summary>
	public struct LevelsColumn // SEQUENCE -> ORDER BY MEM_ID
	{
		public const string ID = "LEVEL_ID";
		public const string Order = "LEVEL_ORDER";
		/// @LevelType_t ???
		public const string Type = "LEVEL_TYPE";
		public const string ColumnName = "COL_NAME";
		public const string CustomRollup = "CUSTOM_ROLLUP";
		public const string LevelName = "LEVEL_NAME";
	}
	#endregion Levels

	#region MdxCubeCommand
	/// <summary>
	/// CMD_ORDER gives the order in which commands for a cube are listed or run; CUBE_ID links each
	/// command to its cube.
	/// </summary>
	public struct MdxCubeCommandColumn // SEQUENCE ?
	{
		/// @CommandName_t
		public const string Name = "CMD_NAME";
		public const string Type = "CMD_TYPE"; /// @ItemCode_t
		public const string Order = "CMD_ORDER";
		public const string Mdx = "MDX";
		public const string Description = "CMD_DESC";
		public const string CubeID = "CUBE_ID";
	}
	#endregion MdxCubeCommand

	#region Roles
	/// <summary>
	/// ROLE_ID is the key used by DbRolePermissionsColumn and CubeRolePermissionsColumn.
	/// </summary>
	public struct RolesColumn // SEQUENCE -> ORDER BY ROLE_NAME, ROLE_ID
	{
		public const string ID = "ROLE_ID";	/// @RoleID_t (foreign key to ROLES)
		public const string Name = "ROLE_NAME";
		public const string Description = "ROLE_DESC";
		public const string UserList = "USER_LIST";
	}
	#endregion Roles

	#region SysParams
	/// <summary>
	/// Holds name and value pairs, one parameter per row.
	/// </summary>
	public struct SysParamsColumn // SEQUENCE ?
	{
		public const string Name = "PARAM_NAME";
		public const string Value = "PARAM_VALUE";
	}
	#endregion SysParams
}
