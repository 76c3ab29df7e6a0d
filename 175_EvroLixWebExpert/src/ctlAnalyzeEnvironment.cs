using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using QuateTo.Controls;
using QuaneRaControls;
using EvroLix.WebConfiguration;
using EvroLix.WebExpert.Resources;
using TorvodexLc = QuaneRaControls;


using Strings = EvroLix.WebExpert.Resources.Strings;

namespace EvroLix.WebExpert
{
    //------------------------------------------------------------------------
    /// <summary>
    /// Class implements UserControl for Web Service environment information<br />
    /// SEE ALSO: UserControl
    /// </summary>
    //------------------------------------------------------------------------
    public class ctlAnalyzeEnvironment : System.Windows.Forms.UserControl
    {
        #region Constants

        //--------------------------------------------------------------------
        /// <summary>Constanst COLUMN_NAME_WIDTH contains the name column width.</summary>
        //--------------------------------------------------------------------
        public const int COLUMN_NAME_WIDTH = 250;

		//--------------------------------------------------------------------
        /// <summary>Constanst COLUMN_VALUE_WIDTH contains the value column width.</summary>
        //--------------------------------------------------------------------
        public const int COLUMN_VALUE_WIDTH = 250;
   
        #endregion
        
        #region Private Declarations

        //--------------------------------------------------------------------
        /// <summary>Member m_components contains the components.</summary>
        //--------------------------------------------------------------------
        private System.ComponentModel.IContainer components;
        
        //--------------------------------------------------------------------
        /// <summary>Member m_lblHeader contains the caption.</summary>
        //--------------------------------------------------------------------
        private System.Windows.Forms.Label lblHeader;
        
        //--------------------------------------------------------------------
        /// <summary>Member m_btnSave contains the save button.</summary>
        //--------------------------------------------------------------------
        private System.Windows.Forms.Button btnSave;
        
        //--------------------------------------------------------------------
        /// <summary>Member m_btnCopyToClipboard contains the copy button.</summary>
        //--------------------------------------------------------------------
        private System.Windows.Forms.Button btnCopyToClipboard;
        
        //--------------------------------------------------------------------
        /// <summary>Member m_pnlTreeList contains the tree and list control.</summary>
        //--------------------------------------------------------------------
        private System.Windows.Forms.Panel pnlTreeList;
        
        //--------------------------------------------------------------------
        /// <summary>Member m_picOK contains a symbol.</summary>
        //--------------------------------------------------------------------
        private System.Windows.Forms.PictureBox picOK;
        
        //--------------------------------------------------------------------
        /// <summary>Member m_picNotOK contains a symbol.</summary>
        //--------------------------------------------------------------------
        private System.Windows.Forms.PictureBox picNotOK;
        
        //--------------------------------------------------------------------
        /// <summary>Member m_btnRefresh contains the refresh button.</summary>
        //--------------------------------------------------------------------
        private System.Windows.Forms.Button btnRefresh;
        
        //--------------------------------------------------------------------
        /// <summary>Member m_refListViewTree contains the list view tree.</summary>
        //--------------------------------------------------------------------
        private TorvodexLc.ListViewTree m_refListViewTree = null;
        
        //--------------------------------------------------------------------
        /// <summary>Member m_picBusy contains a busy symbol.</summary>
        //--------------------------------------------------------------------
        private System.Windows.Forms.PictureBox picBusy;
   
        // --------------------------------------------------------------------
        /// <summary>Member m_refListDocTree contains list document.</summary>
        // --------------------------------------------------------------------
        private ListDocTree m_refListDocTree = null;
        
        //--------------------------------------------------------------------
        /// <summary>Member m_alstWSPropertyInfos contains information about environment properties.</summary>
        //--------------------------------------------------------------------
        private System.Collections.ArrayList m_alstWSPropertyInfos = null;
   
        //--------------------------------------------------------------------
        /// <summary>Member m_refIIsApplication contains IIS application.</summary>
        //--------------------------------------------------------------------
        private EvroLix.WebConfiguration.IISApplication m_refIIsApplication = null;
   
        //--------------------------------------------------------------------
        /// <summary>Member m_blnEnvironmentValid contains the result of the analysis process.</summary>
        //--------------------------------------------------------------------
        private bool m_blnEnvironmentValid = true;
   
        //--------------------------------------------------------------------
        /// <summary>Member m_strApplicationName contains the application name.</summary>
        //--------------------------------------------------------------------
        private string m_strApplicationName = "";

