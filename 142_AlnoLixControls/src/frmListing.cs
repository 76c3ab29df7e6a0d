/*
 * A dialog that shows a permission listing or an effective-permission view in a ctlOverview hosted
 * in the panel pnl_main. The listing constructors take one tree object, dock a new overview to
 * fill the panel, and optionally hand it a list of authorization object IDs. They then call
 * DisplayList and title the form with the listing caption. The individual constructors pair a tree
 * object with an AuthorizationObject, place the overview through CreateHTMLControl, call Display
 * and use the effective-permission caption. Closing the form asks the overview to delete its
 * temporary file.
 */
using System;
using System.Collections;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using AlnoLix.Resource;
using AlnoLix.Tree;

namespace AlnoLix.Controls
{
    /// <summary>
    /// Summary description for frmListing.
    /// </summary>
    public class frmListing : Form
    {
        #region private Members
        /// <summary>
        /// Dispose releases this when it is not null.
        /// </summary>
        private System.ComponentModel.Container components;

        #endregion

        #region Windows Form Designer generated code

        #region Constructor

        #region Root

        // Constructive Messages
        public frmListing(AlnoLix.Tree.Root root)
        {
            // InitializeComponent must run first in every constructor: it creates pnl_main, and
            // adding the overview to the panel before that would throw NullReferenceException.
            InitializeComponent();

            this.m_Overview = new ctlOverview();
            this.m_Overview.Dock = DockStyle.Fill;

            this.pnl_main.Controls.Add(this.m_Overview);

            this.m_Overview.DisplayList(root);

            // Unlike the other listing constructors, the bracketed part of the title here is a
            // fixed string rather than an object's name.
            this.SetListingText("COS");

        }

        public frmListing(AlnoLix.Tree.Root root, ArrayList authObjectIDs)
        {
            InitializeComponent();

            this.m_Overview = new ctlOverview();
            // AuthObjectIDs is assigned before DisplayList, so the list is already in place when
            // the listing is built. Every constructor that takes IDs keeps this order.
            this.m_Overview.AuthObjectIDs = authObjectIDs;
            this.m_Overview.Dock = DockStyle.Fill;

            this.pnl_main.Controls.Add(this.m_Overview);

            this.m_Overview.DisplayList(root);

            this.SetListingText("COS");

        }

        #endregion


        #region SsoManagement

        // Constructive Messages
        public frmListing(AlnoLix.Tree.SsoManagement management)
        {

            InitializeComponent();

            m_Overview = new AlnoLix.Controls.ctlOverview();
            m_Overview.Dock = DockStyle.Fill;

            this.pnl_main.Controls.Add(m_Overview);

            m_Overview.DisplayList(management);

            // The SsoManagement listing uses its own caption, with no bracketed name.
            SetSecurityText();

        }

        #endregion


        #region Project

        // Constructive Messages
        public frmListing(AlnoLix.Tree.Project project)
        {
            InitializeComponent();

            this.m_Overview = new ctlOverview();
            this.m_Overview.Dock = DockStyle.Fill;

            this.pnl_main.Controls.Add(this.m_Overview);

            this.m_Overview.DisplayList(project);

            this.SetListingText(project.Name);

        }

        public frmListing(AlnoLix.Tree.Project project, ArrayList authObjectIDs)
        {
            InitializeComponent();

            this.m_Overview = new ctlOverview();
            this.m_Overview.Dock = DockStyle.Fill;
            this.m_Overview.AuthObjectIDs = authObjectIDs;
            this.pnl_main.Controls.Add(this.m_Overview);

            this.m_Overview.DisplayList(project);

            this.SetListingText(project.Name);
        }

        #endregion

        #region Alea

        public frmListing(AlnoLix.Tree.Alea alea)
        {
            InitializeComponent();

            m_Overview = new ctlOverview();
            m_Overview.Dock = DockStyle.Fill;

            this.pnl_main.Controls.Add(m_Overview);
            
            m_Overview.DisplayList(alea);

            this.SetListingText(alea.Name);
        }

