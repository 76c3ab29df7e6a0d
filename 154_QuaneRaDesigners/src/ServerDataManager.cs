/*
 * Keeps the designer's view of a ServerListModel and the OLAP objects it points to. Assigning a
 * new model rebuilds the member-properties transformer and runs Initialize, which resolves alias,
 * cube, dimension and hierarchy through InitializeHierarchy, reads member properties, sets
 * captions, recomputes capability flags and raises ListSet, or ListSetFailed on error. GetFilter,
 * GetSorting and GetStructure reach the model's SimpleSet through GetSet, creating it and their
 * part only on request, while OptimizeStructure and OptimizeSet remove parts that end up empty.
 * UpdateHierarchy discards the SimpleSet and member properties and resolves again from the changed
 * level down.
 */
namespace QuaneRa.Designers
{
    using QuaneRa.Executor;
    using QuaneRa.Executor.ListObjectModel;
    using Torvodex.Olap.ObjectModel;
    using EltaNor.Common;
    using EltaNor.Controls.DesignerCommon;
    using EltaNor.FormulaEditor;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Resources;
    using ListObjectModel = QuaneRa.Executor.ListObjectModel;

    /// <summary>
    /// Used in the designer. Contains all the information about the list in the ServerListModel.
    /// </summary>
    internal class ServerDataManager : DataManagerBase, IDataspaceContext
    {
        #region Construction

        private ServerListModel _serverListModel;
        private IMemberPropertiesTransformer _memberPropertiesTransformer;
        /// <summary>
        /// _alias, _cube, _dimension and _olapHierarchy are cleared together in Initialize and
        /// filled top-down by InitializeHierarchy; a later one is only set when every earlier one
        /// resolved.
        /// </summary>
        private IDatabaseAlias _alias;
        private ICube _cube;
        private IDimension _dimension;
        private IHierarchy _olapHierarchy;

        public ServerDataManager(IApplicationConnection connection)
            : base(connection)
        {
            _serverListModel = null;
            _alias = null;
            _cube = null;
            _dimension = null;
            _olapHierarchy = null;
        }

        #endregion

        #region Public methods and properties

        public ServerListModel ServerListModel
        {
            get
            {
                return _serverListModel;
            }

            set
            {
                // The reference check keeps a repeated assignment of the same model from
                // re-running Initialize and raising ListSet again.
                if (!ReferenceEquals(_serverListModel, value))
                {
                    _serverListModel = value;

                    // The transformer follows the model: a new one is built for each new model and
                    // it becomes null when the model is cleared, replacing anything set through
                    // MemberProperties.
                    _memberPropertiesTransformer = _serverListModel != null ? new UserMemberProperties(_serverListModel) : null;

                    Initialize();
                }
            }
        }

        public IMemberPropertiesTransformer MemberProperties
        {
            get { return _memberPropertiesTransformer; }
            set { _memberPropertiesTransformer = value; }
        }

        public IDatabaseAlias Alias
        {
            get
            {
                return _alias;
            }
        }

        public ICube Cube
        {
            get
            {
                return _cube;
            }
        }

        public IDimension Dimension
        {
            get
            {
                return _dimension;
            }
        }

        public IHierarchy OlapHierarchy
        {
            get
            {
                return _olapHierarchy;
            }
        }

        #endregion

        #region IDataspaceContext Members

        public EltaNor.Controls.ICustomDataDialog CreateCustomDataDialog()
        {
            return new CustomDataDialog(ApplicationConnection);
        }

        public IContextObject Context
        {
            get
            {
                return ListContext;
            }
        }

        public bool IsLocal
        {
            get
            {
                // Bit test on the list type: a type carrying the Parameter flag alongside other
                // flags still counts as local.
                return List != null && (List.Type & ListType.Parameter) == ListType.Parameter;
            }
        }
        
        #endregion

        #region DataManagerBase members

        public override IHierarchyBase BaseHierarchy
        {
            get
            {
                return OlapHierarchy;
            }
        }

        public override bool FilterIsEmpty
        {
            get
            {
                // GetSet(false) never creates a set, so this check leaves the model unchanged; a
                // missing set, a set without a filter, a filter without a list, or an empty list
                // all count as empty.
                return  GetSet(false) == null ||
                        GetSet(false).ComplexFilter == null ||
                        GetSet(false).ComplexFilter.Filters == null ||
                        GetSet(false).ComplexFilter.Filters.Count <= 0;

            }
        }

