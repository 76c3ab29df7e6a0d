namespace EvroLix.Forms.ReportWizard
{
  using System;
  using System.Collections.Generic;
  using System.Drawing;
  using System.Windows.Forms;
  using QuateTo.Controls;
  using QuateTo.ObjectModel;
  using QuateTo.Tools;
  using AlnoLix.ObjectModel;
  using AlnoLix.Tree;
  using QuaneRaControls;
  using Torvodex.Olap.ObjectModel;
  using EltaNor.Common;
  using EltaNor.Controls;
  using EltaNor.DatabaseObjectModel;
  using EltaNor.FormulaEditor;
  using EltaNor.Forms;
  using EltaNor.ObjectModel.bridaLor;
  using Strings = EvroLix.Forms.Resources.Strings;

  /// <summary>
  /// ParameterSettingsPage shows report parameters with mapped variables and their values
  /// </summary>
  internal class ParameterSettingsPage : UserControl, IWizardPage
  {
    /// <summary>
    /// Columns in report parameter list
    /// </summary>
    private enum ColumnIDs : int
    {
      /// <summary>
      /// Displayed name of parameter
      /// </summary>
      ReportParameter = 0x0000,

      /// <summary>
      /// Type name of parameter
      /// </summary>
      Type,

      /// <summary>
      /// Selected or typed value
      /// </summary>
      Value,

      /// <summary>
      /// HiddenColumn for the Variable
      /// </summary>
      MappedReportParameter,
    }

    /// <summary>
    /// Column types with combo box for value cell
    /// </summary>
    private ColumnType[] colTypesWithCombo = new ColumnType[3] { ColumnType.String, ColumnType.Combo, ColumnType.String };

    /// <summary>
    /// Column types with edit box for value cell
    /// </summary>
    private ColumnType[] colTypesWithEdit = new ColumnType[3] { ColumnType.String, ColumnType.EditBox, ColumnType.String };

    /// <summary>
    /// Column texts are empty
    /// </summary>
    private string[] colTexts = { string.Empty, string.Empty, string.Empty };

    /// <summary>
    /// Column type
    /// </summary>
    private IColumnNode colType;

    /// <summary>
    /// Column value
    /// </summary>
    private IColumnNode colValue;

    /// <summary>
    /// Document for values in combo box
    /// </summary>
    private ListDocBase docValues;

    /// <summary>
    /// Browser for alias, cube, dimension, hierachy, level and set
    /// </summary>
    private OlapBrowserExternalDocument olapBrowser;

    /// <summary>
    /// Browser for member
    /// </summary>
    private MemberBrowserExternalDocument memberBrowser;

    /// <summary>
    /// For testing only
    /// </summary>
    private ListViewBase lvBase1;

    /// <summary>
    /// For testing only
    /// </summary>
    private ListViewBase lvBase2;

    /// <summary>
    /// Data of the wizard
    /// </summary>
    private WizardPagesData _pageData;

    /// <summary>
    /// Connection to model
    /// </summary>
    private IApplicationConnection _connection;

    /// <summary>
    /// Indicates that report is edited instead of created
    /// </summary>
    private bool _editExisting;

    /// <summary>
    /// List tree for all report parameters
    /// </summary>
    private ListDocTree ldReportParameters;

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components;

    /// <summary>
    /// List view with the report parameters
    /// </summary>
    private QuaneRaControls.ListViewTree lvReportParameters;

    /// <summary>
    /// Group around the description
    /// </summary>
    private System.Windows.Forms.GroupBox groupDescription;

    /// <summary>
    /// Description of the selected parameter
    /// </summary>
    private System.Windows.Forms.Label labelDescription;

    /// <summary>
    /// Clear all variable values
    /// </summary>
    private System.Windows.Forms.CheckBox clearAllCheckBox;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }

      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ParameterSettingsPage));
      this.lvReportParameters = new QuaneRaControls.ListViewTree();
      this.groupDescription = new System.Windows.Forms.GroupBox();
      this.labelDescription = new System.Windows.Forms.Label();
      this.clearAllCheckBox = new System.Windows.Forms.CheckBox();
      this.groupDescription.SuspendLayout();
      this.SuspendLayout();
      // 
      // lvReportParameters
      // 
      resources.ApplyResources(this.lvReportParameters, "lvReportParameters");
      this.lvReportParameters.Name = "lvReportParameters";
      // 
      // groupDescription
      // 
      this.groupDescription.Controls.Add(this.labelDescription);
      resources.ApplyResources(this.groupDescription, "groupDescription");
      this.groupDescription.Name = "groupDescription";
      this.groupDescription.TabStop = false;
      // 
      // labelDescription
      // 
      resources.ApplyResources(this.labelDescription, "labelDescription");
      this.labelDescription.Name = "labelDescription";
      // 
      // clearAllCheckBox
      // 
      resources.ApplyResources(this.clearAllCheckBox, "clearAllCheckBox");
      this.clearAllCheckBox.Name = "clearAllCheckBox";
      this.clearAllCheckBox.UseVisualStyleBackColor = true;
      // 
      // ParameterSettingsPage
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.clearAllCheckBox);
      this.Controls.Add(this.groupDescription);
      this.Controls.Add(this.lvReportParameters);
      this.Name = "ParameterSettingsPage";
      this.groupDescription.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion
    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="ParameterSettingsPage"/> class
    /// </summary>
    /// <param name="pageData">Data of the wizard</param>
    /// <param name="connection">Connection to model</param>
    /// <param name="disableCheckBox">Disable clear all variable values</param>
    internal ParameterSettingsPage(ref WizardPagesData pageData, IApplicationConnection connection, bool disableCheckBox)
    {
      this.InitializeComponent();

      this.lvBase1 = new QuaneRaControls.ListViewBase();
      this.lvBase2 = new QuaneRaControls.ListViewBase();

      // store references
      this._pageData = pageData;
      this._connection = connection;
      this._editExisting = this._pageData.EditExisting;
      // ApplyNewVariableValues tests Visible, so hiding the box also turns off clearing.
      this.clearAllCheckBox.Visible = (!disableCheckBox) && ((this._pageData.Report.Permission & ObjectPermissionAccess.Write) == ObjectPermissionAccess.Write);

      // initiate  the listtree and install events
      this.ldReportParameters = new ListDocTree(default(DocDataMode), 3);
      // Redraw stays off during setup and is switched on at the end of the constructor.
      this.ldReportParameters.Update = false;
      this.lvReportParameters.UsedDocument = this.ldReportParameters;
      this.lvReportParameters.FitLastColumn = true;
      this.lvReportParameters.HelpIcons = false;
      this.lvReportParameters.Caption = false;
      this.lvReportParameters.IconImageList = ImageManager.Singleton.ImageList;
      this.lvReportParameters.ColumnImageList = ImageManager.Singleton.ImageList;
      this.lvReportParameters.Header = true;
      this.lvReportParameters.FullRowSelect = false;
      this.lvReportParameters.RowLinesMode = RowLinesMode.Columns;
      this.lvReportParameters.SelectionMode = SelectionMode.One;
      this.lvReportParameters.TreeLines = true;
      this.lvReportParameters.InnerControls.ExtendedCombo.TreeLinesForRootItem = false;
      this.ldReportParameters.AllowSubControls = true;
      this.ldReportParameters.NodeEditMode = EditMode.NodeEdit;
      // Column 0 already exists; the Type and Value columns get IDs 1 and 2. Code elsewhere uses
      // the literal 2 for ColumnIDs.Value.
      this.lvReportParameters.Columns.GetColumn((int)ParameterSettingsPage.ColumnIDs.ReportParameter).Width = 250;
      this.lvReportParameters.Columns.GetColumn((int)ParameterSettingsPage.ColumnIDs.ReportParameter).HeaderText = Strings.ReportWizard_ReportParameter;
      this.colType = this.lvReportParameters.Columns.AddColumn((int)ParameterSettingsPage.ColumnIDs.Type, Strings.RP_Header_Type, 110);
      this.colValue = this.lvReportParameters.Columns.AddColumn((int)ParameterSettingsPage.ColumnIDs.Value, Strings.ReportWizard_Value, 140);
      // The hidden column is used as the tree column, so the row name comes from the text set for
      // MappedReportParameter.
      this.lvReportParameters.RootColumnID = (int)ParameterSettingsPage.ColumnIDs.MappedReportParameter;
      this.lvReportParameters.SelectionChanged += new EventHandler<ListControlEventArgs>(this.lvReportParameters_SelectionChanged);
      this.lvReportParameters.NodeEditing += new EventHandler<ListControlTreeCancelEventArgs>(this.lvReportParameters_NodeEditing);
      this.lvReportParameters.NodeEdited += new EventHandler<ListControlTreeEventArgs>(this.lvReportParameters_NodeEdited);
      this.lvReportParameters.ButtonSubControlClick += new EventHandler<ListControlTreeEventArgs>(this.lvReportParameters_ButtonSubControlClick);

      // document for report parameter values in combo box
      this.docValues = new ListDocBase();

      // initiate olap browser
      this.olapBrowser = new OlapBrowserExternalDocument(false);
      // Set again on every DecideValueDocument call.
      this.olapBrowser.OlapSubSystem = connection.OlapSubSystem;
      this.olapBrowser.ShowUniqueNames = false;

      // initiate member browser
      this.memberBrowser = new MemberBrowserExternalDocument();

      // for testing
      this.lvBase1.UsedDocument = this.memberBrowser.ListViewDocument;
      this.lvBase2.UsedDocument = this.olapBrowser.ListViewDocument;

      // set formula evaluator
      this.memberBrowser.FormulaEvaluator = connection.Parent.FormulaEvaluator;

      // do not show unique names
      this.memberBrowser.ShowUniqueNames = false;

      // now the tree will be updated
      this.ldReportParameters.Update = true;
    }
    #endregion

    #region IWizardPage implementation

    /// <summary>
    /// Activation of the page; uses data collected by earlier pages.
    /// Fill in params at the first time
    /// </summary>
    /// <param name="firstTime">"true" when page is shown the first time</param>
    /// <param name="previousPageData">Data collected by earlier pages</param>
    public void Activate(bool firstTime, object previousPageData)
    {
      // Only the first activation builds the tree. Later activations keep the user's edits.
      if (firstTime)
      {
        Cursor cursor = Cursor.Current;
        Cursor.Current = Cursors.WaitCursor;

        this.FillInReportParameters(this._pageData.Report);

        // update visualisation with full ListView
        this.UpdateListViewUI();

        Cursor.Current = cursor;
      }
    }

    /// <summary>
    /// Gets the Caption that must be show on top of the dialog
    /// </summary>
    public string Caption
    {
      get { return Strings.ReportWizard_Caption; }
    }

    /// <summary>
    /// Deactivation of the page; returns data that will be given to the next page
    /// </summary>
    /// <param name="advancing">"true" when going to a next page</param>
    /// <param name="nextPageData">Page data for the next page</param>
    /// <returns>"true" if deactivation is successful, "false" if not</returns>
    public bool Deactivate(bool advancing, out object nextPageData)
    {
      // Assigned first, so the out parameter is set on every return path.
      nextPageData = this._pageData;

      // Values are validated and written only when advancing on a writable report.
      if (advancing && ((this._pageData.Report.Permission & ObjectPermissionAccess.Write) == ObjectPermissionAccess.Write))
      {
        if (this.CheckReportParameters())
        {
          this.ApplyNewVariableValues();
          return true;
        }

        // With unset values the user may still continue; any answer other than Yes keeps the
        // wizard on this page.
        if (this._connection.Parent.Messages.Question(Strings.ReportWizard_QuestionNotCompleteSet) == QuestionResult.Yes)
        {
          // not all parameters are set with values
          // but the user wants to continue
          this.ApplyNewVariableValues();
          return true;
        }

        return false;
      }
      else
      {
        // undo checkout
        if (!this._editExisting)
        {
          this._pageData.Report.UndoCheckOut();
          // Only a report created in this wizard has its checkout undone and Report cleared. This
          // path is taken when not advancing, or when the report lacks Write permission; an edited
          // report is left as it is.
          this._pageData.Report = null;
        }
        return true;
      }
    }

    /// <summary>
    /// Gets the Description that must be show on top of the dialog
    /// </summary>
    public string Description
    {
      get
      {
        if (!this._editExisting)
        {
          return Strings.ReportWizard_ParameterSettings_DescCreate;
        }
        else
        {
          return Strings.ReportWizard_ParameterSettings_DescEdit;
        }
      }
    }

    /// <summary>
    /// Gets "true" if a problem occurred and a error message must be shown
    /// </summary>
    public bool ErrorInBox
    {
      get { return false; }
    }

    /// <summary>
    /// The text of the error that must be shown 
    /// </summary>
    public string ErrorText
    {
      get { return string.Empty; }
    }

    /// <summary>
    /// Dummy to implement IWizardPage
    /// </summary>
    /// <param name="parameter">Dummy</param>
    /// <param name="isActive">Dummy</param>
    public void ForEachAction(object parameter, bool isActive)
    {
    }

    /// <summary>
    /// Gets the page that must be displayed when advancing
    /// </summary>
    public int NextPage
    {
      get
      {
        return -1;
      }
    }

    /// <summary>
    /// Called when the Help button is clicked
    /// </summary>
    public void OnHelp()
    {
      this._connection.Parent.ApplicationHelp.Open(HelpIDs.Report_Wizard_Parameter_Settings_Chart);
    }

    /// <summary>
    /// Gets the page that must be displayed when moving backwards
    /// </summary>
    public int PreviousPage
    {
      get
      {
        return -1;
      }
    }

    /// <summary>
    /// Gets "true" when a Finish button must be shown
    /// </summary>
    public bool ShowFinishButton
    {
      get
      {
        return true;
      }
    }

    /// <summary>
    /// Gets "true" when a Help button must be shown
    /// </summary>
    public bool ShowHelpButton
    {
      get { return true; }
    }
    #endregion

    #region GUI methods

    /// <summary>
    /// Fills the wizard's listtree with the report's parameters
    /// </summary>
    /// <param name="report">Report object</param>
    private void FillInReportParameters(IReportBase report)
    {
      if (report == null)
      {
        return;
      }

      // Only reports and report templates carry report parameters.
      if (!(report is IReport) && !(report is IReportTemplate))
      {
        return;
      }

      // get root report parameter that is not part of the tree
      IReportParameter rootParameter = null;
      if (report is IReport)
      {
        rootParameter = (report as IReport).ReportParameters.RootParameter;
      }

      if (report is IReportTemplate)
      {
        rootParameter = (report as IReportTemplate).ReportParameters.RootParameter;
      }

      // Redraw is suspended while the tree is rebuilt. The early returns above happen before this,
      // so Update is never left false.
      this.ldReportParameters.Update = false;
      this.ldReportParameters.RemoveAll();

      // breadth first recursion
      Queue<IReportParameter> queue = new Queue<IReportParameter>();
      // Breadth-first order guarantees that a parameter's parent row exists before the parameter
      // is dequeued, which the parent lookup below relies on.
      queue.Enqueue(rootParameter);

      while (queue.Count > 0)
      {
        // dequeue next element
        IReportParameter parameter = queue.Dequeue();

        // enqueue children
        for (int i = 0; i < parameter.ChildCount; i++)
        {
          // Children are enqueued before the root check, so the root's own children get processed.
          queue.Enqueue(parameter[i]);
        }

        // don't handle root parameter
        if (parameter != rootParameter)
        {
          ITreeNodeExt2 parentNode = null;
          // Direct children of the root parameter become top-level rows; the root itself has no
          // row.
          if (parameter.Parent == rootParameter)
          {
            // parameter on top-level
            parentNode = this.AddParameterNode(this.ldReportParameters.RootNode as ITreeNodeExt2, parameter);
          }
          else
          {
            // child parameter
            INodeCollection rootNodeChilds = this.ldReportParameters.RootNode.GetChilds(true);
            // The parent row is found by comparing ReportParameter references. If the parent
            // produced no row, parentNode stays null and this parameter and its subtree are left
            // out.
            foreach (ITreeNode node in rootNodeChilds)
            {
              if ((node.UserData as ReportParameterNodeData).ReportParameter == parameter.Parent)
              {
                parentNode = this.AddParameterNode(node as ITreeNodeExt2, parameter);
                break;
              }
            }
          }

          // parentNode holds the row just added for this parameter, not its parent.
          if (parentNode != null)
          {
            ReportParameterNodeData rpnData = parentNode.UserData as ReportParameterNodeData;

            parentNode.SetColumnText(1, ReportParametersForm.LocalizedNameOf(parameter.Type));

            // Fixed parameters show their value read-only. NewVariableValue is staged anyway so
            // ApplyNewVariableValues still writes it.
            if (parameter.Fixed)
            {
              // special treatment for fixed variables incl. expressions
              parentNode.SetColumnText(2, this.GetCaptionForFixed(rpnData));
              parentNode.DisabledColumns.Add(2);

              // make sure that fixed variables get their value at least one time
              rpnData.NewVariableValue = this.GetUniqueName(rpnData);
            }
            else if (this._editExisting || parameter.UseDefaultValue)
            {
              // An edited report, or a parameter that uses its default, shows the value loaded by
              // AddParameterNode and stages its unique name.
              parentNode.SetColumnText(2, this.GetCaption(rpnData));
              rpnData.NewVariableValue = this.GetUniqueName(rpnData);
            }
            else
            {
              // Other rows start blank. CheckReportParameters treats a blank row as unset unless
              // it is a String or Member.
              parentNode.SetColumnText(2, string.Empty);
              rpnData.NewVariableValue = string.Empty;
            }

            // The hidden MappedReportParameter column is the RootColumnID, so this text is what
            // the tree column shows as the row name.
            parentNode.SetColumnText(
                (int)ParameterSettingsPage.ColumnIDs.MappedReportParameter,
                this.GetParameterName(parameter));

            // All four icon states use the first icon for the parameter type.
            parentNode.OpenedHighlightIcon = parentNode.OpenedIcon = parentNode.HighlightIcon = parentNode.StandardIcon = ReportParametersForm.GetIcon(parameter.Type)[0];
          }
        }
      }

      // After filling, the tree is opened down to the first rows whose value can be edited.
      this.ExpandToFirstEditableNodes(this.ldReportParameters.RootNode as ITreeNodeExt2);

      this.ldReportParameters.Update = true;
    }

    /// <summary>
    /// Gets the report parameter name or the display name of the variable
    /// </summary>
    /// <param name="parameter">Report parameter</param>
    /// <returns>Display name of report parameter or variable</returns>
    private string GetParameterName(IReportParameter parameter)
    {
      if (parameter == null)
      {
        return string.Empty;
      }

      // A localised parameter name wins. Otherwise the variable's unique name is used, and empty
      // for other variable types.
      if (parameter.Name != null)
      {
        return parameter.Name.LocalizedText;
      }
      else
      {
        if ((parameter.Variable == null) || (parameter.Variable.InnerObject == null))
        {
          return string.Empty;
        }

        if (parameter.Variable.Type == ContextObjectType.ReportVariable)
        {
          return (parameter.Variable.InnerObject as IReportVariable).UniqueName;
        }
        else if (parameter.Variable.Type == ContextObjectType.Variable)
        {
          return (parameter.Variable.InnerObject as IVariable).UniqueName;
        }
        else
        {
          return string.Empty;
        }
      }
    }

    /// <summary>
    /// Gets the value text for fixed variables
    /// </summary>
    /// <param name="rpnData">Node data of the report parameter node</param>
    /// <returns>Display name of value</returns>
    private string GetCaptionForFixed(ReportParameterNodeData rpnData)
    {
      string caption = this.GetCaption(rpnData);

      // A fixed parameter without a resolvable caption shows the variable's default value text.
      if (string.IsNullOrEmpty(caption))
      {
        return ReportParametersForm.GetVariableDefaultValue(rpnData.ReportParameter.Variable);
      }

      return caption;
    }

    /// <summary>
    /// Gets the member caption or displayed name of a variable: name of database alias, cube, dimension, hierarchy, level or set
    /// </summary>
    /// <param name="rpnData">Node data of the report parameter node</param>
    /// <returns>Caption of a member or the displayd name of the database alias, cube, dimenion, hierarchy, level or set</returns>
    private string GetCaption(ReportParameterNodeData rpnData)
    {
      string caption;

      // With a lookup list, BrowserItem holds a member unique name. Its caption is found by a
      // linear scan of the list, with an empty result if it is missing.
      if (rpnData.List != null)
      {
        // user value
        caption = rpnData.BrowserItem as string;

        IMemberDataReader memberReader = rpnData.List.Calculate(false);
        while (memberReader.Read())
        {
          if (memberReader.MEMBER_UNIQUE_NAME == caption)
          {
            caption = memberReader.MEMBER_CAPTION;
            memberReader.Close();
            return caption;
          }
        }

        memberReader.Close();
        return string.Empty;
      }

      switch (rpnData.ReportParameter.Type)
      {
        // Aliases are displayed by unique name.
        case ReportParameterType.Alias:
          {
            IDatabaseAlias alias = rpnData.BrowserItem as IDatabaseAlias;
            if (alias != null)
            {
              return alias.UniqueName;
            }

            return string.Empty;
          }

        case ReportParameterType.Cube:
          {
            ICube cube = rpnData.BrowserItem as ICube;
            if (cube != null)
            {
              return cube.DisplayName;
            }

            return string.Empty;
          }

        // Measures are held as IDimension, so they share the dimension branch.
        case ReportParameterType.Dimension:
        case ReportParameterType.MeasureDimension:
          {
            IDimension dimension = rpnData.BrowserItem as IDimension;
            if (dimension != null)
            {
              return dimension.DisplayName;
            }

            return string.Empty;
          }

        case ReportParameterType.Hierarchy:
          {
            IHierarchy hierarchy = rpnData.BrowserItem as IHierarchy;
            if (hierarchy != null)
            {
              return hierarchy.DisplayName;
            }

            return string.Empty;
          }

        case ReportParameterType.Level:
          {
            ILevel level = rpnData.BrowserItem as ILevel;
            if (level != null)
            {
              return level.DisplayName;
            }

            return string.Empty;
          }

        case ReportParameterType.Set:
          {
            ISet set = rpnData.BrowserItem as ISet;
            if (set != null)
            {
              return set.DisplayName;
            }

            return string.Empty;
          }

        case ReportParameterType.Member:
          {
            // find parent hierarchy or level
            string memberCaption = string.Empty;
            // A member caption is resolved through the hierarchy context, or through the parent
            // hierarchy of a level context. A null caption becomes empty.
            IHierarchy hierarchy = rpnData.StructureContext as IHierarchy;
            if (hierarchy != null)
            {
              memberCaption = hierarchy.GetMemberCaption(rpnData.BrowserItem as string);
            }
            else
            {
              ILevel lev = rpnData.StructureContext as ILevel;
              if (lev != null)
              {
                memberCaption = lev.Parent.GetMemberCaption(rpnData.BrowserItem as string);
              }
            }

            if (memberCaption == null)
            {
              memberCaption = string.Empty;
            }

            return memberCaption;
          }

        case ReportParameterType.ExportService:
          {
            IExportService service = rpnData.BrowserItem as IExportService;
            if (service != null)
            {
              return service.DisplayName;
            }

            return string.Empty;
          }

        // Bool, Number, Operator and String values are displayed as stored; the result is null
        // when BrowserItem is unset.
        default:
          return rpnData.BrowserItem as string;
      }
    }

    /// <summary>
    /// Gets the unique name of the report parameter: name of database alias, cube, dimension, hierarchy, level or set
    /// </summary>
    /// <param name="rpnData">Node data of the report parameter node</param>
    /// <returns>Unique name of the database alias, cube, dimenion, hierarchy, level or set</returns>
    private string GetUniqueName(ReportParameterNodeData rpnData)
    {
      // Lookup-list values are already unique names.
      if (rpnData.List != null)
      {
        // user value
        return rpnData.BrowserItem as string;
      }

      switch (rpnData.ReportParameter.Type)
      {
        case ReportParameterType.Alias:
          {
            IDatabaseAlias alias = rpnData.BrowserItem as IDatabaseAlias;
            if (alias != null)
            {
              return alias.UniqueName;
            }

            return string.Empty;
          }

        case ReportParameterType.Cube:
          {
            ICube cube = rpnData.BrowserItem as ICube;
            if (cube != null)
            {
              return cube.UniqueName;
            }

            return string.Empty;
          }

        case ReportParameterType.Dimension:
        case ReportParameterType.MeasureDimension:
          {
            IDimension dimension = rpnData.BrowserItem as IDimension;
            if (dimension != null)
            {
              return dimension.UniqueName;
            }

            return string.Empty;
          }

        case ReportParameterType.Hierarchy:
          {
            IHierarchy hierarchy = rpnData.BrowserItem as IHierarchy;
            if (hierarchy != null)
            {
              return hierarchy.UniqueName;
            }

            return string.Empty;
          }

        case ReportParameterType.Level:
          {
            ILevel level = rpnData.BrowserItem as ILevel;
            if (level != null)
            {
              return level.UniqueName;
            }

            return string.Empty;
          }

        case ReportParameterType.Set:
          {
            ISet set = rpnData.BrowserItem as ISet;
            if (set != null)
            {
              return set.UniqueName;
            }

            return string.Empty;
          }

        case ReportParameterType.ExportService:
          {
            IExportService service = rpnData.BrowserItem as IExportService;
            if (service != null)
            {
              return service.UniqueName;
            }

            return string.Empty;
          }

        // Member values reach this branch and are returned as is, since BrowserItem already holds
        // the member's unique name.
        default:
          return rpnData.BrowserItem as string;
      }
    }

    /// <summary>
    /// Adds a report parameter to the list of report parameterts as subnode of specified node
    /// </summary>
    /// <param name="parent">Parent node</param>
    /// <param name="reportParam">Report parameter</param>
    /// <returns>New created tree node or null</returns>
    private ITreeNodeExt2 AddParameterNode(ITreeNodeExt2 parent, IReportParameter reportParam)
    {
      ITreeNodeExt2 newParamNode = null;

      ReportParameterNodeData rpnDataParent = null;

      // Top-level rows get null parent node data.
      if (parent != this.ldReportParameters.RootNode)
      {
        rpnDataParent = parent.UserData as ReportParameterNodeData;
      }

      ReportParameterNodeData rpnDataChild = new ReportParameterNodeData(reportParam, rpnDataParent);

      // Defaults are applied only to new reports. Editing an existing report shows the variable's
      // current value instead.
      bool initDefaults = (reportParam.UseDefaultValue) && (!this._editExisting);

      // A lookup list overrides the type switch. Any type with a list becomes a combo of list
      // members, and Fixed is not considered in this branch.
      if (reportParam.LookUpList != null)
      {
        rpnDataChild.List = reportParam.LookUpList;

        // For new reports the default is replaced by the first list member if it is not in the
        // list. An edited report takes the current value unchecked.
        if (initDefaults)
        {
          // default value from variable; make sure it's a valid value in the list
          rpnDataChild.BrowserItem = this.DefaultListValue(this.GetValueString(reportParam), reportParam.LookUpList);
        }
        else if (this._editExisting)
        {
          // current value from variable
          rpnDataChild.BrowserItem = this.GetValueString(reportParam);
        }

        // parameter with list
        newParamNode = parent.AddChild(string.Empty, this.colTexts, this.colTypesWithCombo);
      }
      else
      {
        switch (reportParam.Type)
        {
          case ReportParameterType.Boolean:
            {
              // Bool and Operator values also load for fixed parameters, and are normalised so the
              // value is always a valid combo entry.
              if (initDefaults || reportParam.Fixed || this._editExisting)
              {
                rpnDataChild.BrowserItem = this.DefaultBoolValue(this.GetValueString(reportParam));
              }

              // parameter with boolean
              newParamNode = parent.AddChild(string.Empty, this.colTexts, this.colTypesWithCombo);
              break;
            }

          case ReportParameterType.Operator:
            {
              if (initDefaults || reportParam.Fixed || this._editExisting)
              {
                rpnDataChild.BrowserItem = this.DefaultOperator(this.GetValueString(reportParam));
              }

              // parameter with operator
              newParamNode = parent.AddChild(string.Empty, this.colTexts, this.colTypesWithCombo);
              break;
            }

          case ReportParameterType.Alias:
            {
              // New reports fall back to another connected alias; edited or fixed ones look up the
              // exact alias and may end up null.
              if (initDefaults)
              {
                // default value from variable; make sure it's a valid alias and a BIS alias
                rpnDataChild.BrowserItem = this.DefaultAlias(this.GetValueString(reportParam));
              }
              else if (this._editExisting || reportParam.Fixed)
              {
                // current value from variable
                rpnDataChild.BrowserItem = this.FindAlias(this.GetValueString(reportParam));
              }

              // parameter with alias
              newParamNode = parent.AddChild(string.Empty, this.colTexts, this.colTypesWithCombo);
              break;
            }

          case ReportParameterType.Cube:
            {
              if (initDefaults)
              {
                // default value from variable; make sure it's a valid cube
                rpnDataChild.BrowserItem = this.DefaultCube(this.GetValueString(reportParam), rpnDataChild.StructureContext);
              }
              else if (this._editExisting || reportParam.Fixed)
              {
                // current value from variable
                rpnDataChild.BrowserItem = this.FindCube(this.GetValueString(reportParam), rpnDataChild.StructureContext);
              }

              // parameter with cube
              newParamNode = parent.AddChild(string.Empty, this.colTexts, this.colTypesWithCombo);
              break;
            }

          case ReportParameterType.Dimension:
            {
              if (initDefaults)
              {
                // default value from variable; make sure it's a valid dimension
                rpnDataChild.BrowserItem = this.DefaultDimension(this.GetValueString(reportParam), rpnDataChild.StructureContext);
              }
              else if (this._editExisting || reportParam.Fixed)
              {
                // current value from variable
                rpnDataChild.BrowserItem = this.FindDimension(this.GetValueString(reportParam), rpnDataChild.StructureContext);
              }

              // parameter with dimension
              newParamNode = parent.AddChild(string.Empty, this.colTexts, this.colTypesWithCombo);
              break;
            }

          case ReportParameterType.Hierarchy:
            {
              if (initDefaults)
              {
                // default value from variable; make sure it's a valid hierarchy
                rpnDataChild.BrowserItem = this.DefaultHierarchy(this.GetValueString(reportParam), rpnDataChild.StructureContext);
              }
              else if (this._editExisting || reportParam.Fixed)
              {
                // current value from variable
                rpnDataChild.BrowserItem = this.FindHierarchy(this.GetValueString(reportParam), rpnDataChild.StructureContext);
              }

              // parameter with hierarchy
              newParamNode = parent.AddChild(string.Empty, this.colTexts, this.colTypesWithCombo);
              break;
            }

          case ReportParameterType.Level:
            {
              if (initDefaults)
              {
                // default value from variable; make sure it's a valid level
                rpnDataChild.BrowserItem = this.DefaultLevel(this.GetValueString(reportParam), rpnDataChild.StructureContext);
              }
              else if (this._editExisting || reportParam.Fixed)
              {
                // current value from variable
                rpnDataChild.BrowserItem = this.FindLevel(this.GetValueString(reportParam), rpnDataChild.StructureContext);
              }

              // parameter with level
              newParamNode = parent.AddChild(string.Empty, this.colTexts, this.colTypesWithCombo);
              break;
            }

          case ReportParameterType.Set:
            {
              if (initDefaults)
              {
                // default value from variable; make sure it's a valid set
                rpnDataChild.BrowserItem = this.DefaultSet(this.GetValueString(reportParam), rpnDataChild.StructureContext);
              }
              else if (this._editExisting || reportParam.Fixed)
              {
                // current value from variable
                rpnDataChild.BrowserItem = this.FindSet(this.GetValueString(reportParam), rpnDataChild.StructureContext);
              }

              // parameter with set
              newParamNode = parent.AddChild(string.Empty, this.colTexts, this.colTypesWithCombo);
              break;
            }

          case ReportParameterType.MeasureDimension:
            {
              if (initDefaults)
              {
                // default value from variable; make sure it's a valid measure
                rpnDataChild.BrowserItem = this.DefaultMeasure(this.GetValueString(reportParam), rpnDataChild.StructureContext);
              }
              else if (this._editExisting || reportParam.Fixed)
              {
                // current value from variable
                rpnDataChild.BrowserItem = this.FindMeasure(this.GetValueString(reportParam), rpnDataChild.StructureContext);
              }

              // parameter with measure
              newParamNode = parent.AddChild(string.Empty, this.colTexts, this.colTypesWithCombo);
              break;
            }

          case ReportParameterType.Numeric:
            {
              // Number text that does not parse becomes "0".
              if (initDefaults || this._editExisting || reportParam.Fixed)
              {
                rpnDataChild.BrowserItem = this.GetValueStringAsNumber(reportParam);
              }

              // parameter with number
              newParamNode = parent.AddChild(string.Empty, this.colTexts, this.colTypesWithEdit);
              break;
            }

          case ReportParameterType.Text:
            {
              // String values are shown exactly as stored in the variable.
              if (initDefaults || this._editExisting || reportParam.Fixed)
              {
                rpnDataChild.BrowserItem = this.GetValueString(reportParam);
              }

              // parameter with string
              newParamNode = parent.AddChild(string.Empty, this.colTexts, this.colTypesWithEdit);
              break;
            }

          case ReportParameterType.Member:
            {
              // Member values stay unique-name strings. For edited or fixed parameters they are
              // taken unchecked; GetCaption resolves them for display.
              if (initDefaults)
              {
                // default value from variable; make sure it's a valid member
                rpnDataChild.BrowserItem = this.DefaultMember(this.GetValueString(reportParam), rpnDataChild.StructureContext);
              }
              else if (this._editExisting || reportParam.Fixed)
              {
                // current value from variable
                rpnDataChild.BrowserItem = this.GetValueString(reportParam);
              }

              // parameter with member
              newParamNode = parent.AddChild(string.Empty, this.colTexts, this.colTypesWithCombo);
              break;
            }

          case ReportParameterType.ExportService:
            {
              if (initDefaults)
              {
                // default value from variable; make sure it's a valid export service
                rpnDataChild.BrowserItem = this.DefaultExportService(this.GetValueString(reportParam), rpnDataChild.StructureContext);
              }
              else if (this._editExisting || reportParam.Fixed)
              {
                // current value from variable
                rpnDataChild.BrowserItem = this.FindExportService(this.GetValueString(reportParam), rpnDataChild.StructureContext);
              }

              // parameter with export service
              newParamNode = parent.AddChild(string.Empty, this.colTexts, this.colTypesWithCombo);
              break;
            }
        }
      }

      // Types not handled in the switch produce no row, and null is returned.
      if (newParamNode != null)
      {
        newParamNode.UserData = rpnDataChild;

        // A parameter without a variable gets an error on the hidden name column, is scrolled into
        // view and disabled. UpdateListViewUI never re-enables rows with errors.
        if ((reportParam.Variable == null) || (reportParam.Variable.InnerObject == null))
        {
          newParamNode.AddError((int)ParameterSettingsPage.ColumnIDs.MappedReportParameter, Strings.ReportWizard_MissingParameterVariable);
          this.ldReportParameters.EnsureNodeVisible(newParamNode.ID);
          newParamNode.Disabled = true;
        }
      }

      return newParamNode;
    }

    /// <summary>
    /// Sets the appropriate subcontrol data for a parameter node
    /// </summary>
    /// <param name="paramNode">Parmater node</param>
    /// <param name="reportParam">Report parameter object</param>
    private void SetParameterSubControlValue(ITreeNodeExt2 paramNode, IReportParameter reportParam)
    {
      // Column 2 is ColumnIDs.Value.
      switch (paramNode.GetColumnType(2))
      {
        case ColumnType.EditBox:
          {
            // Only an edited report copies the variable's current text into an edit cell. Number
            // rows and new reports keep the cell as it is.
            if (!this._editExisting || (reportParam.Type == ReportParameterType.Numeric))
            {
              break;
            }

            paramNode.SetColumnText(2, this.GetValueString(reportParam));
            break;
          }

        case ColumnType.Combo:
          paramNode.SetComboBoxExtControlData(2, this.DecideValueDocument(reportParam, paramNode), false, false);
          break;

        // Checkbox cells get their document the same way as combo cells.
        case ColumnType.CheckBox:
          paramNode.SetComboBoxExtControlData(2, this.DecideValueDocument(reportParam, paramNode), false, false);
          break;
      }
    }

    /// <summary>
    /// Decides which document has to be set to the value subcontrol
    /// </summary>
    /// <param name="param">Report parameter aka tree node data</param>
    /// <param name="paramNode">Tree node</param>
    /// <returns>Document</returns>
    private IListBaseDocument DecideValueDocument(IReportParameter param, ITreeNode paramNode)
    {
      ReportParameterNodeData rpnData = paramNode.UserData as ReportParameterNodeData;

      // The page owns a single olapBrowser, memberBrowser and docValues for all rows. Every call
      // reconfigures them for this row. DoEditNode later reads ActiveItem or GetActiveMember from
      // the same instances, so the row being edited must be the last one prepared here.
      this.olapBrowser.OlapSubSystem = this._connection.OlapSubSystem;
      this.olapBrowser.FolderStructureMode = OlapStructureMode.None;
      // docValues is shared by Bool and Operator rows, so it is emptied before being refilled.
      this.docValues.RemoveAll();

      string browserItem;
      // A lookup list takes precedence over the parameter type. Such rows always choose from the
      // list's members.
      if (param.LookUpList != null)
      {
        this.lvReportParameters.InnerControls.ExtendedCombo.ShowNodeIcon = false;
        this.lvReportParameters.InnerControls.ExtendedCombo.TreeLinesForRootItem = true;
        this.memberBrowser.List = rpnData.List;
        this.memberBrowser.Reload();
        this.memberBrowser.Attach();

        // Check if we can select the item in the combo...
        browserItem = rpnData.BrowserItem as string;
        // Empty or null BrowserItem means there is nothing to preselect.
        if (!string.IsNullOrEmpty(browserItem))
        {
          this.memberBrowser.SelectItems(new string[] { browserItem });
        }

        return this.memberBrowser.ListViewDocument;
      }

      switch (param.Type)
      {
        case ReportParameterType.Boolean:
          this.lvReportParameters.InnerControls.ExtendedCombo.ShowNodeIcon = false;
          this.lvReportParameters.InnerControls.ExtendedCombo.TreeLinesForRootItem = false;
          this.docValues.RootNode.AddChild("True");
          this.docValues.RootNode.AddChild("False");

          // Check if we can select the item in the combo...
          browserItem = rpnData.BrowserItem as string;

          // GetChild looks a node up by its text, so only the two texts added above are passed to
          // it.
          if ((browserItem == "True") || (browserItem == "False"))
          {
            this.docValues.RootNode.GetChild(browserItem).Selected = true;
          }

          return this.docValues;

        case ReportParameterType.Operator:
          this.lvReportParameters.InnerControls.ExtendedCombo.ShowNodeIcon = false;
          this.lvReportParameters.InnerControls.ExtendedCombo.TreeLinesForRootItem = false;
          this.docValues.RootNode.AddChild("<");
          this.docValues.RootNode.AddChild("=<");
          this.docValues.RootNode.AddChild("=");
          this.docValues.RootNode.AddChild("<>");
          this.docValues.RootNode.AddChild(">=");
          this.docValues.RootNode.AddChild(">");

          // Check if we can select the item in the combo...
          browserItem = rpnData.BrowserItem as string;

          // IsOperator accepts exactly the six texts added above. Both lists must stay identical,
          // or GetChild finds no node for an accepted operator.
          if (this.IsOperator(browserItem))
          {
            this.docValues.RootNode.GetChild(browserItem).Selected = true;
          }

          return this.docValues;

        case ReportParameterType.Alias:
          this.lvReportParameters.InnerControls.ExtendedCombo.ShowNodeIcon = true;
          this.lvReportParameters.InnerControls.ExtendedCombo.TreeLinesForRootItem = false;
          this.olapBrowser.StructureMode = OlapStructureMode.BisDatabaseAliasDatabaseAliaseCubeDimensionHierarchyLevel;
          this.olapBrowser.SelectionStructureMode = OlapStructureMode.BisDatabaseAliasDatabaseAliaseCubeDimensionHierarchyLevel;
          this.olapBrowser.ResetStructureContext();
          this.olapBrowser.Reload();
          this.olapBrowser.SelectItem(rpnData.BrowserItem as IDatabaseAlias);
          return this.olapBrowser.ListViewDocument;

        case ReportParameterType.Cube:
          this.lvReportParameters.InnerControls.ExtendedCombo.ShowNodeIcon = true;
          // Pattern for all OLAP types below. When the parent parameter is of a kind that scopes
          // this one, the browser is limited to the parent's value through SetStructureContext.
          // Otherwise the context is reset and the full structure from the aliases down is loaded.
          if (param.Parent.Type == ReportParameterType.Alias)
          {
            this.lvReportParameters.InnerControls.ExtendedCombo.TreeLinesForRootItem = false;
            this.olapBrowser.SetStructureContext(rpnData.StructureContext as IDatabaseAlias);
            this.olapBrowser.StructureMode = OlapStructureMode.CubeDimensionHierarchyLevel;
          }
          else
          {
            this.lvReportParameters.InnerControls.ExtendedCombo.TreeLinesForRootItem = true;
            this.olapBrowser.ResetStructureContext();
            this.olapBrowser.StructureMode = OlapStructureMode.BisDatabaseAliasDatabaseAliaseCubeDimensionHierarchyLevel | OlapStructureMode.CubeDimensionHierarchyLevel;
            this.olapBrowser.Attach();
          }

          this.olapBrowser.SelectionStructureMode = OlapStructureMode.CubeDimensionHierarchyLevel;
          this.olapBrowser.Reload();
          this.olapBrowser.SelectItem(rpnData.BrowserItem as ICube);
          return this.olapBrowser.ListViewDocument;

        case ReportParameterType.Dimension:
          this.lvReportParameters.InnerControls.ExtendedCombo.ShowNodeIcon = true;
          if (param.Parent.Type == ReportParameterType.Alias)
          {
            this.lvReportParameters.InnerControls.ExtendedCombo.TreeLinesForRootItem = true;
            this.olapBrowser.SetStructureContext(rpnData.StructureContext as IDatabaseAlias);
            this.olapBrowser.StructureMode = OlapStructureMode.CubeDimensionHierarchyLevel | OlapStructureMode.DimensionHierarchyLevel;
            this.olapBrowser.Attach();
          }
          else if (param.Parent.Type == ReportParameterType.Cube)
          {
            this.lvReportParameters.InnerControls.ExtendedCombo.TreeLinesForRootItem = false;
            this.olapBrowser.SetStructureContext(rpnData.StructureContext as ICube);
            this.olapBrowser.StructureMode = OlapStructureMode.DimensionHierarchyLevel;
          }
          else
          {
            this.lvReportParameters.InnerControls.ExtendedCombo.TreeLinesForRootItem = true;
            this.olapBrowser.ResetStructureContext();
            this.olapBrowser.StructureMode = OlapStructureMode.BisDatabaseAliasDatabaseAliaseCubeDimensionHierarchyLevel | OlapStructureMode.CubeDimensionHierarchyLevel | OlapStructureMode.DimensionHierarchyLevel;
            this.olapBrowser.Attach();
          }

          this.olapBrowser.SelectionStructureMode = OlapStructureMode.DimensionHierarchyLevel;
          this.olapBrowser.Reload();
          this.olapBrowser.SelectItem(rpnData.BrowserItem as IDimension);
          return this.olapBrowser.ListViewDocument;

        case ReportParameterType.Hierarchy:
          this.lvReportParameters.InnerControls.ExtendedCombo.ShowNodeIcon = true;
          if (param.Parent.Type == ReportParameterType.Alias)
          {
            this.lvReportParameters.InnerControls.ExtendedCombo.TreeLinesForRootItem = true;
            this.olapBrowser.SetStructureContext(rpnData.StructureContext as IDatabaseAlias);
            this.olapBrowser.StructureMode = OlapStructureMode.CubeDimensionHierarchyLevelMemberLevel;
            this.olapBrowser.Attach();
          }
          else if (param.Parent.Type == ReportParameterType.Cube)
          {
            this.lvReportParameters.InnerControls.ExtendedCombo.TreeLinesForRootItem = true;
            this.olapBrowser.SetStructureContext(rpnData.StructureContext as ICube);
            this.olapBrowser.StructureMode = OlapStructureMode.DimensionHierarchyLevel | OlapStructureMode.HierarchyLevelMemberLevel;
            this.olapBrowser.Attach();
          }
          else if (param.Parent.Type == ReportParameterType.Dimension)
          {
            this.lvReportParameters.InnerControls.ExtendedCombo.TreeLinesForRootItem = false;
            this.olapBrowser.SetStructureContext(rpnData.StructureContext as IDimension);
            this.olapBrowser.StructureMode = OlapStructureMode.HierarchyLevelMemberLevel;
          }
          else if (param.Parent.Type == ReportParameterType.MeasureDimension)
          {
            this.lvReportParameters.InnerControls.ExtendedCombo.TreeLinesForRootItem = false;
            // A Measure parent's value is also an IDimension, so it is passed as the dimension
            // context.
            this.olapBrowser.SetStructureContext(rpnData.StructureContext as IDimension);
            this.olapBrowser.StructureMode = OlapStructureMode.MeasureHierarchy;
          }
          else
          {
            this.lvReportParameters.InnerControls.ExtendedCombo.TreeLinesForRootItem = true;
            this.olapBrowser.ResetStructureContext();
            this.olapBrowser.StructureMode = OlapStructureMode.BisDatabaseAliasDatabaseAliaseCubeDimensionHierarchyLevelMemberLevel;
            this.olapBrowser.Attach();
          }

          this.olapBrowser.SelectionStructureMode = OlapStructureMode.HierarchyLevelMemberLevel;
          this.olapBrowser.Reload();
          this.olapBrowser.SelectItem(rpnData.BrowserItem as IHierarchy);
          return this.olapBrowser.ListViewDocument;

        case ReportParameterType.Level:
          this.lvReportParameters.InnerControls.ExtendedCombo.ShowNodeIcon = true;
          if (param.Parent.Type == ReportParameterType.Alias)
          {
            this.lvReportParameters.InnerControls.ExtendedCombo.TreeLinesForRootItem = true;
            this.olapBrowser.SetStructureContext(rpnData.StructureContext as IDatabaseAlias);
            this.olapBrowser.StructureMode = OlapStructureMode.CubeDimensionHierarchyLevelMember;
            this.olapBrowser.Attach();
          }
          else if (param.Parent.Type == ReportParameterType.Cube)
          {
            this.lvReportParameters.InnerControls.ExtendedCombo.TreeLinesForRootItem = true;
            this.olapBrowser.SetStructureContext(rpnData.StructureContext as ICube);
            this.olapBrowser.StructureMode = OlapStructureMode.DimensionHierarchyLevel | OlapStructureMode.HierarchyLevelMemberLevel | OlapStructureMode.Level;
            this.olapBrowser.Attach();
          }
          else if (param.Parent.Type == ReportParameterType.Dimension)
          {
            this.lvReportParameters.InnerControls.ExtendedCombo.TreeLinesForRootItem = true;
            this.olapBrowser.SetStructureContext(rpnData.StructureContext as IDimension);
            this.olapBrowser.StructureMode = OlapStructureMode.HierarchyLevelMember;
            this.olapBrowser.Attach();
          }
          else if (param.Parent.Type == ReportParameterType.MeasureDimension)
          {
            this.lvReportParameters.InnerControls.ExtendedCombo.TreeLinesForRootItem = true;
            this.olapBrowser.SetStructureContext(rpnData.StructureContext as IDimension);
            this.olapBrowser.StructureMode = OlapStructureMode.MeasureHierarchy | OlapStructureMode.Level;
            this.olapBrowser.Attach();
          }
          else if (param.Parent.Type == ReportParameterType.Hierarchy)
          {
            this.lvReportParameters.InnerControls.ExtendedCombo.TreeLinesForRootItem = false;
            this.olapBrowser.SetStructureContext(rpnData.StructureContext as IHierarchy);
            this.olapBrowser.StructureMode = OlapStructureMode.Level;
          }
          else
          {
            this.lvReportParameters.InnerControls.ExtendedCombo.TreeLinesForRootItem = true;
            this.olapBrowser.ResetStructureContext();
            this.olapBrowser.StructureMode = OlapStructureMode.BisDatabaseAliasDatabaseAliaseCubeDimensionHierarchyLevelMember;
            this.olapBrowser.Attach();
          }

          this.olapBrowser.SelectionStructureMode = OlapStructureMode.Level;
          this.olapBrowser.Reload();
          this.olapBrowser.SelectItem(rpnData.BrowserItem as ILevel);
          return this.olapBrowser.ListViewDocument;

        case ReportParameterType.Set:
          this.lvReportParameters.InnerControls.ExtendedCombo.ShowNodeIcon = true;
          if (param.Parent.Type == ReportParameterType.Alias)
          {
            this.lvReportParameters.InnerControls.ExtendedCombo.TreeLinesForRootItem = true;
            this.olapBrowser.SetStructureContext(rpnData.StructureContext as IDatabaseAlias);
            this.olapBrowser.StructureMode = OlapStructureMode.CubeDimensionHierarchySet;
            this.olapBrowser.Attach();
          }
          else if (param.Parent.Type == ReportParameterType.Cube)
          {
            this.lvReportParameters.InnerControls.ExtendedCombo.TreeLinesForRootItem = true;
            this.olapBrowser.SetStructureContext(rpnData.StructureContext as ICube);
            this.olapBrowser.StructureMode = OlapStructureMode.DimensionHierarchyLevel | OlapStructureMode.HierarchySet;
            this.olapBrowser.Attach();
          }
          else if (param.Parent.Type == ReportParameterType.Dimension)
          {
            this.lvReportParameters.InnerControls.ExtendedCombo.TreeLinesForRootItem = false;
            this.olapBrowser.SetStructureContext(rpnData.StructureContext as IDimension);
            this.olapBrowser.StructureMode = OlapStructureMode.HierarchySet;
          }
          else if (param.Parent.Type == ReportParameterType.MeasureDimension)
          {
            this.lvReportParameters.InnerControls.ExtendedCombo.TreeLinesForRootItem = false;
            this.olapBrowser.SetStructureContext(rpnData.StructureContext as IDimension);
            this.olapBrowser.StructureMode = OlapStructureMode.HierarchySet;
          }
          else
          {
            this.lvReportParameters.InnerControls.ExtendedCombo.TreeLinesForRootItem = true;
            this.olapBrowser.ResetStructureContext();
            this.olapBrowser.StructureMode = OlapStructureMode.BisDatabaseAliasDatabaseAliaseCubeDimensionHierarchyLevelSet;
            this.olapBrowser.Attach();
          }

          this.olapBrowser.SelectionStructureMode = OlapStructureMode.HierarchySet;
          this.olapBrowser.Reload();

          // Set rows are selected under their owning dimension first. If that path fails, the set
          // is selected on its own.
          ISet set = rpnData.BrowserItem as ISet;
          if (set != null)
          {
            // The dimension is found by the set's DimensionUniqueName within the row's structure
            // context.
            IDimension dimension = this.FindDimension(set.DimensionUniqueName, rpnData.StructureContext);
            if (!this.olapBrowser.SelectItem(dimension, set))
            {
              this.olapBrowser.SelectItem(set);
            }
          }

          return this.olapBrowser.ListViewDocument;

        case ReportParameterType.MeasureDimension:
          this.lvReportParameters.InnerControls.ExtendedCombo.ShowNodeIcon = true;
          if (param.Parent.Type == ReportParameterType.Alias)
          {
            this.lvReportParameters.InnerControls.ExtendedCombo.TreeLinesForRootItem = true;
            this.olapBrowser.SetStructureContext(rpnData.StructureContext as IDatabaseAlias);
            this.olapBrowser.StructureMode = OlapStructureMode.CubeMeasure;
            this.olapBrowser.Attach();
          }
          else if (param.Parent.Type == ReportParameterType.Cube)
          {
            this.lvReportParameters.InnerControls.ExtendedCombo.TreeLinesForRootItem = false;
            this.olapBrowser.SetStructureContext(rpnData.StructureContext as ICube);
            this.olapBrowser.StructureMode = OlapStructureMode.Measure;
          }
          else
          {
            this.lvReportParameters.InnerControls.ExtendedCombo.TreeLinesForRootItem = true;
            this.olapBrowser.ResetStructureContext();
            this.olapBrowser.StructureMode = OlapStructureMode.BisDatabaseAliasDatabaseAliaseCubeDimensionHierarchyLevelMeasureDimensionLevel;
            this.olapBrowser.Attach();
          }

          this.olapBrowser.SelectionStructureMode = OlapStructureMode.Measure;
          this.olapBrowser.Reload();
          // Measures are held as IDimension objects.
          this.olapBrowser.SelectItem(rpnData.BrowserItem as IDimension);
          return this.olapBrowser.ListViewDocument;

        case ReportParameterType.Member:
          this.lvReportParameters.InnerControls.ExtendedCombo.ShowNodeIcon = true;
          this.lvReportParameters.InnerControls.ExtendedCombo.TreeLinesForRootItem = true;

          // The member browser is bound to the structure context of this row, either a hierarchy
          // or a level.
          if (rpnData.StructureContext is IHierarchy)
          {
            this.memberBrowser.Hierarchy = rpnData.StructureContext as IHierarchy;
          }
          else if (rpnData.StructureContext is ILevel)
          {
            this.memberBrowser.Level = rpnData.StructureContext as ILevel;
          }
          else
          {
            // Both are cleared so a hierarchy or level from a previously edited row cannot leak
            // into this one.
            this.memberBrowser.Hierarchy = null;
            this.memberBrowser.Level = null;
          }

          this.memberBrowser.Reload();
          this.memberBrowser.Attach();

          // Check if we can select the item in the combo...
          browserItem = rpnData.BrowserItem as string;
          if (!string.IsNullOrEmpty(browserItem))
          {
            this.memberBrowser.SelectItems(new string[] { browserItem });
          }

          return this.memberBrowser.ListViewDocument;

        case ReportParameterType.ExportService:
          this.lvReportParameters.InnerControls.ExtendedCombo.ShowNodeIcon = true;
          this.lvReportParameters.InnerControls.ExtendedCombo.TreeLinesForRootItem = true;

          IDatabaseAlias tmpAlias = rpnData.StructureContext as IDatabaseAlias;

          // Only a BIS alias parent can scope export services. Any other parent shows services
          // from all aliases.
          if ((param.Parent.Type == ReportParameterType.Alias) && (tmpAlias != null) && (tmpAlias.Type == DatabaseAliasType.BIS))
          {
            this.olapBrowser.SetStructureContext(rpnData.StructureContext as IDatabaseAlias);
            this.olapBrowser.StructureMode = OlapStructureMode.ExportServiceGroupExportService;
          }
          else
          {
            this.olapBrowser.ResetStructureContext();
            this.olapBrowser.StructureMode = OlapStructureMode.ExportServiceGroupExportService;
            this.olapBrowser.Attach();
          }

          this.olapBrowser.SelectionStructureMode = OlapStructureMode.ExportService;
          this.olapBrowser.Reload();
          this.olapBrowser.SelectItem(rpnData.BrowserItem as IExportService);
          return this.olapBrowser.ListViewDocument;
      }

      // Number, String and unlisted types have no value document.
      return null;
    }

    /// <summary>
    /// Indicates if the node has a combo data (document) combobox or not
    /// </summary>
    /// <param name="node">Node to check</param>
    /// <returns>"true" if it is a combo, "false" if it is not</returns>
    private bool IsComboData(ITreeNodeExt2 node)
    {
      if (node == null)
      {
        throw new ArgumentNullException();
      }

      ColumnType columnType = node.GetColumnType((int)ParameterSettingsPage.ColumnIDs.Value);

      if ((columnType == ColumnType.Combo) || (columnType == ColumnType.CheckBox))
      {
        IListBaseDocument comboDataDoc;
        bool result;
        bool a;
        node.GetComboBoxExtControlData((int)ParameterSettingsPage.ColumnIDs.Value, out comboDataDoc, out result, out a);

        // A combo column counts as prepared only once a document has been assigned to it.
        if (comboDataDoc == null)
        {
          return false;
        }

        return true;
      }
      else
      {
        return false;
      }
    }

    /// <summary>
    /// Expands node the first childs with editable values if a value changed
    /// </summary>
    /// <param name="node">Root node</param>
    private void ExpandToFirstEditableNodes(ITreeNodeExt2 node)
    {
      // A non-root row with an editable value stops the descent. Only the root and rows with a
      // disabled (fixed) value look further down.
      if ((node != null) && (node != this.ldReportParameters.RootNode))
      {
        if (!node.DisabledColumns.Contains((int)ParameterSettingsPage.ColumnIDs.Value))
        {
          // leaf contains value -> done
          return;
        }
      }

      // Opens the path to the first child in order whose value is editable.
      foreach (ITreeNodeExt2 child in node.GetChilds(false))
      {
        // the first child from the left without fixed variable must be expanded 
        if (!child.DisabledColumns.Contains((int)ParameterSettingsPage.ColumnIDs.Value))
        {
          child.OpenToRoot(true, false);
          break;
        }
      }

      // Recurses into every child. Children with editable values stop at once, so only fixed rows
      // pass the search on.
      foreach (ITreeNodeExt2 child in node.GetChilds(false))
      {
        this.ExpandToFirstEditableNodes(child);
      }
    }

    /// <summary>
    /// Gets always a boolean
    /// </summary>
    /// <param name="value">Value string if any</param>
    /// <returns>Current value or default</returns>
    private string DefaultBoolValue(string value)
    {
      // A substring test: any text containing "false" or "False" yields "False". Everything else,
      // including the empty string, yields "True".
      if (value.Contains("false") || value.Contains("False"))
      {
        return "False";
      }
      else
      {
        return "True";
      }
    }

    /// <summary>
    /// Gets always a valid operator
    /// </summary>
    /// <param name="value">value string if any</param>
    /// <returns>Current value or default</returns>
    private string DefaultOperator(string value)
    {
      // Only the six texts accepted by IsOperator pass; anything else becomes "=".
      if (this.IsOperator(value))
      {
        return value;
      }

      return "=";
    }

    /// <summary>
    /// Gets always a valid member unique name
    /// </summary>
    /// <param name="value">Value string if any</param>
    /// <param name="list">List of variable or report parameter</param>
    /// <returns>Current value or default</returns>
    private string DefaultListValue(string value, IList list)
    {
      // Returns the value if the list contains it, otherwise the first non-empty member unique
      // name. Example: members "", "[A]", "[B]" with value "[B]" give "[B]"; with value "[C]" they
      // give "[A]". A null list, a null reader or no members give an empty string.
      if (list != null)
      {
        IMemberDataReader members = list.Calculate(false);
        string uniqueName = string.Empty;
        bool first = true;

        if (members != null)
        {
          while (members.Read())
          {
            // Empty unique names are skipped when choosing the fallback.
            if (first)
            {
              if (!string.IsNullOrEmpty(members.MEMBER_UNIQUE_NAME))
              {
                uniqueName = members.MEMBER_UNIQUE_NAME;
                first = false;
              }
            }

            if (members.MEMBER_UNIQUE_NAME == value)
            {
              members.Close();
              return value;
            }
          }

          members.Close();
          return uniqueName;
        }
      }

      return string.Empty;
    }

    /// <summary>
    /// Gets an alias by unique name
    /// </summary>
    /// <param name="aliasUniqueName">Unique name of an alias if any</param>
    /// <returns>Alias or null</returns>
    private IDatabaseAlias FindAlias(string aliasUniqueName)
    {
      IDatabaseAliases aliases = this._connection.OlapSubSystem.DatabaseAliases;
      // Lookup by unique name in the subsystem's alias collection.
      return aliases[aliasUniqueName];
    }

    /// <summary>
    /// Tries gets an alias by unique name; if not found another alias is returned
    /// </summary>
    /// <param name="aliasUniqueName">Unique name of an alias if any</param>
    /// <returns>First BIS alias</returns>
    private IDatabaseAlias DefaultAlias(string aliasUniqueName)
    {
      IDatabaseAliases aliases = this._connection.OlapSubSystem.DatabaseAliases;

      IDatabaseAlias defaultAlias = aliases[aliasUniqueName];

      // Only a connected alias is accepted. Otherwise the first connected alias is used, and null
      // is returned when none is connected.
      if ((defaultAlias != null) && defaultAlias.Connected)
      {
        return defaultAlias;
      }

      foreach (IDatabaseAlias alias in aliases)
      {
        if (alias.Connected)
        {
          return alias;
        }
      }

      return null;
    }

    /// <summary>
    /// Returns export services recursive
    /// </summary>
    /// <param name="groups">Parent group</param>
    /// <param name="services">List with export services</param>
    private void GetExportServicesRecursive(IExportServiceGroups groups, IList<IExportService> services)
    {
      // Depth-first: a group's own services are added before those of its subgroups. The list is
      // only appended to, so callers clear it.
      foreach (IExportServiceGroup group in groups)
      {
        foreach (IExportService service in group.Services)
        {
          services.Add(service);
        }

        this.GetExportServicesRecursive(group.Groups, services);
      }
    }

    /// <summary>
    /// Returns a export service with current unique name or null
    /// </summary>
    /// <param name="serviceUniqueName">Current unique name of an export service if any</param>
    /// <param name="structureContext">Current structure context such as alias, cube etc. if any</param>
    /// <returns>Export service or null</returns>
    private IExportService FindExportService(string serviceUniqueName, object structureContext)
    {
      IList<IExportService> services = new List<IExportService>();

      IBISDatabaseAlias contextAlias = structureContext as IBISDatabaseAlias;

      if ((contextAlias != null) && contextAlias.Connected)
      {
        IExportServiceGroups groups = contextAlias.Groups;
        services.Clear();

        this.GetExportServicesRecursive(groups, services);

        foreach (IExportService service in services)
        {
          // string.CompareTo is culture-sensitive. A null name compares as greater than any
          // string, so it never matches.
          if (service.UniqueName.CompareTo(serviceUniqueName) == 0)
          {
            return service;
          }
        }
      }

      // The context alias, when given, is searched first. Then every connected BIS alias is
      // searched, which may include the context alias again.
      IDatabaseAliases aliases = this._connection.OlapSubSystem.DatabaseAliases;
      foreach (IDatabaseAlias alias in aliases)
      {
        if (alias.Connected && (alias.Type == DatabaseAliasType.BIS))
        {
          // searching alias only
          IExportServiceGroups groups = (alias as IBISDatabaseAlias).Groups;
          services.Clear();

          this.GetExportServicesRecursive(groups, services);

          foreach (IExportService service in services)
          {
            if (service.UniqueName.CompareTo(serviceUniqueName) == 0)
            {
              return service;
            }
          }
        }
      }

      return null;
    }

    /// <summary>
    /// Returns a valid export service
    /// </summary>
    /// <param name="serviceUniqueName">Current unique name of an export service if any</param>
    /// <param name="structureContext">Current structure context such as alias, cube etc. if any</param>
    /// <returns>Export service or null</returns>
    private IExportService DefaultExportService(string serviceUniqueName, object structureContext)
    {
      IExportService serviceFound = this.FindExportService(serviceUniqueName, structureContext);

      if (serviceFound != null)
      {
        return serviceFound;
      }

      IList<IExportService> services = new List<IExportService>();

      // check contextAlias, maybe it's a BIS Database alias
      IBISDatabaseAlias contextAlias = structureContext as IBISDatabaseAlias;

      // Falls back to the first service of the context alias, then to the first service of any
      // connected BIS alias.
      if ((contextAlias != null) && contextAlias.Connected)
      {
        // we DO have a valid alias
        IExportServiceGroups groups = contextAlias.Groups;

        this.GetExportServicesRecursive(groups, services);

        if (services.Count > 0)
        {
          return services[0];
        }
      }

      IDatabaseAliases aliases = this._connection.OlapSubSystem.DatabaseAliases;
      foreach (IDatabaseAlias alias in aliases)
      {
        if (alias.Connected && (alias.Type == DatabaseAliasType.BIS))
        {
          // searching alias only
          IExportServiceGroups groups = (alias as IBISDatabaseAlias).Groups;
          // The list is not cleared here, but the method returns as soon as it holds a service, so
          // the result is the first service of the first alias that has any.
          this.GetExportServicesRecursive(groups, services);

          if (services.Count > 0)
          {
            return services[0];
          }
        }
      }

      return null;
    }

    /// <summary>
    /// Gets a cube with current unique name or null
    /// </summary>
    /// <param name="cubeUniqueName">Current unique name of a cube if any</param>
    /// <param name="structureContext">Current structure context such as database alias if any</param>
    /// <returns>Cube or null</returns>
    private ICube FindCube(string cubeUniqueName, object structureContext)
    {
      // An empty name never matches a cube.
      if (string.IsNullOrEmpty(cubeUniqueName))
      {
        return null;
      }

      IOlapDatabaseAlias contextDBAlias = structureContext as IOlapDatabaseAlias;

      // With an alias context the search stays inside that alias and does not fall back to other
      // aliases.
      if ((contextDBAlias != null) && (contextDBAlias.Cubes != null))
      {
        // restrict to database alias
        return contextDBAlias.Cubes[cubeUniqueName];
      }
      else
      {
        // all database aliases
        ICube cube = null;
        IDatabaseAliases aliases = this._connection.OlapSubSystem.DatabaseAliases;
        foreach (IOlapDatabaseAlias alias in aliases)
        {
          if (alias.Cubes != null)
          {
            cube = alias.Cubes[cubeUniqueName];
            if (cube != null)
            {
              break;
            }
          }
        }

        return cube;
      }
    }

    /// <summary>
    /// Gets the current cube or the first cube of the structure context
    /// </summary>
    /// <param name="cubeUniqueName">Current unique name of a cube if any</param>
    /// <param name="structureContext">Current structure context such as database alias if any</param>
    /// <returns>Current cube or a default one</returns>
    private ICube DefaultCube(string cubeUniqueName, object structureContext)
    {
      ICube cube = null;
      IOlapDatabaseAlias contextDBAlias = structureContext as IOlapDatabaseAlias;

      // Inside an alias context the fallback is Cubes[0], so the alias must have at least one
      // cube.
      if ((contextDBAlias != null) && (contextDBAlias.Cubes != null))
      {
        // first try to find a cube within the current alias
        // try current cube
        cube = contextDBAlias.Cubes[cubeUniqueName];
        if (cube != null)
        {
          return cube;
        }

        // try first cube of the alias
        return contextDBAlias.Cubes[0];
      }
      else
      {
        // first try to find in all aliases...
        IDatabaseAliases aliases = this._connection.OlapSubSystem.DatabaseAliases;
        foreach (IOlapDatabaseAlias alias in aliases)
        {
          if (alias != null)
          {
            if (alias.Cubes != null)
            {
              // try current cube
              cube = alias.Cubes[cubeUniqueName];
              if (cube != null)
              {
                return cube;
              }
            }
          }
        }

        // try first cube of an alias
        foreach (IOlapDatabaseAlias alias in aliases)
        {
          // Global fallback: the first cube of the first alias with a cube collection, which again
          // must not be empty.
          if (alias != null)
          {
            if (alias.Cubes != null)
            {
              return alias.Cubes[0];
            }
          }
        }
      }

      return null;
    }

    /// <summary>
    /// Gets a dimension with current unique name or null
    /// </summary>
    /// <param name="dimensionUniqueName">Current unique name of a dimension if any</param>
    /// <param name="structureContext">Current structure context such as cube if any</param>
    /// <returns>Dimension or null</returns>
    private IDimension FindDimension(string dimensionUniqueName, object structureContext)
    {
      if (string.IsNullOrEmpty(dimensionUniqueName))
      {
        return null;
      }

      IDimension dimension = null;
      ICube contextCube = structureContext as ICube;
      if (contextCube != null)
      {
        if (contextCube.Dimensions != null)
        {
          // Dimensions are searched before measures, so a name present in both resolves to the
          // dimension.
          dimension = contextCube.Dimensions[dimensionUniqueName];
          if (dimension != null)
          {
            return dimension;
          }
        }

        if (contextCube.Measures != null)
        {
          dimension = contextCube.Measures[dimensionUniqueName];

          if (dimension != null)
          {
            return dimension;
          }
        }
      }

      // The search widens from the context cube to all cubes of the context alias, then to every
      // alias.
      IOlapDatabaseAlias contextAlias = structureContext as IOlapDatabaseAlias;
      if ((contextAlias != null) && (contextAlias.Cubes != null))
      {
        foreach (ICube cube in contextAlias.Cubes)
        {
          if (cube.Dimensions != null)
          {
            dimension = cube.Dimensions[dimensionUniqueName];
            if (dimension != null)
            {
              return dimension;
            }
          }

          if (cube.Measures != null)
          {
            dimension = cube.Measures[dimensionUniqueName];

            if (dimension != null)
            {
              return dimension;
            }
          }
        }
      }

      IDatabaseAliases aliases = this._connection.OlapSubSystem.DatabaseAliases;
      foreach (IOlapDatabaseAlias alias in aliases)
      {
        if (alias.Cubes != null)
        {
          foreach (ICube cube in alias.Cubes)
          {
            if (cube.Dimensions != null)
            {
              dimension = cube.Dimensions[dimensionUniqueName];
              if (dimension != null)
              {
                return dimension;
              }
            }

            if (cube.Measures != null)
            {
              dimension = cube.Measures[dimensionUniqueName];

              if (dimension != null)
              {
                return dimension;
              }
            }
          }
        }
      }

      return dimension;
    }

    /// <summary>
    /// Gets the current dimension or the first dimension of the structure context
    /// </summary>
    /// <param name="dimensionUniqueName">Current unique name of a dimension if any</param>
    /// <param name="structureContext">Current structure context such as cube if any</param>
    /// <returns>Current dimension or a default one</returns>
    private IDimension DefaultDimension(string dimensionUniqueName, object structureContext)
    {
      IDimension dimension;
      ICube contextCube = structureContext as ICube;
      if (contextCube != null)
      {
        // try current dimension
        if (contextCube.Dimensions != null)
        {
          dimension = contextCube.Dimensions[dimensionUniqueName];

          if ((dimension == null) && (contextCube.Measures != null))
          {
            dimension = contextCube.Measures[dimensionUniqueName];
          }

          if (dimension != null)
          {
            return dimension;
          }

          // Within a cube context the fallback is the first regular dimension, not a measure.
          // Dimensions must not be empty.
          return contextCube.Dimensions[0];
        }
      }

      IOlapDatabaseAlias contextAlias = structureContext as IOlapDatabaseAlias;
      if ((contextAlias != null) && (contextAlias.Cubes != null))
      {
        foreach (ICube cube in contextAlias.Cubes)
        {
          // Dimensions is indexed without a null check in this and the following loops.
          dimension = cube.Dimensions[dimensionUniqueName];

          if ((dimension == null) && (cube.Measures != null))
          {
            dimension = cube.Measures[dimensionUniqueName];
          }

          if (dimension != null)
          {
            return dimension;
          }
        }

        // try first dimension of first cube
        return contextAlias.Cubes[0].Dimensions[0];
      }

      IDatabaseAliases aliases = this._connection.OlapSubSystem.DatabaseAliases;
      foreach (IOlapDatabaseAlias alias in aliases)
      {
        if (alias != null && alias.Cubes != null)
        {
          foreach (ICube cube in alias.Cubes)
          {
            dimension = cube.Dimensions[dimensionUniqueName];

            if ((dimension == null) && (cube.Measures != null))
            {
              dimension = cube.Measures[dimensionUniqueName];
            }

            if (dimension != null)
            {
              return dimension;
            }
          }
        }
      }

      // try first dimension of first cube of any alias
      foreach (IOlapDatabaseAlias alias in aliases)
      {
        // The final fallback takes the first dimension of the first cube of the first alias with
        // cubes.
        if ((alias != null) && (alias.Cubes != null))
        {
          return alias.Cubes[0].Dimensions[0];
        }
      }

      return null;
    }

    /// <summary>
    /// Gets a hierarchy with current unique name or null
    /// </summary>
    /// <param name="hierarchyUniqueName">Current unique name of a hierarchy if any</param>
    /// <param name="structureContext">Current structure context such as dimension if any</param>
    /// <returns>Hierarchy or null</returns>
    private IHierarchy FindHierarchy(string hierarchyUniqueName, object structureContext)
    {
      if (string.IsNullOrEmpty(hierarchyUniqueName))
      {
        return null;
      }

      IHierarchy hierarchy = null;
      IDimension contextDimension = structureContext as IDimension;
      if (contextDimension != null)
      {
        if (contextDimension.Hierarchies != null)
        {
          hierarchy = contextDimension.Hierarchies[hierarchyUniqueName];
          if (hierarchy != null)
          {
            return hierarchy;
          }
        }
      }

      ICube contextCube = structureContext as ICube;
      if (contextCube != null)
      {
        if (contextCube.Dimensions != null)
        {
          foreach (IDimension dimension in contextCube.Dimensions)
          {
            if (dimension.Hierarchies != null)
            {
              hierarchy = dimension.Hierarchies[hierarchyUniqueName];
              if (hierarchy != null)
              {
                return hierarchy;
              }
            }
          }
        }

        if (contextCube.Measures != null)
        {
          foreach (IDimension measure in contextCube.Measures)
          {
            if (measure.Hierarchies != null)
            {
              hierarchy = measure.Hierarchies[hierarchyUniqueName];
              if (hierarchy != null)
              {
                return hierarchy;
              }
            }
          }
        }
      }

      IOlapDatabaseAlias contextAlias = structureContext as IOlapDatabaseAlias;
      if ((contextAlias != null) && (contextAlias.Cubes != null))
      {
        foreach (ICube cube in contextAlias.Cubes)
        {
          if (cube.Dimensions != null)
          {
            foreach (IDimension dimension in cube.Dimensions)
            {
              if (dimension.Hierarchies != null)
              {
                hierarchy = dimension.Hierarchies[hierarchyUniqueName];
                if (hierarchy != null)
                {
                  return hierarchy;
                }
              }
            }
          }

          if (cube.Measures != null)
          {
            foreach (IDimension measure in cube.Measures)
            {
              if (measure.Hierarchies != null)
              {
                hierarchy = measure.Hierarchies[hierarchyUniqueName];
                if (hierarchy != null)
                {
                  return hierarchy;
                }
              }
            }
          }
        }
      }

      IDatabaseAliases aliases = this._connection.OlapSubSystem.DatabaseAliases;
      foreach (IOlapDatabaseAlias alias in aliases)
      {
        if (alias != null && alias.Cubes != null)
        {
          foreach (ICube cube in alias.Cubes)
          {
            if (cube.Dimensions != null)
            {
              foreach (IDimension dimension in cube.Dimensions)
              {
                if (dimension.Hierarchies != null)
                {
                  hierarchy = dimension.Hierarchies[hierarchyUniqueName];
                  if (hierarchy != null)
                  {
                    return hierarchy;
                  }
                }
              }
            }

            if (cube.Measures != null)
            {
              foreach (IDimension measure in cube.Measures)
              {
                if (measure.Hierarchies != null)
                {
                  hierarchy = measure.Hierarchies[hierarchyUniqueName];
                  if (hierarchy != null)
                  {
                    return hierarchy;
                  }
                }
              }
            }
          }
        }
      }

      return hierarchy;
    }

    /// <summary>
    /// Gets the current hierarchy or the first hierarchy of the structure context
    /// </summary>
    /// <param name="hierarchyUniqueName">Current unique name of a hierarchy if any</param>
    /// <param name="structureContext">Current structure context such as dimension if any</param>
    /// <returns>Current hierarchy or a default one</returns>
    private IHierarchy DefaultHierarchy(string hierarchyUniqueName, object structureContext)
    {
      IHierarchy hierarchy;
      IDimension contextDimension = structureContext as IDimension;
      if (contextDimension != null)
      {
        if (contextDimension.Hierarchies != null)
        {
          hierarchy = contextDimension.Hierarchies[hierarchyUniqueName];
          if (hierarchy != null)
          {
            return hierarchy;
          }
          else
          {
            // A dimension context falls back to its first hierarchy, so the collection must not be
            // empty.
            return contextDimension.Hierarchies[0];
          }
        }
      }

      ICube contextCube = structureContext as ICube;
      // The remaining fallbacks take index 0 at each level, so every collection on that path must
      // be non-empty.
      if ((contextCube != null) && (contextCube.Dimensions != null))
      {
        foreach (IDimension dimension in contextCube.Dimensions)
        {
          hierarchy = dimension.Hierarchies[hierarchyUniqueName];
          if (hierarchy != null)
          {
            return hierarchy;
          }
        }

        // try first hierarchy of first dimension
        return contextCube.Dimensions[0].Hierarchies[0];
      }

      IOlapDatabaseAlias contextAlias = structureContext as IOlapDatabaseAlias;
      if ((contextAlias != null) && (contextAlias.Cubes != null))
      {
        foreach (ICube cube in contextAlias.Cubes)
        {
          foreach (IDimension dimension in cube.Dimensions)
          {
            hierarchy = dimension.Hierarchies[hierarchyUniqueName];
            if (hierarchy != null)
            {
              return hierarchy;
            }
          }
        }

        // try first hierarchy of first dimension of first cube
        return contextAlias.Cubes[0].Dimensions[0].Hierarchies[0];
      }

      IDatabaseAliases aliases = this._connection.OlapSubSystem.DatabaseAliases;
      foreach (IOlapDatabaseAlias alias in aliases)
      {
        if (alias != null && alias.Cubes != null)
        {
          foreach (ICube cube in alias.Cubes)
          {
            foreach (IDimension dimension in cube.Dimensions)
            {
              hierarchy = dimension.Hierarchies[hierarchyUniqueName];
              if (hierarchy != null)
              {
                return hierarchy;
              }
            }
          }
        }
      }

      // try first hierarchy of first dimension of first cube of any alias
      foreach (IOlapDatabaseAlias alias in aliases)
      {
        if ((alias != null) && (alias.Cubes != null))
        {
          return alias.Cubes[0].Dimensions[0].Hierarchies[0];
        }
      }

      return null;
    }

    /// <summary>
    /// Gets a level with current unique name or null
    /// </summary>
    /// <param name="levelUniqueName">Current unique name of a level if any</param>
    /// <param name="structureContext">Current structure context such as hierarchy if any</param>
    /// <returns>Level or null</returns>
    private ILevel FindLevel(string levelUniqueName, object structureContext)
    {
      if (string.IsNullOrEmpty(levelUniqueName))
      {
        return null;
      }

      IHierarchy contextHierarchy = structureContext as IHierarchy;
      // A hierarchy context restricts the search to that hierarchy, with no fallback.
      if ((contextHierarchy != null) && (contextHierarchy.Levels != null))
      {
        return contextHierarchy.Levels[levelUniqueName];
      }

      ILevel level = null;
      IDimension contextDimension = structureContext as IDimension;
      // Wider contexts search every hierarchy of every dimension, then the measure dimensions.
      if ((contextDimension != null) && (contextDimension.Hierarchies != null))
      {
        foreach (IHierarchy hierarchy in contextDimension.Hierarchies)
        {
          if (hierarchy.Levels != null)
          {
            level = hierarchy.Levels[levelUniqueName];
          }

          if (level != null)
          {
            return level;
          }
        }
      }

      ICube contextCube = structureContext as ICube;
      if (contextCube != null)
      {
        if (contextCube.Dimensions != null)
        {
          foreach (IDimension dimension in contextCube.Dimensions)
          {
            if (dimension.Hierarchies != null)
            {
              foreach (IHierarchy hierarchy in dimension.Hierarchies)
              {
                if (hierarchy.Levels != null)
                {
                  level = hierarchy.Levels[levelUniqueName];
                }

                if (level != null)
                {
                  return level;
                }
              }
            }
          }
        }

        if (contextCube.Measures != null)
        {
          foreach (IDimension measure in contextCube.Measures)
          {
            if (measure.Hierarchies != null)
            {
              foreach (IHierarchy hierarchy in measure.Hierarchies)
              {
                if (hierarchy.Levels != null)
                {
                  level = hierarchy.Levels[levelUniqueName];
                }

                if (level != null)
                {
                  return level;
                }
              }
            }
          }
        }
      }

      IOlapDatabaseAlias contextAlias = structureContext as IOlapDatabaseAlias;
      if ((contextAlias != null) && (contextAlias.Cubes != null))
      {
        foreach (ICube cube in contextAlias.Cubes)
        {
          if (cube.Dimensions != null)
          {
            foreach (IDimension dimension in cube.Dimensions)
            {
              if (dimension.Hierarchies != null)
              {
                foreach (IHierarchy hierarchy in dimension.Hierarchies)
                {
                  if (hierarchy.Levels != null)
                  {
                    level = hierarchy.Levels[levelUniqueName];
                  }

                  if (level != null)
                  {
                    return level;
                  }
                }
              }
            }
          }

          if (cube.Measures != null)
          {
            foreach (IDimension measure in cube.Measures)
            {
              if (measure.Hierarchies != null)
              {
                foreach (IHierarchy hierarchy in measure.Hierarchies)
                {
                  if (hierarchy.Levels != null)
                  {
                    level = hierarchy.Levels[levelUniqueName];
                  }

                  if (level != null)
                  {
                    return level;
                  }
                }
              }
            }
          }
        }
      }

      IDatabaseAliases aliases = this._connection.OlapSubSystem.DatabaseAliases;
      foreach (IOlapDatabaseAlias alias in aliases)
      {
        if (alias != null && alias.Cubes != null)
        {
          foreach (ICube cube in alias.Cubes)
          {
            if (cube.Dimensions != null)
            {
              foreach (IDimension dimension in cube.Dimensions)
              {
                if (dimension.Hierarchies != null)
                {
                  foreach (IHierarchy hierarchy in dimension.Hierarchies)
                  {
                    if (hierarchy.Levels != null)
                    {
                      level = hierarchy.Levels[levelUniqueName];
                    }

                    if (level != null)
                    {
                      return level;
                    }
                  }
                }
              }
            }

            if (cube.Measures != null)
            {
              foreach (IDimension measure in cube.Measures)
              {
                if (measure.Hierarchies != null)
                {
                  foreach (IHierarchy hierarchy in measure.Hierarchies)
                  {
                    if (hierarchy.Levels != null)
                    {
                      level = hierarchy.Levels[levelUniqueName];
                      if (level != null)
                      {
                        return level;
                      }
                    }
                  }
                }
              }
            }
          }
        }
      }

      return level;
    }

    /// <summary>
    /// Gets the current level or the first level of the structure context
    /// </summary>
    /// <param name="levelUniqueName">Current unique name of a level if any</param>
    /// <param name="structureContext">Current structure context such as hierarchy if any</param>
    /// <returns>Current level or a default one</returns>
    private ILevel DefaultLevel(string levelUniqueName, object structureContext)
    {
      ILevel level = null;
      IHierarchy contextHierarchy = structureContext as IHierarchy;
      if ((contextHierarchy != null) && (contextHierarchy.Levels != null))
      {
        level = contextHierarchy.Levels[levelUniqueName];

        if (level != null)
        {
          return level;
        }

        // Falls back to the hierarchy's first level; the Levels collection must not be empty.
        return contextHierarchy.Levels[0];
      }

      IDimension contextDimension = structureContext as IDimension;
      if ((contextDimension != null) && (contextDimension.Hierarchies != null))
      {
        foreach (IHierarchy hierarchy in contextDimension.Hierarchies)
        {
          level = hierarchy.Levels[levelUniqueName];

          if (level != null)
          {
            return level;
          }
        }

        // try first level
        return contextDimension.Hierarchies[0].Levels[0];
      }

      ICube contextCube = structureContext as ICube;
      if ((contextCube != null) && (contextCube.Dimensions != null))
      {
        foreach (IDimension dimension in contextCube.Dimensions)
        {
          foreach (IHierarchy hierarchy in dimension.Hierarchies)
          {
            level = hierarchy.Levels[levelUniqueName];

            if (level != null)
            {
              return level;
            }
          }
        }

        // try first level of first dimension
        return contextCube.Dimensions[0].Hierarchies[0].Levels[0];
      }

      IOlapDatabaseAlias contextAlias = structureContext as IOlapDatabaseAlias;
      if ((contextAlias != null) && (contextAlias.Cubes != null))
      {
        foreach (ICube cube in contextAlias.Cubes)
        {
          foreach (IDimension dimension in cube.Dimensions)
          {
            foreach (IHierarchy hierarchy in dimension.Hierarchies)
            {
              level = hierarchy.Levels[levelUniqueName];

              if (level != null)
              {
                return level;
              }
            }
          }
        }

        // try first level of first hierarchy of first dimension of first cube
        return contextAlias.Cubes[0].Dimensions[0].Hierarchies[0].Levels[0];
      }

      IDatabaseAliases aliases = this._connection.OlapSubSystem.DatabaseAliases;
      foreach (IOlapDatabaseAlias alias in aliases)
      {
        if (alias != null && alias.Cubes != null)
        {
          foreach (ICube cube in alias.Cubes)
          {
            foreach (IDimension dimension in cube.Dimensions)
            {
              foreach (IHierarchy hierarchy in dimension.Hierarchies)
              {
                level = hierarchy.Levels[levelUniqueName];

                if (level != null)
                {
                  return level;
                }
              }
            }
          }
        }
      }

      // try first level of first hierarchy of first dimension of first cube of any alias
      foreach (IOlapDatabaseAlias alias in aliases)
      {
        if ((alias != null) && (alias.Cubes != null))
        {
          return alias.Cubes[0].Dimensions[0].Hierarchies[0].Levels[0];
        }
      }

      return null;
    }

    /// <summary>
    /// Gets a set with current unique name or null
    /// </summary>
    /// <param name="setUniqueName">Current unique name of a set if any</param>
    /// <param name="structureContext">Current structure context such as dimension if any</param>
    /// <returns>Set or null</returns>
    private ISet FindSet(string setUniqueName, object structureContext)
    {
      if (string.IsNullOrEmpty(setUniqueName))
      {
        return null;
      }

      IDimension contextDimension = structureContext as IDimension;
      // A dimension context restricts the search to that dimension's sets, with no fallback.
      if ((contextDimension != null) && (contextDimension.Sets != null))
      {
        return contextDimension.Sets[setUniqueName];
      }

      ISet set = null;

      ICube contextCube = structureContext as ICube;
      if (contextCube != null)
      {
        if (contextCube.Dimensions != null)
        {
          foreach (IDimension dimension in contextCube.Dimensions)
          {
            if (dimension.Sets != null)
            {
              set = dimension.Sets[setUniqueName];
            }

            if (set != null)
            {
              return set;
            }
          }
        }

        if (contextCube.Measures != null)
        {
          foreach (IDimension measure in contextCube.Measures)
          {
            if (measure.Sets != null)
            {
              set = measure.Sets[setUniqueName];
            }

            if (set != null)
            {
              return set;
            }
          }
        }
      }

      IOlapDatabaseAlias contextAlias = structureContext as IOlapDatabaseAlias;
      if ((contextAlias != null) && (contextAlias.Cubes != null))
      {
        foreach (ICube cube in contextAlias.Cubes)
        {
          if (cube.Dimensions != null)
          {
            foreach (IDimension dimension in cube.Dimensions)
            {
              if (dimension.Sets != null)
              {
                set = dimension.Sets[setUniqueName];
              }

              if (set != null)
              {
                return set;
              }
            }
          }

          if (cube.Measures != null)
          {
            foreach (IDimension measure in cube.Measures)
            {
              if (measure.Sets != null)
              {
                set = measure.Sets[setUniqueName];
              }

              if (set != null)
              {
                return set;
              }
            }
          }
        }
      }

      IDatabaseAliases aliases = this._connection.OlapSubSystem.DatabaseAliases;
      foreach (IOlapDatabaseAlias alias in aliases)
      {
        if (alias != null && alias.Cubes != null)
        {
          foreach (ICube cube in alias.Cubes)
          {
            if (cube.Dimensions != null)
            {
              foreach (IDimension dimension in cube.Dimensions)
              {
                if (dimension.Sets != null)
                {
                  set = dimension.Sets[setUniqueName];
                }

                if (set != null)
                {
                  return set;
                }
              }
            }

            if (cube.Measures != null)
            {
              foreach (IDimension measure in cube.Measures)
              {
                if (measure.Sets != null)
                {
                  set = measure.Sets[setUniqueName];
                }

                if (set != null)
                {
                  return set;
                }
              }
            }
          }
        }
      }

      return null;
    }

    /// <summary>
    /// Gets the current first set of the structure context
    /// </summary>
    /// <param name="setUniqueName">Current unique name of a set if any</param>
    /// <param name="structureContext">Current structure context such as dimension if any</param>
    /// <returns>Current set or a default one</returns>
    private ISet DefaultSet(string setUniqueName, object structureContext)
    {
      ISet set;

      IDimension contextDimension = structureContext as IDimension;
      if ((contextDimension != null) && (contextDimension.Sets != null))
      {
        set = contextDimension.Sets[setUniqueName];
        if (set != null)
        {
          return set;
        }

        // Falls back to the first set, so the dimension must have one.
        return contextDimension.Sets[0];
      }

      ICube contextCube = structureContext as ICube;
      if ((contextCube != null) && (contextCube.Dimensions != null))
      {
        foreach (IDimension dimension in contextCube.Dimensions)
        {
          set = dimension.Sets[setUniqueName];
          if (set != null)
          {
            return set;
          }
        }

        // try first set of first dimension
        return contextCube.Dimensions[0].Sets[0];
      }

      IOlapDatabaseAlias contextAlias = structureContext as IOlapDatabaseAlias;
      if ((contextAlias != null) && (contextAlias.Cubes != null))
      {
        foreach (ICube cube in contextAlias.Cubes)
        {
          foreach (IDimension dimension in cube.Dimensions)
          {
            set = dimension.Sets[setUniqueName];
            if (set != null)
            {
              return set;
            }
          }
        }

        // try first set of first dimension of first cube
        return contextAlias.Cubes[0].Dimensions[0].Sets[0];
      }

      IDatabaseAliases aliases = this._connection.OlapSubSystem.DatabaseAliases;
      foreach (IOlapDatabaseAlias alias in aliases)
      {
        if (alias != null && alias.Cubes != null)
        {
          foreach (ICube cube in alias.Cubes)
          {
            foreach (IDimension dimension in cube.Dimensions)
            {
              set = dimension.Sets[setUniqueName];
              if (set != null)
              {
                return set;
              }
            }
          }
        }
      }

      // try first set of first dimension of first cube of any alias
      foreach (IOlapDatabaseAlias alias in aliases)
      {
        if ((alias != null) && (alias.Cubes != null))
        {
          foreach (ICube cube in alias.Cubes)
          {
            foreach (IDimension dimension in cube.Dimensions)
            {
              // The last fallback skips dimensions without sets and takes the first set found.
              if (dimension.Sets.Count > 0)
              {
                return dimension.Sets[0];
              }
            }
          }
        }
      }

      return null;
    }

    /// <summary>
    /// Gets a measure with current unique name or null
    /// </summary>
    /// <param name="measureUniqueName">Current unique name of a measure if any</param>
    /// <param name="structureContext">Current structure context such as cube if any</param>
    /// <returns>Measure or null</returns>
    private IDimension FindMeasure(string measureUniqueName, object structureContext)
    {
      if (string.IsNullOrEmpty(measureUniqueName))
      {
        return null;
      }

      ICube contextCube = structureContext as ICube;
      // A cube context restricts the search to that cube's measures, with no fallback.
      if ((contextCube != null) && (contextCube.Measures != null))
      {
        return contextCube.Measures[measureUniqueName];
      }

      IDimension measure = null;

      IOlapDatabaseAlias contextAlias = structureContext as IOlapDatabaseAlias;
      if ((contextAlias != null) && (contextAlias.Cubes != null))
      {
        foreach (ICube cube in contextAlias.Cubes)
        {
          if (cube.Measures != null)
          {
            measure = cube.Measures[measureUniqueName];

            if (measure != null)
            {
              return measure;
            }
          }
        }
      }

      IDatabaseAliases aliases = this._connection.OlapSubSystem.DatabaseAliases;
      foreach (IOlapDatabaseAlias alias in aliases)
      {
        if (alias.Cubes != null)
        {
          foreach (ICube cube in alias.Cubes)
          {
            if (cube.Measures != null)
            {
              measure = cube.Measures[measureUniqueName];

              if (measure != null)
              {
                return measure;
              }
            }
          }
        }
      }

      return null;
    }

    /// <summary>
    /// Gets the current first measure of the structure context
    /// </summary>
    /// <param name="measureUniqueName">Current unique name of a measure if any</param>
    /// <param name="structureContext">Current structure context such as cube if any</param>
    /// <returns>Current measure or a default one</returns>
    private IDimension DefaultMeasure(string measureUniqueName, object structureContext)
    {
      IDimension measure;

      ICube contextCube = structureContext as ICube;
      if ((contextCube != null) && (contextCube.Measures != null))
      {
        measure = contextCube.Measures[measureUniqueName];
        if (measure != null)
        {
          return measure;
        }

        // Falls back to the first measure, so the cube must have one.
        return contextCube.Measures[0];
      }

      IOlapDatabaseAlias contextAlias = structureContext as IOlapDatabaseAlias;
      if ((contextAlias != null) && (contextAlias.Cubes != null))
      {
        foreach (ICube cube in contextAlias.Cubes)
        {
          measure = cube.Measures[measureUniqueName];
          if (measure != null)
          {
            return measure;
          }
        }

        // try first set of first cube
        return contextAlias.Cubes[0].Measures[0];
      }

      IDatabaseAliases aliases = this._connection.OlapSubSystem.DatabaseAliases;
      foreach (IOlapDatabaseAlias alias in aliases)
      {
        if (alias != null && alias.Cubes != null)
        {
          foreach (ICube cube in alias.Cubes)
          {
            measure = cube.Measures[measureUniqueName];
            if (measure != null)
            {
              return measure;
            }
          }
        }
      }

      // try first set of first cube of any alias
      foreach (IOlapDatabaseAlias alias in aliases)
      {
        if ((alias != null) && (alias.Cubes != null))
        {
          return alias.Cubes[0].Measures[0];
        }
      }

      return null;
    }

    /// <summary>
    /// Gets the current first member of the first level or the unique name of default member of the first hierarchy
    /// </summary>
    /// <param name="memberUniqueName">Current unique name of a measure if any</param>
    /// <param name="structureContext">Current structure context such as cube if any</param>
    /// <returns>Current measure or a default one</returns>
    private string DefaultMember(string memberUniqueName, object structureContext)
    {
      IMemberDataReader members = null;
      string first = null;
      bool firstf = true;

      ILevel level = null;
      IHierarchy hierarchy = structureContext as IHierarchy;
      // Members are read from the hierarchy context, or from the level context when there is no
      // hierarchy.
      if (hierarchy != null)
      {
        members = hierarchy.Members;
      }
      else
      {
        level = structureContext as ILevel;
        if (level != null)
        {
          members = level.Members;
        }
      }

      if (members != null)
      {
        while (members.Read())
        {
          // The first member is recorded even when its unique name is empty.
          if (firstf)
          {
            // save first member
            first = members.MEMBER_UNIQUE_NAME;
            firstf = false;
          }

          if (members.MEMBER_UNIQUE_NAME == memberUniqueName)
          {
            members.Close();
            return memberUniqueName;
          }
        }

        // close reader!
        members.Close();

        // When the value is not found, a hierarchy yields its default member and a level yields
        // its first member. Example: level members "[L1]", "[L2]" and value "[X]" give "[L1]".
        if (hierarchy != null)
        {
          return hierarchy.DefaultMemberUniqueName;
        }

        if (level != null)
        {
          return first;
        }
      }

      // Null when the context is neither a hierarchy nor a level, or when there is no member
      // reader.
      return null;
    }

    /// <summary>
    /// Gets the variable value if possible or a report parameter value as string
    /// </summary>
    /// <param name="param">Report parameter</param>
    /// <returns>Value as string or empty</returns>
    private string GetValueString(IReportParameter param)
    {
      if ((param == null) || (param.Variable == null) || (param.Variable.InnerObject == null))
      {
        return string.Empty;
      }

      string value;

      // Editing reads the variable's current value; creating reads its default. A null value
      // becomes empty, and so does a missing variable.
      if (this._editExisting)
      {
        if (param.Variable.Type == ContextObjectType.ReportVariable)
        {
          value = (param.Variable.InnerObject as IReportVariable).Value;
        }
        else
        {
          value = (param.Variable.InnerObject as IVariable).Value;
        }
      }
      else
      {
        if (param.Variable.Type == ContextObjectType.ReportVariable)
        {
          value = (param.Variable.InnerObject as IReportVariable).DefaultValue;
        }
        else
        {
          value = (param.Variable.InnerObject as IVariable).DefaultValue;
        }
      }

      if (value == null)
      {
        return string.Empty;
      }

      return value;
    }

    /// <summary>
    /// Gets the variable value if possible or a report parameter value as string number
    /// </summary>
    /// <param name="parameter">Report parameter</param>
    /// <returns>Value as string number or empty</returns>
    private string GetValueStringAsNumber(IReportParameter parameter)
    {
      string value = this.GetValueString(parameter);
      return this.GetValueStringAsNumber(value);
    }

    /// <summary>
    /// Gets a string as string number
    /// </summary>
    /// <param name="value">Value as string</param>
    /// <returns>Value as string number or empty</returns>
    private string GetValueStringAsNumber(string value)
    {
      double number;

      // TryParse uses the current culture and returns the original text unchanged, so "12.50"
      // stays "12.50" while "" or "abc" becomes "0".
      if (double.TryParse(value, out number))
      {
        return value;
      }
      else
      {
        return "0";
      }
    }

    /// <summary>
    /// Handler for list selection changes
    /// </summary>
    /// <param name="sender">Sender, ignored</param>
    /// <param name="args">List arguments with event data</param>
    private void lvReportParameters_SelectionChanged(object sender, ListControlEventArgs args)
    {
      ReportParameterNodeData rpnData = args.Node.UserData as ReportParameterNodeData;
      IReportParameter parameter = rpnData.ReportParameter;

      // update description in label
      if (parameter.Description != null)
      {
        // Shows the localised description of the selected parameter, or nothing when it has none.
        this.labelDescription.Text = parameter.Description.LocalizedText;
      }
      else
      {
        this.labelDescription.Text = string.Empty;
      }
    }

    /// <summary>
    /// Document will be refreshed when user edit an node by double left click
    /// </summary>
    /// <param name="sender">Caller object</param>
    /// <param name="args">List controll event arguments with node information</param>
    private void lvReportParameters_NodeEditing(object sender, ListControlTreeCancelEventArgs args)
    {
      ReportParameterNodeData rpnData = args.Node.UserData as ReportParameterNodeData;
      IReportParameter parameter = rpnData.ReportParameter;
      // A combo cell that already holds a document only needs the shared browsers or docValues
      // reloaded and preselected for this row. Otherwise the document is assigned first through
      // SetParameterSubControlValue.
      ITreeNodeExt2 node = args.Node as ITreeNodeExt2;

      // initialize combo box with values and select them
      if (this.IsComboData(node))
      {
        // pre-selection
        this.DecideValueDocument(parameter, args.Node);
      }
      else
      {
        // SubControl in cell
        this.SetParameterSubControlValue(args.Node as ITreeNodeExt2, parameter);
      }
    }

    /// <summary>
    /// Document will be refreshed when user edit an node by double left click
    /// </summary>
    /// <param name="sender">Caller object</param>
    /// <param name="args">List controll event arguments with node information</param>
    private void lvReportParameters_NodeEdited(object sender, ListControlEventArgs args)
    {
      // Every completed edit goes through DoEditNode, which also cascades to child rows.
      this.DoEditNode(args.Node as ITreeNodeExt2);
    }

    /// <summary>
    /// Reacts on changes made by user
    /// </summary>
    /// <param name="node">List node to suit the edited  one</param>
    private void DoEditNode(ITreeNodeExt2 node)
    {
      // Handles one edited row. It reads the value from the cell text or from the shared browsers,
      // stores it as BrowserItem and NewVariableValue, then resets or defaults the dependent child
      // rows.
      ReportParameterNodeData rpnData = node.UserData as ReportParameterNodeData;

      // the parameter variable without any type -^)
      IReportParameter mainParam = rpnData.ReportParameter;

      // numbers?
      if (mainParam.Type == ReportParameterType.Numeric)
      {
        // would lead to a runtime exception if no number, so catch it
        try
        {
          string myStr = node.GetColumnText((int)ParameterSettingsPage.ColumnIDs.Value);
          double checkStr = System.Convert.ToDouble(myStr);
        }
        catch (System.FormatException)
        {
          node.SetColumnText((int)ParameterSettingsPage.ColumnIDs.Value, "0");
        }
        catch (System.InvalidCastException)
        {
          node.SetColumnText((int)ParameterSettingsPage.ColumnIDs.Value, "0");
        }
      }

      // if have a lookup list, get the value(== membername) from the HierarchyBrowser object
      if (mainParam.LookUpList != null)
      {
        // Every parameter with a lookup list takes its value from memberBrowser, whatever its
        // declared type, because DecideValueDocument attached memberBrowser for such rows.
        MemberBrowserDocumentBase.Member memberBrowserMember = this.memberBrowser.GetActiveMember();

        if (memberBrowserMember != null)
        {
          rpnData.BrowserItem = memberBrowserMember.UniqueName;
          rpnData.NewVariableValue = memberBrowserMember.UniqueName;
        }

        // now run through all the nodes and enable/disable them if required...
        this.UpdateListViewUI();

        // subparameters WILL change
        node.ExpandChildren(node.Level);

        // The early return skips the child reset below. Children of a lookup-list row keep their
        // values.
        return;
      }

      // what has changed?
      switch (mainParam.Type)
      {
        case ReportParameterType.Boolean:
        case ReportParameterType.Numeric:
        case ReportParameterType.Operator:
        case ReportParameterType.Text:
          {
            // Bool, Number, Operator and String rows take the cell text as is. Number text has
            // already been forced into a parseable form above.
            string valueString = node.GetColumnText((int)ParameterSettingsPage.ColumnIDs.Value);
            rpnData.BrowserItem = valueString;
            rpnData.NewVariableValue = valueString;
            break;
          }

        case ReportParameterType.Alias:
          {
            // ActiveItem is whatever the shared olapBrowser holds. This only matches the edited
            // row because NodeEditing prepared the browser for this same row.
            IDatabaseAlias alias = this.olapBrowser.ActiveItem as IDatabaseAlias;
            if (alias != null)
            {
              rpnData.BrowserItem = alias;
              rpnData.NewVariableValue = alias.UniqueName;
            }

            break;
          }

        case ReportParameterType.Cube:
          {
            ICube cube = this.olapBrowser.ActiveItem as ICube;
            if (cube != null)
            {
              rpnData.BrowserItem = cube;
              rpnData.NewVariableValue = cube.UniqueName;
            }

            break;
          }

        case ReportParameterType.Dimension:
          {
            IDimension dimension = this.olapBrowser.ActiveItem as IDimension;
            if (dimension != null)
            {
              rpnData.BrowserItem = dimension;
              rpnData.NewVariableValue = dimension.UniqueName;
            }

            break;
          }

        case ReportParameterType.Hierarchy:
          {
            IHierarchy hierarchy = this.olapBrowser.ActiveItem as IHierarchy;
            if (hierarchy != null)
            {
              rpnData.BrowserItem = hierarchy;
              rpnData.NewVariableValue = hierarchy.UniqueName;
            }

            break;
          }

        case ReportParameterType.Level:
          {
            ILevel level = this.olapBrowser.ActiveItem as ILevel;
            if (level != null)
            {
              rpnData.BrowserItem = level;
              rpnData.NewVariableValue = level.UniqueName;
            }

            break;
          }

        case ReportParameterType.MeasureDimension:
          {
            IDimension measure = this.olapBrowser.ActiveItem as IDimension;
            if (measure != null)
            {
              rpnData.BrowserItem = measure;
              rpnData.NewVariableValue = measure.UniqueName;
            }

            break;
          }

        case ReportParameterType.Set:
          {
            ISet set = this.olapBrowser.ActiveItem as ISet;
            if (set != null)
            {
              rpnData.BrowserItem = set;
              rpnData.NewVariableValue = set.UniqueName;
            }

            break;
          }

        case ReportParameterType.Member:
          {
            // Members are stored as unique-name strings, not as member objects.
            MemberBrowserDocumentBase.Member memberBrowserMember = this.memberBrowser.GetActiveMember();
            if (memberBrowserMember != null)
            {
              rpnData.BrowserItem = memberBrowserMember.UniqueName;
              rpnData.NewVariableValue = memberBrowserMember.UniqueName;
            }

            break;
          }

        case ReportParameterType.ExportService:
          {
            IExportService service = this.olapBrowser.ActiveItem as IExportService;
            if (service != null)
            {
              rpnData.BrowserItem = service;
              rpnData.NewVariableValue = service.UniqueName;
            }

            break;
          }
      }

      if (node.HasChildren)
      {
        // Each flag lets only the first matching child of its kind receive a default. That means
        // one hierarchy under a dimension or measure, one member and one level under a hierarchy,
        // and one member under a level. Later children of the same kind fall through to the last
        // branch and are blanked if they have no BrowserItem.
        bool changeDim = true;
        bool changeLevel = true;
        bool changeMember = true;
        bool changeLevelMember = true;
        INodeCollection childNodes = node.GetChilds(true);
        foreach (ITreeNodeExt2 child in childNodes)
        {
          ReportParameterNodeData childrpnData = child.UserData as ReportParameterNodeData;
          if (childrpnData == null)
          {
            continue;
          }

          IReportParameter childParam = childrpnData.ReportParameter;
          // Fixed children keep their values here. They are checked against the new parent value
          // in the second pass below.
          if ((childParam == null) || (childParam.Fixed))
          {
            continue;
          }

          // couldReset is computed from the flags left by earlier children. It is true only under
          // a Dimension parent after its first Hierarchy child has been handled (changeDim false)
          // and while changeMember is still true. changeMember turns false only under a Hierarchy
          // parent, so under a Dimension every later child keeps its BrowserItem. All other
          // non-fixed children lose it here before the branches below refill or blank them.
          bool couldReset = (rpnData.ReportParameter.Type == ReportParameterType.Dimension)
                             && (!changeDim)
                             && changeMember;
          if (!couldReset)
          {
            childrpnData.BrowserItem = null;
          }

          if (childParam.Type == ReportParameterType.Numeric)
          {
            child.SetColumnText((int)ParameterSettingsPage.ColumnIDs.Value, "0");
            childrpnData.NewVariableValue = "0";
          }
          else
          {
            // Only the first Hierarchy child of a Dimension or Measure parent gets the parent's
            // default hierarchy. changeDim is cleared before the null checks, so a failed lookup
            // still uses up that one chance.
            if ((childParam.Type == ReportParameterType.Hierarchy)
                && ((mainParam.Type == ReportParameterType.Dimension) || (mainParam.Type == ReportParameterType.MeasureDimension))
                && changeDim)
            {
              // hierarchy in dimension or measure
              changeDim = false;
              IDimension dim = rpnData.BrowserItem as IDimension;
              if (dim == null)
              {
                continue;
              }

              IHierarchy defaultHier = dim.Hierarchies[dim.DefaultHierarchyUniqueName];
              if (defaultHier == null)
              {
                continue;
              }

              childrpnData.NewVariableValue = defaultHier.UniqueName;
              childrpnData.BrowserItem = defaultHier;
              child.SetColumnText((int)ParameterSettingsPage.ColumnIDs.Value, defaultHier.DisplayName);

              // Without an active dimension in the browser, the child keeps the default hierarchy
              // just written but its own children are not cascaded.
              IDimension dimensionContext = this.olapBrowser.ActiveItem as IDimension;

              if (dimensionContext == null)
              {
                continue;
              }

              // The recursive DoEditNode reads olapBrowser.ActiveItem for a Hierarchy row, so the
              // default hierarchy must be selected before the call. Selecting dimensionContext
              // afterwards puts the shared browser back on the dimension the user picked.
              this.olapBrowser.SelectItem(defaultHier);

              // Update...
              this.DoEditNode(child);

              this.olapBrowser.SelectItem(dimensionContext);
              continue;
            }

            // The member child of a hierarchy gets the hierarchy's default member. The caption is
            // shown when one is found, otherwise the unique name, or an empty text if no hierarchy
            // is selected.
            if ((childParam.Type == ReportParameterType.Member) && (mainParam.Type == ReportParameterType.Hierarchy) && changeMember)
            {
              changeMember = false;

              string memberCaption = null;

              IHierarchy defaultHier = rpnData.BrowserItem as IHierarchy;
              if (defaultHier != null)
              {
                childrpnData.NewVariableValue = defaultHier.DefaultMemberUniqueName;
                childrpnData.BrowserItem = defaultHier.DefaultMemberUniqueName;
                memberCaption = defaultHier.GetMemberCaption(defaultHier.DefaultMemberUniqueName);
              }

              if (!string.IsNullOrEmpty(memberCaption))
              {
                child.SetColumnText((int)ParameterSettingsPage.ColumnIDs.Value, memberCaption);
              }
              else
              {
                child.SetColumnText((int)ParameterSettingsPage.ColumnIDs.Value, (defaultHier != null) ? defaultHier.DefaultMemberUniqueName : string.Empty);
              }

              child.OpenToRoot(true, false);
            }
            else if ((childParam.Type == ReportParameterType.Member) && (mainParam.Type == ReportParameterType.Level) && changeLevelMember)
            {
              // A member child of a level gets the level's first member (see
              // GetDefaultLevelMemberUniqueName).
              changeLevelMember = false;

              string memberUniqueName = string.Empty;
              string memberCaption = null;

              ILevel defaultLevel = rpnData.BrowserItem as ILevel;
              if (defaultLevel != null)
              {
                memberUniqueName = this.GetDefaultLevelMemberUniqueName(defaultLevel);
                childrpnData.NewVariableValue = memberUniqueName;
                childrpnData.BrowserItem = memberUniqueName;
                memberCaption = defaultLevel.Parent.GetMemberCaption(memberUniqueName);
              }

              if (!string.IsNullOrEmpty(memberCaption))
              {
                child.SetColumnText((int)ParameterSettingsPage.ColumnIDs.Value, memberCaption);
              }
              else
              {
                child.SetColumnText((int)ParameterSettingsPage.ColumnIDs.Value, memberUniqueName);
              }

              child.OpenToRoot(true, false);
            }
            else if ((childParam.Type == ReportParameterType.Level) && (mainParam.Type == ReportParameterType.Hierarchy) && changeLevel)
            {
              changeLevel = false;

              IHierarchy defaultHier = rpnData.BrowserItem as IHierarchy;
              if (defaultHier == null)
              {
                continue;
              }

              if ((defaultHier.Levels == null) || (defaultHier.Levels.Count <= 0))
              {
                continue;
              }

              // A level child of a hierarchy defaults to the first level. The guard above skips
              // hierarchies with no levels, so index 0 exists.
              ILevel defaultLevel = defaultHier.Levels[0];

              if (defaultLevel != null)
              {
                childrpnData.NewVariableValue = defaultLevel.UniqueName;
                childrpnData.BrowserItem = defaultLevel;
                child.SetColumnText((int)ParameterSettingsPage.ColumnIDs.Value, defaultLevel.DisplayName);

                IDimension dimensionContext = this.olapBrowser.ActiveItem as IDimension;
                if (dimensionContext != null)
                {
                  // Same pattern as for hierarchies: select the new level, let the recursive call
                  // read it as ActiveItem for the child row, then restore the previous selection.
                  this.olapBrowser.SelectItem(defaultLevel);

                  // Update...
                  this.DoEditNode(child);

                  this.olapBrowser.SelectItem(dimensionContext);
                }
                else
                {
                  // Only a dimension or hierarchy selection is restored. With any other active
                  // item the level child is set but not cascaded further.
                  IHierarchy hierarchyContext = this.olapBrowser.ActiveItem as IHierarchy;

                  if (hierarchyContext != null)
                  {
                    this.olapBrowser.SelectItem(defaultLevel);

                    // Update...
                    this.DoEditNode(child);

                    this.olapBrowser.SelectItem(hierarchyContext);
                  }
                }
              }
            }
            else if (childrpnData.BrowserItem == null)
            {
              // Any other child left without a BrowserItem is blanked on screen and in
              // NewVariableValue, so CheckReportParameters sees it as unset unless it is a String
              // or Member.
              child.SetColumnText((int)ParameterSettingsPage.ColumnIDs.Value, string.Empty);
              childrpnData.NewVariableValue = string.Empty;
            }
          }
        }

        // Second pass over direct children only, and only fixed ones. Their value cannot change,
        // so the new parent value must contain them instead.
        INodeCollection nodeChilds = node.GetChilds(false);

        foreach (ITreeNodeExt2 child in nodeChilds)
        {
          ReportParameterNodeData childrpnData = child.UserData as ReportParameterNodeData;
          if (childrpnData == null)
          {
            continue;
          }

          IReportParameter childParam = childrpnData.ReportParameter;
          if ((childParam == null) || (!childParam.Fixed))
          {
            // skip
            continue;
          }

          // ParentTest returns false for a null child value, so a fixed child without a resolved
          // object takes the reset branch with the "does not exist" message.
          if (this.ParentTest(rpnData.BrowserItem, childrpnData.BrowserItem))
          {
            // compatible, continue nodes
            this.ExpandToFirstEditableNodes(child);
          }
          else
          {
            // reset
            child.CollapseChildren();
            // On a mismatch the edited row's own value and display text are cleared, while the
            // fixed child keeps its value.
            rpnData.NewVariableValue = string.Empty;
            rpnData.BrowserItem = null;

            if (childrpnData.BrowserItem != null)
            {
              // object not from this parent
              this._connection.Parent.Messages.Information(Strings.ReportWizard_ObjectNotParent, childrpnData.NewVariableValue, rpnData.NewVariableValue);
            }
            else
            {
              // object does not exist
              this._connection.Parent.Messages.Information(Strings.ReportWizard_ObjectDoesNotExist, child.GetColumnText((int)ParameterSettingsPage.ColumnIDs.Value));
            }

            // empty display value
            node.SetColumnText((int)ParameterSettingsPage.ColumnIDs.Value, string.Empty);
          }
        }
      }

      // ...and refresh the lvwReportParameters
      this.UpdateListViewUI();

      // subparameters WILL change
      node.ExpandChildren(node.Level);
    }

    /// <summary>
    /// Gets the unique name of the first member of a level
    /// </summary>
    /// <param name="level">Level which first member must be returned</param>
    /// <returns>The unique name of the first member of a level</returns>
    private string GetDefaultLevelMemberUniqueName(ILevel level)
    {
      IMemberDataReader members = level.Members;
      // The result of Read is not checked. The caller relies on the level having at least one
      // member.
      members.Read();
      string result = members.MEMBER_UNIQUE_NAME;
      members.Close();
      return result;
    }

    /// <summary>
    /// Finds a parent/child relationship
    /// </summary>
    /// <param name="parent">Parent object</param>
    /// <param name="child">Child object</param>
    /// <returns>"true" if the objects have the parent/child relationship</returns>
    private bool ParentTest(object parent, object child)
    {
      if ((child == null) || (parent == null))
      {
        return false;
      }

      ReportParameterType parentType = ReportParameterType.Text;
      ReportParameterType childType = ReportParameterType.Text;

      IDatabaseAlias parentAlias = null;
      ICube parentCube = null;
      IDimension parentDimension = null;
      IHierarchy parentHierarchy = null;
      ILevel parentLevel = null;

      ICube childCube = null;
      IDimension childDimension = null;
      IExportService childService = null;
      IHierarchy childHierarchy = null;
      ILevel childLevel = null;
      ISet childSet = null;
      IMember childMember = null;

      Type[] onVisionTypes = new Type[8] 
      { 
        typeof(IDatabaseAlias), // 0
        typeof(ICube),     // 1
        typeof(IDimension),      // 2
        typeof(IExportService),    // 3
        typeof(IHierarchy), //4
        typeof(ILevel),      // 5
        typeof(ISet),       // 6
        typeof(IMember),    // 7
      };

      ReportParameterType[] parameterTypes = new ReportParameterType[8] 
      { 
        ReportParameterType.Alias, 
        ReportParameterType.Cube, 
        ReportParameterType.Dimension, 
        ReportParameterType.ExportService, 
        ReportParameterType.Hierarchy, 
        ReportParameterType.Level, 
        ReportParameterType.Set, 
        ReportParameterType.Member 
      };

      for (int i = 0; i < onVisionTypes.Length; i++)
      {
        // GetInterface matches by simple interface name. Later table entries overwrite earlier
        // ones, so an object that implements several listed interfaces takes the last matching
        // type in table order. Measures implement IDimension and therefore count as Dimension.
        if (parent.GetType().GetInterface(onVisionTypes[i].Name) != null)
        {
          parentType = parameterTypes[i];
        }

        if (child.GetType().GetInterface(onVisionTypes[i].Name) != null)
        {
          childType = parameterTypes[i];
        }
      }

      // Member values are kept as unique-name strings in BrowserItem, and strings match no listed
      // interface. Any pair involving them, or any type not in the table, passes without a check.
      if ((parentType == ReportParameterType.Text) || (childType == ReportParameterType.Text))
      {
        // no check
        return true;
      }

      // Sets, members and services cannot be parents of another value.
      if ((parentType == ReportParameterType.Set) || (parentType == ReportParameterType.Member) || (parentType == ReportParameterType.ExportService))
      {
        // no children
        return false;
      }

      // Two values of the same kind never nest.
      if (parentType == childType)
      {
        // single value in single node
        return false;
      }

      if ((childType == ReportParameterType.ExportService) && (parentType != ReportParameterType.Alias))
      {
        // service must be child of alias
        return false;
      }

      // A set may only sit under a dimension, and a service only under an alias.
      if ((childType == ReportParameterType.Set) && (parentType != ReportParameterType.Dimension))
      {
        // set must be child of dimension
        return false;
      }

      if ((parentType == ReportParameterType.Cube) && (childType == ReportParameterType.Alias))
      {
        // invalid
        return false;
      }

      if ((parentType == ReportParameterType.Dimension) && (childType == ReportParameterType.Alias))
      {
        // invalid
        return false;
      }

      if ((parentType == ReportParameterType.Dimension) && (childType == ReportParameterType.Cube))
      {
        // invalid
        return false;
      }

      if ((parentType == ReportParameterType.Hierarchy) && (childType == ReportParameterType.Alias))
      {
        // invalid
        return false;
      }

      if ((parentType == ReportParameterType.Hierarchy) && (childType == ReportParameterType.Cube))
      {
        // invalid
        return false;
      }

      if ((parentType == ReportParameterType.Hierarchy) && (childType == ReportParameterType.Dimension))
      {
        // invalid
        return false;
      }

      // A level may only contain members. The checks above reject every other upward pairing.
      if ((parentType == ReportParameterType.Level) && (childType != ReportParameterType.Member))
      {
        // invalid
        return false;
      }

      // Only the variable matching the detected type is filled. The IsParent dispatch below picks
      // the first non-null parent/child pair.
      switch (parentType)
      {
        case ReportParameterType.Alias:
          {
            parentAlias = parent as IOlapDatabaseAlias;
            break;
          }

        case ReportParameterType.Cube:
          {
            parentCube = parent as ICube;
            break;
          }

        case ReportParameterType.Dimension:
          {
            parentDimension = parent as IDimension;
            break;
          }

        case ReportParameterType.Hierarchy:
          {
            parentHierarchy = parent as IHierarchy;
            break;
          }

        case ReportParameterType.Level:
          {
            parentLevel = parent as ILevel;
            break;
          }
      }

      switch (childType)
      {
        case ReportParameterType.Cube:
          {
            childCube = child as ICube;
            break;
          }

        case ReportParameterType.Dimension:
          {
            childDimension = child as IDimension;
            break;
          }

        case ReportParameterType.ExportService:
          {
            childService = child as IExportService;
            break;
          }

        case ReportParameterType.Hierarchy:
          {
            childHierarchy = child as IHierarchy;
            break;
          }

        case ReportParameterType.Level:
          {
            childLevel = child as ILevel;
            break;
          }

        case ReportParameterType.Set:
          {
            childSet = child as ISet;
            break;
          }

        case ReportParameterType.Member:
          {
            childMember = child as IMember;
            break;
          }
      }

      // Alias parents are split into OLAP aliases, which hold cubes, and BIS aliases, which hold
      // export services.
      IOlapDatabaseAlias parentOlapAlias = parentAlias as IOlapDatabaseAlias;

      if (parentOlapAlias != null)
      {
        if (childCube != null)
        {
          return this.IsParent(parentOlapAlias, childCube);
        }

        if (childDimension != null)
        {
          return this.IsParent(parentOlapAlias, childDimension);
        }

        if (childHierarchy != null)
        {
          return this.IsParent(parentOlapAlias, childHierarchy);
        }

        if (childLevel != null)
        {
          return this.IsParent(parentOlapAlias, childLevel);
        }

        if (childSet != null)
        {
          return this.IsParent(parentOlapAlias, childSet);
        }

        if (childMember != null)
        {
          return this.IsParent(parentOlapAlias, childMember);
        }
      }

      IBISDatabaseAlias parentBISAlias = parentAlias as IBISDatabaseAlias;

      if ((parentBISAlias != null) && (childService != null))
      {
        return this.IsParent(parentBISAlias, childService);
      }

      if (parentCube != null)
      {
        if (childDimension != null)
        {
          return this.IsParent(parentCube, childDimension);
        }

        if (childHierarchy != null)
        {
          return this.IsParent(parentCube, childHierarchy);
        }

        if (childLevel != null)
        {
          return this.IsParent(parentCube, childLevel);
        }

        if (childSet != null)
        {
          return this.IsParent(parentCube, childSet);
        }

        if (childMember != null)
        {
          return this.IsParent(parentCube, childMember);
        }
      }

      if (parentDimension != null)
      {
        if (childHierarchy != null)
        {
          return this.IsParent(parentDimension, childHierarchy);
        }

        if (childLevel != null)
        {
          return this.IsParent(parentDimension, childLevel);
        }

        if (childSet != null)
        {
          return this.IsParent(parentDimension, childSet);
        }

        if (childMember != null)
        {
          return this.IsParent(parentDimension, childMember);
        }
      }

      if (parentHierarchy != null)
      {
        if (childLevel != null)
        {
          return this.IsParent(parentHierarchy, childLevel);
        }

        if (childMember != null)
        {
          return this.IsParent(parentHierarchy, childMember);
        }
      }

      if ((parentLevel != null) && (childMember != null))
      {
        return this.IsParent(parentLevel, childMember);
      }

      return false;
    }

    /// <summary>
    /// Finds a parent/child relationship of both objects
    /// </summary>
    /// <param name="level">First object</param>
    /// <param name="element">Second object</param>
    /// <returns>"true" if the objects have the parent/child relationship</returns>
    private bool IsParent(ILevel level, IMember element)
    {
      if ((level != null) && (element != null))
      {
        // Membership is a full scan of the level's members. The reader is closed on both the found
        // and the not-found path.
        IMemberDataReader members = level.Members;
        while (members.Read())
        {
          if (element.UniqueName == members.MEMBER_UNIQUE_NAME)
          {
            members.Close();
            return true;
          }
        }

        // close reader!
        members.Close();
      }

      return false;
    }

    /// <summary>
    /// Finds a parent/child relationship of both objects
    /// </summary>
    /// <param name="hierarchy">First object</param>
    /// <param name="element">Second object</param>
    /// <returns>"true" if the objects have the parent/child relationship</returns>
    private bool IsParent(IHierarchy hierarchy, IMember element)
    {
      if ((hierarchy != null) && (element != null))
      {
        // Full scan of all hierarchy members; the reader is closed on every path.
        IMemberDataReader members = hierarchy.Members;
        while (members.Read())
        {
          if (element.UniqueName == members.MEMBER_UNIQUE_NAME)
          {
            members.Close();
            return true;
          }
        }

        // close reader!
        members.Close();
      }

      return false;
    }

    /// <summary>
    /// Finds a parent/child relationship of both objects
    /// </summary>
    /// <param name="hierarchy">First object</param>
    /// <param name="level">Second object</param>
    /// <returns>"true" if the objects have the parent/child relationship</returns>
    private bool IsParent(IHierarchy hierarchy, ILevel level)
    {
      if ((hierarchy != null) && (level != null))
      {
        // A level belongs to a hierarchy only if it is that exact hierarchy instance's child.
        if ((level != null) && (level.Parent == hierarchy))
        {
          return true;
        }
      }

      return false;
    }

    /// <summary>
    /// Finds a parent/child relationship of both objects
    /// </summary>
    /// <param name="dimension">First object</param>
    /// <param name="hierarchy">Second object</param>
    /// <returns>"true" if the objects have the parent/child relationship</returns>
    private bool IsParent(IDimension dimension, IHierarchy hierarchy)
    {
      if ((dimension != null) && (hierarchy != null))
      {
        if (hierarchy.Parent == dimension)
        {
          return true;
        }
      }

      return false;
    }

    /// <summary>
    /// Finds a parent/child relationship of both objects
    /// </summary>
    /// <param name="dimension">First object</param>
    /// <param name="level">Second object</param>
    /// <returns>"true" if the objects have the parent/child relationship</returns>
    private bool IsParent(IDimension dimension, ILevel level)
    {
      if ((dimension != null) && (level != null))
      {
        // level.Parent is the hierarchy and its Parent the dimension.
        if (level.Parent.Parent == dimension)
        {
          return true;
        }
      }

      return false;
    }

    /// <summary>
    /// Finds a parent/child relationship of both objects
    /// </summary>
    /// <param name="dimension">First object</param>
    /// <param name="set">Second object</param>
    /// <returns>"true" if the objects have the parent/child relationship</returns>
    private bool IsParent(IDimension dimension, ISet set)
    {
      if ((dimension != null) && (set != null))
      {
        string dimensionUniqueName = set.DimensionUniqueName;
        // Sets carry only their dimension's unique name, so ownership is checked by ordinal name
        // equality, not by identity.
        if (dimension.UniqueName.Equals(dimensionUniqueName))
        {
          return true;
        }
      }

      return false;
    }

    /// <summary>
    /// Finds a parent/child relationship of both objects
    /// </summary>
    /// <param name="dimension">First object</param>
    /// <param name="element">Second object</param>
    /// <returns>"true" if the objects have the parent/child relationship</returns>
    private bool IsParent(IDimension dimension, IMember element)
    {
      if ((dimension != null) && (element != null))
      {
        // A dimension contains a member if any of its hierarchies lists it.
        foreach (IHierarchy hierarchy in dimension.Hierarchies)
        {
          if (this.IsParent(hierarchy, element))
          {
            return true;
          }
        }
      }

      return false;
    }

    /// <summary>
    /// Finds a parent/child relationship of both objects
    /// </summary>
    /// <param name="alias">First object</param>
    /// <param name="cube">Second object</param>
    /// <returns>"true" if the objects have the parent/child relationship</returns>
    private bool IsParent(IOlapDatabaseAlias alias, ICube cube)
    {
      // Cube membership is tested by unique-name lookup in the alias's cube collection.
      return (alias != null) && (alias.Cubes != null) && (cube != null) && (alias.Cubes[cube.UniqueName] != null);
    }

    /// <summary>
    /// Finds a parent/child relationship of both objects
    /// </summary>
    /// <param name="alias">First object</param>
    /// <param name="dimension">Second object</param>
    /// <returns>"true" if the objects have the parent/child relationship</returns>
    private bool IsParent(IOlapDatabaseAlias alias, IDimension dimension)
    {
      if ((alias != null) && (alias.Cubes != null) && (dimension != null))
      {
        // dimension.Parent is the cube and its Parent the alias. == on interface references
        // compares identity, so the alias must be the same instance the model hands out.
        if (dimension.Parent.Parent == alias)
        {
          return true;
        }
      }

      return false;
    }

    /// <summary>
    /// Finds a parent/child relationship of both objects
    /// </summary>
    /// <param name="alias">First object</param>
    /// <param name="hierarchy">Second object</param>
    /// <returns>"true" if the objects have the parent/child relationship</returns>
    private bool IsParent(IOlapDatabaseAlias alias, IHierarchy hierarchy)
    {
      if ((alias != null) && (alias.Cubes != null) && (hierarchy != null))
      {
        // Walks hierarchy to dimension to cube to alias and compares identity.
        if (hierarchy.Parent.Parent.Parent == alias)
        {
          return true;
        }
      }

      return false;
    }

    /// <summary>
    /// Finds a parent/child relationship of both objects
    /// </summary>
    /// <param name="alias">First object</param>
    /// <param name="level">Second object</param>
    /// <returns>"true" if the objects have the parent/child relationship</returns>
    private bool IsParent(IOlapDatabaseAlias alias, ILevel level)
    {
      if ((alias != null) && (alias.Cubes != null) && (level != null))
      {
        // Walks level to hierarchy to dimension to cube to alias and compares identity.
        if (level.Parent.Parent.Parent.Parent == alias)
        {
          return true;
        }
      }

      return false;
    }

    /// <summary>
    /// Finds a parent/child relationship of both objects
    /// </summary>
    /// <param name="alias">First object</param>
    /// <param name="set">Second object</param>
    /// <returns>"true" if the objects have the parent/child relationship</returns>
    private bool IsParent(IOlapDatabaseAlias alias, ISet set)
    {
      if ((alias != null) && (alias.Cubes != null) && (set != null))
      {
        string dimensionUniqueName = set.DimensionUniqueName;
        // A set without a dimension name belongs to no alias.
        if (!string.IsNullOrEmpty(dimensionUniqueName))
        {
          foreach (ICube cube in alias.Cubes)
          {
            // Both regular dimensions and measure dimensions of every cube are searched for the
            // set's dimension.
            if (cube.Dimensions[dimensionUniqueName] != null)
            {
              return true;
            }
            else if (cube.Measures[dimensionUniqueName] != null)
            {
              return true;
            }
          }
        }
      }

      return false;
    }

    /// <summary>
    /// Finds a parent/child relationship of both objects
    /// </summary>
    /// <param name="alias">First object</param>
    /// <param name="element">Second object</param>
    /// <returns>"true" if the objects have the parent/child relationship</returns>
    private bool IsParent(IOlapDatabaseAlias alias, IMember element)
    {
      if ((alias != null) && (alias.Cubes != null) && (element != null))
      {
        foreach (ICube cube in alias.Cubes)
        {
          foreach (IDimension dimension in cube.Dimensions)
          {
            foreach (IHierarchy hierarchy in dimension.Hierarchies)
            {
              // Scans every member of every hierarchy in every cube of the alias, so the cost
              // grows with the whole alias.
              IMemberDataReader members = hierarchy.Members;
              while (members.Read())
              {
                if (members.MEMBER_UNIQUE_NAME == element.UniqueName)
                {
                  // close reader!
                  members.Close();
                  return true;
                }
              }

              // close reader!
              members.Close();
            }
          }

          // Measure dimensions are scanned the same way after the regular dimensions.
          foreach (IDimension dimension in cube.Measures)
          {
            foreach (IHierarchy hierarchy in dimension.Hierarchies)
            {
              IMemberDataReader members = hierarchy.Members;
              while (members.Read())
              {
                if (members.MEMBER_UNIQUE_NAME == element.UniqueName)
                {
                  // close reader!
                  members.Close();
                  return true;
                }
              }

              // close reader!
              members.Close();
            }
          }
        }
      }

      return false;
    }

    /// <summary>
    /// Finds a parent/child relationship of both objects
    /// </summary>
    /// <param name="alias">First object</param>
    /// <param name="service">Second object</param>
    /// <returns>"true" if the objects have the parent/child relationship</returns>
    private bool IsParent(IBISDatabaseAlias alias, IExportService service)
    {
      if ((alias != null) && (service != null))
      {
        // The service's group must belong to this exact alias instance.
        if ((service.Parent != null) && (service.Parent.Alias == alias))
        {
          return true;
        }
      }

      return false;
    }

    /// <summary>
    /// Finds a parent/child relationship of both objects
    /// </summary>
    /// <param name="cube">First object</param>
    /// <param name="dimension">Second object</param>
    /// <returns>"true" if the objects have the parent/child relationship</returns>
    private bool IsParent(ICube cube, IDimension dimension)
    {
      // Direct identity check on the dimension's owning cube.
      return (cube != null) && (dimension != null) && (dimension.Parent == cube);
    }

    /// <summary>
    /// Finds a parent/child relationship of both objects
    /// </summary>
    /// <param name="cube">First object</param>
    /// <param name="hierarchy">Second object</param>
    /// <returns>"true" if the objects have the parent/child relationship</returns>
    private bool IsParent(ICube cube, IHierarchy hierarchy)
    {
      // hierarchy.Parent is the dimension and its Parent the cube.
      return (cube != null) && (hierarchy != null) && (hierarchy.Parent.Parent == cube);
    }

    /// <summary>
    /// Finds a parent/child relationship of both objects
    /// </summary>
    /// <param name="cube">First object</param>
    /// <param name="level">Second object</param>
    /// <returns>"true" if the objects have the parent/child relationship</returns>
    private bool IsParent(ICube cube, ILevel level)
    {
      // Walks level to hierarchy to dimension to cube.
      return (cube != null) && (level != null) && (level.Parent.Parent.Parent == cube);
    }

    /// <summary>
    /// Finds a parent/child relationship of both objects
    /// </summary>
    /// <param name="cube">First object</param>
    /// <param name="set">Second object</param>
    /// <returns>"true" if the objects have the parent/child relationship</returns>
    private bool IsParent(ICube cube, ISet set)
    {
      if ((cube != null) && (set != null))
      {
        // Regular dimensions are checked before measure dimensions.
        foreach (IDimension dimension in cube.Dimensions)
        {
          if (this.IsParent(dimension, set))
          {
            return true;
          }
        }

        foreach (IDimension dimension in cube.Measures)
        {
          if (this.IsParent(dimension, set))
          {
            return true;
          }
        }
      }

      return false;
    }

    /// <summary>
    /// Finds a parent/child relationship of both objects
    /// </summary>
    /// <param name="cube">First object</param>
    /// <param name="element">Second object</param>
    /// <returns>"true" if the objects have the parent/child relationship</returns>
    private bool IsParent(ICube cube, IMember element)
    {
      if ((cube != null) && (element != null))
      {
        foreach (IDimension dimension in cube.Dimensions)
        {
          if (this.IsParent(dimension, element))
          {
            return true;
          }
        }

        foreach (IDimension dimension in cube.Measures)
        {
          if (this.IsParent(dimension, element))
          {
            return true;
          }
        }
      }

      return false;
    }

    /// <summary>
    /// Shows a dialog to change the variable value as plain string
    /// </summary>
    /// <param name="sender">Sender object</param>
    /// <param name="e">Event for sub control</param>
    private void lvReportParameters_ButtonSubControlClick(object sender, ListControlTreeEventArgs e)
    {
      ITreeNodeExt2 node = e.Node as ITreeNodeExt2;
      // The dialog starts from the cell's current text.
      string columnText = node.GetColumnText(e.CurrentColumnID);

      using (CustomDataDialog dialog = new CustomDataDialog(this._connection))
      {
        dialog.SetStyleEditor(false);
        dialog.MultipleSelection = false;
        CustomData customDataParams = new CustomData();
        customDataParams.ID = string.Empty;
        customDataParams.Type = CustomDataType.Text;
        customDataParams.Text = columnText;
        CustomDataCollection cdc = new CustomDataCollection();
        cdc.Add(customDataParams);
        dialog.CustomDataCollection = cdc;
        dialog.Text = Strings.ReportWizard_EditVariableValue;

        if (dialog.ShowDialog(this._connection.Parent.MainWindow) == DialogResult.OK)
        {
          ICustomData resultData = dialog.CustomDataCollection[0];
          columnText = resultData.Text;
        }
      }

      // On Cancel the original text is written back unchanged. DoEditNode runs either way.
      node.SetColumnText(e.CurrentColumnID, columnText);

      this.DoEditNode(node);
    }

    /// <summary>
    /// Checks all parameters of the report
    /// </summary>
    /// <returns>"true" if all parameters are set with values</returns>
    private bool CheckReportParameters()
    {
      foreach (ITreeNodeExt2 child in this.ldReportParameters.RootNode.GetChilds(true))
      {
        ReportParameterType type = (child.UserData as ReportParameterNodeData).ReportParameter.Type;
        // The displayed text is checked, not NewVariableValue. String and Member rows may be
        // empty; any other empty row counts as unset.
        if ((child.GetColumnText((int)ParameterSettingsPage.ColumnIDs.Value).Length == 0) && (type != ReportParameterType.Text) && (type != ReportParameterType.Member))
        {
          return false;
        }
      }

      return true;
    }

    /// <summary>
    /// Checks if a string is a valid operator
    /// </summary>
    /// <param name="value">String with value</param>
    /// <returns>"true" if its a valid operator else "false"</returns>
    private bool IsOperator(string value)
    {
      // The operator texts here must match the entries added to docValues in DecideValueDocument.
      return (value == "<") || (value == "=<") || (value == "=") || (value == "<>") || (value == ">=") || (value == ">");
    }

    /// <summary>
    /// Update the list view UI
    /// </summary>
    private void UpdateListViewUI()
    {
      foreach (ITreeNodeExt2 node in this.ldReportParameters.RootNode.GetChilds(true))
      {
        // A row with children but no value disables its whole subtree.
        if ((node.GetColumnText((int)ParameterSettingsPage.ColumnIDs.Value).Length == 0) && node.HasChildren)
        {
          // kind of unset variable: disable subtree
          foreach (ITreeNode subNode in node.GetChilds(true))
          {
            subNode.Disabled = true;
          }

          continue;
        }

        foreach (ITreeNodeExt2 subNode in node.GetChilds(true))
        {
          ITreeNode parent = subNode.Parent as ITreeNode;
          // subParameter belongs to subNode's parent row, not to subNode.
          IReportParameter subParameter = (parent.UserData as ReportParameterNodeData).ReportParameter;

          // check for top level value: if not set disable subtree
          if (parent != null && subParameter != null)
          {
            ITreeNodeExt2 topLevel = parent.Parent as ITreeNodeExt2;
            // When that parent is fixed and its own parent row has no value, subNode's enabled
            // state is left unchanged.
            if ((topLevel != null)
                && (topLevel != this.ldReportParameters.RootNode)
                && (topLevel.GetColumnText((int)ParameterSettingsPage.ColumnIDs.Value).Length == 0)
                && (subParameter.Fixed))
            {
              continue;
            }
          }

          // every thing is fine, so enable node
          if (!subNode.HasErrors)
          {
            // Rows with errors stay disabled.
            subNode.Disabled = false;
          }
        }
      }
    }

    /// <summary>
    /// Applies the variable values to variables
    /// </summary>
    private void ApplyNewVariableValues()
    {
      foreach (ITreeNode node in this.ldReportParameters.RootNode.GetChilds(true))
      {
        ReportParameterNodeData rpnData = node.UserData as ReportParameterNodeData;
        // Null means nothing was staged; an empty string is still written.
        if ((rpnData == null) || (rpnData.NewVariableValue == null))
        {
          continue;
        }

        IReportParameter param = rpnData.ReportParameter;
        // Rows without a variable were flagged with an error when built and are skipped.
        if ((param == null) || (param.Variable == null) || (param.Variable.InnerObject == null))
        {
          continue;
        }

        if (param.Variable.Type == ContextObjectType.ReportVariable)
        {
          IReportVariable variable = param.Variable.InnerObject as IReportVariable;
          if (variable != null)
          {
            // An edited report changes only the current value; a new report sets value and
            // default.
            if (this._editExisting)
            {
              variable.Value = rpnData.NewVariableValue;
            }
            else
            {
              variable.Value = variable.DefaultValue = rpnData.NewVariableValue;
            }

            // Clearing is only possible when the box is shown, which requires Write permission.
            if (this.clearAllCheckBox.Visible && this.clearAllCheckBox.Checked)
            {
              // reset value
              if ((!variable.IsSystemVariable) || variable.IsSystemUserVariable)
              {
                this._pageData.Report.CheckOut();
                // The chosen value is copied into the default and stored at once, before
                // ClearAllValues removes earlier values. The report is checked out first.
                variable.DefaultValue = variable.Value;

                // variables must be directly updated
                variable.Update();

                // remove all earlier values
                variable.ClearAllValues();
              }
            }
            else
            {
              // Without the clear-all option, both Value and DefaultValue end up as the new value,
              // whatever _editExisting is.
              variable.Value = variable.DefaultValue = rpnData.NewVariableValue;
            }
          }
        }
        else
        {
          // Any variable that is not a report variable is treated as an IVariable.
          IVariable variable = param.Variable.InnerObject as IVariable;
          if (variable != null)
          {
            if (this._editExisting)
            {
              variable.Value = rpnData.NewVariableValue;
            }
            else
            {
              variable.Value = variable.DefaultValue = rpnData.NewVariableValue;
            }

            if (this.clearAllCheckBox.Visible && this.clearAllCheckBox.Checked)
            {
              // reset value
              if ((!variable.IsSystemVariable) || variable.IsSystemUserVariable)
              {
                this._pageData.Report.CheckOut();
                variable.DefaultValue = variable.Value;

                // variables must be directly updated
                variable.Update();

                // remove all earlier values
                variable.ClearAllValues();
              }
            }
            else
            {
              variable.Value = variable.DefaultValue = rpnData.NewVariableValue;
            }
          }
        }
      }
    }
    #endregion
  }
}
