/*
 * Dialog for editing a report's parameter tree, its lookup lists and available styles, and, for a
 * template, its long description. The constructor picks the IReportParameters for the report's
 * type and builds three shared combo sources: context variables, parameter types and OLAP lists.
 * It then mirrors the parameter tree into ldReportParamsDoc, where each row's UserData is its
 * IReportParameter. Cell edits and toolbar moves change the model and the list view together. New
 * names and descriptions wait in CachedStrings and reach the project string table only in
 * buttonOK_Click, while Cancel calls Refresh on the parameters. Auto-fill clears everything and
 * rebuilds parameters from the report's lists and spreadsheet, dropping system-variable and
 * duplicate parameters and restoring earlier names and descriptions by variable.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using QuaneRaControls;
using QuateTo.Controls;
using QuateTo.ObjectModel;
using QuateTo.Tools;
using QuateTo.Tools.Xml;
using AlnoLix.ObjectModel;
using EltaNor.Common;
using EltaNor.ObjectModel;
using EltaNor.ObjectModel.bridaLor;
using ReportType = EltaNor.ObjectModel.bridaLor.ReportType;
using IReport = EltaNor.ObjectModel.bridaLor.IReport;
using EltaNor.ObjectModel.bridaLor.Engine;
using EltaNor.Forms;
using EltaNor.Controls;
using EvroLix.Application;
using EvroLix.Forms.Resources;
using ToolbarBuilder = ZalneZa.Common.UserInterface.Controls.ToolbarBuilder;

namespace EvroLix.Forms
{
	public class ReportParametersForm : Form
	{
		#region private strings

		/// <summary>
		/// Key prefix for names typed in the name cell or derived from a newly mapped variable; the
		/// key is the prefix plus the row text, e.g. "ParamName_" followed by the variable's unique
		/// name.
		/// </summary>
		private const String paramNamePrefix = "ParamName_";
		private const String paramDescPrefix = "ParamDesc_";
		private const String templateDescPrefix = "TemplateDesc_";
		/// <summary>
		/// Analyse puts a session mark between this prefix and the variable's unique name, and
		/// FillInReportParameters does the same with paramRecreatedNamePrefix, so keys from
		/// different auto-fill runs differ.
		/// </summary>
		private const String fromAnalyserPrefix = "AnalyserOut_";
		private const String paramRecreatedNamePrefix = "ParamNameRestored_";

		/// <summary>
		/// Limits how much of a description goes into a cached string's key; the full text stays as
		/// the localized text. A 26-character description such as "Quarterly sales per region"
		/// gives the key "ParamDesc_Quarterly sales per regio".
		/// </summary>
		private const Int32 nameLengthLimit = 25;
		#endregion

		#region private enum

		/// <summary>
		/// Collects strings created in this dialog without adding them to the project string table.
		/// ApplyToProjectStrings, called from buttonOK_Click, turns each entry into a project
		/// string and assigns it to its parameter or to the template description.
		/// </summary>
		class CachedStrings
		{
			private List<CachedString> _cachedStrings;
			private IStrings _projectStrings;

			protected internal CachedStrings(IStrings projectStrings)
			{
				_projectStrings = projectStrings;
				_cachedStrings = new List<CachedString>();
			}

			/// <summary>
			/// Returns the new entry so the caller can assign it at once to a Name, Description or
			/// UserDescription; the list view then reads its LocalizedText until the entry is
			/// applied.
			/// </summary>
			public IString Add(String name, String text, IReportParameter parameter, StringUsage usage)
			{
				CachedString str = new CachedString(name, text, parameter, usage);
				_cachedStrings.Add(str);
				return str;
			}

			public void Clear()
			{
				_cachedStrings.Clear();
			}

			/// <summary>
			/// Strings that did not come from Add, such as ones picked in the string table, and
			/// null are ignored, so callers can pass whatever a property holds before replacing it.
			/// </summary>
			public void Delete(IString str)
			{
				if (str == null || !(str is CachedString))
					return;

				_cachedStrings.Remove(str as CachedString);
			}

			/// <summary>
			/// Adds the entries to the project strings in insertion order and routes each result by
			/// its usage. TemplateDescription entries are created with a null Parameter and go to
			/// the passed reportParameters instead. The list itself is not cleared here.
			/// </summary>
			protected internal void ApplyToProjectStrings(IReportParameters reportParameters)
			{
				foreach (CachedString str in _cachedStrings)
				{
					IString projectString = _projectStrings.Add(str.Name, str.LocalizedText);
					switch (str.StringUsage)
					{
						case StringUsage.ParameterDescription:
							str.Parameter.Description = projectString;
							break;
						case StringUsage.ParameterName:
							str.Parameter.Name = projectString;
							break;
						case StringUsage.TemplateDescription:
							reportParameters.UserDescription = projectString;
							break;
					}
				}
			}
		}

		/// <summary>
		/// IString that carries only a name, text, target parameter and usage. Name, LocalizedText
		/// and Update work on these fields; the other members return fixed values, and Description,
		/// History, Texts, Overwrite, Refresh and UndoCheckOut throw, so code that reaches those on
		/// a cached entry gets an exception.
		/// </summary>
		class CachedString : IString
		{
			private String _name;
			private String _text;
			private IReportParameter _parameter;
			private StringUsage _usage;

			internal CachedString(String name, String text, IReportParameter parameter, StringUsage usage)
			{
				_name = name;
				_text = text;
				_parameter = parameter;
				_usage = usage;
			}

			public IReportParameter Parameter
			{
				get
				{
					return _parameter;
				}
			}

			public StringUsage StringUsage
			{
				get
				{
					return _usage;
				}
			}

			#region IString Members

			public bool CanCheckOut(CheckOutFlag flag)
			{
				return false;
			}

			public bool CheckIn()
			{
				return false;
			}

			public bool CheckIn(string comment)
			{
				return false;
			}

			public bool CheckOut()
			{
				return false;
			}

			public IContextObject ContextObject
			{
				get { return null; }
			}

			public void Copy(XmlBuilder builder, bool special)
			{
			}

			public void Copy(XmlBuilder builder)
			{
			}

			public ILanguage DefaultLanguage
			{
				get { return null; }
			}

			public bool Delete()
			{
				return false;
			}

			public event EventHandler<EventArgs> Deleted;

			public string Description
			{
				get
				{
					throw new Exception("The method or operation is not implemented.");
				}
				set
				{
					throw new Exception("The method or operation is not implemented.");
				}
			}

			public IHistoryCollection History
			{
				get { throw new Exception("The method or operation is not implemented."); }
			}

			public Guid ID
			{
				get { return Guid.Empty; }
			}

			public bool IsDeleted
			{
				get { return false; }
			}

			public bool IsNew
			{
				get { return false; }
			}

			public bool HasNewParent
			{
				get { return false; }
			}

			public String CheckedOutBy
			{
				get { return null; }
			}

			public CheckStatus CheckStatus
			{
				get { return CheckStatus.CheckedIn; }
			}

			public ObjectPermissionAccess Permission
			{
				get { return ObjectPermissionAccess.Read; }
			}

			/// <summary>
			/// Edit handlers write new cell text here when a parameter's name or description is
			/// still a cached entry; ApplyToProjectStrings later copies this text into the project
			/// string.
			/// </summary>
			public String LocalizedText
			{
				get
				{
					return _text;
				}
				set
				{
					_text = value;
				}
			}

			public string Name
			{
				get
				{
					return _name;
				}
				set
				{
					_name = value;
				}
			}

			public void Overwrite(XmlLoader loader)
			{
				throw new Exception("The method or operation is not implemented.");
			}

			public bool Refresh()
			{
				throw new Exception("The method or operation is not implemented.");
			}

			public event EventHandler<EventArgs> Refreshed;

			public ITexts Texts
			{
				get { throw new Exception("The method or operation is not implemented."); }
			}

			public StringType Type
			{
				get { return StringType.Generic; }
			}

			public bool UndoCheckOut()
			{
				throw new Exception("The method or operation is not implemented.");
			}

			/// <summary>
			/// Returns true without doing anything, which lets the edit handlers call Update on a
			/// name or description whether it is a cached entry or a project string.
			/// </summary>
			public bool Update()
			{
				return true;
			}

			public T Service<T>() where T : class
			{
				return null;
			}

			public event EventHandler<EventArgs> Updated;

			#endregion
		}

		/// <summary>
		/// Tells ApplyToProjectStrings which property receives the created project string.
		/// </summary>
		internal enum StringUsage
		{
			ParameterName,
			ParameterDescription,
			TemplateDescription
		}

		#region private enums
		/// <summary>
		/// IDs for cell text, combo selection and disabled columns. MappedVariable is the tree
		/// column: the document is created with it and it is set as RootColumnID, and the
		/// designer's column 0 gets the variable header.
		/// </summary>
		private enum ColumnIDs
		{
			Variable = 0,
			TemplateName = 1,
			Type = 2,
			Description = 3,
			UseDefaultValue = 4,
			Fixed = 5,
			LookUpList = 6,
			MappedVariable = 7
		}

		/// <summary>
		/// The constructor adds the buttons in this same order, and CheckButtonsState and the key
		/// handler index toolbar.Items by these values, so the two orders must stay equal.
		/// </summary>
		private enum toolbarButtons
		{
			Add,
			Delete,
			MoveDown,
			MoveUp,
			MoveLeft,
			MoveRight,
			AutoFill
		}
		#endregion

		#endregion
		#region private members

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.TabControl reportParametersTabPage;
		private System.Windows.Forms.TabPage tabPage1;
		private QuaneRaControls.ListViewTree lvReportParameters;
		private System.Windows.Forms.TabPage tabPage2;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button helpButton;
		private System.Windows.Forms.Label labelStylesUsed;
		private EltaNor.Controls.ReportBrowser reportBrowser;
		private System.Windows.Forms.TextBox tboxLargeDescription;
		private System.Windows.Forms.Label labelDetailedDesc;
		private System.Windows.Forms.Button btnTable;

		private IReportBase report;
		private OVSession session;
		private IApplicationConnection connection;
		private EngineContextID engine;
		private FormSettings formSettings;
		/// <summary>
		/// Seven cell kinds passed with colTexts to AddChild for every new row. The combo cells get
		/// their sources afterwards through SetComboBoxExtControlData.
		/// </summary>
		private ColumnType[] colTypes = new ColumnType[] { ColumnType.Text, ColumnType.ExtendedComboBox, ColumnType.Text,
			ColumnType.CheckBox, ColumnType.CheckBox, ColumnType.ExtendedComboBox, ColumnType.ExtendedComboBox };
		private String[] colTexts = new String[] { String.Empty, String.Empty, String.Empty, String.Empty, String.Empty,
			String.Empty, String.Empty };
		/// <summary>
		/// Tree document shown in lvReportParameters. A row's UserData is its IReportParameter, or
		/// null for a row added with Add whose variable has not been picked yet.
		/// </summary>
		private ListDocTree ldReportParamsDoc;
		/// <summary>
		/// Variable tree from a ContextBrowser over the global and the report's local context,
		/// shared as the variable combo source of every row. A variable mapped by a row is hidden
		/// here so that no other row can pick it.
		/// </summary>
		private IListBaseDocument ldVariables;
		/// <summary>
		/// Shared lookup-list combo source; its selection is cleared whenever a row without a list
		/// is shown or edited.
		/// </summary>
		private OlapBrowserDocument olapBrowserDoc;
		private ListDocBase ldTypes;
		private ToolStrip toolbar;
		private IReportParameters reportParameters;
		private IColumnNode colTemplateName, colType, colDescription, colUseDefaltValue, colFixed, colDataList;
		/// <summary>
		/// Number of non-system variables. Add is enabled only while the document holds fewer rows
		/// than this.
		/// </summary>
		private Int32 numOfFoundVariables;
		/// <summary>
		/// Variable selection of the row being edited, saved in NodeEditing so that NodeEdited can
		/// unhide the variable that was replaced.
		/// </summary>
		private Int32 lastSubNodeID;
		/// <summary>
		/// Variable nodes of the descendants of a deleted row; NodeEditing makes them visible again
		/// and empties the list.
		/// </summary>
		private List<ITreeNode> addLastSubNodes;
		/// <summary>
		/// ID of the Text node in ldTypes, preselected as the type of every new row.
		/// </summary>
		private Int32 defaultTypeNodeID;
		/// <summary>
		/// Strings created in this dialog, applied to the project on OK and cleared by auto-fill.
		/// </summary>
		private CachedStrings cachedStrings;
		/// <summary>
		/// Name and description per variable, saved before auto-fill clears the parameters and
		/// reapplied to the rebuilt ones.
		/// </summary>
		private Dictionary<IContextObject, IString[]> storedParameters;
		/// <summary>
		/// Adds one random byte to each session mark.
		/// </summary>
		private Random random;

		#endregion
		#region designer

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportParametersForm));
			this.reportParametersTabPage = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.lvReportParameters = new QuaneRaControls.ListViewTree();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.btnTable = new System.Windows.Forms.Button();
			this.labelDetailedDesc = new System.Windows.Forms.Label();
			this.tboxLargeDescription = new System.Windows.Forms.TextBox();
			this.reportBrowser = new EltaNor.Controls.ReportBrowser();
			this.labelStylesUsed = new System.Windows.Forms.Label();
			this.helpButton = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.reportParametersTabPage.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.tabPage2.SuspendLayout();
			this.SuspendLayout();
			// 
			// reportParametersTabPage
			// 
			resources.ApplyResources(this.reportParametersTabPage, "reportParametersTabPage");
			this.reportParametersTabPage.Controls.Add(this.tabPage1);
			this.reportParametersTabPage.Controls.Add(this.tabPage2);
			this.reportParametersTabPage.Multiline = true;
			this.reportParametersTabPage.Name = "reportParametersTabPage";
			this.reportParametersTabPage.SelectedIndex = 0;
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this.lvReportParameters);
			resources.ApplyResources(this.tabPage1, "tabPage1");
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.UseVisualStyleBackColor = true;
			// 
			// lvReportParameters
			// 
			this.lvReportParameters.AutoFitRow = false;
			this.lvReportParameters.Caption = false;
			resources.ApplyResources(this.lvReportParameters, "lvReportParameters");
			this.lvReportParameters.Name = "lvReportParameters";
			// 
			// tabPage2
			// 
			this.tabPage2.Controls.Add(this.btnTable);
			this.tabPage2.Controls.Add(this.labelDetailedDesc);
			this.tabPage2.Controls.Add(this.tboxLargeDescription);
			this.tabPage2.Controls.Add(this.reportBrowser);
			this.tabPage2.Controls.Add(this.labelStylesUsed);
			resources.ApplyResources(this.tabPage2, "tabPage2");
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.UseVisualStyleBackColor = true;
			// 
			// btnTable
			// 
			resources.ApplyResources(this.btnTable, "btnTable");
			this.btnTable.Name = "btnTable";
			this.btnTable.UseVisualStyleBackColor = true;
			this.btnTable.Click += new System.EventHandler(this.btnTable_Click);
			// 
			// labelDetailedDesc
			// 
			resources.ApplyResources(this.labelDetailedDesc, "labelDetailedDesc");
			this.labelDetailedDesc.Name = "labelDetailedDesc";
			// 
			// tboxLargeDescription
			// 
			this.tboxLargeDescription.AcceptsReturn = true;
			resources.ApplyResources(this.tboxLargeDescription, "tboxLargeDescription");
			this.tboxLargeDescription.Name = "tboxLargeDescription";
			// 
			// reportBrowser
			// 
			resources.ApplyResources(this.reportBrowser, "reportBrowser");
			this.reportBrowser.CheckboxSelectionMode = false;
			this.reportBrowser.CheckSpecialPermission = false;
			this.reportBrowser.Name = "reportBrowser";
			// 
			// labelStylesUsed
			// 
			resources.ApplyResources(this.labelStylesUsed, "labelStylesUsed");
			this.labelStylesUsed.Name = "labelStylesUsed";
			// 
			// helpButton
			// 
			resources.ApplyResources(this.helpButton, "helpButton");
			this.helpButton.Name = "helpButton";
			this.helpButton.UseVisualStyleBackColor = true;
			this.helpButton.Click += new System.EventHandler(this.helpButton_Click);
			// 
			// buttonOK
			// 
			resources.ApplyResources(this.buttonOK, "buttonOK");
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.UseVisualStyleBackColor = true;
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// ReportParametersForm
			// 
			this.AcceptButton = this.buttonOK;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.Controls.Add(this.reportParametersTabPage);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.helpButton);
			this.Controls.Add(this.buttonOK);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ReportParametersForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.reportParametersTabPage.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.tabPage2.ResumeLayout(false);
			this.tabPage2.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion
		#region construction, destruction

		/// <summary>
		/// Order matters here: the toolbar and the variable, type and lookup documents must exist
		/// before FillInReportParameters binds every row's combos to them, and CheckButtonsState
		/// needs the toolbar. storedParameters is created last because only auto-fill uses it.
		/// </summary>
		public ReportParametersForm(OVSession _session, EngineContextID _engine, IReportBase _report)
		{
			session = _session;
			connection = _session.Connection.Connection;
			engine = _engine;
			report = _report;

            // Takes the parameter set from the report itself, from a template, or from the report
            // a link points to.
            switch (report.Type)
            {
                case ReportType.Standard:
                    reportParameters = (report as IReport).ReportParameters;
                    break;
                case ReportType.Template:
                    reportParameters = (report as IReportTemplate).ReportParameters;
                    break;
                case ReportType.Link:
                    reportParameters = (report as IReportLink).Link.ReportParameters;
                    break;
            }

			random = new Random();
			InitializeComponent();

			// The caption gets the report's name appended only when both the name string and its
			// text exist.
			if (report.Name != null && report.Name.LocalizedText != null)
				this.Text = Strings.RP_Name_ReportParametersOf + report.Name.LocalizedText;

			formSettings = new FormSettings(connection.Parent.ApplicationInfo, this);
			this.Location = formSettings.Location;
			this.Size = formSettings.Size;
			// With no saved location the form is centred on the primary screen; a 800x600 form on
			// a 1920x1080 screen goes to (560, 240).
			if (this.Location.IsEmpty)
			{
				this.Location = new Point((Screen.PrimaryScreen.Bounds.Width - this.Size.Width) / 2,
					(Screen.PrimaryScreen.Bounds.Height - this.Size.Height) / 2);
			}

			//init toolbar
			ToolbarBuilder toolbarBuilder = new ToolbarBuilder();
			// Each button's tag is its toolbarButtons value, which toolbar_click casts back to
			// Int32 to dispatch.
			this.toolbar = toolbarBuilder.CreateToolbar(tabPage1, ImageManager.Singleton.ImageList,
				new ToolStripItemClickedEventHandler(toolbar_click));
			toolbarBuilder.AddButton(toolbarButtons.Add, (Int32)Images.NewRow, Strings.RP_Tooltip_AddReportParameter);
			toolbarBuilder.AddButton(toolbarButtons.Delete, (Int32)Images.DeleteRow, Strings.RP_Tooltip_DeleteReportParameter);
			toolbarBuilder.AddButton(toolbarButtons.MoveDown, (Int32)Images.ArrowDown, Strings.RP_Tooltip_RepParamMoveDown);
			toolbarBuilder.AddButton(toolbarButtons.MoveUp, (Int32)Images.ArrowUp, Strings.RP_Tooltip_RepParamMoveUp);
			toolbarBuilder.AddButton(toolbarButtons.MoveLeft, (Int32)Images.ArrowLeft, Strings.RP_Tooltip_RepParamMoveLeft);
			toolbarBuilder.AddButton(toolbarButtons.MoveRight, (Int32)Images.ArrowRight, Strings.RP_Tooltip_RepParamMoveRight);
			toolbarBuilder.AddButton(toolbarButtons.AutoFill, (Int32)Images.AutoFill, Strings.RP_Tooltip_RepParamAutoFill);

			//init report parameters list view
			ldTypes = new ListDocBase();
			// Update false holds back redraws while the columns and rows are built; it is turned
			// on again after FillInReportParameters.
			ldReportParamsDoc = new ListDocTree(DocDataMode.External, (Int32)ColumnIDs.MappedVariable);
			ldReportParamsDoc.Update = false;
			lvReportParameters.UsedDocument = ldReportParamsDoc;
			lvReportParameters.FitLastColumn = false;
			lvReportParameters.HelpIcons = false;
			lvReportParameters.Caption = false;
			lvReportParameters.IconImageList = ImageManager.Singleton.ImageList;
			lvReportParameters.ShowNodeIcon = true;
			lvReportParameters.Header = true;
			lvReportParameters.FullRowSelect = false;
			lvReportParameters.RowLinesMode = RowLinesMode.All;
			lvReportParameters.SelectionMode = SelectionMode.One;
			lvReportParameters.TreeLines = true;
			lvReportParameters.TreeLinesForRootItem = true;
			lvReportParameters.InnerControls.ExtendedCombo.ShowNodeIcon = false;
			lvReportParameters.InnerControls.ExtendedCombo.TreeLines = true;
			lvReportParameters.InnerControls.ExtendedCombo.TreeLinesForRootItem = true;
			
			//Init event handlers
			lvReportParameters.SelectionChanging += new EventHandler<ListControlCancelEventArgs>(lvReportParameters_SelectionChanging);
			lvReportParameters.SelectionChanged += new EventHandler<ListControlEventArgs>(lvReportParameters_SelectionChanged);
			lvReportParameters.NodeEdited += new EventHandler<ListControlTreeEventArgs>(lvReportParameters_NodeEdited);
			lvReportParameters.NodeEditing += new EventHandler<ListControlTreeCancelEventArgs>(lvReportParameters_NodeEditing);
			lvReportParameters.KeyDown += new KeyEventHandler(lvReportParameters_KeyDown);
			lvReportParameters.ButtonSubControlClick += new EventHandler<ListControlTreeEventArgs>(lvReportParameters_ButtonSubControlClick);
			this.Shown += new EventHandler(ReportParametersForm_Shown);
			this.FormClosing += new FormClosingEventHandler(ReportParametersForm_FormClosing);
			//==============================

			//Settings for ldRepParamsDoc
			ldReportParamsDoc.AllowSubControls = true;
			ldReportParamsDoc.NodeEditMode = EditMode.Edit;
			lvReportParameters.Columns.GetColumn(0).Width = 170;
			lvReportParameters.Columns.GetColumn(0).HeaderText = Strings.RP_Header_Variable;
			colTemplateName = lvReportParameters.Columns.AddColumn((Int32)ColumnIDs.TemplateName, Strings.RP_Header_ParameterName, 170);
			colType = lvReportParameters.Columns.AddColumn((Int32)ColumnIDs.Type, Strings.RP_Header_Type, 120);
			colDescription = lvReportParameters.Columns.AddColumn((Int32)ColumnIDs.Description, Strings.RP_Header_Description, 170);
			colUseDefaltValue = lvReportParameters.Columns.AddColumn((Int32)ColumnIDs.UseDefaultValue, Strings.RP_Header_Default, 80);
			colUseDefaltValue.ItemAlignment = HorizontalAlignment.Left;
			colUseDefaltValue.ItemColor = Color.FromKnownColor(KnownColor.GrayText);
			colFixed = lvReportParameters.Columns.AddColumn((Int32)ColumnIDs.Fixed, Strings.RP_Header_Fixed, 80);
			colFixed.ItemAlignment = HorizontalAlignment.Center;
			colDataList = lvReportParameters.Columns.AddColumn((Int32)ColumnIDs.LookUpList, Strings.RP_Header_Lookup, 150);
			// With the tree shown in the MappedVariable column, the tree lines and node icons
			// belong to the variable cell.
			lvReportParameters.RootColumnID = (Int32)ColumnIDs.MappedVariable;
			ldReportParamsDoc.Update = false;
			addLastSubNodes = new List<ITreeNode>();

            //report definition variables
			ContextBrowser cb = new ContextBrowser();
			cb.ApplicationConnection = this.connection;
			cb.Document.StructureMode = ContextStructureMode.GlobalContext | ContextStructureMode.LocalContext;
			cb.Document.SelectionStructureMode = ContextStructureMode.GlobalContext | ContextStructureMode.LocalContext;
			cb.Document.LocalContext = report.ReportDefinitionContext;
			cb.Reload();
			cb.Document.ExpandFolders(ContextStructureMode.All);
			ldVariables = cb.Document.ListViewDocument;
			numOfFoundVariables = UserVariablesCount;

			//types 
			ldTypes.Update = false;
			ldTypes.SortingOrder = QuaneRaControls.SortOrder.Ascending;
			ITreeNode itn = ldTypes.RootNode.AddChild(Strings.RP_Type_Alias);
			itn.UserData = new ReportTypeData(ReportParameterType.Alias);
			itn = ldTypes.RootNode.AddChild(Strings.RP_Type_Boolean);
			itn.UserData = new ReportTypeData(ReportParameterType.Boolean);
			itn = ldTypes.RootNode.AddChild(Strings.RP_Type_Cube);
			itn.UserData = new ReportTypeData(ReportParameterType.Cube);
			itn = ldTypes.RootNode.AddChild(Strings.RP_Type_Dimension);
			itn.UserData = new ReportTypeData(ReportParameterType.Dimension);
			itn = ldTypes.RootNode.AddChild(Strings.RP_Type_Hierarchy);
			itn.UserData = new ReportTypeData(ReportParameterType.Hierarchy);
			itn = ldTypes.RootNode.AddChild(Strings.RP_Type_Level);
			itn.UserData = new ReportTypeData(ReportParameterType.Level);
			itn = ldTypes.RootNode.AddChild(Strings.RP_Type_MeasureDimension);
			itn.UserData = new ReportTypeData(ReportParameterType.MeasureDimension);
			itn = ldTypes.RootNode.AddChild(Strings.RP_Type_Member);
			itn.UserData = new ReportTypeData(ReportParameterType.Member);
			itn = ldTypes.RootNode.AddChild(Strings.RP_Type_Operator);
			itn.UserData = new ReportTypeData(ReportParameterType.Operator);
			itn = ldTypes.RootNode.AddChild(Strings.RP_Type_Numeric);
			itn.UserData = new ReportTypeData(ReportParameterType.Numeric);
			itn = ldTypes.RootNode.AddChild(Strings.RP_Type_Set);
			itn.UserData = new ReportTypeData(ReportParameterType.Set);
            itn = ldTypes.RootNode.AddChild(Strings.RP_Type_ExportService);
            itn.UserData = new ReportTypeData(ReportParameterType.ExportService);
			itn = ldTypes.RootNode.AddChild(Strings.RP_Type_Text);
			itn.UserData = new ReportTypeData(ReportParameterType.Text);
			defaultTypeNodeID = itn.ID;
			ldTypes.Update = true;

			//fill in lookup list column
			olapBrowserDoc = new OlapBrowserDocument(false, false);
			olapBrowserDoc.OlapSubSystem = connection.OlapSubSystem;
			olapBrowserDoc.StructureMode = OlapStructureMode.Dimension | OlapStructureMode.List | OlapStructureMode.Measure;
			olapBrowserDoc.SelectionStructureMode = OlapStructureMode.Dimension | OlapStructureMode.List | OlapStructureMode.Measure;
			olapBrowserDoc.FolderStructureMode = OlapStructureMode.None;
			olapBrowserDoc.ExtraItems = OlapBrowserExtraItems.LocalList;
			olapBrowserDoc.ShowExtraItems = true;
			olapBrowserDoc.Reload();

			//init cached strings
			cachedStrings = new CachedStrings(connection.CommonSubSystem.Strings);

			//fill in report parameters
			FillInReportParameters();
			// Redraw is turned on only after all rows are filled, so the tree is drawn once.
			ldReportParamsDoc.Update = true;
			CheckButtonsState();
			// Only templates keep the detailed description box and its string-table button; for
			// other report types the report browser grows by 72 pixels into the freed space.
			if (report.Type != ReportType.Template)
			{
				//hide templates description fields
				labelDetailedDesc.Visible = false;
				tboxLargeDescription.Visible = false;
				btnTable.Visible = false;
				reportBrowser.Height += 72;
			}
			//Init ReportBrowser
			reportBrowser.ApplicationConnection = connection;
			reportBrowser.Document.StructureMode = ReportingStructureMode.StyleReportPath | ReportingStructureMode.None | ReportingStructureMode.None;
			reportBrowser.Document.SelectionStructureMode = ReportingStructureMode.StyleReportPath | ReportingStructureMode.None;
			reportBrowser.CheckboxSelectionMode = true;
			reportBrowser.Reload(false);
			// Preselects the styles already assigned, because buttonOK_Click replaces
			// AvailableStyles with whatever the browser has selected.
			foreach (IReportStyle style in reportParameters.AvailableStyles)
			{
				reportBrowser.SelectItem(style);
			}
			//==============

			Int32 tempInt;
			// ReportParametersForm_FormClosing stores the widths under these keys. A value of 0 or
			// less means nothing was saved, and the default width set above stays.
			tempInt = formSettings.CustomDWORDs["Column1Size"];
			if (tempInt > 0)
				lvReportParameters.GetColumn((Int32)ColumnIDs.MappedVariable).Width = tempInt;
			tempInt = formSettings.CustomDWORDs["Column2Size"];
			if (tempInt > 0)
				lvReportParameters.GetColumn((Int32)ColumnIDs.TemplateName).Width = tempInt;
			tempInt = formSettings.CustomDWORDs["Column3Size"];
			if (tempInt > 0)
				lvReportParameters.GetColumn((Int32)ColumnIDs.Type).Width = tempInt;
			tempInt = formSettings.CustomDWORDs["Column4Size"];
			if (tempInt > 0)
				lvReportParameters.GetColumn((Int32)ColumnIDs.Description).Width = tempInt;
			tempInt = formSettings.CustomDWORDs["Column5Size"];
			if (tempInt > 0)
				lvReportParameters.GetColumn((Int32)ColumnIDs.UseDefaultValue).Width = tempInt;
			tempInt = formSettings.CustomDWORDs["ColumnFixedSize"];
			if (tempInt > 0)
				lvReportParameters.GetColumn((Int32)ColumnIDs.Fixed).Width = tempInt;

			// The description box starts from the current user description, or empty when there is
			// none.
			if (reportParameters.UserDescription != null)
				tboxLargeDescription.Text = reportParameters.UserDescription.LocalizedText;
			else
				tboxLargeDescription.Text = String.Empty;
			tboxLargeDescription.HideSelection = true;
			// Leaving the box writes its text back to the template description; see
			// tboxLargeDescription_LostFocus.
			tboxLargeDescription.LostFocus += new EventHandler(tboxLargeDescription_LostFocus);

			//init stored parameters
			storedParameters = new Dictionary<IContextObject, IString[]>();
		}

		/// <summary>
		/// Saves size, location and six column widths under the keys that the constructor reads,
		/// whichever button closed the form.
		/// </summary>
		private void ReportParametersForm_FormClosing(Object s, EventArgs e)
		{
			formSettings.Size = this.Size;
			formSettings.Location = this.Location;
			formSettings.CustomDWORDs["Column1Size"] = lvReportParameters.GetColumn((Int32)ColumnIDs.MappedVariable).Width;
			formSettings.CustomDWORDs["Column2Size"] = lvReportParameters.GetColumn((Int32)ColumnIDs.TemplateName).Width;
			formSettings.CustomDWORDs["Column3Size"] = lvReportParameters.GetColumn((Int32)ColumnIDs.Type).Width;
			formSettings.CustomDWORDs["Column4Size"] = lvReportParameters.GetColumn((Int32)ColumnIDs.Description).Width;
			formSettings.CustomDWORDs["Column5Size"] = lvReportParameters.GetColumn((Int32)ColumnIDs.UseDefaultValue).Width;
			formSettings.CustomDWORDs["ColumnFixedSize"] = lvReportParameters.GetColumn((Int32)ColumnIDs.Fixed).Width;
		}

		private void ReportParametersForm_Shown(Object s, EventArgs e)
		{
			lvReportParameters.Focus();
		}

		#endregion
		#region event handlers

		/// <summary>
		/// One combo control serves all combo columns. Type and lookup cells are shown without tree
		/// lines, and the variable cell shows them for its tree.
		/// </summary>
		private void lvReportParameters_SelectionChanging(object sender, ListControlCancelEventArgs e)
		{
			ListControlSelectionChangingEventArgs args = e as ListControlSelectionChangingEventArgs;
			if (args == null)
				return;
			//disables tree lines in type and lookup columns
			if (args.NewColumnID == (Int32)ColumnIDs.Type || args.NewColumnID == (Int32)ColumnIDs.LookUpList)
			{
				lvReportParameters.InnerControls.ExtendedCombo.TreeLinesForRootItem = false;
				lvReportParameters.InnerControls.ExtendedCombo.TreeLines = false;
			}
			else
			{
				lvReportParameters.InnerControls.ExtendedCombo.TreeLinesForRootItem = true;
				lvReportParameters.InnerControls.ExtendedCombo.TreeLines = true;
			}
		}

		/// <summary>
		/// Runs before a cell edit. It records the row's current variable and unhides variables
		/// left from a deleted parent's children. It blocks edits of other cells until a variable
		/// is picked, since NodeEdited needs the row's IReportParameter for those columns and the
		/// parameter is created only with the variable.
		/// </summary>
		private void lvReportParameters_NodeEditing(object sender, ListControlTreeCancelEventArgs e)
		{
			ITreeNodeExt2 itn = e.Node as ITreeNodeExt2;
			lastSubNodeID = itn.GetComboSelection((Int32)ColumnIDs.MappedVariable);
			// These are the descendants' variables that Delete queued; making them visible lets
			// them be picked again.
			if (addLastSubNodes.Count > 0)
			{
				foreach (ITreeNode item in addLastSubNodes)
				{
					item.Visible = true;
				}
			}
			addLastSubNodes.Clear();

			// No column other than the variable can be edited while the row's variable selection
			// is below 1.
			if (e.CurrentColumnID != (Int32)ColumnIDs.MappedVariable && lastSubNodeID < 1)
			{
				e.CancelAction = true;
			}
			// Scrolls the shared type list to its current selection before the type combo opens.
			ldTypes.EnsureSelectionVisible();

			// A row without a lookup list clears the shared OLAP selection, so its combo does not
			// show another row's list.
			IReportParameter prm = itn.UserData as IReportParameter;
			if (prm != null && prm.LookUpList == null)
				olapBrowserDoc.ListViewDocument.SelectNode(-1);
		}

		/// <summary>
		/// Writes the edited cell back into the row's IReportParameter, keyed by column, and then
		/// refreshes the toolbar, since a new variable can enable moves and Add.
		/// </summary>
		private void lvReportParameters_NodeEdited(object sender, ListControlTreeEventArgs e)
		{
    		IReportParameter parameter = e.Node.UserData as IReportParameter;
			ITreeNodeExt2 itn = e.Node as ITreeNodeExt2;

			switch (e.CurrentColumnID)
			{
				// Hides the newly picked variable and unhides the one it replaces, so a variable
				// that is in use cannot be picked by another row.
				case (Int32)ColumnIDs.MappedVariable:
					Int32 selectedCBOXIndex = itn.GetComboSelection((Int32)ColumnIDs.MappedVariable);
					if (selectedCBOXIndex != -1)
						GetSubControlCBChild(selectedCBOXIndex).Visible = false;
					if (lastSubNodeID > 0)
						GetSubControlCBChild(lastSubNodeID).Visible = true;
					
					// A selection of -1 means the variable was cleared: only the row text is
					// emptied and the parameter, if any, stays.
					if (selectedCBOXIndex != -1)
					{
						IContextObject co = ((GetSubControlCBChild(selectedCBOXIndex).UserData as
							ContextBrowserDocumentBase.NodeData).ContextObject);

						if (co != null)
						{
							itn.Text = co.UniqueName;

							// get default value
							IVariableBase variableObject = co.InnerObject as IVariableBase;
							if (variableObject != null)
							{
								itn.SetColumnText((Int32)ColumnIDs.UseDefaultValue, variableObject.DefaultValue);
							}
						}
						// The first variable picked for a new row creates its parameter under the
						// model root. The row is appended at the top level of the list view.
						if (itn.UserData == null)
						{
							IReportParameter parameter_ = reportParameters.RootParameter.AddChild(
								(GetSubControlCBChild(selectedCBOXIndex).UserData as ContextBrowserDocumentBase.NodeData).ContextObject);

							//find parameter before it
							IReportParameter prevparameter = null;
							// Walks up from this row to the nearest row that already holds a
							// parameter and places the new parameter right after it; if the rows
							// above have Index 0 and 1, it gets 2.
							for (int i = itn.Index; i >= 0; i--)
							{
								prevparameter = ldReportParamsDoc.RootNode[i].UserData as IReportParameter;
								if (prevparameter != null)
									break;
							}

							if (prevparameter != null)
								parameter_.Index = prevparameter.Index + 1;
							//=============================

							parameter_.Name = cachedStrings.Add(paramNamePrefix + itn.Text, itn.Text, parameter_, StringUsage.ParameterName);

							itn.UserData = parameter_;
							itn.SetColumnText((Int32)ColumnIDs.TemplateName, parameter_.Name.LocalizedText);
						}
						else
						{
							// An existing parameter is rebound to the variable selected in
							// ldVariables, and its name text is overwritten with that variable's
							// unique name, or a cached name is created when it has none.
							parameter.Variable = (ldVariables.GetSelection()[0].UserData as
								ContextBrowserDocumentBase.NodeData).ContextObject;
							if (parameter.Name != null)
								parameter.Name.LocalizedText = itn.Text;
							else
								parameter.Name = cachedStrings.Add(paramNamePrefix + itn.Text, itn.Text, parameter, StringUsage.ParameterName);

							itn.SetColumnText((Int32)ColumnIDs.TemplateName, parameter.Name.LocalizedText);
						}
						// Redraws every row's name and description cells and the template
						// description from the model.
						UpdateLocalizedStrings();
					}
					else
					{
						itn.Text = String.Empty;
					}
					break;
				// Texts longer than 255 characters are cut with Remove(254) and the user is told;
				// a 300-character text becomes 254 characters.
				case (Int32)ColumnIDs.Description:
					String tempDescString = itn.GetColumnText((Int32)ColumnIDs.Description);
					if (tempDescString.Length > 255)
					{
						tempDescString = tempDescString.Remove(254);
						itn.SetColumnText((Int32)ColumnIDs.Description, tempDescString);
						connection.Parent.Messages.Information(String.Format(Strings.RP_Error_UserDescTooLong, 255));
					}
					// A first non-empty description creates a cached string. Otherwise an existing
					// description takes the new text, even an empty one, and the text stays
					// unchanged while no description exists.
					if (parameter.Description == null && !String.IsNullOrEmpty(tempDescString))
					{
						parameter.Description = cachedStrings.Add(tempDescString.Length > nameLengthLimit
							? paramDescPrefix + tempDescString.Substring(0, nameLengthLimit)
							: paramDescPrefix + tempDescString, tempDescString, parameter, StringUsage.ParameterDescription);
					}
					else if (parameter.Description != null)
					{
						parameter.Description.LocalizedText = tempDescString;
						parameter.Description.Update();
					}
					UpdateLocalizedStrings();
					break;
				// Same cut to 254 characters as for the description. A parameter without a name
				// gets a cached one; otherwise the existing string, cached or from the project,
				// takes the text.
				case (Int32)ColumnIDs.TemplateName:
					String tempNameString = itn.GetColumnText((Int32)ColumnIDs.TemplateName);
					if (tempNameString.Length > 255)
					{
						tempNameString = tempNameString.Remove(254);
						itn.SetColumnText((Int32)ColumnIDs.TemplateName, tempNameString);
						connection.Parent.Messages.Information(String.Format(Strings.RP_Error_UserDescTooLong, 255));
					}
					if (parameter.Name == null)
					{
						parameter.Name = cachedStrings.Add(paramNamePrefix + tempNameString, tempNameString,
							parameter, StringUsage.ParameterName);
					}
					else
					{
						parameter.Name.LocalizedText = tempNameString;
						parameter.Name.Update();
					}
					UpdateLocalizedStrings();
					break;
				// The type comes from the shared ldTypes selection, which the combo edit has just
				// set, and the row's four icon states are set from GetIcon.
				case (Int32)ColumnIDs.Type:
					selectedCBOXIndex = itn.GetComboSelection((Int32)ColumnIDs.Type);
					itn.SetColumnText((Int32)ColumnIDs.Type, ldTypes.GetSelection()[0].Text);
					parameter.Type = ((ReportTypeData)ldTypes.GetSelection()[0].UserData).Type;
					itn.StandardIcon = itn.HighlightIcon = itn.OpenedIcon = itn.OpenedHighlightIcon =
						GetIcon(((ReportTypeData)ldTypes.GetSelection()[0].UserData).Type)[0];
					break;
				case (Int32)ColumnIDs.UseDefaultValue:
					parameter.UseDefaultValue = itn.IsCheckBoxChecked((Int32)ColumnIDs.UseDefaultValue);
					break;
				// Checking Fixed disables the default-value cell, and EnableDisableCell also
				// disables the lookup cell; unchecking enables both again.
				case (Int32)ColumnIDs.Fixed:
					Boolean switchState = parameter.Fixed = itn.IsCheckBoxChecked((Int32)ColumnIDs.Fixed);
					if (switchState)
						itn.DisabledColumns.Add(colUseDefaltValue.ID);
					else
						itn.DisabledColumns.Remove(colUseDefaltValue.ID);
					EnableDisableCell(itn);
					break;
				// Selections above 0 take the first selected OLAP item. An item without a list
				// clears the parameter's lookup. When a list is set, the row's children show the
				// automatic text and lose their own lookup cell.
				case (Int32)ColumnIDs.LookUpList:
					selectedCBOXIndex = itn.GetComboSelection((Int32)ColumnIDs.LookUpList);
					if (selectedCBOXIndex > 0)
					{
						Torvodex.Olap.ObjectModel.IList list = olapBrowserDoc.GetSelectedItems()[0].List;
						if (list != null)
						{
							parameter.LookUpList = list;
							itn.SetColumnText((Int32)ColumnIDs.LookUpList, list.UniqueName);
		
							//if node has child nodes, set them to automatic
							if (itn.ChildCount > 0)
								SetChildrenToAutomatic(itn);
						}
						else
						{
							parameter.LookUpList = null;
							itn.SetColumnText((Int32)ColumnIDs.LookUpList, String.Empty);
						}
					}
					break;
			}
			this.CheckButtonsState();
		}

		/// <summary>
		/// Marks the child rows returned by GetChilds(false) with the automatic text and disables
		/// their lookup cell.
		/// </summary>
		private static void SetChildrenToAutomatic(ITreeNodeExt2 argNode)
		{
			foreach (ITreeNodeExt2 node in argNode.GetChilds(false))
			{
				node.SetColumnText((Int32)ColumnIDs.LookUpList, Strings.RP_Info_Automatic);
				node.DisabledColumns.Add((Int32)ColumnIDs.LookUpList);
			}
		}

		/// <summary>
		/// Runs after every move, delete and fill. For each row returned from the root's
		/// GetChilds(false), it clears the lookup text when the parameter has no list, marks the
		/// row's children as automatic, and then enables the row's own lookup cell again unless it
		/// is fixed. That undoes the disabling for rows that were automatic children before a move.
		/// </summary>
		private void CheckAndSetChildrenToAutomatic()
		{
			foreach (ITreeNodeExt2 node in ldReportParamsDoc.RootNode.GetChilds(false))
			{
				IReportParameter parameter = node.UserData as IReportParameter;
				if (parameter != null)
				{
					if (parameter.LookUpList == null)
						node.SetColumnText((Int32)ColumnIDs.LookUpList, String.Empty);

					if (node.ChildCount > 0)
						SetChildrenToAutomatic(node);

					if(!parameter.Fixed)
						node.DisabledColumns.Remove((Int32)ColumnIDs.LookUpList);
				}
			}
		}

		private void lvReportParameters_SelectionChanged(object sender, ListControlEventArgs e)
		{
			CheckButtonsState();
		}

		/// <summary>
		/// The lookup cell is disabled exactly while the row's Fixed box is checked.
		/// </summary>
		private void EnableDisableCell(ITreeNodeExt2 node)
		{
			if (node != null && node.IsCheckBoxChecked((Int32)ColumnIDs.Fixed))
				node.DisabledColumns.Add(colDataList.ID);
			else
				node.DisabledColumns.Remove(colDataList.ID);
		}

		/// <summary>
		/// Opens the string table for a name or description cell with the current string
		/// preselected. On OK the picked project string replaces the parameter's string, and any
		/// cached entry it replaces is deleted, so that entry is not created on OK.
		/// </summary>
		private void lvReportParameters_ButtonSubControlClick(object sender, ListControlTreeEventArgs e)
		{
			// Browse string table
			Cursor oldCursor = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;
			StringTableForm stringTable = new StringTableForm(connection, StringTableMode.BrowseStrings);
			IReportParameter parameter = e.Node.UserData as IReportParameter;

			if (parameter != null)
			{
				if (e.CurrentColumnID == (Int32)ColumnIDs.Description)
				{
					stringTable.SelectedString = parameter.Description;
				}
				else if (e.CurrentColumnID == (Int32)ColumnIDs.TemplateName)
				{
					stringTable.SelectedString = parameter.Name;
				}
			}

			// The cursor is set back after the dialog closes whatever its result, and the cells
			// are redrawn in both cases.
			DialogResult tableResult = stringTable.ShowDialog(connection.Parent.MainWindow);

			// Datenbasis updaten
			if (tableResult == DialogResult.OK && parameter != null)
			{
				// The row's parameter is read again here; it is the same one checked above, since
				// the row is not changed while the dialog is open.
				IReportParameter srcParam = e.Node.UserData as IReportParameter;
				if (e.CurrentColumnID == (Int32)ColumnIDs.TemplateName)
				{
					cachedStrings.Delete(srcParam.Name);
					srcParam.Name = stringTable.SelectedString;
					(e.Node as ITreeNodeExt2).SetColumnText((Int32)ColumnIDs.TemplateName, stringTable.SelectedString.LocalizedText);
				}
				else if (e.CurrentColumnID == (Int32)ColumnIDs.Description)
				{
					cachedStrings.Delete(srcParam.Description);
					srcParam.Description = stringTable.SelectedString;
					(e.Node as ITreeNodeExt2).SetColumnText((Int32)ColumnIDs.Description, stringTable.SelectedString.LocalizedText);
				}
			}
			UpdateLocalizedStrings();
			Cursor.Current = oldCursor;
		}

		/// <summary>
		/// Same string-table flow for the template description; on OK the picked project string
		/// becomes the UserDescription and the description box is refreshed from it.
		/// </summary>
		private void btnTable_Click(object sender, EventArgs e)
		{
			// Browse string table
			Cursor oldCursor = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;
			StringTableForm stringTable = new StringTableForm(connection, StringTableMode.BrowseStrings);
			stringTable.SelectedString = reportParameters.UserDescription;
			DialogResult tableResult = stringTable.ShowDialog(connection.Parent.MainWindow);

			// Datenbasis updaten
			if (tableResult == DialogResult.OK)
			{
				reportParameters.UserDescription = stringTable.SelectedString;
			}
			UpdateLocalizedStrings();
			Cursor.Current = oldCursor;
		}

		/// <summary>
		/// The shortcuts act only when the matching toolbar button is enabled, so they follow the
		/// rules in CheckButtonsState: Delete removes a row, Insert adds one, F1 opens help, and
		/// Ctrl with an arrow key moves the selected row.
		/// </summary>
		private void lvReportParameters_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Delete && toolbar.Items[(Int32)toolbarButtons.Delete].Enabled)
			{
				Delete();
				e.Handled = true;
			}
			else if (e.KeyCode == Keys.Insert && toolbar.Items[(Int32)toolbarButtons.Add].Enabled)
			{
				Add();
				e.Handled = true;
			}
			else if (e.KeyCode == Keys.F1)
			{
				helpButton_Click(helpButton, new EventArgs());
				e.Handled = true;
			}
			else if (e.Control)
			{
				switch (e.KeyCode)
				{
					case Keys.Up:
						if (toolbar.Items[(Int32)toolbarButtons.MoveUp].Enabled)
						{
							MoveUp();
							e.Handled = true;
						}
						break;
					case Keys.Down:
						if (toolbar.Items[(Int32)toolbarButtons.MoveDown].Enabled)
						{
							MoveDown();
							e.Handled = true;
						}
						break;
					case Keys.Left:
						if (toolbar.Items[(Int32)toolbarButtons.MoveLeft].Enabled)
						{
							MoveLeft();
							e.Handled = true;
						}
						break;
					case Keys.Right:
						if (toolbar.Items[(Int32)toolbarButtons.MoveRight].Enabled)
						{
							MoveRight();
							e.Handled = true;
						}
						break;
				}
			}
			else e.Handled = false;
		}

		private void helpButton_Click(object sender, EventArgs e)
		{
			connection.Parent.ApplicationHelp.Open(HelpIDs.OlapParametersEditor);
		}

		/// <summary>
		/// If validation fails, DialogResult None keeps the form open, although the button's
		/// DialogResult is OK. Warnings do not stop saving. Cached strings are applied before
		/// reportParameters.Update, so the saved parameters refer to project strings.
		/// </summary>
		private void buttonOK_Click(object sender, EventArgs e)
		{
			if (!IsReportParametersValid())
			{
				DialogResult = DialogResult.None;
				return;
			}
			ShowWarnings();

			//check of styles and save them
			reportParameters.AvailableStyles.RemoveAll();
			// Replaces the styles with the browser selection, so styles unchecked there are
			// removed.
			foreach (IReportStyle reportStyle in reportBrowser.SelectedReports)
			{
				reportParameters.AvailableStyles.Add(reportStyle);
			}

			// With no rows left, all model parameters are removed as well.
			if (ldReportParamsDoc.RootNode.ChildCount == 0)
				reportParameters.RootParameter.RemoveAll();

			// Creates the template description from the box when there is none yet, with the first
			// 25 characters as key and no prefix, as in tboxLargeDescription_LostFocus.
			if (reportParameters.UserDescription == null && !String.IsNullOrEmpty(tboxLargeDescription.Text))
			{
				reportParameters.UserDescription = cachedStrings.Add(tboxLargeDescription.Text.Length > nameLengthLimit
					? tboxLargeDescription.Text.Substring(0, nameLengthLimit)
					: tboxLargeDescription.Text, tboxLargeDescription.Text,
					null, StringUsage.TemplateDescription);
			}
			cachedStrings.ApplyToProjectStrings(reportParameters);
			reportParameters.Update();

			DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// The edit handlers changed the model while editing, so Refresh is called on the
		/// parameters before the form closes.
		/// </summary>
		private void buttonCancel_Click(object sender, EventArgs e)
		{
			reportParameters.Refresh();
			DialogResult = DialogResult.Cancel;
		}

		private void toolbar_click(object sender, ToolStripItemClickedEventArgs e)
		{
			switch ((Int32)e.ClickedItem.Tag)
			{
				case (Int32)toolbarButtons.Add:
					Add();
					break;
				case (Int32)toolbarButtons.Delete:
					Delete();
					break;
				case (Int32)toolbarButtons.MoveLeft:
					MoveLeft();
					break;
				case (Int32)toolbarButtons.MoveRight:
					MoveRight();
					break;
				case (Int32)toolbarButtons.MoveUp:
					MoveUp();
					break;
				case (Int32)toolbarButtons.MoveDown:
					MoveDown();
					break;
				// Auto-fill runs only after confirmation, and its steps must keep this order.
				// RemoveAllParamsAndNodes saves names and descriptions before clearing, Analyse
				// rebuilds the parameters, SetPreviousNamesAndDesc puts the saved strings back by
				// variable, and only then are the rows rebuilt.
				case (Int32)toolbarButtons.AutoFill:
					if (QuestionResult.Cancel == (connection.Parent.Messages.Question(
						QuestionButtons.OkCancel, Strings.RP_Question_DiscardParameters)))
					{
						return;
					}
					RemoveAllParamsAndNodes();
					Analyse();
					SetPreviousNamesAndDesc();
					FillInReportParameters();
					break;
			}
		}

		/// <summary>
		/// Cuts texts over 255 characters to 254 with a message, then creates the template
		/// description as a cached string or writes the text into the existing one.
		/// </summary>
		private void tboxLargeDescription_LostFocus(object sender, EventArgs e)
		{
			if (tboxLargeDescription.Text.Length > 255)
			{
				tboxLargeDescription.Text = tboxLargeDescription.Text.Remove(254);
				connection.Parent.Messages.Information(String.Format(Strings.RP_Error_UserDescTooLong, 255));
			}
			if (reportParameters.UserDescription == null && !String.IsNullOrEmpty(tboxLargeDescription.Text))
			{
				reportParameters.UserDescription = cachedStrings.Add(tboxLargeDescription.Text.Length > nameLengthLimit
					? tboxLargeDescription.Text.Substring(0, nameLengthLimit)
					: tboxLargeDescription.Text, tboxLargeDescription.Text,
					null, StringUsage.TemplateDescription);
			}
			else if (reportParameters.UserDescription != null)
			{
				reportParameters.UserDescription.LocalizedText = tboxLargeDescription.Text;
				reportParameters.UserDescription.Update();
			}
			UpdateLocalizedStrings();
		}

		#endregion
		#region private methods


		/// <summary>
		/// Called only while MoveUp is enabled, which needs a selected row with a variable. Inside
		/// its siblings the row moves up one place, and the model Index drops by one only when the
		/// row above holds a parameter.
		/// </summary>
		private void MoveUp()
		{
			ITreeNode selectedListNode;
			GetCurrentSelection(out selectedListNode);

			if (selectedListNode.Index > 0)
			{
				//decrement Index
				if ((selectedListNode.Parent[selectedListNode.Index - 1] as ITreeNode).UserData != null)
					(selectedListNode.UserData as IReportParameter).Index = (selectedListNode.UserData as IReportParameter).Index - 1;
				//==========
				//on list view
				selectedListNode.MoveNode(selectedListNode.Parent, selectedListNode.Index - 1);
			}
			else
			{
				// At the top of its siblings the row becomes the last child of the previous
				// parameter at its parent's level, both in the model and in the list view.
				ITreeNode parentSiblingNode = GetPrevOfParent(selectedListNode);
				if (parentSiblingNode != null)
				{
					IReportParameter parameter = selectedListNode.UserData as IReportParameter;
					IReportParameter prmParent = parentSiblingNode.UserData as IReportParameter;
					if (parameter != null && prmParent != null)
					{
						//on list view
						parameter.Parent = prmParent;
						selectedListNode.MoveNode(parentSiblingNode, parentSiblingNode.ChildCount);
						//============
					}
				}
			}
			ldReportParamsDoc.EnsureNodeVisible(selectedListNode.ID);
			CheckButtonsState();
		}

		/// <summary>
		/// Mirror of MoveUp. Inside its siblings the row moves down and its Index rises by one when
		/// the row below holds a parameter; at the bottom it becomes the first child, with Index 0,
		/// of the next parameter at its parent's level.
		/// </summary>
		private void MoveDown()
		{
			ITreeNode selectedListNode;
			GetCurrentSelection(out selectedListNode);

			if (selectedListNode.Index < selectedListNode.Parent.ChildCount - 1)
			{
				//Increment Index
				if ((selectedListNode.Parent[selectedListNode.Index + 1] as ITreeNode).UserData != null)
					(selectedListNode.UserData as IReportParameter).Index = (selectedListNode.UserData as IReportParameter).Index + 1;
				//============
				selectedListNode.MoveNode(selectedListNode.Parent, selectedListNode.Index + 1);
				//=======
			}
			else
			{
				ITreeNode parentSiblingNode = GetNextOfParent(selectedListNode);
				if (parentSiblingNode != null)
				{
					IReportParameter parameter = selectedListNode.UserData as IReportParameter;
					IReportParameter prmParent = parentSiblingNode.UserData as IReportParameter;
					if (parameter != null && prmParent != null)
					{
						//on list view
						parameter.Parent = prmParent;
						parameter.Index = 0;
						selectedListNode.MoveNode(parentSiblingNode, 0);
						//============
					}
				}
			}
			ldReportParamsDoc.EnsureNodeVisible(selectedListNode.ID);
			CheckButtonsState();
		}

		/// <summary>
		/// Called only when the selected row is not at the top level. The row becomes the sibling
		/// right after its parent, and its model parent becomes the grandparent's parameter, or the
		/// root when the grandparent is the tree root. A parent with Index 2 gives the row Index 3.
		/// </summary>
		private void MoveLeft()
		{
			ITreeNode selectedListNode;
			GetCurrentSelection(out selectedListNode);
			ITreeNodeExt2 parentNode = selectedListNode.Parent.Parent as ITreeNodeExt2;

			IReportParameter parameter = selectedListNode.UserData as IReportParameter;

			int index = parameter.Parent.Index;

			if (parentNode.Parent != null)
				parameter.Parent = parentNode.UserData as IReportParameter;
			else
				parameter.Parent = reportParameters.RootParameter;

			parameter.Index = index + 1;

			//on list view
			selectedListNode.MoveNode(parentNode, selectedListNode.Parent.Index + 1);
			// MoveNode does not change the stored levels here, so the row and all its descendants
			// are lowered by one level by hand.
			selectedListNode.Level -= 1;
			//childs
			foreach (INode childNode in selectedListNode.GetChilds(true))
			{
				childNode.Level -= 1;
			}
			//=================
			ldReportParamsDoc.EnsureNodeVisible(selectedListNode.ID);
			CheckButtonsState();
			//===============
			CheckAndSetChildrenToAutomatic();
		}

		/// <summary>
		/// Called only when the previous sibling holds a parameter. The row becomes that sibling's
		/// last child in the model and the list view, and the path to it is opened so it stays in
		/// view.
		/// </summary>
		private void MoveRight()
		{
			ITreeNode selectedListNode;
			GetCurrentSelection(out selectedListNode);
			ITreeNodeExt2 siblingNode = selectedListNode.Parent[selectedListNode.Index - 1] as ITreeNodeExt2;
			(selectedListNode.UserData as IReportParameter).Parent = siblingNode.UserData as IReportParameter;
			//on list view
			selectedListNode.MoveNode(siblingNode, siblingNode.ChildCount);
			//=============
			selectedListNode.OpenToRoot(true, false);
			ldReportParamsDoc.EnsureNodeVisible(selectedListNode.ID);
			CheckButtonsState();
			CheckAndSetChildrenToAutomatic();
		}

		/// <summary>
		/// Unhides the row's variable and queues its descendants' variables so the next edit
		/// unhides them. Removes the parameter and, in the list view, the row with its children,
		/// then selects the next row or else the previous one.
		/// </summary>
		private void Delete()
		{
			ITreeNodeExt2 selectedListNode = ldReportParamsDoc.GetSelection()[0] as ITreeNodeExt2;
			int index = selectedListNode.GetComboSelection((int)ColumnIDs.MappedVariable);
			ITreeNode itn = GetSubControlCBChild(index);

			if (itn != null)
				itn.Visible = true;

			// Only descendants with a variable selection above 0 are queued, since other rows hide
			// no variable.
			if (selectedListNode.IsParent)
			{
				INodeCollection childCollection = selectedListNode.GetChilds(true);
				Int32 subItemID;
				ITreeNode subItem;

				foreach (ITreeNodeExt2 itemID in childCollection)
				{
					subItemID = itemID.GetComboSelection((Int32)ColumnIDs.MappedVariable);
					subItem = GetSubControlCBChild(subItemID);
					if (subItemID > 0)
						addLastSubNodes.Add(subItem);
				}
			}

			// A row added without a variable has no parameter, so only the list-view row is
			// removed.
			IReportParameter parameter = selectedListNode.UserData as IReportParameter;

            if (parameter != null)
			    parameter.Parent.Remove(parameter);

			selectedListNode.Opened = false;
			// The row is closed first, so the next node found is not one of its own children,
			// which are removed with it.
			INode selected = selectedListNode.GetNextNode(true, true);
			if (selected == null)
				selected = selectedListNode.GetPreviousNode(true, false);
			//on list view
			ldReportParamsDoc.RemoveNode(selectedListNode.ID, true);
			// With no rows left, the remembered variable selection is reset to -1.
			if (ldReportParamsDoc.Count == 0)
				lastSubNodeID = -1;
			else if (selected != null)
				ldReportParamsDoc.SelectNode(selected.ID, true, (Int32)ColumnIDs.MappedVariable);
			//=======
			CheckButtonsState();
			CheckAndSetChildrenToAutomatic();
		}

		/// <summary>
		/// Appends an unbound row at the top level. The selections of the three shared combo
		/// documents are cleared first, so the new row does not show another row's choices. The row
		/// shows the Text type, but its parameter is created only when a variable is picked in
		/// NodeEdited.
		/// </summary>
		private void Add()
		{
			lvReportParameters.Focus();
			ITreeNodeExt2 parentNode = ldReportParamsDoc.RootNode as ITreeNodeExt2;
			ITreeNodeExt2 itn = parentNode.AddChild(String.Empty, colTexts, colTypes);
			ldVariables.SelectNode(-1);
			olapBrowserDoc.ListViewDocument.SelectNode(-1);
			ldTypes.SelectNode(-1);
			itn.SetComboBoxExtControlData((Int32)ColumnIDs.Type, ldTypes, false, false);
			itn.SetComboBoxExtControlData((Int32)ColumnIDs.LookUpList, olapBrowserDoc.ListViewDocument, false, false);
			itn.SetComboBoxExtControlData((Int32)ColumnIDs.MappedVariable, ldVariables, false, false);
			itn.SetComboSelection((Int32)ColumnIDs.Type, defaultTypeNodeID);
			ldReportParamsDoc.SelectNode(itn.ID, true, (Int32)ColumnIDs.MappedVariable);
			itn.StandardIcon = itn.HighlightIcon = itn.OpenedHighlightIcon = itn.OpenedIcon =
				GetIcon(ReportParameterType.Text)[0];
			CheckButtonsState();
		}

		/// <summary>
		/// Returns the variable of the selected row, or null when nothing is selected or the row
		/// has no variable; node is null only in the first case. CheckButtonsState relies on this
		/// to decide whether moves are possible.
		/// </summary>
		private IContextObject GetCurrentSelection(out ITreeNode node)
		{
			node = null;
			//check if selected item is valid
			if (ldReportParamsDoc.GetSelection().Count < 1 )
				return null;

			node = ldReportParamsDoc.GetSelection()[0];
			
			return GetContextObjectAtNode(node as ITreeNodeExt2);
		}

		/// <summary>
		/// The tree root and variable selections below 1 give null.
		/// </summary>
		private IContextObject GetContextObjectAtNode(ITreeNodeExt2 node)
		{
			if (node.Parent == null)
				return null;

			Int32 index = node.GetComboSelection((Int32)ColumnIDs.MappedVariable);
			if (index < 1)
				return null;

			ITreeNode currentNode = GetSubControlCBChild(index);
			IContextObject currentContextObject = (currentNode.UserData as
				ContextBrowserDocumentBase.NodeData).ContextObject;

			return currentContextObject;
		}

		/// <summary>
		/// Looks the node ID up under RootNode[0] of the variable tree and then under RootNode[1];
		/// null when neither has it.
		/// </summary>
		private ITreeNode GetSubControlCBChild(Int32 subControlNodeID)
		{
			ITreeNode currentNode = ldVariables.RootNode[0].GetChild(subControlNodeID);
			//try child folder listing
			if (currentNode == null)
				currentNode = ldVariables.RootNode[1].GetChild(subControlNodeID);

			return currentNode;
		}

		/// <summary>
		/// Top-level rows give null. Otherwise the walk goes backwards from the parent to the
		/// nearest earlier node at the parent's level that holds a parameter, skipping nodes
		/// without UserData, and returns null at the start of the tree.
		/// </summary>
		private ITreeNode GetPrevOfParent(ITreeNode node)
		{
			if (node.Parent.Parent == null) return null;

			int parentLevel = node.Parent.Level;

			node = node.Parent.GetPreviousNode(true, false) as ITreeNode;

			while (node != null)
			{
				//skips folder nodes
				if (node.UserData == null)
					node = node.GetPreviousNode(true, false) as ITreeNode;

				if (node == null)
					break;

				if (node.Level == parentLevel && node.UserData != null)
					break;
				else
					node = node.GetPreviousNode(true, false) as ITreeNode;
			}

			return node;
		}

		/// <summary>
		/// Same walk as GetPrevOfParent, forwards from the parent.
		/// </summary>
		private ITreeNode GetNextOfParent(ITreeNode node)
		{
			if (node.Parent.Parent == null) return null;

			int parentLevel = node.Parent.Level;

			node = node.Parent.GetNextNode(true, false) as ITreeNode;

			while (node != null)
			{
				//skips folders nodes
				if (node.UserData == null)
					node = node.GetNextNode(true, false) as ITreeNode;

				if (node == null)
					break;

				if (node.Level == parentLevel && node.UserData != null)
					break;
				else
					node = node.GetNextNode(true, false) as ITreeNode;
			}

			return node;
		}

		/// <summary>
		/// Recomputes all button states except AutoFill after each selection, edit, move, add and
		/// delete. Add needs fewer rows than non-system variables, and Delete needs a selection.
		/// Moves need a selected row with a variable: left needs a row below the top level, right a
		/// previous sibling with a parameter, and up or down a sibling in that direction or a
		/// parameter at the parent's level on that side.
		/// </summary>
		private void CheckButtonsState()
		{
			Boolean toolbarAddEnabled = ldReportParamsDoc.Count < numOfFoundVariables;
			Boolean toolbarDeleteEnabled = ldReportParamsDoc.GetSelection().Count > 0;
			ITreeNode selectedListNode;
			Boolean valid = (GetCurrentSelection(out selectedListNode) != null);
			Boolean toolbarMoveLeftEnabled = valid;
			Boolean toolbarMoveRightEnabled = valid;
			Boolean toolbarMoveUpEnabled = false;
			Boolean toolbarMoveDownEnabled = false;

			// A row that is not at the top level can also leave its parent upwards or downwards;
			// GetPrevOfParent and GetNextOfParent tell whether a target exists.
			if (valid)
			{
				toolbarMoveLeftEnabled = selectedListNode.Parent.Parent != null;
				toolbarMoveRightEnabled = selectedListNode.Index > 0 &&
					(selectedListNode.Parent[selectedListNode.Index - 1] as ITreeNode).UserData != null;
				toolbarMoveUpEnabled = selectedListNode.Index > 0 ;
				toolbarMoveDownEnabled = selectedListNode.Index < selectedListNode.Parent.ChildCount - 1;

				if (selectedListNode.Parent.Parent != null)
				{
					//check if there are nodes available from the "level above itself"
					ITreeNode prevParentNode = GetPrevOfParent(selectedListNode);
					ITreeNode nextparentNode = GetNextOfParent(selectedListNode);
					toolbarMoveUpEnabled = toolbarMoveUpEnabled || (prevParentNode != null);
					toolbarMoveDownEnabled = toolbarMoveDownEnabled || (nextparentNode != null);
				} 
			}
			toolbarMoveLeftEnabled = toolbarMoveLeftEnabled && valid;
			toolbarMoveRightEnabled = toolbarMoveRightEnabled && valid;
			toolbarMoveUpEnabled = toolbarMoveUpEnabled && valid;
			toolbarMoveDownEnabled = toolbarMoveDownEnabled && valid;

			//update toolbar buttons
			if (ldReportParamsDoc.Count > 1)
			{
				toolbar.Items[(Int32)toolbarButtons.Add].Enabled = toolbarAddEnabled;
				toolbar.Items[(Int32)toolbarButtons.Delete].Enabled = toolbarDeleteEnabled;
				toolbar.Items[(Int32)toolbarButtons.MoveDown].Enabled =
					toolbarMoveDownEnabled;
				toolbar.Items[(Int32)toolbarButtons.MoveLeft].Enabled =
					toolbarMoveLeftEnabled;
				toolbar.Items[(Int32)toolbarButtons.MoveRight].Enabled =
					toolbarMoveRightEnabled;
				toolbar.Items[(Int32)toolbarButtons.MoveUp].Enabled =
					toolbarMoveUpEnabled;
			}
			else if (ldReportParamsDoc.Count == 1)
			{
				toolbar.Items[(Int32)toolbarButtons.Add].Enabled = toolbarAddEnabled;
				toolbar.Items[(Int32)toolbarButtons.Delete].Enabled = toolbarDeleteEnabled;
				toolbar.Items[(Int32)toolbarButtons.MoveDown].Enabled = false;
				toolbar.Items[(Int32)toolbarButtons.MoveLeft].Enabled = false;
				toolbar.Items[(Int32)toolbarButtons.MoveRight].Enabled = false;
				toolbar.Items[(Int32)toolbarButtons.MoveUp].Enabled = false;
			}
			else if (ldReportParamsDoc.Count == 0)
			{
				toolbar.Items[(Int32)toolbarButtons.Add].Enabled = toolbarAddEnabled;
				toolbar.Items[(Int32)toolbarButtons.Delete].Enabled = false;
				toolbar.Items[(Int32)toolbarButtons.MoveDown].Enabled = false;
				toolbar.Items[(Int32)toolbarButtons.MoveLeft].Enabled = false;
				toolbar.Items[(Int32)toolbarButtons.MoveRight].Enabled = false;
				toolbar.Items[(Int32)toolbarButtons.MoveUp].Enabled = false;
			}
		}

		#region static functions
		/// <summary>
		/// Returns one image index four times, and callers set all four icon states from element 0.
		/// Types without a case here fall back to the Text image.
		/// </summary>
		protected internal static Int32[] GetIcon(ReportParameterType type)
		{
			Int32 icon = (Int32)Images.Text;
			switch (type)
			{
				case ReportParameterType.Alias:
					icon = (Int32)Images.OlapAlias;
					break;
				case ReportParameterType.Boolean:
					icon = (Int32)Images.Boolean;
					break;
				case ReportParameterType.Cube:
					icon = (Int32)Images.OlapCube;
					break;
				case ReportParameterType.Dimension:
					icon = (Int32)Images.OlapDimenstion;
					break;
				case ReportParameterType.Hierarchy:
					icon = (Int32)Images.OlapHierarchy;
					break;
				case ReportParameterType.Level:
					icon = (Int32)Images.OlapLevel;
					break;
				case ReportParameterType.MeasureDimension:
					icon = (Int32)Images.OlapMeasures;
					break;
				case ReportParameterType.Member:
					icon = (Int32)Images.OlapMember;
					break;
				case ReportParameterType.None:
					icon = (Int32)Images.Text;
					break;
				case ReportParameterType.Numeric:
					icon = (Int32)Images.Float;
					break;
				case ReportParameterType.Set:
					icon = (Int32)Images.Set;
					break;
                case ReportParameterType.ExportService:
                    icon = (Int32)Images.ExportService;
                    break;
				case ReportParameterType.Text:
					icon = (Int32)Images.String;
					break;
                case ReportParameterType.Operator:
                     icon = (Int32)Images.Expression;
                    break;
			}
			Int32[] icons = new Int32[] { icon, icon, icon, icon };
			return icons;
		}

		#endregion
		/// <summary>
		/// Checks the rows returned by the root's GetChilds(false) and stops at the first error
		/// with one message. A row needs variable and type text and a non-blank name, and a Member
		/// parameter must be the child of a Hierarchy or Level parameter.
		/// </summary>
		private Boolean IsReportParametersValid()
		{
			Boolean result = true;

			#region check of all items

			foreach (ITreeNodeExt2 node in ldReportParamsDoc.RootNode.GetChilds(false))
			{
				// Verify if all values are filled in
				Boolean isEmpty = (node.GetColumnText((Int32)ColumnIDs.MappedVariable) == String.Empty ||
						node.GetColumnText((Int32)ColumnIDs.Type) == String.Empty ||
						node.GetColumnText((Int32)ColumnIDs.TemplateName).Trim().Equals(String.Empty));

				if (isEmpty)
				{
					result = false;
					connection.Parent.Messages.Error(Strings.RP_Error_ParametersNotCompleted);
					break;
				}

				//checking grouping
				IReportParameter parameter = node.UserData as IReportParameter;
				// A top-level Member fails this check as well, since its parent is the model root,
				// whose type is not Hierarchy or Level.
				if (parameter.Type == ReportParameterType.Member &&
					(parameter.Parent.Type != ReportParameterType.Hierarchy &&
					parameter.Parent.Type != ReportParameterType.Level))
				{
					result = false;
					connection.Parent.Messages.Error(String.Format(Strings.RP_Error_ElementNotParentedProperly,
						parameter.Name == null ? String.Empty : parameter.Name.LocalizedText));
					break;
				}
				//==============================
			}
			#endregion
			return result;
		}

		/// <summary>
		/// Shows at most one warning, for the first fixed parameter that is not Text and has a
		/// blank default-value cell; OK still saves afterwards.
		/// </summary>
		private void ShowWarnings()
		{
			foreach (ITreeNodeExt2 node in ldReportParamsDoc.RootNode.GetChilds(false))
			{
				IReportParameter parameter = node.UserData as IReportParameter;

				Boolean isDefValueEmpty = (node.GetColumnText((Int32)ColumnIDs.UseDefaultValue).Trim().Equals(String.Empty));
				if (parameter.Fixed && parameter.Type != ReportParameterType.Text && isDefValueEmpty)
				{
					connection.Parent.Messages.Warning(Strings.RP_Warning_FixedWithEmptyDefaultValue);
					break;
				}
			}
		}

		/// <summary>
		/// Same type names as the type list built in the constructor; None and unknown types get
		/// their own text or an empty string.
		/// </summary>
		protected internal static String LocalizedNameOf(ReportParameterType _type)
		{
			switch (_type)
			{
				case ReportParameterType.Alias:
					return EvroLix.Forms.Resources.Strings.RP_Type_Alias;
				case ReportParameterType.Boolean:
					return EvroLix.Forms.Resources.Strings.RP_Type_Boolean;
				case ReportParameterType.Cube:
					return EvroLix.Forms.Resources.Strings.RP_Type_Cube;
				case ReportParameterType.Dimension:
					return EvroLix.Forms.Resources.Strings.RP_Type_Dimension;
				case ReportParameterType.Hierarchy:
					return EvroLix.Forms.Resources.Strings.RP_Type_Hierarchy;
				case ReportParameterType.Level:
					return EvroLix.Forms.Resources.Strings.RP_Type_Level;
				case ReportParameterType.MeasureDimension:
					return EvroLix.Forms.Resources.Strings.RP_Type_MeasureDimension;
				case ReportParameterType.Member:
					return EvroLix.Forms.Resources.Strings.RP_Type_Member;
				case ReportParameterType.None:
					return EvroLix.Forms.Resources.Strings.RP_Type_None;
				case ReportParameterType.Numeric:
					return EvroLix.Forms.Resources.Strings.RP_Type_Numeric;
				case ReportParameterType.Set:
					return EvroLix.Forms.Resources.Strings.RP_Type_Set;
                case ReportParameterType.ExportService:
                    return EvroLix.Forms.Resources.Strings.RP_Type_ExportService;
				case ReportParameterType.Text:
					return EvroLix.Forms.Resources.Strings.RP_Type_Text;
                case ReportParameterType.Operator:
                    return EvroLix.Forms.Resources.Strings.RP_Type_Operator;
				default:
					return String.Empty;
			}
		}
		
		/// <summary>
		/// Rebuilds the rows from the model breadth-first, so a parent's row exists before its
		/// children search for it by UserData. Each row gets the shared combo sources and its
		/// variable, type, name, description, icon, default value, check boxes and lookup list.
		/// </summary>
		private void FillInReportParameters()
		{
			ldReportParamsDoc.Update = false;
			// One mark serves all names recreated in this pass.
			String sessionMark = generateSessionMark();
			Queue<IReportParameter> queue = new Queue<IReportParameter>();
			queue.Enqueue(reportParameters.RootParameter);
			while (queue.Count > 0)
			{
				IReportParameter parameter = queue.Dequeue();
				for (int i = 0; i < parameter.ChildCount; i++)
				{
					queue.Enqueue(parameter[i]);
				}
				// The root parameter has no row; its children become top-level rows.
				if (parameter != reportParameters.RootParameter)
				{
					ITreeNodeExt2 actualNode = null;
					if (parameter.Parent == reportParameters.RootParameter)
					{
						//on list view
						actualNode = (ldReportParamsDoc.RootNode as ITreeNodeExt2).AddChild(String.Empty, colTexts, colTypes);
						actualNode.UserData = parameter;
					}
					else
					{
						// Searches the rows returned by GetChilds(true) for the one whose UserData
						// is the parent parameter, which exists thanks to the breadth-first order.
						INodeCollection nodeCollection = ldReportParamsDoc.RootNode.GetChilds(true);
						foreach (ITreeNode item in nodeCollection)
						{
							if (item.UserData == parameter.Parent)
							{
								//on list view
								actualNode = (item as ITreeNodeExt2).AddChild(String.Empty, colTexts, colTypes);
								actualNode.UserData = parameter;
								break;
							}
						}
					}

					actualNode.SetComboBoxExtControlData((Int32)ColumnIDs.Type, ldTypes, false, false);
					actualNode.SetComboBoxExtControlData((Int32)ColumnIDs.LookUpList, olapBrowserDoc.ListViewDocument, false, false);
					actualNode.SetComboBoxExtControlData((Int32)ColumnIDs.MappedVariable, ldVariables, false, false);

					#region set variable
					// Each non-matching node clears the row's variable text and the ldVariables
					// selection, so a variable that is not in the list leaves the cell empty. The
					// matching node is selected and hidden so other rows cannot pick it.
					foreach (ITreeNode node in ldVariables.RootNode.GetChilds(true))
					{
						IContextObject treeContextObject = node.UserData as ContextBrowserDocumentBase.NodeData == null
							? null : (node.UserData as ContextBrowserDocumentBase.NodeData).ContextObject;
						if (treeContextObject != null && treeContextObject == parameter.Variable)
						{
							actualNode.SetColumnText((Int32)ColumnIDs.MappedVariable, treeContextObject.UniqueName);
							actualNode.SetComboSelection((Int32)ColumnIDs.MappedVariable, node.ID);
							//disable it from list so users won't be able to insert duplicate parameters
							node.Visible = false;
							//=========================
							break;
						}
						ldVariables.SelectNode(-1);
						actualNode.SetColumnText((Int32)ColumnIDs.MappedVariable, string.Empty);
					}
					#endregion
					#region set type
					foreach (ITreeNode node in ldTypes.RootNode.GetChilds(false))
					{
						if (((ReportTypeData)node.UserData).Type == parameter.Type)
						{
							actualNode.SetColumnText((Int32)ColumnIDs.Type, LocalizedNameOf(parameter.Type));
							actualNode.SetComboSelection((Int32)ColumnIDs.Type, node.ID);
							break;
						}
					}
					#endregion
					#region set Name

					// A parameter with a variable but no name is named after the variable's unique
					// name, as a cached string keyed with the restored-name prefix and the session
					// mark.
					if (parameter.Name == null && parameter.Variable != null)
					{
						if (parameter.Variable.Type == ContextObjectType.Variable)
						{
							String tempName = (parameter.Variable.InnerObject as IVariable).UniqueName;
							parameter.Name = cachedStrings.Add(paramRecreatedNamePrefix + sessionMark + tempName,
								tempName, parameter, StringUsage.ParameterName);
						}
						else
						{
							String tempName = (parameter.Variable.InnerObject as IReportVariable).UniqueName;
							parameter.Name = cachedStrings.Add(paramRecreatedNamePrefix + sessionMark + tempName,
								tempName, parameter, StringUsage.ParameterName);
						}
					}

					actualNode.SetColumnText((Int32)ColumnIDs.TemplateName, parameter.Name == null ?
						String.Empty : parameter.Name.LocalizedText);
					#endregion

					#region set Description
					if (parameter.Description != null)
						actualNode.SetColumnText((Int32)ColumnIDs.Description, parameter.Description.LocalizedText);
					#endregion

					actualNode.StandardIcon = actualNode.HighlightIcon = actualNode.OpenedHighlightIcon =
						actualNode.OpenedIcon = GetIcon(parameter.Type)[0];

					//second column - default fill out
					actualNode.SetColumnText((Int32)ColumnIDs.UseDefaultValue, GetVariableDefaultValue(parameter.Variable));
					//use default value - fill out
					if (parameter.UseDefaultValue)
						actualNode.SetCheckBoxCheck((Int32)ColumnIDs.UseDefaultValue, true);
					//fixed - fill out
					if (parameter.Fixed)
					{
						actualNode.SetCheckBoxCheck((Int32)ColumnIDs.Fixed, true);
						actualNode.DisabledColumns.Add(colUseDefaltValue.ID);
					}

					#region fill in lookup list
					// A lookup list not found in the OLAP document is shown as empty, and the
					// shared selection is cleared.
					ITreeNode node2 = olapBrowserDoc.FindNode(parameter.LookUpList);
					if (parameter.LookUpList != null && node2 != null)
					{
						actualNode.SetColumnText((Int32)ColumnIDs.LookUpList, parameter.LookUpList.UniqueName);
						actualNode.SetComboSelection((Int32)ColumnIDs.LookUpList, node2.ID);
					}
					else
					{
						actualNode.SetColumnText((Int32)ColumnIDs.LookUpList, String.Empty);
						olapBrowserDoc.ListViewDocument.SelectNode(-1);
					}
					EnableDisableCell(actualNode);
					#endregion
				}
			}
			// Marks children of rows with lookup lists only after all rows exist.
			CheckAndSetChildrenToAutomatic();
			ldReportParamsDoc.Update = true;
			CheckButtonsState();
		}

		/// <summary>
		/// Copies every row's name and description from its parameter, using empty text when a
		/// string is missing, and refreshes the description box; rows without a parameter keep
		/// their cells.
		/// </summary>
		private void UpdateLocalizedStrings()
		{
			ldReportParamsDoc.Update = false;
			foreach (ITreeNodeExt2 node in ldReportParamsDoc.RootNode.GetChilds(true))
			{
				IReportParameter parameter = node.UserData as IReportParameter;
				if (parameter != null)
				{
					if (parameter.Name != null)
						node.SetColumnText((Int32)ColumnIDs.TemplateName, parameter.Name.LocalizedText);
					else node.SetColumnText((Int32)ColumnIDs.TemplateName, String.Empty);
					if (parameter.Description != null)
						node.SetColumnText((Int32)ColumnIDs.Description, parameter.Description.LocalizedText);
					else node.SetColumnText((Int32)ColumnIDs.Description, String.Empty);
				}
			}
			ldReportParamsDoc.Update = true;
			if (reportParameters.UserDescription != null)
				tboxLargeDescription.Text = reportParameters.UserDescription.LocalizedText;
			else
				tboxLargeDescription.Text = String.Empty;
		}

		/// <summary>
		/// Reads the default value from a variable or report variable. Null, other context types
		/// and an inner object of another kind all give an empty string.
		/// </summary>
		protected internal static String GetVariableDefaultValue(IContextObject variableCO)
		{
			if (variableCO == null)
				return String.Empty;

			switch (variableCO.Type)
			{
				case ContextObjectType.Variable:
					IVariable variable = variableCO.InnerObject as IVariable;
					if (variable != null)
						return variable.DefaultValue;
					break;

				case ContextObjectType.ReportVariable:
					IReportVariable reportVariable = variableCO.InnerObject as IReportVariable;
					if (reportVariable != null)
						return reportVariable.DefaultValue;
					break;
			}
			return String.Empty;
		}
		
		/// <summary>
		/// StoreNamesAndDescriptions must run before RootParameter.RemoveAll empties the tree it
		/// reads. Afterwards all variables are unhidden, and the count that limits Add is taken
		/// again.
		/// </summary>
		private void RemoveAllParamsAndNodes()
		{
			ldReportParamsDoc.RemoveAll();
			// Rows are cleared first, but the model is still complete at this point.
			StoreNamesAndDescriptions();
			reportParameters.RootParameter.RemoveAll();
			cachedStrings.Clear();

			//cleaning: enable all variables from list
			foreach (ITreeNode node in ldVariables.RootNode.GetChilds(true))
			{
				node.Visible = true;
			}
			numOfFoundVariables = UserVariablesCount;
			CheckButtonsState();
		}

		/// <summary>
		/// Saves the name and description of each parameter with a variable, keyed by that
		/// variable. The walk is breadth-first and only the first entry per variable is kept, so a
		/// parameter nearer the root wins over a deeper one with the same variable.
		/// </summary>
		private void StoreNamesAndDescriptions()
		{
			storedParameters.Clear();
			Queue<IReportParameter> queue = new Queue<IReportParameter>();
			queue.Enqueue(reportParameters.RootParameter);
			while (queue.Count > 0)
			{
				IReportParameter parameter = queue.Dequeue();
				for (int i = 0; i < parameter.ChildCount; i++)
				{
					queue.Enqueue(parameter[i]);
				}
				if (parameter != reportParameters.RootParameter && 
					parameter.Variable != null &&
					!storedParameters.ContainsKey(parameter.Variable))
				{
					storedParameters.Add(parameter.Variable, new IString[] { parameter.Name, parameter.Description });
				}
			}
		}

		/// <summary>
		/// For each rebuilt parameter whose variable was saved, a saved name replaces the
		/// analyser's name and its cached entry is deleted, so it is not created on OK. The saved
		/// description is set even when it is null.
		/// </summary>
		private void SetPreviousNamesAndDesc()
		{
			Queue<IReportParameter> queue = new Queue<IReportParameter>();
			queue.Enqueue(reportParameters.RootParameter);
			while (queue.Count > 0)
			{
				IReportParameter parameter = queue.Dequeue();
				for (int i = 0; i < parameter.ChildCount; i++)
				{
					queue.Enqueue(parameter[i]);
				}
				try
				{
					// A variable that was not saved makes the dictionary throw
					// KeyNotFoundException, which the catch below swallows so that the parameter
					// keeps its analyser name.
					if (parameter != reportParameters.RootParameter && storedParameters[parameter.Variable] != null)
					{
						IString storedName = storedParameters[parameter.Variable][0];
						if (storedName != null)
						{
							cachedStrings.Delete(parameter.Name);
							parameter.Name = storedName;
						}
						parameter.Description = storedParameters[parameter.Variable][1];
					}
				}
				catch (KeyNotFoundException)
				{
				}
			}
		}

		/// <summary>
		/// Counts non-system report variables plus non-system common variables; each one can be
		/// mapped by one row.
		/// </summary>
		private Int32 UserVariablesCount
		{
			get
			{
				Int32 result = 0;
				foreach (IReportVariable var in report.ReportDefinitionContext.ReportVariables)
				{
					if (!var.IsSystemVariable)
					{
						result++;
					}
				}
				foreach (QuateTo.ObjectModel.IVariable var in connection.CommonSubSystem.Variables)
				{
					if (!var.IsSystemVariable)
					{
						result++;
					}
				}
				return result;
			}
		}

		#endregion

		#region Analyzing stuff

		#region Main

		/// <summary>
		/// Rebuilds the parameters from the report's list models and its spreadsheet. It then
		/// removes parameters on system variables, keeps only one parameter per variable, and names
		/// every remaining parameter after its variable with one fresh session mark.
		/// </summary>
		private void Analyse()
		{
			AnalyseLists();
			AnalyseSpreadsheet();

			Queue<IReportParameter> queue = new Queue<IReportParameter>();
			List<IReportParameter> paramList = new List<IReportParameter>();
			queue.Enqueue(reportParameters.RootParameter);
			while (queue.Count > 0)
			{
				IReportParameter parameter = queue.Dequeue();
				for (int i = 0; i < parameter.ChildCount; i++)
				{
					queue.Enqueue(parameter[i]);
				}
				if (parameter != reportParameters.RootParameter)
				{
					paramList.Add(parameter);
				}
			}
			// Before a system-variable parameter is removed, its children move to its own parent
			// so they stay in the tree; the children are copied to a list first because changing
			// Parent alters the collection being enumerated.
			foreach (IReportParameter prm in paramList)
			{
				if (ContainsSystemVariable(prm))
				{
					if (prm.ChildCount != 0)
					{
						IList<IReportParameter> childList = new List<IReportParameter>();
						foreach(IReportParameter child in prm)
						{
							childList.Add(child);
						}
						foreach (IReportParameter child in childList)
						{
							child.Parent = prm.Parent;
						}
					}
					prm.Parent.Remove(prm);
				}
			}
			// Groups parameters that share one variable. Each pair i<j with equal variables adds
			// both to that variable's list, once each: three parameters A, B and C on one variable
			// give the single list [A, B, C].
			Dictionary<IContextObject, IList<IReportParameter>> PAD =
				new Dictionary<IContextObject, IList<IReportParameter>>();
			for (int i = 0; i < paramList.Count - 1; i++)
			{
				for (int j = i + 1; j < paramList.Count; j++)
				{
					if (paramList[i].Variable == paramList[j].Variable)
					{
						IContextObject var = paramList[i].Variable;
						if (PAD.ContainsKey(var))
						{
							if (PAD[var] != null)
							{
								if(!PAD[var].Contains(paramList[i]))
									PAD[var].Add(paramList[i]);
								if(!PAD[var].Contains(paramList[j]))
									PAD[var].Add(paramList[j]);
							}
							else
							{
								PAD[var] = new List<IReportParameter>();
								PAD[var].Add(paramList[i]);
								PAD[var].Add(paramList[j]);
							}
						}
						else
						{
							PAD.Add(var, new List<IReportParameter>());
							PAD[var].Add(paramList[i]);
							PAD[var].Add(paramList[j]);
						}
					}
				}
			}
			// Only the best-scoring parameter of each group stays. The others hand their children
			// to their own parent and are removed.
			foreach (IList<IReportParameter> sameVariableParams in PAD.Values)
			{
				IReportParameter parameter = ParametersDeathMatch(sameVariableParams);
				foreach (IReportParameter prm in sameVariableParams)
				{
					if (prm != parameter)
					{
						if (prm.ChildCount != 0)
						{
							IList<IReportParameter> childList = new List<IReportParameter>();
							foreach (IReportParameter child in prm)
							{
								childList.Add(child);
							}
							foreach (IReportParameter child in childList)
							{
								child.Parent = prm.Parent;
							}
						}
						prm.Parent.Remove(prm);
					}
				}
			}
			// Each remaining parameter gets a new cached name built from the analyser prefix, this
			// mark and its variable's unique name, replacing any earlier name.
			String sessionMark = generateSessionMark();
			queue.Clear();
			queue.Enqueue(reportParameters.RootParameter);
			while (queue.Count > 0)
			{
				IReportParameter parameter = queue.Dequeue();
				for (int i = 0; i < parameter.ChildCount; i++)
				{
					queue.Enqueue(parameter[i]);
				}
				if (parameter != reportParameters.RootParameter)
				{
					if (parameter.Variable.Type == ContextObjectType.Variable)
					{
						String tempName = (parameter.Variable.InnerObject as IVariable).UniqueName;
						parameter.Name = cachedStrings.Add(fromAnalyserPrefix + sessionMark + tempName,
							tempName, parameter, StringUsage.ParameterName);
					}
					else
					{
						String tempName = (parameter.Variable.InnerObject as IReportVariable).UniqueName;
						parameter.Name = cachedStrings.Add(fromAnalyserPrefix + sessionMark + tempName,
							tempName, parameter, StringUsage.ParameterName);
					}
				}
			}
		}

		#region private utilities
		/// <summary>
		/// Packs the day of year, hour, minute, both bytes of the millisecond and one random byte
		/// into six bytes. Six bytes encode to 8 Base64 characters, plus "_" this gives a
		/// 9-character mark, so keys made in different runs differ.
		/// </summary>
		private String generateSessionMark()
		{
			DateTime dt = DateTime.Now;
			Byte[] data = new Byte[] { (Byte)dt.DayOfYear, (Byte)dt.Hour, (Byte)dt.Minute,
				(Byte)(dt.Millisecond>>8), (Byte)dt.Millisecond,
				(Byte)random.Next(255) };

			return Convert.ToBase64String(data) + "_";
		}

		/// <summary>
		/// Only report variables and common variables are checked; other context types and missing
		/// variables count as not system.
		/// </summary>
		private Boolean ContainsSystemVariable(IReportParameter prm)
		{
			if (prm != null && prm.Variable != null)
			{
				if (prm.Variable.Type == ContextObjectType.ReportVariable)
				{
					return (prm.Variable.InnerObject as IReportVariable).IsSystemVariable;
				}
				if (prm.Variable.Type == ContextObjectType.Variable)
				{
					return (prm.Variable.InnerObject as IVariable).IsSystemVariable;
				}
			}
			return false;
		}

		/// <summary>
		/// Keeps the parameter with the highest CountScore. Equal scores keep the first one found.
		/// When every score is 0, which means all are top-level Text parameters, the first in the
		/// list wins. A top-level Member with 100 beats a Text two levels deep with 2.
		/// </summary>
		private IReportParameter ParametersDeathMatch(IList<IReportParameter> fighters)
		{
			IReportParameter winner = null;
			Dictionary<IReportParameter, Int32> allScores = new Dictionary<IReportParameter, Int32>();
			foreach (IReportParameter prm in fighters)
			{
				allScores.Add(prm, CountScore(prm));
			}
			// Starting at 0 means a group whose scores are all 0 leaves winner null and falls
			// through to fighters[0].
			Int32 maxScore = 0;
			foreach (IReportParameter prm in allScores.Keys)
			{
				if (allScores[prm] > maxScore)
				{
					maxScore = allScores[prm];
					winner = prm;
				}
			}
			if (winner == null)
			{
				winner = fighters[0];
			}
			return winner;
		}

		/// <summary>
		/// Depth plus 100 for any type other than Text, so the type counts for more than depth
		/// unless a parameter is 100 or more levels deep.
		/// </summary>
		private Int32 CountScore(IReportParameter fighter)
		{
			Int32 score = 0;
			score = score + TreeLevel(fighter) + GetPointsForType(fighter);
			return score;
		}

		/// <summary>
		/// Counts the steps up to the model root; a direct child of the root gives 0, and its child
		/// gives 1.
		/// </summary>
		private Int32 TreeLevel(IReportParameter parameter)
		{
			Int32 result = 0;
			while (parameter.Parent != reportParameters.RootParameter)
			{
				result++;
				parameter = parameter.Parent;
			}
			return result;
		}

		/// <summary>
		/// Any type other than Text earns 100 points, whatever the type.
		/// </summary>
		private Int32 GetPointsForType(IReportParameter parameter)
		{
			if (parameter.Type != ReportParameterType.Text)
			{
				return 100;
			}
			return 0;
		}

		#endregion

		#endregion

		#region LookupListAnalysis

		/// <summary>
		/// Runs the ListAnalyzer, built over the root parameter and the report's definition
		/// context, on the list model of each report object that has a list. The analyzer's context
		/// object is set to that list's context object first.
		/// </summary>
		private void AnalyseLists()
		{
			IReportObjects ros = report.ReportDefinitionContext.ReportObjects;
			EvroLix.ObjectModel.ListAnalyzer analyzer = new EvroLix.ObjectModel.ListAnalyzer(connection.CommonSubSystem, reportParameters.RootParameter,
				report.ReportDefinitionContext);
			
			foreach (IReportObject ro in ros)
			{
				if (ro.List != null)
				{
					analyzer.IContextObject = ro.List.ContextObject;
					analyzer.AnalyzeListModel(ro.List.Model);
				}
			}
		}

		#endregion

		#region Spreadsheet Variables

		/// <summary>
		/// Two passes, because a parent must exist before a child can move under it. First every
		/// spreadsheet variable gets a top-level parameter with a converted type. Then each is
		/// moved under its parent, found by parent variable ID or else by the alternative parent's
		/// unique name, and a parent that is not found leaves the parameter under the root.
		/// </summary>
		private void AnalyseSpreadsheet()
		{
			List<SpreadsheetVariableObject> variables = session
				.Application.Callbacks.GetSpreadsheetCallback(engine.Engine).AnalyseReport();

			foreach (SpreadsheetVariableObject sVar in variables)
			{
				IReportParameter newParam = reportParameters.RootParameter.AddChild(sVar.VariableID.FindContextObject(connection.Project));
				if (newParam != null)
					newParam.Type = ConvertToReportParameterType(sVar.VariableType);
			}
			// Variables whose AddChild returned null are not found here and are skipped.
			foreach (SpreadsheetVariableObject sVar in variables)
			{
				IReportParameter parent, child;
				child = FindReportParameter(reportParameters.RootParameter, sVar.VariableID.FindContextObject(connection.Project));
				if (child != null)
				{
					// The parent ID wins over the alternative parent name; with neither, the
					// parameter stays where the first pass put it.
					if (sVar.ParentVariableID != null && sVar.ParentVariableID != ContextObjectID.Empty)
					{
						parent = FindReportParameter(
							reportParameters.RootParameter,
							sVar.ParentVariableID.FindContextObject(connection.Project)
						) ?? reportParameters.RootParameter;
						child.Parent = parent;
					}
					else if (sVar.AlternativeParent != String.Empty)
					{
						// Looks the parent up by variable unique name, for variables that have
						// only a name as parent reference.
						parent = FindReportParameter(reportParameters.RootParameter, sVar.AlternativeParent) ??
							reportParameters.RootParameter;
						child.Parent = parent;
					}
				}
			}
		}

		/// <summary>
		/// Spreadsheet types other than these five become Text.
		/// </summary>
		private ReportParameterType ConvertToReportParameterType(SpreadsheetVariableObjectType type)
		{
			switch (type)
			{
				case SpreadsheetVariableObjectType.Alias:
					return ReportParameterType.Alias;
				case SpreadsheetVariableObjectType.Cube:
					return ReportParameterType.Cube;
				case SpreadsheetVariableObjectType.Member:
					return ReportParameterType.Member;
				case SpreadsheetVariableObjectType.Dimension:
					return ReportParameterType.Dimension;
				case SpreadsheetVariableObjectType.Hierarchy:
					return ReportParameterType.Hierarchy;
				default:
					return ReportParameterType.Text;
			}
		}

		/// <summary>
		/// Depth-first search below reportParameter that returns the first parameter whose
		/// variable's unique name matches, or null.
		/// </summary>
		private IReportParameter FindReportParameter(IReportParameter reportParameter, String variableUniqueName)
		{
			foreach (IReportParameter subReportParameter in reportParameter)
			{
				if (subReportParameter.Variable.UniqueName == variableUniqueName)
				{
					return subReportParameter;
				}
				IReportParameter param = FindReportParameter(subReportParameter, variableUniqueName);
				if (param != null)
					return param;
			}
			return null;
		}

		/// <summary>
		/// Same depth-first search, matching the variable by reference, since == on interface types
		/// compares references.
		/// </summary>
		private IReportParameter FindReportParameter(IReportParameter reportParameter, IContextObject variableID)
		{
			foreach (IReportParameter subReportParameter in reportParameter)
			{
				if (subReportParameter.Variable == variableID)
				{
					return subReportParameter;
				}
				IReportParameter param = FindReportParameter(subReportParameter, variableID);
				if (param != null)
					return param;
			}
			return null;
		}

		#endregion

        #endregion
    }
}