        public frmListing(AlnoLix.Tree.Alea alea, ArrayList authObjectIDs)
        {
            InitializeComponent();

            m_Overview = new ctlOverview();
            m_Overview.Dock = DockStyle.Fill;
            this.m_Overview.AuthObjectIDs = authObjectIDs;
            this.pnl_main.Controls.Add(m_Overview);

            m_Overview.DisplayList(alea);

            this.SetListingText(alea.Name);
        }

        #endregion

        #region Reporting

        public frmListing(AlnoLix.Tree.Reporting reporting)
        {

            InitializeComponent();

            m_Overview = new ctlOverview();
            m_Overview.Dock = DockStyle.Fill;

            this.pnl_main.Controls.Add(m_Overview);

            m_Overview.DisplayList(reporting);

            this.SetListingText(reporting.Name);
        }

        #endregion

        #region Consolidation

        public frmListing(AlnoLix.Tree.ApplicationBookingStore consolidation)
        {

            InitializeComponent();

            m_Overview = new ctlOverview();
            m_Overview.Dock = DockStyle.Fill;

            this.pnl_main.Controls.Add(m_Overview);

            m_Overview.DisplayList(consolidation);

            this.SetListingText(consolidation.Name);
        }

        #endregion

        #region VisualFramework

        public frmListing(VisualFramework vf)
        {

            InitializeComponent();

            m_Overview = new ctlOverview();
            m_Overview.Dock = DockStyle.Fill;

            this.pnl_main.Controls.Add(m_Overview);

            m_Overview.DisplayList(vf);

            this.SetListingText(vf.Name);
        }

        #endregion
        

        /// <summary>
        /// Same steps as the single-argument Reporting constructor, with the ID list handed to the
        /// overview before DisplayList.
        /// </summary>
        public frmListing(AlnoLix.Tree.Reporting reporting, ArrayList authObjectIDs)
        {

            InitializeComponent();

            m_Overview = new ctlOverview();
            m_Overview.Dock = DockStyle.Fill;
            this.m_Overview.AuthObjectIDs = authObjectIDs;
            this.pnl_main.Controls.Add(m_Overview);

            m_Overview.DisplayList(reporting);

            this.SetListingText(reporting.Name);
        }

        public frmListing(AlnoLix.Tree.ApplicationBookingStore consolidation, ArrayList authObjectIDs)
        {

            InitializeComponent();

            m_Overview = new ctlOverview();
            m_Overview.Dock = DockStyle.Fill;
            this.m_Overview.AuthObjectIDs = authObjectIDs;
            this.pnl_main.Controls.Add(m_Overview);

            m_Overview.DisplayList(consolidation);

            this.SetListingText(consolidation.Name);
        }

		public frmListing(VisualFramework vf, ArrayList authObjectIDs)
		{

			InitializeComponent();

			m_Overview = new ctlOverview();
			m_Overview.Dock = DockStyle.Fill;
			this.m_Overview.AuthObjectIDs = authObjectIDs;
			this.pnl_main.Controls.Add(m_Overview);

			m_Overview.DisplayList(vf);

            this.SetListingText(vf.Name);
		}

        #region ReportingFolder

        public frmListing(AlnoLix.Tree.ReportingFolder folder)
        {

            InitializeComponent();

            m_Overview = new ctlOverview();
            m_Overview.Dock = DockStyle.Fill;

            this.pnl_main.Controls.Add(m_Overview);

            m_Overview.DisplayList(folder);

            this.SetListingText(folder.Name);
        }

        public frmListing(AlnoLix.Tree.ReportingFolder folder, ArrayList authObjectIDs)
        {

            InitializeComponent();

            m_Overview = new ctlOverview();
            m_Overview.Dock = DockStyle.Fill;
            this.m_Overview.AuthObjectIDs = authObjectIDs;
            this.pnl_main.Controls.Add(m_Overview);

            m_Overview.DisplayList(folder);

            this.SetListingText(folder.Name);
        }

        #endregion ReportingFolder
        #region ReportingReport

