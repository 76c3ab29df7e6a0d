/*
 * A modal dialog that shows members from a list, a hierarchy with member attributes, or an MDX
 * statement on a cube in an embedded element preview control, and lets the user pick elements.
 * Every public constructor first runs the private one for shared setup. It then sets its data
 * source while reload is suspended, restores the previous suspend state and calls Calculate once.
 * Closing with OK asks the user to confirm selections of more than 1024 elements. In navigation
 * mode, closing with Cancel puts back the list model captured when the form was built.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using QuateTo.Controls;
using Torvodex.Olap.ObjectModel;

using RO = EltaNor.Controls;
using RS = EltaNor.Forms.Resources;
using OM = EltaNor.ObjectModel;
using Olap = Torvodex.Olap.ObjectModel;
using EltaNor.Common;
using EltaNor.ObjectModel;
using System.Text;

namespace EltaNor.Forms
{
	public class ElementPreviewForm : Form
	{
		#region Fields
		private readonly EltaNor.Common.IApplicationContext _appContext;
        private readonly bool _navigationMode;
        private readonly Olap.IList _list;
        private EltaNor.Common.HelpIDs _helpId;
        private readonly string _initialiListModel = string.Empty;
		private bool _closeOnElementDoubleClick;

		private IContainer components;
		private Button bOk;
		private Button bCancel;
		private RO.ElementPreview selectElementControl;
		private Button bHelp;
		#endregion

		#region Constructors
        /// <summary>
        /// Shared setup for all public constructors: turns on dialog mode, passes the application
        /// context, and loads column settings under the "ElementPreviewForm" key. Suspending reload
        /// while these properties change means they are applied together, and the original suspend
        /// state comes back even if a setter throws.
        /// </summary>
        private ElementPreviewForm(EltaNor.Common.IApplicationContext appContext)
        {
			InitializeComponent();

			_appContext = appContext;

			var appInfo = _appContext.ApplicationInfo;
			var manager = new QuateTo.Controls.FormsManager(this, appInfo.RegistryRoot + appInfo.ShortVersion);

			var oldSuspendReload = this.selectElementControl.SuspendReload;
			try
			{
				if (!oldSuspendReload) this.selectElementControl.SuspendReload = true;
				selectElementControl.DialogMode = true;
				selectElementControl.ApplicationContext = appContext;
				selectElementControl.ActivateColumnsRegistrySettings("ElementPreviewForm");
			}
			finally
			{
				this.selectElementControl.SuspendReload = oldSuspendReload;
			}
			// A double-click closes the dialog only when CloseOnElementDoubleClick is set; see
			// OnEventElementDoubleClick.
			selectElementControl.ElementDoubleClick += OnEventElementDoubleClick;
        }

        public ElementPreviewForm(EltaNor.Common.IApplicationContext appContext, IList list)
            : this(appContext)
        {
            var oldSuspendReload = this.selectElementControl.SuspendReload;
            try
            {
				this.selectElementControl.AllowColumnsState(RO.MemberBrowserBase.TypesOfView.List);
				if(!oldSuspendReload) this.selectElementControl.SuspendReload = true;
                // The list is kept in _list as well, so the Cancel path in FormClosing can write
                // the saved model back to it.
                selectElementControl.List = _list = list;
            }
            finally
            {
                this.selectElementControl.SuspendReload = oldSuspendReload;
            }
            selectElementControl.Calculate();
        }

        public ElementPreviewForm(EltaNor.Common.IApplicationContext appContext, Olap.IList list, bool navigationMode)
            : this(appContext)
        {
            var oldSuspendReload = this.selectElementControl.SuspendReload;
            try
            {
				this.selectElementControl.AllowColumnsState(RO.MemberBrowserBase.TypesOfView.List);
				if(!oldSuspendReload) this.selectElementControl.SuspendReload = true;
                selectElementControl.List = _list = list;
                // _navigationMode becomes true only if the control reports that navigation mode
                // was activated, so asking for navigation mode does not guarantee it.
                if (navigationMode) _navigationMode = this.selectElementControl.ActivateNavigationMode();
                // Snapshot of the list model taken before any navigation. Cancel deserializes it
                // to undo changes made in the dialog.
                if(_navigationMode) _initialiListModel = list.Model.Serialize();
            }
            finally
            {
                this.selectElementControl.SuspendReload = oldSuspendReload;
            }
            selectElementControl.Calculate();
            // This uses the requested flag rather than _navigationMode. If the first calculation
            // fails, the user is asked whether to reset, and Yes selects the root level and
            // calculates again.
            if (navigationMode && !this.selectElementControl.LastCalculationSucceeded)
                if (appContext.Messages.Question(QuestionButtons.YesNo, RS.Strings.ResetListContentQuestion) == QuestionResult.Yes)
                {
                    this.selectElementControl.ForceRootLevelSelection();
                    this.selectElementControl.Calculate();
                }
        }

        public ElementPreviewForm(EltaNor.Common.IApplicationContext appContext, IHierarchy hierarchy, IEnumerable<string> memberAttributes)
            : this(appContext)
        {
            var oldSuspendReload = this.selectElementControl.SuspendReload;
            try
            {
				this.selectElementControl.AllowColumnsState(RO.MemberBrowserBase.TypesOfView.Hierarchy);
                if(!oldSuspendReload) this.selectElementControl.SuspendReload = true;
                selectElementControl.SetHierarchyAndElementAttributes(hierarchy, memberAttributes);
            }
            finally
            {
                this.selectElementControl.SuspendReload = oldSuspendReload;
            }
            selectElementControl.Calculate();
        }

        public ElementPreviewForm(EltaNor.Common.IApplicationContext appContext, Olap.ICube cube, string sMdxStatement)
            : this(appContext)
        {
            var oldSuspendReload = this.selectElementControl.SuspendReload;
            try
            {
				this.selectElementControl.AllowColumnsState(RO.MemberBrowserBase.TypesOfView.List);
                if(!oldSuspendReload) this.selectElementControl.SuspendReload = true;
                selectElementControl.MdxStatement = sMdxStatement;
                selectElementControl.Cube = cube;
            }
            finally
            {
                this.selectElementControl.SuspendReload = oldSuspendReload;
            }
            selectElementControl.Calculate();
        }

        ~ElementPreviewForm()
        {
            Dispose(false);
        }
		#endregion

		#region Properties
		public RO.ElementPreview ElementPreview
        {
			get { return selectElementControl; }
        }

        /// <summary>
        /// Assigning a help ID also makes the help button visible, so the button appears only after
        /// a help ID has been set.
        /// </summary>
        public EltaNor.Common.HelpIDs HelpId
        {
            get { return _helpId; }
            set { _helpId = value; bHelp.Visible = true; }
        }

		public bool CloseOnElementDoubleClick
		{
			get { return _closeOnElementDoubleClick; }
			set { _closeOnElementDoubleClick = value; }
		}
		#endregion

		#region Methods
		private static string GetHierarchyId(IHierarchy hierarchy)
        {
            var id = new StringBuilder();
            if (hierarchy != null)
            {
                id.Append(hierarchy.DisplayName + ";");
                var dim = hierarchy.Parent;
                if (dim != null)
                {
                    id.Append(dim.DisplayName + ";");
                    var cube = dim.Parent;
                    if (cube != null)
                    {
                        id.Append(cube.DisplayName + ";");
                        var database = cube.Parent;
                        if (database != null)
                            id.Append(database.UniqueName);
                    }
                }
            }
            return id.ToString();
        }

        private void ElementPreviewForm_FormClosed(object sender, FormClosedEventArgs e)
        {
			// Saves which columns are hidden once the form has closed. These are the settings
			// loaded by ActivateColumnsRegistrySettings in the shared constructor.
			selectElementControl.HiddenColumnsStateSave();
        }

        private void SelectElementForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Reload is suspended from here on so closing does not trigger recalculation; a
            // cancelled close restores the previous state.
            var oldSuspendReload = selectElementControl.SuspendReload;
            selectElementControl.SuspendReload = true;
            // The OK path also runs when a double-click closes the form, because
            // OnEventElementDoubleClick sets DialogResult to OK before calling Close.
            if (DialogResult == DialogResult.OK)
            {
				e.Cancel = false;
				// Example: with 1500 selected elements the user gets a Yes/No warning. No cancels
				// the close and restores the earlier suspend state. Yes, or 1024 or fewer
				// elements, lets the close go ahead with reload still suspended.
				const int maximumMembersInStructureSelection = 1024;
				if (selectElementControl.SelectedElements.Count > maximumMembersInStructureSelection)
				{
					if (_appContext.Messages.Question(QuestionButtons.YesNo,
						RS.Strings.TooManyMembersInStructureSelectionWarning) == QuestionResult.No)
					{
						e.Cancel = true;
						selectElementControl.SuspendReload = oldSuspendReload;
					}
				}
				// Navigation search mode is turned off only when the close is really going ahead.
				if (!e.Cancel && _navigationMode)
                    selectElementControl.DeactivateNavigationSearchMode();
            }
            else if (DialogResult == DialogResult.Cancel)
            {
                // Restoring happens only when navigation mode is active, a list exists and a
                // non-empty model snapshot was captured. Otherwise Cancel leaves the list as it
                // is.
                if (_navigationMode && _list != null && !string.IsNullOrEmpty(_initialiListModel))
                    try
                    {
                        selectElementControl.SuspendReload = true;
                        // Replaces the list's model with the snapshot and updates the list, while
                        // reload is suspended so the control does not react in the middle of the
                        // restore.
                        _list.Model = QuaneRa.Executor.ListObjectModel.ListModel.Deserialize(_initialiListModel);
                        _list.Update();
                    }
                    finally
                    {
                        selectElementControl.SuspendReload = false;
                    }
            }
        }

        private void bHelp_Click(object sender, EventArgs e)
        {
            _appContext.ApplicationHelp.Open(HelpId);
        }

		private void OnEventElementDoubleClick(object sender, EventArgs e)
		{
			// When CloseOnElementDoubleClick is false, a double-click does nothing here.
			if (CloseOnElementDoubleClick)
			{
				DialogResult = DialogResult.OK;
				Close();
			}
		}
		#endregion

		#region Designer
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				this.SuspendLayout();
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			var resources = new ComponentResourceManager(typeof(ElementPreviewForm));
			this.bOk = new Button();
			this.bCancel = new Button();
			this.selectElementControl = new RO.ElementPreview();
			this.bHelp = new Button();
			this.SuspendLayout();
			// 
			// bOk
			// 
			resources.ApplyResources(this.bOk, "bOk");
			this.bOk.DialogResult = DialogResult.OK;
			this.bOk.Name = "bOk";
			this.bOk.UseVisualStyleBackColor = true;
			// 
			// bCancel
			// 
			resources.ApplyResources(this.bCancel, "bCancel");
			this.bCancel.DialogResult = DialogResult.Cancel;
			this.bCancel.Name = "bCancel";
			this.bCancel.UseVisualStyleBackColor = true;
			// 
			// selectElementControl
			// 
			resources.ApplyResources(this.selectElementControl, "selectElementControl");
			this.selectElementControl.ApplicationConnection = null;
			this.selectElementControl.ApplicationContext = null;
			this.selectElementControl.Cube = null;
			this.selectElementControl.DialogMode = false;
			this.selectElementControl.Hierarchy = null;
			this.selectElementControl.Level = null;
			this.selectElementControl.List = null;
			this.selectElementControl.MdxStatement = "";
			this.selectElementControl.Name = "selectElementControl";
			this.selectElementControl.Recalculable = false;
			// 
			// bHelp
			// 
			resources.ApplyResources(this.bHelp, "bHelp");
			this.bHelp.Name = "bHelp";
			this.bHelp.UseVisualStyleBackColor = true;
			this.bHelp.Click += new EventHandler(this.bHelp_Click);
			// 
			// ElementPreviewForm
			// 
			this.AcceptButton = this.bOk;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.bCancel;
			this.Controls.Add(this.bHelp);
			this.Controls.Add(this.selectElementControl);
			this.Controls.Add(this.bCancel);
			this.Controls.Add(this.bOk);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ElementPreviewForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.SizeGripStyle = SizeGripStyle.Show;
			this.FormClosing += new FormClosingEventHandler(this.SelectElementForm_FormClosing);
			this.FormClosed += new FormClosedEventHandler(this.ElementPreviewForm_FormClosed);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