        private System.Windows.Forms.Button btnClose;

        private System.Windows.Forms.ToolTip toolTipProvider;
        #endregion

        #region Constructor

        //--------------------------------------------------------------------
        /// <summary>
        /// Constructor ctlAnalyzeEnvironment
        /// </summary>
        /// <param name="applicationName">The application name.</param>
        //--------------------------------------------------------------------
        public ctlAnalyzeEnvironment(string applicationName)
        {
            //
            // Required for Windows.Forms Class Designer support
            //
            InitializeComponent();
            // Set before InitializeListTree. Later used as the caption of every error box on this
            // control.
            m_strApplicationName = applicationName;
            // Must follow InitializeComponent, because it adds the tree view to pnlTreeList.
            InitializeListTree();
        }

        #endregion

        #region Initialization
        
        //--------------------------------------------------------------------
        /// <summary>
        /// Method InitializeListTree initializes the list tree.
        /// </summary>
        /// <returns>void</returns>
        /// <remarks>
        /// See #ref{m_refListDocTree}<br />
        /// See #ref{m_refListViewTree}<br />
        /// See #ref{COLUMN_NAME_WIDTH}<br />
        /// See #ref{COLUMN_VALUE_WIDTH}
        /// </remarks>
        //--------------------------------------------------------------------
        protected void InitializeListTree()
        {

            // The document holds the nodes and the view only displays them. The document is
            // created first because the view's constructor takes it.
            m_refListDocTree = new ListDocTree(DocDataMode.Internal, 1);

            m_refListViewTree = new ListViewTree(m_refListDocTree);
            m_refListViewTree.Dock = DockStyle.Fill;

            // Docked to fill so the view resizes with the panel.
            pnlTreeList.Controls.Add(m_refListViewTree);
            
            m_refListViewTree.UseStandardHelpIcons = true;
            m_refListViewTree.Caption = false;
            m_refListViewTree.Appearance = QuaneRaControls.XPStyle.Classic;
            m_refListViewTree.BorderColor = SystemColors.MenuText;
            m_refListViewTree.BorderStyle = BorderStyle.FixedSingle;
            m_refListViewTree.BackColor = SystemColors.Window;
            m_refListViewTree.Header = true;
            m_refListViewTree.SelectionMode = SelectionMode.One;
          	m_refListViewTree.FullRowSelect = true;
			m_refListViewTree.FitLastColumn = true;

            // The icon indices assigned in AddWSPropertyInfoToTree refer to this shared image
            // list.
            m_refListViewTree.IconImageList = frmIcons.Singleton.ImageListSmall;
            m_refListViewTree.MenuToolbarImageList = frmIcons.Singleton.ImageListSmall;
   	
			// Unsorted keeps properties in the order WSEnvironment delivers them. The headers are
			// also made non-sortable to match.
			m_refListDocTree.SortingOrder = TorvodexLc.SortOrder.None;
			m_refListDocTree.AllowSubControls = true;

			// initialize columns
			IColumnNode colNodeProperty = m_refListViewTree.Columns[0];
			colNodeProperty.IsSortable = false;
			colNodeProperty.HeaderText = Strings.Cap_Property;
        
            colNodeProperty.Width = COLUMN_NAME_WIDTH;

			// Column 0 already exists in the view, so only the value column is added.
			IColumnNode colNodeValue = m_refListViewTree.Columns.AddColumn(1, Strings.Cap_Value, COLUMN_VALUE_WIDTH);
			colNodeValue.IsSortable = false;
		}

		#endregion

		#region Tree Functions

