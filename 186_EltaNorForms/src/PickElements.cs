/*
 * Shows a modal picker dialog for choosing OLAP objects such as servers, databases, cubes,
 * dimensions or members, through an embedded PanePreview whose MemberBrowser holds the tree and
 * the selection. The constructor takes a connection and a BrowserType, initialises the pane, sets
 * the title by type and wires toolbar, double-click and key handlers. Callers then set the public
 * properties, most of which forward directly to the pane or its browser, and call ShowDialog.
 * Pressing OK runs CheckSelection, which can stop the close, and then marks the selected members
 * in the browser. SelectedElement is a small caption and unique-name pair.
 */
namespace EltaNor.Forms
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;
	using EltaNor.Common;
	using EltaNor.Forms.Resources;
	using Torvodex.Olap.ObjectModel;
	using AlnoLix.ObjectModel;
	using EltaNor.DatabaseInterfaces;
	using QuaneRaControls;
	using EltaNor.WindowsHooks;

	public class PickElementsForm : System.Windows.Forms.Form
	{
		// ---------- Controls (Form fields) ----------
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private EltaNor.Forms.PanePreview _panePreview1;
		// -----
		private QuateTo.Controls.FormsManager _formsManager;
		// -----
		private System.Windows.Forms.Label _label4;
		// -----
		private EltaNor.Common.IApplicationContext _context;
		// -----
		private System.Windows.Forms.ErrorProvider errorProvider1;
		private System.ComponentModel.IContainer components;
		// -----
		private BrowserType _type;
		/// <summary>
		/// Read only by the Load handler to decide whether to pull the form back on screen.
		/// </summary>
		private bool _initiallyShowWithinScreenBounds = true;

		/// <summary>
		/// connection may be null; then _context stays null, no FormsManager is created and
		/// ShowDialog opens without an owner, though PanePreview.Initalize still receives the null
		/// connection.
		/// </summary>
		public PickElementsForm(EltaNor.Common.IApplicationConnection connection, BrowserType type)
		{
			if (connection != null)
			{
				this._context = connection.Parent;
			}
			this._type = type;

			InitializeComponent();
			//-- Must be after InitializeComponent()
			this.PanePreview.Initalize(connection, this._type);

			// Reading Handle forces the native window to be created before the two messages are
			// sent; both use message 128, first with wParam 0, then 1, and a zero lParam.
			EltaNor.WindowsHooks.User32.SendMessage(this.Handle, 128, (IntPtr)0, new IntPtr(0));
			EltaNor.WindowsHooks.User32.SendMessage(this.Handle, 128, (IntPtr)1, new IntPtr(0));

			// Check boxes are turned on for every type here, and only SelectOneMember turns them
			// off again in the switch below.
			this.PanePreview.MemberBrowser.ShowCheckBoxes = true;

			// Any type not listed, including types added later, falls to the default title.
			switch (this._type)
			{
				case BrowserType.PickCalculation:
					Text = Strings.HEADER_PICK_CALCULATION;
					break;

				case BrowserType.PickCube:
					Text = Strings.HEADER_PICK_CUBE;
					break;

				case BrowserType.PickDatabase:
					Text = Strings.HEADER_PICK_DATABASE;
					break;

				case BrowserType.PickDimension:
					Text = Strings.HEADER_PICK_DIMENSION;
					break;

				case BrowserType.PickHierarchy:
					Text = Strings.HEADER_PICK_HIERARCHY;
					break;

				case BrowserType.PickLevel:
					Text = Strings.HEADER_PICK_LEVEL;
					break;

				case BrowserType.PickList:
					Text = Strings.HEADER_PICK_LIST;
					break;

				case BrowserType.PickMember:
					Text = Strings.HEADER_PICK_MEMBERS;
					break;

				case BrowserType.PickProperty:
					Text = Strings.HEADER_PICK_PROPERTY;
					break;

				case BrowserType.PickReport:
					Text = Strings.HEADER_PICK_REPORT;
					break;

				case BrowserType.PickServer:
					Text = Strings.HEADER_PICK_SERVER;
					break;

				case BrowserType.PickSlices:
					Text = Strings.HEADER_PICK_SLICES;
					break;

				case BrowserType.SelectOneMember:
					Text = Strings.TEXT_SELECTMEMBER;
					this.PanePreview.MemberBrowser.ShowCheckBoxes = false;
					break;

				default:
					Text = Strings.TEXT_PICK_MEMBERS;
					break;
			}
			this.buttonOK.Text = Strings.BUTTON_TEXT_OK;
			this.buttonCancel.Text = Strings.BUTTON_TEXT_CANCEL;
			// Because the constructor resets this to true, setting InitiallyShowWithinScreenBounds
			// to false only has an effect if it is done after construction and before the form
			// loads.
			this._initiallyShowWithinScreenBounds = true;
			this.ActiveControl = this.PanePreview.MemberBrowser;
			this.PanePreview.MemberBrowser.InitiallyExpandToSelectedMembers = true;

			// While the toolbar has focus the form has no AcceptButton, so Enter acts on the
			// toolbar instead of closing the dialog; leaving the toolbar restores buttonOK.
			this.PanePreview.ToolBar.Enter += new EventHandler(ToolBar_Enter);
			this.PanePreview.ToolBar.Leave += new EventHandler(ToolBar_Leave);

			this.PanePreview.MemberBrowser.MemberBrowserNodeDoubleClick += new System.EventHandler(this.MemberBrowser_MemberBrowserNodeDoubleClick);

			#region OnlyKeyUp
			// Escape cancels and Return accepts from the tree; setting DialogResult directly
			// closes the form without going through buttonOK_Click.
			this.PanePreview.MemberBrowser.TreeMembers.KeyUp += new KeyEventHandler(MemberBrowser_KeyUp);
			#endregion

			if (this._context != null)
			{
				// The settings key is the registry root joined to the short version with no
				// separator between them.
				this._formsManager = new QuateTo.Controls.FormsManager(this, this._context.ApplicationInfo.RegistryRoot + this._context.ApplicationInfo.ShortVersion);
			}

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		~PickElementsForm()
		{
			Dispose(false);
		}

		/// <summary>
		/// The pane is disposed only on an explicit Dispose; the finalizer passes false and leaves
		/// it to the base class.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				SuspendLayout();
				this.PanePreview.Dispose();
			}
			base.Dispose(disposing);
		}

		protected override CreateParams CreateParams
		{
			get
			{
				CreateParams cp = base.CreateParams;
				// Adds extended style bit 0x1 to the styles the base form already requests.
				cp.ExStyle |= 0x00000001;
				return cp;
			}
		}

		public PanePreview PanePreview
		{
			get { return this._panePreview1; }
		}

		public ArrayList SelectedElements
		{
			get { return this.PanePreview.MemberBrowser.SelectedElements; }
			set { this.PanePreview.MemberBrowser.SelectedElements = value; }
		}

		public ArrayList ForbiddenElements
		{
			get { return this.PanePreview.MemberBrowser.ForbiddenElements; }
			set { this.PanePreview.MemberBrowser.ForbiddenElements = value; }
		}

		public QuaneRaControls.ITreeNodeCollection CheckedNodes
		{
			get { return this.PanePreview.MemberBrowser.CheckedNodes; }
		}

		public Torvodex.Olap.ObjectModel.ILevel Level
		{
			get { return this.PanePreview.MemberBrowser.Level; }
			set { this.PanePreview.MemberBrowser.Level = value; }
		}

		/// <summary>
		/// The getter reads PanePreview.List, while the setter assigns MemberBrowser.List.
		/// </summary>
		public Torvodex.Olap.ObjectModel.IList List
		{
			get { return this.PanePreview.List; }
			set { this.PanePreview.MemberBrowser.List = value; }
		}

		/// <summary>
		/// Like List, this reads from the pane but writes to the pane's browser.
		/// </summary>
		public Torvodex.Olap.ObjectModel.IHierarchyBase Hierarchy
		{
			get { return this.PanePreview.Hierarchy; }
			set { this.PanePreview.MemberBrowser.Hierarchy = value; }
		}

		public Torvodex.Olap.ObjectModel.ICube Cube
		{
			get { return this.PanePreview.MemberBrowser.Cube; }
			set { this.PanePreview.MemberBrowser.Cube = value; }
		}

		public Torvodex.Olap.ObjectModel.IDimension Dimension
		{
			get { return this.PanePreview.MemberBrowser.Dimension; }
			set { this.PanePreview.MemberBrowser.Dimension = value; }
		}

		public Torvodex.Olap.ObjectModel.IDatabaseAlias DatabaseAlias
		{
			get { return this.PanePreview.MemberBrowser.DatabaseAlias; }
			set { this.PanePreview.MemberBrowser.DatabaseAlias = value; }
		}

		public IProject Project
		{
			get { return this.PanePreview.MemberBrowser.Project; }
			set { this.PanePreview.MemberBrowser.Project = value; }
		}

		/// <summary>
		/// Write-only; the value is passed straight to the browser.
		/// </summary>
		public DatabaseAliasType DatabaseAliasType
		{
			set { this.PanePreview.MemberBrowser.DatabaseAliasType = value; }
		}

		public ProviderDriver DriverType
		{
			set { this.PanePreview.MemberBrowser.DriverType = value; }
		}

		public ICOSConnection CommonObjectStore
		{
			get { return this.PanePreview.MemberBrowser.CommonObjectStore; }
			set { this.PanePreview.MemberBrowser.CommonObjectStore = value; }
		}

		public string MDXStatement
		{
			get { return this.PanePreview.MemberBrowser.MDXStatement; }
			set { this.PanePreview.MemberBrowser.MDXStatement = value; }
		}

		public bool ShowToolbar
		{
			get { return this.PanePreview.ToolBar.Visible; }
			set { this.PanePreview.ToolBar.Visible = value; }
		}

		public bool ShowSubFolders
		{
			get { return this.PanePreview.MemberBrowser.ShowSubFolders; }
			set { this.PanePreview.MemberBrowser.ShowSubFolders = value; }
		}

		//*************************************************************************************
		public bool ShowSwitchMultipleSelectionButton
		{
			get { return this.PanePreview.ShowMultipleSelectionButton; }
			set { this.PanePreview.ShowMultipleSelectionButton = value; }
		}

		/// <summary>
		/// The setter updates both the pane and its browser, and the getter reads only the browser,
		/// which the double-click handler and CheckSelection consult.
		/// </summary>
		public bool MultipleSelection
		{
			get { return this.PanePreview.MemberBrowser.MultipleSelection; }
			set
			{
				this.PanePreview.MultipleSelection = value;
				this.PanePreview.MemberBrowser.MultipleSelection = value;
			}
		}

		public bool InitiallyExpandToSelectedMembers
		{
			get { return this.PanePreview.MemberBrowser.InitiallyExpandToSelectedMembers; }
			// The browser property is assigned only when the value actually changes.
			set { if (this.PanePreview.MemberBrowser.InitiallyExpandToSelectedMembers != value) this.PanePreview.MemberBrowser.InitiallyExpandToSelectedMembers = value; }
		}

		public bool CoupleCheckBoxesAndSingleSelection
		{
			get { return this.PanePreview.MemberBrowser.CoupleCheckBoxesAndSingleSelection; }
			set { if (this.PanePreview.MemberBrowser.CoupleCheckBoxesAndSingleSelection != value) this.PanePreview.MemberBrowser.CoupleCheckBoxesAndSingleSelection = value; }
		}

		public bool InitiallyShowWithinScreenBounds
		{
			get { return this._initiallyShowWithinScreenBounds; }
			set { if (this._initiallyShowWithinScreenBounds != value) this._initiallyShowWithinScreenBounds = value; }
		}

		public bool OnlyAleaDatabases
		{
			set { this.PanePreview.MemberBrowser.OnlyAleaDatabases = value; }
		}

		public void EnsureVisibilityOfFirstSelectedElement()
		{
			this.PanePreview.MemberBrowser.EnsureVisibilityOfFirstSelectedElement();
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EltaNor.Forms.PickElementsForm));
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this._panePreview1 = new EltaNor.Forms.PanePreview();
			this._label4 = new System.Windows.Forms.Label();
			this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
			this.SuspendLayout();
			// 
			// buttonCancel
			// 
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Name = "buttonCancel";
			// 
			// buttonOK
			// 
			resources.ApplyResources(this.buttonOK, "buttonOK");
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// _panePreview1
			// 
			resources.ApplyResources(this._panePreview1, "_panePreview1");
			this._panePreview1.ApplicationContext = null;
			this._panePreview1.AutoCalculate = false;
			this._panePreview1.DialogMode = false;
			this._panePreview1.EnableInnerCaption = false;
			this._panePreview1.Hierarchy = null;
			this._panePreview1.InnerCaptionText = "";
			this._panePreview1.List = null;
			this._panePreview1.MultipleSelection = false;
			this._panePreview1.Name = "_panePreview1";
			this._panePreview1.ShowAutoCalculateButton = false;
			this._panePreview1.ShowMultipleSelectionButton = true;
			this._panePreview1.ShowSearchButton = false;
			this._panePreview1.ShowToolbar = true;
			// 
			// _label4
			// 
			resources.ApplyResources(this._label4, "_label4");
			this._label4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this._label4.Name = "_label4";
			// 
			// errorProvider1
			// 
			this.errorProvider1.ContainerControl = this;
			// 
			// PickElementsForm
			// 
			this.AcceptButton = this.buttonOK;
			resources.ApplyResources(this, "$this");
			this.CancelButton = this.buttonCancel;
			this.Controls.Add(this._label4);
			this.Controls.Add(this._panePreview1);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PickElementsForm";
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.PickMembersForm_Load);
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
			this.ResumeLayout(false);
		}


		/// <summary>
		/// Moves the form back inside the working area of the screen holding its top-left corner,
		/// unless InitiallyShowWithinScreenBounds was turned off before showing. Example: Y = 700,
		/// height 200 and working-area bottom 768 give 900 &gt; 768, so Y becomes 568.
		/// </summary>
		private void PickMembersForm_Load(object sender, System.EventArgs e)
		{
			if (this._initiallyShowWithinScreenBounds)
			{
				Point desiredLocation = this.Location;
				Screen current = Screen.FromPoint(desiredLocation);
				// Checked arithmetic makes an overflowing sum throw OverflowException instead of
				// wrapping to a negative position.
				if ((checked(desiredLocation.Y + this.Bounds.Height) ) > current.WorkingArea.Bottom)
				{
					desiredLocation.Y = checked(current.WorkingArea.Bottom - this.Bounds.Height);
				}
				if ((checked(desiredLocation.X + this.Bounds.Width )) > current.WorkingArea.Right)
				{
					desiredLocation.X = checked(current.WorkingArea.Right - this.Bounds.Width);
				}
				// The zero clamps run after the right and bottom moves, so a form wider than the
				// working area ends at 0. For example, width 1200 against a right edge of 1024
				// gives X = -176, which then becomes 0.
				if (desiredLocation.X < 0)
				{
					desiredLocation.X = 0;
				}
				if (desiredLocation.Y < 0)
				{
					desiredLocation.Y = 0;
				}
				this.Location = desiredLocation;
			}
		}

		/// <summary>
		/// buttonOK has DialogResult OK, so the form closes after this handler unless the handler
		/// resets DialogResult.
		/// </summary>
		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			if (!CheckSelection())
			{
				// None cancels the pending close, so the dialog stays open with the warning icon
				// beside OK.
				this.DialogResult = DialogResult.None;
				return;
			}
			// The selection is marked in the browser only once the check has passed, just before
			// the form closes with OK.
			this.PanePreview.MemberBrowser.MarkSelectedMembers(null);
		}

		/// <summary>
		/// In multiple selection a double-click only toggles in the tree, while in single selection
		/// it accepts the dialog.
		/// </summary>
		private void MemberBrowser_MemberBrowserNodeDoubleClick(object sender, EventArgs e)
		{
			if (!this.PanePreview.MemberBrowser.MultipleSelection)
				this.DialogResult = DialogResult.OK;
		}

		//*************************************************************************************
		private void MemberBrowser_KeyUp(Object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Escape)
			{
				this.DialogResult = DialogResult.Cancel;
				return;
			}
			//*************************************************************************************
			if (e.KeyCode == Keys.Return)
			{
				this.DialogResult = DialogResult.OK;
			}
		}

		private void ToolBar_Enter(object sender, System.EventArgs e)
		{
			// Without this, Enter pressed on a toolbar button would also trigger OK and close the
			// dialog.
			AcceptButton = null;
		}

		private void ToolBar_Leave(object sender, System.EventArgs e)
		{
			AcceptButton = buttonOK;
		}

		/// <summary>
		/// Returns false only for a single-selection cube pick inside a project whose first checked
		/// node is at tree level 0. In that case it shows a warning on OK; in all other cases it
		/// clears any earlier warning and returns true.
		/// </summary>
		protected bool CheckSelection()
		{
			string warning = null;
			if (!this.MultipleSelection)
			{
				switch (this._type)
				{
					case BrowserType.PickCube:
						if (this.Project != null)
						{
							// Indexing CheckedNodes[0] requires at least one checked node when a
							// cube is picked in single selection.
							if (CheckedNodes[0].Level == 0)
							{
								warning = Strings.Msg_Cube_Selected;
							}
						}
						break;
				}
			}

			if (warning != null)
			{
				if (this.errorProvider1 == null)
				{
					this.errorProvider1 = new ErrorProvider();
				}
				// The icon sits to the right of OK with 2 pixels of padding and blinks until Clear
				// is called on a later successful check.
				this.errorProvider1.SetIconAlignment(this.buttonOK, ErrorIconAlignment.MiddleRight);
				this.errorProvider1.BlinkStyle = ErrorBlinkStyle.AlwaysBlink;
				this.errorProvider1.SetError(this.buttonOK, warning);
				this.errorProvider1.SetIconPadding(this.buttonOK, 2);
			}
			else
			{
				if (this.errorProvider1 != null)
				{
					this.errorProvider1.Clear();
				}
			}

			return (warning == null);
		}

		/// <summary>
		/// changed to show the dialog specific to a dialog box. In this way it is possible to get modal dialog box.
		/// </summary>
		public new DialogResult ShowDialog()
		{
			// With a context, its MainWindow becomes the owner. Because this method hides
			// Form.ShowDialog rather than overriding it, a call through a Form-typed reference
			// skips the owner.
			return this._context != null ? base.ShowDialog(this._context.MainWindow) : base.ShowDialog();
		}
	}

	/// <summary>
	/// Holds a display caption and a unique name. Both start as empty strings, but the constructor
	/// and setters accept null.
	/// </summary>
	public class SelectedElement
	{
		private string caption = "";
		private string uniqueName = "";

		public SelectedElement(string caption, string uniqueName)
		{
			this.caption = caption;
			this.uniqueName = uniqueName;
		}

		//-----

		public string Caption
		{
			get { return this.caption; }
			set { this.caption = value; }
		}

		//-----

		public string UniqueName
		{
			get { return this.uniqueName; }
			set { this.uniqueName = value; }
		}
	}
}
