/*
 * Hosts an element browser under a toolbar and controls when that browser is given data. A list or
 * hierarchy assigned through List or Hierarchy only reaches the browser through Calculate, which
 * runs from the Calculate button, when auto-calculate is on, or when the assigned object raises
 * Refreshed. Toolbar buttons forward selection and search commands to the browser, and Initalize
 * hides buttons according to the browser type. The auto-calculate choice is stored per user in the
 * registry and read back in Initalize. Calculate does nothing until an application context is set
 * through Initalize or ApplicationContext.
 */
namespace EltaNor.Forms {
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	using QuateTo.Controls;
	using ToolbarBuilder = ZalneZa.Common.UserInterface.Controls.ToolbarBuilder;
	using Torvodex.Olap.ObjectModel;
	using EltaNor.Common;
	using EltaNor.Controls;
	using EltaNor.Forms.Resources;
	using System.Diagnostics.CodeAnalysis;
	using Microsoft.Win32;
	using System.Collections.Generic;
	using System.Drawing.Design;

	/// <summary>
	/// Summary description for PanePreview.
	/// </summary>
	public class PanePreview : UserControl {
		/// <summary>
		/// Defines the comand identifiers.
		/// </summary>
		private enum CommandIDs {
			/// <summary>
			/// The values follow the order in which the constructor adds toolbar items, so the
			/// indices 6 to 12 used elsewhere cover the search label, the text box and the five
			/// search and refresh buttons.
			/// </summary>
			toolStripButtonAutoCalculate = 0,
			toolStripButtonCalculate,
			toolStripButtonMultipleSelection,
			toolStripButtonSelectAll,
			toolStripButtonRemove,
			toolStripSeparator,
			toolStripLabelSearchFor,
			toolStripTextBoxFindText,
			toolStripButtonFindAllInFullData,
			toolStripButtonFindAllInOldResult,
			toolStripButtonFindNext,
			toolStripButtonFindPrevious,
			toolStripButtonRefreshData
		};

		private IApplicationContext _appContext;

		/// <summary>
		/// At most one of list and hierarchy is non-null, because each property setter clears the
		/// other before it subscribes to the new object's Refreshed event.
		/// </summary>
		private IList list;
		private IHierarchyBase hierarchy;

		private ElementBrowser _memberBrowser;
		
		private PadWindowCaptionBar					_captionBar;
		private bool								_showWindowCaption = false;				
		private System.Windows.Forms.ImageList imageList;
		/// <summary>
		/// Set by Initalize. The List and Hierarchy setters enable or disable the toolbar and
		/// browser only when this is PanePreviewControl.
		/// </summary>
		BrowserType type = 0;
		private System.Windows.Forms.ToolStrip toolStrip1;
		private System.Windows.Forms.ToolStripButton toolStripButtonAutoCalculate;
		private System.Windows.Forms.ToolStripButton toolStripButtonCalculate;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator;
		private System.Windows.Forms.ToolStripButton toolStripButtonFindAllInFullData;
		private System.Windows.Forms.ToolStripButton toolStripButtonFindAllInOldResult;
		private System.Windows.Forms.ToolStripButton toolStripButtonFindNext;
		private System.Windows.Forms.ToolStripButton toolStripButtonFindPrevious;
		private System.Windows.Forms.ToolStripLabel toolStripLabelSearchFor;
		private System.Windows.Forms.ToolStripTextBox toolStripTextBoxFindText; 
		private System.Windows.Forms.ToolStripButton toolStripButtonMultipleSelection;
		private System.Windows.Forms.ToolStripButton toolStripButtonRemove;
		private System.Windows.Forms.ToolStripButton toolStripButtonSelectAll;
		private System.Windows.Forms.ToolStripButton toolStripButtonRefreshData;		
		/// <summary>
		/// This is the remembered preference. The auto-calculate button's Checked state can differ
		/// from it while the toolbar is disabled; AutoCalculateIsActive requires both to be true.
		/// </summary>
		private bool								_autoCalculate = false;
		/// <summary>
		/// When true, Calculate also runs while the control is hidden, and clicking auto-calculate
		/// does not write to the registry.
		/// </summary>
		private bool								_dialogMode = false;
		
