/*
 * Hosts an ActiveX client-list designer control, an element preview and a collapsible
 * list-properties panel in one dialog for editing a client OLAP list. The caller constructs the
 * form with the list manager pointer, assigns List, optionally calls SetLocalContext, and then
 * calls Reload; Reload uses _list, so List must be set first. Reload imports the list into the
 * designer and enables the designer only when the properties panel yields a hierarchy. Designer
 * changes mark the list dirty, and when the preview raises Calculating the designer's exported XML
 * replaces the list model. The designer's callback events for messages, questions, element
 * selection and formula editing are answered through the application context and CustomDataDialog.
 */
using System;
using System.Windows.Forms;

using QuateTo.Controls;
using Torvodex.Olap.ObjectModel;
using OlapListType = Torvodex.Olap.ObjectModel.ListType;
using EltaNor.Common;
using EltaNor.Controls;
using EltaNor.FormulaEditor;
using EvroLix.Forms.Resources;

namespace EvroLix.Forms
{
	#region ClientListDesignerForm class

	public class ClientListDesignerForm : System.Windows.Forms.Form
	{
		#region Constructor

		/// <summary>
		/// The properties panel is created here but only added to panelPreview by
		/// ShowListProperties(true).
		/// </summary>
		public ClientListDesignerForm(IApplicationConnection appConnection, IApplicationContext appContext, IntPtr listManager)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Captured before any change, so UpdateCaption can rebuild the caption from it each
			// time and never stacks list names onto one another.
			_originalCaption = Text;
			_appConnection = appConnection;
			_appContext = appContext;

