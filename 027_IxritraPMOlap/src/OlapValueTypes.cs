using System;


namespace Ixritra.PM.Olap
{
  // Struct definition required for converting string names to required OLAP values
  // for Server State Read, Write, Lock, Process.
  public struct OlapAttributeName
  {
    public const string AccountType    = "AccountType";
    /// <summary>
    /// The constant is named FormulaType, but the attribute string it holds is "Type".
    /// </summary>
    public const string FormulaType    = "Type";
    public const string OriginalMember = "OriginalMember";
    public const string HierarchyName  = "HierarchyName";
    public const string RollupOperator = "RollupOperator";
	/// <summary>
	/// The constant is named AccountSign, but the attribute string it holds is "NaturalSign".
	/// </summary>
	public const string AccountSign  = "NaturalSign";
    public const string VarianceType   = "VarianceType";
    public const string MemberDescription = "MemberDescription";
    public const string MemUsage       = "MemUsage";
    public const string MemOrder       = "MemOrder";
    public const string Formula        = "Formula";
  }

  public enum OlapAttributeType
  {
    AccountType,
    AccountSign,
    AllLevel,
	CurrencySymbol,
    Description,
    Desc,
    DefaultCurrency,
    DimMembers,
    DimShape,
    DimTable,
    DimType,
    FactTableCol,
    Formula,
    FormulaType,
    HierName,
    ID,
    Integer,
    LevelNameTemplate,
    MemberOptions,
    Name,
    Order,
    OriginalMember,
    PRFormat,
    Periodicity,
    RateID,
    RateSetType,
    RateType,
    RollupFormula,
    RollupInAllDims,
    RollupOperator,
    String,
    TranslationType,
    UnaryRollups,
    VarianceType,
    DIM_MEMBERS = DimMembers
  }

  public enum AggregationType
  {
    None,
    Sum,
    SUM = Sum,
    Weighted,
    AddDimension
  }

  public enum CalculationType
  {
    Member,
    Cell,
    NamedSet,
    Other,
    CellCalculation = Cell,
    Set = NamedSet
  }

  public enum CubeType
  {
    Unknown           = 0,
    Financial         = 1,
    ExchangeRates     = 2,
    Customer          = 3,
    Nominal           = Financial,
    Currency          = ExchangeRates,
    Distributed       = 4
  }

  public enum LockType
  {
    Read    = 0,
    Write   = 1,
    Process = 2,
    Processing = Process
  }

  /// <summary>
  /// These are flag values: None is 0, and combining both options gives 3.
  /// </summary>
  public enum OlapProcessOption
  {
    None        = 0,
    RefreshData = (1 << 0),
    Full        = (1 << 1),
    ProcessDefault = RefreshData,
    ProcessFull    = Full,
    Add            = Full,
    Update         = RefreshData
  }

  public enum OlapPartitionType
  {
    Data,
    Writeback,
    Normal = Data,
    Writeable = Writeback,
    Future
  }

  public enum OlapProcessingMode
  {
    LazyAggregations = 0,
    Regular          = 1,
    Lazy             = LazyAggregations,
    Warm             = Regular
  }

  public enum OlapStorageMode
  {
    Rolap  = 0,
    Molap  = 1,
    Hybrid = 2,
    MOLAP  = Molap,
    Multidimensional = Molap,
    Relational = Rolap
  }

  public enum OlapDimensionShape
  {
    Flat        = 0,
    ParentChild = 1,
    MultiLevel  = 2,
    Attribute   = 3,
    FlattenedParentChild = 4,
    DIMSHAPE_FLAT = Flat,
    DIMSHAPE_PARENT_CHILD = ParentChild,
    DIMSHAPE_MULTILEVEL = MultiLevel
  }

  /// <summary>
  /// This enum is offset by one from OlapDimensionShape because Unknown takes 0, so convert shapes
  /// by name rather than by integer value.
  /// </summary>
  public enum MpcDimensionShape
  {
    Unknown     = 0,
    Flat        = 1,
    ParentChild = 2,
    MultiLevel  = 3
  }