        public override bool IsListCapableTo(ListCapabilities someListCapability)
        {
            // Every requested flag must be present: asking for CanSortByNumber together with
            // CanSortByDate when only the number flag is set returns false.
            return (Capabilities & someListCapability) == someListCapability;
        }

        public override ComplexFilter GetFilter(bool create)
        {
            // With create false a missing set or filter gives null, but an existing filter still
            // gets its missing parts filled below, so even a read can change the model: Enable
            // becomes true, Filters an empty list, and a missing or None Function becomes And.
            Set listSet = GetSet(create);

            if (listSet == null)
            {
                return null;
            }

            if (listSet.ComplexFilter == null)
            {
                if (create)
                {
                    listSet.ComplexFilter = new ComplexFilter();
                }
                else
                {
                    return null;
                }
            }

            ComplexFilter complexFilter = listSet.ComplexFilter;

            if (complexFilter.Enable == null)
            {
                complexFilter.Enable = new TypedBool(true);
            }

            if (complexFilter.Filters == null)
            {
                complexFilter.Filters = new GenericList<FilterBase>();
            }

            if (complexFilter.Function == null || Equals(complexFilter.Function.Value, LogicalOperator.None))
            {
                complexFilter.Function = new TypedLogicalOperator(LogicalOperator.And);
            }

            return complexFilter;
        }

        public override void SetFilter(ComplexFilter complexFilter)
        {
            // Writes into SimpleSet directly without creating it, so the set has to exist already,
            // for example through GetFilter(true).
            _serverListModel.SimpleSet.ComplexFilter = complexFilter;
        }

        public override void UpdateHierarchy(ChangedData changedData)
        {
            // When hierarchy changes are not allowed, the model and the resolved objects stay as
            // they are.
            if (!AllowChangeHierarchy)
            {
                return;
            }

            try
            {
                // Dropping the whole set also drops its filter, sorting, structure selection,
                // custom MDX and subset along with it.
                _serverListModel.SimpleSet = null;
 
                ClearMemberProperties();

                // Only the level named by changedData and those below it are resolved again;
                // higher levels keep their current objects.
                string error = InitializeHierarchy(changedData);

                if (error != null)
                {
                    // On error, HierarchyChanged, the capability update and ListSet are all
                    // skipped, though the set and member properties are already cleared.
                    ListSetFailedFire(this, new ErrorEventArgs(error));
                    return;
                }
                HierarchyChangedFire(this, System.EventArgs.Empty);

 
                // HierarchyChanged fires before the capability flags are recomputed, and ListSet
                // only after them.
                UpdateListCapabilities();
                ListSetFire(this, EventArgs.Empty);
            }
            catch (Exception exception)
            {
                // Unlike Initialize, which raises ListSetFailed, an exception here goes to the
                // application's error messages.
                IApplicationConnection localConnection = ApplicationConnection;
                IApplicationContext localApplication = localConnection.Parent;

                localApplication.Messages.Error(Resources.Strings.ERROR_LIST_INITIALIZATION_FAILED, exception);
            }
        }

        private void ClearMemberProperties()
        {
            // Empties the property list and turns Enable back on, each only when that part already
            // exists; a missing part stays missing.
            if (_serverListModel.MemberProperties != null)
            {
                if (_serverListModel.MemberProperties.Properties != null)
                {
                    _serverListModel.MemberProperties.Properties.Clear();
                }

                if (_serverListModel.MemberProperties.Enable != null)
                {
                    _serverListModel.MemberProperties.Enable = true;
                }
            }
        }

        /// <summary>
        /// Gets selections
        /// </summary>
        /// <param name="create">Indicates whether to create or not the structure selection object, when it is null.</param>
        /// <returns>The list structure selection.</returns>
        public StructureSelection GetStructure(bool create)
        {
            // Same pattern as GetFilter: with create false a missing set or selection gives null,
            // and an existing selection gets Enable true and an empty Selections list when those
            // are missing.
            Set listSet = GetSet(create);

            if (listSet == null)
            {
                return null;
            }

            if (listSet.StructureSelection == null)
            {
                if (create)
                {
                    listSet.StructureSelection = new StructureSelection();
                }
                else
                {
                    return null;
                }
            }

            StructureSelection structureSelection = listSet.StructureSelection;

            if (structureSelection.Enable == null)
            {
                structureSelection.Enable = new TypedBool(true);
            }

            if (structureSelection.Selections == null)
            {
                structureSelection.Selections = new GenericList<Selection>();
            }

            return structureSelection;
        }