        public frmListing(AlnoLix.Tree.ReportingReport report)
        {

            InitializeComponent();

            m_Overview = new ctlOverview();
            m_Overview.Dock = DockStyle.Fill;

            this.pnl_main.Controls.Add(m_Overview);

            m_Overview.DisplayList(report);

            this.SetListingText(report.Name);
        }

        public frmListing(AlnoLix.Tree.ReportingReport report, ArrayList authObjectIDs)
        {

            InitializeComponent();

            m_Overview = new ctlOverview();
            m_Overview.Dock = DockStyle.Fill;
            this.m_Overview.AuthObjectIDs = authObjectIDs;
            this.pnl_main.Controls.Add(m_Overview);

            m_Overview.DisplayList(report);

            this.SetListingText(report.Name);
        }

        #endregion ReportingReport

		#endregion


		/// <summary>
		/// Every constructor creates this, and the FormClosed handler dereferences it without a
		/// null check.
		/// </summary>
		private ctlOverview m_Overview;

        /// <summary>
        /// The individual constructors use this instead of docking. The overview sits 2 pixels
        /// inside pnl_main on every side, and anchoring to all four edges keeps that margin when
        /// the form is resized. Example: a 400 by 300 panel gives a 396 by 296 overview at (2, 2).
        /// The panel size comes from the resources applied in InitializeComponent, so this must run
        /// after it.
        /// </summary>
        private void CreateHTMLControl()
        {

            m_Overview = new ctlOverview();
            m_Overview.Dock = DockStyle.None;
            m_Overview.Top = 2;
            m_Overview.Left = 2;
            m_Overview.Height = this.pnl_main.Height - 4;
            m_Overview.Width = this.pnl_main.Width - 4;
            m_Overview.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.pnl_main.Controls.Add(m_Overview);
        }

        #region Individual

        /// <summary>
        /// Individual constructors do not dock the overview; CreateHTMLControl creates and places
        /// it.
        /// </summary>
        public frmListing(AlnoLix.Tree.AuthorizationObject authorizationObject)
        {
            InitializeComponent();

            this.CreateHTMLControl();

            // Display receives only the authorization object here; the other individual
            // constructors pass a tree object along with it.
            m_Overview.Display(authorizationObject);

            this.SetOverViewText(authorizationObject.Name);
        }

        public frmListing(AlnoLix.Tree.Reporting reporting, AlnoLix.Tree.AuthorizationObject authorizationObject)
        {
            InitializeComponent();

            this.CreateHTMLControl();

            m_Overview.Display(reporting, authorizationObject);

            // In all individual constructors, the title carries the authorization object's name,
            // not the name of the tree object.
            this.SetOverViewText(authorizationObject.Name);
        }

        public frmListing(AlnoLix.Tree.ApplicationBookingStore consolidation, AlnoLix.Tree.AuthorizationObject authorizationObject)
        {
            InitializeComponent();

            this.CreateHTMLControl();

            m_Overview.Display(consolidation, authorizationObject);

            this.SetOverViewText(authorizationObject.Name);
        }

        public frmListing(AlnoLix.Tree.VisualFramework vf, AlnoLix.Tree.AuthorizationObject authorizationObject)
        {
            InitializeComponent();

            this.CreateHTMLControl();

            m_Overview.Display(vf, authorizationObject);

            this.SetOverViewText(authorizationObject.Name);
        }

        public frmListing(AlnoLix.Tree.ReportingFolder folder, AlnoLix.Tree.AuthorizationObject authorizationObject)
        {
            InitializeComponent();

            this.CreateHTMLControl();

            m_Overview.Display(folder, authorizationObject);

            this.SetOverViewText(authorizationObject.Name);
        }

        public frmListing(AlnoLix.Tree.Alea alea, AlnoLix.Tree.AuthorizationObject authorizationObject)
        {
            InitializeComponent();

            this.CreateHTMLControl();

            m_Overview.Display(alea, authorizationObject);

            this.SetOverViewText(authorizationObject.Name);
        }