		//--------------------------------------------------------------------
		/// <summary>
		/// Method AddWSPropertyInfoToTree adds a WSPropertyInfo to the tree node.
		/// </summary>
		/// <param name="nodParent">The parent node.</param>
        /// <param name="wspPropertyInfo">The property info object.</param>
		/// <returns>An ITreeNodeExt interface.</returns>
		/// <remarks>
		/// See #ref{m_refListDocTree}
		/// </remarks>
		//--------------------------------------------------------------------
		private ITreeNodeExt AddWSPropertyInfoToTree(ITreeNodeExt nodParent, WSPropertyInfo wspPropertyInfo)
		{
			ITreeNodeExt nodNew;

            // property caption
			string[] astr = {""};
			if (wspPropertyInfo.DisplayName == null)
				astr[0] = String.Empty;
			else
				astr[0] = wspPropertyInfo.DisplayName;

            // property value
            string[] arreValues = new string[1];
			// Newlines would break the single-line value cell, so each is replaced, e.g. "a\nb" is
			// shown as "a - b". A null value is shown as an empty cell.
			if (wspPropertyInfo.DisplayValue == null)
				arreValues[0] = String.Empty;
            else
                arreValues[0] = wspPropertyInfo.DisplayValue.Replace("\n", " - ");
            
            // A null parent means a top-level entry, which is hung under the document's root node.
            if (nodParent != null)
				nodNew = nodParent.AddChild(astr[0], arreValues);
			else
				nodNew = (m_refListDocTree.RootNode as ITreeNodeExt).AddChild(astr[0], arreValues);

			// Icon numbers are indices into frmIcons.Singleton.ImageListSmall. ReferenceTable
			// shows a different icon when expanded (4) than when collapsed (5). The other types
			// use one icon for every state. A value type not listed here keeps the node's default
			// icons.
			switch (wspPropertyInfo.ValueType)
			{
				case WSPropertyInfoValueType.ReferenceTable:
					nodNew.StandardIcon	= 5;
					nodNew.HighlightIcon = 5;
					nodNew.OpenedIcon	= 4;
					nodNew.OpenedHighlightIcon = 4;
					break;
				case WSPropertyInfoValueType.Value:
					if (wspPropertyInfo.IsValid == true)
					{
						nodNew.StandardIcon	= 1;
						nodNew.HighlightIcon = 1;
						nodNew.OpenedIcon	= 1;
						nodNew.OpenedHighlightIcon = 1;
					}
					else
					{
						nodNew.StandardIcon	= 2;
						nodNew.HighlightIcon = 2;
						nodNew.OpenedIcon	= 2;
						nodNew.OpenedHighlightIcon = 2;

						// Only an invalid Value entry clears the flag, and FillListView sets it
						// back to true before each fill. So a single invalid value anywhere in the
						// tree marks the whole environment as not OK. Other value types never
						// change it.
						m_blnEnvironmentValid = false;
					}
					break;
				case WSPropertyInfoValueType.Node:
					nodNew.StandardIcon	= 3;
					nodNew.HighlightIcon = 3;
					nodNew.OpenedIcon	= 3;
					nodNew.OpenedHighlightIcon = 3;
					break;
				case WSPropertyInfoValueType.TextFileContent:
					nodNew.StandardIcon	= 6;
					nodNew.HighlightIcon = 6;
					nodNew.OpenedIcon	= 6;
					nodNew.OpenedHighlightIcon = 6;
					break;
			}

			return nodNew;
		}

		//--------------------------------------------------------------------
		/// <summary>
		/// Method FillRecursive fills the tree node with WSPropertyInfo.
		/// </summary>
		/// <param name="wspPropertyInfo">The WSPropertyInfo.</param>
		/// <param name="nodParent">The parent node.</param>
		/// <returns>void</returns>
		/// <remarks>
		/// See #ref{AddWSPropertyInfoToTree}<br />
		/// See #ref{FillRecursive}
		/// </remarks>
		//--------------------------------------------------------------------
		private void FillRecursive(WSPropertyInfo wspPropertyInfo, ITreeNodeExt nodParent)
		{
			if (nodParent == null)
				nodParent= AddWSPropertyInfoToTree(null, wspPropertyInfo);
			else
				nodParent = AddWSPropertyInfoToTree(nodParent, wspPropertyInfo);
        
			// Children that have children of their own recurse. Leaves are added directly. Depth
			// is bounded only by the data.
			foreach (WSPropertyInfo wspChildPropertyInfo in wspPropertyInfo.Children)
			{
				if (wspChildPropertyInfo.Children.Count > 0)
					FillRecursive(wspChildPropertyInfo, nodParent);
				else
					AddWSPropertyInfoToTree(nodParent, wspChildPropertyInfo);
			}
		}

