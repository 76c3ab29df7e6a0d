/*
 * Walks a ListModel object graph by reflection to find variable references, turns each resolved
 * variable into a child report parameter, then links those parameters into parent chains. During
 * the walk, class-typed property values are scanned. Lists are iterated under the type given by
 * their ListProperty attribute, TypedBase values holding variables are resolved through the global
 * or report variable collections, and other objects are analyzed recursively. Each parameter found
 * goes to ListModelProperties, which keeps the model-wide alias, cube, dimension, hierarchy and
 * export service slots and groups the rest into ListModelProperty entries. Those entries are
 * closed at the end of every AnalyzeObject call. Link then sets Parent on what was collected, so
 * it must run after the walk finishes.
 */
namespace EvroLix.ObjectModel
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Collections;
    using System.Reflection;
    using QuateTo.ObjectModel;
    using EltaNor.Common;
    using EltaNor.ObjectModel.bridaLor;
    using QuaneRa.Executor.ListObjectModel;

    #endregion

    /// <summary>
    /// Collects the parameters found in one analysis; each of the five model-wide slots keeps only
    /// the last parameter set for its type.
    /// </summary>
    class ListModelProperties
    {
        IReportParameter _alias;
        IReportParameter _cube;        
        IReportParameter _dimension;        
        IReportParameter _hierarchy;        
        IReportParameter _exportService;
        /// <summary>
        /// Created on the first non-empty commit, so it stays null when nothing was collected.
        /// </summary>
        List<ListModelProperty> _listModelProperties;
        /// <summary>
        /// Receives every value type not handled by SetProperty's switch until the next commit.
        /// </summary>
        ListModelProperty _currentListModelProperty;

        public ListModelProperties()
        {            
            InitializeCurrentProperty();
        }

        public void SetProperty(IReportParameter reportParameter, ListPropertyValueType valueType)
        {
            switch (valueType)
            {
                case ListPropertyValueType.Alias:
                    _alias = reportParameter;
                    break;
                case ListPropertyValueType.Cube:
                    _cube = reportParameter;
                    break;                
                case ListPropertyValueType.Dimension:
                    _dimension = reportParameter;
                    break;
                case ListPropertyValueType.Hierarchy:
                    _hierarchy = reportParameter;
                    break;
                case ListPropertyValueType.ExportService:
                    _exportService = reportParameter;
                    break;
                default:
                    _currentListModelProperty.Set(reportParameter, valueType);
                    break;
            }
        }

        /// <summary>
        /// Adds the current group only when it holds a parameter, then always starts a fresh one,
        /// so a commit with nothing collected adds nothing.
        /// </summary>
        public void CommitCurrentProperty()
        {            
            if (!_currentListModelProperty.IsEmpty)            
            {
                if (_listModelProperties == null)
                {
                    _listModelProperties = new List<ListModelProperty>();
                }
                _listModelProperties.Add(_currentListModelProperty);
            }
            InitializeCurrentProperty();
        }

        /// <summary>
        /// Builds the chains alias &gt; cube &gt; dimension &gt; hierarchy and alias &gt; export
        /// service, skipping missing levels, then hangs each group on the level its attach level
        /// names. For example, with no cube, cubeLevel is the alias, and the dimension is linked
        /// directly under it.
        /// </summary>
        public void Link()
        {            
            IReportParameter aliasLevel = LinkReportParameters(_alias);
            IReportParameter cubeLevel = LinkReportParameters(aliasLevel, _cube);
            IReportParameter exportServiceLevel = LinkReportParameters(aliasLevel, _exportService);
            IReportParameter hierarchyParent = LinkReportParameters(cubeLevel, _dimension, _hierarchy);

            if (_listModelProperties != null)
            {
                foreach (ListModelProperty property in _listModelProperties)
                {
                    // A group whose attach level has no case here is left unlinked.
                    switch (property.Attachlevel)
                    {
                        case PropertyAttachLevel.Hierarchy:
                            property.Link(hierarchyParent);
                            break;
                        case PropertyAttachLevel.ExportService:
                            property.Link(exportServiceLevel);
                            break;
                        case PropertyAttachLevel.Cube:
                            property.Link(cubeLevel);
                            break;
                        case PropertyAttachLevel.Alias:
                            property.Link(aliasLevel);
                            break;
                    }
                }
            }
        }
                
        /// <summary>
        /// Makes each non-null parameter the child of the previous non-null one and returns the
        /// last non-null one, or null when all are null. For example, (A, null, C) sets C.Parent to
        /// A and returns C; A's own Parent is not touched.
        /// </summary>
        public static IReportParameter LinkReportParameters(params IReportParameter[] parameters)
        {
            IReportParameter currentLinkLevel = null;
            foreach (IReportParameter parameter in parameters)
            {
                if (parameter != null)
                {
                    if (currentLinkLevel != null)
                    {
                        parameter.Parent = currentLinkLevel;
                    }
                    currentLinkLevel = parameter;
                }
            }
            return currentLinkLevel;
        }

        void InitializeCurrentProperty()
        {           
            _currentListModelProperty = new ListModelProperty();
        }
    }

    /// <summary>
    /// One group of parameters from a single commit, with its own cube, dimension, hierarchy, level
    /// and member slots.
    /// </summary>
    class ListModelProperty
    {
        IReportParameter _cube;        
        IReportParameter _dimension;        
        IReportParameter _hierarchy;
        IReportParameter _level;
        List<IReportParameter> _members;        

        /// <summary>
        /// Overwritten by every Set call, so the last value type added decides where the group is
        /// attached.
        /// </summary>
        PropertyAttachLevel _attachlevel;

        public bool IsEmpty
        {
            get
            {
                // The attach level is not checked, so a group that only received value types
                // ignored by Set's second switch counts as empty and is dropped on commit.
                return _cube == null && _dimension == null && _hierarchy == null && _level == null && _members == null;
            }
        }

        public PropertyAttachLevel Attachlevel
        {
            get
            {
                return _attachlevel;
            }                    
        }

        /// <summary>
        /// The first switch picks the attach level and the second stores the parameter; a type can
        /// appear in both, e.g. MemberAlias attaches at Alias and is added to the members. The
        /// level, hierarchy, dimension and cube slots are overwritten by later calls, while members
        /// accumulate.
        /// </summary>
        public void Set(IReportParameter reportParameter, ListPropertyValueType valueType)
        {
            switch (valueType)
            {
                case ListPropertyValueType.DimensionAlias:
                case ListPropertyValueType.MemberAlias:
                case ListPropertyValueType.CubeAlias:
                    _attachlevel = PropertyAttachLevel.Alias;
                    break;
                case ListPropertyValueType.DimensionName:
                case ListPropertyValueType.HierarchyName:
                case ListPropertyValueType.ReferenceMember:
                    _attachlevel = PropertyAttachLevel.Cube;
                    break;

                default:
                    _attachlevel = PropertyAttachLevel.Hierarchy;
                    break;
            }
                
            switch (valueType)
            {
                case ListPropertyValueType.Level:
                case ListPropertyValueType.LevelOrMember:
                case ListPropertyValueType.LevelName:
                    _level = reportParameter;
                    break;
                case ListPropertyValueType.MaxMember:
                case ListPropertyValueType.MinMember:
                case ListPropertyValueType.Member:
                case ListPropertyValueType.MemberAlias:
                case ListPropertyValueType.ReferenceMember:
                    if (_members == null)
                    {
                        _members = new List<IReportParameter>();
                    }
                    _members.Add(reportParameter);
                    break;
                case ListPropertyValueType.HierarchyName:
                    _hierarchy = reportParameter;
                    break;
                case ListPropertyValueType.DimensionAlias:
                case ListPropertyValueType.DimensionName:
                    _dimension = reportParameter;
                    break;
                case ListPropertyValueType.CubeAlias:
                    _cube = reportParameter;
                    break;                
            }
        }

        public void Link(IReportParameter parent)
        {            
            // The group's own cube, dimension and hierarchy extend the chain below the given
            // parent; the last non-null one becomes the parent of the level and of every member.
            IReportParameter parameterHierarchyParent = ListModelProperties.LinkReportParameters(parent, _cube, _dimension, _hierarchy);
            
            // With no parent and no cube, dimension or hierarchy, the level and members keep their
            // existing Parent.
            if (parameterHierarchyParent != null)
            {                
                if (_level != null)
                {
                    _level.Parent = parameterHierarchyParent;
                }

                if (_members != null)
                {
                    foreach (IReportParameter reportParameter in _members)
                    {
                        reportParameter.Parent = parameterHierarchyParent;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Each AnalyzeListModel call rebuilds the collected properties, so nothing from an earlier
    /// call carries over.
    /// </summary>
    public class ListAnalyzer
    {
        readonly ICommonSubSystem _commonSubSystem;
        readonly IReportContext _reportContext;
        /// <summary>
        /// Root parameter under which every resolved variable is added as a child.
        /// </summary>
        readonly IReportParameter _reportParameters;

        /// <summary>
        /// Passed to the formula parser when a value has no stored unique name; stays null until
        /// the write-only property below is set.
        /// </summary>
        IContextObject _contextObject;

        ListModelProperties _listModelProperties;

        
        #region Properties

        public IContextObject IContextObject
        {
            set
            {
                _contextObject = value;
            }
        }       

        #endregion

        /// <summary>
        /// Arguments are checked in the order reportParameters, reportContext, commonSubSystem; the
        /// first null one is named in the exception.
        /// </summary>
        public ListAnalyzer(ICommonSubSystem commonSubSystem, IReportParameter reportParameters, IReportContext reportContext)
        {
            if (reportParameters == null)
            {
                throw new ArgumentNullException("reportParameters");
            }
            if (reportContext == null)
            {
                throw new ArgumentNullException("reportContext");
            }
            if (commonSubSystem == null)
            {
                throw new ArgumentNullException("commonSubSystem");
            }

            _commonSubSystem = commonSubSystem;
            _reportParameters = reportParameters;
            _reportContext = reportContext;
        }

        /// <summary>
        /// The order is required: reset first, then walk, then link, because Link sets Parent on
        /// what the walk collected.
        /// </summary>
        public void AnalyzeListModel(ListModel model)
        {
            InitTemporaryData();
            AnalyzeObject(model);
            _listModelProperties.Link();
        }

        void AnalyzeObject(object objectToAnalyze)
        {
            // Null input and value types are skipped, and nothing is committed for them.
            if (objectToAnalyze == null || !objectToAnalyze.GetType().IsClass)
            {
                return;
            }
            // Only public properties are read, and only those whose declared type is a class,
            // which includes strings, arrays and lists.
            PropertyInfo[] properties = objectToAnalyze.GetType().GetProperties();
            foreach (PropertyInfo property in properties)
            {                
                if (property.PropertyType.IsClass)
                {
                    object propertyValue = null;
                    try
                    {
                        // Indexed properties throw TargetParameterCountException here; the value
                        // then stays null and the scanner ignores it.
                        propertyValue = property.GetValue(objectToAnalyze, null);
                    }
                    catch (TargetParameterCountException)
                    {                        
                    }
                    this.ListModelPropertyValueScanner(property, propertyValue, null);
                }
            }

            // Every analyzed object, nested ones included, ends with a commit, so the values
            // gathered since the previous commit form one group whichever object they came from.
            _listModelProperties.CommitCurrentProperty();
        }

        /// <summary>
        /// Maps the detailed value types onto report parameter types; for example, CubeAlias and
        /// Cube both give Cube, and unlisted values give None.
        /// </summary>
        private static ReportParameterType ConvertFromListPropertyValueType(ListPropertyValueType listPropertyValueType)
        {
            switch (listPropertyValueType)
            {
                case ListPropertyValueType.Alias:
                    return ReportParameterType.Alias;
                case ListPropertyValueType.Cube:
                case ListPropertyValueType.CubeAlias:
                    return ReportParameterType.Cube;
                case ListPropertyValueType.Dimension:
                case ListPropertyValueType.DimensionAlias:
                case ListPropertyValueType.DimensionName:
                    return ReportParameterType.Dimension;
                case ListPropertyValueType.Hierarchy:
                case ListPropertyValueType.HierarchyName:
                    return ReportParameterType.Hierarchy;
                case ListPropertyValueType.Level:
                case ListPropertyValueType.LevelOrMember:
                case ListPropertyValueType.LevelName:
                    return ReportParameterType.Level;
                case ListPropertyValueType.Member:
                case ListPropertyValueType.MemberAlias:
                case ListPropertyValueType.MaxMember:
                case ListPropertyValueType.MinMember:
                case ListPropertyValueType.ReferenceMember:
                    return ReportParameterType.Member;                
                case ListPropertyValueType.String:
                    return ReportParameterType.Text;
                case ListPropertyValueType.ExportService:
                    return ReportParameterType.ExportService;
                default:
                    return ReportParameterType.None;
            }
        }

        /// <summary>
        /// Lists are walked element by element, TypedBase values are checked for variables, and any
        /// other class instance is analyzed recursively.
        /// </summary>
        void ListModelPropertyValueScanner(ICustomAttributeProvider listModelProperty, object listModelPropertyValue, ListPropertyValueType? parentListModelPropertyValueType)
        {
            if (listModelPropertyValue == null)
            {
                return;
            }

            IList list = listModelPropertyValue as IList;            
            TypedBase typedValue = listModelPropertyValue as TypedBase;

            if (list != null)
            {
                // The list property's attribute type is read once and passed to every element,
                // since the elements have no property of their own.
                ListPropertyValueType valueType = GetListModelPropertyValueType(listModelProperty);

                foreach (object value in list)
                {
                    // Value-type elements are skipped; class elements recurse with no attribute
                    // provider.
                    if (value.GetType().IsClass)
                    {
                        ListModelPropertyValueScanner(null, value, valueType); 
                    }
                }
            }
            else if (typedValue != null)
            {
                // A type inherited from an enclosing list takes precedence over the value's own
                // property attribute.
                if (parentListModelPropertyValueType != null)
                {
                    ScanListPropertyTypedValueForVariable(typedValue, parentListModelPropertyValueType.Value);
                }
                else
                {
                    ScanListPropertyTypedValueForVariable(typedValue, GetListModelPropertyValueType(listModelProperty));    
                }                
            }
            else if (listModelPropertyValue.GetType().IsClass)
            {
                AnalyzeObject(listModelPropertyValue);
            }
        }

        /// <summary>
        /// Exactly one ListPropertyAttribute, inherited ones included, is required; none or several
        /// give None.
        /// </summary>
        static ListPropertyValueType GetListModelPropertyValueType(ICustomAttributeProvider listModelProperty)
        {
            object[] attributes = listModelProperty.GetCustomAttributes(typeof(ListPropertyAttribute), true);
            if (attributes.Length == 1)
            {
                ListPropertyAttribute listPropertyAttribute = attributes[0] as ListPropertyAttribute;
                if (listPropertyAttribute != null)
                {
                    return listPropertyAttribute.PropertyValueType;
                }
            }
            return ListPropertyValueType.None;
        }

        /// <summary>
        /// Only values of type Variable are considered. The name comes from FormulaUName or, when
        /// that is empty, from parsing the caption. Names containing '&amp;' are skipped, and the
        /// rest is decoded as a ContextObjectID. An ArgumentException anywhere in the try block
        /// drops the value without a trace.
        /// </summary>
        void ScanListPropertyTypedValueForVariable(QuaneRa.Executor.ListObjectModel.TypedBase listModelPropertyTypedValue, ListPropertyValueType listModelPropertyValueType)
        {
            if (listModelPropertyTypedValue == null)
            {
                return;
            }

            if (listModelPropertyTypedValue.Type == QuaneRa.Executor.ListObjectModel.ValueType.Variable)
            {
                string uniqueName = listModelPropertyTypedValue.FormulaUName;
                if (string.IsNullOrEmpty(uniqueName))
                {
                    uniqueName = _commonSubSystem.ObjectModelRoot.FormulaParser.ToUniqueName(listModelPropertyTypedValue.Caption, this._contextObject);                    
                }
                if (uniqueName != null && uniqueName.Contains("&"))
                {
                    return;
                }
                // A null name from the formula parser is skipped here.
                if (!string.IsNullOrEmpty(uniqueName))
                {
                    // Only the first '=' is removed before decoding.
                    if (uniqueName[0] == '=')
                    {
                        uniqueName = uniqueName.Remove(0, 1);
                    }
                    try
                    {
                        ContextObjectID encodedID = new ContextObjectID(uniqueName);

                        IContextObject contextObjectForVariable = null;

                        // Only global and report variables are resolved; any other encoded type
                        // leaves the context object null, and nothing is added.
                        switch (encodedID.Type)
                        {
                            case ContextObjectType.Variable:
                                IVariable globalVariable = GetGlobalVariableFromID(encodedID.ID);
                                if (globalVariable != null)
                                {
                                    contextObjectForVariable = globalVariable.ContextObject;
                                }
                                break;
                            case ContextObjectType.ReportVariable:
                                IReportVariable reportVariable = GetReportVariableFromID(encodedID.ID);
                                if (reportVariable != null)
                                {
                                    contextObjectForVariable = reportVariable.ContextObject;
                                }
                                break;
                        }

                        if (contextObjectForVariable != null)
                        {
                            // None is not filtered here: it maps to ReportParameterType.None, the
                            // child is still added to the root, and ListModelProperty.Set stores
                            // nothing for it.
                            if (listModelPropertyValueType != ListPropertyValueType.Unknown)
                            {
                                // Link may later give this parameter a Parent within the collected
                                // chain.
                                IReportParameter reportParameter = _reportParameters.AddChild(contextObjectForVariable, ConvertFromListPropertyValueType(listModelPropertyValueType));
                                _listModelProperties.SetProperty(reportParameter, listModelPropertyValueType);
                            }
                        }
                    }
                    catch (ArgumentException)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Returns null for an empty ID or for a missing or empty report variable collection;
        /// otherwise the collection's indexer decides the result.
        /// </summary>
        IReportVariable GetReportVariableFromID(Guid variableID)
        {
            if (object.Equals(Guid.Empty, variableID))
            {
                return null;
            }

            if (_reportContext == null)
            {
                return null;
            }

            if (_reportContext.ReportVariables == null || _reportContext.ReportVariables.Count == 0)
            {
                return null;
            }

            IReportVariable reportVariable = _reportContext.ReportVariables[variableID];

            return reportVariable;
        }

        /// <summary>
        /// Same guards as GetReportVariableFromID, applied to the common subsystem's global
        /// variables.
        /// </summary>
        IVariable GetGlobalVariableFromID(Guid variableID)
        {
            if (object.Equals(Guid.Empty, variableID))
            {
                return null;
            }

            if (_commonSubSystem == null)
            {
                return null;
            }

            if (_commonSubSystem.Variables == null || _commonSubSystem.Variables.Count == 0)
            {
                return null;
            }

            IVariable globalVariable = _commonSubSystem.Variables[variableID];

            return globalVariable;
        }

        void InitTemporaryData()
        {                        
            _listModelProperties = new ListModelProperties();
        }
    }
}
