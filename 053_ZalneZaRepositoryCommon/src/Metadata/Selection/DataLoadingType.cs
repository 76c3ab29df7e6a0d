/*
 * Defines the loading modes a content element can be asked for, as one data-contract enum in which
 * every member carries EnumMember so each can be serialized. No member sets a value, so each takes
 * its position counted from zero: NotLazyOnly is 0 and the last member, WithLazy, is 114. Adding
 * or reordering members shifts the number of every member after the change for any code that
 * stores or compares these values as integers.
 */
using System.Runtime.Serialization;

namespace ZalneZa.Repository.Common.Metadata.Selection
{
  /// <summary>
  /// The loading types of a content element.
  /// </summary>
  [DataContract]
  public enum DataLoadingType
  {
    /// <summary>
    /// The no lazy content element.
    /// </summary>
    [EnumMember]
    NotLazyOnly,
    /// <summary>
    /// The lazy content element.
    /// </summary>
    [EnumMember]
    LazyOnly,
    /// <summary>
    /// The lazy and no lazy content element.
    /// </summary>
    [EnumMember]
    Both,
    /// <summary>
    /// Only the identifiers (the Oracle driver's loading codes).
    /// </summary>
    [EnumMember]
    IdOnly,
    /// <summary>
    /// EagerLoading is 4 and LazyLoading below it is 5. They are separate values from Eager and
    /// Lazy further down, which are 34 and 60.
    /// </summary>
    [EnumMember]
    EagerLoading,
    [EnumMember]
    LazyLoading,
    // Members the engine (056) and the metadata object model (060) name.
    [EnumMember] Active,
    /// <summary>
    /// From here each member is one more than the line before, counting on from Active at 6: All is
    /// 7, AllData is 8, and so on.
    /// </summary>
    [EnumMember] All,
    [EnumMember] AllData,
    [EnumMember] AllRow,
    [EnumMember] Always,
    [EnumMember] AsNeededWithReferences,
    [EnumMember] Available,
    [EnumMember] Base,
    [EnumMember] Basic,
    [EnumMember] BasicProperties,
    [EnumMember] BasicWithSecurity,
    [EnumMember] Booking,
    [EnumMember] BusinessRule,
    [EnumMember] CacheOnly,
    [EnumMember] Checkout,
    [EnumMember] Complete,
    [EnumMember] CreateNewObjects,
    [EnumMember] DataFactory,
    [EnumMember] DataFromXSDs,
    [EnumMember] DataLoadingType_Shallow,
    [EnumMember] DataOnly,
    [EnumMember] DatabaseVersion,
    /// <summary>
    /// Default is only a name here and has the value 28. default(DataLoadingType) and an unset
    /// field are 0, which is NotLazyOnly.
    /// </summary>
    [EnumMember] Default,
    [EnumMember] Deferred,
    [EnumMember] Delayed,
    [EnumMember] Detailed,
    [EnumMember] DisableDuplicates,
    [EnumMember] DoNotLoadInstances,
    [EnumMember] Eager,
    [EnumMember] Essential,
    [EnumMember] Explicit,
    [EnumMember] FetchOptimized,
    [EnumMember] ForBrowsing,
    [EnumMember] FromCache,
    [EnumMember] FromDB,
    [EnumMember] Full,
    [EnumMember] FullData,
    [EnumMember] FullLoad,
    [EnumMember] FullLoading,
    [EnumMember] FullRefresh,
    [EnumMember] FullyLoadData,
    [EnumMember] FullyLoaded,
    [EnumMember] GlobalSelect,
    [EnumMember] Header,
    [EnumMember] HeaderLazyLoadingBlob,
    [EnumMember] Immediate,
    [EnumMember] IncludeLazyLoadingProperties,
    [EnumMember] IncludeLazyProperties,
    [EnumMember] InfoOnly,
    [EnumMember] InformativeOnly,
    [EnumMember] Inherit,
    [EnumMember] Initialization,
    [EnumMember] InitializePersistentData,
    [EnumMember] InstancesWithData,
    [EnumMember] Lazy,
    [EnumMember] LazyPropertiesOnly,
    [EnumMember] LightLoad,
    [EnumMember] List,
    [EnumMember] Load,
    [EnumMember] LoadAll,
    [EnumMember] LoadAndInit,
    [EnumMember] LoadDataOnly,
    [EnumMember] LoadImmediately,
    [EnumMember] LoadOnDemand,
    [EnumMember] LoadOnlyCollection,
    [EnumMember] LoadWithoutProperties,
    [EnumMember] LoadedWhenNeeded,
    [EnumMember] Loading_StateFullObject,
    [EnumMember] Local,
    [EnumMember] MergeExisting,
    [EnumMember] Minimal,
    [EnumMember] New,
    [EnumMember] Newest,
    [EnumMember] NoData,
    [EnumMember] NoHistory,
    [EnumMember] NoLoad,
    [EnumMember] NoPreReadingOfNeededData,
    [EnumMember] NoRefresh,
    [EnumMember] NoRefreshing,
    [EnumMember] NonLazy,
    /// <summary>
    /// None is 86, not 0, so a zero-initialised value never reads as None.
    /// </summary>
    [EnumMember] None,
    [EnumMember] Normal,
    [EnumMember] NotLoaded,
    [EnumMember] NotLoadedIfIdentified,
    [EnumMember] NotSpecified,
    [EnumMember] ObjectData,
    [EnumMember] OnDataSet,
    [EnumMember] OnDemand,
    [EnumMember] OnlyRequested,
    [EnumMember] OnlySelection,
    [EnumMember] Partial,
    [EnumMember] PartialWithDistinction,
    [EnumMember] PrefetchAllData,
    [EnumMember] PropertiesFromCache,
    [EnumMember] RawData,
    [EnumMember] Reference,
    [EnumMember] Regular,
    [EnumMember] ReplaceAll,
    [EnumMember] ReturnFullDataOnLoad,
    [EnumMember] Safe,
    [EnumMember] SelectNameUserStamp,
    [EnumMember] Selection,
    [EnumMember] Simple,
    [EnumMember] SmallOrQuick,
    [EnumMember] Standard,
    [EnumMember] SyncDefault,
    /// <summary>
    /// Undefined is 112 and is a declared member, so Enum.IsDefined returns true for it.
    /// </summary>
    [EnumMember] Undefined,
    [EnumMember] UserOptimized,
    /// <summary>
    /// WithLazy is the last member at 114. A member appended after it takes 115 and leaves every
    /// existing value unchanged.
    /// </summary>
    [EnumMember] WithLazy
  }
}