		//--------------------------------------------------------------------
		/// <summary>
		/// Method FillListView fills the hole tree with WSPropertyInfo.
		/// </summary>
		/// <param name="iisApplication">The IIS application.</param>
		/// <returns>void</returns>
		/// <remarks>
		/// See #ref{AddWSPropertyInfoToTree}<br />
		/// See #ref{FillRecursive}
		/// </remarks>
		//--------------------------------------------------------------------
		private void FillListView(IISApplication iisApplication)
		{
			// Clears the previous result and resets the flag, so a refresh never mixes old and new
			// entries or keeps an old failure.
			m_refListDocTree.RemoveAll();

			m_blnEnvironmentValid = true;

			// The list is kept for Save and CopyToClipboard, which report this data and not the
			// displayed tree.
			m_alstWSPropertyInfos = WSEnvironment.GetCompleteWSPropertyInfos(iisApplication);

			foreach (WSPropertyInfo wspPropertyInfo in m_alstWSPropertyInfos)
			{
				FillRecursive(wspPropertyInfo, null);
			}

            m_refListDocTree.RootNode.ExpandChildren();
		}

		#endregion
        
		#region operations

		//--------------------------------------------------------------------
		/// <summary>
		/// Method Fix is reserved for solving environment problems; it does nothing.
		/// </summary>
		/// <returns>void</returns>
		//--------------------------------------------------------------------
		private void Fix()
		{
		}

		//--------------------------------------------------------------------
		/// <summary>
		/// Method CopyToClipboard copies the displayed environment information into the clipboard.
		/// </summary>
		/// <returns>void</returns>
		//--------------------------------------------------------------------
		private void CopyToClipboard()
		{
			// The current header text, which holds the status message, is used as the report
			// title.
			EnvironmentReport.Singleton.SaveToClipboard(m_alstWSPropertyInfos, lblHeader.Text);
		}

		//--------------------------------------------------------------------
		/// <summary>
		/// Method Save saves the displayed environment information to a file.
		/// </summary>
		/// <returns>void</returns>
		//--------------------------------------------------------------------
		private void Save()
		{
			EnvironmentReport.Singleton.SaveToFile(m_alstWSPropertyInfos, lblHeader.Text);
		}

		//--------------------------------------------------------------------
		/// <summary>
		/// Method DoAnalyze runs the analysis process for an IISApplication.
		/// </summary>
        /// <param name="iisApplication">The IIS application to run the analysis process for.</param>
		/// <returns>void</returns>
		//--------------------------------------------------------------------
		public void DoAnalyze(IISApplication iisApplication)
		{
			try
			{
				// Must be set before SetBusyDisplay and SetReadyDisplay, which both read its Name.
				// A null application makes SetBusyDisplay throw, and that exception is reported by
				// the catch below.
				m_refIIsApplication = iisApplication;
				SetBusyDisplay();
				FillListView(iisApplication);
				SetReadyDisplay();

				// StatusChanged is raised only when the analysis finished without an exception,
				// and only if someone has subscribed.
				if (this.StatusChanged != null)
					this.StatusChanged();
			}
			catch (Exception exc)
			{
				// Re-enables the buttons and hides the busy picture even after a failure, so the
				// user can retry with Refresh.
				m_blnEnvironmentValid = false;
				SetReadyDisplay();
				Console.Log2Console(exc);

				CommonBox.ShowCritical(m_strApplicationName, Strings.Msg_ReadEnvironmentPropertiesFailed + "\n\n" + exc.Message, null);
			}
		}

        //--------------------------------------------------------------------
		/// <summary>
		/// Method SetBusyDisplay displays status busy.
		/// </summary>
		/// <returns>void</returns>
		/// <remarks>
		/// See #ref{m_refListDocTree}
		/// </remarks>
		//--------------------------------------------------------------------
		private void SetBusyDisplay()
		{
			// The analysis runs synchronously on the UI thread. The wait cursor and the Refresh at
			// the end of this method make the busy state visible before the blocking fill starts.
			Cursor.Current = Cursors.WaitCursor;
			
			m_refListDocTree.RemoveAll();
			
			lblHeader.Text = String.Format(Strings.Msg_Busy, m_refIIsApplication.Name);
			
			picBusy.Visible = true;
			picOK.Visible = false;
			picNotOK.Visible = false;
			
			btnRefresh.Enabled = false;
			btnSave.Enabled = false;
			btnCopyToClipboard.Enabled = false;
			
			// Forces an immediate repaint, because no paint messages are handled until DoAnalyze
			// returns.
			this.Refresh();
		}

