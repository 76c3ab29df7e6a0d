// Stand-in for Analysis Management Objects (Microsoft.AnalysisServices): the enumerations the suite uses.
namespace Microsoft.AnalysisServices
{
	public enum ProcessType { ProcessDefault, ProcessFull, ProcessData, ProcessAdd, ProcessUpdate, ProcessIndexes, ProcessClear }
	public enum DimensionType { Regular, Time, Organization, Accounts, Currency, Rates, Scenario }
	public enum PartitionType { Data, Writeback }
	public enum StorageMode { Molap, Rolap, Holap }
	public enum ProcessingMode { Regular, LazyAggregations }
	public enum AnalysisState { Processed, PartiallyProcessed, Unprocessed }
	public enum AggregationType { Sum, Count, Min, Max, DistinctCount, None, AverageOfChildren, FirstChild, LastChild, FirstNonEmpty, LastNonEmpty, ByAccount, AddDimension, Weighted }
	public enum AttributeType { Regular, CaptionDescription }
	public enum AttributeUsage { Regular, Key, Parent }
	public enum UpdateOptions { Default, ExpandFull, AlterDependents }
	public enum TraceEventClass
	{
		CommandBegin, CommandEnd, DiscoverBegin, DiscoverEnd, Notification, SessionInitialize,
		ExecuteMdxScriptBegin, ExecuteMdxScriptCurrent, ExecuteMdxScriptEnd,
		ProgressReportBegin, ProgressReportCurrent, ProgressReportEnd, ProgressReportError
	}
	public enum TraceEventSubclass { NotAvailable, ReadData, BuildIndex, ExecuteSql, CreateIndexes }
}
namespace Microsoft.AnalysisServices
{
	public enum ReadAccess { None, Allowed }
	public enum WriteAccess { None, Allowed }
	public enum ReadDefinitionAccess { None, Basic, Allowed }
	public enum ReadSourceDataAccess { None, Allowed }
	public enum CellPermissionAccess { Read, ReadContingent, Write }
	public enum ScriptErrorHandlingMode { ScriptErrorHandlingMode_None, IgnoreNone, IgnoreAll }
	public enum HierarchyUniqueNameStyle { IncludeDimensionName, ExcludeDimensionName }
	public enum MeasureGroupAttributeType { Regular, Granularity }
	public enum MembersWithData { NonLeafDataVisible, NonLeafDataHidden }
	public enum RootIfValue { ParentIsBlankSelfOrMissing, ParentIsBlank, ParentIsSelf, ParentIsMissing }
	public enum MemberKeysUnique { NotUnique, Unique }
	public enum HideIfValue { Never, OnlyChildWithNoName, OnlyChildWithParentName, NoName, ParentName }
	public enum OrderBy { Key, Name, AttributeKey, AttributeName }
	public enum DiscretizationMethod { None, Automatic, EqualAreas, Clusters }
	public enum AggregationFunction { Sum, Count, Min, Max, DistinctCount, None, ByAccount, AverageOfChildren, FirstChild, LastChild, FirstNonEmpty, LastNonEmpty }
	public enum TraceColumn { EventClass, EventSubclass, CurrentTime, StartTime, EndTime, Duration, IntegerData, ObjectName, ObjectType, TextData, Error, Severity, Success }
}
