/*
 * Wraps one stored project list whose definition is kept as XML and loaded on first use into a
 * typed list model. The model class must match the list type: an OLAP server list, OLAP client
 * list, string list, relational list, data link list or BIS list. The class finds the list's
 * parent object (database alias, cube, dimension, hierarchy, string hierarchy or export service)
 * from the model, or from the OwnerID text when no model is loaded. It passes the model to a list
 * executor from the owning OLAP subsystem to calculate members, validate members and fix drill
 * paths. Edits to the model check the object out and rebuild OwnerID, but nothing is stored until
 * Update serializes the cached model back into XML. Refresh and RefreshModel drop the cache, so
 * the next access reads the XML again. The class also scans formulas and captions in the model to
 * collect dependencies and string IDs, and can build an MDX query that counts the children of each
 * row member.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using QuateTo.ObjectModel;
using AlnoLix.ObjectModel;
using AlnoLix.Tree;
using QuaneRa.Executor;
using QuaneRa.Executor.ListObjectModel;
using QuaneRa.Executor.ListToMdx;
using EltaNor.Common;
using EltaNor.DatabaseInterfaces;
using EltaNor.DatabaseObjectModel;
using EltaNor.DatabaseObjectModel.Olap;
using ValueType = QuaneRa.Executor.ListObjectModel.ValueType;

namespace Torvodex.Olap.ObjectModel
{
    /// <summary>
    /// One class serves every list kind. Members that belong to a single kind cast Model to that
    /// kind's model class and assume Type matches it. Type is tested in two ways: exact
    /// combinations with ListType.Global in switches and equality checks, and single flags in the
    /// flag tests.
    /// </summary>
    internal sealed class ProjectListEx : ProjectList, IOlapList, IGlobalServerOlapList, IGlobalClientOlapList, IGlobalDataLinkList, IGlobalBISList, IGlobalRelationalList, IGlobalStringList, ICheckable, IContentPackageObject, IContentPackageObjectService
    {
        #region Private Structures
        /// <summary>
        /// Owning OLAP subsystem, taken from the collection in the constructor. It supplies
        /// database aliases, string hierarchies, list executors, list transformers, the formula
        /// evaluator and the message stack.
        /// </summary>
        OlapSubSystem parent;
        /// <summary>
        /// Cache for the deserialized list model. A null Value means the XML has not been loaded
        /// yet. Refresh, RefreshModel and CreateModel reset it, and UpdateInternal calls
        /// model.Update after storing.
        /// </summary>
        HashedListModel<ListModel> model = new HashedListModel<ListModel>();
        /// <summary>
        /// Created on first use by the ContextObject property and then reused for the life of this
        /// instance.
        /// </summary>
        ProjectListContextObject contextObject;
        /// <summary>
        /// Set by callers. When it reports a pick list, CreateCalculationParameters passes its
        /// members to every calculation.
        /// </summary>
        IPickedMembers pickedMembers;
        #endregion

        #region Constructor
        // Standard constructor.
        //
        // Parameters:
        //     _parent: Cube table.
        //
        public ProjectListEx(DataCollectionBase _parent)
            : base(_parent, false)
        {
            // The collection passed in must be a ProjectListsEx; any other collection type fails
            // this cast with an InvalidCastException.
            parent = ((ProjectListsEx)_parent).Parent;
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Refreshed is raised by Refresh and RefreshModel, Updating and Updated surround
        /// UpdateInternal in Update, and Deleted is raised only after a delete succeeds.
        /// </summary>
        public event EventHandler<EventArgs> Refreshed;
        public event EventHandler<EventArgs> Updating;
        public event EventHandler<EventArgs> Updated;
        public event EventHandler<EventArgs> Deleted;
        #endregion

        #region INamedRepositoryObject Properties
        /// <summary>
        /// The name is passed through MaxValues.EnsureStringMaxLength with a limit of 50 before the
        /// object is checked out and the new name assigned.
        /// </summary>
        public string UniqueName { get { return Name; } set { MaxValues.EnsureStringMaxLength(ref value, 50, null); CheckOut(); Name = value; } }
        /// <summary>
        /// Same pattern as UniqueName, with a limit of 200 characters.
        /// </summary>
        public string Description { get { return base.Description; } set { MaxValues.EnsureStringMaxLength(ref value, 200, null); CheckOut(); base.Description = value; } }
        #endregion

        #region IRepositoryObject Properties
        Guid IRepositoryObject.ID { get { return ID; } }
        /// <summary>
        /// Permission is not stored per list; it comes from the rights on the owning Project.
        /// </summary>
        public ObjectPermissionAccess Permission { get { return DWCoreObjectUpdater.GetChildPermissions(Project); } }
        public CheckStatus CheckStatus { get { return DWCoreObjectUpdater.GetCheckStatus(this); } }
        public string CheckedOutBy { get { return DWCoreObjectUpdater.GetCheckOutBy(this); } }
        /// <summary>
        /// Always false for lists.
        /// </summary>
        public bool HasNewParent { get { return false; } }
        /// <summary>
        /// Reports whether the parent object of the list can currently be found. Variable lists are
        /// resolved through HierarchyResolver and checked level by level. Other lists are tested by
        /// Type flags in the order String, Olap, Relational, DataLink, BIS, and the first flag
        /// present decides the result.
        /// </summary>
        public bool IsAccessible
        {
            get
            {
                {
                    if (IsVariable)
                    {
                        // Passing true makes the resolver evaluate the variable parts of the
                        // model, so the names below are concrete names.
                        HierarchyResolver resolvedParent = new HierarchyResolver(Model, ContextObject, parent.ObjectModelRoot.FormulaEvaluator, true);
                        IOlapDatabaseAlias alias = null;
                        // An empty alias name skips the lookup. The as-cast also yields null for
                        // an alias that is not an OLAP alias, so both cases return false.
                        if (resolvedParent.AliasName != string.Empty)
                            alias = parent.DatabaseAliases[resolvedParent.AliasName] as IOlapDatabaseAlias;
                        if (alias == null)
                            return false;

                        ICube cube = null;
                        if (alias.Cubes != null)
                            cube = alias.Cubes[resolvedParent.CubeName];
                        if (cube == null)
                            return false;

                        IDimension d = null;
                        if (resolvedParent.DimensionName != string.Empty)
                        {
                            // When no dimension has this name, the lookup falls back to the cube's
                            // measures, so a list built on the measures is also accessible.
                            d = cube.Dimensions[resolvedParent.DimensionName];
                            if (d == null)
                                d = cube.Measures[resolvedParent.DimensionName];
                        }
                        if (d == null)
                            return false;

                        IHierarchy h = null;
                        if (resolvedParent.HierarchyName != string.Empty)
                            h = d.Hierarchies[resolvedParent.HierarchyName];
                        if (h == null)
                            return false;

                        return true;
                    }

                    // A non-variable string list keeps its string hierarchy name in OwnerID, so a
                    // plain name lookup is enough.
                    if ((Type & ListType.String) == ListType.String)
                    {
                        return (parent.StringHierarchies[OwnerID] != null);
                    }
                    else if ((Type & ListType.Olap) == ListType.Olap)
                    {
                        // try to find the parent OLAP server alias
                        HierarchyUniquePath hieUniqPath = new HierarchyUniquePath(OwnerID);
                        // OwnerID is parsed as a hierarchy path. Any part it cannot supply comes
                        // back empty, and the code then takes that part from the server or client
                        // model.
                        string aliasUName = hieUniqPath.AliasUniqueName;
                        // the above code should be enough for future versions, but because the older versions
                        // of the program (released versions) were buggy, we need to use this if the first method fails
                        {
                            // When neither the path nor the model gives an alias name (for
                            // example, a model that is neither server nor client), the method
                            // falls through to return false.
                            if (String.IsNullOrEmpty(aliasUName))
                            {
                                if (this.Model is ServerListModel)
                                {
                                    aliasUName = ((ServerListModel)Model).Alias.Value;
                                }
                                else if (this.Model is ClientListModel)
                                {
                                    aliasUName = ((ClientListModel)Model).Alias.Value;
                                }
                            }

                            if (!String.IsNullOrEmpty(aliasUName))
                            {
                                // try to find the cube it is based on
                                IOlapDatabaseAlias alias = (IOlapDatabaseAlias)parent.DatabaseAliases[aliasUName];

                                // An unknown alias also ends in the final return false.
                                if (alias != null)
                                {
                                    // The cube name is resolved the same way: first from the path,
                                    // then from the model.
                                    string cubeUName = hieUniqPath.CubeUniqueName;

                                    if (String.IsNullOrEmpty(cubeUName))
                                    {
                                        if (this.Model is ServerListModel)
                                        {
                                            cubeUName = ((ServerListModel)Model).CubeUName.Value;
                                        }
                                        else if (this.Model is ClientListModel)
                                        {
                                            cubeUName = ((ClientListModel)Model).CubeUName.Value;
                                        }
                                    }

                                    // try to find the dimension parent of this list
                                    IDimension dim = null;

                                    // there is a special case for SAP BFC cubes - they dont have a cube,
                                    // the dimensions are still in a server hierarchy, but they are 
                                    // not bound to any cube, so the lookup through the cube does not work.
                                    // This variation is tried only if the cube is not known (empty) and we are on SAP BFC alias.
                                    if (alias.Type == DatabaseAliasType.Alea && ((IAleaDatabaseAlias)alias).Driver == ProviderDriver.Bfc)
                                    {
                                        // The unassigned-dimension route is used only for an alias
                                        // with the Bfc driver and no cube name. With a cube name,
                                        // such an alias goes through the cube lookup below like
                                        // any other alias.
                                        if (String.IsNullOrEmpty(cubeUName))
                                        {
                                            string dimUName = hieUniqPath.DimensionUniqueName;

                                            if (String.IsNullOrEmpty(dimUName))
                                            {
                                                if (this.Model is ServerListModel)
                                                {
                                                    dimUName = ((ServerListModel)Model).DimensionUName.Value;
                                                }
                                                else if (this.Model is ClientListModel)
                                                {
                                                    dimUName = ((ClientListModel)Model).DimensionUName.Value;
                                                }
                                            }

                                            // now we see if the dimenion is in the unassigned dims (yes BFC!)
                                            IAleaDatabaseAlias atAlias = (IAleaDatabaseAlias)alias;
                                            // UnassignedDimensions may be null, and then dim stays
                                            // null.
                                            if (!String.IsNullOrEmpty(dimUName) && atAlias.UnassignedDimensions!=null)
                                            {
                                                dim = atAlias.UnassignedDimensions[dimUName];
                                            }
                                        }
                                    }

                                    // Runs only when the previous branch found nothing, so a
                                    // dimension found among the unassigned ones is not looked up
                                    // again.
                                    if (dim == null && alias.Cubes != null && !String.IsNullOrEmpty(cubeUName))
                                    {
                                        ICube cub = alias.Cubes[cubeUName];
                                        if (cub != null)
                                        {
                                            string dimUName = hieUniqPath.DimensionUniqueName;

                                            if (String.IsNullOrEmpty(dimUName))
                                            {
                                                if (this.Model is ServerListModel)
                                                {
                                                    dimUName = ((ServerListModel)Model).DimensionUName.Value;
                                                }
                                                else if (this.Model is ClientListModel)
                                                {
                                                    dimUName = ((ClientListModel)Model).DimensionUName.Value;
                                                }
                                            }

                                            // Dimensions are tried first, then measures, which
                                            // matches the variable branch above.
                                            if (!String.IsNullOrEmpty(dimUName))
                                                dim = cub.Dimensions[dimUName] ?? cub.Measures[dimUName];
                                        }
                                    }

                                    if (dim != null)
                                    {
                                        // The hierarchy name follows the same path-then-model
                                        // fallback. The result is true only when the hierarchy
                                        // itself exists.
                                        string hieUName = hieUniqPath.HierarchyUniqueName;
                                        if (String.IsNullOrEmpty(hieUName))
                                        {
                                            if (this.Model is ServerListModel)
                                            {
                                                hieUName = ((ServerListModel)Model).HierarchyUName.Value;
                                            }
                                            else if (this.Model is ClientListModel)
                                            {
                                                hieUName = ((ClientListModel)Model).HierarchyUName.Value;
                                            }
                                        }

                                        if (!String.IsNullOrEmpty(hieUName))
                                        {
                                            IHierarchy hie = dim.Hierarchies[hieUName];

                                            return hie != null;
                                        }
                                    }
                                }
                            }
                        }
                        // Reached when any level (alias, cube, dimension or hierarchy name) is
                        // missing or not found.
                        return false;
                    }
                    else if ((Type & ListType.Relational) == ListType.Relational)
                    {
                        // relational list
                        return (parent.DatabaseAliases[OwnerID] != null && parent.DatabaseAliases[OwnerID].Connected);
                    }
                    else if ((Type & ListType.DataLink) == ListType.DataLink)
                    {
                        // data link list
                        return (parent.DatabaseAliases[OwnerID] != null && parent.DatabaseAliases[OwnerID].Connected);
                    }
                    else if ((Type & ListType.BIS) == ListType.BIS)
                    {
                        // For BIS lists OwnerID is an export service path. The list is accessible
                        // when the alias exists and FindService locates the service under it.
                        ExportServiceUniquePath esuPath = new ExportServiceUniquePath(OwnerID);
                        IBISDatabaseAlias alias = (IBISDatabaseAlias)parent.DatabaseAliases[esuPath.AliasUniqueName];
                        return (alias != null && alias.FindService(esuPath.ExportServiceUniqueName) != null);
                    }

                    // A Type with none of the tested flags counts as not accessible.
                    return false;
                }
            }
        }
        public bool IsDeleted { get { return DWCoreObjectUpdater.IsDeleted(this); } }

        public bool IsNew { get { return DWCoreObjectUpdater.IsNew(this, false); } }

        /// <summary>
        /// True when any name that selects the parent is not a plain value, for example a formula.
        /// Only the six exact type combinations are checked; any other Type returns false.
        /// </summary>
        public bool IsVariable
        {
            get
            {
                // This reads the field, not the Model property, so it never loads the XML. Without
                // a loaded model it relies on the marker that BuildOwnerID writes into OwnerID for
                // variable lists.
                if (model.Value == null)
                    return (OwnerID == "%VARIABLE_LIST%");

                if (Type == (ListType.Olap | ListType.Server | ListType.Global))
                {
                    ServerListModel m = model.Value as ServerListModel;
                    // Any one of the alias, cube, dimension or hierarchy name being non-literal is
                    // enough to make the list variable.
                    return (m.Alias.Type != ValueType.Value || m.CubeUName.Type != ValueType.Value || m.DimensionUName.Type != ValueType.Value || m.HierarchyUName.Type != ValueType.Value);
                }
                if (Type == (ListType.Olap | ListType.Client | ListType.Global))
                {
                    ClientListModel m = model.Value as ClientListModel;
                    return (m.Alias.Type != ValueType.Value || m.CubeUName.Type != ValueType.Value || m.DimensionUName.Type != ValueType.Value || m.HierarchyUName.Type != ValueType.Value);
                }
                if (Type == (ListType.String | ListType.Global))
                {
                    StringListModel m = model.Value as StringListModel;
                    return (m.HierarchyUName.Type != ValueType.Value);
                }
                if (Type == (ListType.Relational | ListType.Global))
                {
                    RelationalListModel m = model.Value as RelationalListModel;
                    return (m.Alias.Type != ValueType.Value);
                }
                if (Type == (ListType.DataLink | ListType.Global))
                {
                    DataLinkListModel m = model.Value as DataLinkListModel;
                    return (m.Alias.Type != ValueType.Value);
                }
                if (Type == (ListType.BIS | ListType.Global))
                {
                    BISListModel m = model.Value as BISListModel;
                    // A BIS list is variable when either its alias or its export service is not a
                    // plain value.
                    return (m.Alias.Type != ValueType.Value || m.ExportService.Type != ValueType.Value);
                }
                return false;
            }
        }

        public bool IsModified { get { return model.IsModified(); } }

        public ListType Type { get { return base.ProjectListTypeEnum.ReportingValue(); } }

        /// <summary>
        /// Builds a new XmlDocument on each call. When the model is loaded, the document includes
        /// unsaved edits; otherwise it is the stored XML.
        /// </summary>
        public XmlDocument Definition { get { XmlDocument doc = new XmlDocument(); if (model.Value == null) doc.LoadXml(XML); else doc.LoadXml(model.Value.Serialize()); return doc; } }

        /// <summary>
        /// Returns the stored XML only, without edits that are still held in the cached model.
        /// </summary>
        public string InnerDefinition { get { return base.XML; } }

        /// <summary>
        /// The getter loads the model from XML on first use. The setter rejects a model whose class
        /// does not match one of the six known types, while any other Type accepts any model. It
        /// then checks out, replaces the cache and rebuilds OwnerID; the XML changes only on
        /// Update.
        /// </summary>
        public ListModel Model { get { if (model.Value == null) model.Value = ListModel.Deserialize(XML); return model.Value; } set { if (Type == (ListType.Olap | ListType.Server | ListType.Global)) { if (!(value is ServerListModel)) throw new ArgumentException("The model is not compatible with the list type."); } else if (Type == (ListType.Olap | ListType.Client | ListType.Global)) { if (!(value is ClientListModel)) throw new ArgumentException("The model is not compatible with the list type."); } else if (Type == (ListType.String | ListType.Global)) { if (!(value is StringListModel)) throw new ArgumentException("The model is not compatible with the list type."); } else if (Type == (ListType.Relational | ListType.Global)) { if (!(value is RelationalListModel)) throw new ArgumentException("The model is not compatible with the list type."); } else if (Type == (ListType.DataLink | ListType.Global)) { if (!(value is DataLinkListModel)) throw new ArgumentException("The model is not compatible with the list type."); } else if (Type == (ListType.BIS | ListType.Global)) { if (!(value is BISListModel)) throw new ArgumentException("The model is not compatible with the list type."); } CheckOut(); model.Value = value; OwnerID = BuildOwnerID(); } }
        /// <summary>
        /// Created once and cached; the dependency scans and every executor call share this same
        /// context object.
        /// </summary>
        public IContextObject ContextObject { get { if (contextObject == null) contextObject = new ProjectListContextObject(this, null); return contextObject; } }
        /// <summary>
        /// Lists only the direct dependencies found in this list's formulas.
        /// </summary>
        public IEnumerable<IContextObject> Dependencies { get { List<IContextObject> dependencies = new List<IContextObject>(); ScanDependencies(dependencies, false); return dependencies; } }
        /// <summary>
        /// The recursive scan can come back to this list through a cycle and add its own context
        /// object, so that object is removed from the result.
        /// </summary>
        public IEnumerable<IContextObject> DependenciesRecursive { get { List<IContextObject> dependencies = new List<IContextObject>(); ScanDependencies(dependencies, true); dependencies.Remove(ContextObject); return dependencies; } }

        public IContentPackage Package { get { return ProjectContent as IContentPackage; } }
        /// <summary>
        /// The state is stored as an int in ProjectContentState. Setting it checks the object out
        /// first.
        /// </summary>
        public ContentObjectState ContentState { get { return (ContentObjectState)ProjectContentState; } set { CheckOut(); ProjectContentState = (int)value; } }

        /// <summary>
        /// Collects the IDs of dependencies and caption string IDs into the manager, not context
        /// objects; see ScanDependencies2.
        /// </summary>
        public void CollectDependencies(ContextObjectIDManager manager, bool recursive)
        {
            ScanDependencies2(manager, recursive);
        }
        #endregion
        
        #region Implementation
        /// <summary>
        /// Returns copies of the column names the list can show, chosen by kind. Flags are tested
        /// in the order Server, Client, String, BIS, Relational, DataLink. For relational and data
        /// link lists the columns come from a real calculation, and any failure there gives an
        /// empty list.
        /// </summary>
        public List<TypedString> Columns
        {
            get
            {
                List<TypedString> list = new List<TypedString>();

                if ((Type & ListType.Server) == ListType.Server)
                {
                    // add member properties
                    ServerListModel model = this.Model as ServerListModel;

                    // Member properties are used only when the section exists and its Enable value
                    // is true.
                    if (model.MemberProperties != null && model.MemberProperties.Enable.Value)
                    {
                        foreach (QuaneRa.Executor.MemberProperty property in model.MemberProperties.Properties)
                        {
                            // Copies are returned so that callers cannot change the typed values
                            // inside the cached model.
                            list.Add(property.Value.DeepCopy());
                        }
                    }
                }
                else if ((Type & ListType.Client) == ListType.Client)
                {
                    // add member properties
                    ClientListModel model = this.Model as ClientListModel;

                    // Client lists offer at most one extra column, and only when Attribute3 exists
                    // and its Enabled value is exactly the string "1".
                    if (model.MemberProperties != null && model.MemberProperties.Attribute3 != null && model.MemberProperties.Attribute3.Enabled.Value == "1")
                    {
                        list.Add(model.MemberProperties.Attribute3.Field.DeepCopy());
                    }
                }
                else if ((Type & ListType.String) == ListType.String)
                {
                    // string list
                    list.Add(new TypedString("Name"));
                    // Definition builds a new XmlDocument on each access. InnerText joins the text
                    // of the whole document, so Description is added only when that whole text
                    // equals "Olap Meta Data".
                    if (this.Definition != null && this.Definition.InnerText.Equals("Olap Meta Data"))
                    {
                        list.Add(new TypedString("Description"));
                    }
                }
                else if ((Type & ListType.BIS) == ListType.BIS)
                {
                    // bis list
                    BISListModel model = this.Model as BISListModel;

                    // The ExportService getter throws InvalidListParentException when the alias or
                    // the service cannot be found, and that exception leaves Columns. For a
                    // variable list it returns null instead.
                    IExportService service = this.ExportService;

                    if (model.Columns != null && model.Columns.Items != null && model.Columns.Enable.Value)
                    {
                        foreach (TypedString string_column in model.Columns.Items)
                        {
                            // A configured column is kept if there is no service to check against,
                            // if it is not a plain value, or if the service has a column with that
                            // name. Example: configured "A" and "B" with a service that has only
                            // "A" gives ["A"].
                            if (service == null || string_column.Type != ValueType.Value || service.Columns[string_column.Value] != null)
                            {
                                list.Add(string_column.DeepCopy());
                            }
                        }
                    }

                    // without explicit columns take all columns of the export service
                    if (list.Count == 0 && service != null)
                    {
                        // Used only when no configured column survived the filter, so an enabled
                        // but empty or fully filtered configuration still gives the service's
                        // columns.
                        foreach (IOutputColumn column in service.Columns)
                        {
                            list.Add(new TypedString(column.UniqueName));
                        }
                    }
                }
                else if ((Type & ListType.Relational) == ListType.Relational)
                {
                    // Any exception from getting the executor or running the calculation is
                    // swallowed, and the method returns whatever the list holds, here empty.
                    try
                    {
                        RelationalListModel model = this.Model as RelationalListModel;

                        IListExecutor relExecutor = parent.GetListExecutor(this.Type, model, this.ContextObject);
                        CalculationParameters parameters = CreateCalculationParameters();
                        // Only column names are read from the result, so the calculation is kept
                        // to one level.
                        parameters.LevelsToExpand = 1;

                        // The using block disposes the reader once its column names have been
                        // copied.
                        using (IMemberDataReader columnTree = relExecutor.Calculate(model, parameters, this.ContextObject))
                        {
                            list.AddRange(columnTree.Columns.Select(column => new TypedString(column)));
                        }
                    }
                    catch
                    {
                    }
                }
                else if ((Type & ListType.DataLink) == ListType.DataLink)
                {
                    try
                    {
                        DataLinkListModel model = this.Model as DataLinkListModel;
                        IListExecutor relExecutor = parent.GetListExecutor(this.Type, model, this.ContextObject);
                        CalculationParameters parameters = CreateCalculationParameters();
                        parameters.LevelsToExpand = 1;
                        using (IMemberDataReader columnTree = relExecutor.Calculate(model, parameters, this.ContextObject))
                        {
                            list.AddRange(columnTree.Columns.Select(column => new TypedString(column)));
                        }
                    }
                    catch
                    {
                    }
                }

                return list;
            }
        }
        #endregion

        #region IRepositoryObject Members
        /// <summary>
        /// The cache is cleared before the base refresh reloads the stored values, so unsaved model
        /// edits are discarded and the next Model access reads the refreshed XML.
        /// </summary>
        public bool Refresh()
        {
            model.Value = null;
            base.Refresh(true);
            if (Refreshed != null)
                Refreshed(this, EventArgs.Empty);
            return true;
        }

        /// <summary>
        /// If UpdateInternal throws, Updated is not raised and the exception reaches the caller
        /// after Updating has already fired.
        /// </summary>
        public bool Update()
        {
            if (Updating != null)
                Updating(this, EventArgs.Empty);
            UpdateInternal();
            if (Updated != null)
                Updated(this, EventArgs.Empty);
            return true;
        }

        /// <summary>
        /// Rewrites the references and captions stored in the cached model through the ID manager.
        /// Each formula property is parsed again, updated, and written back as its persistent
        /// definition. Caption properties of the mapped kinds are then updated in place. The XML
        /// changes only on a later Update.
        /// </summary>
        public void UpdateDependencies(ContextObjectIDManager manager)
        {
            IListModelScanner scanner = Model.GetScanner(false, (ListPropertyValueType type2, TypedBase property) => { return true; });

            // The formula parser is reached four parents above the OLAP subsystem.
            IFormulaParser parser = parent.Parent.Parent.Parent.Parent.FormulaParser;
            IFormula formula;

            foreach (TypedBase property in scanner.Formulas)
            {
                formula = parser.ParseUniqueName(property.FormulaUName, ContextObject);

                // A formula the parser cannot return is left in the model unchanged.
                if (formula != null)
                {
                    formula.UpdateDependencies(manager);

                    // The typed property's kind decides where the persistent text goes: Value for
                    // strings, StringValue for bools and enums. Other kinds are not written back.
                    if (property is TypedString)
                        (property as TypedString).Value = formula.PersistentDefinition;
                    else if (property is TypedBool)
                        (property as TypedBool).StringValue = formula.PersistentDefinition;
                    else if (property is TypedEnum)
                        (property as TypedEnum).StringValue = formula.PersistentDefinition;
                }
            }

            foreach (ITypedProperty property in scanner.Properties)
            {
                // The 0 value is only a placeholder; every path that keeps it ends in continue.
                StringIDType type = 0;

                switch (property.Type)
                {
                    case ListPropertyValueType.FType:
                        type = StringIDType.ListPropertyCaption; break;
                    case ListPropertyValueType.FSType:
                        type = StringIDType.Caption;
                        // The continue skips to the next property of the foreach, so Caption
                        // string IDs are handled only for lists with the String flag.
                        if (!Type.HasFlag(ListType.String)) continue;
                        break;
                    case ListPropertyValueType.FBType:
                        type = StringIDType.ItemizerCaption; break;
                    default:
                        continue;
                }

                string value = property.Property.Caption;

                // Only when the manager reports a change is the new caption written back, through
                // a cast to TypedString.
                if (manager.Update(type, ref value))
                    (property.Property as TypedString).Value = value;
            }
        }
        #endregion

        #region IOlapList Members

        public IPickedMembers PickedMembers { get { return pickedMembers; } set { pickedMembers = value; } }

        /// <summary>
        /// Builds the settings shared by every calculation. For OLAP lists HasCalculations is set
        /// only when the hierarchy resolves with its variables evaluated. It is true only if the
        /// object three parents above the hierarchy reports calculation support and the hierarchy
        /// has at least one calculation. Pick list members are added whenever PickedMembers is a
        /// pick list.
        /// </summary>
        private CalculationParameters CreateCalculationParameters()
        {
            CalculationParameters p = new CalculationParameters();

            if ((Type & ListType.Olap) == ListType.Olap)
            {
                IHierarchy hie = GetCalcedHierarchy();

                if (hie != null)
                {
                    // An unresolved hierarchy leaves HasCalculations at its default.
                    if (hie.Parent.Parent.Parent.Capabilities.HasCalculations)
                        p.HasCalculations = hie.Calculations.Count > 0;
                    else
                        p.HasCalculations = false;
                }
            }

            if (PickedMembers != null && PickedMembers.IsPickList)
            {
                // The members are copied into an array when the parameters are built, so later
                // changes to PickedMembers do not affect these parameters.
                p.PickListMembers = PickedMembers.ToArray();
            }
            return p;
        }

        /// <summary>
        /// The same as the two-argument overload with empty members kept.
        /// </summary>
        public IMemberDataReader Calculate(bool rootMembersOnly)
        {
            return Calculate(rootMembersOnly, false);
        }

        /// <summary>
        /// Every Calculate overload gets its executor for the current Type and model, builds fresh
        /// parameters, and sets only the options it is responsible for.
        /// </summary>
        public IMemberDataReader Calculate(bool rootMembersOnly, bool supressEmptyElements)
        {
            IListExecutor executor = parent.GetListExecutor(this.Type, this.Model, this.ContextObject);
            CalculationParameters p = CreateCalculationParameters();
            p.RootMembers = rootMembersOnly;
            p.SupressEmptyMembers = supressEmptyElements;

            return executor.Calculate(this.Model, p, this.ContextObject);
        }

        /// <summary>
        /// Asks the executor to expand the children of the member with the given unique ID.
        /// </summary>
        public IMemberDataReader Calculate(string parentUniqueID)
        {
            IListExecutor executor = parent.GetListExecutor(this.Type, this.Model, this.ContextObject);

            CalculationParameters p = CreateCalculationParameters();
            p.ParentToExpand = parentUniqueID;

            return executor.Calculate(this.Model, p, this.ContextObject);
        }

        public IMemberDataReader Calculate(string parentUniqueID, bool supressEmptyElements)
        {
            IListExecutor executor = parent.GetListExecutor(this.Type, this.Model, this.ContextObject);

            CalculationParameters p = CreateCalculationParameters();
            p.ParentToExpand = parentUniqueID;
            p.SupressEmptyMembers = supressEmptyElements;

            return executor.Calculate(this.Model, p, this.ContextObject);
        }

        /// <summary>
        /// The executor receives the full set of members that are currently drilled down.
        /// </summary>
        public IMemberDataReader Calculate(string[] drillDownMembers)
        {
            IListExecutor executor = parent.GetListExecutor(this.Type, this.Model, this.ContextObject);
            CalculationParameters p = CreateCalculationParameters();
            p.DrilledDownMembers = drillDownMembers;
            return executor.Calculate(this.Model, p, this.ContextObject);
        }

        /// <summary>
        /// The executor decides the default member from the model and context object.
        /// </summary>
        public IMemberDataReader GetDefaultMember()
        {
            IListExecutor executor = parent.GetListExecutor(this.Type, this.Model, this.ContextObject);
            return executor.GetDefaultMember(this.Model, this.ContextObject);
         }

        public bool ValidateMember(string memberUniqueName)
        {
            IListExecutor executor = parent.GetListExecutor(this.Type, this.Model, this.ContextObject);
            return executor.ValidateMember(this.Model, memberUniqueName, this.ContextObject);
        }

        /// <summary>
        /// Unlike the Calculate overloads, this method and the next two read the model field
        /// directly, so they never load the model from XML themselves.
        /// </summary>
        public List<string> ValidateMembers(List<string> validatedMembers)
        {
            IListExecutor executor = parent.GetListExecutor(this.Type, this.model.Value, this.ContextObject);
            return executor.ValidateMembers(this.model.Value, validatedMembers, this.ContextObject);
        }

        public string GetAttributeForUniqueName(string uniqueName, string attributeName)
        {
            IListExecutor executor = parent.GetListExecutor(this.Type, this.model.Value, this.ContextObject);
            return executor.GetAttributeForUniqueName(model.Value, ContextObject, uniqueName, attributeName);
        }

        public List<string> GetExpandAllDrillPath(string expandedMember)
        {
            IListExecutor executor = parent.GetListExecutor(this.Type, this.model.Value, this.ContextObject);
            return executor.GetExpandAllDrillPath(model.Value, expandedMember, this.ContextObject);
        }

        /// <summary>
        /// The three options are packed into FixDrillPathParameters and passed to the executor
        /// together with the model.
        /// </summary>
        public List<string> FixDrillPath(string[] drillDownMembers, string collapsedMember, bool removeChildrenOfCollapsedMemberOnly)
        {
            IListExecutor executor = parent.GetListExecutor(this.Type, this.Model, this.ContextObject);
            FixDrillPathParameters fixDrillPathParameters = new FixDrillPathParameters();
            fixDrillPathParameters.DrilledDownMembers = drillDownMembers;
            fixDrillPathParameters.CollapsedMember = collapsedMember;
            fixDrillPathParameters.OnlyRemoveChildrenOfCollapsedMember = removeChildrenOfCollapsedMemberOnly;
            return executor.FixDrillPath(this.Model, fixDrillPathParameters, this.ContextObject);
        }
        #endregion

        #region IRepositoryObject.Service Members
        /// <summary>
        /// The content package service is this object itself. Every other service is resolved by
        /// DWCoreObjectUpdater with ProjectList as the object type.
        /// </summary>
        public T Service<T>() where T : class
        {
            // 1. check if it is a content package
            if (typeof(T) == typeof(IContentPackageObjectService))
                return this as T;

            // 2. default services
            return DWCoreObjectUpdater.StandardServices<T>(this, typeof(ProjectList));
        }
        #endregion

        #region INamedObject Delete Methods
        /// <summary>
        /// If the list is still referenced, Parent is refreshed and the error is rethrown as
        /// ListStillUsedException wrapping the original. Deleted is raised only when deletion
        /// succeeds, and any other exception passes through unchanged.
        /// </summary>
        public bool Delete()
        {
            try
            {
                DWCoreObjectUpdater.Delete(this, ProjectList.ObjectName());
            }
            catch (DeletedMemberStillReferencedException e)
            {
                Parent.Refresh(false);
                throw new ListStillUsedException(this, e);
            }
            if (Deleted != null)
                Deleted(this, EventArgs.Empty);
            return true;
        }
        #endregion

        #region Check In / Check out Methods
        /// <summary>
        /// CopyOnWrite and MakePublic check-outs are always refused. Any other flag is allowed
        /// unless someone else already holds the check-out.
        /// </summary>
        public bool CanCheckOut(CheckOutFlag flag)
        {
            if (flag == CheckOutFlag.CopyOnWrite || flag == CheckOutFlag.MakePublic)
                return false;

            // cannot check out aginst another person
            return !IsCheckedOutByOtherPerson;
        }

        /// <summary>
        /// Returns true whenever DWCoreObjectUpdater.CheckOut returns; failures arrive as
        /// exceptions. Every setter in this class calls this method before changing data.
        /// </summary>
        public bool CheckOut()
        {
            DWCoreObjectUpdater.CheckOut(this);
            return true;
        }

        /// <summary>
        /// Forwards to the overload that takes a comment, passing null.
        /// </summary>
        public bool CheckIn()
        {
            return CheckIn(null);
        }

        public bool CheckIn(string comment)
        {
            DWCoreObjectUpdater.CheckIn(this);
            return true;
        }

        /// <summary>
        /// Returns true whenever the call returns; failures arrive as exceptions.
        /// </summary>
        public bool UndoCheckOut()
        {
            DWCoreObjectUpdater.UndoCheckOut(this);
            return true;
        }
        #endregion

        #region Hash Code, Equals and Type Name and ToString()
        /// <summary>
        /// The hash depends only on ID, so it stays stable while the name or the definition
        /// changes.
        /// </summary>
        public override int GetHashCode()
        {
            return ID.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            return DWCoreObjectUpdater.Equals(this, obj);
        }

        public override string ToString()
        {
            return UniqueName;
        }
        #endregion

        #region Common
        /// <summary>
        /// Gives a new list an empty model for its exact Type and attaches its parent through that
        /// kind's setter. The setter checks out and builds OwnerID. An argument of the wrong kind
        /// becomes null through the as-cast, and the setter then throws ArgumentNullException. For
        /// a Type outside the switch nothing is set. The XML changes only on Update.
        /// </summary>
        public void Initialize(IDatabaseAlias alias, IHierarchyBase hierarchy, IExportService service)
        {
            CreateModel();

            switch (Type)
            {
                case ListType.Relational | ListType.Global:
                    {
                        ((IRelationalList)this).Alias = alias as IRelationalDatabaseAlias;
                        break;
                    }
                case ListType.Olap | ListType.Server | ListType.Global:
                case ListType.Olap | ListType.Client | ListType.Global:
                    {
                        // Server and client lists share the Hierarchy setter, which picks the
                        // model class by the Server flag.
                        this.Hierarchy = hierarchy as IHierarchy;
                        break;
                    }
                case ListType.String | ListType.Global:
                    {
                        ((IStringList)this).Hierarchy = hierarchy as IStringHierarchy;
                        break;
                    }
                case ListType.DataLink | ListType.Global:
                    {
                        ((IDataLinkList)this).Alias = alias as IDataLinkDatabaseAlias;
                        break;
                    }
                case ListType.BIS | ListType.Global:
                    {
                        this.ExportService = service;
                        break;
                    }
            }
        }

        /// <summary>
        /// Re-points the list after its parent was renamed from oldName, then stores it through
        /// Update. Relational, string and data link lists compare the whole OwnerID with oldName,
        /// ignoring case. OLAP and BIS lists test whether OwnerID starts with oldName followed by a
        /// hyphen. Example: with oldName "Sales", "Sales-..." matches but "SalesEU-..." does not. A
        /// mismatch returns before Update.
        /// </summary>
        public void UpdateOwnerId(string oldName, IDatabaseAlias alias, IHierarchyBase hierarchy)
        {
            switch (Type)
            {
                case ListType.Relational | ListType.Global:
                    {
                        // For relational lists OwnerID is the alias name itself. The setter that
                        // follows checks out and rebuilds OwnerID.
                        if (!String.Equals(OwnerID, oldName, StringComparison.CurrentCultureIgnoreCase))
                            return;

                        ((IRelationalList)this).Alias = alias as IRelationalDatabaseAlias;
                        break;
                    }
                case ListType.Olap | ListType.Server | ListType.Global:
                    {
                        if (!OwnerID.StartsWith(oldName + "-", StringComparison.CurrentCultureIgnoreCase))
                            return;

                        ServerListModel smodel = (ServerListModel)Model;

                        // Only an alias written as a plain value is renamed. An alias given by a
                        // formula is left for the formula to resolve.
                        if (smodel.Alias.Type == ValueType.Value)
                        {
                            smodel.Alias.Value = alias.UniqueName;
                        }

                        // OwnerID is rebuilt from the model, so it now starts with the new alias
                        // name.
                        CheckOut();
                        OwnerID = BuildOwnerID();
                        break;
                    }
                case ListType.Olap | ListType.Client | ListType.Global:
                    {
                        if (!OwnerID.StartsWith(oldName + "-", StringComparison.CurrentCultureIgnoreCase))
                            return;

                        ClientListModel cmodel = (ClientListModel)Model;

                        if (cmodel.Alias.Type == ValueType.Value)
                        {
                            cmodel.Alias.Value = alias.UniqueName;
                        }

                        CheckOut();
                        OwnerID = BuildOwnerID();
                        break;
                    }
                case ListType.String | ListType.Global:
                    {
                        // string.Compare with true ignores case using the current culture, like
                        // the other branches.
                        if (string.Compare(OwnerID, oldName, true) != 0) return;
                        ((IStringList)this).Hierarchy = hierarchy as IStringHierarchy;
                        break;
                    }
                case ListType.BIS | ListType.Global:
                    {
                        if (!OwnerID.StartsWith(oldName + "-", StringComparison.CurrentCultureIgnoreCase))
                            return;

                        BISListModel bmodel = (BISListModel)Model;

                        if (bmodel.Alias.Type == ValueType.Value)
                        {
                            bmodel.Alias.Value = alias.UniqueName;
                        }

                        CheckOut();
                        OwnerID = BuildOwnerID();
                        break;
                    }
                case ListType.DataLink | ListType.Global:
                    {
                        if (string.Compare(OwnerID, oldName, true) != 0)
                            return;
                        ((IDataLinkList)this).Alias = alias as IDataLinkDatabaseAlias;
                        break;
                    }
            }
            // Also reached for a Type outside the switch, so such lists are stored without any
            // change.
            Update();
        }

        /// <summary>
        /// Drops the cached model without reloading the stored values. The next Model access
        /// deserializes the XML currently held by this object, discarding unsaved model edits.
        /// </summary>
        public void RefreshModel()
        {
            model.Value = null;
            if (Refreshed != null)
                Refreshed(this, EventArgs.Empty);
        }

        /// <summary>
        /// Checks out, writes the cached model (if loaded) into XML and OwnerID, then stores the
        /// object. When the model was never loaded, the XML and OwnerID are stored as they are.
        /// model.Update runs only after the store call returns.
        /// </summary>
        public void UpdateInternal()
        {
            CheckOut();
            if (model.Value != null)
            {
                XML = model.Value.Serialize();
                OwnerID = BuildOwnerID();
            }
            DWCoreObjectUpdater.Update(this);
            model.Update();
        }

        /// <summary>
        /// Leaves the cache unchanged for any Type outside the six combinations.
        /// </summary>
        private void CreateModel()
        {
            switch (Type)
            {
                case ListType.Relational | ListType.Global:
                    {
                        model.Value = new RelationalListModel();
                        break;
                    }
                case ListType.Olap | ListType.Server | ListType.Global:
                    {
                        model.Value = new ServerListModel();
                        break;
                    }
                case ListType.Olap | ListType.Client | ListType.Global:
                    {
                        model.Value = new ClientListModel();
                        break;
                    }
                case ListType.String | ListType.Global:
                    {
                        model.Value = new StringListModel();
                        break;
                    }
                case ListType.DataLink | ListType.Global:
                    {
                        model.Value = new DataLinkListModel();
                        break;
                    }
                case ListType.BIS | ListType.Global:
                    {
                        model.Value = new BISListModel();
                        break;
                    }
            }
        }
        #endregion

        /// <summary>
        /// Computes the text stored in OwnerID, which IsAccessible and UpdateOwnerId later read
        /// without the model. Variable lists get the marker that IsVariable checks when no model is
        /// loaded. A Type outside the switch gives null.
        /// </summary>
        private string BuildOwnerID()
        {
            if (IsVariable)
                return "%VARIABLE_LIST%";

            string ownerId = null;
            switch (Type)
            {
                case ListType.Relational | ListType.Global:
                    {
                        // The typed alias value converts to its string here; the same conversion
                        // is used for the string hierarchy and data link cases.
                        ownerId = ((RelationalListModel)Model).Alias;
                        break;
                    }
                case ListType.Olap | ListType.Server | ListType.Global:
                    {
                        ServerListModel model = Model as ServerListModel;
                        // OLAP lists store a path built from the alias, cube, dimension and
                        // hierarchy names, which IsAccessible parses back with
                        // HierarchyUniquePath.
                        HierarchyUniquePath h = new HierarchyUniquePath(model.Alias, model.CubeUName, model.DimensionUName, model.HierarchyUName);
                        ownerId = h.ToString();
                        break;
                    }
                case ListType.Olap | ListType.Client | ListType.Global:
                    {
                        ClientListModel model = Model as ClientListModel;
                        HierarchyUniquePath h = new HierarchyUniquePath(model.Alias, model.CubeUName, model.DimensionUName, model.HierarchyUName);
                        ownerId = h.ToString();
                        break;
                    }
                case ListType.String | ListType.Global:
                    {
                        ownerId = ((StringListModel)Model).HierarchyUName;
                        break;
                    }
                case ListType.BIS | ListType.Global:
                    {
                        BISListModel model = Model as BISListModel;
                        // BIS lists store a path of the alias and export service names, which
                        // IsAccessible parses back with ExportServiceUniquePath.
                        ExportServiceUniquePath esuPath = new ExportServiceUniquePath(model.Alias, model.ExportService);
                        ownerId = esuPath.ToString();
                        break;
                    }
                case ListType.DataLink | ListType.Global:
                    {
                        ownerId = ((DataLinkListModel)Model).Alias;
                        break;
                    }
            }
            return ownerId;
        }

        /// <summary>
        /// Adds each non-null dependency of every formula in the model once. When recursive, it
        /// descends into dependencies that are lists. Because a list is added before the descent
        /// and skipped once present, cycles between lists end.
        /// </summary>
        private void ScanDependencies(List<IContextObject> dependencies, bool recursive)
        {
            // This scanner gets a null filter, while UpdateDependencies and ScanDependencies2 pass
            // one that accepts every property.
            IListModelScanner scanner = Model.GetScanner(false, null);

            IFormulaParser parser = parent.Parent.Parent.Parent.Parent.FormulaParser;
            IFormula formula;

            foreach (TypedBase property in scanner.Formulas)
            {
                formula = parser.ParseUniqueName(property.FormulaUName, ContextObject);

                foreach (IContextObject element in formula.Dependencies)
                {
                    // List.Contains is a linear search, so the cost grows with the number of
                    // collected dependencies.
                    if (element != null && !dependencies.Contains(element)) // may contain nulls..
                    {
                        dependencies.Add(element);

                        if (recursive && element.Type == ContextObjectType.List)
                            (element.InnerObject as ProjectListEx).ScanDependencies(dependencies, true);
                    }
                }
            }
        }

        /// <summary>
        /// Works like ScanDependencies but records IDs in the manager, whose Contains check stops
        /// cycles. It also collects caption string IDs, with the same property-to-ID-type mapping
        /// as UpdateDependencies.
        /// </summary>
        private void ScanDependencies2(ContextObjectIDManager collector, bool recursive)
        {
            IListModelScanner scanner = Model.GetScanner(false, (type, property) => true);

            IFormulaParser parser = parent.Parent.Parent.Parent.Parent.FormulaParser;
            IFormula formula;

            foreach (TypedBase property in scanner.Formulas)
            {
                formula = parser.ParseUniqueName(property.FormulaUName, ContextObject);

                foreach (IContextObject element in formula.Dependencies)
                {
                    if (element != null && !collector.Contains(element.ID)) // may contain nulls..
                    {
                        collector.Add(element.ID);

                        if (recursive && element.Type == ContextObjectType.List)
                            (element.InnerObject as ProjectListEx).ScanDependencies2(collector, true);
                    }
                }
            }
            foreach (ITypedProperty property in scanner.Properties)
            {
                StringIDType type = 0;

                switch (property.Type)
                {
                    case ListPropertyValueType.FType:
                        type = StringIDType.ListPropertyCaption; break;
                    case ListPropertyValueType.FSType:
                        type = StringIDType.Caption;
                        // Caption IDs of the FSType kind are collected only for lists with the
                        // String flag.
                        if (!Type.HasFlag(ListType.String)) continue;
                        break;
                    case ListPropertyValueType.FBType:
                        type = StringIDType.ItemizerCaption; break;
                    default:
                        continue;
                }

                // A string ID pairs the ID type with the caption text, so the same caption under
                // two types gives two entries.
                StringID sid = new StringID(type, property.Property.Caption);

                if (!collector.Contains(sid))
                    collector.Add(sid);
            }
        }

        #region IOlapList Members

        /// <summary>
        /// Looks up the alias named in the model without evaluating formulas. Variable lists and
        /// lists without the Server or Client flag give null, as does an unknown name.
        /// </summary>
        IDatabaseAlias IOlapList.Alias
        {
            get
            {
                if (IsVariable)
                    return null;

                string prop;

                if ((Type & ListType.Server) == ListType.Server)
                {
                    ServerListModel m = Model as ServerListModel;
                    prop = m.Alias;
                }
                else if ((Type & ListType.Client) == ListType.Client)
                {
                    ClientListModel m = Model as ClientListModel;
                    prop = m.Alias;
                }
                else
                    return null;

                return parent.DatabaseAliases[prop];
            }
        }

        /// <summary>
        /// Resolves the model's alias, with formulas evaluated when fixVariables is true. It throws
        /// InvalidListParentException when the alias is not found. The name in the exception is the
        /// server model's stored alias, or empty for other model classes.
        /// </summary>
        private IDatabaseAlias GetAlias(bool fixVariables)
        {
            HierarchyResolver resolvedParent = new HierarchyResolver(Model, ContextObject, parent.ObjectModelRoot.FormulaEvaluator, fixVariables);
            IDatabaseAlias alias = null;

            if (resolvedParent.AliasName != string.Empty)
                alias = parent.DatabaseAliases[resolvedParent.AliasName];

            if (alias == null)
            {
                throw new InvalidListParentException(this, InvalidListParentException.ParentType.Alias,
                    ((model.Value is ServerListModel) ? (string)((ServerListModel)model.Value).Alias : string.Empty));
            }
            return alias;
        }

        /// <summary>
        /// Resolves the hierarchy level by level and throws InvalidListParentException naming the
        /// first level that fails: alias, cube, dimension or hierarchy. As in IsAccessible, a
        /// dimension name can also match a measure.
        /// </summary>
        private IHierarchy GetHierarchy(bool fixVariables)
        {
            HierarchyResolver resolvedParent = new HierarchyResolver(Model, ContextObject, parent.ObjectModelRoot.FormulaEvaluator, fixVariables);
            IOlapDatabaseAlias alias = null;

            if (resolvedParent.AliasName != string.Empty)
                alias = parent.DatabaseAliases[resolvedParent.AliasName] as IOlapDatabaseAlias;

            if (alias == null)
                throw new InvalidListParentException(this, InvalidListParentException.ParentType.Alias, resolvedParent.AliasName);

            ICube cube = null;
            if (alias.Cubes != null)
                cube = alias.Cubes[resolvedParent.CubeName];

            if (cube == null)
                throw new InvalidListParentException(this, InvalidListParentException.ParentType.Cube, resolvedParent.CubeName);

            IDimension dimension = null;
            if (resolvedParent.DimensionName != string.Empty)
            {
                dimension = cube.Dimensions[resolvedParent.DimensionName];
                if (dimension == null)
                    dimension = cube.Measures[resolvedParent.DimensionName];
            }
            if (dimension == null)
                throw new InvalidListParentException(this, InvalidListParentException.ParentType.Dimension, resolvedParent.DimensionName);

            IHierarchy hierarchy = null;
            if (resolvedParent.HierarchyName != string.Empty)
                hierarchy = dimension.Hierarchies[resolvedParent.HierarchyName];
            if (hierarchy == null)
                throw new InvalidListParentException(this, InvalidListParentException.ParentType.Hierarchy, resolvedParent.HierarchyName);

            return hierarchy;
        }

        public IHierarchy Hierarchy
        {
            get
            {
                // The getter does not evaluate variables, so variable lists give null here.
                // GetCalcedHierarchy is the variant that evaluates them.
                if (IsVariable)
                    return null;
                
                IHierarchy hie = null;

                try
                {
                    // Resolution failures are turned into a null result; other exceptions still
                    // propagate.
                    hie = GetHierarchy(false);
                }
                catch (InvalidListParentException)
                {
                }

                return hie;
            }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("List: Hierarchy cannot be set to null.");

                // The value must be a Hierarchy instance to supply its unique path; the as-cast
                // yields null for other IHierarchy implementations.
                HierarchyUniquePath p = (value as Hierarchy).HierarchyUniquePath;

                CheckOut();
                // All four names are written as plain values, so after this setter the list is no
                // longer variable.
                if ((Type & ListType.Server) == ListType.Server)
                {
                    ServerListModel m = Model as ServerListModel;
                    m.Alias = p.AliasUniqueName;
                    m.Alias.Type = ValueType.Value;
                    m.CubeUName = p.CubeUniqueName;
                    m.CubeUName.Type = ValueType.Value;
                    m.DimensionUName = p.DimensionUniqueName;
                    m.DimensionUName.Type = ValueType.Value;
                    m.HierarchyUName = p.HierarchyUniqueName;
                    m.HierarchyUName.Type = ValueType.Value;
                }
                else
                {
                    // Any list without the Server flag is treated as a client list here.
                    ClientListModel m = Model as ClientListModel;
                    m.Alias = p.AliasUniqueName;
                    m.Alias.Type = ValueType.Value;
                    m.CubeUName = p.CubeUniqueName;
                    m.CubeUName.Type = ValueType.Value;
                    m.DimensionUName = p.DimensionUniqueName;
                    m.DimensionUName.Type = ValueType.Value;
                    m.HierarchyUName = p.HierarchyUniqueName;
                    m.HierarchyUName.Type = ValueType.Value;
                }
                OwnerID = BuildOwnerID();
            }
        }

        /// <summary>
        /// Resolves with variables evaluated, so it also works for variable lists, and gives null
        /// when resolution fails.
        /// </summary>
        public IHierarchy GetCalcedHierarchy()
        {
            IHierarchy hie = null;

            try
            {
                hie = GetHierarchy(true);
            }
            catch (InvalidListParentException)
            {
            }

            return hie;
        }

        /// <summary>
        /// Like GetCalcedHierarchy, but stops at the alias.
        /// </summary>
        public IDatabaseAlias GetCalcedAlias()
        {
            IDatabaseAlias alias = null;

            try
            {
                alias = GetAlias(true);
            }
            catch (InvalidListParentException)
            {
            }

            return alias;
        }

        /// <summary>
        /// Maps each row member unique name to its number of children, using one MDX query.
        /// Variable and client lists give null, as does an unresolved hierarchy or a cube with no
        /// other usable dimension. Query errors are logged to the message stack and also give null.
        /// </summary>
        public Dictionary<string, int> GetRealChildrenCardinality()
        {
            if (IsVariable || (Type & ListType.Client) == ListType.Client)
                return null;

            // The getter yields null for an unresolved hierarchy, and so does this method.
            if (this.Hierarchy == null)
                return null;
            // Each use of the Hierarchy property resolves the hierarchy again from the model.
            string selectedMemberName = this.Hierarchy.UniqueName;
            string selectedMemberDimName = this.Hierarchy.Parent.UniqueName;

            // Parent links lead from hierarchy to dimension to cube, and from the cube to its
            // alias and then its OLAP database.
            ICube cube = this.Hierarchy.Parent.Parent;
            DatabaseAlias olapAlias = cube.Parent as DatabaseAlias;
            IOlapDatabase olapDB = olapAlias.Database as IOlapDatabase;

            string someMember = string.Empty;

            // Picks the first other dimension (names compared ignoring case) that has a default
            // hierarchy or at least one hierarchy. The list's own dimension is skipped.
            foreach (IDimension aDimension in cube.Dimensions)
            {
                if (string.Compare(aDimension.UniqueName, selectedMemberDimName, true) != 0)
                {
                    if (!string.IsNullOrEmpty(aDimension.DefaultHierarchyUniqueName))
                    {
                        someMember = aDimension.DefaultHierarchyUniqueName;
                        break;
                    }
                    else if (aDimension.Hierarchies.Count > 0)
                    {
                        someMember = aDimension.Hierarchies[0].UniqueName;
                        break;
                    }
                }
            }

            // Returns null when no other dimension can host the calculated measure, for example in
            // a cube with only the list's dimension.
            if (string.IsNullOrEmpty(someMember))
                return null;

            // The cardinality measure is defined on a hierarchy of some other dimension, so it
            // stays apart from the selected hierarchy placed on rows. For example, with someMember
            // "[Product].[Product]" and selected hierarchy "[Geo].[Region]", the query starts with
            // "Member [Product].[Product].[DORVEREN_CARDINALITY] as
            // '[Geo].[Region].CurrentMember.Children.Count' ".
            const string cardinalityMeasureTemplate = "{0}.[DORVEREN_CARDINALITY]";
            string cardinalityMeasure = string.Format(cardinalityMeasureTemplate, someMember);

            const string cardinalityMember = "Member {0} as '{1}.CurrentMember.Children.Count' ";
            string calculatedCardinalityMember = string.Format(cardinalityMember, cardinalityMeasure, selectedMemberName);

            // The sets format supplies the named sets placed after the WITH member, and the set
            // format supplies the row expression. Neither evaluates variables.
            string mdxString = GetMDXStatement( MdxFormat.SetsOnly , false);
            string rowsIDs = GetMDXStatement( MdxFormat.Set , false);

            // The trailing spaces inside the pieces separate the clauses. The result has the form
            // "With Member ... as '...' <sets>SELECT {measure} on columns, {rows} on rows FROM
            // [cube]".
            string executionString = "With ";
            executionString += calculatedCardinalityMember;
            executionString += mdxString;
            executionString += "SELECT ";
            executionString += "{" + cardinalityMeasure + "} on columns, ";
            executionString += "{" + rowsIDs + "} on rows ";
            executionString += "FROM [" + cube.UniqueName + "]";

            IDataSet dataSet = null;

            try
            {
                // The finally block closes the data set on every path, including early returns and
                // logged exceptions.
                dataSet = olapDB.ExecuteDataSet(executionString);
                if (dataSet == null)
                    return null;

                ITupleDataReader rowReader = dataSet.RowAxis.CachedTupleDataReader;
                ICellDataReader cellReader = dataSet.CachedCellDataReader;

                if (rowReader == null || cellReader == null)
                    return null;

                // The row count only sets the starting capacity of the dictionary.
                Dictionary<string, int> toReturn = new Dictionary<string, int>(rowReader.GetRowCount());
                // Rows and cells are read in step and reading stops when either reader ends. A
                // duplicate member name makes Add throw, so the error is logged and null is
                // returned.
                while (rowReader.Read() && cellReader.Read())
                {
                    toReturn.Add(rowReader.GetMemberUniqueName(0), cellReader.IntValue);
                }

                return toReturn;

            }
            catch (Exception ex)
            {
                this.parent.MessageStack.Add(ex);
            }
            finally
            {
                if (dataSet != null)
                    dataSet.Close();
            }

            return null;
        }

        /// <summary>
        /// Only for server lists, since the model is cast to ServerListModel. With
        /// calculateVariables, all variables in the model are evaluated first. Otherwise only a
        /// formula alias is evaluated and the other parts go to the transformer as stored. The
        /// alias must exist and be connected, or NullReferenceException is thrown with a message
        /// naming it.
        /// </summary>
        public string GetMDXStatement(MdxFormat mdxFormat, bool calculateVariables)
        {
            ServerListModel model = null;
            string aliasUName = null;
            if (calculateVariables)
            {
                model = parent.ObjectModelRoot.FormulaEvaluator.FixVariablesInList(Model, this.ContextObject) as ServerListModel;
                aliasUName = model.Alias.Value;
            }
            else
            {
                model = this.Model as ServerListModel;
                aliasUName = model.Alias.Value;
                if (model.Alias.Type == ValueType.Formula)
                {
                    aliasUName = parent.ObjectModelRoot.FormulaEvaluator.Calculate(aliasUName, this.ContextObject);
                }
            }

            DatabaseAlias alias = parent.DatabaseAliases[aliasUName] as DatabaseAlias;
            if (alias == null)
                throw new NullReferenceException("Database alias '" + aliasUName + "' not found.");
            if (alias.Connected == false)
                throw new NullReferenceException("Database alias '" + aliasUName + "' not connected.");

            // The transformer comes from the subsystem for this alias's OLAP database and uses the
            // alias descriptor when writing the statement.
            IListTransformer transformer = this.parent.GetListTransformer(alias.Database as IOlapDatabase);

            return transformer.GetMDXStatement(model, mdxFormat, alias.Descriptor);
        }
        #endregion

        #region IStringList Members

        IStringHierarchy IStringList.Hierarchy
        {
            get
            {
                // The name is looked up as stored. A missing hierarchy triggers one refresh of the
                // string hierarchy collection and a second lookup, which can still give null.
                if (IsVariable)
                    return null;

                StringListModel model = Model as StringListModel;

                IStringHierarchy hie = parent.StringHierarchies[model.HierarchyUName];
                if (hie == null)
                {
                    parent.StringHierarchies.Refresh();
                    hie = parent.StringHierarchies[model.HierarchyUName];
                }
                return hie;
            }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("List: Hierarchy cannot be set to null.");

                CheckOut();

                StringListModel model = Model as StringListModel;
                // The value must be a ProjectStringHierarchyEx to provide its Name; it is stored
                // as a plain value, so the list is no longer variable.
                model.HierarchyUName = (value as ProjectStringHierarchyEx).Name;
                model.HierarchyUName.Type = ValueType.Value;
                OwnerID = BuildOwnerID();
            }
        }

        /// <summary>
        /// The same refresh-and-retry lookup as the getter, but the hierarchy name comes from
        /// HierarchyResolver with variables evaluated.
        /// </summary>
        IStringHierarchy IStringList.GetCalculatedHierarchy()
        {
            HierarchyResolver resolvedParent = new HierarchyResolver(Model, ContextObject, parent.ObjectModelRoot.FormulaEvaluator, true);

            IStringHierarchy hie = parent.StringHierarchies[resolvedParent.HierarchyName];
            if (hie == null)
            {
                parent.StringHierarchies.Refresh();
                hie = parent.StringHierarchies[resolvedParent.HierarchyName];
            }
            return hie;
        }

        #endregion

        #region IRelationalList Members

        /// <summary>
        /// Returns null for variable lists, for an unknown alias name, and for an alias that is not
        /// relational.
        /// </summary>
        IRelationalDatabaseAlias IRelationalList.Alias
        {
            get
            {
                if (IsVariable)
                    return null;

                object prop;

                RelationalListModel m = Model as RelationalListModel;
                prop = parent.DatabaseAliases[(string)m.Alias];

                return prop as IRelationalDatabaseAlias;
            }

            set
            {
                if (value == null)
                    throw new ArgumentNullException("List: Alias cannot be set to null.");

                CheckOut();

                RelationalListModel m = Model as RelationalListModel;
                // The alias's unique name is stored as a plain value, and OwnerID becomes that
                // name.
                m.Alias = value.UniqueName;
                m.Alias.Type = ValueType.Value;
                OwnerID = BuildOwnerID();
            }
        }

        /// <summary>
        /// Prefers the query written for the alias's provider type and falls back to the model's
        /// default query. Returns null when the alias cannot be found.
        /// </summary>
        public ListQuery Query
        {
            get
            {
                DatabaseAlias alias = ((IRelationalList)this).Alias as DatabaseAlias;

                if (alias == null)
                    return null;

                ListQuery query = GetQuery((alias.Settings as DatabaseAliasSettings).ProviderType);

                if (query == null)
                    query = ((RelationalListModel)Model).DefaultQuery;

                return query;
            }
        }

        /// <summary>
        /// Returns the first query whose provider matches the provider's unique name, ignoring
        /// case, or null when none matches or the model has no queries.
        /// </summary>
        public ListQuery GetQuery(IDatabaseProviderType provider)
        {
            RelationalListModel m = Model as RelationalListModel;
            if (m.Queries != null && m.Queries.Queries != null)
            {
                return m.Queries.Queries.FirstOrDefault(q => (string.Compare(q.Provider, provider.UniqueName, true) == 0));
            }
            return null;
        }

        /// <summary>
        /// Same as the overload above, but matches a provider name given directly.
        /// </summary>
        public ListQuery GetQuery(string providerName)
        {
            RelationalListModel m = Model as RelationalListModel;
            if (m.Queries != null && m.Queries.Queries != null)
            {
                return m.Queries.Queries.FirstOrDefault(q => (string.Compare(q.Provider, providerName, true) == 0));
            }
            return null;
        }

        /// <summary>
        /// The row count is passed as LevelsToExpand, the same setting Columns fixes at 1.
        /// </summary>
        public IMemberDataReader Calculate(int rowCount)
        {
            IListExecutor executor = parent.GetListExecutor(this.Type, this.Model, this.ContextObject);

            CalculationParameters p = CreateCalculationParameters();
            p.LevelsToExpand = rowCount;

            return executor.Calculate(this.Model, p, this.ContextObject);
        }
        #endregion

        #region IDataLinkList Members

        /// <summary>
        /// Same pattern as the relational alias: null for variable lists, unknown names or a
        /// different alias kind.
        /// </summary>
        IDataLinkDatabaseAlias IDataLinkList.Alias
        {
            get
            {
                if (IsVariable)
                    return null;

                object prop;

                DataLinkListModel m = Model as DataLinkListModel;
                prop = parent.DatabaseAliases[(string)m.Alias];

                return prop as IDataLinkDatabaseAlias;
            }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("List: Alias cannot be set to null.");

                CheckOut();

                DataLinkListModel m = Model as DataLinkListModel;
                m.Alias = value.UniqueName;
                m.Alias.Type = ValueType.Value;
                OwnerID = BuildOwnerID();
            }
        }
        #endregion

        #region IBISList Members
        /// <summary>
        /// Returns null for variable lists and for an alias that is unknown or not a BIS alias; it
        /// never throws for a missing alias.
        /// </summary>
        IBISDatabaseAlias IBISList.Alias
        {
            get
            {
                if (IsVariable)
                    return null;

                BISListModel model = Model as BISListModel;

                return parent.DatabaseAliases[model.Alias] as IBISDatabaseAlias;
            }
        }

        /// <summary>
        /// Unlike the BIS alias getter, this throws InvalidListParentException, naming the alias or
        /// the service, when either cannot be found. Variable lists give null.
        /// </summary>
        public IExportService ExportService
        {
            get
            {
                if (IsVariable)
                    return null;

                BISListModel model = Model as BISListModel;

                IBISDatabaseAlias alias = parent.DatabaseAliases[model.Alias] as IBISDatabaseAlias;
                if (alias == null)
                    throw new InvalidListParentException(this, InvalidListParentException.ParentType.Alias, model.Alias);

                IExportService service = (alias as DatabaseAlias).ExportServiceRootGroup.FindService(model.ExportService, true);
                if (service == null)
                    throw new InvalidListParentException(this, InvalidListParentException.ParentType.ExportService, model.ExportService);

                return service;
            }

            // The alias name is taken from the ExportServiceGroup that holds the service. Both
            // names are stored as plain values, and OwnerID becomes the export service path.
            set
            {
                if (value == null)
                    throw new ArgumentNullException("List: ExportService cannot be set to null.");

                CheckOut();

                BISListModel model = Model as BISListModel;
                model.Alias.Value = (value.Parent as ExportServiceGroup).Alias.UniqueName;
                model.Alias.Type = ValueType.Value;

                model.ExportService.Value = value.UniqueName;
                model.ExportService.Type = ValueType.Value;

                OwnerID = BuildOwnerID();
            }
        }
        #endregion

        #region IContentPackageObject Members
        /// <summary>
        /// A null package returns false without checking out. Otherwise the list takes the
        /// package's ProjectContent service as its content and is marked Modified.
        /// </summary>
        public bool AddToPackage(IContentPackage package)
        {
            if (package == null)
                return false;

            CheckOut();

            // it is published
            ProjectContent = package.Service<AlnoLix.Tree.ProjectContent>();
            ContentState = ContentObjectState.Modified;

            return true;
        }

        /// <summary>
        /// Returns false when the list belongs to no package. Otherwise it clears the content link
        /// and marks the list Valid; both changes go through setters that check out.
        /// </summary>
        public bool RemoveFromPackage()
        {
            if (ProjectContent == null)
                return false;

            CheckOut();

            // remove the publish
            ProjectContent = null;
            ContentState = ContentObjectState.Valid;

            return true;
        }
        #endregion
    }
}