  /// <summary>
  /// The values are explicit, which suggests they may be persisted or compared as integers; append
  /// new ones rather than renumbering.
  /// </summary>
  public enum OlapDimensionType
  {
    Period              = 0,
    Year                = 1,
    ExchangeRate        = 2,
    Schedule            = 3,
    Currency            = 4,
    OrganizationStructure = 5,
    Version             = 6,
    ExchangeRateSet     = 7,
    AccumulationMethod  = 8,
    Category            = 9,
    Other               = 10,
	AdjustedState       = 11,
	Measure				= 12,
	Scenario			= 13,
	PlanObject			= 14,
	Variable            = 15,
	Account             = 16,
	Regular             = 17,
	Unknown             = 18,
	Time                = Period,
	Rates               = ExchangeRate,
	Organization        = OrganizationStructure,
	DIMTYPE_PERIOD = Period, DIMTYPE_YEAR = Year, DIMTYPE_EXCHANGE_RATE = ExchangeRate, DIMTYPE_SCHEDULE = Schedule,
	DIMTYPE_CURRENCY = Currency, DIMTYPE_ORGSTRUCT = OrganizationStructure, DIMTYPE_VERSION = Version,
	DIMTYPE_EXCHANGE_RATE_SET = ExchangeRateSet, DIMTYPE_ACCUMULATION_METHOD = AccumulationMethod, DIMTYPE_CATEGORY = Category,
	DIMTYPE_OTHER = Other, DIMTYPE_ADJSTATE = AdjustedState, DIMTYPE_MEASURE = Measure, DIMTYPE_SCENARIO = Scenario,
	DIMTYPE_PLAN_OBJECT = PlanObject, DIMTYPE_VARIABLE = Variable
  }

  public enum OlapAction
  {
    // An action not defined in this enum.
    Unknown,

    // A dimension or a cube is being processed.
    Process,
    /// <summary>
    /// These values have no comment; Merge, Delete and DeleteOldAggregations relate to partition
    /// and aggregation maintenance.
    /// </summary>
    Merge,
    Delete,
    DeleteOldAggregations,
    // Some aggregations are being rebuilt in a data structure.
    Rebuild,
    // Modified OLAP data is being committed.
    Commit,
    // Modified OLAP data is being rolled back.
    Rollback,

    // Database indexes are being created.
    CreateIndexes,
    // A database table is being created.
    CreateTable,
    // Data is being inserted into a database table.
    InsertInto,
    // A database transaction.
    Transaction,
	
	// When synchronizing the dimension table structure between the client MD 
	// (the source of the new structure, for example from a .MPR) and the relational server.
	// Occurs just before updating the dimension tables so that proper primary keys can be assigned.
	Initialize,

    // A database view is being created.
    CreateView,
    /// <summary>
    /// These values are reported from server processing traces; only Unknown covers actions not
    /// listed here.
    /// </summary>
    WriteData,
    ReadData,
    Aggregate,
    ExecuteSQL,
    NowExecutingSQL,
    ExecuteModifiedSQL,
    Connecting,
    RowsAffected,
    Error,
    WriteAggsAndIndexes,
    WriteSegment,
    DataMiningProgress,
    CubeProcess,
    CubeProcessBegin,
    CubeProcessCommands,
    FileSegmented,
    OdcoriCounterOut,
    OdcoriFinish,
    OdcoriReset
  }

  public enum RoleEnforcementLocation
  {
    Client,
    Server
  }

  public enum RolePermissionKey
  {
    Access
  }

  public enum RolePermissionLevel
  {
    Read,
    ReadWrite,
    ReadAccess = Read,
    ReadWriteAccess = ReadWrite
  }

  public enum RoleUserType
  {
    WindowsUser,
    WindowsGroup,
    User = WindowsUser
  }

  public enum ReadDefinitionType
  {
    None,
    Basic,
    Allowed
  }
}