			// client list designer
			_clientListDesignerCtrl = new AxEvroLix.InteropClientListDesigner.AxClientListDesigner();
			_clientListDesignerCtrl.Dock = DockStyle.Fill;
			panelDlgCtrl.Controls.Add(_clientListDesignerCtrl);
			((System.ComponentModel.ISupportInitialize)(_clientListDesignerCtrl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(_clientListDesignerCtrl)).EndInit();
			// The control takes the pointer as a 32-bit integer, and IntPtr.ToInt32 throws
			// OverflowException when the value does not fit.
			_clientListDesignerCtrl.Initialize(listManager.ToInt32());

			// preview
			_preview = new ElementPreview(_appContext);
			_preview.AllowColumnsState(MemberBrowserBase.TypesOfView.ElementPreviewClientForm);
			_preview.ApplicationConnection = _appConnection;
			_preview.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			_preview.Dock = DockStyle.Fill;
			_preview.DialogMode = true;
			_preview.Recalculable = true;
			panelPreview.Controls.Add(_preview);

			// list properties
			_listProperties = new ClientListProperties();
			_listProperties.Owner = this;
			_listProperties.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			_listProperties.Dock = DockStyle.Bottom;
			// required by anchoring
			_listProperties.Width = panelPreview.Width;
			_listProperties.ApplicationContext = _appContext;
			_listProperties.ApplicationConnection = _appConnection;
			// The panel starts detached, and ShowListProperties compares requests against this
			// flag.
			_listPropertiesUp = false;

			// button advance
			btnAdvanced.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			btnAdvanced.ImageList = ImageManager.Singleton.ImageList;
			btnAdvanced.ImageIndex = (int)EltaNor.Common.Images.ArrowDown;

			// init
			MinimumSize = new System.Drawing.Size(Width, Height);
			MaximumSize = new System.Drawing.Size(Int32.MaxValue, Height);

			// declare events
			_clientListDesignerCtrl.ListChanged += new EventHandler(OnEventListDesignerListChanged);
			_clientListDesignerCtrl.ClearErrors += new EventHandler(OnEventListDesignerClearErrors);
			_clientListDesignerCtrl.ShowErrors += new EventHandler(OnEventListDesignerShowErrors);

			_clientListDesignerCtrl.ShowMessage += new AxEvroLix.InteropClientListDesigner._DClientListDesignerEvents_ShowMessageEventHandler(OnEventListDesignerShowMessage);
			_clientListDesignerCtrl.ShowQuestionCancel += new AxEvroLix.InteropClientListDesigner._DClientListDesignerEvents_ShowQuestionCancelEventHandler(OnEventListDesignerShowQuestionCancel);
			_clientListDesignerCtrl.ShowQuestionDontRepeat += new AxEvroLix.InteropClientListDesigner._DClientListDesignerEvents_ShowQuestionDontRepeatEventHandler(OnEventListDesignerShowQuestionDontRepeat);
			_clientListDesignerCtrl.ShowElemSelectorDialog += new AxEvroLix.InteropClientListDesigner._DClientListDesignerEvents_ShowElemSelectorDialogEventHandler(OnEventListDesignerShowElemSelectorDialog);
			_clientListDesignerCtrl.ShowEditFormulaDialog += new AxEvroLix.InteropClientListDesigner._DClientListDesignerEvents_ShowEditFormulaDialogEventHandler(OnEventListDesignerShowEditFormulaDialog);
			_clientListDesignerCtrl.GetFilterByPropertyAliasCapability += new AxEvroLix.InteropClientListDesigner._DClientListDesignerEvents_GetFilterByPropertyAliasCapabilityEventHandler(OnEventListDesignerGetFilterByProperty);
			_clientListDesignerCtrl.GetSortByPropertyAliasCapability += new AxEvroLix.InteropClientListDesigner._DClientListDesignerEvents_GetSortByPropertyAliasCapabilityEventHandler(OnEventListDesignerGetSortByProperty);
			_clientListDesignerCtrl.GetMemberPropertyCaption += new AxEvroLix.InteropClientListDesigner._DClientListDesignerEvents_GetMemberPropertyCaptionEventHandler(OnEventListDesignerGetMemberPropertyCaption);

			_listProperties.ListPropertiesChanged += new EventHandler(OnEventListPropertiesChanged);
			_preview.Calculating += new EventHandler(OnEventPreviewCalculating);
			btnAdvanced.Click += new EventHandler(OnEventButtonClickAdvancedProperties);
			btnOK.Click += new EventHandler(OnEventOK);
			btnHelp.Click += new EventHandler(OnEventHelp);
		}

		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ClientListDesignerForm));
			this.panelDlgCtrl = new System.Windows.Forms.Panel();
			this.panelPreview = new System.Windows.Forms.Panel();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.btnAdvanced = new System.Windows.Forms.Button();
			this.btnHelp = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// panelDlgCtrl
			// 
			resources.ApplyResources(this.panelDlgCtrl, "panelDlgCtrl");
			this.panelDlgCtrl.Name = "panelDlgCtrl";
			// 
			// panelPreview
			// 
			resources.ApplyResources(this.panelPreview, "panelPreview");
			this.panelPreview.Name = "panelPreview";
			// 
			// btnOK
			// 
			resources.ApplyResources(this.btnOK, "btnOK");
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Name = "btnOK";
			this.btnOK.UseVisualStyleBackColor = true;
			// 
			// btnCancel
			// 
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label1.Name = "label1";
			// 
			// btnAdvanced
			// 
			resources.ApplyResources(this.btnAdvanced, "btnAdvanced");
			this.btnAdvanced.Name = "btnAdvanced";
			this.btnAdvanced.UseVisualStyleBackColor = true;
			// 
			// btnHelp
			// 
			resources.ApplyResources(this.btnHelp, "btnHelp");
			this.btnHelp.Name = "btnHelp";
			this.btnHelp.UseVisualStyleBackColor = true;
			// 
			// ClientListDesignerForm
			// 
			this.AcceptButton = this.btnOK;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.Controls.Add(this.btnHelp);
			this.Controls.Add(this.btnAdvanced);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.panelPreview);
			this.Controls.Add(this.panelDlgCtrl);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ClientListDesignerForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.ResumeLayout(false);

		}
		#endregion

		#region Public properties

		public IList List
		{
			get
			{
				return _list;
			}

			set
			{
				// The "as" cast turns any list that is not an IClientOlapList into null, and that
				// null is passed on to the panel and the preview.
				_list = value as IClientOlapList;

				_listProperties.Initialize(_list);
				_preview.List = _list;

				// Cleared so that the next preview calculation does not overwrite the newly
				// assigned list's model with the designer's export until the designer reports a
				// change.
				_listDirty = false;
				UpdateCaption();
			}
		}

		public IContextObject ReportObjectContext { get { return _reportObjectContext; } }

		#endregion

		#region Public methods

		public void SetLocalContext(IContextObject reportObjectContext, IntPtr recalcObjPtr)
		{
			_reportObjectContext = reportObjectContext;
			_listProperties.ReportObjectContext = _reportObjectContext;
			// The pointer goes to the designer as a 32-bit integer, the same way as in the
			// constructor.
			_clientListDesignerCtrl.SetLocalContext(recalcObjPtr.ToInt32());
		}

		#endregion

		#region Private static helper methods

		/// <summary>
		/// Turns newline-separated text into dialog entries. Each line is trimmed, which also
		/// removes a trailing '\r', and lines left empty are skipped. Lines starting with "="
		/// become MDX entries with no ID. All other lines become Member entries whose ID is the
		/// text and whose caption comes from the hierarchy when there is one. For example,
		/// "[A].[B]\n =X+1\n \n" yields Member "[A].[B]" and MDX "=X+1".
		/// </summary>
		private static void SplitElems(string elemsDef, ICustomDataCollection elems, IHierarchyBase hierarchy)
		{
			string[] splitElems = elemsDef.Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
			foreach (string elem in splitElems)
			{
				string elemValue = elem.Trim();
				if (elemValue.Length > 0)
				{
					if (elemValue.StartsWith("="))
						elems.Add(null, elemValue, CustomDataType.MDX);
					else
					{
						string elemCaption = (hierarchy != null) ? hierarchy.GetMemberCaption(elemValue) : elemValue;
						elems.Add(elemValue, elemCaption, CustomDataType.Member);
					}
				}
			}
		}

		/// <summary>
		/// Inverse of SplitElems: Member entries contribute their ID and other entries their Text.
		/// Values are trimmed, blanks are dropped, and the rest are joined by '\n' with no trailing
		/// separator, so the example from SplitElems comes back as "[A].[B]\n=X+1".
		/// </summary>
		private static void ConcatElems(ICustomDataCollection elems, out string elemsDef)
		{
			elemsDef = String.Empty;
			System.Text.StringBuilder sb = new System.Text.StringBuilder(64);

			for (int i = 0; i < elems.Count; i++)
			{
				ICustomData elem = elems[i];
				string elemValue = (elem.Type == CustomDataType.Member) ? elem.ID : elem.Text;
				
				// save
				elemValue = elemValue.Trim();
				if (elemValue.Length > 0)
				{
					if (sb.Length > 0)
						sb.Append('\n');
					sb.Append(elemValue);
				}
			}

			elemsDef = sb.ToString();
		}

		#endregion

		#region Protected methods

		/// <summary>
		/// With an original caption "Client List" and a list whose unique name is "L1", the title
		/// becomes "Client List - L1"; with no list it is the original caption alone.
		/// </summary>
		protected void UpdateCaption()
		{
			String caption = _originalCaption;
			if (_list != null)
			{
				caption = caption + " - " + _list.UniqueName;
			}

			Text = caption;
		}

		/// <summary>
		/// Does nothing if the panel is already in the requested state. Showing places the panel at
		/// the bottom of panelPreview and switches the preview from Fill to Top docking, sized to
		/// the space left above the panel. Hiding removes the panel and restores Fill.
		/// </summary>
		protected void ShowListProperties(bool show)
		{
			if (show == _listPropertiesUp)
				return;

			if (show)
			{
				// reposition the list properties panel
				int top = panelPreview.Height - _listProperties.Height;
				if (top < 0)
					top = 0;
				_listProperties.Top = top;

				panelPreview.Controls.Add(_listProperties);
				_listPropertiesUp = true;
				_preview.Dock = DockStyle.Top;
				_preview.Height = top;
				btnAdvanced.ImageIndex = (int)EltaNor.Common.Images.ArrowUp;
			}
			else
			{
				_preview.Dock = DockStyle.Fill;
				panelPreview.Controls.Remove(_listProperties);
				_listPropertiesUp = false;
				btnAdvanced.ImageIndex = (int)EltaNor.Common.Images.ArrowDown;
			}
		}

		/// <summary>
		/// Passes reset = true so the designer always re-imports from _list. If the panel yields no
		/// hierarchy, or the import fails, the designer is disabled and the properties panel is
		/// forced open so the user can correct the settings.
		/// </summary>
		public void Reload()
		{
			_listPropertiesValid = false;
			_listProperties.Reset();

			IHierarchy hierarchy = _listProperties.Hierarchy;
			if (hierarchy != null)
				_listPropertiesValid = ReloadListDesigner(hierarchy, true);

			// disable the list designer
			_clientListDesignerCtrl.CtlEnabled = (sbyte)(_listPropertiesValid ? 1 : 0);

			// show list properties
			if (!_listPropertiesValid)
				ShowListProperties(true);
		}

		/// <summary>
		/// The designer re-imports when asked to reset or when it holds no valid list. Global lists
		/// are imported by ID string and other lists from their definition XML. The hierarchy's
		/// ancestor chain (dimension, cube and the cube's parent) then supplies the unique names
		/// for SetListProperties. Because of "&amp;=", a failed import keeps the result false even
		/// if SetListProperties succeeds.
		/// </summary>
		protected bool ReloadListDesigner(IHierarchy hierarchy, bool reset)
		{
			bool result = true;

			// prepare list
			if (reset || !_clientListDesignerCtrl.IsValidList())
			{
				if ((_list.Type & OlapListType.Global) == OlapListType.Global)
					result = _clientListDesignerCtrl.ImportGlobalList(_list.ID.ToString());
				else
					result = _clientListDesignerCtrl.ImportLocalListFromXml(_list.Definition.OuterXml);
			}
			IDimension dimension = hierarchy.Parent;
			ICube cube = dimension.Parent;
			result &= _clientListDesignerCtrl.SetListProperties(cube.Parent.UniqueName, cube.UniqueName, dimension.UniqueName, hierarchy.UniqueName);

			return result;
		}

		#endregion

		#region Overridden methods

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		protected override void OnShown(EventArgs e)
		{
			// Runs after the form becomes visible. The flag starts false, so the error is also
			// shown if Reload was never called.
			base.OnShown(e);

			if (!_listPropertiesValid)
			{
				_appContext.Messages.Stack.Add(Strings.ClientLD_ErrorListDef);
				_appContext.Messages.ShowStack();
			}
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			// The base call raises FormClosing first, so a handler that cancels the close prevents
			// the cleanup below.
			base.OnFormClosing(e);

			if (!e.Cancel)
			{
				// cleanup
				_clientListDesignerCtrl.Dispose();
				// Removing a new delegate works because delegates compare equal by target and
				// method.
				_listProperties.ListPropertiesChanged -= new EventHandler(OnEventListPropertiesChanged);
				_preview.Calculating -= new EventHandler(OnEventPreviewCalculating);
				_preview.List = null;
			}
		}

		#endregion

		#region Event handlers

		private void OnEventButtonClickAdvancedProperties(object sender, EventArgs e)
		{
			ShowListProperties(!_listPropertiesUp);
		}

		/// <summary>
		/// The list is marked dirty only when the designer reports a valid list. With AutoCalculate
		/// off, the change is pulled into the model later, when the preview next raises
		/// Calculating.
		/// </summary>
		private void OnEventListDesignerListChanged(object sender, EventArgs e)
		{
			if (_clientListDesignerCtrl.IsValidList())
			{
				_listDirty = true;
				if (_preview.AutoCalculate)
					_preview.Calculate();
			}
			else
			{
				_appContext.Messages.Error(Strings.Error_ClientListDefinition);					
			}
		}

		/// <summary>
		/// Passes reset = false, so the designer keeps its current list unless that list is invalid
		/// and only the cube, dimension and hierarchy names are refreshed. On success the
		/// properties are written to the list.
		/// </summary>
		private void OnEventListPropertiesChanged(object sender, EventArgs e)
		{			
			_listPropertiesValid = false;

			IHierarchy hierarchy = _listProperties.Hierarchy;
			if (hierarchy != null)
				_listPropertiesValid = ReloadListDesigner(hierarchy, false);

			// disable the list designer
			_clientListDesignerCtrl.CtlEnabled = (sbyte)(_listPropertiesValid ? 1 : 0);

			if (_listPropertiesValid)
			{
				// save
				_listProperties.UpdateList(_list);
			}
			else
			{
				// explain
				_appContext.Messages.Error(Strings.ClientLD_ErrorListDef);					
			}
		}

		/// <summary>
		/// When the preview raises Calculating, this returns without touching the designer once it
		/// has been disposed on close. Otherwise it replaces the list model only when there are
		/// pending designer changes.
		/// </summary>
		private void OnEventPreviewCalculating(object sender, EventArgs e)
		{
			if (_clientListDesignerCtrl.IsDisposed)
				return;

			if (_listDirty)
			{
				// get list settings from the client _list designer
				string clientListDef = _clientListDesignerCtrl.ExportListToXml();

				// set the client _list settings to the _list
				QuaneRa.Executor.ListObjectModel.ListModel listModel = QuaneRa.Executor.ListObjectModel.ListModel.Deserialize(clientListDef);
				// The deserialized model takes over the name of the list's current model.
				listModel.Name = _list.Model.Name;
				_list.Model = listModel;
				
				// reset
				_listDirty = false;
			}
		}

		/// <summary>
		/// btnOK carries DialogResult.OK, so the dialog closes unless this handler resets the
		/// result. There are two failure cases, each with its own message: the properties are
		/// invalid, or the designer holds no valid list. On success the designer's list is exported
		/// as in the Calculating handler, and the properties are saved as well.
		/// </summary>
		private void OnEventOK(object sender, EventArgs e)
		{
			if (_listPropertiesValid)
			{
				// condition checking if the client _list exist and if it is valid
				if (_clientListDesignerCtrl.IsValidList())
				{
					// get list settings from the client _list designer
					string clientListDef = _clientListDesignerCtrl.ExportListToXml();

					// set the client _list settings to the _list
					QuaneRa.Executor.ListObjectModel.ListModel listModel = QuaneRa.Executor.ListObjectModel.ListModel.Deserialize(clientListDef);
					listModel.Name = _list.Model.Name;
					_list.Model = listModel;

					// save
					_listProperties.UpdateList(_list);

					// reset
					_listDirty = false;
				}
				else
				{
					// DialogResult.None keeps the dialog open after the click.
					DialogResult = DialogResult.None;

					// explain
					_appContext.Messages.Error(Strings.Error_ClientListDefinition);					
				}
			}
			else
			{
				DialogResult = DialogResult.None;

				// explain
				_appContext.Messages.Error(Strings.ClientLD_ErrorListDef);					
			}

		}

		private void OnEventHelp(object sender, EventArgs e)
		{
			_appContext.ApplicationHelp.Open(HelpIDs.ClientListDesigner);
		}

		private void OnEventListDesignerClearErrors(object sender, EventArgs e)
		{
			_appContext.Messages.Stack.Clear();
		}

		private void OnEventListDesignerShowErrors(object sender, EventArgs e)
		{
			_appContext.Messages.ShowStack();
		}

		private void OnEventListDesignerShowMessage(object sender, AxEvroLix.InteropClientListDesigner._DClientListDesignerEvents_ShowMessageEvent e)
		{
			_appContext.Messages.Information(e.text);
		}

		private void OnEventListDesignerShowQuestionCancel(object sender, AxEvroLix.InteropClientListDesigner._DClientListDesignerEvents_ShowQuestionCancelEvent e)
		{
			QuestionResult result = _appContext.Messages.Question(QuestionButtons.OkCancel, e.text);
			// Only the OK answer counts as yes; Cancel or any other result returns false to the
			// designer.
			e.resultYes = result == QuestionResult.Ok;
		}

		private void OnEventListDesignerShowQuestionDontRepeat(object sender, AxEvroLix.InteropClientListDesigner._DClientListDesignerEvents_ShowQuestionDontRepeatEvent e)
		{
			QuestionResult result = _appContext.Messages.Question(QuestionButtons.YesNo, e.text);
			e.resultYes = result == QuestionResult.Yes;
			// Always reported as false, regardless of the user's answer.
			e.dontRepeat = false;
		}

		/// <summary>
		/// Opens the element selector with the members and variables tabs enabled. For ODBO
		/// providers it locates the hierarchy from the cube, dimension and hierarchy names that the
		/// designer sends; otherwise dialog.Hierarchy is not set here. The current selection is
		/// split into dialog entries, and on OK the entries are joined back into the event's
		/// selection string.
		/// </summary>
		private void OnEventListDesignerShowElemSelectorDialog(object sender, AxEvroLix.InteropClientListDesigner._DClientListDesignerEvents_ShowElemSelectorDialogEvent e)
		{
			using (CustomDataDialog dialog = new CustomDataDialog(_appConnection))
			{
				dialog.Text = Strings.ClientLD_SelectElemsCaption;
				dialog.EnabledTabMembers = true;
				dialog.EnabledTabVariables = true;
				dialog.ShowListBox(true);
				dialog.Context = _list.ContextObject;
				if (_listProperties.Hierarchy != null)
				{
					IDatabaseAlias databaseAlias = _listProperties.Hierarchy.Parent.Parent.Parent;
					if (databaseAlias.Provider.IsODBO)
					{
						if (e.cubeName != null)
						{
							ICube cube = (databaseAlias as IOlapDatabaseAlias).Cubes[e.cubeName];
							if (cube != null)
							{
								if (e.dimensionName != null)
								{
									IDimension dimension = cube.Dimensions[e.dimensionName];
									if (dimension == null)
										dimension = cube.Measures[e.dimensionName];
									if (dimension != null)
									{
										IHierarchy hierarchy = null;
										if (!String.IsNullOrEmpty(e.hierarchyName))
										{
											hierarchy = dimension.Hierarchies[e.hierarchyName];
										}
										else
										{
											// With no hierarchy name given, the dimension's
											// default hierarchy is used, then the first hierarchy
											// if there is no default.
											hierarchy = dimension.Hierarchies[dimension.DefaultHierarchyUniqueName];
											if (hierarchy == null && dimension.Hierarchies.Count > 0)
												hierarchy = dimension.Hierarchies[0];
										}
										dialog.Hierarchy = hierarchy;
									}
								}
							}
						}
					}
				}
				if (!String.IsNullOrEmpty(e.elemSelection))
				{
					SplitElems(e.elemSelection, dialog.CustomDataCollection, dialog.Hierarchy);
				}
				if (dialog.ShowDialog(this) == DialogResult.OK)
				{
					string elemSelection;
					ConcatElems(dialog.CustomDataCollection, out elemSelection);
					e.elemSelection = elemSelection;
					e.resultOK = true;
				}
				else
				{
					e.resultOK = false;
				}
			}
		}

		/// <summary>
		/// Edits a single formula whose result must be a variable. A non-empty input formula is
		/// trimmed and preloaded as one Formula entry. On OK the first entry's text is returned, or
		/// an empty string if the user removed every entry.
		/// </summary>
		private void OnEventListDesignerShowEditFormulaDialog(object sender, AxEvroLix.InteropClientListDesigner._DClientListDesignerEvents_ShowEditFormulaDialogEvent e)
		{
			using (CustomDataDialog dialog = new CustomDataDialog(_appConnection))
			{
				dialog.Text = Strings.ClientLD_EditFormulaCaption;
				dialog.EnabledTabVariables = true;
				dialog.ResultMustBeVariable = true;
				dialog.ShowListBox(false);
				dialog.Context = _list.ContextObject;
				if (e.formula != null && e.formula.Length > 0)
				{
					string elemValue = e.formula.Trim();
					dialog.CustomDataCollection.Add(null, elemValue, CustomDataType.Formula);
				}
				if (dialog.ShowDialog(this) == DialogResult.OK)
				{
					ICustomData newFormula = null;
					if (dialog.CustomDataCollection.Count > 0)
						newFormula = dialog.CustomDataCollection[0];
					e.formula = newFormula != null ? newFormula.Text : String.Empty;
					e.resultOK = true;
				}
				else
				{
					e.resultOK = false;
				}
			}
		}

		/// <summary>
		/// Without a hierarchy in the properties panel there is no database alias to ask, so
		/// filtering by property is reported as unsupported.
		/// </summary>
		private void OnEventListDesignerGetFilterByProperty(object sender, AxEvroLix.InteropClientListDesigner._DClientListDesignerEvents_GetFilterByPropertyAliasCapabilityEvent e)
		{
			if (_listProperties.Hierarchy != null)
			{
				IDatabaseAlias databaseAlias = _listProperties.Hierarchy.Parent.Parent.Parent;
				e.canFilterByProperty = databaseAlias.Capabilities.CanFilterByProperty;
			}
			else
			{
				e.canFilterByProperty = false;
			}
		}

		/// <summary>
		/// Same as the filter query: sorting by property is reported as unsupported when no
		/// hierarchy is selected.
		/// </summary>
		private void OnEventListDesignerGetSortByProperty(object sender, AxEvroLix.InteropClientListDesigner._DClientListDesignerEvents_GetSortByPropertyAliasCapabilityEvent e)
		{
			if (_listProperties.Hierarchy != null)
			{
				IDatabaseAlias databaseAlias = _listProperties.Hierarchy.Parent.Parent.Parent;
				e.canSortByProperty = databaseAlias.Capabilities.CanSortByProperty;
			}
			else
			{
				e.canSortByProperty = false;
			}
		}

		private void OnEventListDesignerGetMemberPropertyCaption(object sender, AxEvroLix.InteropClientListDesigner._DClientListDesignerEvents_GetMemberPropertyCaptionEvent e)
		{
			// The result stays false for an empty name, a missing hierarchy or a null caption; the
			// caption is written only on success.
			e.result = false;
			if (String.IsNullOrEmpty(e.uniqueName))
				return;
			IHierarchy hierarchy = _listProperties.Hierarchy;
			if (hierarchy != null)
			{
				string caption = hierarchy.GetMemberCaption(e.uniqueName);
				if (caption != null)
				{
					e.caption = caption;
					e.result = true;
				}
			}
		}

		#endregion

		#region Private fields

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Panel panelDlgCtrl;
		private System.Windows.Forms.Panel panelPreview;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button btnAdvanced;
		private System.Windows.Forms.Button btnHelp;
		
		private readonly string _originalCaption;
		private IApplicationConnection _appConnection = null;
		private IApplicationContext _appContext = null;
		private IClientOlapList _list = null;
		private IContextObject _reportObjectContext = null;
		/// <summary>
		/// Set by ListChanged when the designer's list is valid; cleared when List is assigned,
		/// after a Calculating pull and on a successful OK.
		/// </summary>
		private bool _listDirty = false;
		/// <summary>
		/// Gates the OK button, the designer's enabled state and the error shown in OnShown.
		/// </summary>
		private bool _listPropertiesValid = false;
		private AxEvroLix.InteropClientListDesigner.AxClientListDesigner _clientListDesignerCtrl = null;
		private ElementPreview _preview = null;
		/// <summary>
		/// True while the properties panel is attached to panelPreview.
		/// </summary>
		private bool _listPropertiesUp = false;
		private ClientListProperties _listProperties = null;

		#endregion
	}
	#endregion
}