        public frmListing(AlnoLix.Tree.ReportingReport report, AlnoLix.Tree.AuthorizationObject authorizationObject)
        {
            InitializeComponent();

            this.CreateHTMLControl();

            m_Overview.Display(report, authorizationObject);

            this.SetOverViewText(authorizationObject.Name);
        }

        public frmListing(AlnoLix.Tree.Project project, AlnoLix.Tree.AuthorizationObject authorizationObject)
        {
            InitializeComponent();

            this.CreateHTMLControl();

            m_Overview.Display(project, authorizationObject);

            this.SetOverViewText(authorizationObject.Name);
        }

        #endregion

        #endregion

        #region Diposer

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Components are released only on an explicit dispose, while the base call always
            // runs.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Localize

        /// <summary>
        /// Runs from the Load handler, so the button caption is set from the resource text only
        /// when the form loads, after the designer resources were applied.
        /// </summary>
        private void Localize()
        {
            this.btnOK.Text = AlnoLix.Resource.StringResource.Singleton.GetString("Btn_OK");
        }

        #endregion

        #region SetText

        private void SetSecurityText()
        {
            this.Text = AlnoLix.Resource.StringResource.Singleton.GetString("Cap_Security_Listing");
        }

        /// <summary>
        /// Builds the title as the localized caption followed by the name in square brackets. With
        /// a name of Admin, the title is the effective-permission caption plus " [Admin]". A null
        /// name gives empty brackets, since string concatenation treats null as empty.
        /// </summary>
        private void SetOverViewText(string sIn)
        {
            this.Text = AlnoLix.Resource.StringResource.Singleton.GetString("Cap_Permission_Effective") + " [" + sIn + "]";
        }
        /// <summary>
        /// Same format as SetOverViewText but with the listing caption; the "COS" passed by the
        /// Root constructors gives the caption plus " [COS]".
        /// </summary>
        private void SetListingText(string sIn)
        {
            this.Text = AlnoLix.Resource.StringResource.Singleton.GetString("Cap_Permission_Listing") + " [" + sIn + "]";
        }

        #endregion

		#region Event Handler

		/// <summary>
		/// Wired to Load in InitializeComponent; localization happens here rather than in the
		/// constructors.
		/// </summary>
		private void frmEffectivePermission_Load(object sender, System.EventArgs e)
		{
			Localize();
		}

		#endregion

		/// <summary>
		/// Host for the overview; its size and position come from the form's resource file.
		/// </summary>
		private Panel pnl_main;
		/// <summary>
		/// btnOK is both AcceptButton and CancelButton and has DialogResult Cancel, so Enter,
		/// Escape and a click all close the dialog with Cancel.
		/// </summary>
		private Button btnOK;
		private GroupBox groupBox1;
		private Panel plnButton;

		/// <summary>
		/// Wired to FormClosed; it relies on m_Overview being set by the constructor and lets the
		/// overview delete its temporary file once the dialog closes.
		/// </summary>
		private void frmEffectivePermission_FormClosed(object sender, FormClosedEventArgs e)
		{
			this.m_Overview.DeleteTempFile();
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmListing));
			this.pnl_main = new System.Windows.Forms.Panel();
			this.btnOK = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.plnButton = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			// 
			// pnl_main
			// 
			resources.ApplyResources(this.pnl_main, "pnl_main");
			this.pnl_main.BackColor = System.Drawing.SystemColors.Window;
			this.pnl_main.Name = "pnl_main";
			// 
			// btnOK
			// 
			resources.ApplyResources(this.btnOK, "btnOK");
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnOK.Name = "btnOK";
			// 
			// groupBox1
			// 
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// plnButton
			// 
			resources.ApplyResources(this.plnButton, "plnButton");
			this.plnButton.Name = "plnButton";
			// 
			// frmListing
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.CancelButton = this.btnOK;
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.pnl_main);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.plnButton);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmListing";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmEffectivePermission_FormClosed);
			this.Load += new System.EventHandler(this.frmEffectivePermission_Load);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
