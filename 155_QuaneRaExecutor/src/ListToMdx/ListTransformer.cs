/*
 * Turns a server list model into MDX: WITH-clause set and member definitions, the set expression
 * to place on an axis, and a dimension properties clause. Transform resets its outputs, escapes
 * the caller's member strings, takes the base set from SetTransformer or a cached session set,
 * then stacks stages for pick lists, root members, drill-down, expand or roll-up, hierarchizing,
 * caps, validation, sorting, search and ascendants. Each stage replaces m_strSet with an
 * expression built on the previous one, and definitions are kept in production order because later
 * ones name earlier ones. GetMDXStatement runs a fresh instance to return a whole query or one
 * part of it.
 */
namespace QuaneRa.Executor.ListToMdx {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Text;
    using QuaneRa.Executor.ListObjectModel;
    using EltaNor.Common;
    using EltaNor.Common.Extenders;
    using EltaNor.DatabaseInterfaces;
    using EltaNor.DatabaseObjectModel.Olap;
    /// <summary>
    /// One instance can serve several Transform calls. The outputs listed at the top of Transform
    /// are reset each time, while DynamicMode, DoubleQuotes, UsesFormula, SapDummyMemberUsed and,
    /// outside OleDb, MakeOneSet keep what earlier calls or callers left. The internal setters
    /// (UsePossibleOptimization, SortingAtEnd, FirstNamedLevel, OneDescendants, LateSorting,
    /// DoNotSortYetState) are not assigned meaningful values by Transform itself. Their values come
    /// from the collaborating transformers, which receive this instance during the set
    /// transformation and so steer the later stages.
    /// </summary>
    internal sealed class ListTransformer : IListTransformer {
        /// <summary>
        /// Supplies ApplicationInfo, whose Mapper application types decide whether the element cap
        /// and an otherwise empty definition list produce named sets, and FormulaEvaluator, which
        /// GetMDXStatement uses to resolve variables.
        /// </summary>
        private IObjectModelRoot m_root;
        /// <summary>
        /// When true, double quotes in member strings are doubled along with single quotes.
        /// Transform forces it off for the AS provider or in one-set mode. The level-by-level
        /// filter loops also switch it off around their FiltersTransformer calls and restore it
        /// afterwards.
        /// </summary>
        private Boolean m_bDynamicMode;
        /// <summary>
        /// Name that refers to the list's set: the session set name, the SetTransformer's named
        /// set, or the NeedHierarchize wrapper when that stage runs. It is not updated by the later
        /// stages that rename m_strSet.
        /// </summary>
        private String m_strLastDynamicSet;
        /// <summary>
        /// Concatenation of m_listNamedSets, built only at the very end of Transform, so it is
        /// empty while the stages are still running.
        /// </summary>
        private String m_strNamedSets;
        /// <summary>
        /// Each entry holds one or more complete definitions such as "  SET [__X_Y] As   '...' " or
        /// "  Member ... As '0'". Entries are joined in list order with no separator, so each
        /// carries its own spaces, and a set may only name sets from earlier entries or from its
        /// own entry.
        /// </summary>
        private List<String> m_listNamedSets;
        /// <summary>
        /// Current set expression or set name. Every stage wraps or renames what the previous stage
        /// left, so the order of stages in Transform decides the final nesting.
        /// </summary>
        private String m_strSet;
        private String m_strDimensionProperties;
        /// <summary>
        /// Null unless the list's member properties are enabled; then it holds the property table
        /// produced by MemberPropertiesTransformer.
        /// </summary>
        private DataTable m_listProperties;
        private List<List<String>> m_listPropertiesAndLevels;
        private String m_strCubeName;
        private ServerListModel m_olapList;
        /// <summary>
        /// Prefix for every generated set name "[__&lt;part&gt;_&lt;suffix&gt;]". It is the
        /// hierarchy unique name with brackets and single quotes removed, e.g. [Product].[Category]
        /// gives Product.Category and names like [__Product.Category_DrillDownInSet], or RowAxis
        /// when the list has no hierarchy.
        /// </summary>
        private String m_strPartOfSetName;
        /// <summary>
        /// Hierarchy unique name with single quotes doubled when DoubleQuotes is on, ready to sit
        /// inside a quoted set body.
        /// </summary>
        private String m_strHierarchyForMDX;
        /// <summary>
        /// Session sets created by this process, shared by all instances. The key is alias, cube
        /// unique name, hierarchy unique name and bracketed set name concatenated without
        /// separators, and the value is the set name. Entries are only added here; a hit skips the
        /// CREATE SESSION SET statement.
        /// </summary>
        private static Dictionary<String, String> m_sessionSets = new Dictionary<String, String>();
        /// <summary>
        /// Cap that applies only to the AS provider and only while the general cap is disabled; its
        /// default of 0 leaves it inactive even when enabled.
        /// </summary>
        private static Boolean m_bSAPMaxNumberOfElements = false;
        private static Int64 m_iSAPMaxNumberOfElements = 0;
        /// <summary>
        /// General cap on the number of list elements; when enabled with a value above 0 it wins
        /// over the AS-only cap for every provider. The default value 100 is unused while the flag
        /// stays false.
        /// </summary>
        private static Boolean m_bMaxNumberOfElements = false;
        private static Int64 m_iMaxNumberOfElements = 100;
        /// <summary>
        /// Shape of the base set, which decides how the root members, drill-down and expand stages
        /// are built. Transform itself only assigns NoOptimization, before the set transformation
        /// and again after a pick list intersect, so any other value reaches it through
        /// UsePossibleOptimization.
        /// </summary>
        internal enum PossibleOptimization {
            //The List will not be changed
            NoOptimization = 0,
            //NOT USED
            HierarchyIsInverted,
            //The list will be of the type {Hierarchy.Levels(1).Members} since there is no Filters and there is just 1 Structure Selection
            JustOneStructureSelection,
            //The list will be of the type {Level.Members} since the Aretf,actSet only contains 1 level
            OnlyNamedLevelsInStructureSelection,
            //The list will be of the type {Filters.Members} since we have to apply the Filters successively to all Levels
            OnlyFilterWithAnyStructureSelection,
            //ArtefactSet is replaced by Hierarchy{total}
            FullList
        }
        //0000 0001
        //0000 0010
        //0000 0100
        //0000 1111
        internal enum SearchBy {
            /// <summary>
            /// parameters.SearchBy is cast to this enum and compared by equality, never tested bit
            /// by bit. The three attribute values select the first, second or third configured
            /// member property. GetAscendants forces SearchBy_None, which skips the search stage
            /// entirely.
            /// </summary>
            SearchBy_None = 0, 
            SearchBy_Name = 1, 
            SearchBy_UniqueName = 2, 
            SearchBy_Attribute1 = 4, 
            SearchBy_Attribute2 = 8, 
            SearchBy_Attribute3 = 15
        }
        public Boolean DynamicMode {
            get {
                return this.m_bDynamicMode;
            }
            set {
                this.m_bDynamicMode = value;
            }
        }
        public IObjectModelRoot Root {
            get {
                return this.m_root;
            }
        }
        public String LastDynamicSet {
            get {
                return this.m_strLastDynamicSet;
            }
        }
        public String NamedSets {
            get {
                return this.m_strNamedSets;
            }
        }
        public List<String> ListNamedSets {
            get {
                return this.m_listNamedSets;
            }
        }
        public String Set {
            get {
                return this.m_strSet;
            }
        }
        public String DimensionProperties {
            get {
                return this.m_strDimensionProperties;
            }
        }
        public DataTable Properties {
            get {
                return this.m_listProperties;
            }
        }
        public List<List<String>> PropertiesAndLevels {
            get {
                return this.m_listPropertiesAndLevels;
            }
        }
        public String CubeName {
            get {
                return this.m_strCubeName;
            }
        }
        /// <summary>
        /// The model passed to the last Transform. GetAttributeUniqueName, IsAttributeNumeric and
        /// the level lookups read cube, dimension, hierarchy and member properties from it.
        /// </summary>
        public ServerListModel OlapList {
            get {
                return this.m_olapList;
            }
        }
        /// <summary>
        /// Transform overwrites this from the hierarchy name, so a value set before Transform does
        /// not survive. Setting it afterwards only affects readers that use it later.
        /// </summary>
        public String PartOfSetName {
            get {
                return this.m_strPartOfSetName;
            }
            set {
                this.m_strPartOfSetName = value;
            }
        }
        public String HierarchyForMDX {
            get {
                return this.m_strHierarchyForMDX;
            }
        }
        /// <summary>
        /// Lets the collaborating transformers report the base set's shape during the set
        /// transformation. The stages after the set transformation read the field directly.
        /// </summary>
        internal PossibleOptimization UsePossibleOptimization {
            get {
                return this.m_possibleOptimization;
            }
            set {
                this.m_possibleOptimization = value;
            }
        }
        private PossibleOptimization m_possibleOptimization;
        /// <summary>
        /// Turning the late sort off also drops the stored sorting, so enabling it again requires
        /// SortingAtEnd to be assigned once more before it has any effect.
        /// </summary>
        internal Boolean UseSortingAtEnd {
            get {
                return this.m_bUseSortingAtEnd;
            }
            set {
                this.m_bUseSortingAtEnd = value;
                if(this.m_bUseSortingAtEnd == false)
                    this.m_sortingAtEnd = null;
            }
        }
        private Boolean m_bUseSortingAtEnd;
        /// <summary>
        /// Transform nulls the field at its start, so only a value assigned during the same
        /// Transform call reaches the BreakHierarchy check and the final sorting stage, and both
        /// require UseSortingAtEnd to be true.
        /// </summary>
        internal QuaneRa.Executor.ListObjectModel.Sorting SortingAtEnd {
            set {
                this.m_sortingAtEnd = value;
            }
        }
        private QuaneRa.Executor.ListObjectModel.Sorting m_sortingAtEnd;
        /// <summary>
        /// Level expression used only when the fast root members are built for
        /// OnlyNamedLevelsInStructureSelection. Transform never assigns it, so it must be set
        /// before that branch runs; e.g. [G].[Country] gives "{[G].[Country].AllMembers}" on a
        /// non-AS provider with real measures.
        /// </summary>
        internal String FirstNamedLevel {
            set {
                this.m_strFirstNamedLevel = value;
            }
        }
        private String m_strFirstNamedLevel;
        /// <summary>
        /// Reset by Transform and then raised when the end sorting asks for it. While true, root
        /// members and drill-down are dropped and the drill and expand stages leave out their
        /// Hierarchize wrappers.
        /// </summary>
        public Boolean BreakHierarchy {
            get {
                return this.m_breakHierarchy;
            }
            set {
                this.m_breakHierarchy = value;
            }
        }
        Boolean m_breakHierarchy;
        /// <summary>
        /// Reset to false by Transform; any true value is set by a collaborator through this setter
        /// during the same call.
        /// </summary>
        public Boolean DependsOnData {
            get {
                return this.m_dependsOnData;
            }
            set {
                this.m_dependsOnData = value;
            }
        } //This value it's true if we have any Filter() or "ComplexFilter" or we are used a UniqueNameSearching()
        Boolean m_dependsOnData;
        public IOlapDatabase Database {
            get {
                return this.m_database;
            }
            set {
                this.m_database = value;
            }
        }
        private IOlapDatabase m_database;
        private Boolean m_canAddCalculatedMembers;
        /// <summary>
        /// Computed only for the AS provider with a database present. For other providers it keeps
        /// the last value, but bRealMeasures only consults it for AS.
        /// </summary>
        public Boolean CanAddCalculatedMembers {
            get {
                return this.m_canAddCalculatedMembers;
            }
        }
        private DatabaseDescriptor m_descriptor;
        public DatabaseDescriptor DbDescriptor {
            get {
                return this.m_descriptor;
            }
        }
        private QuaneRa.Executor.ListObjectModel.Descendants m_oneDescendants;
        /// <summary>
        /// A single Descendants selection reported during the set transformation. Transform resets
        /// it to null first, and the fast root members and the Adomd drill-to-level shape rebuild
        /// their MDX directly from its member, level and flag.
        /// </summary>
        internal QuaneRa.Executor.ListObjectModel.Descendants OneDescendants {
            get {
                return this.m_oneDescendants;
            }
            set {
                this.m_oneDescendants = value;
            }
        }
        private Boolean m_bRootMembers;
        /// <summary>
        /// Starts as parameters.RootMembers and is cleared when sorting breaks the hierarchy.
        /// Together with LevelsToExpand above 0 it enables the RootMembersWithParents stage.
        /// </summary>
        internal Boolean RootMembers {
            get {
                return this.m_bRootMembers;
            }
        }
        private Boolean m_bMakeOneSet;
        /// <summary>
        /// When true the list is produced as one inline expression in Set, without the final
        /// "[__part]" definition. Transform sets it from the OleDb version, and GetMDXStatement
        /// sets it for AllInOneSet. Several stages force it on only around a nested SetTransformer
        /// or SortingTransformer call and then restore it.
        /// </summary>
        internal Boolean MakeOneSet {
            get {
                return this.m_bMakeOneSet;
            }
            set {
                this.m_bMakeOneSet = value;
            }
        } 
        //This boolean is used often to decide if we include the Filters or un-gray the measures
        //If the ArtefactSet is JustOneTuple we don't want to para to optimize the Filters either to the CubeName
        //Actually we have to do the optimization because we ignore ComplexFilters and HierarchicalFilters
        //Maybe this is a BugFix and we have to explicitally re-check this constraint
        private Boolean m_bDoNotOptimizeFilters;
        /// <summary>
        /// True with a roll-up member, or for a plain list without root members, expand parent or
        /// drill-down array. It is false whenever root members, an expand parent or a drill-down
        /// array are present without a roll-up.
        /// </summary>
        internal Boolean DoNotOptimizeFilters {
            get {
                return this.m_bDoNotOptimizeFilters;
            }
        }
        /// <summary>
        /// SortLater is set by Transform when GetLevelForAlea is requested and makes the drill-down
        /// stages sort each drilled member's children with LateSorting. CutOffSortDone can only
        /// come from a collaborator through the setter, and it adds an extra Intersect with the
        /// root set around the children.
        /// </summary>
        public enum DoNotSortYet {
            DoNotSortYet_None = 0, 
            DoNotSortYet_SortLater, 
            DoNotSortYet_CutOffSortDone
        }
        private DoNotSortYet m_bDoNotSortYetState;
        internal DoNotSortYet DoNotSortYetState {
            get {
                return this.m_bDoNotSortYetState;
            }
            set {
                this.m_bDoNotSortYetState = value;
            }
        }
        private Sorting m_lateSorting;
        /// <summary>
        /// Reset to null for GetLevelForAlea; only a value set during the same call is used by the
        /// drill-down stages.
        /// </summary>
        internal Sorting LateSorting {
            get {
                return this.m_lateSorting;
            }
            set {
                this.m_lateSorting = value;
            }
        }
        private Boolean m_UsesFormula;
        /// <summary>
        /// Raised by Transform when any of the seven list values is a formula; Transform never
        /// lowers it.
        /// </summary>
        public Boolean UsesFormula {
            get {
                return this.m_UsesFormula;
            } 
            set {
                this.m_UsesFormula = value;
            }
        }
        private Boolean m_CalculatingAscendants;
        /// <summary>
        /// True when AdditionalOperation is GetAscendants. In that case DrilledDownMembers are the
        /// picked members and drilling is disabled.
        /// </summary>
        public Boolean CalculatingAscendants {
            get {
                return this.m_CalculatingAscendants;
            }
        }
        private String m_strPickedMembersNameForAscendants;
        /// <summary>
        /// Holds "[__&lt;part&gt;_PickedMembers]", the set the ascendants stage walks with
        /// Generate.
        /// </summary>
        public String PickedMembersNameForAscendants {
            get {
                return this.m_strPickedMembersNameForAscendants;
            }
        }
        List<String> m_strValiadatedMembers;
        /// <summary>
        /// Same list object as parameters.ValidatedMembers, already quote-escaped in place. It
        /// stays set from an earlier validating call until another one replaces it.
        /// </summary>
        public List<String> ValiadatedMembers {
            get {
                return this.m_strValiadatedMembers;
            }
        }
        private String m_strMeasureDimension;
        /// <summary>
        /// Unique name of the first measure dimension of the cube. When the lookup throws for any
        /// reason it falls back to Measures.
        /// </summary>
        public String MeasureDimension {
            get {
                return this.m_strMeasureDimension;
            }
        }
        private Boolean m_DoubleQuotes;
        /// <summary>
        /// On by default. Every definition body is wrapped in single quotes, so single quotes in
        /// member names, hierarchy names and search patterns are doubled while this is true.
        /// </summary>
        public Boolean DoubleQuotes {
            get {
                return this.m_DoubleQuotes;
            }
            set {
                this.m_DoubleQuotes=value;
            }
        }
        //The next variable is used to differentiate between Active Reports and List
        private Boolean m_HierarchizeUsed;
        /// <summary>
        /// Raised whenever a generated expression already contains Hierarchize. If it is still
        /// false at the end and the list is hierarchized or inverted, Transform adds the
        /// NeedHierarchize wrapper set.
        /// </summary>
        public Boolean HierarchizeUsed {
            set {
                this.m_HierarchizeUsed = value;
            }
            get {
                return this.m_HierarchizeUsed;
            }
        }
        //Used to indicate an error produced by any Drill Down member which actually it's not a member in the Hierarchy
        Boolean m_DynamicCalculationError;
        public Boolean DynamicCalculationError {
            get {
                return this.m_DynamicCalculationError;
            }
            set {
                this.m_DynamicCalculationError = value;
            }
        }
        /// <summary>
        /// Raised when the AS expand or roll-up stage adds the hidden TORVODEX_DUMMY_SAP member to
        /// its filter set. Transform never resets it, so it stays true for later calls on the same
        /// instance.
        /// </summary>
        public Boolean SapDummyMemberUsed {
            get;
            set;
        }
        /// <summary>
        /// Unique name of that hidden member, formed as the hierarchy unique name plus
        /// .[TORVODEX_DUMMY_SAP]; set only on that AS path.
        /// </summary>
        public String SapDummyMemberUniqueName {
            get;
            set;
        }
        public CalculationParameters Parameters {
            get {
                return this.m_parameters;
            }
        }
        /// <summary>
        /// Changes a static setting, so it affects every instance and every later Transform in the
        /// process.
        /// </summary>
        public static void SetSAPMaxNumberOfElements(Boolean bUse, Int64 iMax) {
            m_bSAPMaxNumberOfElements = bUse;
            m_iSAPMaxNumberOfElements = iMax;
        }
        /// <summary>
        /// Changes a static setting for every instance. With bUse true and iMax above 0 every list
        /// is cut to its first iMax members, whatever the provider.
        /// </summary>
        public static void SetMaxNumberOfElements(Boolean bUse, Int64 iMax) {
            m_bMaxNumberOfElements = bUse;
            m_iMaxNumberOfElements = iMax;
        }
        /// <summary>
        /// Only root and database are stored here. Descriptor, parameters and all outputs are
        /// assigned by Transform, so the output properties are empty until Transform runs.
        /// </summary>
        public ListTransformer(IObjectModelRoot root, IOlapDatabase database) {
            this.m_bDynamicMode = false;
            this.m_bMakeOneSet = false;
            this.m_root = root;
            this.m_database = database;
            this.m_DoubleQuotes = true;
        }
        /// <summary>
        /// Reads the descriptor that Transform stores, so it answers for the last transformed list.
        /// The result is NotSupported unless the provider is OleDb, the database reports optimized
        /// MDX functions and the version is at least AS2005. Then AS2005 maps to SimpleFilter,
        /// AS2008 to FilterOnCrossjoin, Version_2008R2 and later to ExtendedFilter, and any other
        /// version to NotSupported.
        /// </summary>
        public FilterFunctionSupport IsNewFilterFunctionSupported() {
            if(this.m_descriptor.Provider != ProviderType.OleDb || !this.Database.CanExecuteOptimizedMDXFunctions() || this.m_descriptor.Version < ServerVersion.AS2005)
                return FilterFunctionSupport.NotSupported;
            if(this.m_descriptor.Version == ServerVersion.AS2005)
                return FilterFunctionSupport.SimpleFilter;
            if(this.m_descriptor.Version == ServerVersion.AS2008)
                return FilterFunctionSupport.FilterOnCrossjoin;
            if(this.m_descriptor.Version >= ServerVersion.Version_2008R2)
                return FilterFunctionSupport.ExtendedFilter;
            return FilterFunctionSupport.NotSupported;
        }
        private CalculationParameters m_parameters;
        internal Boolean IgnoreDatafilters {
            get {
                return this.m_bIgnoreDatafilters;
            }
        }
        private Boolean m_bIgnoreDatafilters;
        /// <summary>
        /// Builds every output in one pass; results are read afterwards through Set, NamedSets,
        /// DimensionProperties, Properties and PropertiesAndLevels. The method writes into
        /// parameters: quotes in the member strings are escaped in place, SearchBy is cleared for
        /// GetAscendants, and DrilledDownMembers is nulled when sorting breaks the hierarchy. Each
        /// stage replaces m_strSet, so a new stage must go where the expression it wraps is already
        /// complete.
        /// </summary>
        public void Transform(ServerListModel list, CalculationParameters parameters, DatabaseDescriptor descriptor) {
            // Clear the outputs of any earlier call. m_bDynamicMode, m_DoubleQuotes,
            // m_UsesFormula, m_bMakeOneSet outside OleDb and the static caps are not touched here.
            this.m_strNamedSets = "";
            this.m_listNamedSets = new List<String>();
            this.m_strSet = "";
            this.m_strDimensionProperties = "";
            this.m_strCubeName = "";
            this.m_listProperties = null;
            this.m_listPropertiesAndLevels = null;
            this.m_bUseSortingAtEnd = false;
            this.m_sortingAtEnd = null;
            this.m_breakHierarchy = false;
            this.m_oneDescendants = null;
            this.m_dependsOnData = false;
            this.m_CalculatingAscendants = false;
            this.m_HierarchizeUsed = false;
            this.m_descriptor = descriptor;

            // Root members may be switched off again below when the end sorting breaks the
            // hierarchy.
            this.m_bRootMembers = parameters.RootMembers;
            this.m_olapList = list;
            this.m_strCubeName = (String)this.m_olapList.CubeUName;
            this.m_bDoNotSortYetState = DoNotSortYet.DoNotSortYet_None;
            this.m_bIgnoreDatafilters = parameters.IgnoreDataFilters;
            this.m_parameters = parameters;
            // OleDb up to AS2005 builds the list as one inline expression unless pick list members
            // are given, and later OleDb versions build named sets. Other providers keep the
            // current MakeOneSet value, which is false from the constructor unless GetMDXStatement
            // asked for AllInOneSet.
            if(this.m_descriptor.Provider == ProviderType.OleDb) {
                if(this.m_descriptor.Version <= ServerVersion.AS2005) {
                    this.m_bMakeOneSet = true;
                    if(parameters.PickListMembers != null)
                        this.m_bMakeOneSet = false;
                }
                else
                    this.m_bMakeOneSet = false;
            }
            // Takes the first entry of the cube's measure dimensions. A missing cube, an empty
            // collection or any other exception leaves the default Measures.
            this.m_strMeasureDimension = "Measures";
            try {
                IDimensions dims = this.m_database.Cubes[this.m_strCubeName].MeasureDimensions;
                IEnumerator en = dims.GetEnumerator();
                en.MoveNext();
                this.m_strMeasureDimension = ((IDimension)en.Current).UniqueName;
            } catch(Exception) {
                this.m_strMeasureDimension = "Measures";
            }
            // Any one of these seven list values typed as Formula marks the list as using
            // formulas.
            if(m_olapList.Alias.Type == QuaneRa.Executor.ListObjectModel.ValueType.Formula || m_olapList.CubeUName.Type == QuaneRa.Executor.ListObjectModel.ValueType.Formula ||
               m_olapList.DimensionUName.Type == QuaneRa.Executor.ListObjectModel.ValueType.Formula || m_olapList.HierarchyUName.Type == QuaneRa.Executor.ListObjectModel.ValueType.Formula ||
               m_olapList.Distinct.Type == QuaneRa.Executor.ListObjectModel.ValueType.Formula || m_olapList.Hierarchized.Type == QuaneRa.Executor.ListObjectModel.ValueType.Formula ||
               m_olapList.InvertHierarchy.Type == QuaneRa.Executor.ListObjectModel.ValueType.Formula) {
                UsesFormula = true;
            }
            //First we put the special case with 2 doublequotes
            if(m_DoubleQuotes) {
                // Escaping is done in place on the caller's strings and arrays before any of them
                // is copied into MDX. Single quotes are doubled because every definition body sits
                // inside '...', and in DynamicMode double quotes are doubled too. A second
                // Transform with the same parameters escapes again, so [P].[Kid's] becomes
                // [P].[Kid''s] and then [P].[Kid''''s].
                if(parameters.ParentToExpand != null) {
                    parameters.ParentToExpand = parameters.ParentToExpand.Replace("'", "''");
                    if(DynamicMode)
                        parameters.ParentToExpand = parameters.ParentToExpand.Replace("\"", "\"\"");
                }
                if(parameters.RollUpMember != null) {
                    parameters.RollUpMember = parameters.RollUpMember.Replace("'", "''");
                    if(DynamicMode)
                        parameters.RollUpMember = parameters.RollUpMember.Replace("\"", "\"\"");
                }
                if(parameters.PickListMembers != null) {
                    for(Int32 iIndex = 0; iIndex < parameters.PickListMembers.Length; iIndex++) {
                        parameters.PickListMembers[iIndex] = parameters.PickListMembers[iIndex].Replace("'", "''");
                        if(DynamicMode)
                            parameters.PickListMembers[iIndex] = parameters.PickListMembers[iIndex].Replace("\"", "\"\"");
                    }
                }
                if(parameters.DrilledDownMembers != null) {
                    for(Int32 iIndex = 0; iIndex < parameters.DrilledDownMembers.Length; iIndex++) {
                        parameters.DrilledDownMembers[iIndex] = parameters.DrilledDownMembers[iIndex].Replace("'", "''");
                        if(DynamicMode)
                            parameters.DrilledDownMembers[iIndex] = parameters.DrilledDownMembers[iIndex].Replace("\"", "\"\"");
                    }
                }
            }
            // GetAscendants turns DrilledDownMembers into the start set of the ascendants stage
            // and disables searching. ValidateListOfMembers needs a non-null ValidatedMembers
            // list; it escapes the non-null entries the same way as above and keeps a reference to
            // the caller's list.
            if(parameters.AdditionalOperation == AdditionalOperation.GetAscendants) {
                this.m_CalculatingAscendants = true;
                parameters.SearchBy = (Int32)ListTransformer.SearchBy.SearchBy_None;
            } else if(parameters.AdditionalOperation == AdditionalOperation.ValidateListOfMembers) {
                for(Int32 iIndex = 0; iIndex < parameters.ValidatedMembers.Count; iIndex++) {
                    if(parameters.ValidatedMembers[iIndex] != null && m_DoubleQuotes) {
                        parameters.ValidatedMembers[iIndex] = parameters.ValidatedMembers[iIndex].Replace("'", "''");
                        if(DynamicMode)
                            parameters.ValidatedMembers[iIndex] = parameters.ValidatedMembers[iIndex].Replace("\"", "\"\"");
                    }
                }
                this.m_strValiadatedMembers = new List<String>();
                this.m_strValiadatedMembers = parameters.ValidatedMembers;
                // Sorting at end is enabled here but disabled again at the validating stage before
                // the sort would run. For validation it therefore only feeds the BreakHierarchy
                // check below.
                this.m_bUseSortingAtEnd = true;
            }
            // One-set mode and the AS provider never build in DynamicMode, whatever the caller
            // set.
            if(this.m_descriptor.Provider == ProviderType.AS || this.m_bMakeOneSet)
                this.m_bDynamicMode = false;
            // A hierarchy name such as [Product].[Category] yields the part name Product.Category.
            if(this.m_olapList.HierarchyUName.Value.Length > 0)
                this.m_strPartOfSetName = ((String)this.m_olapList.HierarchyUName).Replace("[", "").Replace("]", "");
            else
                this.m_strPartOfSetName = "RowAxis";
            String strHierarchy = (String)this.m_olapList.HierarchyUName;
            // Single quotes are removed from the part name because it becomes part of set names.
            // In the hierarchy text they are doubled instead, because that text is placed inside
            // quoted set bodies.
            if(m_DoubleQuotes) {
                this.m_strPartOfSetName = this.m_strPartOfSetName.Replace("'", "");
                strHierarchy = strHierarchy.Replace("'", "''");
            }
            this.m_strHierarchyForMDX = strHierarchy;
            // Reset before the set transformation, which is the only place a different value can
            // come from.
            this.m_possibleOptimization = PossibleOptimization.NoOptimization;
            // Root members, an expand parent, a roll-up member or any drill-down array, even an
            // empty one, request the late sort. GetLevelForAlea is the exception, because it sorts
            // inside the drill-down stage through LateSorting instead.
            if(this.m_bRootMembers ||
                ((parameters.ParentToExpand != null && parameters.ParentToExpand.Length > 0) ||
                ((parameters.RollUpMember != null && parameters.RollUpMember.Length > 0) ||
                parameters.DrilledDownMembers != null))) {
                if(parameters.GetLevelForAlea == false)
                    this.m_bUseSortingAtEnd = true;
            }
            // Clears any LateSorting left from an earlier call, so only a value assigned during
            // this call is used by the drill-down stages.
            if(parameters.GetLevelForAlea) {
                this.m_bDoNotSortYetState = DoNotSortYet.DoNotSortYet_SortLater;
                this.LateSorting = null;
            }
            //The next constraint it's very implct, we have to take all the steps in our code to avoid searching in the Level()
            if(parameters.RollUpMember != null && parameters.RollUpMember.Length > 0)
                this.m_bDoNotOptimizeFilters = true;
            else if(this.m_bRootMembers == false && parameters.ParentToExpand == null && parameters.DrilledDownMembers == null)
                this.m_bDoNotOptimizeFilters = true;
            else
                this.m_bDoNotOptimizeFilters = false;
            // Only the AS provider asks the database. The answer switches the AS branches between
            // AddCalculatedMembers forms and plain .Members through bRealMeasures.
            if(this.m_descriptor.Provider == ProviderType.AS && this.m_database != null)
                this.m_canAddCalculatedMembers = this.m_database.CanAddCalculatedMembers(this.m_strCubeName);
            // Shared buffer for all definitions. Each stage appends a definition, adds
            // sb.ToString() to m_listNamedSets and clears the buffer with Length = 0; any text
            // left in sb without a flush becomes the prefix of the next entry.
            StringBuilder sb = new StringBuilder(4096);
            //Need to pick the Set to do the ascending
            if(this.m_CalculatingAscendants) {
                // Defines the marker member [TORVODEX_NEXT_MEMBER] with value 0 and the picked
                // members set from DrilledDownMembers, which must be non-null here. With members
                // [A] and [B] and part name X the entry is "  SET [__X_PickedMembers] As   '{[A],
                // [B]}' "; an empty array gives '{}'.
                this.m_strPickedMembersNameForAscendants = "[__" + this.m_strPartOfSetName + "_PickedMembers]";
                this.m_listNamedSets.Add("member " + (String)this.m_olapList.HierarchyUName + ".[TORVODEX_NEXT_MEMBER] as '0'");
                sb.Append("  SET ");
                sb.Append(this.m_strPickedMembersNameForAscendants);
                sb.Append(" As   '");
                sb.Append("{");
                if(parameters.DrilledDownMembers.Length > 0) {
                    sb.Append(parameters.DrilledDownMembers[0]);
                    for(Int32 iIndex = 1; iIndex < parameters.DrilledDownMembers.Length; iIndex++) {
                        sb.Append(", ");
                        sb.Append(parameters.DrilledDownMembers[iIndex]);
                    }
                }
                sb.Append("}' ");
                this.m_listNamedSets.Add(sb.ToString());
                sb.Length = 0;
            }
            // strSet holds what SetTransformer produced, either definitions or one expression.
            // strNamedSet is the name the later stages treat as the list, and strRootSet is the
            // set that limits which members may appear. They start equal and drift apart as stages
            // intersect or rename.
            String strSet = "";
            String strNamedSet = "";
            String strRootSet = "";
            Boolean bIsSessionSet = false;
            //We check if the simple set it's the exact replication of a Session Set
            //To check that we use a dictionary where we have the name of the Alias
            //the Cube, the Inner hierarchy and the CustomMDX or objectId.
            //Once we verify that there is a Session Set with a specific name we test if it's the same
            if(this.m_descriptor.Provider == ProviderType.Adomd || this.m_descriptor.Provider == ProviderType.OleDb) {//We can create a Session Set
                // Applies only to Adomd and OleDb, only without pick list members, and only when
                // the custom MDX starts with "use session set:" in any letter case. The 16 prefix
                // characters are cut off and the rest is the name, bracketed unless it starts with
                // [. So "Use Session Set:Top" gives [Top], a space after the colon stays as "[
                // Top]", and an empty rest makes strName[0] throw.
                if(parameters.PickListMembers == null &&
                   this.m_olapList.SimpleSet != null &&
                   this.m_olapList.SimpleSet.CustomMDX != null &&
                   this.m_olapList.SimpleSet.CustomMDX.MDX.Value != null &&
                   this.m_olapList.SimpleSet.CustomMDX.MDX.Value.ToLower().StartsWith("use session set:")) {
                    String strName = this.m_olapList.SimpleSet.CustomMDX.MDX.Value.Substring(16);
                    if(strName[0] != '[')
                        strName = '[' + strName + ']';
                    // A hit means an earlier Transform in this process already created the set, so
                    // nothing is defined again. In one-set mode the name itself is the set;
                    // otherwise strSet is empty and only the name is used by the stages below.
                    if(m_sessionSets.ContainsKey((String)this.m_olapList.Alias + (String)this.m_olapList.CubeUName + (String)this.m_olapList.HierarchyUName + strName)) {
                        if(this.m_bMakeOneSet)
                            strSet = strName;
                        else
                            strSet = "";
                        this.m_strLastDynamicSet = strName;
                        strNamedSet = strName;
                        strRootSet = strName;
                        bIsSessionSet = true;
                    } else {
                        // Builds the body with MakeOneSet forced on for the SetTransformer call
                        // and sends "CREATE SESSION SET [cube].[name] as '<body>'". The key is
                        // recorded only when ExecuteQueryNoResult returns true. A false result or
                        // any exception leaves bIsSessionSet false, so the normal path below
                        // transforms the set again, and MakeOneSet is restored in every case.
                        Boolean bOldMakeOneSet = this.m_bMakeOneSet;
                        this.m_bMakeOneSet = true;
                        SetTransformer setTrans = new SetTransformer();
                        setTrans.Transform(this, this.m_olapList.SimpleSet);
                        String strCubeName = (String)this.m_olapList.CubeUName;
                        if(strCubeName[0] != '[')
                            strCubeName = '[' + strCubeName + ']';
                        String strMDXCreateSessionSet = "CREATE SESSION SET " + strCubeName + '.' + strName + " as '" + setTrans.Result + "'";
                        try {
                            if(this.m_database.ExecuteQueryNoResult(strMDXCreateSessionSet)) {
                                m_sessionSets.Add(((String)this.m_olapList.Alias) + ((String)this.m_olapList.CubeUName) + ((String)this.m_olapList.HierarchyUName) + strName, strName);
                                // Whether the bare name becomes strSet follows the caller's
                                // original MakeOneSet, not the value forced for the body.
                                if(bOldMakeOneSet)
                                    strSet = strName;
                                else
                                    strSet = "";
                                this.m_strLastDynamicSet = strName;
                                strNamedSet = strName;
                                strRootSet = strName;
                                bIsSessionSet = true;
                            }
                        } catch(Exception) {
                        }
                        this.m_bMakeOneSet = bOldMakeOneSet;
                    }
                }
            }
            // Normal path, also taken after a failed session set creation. Result becomes strSet,
            // and NamedSet becomes the list name, the root set and the last dynamic set.
            if(!bIsSessionSet) {
                SetTransformer setTrans = new SetTransformer();
                setTrans.Transform(this, this.m_olapList.SimpleSet);
                strSet = setTrans.Result;
                this.m_strLastDynamicSet = setTrans.NamedSet;
                strNamedSet = setTrans.NamedSet;
                strRootSet = setTrans.NamedSet;
            }
            //The Set will be formed by everything together
            if(this.m_bMakeOneSet) {
                // In one-set mode Result is a whole expression, so it becomes the current set, the
                // root and the list name, and no base definitions are emitted.
                this.m_strSet = strSet;
                strRootSet = strSet;
                strNamedSet = strSet;
            }
            //Otherwise the Set will be referenced by all the elements defined
            if(!this.m_bMakeOneSet)
                sb.Append(strSet);
            if(parameters.PickListMembers != null) {
                if(this.m_possibleOptimization == PossibleOptimization.FullList && strRootSet.Length == 0)
                    sb.Append(strSet);
                // Restricts the list to the picked members. With part name X and root set [R],
                // members [P].[A] and [P].[B] give "  SET [__X_PickListMembers] as
                // 'Intersect([R],{[P].[A],[P].[B]})'". The intersect becomes both root and list
                // name, and the optimization is reset, so the later stages build on it like on an
                // unoptimized set.
                String PickListIntersect = "[__" + this.m_strPartOfSetName + "_PickListMembers]";
                Boolean bFirstPickListMember = false;
                sb.Append("  SET ");
                sb.Append(PickListIntersect);
                sb.Append(" as   '");
                //intersect(NamedSet,{member1}),{member2}
                sb.Append("Intersect(");
                sb.Append(strRootSet);
                sb.Append(",{");
                for(Int32 iIndex = 0; iIndex < parameters.PickListMembers.Length; iIndex++) {
                    if(bFirstPickListMember)
                        sb.Append(",");
                    else
                        bFirstPickListMember = true;
                    sb.Append(parameters.PickListMembers[iIndex]);
                }
                sb.Append("})'");
                this.m_listNamedSets.Add(sb.ToString());
                sb.Length = 0;
                strRootSet = PickListIntersect;
                strNamedSet = PickListIntersect;
                this.m_possibleOptimization = PossibleOptimization.NoOptimization;
            }
            //if the RootSet contains special members we have to expand them always to their children
            Boolean bRealMeasures = false;
            // Providers that can return calculated members alongside stored ones. For them the
            // stages use .AllMembers or AddCalculatedMembers(...) instead of plain .Members, and
            // AS counts only when the cube allows calculated members.
            if(this.m_descriptor.Provider == ProviderType.OleDb ||
               this.m_descriptor.Provider == ProviderType.Msxml ||
               this.m_descriptor.Provider == ProviderType.Analysis ||
               this.m_descriptor.Provider == ProviderType.Adomd ||
               (this.m_descriptor.Provider == ProviderType.AS && CanAddCalculatedMembers)) {
                bRealMeasures = true;
            }
            //If the Set is full list we query the Hierarchy, in order to retrieve all the members in a List
            if(this.m_possibleOptimization == PossibleOptimization.FullList && strRootSet.Length == 0) {
                // A FullList with no named root is replaced by every member of the hierarchy:
                // "AddCalculatedMembers([H])" on AS, "[H].AllMembers" for the other real-measure
                // providers, and "[H].Members" otherwise.
                strRootSet = strHierarchy;
                if(bRealMeasures) {
                    if(this.m_descriptor.Provider == ProviderType.AS)
                        strRootSet = "AddCalculatedMembers(" + strRootSet + ")";
                    else
                        strRootSet += ".AllMembers";
                } else
                    strRootSet += ".Members";
                strNamedSet = strRootSet;
            }
            // The hierarchy is broken when the end sorting says so or when any Custom criterion
            // contains basc or bdesc in any letter case; the first such criterion ends the scan.
            // Transform nulled the sorting at its start, so this only fires for sorting assigned
            // during the set transformation.
            if(this.m_bUseSortingAtEnd && this.m_sortingAtEnd != null) {
                this.m_breakHierarchy = this.m_sortingAtEnd.BreakHierarchy.Value;
                if(this.m_sortingAtEnd.Criterias != null && this.m_sortingAtEnd.Criterias.Count > 0) {
                    for(Int32 iIndex = 0; iIndex < this.m_sortingAtEnd.Criterias.Count; iIndex++) {
                        if(this.m_sortingAtEnd.Criterias[iIndex].SortBy == QuaneRa.Executor.ListObjectModel.SortBy.Custom) {
                            String strCustomMDX = ((String)this.m_sortingAtEnd.Criterias[iIndex].CustomMDX).ToLower();
                            if(strCustomMDX.IndexOf("basc") != -1 || strCustomMDX.IndexOf("bdesc") != -1) {
                                this.m_breakHierarchy = true;
                                break;
                            }
                        }
                    }
                }
            }
            //Change the RootMembers if BreakHierarchy is also true
            if(this.m_bRootMembers && this.m_breakHierarchy)
                this.m_bRootMembers = false;
            //Change the parameters in order to not trying to Drill Down if we are breaking the Hierarchy
            if(parameters.DrilledDownMembers != null && this.m_breakHierarchy)
                parameters.DrilledDownMembers = null;
            // Sorting that breaks the hierarchy has already dropped root members and drill-down
            // before these flags are taken, so the later stages see neither.
            Boolean bLevelsToDrillDown = (parameters.DrilledDownMembers != null);
            Boolean bParentToExpand = parameters.ParentToExpand != null && parameters.ParentToExpand.Length > 0;
            Boolean bRollupMember = parameters.RollUpMember != null && parameters.RollUpMember.Length > 0;
            // Read from the list's SecureForDrillDown. Together with FullList it selects the
            // simpler drill-down and expand shapes, which take children directly instead of the
            // visible-descendant sets.
            Boolean bUseDistinctCalculatedMembers = this.m_olapList.SecureForDrillDown.Value;
            // While calculating ascendants DrilledDownMembers are the picked members rather than
            // members to drill, so the drill-down stage is skipped.
            if(this.m_CalculatingAscendants)
                bLevelsToDrillDown = false;
            // Root members are needed for RootMembers, for any roll-up, and for drill-down outside
            // GetLevelForAlea. Drill-down with GetLevelForAlea and no root members leaves this
            // false, so strRootMembersSet stays empty and is never unioned in.
            Boolean bNeedRootMembers = this.m_bRootMembers;
            if(bRollupMember)
                bNeedRootMembers = true;
            if(bLevelsToDrillDown && parameters.GetLevelForAlea == false)
                bNeedRootMembers = true;
            List<String> strLevels = null;
            // Unique names of the hierarchy's levels. Index 0 is used as the top level and the
            // last index as the leaf level. The AS ancestor lists check for null, while the
            // level-by-level filter stages take Count directly and so need a non-null list.
            strLevels = ServerListExecutor.GetLevels(this.m_database, this.OlapList.CubeUName.Value, this.OlapList.DimensionUName.Value, this.OlapList.HierarchyUName.Value);
            String strRootMembersSet = "";
            String strSecureRootMembersSet = "";
            // GetLevelForAlea defines the marker member [TORVODEX_NEXT] with value 0.
            // strSecureRootMembersSet holds its name so the drill-down stages can append it after
            // each drilled member's children, unless a secure root members set replaces the name
            // below.
            if(parameters.GetLevelForAlea) {
                sb.Append("  Member ");
                strSecureRootMembersSet = (String)this.m_olapList.HierarchyUName + ".[TORVODEX_NEXT]";
                sb.Append(strSecureRootMembersSet);
                sb.Append(" As '0'");
                this.m_listNamedSets.Add(sb.ToString());
                sb.Length = 0;
            }
            //RootMembers
            if(bNeedRootMembers) {
                // Fast root members replace the secure ones only when the list has
                // SecureForDrillDown or an optimization other than
                // OnlyFilterWithAnyStructureSelection, and no levels are to be expanded. E.g.
                // JustOneStructureSelection with LevelsToExpand 0 builds only _RootMembers_Fast,
                // while the same with LevelsToExpand 2 keeps the secure set. In that second case a
                // FullList with an empty buffer first puts the base set text into sb.
                Boolean bUseFastRootMembers = false;
                Boolean bUseSecureRootMembers = true;
                if(bUseDistinctCalculatedMembers || this.m_possibleOptimization != PossibleOptimization.NoOptimization) {
                    if(this.m_possibleOptimization != PossibleOptimization.OnlyFilterWithAnyStructureSelection) {
                        if(Int32.Equals(parameters.LevelsToExpand, 0)) {
                            bUseFastRootMembers = true;
                            bUseSecureRootMembers = false;
                        } else if(this.m_possibleOptimization == PossibleOptimization.FullList && sb.Length == 0)
                            sb.Append(strSet);
                    }
                }
                String strFastRootMembers = "";
                // The fast set becomes the current set and the root members set. Hierarchized
                // lists build its body from OneDescendants or from the optimization shape; other
                // lists use the drilled-down members or the named set.
                if(bUseFastRootMembers) {
                    sb.Append("  SET ");
                    strFastRootMembers = "[__" + this.m_strPartOfSetName + "_RootMembers_Fast]";
                    this.m_strSet = strFastRootMembers;
                    strRootMembersSet = strFastRootMembers;
                    sb.Append(strFastRootMembers);
                    sb.Append(" As   '");
                    if(this.m_olapList.Hierarchized) {
                        Boolean bNormalHierarchization = true;
                        // Outside AS, a Descendants selection reported during the set
                        // transformation is rebuilt directly from its member, level and flag
                        // instead of from the root set. Every recognised flag clears
                        // bNormalHierarchization; an empty member name leaves the normal shapes
                        // below in charge.
                        if(this.m_oneDescendants != null && this.m_descriptor.Provider != ProviderType.AS) {
                            String strMemberUName = (String)this.m_oneDescendants.MemberUName;
                            if(strMemberUName != null && strMemberUName.Length > 0) {
                                if(m_DoubleQuotes)
                                    strMemberUName = strMemberUName.Replace("'", "''");
                                // Level choice: a non-empty LevelUName is used as given, while an
                                // empty LevelUName or no level information at all means the member
                                // alone. A LevelDistance is measured from the member's own level,
                                // e.g. member [G].[EU] with distance 2 gives
                                // [H].Levels([G].[EU].Level.ordinal+(2)).
                                String strLevelUName = null;
                                Boolean bUseSelfLevel = false;
                                if(this.m_oneDescendants.LevelUName != null) {
                                    if(this.m_oneDescendants.LevelUName.Value.Length > 0) {
                                        strLevelUName = (String)this.m_oneDescendants.LevelUName;
                                        if(m_DoubleQuotes)
                                            strLevelUName = strLevelUName.Replace("'", "''");
                                    } 
                                    else
                                        bUseSelfLevel = true;
                                } else if(this.m_oneDescendants.LevelDistance != null && this.m_oneDescendants.LevelDistance.Value.Length > 0) {
                                    strLevelUName = (String)this.m_oneDescendants.LevelDistance;
                                    if(strLevelUName != null && strLevelUName.Length > 0)
                                        strLevelUName = strHierarchy + ".Levels(" + strMemberUName + ".Level.ordinal+(" + strLevelUName + "))";
                                } else
                                    bUseSelfLevel = true;
                                // Self level: the set is just the member, with no Hierarchize or
                                // Distinct wrapper.
                                if(bUseSelfLevel) {
                                    sb.Append("{");
                                    sb.Append(strMemberUName);
                                    sb.Append("}");
                                    bNormalHierarchization = false;
                                } else if(strLevelUName != null && strLevelUName.Length > 0) {
                                    // Hierarchize and Distinct are opened here and closed after
                                    // the switch, so these openings and the closings below must
                                    // stay in mirrored order.
                                    if(this.m_olapList.Hierarchized) {
                                        sb.Append("Hierarchize(");
                                        this.HierarchizeUsed = true;
                                    }
                                    if(this.m_olapList.Distinct)
                                        sb.Append("Distinct(");
                                    switch((DescendantsFlag)this.m_oneDescendants.Flag.Value) {
                                    // After: members one level below the named level under the
                                    // member. For member [G].[EU] and level [G].[Region] with real
                                    // measures the text is
                                    // "AddCalculatedMembers(Descendants([G].[EU],[H].Levels([G].[Region].ordinal+1),SELF))".
                                    case DescendantsFlag.After:
                                        //Descendants(MemberUName,DimensionUName.Hierarchies(HierarchyUName).Levels(LevelUName.ordinal+1),SELF),
                                        if(bRealMeasures)
                                            sb.Append("AddCalculatedMembers(");
                                        sb.Append("Descendants(");
                                        sb.Append(strMemberUName);
                                        sb.Append(",");
                                        sb.Append(strHierarchy);
                                        sb.Append(".Levels(");
                                        sb.Append(strLevelUName);
                                        sb.Append(".ordinal+1),SELF)");
                                        if(bRealMeasures)
                                            sb.Append(")");
                                        bNormalHierarchization = false;
                                        break;
                                    // Before keeps the member only when its level ordinal is below
                                    // the named level's, and SelfAndBefore also when it is equal.
                                    // A member on ordinal 1 against a level on ordinal 2 passes
                                    // both, and on ordinal 2 it passes only SelfAndBefore. Both
                                    // cases share this code, and the flag test below adds the "=".
                                    case DescendantsFlag.Before:
                                        //Filter({MemberUName},MemberUName.Level.Ordinal < LevelUName.Ordinal)
                                    case DescendantsFlag.SelfAndBefore:
                                        //Filter({MemberUName},MemberUName.Level.Ordinal <= LevelUName.Ordinal)
                                        sb.Append("Filter(");
                                        if(bRealMeasures)
                                            sb.Append("AddCalculatedMembers(");
                                        sb.Append("{");
                                        sb.Append(strMemberUName);
                                        sb.Append("}");
                                        if(bRealMeasures)
                                            sb.Append(")");
                                        sb.Append(",");
                                        sb.Append(strMemberUName);
                                        sb.Append(".Level.Ordinal <");
                                        if(this.m_oneDescendants.Flag == (TypedEnum)DescendantsFlag.SelfAndBefore)
                                            sb.Append("=");
                                        sb.Append(strLevelUName);
                                        sb.Append(".Ordinal)");
                                        bNormalHierarchization = false;
                                        break;
                                    // Chooses at query time: when the member sits exactly on the
                                    // named level, the set of its descendants one level lower,
                                    // otherwise the member alone. Both alternatives are written as
                                    // MDX strings in double quotes for StrToSet.
                                    case DescendantsFlag.BeforeAndAfter:
                                        //StrToSet("Iif(MemberUName.Level.Ordinal = LevelUName.Ordinal,"{Descendants(MemberUName,DimensionUName.Hierarchies(HierarchyUName).Levels(LevelUName.ordinal+1),SELF)}","{MemberUName}"))
                                        sb.Append("StrToSet(Iif(");
                                        sb.Append(strMemberUName);
                                        sb.Append(".Level.Ordinal = ");
                                        sb.Append(strLevelUName);
                                        sb.Append(".Ordinal,\"{");
                                        if(bRealMeasures)
                                            sb.Append("AddCalculatedMembers(");
                                        sb.Append("Descendants(");
                                        sb.Append(strMemberUName);
                                        sb.Append(",");
                                        sb.Append(strHierarchy);
                                        sb.Append(".Levels(");
                                        sb.Append(strLevelUName);
                                        sb.Append(".ordinal+1),SELF)");
                                        if(bRealMeasures)
                                            sb.Append(")");
                                        sb.Append("}\",\"{");
                                        sb.Append(strMemberUName);
                                        sb.Append("}\"))");
                                        bNormalHierarchization = false;
                                        break;
                                    // Leaves and SelfAndAfter produce the same LEAVES call bounded
                                    // by the named level.
                                    case DescendantsFlag.Leaves:
                                    case DescendantsFlag.SelfAndAfter:
                                        //Descendants(MemberUName,DimensionUName.Hierarchies(HierarchyUName).Levels(LevelUName),LEAVES)
                                        if(bRealMeasures)
                                            sb.Append("AddCalculatedMembers(");
                                        sb.Append("Descendants(");
                                        sb.Append(strMemberUName);
                                        sb.Append(",");
                                        sb.Append(strLevelUName);
                                        sb.Append(",LEAVES)");
                                        if(bRealMeasures)
                                            sb.Append(")");
                                        bNormalHierarchization = false;
                                        break;
                                    // Self: only the descendants lying exactly on the named level.
                                    case DescendantsFlag.Self:
                                        //Descendants(MemberUName,DimensionUName.Hierarchies(HierarchyUName).Levels(LevelUName),SELF)
                                        if(bRealMeasures)
                                            sb.Append("AddCalculatedMembers(");
                                        sb.Append("Descendants(");
                                        sb.Append(strMemberUName);
                                        sb.Append(",");
                                        sb.Append(strLevelUName);
                                        sb.Append(",SELF)");
                                        if(bRealMeasures)
                                            sb.Append(")");
                                        bNormalHierarchization = false;
                                        break;
                                    // SelfBeforeAfter: the member itself, with calculated members
                                    // added for real-measure providers.
                                    case DescendantsFlag.SelfBeforeAfter:
                                        //{MemberUName}
                                        if(bRealMeasures)
                                            sb.Append("AddCalculatedMembers(");
                                        sb.Append("{");
                                        sb.Append(strMemberUName);
                                        sb.Append("}");
                                        if(bRealMeasures)
                                            sb.Append(")");
                                        bNormalHierarchization = false;
                                        break;
                                    }
                                    if(this.m_olapList.Distinct)
                                        sb.Append(")");
                                    if(this.m_olapList.Hierarchized)
                                        sb.Append(")");
                                }
                            }
                        }
                        // Taken when no flag expression was written. JustOneStructureSelection
                        // takes the root set whole, OnlyNamedLevelsInStructureSelection takes all
                        // members of FirstNamedLevel, and every other case intersects the root set
                        // with the hierarchy's top level. FullList skips that intersection because
                        // its root already is the whole hierarchy.
                        if(!bNormalHierarchization) {
                        } else if(this.m_possibleOptimization == PossibleOptimization.JustOneStructureSelection) {
                            //Hierarchy.AllMembers
                            sb.Append("{");
                            sb.Append(strRootSet);
                            sb.Append("}");
                        } else if(this.m_possibleOptimization == PossibleOptimization.OnlyNamedLevelsInStructureSelection) {
                            //AddCalculatedMembers(Level.AllMembers)
                            sb.Append("{");
                            // FirstNamedLevel must hold a level expression here; AS wraps it in
                            // AddCalculatedMembers, other real-measure providers use .AllMembers,
                            // and the rest use .Members.
                            if(bRealMeasures == true) {
                                if(this.m_descriptor.Provider == ProviderType.AS) {
                                    sb.Append("AddCalculatedMembers(");
                                    sb.Append(m_strFirstNamedLevel);
                                    sb.Append(")");
                                } else {
                                    sb.Append(m_strFirstNamedLevel);
                                    sb.Append(".AllMembers");
                                }
                            } else {
                                sb.Append(m_strFirstNamedLevel);
                                sb.Append(".Members");
                            }
                            sb.Append("}");
                        } else {
                            //AddCalculatedMembers(Hierarchy.AllMemebers)
                            if(this.m_possibleOptimization != PossibleOptimization.FullList) {
                                // The top level depends on the provider. OleDb and Analysis use
                                // "AddCalculatedMembers([H].RootMembers)", AS with calculated
                                // members "AddCalculatedMembers([H].Levels(0).Members)", and other
                                // real-measure providers "[H].Levels(0).AllMembers". AS without
                                // calculated members uses the first level from strLevels or, with
                                // no levels, "{[H].Members}", and the rest use
                                // "[H].Levels(0).Members".
                                sb.Append("{Intersect(");
                                sb.Append(strRootSet);
                                sb.Append(",");
                            }
                            if(this.m_descriptor.Provider == ProviderType.OleDb || this.m_descriptor.Provider == ProviderType.Analysis) {
                                sb.Append("AddCalculatedMembers(");
                                sb.Append(strHierarchy);
                                sb.Append(".RootMembers");
                                sb.Append(")");
                            } else if(bRealMeasures == true) {
                                if(this.m_descriptor.Provider == ProviderType.AS) {
                                    sb.Append("AddCalculatedMembers(");
                                    sb.Append(strHierarchy);
                                    sb.Append(".Levels(0).Members");
                                    sb.Append(")");
                                } else {
                                    sb.Append(strHierarchy);
                                    sb.Append(".Levels(0).AllMembers");
                                }
                            } else if(this.m_descriptor.Provider == ProviderType.AS) {
                                if(strLevels != null && strLevels.Count > 0) {
                                    sb.Append(strLevels[0]);
                                    sb.Append(".Members");
                                } else {
                                    sb.Append("{");
                                    sb.Append(strHierarchy);
                                    sb.Append(".Members}");
                                }
                            } else {
                                sb.Append(strHierarchy);
                                sb.Append(".Levels(0).Members");
                            }
                            if(this.m_possibleOptimization != PossibleOptimization.FullList)
                                sb.Append(")}");
                        }
                    } else if(bLevelsToDrillDown) {
                        // A non-hierarchized list takes the drilled-down members as given, e.g.
                        // "{[A], [B]}". Without drill-down the list's named set is used unchanged.
                        sb.Append("{");
                        if(parameters.DrilledDownMembers.Length > 0) {
                            sb.Append(parameters.DrilledDownMembers[0]);
                            for(Int32 iIndex = 1; iIndex < parameters.DrilledDownMembers.Length; iIndex++) {
                                sb.Append(", ");
                                sb.Append(parameters.DrilledDownMembers[iIndex]);
                            }
                        }
                        sb.Append("}");
                    } else {
                        sb.Append(strNamedSet);
                    }
                    sb.Append("' ");
                    this.m_listNamedSets.Add(sb.ToString());
                    sb.Length = 0;
                }
                // The secure set, named _RootMembers_Smart, becomes the current set and the root
                // members set whenever the fast set was not chosen. Its body yields the top
                // visible members of the root set, or the members down to LevelsToExpand levels
                // deep for root members.
                if(bUseSecureRootMembers) {
                    sb.Append("  Set ");
                    strSecureRootMembersSet = "[__" + this.m_strPartOfSetName + "_RootMembers_Smart]";
                    this.m_strSet = strSecureRootMembersSet;
                    strRootMembersSet = strSecureRootMembersSet;
                    sb.Append(strSecureRootMembersSet);
                    sb.Append(" as   '");
                    if(this.m_olapList.Hierarchized) {
                        // OnlyFilterWithAnyStructureSelection goes to the level-by-level branch
                        // further down, because a filter can move the top visible members to a
                        // deeper level.
                        if(this.m_possibleOptimization != PossibleOptimization.OnlyFilterWithAnyStructureSelection) {
                            //We have better ways in Analysis Services to drill to a Concrete Level
                            if(this.m_descriptor.Provider == ProviderType.OleDb && this.Database.CanExecuteOptimizedMDXFunctions()) {
                                // OleDb with optimized functions uses ExpandLevels over the root
                                // set. LevelsToExpand n with root members gives "{
                                // ExpandLevels(n,[R]) }", and every other case expands one level.
                                // Calculations are allowed here only after AS2005.
                                if(parameters.HasCalculations == false || this.m_descriptor.Version > ServerVersion.AS2005) {
                                    if(parameters.LevelsToExpand > 0 && this.m_bRootMembers) {
                                        sb.Append("{ ExpandLevels(");
                                        sb.Append(parameters.LevelsToExpand);
                                        sb.Append(",");
                                        sb.Append(strRootSet);
                                        sb.Append(") }");
                                    } else {
                                        sb.Append("{ ExpandLevels(1,");
                                        sb.Append(strRootSet);
                                        sb.Append(") }");
                                    }
                                } else {
                                    // With calculations on AS2005 or older, the body is split into
                                    // two helper sets named _Smart1 and _Smart2 that are defined
                                    // in the same entry right after the Smart set. The Smart set
                                    // then unions them, hierarchized when the list is.
                                    String strTmpSetFirst = "[__" + this.m_strPartOfSetName + "_RootMembers_Smart1]";
                                    String strTmpSetSecond = "[__" + this.m_strPartOfSetName + "_RootMembers_Smart2]";
                                    if(this.m_olapList.Hierarchized) {
                                        sb.Append("Hierarchize(");
                                        this.HierarchizeUsed = true;
                                    }
                                    sb.Append("{");
                                    sb.Append(strTmpSetFirst);
                                    sb.Append(",");
                                    sb.Append(strTmpSetSecond);
                                    sb.Append("}");
                                    if(this.m_olapList.Hierarchized)
                                        sb.Append(")");
                                    sb.Append("'");
                                    //Level(0)
                                    sb.Append("  Set ");
                                    // Smart1: the expanded stored members of the root set with
                                    // calculated members added back, kept only where they are in
                                    // the root set.
                                    sb.Append(strTmpSetFirst);
                                    sb.Append(" as   'Intersect(AddCalculatedMembers(ExpandLevels(");
                                    sb.Append(parameters.LevelsToExpand > 0 ? parameters.LevelsToExpand : 1);
                                    sb.Append(",StripCalculatedMembers(");
                                    sb.Append(strRootSet);
                                    sb.Append("))),");
                                    sb.Append(strRootSet);
                                    sb.Append(")'");
                                    //Level(1)
                                    sb.Append("  Set ");
                                    // Smart2: the root members that lie under none of the Smart1
                                    // members. Its closing quote is appended by the common tail
                                    // after this branch.
                                    sb.Append(strTmpSetSecond);
                                    sb.Append(" as   'Except(");
                                    sb.Append(strRootSet);
                                    sb.Append(",Distinct(Generate(");
                                    sb.Append(strTmpSetFirst);
                                    sb.Append(",AddCalculatedMembers(Descendants(");
                                    sb.Append(strHierarchy);
                                    sb.Append(".CurrentMember)))))");
                                }
                            } else {
                                // Other providers: Adomd servers compatible with AS2000 may drill
                                // straight to a level, and everything else uses the ancestor-count
                                // filter below.
                                Boolean bIsDrillToALevel = false;
                                if(this.m_descriptor.Provider == ProviderType.Adomd) {
                                    if(this.m_descriptor.IsCompatible(ServerVersion.AS2000)) {
                                        if(this.m_oneDescendants != null) {
                                            //First/Levels(N).Members Optimization
                                            if(parameters.LevelsToExpand > 0 && this.m_possibleOptimization == PossibleOptimization.JustOneStructureSelection) {
                                                // This shape needs OneDescendants, LevelsToExpand
                                                // above 0 and JustOneStructureSelection. It is built
                                                // in its own buffer so it can be thrown away if no
                                                // base expression gets written.
                                                StringBuilder sbDrilledToLevel = new StringBuilder();
                                                Boolean bDrillDownUsed = false;
                                                if(this.m_olapList.Hierarchized) {
                                                    sbDrilledToLevel.Append("Hierarchize(");
                                                    this.HierarchizeUsed = true;
                                                }
                                                if(this.m_olapList.Distinct)
                                                    sbDrilledToLevel.Append("Distinct(");
                                                // Leaves and the default flag already reach the
                                                // bottom in one call, so only the other flags get
                                                // Generate steps. For LevelsToExpand 3, two
                                                // "Generate(" are opened here and two
                                                // ",{[H].CurrentMember,[H].CurrentMember.Children})"
                                                // tails are added below. Each Generate keeps a
                                                // member and adds its children, one level per step.
                                                Boolean bExpandByGenerate = (DescendantsFlag)this.m_oneDescendants.Flag.Value != DescendantsFlag.Leaves &&
                                                    (DescendantsFlag)this.m_oneDescendants.Flag.Value != default(DescendantsFlag);
                                                if(bExpandByGenerate) {
                                                    for(Int32 iIndex = 1; iIndex < parameters.LevelsToExpand; iIndex++) {
                                                        sbDrilledToLevel.Append("Generate(");
                                                    }
                                                }
                                                // Quotes are always doubled here, regardless of
                                                // DoubleQuotes. The level rules match the fast root
                                                // members. Before, SelfAndBefore and BeforeAndAfter
                                                // write nothing, which leaves bDrillDownUsed false.
                                                String strMemberUName = (String)this.m_oneDescendants.MemberUName;
                                                if(strMemberUName != null && strMemberUName.Length > 0) {
                                                    strMemberUName = strMemberUName.Replace("'", "''");
                                                    String strLevelUName = null;
                                                    Boolean bUseSelfLevel = false;
                                                    if(this.m_oneDescendants.LevelUName != null) {
                                                        if(this.m_oneDescendants.LevelUName.Value.Length > 0) {
                                                            strLevelUName = (String)this.m_oneDescendants.LevelUName;
                                                            strLevelUName = strLevelUName.Replace("'", "''");
                                                        } else
                                                            bUseSelfLevel = true;
                                                    } else if(this.m_oneDescendants.LevelDistance != null && this.m_oneDescendants.LevelDistance.Value.Length > 0) {
                                                        strLevelUName = (String)this.m_oneDescendants.LevelDistance;
                                                        if(strLevelUName != null && strLevelUName.Length > 0)
                                                            strLevelUName = strHierarchy + ".Levels(" + strMemberUName + ".Level.ordinal+(" + strLevelUName + "))";
                                                    } else
                                                        bUseSelfLevel = true;
                                                    if(bUseSelfLevel) {
                                                        sbDrilledToLevel.Append("{");
                                                        sbDrilledToLevel.Append(strMemberUName);
                                                        sbDrilledToLevel.Append("}");
                                                        bDrillDownUsed = true;
                                                    } else if(strLevelUName != null && strLevelUName.Length > 0) {
                                                        switch((DescendantsFlag)this.m_oneDescendants.Flag.Value) {
                                                        case DescendantsFlag.After:
                                                            //Descendants(MemberUName,DimensionUName.Hierarchies(HierarchyUName).Levels(LevelUName.ordinal+1),SELF),
                                                            if(bRealMeasures)
                                                                sbDrilledToLevel.Append("AddCalculatedMembers(");
                                                            sbDrilledToLevel.Append("Descendants(");
                                                            sbDrilledToLevel.Append(strMemberUName);
                                                            sbDrilledToLevel.Append(",");
                                                            sbDrilledToLevel.Append(strHierarchy);
                                                            sbDrilledToLevel.Append(".Levels(");
                                                            sbDrilledToLevel.Append(strLevelUName);
                                                            sbDrilledToLevel.Append(".ordinal+1),SELF)");
                                                            if(bRealMeasures)
                                                                sbDrilledToLevel.Append(")");
                                                            bDrillDownUsed = true;
                                                            break;
                                                        case DescendantsFlag.Leaves:
                                                        case DescendantsFlag.SelfAndAfter:
                                                            //Descendants(MemberUName,DimensionUName.Hierarchies(HierarchyUName).Levels(LevelUName),LEAVES)
                                                            if(bRealMeasures)
                                                                sbDrilledToLevel.Append("AddCalculatedMembers(");
                                                            sbDrilledToLevel.Append("Descendants(");
                                                            sbDrilledToLevel.Append(strMemberUName);
                                                            sbDrilledToLevel.Append(",");
                                                            sbDrilledToLevel.Append(strLevelUName);
                                                            sbDrilledToLevel.Append(",LEAVES)");
                                                            if(bRealMeasures)
                                                                sbDrilledToLevel.Append(")");
                                                            bDrillDownUsed = true;
                                                            break;
                                                        case DescendantsFlag.Self:
                                                            //Descendants(MemberUName,DimensionUName.Hierarchies(HierarchyUName).Levels(LevelUName),SELF)
                                                            if(bRealMeasures)
                                                                sbDrilledToLevel.Append("AddCalculatedMembers(");
                                                            sbDrilledToLevel.Append("Descendants(");
                                                            sbDrilledToLevel.Append(strMemberUName);
                                                            sbDrilledToLevel.Append(",");
                                                            sbDrilledToLevel.Append(strLevelUName);
                                                            sbDrilledToLevel.Append(",SELF)");
                                                            if(bRealMeasures)
                                                                sbDrilledToLevel.Append(")");
                                                            bDrillDownUsed = true;
                                                            break;
                                                        case DescendantsFlag.SelfBeforeAfter:
                                                            //{MemberUName}
                                                            sbDrilledToLevel.Append("{");
                                                            sbDrilledToLevel.Append(strMemberUName);
                                                            sbDrilledToLevel.Append("}");
                                                            bDrillDownUsed = true;
                                                            break;
                                                        }
                                                    }
                                                }
                                                if(bExpandByGenerate) {
                                                    for(Int32 iIndex = 1; iIndex < parameters.LevelsToExpand; iIndex++) {
                                                        sbDrilledToLevel.Append(",{");
                                                        sbDrilledToLevel.Append(strHierarchy);
                                                        sbDrilledToLevel.Append(".CurrentMember,");
                                                        sbDrilledToLevel.Append(strHierarchy);
                                                        sbDrilledToLevel.Append(".CurrentMember.Children}");
                                                        sbDrilledToLevel.Append(")");
                                                    }
                                                }
                                                if(this.m_olapList.Distinct)
                                                    sbDrilledToLevel.Append(")");
                                                if(this.m_olapList.Hierarchized)
                                                    sbDrilledToLevel.Append(")");
                                                // The drill-to-level text is used only when a base
                                                // expression was written. Otherwise the buffer with
                                                // its opened wrappers is discarded and the filter
                                                // below runs instead.
                                                if(bDrillDownUsed) {
                                                    sb.Append(sbDrilledToLevel.ToString());
                                                    bIsDrillToALevel = true;
                                                }
                                            }
                                        }
                                    }
                                }
                                // Keeps the members of the root set whose visible ascendants,
                                // counting themselves, number exactly one. With A, A.B and A.B.C
                                // all in [R], the counts are 1, 2 and 3, so only A stays. If A is
                                // missing from [R], A.B counts 1 and becomes a top member.
                                if(bIsDrillToALevel == false) {
                                    sb.Append("{ Filter(");
                                    sb.Append(strRootSet);
                                    sb.Append(", Count(Intersect(");
                                    //Ascendants(CurrentHierarchy.CurrentMember
                                    //Need to get the levels from the Hierarchy
                                    if(this.m_descriptor.Provider == ProviderType.AS) {
                                        // AS builds the ascendants as Ancestor calls from the
                                        // deepest level up, e.g. levels L0, L1, L2 give
                                        // "{Ancestor(cm,L2),Ancestor(cm,L1),Ancestor(cm,L0)}". The
                                        // measures hierarchy or unknown levels use the current
                                        // member alone, so every root set member counts 1.
                                        // INCLUDEEMPTY makes AS count every member.
                                        if(strLevels == null || strHierarchy == "[Measures]") {
                                            sb.Append("{");
                                            sb.Append(strHierarchy);
                                            sb.Append(".CurrentMember}");
                                        } else {
                                            sb.Append("{");
                                            Int32 iIndex = strLevels.Count;
                                            while(iIndex > 0) {
                                                Int32 iForIter = iIndex;
                                                iIndex--;
                                                if(iForIter < strLevels.Count)
                                                    sb.Append(",");
                                                sb.Append("Ancestor(");
                                                sb.Append(strHierarchy);
                                                sb.Append(".CurrentMember,");
                                                sb.Append(strLevels[iIndex]);
                                                sb.Append(")");
                                            }
                                            sb.Append("}");
                                        }
                                    } else {
                                        sb.Append("Ascendants(");
                                        sb.Append(strHierarchy);
                                        sb.Append(".CurrentMember)");
                                    }
                                    sb.Append(",");
                                    sb.Append(strRootSet);
                                    // With root members and LevelsToExpand n the test becomes "<=
                                    // n". With n 2 in the example above, A and A.B stay and A.B.C
                                    // is dropped.
                                    if(parameters.LevelsToExpand > 0 && this.m_bRootMembers) {
                                        sb.Append(")");
                                        if(this.m_descriptor.Provider == ProviderType.AS)
                                            sb.Append(",INCLUDEEMPTY");
                                        sb.Append(") <= ");
                                        sb.Append(parameters.LevelsToExpand);
                                        sb.Append(") }");
                                    } else {
                                        sb.Append(")");
                                        if(this.m_descriptor.Provider == ProviderType.AS)
                                            sb.Append(",INCLUDEEMPTY");
                                        sb.Append(") = 1) }");
                                    }
                                }
                            }
                        } else {//Check the opposite where we have to check if the new Filter displaces the groups to another level
                            // Level-by-level root members for filtered lists. The first pass has
                            // no header of its own, so its body completes the _RootMembers_Smart
                            // definition opened above, and later passes use names _RootMembers_B1,
                            // C1 and so on. A3, B3 and so on hold the members that failed the
                            // filter; only their children are tried on the next level. The whole
                            // hierarchy is taken from strLevels, which must be non-null.
                            String strTmpSet = strSecureRootMembersSet;
                            String strTmpSecondSet = strSecureRootMembersSet;
                            Int32 levelsCount = strLevels.Count;
                            Char cInc = 'A';
                            List<String> filtersInSets = new List<String>(levelsCount);
                            ComplexFilter cf = this.OlapList.SimpleSet.ComplexFilter;
                            Boolean bDynamicMode = this.DynamicMode;
                            this.DynamicMode = false;
                            // DynamicMode is off for the whole loop so the FiltersTransformer
                            // output is escaped for this context, and it is restored after the
                            // loop.
                            for(Int32 iInc = 0; iInc < levelsCount; iInc++) {
                                //Level by Level
                                if(iInc != 0) {
                                    sb.Append("  Set ");
                                    strTmpSet = "[__" + this.m_strPartOfSetName + "_RootMembers_" + cInc + "1]";
                                    sb.Append(strTmpSet);
                                    sb.Append(" as   '");
                                }
                                sb.Append("{");
                                // Level 0 is all members of the first level, with calculated
                                // members added for real-measure providers.
                                if(iInc == 0) {
                                    if(bRealMeasures) {
                                        if(this.m_descriptor.Provider == ProviderType.AS) {
                                            sb.Append("AddCalculatedMembers(");
                                            sb.Append(strLevels[iInc]);
                                            sb.Append(".Members");
                                            sb.Append(")");
                                        } else {
                                            sb.Append(strLevels[iInc]);
                                            sb.Append(".AllMembers");
                                        }
                                    } else {
                                        sb.Append(strLevels[iInc]);
                                        sb.Append(".Members");
                                    }
                                } else {
                                    // Deeper levels are the children of the members that failed
                                    // the filter on the level above.
                                    sb.Append("Generate(");
                                    sb.Append(strTmpSecondSet);
                                    sb.Append(", ");
                                    if(bRealMeasures)
                                        sb.Append("AddCalculatedMembers(");
                                    sb.Append(strHierarchy);
                                    sb.Append(".CurrentMember.Children");
                                    if(bRealMeasures)
                                        sb.Append(")");
                                    sb.Append(")");
                                }
                                sb.Append("}'");
                                this.m_listNamedSets.Add(sb.ToString());
                                sb.Length = 0;
                                // The list's ComplexFilter is applied to this level intersected
                                // with the root set and named _RootMembers_<letter>2. A false
                                // return ends the loop, and the levels collected so far still form
                                // the result.
                                FiltersTransformer filterTransform = new FiltersTransformer();
                                //Intersect(strTmpSet,strRootSet)
                                if(filterTransform.Transform(
                                    this,
                                    cf,
                                    "Intersect(" + strTmpSet + "," + strRootSet + ")", "[__" + this.m_strPartOfSetName + "_RootMembers_" + cInc + "2]"
                                    ) == false)
                                    break;
                                else
                                    sb.Append(filterTransform.Result);
                                this.m_listNamedSets.Add(sb.ToString());
                                sb.Length = 0;
                                String strTmpNamedSet = filterTransform.NamedSet;
                                filtersInSets.Add(strTmpNamedSet);
                                //Except(strTmpSet,strTmpNamedSet)
                                if(iInc + 1 < levelsCount) {
                                    // Members that failed the filter are kept for the next level;
                                    // the last level needs no such set.
                                    sb.Append("  Set ");
                                    strTmpSecondSet = "[__" + this.m_strPartOfSetName + "_RootMembers_" + cInc + "3]";
                                    sb.Append(strTmpSecondSet);
                                    sb.Append(" as   '{ Except(");
                                    sb.Append(strTmpSet);
                                    sb.Append(",");
                                    sb.Append(strTmpNamedSet);
                                    sb.Append(")}'");
                                    this.m_listNamedSets.Add(sb.ToString());
                                    sb.Length = 0;
                                }
                                ++cInc;
                            }
                            this.DynamicMode = bDynamicMode;
                            sb.Append("  SET ");
                            //{ Hierarchize(AddToSet(filter1,Add2,Add3,...)}
                            strSecureRootMembersSet = "[__" + this.m_strPartOfSetName + "_RootMembers_ALL]";
                            this.m_strSet = strSecureRootMembersSet;
                            strRootMembersSet = strSecureRootMembersSet;
                            sb.Append(strSecureRootMembersSet);
                            sb.Append(" As   '{ Hierarchize(");
                            this.HierarchizeUsed = true;
                            if(this.m_olapList.Distinct)
                                sb.Append("Distinct(");
                            sb.Append("{");
                            for(Int32 iIndex = 0; iIndex < filtersInSets.Count; iIndex++) {
                                if(iIndex > 0)
                                    sb.Append(",");
                                sb.Append(filtersInSets[iIndex]);
                                cInc++;
                            }
                            sb.Append("}");
                            if(this.m_olapList.Distinct)
                                sb.Append(")");
                            // POST order, with children before parents, is added only outside AS
                            // when the list inverts its hierarchy.
                            if(this.m_descriptor.Provider != ProviderType.AS && this.m_olapList.InvertHierarchy)
                                sb.Append(", POST");
                            sb.Append(")}");
                        }
                    } else if(bLevelsToDrillDown) {
                        // A non-hierarchized list takes the drilled-down members as given, or the
                        // named set when nothing is drilled.
                        sb.Append("{");
                        if(parameters.DrilledDownMembers.Length > 0) {
                            sb.Append(parameters.DrilledDownMembers[0]);
                            for(Int32 iIndex = 1; iIndex < parameters.DrilledDownMembers.Length; iIndex++) {
                                sb.Append(", ");
                                sb.Append(parameters.DrilledDownMembers[iIndex]);
                            }
                        }
                        sb.Append("}");
                    } else {
                        sb.Append(strNamedSet);
                    }
                    sb.Append("' ");
                    this.m_listNamedSets.Add(sb.ToString());
                    sb.Length = 0;
                }
                if(this.m_descriptor.Provider == ProviderType.Adomd && this.m_descriptor.IsCompatible(ServerVersion.AS2000) && strHierarchy.ToLower().CompareTo("[measures]") != 0) {
                    // For Adomd servers compatible with AS2000, outside the measures hierarchy
                    // (compared without regard to case), the current root members set is wrapped.
                    // A hidden calculated member with value 0 is added and removed again with
                    // Except(...,all), and the _DUMMY_WORKAROUND set becomes the current set. This
                    // wraps whichever of the fast or secure sets was assigned last.
                    String strDummyMemberName = (String)this.m_olapList.HierarchyUName + ".[DORVEREN_DUMMY]";
                    sb.Append("  Member ");
                    sb.Append(strDummyMemberName);
                    sb.Append(" as '0',visible=0");
                    String strTmpSet = "[__" + this.m_strPartOfSetName + "_DUMMY_WORKAROUND]";
                    sb.Append("  Set ");
                    sb.Append(strTmpSet);
                    sb.Append(" as '");
                    sb.Append("except({" + this.m_strSet + "," + strDummyMemberName.Replace("'", "''") + "},{" + strDummyMemberName.Replace("'", "''") + "},all)");
                    sb.Append("'");
                    this.m_listNamedSets.Add(sb.ToString());
                    sb.Length = 0;
                    this.m_strSet = strTmpSet;
                }
            }
            // Drill-down stage, only when a drill-down array survived the hierarchy and ascendants
            // checks. Its four shapes are chosen by SecureForDrillDown or FullList,
            // OnlyFilterWithAnyStructureSelection, optimized OleDb without calculations, and a
            // general fallback.
            if(bLevelsToDrillDown) {
                // Simple shape: the children of the drilled members that are in the root set, with
                // no check for deeper visible members.
                if(bUseDistinctCalculatedMembers || this.m_possibleOptimization == PossibleOptimization.FullList) {
                    //Set ArtefectSetCheckTmp01 {(Set1)}
                    //DrilledDownMembersNamedSet - union with children visible in Set1
                    String strTmpSetAll = "[__" + this.m_strPartOfSetName + "_DrilledDownMembers]";
                    String strTmpTotalChildrenSet = "[__" + this.m_strPartOfSetName + "_VisibleChildren]";
                    // GetLevelForAlea makes the result the VisibleChildren set itself, in the
                    // per-member layout built below.
                    if(parameters.GetLevelForAlea)
                        this.m_strSet = strTmpTotalChildrenSet;
                    else {
                        StringBuilder sbHierarchize = new StringBuilder(4096);
                        if(sbHierarchize != null) {
                            // Outside GetLevelForAlea the current set is composed around
                            // VisibleChildren and root members, with the pieces used depending on
                            // Hierarchized, BreakHierarchy and Distinct. A non-hierarchized list
                            // with root members gives "{
                            // Union(Hierarchize(Distinct(Union([RootMembers],[VisibleChildren]))),[NamedSet])
                            // }". Union without ALL then appends only the members of the original
                            // list not already present.
                            sbHierarchize.Append("{ ");
                            if(this.m_olapList.Hierarchized == false)
                                sbHierarchize.Append("Union(");
                            if(this.m_breakHierarchy == false) {
                                sbHierarchize.Append("Hierarchize(");
                                this.HierarchizeUsed = true;
                            }
                            sbHierarchize.Append("Distinct(");
                            // Root members are merged only when no expand or roll-up follows,
                            // because those stages add their own visible members.
                            if(strRootMembersSet.Length > 0 && bParentToExpand == false && bRollupMember == false) {
                                sbHierarchize.Append("Union(");
                                sbHierarchize.Append(strRootMembersSet);
                                sbHierarchize.Append(",");
                                sbHierarchize.Append(strTmpTotalChildrenSet);
                                sbHierarchize.Append(")");
                            } else
                                sbHierarchize.Append(strTmpTotalChildrenSet);
                            sbHierarchize.Append(")");
                            if(this.m_breakHierarchy == false) {
                                if(this.m_descriptor.Provider != ProviderType.AS && this.OlapList.InvertHierarchy)
                                    sbHierarchize.Append(", POST");
                                sbHierarchize.Append(")");
                            }
                            if(this.m_olapList.Hierarchized == false) {
                                sbHierarchize.Append(",");
                                sbHierarchize.Append(strNamedSet);
                                sbHierarchize.Append(")");
                            }
                            sbHierarchize.Append(" }");
                            this.m_strSet = sbHierarchize.ToString();
                        }
                    }
                    // The drilled members are defined as a set in the order given, e.g. "{[A],
                    // [B]}".
                    sb.Append("  SET ");
                    sb.Append(strTmpSetAll);
                    sb.Append(" As   '");
                    sb.Append("{");
                    if(parameters.DrilledDownMembers.Length > 0) {
                        sb.Append(parameters.DrilledDownMembers[0]);
                        for(Int32 iIndex = 1; iIndex < parameters.DrilledDownMembers.Length; iIndex++) {
                            sb.Append(", ");
                            sb.Append(parameters.DrilledDownMembers[iIndex]);
                        }
                    }
                    sb.Append("}' ");
                    this.m_listNamedSets.Add(sb.ToString());
                    sb.Length = 0;
                    sb.Append("  SET ");
                    sb.Append(strTmpTotalChildrenSet);
                    sb.Append(" As   '");
                    // For GetLevelForAlea each drilled member contributes its children followed by
                    // the marker member, and ALL keeps repeats. Drilling [A] and [B] gives A's
                    // children, the marker, B's children, and the marker again.
                    if(parameters.GetLevelForAlea) {
                        sb.Append("Generate(");
                        sb.Append(strTmpSetAll);
                        sb.Append(", {");
                        // With a deferred sort each member's children are sorted by
                        // SortingTransformer, with MakeOneSet forced on so Result is one
                        // expression. If the sort yields nothing, only the marker is emitted for
                        // that member.
                        if(this.m_bDoNotSortYetState == DoNotSortYet.DoNotSortYet_SortLater && this.LateSorting != null) {
                            Boolean bOldMakeOneSet = this.MakeOneSet;
                            this.MakeOneSet = true;
                            String strSortingSet = "";
                            if(bRealMeasures)
                                strSortingSet += "AddCalculatedMembers(";
                            strSortingSet += strHierarchy;
                            strSortingSet += ".CurrentMember.Children";
                            if(bRealMeasures)
                                strSortingSet += ")";
                            SortingTransformer sortingTransform = new SortingTransformer();
                            sortingTransform.Transform(this, this.LateSorting, strSortingSet, "");
                            if(sortingTransform.Result.Length > 0)
                                sb.Append(sortingTransform.Result);
                            this.MakeOneSet = bOldMakeOneSet;
                        } else {
                            // CutOffSortDone restricts the children to the root set once more.
                            if(this.m_bDoNotSortYetState == DoNotSortYet.DoNotSortYet_CutOffSortDone) {
                                sb.Append("Intersect(");
                                sb.Append(strRootSet);
                                sb.Append(",");
                            }
                            if(this.m_possibleOptimization != PossibleOptimization.FullList)
                                sb.Append("Intersect(");
                            if(bRealMeasures)
                                sb.Append("AddCalculatedMembers(");
                            sb.Append(strHierarchy);
                            sb.Append(".CurrentMember.Children");
                            if(bRealMeasures)
                                sb.Append(")");
                            if(this.m_possibleOptimization != PossibleOptimization.FullList) {
                                sb.Append(", ");
                                sb.Append(strRootSet);
                                sb.Append(")");
                            }
                            if(this.m_bDoNotSortYetState == DoNotSortYet.DoNotSortYet_CutOffSortDone)
                                sb.Append(")");
                        }
                        sb.Append(",");
                        sb.Append(strSecureRootMembersSet.Replace("'", "''"));
                        sb.Append("},all)");
                        this.HierarchizeUsed = true;
                    } else {
                        // Outside GetLevelForAlea the set is every child of the drilled members,
                        // intersected with the root set unless the list is FullList.
                        if(this.m_possibleOptimization != PossibleOptimization.FullList)
                            sb.Append("Intersect(");
                        sb.Append("Generate(");
                        sb.Append(strTmpSetAll);
                        sb.Append(", {");
                        if(bRealMeasures)
                            sb.Append("AddCalculatedMembers(");
                        sb.Append(strHierarchy);
                        sb.Append(".CurrentMember.Children");
                        if(bRealMeasures)
                            sb.Append(")");
                        sb.Append("})");
                        if(this.m_possibleOptimization != PossibleOptimization.FullList) {
                            sb.Append(", ");
                            sb.Append(strRootSet);
                            sb.Append(")");
                        }
                    }
                    sb.Append("' ");
                    this.m_listNamedSets.Add(sb.ToString());
                    sb.Length = 0;
                    //Add a Alias named Set
                    String strTmpSet = "[__" + this.m_strPartOfSetName + "_DrilledDownMembersNamedSet]";
                    // The composed expression is stored in a named set, and that name becomes the
                    // current set.
                    sb.Append("  SET ");
                    sb.Append(strTmpSet);
                    sb.Append(" As   '");
                    sb.Append(this.m_strSet);
                    sb.Append("' ");
                    this.m_listNamedSets.Add(sb.ToString());
                    this.m_strSet = strTmpSet;
                    sb.Length = 0;
                } else if(this.m_possibleOptimization == PossibleOptimization.OnlyFilterWithAnyStructureSelection) {
                    // Filtered drill-down proceeds level by level, like the root members, but
                    // starts at the drilled members' children and so runs one level fewer than the
                    // hierarchy has. Sets are named _Children_A1, A2, A3 and then B1 and so on.
                    String strTmpSetPrev = "";
                    Int32 levelsCount = strLevels.Count - 1;
                    Char cInc = 'A';
                    List<String> filtersInSets = new List<String>(levelsCount);
                    ComplexFilter cf = this.OlapList.SimpleSet.ComplexFilter;
                    Boolean bDynamicMode = this.DynamicMode;
                    this.DynamicMode = false;
                    for(Int32 iInc = 0; iInc < levelsCount; iInc++) {
                        //Level by Level
                        sb.Append("  Set ");
                        String strTmpSet = "[__" + this.m_strPartOfSetName + "_Children_" + cInc + "1]";
                        sb.Append(strTmpSet);
                        sb.Append(" as   '{");
                        if(iInc == 0) {
                            //Includes all the members visible right now (base hierarchy)
                            if(parameters.DrilledDownMembers.Length > 0) {
                                // Distinct is applied only when more than one member is drilled.
                                // An empty drill-down array leaves the first level empty.
                                if(parameters.DrilledDownMembers.Length > 1)
                                    sb.Append("Distinct(");
                                if(bRealMeasures)
                                    sb.Append("AddCalculatedMembers(");
                                sb.Append("{");
                                if(parameters.DrilledDownMembers.Length > 0) {
                                    sb.Append(parameters.DrilledDownMembers[0]);
                                    sb.Append(".Children");
                                    for(Int32 iIndex = 1; iIndex < parameters.DrilledDownMembers.Length; iIndex++) {
                                        sb.Append(", ");
                                        sb.Append(parameters.DrilledDownMembers[iIndex]);
                                        sb.Append(".Children");
                                    }
                                }
                                sb.Append("}");
                                if(bRealMeasures)
                                    sb.Append(")");
                                if(parameters.DrilledDownMembers.Length > 1)
                                    sb.Append(")");
                            }
                        } else {
                            // Deeper levels are the children of the members that failed the filter
                            // on the level above.
                            if(bRealMeasures)
                                sb.Append("AddCalculatedMembers(");
                            sb.Append("Generate(");
                            sb.Append(strTmpSetPrev);
                            sb.Append(", ");
                            sb.Append(strHierarchy);
                            sb.Append(".CurrentMember.Children)");
                            if(bRealMeasures)
                                sb.Append(")");
                        }
                        sb.Append("}'");
                        this.m_listNamedSets.Add(sb.ToString());
                        sb.Length = 0;
                        // The ComplexFilter is applied to the level intersected with the root set;
                        // a false return ends the loop and keeps the levels already collected.
                        FiltersTransformer filterTransform = new FiltersTransformer();
                        //Intersect(strTmpSet,strRootSet)
                        if(filterTransform.Transform(
                            this,
                            cf,
                            "Intersect(" + strTmpSet + "," + strRootSet + ")", "[__" + this.m_strPartOfSetName + "_Children_" + cInc + "2]"
                            ) == false)
                            break;
                        else
                            sb.Append(filterTransform.Result);
                        this.m_listNamedSets.Add(sb.ToString());
                        sb.Length = 0;
                        String strTmpNamedSet = filterTransform.NamedSet;
                        filtersInSets.Add(strTmpNamedSet);
                        //Except(strTmpSet,strTmpNamedSet)
                        if(iInc + 1 < levelsCount) {
                            sb.Append("  Set ");
                            strTmpSetPrev = "[__" + this.m_strPartOfSetName + "_Children_" + cInc + "3]";
                            sb.Append(strTmpSetPrev);
                            sb.Append(" as   '{ Except(");
                            sb.Append(strTmpSet);
                            sb.Append(",");
                            sb.Append(strTmpNamedSet);
                            sb.Append(")}'");
                            this.m_listNamedSets.Add(sb.ToString());
                            sb.Length = 0;
                        }
                        ++cInc;
                    }
                    this.DynamicMode = bDynamicMode;
                    // The final _Children_ALL set unions the root members, when no expand or
                    // roll-up follows, with every filtered level under Hierarchize. It uses POST
                    // outside AS for inverted lists.
                    sb.Append("  SET ");
                    //{ Hierarchize(AddToSet(filter1,Add2,Add3,...)}
                    String strTotalChildrenFamilySet = "[__" + this.m_strPartOfSetName + "_Children_ALL]";
                    this.m_strSet = strTotalChildrenFamilySet;
                    sb.Append(strTotalChildrenFamilySet);
                    sb.Append(" As   '{ Hierarchize(");
                    this.HierarchizeUsed = true;
                    if(this.m_olapList.Distinct)
                        sb.Append("Distinct(");
                    sb.Append("{");
                    //Members Visible
                    if(strRootMembersSet.Length > 0 && bParentToExpand == false && bRollupMember == false) {
                        sb.Append(strRootMembersSet);
                        sb.Append(",");
                    }
                    for(Int32 iIndex = 0; iIndex < filtersInSets.Count; iIndex++) {
                        if(iIndex > 0)
                            sb.Append(",");
                        sb.Append(filtersInSets[iIndex]);
                        cInc++;
                    }
                    sb.Append("}");
                    if(this.m_olapList.Distinct)
                        sb.Append(")");
                    if(this.m_descriptor.Provider != ProviderType.AS && this.m_olapList.InvertHierarchy)
                        sb.Append(", POST");
                    sb.Append(")}'");
                    this.m_listNamedSets.Add(sb.ToString());
                    sb.Length = 0;
                } else if(this.m_descriptor.Provider == ProviderType.OleDb && this.Database.CanExecuteOptimizedMDXFunctions() && parameters.HasCalculations == false) {
                    // OleDb with optimized functions and no calculations uses DrilldownInSet,
                    // relying on the server to expand the drilled members within the root set.
                    StringBuilder sbDrillInSet = new StringBuilder(4096);
                    if(sbDrillInSet != null) {
                        sbDrillInSet.Append("{ ");
                        //Use Named Set for Alea
                        if(parameters.GetLevelForAlea) {
                            // For GetLevelForAlea, Generate walks the drilled members, adding each
                            // member's DrilldownInSet result followed by the marker member, and
                            // ALL keeps repeats.
                            sbDrillInSet.Append("Generate(");
                            sbDrillInSet.Append("{");
                            if(parameters.DrilledDownMembers.Length > 0) {
                                sbDrillInSet.Append(parameters.DrilledDownMembers[0]);
                                for(Int32 iIndex = 1; iIndex < parameters.DrilledDownMembers.Length; iIndex++) {
                                    sbDrillInSet.Append(", ");
                                    sbDrillInSet.Append(parameters.DrilledDownMembers[iIndex]);
                                }
                            }
                            sbDrillInSet.Append("}");
                            sbDrillInSet.Append(",{");
                            // A deferred sort orders each member's DrilldownInSet result via
                            // SortingTransformer, with MakeOneSet forced on for that call.
                            if(this.m_bDoNotSortYetState == DoNotSortYet.DoNotSortYet_SortLater && this.LateSorting != null) {
                                Boolean bOldMakeOneSet = this.MakeOneSet;
                                this.MakeOneSet = true;
                                String strSortingSet = "DrilldownInSet({";
                                strSortingSet += (String)this.m_olapList.HierarchyUName;
                                strSortingSet += ".CurrentMember},";
                                strSortingSet += strRootSet;
                                strSortingSet += ")";
                                SortingTransformer sortingTransform = new SortingTransformer();
                                sortingTransform.Transform(this, this.LateSorting, strSortingSet, "");
                                if(sortingTransform.Result.Length > 0)
                                    sbDrillInSet.Append(sortingTransform.Result);
                                this.MakeOneSet = bOldMakeOneSet;
                            } else {
                                if(this.m_bDoNotSortYetState == DoNotSortYet.DoNotSortYet_CutOffSortDone) {
                                    sbDrillInSet.Append("Intersect(");
                                    sbDrillInSet.Append(strRootSet);
                                    sbDrillInSet.Append(",");
                                }
                                sbDrillInSet.Append("DrilldownInSet({");
                                sbDrillInSet.Append((String)this.m_olapList.HierarchyUName);
                                sbDrillInSet.Append(".CurrentMember},");
                                sbDrillInSet.Append(strRootSet);
                                sbDrillInSet.Append(")");
                                if(this.m_bDoNotSortYetState == DoNotSortYet.DoNotSortYet_CutOffSortDone)
                                    sbDrillInSet.Append(")");
                            }
                            sbDrillInSet.Append(",");
                            sbDrillInSet.Append(strSecureRootMembersSet.Replace("'", "''"));
                            sbDrillInSet.Append("},all)");
                        } else {
                            // Otherwise the set is the root members unioned with
                            // Intersect([R],DrilldownInSet({drilled},[R])), wrapped by
                            // Hierarchize, Distinct and the outer Union with the named set as the
                            // flags require. ",all" is added only when the list is not Distinct.
                            if(this.m_olapList.Hierarchized == false)
                                sbDrillInSet.Append("Union(");
                            if(this.m_breakHierarchy == false) {
                                sbDrillInSet.Append("Hierarchize(");
                                this.HierarchizeUsed = true;
                            }
                            if(this.m_olapList.Distinct)
                                sbDrillInSet.Append("Distinct(");
                            if(strRootMembersSet.Length > 0 && bParentToExpand == false && bRollupMember == false) {
                                sbDrillInSet.Append("Union(");
                                sbDrillInSet.Append(strRootMembersSet);
                                sbDrillInSet.Append(",");
                            }
                            sbDrillInSet.Append("Intersect(");
                            sbDrillInSet.Append(strRootSet);
                            sbDrillInSet.Append(",");
                            sbDrillInSet.Append("DrilldownInSet(");
                            sbDrillInSet.Append("{");
                            if(parameters.DrilledDownMembers.Length > 0) {
                                sbDrillInSet.Append(parameters.DrilledDownMembers[0]);
                                for(Int32 iIndex = 1; iIndex < parameters.DrilledDownMembers.Length; iIndex++) {
                                    sbDrillInSet.Append(", ");
                                    sbDrillInSet.Append(parameters.DrilledDownMembers[iIndex]);
                                }
                            }
                            sbDrillInSet.Append("}");
                            sbDrillInSet.Append(",");
                            sbDrillInSet.Append(strRootSet);
                            sbDrillInSet.Append(")");
                            sbDrillInSet.Append(")");
                            if(strRootMembersSet.Length > 0 && bParentToExpand == false && bRollupMember == false) {
                                if(this.m_olapList.Distinct == false)
                                    sbDrillInSet.Append(",all");
                                sbDrillInSet.Append(")");
                            }
                            if(this.m_olapList.Distinct)
                                sbDrillInSet.Append(")");
                            if(this.m_breakHierarchy == false) {
                                if(this.m_descriptor.Provider != ProviderType.AS && this.OlapList.InvertHierarchy)
                                    sbDrillInSet.Append(", POST");
                                sbDrillInSet.Append(")");
                            }
                            if(this.m_olapList.Hierarchized == false) {
                                sbDrillInSet.Append(",");
                                sbDrillInSet.Append(strNamedSet);
                                sbDrillInSet.Append(")");
                            }
                        }
                        sbDrillInSet.Append(" }");
                        // The result is stored as _DrillDownInSet, and that name becomes the
                        // current set.
                        sb.Append("  SET ");
                        sb.Append("[__");
                        sb.Append(this.m_strPartOfSetName);
                        sb.Append("_DrillDownInSet] As   '");
                        sb.Append(sbDrillInSet.ToString());
                        sb.Append("' ");
                        this.m_listNamedSets.Add(sb.ToString());
                        sb.Length = 0;
                        this.m_strSet = "[__" + this.m_strPartOfSetName + "_DrillDownInSet]";
                    }
                } else {
                    {
                        // General drill-down fallback. It builds the visible children of the
                        // drilled members plus, for children missing from the root set, their
                        // highest visible descendants, then composes the current set from those
                        // pieces.
                        Boolean bDrillDownMany = false;
                        Int32 iLevelToDrillDownIndex = 0;
                        String strLevelToDrillSetName = "";
                        String strLevelToDrillSet = "{";
                        // Multi-member mode applies only to GetLevelForAlea on Analysis or OleDb
                        // with at least one drilled member. Each member is then processed
                        // separately with suffixed set names, and no DrilledDownMembers set is
                        // defined.
                        if(parameters.GetLevelForAlea) {
                            if(this.m_descriptor.Provider == ProviderType.Analysis || this.m_descriptor.Provider == ProviderType.OleDb) {
                                if(parameters.DrilledDownMembers.Length > 0)
                                    bDrillDownMany = true;
                            }
                        }
                        // Runs once in single mode, or once per drilled member in multi-member
                        // mode.
                        do {
                            //The name of the Named Set it's different then all the levels belong to the same name
                            if(bDrillDownMany)
                                strLevelToDrillSetName = parameters.DrilledDownMembers[iLevelToDrillDownIndex];
                            String strTmpSetAll;
                            String strTmpChildrenSet;
                            String strTmpGrandChildrenSet;
                            String strTmpInvisibleChildren;
                            // Suffix _k is the member's index, so member 0 uses
                            // _VisibleChildren_0, _VisibleGrandChildren_0 and so on.
                            if(bDrillDownMany) {
                                //Set ArtefectSetCheckTmp01 {(Set1)}
                                strTmpSetAll = "[__" + this.m_strPartOfSetName + "_DrilledDownMembers_" + iLevelToDrillDownIndex + "]";
                                strTmpChildrenSet = "[__" + this.m_strPartOfSetName + "_VisibleChildren_" + iLevelToDrillDownIndex + "]";
                                //Filter(__Filter_SetChildren,Intersect(__Filter_SetChildren.Chidren,ArtefectSet).Count <= Intersect(__Filter_SetChildren,ArtefectSet).Count)
                                strTmpGrandChildrenSet = "[__" + this.m_strPartOfSetName + "_VisibleGrandChildren_" + iLevelToDrillDownIndex + "]";
                                //(((Descendants(Tmp_Set5.Item(1),Levels(k+1)) - __VisibleGrandChildren_k) * ArtefectSet) - Tmp_Set5.Item(1)) * ArtefectSet
                                strTmpInvisibleChildren = "[__" + this.m_strPartOfSetName + "_VisibleDescendantsOfInvisibleChildren_" + iLevelToDrillDownIndex + "]";
                            } else {
                                //Set ArtefectSetCheckTmp01 {(Set1)}
                                strTmpSetAll = "[__" + this.m_strPartOfSetName + "_DrilledDownMembers]";
                                //ArtefectSetCheckTmp01.Children
                                strTmpChildrenSet = "[__" + this.m_strPartOfSetName + "_VisibleChildren]";
                                //Filter(__Filter_SetChildren,Intersect(__Filter_SetChildren.Chidren,ArtefectSet).Count <= Intersect(__Filter_SetChildren,ArtefectSet).Count)
                                strTmpGrandChildrenSet = "[__" + this.m_strPartOfSetName + "_VisibleGrandChildren]";
                                //(((Descendants(Tmp_Set5.Item(1),Levels(k+1)) - __VisibleGrandChildren_k) * ArtefectSet) - Tmp_Set5.Item(1)) * ArtefectSet
                                strTmpInvisibleChildren = "[__" + this.m_strPartOfSetName + "_VisibleDescendantsOfInvisibleChildren]";
                            }
                            // Composes the current set from the pieces defined below; the names
                            // may appear before their definitions because the set is only placed
                            // after all entries. The core is Union(VisibleChildren,
                            // Except(VisibleGrandChildren, VisibleChildren, all), all), optionally
                            // unioned with root members and wrapped by Hierarchize, Distinct and
                            // the named-set Union.
                            StringBuilder sbHierarchize = new StringBuilder(4096);
                            if(sbHierarchize != null) {
                                sbHierarchize.Append("{ ");
                                if(this.m_olapList.Hierarchized == false)
                                    sbHierarchize.Append("Union(");
                                if(this.m_breakHierarchy == false) {
                                    this.HierarchizeUsed = true;
                                    sbHierarchize.Append("Hierarchize(");
                                }
                                if(this.m_olapList.Distinct)
                                    sbHierarchize.Append("Distinct(");
                                if(strRootMembersSet.Length > 0 && bParentToExpand == false && bRollupMember == false) {
                                    sbHierarchize.Append("Union(");
                                    sbHierarchize.Append(strRootMembersSet);
                                    sbHierarchize.Append(",");
                                }
                                sbHierarchize.Append("Union(");
                                sbHierarchize.Append(strTmpChildrenSet);
                                sbHierarchize.Append(", ");
                                    //Is going to be with duplicates So take off all the duplicateds
                                    //Reducing the Sizes of our lists and increasing the speed
                                if(!this.m_olapList.Distinct)
                                    sbHierarchize.Append("Except(");
                                // Without Distinct, grand children that are also visible children
                                // are removed here so the ALL unions do not repeat them.
                                sbHierarchize.Append(strTmpGrandChildrenSet);
                                if(!this.m_olapList.Distinct) {
                                    sbHierarchize.Append(",");
                                    sbHierarchize.Append(strTmpChildrenSet);
                                    sbHierarchize.Append(",all)");
                                }
                                if(strRootMembersSet.Length > 0 && bParentToExpand == false && bRollupMember == false) {
                                    if(!this.m_olapList.Distinct)
                                        sbHierarchize.Append(",all");
                                    sbHierarchize.Append(")");
                                }
                                if(!this.m_olapList.Distinct)
                                    sbHierarchize.Append(",all");
                                sbHierarchize.Append(")");
                                if(this.m_olapList.Distinct)
                                    sbHierarchize.Append(")");
                                if(this.m_breakHierarchy == false) {
                                    if(this.m_descriptor.Provider != ProviderType.AS && this.OlapList.InvertHierarchy)
                                        sbHierarchize.Append(", POST");
                                    sbHierarchize.Append(")");
                                }
                                // A non-hierarchized list appends the original members not already
                                // present, keeping the composed members first.
                                if(this.m_olapList.Hierarchized == false) {
                                    sbHierarchize.Append(",");
                                    sbHierarchize.Append(strNamedSet);
                                    sbHierarchize.Append(")");
                                }
                                sbHierarchize.Append(" }");
                                this.m_strSet = sbHierarchize.ToString();
                            }
                            //If we have to drill to a set we don't need to invalidate the set
                            if(bDrillDownMany == false) {
                                //ArtefectSetCheckTmp01 - union with all the difference between Tmp_Set4 and ArtefectSetCheckTmp01.Children
                                sb.Append("  SET ");
                                // In single mode the drilled members are defined once as a set;
                                // multi-member mode names the member directly instead.
                                sb.Append(strTmpSetAll);
                                sb.Append(" As   '");
                                sb.Append("{");
                                if(parameters.DrilledDownMembers.Length > 0) {
                                    sb.Append(parameters.DrilledDownMembers[0]);
                                    for(Int32 iIndex = 1; iIndex < parameters.DrilledDownMembers.Length; iIndex++) {
                                        sb.Append(", ");
                                        sb.Append(parameters.DrilledDownMembers[iIndex]);
                                    }
                                }
                                sb.Append("}' ");
                                this.m_listNamedSets.Add(sb.ToString());
                                sb.Length = 0;
                            }
                            //First just get the level below the user selection - union with children visible in User's Selection
                            //__ArtefectSet_DrilledDownMembers.Children'
                            sb.Append("  SET ");
                            // Visible children: the drilled members' children that are in the root
                            // set. Without Distinct the root set comes first and ALL keeps
                            // repeats; with Distinct the children come first and repeats are
                            // dropped.
                            sb.Append(strTmpChildrenSet);
                            sb.Append(" As   'Intersect(");
                            if(!this.m_olapList.Distinct) {
                                sb.Append(strRootSet);
                                sb.Append(", ");
                            }
                            if(bDrillDownMany) {
                                sb.Append("{");
                                sb.Append(strLevelToDrillSetName);
                                sb.Append(".Children}");
                            } else {
                                sb.Append("Generate(");
                                sb.Append(strTmpSetAll);
                                sb.Append(", ");
                                if(bRealMeasures)
                                    sb.Append("AddCalculatedMembers(");
                                sb.Append(strHierarchy);
                                sb.Append(".CurrentMember.Children");
                                if(bRealMeasures)
                                    sb.Append(")");
                                if(!this.m_olapList.Distinct)
                                    sb.Append(",all");
                                sb.Append(")");
                            }
                            // With Distinct the root set is the second argument, so the children's
                            // order decides the result.
                            if(this.m_olapList.Distinct) {
                                sb.Append(", ");
                                sb.Append(strRootSet);
                            }
                            if(!this.m_olapList.Distinct)
                                sb.Append(",all");
                            sb.Append(")' ");
                            this.m_listNamedSets.Add(sb.ToString());
                            sb.Length = 0;
                            //Now calculate the Children not visible in the national select level users' - union of all children not covered
                            //Generate((Members.Children - User'sSelection),
                            //     Intersec(ArtefectSet,
                            //     Descendants(Hierarchy.Currentmember,Descendants(Hierarchy.Currentmember,Including a Level(Count - 1),SELF_AND_After))))
                            //Simplified version
                            //Generate((User'sSelection.Children - User'sSelection)),Descendants(Hierarchy.CurrentMember,Hierarchy.Levels.Count - 1,SELF_AND_After)) &&
                            //AddCalculatedMember -- AddCalculatedMembers(__ArtefectSet_DrilledDownMembers.Children) - __ArtefectSet_DrilledDownMembers)
                            //AddCalculatedMembers(__ArtefectSet_DrilledDownMembers.Children.Children) - AddCalculatedMembers(__ArtefectSet_DrilledDownMembers.Children)
                            //Tmp_Set4 = __VisibleChildren + __VisibleGrandChildren + __VisibleDescendantsOfInvisibleChildren
                            sb.Append("  SET ");
                            // For each child that is not in the root set, this collects its
                            // descendants down to the leaf level that are in the root set. Without
                            // Distinct the outer Intersect keeps only root members and ALL keeps
                            // repeats.
                            sb.Append(strTmpInvisibleChildren);
                            sb.Append(" As   '");
                            if(!this.m_olapList.Distinct) {
                                sb.Append("Intersect(");
                                sb.Append(strRootSet);
                                sb.Append(",");
                            }
                            sb.Append("Generate(Except(");
                            if(bDrillDownMany) {
                                sb.Append("{");
                                sb.Append(strLevelToDrillSetName);
                                sb.Append(".Children}");
                            } else {
                                sb.Append("Generate(");
                                sb.Append(strTmpSetAll);
                                sb.Append(", ");
                                if(bRealMeasures)
                                    sb.Append("AddCalculatedMembers(");
                                sb.Append(strHierarchy);
                                sb.Append(".CurrentMember.Children");
                                if(bRealMeasures)
                                    sb.Append(")");
                                sb.Append(")");
                            }
                            sb.Append(", ");
                            sb.Append(strRootSet);
                            sb.Append(")");
                            sb.Append(", Intersect(");
                            sb.Append(strRootSet);
                            sb.Append(", ");
                            if(bRealMeasures)
                                sb.Append("AddCalculatedMembers(");
                            sb.Append("Descendants(");
                            sb.Append(strHierarchy);
                            sb.Append(".CurrentMember, ");
                            //If we use MsAnalysisServices the Level Pos is unreliable
                            if(this.m_descriptor.Provider == ProviderType.AS || this.m_descriptor.Provider == ProviderType.Analysis) {
                                // AS and Analysis take the leaf level from strLevels, or the
                                // member's own level when no levels are known. Other providers use
                                // [H].Levels([H].Levels.Count - 1).
                                if(strLevels != null)
                                    sb.Append(strLevels[strLevels.Count - 1]);//The last level if we don't drill down more
                                else {
                                    sb.Append(strHierarchy);
                                    sb.Append(".CurrentMember.Level");
                                }
                            } else {
                                sb.Append(strHierarchy);
                                sb.Append(".Levels(");
                                sb.Append((String)this.m_olapList.HierarchyUName);
                                sb.Append(".Levels.Count - 1)");
                            }
                            sb.Append(", Self_Before_After)");//This last parameter is critical and very importante to ifentify the Root Members
                            if(bRealMeasures)
                                sb.Append(")");
                            sb.Append("))");
                            if(!this.m_olapList.Distinct)
                                sb.Append(",all)");
                            sb.Append("' ");
                            this.m_listNamedSets.Add(sb.ToString());
                            sb.Length = 0;
                            // Keeps the highest of those descendants. A member stays when its
                            // ascendants inside the invisible-descendants set are no more than its
                            // ascendants among the drilled members. Drill [A] with hidden child
                            // [A].[x] and visible [A].[x].[1] and [A].[x].[1].[i]: for [1] it is 1
                            // <= 1, so [1] stays; for [i] it is 2 > 1, so [i] is dropped.
                            sb.Append("  SET ");
                            sb.Append(strTmpGrandChildrenSet);
                            sb.Append(" As   'Filter(");
                            sb.Append(strTmpInvisibleChildren);
                            //Is not a good solution populate all the levels so we use Count > 0 (< level number)
                            sb.Append(", Count(Intersect(");
                            // AS uses the explicit Ancestor list or, for measures or unknown
                            // levels, the member and its parent. INCLUDEEMPTY is added so Count
                            // counts every member.
                            if(this.m_descriptor.Provider == ProviderType.AS) {
                                //We don't need to use the whole hierarchy since we call several times the Count() function    
                                if(strLevels == null || (String)this.m_olapList.HierarchyUName == "[Measures]") {
                                    sb.Append("{");
                                    sb.Append((String)this.m_olapList.HierarchyUName);
                                    sb.Append(".CurrentMember,");
                                    sb.Append((String)this.m_olapList.HierarchyUName);
                                    sb.Append(".CurrentMember.Parent}");
                                } else {
                                    sb.Append("{");
                                    int iIndex = strLevels.Count;
                                    while(iIndex > 0) {
                                        Int32 iForIter = iIndex;
                                        iIndex--;
                                        if(iForIter < strLevels.Count)
                                            sb.Append(",");
                                        sb.Append("Ancestor(");
                                        sb.Append((String)this.m_olapList.HierarchyUName);
                                        sb.Append(".CurrentMember,");
                                        sb.Append(strLevels[iIndex]);
                                        sb.Append(")");
                                    }
                                    sb.Append("}");
                                }
                            } else {
                                sb.Append("Ascendants(");
                                sb.Append((String)this.m_olapList.HierarchyUName);
                                sb.Append(".CurrentMember)");
                            }
                            sb.Append(", ");
                            sb.Append(strTmpInvisibleChildren);
                            sb.Append(")");
                            if(this.m_descriptor.Provider == ProviderType.AS)
                                sb.Append(",INCLUDEEMPTY");
                            sb.Append(") <= Count(Intersect(");
                            if(bDrillDownMany)
                                sb.Append("{" + strLevelToDrillSetName + "}");
                            else
                                sb.Append(strTmpSetAll);
                            sb.Append(", ");
                            if(this.m_descriptor.Provider == ProviderType.AS) {
                                if(strLevels == null || (String)this.m_olapList.HierarchyUName == "[Measures]") {
                                    sb.Append("{");
                                    sb.Append((String)this.m_olapList.HierarchyUName);
                                    sb.Append(".CurrentMember,");
                                    sb.Append((String)this.m_olapList.HierarchyUName);
                                    sb.Append(".CurrentMember.Parent}");
                                } else {
                                    sb.Append("{");
                                    Int32 iIndex = strLevels.Count;
                                    while(iIndex > 0) {
                                        Int32 iForIter = iIndex;
                                        iIndex--;
                                        if(iForIter < strLevels.Count)
                                            sb.Append(",");
                                        sb.Append("Ancestor(");
                                        sb.Append((String)this.m_olapList.HierarchyUName);
                                        sb.Append(".CurrentMember,");
                                        sb.Append(strLevels[iIndex]);
                                        sb.Append(")");
                                    }
                                    sb.Append("}");
                                }
                            } else {
                                sb.Append("Ascendants(");
                                sb.Append((String)this.m_olapList.HierarchyUName);
                                sb.Append(".CurrentMember)");
                            }
                            sb.Append(")");
                            if(this.m_descriptor.Provider == ProviderType.AS)
                                sb.Append(",INCLUDEEMPTY");
                            sb.Append("))' ");
                            this.m_listNamedSets.Add(sb.ToString());
                            sb.Length = 0;
                            //Create the added numerical Set strLevelToDrillSet
                            if(bDrillDownMany) {
                                // Multi-member mode collects each pass's composed expression
                                // followed by the marker set, e.g. two members give
                                // "{E0,{M},E1,{M}" before the closing brace is added.
                                if(iLevelToDrillDownIndex != 0)
                                    strLevelToDrillSet += ",";
                                strLevelToDrillSet += this.m_strSet;
                                strLevelToDrillSet += ",{";
                                //Add also the pointer to TORVODEX_NEXT to proveed the alea functions (in Charts)
                                strLevelToDrillSet += strSecureRootMembersSet;
                                strLevelToDrillSet += "}";
                            }
                            iLevelToDrillDownIndex++;
                        } while(iLevelToDrillDownIndex != parameters.DrilledDownMembers.Length && bDrillDownMany != false);
                        //If required we Drill to Level all members under specified Set
                        if(bDrillDownMany) {
                            // The closing brace is added once all members are processed, and the
                            // collected text becomes the current set.
                            this.m_strSet = strLevelToDrillSet += "}";
                        }
                    }
                }
            }
            // Expand and roll-up stage. ParentToExpand shows the children of one member, and
            // RollUpMember moves up to the children of the member's visible grandparent. Four
            // shapes follow, chosen like the drill-down ones.
            if(bParentToExpand || bRollupMember) {
                // The simple shape uses one set of children with no visible-descendant search.
                if(bUseDistinctCalculatedMembers || this.m_possibleOptimization == PossibleOptimization.FullList) {
                    //Before the change it was Children && Descendants and didn't work in dircect DrillDown
                    //The Rollup Member don't work this way since we have to drill-up until a Root Level is reached
                    //Change to Roll-up -> Level(0).Children, Level(0).Children
                    String strTmpSetName = "[__" + this.m_strPartOfSetName;
                    // Roll-up and expand use different names. With drill-down as well, the current
                    // set becomes Hierarchize(Distinct({drilled set, this set})), with POST
                    // outside AS for inverted lists.
                    if(bRollupMember)
                        strTmpSetName += "_ChildrenOfVisibleGrandParent]";
                    else
                        strTmpSetName += "_Children]";
                    if(bLevelsToDrillDown) {
                        this.m_strSet = "Hierarchize(Distinct({" + this.m_strSet + "," + strTmpSetName + "})";
                        this.HierarchizeUsed = true;
                        if(this.m_descriptor.Provider != ProviderType.AS && this.OlapList.InvertHierarchy)
                            this.m_strSet += ", POST";
                        this.m_strSet += ")";
                    } else
                        this.m_strSet = strTmpSetName;
                    sb.Append("  SET ");
                    sb.Append(strTmpSetName);
                    sb.Append(" As   '");
                    // Roll-up: the siblings of the roll-up member's parent, hierarchized (POST
                    // outside AS when inverted) and intersected with the root set unless FullList.
                    if(bRollupMember) {
                        sb.Append("{");
                        if(this.m_possibleOptimization != PossibleOptimization.FullList) {
                            sb.Append("Intersect(");
                            sb.Append(strRootSet);
                            sb.Append(",");
                        }
                        sb.Append("Hierarchize(");
                        this.HierarchizeUsed = true;
                        if(bRealMeasures)
                            sb.Append("AddCalculatedMembers(");
                        sb.Append(parameters.RollUpMember);
                        sb.Append(".Parent.Siblings");
                        if(bRealMeasures)
                            sb.Append(")");
                        if(this.m_descriptor.Provider != ProviderType.AS && this.OlapList.InvertHierarchy)
                            sb.Append(", POST");
                        sb.Append(")");//End Hierarchize
                        if(this.m_possibleOptimization != PossibleOptimization.FullList)
                            sb.Append(")");
                        sb.Append("}");
                    } else {
                        // Expand: the expand parent's children, with calculated members for
                        // real-measure providers, intersected with the root set unless FullList.
                        sb.Append("{");
                        if(this.m_possibleOptimization != PossibleOptimization.FullList) {
                            sb.Append("Intersect(");
                            sb.Append(strRootSet);
                            sb.Append(",");
                        }
                        if(bRealMeasures)
                            sb.Append("AddCalculatedMembers(");
                        sb.Append(parameters.ParentToExpand);
                        sb.Append(".Children");
                        if(bRealMeasures)
                            sb.Append(")");
                        if(this.m_possibleOptimization != PossibleOptimization.FullList)
                            sb.Append(")");
                        sb.Append("}");
                    }
                    sb.Append("' ");
                    this.m_listNamedSets.Add(sb.ToString());
                    sb.Length = 0;
                    //It's necessary to use a Named Set since function in Measures will be also calculated
                    String strTmpNamedSetName = "[__" + this.m_strPartOfSetName + "_ChildrenOfVisibleGrandParentNamedSet]";
                    // The result is stored under the ChildrenOfVisibleGrandParentNamedSet name for
                    // both expand and roll-up, and that name becomes the current set.
                    sb.Append("  SET ");
                    sb.Append(strTmpNamedSetName);
                    sb.Append(" As   '");
                    sb.Append(this.m_strSet);
                    sb.Append("' ");
                    this.m_listNamedSets.Add(sb.ToString());
                    this.m_strSet = strTmpNamedSetName;
                    sb.Length = 0;
                } else if(bParentToExpand && this.m_possibleOptimization == PossibleOptimization.JustOneStructureSelection && this.m_oneDescendants != null) {
                    //"Hierarchize(Crossjoin(__ALL.Children,{Measures.Revenue}))"
                    //  AggScript_0001.Chidren ==> AggScript
                    sb.Length = 0;
                    // With a single Descendants selection, expanding lists the parent's children
                    // directly, without intersecting them with the root set. It is hierarchized or
                    // made distinct as the list asks, and the buffer is cleared before this
                    // definition is written.
                    String strTmpSetChildren = "[__" + this.m_strPartOfSetName + "_Children]";
                    this.m_strSet = strTmpSetChildren;
                    sb.Append("  SET ");
                    sb.Append(strTmpSetChildren);
                    sb.Append(" As   '{");
                    if(this.m_olapList.Hierarchized) {
                        sb.Append("Hierarchize(");
                        this.HierarchizeUsed = true;
                    }
                    if(this.m_olapList.Distinct)
                        sb.Append("Distinct(");
                    if(bRealMeasures == true)
                        sb.Append("AddCalculatedMembers(");
                    sb.Append(parameters.ParentToExpand);
                    sb.Append(".Children");
                    if(bRealMeasures == true)
                        sb.Append(")");
                    if(this.m_olapList.Distinct)
                        sb.Append(")");
                    if(this.m_olapList.Hierarchized)
                        sb.Append(")");
                    sb.Append("}' ");
                    this.m_listNamedSets.Add(sb.ToString());
                    sb.Length = 0;
                } else if(bParentToExpand && this.m_possibleOptimization == PossibleOptimization.OnlyFilterWithAnyStructureSelection) {
                    //Direct Drilling with Filters
                    //Use the same method as in the rootMembers to declare a path of NamedSets
                    String strTmpSetPrev = "";
                    // Filtered expand proceeds level by level below the expand parent, like the
                    // filtered drill-down, with sets named _DrillDown_A1, A2, A3, B1 and so on.
                    // The first level is the parent's children, and each later level holds the
                    // children of the members that failed the filter.
                    Int32 levelsCount = strLevels.Count - 1;
                    Char cInc = 'A';
                    List<String> filtersInSets = new List<String>(levelsCount);
                    ComplexFilter cf = this.OlapList.SimpleSet.ComplexFilter;
                    Boolean bDynamicMode = this.DynamicMode;
                    this.DynamicMode = false;
                    for(Int32 iInc = 0; iInc < levelsCount; iInc++) {
                        //Level by Level
                        sb.Append("  Set ");
                        String strTmpSet = "[__" + this.m_strPartOfSetName + "_DrillDown_" + cInc + "1]";
                        sb.Append(strTmpSet);
                        sb.Append(" as   '{");
                        // The first level is the expand parent's children, with calculated members
                        // for real-measure providers.
                        if(iInc == 0) {
                            if(bRealMeasures)
                                sb.Append("AddCalculatedMembers(");
                            sb.Append(parameters.ParentToExpand);
                            sb.Append(".Children");
                            if(bRealMeasures)
                                sb.Append(")");
                        } else {
                            if(bRealMeasures)
                                sb.Append("AddCalculatedMembers(");
                            sb.Append("Generate(");
                            sb.Append(strTmpSetPrev);
                            sb.Append(", ");
                            sb.Append(strHierarchy);
                            sb.Append(".CurrentMember.Children)");
                            if(bRealMeasures)
                                sb.Append(")");
                        }
                        sb.Append("}'");
                        this.m_listNamedSets.Add(sb.ToString());
                        sb.Length = 0;
                        // A false return from FiltersTransformer ends the loop and keeps the
                        // levels already collected.
                        FiltersTransformer filterTransform = new FiltersTransformer();
                        //Intersect(strTmpSet,strRootSet)
                        if(filterTransform.Transform(
                            this,
                            cf,
                            "Intersect(" + strTmpSet + "," + strRootSet + ")", "[__" + this.m_strPartOfSetName + "_DrillDown_" + cInc + "2]"
                            ) == false)
                            break;
                        else
                            sb.Append(filterTransform.Result);
                        this.m_listNamedSets.Add(sb.ToString());
                        sb.Length = 0;
                        String strTmpNamedSet = filterTransform.NamedSet;
                        filtersInSets.Add(strTmpNamedSet);
                        //Except(strTmpSet,strTmpNamedSet)
                        if(iInc + 1 < levelsCount) {
                            sb.Append("  Set ");
                            strTmpSetPrev = "[__" + this.m_strPartOfSetName + "_DrillDown_" + cInc + "3]";
                            sb.Append(strTmpSetPrev);
                            sb.Append(" as   '{ Except(");
                            sb.Append(strTmpSet);
                            sb.Append(",");
                            sb.Append(strTmpNamedSet);
                            sb.Append(")}'");
                            this.m_listNamedSets.Add(sb.ToString());
                            sb.Length = 0;
                        }
                        ++cInc;
                    }
                    //Do the last step in which we mark by Level
                    if(this.m_descriptor.Provider != ProviderType.AS && strLevels.Count > 2) {
                        // Outside AS, with more than two levels, each deeper filtered set is gated
                        // by the parent's level so it is used only when the parent is shallow
                        // enough. With four levels the loop collects A2, B2 and C2. B2 is wrapped
                        // as B4 using "Ordinal < 2" and C2 as C4 using "Ordinal < 1", and each
                        // wrapper replaces its entry in filtersInSets.
                        cInc = 'B';
                        Int32 iCurrentLevel = strLevels.Count - 2;
                        for(Int32 iIter = 1; iIter < filtersInSets.Count; iIter++) {
                            sb.Append("  SET ");
                            String strTmpSet = "[__" + this.m_strPartOfSetName + "_DrillDown_" + cInc++ + "4]";
                            sb.Append(strTmpSet);
                            sb.Append(" As   '{ StrToSet(Iif(");
                            sb.Append(parameters.ParentToExpand);
                            sb.Append(".Level.Ordinal < ");
                            sb.Append(iCurrentLevel--);
                            sb.Append(",\"{");
                            sb.Append(filtersInSets[iIter]);
                            filtersInSets[iIter] = strTmpSet;
                            sb.Append("}\",\"{}\"))}'");
                            this.m_listNamedSets.Add(sb.ToString());
                            sb.Length = 0;
                        }
                    }
                    this.DynamicMode = bDynamicMode;
                    // The drill-down result is kept so it can be merged into _DrillDown_ALL.
                    String strPrevFullSet = this.m_strSet;
                    sb.Append("  SET ");
                    //{ Hierarchize(AddToSet(filter1,Add2,Add3,...)}
                    String strTotalDrillDownFamilySet = "[__" + this.m_strPartOfSetName + "_DrillDown_ALL]";
                    this.m_strSet = strTotalDrillDownFamilySet;
                    sb.Append(strTotalDrillDownFamilySet);
                    sb.Append(" As   '{ Hierarchize(");
                    this.HierarchizeUsed = true;
                    if(this.m_olapList.Distinct)
                        sb.Append("Distinct(");
                    // The previous drill-down set is merged only with drill-down and no roll-up,
                    // followed by every level's filtered or gated set.
                    sb.Append("{");
                    //Members Visible
                    if(bLevelsToDrillDown && bRollupMember == false) {
                        sb.Append(strPrevFullSet);
                        sb.Append(",");
                    }
                    for(Int32 iIndex = 0; iIndex < filtersInSets.Count; iIndex++) {
                        if(iIndex > 0)
                            sb.Append(",");
                        sb.Append(filtersInSets[iIndex]);
                        cInc++;
                    }
                    sb.Append("}");
                    if(this.m_olapList.Distinct)
                        sb.Append(")");
                    if(this.m_descriptor.Provider != ProviderType.AS && this.m_olapList.InvertHierarchy)
                        sb.Append(", POST");
                    sb.Append(")}'");
                    this.m_listNamedSets.Add(sb.ToString());
                    sb.Length = 0;
                } else if(this.m_descriptor.Provider == ProviderType.OleDb && this.Database.CanExecuteOptimizedMDXFunctions() && parameters.HasCalculations == false) {
                    // OleDb with optimized functions and no calculations relies on the server
                    // functions RollupInSet and DrilldownInSet, both restricted to the root set.
                    String strTmpSetParent;
                    // Roll-up: "RollupInSet(R,[R])" in a set named _RollUp. With drill-down it is
                    // placed after the drilled set inside Hierarchize, with POST when inverted.
                    if(bRollupMember) {
                        sb.Append("  SET ");
                        strTmpSetParent = "[__" + this.m_strPartOfSetName + "_RollUp]";
                        sb.Append(strTmpSetParent);
                        sb.Append(" As   '{");
                        //First we add the DrilledDown members
                        if(bLevelsToDrillDown) {
                            if(this.m_olapList.Hierarchized == false)
                                sb.Append("Union(");
                            sb.Append("Hierarchize({");
                            this.HierarchizeUsed = true;
                            sb.Append(this.m_strSet);
                            sb.Append(",");
                        }
                        if(this.m_olapList.Distinct)
                            sb.Append("Distinct(");
                        sb.Append("RollupInSet(");
                        sb.Append(parameters.RollUpMember);
                        sb.Append(",");
                        sb.Append(strRootSet);
                        sb.Append(")");
                        if(this.m_olapList.Distinct)
                            sb.Append(")");
                        if(bLevelsToDrillDown) {
                            if(this.OlapList.InvertHierarchy)
                                sb.Append("}, POST)");
                            else
                                sb.Append("})");
                            if(this.m_olapList.Hierarchized == false)
                                sb.Append(")");
                        }
                        sb.Append("}'");
                    } else {
                        // Expand: "Intersect([R],DrilldownInSet(P,[R]))" in a set named
                        // _DrillDown, merged with any drilled set in the same way.
                        sb.Append("  SET ");
                        strTmpSetParent = "[__" + this.m_strPartOfSetName + "_DrillDown]";
                        sb.Append(strTmpSetParent);
                        sb.Append(" As   '{");
                        //First we add the DrilledDown members
                        if(bLevelsToDrillDown) {
                            if(this.m_olapList.Hierarchized == false)
                                sb.Append("Union(");
                            sb.Append("Hierarchize({");
                            this.HierarchizeUsed = true;
                            sb.Append(this.m_strSet);
                            sb.Append(",");
                        }
                        if(this.m_olapList.Distinct)
                            sb.Append("Distinct(");
                        sb.Append("Intersect(");
                        sb.Append(strRootSet);
                        sb.Append(",");
                        sb.Append("DrilldownInSet(");
                        sb.Append(parameters.ParentToExpand);
                        sb.Append(",");
                        sb.Append(strRootSet);
                        sb.Append(")");
                        sb.Append(")");
                        if(this.m_olapList.Distinct)
                            sb.Append(")");
                        if(bLevelsToDrillDown) {
                            if(this.OlapList.InvertHierarchy)
                                sb.Append("}, POST)");
                            else
                                sb.Append("})");
                            if(this.m_olapList.Hierarchized == false)
                                sb.Append(")");
                        }
                        sb.Append("}'");
                    }
                    // The new set's name becomes the current set.
                    this.m_strSet = strTmpSetParent;
                    this.m_listNamedSets.Add(sb.ToString());
                    sb.Length = 0;
                } else {
                    //Change to Roll-up -> Level(0).Children, Level(0).Children
                    String strChildren = null;
                    // General fallback, mirroring the drill-down fallback with the suffix 2 and
                    // starting from the expand parent's children. For roll-up it starts from the
                    // children of the visible grandparent instead.
                    if(bRollupMember) {
                        sb.Append("  SET ");
                        //[ArtefectSetFmXX_ChildrenOfVisibleGrandParent]
                        strChildren = "[__" + this.m_strPartOfSetName + "_ChildrenOfVisibleGrandParent]";
                        sb.Append(strChildren);
                        sb.Append(" As   '");
                        // The roll-up start set takes the third visible entry among the roll-up
                        // member's ascendants, counting the member itself as the first, and lists
                        // its children. With [A].[B].[C].[D] all visible, the ascendants are D, C,
                        // B, A, so the set is B's children. Fewer than three visible entries give
                        // an empty set.
                        sb.Append("{Generate(Subset(Intersect(");
                        if(this.m_descriptor.Provider == ProviderType.AS) {
                            if(strLevels == null || (String)this.m_olapList.HierarchyUName == "[Measures]") {
                                sb.Append("{");
                                sb.Append(parameters.RollUpMember);
                                sb.Append(",");
                                sb.Append(parameters.RollUpMember);
                                sb.Append(".Parent}");
                            } else {
                                sb.Append("{");
                                int iIndex = strLevels.Count;
                                while(iIndex > 0) {
                                    Int32 iForIter = iIndex;
                                    iIndex--;
                                    if(iForIter < strLevels.Count)
                                        sb.Append(",");
                                    sb.Append("Ancestor(");
                                    sb.Append(parameters.RollUpMember);
                                    sb.Append(",");
                                    sb.Append(strLevels[iIndex]);
                                    sb.Append(")");
                                }
                                sb.Append("}");
                            }
                        } else {
                            sb.Append("Ascendants(");
                            sb.Append(parameters.RollUpMember);
                            sb.Append(")");
                        }
                        sb.Append(",");
                        sb.Append(strRootSet);
                        // Subset is zero-based, so index 2 with count 1 is that third entry.
                        sb.Append("), 2, 1),");
                        if(bRealMeasures)
                            sb.Append("AddCalculatedMembers(");
                        sb.Append((String)this.m_olapList.HierarchyUName);
                        sb.Append(".CurrentMember.Children");
                        if(bRealMeasures)
                            sb.Append(")");
                        sb.Append(")}");
                        sb.Append("' ");
                        this.m_listNamedSets.Add(sb.ToString());
                        sb.Length = 0;
                    }
                    sb.Append("  SET ");
                    // Three helper sets are named here and defined below; the current set is
                    // composed from them first, and the previous current set is kept for merging
                    // drill-down results.
                    String strTmpSetChildren = "[__" + this.m_strPartOfSetName + "_VisibleChildren2]";
                    String strTmpSetGrandChildren = "[__" + this.m_strPartOfSetName + "_VisibleGrandChildren2]";
                    String strTmpSetInvisibleChildren = "[__" + this.m_strPartOfSetName + "_VisibleDescendantsOfInvisibleChildren2]";
                    String strSetForHierarchizeOld = this.m_strSet;
                    this.m_strSet = "{";
                    // With drill-down and no roll-up, the earlier drill-down set is placed first
                    // inside an outer Hierarchize. A non-hierarchized list unions that with the
                    // rest.
                    if(bLevelsToDrillDown && bRollupMember == false) {
                        if(this.m_olapList.Hierarchized == false)
                            this.m_strSet += "Union(";
                        this.m_strSet += "Hierarchize({";
                        this.HierarchizeUsed = true;
                        this.m_strSet += strSetForHierarchizeOld;
                        this.m_strSet += ",";
                    }
                    // With a broken hierarchy the children and grand children are simply unioned;
                    // otherwise they are hierarchized, with POST outside AS for inverted lists.
                    if(this.m_breakHierarchy) {
                        if(this.m_olapList.Distinct)
                            this.m_strSet += "Distinct(";
                        this.m_strSet += "Union(" + strTmpSetChildren + ", " + strTmpSetGrandChildren;
                        if(!this.m_olapList.Distinct)
                            this.m_strSet += ",all";
                        this.m_strSet += ")";
                        if(this.m_olapList.Distinct)
                            this.m_strSet += ")";
                    } else {
                        this.m_strSet += "Hierarchize(";
                        this.HierarchizeUsed = true;
                        if(this.m_olapList.Distinct)
                            this.m_strSet += "Distinct(";
                        this.m_strSet += "Union(";
                        this.m_strSet += strTmpSetChildren;
                        this.m_strSet += ", " + strTmpSetGrandChildren;
                        if(!this.m_olapList.Distinct)
                            this.m_strSet += ",all";
                        this.m_strSet += ")";
                        if(this.m_olapList.Distinct)
                            this.m_strSet += ")";
                        if(this.m_descriptor.Provider != ProviderType.AS && this.OlapList.InvertHierarchy)
                            this.m_strSet += ", POST";
                        this.m_strSet += ")";
                    }
                    if(bLevelsToDrillDown && bRollupMember == false) {
                        if(this.m_descriptor.Provider != ProviderType.AS && this.OlapList.InvertHierarchy)
                            this.m_strSet += "}, POST)";
                        else
                            this.m_strSet += "})";
                        if(this.m_olapList.Hierarchized == false)
                            this.m_strSet += ")";
                    }
                    this.m_strSet += " }";
                    // Visible children of the expand parent, or of the roll-up start set, that are
                    // in the root set. The argument order and ALL follow the same Distinct rule as
                    // the drill-down VisibleChildren.
                    sb.Append(strTmpSetChildren);
                    sb.Append(" As   'Intersect(");
                    if(!this.m_olapList.Distinct) {
                        sb.Append(strRootSet);
                        sb.Append(", ");
                    }
                    if(bRollupMember)
                        sb.Append(strChildren);
                    else {
                        if(bRealMeasures)
                            sb.Append("AddCalculatedMembers(");
                        sb.Append(parameters.ParentToExpand);
                        sb.Append(".Children");
                        if(bRealMeasures)
                            sb.Append(")");
                    }
                    if(this.m_olapList.Distinct) {
                        sb.Append(", ");
                        sb.Append(strRootSet);
                    } else
                        sb.Append(",all");
                    sb.Append(")' ");
                    this.m_listNamedSets.Add(sb.ToString());
                    sb.Length = 0;
                    // For each child not in the root set, collects its descendants in the root set
                    // down to the leaf level.
                    sb.Append("  SET ");
                    sb.Append(strTmpSetInvisibleChildren);
                    sb.Append(" As   'Generate(Except(");
                    if(bRollupMember)
                        sb.Append(strChildren);
                    else {
                        if(bRealMeasures)
                            sb.Append("AddCalculatedMembers(");
                        sb.Append(parameters.ParentToExpand);
                        sb.Append(".Children");
                        if(bRealMeasures)
                            sb.Append(")");
                    }
                    sb.Append(", ");
                    sb.Append(strRootSet);
                    sb.Append(")");
                    sb.Append(", Intersect(");
                    sb.Append(strRootSet);
                    sb.Append(", ");
                    if(bRealMeasures)
                        sb.Append("AddCalculatedMembers(");
                    sb.Append("Descendants(");
                    sb.Append((String)this.m_olapList.HierarchyUName);
                    sb.Append(".CurrentMember, ");
                    //If we use MsAnalysisServices the Level Pos is unreliable
                    if(this.m_descriptor.Provider == ProviderType.AS || this.m_descriptor.Provider == ProviderType.Analysis) {
                        if(strLevels != null)
                            sb.Append(strLevels[strLevels.Count - 1]);//The last level if we don't drill down more
                        else {
                            sb.Append((String)this.m_olapList.HierarchyUName);
                            sb.Append(".CurrentMember.Level");
                        }
                    } else {
                        sb.Append((String)this.m_olapList.HierarchyUName);
                        sb.Append(".Levels(");
                        sb.Append((String)this.m_olapList.HierarchyUName);
                        sb.Append(".Levels.Count - 1)");
                    }
                    sb.Append(", Self_Before_After)");//This last parameter is critical and very importante to ifentify the Root Members
                    if(bRealMeasures)
                        sb.Append(")");
                    if(!this.m_olapList.Distinct)
                        sb.Append(",all");
                    sb.Append(")");
                    if(!this.m_olapList.Distinct)
                        sb.Append(",all");
                    sb.Append(")' ");
                    this.m_listNamedSets.Add(sb.ToString());
                    sb.Length = 0;
                    //We don't know the duplicates (same level). So as workaround we add a tuple in the slicer
                    if(this.m_descriptor.Provider == ProviderType.AS) {
                        // On AS a hidden calculated member with value 0 is defined and added to
                        // the filtered set, and SapDummyMemberUsed records it. Its definition
                        // stays in the buffer, so it is emitted in the same entry as the grand
                        // children set.
                        this.SapDummyMemberUniqueName = (string)this.m_olapList.HierarchyUName + ".[TORVODEX_DUMMY_SAP]";
                        sb.Append("  Member ");
                        sb.Append(this.SapDummyMemberUniqueName);
                        sb.Append(" As '0'");
                    }
                    // Keeps only the descendants that have no other visible ancestor inside the
                    // invisible-descendants set. With hidden [x] and visible [x].[1] and
                    // [x].[1].[i], [1] counts 1 and stays while [i] counts 2 and is dropped.
                    sb.Append("  SET ");
                    sb.Append(strTmpSetGrandChildren);
                    sb.Append(" As   'Filter(");
                    if(this.m_descriptor.Provider == ProviderType.AS) {
                        sb.Append("{");
                        sb.Append(strTmpSetInvisibleChildren);
                        sb.Append(",");
                        sb.Append(SapDummyMemberUniqueName);
                        sb.Append("}");
                        this.SapDummyMemberUsed = true;
                    } else
                        sb.Append(strTmpSetInvisibleChildren);
                    // AS uses the explicit Ancestor list, or the member and its parent for
                    // measures or unknown levels; others use Ascendants.
                    sb.Append(", Count(Intersect(");
                    if(this.m_descriptor.Provider == ProviderType.AS) {
                        //We don't need to use the whole hierarchy since we call several times the Count() function
                        if(strLevels == null || (String)this.m_olapList.HierarchyUName == "[Measures]") {
                            sb.Append("{");
                            sb.Append((String)this.m_olapList.HierarchyUName);
                            sb.Append(".CurrentMember,");
                            sb.Append((String)this.m_olapList.HierarchyUName);
                            sb.Append(".CurrentMember");
                            sb.Append(".Parent}");
                        } else {
                            sb.Append("{");
                            int iIndex = strLevels.Count;
                            while(iIndex > 0) {
                                Int32 iForIter = iIndex;
                                iIndex--;
                                if(iForIter < strLevels.Count)
                                    sb.Append(",");
                                sb.Append("Ancestor(");
                                sb.Append((String)this.m_olapList.HierarchyUName);
                                sb.Append(".CurrentMember,");
                                sb.Append(strLevels[iIndex]);
                                sb.Append(")");
                            }
                            sb.Append("}");
                        }
                    } else {
                        sb.Append("Ascendants(");
                        sb.Append((String)this.m_olapList.HierarchyUName);
                        sb.Append(".CurrentMember)");
                    }
                    sb.Append(", ");
                    sb.Append(strTmpSetInvisibleChildren);
                    sb.Append(")");
                    if(this.m_descriptor.Provider == ProviderType.AS)
                        sb.Append(",INCLUDEEMPTY");
                    sb.Append(") = 1)' ");
                    this.m_listNamedSets.Add(sb.ToString());
                    sb.Length = 0;
                    // Roll-up needs a last decision between the roll-up result and the plain root
                    // members. Roll-up forced bNeedRootMembers, so a root members set exists here.
                    if(bRollupMember) {
                        // The composed roll-up expression is stored as
                        // _ChildrenOfVisibleGrandParent2 so the decision below can count it.
                        String strTmpVisibleChildNamedSet = "[__" + this.m_strPartOfSetName;
                        if(bRollupMember)
                            strTmpVisibleChildNamedSet += "_ChildrenOfVisibleGrandParent2]";
                        else
                            strTmpVisibleChildNamedSet += "_Children]";
                        sb.Append("  SET ");
                        sb.Append(strTmpVisibleChildNamedSet);
                        sb.Append(" As   '");
                        sb.Append(this.m_strSet);
                        sb.Append("' ");
                        this.m_listNamedSets.Add(sb.ToString());
                        sb.Length = 0;
                        // AS and Msxml make the decision with three helper sets and count tests,
                        // and the other providers use a StrToSet choice.
                        if(this.m_descriptor.Provider == ProviderType.AS || this.m_descriptor.Provider == ProviderType.Msxml) {
                            //Filter({"[USA].[CA].[San Francisco]"},Count([__FilterArtefectSet_ChildrenOfVisibleGrandParent]) > 0 Or Count(Intersect({"[USA].[CA].[Los Angeles]","[USA].[CA].[San Francisco]"},[ArtefectSetWithoutFilters])) <= 1) 
                            String strTmpHelper1 = "[__" + this.m_strPartOfSetName + "_Helper1]";
                            // Helper1 holds the roll-up member only when the roll-up result is
                            // non-empty or the member has at most one ascendant in the root set,
                            // itself. In either case the roll-up result is used.
                            sb.Append("  SET ");
                            sb.Append(strTmpHelper1);
                            sb.Append(" As   '{");
                            //Step 1
                            sb.Append("Filter({");
                            sb.Append(parameters.RollUpMember);
                            sb.Append("},Count(");
                            sb.Append(strTmpVisibleChildNamedSet);
                            sb.Append(",INCLUDEEMPTY) > 0 Or Count(Intersect(");
                            if(strLevels == null || (String)this.m_olapList.HierarchyUName == "[Measures]") {
                                sb.Append("{");
                                sb.Append(parameters.RollUpMember);
                                sb.Append(",");
                                sb.Append(parameters.RollUpMember);
                                sb.Append(".Parent}");
                            } else {
                                sb.Append("{");
                                int iIndex = strLevels.Count;
                                while(iIndex > 0) {
                                    Int32 iForIter = iIndex;
                                    iIndex--;
                                    if(iForIter < strLevels.Count)
                                        sb.Append(",");
                                    sb.Append("Ancestor(");
                                    sb.Append(parameters.RollUpMember);
                                    sb.Append(",");
                                    sb.Append(strLevels[iIndex]);
                                    sb.Append(")");
                                }
                                sb.Append("}");
                            }
                            sb.Append(",");
                            sb.Append(strRootSet);
                            sb.Append(")");
                            sb.Append(",INCLUDEEMPTY) <= 1)");
                            sb.Append("}' ");
                            this.m_listNamedSets.Add(sb.ToString());
                            sb.Length = 0;
                            // Filter([__FilterArtefectSet_ChildrenOfVisibleGrandParent],Count(__Helper1,INCLUDEEMPTY) = 1)"),
                            String strTmpHelper2 = "[__" + this.m_strPartOfSetName + "_Helper2]";
                            // Helper2 is the roll-up result when Helper1 holds the member,
                            // otherwise empty.
                            sb.Append("  SET ");
                            sb.Append(strTmpHelper2);
                            sb.Append(" As   '{");
                            sb.Append("Filter(");
                            sb.Append(strTmpVisibleChildNamedSet);
                            sb.Append(",Count(");
                            sb.Append(strTmpHelper1);
                            sb.Append(",INCLUDEEMPTY) = 1)");
                            sb.Append("}' ");
                            this.m_listNamedSets.Add(sb.ToString());
                            sb.Length = 0;
                            // Filter(RootMembers,Count(__Helper1,INCLUDEEMPTY) = 0)
                            String strTmpHelper3 = "[__" + this.m_strPartOfSetName + "_Helper3]";
                            // Helper3 is the root members when Helper1 is empty, otherwise empty,
                            // so exactly one of Helper2 and Helper3 contributes.
                            sb.Append("  SET ");
                            sb.Append(strTmpHelper3);
                            sb.Append(" As   '{");
                            sb.Append("Filter(");
                            sb.Append(strRootMembersSet);
                            sb.Append(",Count(");
                            sb.Append(strTmpHelper1);
                            sb.Append(",INCLUDEEMPTY) = 0)");
                            sb.Append("}' ");
                            this.m_listNamedSets.Add(sb.ToString());
                            sb.Length = 0;
                            //Union be last step only add those in which the Helper1 members returns true
                            sb.Append("  SET ");
                            // The final set unions Helper2 and Helper3, merged with any drill-down
                            // set, and becomes the current set.
                            String strTmpChildrenSetGrandParent = "[__" + this.m_strPartOfSetName + "_RootChildrenOfVisibleGrandParent]";
                            this.m_strSet = strTmpChildrenSetGrandParent;
                            sb.Append(strTmpChildrenSetGrandParent);
                            sb.Append(" As   '{");
                            if(bLevelsToDrillDown) {
                                if(this.m_olapList.Hierarchized == false)
                                    sb.Append("Union(");
                                sb.Append("Hierarchize({");
                                this.HierarchizeUsed = true;
                                sb.Append(strSetForHierarchizeOld);
                                sb.Append(",");
                            }
                            sb.Append("{");
                            sb.Append(strTmpHelper2);
                            sb.Append(",");
                            sb.Append(strTmpHelper3);
                            sb.Append("}");
                            if(bLevelsToDrillDown) {
                                if(this.m_descriptor.Provider != ProviderType.AS && this.OlapList.InvertHierarchy)
                                    sb.Append("}, POST)");
                                else
                                    sb.Append("})");
                                if(this.m_olapList.Hierarchized == false)
                                    sb.Append(")");
                            }
                            sb.Append("}' ");
                            this.m_listNamedSets.Add(sb.ToString());
                            sb.Length = 0;
                        } else {
                            // The other providers make the same choice in one step. StrToSet
                            // evaluates either the roll-up set name or the root members set name,
                            // picked by Iif with the same count tests as Helper1.
                            sb.Append("  SET ");
                            //Filter does'n work because Hierarchize changes the order
                            //This is the new approach for the general filter
                            //Intersect(Ascendants,Visible) <= 1
                            String strTmpChildrenSetGrandParent = "[__" + this.m_strPartOfSetName + "_RootChildrenOfVisibleGrandParent]";
                            this.m_strSet = strTmpChildrenSetGrandParent;
                            sb.Append(strTmpChildrenSetGrandParent);
                            sb.Append(" As   '{");
                            if(bLevelsToDrillDown) {
                                if(this.m_olapList.Hierarchized == false)
                                    sb.Append("Union(");
                                sb.Append("Hierarchize({");
                                this.HierarchizeUsed = true;
                                sb.Append(strSetForHierarchizeOld);
                                sb.Append(",");
                            }
                            sb.Append("StrToSet(Iif(");
                            sb.Append(strTmpVisibleChildNamedSet);
                            sb.Append(".Count > 0 Or Intersect(");
                            sb.Append("Ascendants(");
                            sb.Append(parameters.RollUpMember);
                            sb.Append(")");
                            sb.Append(",");
                            sb.Append(strRootSet);
                            sb.Append(").Count <= 1, \"");
                            sb.Append(strTmpVisibleChildNamedSet);
                            sb.Append("\", \"");
                            sb.Append(strRootMembersSet);
                            sb.Append("\"))");
                            if(bLevelsToDrillDown) {
                                if(this.m_descriptor.Provider != ProviderType.AS && this.OlapList.InvertHierarchy)
                                    sb.Append("}, POST)");
                                else
                                    sb.Append("})");
                                if(this.m_olapList.Hierarchized == false)
                                    sb.Append(")");
                            }
                            sb.Append("}' ");
                            this.m_listNamedSets.Add(sb.ToString());
                            sb.Length = 0;
                        }
                    }
                }
            } else if(!this.m_bRootMembers && parameters.DrilledDownMembers == null && !m_bMakeOneSet) {
                //here add the check for drilldown 
                //Check this scenario for Set_Complex_06c.xml (Unknow, USA) && Set_Complex_06e.xml (This changes affects the 06g)
                //This line is crticial for the visualization
                this.m_strSet = strRootSet;
            }
            //And NOW we can add a Hierarchize if it's required
            if(this.m_HierarchizeUsed == false && (this.OlapList.Hierarchized || this.OlapList.InvertHierarchy)) {
                // Lists that are hierarchized or inverted but never got a Hierarchize are wrapped
                // once here, with POST when inverted. GetLevelForAlea skips this so the per-member
                // layout is kept.
                if(parameters.GetLevelForAlea == false) {
                    sb.Append("  SET ");
                    String strHierarchizedName = "[__" + this.m_strPartOfSetName + "_NeedHierarchize]";
                    sb.Append(strHierarchizedName);
                    sb.Append(" As   '{Hierarchize(");
                    sb.Append(this.m_strSet);
                    if(this.OlapList.InvertHierarchy)
                        sb.Append(",POST");
                    sb.Append(")}' ");
                    this.m_listNamedSets.Add(sb.ToString());
                    sb.Length = 0;
                    this.m_strSet = strHierarchizedName;
                    this.m_strLastDynamicSet = this.m_strSet;
                }
            }
            //Check the MaxNumberOfElements
            Boolean bUseMaxNumberOfElements = false;
            // The general cap wins; the AS-only cap is used when the general one is disabled.
            Int64 iMaxNumberOfElements = 0;
            if(m_bMaxNumberOfElements) {
                bUseMaxNumberOfElements = true;
                iMaxNumberOfElements = m_iMaxNumberOfElements;
            } else if(this.m_descriptor.Provider == ProviderType.AS && m_bSAPMaxNumberOfElements) {
                bUseMaxNumberOfElements = true;
                iMaxNumberOfElements = m_iSAPMaxNumberOfElements;
            }
            // A cap of 100 keeps the first 100 members: "{Subset([S],0,100)}". Mapper application
            // types get it as the named set _MaxNumOfElements, and other application types get it
            // inline in the current set.
            if(bUseMaxNumberOfElements && iMaxNumberOfElements > 0) {
                //Only do it in Web
                if(m_root.ApplicationInfo.Type == ApplicationType.Mapper || m_root.ApplicationInfo.Type == ApplicationType.MapperWeb || m_root.ApplicationInfo.Type == ApplicationType.MapperFat) {
                    sb.Append("  SET ");
                    sb.Append("[__");
                    sb.Append(this.m_strPartOfSetName);
                    sb.Append("_MaxNumOfElements] As   '");
                    sb.Append("{Subset(");
                    sb.Append(this.m_strSet);
                    sb.Append(",0,");
                    sb.Append(iMaxNumberOfElements);
                    sb.Append(")}");
                    sb.Append("' ");
                    this.m_listNamedSets.Add(sb.ToString());
                    sb.Length = 0;
                    this.m_strSet = "[__" + this.m_strPartOfSetName + "_MaxNumOfElements]";
                } else
                    this.m_strSet = "{Subset(" + this.m_strSet + ",0," + iMaxNumberOfElements + ")}";
            }
            //Only define the List is the set it's not MakeOneSet
            if(!this.m_bMakeOneSet) {
                // Outside one-set mode the whole list is defined as "[__<part>]", and later stages
                // and callers refer to that name.
                sb.Append("  SET ");
                sb.Append("[__");
                sb.Append(this.m_strPartOfSetName);
                sb.Append("] As   '");
                sb.Append(this.m_strSet);
                sb.Append("' ");
                this.m_listNamedSets.Add(sb.ToString());
                sb.Length = 0;
                this.m_strSet = "[__" + this.m_strPartOfSetName + "]";
            }
            // Validation keeps the given members that belong to the list, in the order given. With
            // members [A] and [B] the set is "Intersect({{[A],[B]}},[__X])". Sorting at end is
            // switched off here so the sort stage below does not run.
            if(parameters.AdditionalOperation == AdditionalOperation.ValidateListOfMembers) {
                this.m_bUseSortingAtEnd = false;
                sb.Append("  SET ");
                sb.Append("[__");
                sb.Append(this.m_strPartOfSetName);
                sb.Append("_Validating] As   'Intersect({{");
                for(int iToValidate = 0; iToValidate < ValiadatedMembers.Count; iToValidate++) {
                    if(iToValidate > 0)
                        sb.Append(",");
                    sb.Append(ValiadatedMembers[iToValidate]);
                }
                sb.Append("}},");
                sb.Append(this.m_strSet);
                sb.Append(")' ");
                this.m_listNamedSets.Add(sb.ToString());
                sb.Length = 0;
                this.m_strSet = "[__" + this.m_strPartOfSetName + "_Validating]";
            }
            // SortingTransformer sorts the current set using the suffix _2.
            if(this.m_bUseSortingAtEnd && this.m_sortingAtEnd != null) {
                SortingTransformer sortingTransform = new SortingTransformer();
                sortingTransform.Transform(this, this.m_sortingAtEnd, this.m_strSet, "_2");
                if(sortingTransform.Result.Length > 0) {
                    // In one-set mode Result is an expression, stored here as _2. Otherwise Result
                    // holds definitions, and the transformer's NamedSet becomes the current set.
                    if(this.m_bMakeOneSet) {
                        sb.Append("  SET ");
                        sb.Append("[__");
                        sb.Append(this.m_strPartOfSetName);
                        sb.Append("_2] As   '");
                        sb.Append(sortingTransform.Result);
                        sb.Append("' ");
                        this.m_listNamedSets.Add(sb.ToString());
                        sb.Length = 0;
                        this.m_strSet = "[__" + this.m_strPartOfSetName + "_2]";
                    } else {
                        sb.Append(sortingTransform.Result);
                        this.m_strSet = sortingTransform.NamedSet;
                        this.m_listNamedSets.Add(sb.ToString());
                        sb.Length = 0;
                    }
                }
            }
            // GetDefaultMember keeps only the first member of the list, "Head([S],1)".
            if(parameters.AdditionalOperation == AdditionalOperation.GetDefaultMember) {
                sb.Append("  SET ");
                sb.Append("[__");
                sb.Append(this.m_strPartOfSetName);
                sb.Append("_DefaultMember] As   'Head(");
                sb.Append(this.m_strSet);
                sb.Append(",1)' ");
                this.m_listNamedSets.Add(sb.ToString());
                sb.Length = 0;
                this.m_strSet = "[__" + this.m_strPartOfSetName + "_DefaultMember]";
            }
            // Search applies only to Adomd and OleDb and filters the current set by a member's
            // name, unique name or an attribute against parameters.SearchPattern.
            if(parameters.SearchBy != (int)ListTransformer.SearchBy.SearchBy_None) {
                if(this.m_descriptor.Provider == ProviderType.Adomd || this.m_descriptor.Provider == ProviderType.OleDb) {
                    ListTransformer.SearchBy searchBy = (ListTransformer.SearchBy)parameters.SearchBy;
                    sb.Append("  SET ");
                    sb.Append("[__");
                    sb.Append(this.m_strPartOfSetName);
                    sb.Append("_SearchSet] As   '{");
                    sb.Append("Filter(");
                    sb.Append(this.m_strSet);
                    sb.Append(",");
                    // For a non-numeric name search on OleDb the set is "Filter([S],1 =
                    // Wildcard([H].CurrentMember.Properties("Caption"),"pat*"))". Inverted
                    // searches use "0 = " on OleDb and "Not " on Adomd.
                    Boolean bCheckPropertyLevel = false;
                    String strAttribute = this.GetAttributeUniqueName(searchBy);
                    Boolean bNumericAttribute = this.IsAttributeNumeric(strAttribute);
                    //The method Properties doesn't work well if the dimension property it's a numeric property
                    if(!bNumericAttribute) {
                        // The prefixes and wildcard functions apply only to non-numeric values; a
                        // numeric attribute is compared with "=" and ignores InvertedSearch.
                        if(parameters.InvertedSearch) {
                            if(this.m_descriptor.Provider == ProviderType.Adomd)
                                sb.Append("Not ");
                            else
                                sb.Append("0 = ");
                        } else if(this.m_descriptor.Provider == ProviderType.OleDb)
                            sb.Append("1 = ");
                        //Optimize Members searching
                        if(this.m_descriptor.IsAS2000)
                            sb.Append("IMISWildcardSearch!FitsToFilter(");
                        else if(this.m_descriptor.Provider == ProviderType.Adomd && this.m_descriptor.IsCompatible(ServerVersion.AS2000))
                            sb.Append("TorvodexOlapYukonExtension.WildcardSearch.FitsToFilter(");
                        else if(this.m_descriptor.Provider == ProviderType.OleDb)
                            sb.Append("Wildcard(");
                    }
                    // Attribute searches read the property picked by GetAttributeUniqueName.
                    switch(searchBy) {
                    case ListTransformer.SearchBy.SearchBy_Attribute1:
                    case ListTransformer.SearchBy.SearchBy_Attribute2:
                    case ListTransformer.SearchBy.SearchBy_Attribute3:
                        {
                            List<String> strLevels2 = ServerListExecutor.GetPropertyLevels(this.m_database, this.OlapList.CubeUName.Value, this.OlapList.DimensionUName.Value, this.OlapList.HierarchyUName.Value, strAttribute);
                            bCheckPropertyLevel = strLevels2 != null;
                            // When the property belongs to known levels, it is read only for
                            // members on those levels and "" for others. Two levels give
                            // "Iif([H].CurrentMember.Level.UniqueName = "L2" Or
                            // [H].CurrentMember.Level.UniqueName = "L1",...,"")".
                            if(strLevels2 != null) {
                                sb.Append("Iif(");
                                Int32 iIndex = strLevels2.Count;
                                while(iIndex > 0) {
                                    Int32 iForIter = iIndex;
                                    iIndex--;
                                    if(iForIter < strLevels2.Count) {
                                        sb.Append(" Or ");
                                    }
                                    sb.Append(strHierarchy);
                                    sb.Append(".CurrentMember.Level.UniqueName = \"");
                                    sb.Append(strLevels2[iIndex]);
                                    sb.Append("\"");
                                }
                                sb.Append(",");
                                // A numeric attribute gets its comparison inside the Iif, with '*'
                                // trimmed from the pattern, so "*42*" becomes "=42". The Iif then
                                // closes the Filter itself.
                                if(bNumericAttribute) {
                                    sb.Append(strHierarchy);
                                    sb.Append(".CurrentMember.Properties(\"");
                                    sb.Append(strAttribute);
                                    sb.Append("\")");
                                    sb.Append("=" + this.EscapeSearchPattern(parameters.SearchPattern).Trim('*'));
                                    sb.Append(",\"\"))");
                                } else {
                                    sb.Append(strHierarchy);
                                    sb.Append(".CurrentMember.Properties(\"");
                                    sb.Append(strAttribute);
                                    sb.Append("\"),\"\")");
                                }
                            } else {
                                sb.Append(strHierarchy);
                                sb.Append(".CurrentMember.Properties(\"");
                                sb.Append(strAttribute);
                                sb.Append("\")");
                            }
                        }
                        break;
                    // On OleDb a name search reads the Caption property, and on other providers it
                    // reads .Name.
                    default:
                        sb.Append(strHierarchy);
                        sb.Append(".CurrentMember");
                        switch(searchBy) {
                        case ListTransformer.SearchBy.SearchBy_Name:
                            if(this.m_descriptor.Provider == ProviderType.OleDb)
                                sb.Append(".Properties(\"Caption\")");
                            else
                                sb.Append(".Name");
                            break;
                        case ListTransformer.SearchBy.SearchBy_UniqueName:
                            sb.Append(".UniqueName");
                            break;
                        }
                        break;
                    }
                    // The numeric comparison and the Filter's closing are added here only when no
                    // level Iif did it already. A non-numeric search closes with the escaped
                    // pattern in double quotes and two parentheses.
                    if(bNumericAttribute) {
                        if(bCheckPropertyLevel == false) {
                            sb.Append("=" + this.EscapeSearchPattern(parameters.SearchPattern).Trim('*'));
                            sb.Append(")");
                        }
                    } else {
                        sb.Append(",\"");
                        sb.Append(this.EscapeSearchPattern(parameters.SearchPattern));
                        sb.Append("\"))");
                    }
                    sb.Append("}' ");
                    this.m_listNamedSets.Add(sb.ToString());
                    sb.Length = 0;
                    this.m_strSet = "[__" + this.m_strPartOfSetName + "_SearchSet]";
                }
            }
            // With root members and levels to expand, each member is followed by its nearest
            // visible ancestor, or by itself when none is visible, and ALL keeps repeats. On
            // non-AS providers, base {A, A.B} gives {A, A, A.B, A}, since Item(1) is the second
            // entry of the ascendants found in the base followed by the member.
            if(parameters.LevelsToExpand > 0 && this.m_bRootMembers) {
                String strBaseSet = this.m_strSet;
                String strModifiedSet = "[__" + this.m_strPartOfSetName + "_RootMembersWithParents]";
                this.m_strSet = strModifiedSet;
                sb.Append("  SET ");
                sb.Append(strModifiedSet);
                sb.Append(" As   '{Generate(");
                //Set
                sb.Append(strBaseSet);
                sb.Append(",Union({");
                sb.Append((String)this.m_olapList.HierarchyUName);
                sb.Append(".CurrentMember},{");
                sb.Append("Union(");
                sb.Append("Intersect(");
                //Ascendants(CurrentHierarchy.CurrentMember
                //Need to get the levels from the Hierarchy
                if(this.m_descriptor.Provider == ProviderType.AS) {
                    if(strLevels == null || (String)this.m_olapList.HierarchyUName == "[Measures]") {
                        sb.Append("{");
                        sb.Append((String)this.m_olapList.HierarchyUName);
                        sb.Append(".CurrentMember}");
                    } else {
                        sb.Append("{");
                        int iIndex = strLevels.Count;
                        while(iIndex > 0) {
                            Int32 iForIter = iIndex;
                            iIndex--;
                            if(iForIter < strLevels.Count)
                                sb.Append(",");
                            sb.Append("Ancestor(");
                            sb.Append((String)this.m_olapList.HierarchyUName);
                            sb.Append(".CurrentMember,");
                            sb.Append(strLevels[iIndex]);
                            sb.Append(")");
                        }
                        sb.Append("}");
                    }
                } else {
                    sb.Append("Ascendants(");
                    sb.Append((String)this.m_olapList.HierarchyUName);
                    sb.Append(".CurrentMember)");
                }
                sb.Append(",");
                sb.Append(strBaseSet);
                sb.Append(")");
                sb.Append(",{");
                sb.Append((String)this.m_olapList.HierarchyUName);
                sb.Append(".CurrentMember},all)");
                sb.Append(".Item(1)");
                sb.Append("},all),all)}");
                sb.Append("' ");
                this.m_listNamedSets.Add(sb.ToString());
                sb.Length = 0;
            }
            //The next opetion is executed only if we use the Hierarchy, Level and Structure Selection in a single Document
            if(this.m_CalculatingAscendants) {
                //[TORVODEX_NEXT_MEMBER]
                //Intersect(Generate(PickedMember,Ascendants(CurrentMember))
                //[TORVODEX_NEXT_MEMBER]
                String strTmpSet = "[__" + this.m_strPartOfSetName + "_Ascendants]";
                // The ascendants set lists, for each picked member, its ancestors and the marker
                // member TORVODEX_NEXT_MEMBER. Only the members also in the root set are kept, and
                // ALL keeps repeats.
                this.m_strSet = strTmpSet;
                sb.Append("  SET ");
                sb.Append(strTmpSet);
                sb.Append(" As   '");
                sb.Append("Intersect(Generate(");
                sb.Append(this.m_strPickedMembersNameForAscendants);
                sb.Append(",{");
                if(this.m_descriptor.Provider == ProviderType.AS) {
                    if(strLevels == null || (String)this.m_olapList.HierarchyUName == "[Measures]") {
                        sb.Append("{");
                        sb.Append((String)this.m_olapList.HierarchyUName);
                        sb.Append(".CurrentMember,");
                        sb.Append((String)this.m_olapList.HierarchyUName);
                        sb.Append(".CurrentMember.Parent}");
                    } else {
                        sb.Append("{");
                        int iIndex = strLevels.Count;
                        while(iIndex > 0) {
                            Int32 iForIter = iIndex;
                            iIndex--;
                            if(iForIter < strLevels.Count)
                                sb.Append(",");
                            sb.Append("Ancestor(");
                            sb.Append((String)this.m_olapList.HierarchyUName);
                            sb.Append(".CurrentMember,");
                            sb.Append(strLevels[iIndex]);
                            sb.Append(")");
                        }
                        sb.Append("}");
                    }
                } else {
                    sb.Append("Ascendants(");
                    sb.Append((String)this.m_olapList.HierarchyUName);
                    sb.Append(".CurrentMember)");
                }
                sb.Append(",");
                //No operation for "TORVODEX_NEXT_MEMBER" otherwise "TORVODEX_NEXT_MEMBER" will be inserted between the sections
                sb.Append((String)this.m_olapList.HierarchyUName);
                sb.Append(".[TORVODEX_NEXT_MEMBER]");
                sb.Append("},all),");
                sb.Append(strRootSet);
                sb.Append(",all)'");
                this.m_listNamedSets.Add(sb.ToString());
                sb.Length = 0;
            }
            // For Mapper application types an empty definition list still gets one set, _Dummy,
            // wrapping the current set so the query has a definition.
            if(this.m_listNamedSets.Count == 0) {
                //Only in IR Headers
                if(this.m_root.ApplicationInfo.Type == ApplicationType.Mapper ||
                    this.m_root.ApplicationInfo.Type == ApplicationType.MapperWeb ||
                    this.m_root.ApplicationInfo.Type == ApplicationType.MapperFat) {
                    this.m_listNamedSets.Add("Set [__" + this.m_strPartOfSetName + "_Dummy] As   '" + this.m_strSet + "'");
                    this.m_strSet = "[__" + this.m_strPartOfSetName + "_Dummy]";
                }
            }
            // Joined in list order with no separator, so each entry's own leading or trailing
            // spaces keep the definitions apart.
            foreach(String strList in this.m_listNamedSets)
                this.m_strNamedSets += strList;

            // Member properties are transformed only when present and enabled; otherwise
            // Properties and PropertiesAndLevels stay null.
            if(this.m_olapList.MemberProperties != null && this.m_olapList.MemberProperties.Enable.Value) {
                MemberPropertiesTransformer memProps = new MemberPropertiesTransformer();
                memProps.Transform(this, this.m_olapList.MemberProperties);
                this.m_strDimensionProperties = memProps.Result;
                this.m_listProperties = memProps.Properties;
                this.m_listPropertiesAndLevels = memProps.PropertiesAndLevels;
            }
            // Default member properties are appended in every case, even when no properties were
            // configured.
            MemberPropertiesTransformer.AppendDefaultMemberProperties(ref this.m_strDimensionProperties);
        }
        /// <summary>
        /// Prepares a search pattern for a double-quoted MDX string inside a single-quoted set
        /// body. Double quotes are always doubled and single quotes only while DoubleQuotes is on,
        /// so a"b'c becomes a""b''c; null is returned unchanged.
        /// </summary>
        String EscapeSearchPattern(String strPattern) {
            if(strPattern == null)
                return strPattern;
            String strEscaped = strPattern.Replace("\"", "\"\"");
            if(m_DoubleQuotes)
                strEscaped = strEscaped.Replace("'", "''");
            return strEscaped;
        }
        /// <summary>
        /// Intrinsic member properties are matched first by unique name, ignoring case and culture.
        /// Anything else gets its type from ServerListExecutor.GetPropertyType for the list's cube,
        /// dimension and hierarchy.
        /// </summary>
        Boolean IsAttributeNumeric(String uniqueName) {
            foreach(IMemberProperty property in this.m_database.IntrinsicMemberProperties) {
                if(String.Compare(property.UniqueName, uniqueName, StringComparison.InvariantCultureIgnoreCase) == 0) {
                    return property.DataType.IsNumeric();
                }
            }
            System.Type dataType = ServerListExecutor.GetPropertyType(this.Database, this.OlapList.CubeUName.Value, this.OlapList.DimensionUName.Value, this.OlapList.HierarchyUName.Value, uniqueName);
            return dataType.IsNumeric();
        }
        /// <summary>
        /// Maps Attribute1 to 3 onto the first to third configured member property. Fewer
        /// configured properties, or any other search kind, give String.Empty. MemberProperties
        /// must be non-null.
        /// </summary>
        String GetAttributeUniqueName(SearchBy searchBy) {
            if(searchBy == SearchBy.SearchBy_Attribute1) {
                if(m_olapList.MemberProperties.Properties.Count > 0) {
                    return m_olapList.MemberProperties.Properties[0].Value.Value;
                }
            } else if(searchBy == SearchBy.SearchBy_Attribute2) {
                if(m_olapList.MemberProperties.Properties.Count > 1) {
                    return m_olapList.MemberProperties.Properties[1].Value.Value;
                }
            } else if(searchBy == SearchBy.SearchBy_Attribute3) {
                if(m_olapList.MemberProperties.Properties.Count > 2) {
                    return m_olapList.MemberProperties.Properties[2].Value.Value;
                }
            }
            return String.Empty;
        }
        /// <summary>
        /// Case-insensitive comparison using the current culture; two null strings compare equal.
        /// </summary>
        public static Boolean Compare(String strA, String strB) {
            return String.Compare(strA, strB, true) == 0;
        }
        /// <summary>
        /// Wraps a cube name in brackets unless it already starts with one, so a bracketed name is
        /// not bracketed twice.
        /// </summary>
        internal static String BracketCubeName(String cubeName) {
            // A null name concatenates as empty and yields "[]".
            return cubeName != null && cubeName.StartsWith("[", StringComparison.Ordinal) ? cubeName : "[" + cubeName + "]";
        }
        /// <summary>
        /// Same as the four-argument overload with no context, so formula variables in the list
        /// stay unresolved.
        /// </summary>
        public String GetMDXStatement(QuaneRa.Executor.ListObjectModel.ServerListModel list, MdxFormat format, EltaNor.DatabaseInterfaces.DatabaseDescriptor descriptor) {
            return GetMDXStatement(list, format, descriptor, null);
        }
        /// <summary>
        /// Runs a fresh ListTransformer with the same root and database and default
        /// CalculationParameters, so no pick list, drill-down, search or validation applies and
        /// this instance's state is left untouched.
        /// </summary>
        public String GetMDXStatement(QuaneRa.Executor.ListObjectModel.ServerListModel list, MdxFormat format, EltaNor.DatabaseInterfaces.DatabaseDescriptor descriptor, EltaNor.Common.IContextObject context) {
            String strResult = "";
            // With a context the formula variables are resolved first. The as cast yields null if
            // the evaluator returns a different type.
            if(context != null) {
                list = m_root.FormulaEvaluator.FixVariablesInList(list, context) as QuaneRa.Executor.ListObjectModel.ServerListModel;
            }
            CalculationParameters cp = new CalculationParameters();
            ListTransformer listTransform = new ListTransformer(this.m_root, this.Database);
            // AllInOneSet asks for one inline expression; OleDb up to AS2005 switches to one-set
            // mode in Transform anyway.
            if(format == QuaneRa.Executor.ListToMdx.MdxFormat.AllInOneSet)
                listTransform.MakeOneSet = true;
            listTransform.Transform(list, cp, descriptor);
            // Each format returns one output of the fresh transform, and AllInOneSet and Set both
            // return Set.
            switch(format) {
            case QuaneRa.Executor.ListToMdx.MdxFormat.Complete:
                // Complete wraps everything into a query, e.g. "With <sets> Select [__X] Dimension
                // Properties <props> on columns,   {} on rows From [Cube]". The With part is left
                // out when there are no definitions.
                StringBuilder sb = new StringBuilder(4096);
                if(listTransform.NamedSets != null && listTransform.NamedSets.Length > 0) {
                    sb.Append("With ");
                    sb.Append(listTransform.NamedSets);
                }
                sb.Append(" Select   ");
                sb.Append(listTransform.Set);
                if(listTransform.DimensionProperties.Length > 0) {
                    sb.Append(" Dimension Properties ");
                    sb.Append(listTransform.DimensionProperties);
                }
                sb.Append(" on columns,   {} on rows From ");
                // The cube name is bracketed unless it already starts with a bracket.
                sb.Append(BracketCubeName(listTransform.CubeName));
                strResult = sb.ToString();
                break;
            case QuaneRa.Executor.ListToMdx.MdxFormat.SetsOnly:
                strResult = listTransform.NamedSets;
                break;
            case QuaneRa.Executor.ListToMdx.MdxFormat.Set:
                strResult = listTransform.Set;
                break;
            case QuaneRa.Executor.ListToMdx.MdxFormat.DimensionProperties:
                strResult = listTransform.DimensionProperties;
                break;
            case QuaneRa.Executor.ListToMdx.MdxFormat.CubeName:
                strResult = listTransform.CubeName;
                break;
            case QuaneRa.Executor.ListToMdx.MdxFormat.AllInOneSet:
                strResult = listTransform.Set;
                break;
            }
            return strResult;
        }
    }
}