        public void OptimizeStructure(ref StructureSelection structure)
        {
            if (structure == null)
            {
                return;
            }

            // For a parameter list in a Report application the empty structure is kept as it is.
            if (this.ApplicationContext.ApplicationInfo.Type == ApplicationType.Report && this.List != null && (this.List.Type & ListType.Parameter) == ListType.Parameter)
            {
                return;
            }

            // An empty selection list drops the structure from the set, then OptimizeSet removes
            // the set itself if nothing else is left in it, and the caller's variable is set to
            // null through ref.
            if (structure.Selections.Count == 0)
            {
                GetSet(false).StructureSelection = null;
                OptimizeSet();

                structure = null;
            }
        }

        public override Sorting GetSorting(bool create)
        {
            // Reads or creates the sorting part like GetFilter; a missing BreakHierarchy defaults
            // to false while Enable defaults to true.
            Set listSet = GetSet(create);

            if (listSet == null)
            {
                return null;
            }

            if (listSet.Sorting == null)
            {
                if (create)
                {
                    listSet.Sorting = new Sorting();
                }
                else
                {
                    return null;
                }
            }

            Sorting sorting = listSet.Sorting;

            if (sorting.Enable == null)
            {
                sorting.Enable = new TypedBool(true);
            }

            if (sorting.Criterias == null)
            {
                sorting.Criterias = new GenericList<Criteria>();
            }

            if (sorting.BreakHierarchy == null)
            {
                sorting.BreakHierarchy = new TypedBool(false);
            }

            return sorting;
        }

        public bool IsValidFormula(string formula)
        {
            // Only emptiness is checked: any non-empty text, even a single space, counts as valid.
            return !string.IsNullOrEmpty(formula);
        }
        #endregion

        #region Protected methods

        protected override void UpdateListCapabilities()
        {
            // Starting from zero keeps flags of an earlier model from surviving; without a model
            // the list ends with no capabilities at all.
            Capabilities = 0;

            if (!IsListModel())
            {
                return;
            }

            // sorting capabilities
            if (this.Alias.Capabilities.CanSortByUniqueName) Capabilities |= ListCapabilities.CanSortByUniqueName;
            if (this.Alias.Capabilities.CanSortByProperty) Capabilities |= ListCapabilities.CanSortByProperty;
            if (this.Alias.Capabilities.HasSortingDataTypeNumber) Capabilities |= ListCapabilities.CanSortByNumber;
            if (this.Alias.Capabilities.HasSortingDataTypeDate) Capabilities |= ListCapabilities.CanSortByDate;

            // Value, custom MDX, caption and string sorting plus the attribute, break-hierarchy
            // and data-type options are granted regardless of the alias, while the flags above
            // depend on what the alias supports.
            Capabilities |= ListCapabilities.CanSortByValue;
            Capabilities |= ListCapabilities.CanSortByCustomMdx;

            Capabilities |= ListCapabilities.CanSortByCaption;
            Capabilities |= ListCapabilities.CanSortByString;

            Capabilities |= ListCapabilities.CanSortWithAttribute;
            Capabilities |= ListCapabilities.CanSortWithBreakHierarchy;
            Capabilities |= ListCapabilities.CanSortWithDataType;


            // filtering capabilities
            if (this.Alias.Capabilities.CanFilterByUniqueName) Capabilities |= ListCapabilities.CanFilterByUniqueName;
            if (this.Alias.Capabilities.CanFilterByProperty) Capabilities |= ListCapabilities.CanFilterByProperty;
            if (this.Alias.Capabilities.CanFilterByWildcard) Capabilities |= ListCapabilities.CanFilterByWildcard;
            if (this.Alias.Capabilities.CanFilterByRegularExpression) Capabilities |= ListCapabilities.CanFilterByRegularExpression;
            if (this.Alias.Capabilities.HasFilterTypeNumber) Capabilities |= ListCapabilities.CanFilterByNumber;
            if (this.Alias.Capabilities.CanFilterByDate) Capabilities |= ListCapabilities.CanFilterByDate;

            if (this.Alias.Capabilities.CanFilterByCaption)
            {
                Capabilities |= ListCapabilities.CanFilterByCaption;
            }

            // String, value and custom MDX filtering plus the filter-type, filter-property and
            // attribute options are granted unconditionally.
            Capabilities |= ListCapabilities.CanFilterByString;
            Capabilities |= ListCapabilities.CanFilterByValue;
            Capabilities |= ListCapabilities.CanFilterByCustomMdx;

            Capabilities |= ListCapabilities.CanFilterWithFilterType;
            Capabilities |= ListCapabilities.CanFilterWithFilterProperty;
            Capabilities |= ListCapabilities.CanFilterWithAttribute;
            // Intrinsic-attribute filtering is granted for every provider type except Jet.
            if (Alias.Provider.Type != DatabaseAliasType.Jet)
            {
                Capabilities |= ListCapabilities.CanFilterWithIntrinsicAttributes;
            }
        }