        //--------------------------------------------------------------------
		/// <summary>
		/// Method SetReadyDisplay displays status ready.
		/// </summary>
		/// <returns>void</returns>
		//--------------------------------------------------------------------
		private void SetReadyDisplay()
		{
			Cursor.Current = Cursors.Arrow;
			
			picBusy.Visible = false;

			btnCopyToClipboard.Enabled = true;
			btnRefresh.Enabled = true;
			btnSave.Enabled = true;
		
			string strName = (m_refIIsApplication != null) ? m_refIIsApplication.Name : String.Empty;

			// Header text and status picture follow the flag left behind by the last fill.
			if (m_blnEnvironmentValid == true)
			{
				lblHeader.Text = String.Format(Strings.Msg_EnvironmentOK, strName);
				picOK.Visible = true;
				picNotOK.Visible = false;
			}
			else
			{
				lblHeader.Text = String.Format(Strings.Msg_EnvironmentNotOK, strName);
				picOK.Visible = false;
				picNotOK.Visible = true;
			}
			
			this.Refresh();
		}

		#endregion

		#region Generated by Visual Studio .NET

		//--------------------------------------------------------------------
		/// <summary>
		/// Method Dispose cleans up any resources being used.
		/// </summary>
        /// <param name="disposing">True, if managed resources should be disposed, otherwise false.</param>
		/// <returns>void</returns>
		//--------------------------------------------------------------------
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

