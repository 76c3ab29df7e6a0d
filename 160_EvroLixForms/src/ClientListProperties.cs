/*
 * Edits the four-level OLAP source of a client list: database alias, cube, dimension and
 * hierarchy. It does this through four cascading browser combo boxes and keeps each choice as a
 * TypedString that is either a constant name or a formula. Initialize copies the values out of a
 * list's model, Reset resolves them top-down against the connection and selects them in the
 * combos, and UpdateList writes them back. When the user changes one level, its SelectionChanged
 * handler resolves the new object, clears the names below it when the parent changed, re-runs the
 * lower Reset methods and raises ListPropertiesChanged. All of this shares the _manualResetting
 * flag, so selections made by code do not re-enter the handlers. ApplicationContext must be set
 * before Initialize meets a formula, and ApplicationConnection before Reset, since both are
 * dereferenced unchecked.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using QuateTo.Controls;
using QuateTo.Tools;
using AlnoLix.Controls;
using AlnoLix.ObjectModel;
using Torvodex.Olap.ObjectModel;
using EltaNor.Common;
using EltaNor.Controls;
using EltaNor.DatabaseInterfaces;
using EltaNor.FormulaEditor;
using EltaNor.ObjectModel;
using QuaneRa.Executor.ListObjectModel;
using Strings = EvroLix.Forms.Resources.Strings;
using ValueType = QuaneRa.Executor.ListObjectModel.ValueType;

namespace EvroLix.Forms
{
  /// <summary>
  /// A host sets Owner, ApplicationContext, ApplicationConnection and optionally
  /// ReportObjectContext, then calls Initialize followed by Reset to display a list's definition,
  /// and UpdateList to store the edited one.
  /// </summary>
  [ToolboxItem(true)]
  public class ClientListProperties : UserControl
  {
    # region Members
    /// <summary>
    /// Window passed to ShowDialog as the owner of the custom data dialog.
    /// </summary>
    private IWin32Window _owner = null;
    private IApplicationContext _appContext = null;
    private IApplicationConnection _appConnection = null;
    /// <summary>
    /// Context of the list being edited, set by Initialize; every formula parse and evaluation in
    /// the lookup helpers uses this context, never the report context.
    /// </summary>
    private IContextObject _listContext;
    /// <summary>
    /// When set, it is preferred over _listContext for turning formulas into captions in
    /// Initialize, and it is handed to the custom data dialog.
    /// </summary>
    private IContextObject _reportObjectContext;
    /// <summary>
    /// True while code is changing combo selections; each SelectionChanged handler returns at once
    /// while it is set, so SelectItem, Clear and Reload calls made by the Reset methods do not
    /// re-enter the cascade.
    /// </summary>
    private bool _manualResetting = false;
    /// <summary>
    /// Current selections. For ValueType.Formula, Value holds the formula's unique-name form and
    /// Caption its display text; otherwise Value is the object's unique name (the plain name for
    /// the alias). Null means nothing is chosen, and the Reset methods then pick a default.
    /// </summary>
    private TypedString _aliasName;
    private TypedString _cubeUName;
    private TypedString _dimensionUName;
    private TypedString _hierarchyUName;
    /// <summary>
    /// True when the dimension formula evaluated to a dimension and hierarchy pair on an Alea alias
    /// using the Adomd driver; the hierarchy then comes from that formula and comboHierarchy only
    /// shows text.
    /// </summary>
    private bool _dimensionSubset;
    /// <summary>
    /// Resolved hierarchy for the current selection, or null when it could not be resolved; read
    /// through Hierarchy.
    /// </summary>
    private IHierarchy _hierarchy;
    # endregion
    private System.ComponentModel.IContainer components;

    #region Public Properties
    /// <summary>
    /// Only stored here; ShowCustomDataDialog uses it as the dialog's owner.
    /// </summary>
    public new IWin32Window Owner
    {
      get { return _owner; }
      set { _owner = value; }
    }

    public IApplicationContext ApplicationContext
    {
      get { return _appContext; }
      set { _appContext = value; }
    }

    /// <summary>
    /// Pushes the connection into all four combos so they browse the same OLAP subsystem that the
    /// lookups below query.
    /// </summary>
    public IApplicationConnection ApplicationConnection
    {
      get { return _appConnection; }
      set
      {
        _appConnection = value;
        comboAlias.ApplicationConnection = _appConnection;
        comboCube.ApplicationConnection = _appConnection;
        comboDimension.ApplicationConnection = _appConnection;
        comboHierarchy.ApplicationConnection = _appConnection;
      }
    }

    public IContextObject ReportObjectContext
    {
      get { return _reportObjectContext; }
      set { _reportObjectContext = value; }
    }

    public TypedString AliasName
    {
      get { return _aliasName; }
      set { _aliasName = value; }
    }

    public TypedString CubeUName
    {
      get { return _cubeUName; }
      set { _cubeUName = value; }
    }

    public TypedString DimensionUName
    {
      get { return _dimensionUName; }
      set { _dimensionUName = value; }
    }

    public TypedString HierarchyUName
    {
      get { return _hierarchyUName; }
      set { _hierarchyUName = value; }
    }

    /// <summary>
    /// Display form of the alias: the caption for a formula, the raw value otherwise, and an empty
    /// string when nothing is set. The cube, dimension and hierarchy variants below follow the same
    /// rule.
    /// </summary>
    public string AliasDef
    {
      get { return (_aliasName != null ? (_aliasName.Type != ValueType.Formula ? _aliasName.Value : _aliasName.Caption) : string.Empty); }
    }
    public string CubeDef
    {
      get { return (_cubeUName != null ? (_cubeUName.Type != ValueType.Formula ? _cubeUName.Value : _cubeUName.Caption) : string.Empty); }
    }

    public string DimensionDef
    {
      get { return (_dimensionUName != null ? (_dimensionUName.Type != ValueType.Formula ? _dimensionUName.Value : _dimensionUName.Caption) : string.Empty); }
    }

    public string HierarchyDef
    {
      get { return (_hierarchyUName != null ? (_hierarchyUName.Type != ValueType.Formula ? _hierarchyUName.Value : _hierarchyUName.Caption) : string.Empty); }
    }

    /// <summary>
    /// Filled only by the Reset methods and the selection handlers; Initialize and Reset clear it
    /// first.
    /// </summary>
    public IHierarchy Hierarchy
    {
      get { return _hierarchy; }
    }
    # endregion

    #region Events
    /// <summary>
    /// Raised after a user change in a combo has been resolved and stored; Initialize and Reset
    /// never raise it.
    /// </summary>
    public event EventHandler ListPropertiesChanged;
    # endregion

    public ClientListProperties()
    {
      InitializeComponent();

      // The structure modes choose which OLAP levels each combo's tree shows and which can be
      // selected. The alias combo shows and selects aliases; the cube combo shows aliases with
      // cubes but selects only cubes; the dimension combo selects measures and dimensions; the
      // hierarchy combo selects only hierarchies.
      comboAlias.Document.StructureMode = OlapStructureMode.Alias | OlapStructureMode.ExtraItemsLevel;
      comboAlias.Document.SelectionStructureMode = OlapStructureMode.Alias | OlapStructureMode.ExtraItemsLevel;
      // The CustomData extra item lets a formula or constant be entered through
      // ShowCustomDataDialog instead of picking a node. AllowEdit also lets text be typed, which
      // the handlers read from SelectedText.
      comboAlias.Document.ExtraItems = OlapBrowserExtraItems.CustomData;
      comboAlias.Document.ShowExtraItems = true;
      comboAlias.AllowEdit = true;

      comboCube.Document.StructureMode = OlapStructureMode.Alias | OlapStructureMode.Cube | OlapStructureMode.ExtraItemsLevel;
      comboCube.Document.SelectionStructureMode = OlapStructureMode.Cube;
      comboCube.Document.ExtraItems = OlapBrowserExtraItems.CustomData;
      comboCube.Document.ShowExtraItems = true;
      comboCube.AllowEdit = true;

      comboDimension.Document.StructureMode = OlapStructureMode.Cube | OlapStructureMode.Measure | OlapStructureMode.Dimension;
      comboDimension.Document.FolderStructureMode = OlapStructureMode.Dimension;
      comboDimension.Document.SelectionStructureMode = OlapStructureMode.Measure | OlapStructureMode.Dimension;
      comboDimension.Document.ExtraItems = OlapBrowserExtraItems.CustomData;
      comboDimension.Document.ShowExtraItems = true;
      comboDimension.AllowEdit = true;

      comboHierarchy.Document.StructureMode = OlapStructureMode.Measure | OlapStructureMode.Dimension | OlapStructureMode.Hierarchy;
      comboHierarchy.Document.FolderStructureMode = OlapStructureMode.None;
      comboHierarchy.Document.SelectionStructureMode = OlapStructureMode.Hierarchy;
      comboHierarchy.Document.ExtraItems = OlapBrowserExtraItems.CustomData;
      comboHierarchy.Document.ShowExtraItems = true;
      comboHierarchy.AllowEdit = true;

      # region Event -> Handler
      // CustomDataRequest opens the dialog for that level. SelectionChanged resolves whatever was
      // picked, typed or entered, and cascades downward.
      comboAlias.CustomDataRequest += new CancelEventHandler(OnEventComboAliasCustomDataRequest);
      comboCube.CustomDataRequest += new CancelEventHandler(OnEventComboCubeCustomDataRequest);
      comboDimension.CustomDataRequest += new CancelEventHandler(OnEventComboDimensionCustomDataRequest);
      comboHierarchy.CustomDataRequest += new CancelEventHandler(OnEventComboHierarchyCustomDataRequest);
      comboAlias.SelectionChanged += new EventHandler(OnEventComboAliasSelectionChanged);
      comboCube.SelectionChanged += new EventHandler(OnEventComboCubeSelectionChanged);
      comboDimension.SelectionChanged += new EventHandler(OnEventComboDimensionSelectionChanged);
      comboHierarchy.SelectionChanged += new EventHandler(OnEventComboHierarchySelectionChanged);
      # endregion
    }

    #region Public Methods
    /// <summary>
    /// Loads the list's current definition into the fields without touching the combos, so Reset
    /// must follow to display it. A null list leaves every field as it was, and a model that is not
    /// a ClientListModel makes the cast throw.
    /// </summary>
    public void Initialize(IClientOlapList list)
    {
      if (list == null)
      {
        return;
      }
      _hierarchy = null;
      ClientListModel model = (ClientListModel)list.Model;
      // Each of the four model values must be non-null, since DeepCopy is called on it unchecked.
      // The copies keep edits made here out of the model until UpdateList assigns them.
      _aliasName = model.Alias.DeepCopy();
      _cubeUName = model.CubeUName.DeepCopy();
      _dimensionUName = model.DimensionUName.DeepCopy();
      _hierarchyUName = model.HierarchyUName.DeepCopy();

      _listContext = list.ContextObject;
      // Formula captions are rebuilt from the stored formula, in the report's context when one was
      // given and in the list's context otherwise.
      IContextObject context = _reportObjectContext != null ? _reportObjectContext : _listContext;
      if (_aliasName.Type == ValueType.Formula)
      {
        _aliasName.Caption = _appContext.FormulaParser.ToCaption(_aliasName.Value, context);
      }
      if (_cubeUName.Type == ValueType.Formula)
      {
        _cubeUName.Caption = _appContext.FormulaParser.ToCaption(_cubeUName.Value, context);
      }
      if (_dimensionUName.Type == ValueType.Formula)
      {
        _dimensionUName.Caption = _appContext.FormulaParser.ToCaption(_dimensionUName.Value, context);
      }
      if (_hierarchyUName.Type == ValueType.Formula)
      {
        _hierarchyUName.Caption = _appContext.FormulaParser.ToCaption(_hierarchyUName.Value, context);
      }
    }

    /// <summary>
    /// Writes the four selections back to the model. The model receives the stored objects
    /// themselves, not copies. list must not be null, and its model must be a ClientListModel.
    /// </summary>
    public void UpdateList(IClientOlapList list)
    {
      ClientListModel model = (ClientListModel)list.Model;
      model.Alias = _aliasName;
      model.CubeUName = _cubeUName;
      model.DimensionUName = _dimensionUName;
      model.HierarchyUName = _hierarchyUName;
    }

    /// <summary>
    /// Lets the user enter a formula, variable or text constant for one level and writes it into
    /// customData, creating it when null. Returns true only when the dialog was confirmed and its
    /// first entry is a formula, variable or text.
    /// </summary>
    public bool ShowCustomDataDialog(ref TypedString customData)
    {
      using (CustomDataDialog dialog = new CustomDataDialog(_appConnection))
      {
        dialog.EnabledTabVariables = true;
        dialog.ShowListBox(false);
        dialog.Text = Strings.ClientLD_EditFormulaCaption;
        if (_reportObjectContext != null)
        {
          dialog.Context = _reportObjectContext;
        }
        // Pre-fills the dialog with the current value; a null or empty value opens the dialog
        // blank.
        if (customData != null && !string.IsNullOrEmpty(customData.Value))
        {
          CustomDataCollection dataCollecion = new CustomDataCollection();
          if (customData.Type == ValueType.Formula)
          {
            dataCollecion.Add(customData.FormulaUName, customData.Caption, CustomDataType.Formula);
          }
          else if (customData.Type == ValueType.Constant)
          {
            dataCollecion.Add(customData.FormulaUName, customData.FormulaUName, CustomDataType.Text);
          }
          dialog.CustomDataCollection = dataCollecion;
        }
        if (dialog.ShowDialog(_owner) == DialogResult.OK)
        {
          bool isValueSelected = false;
          // Only the first entry of the dialog's collection is used; an empty collection yields
          // CustomData.Empty.
          ICustomData selectedCustomData = dialog.CustomDataCollection.Count > 0 ? dialog.CustomDataCollection[0] : CustomData.Empty;
          if (selectedCustomData != null)
          {
            if (customData == null)
            {
              customData = new TypedString(string.Empty);
            }
            // Variables are stored as formulas too, with the entry's ID as Value and its text as
            // Caption, so later lookups evaluate both kinds the same way.
            if (selectedCustomData.Type == CustomDataType.Variable ||
                selectedCustomData.Type == CustomDataType.Formula)
            {
              customData.Type = ValueType.Formula;
              customData.Value = selectedCustomData.ID;
              customData.Caption = selectedCustomData.Text;
              isValueSelected = true;
            }
            else if (selectedCustomData.Type == CustomDataType.Text)
            {
              // A text constant keeps the same string as value and caption. The non-formula
              // lookups later use it as the alias name, or as the cube, dimension or hierarchy
              // unique name.
              customData.Type = ValueType.Constant;
              customData.Value = selectedCustomData.Text;
              customData.Caption = selectedCustomData.Text;
              isValueSelected = true;
            }
          }
          // Any other entry type leaves the result false, even though customData may already have
          // been created above.
          return isValueSelected;
        }
        return false;
      }
    }

    # region Private Methods
    /// <summary>
    /// Resolves a formula typed into the combo in two steps. First the parser turns the text into
    /// unique-name form in the list's context, and that form is returned through formulaDef for
    /// storing. Then GetAliasByFormulaDef evaluates it. A parse exception or an empty parse result
    /// returns null, and only the exception case supplies errorMessage.
    /// </summary>
    private IOlapDatabaseAlias GetAliasByFormula(string formula, out string formulaDef, out string errorMessage)
    {
      formulaDef = null;
      errorMessage = null;
      try
      {
        formulaDef = _appContext.FormulaParser.ToUniqueName(formula, _listContext);
      }
      catch (Exception e)
      {
        errorMessage = e.Message;
      }
      if (string.IsNullOrEmpty(formulaDef))
      {
        return null;
      }
      return GetAliasByFormulaDef(formulaDef, out errorMessage);
    }

    /// <summary>
    /// Evaluates the stored formula to an alias name and looks it up. Evaluation exceptions and an
    /// empty result are reported through errorMessage instead of being thrown, so callers only test
    /// the returned value for null.
    /// </summary>
    private IOlapDatabaseAlias GetAliasByFormulaDef(string formulaDef, out string errorMessage)
    {
      IOlapDatabaseAlias alias = null;
      errorMessage = null;
      try
      {
        string aliasName = _appContext.FormulaEvaluator.Calculate(formulaDef, _listContext);
        if (!string.IsNullOrEmpty(aliasName))
        {
          alias = GetAliasByName(aliasName, out errorMessage);
        }
        else
        {
          errorMessage = Strings.ClientLD_InvalidFormulaResult;
        }
      }
      catch (Exception e)
      {
        errorMessage = e.Message;
      }
      return alias;
    }

    /// <summary>
    /// Only aliases whose provider is ODBO are accepted; any other alias with that name is reported
    /// as missing, just like an unknown name.
    /// </summary>
    private IOlapDatabaseAlias GetAliasByName(string name, out string errorMessage)
    {
      errorMessage = null;
      IDatabaseAlias alias = _appConnection.OlapSubSystem.DatabaseAliases[name];
      if (alias == null || !alias.Provider.IsODBO)
      {
        errorMessage = string.Format(Strings.ClientLD_AliasNotExist, name);
        return null;
      }
      return alias as IOlapDatabaseAlias;
    }

    /// <summary>
    /// Same two-step pattern as GetAliasByFormula, ending in a cube lookup by unique name in the
    /// given alias.
    /// </summary>
    private ICube GetCubeByFormula(string formula, out string formulaDef, IOlapDatabaseAlias alias, out string errorMessage)
    {
      formulaDef = null;
      errorMessage = null;
      try
      {
        formulaDef = _appContext.FormulaParser.ToUniqueName(formula, _listContext);
      }
      catch (Exception e)
      {
        errorMessage = e.Message;
      }
      if (string.IsNullOrEmpty(formulaDef))
      {
        return null;
      }
      return GetCubeByFormulaDef(formulaDef, alias, out errorMessage);
    }

    /// <summary>
    /// Same as GetAliasByFormulaDef, but the evaluated result is a cube unique name looked up in
    /// alias.
    /// </summary>
    private ICube GetCubeByFormulaDef(string formula, IOlapDatabaseAlias alias, out string errorMessage)
    {
      ICube cube = null;
      errorMessage = null;
      try
      {
        string cubeUniqueName = _appContext.FormulaEvaluator.Calculate(formula, _listContext);
        if (!string.IsNullOrEmpty(cubeUniqueName))
        {
          cube = GetCubeByUniqueName(cubeUniqueName, alias, out errorMessage);
        }
        else
        {
          errorMessage = Strings.ClientLD_InvalidFormulaResult;
        }
      }
      catch (Exception e)
      {
        errorMessage = e.Message;
      }
      return cube;
    }

    /// <summary>
    /// The alias must be connected; otherwise its cube list is not consulted and the not-connected
    /// message is returned. alias must not be null.
    /// </summary>
    private ICube GetCubeByUniqueName(string uniqueName, IOlapDatabaseAlias alias, out string errorMessage)
    {
      ICube cube = null;
      errorMessage = null;
      if (alias.Connected)
      {
        cube = alias.Cubes[uniqueName];
        if (cube == null)
        {
          errorMessage = string.Format(Strings.ClientLD_CubeNotExist, uniqueName);
        }
      }
      else
      {
        errorMessage = Strings.ClientLD_AliasNotConnected;
      }
      return cube;
    }

    /// <summary>
    /// Used for a plain name typed into the combo. It matches display names case-sensitively, and
    /// the first cube with that name wins.
    /// </summary>
    private ICube GetCubeByName(string name, IOlapDatabaseAlias alias, out string errorMessage)
    {
      ICube cube = null;
      errorMessage = null;
      if (alias.Connected)
      {
        foreach (ICube obj in alias.Cubes)
        {
          if (obj.DisplayName == name)
          {
            cube = obj;
            break;
          }
        }
        if (cube == null)
        {
          errorMessage = string.Format(Strings.ClientLD_CubeNotExist, name);
        }
      }
      else
      {
        errorMessage = Strings.ClientLD_AliasNotConnected;
      }
      return cube;
    }

    /// <summary>
    /// Same two-step pattern as GetAliasByFormula, ending in GetDimensionByFormulaDef on the given
    /// cube.
    /// </summary>
    private IDimension GetDimensionByFormula(string formula, out string formulaDef, ICube cube, out string errorMessage)
    {
      formulaDef = null;
      errorMessage = null;
      try
      {
        formulaDef = _appContext.FormulaParser.ToUniqueName(formula, _listContext);
      }
      catch (Exception e)
      {
        errorMessage = e.Message;
      }
      if (string.IsNullOrEmpty(formulaDef))
      {
        return null;
      }
      return GetDimensionByFormulaDef(formulaDef, cube, out errorMessage);
    }

    private IDimension GetDimensionByFormulaDef(string formula, ICube cube, out string errorMessage)
    {
      IDimension dimension = null;
      errorMessage = null;
      try
      {
        string dimensionUniqueName = _appContext.FormulaEvaluator.Calculate(formula, _listContext);
        if (!string.IsNullOrEmpty(dimensionUniqueName))
        {
          dimension = GetDimensionByUniqueName(dimensionUniqueName, cube, out errorMessage);
        }
        else
        {
          errorMessage = Strings.ClientLD_InvalidFormulaResult;
        }
      }
      catch (Exception e)
      {
        errorMessage = e.Message;
      }
      return dimension;
    }

    /// <summary>
    /// Like GetDimensionByFormulaDef, except that a result containing a backslash is split at the
    /// last one into a dimension part and a hierarchy part. For example, "D\H" gives backslashPos
    /// 1, so dimPart is "D" and hierPart is "H", and each is looked up. A backslash as the first or
    /// last character fails the position test, and the whole string is treated as one dimension
    /// name.
    /// </summary>
    private IDimension GetDimensionSubsetByFormulaDef(string formula, ICube cube, out bool dimensionSubset, out IHierarchy hierarchy, out string errorMessage)
    {
      dimensionSubset = false;
      hierarchy = null;
      errorMessage = null;
      IDimension dimension = null;
      try
      {
        string dimensionUniqueName = _appContext.FormulaEvaluator.Calculate(formula, _listContext);
        if (!string.IsNullOrEmpty(dimensionUniqueName))
        {
          int backslashPos = dimensionUniqueName.LastIndexOf('\\');
          if (backslashPos > 0 && backslashPos < dimensionUniqueName.Length - 1)
          {
            string dimPart = dimensionUniqueName.Substring(0, backslashPos);
            string hierPart = dimensionUniqueName.Substring(backslashPos + 1);
            // The flag is set before either lookup, so it stays true even when they fail; callers
            // also check the returned dimension.
            dimensionSubset = true;
            dimension = GetDimensionByUniqueName(dimPart, cube, out errorMessage);
            if (dimension != null)
            {
              hierarchy = GetHierarchyByUniqueName(hierPart, dimension, out errorMessage);
            }
          }
          else
          {
            dimension = GetDimensionByUniqueName(dimensionUniqueName, cube, out errorMessage);
          }
        }
        else
        {
          errorMessage = Strings.ClientLD_InvalidFormulaResult;
        }
      }
      catch (Exception e)
      {
        errorMessage = e.Message;
      }
      return dimension;
    }

    /// <summary>
    /// Searches the cube's dimensions, then its measures, and, for an Alea alias using the Adomd
    /// driver, the alias-level unassigned dimensions. errorMessage is set only when none of these
    /// match.
    /// </summary>
    private IDimension GetDimensionByUniqueName(string uniqueName, ICube cube, out string errorMessage)
    {
      errorMessage = null;
      IDimension dimension = cube.Dimensions[uniqueName];
      if (dimension == null)
      {
        dimension = cube.Measures[uniqueName];
      }
      if (dimension == null)
      {
        IDatabaseAlias alias = cube.Parent;
        if (alias.Type == DatabaseAliasType.Alea &&
            (alias as IAleaDatabaseAlias).Driver == ProviderDriver.Adomd)
        {
          dimension = (alias as IAleaDatabaseAlias).UnassignedDimensions[uniqueName];
        }
        if (dimension == null)
        {
          errorMessage = string.Format(Strings.ClientLD_DimensionNotExist, uniqueName);
        }
      }
      return dimension;
    }

    /// <summary>
    /// Same search order as GetDimensionByUniqueName, but it compares display names and takes the
    /// first match.
    /// </summary>
    private IDimension GetDimensionByName(string name, ICube cube, out string errorMessage)
    {
      IDimension dimension = null;
      errorMessage = null;
      foreach (IDimension dim in cube.Dimensions)
      {
        if (dim.DisplayName == name)
        {
          dimension = dim;
          break;
        }
      }
      if (dimension == null)
      {
        foreach (IDimension dim in cube.Measures)
        {
          if (dim.DisplayName == name)
          {
            dimension = dim;
            break;
          }
        }
      }
      if (dimension == null)
      {
        IDatabaseAlias alias = cube.Parent;
        if (alias.Type == DatabaseAliasType.Alea &&
            (alias as IAleaDatabaseAlias).Driver == ProviderDriver.Adomd)
        {
          foreach (IDimension dim in (alias as IAleaDatabaseAlias).UnassignedDimensions)
          {
            if (dim.DisplayName == name)
            {
              dimension = dim;
              break;
            }
          }
        }
        if (dimension == null)
        {
          errorMessage = string.Format(Strings.ClientLD_DimensionNotExist, name);
        }
      }
      return dimension;
    }

    /// <summary>
    /// Same two-step pattern as GetAliasByFormula, ending in GetHierarchyByFormulaDef on the given
    /// dimension.
    /// </summary>
    private IHierarchy GetHierarchyByFormula(string formula, out string formulaDef, IDimension dimension, out string errorMessage)
    {
      formulaDef = null;
      errorMessage = null;
      try
      {
        formulaDef = _appContext.FormulaParser.ToUniqueName(formula, _listContext);
      }
      catch (Exception e)
      {
        errorMessage = e.Message;
      }
      if (string.IsNullOrEmpty(formulaDef))
      {
        return null;
      }
      return GetHierarchyByFormulaDef(formulaDef, dimension, out errorMessage);
    }

    private IHierarchy GetHierarchyByFormulaDef(string formula, IDimension dimension, out string errorMessage)
    {
      IHierarchy hierarchy = null;
      errorMessage = null;
      try
      {
        string hierarchyUniqueName = _appContext.FormulaEvaluator.Calculate(formula, _listContext);
        if (!string.IsNullOrEmpty(hierarchyUniqueName))
        {
          hierarchy = GetHierarchyByUniqueName(hierarchyUniqueName, dimension, out errorMessage);
        }
        else
        {
          errorMessage = Strings.ClientLD_InvalidFormulaResult;
        }
      }
      catch (Exception e)
      {
        errorMessage = e.Message;
      }
      return hierarchy;
    }

    /// <summary>
    /// Looks only in the given dimension's hierarchies; dimension must not be null.
    /// </summary>
    private IHierarchy GetHierarchyByUniqueName(string uniqueName, IDimension dimension, out string errorMessage)
    {
      errorMessage = null;
      IHierarchy hier = dimension.Hierarchies[uniqueName];
      if (hier == null)
      {
        errorMessage = string.Format(Strings.ClientLD_HierarchyNotExist, uniqueName);
      }
      return hier;
    }

    /// <summary>
    /// Display-name counterpart used for typed text; the first match wins.
    /// </summary>
    private IHierarchy GetHierarchyByName(string name, IDimension dimension, out string errorMessage)
    {
      IHierarchy hierarchy = null;
      errorMessage = null;
      foreach (IHierarchy hier in dimension.Hierarchies)
      {
        if (hier.DisplayName == name)
        {
          hierarchy = hier;
          break;
        }
      }
      if (hierarchy == null)
      {
        errorMessage = string.Format(Strings.ClientLD_HierarchyNotExist, name);
      }
      return hierarchy;
    }
    
    /// <summary>
    /// Shows _aliasName in comboAlias and returns the alias it resolves to, or null. A formula is
    /// shown as the custom data item even when it does not resolve, and its error is not reported.
    /// A constant that does not resolve deselects the combo and pushes its error. With no stored
    /// name, the first ODBO alias in the collection is chosen. For example, with aliases ordered
    /// non-ODBO, X, Y where X and Y are ODBO, X is stored as both value and caption.
    /// </summary>
    protected IOlapDatabaseAlias ResetAlias()
    {
      IOlapDatabaseAlias alias = null;
      IDatabaseAliases objects = _appConnection.OlapSubSystem.DatabaseAliases;
      if (_aliasName != null)
      {
        string errorMessage;
        if (_aliasName.Type == ValueType.Formula)
        {
          alias = GetAliasByFormulaDef(_aliasName.Value, out errorMessage);
          // A copy goes to the combo so that the combo and the field do not share one instance.
          comboAlias.CustomDataObject = _aliasName.DeepCopy();
          comboAlias.SelectCustomDataItem();
        }
        else
        {
          alias = GetAliasByName(_aliasName.Value, out errorMessage);
          if (alias != null)
          {
            comboAlias.SelectItem(alias);
          }
          else
          {
            comboAlias.DeselectAllItems();
            if (errorMessage != null)
            {
              _appContext.MessageStack.Add(errorMessage);
            }
          }
        }
      }
      else
      {
        if (objects.Count > 0)
        {
          foreach (IDatabaseAlias obj in objects)
          {
            if (obj.Provider.IsODBO)
            {
              alias = obj as IOlapDatabaseAlias;
              break;
            }
          }
          if (alias != null)
          {
            _aliasName = new TypedString(alias.UniqueName);
            _aliasName.Caption = alias.UniqueName;
            comboAlias.SelectItem(alias);
          }
          else
          {
            comboAlias.Clear();
          }
        }
        else
        {
          comboAlias.Clear();
        }
      }
      return alias;
    }
    
    /// <summary>
    /// Points comboCube at alias, reloading it only when the alias differs from the one already
    /// bound. It then shows _cubeUName the same way ResetAlias shows its value; with no stored
    /// name, the alias's first cube is taken. alias must not be null.
    /// </summary>
    protected ICube ResetCube(IOlapDatabaseAlias alias)
    {
      // The handlers compare against this same bound context to decide whether the lower levels
      // must be cleared, so it must always track the alias that was last resolved.
      if (comboCube.Document.DatabaseAliasStructureContext != alias)
      {
        comboCube.Document.SetStructureContext(alias);
        comboCube.Reload();
      }
      ICube cube = null;
      if (_cubeUName != null)
      {
        string errorMessage;
        if (_cubeUName.Type == ValueType.Formula)
        {
          cube = GetCubeByFormulaDef(_cubeUName.Value, alias, out errorMessage);
          comboCube.CustomDataObject = _cubeUName.DeepCopy();
          comboCube.SelectCustomDataItem();
        }
        else
        {
          cube = GetCubeByUniqueName(_cubeUName.Value, alias, out errorMessage);
          if (cube != null)
          {
            comboCube.SelectItem(cube);
          }
          else
          {
            comboCube.DeselectAllItems();
            if (errorMessage != null)
            {
              _appContext.MessageStack.Add(errorMessage);
            }
          }
        }
      }
      else
      {
        if (alias.Cubes.Count > 0)
        {
          cube = alias.Cubes[0];
          _cubeUName = new TypedString(cube.UniqueName);
          comboCube.SelectItem(cube);
        }
        else
        {
          comboCube.Clear();
        }
      }
      return cube;
    }

    /// <summary>
    /// Rebinds comboDimension to cube if needed and resolves _dimensionUName. A formula on an Alea
    /// alias with the Adomd driver may name a dimension and hierarchy pair; _dimensionSubset and
    /// _hierarchy then come from it, and ResetHierarchy relies on both. With no stored name, the
    /// first entry of cube.Dimensions is taken; measures are not considered.
    /// </summary>
    protected IDimension ResetDimension(ICube cube)
    {
      if (comboDimension.Document.CubeStructureContext != cube)
      {
        comboDimension.Document.SetStructureContext(cube);
        comboDimension.Reload();
      }
      _dimensionSubset = false;
      IDimension dimension = null;
      if (_dimensionUName != null)
      {
        string errorMessage;
        if (_dimensionUName.Type == ValueType.Formula)
        {
          if ((cube.Parent.Type & DatabaseAliasType.Alea) == DatabaseAliasType.Alea &&
              (cube.Parent as IAleaDatabaseAlias).Driver == ProviderDriver.Adomd)
          {
            IHierarchy hierarchy;
            // The out argument writes the field directly, so its earlier reset to false is
            // overwritten by the split result.
            dimension = GetDimensionSubsetByFormulaDef(_dimensionUName.Value, cube, out _dimensionSubset, out hierarchy, out errorMessage);
            if (dimension != null && _dimensionSubset)
            {
              _hierarchy = hierarchy;
            }
          }
          else
          {
            dimension = GetDimensionByFormulaDef(_dimensionUName.Value, cube, out errorMessage);
          }
          comboDimension.CustomDataObject = _dimensionUName.DeepCopy();
          comboDimension.SelectCustomDataItem();
        }
        else
        {
          dimension = GetDimensionByUniqueName(_dimensionUName.Value, cube, out errorMessage);
          if (dimension != null)
          {
            comboDimension.SelectItem(dimension);
          }
          else
          {
            // An unresolved constant only deselects; unlike ResetAlias and ResetCube, no message
            // is pushed here.
            comboDimension.DeselectAllItems();
          }
        }
      }
      else
      {
        if (cube.Dimensions.Count > 0)
        {
          dimension = cube.Dimensions[0];
          _dimensionUName = new TypedString(dimension.UniqueName);
          comboDimension.SelectItem(dimension);
        }
        else
        {
          comboDimension.Clear();
        }
      }
      return dimension;
    }
    
    /// <summary>
    /// In subset mode the dimension formula has already fixed the hierarchy, so comboHierarchy is
    /// detached from any dimension and only shows the stored caption as text, while _hierarchy
    /// keeps what ResetDimension set. Otherwise the combo is rebound to dimension and
    /// _hierarchyUName is resolved like the other levels, defaulting to the first hierarchy.
    /// </summary>
    protected void ResetHierarchy(IDimension dimension)
    {
      if (_dimensionSubset)
      {
        comboHierarchy.Clear();
        comboHierarchy.Document.ResetStructureContext();
        if (_hierarchyUName != null)
        {
          comboHierarchy.SelectedText = _hierarchyUName.Caption;
        }
      }
      else
      {
        if (comboHierarchy.Document.DimensionStructureContext != dimension)
        {
          comboHierarchy.Document.SetStructureContext(dimension);
          comboHierarchy.Reload();
        }
        // Cleared before resolving, so a failed lookup leaves Hierarchy null rather than pointing
        // at the previous dimension's hierarchy.
        _hierarchy = null;
        if (_hierarchyUName != null)
        {
          string errorMessage;
          if (_hierarchyUName.Type == ValueType.Formula)
          {
            _hierarchy = GetHierarchyByFormulaDef(_hierarchyUName.Value, dimension, out errorMessage);
            comboHierarchy.CustomDataObject = _hierarchyUName.DeepCopy();
            comboHierarchy.SelectCustomDataItem();
          }
          else
          {
            _hierarchy = GetHierarchyByUniqueName(_hierarchyUName.Value, dimension, out errorMessage);
            if (_hierarchy != null)
            {
              comboHierarchy.SelectItem(_hierarchy);
            }
            else
            {
              comboHierarchy.DeselectAllItems();
            }
          }
        }
        else
        {
          if (dimension.Hierarchies.Count > 0)
          {
            _hierarchy = dimension.Hierarchies[0];
            _hierarchyUName = new TypedString(_hierarchy.UniqueName);
            comboHierarchy.SelectItem(_hierarchy);
          }
          else
          {
            comboHierarchy.Clear();
          }
        }
      }
    }
    # endregion
    
    /// <summary>
    /// Redisplays the stored selections from the top. Each level is resolved against the one above,
    /// and a level that cannot be resolved clears every combo below it. The alias list is reloaded
    /// on every call, while the lower combos reload only when their parent object changes.
    /// </summary>
    public virtual void Reset()
    {
      _hierarchy = null;
      // Held for the whole cascade so that none of the combo updates fire the selection handlers;
      // the finally block restores it even if a lookup throws.
      _manualResetting = true;
      try
      {
        comboAlias.Reload();
        IOlapDatabaseAlias alias = ResetAlias();
        if (alias != null)
        {
          ICube cube = ResetCube(alias);
          if (cube != null)
          {
            IDimension dimension = ResetDimension(cube);
            if (dimension != null)
            {
              ResetHierarchy(dimension);
            }
            else
            {
              comboHierarchy.Clear();
            }
          }
          else
          {
            comboDimension.Clear();
            comboHierarchy.Clear();
          }
        }
        else
        {
          comboCube.Clear();
          comboDimension.Clear();
          comboHierarchy.Clear();
        }
      }
      finally
      {
        _manualResetting = false;
      }
    }

    /// <summary>
    /// Copies nothing and checks for subscribers, so it is safe to call when no one listens.
    /// </summary>
    protected virtual void OnListPropertiesChanged(EventArgs e)
    {
      if (ListPropertiesChanged != null)
      {
        ListPropertiesChanged(this, e);
      }
    }
    # endregion

    #region Handlers
    # region Handlers CustomDataRequest
    /// <summary>
    /// The dialog works on a deep copy, so a cancelled dialog leaves _aliasName untouched. On
    /// success, only the combo's custom data object changes; _aliasName is replaced once the
    /// selection handler resolves that object. e.Cancel is set when no value was produced.
    /// </summary>
    private void OnEventComboAliasCustomDataRequest(object sender, CancelEventArgs e)
    {
      TypedString customData = _aliasName != null ? _aliasName.DeepCopy() : null;
      if (ShowCustomDataDialog(ref customData))
      {
        comboAlias.CustomDataObject = customData;
      }
      else
      {
        e.Cancel = true;
      }
    }

    /// <summary>
    /// Same as the alias handler, for the cube level.
    /// </summary>
    private void OnEventComboCubeCustomDataRequest(object sender, CancelEventArgs e)
    {
      TypedString customData = _cubeUName != null ? _cubeUName.DeepCopy() : null;
      if (ShowCustomDataDialog(ref customData))
      {
        comboCube.CustomDataObject = customData;
      }
      else
      {
        e.Cancel = true;
      }
    }

    /// <summary>
    /// Same as the alias handler, for the dimension level.
    /// </summary>
    private void OnEventComboDimensionCustomDataRequest(object sender, CancelEventArgs e)
    {
      TypedString customData = _dimensionUName != null ? _dimensionUName.DeepCopy() : null;
      if (ShowCustomDataDialog(ref customData))
      {
        comboDimension.CustomDataObject = customData;
      }
      else
      {
        e.Cancel = true;
      }
    }

    /// <summary>
    /// Same as the alias handler, for the hierarchy level.
    /// </summary>
    private void OnEventComboHierarchyCustomDataRequest(object sender, CancelEventArgs e)
    {
      TypedString customData = _hierarchyUName != null ? _hierarchyUName.DeepCopy() : null;
      if (ShowCustomDataDialog(ref customData))
      {
        comboHierarchy.CustomDataObject = customData;
      }
      else
      {
        e.Cancel = true;
      }
    }
    # endregion

    # region Handlers SelectionChanged
    /// <summary>
    /// Resolves the alias the user chose. If it differs from the alias comboCube is bound to, the
    /// cube, dimension and hierarchy names are cleared and those levels are rebuilt from their
    /// defaults.
    /// </summary>
    private void OnEventComboAliasSelectionChanged(object sender, EventArgs e)
    {
      if (_manualResetting)
      {
        return;
      }

      IOlapDatabaseAlias alias = null;
      TypedString customData = null;
      string errorMessage = null;
      
      // In edit mode the value comes from the custom data item (a formula or constant set through
      // the dialog) or from typed text; otherwise it comes from the tree node that was picked.
      if (comboAlias.IsEditMode)
      {
        if (comboAlias.IsCustomDataItemActive)
        {
          customData = comboAlias.CustomDataObject as TypedString;
          if (customData != null)
          {
            if (customData.Type == ValueType.Formula)
            {
              alias = GetAliasByFormulaDef(customData.Value, out errorMessage);
            }
            else
            {
              alias = GetAliasByName(customData.Value, out errorMessage);
            }
          }
        }
        else
        {
          string combotxt = comboAlias.SelectedText;
          if (!string.IsNullOrEmpty(combotxt))
          {
            // Typed text starting with = is a formula. It is parsed, and if it resolves, it is
            // kept as a Formula TypedString whose value is the parsed unique-name form and whose
            // caption is the typed text, so typing "=x" keeps "=x" as the caption. Any other text
            // is taken as an alias name.
            if (combotxt.StartsWith("="))
            {
              string formulaUName = null;
              alias = GetAliasByFormula(combotxt, out formulaUName, out errorMessage);
              if (alias != null)
              {
                customData = new TypedString(formulaUName, ValueType.Formula);
                customData.Caption = combotxt;
              }
            }
            else
            {
              alias = GetAliasByName(combotxt, out errorMessage);
            }
          }
        }
      }
      else
      {
        IDatabaseAlias tmpAlias = comboAlias.ActiveDatabaseAlias;
        // An alias picked in the tree whose provider is not ODBO leaves alias null, which leads to
        // the error branch below.
        if (tmpAlias != null && tmpAlias.Provider.IsODBO)
        {
          alias = tmpAlias as IOlapDatabaseAlias;
        }
      }

      // Set before SelectItem and the Reset calls below, so they do not re-enter this handler or
      // the lower ones.
      _manualResetting = true;
      if (alias != null)
      {
        if (customData == null)
        {
          _aliasName = new TypedString(alias.UniqueName);
          _aliasName.Caption = alias.UniqueName;
          comboAlias.SelectItem(alias);
        }
        else
        {
          _aliasName = customData;
        }
        // Lower levels are rebuilt only when the alias really changed; choosing the already-bound
        // alias again just stores it and raises the event.
        if (alias != comboCube.Document.DatabaseAliasStructureContext)
        {
          _hierarchy = null;
          _cubeUName = null;
          _dimensionUName = null;
          _hierarchyUName = null;
          ICube cube = ResetCube(alias);
          if (cube != null)
          {
            IDimension dimension = ResetDimension(cube);
            if (dimension != null)
            {
              ResetHierarchy(dimension);
            }
            else
            {
              comboHierarchy.Clear();
            }
          }
          else
          {
            comboHierarchy.Clear();
            comboDimension.Clear();
          }
        }
        OnListPropertiesChanged(System.EventArgs.Empty);
      }
      else
      {
        // On failure, the specific error (if any) and a general list-definition error are shown
        // together. ResetAlias then restores the combo from the previously stored _aliasName.
        if (errorMessage != null)
        {
          _appContext.MessageStack.Add(errorMessage);
        }
        _appContext.Messages.Stack.Add(Strings.ClientLD_ErrorListDef);
        _appContext.Messages.ShowStack();
        ResetAlias();
      }
      _manualResetting = false;
    }

    /// <summary>
    /// Same flow as the alias handler, one level down. It does nothing while comboCube has no alias
    /// bound. A typed plain name is matched by display name, while a custom constant is matched by
    /// unique name.
    /// </summary>
    private void OnEventComboCubeSelectionChanged(object sender, EventArgs e)
    {
      if (_manualResetting)
      {
        return;
      }

      IOlapDatabaseAlias alias = comboCube.Document.DatabaseAliasStructureContext as IOlapDatabaseAlias;
      if (alias == null)
      {
        return;
      }
      ICube cube = null;
      TypedString customData = null;
      string errorMessage = null;
      
      if (comboCube.IsEditMode)
      {
        if (comboCube.IsCustomDataItemActive)
        {
          customData = comboCube.CustomDataObject as TypedString;
          if (customData != null)
          {
            if (customData.Type == ValueType.Formula)
            {
              cube = GetCubeByFormulaDef(customData.Value, alias, out errorMessage);
            }
            else
            {
              cube = GetCubeByUniqueName(customData.Value, alias, out errorMessage);
            }
          }
        }
        else
        {
          string combotxt = comboCube.SelectedText;
          if (!string.IsNullOrEmpty(combotxt))
          {
            if (combotxt.StartsWith("="))
            {
              string formulaUName = null;
              cube = GetCubeByFormula(combotxt, out formulaUName, alias, out errorMessage);
              if (cube != null)
              {
                customData = new TypedString(formulaUName, ValueType.Formula);
                customData.Caption = combotxt;
              }
            }
            else
            {
              cube = GetCubeByName(combotxt, alias, out errorMessage);
            }
          }
        }
      }
      else
      {
        cube = comboCube.ActiveCube;
      }

      _manualResetting = true;
      if (cube != null)
      {
        if (customData == null)
        {
          // Stored by unique name and captioned with the display name, so CubeDef shows the unique
          // name while the combo selects the object.
          _cubeUName = new TypedString(cube.UniqueName);
          _cubeUName.Caption = cube.DisplayName;
          comboCube.SelectItem(cube);
        }
        else
        {
          _cubeUName = customData;
        }
        // Only a cube different from the one comboDimension is bound to clears the dimension and
        // hierarchy names.
        if (cube != comboDimension.Document.CubeStructureContext)
        {
          _hierarchy = null;
          _dimensionUName = null;
          _hierarchyUName = null;
          IDimension dimension = ResetDimension(cube);
          if (dimension != null)
          {
            ResetHierarchy(dimension);
          }
          else
          {
            comboHierarchy.Clear();
          }
        }
        OnListPropertiesChanged(System.EventArgs.Empty);
      }
      else
      {
        if (errorMessage != null)
        {
          _appContext.MessageStack.Add(errorMessage);
        }
        _appContext.Messages.Stack.Add(Strings.ClientLD_ErrorListDef);
        _appContext.Messages.ShowStack();
        // Restores comboCube from _cubeUName within the same alias.
        ResetCube(alias);
      }
      _manualResetting = false;
    }

    /// <summary>
    /// Resolves the chosen dimension or measure. Beyond the common flow, a formula on an Alea alias
    /// with the Adomd driver may yield a dimension and hierarchy pair, and a dimension whose parent
    /// is not the bound cube moves the cube level to that parent.
    /// </summary>
    private void OnEventComboDimensionSelectionChanged(object sender, EventArgs e)
    {
      if (_manualResetting)
      {
        return;
      }

      ICube cube = comboDimension.Document.CubeStructureContext;
      if (cube == null)
      {
        return;
      }
      IDimension dimension = null;
      TypedString customData = null;
      // Cleared up front, so subset mode is on only when this selection produces a subset.
      _dimensionSubset = false;
      string errorMessage = null;
      
      if (comboDimension.IsEditMode)
      {
        if (comboDimension.IsCustomDataItemActive)
        {
          customData = comboDimension.CustomDataObject as TypedString;
          if (customData != null)
          {
            if (customData.Type == ValueType.Formula)
            {
              if ((cube.Parent.Type & DatabaseAliasType.Alea) == DatabaseAliasType.Alea &&
                  (cube.Parent as IAleaDatabaseAlias).Driver == ProviderDriver.Adomd)
              {
                IHierarchy hierarchy;
                dimension = GetDimensionSubsetByFormulaDef(customData.Value, cube, out _dimensionSubset, out hierarchy, out errorMessage);
                if (dimension != null && _dimensionSubset)
                {
                  _hierarchy = hierarchy;
                  // In subset mode the same formula also stands for the hierarchy, so a copy
                  // becomes _hierarchyUName, whose caption ResetHierarchy then shows.
                  _hierarchyUName = customData.DeepCopy();
                }
              }
              else
              {
                dimension = GetDimensionByFormulaDef(customData.Value, cube, out errorMessage);
              }
            }
            else
            {
              dimension = GetDimensionByUniqueName(customData.Value, cube, out errorMessage);
            }
          }
        }
        else
        {
          string combotxt = comboDimension.SelectedText;
          if (!string.IsNullOrEmpty(combotxt))
          {
            if (combotxt.StartsWith("="))
            {
              string formulaUName = null;
              dimension = GetDimensionByFormula(combotxt, out formulaUName, cube, out errorMessage);
              if (dimension != null)
              {
                customData = new TypedString(formulaUName, ValueType.Formula);
                customData.Caption = combotxt;
              }
            }
            else
            {
              dimension = GetDimensionByName(combotxt, cube, out errorMessage);
            }
          }
        }
      }
      else
      {
        dimension = comboDimension.ActiveDimension;
      }

      _manualResetting = true;
      if (dimension != null)
      {
        if (customData == null)
        {
          _dimensionUName = new TypedString(dimension.UniqueName);
          _dimensionUName.Caption = dimension.DisplayName;
          comboDimension.SelectItem(dimension);
        }
        else
        {
          _dimensionUName = customData;
        }
        // If the resolved dimension's Parent is not the cube comboDimension is bound to,
        // _cubeUName and both combos are moved to that parent.
        ICube parCube = dimension.Parent;
        if (parCube != comboDimension.Document.CubeStructureContext)
        {
          _cubeUName = new TypedString(parCube.UniqueName);
          _cubeUName.Caption = parCube.DisplayName;
          _manualResetting = true;
          try
          {
            ResetDimension(parCube);
            IOlapDatabaseAlias ctxAlias = comboCube.Document.DatabaseAliasStructureContext as IOlapDatabaseAlias;
            // comboCube selects the parent only if the bound alias lists it by unique name;
            // otherwise the combo's text is blanked.
            if (ctxAlias.Cubes[parCube.UniqueName] != null)
            {
              comboCube.DeselectAllItems();
              comboCube.SelectItem(parCube);
            }
            else
            {
              comboCube.SelectedText = string.Empty;
            }
          }
          finally
          {
            _manualResetting = false;
          }
        }
        // A subset always refreshes the hierarchy display. Otherwise the hierarchy is reset only
        // when the dimension differs from the one comboHierarchy is bound to.
        if (_dimensionSubset)
        {
          ResetHierarchy(dimension);
        }
        else
        {
          if (dimension != comboHierarchy.Document.DimensionStructureContext)
          {
            _hierarchy = null;
            _hierarchyUName = null;
            ResetHierarchy(dimension);
          }
        }
        OnListPropertiesChanged(System.EventArgs.Empty);
      }
      else
      {
        if (errorMessage != null)
        {
          _appContext.MessageStack.Add(errorMessage);
        }
        _appContext.Messages.Stack.Add(Strings.ClientLD_ErrorListDef);
        _appContext.Messages.ShowStack();
        // Restores comboDimension from _dimensionUName within the bound cube.
        ResetDimension(cube);
      }
      _manualResetting = false;
    }

    /// <summary>
    /// Last level, so nothing cascades: it stores the chosen hierarchy and raises
    /// ListPropertiesChanged only when the object differs from _hierarchy. Unlike the other
    /// handlers, it sets _manualResetting only around its own SelectItem and ResetHierarchy calls.
    /// </summary>
    private void OnEventComboHierarchySelectionChanged(object sender, EventArgs e)
    {
      if (_manualResetting)
      {
        return;
      }

      IDimension dimension = comboHierarchy.Document.DimensionStructureContext;
      if (dimension == null)
      {
        return;
      }
      IHierarchy hierarchy = null;
      TypedString customData = null;
      string errorMessage = null;
      
      if (comboHierarchy.IsEditMode)
      {
        if (comboHierarchy.IsCustomDataItemActive)
        {
          customData = comboHierarchy.CustomDataObject as TypedString;
          if (customData != null)
          {
            if (customData.Type == ValueType.Formula)
            {
              hierarchy = GetHierarchyByFormulaDef(customData.Value, dimension, out errorMessage);
            }
            else
            {
              hierarchy = GetHierarchyByUniqueName(customData.Value, dimension, out errorMessage);
            }
          }
        }
        else
        {
          string combotxt = comboHierarchy.SelectedText;
          if (!string.IsNullOrEmpty(combotxt))
          {
            if (combotxt.StartsWith("="))
            {
              string formulaUName = null;
              hierarchy = GetHierarchyByFormula(combotxt, out formulaUName, dimension, out errorMessage);
              if (hierarchy != null)
              {
                customData = new TypedString(formulaUName, ValueType.Formula);
                customData.Caption = combotxt;
              }
            }
            else
            {
              hierarchy = GetHierarchyByName(combotxt, dimension, out errorMessage);
            }
          }
        }
      }
      else
      {
        hierarchy = comboHierarchy.ActiveHierarchy;
      }

      if (hierarchy != null)
      {
        if (customData == null)
        {
          _hierarchyUName = new TypedString(hierarchy.UniqueName);
          _hierarchyUName.Caption = hierarchy.DisplayName;
          _manualResetting = true;
          comboHierarchy.SelectItem(hierarchy);
          _manualResetting = false;
        }
        else
        {
          _hierarchyUName = customData;
        }
        // Because objects are compared, choosing the same hierarchy by another route, such as
        // typing its name, replaces _hierarchyUName but raises no event.
        if (hierarchy != _hierarchy)
        {
          _hierarchy = hierarchy;
          OnListPropertiesChanged(System.EventArgs.Empty);
        }
      }
      else
      {
        if (errorMessage != null)
        {
          _appContext.MessageStack.Add(errorMessage);
        }
        _appContext.Messages.Stack.Add(Strings.ClientLD_ErrorListDef);
        _appContext.Messages.ShowStack();
        _manualResetting = true;
        ResetHierarchy(dimension);
        _manualResetting = false;
      }
    }
    # endregion

    # endregion

    #region Component Designer
    /// <summary>
    /// Disposes the components container only on explicit disposal; the base class disposes the
    /// child controls.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    # region Code
    /// <summary>
    /// Creates and lays out the four combos and their labels. The constructor configures the combos
    /// after this call, because they do not exist before it.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ClientListProperties));
      this.comboAlias = new EltaNor.Controls.OlapBrowserComboBox();
      this.comboCube = new EltaNor.Controls.OlapBrowserComboBox();
      this.comboDimension = new EltaNor.Controls.OlapBrowserComboBox();
      this.comboHierarchy = new EltaNor.Controls.OlapBrowserComboBox();
      this.lblAlias = new System.Windows.Forms.Label();
      this.lblCube = new System.Windows.Forms.Label();
      this.lblDimension = new System.Windows.Forms.Label();
      this.lblHierarchy = new System.Windows.Forms.Label();
      this.SuspendLayout();
      // 
      // comboAlias
      // 
      resources.ApplyResources(this.comboAlias, "comboAlias");
      this.comboAlias.CheckboxSelectionMode = false;
      this.comboAlias.CustomDataObject = null;
      this.comboAlias.Name = "comboAlias";
      this.comboAlias.SelectedText = "";
      // 
      // comboCube
      // 
      resources.ApplyResources(this.comboCube, "comboCube");
      this.comboCube.CheckboxSelectionMode = false;
      this.comboCube.CustomDataObject = null;
      this.comboCube.Name = "comboCube";
      this.comboCube.SelectedText = "";
      // 
      // comboDimension
      // 
      resources.ApplyResources(this.comboDimension, "comboDimension");
      this.comboDimension.CheckboxSelectionMode = false;
      this.comboDimension.CustomDataObject = null;
      this.comboDimension.Name = "comboDimension";
      this.comboDimension.SelectedText = "";
      // 
      // comboHierarchy
      // 
      resources.ApplyResources(this.comboHierarchy, "comboHierarchy");
      this.comboHierarchy.CheckboxSelectionMode = false;
      this.comboHierarchy.CustomDataObject = null;
      this.comboHierarchy.Name = "comboHierarchy";
      this.comboHierarchy.SelectedText = "";
      // 
      // lblAlias
      // 
      resources.ApplyResources(this.lblAlias, "lblAlias");
      this.lblAlias.Name = "lblAlias";
      // 
      // lblCube
      // 
      resources.ApplyResources(this.lblCube, "lblCube");
      this.lblCube.Name = "lblCube";
      // 
      // lblDimension
      // 
      resources.ApplyResources(this.lblDimension, "lblDimension");
      this.lblDimension.Name = "lblDimension";
      // 
      // lblHierarchy
      // 
      resources.ApplyResources(this.lblHierarchy, "lblHierarchy");
      this.lblHierarchy.Name = "lblHierarchy";
      // 
      // ClientListProperties
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.lblHierarchy);
      this.Controls.Add(this.lblDimension);
      this.Controls.Add(this.lblCube);
      this.Controls.Add(this.lblAlias);
      this.Controls.Add(this.comboHierarchy);
      this.Controls.Add(this.comboDimension);
      this.Controls.Add(this.comboCube);
      this.Controls.Add(this.comboAlias);
      this.Name = "ClientListProperties";
      this.ResumeLayout(false);
      this.PerformLayout();
    }
    # endregion
    /// <summary>
    /// The four cascading combos, from top to bottom: alias, cube, dimension, hierarchy.
    /// </summary>
    private EltaNor.Controls.OlapBrowserComboBox comboAlias;
    private EltaNor.Controls.OlapBrowserComboBox comboCube;
    private EltaNor.Controls.OlapBrowserComboBox comboDimension;
    private EltaNor.Controls.OlapBrowserComboBox comboHierarchy;
    private System.Windows.Forms.Label lblAlias;
    private System.Windows.Forms.Label lblCube;
    private System.Windows.Forms.Label lblDimension;
    private System.Windows.Forms.Label lblHierarchy;

    #endregion
  }

}