		public event EventHandler closeButtonEvent;
        public event EventHandler Calculating;

		/// <summary>
		/// Standard constructor.
		/// </summary>
		/// <returns>PanePreview instance</returns>
		public PanePreview() {
			// InitializeComponent creates _memberBrowser, so it has to run before the browser is
			// configured below.
			InitializeComponent();
			this.SuspendLayout();
		
			// Overrides the designer value of true.
			_memberBrowser.ShowCheckBoxes = false;

			// The caption bar is not added to Controls here; EnableInnerCaption adds and removes
			// it.
			_captionBar = new PadWindowCaptionBar();
			_captionBar.Visible = false;
			_captionBar.Width = this.Width;		
			_showWindowCaption = false;

			// Any exception is swallowed. imageList then stays null, because InitializeComponent
			// never assigns it, and the toolbar is built without images.
			try {
				imageList = ImageManager.Singleton.ImageList;
			}
			catch {}

			ToolbarBuilder b = new ToolbarBuilder();
			toolStrip1 = b.CreateToolbar(this, imageList, null);
			toolStrip1.SuspendLayout();

			toolStripButtonAutoCalculate = b.AddButton(CommandIDs.toolStripButtonAutoCalculate, 126, Strings.TOOLBAR_TOOLTIP_AUTOCALCULATE, false);

			toolStripButtonCalculate = b.AddButton(
				CommandIDs.toolStripButtonCalculate,
				281,
				Strings.TOOLBAR_TOOLTIP_CALCULATE);

			toolStripButtonMultipleSelection = b.AddButton(
				CommandIDs.toolStripButtonMultipleSelection,
				202,
				Strings.TOOLBAR_TOOLTIP_MULTIPLE_SELECTION, false);

			toolStripButtonSelectAll = b.AddButton(
				CommandIDs.toolStripButtonSelectAll, 
				423, 
				Strings.TOOLBAR_TOOLTIP_SELECT_ALL);

			toolStripButtonRemove = b.AddButton(
				CommandIDs.toolStripButtonRemove, 
				28, 
				Strings.TOOLBAR_TOOLTIP_REMOVE);

			toolStripSeparator = b.AddSeparator();

			// The label is sized from the measured width of its text in this control's font.
			Graphics g = this.CreateGraphics();
			SizeF widthOfLabelSearchFor = g.MeasureString(Strings.LABEL_TEXT_SEARCH_FOR, this.Font);
			toolStripLabelSearchFor = b.AddLabel(
				Strings.LABEL_TEXT_SEARCH_FOR,
				"", (int) widthOfLabelSearchFor.Width);
			
			toolStripTextBoxFindText = b.AddTextBox( 
				50, 
				null);
			toolStripTextBoxFindText.BorderStyle = BorderStyle.FixedSingle;

			toolStripButtonFindAllInFullData = b.AddButton(
				CommandIDs.toolStripButtonFindAllInFullData,
				38,
				Strings.TOOLBAR_TOOLTIP_MULTIPLE_FIND_ALL);
			toolStripButtonFindAllInOldResult = b.AddButton(
				CommandIDs.toolStripButtonFindAllInOldResult,
				335,
				Strings.TOOLBAR_TOOLTIP_MULTIPLE_FIN_IN_PREVIOUS_RESULT);
			toolStripButtonFindNext = b.AddButton(
				CommandIDs.toolStripButtonFindNext,
				336,
				Strings.TOOLBAR_TOOLTIP_FIND_NEXT);
			toolStripButtonFindPrevious = b.AddButton(
				CommandIDs.toolStripButtonFindPrevious,
				337,
				Strings.TOOLBAR_TOOLTIP_FIND_PREVIOUS);

			toolStripButtonRefreshData = b.AddButton(
				CommandIDs.toolStripButtonRefreshData, 
				303, 
				Strings.TOOLBAR_TOOLTIP_MULTIPLE_DISCARD);

			// Event subscription

			_memberBrowser.MemberBrowserMultipleSelectionChanged += 
				new MemberBrowserMultipleSelectionChangedEvent( 
				MemberBrowser_MemberBrowserMultipleSelectionChanged);
			toolStripButtonAutoCalculate.Click += 
				new EventHandler(toolStripButtonAutoCalculate_Click);
			toolStripTextBoxFindText.KeyDown += 
				new KeyEventHandler(toolStripTextBoxFindText_KeyDown);
			toolStripButtonCalculate.Click += 
				new EventHandler(toolStripButtonCalculate_Click);
			// Uses the handler that passes true to FindAll, unlike the full-data button, which
			// first calls ShowAll and passes false.
			toolStripButtonFindAllInOldResult.Click += 
				new EventHandler(toolStripButtonFindAll_Click);
			toolStripButtonFindNext.Click += 
				new EventHandler(toolStripButtonFindNext_Click);
			toolStripButtonFindPrevious.Click += 
				new EventHandler(toolStripButtonFindPrevious_Click);
			toolStripTextBoxFindText.TextChanged += 
				new EventHandler(toolStripTextBoxFindText_TextChanged);
			toolStripButtonMultipleSelection.CheckedChanged += 
				new EventHandler(toolStripButtonMultipleSelection_CheckedChanged);
			toolStripButtonRemove.Click += 
				new EventHandler(toolStripButtonRemove_Click);
			toolStripButtonSelectAll.Click += 
				new EventHandler(toolStripButtonSelectAll_Click);
			toolStripButtonRefreshData.Click += 
				new EventHandler(toolStripButtonRefreshData_Click);
			toolStripButtonFindAllInFullData.Click +=
				new EventHandler(toolStripButtonFindAllInFullData_Click);

			// Hides the search items (CommandIDs 6 to 12) until Initalize shows them again.
			for (int i = 6; i <= 12; i++) {
				this.toolStrip1.Items[i].Visible = false;
			}
			toolStripButtonAutoCalculate.Visible = true;
			// The five search and refresh buttons stay disabled until text is typed; see
			// toolStripTextBoxFindText_TextChanged.
			for (int i=8;i <= 12; i++) this.toolStrip1.Items[i].Enabled = false;

			
			toolStrip1.ResumeLayout();
			this.ResumeLayout();
  		}