        #endregion
        #region Private methods

        private Set GetSet(bool create)
        {
            // Without a model there is no set to return or create, so null comes back even when
            // create is true.
            if (_serverListModel != null)
            {
                if (_serverListModel.SimpleSet == null)
                {
                    if (create)
                    {
                        _serverListModel.SimpleSet = new Set();
                    }
                }

                return _serverListModel.SimpleSet;
            }

            return null;
        }

        private void OptimizeSet()
        {
            Set set = _serverListModel.SimpleSet;

            // The set is removed only when all five parts are null; any one remaining part keeps
            // it.
            if (set.ComplexFilter == null &&
                set.Sorting == null &&
                set.StructureSelection == null &&
                set.CustomMDX == null &&
                set.Subset == null)
            {
                _serverListModel.SimpleSet = null;
            }
        }

        protected override void Initialize()
        {
            try
            {
                // Clearing the resolved objects first means a failed or skipped resolution never
                // leaves objects from the previous model in place.
                _alias = null;
                _cube = null;
                _dimension = null;
                _olapHierarchy = null;

                // Without a model nothing is resolved; capabilities are then reset to none and
                // ListSet still fires.
                if (IsListModel() == true)
                {
                    if (ApplicationConnection.OlapSubSystem != null)
                    {
                        string error = InitializeHierarchy(ChangedData.Init);

                        if (error != null)
                        {
                            // On failure captions are still set, with the last argument true as on
                            // the exception path, before ListSetFailed carries the error text.
                            InitializeCaptions(_serverListModel, _alias, _cube, _olapHierarchy, true);
                            ListSetFailedFire(this, new ErrorEventArgs(error));
                            return;
                        }

                        InnerMemberProperties.ReadProperties(_olapHierarchy.Levels, _alias.Capabilities, ApplicationConnection.Parent);
                     
                        InitializeCaptions(_serverListModel, _alias, _cube, _olapHierarchy, false);
                    }
                }

                UpdateListCapabilities();
                ListSetFire(this, EventArgs.Empty);
            }
            catch (Exception exception)
            {
                InitializeCaptions(_serverListModel, _alias, _cube, _olapHierarchy, true);
                ListSetFailedFire(this, new ErrorEventArgs(exception));
            }
        }

        public override bool IsListModel()
        {
            return (_serverListModel != null);
        }