        //--------------------------------------------------------------------
        /// <summary>
        /// Method InitializeComponent.
        /// </summary>
        /// <returns>void</returns>
        //--------------------------------------------------------------------
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ctlAnalyzeEnvironment));
            this.lblHeader = new System.Windows.Forms.Label();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnCopyToClipboard = new System.Windows.Forms.Button();
            this.pnlTreeList = new System.Windows.Forms.Panel();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.picOK = new System.Windows.Forms.PictureBox();
            this.picNotOK = new System.Windows.Forms.PictureBox();
            this.picBusy = new System.Windows.Forms.PictureBox();
            this.btnClose = new System.Windows.Forms.Button();
            this.toolTipProvider = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.picOK)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picNotOK)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBusy)).BeginInit();
            this.SuspendLayout();
            // 
            // lblHeader
            // 
            resources.ApplyResources(this.lblHeader, "lblHeader");
            this.lblHeader.Name = "lblHeader";
            // 
            // btnSave
            // 
            resources.ApplyResources(this.btnSave, "btnSave");
            this.btnSave.Name = "btnSave";
            this.toolTipProvider.SetToolTip(this.btnSave, resources.GetString("btnSave.ToolTip"));
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnCopyToClipboard
            // 
            resources.ApplyResources(this.btnCopyToClipboard, "btnCopyToClipboard");
            this.btnCopyToClipboard.Name = "btnCopyToClipboard";
            this.toolTipProvider.SetToolTip(this.btnCopyToClipboard, resources.GetString("btnCopyToClipboard.ToolTip"));
            this.btnCopyToClipboard.Click += new System.EventHandler(this.btnCopyToClipboard_Click);
            // 
            // pnlTreeList
            // 
            resources.ApplyResources(this.pnlTreeList, "pnlTreeList");
            this.pnlTreeList.Name = "pnlTreeList";
            // 
            // btnRefresh
            // 
            resources.ApplyResources(this.btnRefresh, "btnRefresh");
            this.btnRefresh.Name = "btnRefresh";
            this.toolTipProvider.SetToolTip(this.btnRefresh, resources.GetString("btnRefresh.ToolTip"));
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // picOK
            // 
            resources.ApplyResources(this.picOK, "picOK");
            this.picOK.Name = "picOK";
            this.picOK.TabStop = false;
            // 
            // picNotOK
            // 
            resources.ApplyResources(this.picNotOK, "picNotOK");
            this.picNotOK.Name = "picNotOK";
            this.picNotOK.TabStop = false;
            // 
            // picBusy
            // 
            resources.ApplyResources(this.picBusy, "picBusy");
            this.picBusy.Name = "picBusy";
            this.picBusy.TabStop = false;
            // 
            // btnClose
            // 
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.Name = "btnClose";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // ctlAnalyzeEnvironment
            // 
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.picBusy);
            this.Controls.Add(this.picNotOK);
            this.Controls.Add(this.picOK);
            this.Controls.Add(this.btnRefresh);
            this.Controls.Add(this.pnlTreeList);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnCopyToClipboard);
            this.Controls.Add(this.lblHeader);
            this.Name = "ctlAnalyzeEnvironment";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.picOK)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picNotOK)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBusy)).EndInit();
            this.ResumeLayout(false);

        }

		#endregion
        
        #region Properties

        //--------------------------------------------------------------------
        /// <summary>
        /// Property IsEnvironmentValid returns True if the environment is valid.
        /// </summary>
		/// <remarks>
		/// See #ref{m_blnEnvironmentValid}
		/// </remarks>
        /// <value>void</value>
        //--------------------------------------------------------------------
        public bool IsEnvironmentValid
        {
            // Returns true before any analysis has run, because the field starts as true.
            get
            {
                return m_blnEnvironmentValid;
            }
        }
	    #endregion

		#region My events

		//--------------------------------------------------------------------
		/// <summary>
		/// Event StatusChanged governs the change of status.
		/// </summary>
		/// <remarks>
		/// See #ref{delgStatusChanged}
		/// </remarks>
		//--------------------------------------------------------------------
		public event delgStatusChanged StatusChanged;

        // ---------------------------------------------------------
        /// <summary>
        /// Event CloseClicked is raised if the close button is clicked.
        /// </summary>
        /// <remarks>
        /// See #ref{delgCloseClicked}
        /// </remarks>
        // ---------------------------------------------------------
        public event delgCloseClicked CloseClicked;

        #endregion

		#region My Event Handlers

		//--------------------------------------------------------------------
		/// <summary>
		/// Event btnRefresh_Click governs the behaviour when the button btnRefresh is pressed.
		/// </summary>
		/// <remarks>
		/// See #ref{DoAnalyze}<br />
		/// See #ref{m_refIIsApplication}
		/// </remarks>
		//--------------------------------------------------------------------
		private void btnRefresh_Click(object sender, System.EventArgs e)
		{
			// Re-analyses the application from the last DoAnalyze call.
			DoAnalyze(m_refIIsApplication);
		}

		//--------------------------------------------------------------------
		/// <summary>
		/// Event btnSave_Click governs the behaviour when the button btnSave
		/// is pressed.
		/// </summary>
		/// <remarks>
		/// See #ref{Save}
		/// </remarks>
		//--------------------------------------------------------------------
		private void btnSave_Click(object sender, System.EventArgs e)
		{
			// Save errors are shown to the user and are not passed on to the caller.
			try
			{
				Save();
			}
			catch (Exception exc)
			{
				Console.Log2Console(exc);

				CommonBox.ShowCritical(m_strApplicationName, Strings.Msg_SaveReportFailed + "\n\n" + exc.Message, null);
			}
		}

		//--------------------------------------------------------------------
		/// <summary>
		/// Event btnCopyToClipboard_Click governs the behaviour when the button btnCopyToClipboard is pressed.
		/// </summary>
		/// <remarks>
		/// See #ref{CopyToClipboard}
		/// </remarks>
		//--------------------------------------------------------------------
		private void btnCopyToClipboard_Click(object sender, System.EventArgs e)
		{
			try
			{
				CopyToClipboard();
			}
			catch (Exception exc)
			{
				Console.Log2Console(exc);

				CommonBox.ShowCritical(m_strApplicationName, Strings.Msg_CopyReportToClipboardFailed + "\n\n" + exc.Message, null);
			}
		}

		//--------------------------------------------------------------------
		/// <summary>
		/// Event btnClose_Click governs the behaviour when the button btnClose is pressed.
		/// </summary>
        /// <remarks>
        /// See #ref{CloseClicked}<br />
        /// </remarks>
		//--------------------------------------------------------------------
		private void btnClose_Click(object sender, System.EventArgs e)
		{
			// Raised only when there are subscribers.
			if (this.CloseClicked != null)
				this.CloseClicked();
		}
        
        //--------------------------------------------------------------------
        /// <summary>
        /// Method btnFix_Click governs the behaviour when the button btnFix is
        /// pressed.
        /// </summary>
        /// <param name="sender">The sender object.</param>
        /// <param name="e">The event.</param>
        /// <returns>void</returns>
        /// <remarks>
        /// See #ref{Fix}
        /// </remarks>
        //--------------------------------------------------------------------
        private void btnFix_Click(object sender, System.EventArgs e)
        {
            try
            {
                Fix();
            }
            catch (Exception exc)
            {
                Console.Log2Console(exc);

                CommonBox.ShowCritical(m_strApplicationName, Strings.Msg_SaveReportFailed + "\n\n" + exc.Message, null);
            }
        }

		#endregion
	}
}