        #region Erzeugter Code
        private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PanePreview));
			this._memberBrowser = new ElementBrowser();
			this.SuspendLayout();
			// 
			// _memberBrowser
			// 
			this._memberBrowser.BlockExpandCollapse = false;
			this._memberBrowser.CommonObjectStore = null;
			this._memberBrowser.CoupleCheckBoxesAndSingleSelection = false;
			this._memberBrowser.Cube = null;
			this._memberBrowser.DatabaseAlias = null;
			this._memberBrowser.Dimension = null;
			this._memberBrowser.Dock = DockStyle.Fill;
			this._memberBrowser.Folder = null;
			this._memberBrowser.ForbiddenElements = null;
			this._memberBrowser.Hierarchy = null;
			this._memberBrowser.InitiallyExpandToSelectedMembers = false;
			this._memberBrowser.Level = null;
			this._memberBrowser.List = null;
			this._memberBrowser.Location = new System.Drawing.Point( 0, 0 );
			this._memberBrowser.MDXStatement = "";
			this._memberBrowser.MultipleSelection = true;
			this._memberBrowser.Name = "_memberBrowser";
			this._memberBrowser.Project = null;
			this._memberBrowser.ReportCatalog = null;
			this._memberBrowser.SearchViaRegularExpression = true;
			this._memberBrowser.SelectedElements = ((System.Collections.ArrayList)(resources.GetObject("_memberBrowser.SelectedElements")));
			this._memberBrowser.ShowCheckBoxes = true;
			this._memberBrowser.ShowExcelAdHocReports = true;
			this._memberBrowser.ShowExcelReports = true;
			this._memberBrowser.ShowSubFolders = false;
			this._memberBrowser.ShowUniqueNames = false;
			this._memberBrowser.Size = new System.Drawing.Size( 328, 273 );
			this._memberBrowser.TabIndex = 6;
			// 
			// PanePreview
			// 
			this.Controls.Add( this._memberBrowser );
			this.Name = "PanePreview";
			this.Size = new System.Drawing.Size( 328, 273 );
			this.Resize += new System.EventHandler( this.PanePreview_Resize );
			this.ResumeLayout( false );

		}
		#endregion

		/// <summary>
		/// Takes the context from the connection, initialises the browser and hides buttons per
		/// type. A null connection leaves any earlier context in place. PickSlices and
		/// SelectOneMember force the browser into multiple selection and hide the toggle, so the
		/// user cannot switch it off.
		/// </summary>
		public void Initalize( IApplicationConnection connection,BrowserType type ) {
			if (connection != null) {
				_appContext = connection.Parent;
			}
			this.type = type;
			this.MemberBrowser.Initalize( type, connection );
			switch (this.type) {
				case BrowserType.PanePreviewControl :
					this.toolStripButtonMultipleSelection.Visible = false;
					this.toolStripButtonRemove.Visible = false;
					this.toolStripButtonSelectAll.Visible = false;
					break;
				case BrowserType.PickMember :
					this.ToolBar.Enabled = true;
					this.MemberBrowser.Enabled = true;
					this.toolStripButtonCalculate.Visible = false;
					this.toolStripButtonSelectAll.Visible = false;
					break;
				case BrowserType.PickSlices :
					this.ToolBar.Enabled = true;
					this.MemberBrowser.Enabled = true;
					this.toolStripButtonCalculate.Visible = false;
					this.toolStripButtonMultipleSelection.Visible = false;
					this.MemberBrowser.MultipleSelection = true;
					break;
				case BrowserType.SelectOneMember :
					this.ToolBar.Enabled = true;
					this.MemberBrowser.Enabled = true;
					this.toolStripButtonCalculate.Visible = false;
					this.toolStripButtonMultipleSelection.Visible = false;
					this.toolStripButtonRemove.Visible = false;
					this.toolStripButtonSelectAll.Visible = false;
					this.toolStripButtonFindAllInOldResult.Visible = true;
					this.MemberBrowser.MultipleSelection = true;
					this._memberBrowser.OneElementHasToBeSelected = true;
					this.toolStripSeparator.Visible = false;

					break;
				default :
					this.ToolBar.Enabled = true;
					this.MemberBrowser.Enabled = true;
					this.toolStripButtonCalculate.Visible = false;
					this.toolStripButtonMultipleSelection.Visible = false;
					break;
			}
			// Shows the search items again. Indices 8 to 12 stay disabled until the text box's
			// TextChanged enables them.
			for (int i = 6; i <= 12; i++) {
				this.toolStrip1.Items[i].Visible = true;
				if (i >= 8) {
					this.toolStrip1.Items[i].Enabled = false;
				}
			}
			// The stored setting is only read when a context is available, because the
			// application info is read from the context. Setting AutoCalculate here may
			// trigger a calculation immediately.
			if (_appContext != null) {
				AutoCalculate = GetRegistryAutoCalcStatus(_appContext.ApplicationInfo);
			}
		}

		/// <summary>
		/// Detaching from Refreshed first means a still-living list or hierarchy no longer calls
		/// back into this disposed control.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				SuspendLayout();
				UnsubscribeFromDocumentEvents();
				if (toolStrip1 != null) {
					toolStrip1.Dispose();
					toolStrip1 = null;
				}
			}
			base.Dispose(disposing);
		}

		private void UnsubscribeFromDocumentEvents() {
			if (list != null) {
				list.Refreshed -= OnList_Refreshed;
			}
			if (hierarchy != null) {
				hierarchy.Refreshed -= OnHierarchy_Refreshed;
			}
		}

		public IApplicationContext ApplicationContext {
			get {return _appContext;}
			set {_appContext = value;}
		}

		public System.Windows.Forms.ToolStrip ToolBar {
			get {return toolStrip1;}
		}

		public ElementBrowser MemberBrowser {
			get	{return _memberBrowser;}
		}

		/// <summary>
		/// Returns and sets the state of the toolbar of this instance of PanePreview.
		/// </summary>
		/// <remarks></remarks>
		/// <returns>true if toolbar visible, else false</returns>
		public bool ShowToolbar {
			// Shows or hides the whole toolbar.
			set {toolStrip1.Visible = value;} 
			get {return toolStrip1.Visible;} 
		}

		public bool ShowAutoCalculateButton {
			set {toolStripButtonAutoCalculate.Visible = value;} 
			get {return toolStripButtonAutoCalculate.Visible;} 
		}

		public bool ShowMultipleSelectionButton {
			set {toolStripButtonMultipleSelection.Visible = value;} 
			get {return toolStripButtonMultipleSelection.Visible;} 
		}

		/// <summary>
		/// Hides the search toolbar items of the PanePreview instance when set to false.
		/// </summary>
		/// <remarks></remarks>
		/// <returns>always false</returns>
		public bool ShowSearchButton {
			// Setting false hides items 6 through 11. Setting true changes nothing, and the getter
			// always returns false.
			set {
				if (!value) {
					for (int i = 6; i < 12; i++) {
						this.toolStrip1.Items[i].Visible = false;
					}
				}
			} 
			get {return false;} 
		}

		/// <summary>
		/// This property is a proxy for the Checked property of the multiple select 
		/// toolstrip button.
		/// </summary>
		public bool MultipleSelection {
			// Changing Checked raises CheckedChanged, which copies the value to the browser.
			set {toolStripButtonMultipleSelection.Checked = value;} 
			get {return toolStripButtonMultipleSelection.Checked;} 
		}

		public string InnerCaptionText {
			set {_captionBar.WindowTitle = value;}
			get {return _captionBar.WindowTitle;}
		}

		/// <summary>
		/// The state is compared first, so the close handler is attached or detached only once per
		/// change. Removing with a new delegate works because delegates compare by target and
		/// method.
		/// </summary>
		public bool EnableInnerCaption {
			set {
				if (_showWindowCaption != value) {
					_showWindowCaption = value;
					if (_showWindowCaption) {
						_captionBar.CloseButtonClick += new EventHandler(captionBar_CloseButtonClick);
						this.Controls.Add(_captionBar);
						_captionBar.Show();
					}
					else {
						_captionBar.Hide();
						this.Controls.Remove(_captionBar);
						_captionBar.CloseButtonClick -= new EventHandler(captionBar_CloseButtonClick);
					}
				}
			}
			get {return _showWindowCaption;}
		}

		/// <summary>
		/// Setting true runs Calculate at once. The button is synchronised only while the toolbar
		/// is enabled. For example, after List was set to null in PanePreviewControl mode, the
		/// button stays unchecked while the value is true; the next non-null assignment copies it
		/// back.
		/// </summary>
		public bool AutoCalculate {
			set {
				_autoCalculate = value;
				if (toolStrip1.Enabled) {
					toolStripButtonAutoCalculate.Checked = _autoCalculate;
				}
				if (_autoCalculate) Calculate();
			}
			get {return _autoCalculate;}
		}

		/// <summary>
		/// True only when both the preference and the button are true. For example, it is false
		/// while the toolbar is disabled with an unchecked button, even if AutoCalculate is true.
		/// </summary>
		public bool AutoCalculateIsActive {
			get {return _autoCalculate && toolStripButtonAutoCalculate.Checked;}
		}

		public bool DialogMode {
			set {_dialogMode = value;}
			get {return _dialogMode;}
		}

		/// <summary>
		/// The setter detaches the old subscriptions, clears the hierarchy and subscribes to the
		/// new list. MemberBrowserReset then either clears the browser or, with auto-calculate
		/// checked, loads the new list. Null is allowed and leaves the pane without data.
		/// </summary>
		public IList List {
			set {
				UnsubscribeFromDocumentEvents();
				hierarchy = null;
				list = value; 
				if (list != null) {
					list.Refreshed += OnList_Refreshed;
				}
				if (this.type == BrowserType.PanePreviewControl){
					if (list==null && hierarchy==null) {
						toolStripButtonAutoCalculate.Checked = false;
						toolStrip1.Enabled = false;
						_memberBrowser.Enabled = false;
					}
					else {
						toolStrip1.Enabled =true;
						_memberBrowser.Enabled = true;
						toolStripButtonAutoCalculate.Checked = _autoCalculate;
					}
				}
				MemberBrowserReset();
			} 
			get {return list;} 
		}

		/// <summary>
		/// Mirror of List: clears the list, subscribes to the hierarchy and resets the browser the
		/// same way.
		/// </summary>
		public IHierarchyBase Hierarchy {
			set {
				UnsubscribeFromDocumentEvents();
				list = null;
				hierarchy = value; 
				if (hierarchy != null) {
					hierarchy.Refreshed += OnHierarchy_Refreshed;
				}
				if (this.type == BrowserType.PanePreviewControl){
					if (list==null && hierarchy==null) {
						toolStripButtonAutoCalculate.Checked = false;
						toolStrip1.Enabled = false;
						_memberBrowser.Enabled = false;
					}
					else {
						toolStrip1.Enabled =true;
						_memberBrowser.Enabled = true;
						toolStripButtonAutoCalculate.Checked = _autoCalculate;
					}
				}
				MemberBrowserReset();
			} 
			get {return hierarchy;} 
		}

		/// <summary>
		/// Going back through the List setter re-subscribes and reloads. A sender that is not an
		/// IList becomes null and clears the data.
		/// </summary>
		private void OnList_Refreshed(object sender, EventArgs e) {
			MemberBrowserReset();
			List = sender as IList;
		}

		/// <summary>
		/// A sender that is not an IHierarchy becomes null, which clears the hierarchy.
		/// </summary>
		private void OnHierarchy_Refreshed(object sender, EventArgs e) {
			MemberBrowserReset();
			Hierarchy = sender as IHierarchy;
		}

		protected virtual void OnCloseButtonEvent(EventArgs e) {
			if (closeButtonEvent != null) {
				closeButtonEvent(this, e);
			}
		}
		
		protected virtual void OnCalculating(EventArgs e) {
			if (Calculating != null) {
				Calculating(this, e);
			}
		}
	
		private void captionBar_CloseButtonClick(object sender, EventArgs e) {
			this.OnCloseButtonEvent(e);
		}
			
		/// <summary>
		/// Only Return starts a search. Empty text is ignored, and the search passes false like the
		/// full-data button.
		/// </summary>
		private void toolStripTextBoxFindText_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e) {
			if (e.KeyData == Keys.Return) {
				string strSearchString = (sender as ToolStripTextBox).Text;
				if (strSearchString != "" && _memberBrowser != null) {
					_memberBrowser.FindAll(strSearchString, false);
				}
			}
		}

		/// <summary>
		/// Reads Checked after the click has changed it. A context must be set unless dialog mode
		/// is on, because the registry write reads its application info.
		/// </summary>
		private void toolStripButtonAutoCalculate_Click(object sender, EventArgs e) {
			_autoCalculate = toolStripButtonAutoCalculate.Checked;
			if (!_dialogMode) SetRegistryAutoCalcButtonStatus(_appContext.ApplicationInfo, _autoCalculate);
			if (_autoCalculate) Calculate();
		}

		private void toolStripButtonCalculate_Click(object sender, EventArgs e) {
			Calculate();
		}

		private void toolStripButtonFindAll_Click(object sender, EventArgs e) {
			if (_memberBrowser != null) {
				_memberBrowser.FindAll(toolStripTextBoxFindText.Text, true);
			}
		}

		/// <summary>
		/// ShowAll runs before FindAll, so the search covers all data rather than an earlier
		/// result.
		/// </summary>
		private void toolStripButtonFindAllInFullData_Click(object sender, EventArgs e) {
			if (_memberBrowser != null) {
				_memberBrowser.ShowAll();
				_memberBrowser.FindAll(toolStripTextBoxFindText.Text, false);
			}
		}

		private void toolStripButtonRefreshData_Click(object sender, EventArgs e) {
			if (_memberBrowser != null) {
				_memberBrowser.ShowAll();
			}
		}

		private void toolStripButtonFindNext_Click(object sender, EventArgs e) {
			if (_memberBrowser != null) {
				string strSearchString = this.toolStripTextBoxFindText.Text;
				_memberBrowser.FindNext(strSearchString);
			}
		}

		private void toolStripButtonFindPrevious_Click(object sender, EventArgs e) {
			if (_memberBrowser != null) {
				string strSearchString = this.toolStripTextBoxFindText.Text;
				_memberBrowser.FindPrevious(strSearchString);
			}
		}

		/// <summary>
		/// Enables indices 8 to 12, the two find-all, next, previous and refresh buttons, only
		/// while the text box is not empty.
		/// </summary>
		private void toolStripTextBoxFindText_TextChanged(object sender, EventArgs e) {
			bool found = (sender as ToolStripTextBox).Text != "";
			for (int i = 8; i <= 12; i++) {
				this.toolStrip1.Items[i].Enabled = found;
			}
		}

		private void toolStripButtonMultipleSelection_CheckedChanged(object sender, EventArgs e) {
			this._memberBrowser.MultipleSelection = this.toolStripButtonMultipleSelection.Checked;
		}

		private void MemberBrowser_MemberBrowserMultipleSelectionChanged(object sender) {
			this.toolStripButtonMultipleSelection.Checked = _memberBrowser.MultipleSelection;
		}

		private void toolStripButtonRemove_Click(object sender, EventArgs e) {
			if (_memberBrowser != null) {
				_memberBrowser.ClearSelection();
			}
		}

		private void toolStripButtonSelectAll_Click(object sender, EventArgs e) {
			if (_memberBrowser != null) {
				_memberBrowser.SelectAll();
			}
		}

		/// <summary>
		/// Repaints only while the inner caption is shown.
		/// </summary>
		private void PanePreview_Resize(object sender, EventArgs e) {
			if (_showWindowCaption) {
				this._captionBar.Invalidate();
				this.toolStrip1.Invalidate();
			}
		}

		private void PanePreview_Activated(object sender, EventArgs e) {
			if (_showWindowCaption) {
				this._captionBar.Invalidate();
				this.toolStrip1.Invalidate();
			}
		}

		private void PanePreview_Deactivate(object sender, EventArgs e) {
			if (_showWindowCaption) {
				this._captionBar.Invalidate();
				this.toolStrip1.Invalidate();
			}
		}

		/// <summary>
		/// With auto-calculate unchecked, the browser's data is detached and its view cleared, so
		/// stale members are not shown. With it checked, Calculate reloads whatever list or
		/// hierarchy is currently assigned.
		/// </summary>
		private void MemberBrowserReset() {
			if (!toolStripButtonAutoCalculate.Checked) {
				_memberBrowser.List = null;
				_memberBrowser.Hierarchy = null;

				_memberBrowser.ClearView();
			} else {
				Calculate();
			}
		}

		[SuppressMessage( "Reliability", "Reliability108:Issue is ignorable", Justification = "Fehler tritt an 2 Stellen auf - Button zurücksetzen das 2. Mal ist aber nicht notwendig - außerdem setzt dieses toolStripButtonAutoCalculate.Checked = false die Anzeige nicht	zurück wenn toolStrip1.Enabled = false	dann gehen alle Knöpfe aus." )]
		public void Calculate() {
			// With no context nothing happens, and Calculating is not raised.
			if( _appContext==null ) {
				return;
			}

			// Outside dialog mode a hidden pane skips the work and the event.
			if (!_dialogMode && !this.Visible) {
				return;
			}
			// Subscribers are notified before the browser receives data.
			OnCalculating(EventArgs.Empty);
			// A list takes precedence over a hierarchy. If neither is set, the browser is given a
			// null list.
			if (list != null) {
				_memberBrowser.List = list;
				return;
			}
			if (hierarchy != null) {
				_memberBrowser.Hierarchy = hierarchy;
				return;
			}
			_memberBrowser.List = null;
		}

		/// <summary>
		/// Chooses the key by application type; other types store nothing. The bool is written as a
		/// DWORD, giving 1 or 0. A denied access is ignored, so the choice is simply not
		/// remembered, while other exceptions reach the caller.
		/// </summary>
		protected static void SetRegistryAutoCalcButtonStatus(IApplicationInfo appInfo, bool registryValue) 
		{
			RegistryKey registryKey;

			try
			{
				switch (appInfo.Type)
				{
					case ApplicationType.Portal:					
						registryKey = Registry.CurrentUser.CreateSubKey( appInfo.RegistryRoot + appInfo.ShortVersion + @"\axlc\General" );
						break;
					case ApplicationType.OlapStudio:
						registryKey = Registry.CurrentUser.CreateSubKey( @"Software\TORVODEX AG\OlapStudio\Settings" );
						break;
					default:
						return;
				}

				registryKey.SetValue( "PrevAutoCalc", registryValue, RegistryValueKind.DWord );
				registryKey.Close();
			}
			catch (UnauthorizedAccessException)
			{
				// don't remember XAutoCalc status
			}
		}

		/// <summary>
		/// Opens the same key that SetRegistryAutoCalcStatus writes. CreateSubKey creates the key
		/// if it does not exist yet. Application types other than Portal and OlapStudio yield
		/// false.
		/// </summary>
		protected static bool GetRegistryAutoCalcStatus(IApplicationInfo appInfo) 
		{ 
			RegistryKey registryKey; 
			try
			{
				switch (appInfo.Type)
				{
					case ApplicationType.Portal:					
						registryKey = Registry.CurrentUser.CreateSubKey( appInfo.RegistryRoot + appInfo.ShortVersion + @"\axlc\General" );
						break;
					case ApplicationType.OlapStudio:
						registryKey = Registry.CurrentUser.CreateSubKey( @"Software\TORVODEX AG\OlapStudio\Settings" );
						break;
					default:
						return false;
				}

				// A missing value gives false, a stored 0 gives false and any other value gives
				// true. For example, a DWORD 1 is boxed as int 1, fails Equals(0) and returns
				// true.
				object registryValue = registryKey.GetValue( "PrevAutoCalc" );
				registryKey.Close();
				if (registryValue == null) return false;
				if (registryValue.Equals(0)) return false; 
				return true;
			}
			catch (UnauthorizedAccessException)
			{
				// don't remember XAutoCalc status
				return false;
			}

        }
    }
}