        /// <summary>
        /// Resolves alias, cube, dimension and hierarchy top-down and returns null on success or
        /// the first error message. changedData picks where re-reading starts: with Cube the
        /// current _alias is kept and cube, dimension and hierarchy are looked up again. Falling
        /// back to the first cube, dimension or hierarchy happens only when a level above was
        /// changed, and the chosen name is written back into the model; with Init no fallback
        /// happens, so an unknown name becomes an error.
        /// </summary>
        private string InitializeHierarchy(ChangedData changedData)
        {
            IOlapSubSystem olapSubSystem = this.ApplicationConnection.OlapSubSystem;
            // Assign _alias
            string aliasUName;

            if (changedData == ChangedData.Init || changedData == ChangedData.Alias)
            {
                // Each name is either a literal value or a formula evaluated against ListContext
                // by the application's formula evaluator.
                if (_serverListModel.Alias.Type == ListObjectModel.ValueType.Value)
                {
                    aliasUName = (string)_serverListModel.Alias;
                }
                else
                {
                    aliasUName = ApplicationConnection.Parent.FormulaEvaluator.Calculate(_serverListModel.Alias, ListContext);
                }
                _alias = olapSubSystem.DatabaseAliases[aliasUName];
            }


            if (_alias == null)
            {
                return Resources.Strings.ERROR_ALIAS_NOT_EXIST;
            }

            // if application executor we can't connect alias
            if (!_alias.Connected && olapSubSystem.ApplicationInfo.Type != ApplicationType.Report)
            {

                // A disconnected alias is an error except in a Report application, where
                // resolution continues with it.
                return string.Format(Resources.Strings.ERROR_ALIAS_NOT_CONNECTED, _alias.UniqueName);

            }
            
            // _cube
            if (changedData == ChangedData.Init || changedData == ChangedData.Alias || changedData == ChangedData.Cube)
            {
                string cubeUName;
                if (_serverListModel.CubeUName.Type == ListObjectModel.ValueType.Value)
                {
                    cubeUName = (string)_serverListModel.CubeUName;
                }
                else
                {
                    cubeUName = ApplicationConnection.Parent.FormulaEvaluator.Calculate(_serverListModel.CubeUName, ListContext);
                }
                _cube = (_alias as IOlapDatabaseAlias).Cubes[cubeUName];

                if (_cube == null && changedData == ChangedData.Alias)
                {
                    _cube = (_alias as IOlapDatabaseAlias).Cubes[0];
                    // Writes the fallback cube's name back, so the model names the cube actually
                    // used.
                    _serverListModel.CubeUName = _cube.UniqueName;
                }
            }

            if (_cube == null)
            {
                return Resources.Strings.ERROR_CUBE_NOT_EXIST;
            }

            // A cube counts as usable when it has at least one dimension or at least one measure.
            if (_cube.Dimensions.Count == 0 && _cube.Measures.Count == 0)
            {
                return Resources.Strings.ERROR_NODIMENSION;
            }

            // dimension
            if (changedData == ChangedData.Init || changedData == ChangedData.Alias || changedData == ChangedData.Cube || changedData == ChangedData.Dimension)
            {
                string dimensionUName;
                if (_serverListModel.DimensionUName.Type == ListObjectModel.ValueType.Value)
                {
                    dimensionUName = (string)_serverListModel.DimensionUName;
                }
                else
                {
                    dimensionUName = ApplicationConnection.Parent.FormulaEvaluator.Calculate(_serverListModel.DimensionUName, ListContext);
                }
                // The name is looked up among dimensions first and then among measures, so a
                // dimension wins when both carry it.
                _dimension = _cube.Dimensions[dimensionUName] ?? _cube.Measures[dimensionUName];

                if (_dimension == null)
                {
                    if (changedData == ChangedData.Alias || changedData == ChangedData.Cube)
                    {
                        // The first measure is taken only when the first dimension lookup returns
                        // null.
                        _dimension = _cube.Dimensions[0] ?? _cube.Measures[0];
                        _serverListModel.DimensionUName = _dimension.UniqueName;
                    }
                }
            }

            if (_dimension == null)
            {
                return Resources.Strings.ERROR_DIMENSION_NOT_EXIST;
            }

            if (_dimension.Hierarchies.Count == 0)
            {
                return Resources.Strings.ERROR_NOHIERARCHY;
            }

            // _olapHierarchy
            {
                // This block runs for every changedData value, so the hierarchy is always looked
                // up again from the model's name.
                string hierarchyUName;
                if (_serverListModel.HierarchyUName.Type == ListObjectModel.ValueType.Value)
                {
                    hierarchyUName = (string)_serverListModel.HierarchyUName;
                }
                else
                {
                    hierarchyUName = ApplicationConnection.Parent.FormulaEvaluator.Calculate(_serverListModel.HierarchyUName, ListContext);
                }
                _olapHierarchy = _dimension.Hierarchies[hierarchyUName];

                if (_olapHierarchy == null)
                {
                    if (changedData == ChangedData.Alias || changedData == ChangedData.Cube || changedData == ChangedData.Dimension)
                    {
                        _olapHierarchy = _dimension.Hierarchies[0];
                        _serverListModel.HierarchyUName = _olapHierarchy.UniqueName;
                    }
                }

                if (_olapHierarchy == null)
                {
                    return Resources.Strings.ERROR_HIERARCHY_NOT_EXIST;
                }
            }

            if (_olapHierarchy != null && _alias != null && ApplicationConnection != null)
            {
                // With every level resolved, the member properties are read from the hierarchy's
                // levels and the alias's capabilities.
                InnerMemberProperties.ReadProperties(_olapHierarchy.Levels, _alias.Capabilities, ApplicationConnection.Parent);
            }

            return null;
        }

        #endregion
    }
}
