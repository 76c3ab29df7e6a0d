#region Using Directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

using QuateTo.Tools.GUI;

using AlnoLix.Resource;
using AlnoLix.Tools;
#endregion

namespace AlnoLix.Controls
{
	/// <summary>
	/// GUI to assign to available SSO objects 
	/// </summary>
	public class frmAssignSsoObjects	: AlnoLix.Controls.DockableParent
	{
		#region Private Variables

		#region Form Design Controls

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button btnRemove;
		private System.Windows.Forms.Label lblAvailableObjects;
		private System.Windows.Forms.ColumnHeader colhName;
		private System.Windows.Forms.ColumnHeader colhDescription;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.ColumnHeader colhObjectType;
		private System.Windows.Forms.ColumnHeader colhProviderType;
		private System.Windows.Forms.Label lblSelectedSsoObjects;
		private System.Windows.Forms.Button btnAdd;
		private System.Windows.Forms.ListView  lvwSsoObjects;
		private System.Windows.Forms.ListView lvwSelectedSsoObjects;
		private System.Windows.Forms.ColumnHeader colhAssignedName;
		private System.Windows.Forms.ColumnHeader colhAssignedType;
		private System.Windows.Forms.ColumnHeader colhAssignedProviderType;
		private System.Windows.Forms.ColumnHeader colhAssignedDescription;
		private System.Windows.Forms.GroupBox grpFormSplitter;
		private Button btnHelp;
		private Button btnToggleFilter;
		#endregion

		// Employed controls
		private ctlSsoObjectFilter2 m_refSsoFilterControl;

		// Employed classes
		private SsoFilter2 m_refSsoFilter;
		private ArrayList m_refSsoObjects;
		private IEnumerable<SsoProviderWrapper> m_aryProviders;
		private ListViewItemSorter m_refListViewSorter1;
		private ListViewItemSorter m_refListViewSorter2;
		private PersistControlState m_PersistControlState;
        private Hashtable m_hshSelectedItems = new Hashtable();

		/// <summary>
		/// a hashtable that contains multiple column needed for SSOs for AXM
		/// </summary>
		private Hashtable m_htAuth;
		private bool m_bStatic;
		private frmDockableChild frmDockChild = null;
		private bool m_ShowFilter = false;
        private bool m_ShowSystemUser = true;

    	private ToolTip toolTip;

        #endregion

        #region Constructors

        public delegate void OnButtonHelp(object sender, EventArgs e);
        public event OnButtonHelp HelpClicked;

		/// <summary>
		/// Constructor
		/// </summary>
        public frmAssignSsoObjects(ArrayList ssoObjects, string dialogTitle, string availableObjectsLabel, string selectedObjectsLabel, IEnumerable<SsoProviderWrapper> providers, ImageList imageList, Icon dialogIcon)
		{
			// Constructor

			InitializeComponent();

			// set window icon
			if ( dialogIcon != null )
			{
				this.ShowIcon = true;
				this.Icon = dialogIcon;
			}
			// Set titles
			this.Text = dialogTitle;
			lblAvailableObjects.Text = availableObjectsLabel;
			lblSelectedSsoObjects.Text = selectedObjectsLabel;

			m_refSsoObjects = ssoObjects;
			// Loading reads the objects from the auth table; the list is offered with none assigned.
			m_htAuth = new Hashtable();
			m_htAuth["unassigned"] = ssoObjects;
			m_htAuth["assigned"] = new ArrayList();
			m_aryProviders = providers;

			// Set List View's SmallImage List
			lvwSsoObjects.SmallImageList = imageList;
			lvwSelectedSsoObjects.SmallImageList  = imageList;

			// Initilize other controls
			InitializeControls();

			LocalizeControls();
		}

		/// <summary>
		/// Constructor
		/// </summary>
        public frmAssignSsoObjects(Hashtable ohtAuth, string dialogTitle, string availableObjectsLabel,
								   string selectedObjectsLabel, IEnumerable<SsoProviderWrapper> providers, ImageList imageList, Icon dialogIcon)
		{
			// Constructor

			InitializeComponent();

			// set window icon
			if ( dialogIcon != null )
			{
				this.ShowIcon = true;
				this.Icon = dialogIcon;
			}
			// Set titles
			this.Text = dialogTitle;
			lblAvailableObjects.Text = availableObjectsLabel;
			lblSelectedSsoObjects.Text = selectedObjectsLabel;

			// Binding work variables with incoming parameters
			m_refSsoObjects = null;
			m_htAuth = ohtAuth;

			m_aryProviders = providers;

			// Set List View's SmallImage List
			lvwSsoObjects.SmallImageList = imageList;
			lvwSelectedSsoObjects.SmallImageList  = imageList;

			// Initilize other controls
			InitializeControls();

			LocalizeControls();
		}


		/// <summary>
		/// Constructor
		/// </summary>
        public frmAssignSsoObjects(Hashtable ohtAuth, Boolean blnStatic, string dialogTitle, string availableObjectsLabel, string selectedObjectsLabel, IEnumerable<SsoProviderWrapper> providers, ImageList imageList, Icon dialogIcon)
		{
			// Constructor

			InitializeComponent();

			// set window icon
			if ( dialogIcon != null )
			{
				this.ShowIcon = true;
				this.Icon = dialogIcon;
			}
			// Set titles
			this.Text = dialogTitle;
			lblAvailableObjects.Text = availableObjectsLabel;
			lblSelectedSsoObjects.Text = selectedObjectsLabel;

			// Binding work variables with incoming parameters
			m_refSsoObjects = null;
			m_htAuth = ohtAuth;
			m_bStatic = blnStatic;

			m_aryProviders = providers;

			// Set List View's SmallImage List
			lvwSsoObjects.SmallImageList = imageList;
			lvwSelectedSsoObjects.SmallImageList  = imageList;

			// Initilize other controls
			InitializeControls();

			LocalizeControls();
		}


		#endregion

		#region Methods

		#region Form Methods

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#region Windows Form Designer generated code
		/// <summary>
		/// This method is required for Windows Form Designer support.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAssignSsoObjects));
            this.lblSelectedSsoObjects = new System.Windows.Forms.Label();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnRemove = new System.Windows.Forms.Button();
            this.grpFormSplitter = new System.Windows.Forms.GroupBox();
            this.lblAvailableObjects = new System.Windows.Forms.Label();
            this.lvwSsoObjects = new System.Windows.Forms.ListView();
            this.colhName = new System.Windows.Forms.ColumnHeader();
            this.colhObjectType = new System.Windows.Forms.ColumnHeader();
            this.colhProviderType = new System.Windows.Forms.ColumnHeader();
            this.colhDescription = new System.Windows.Forms.ColumnHeader();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.lvwSelectedSsoObjects = new System.Windows.Forms.ListView();
            this.colhAssignedName = new System.Windows.Forms.ColumnHeader();
            this.colhAssignedType = new System.Windows.Forms.ColumnHeader();
            this.colhAssignedProviderType = new System.Windows.Forms.ColumnHeader();
            this.colhAssignedDescription = new System.Windows.Forms.ColumnHeader();
            this.btnHelp = new System.Windows.Forms.Button();
            this.btnToggleFilter = new System.Windows.Forms.Button();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // lblSelectedSsoObjects
            // 
            resources.ApplyResources(this.lblSelectedSsoObjects, "lblSelectedSsoObjects");
            this.lblSelectedSsoObjects.Name = "lblSelectedSsoObjects";
            // 
            // btnAdd
            // 
            resources.ApplyResources(this.btnAdd, "btnAdd");
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnRemove
            // 
            resources.ApplyResources(this.btnRemove, "btnRemove");
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // grpFormSplitter
            // 
            resources.ApplyResources(this.grpFormSplitter, "grpFormSplitter");
            this.grpFormSplitter.Name = "grpFormSplitter";
            this.grpFormSplitter.TabStop = false;
            // 
            // lblAvailableObjects
            // 
            resources.ApplyResources(this.lblAvailableObjects, "lblAvailableObjects");
            this.lblAvailableObjects.Name = "lblAvailableObjects";
            // 
            // lvwSsoObjects
            // 
            resources.ApplyResources(this.lvwSsoObjects, "lvwSsoObjects");
            this.lvwSsoObjects.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colhName,
            this.colhObjectType,
            this.colhProviderType,
            this.colhDescription});
            this.lvwSsoObjects.FullRowSelect = true;
            this.lvwSsoObjects.HideSelection = false;
            this.lvwSsoObjects.Name = "lvwSsoObjects";
            this.lvwSsoObjects.UseCompatibleStateImageBehavior = false;
            this.lvwSsoObjects.View = System.Windows.Forms.View.Details;
            this.lvwSsoObjects.DoubleClick += new System.EventHandler(this.lvwSsoObjects_DoubleClick);
            // 
            // colhName
            // 
            resources.ApplyResources(this.colhName, "colhName");
            // 
            // colhObjectType
            // 
            resources.ApplyResources(this.colhObjectType, "colhObjectType");
            // 
            // colhProviderType
            // 
            resources.ApplyResources(this.colhProviderType, "colhProviderType");
            // 
            // colhDescription
            // 
            resources.ApplyResources(this.colhDescription, "colhDescription");
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Name = "btnOK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // lvwSelectedSsoObjects
            // 
            resources.ApplyResources(this.lvwSelectedSsoObjects, "lvwSelectedSsoObjects");
            this.lvwSelectedSsoObjects.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colhAssignedName,
            this.colhAssignedType,
            this.colhAssignedProviderType,
            this.colhAssignedDescription});
            this.lvwSelectedSsoObjects.FullRowSelect = true;
            this.lvwSelectedSsoObjects.HideSelection = false;
            this.lvwSelectedSsoObjects.Name = "lvwSelectedSsoObjects";
            this.lvwSelectedSsoObjects.UseCompatibleStateImageBehavior = false;
            this.lvwSelectedSsoObjects.View = System.Windows.Forms.View.Details;
            this.lvwSelectedSsoObjects.DoubleClick += new System.EventHandler(this.lvwSelectedSsoObjects_DoubleClick);
            // 
            // colhAssignedName
            // 
            resources.ApplyResources(this.colhAssignedName, "colhAssignedName");
            // 
            // colhAssignedType
            // 
            resources.ApplyResources(this.colhAssignedType, "colhAssignedType");
            // 
            // colhAssignedProviderType
            // 
            resources.ApplyResources(this.colhAssignedProviderType, "colhAssignedProviderType");
            // 
            // colhAssignedDescription
            // 
            resources.ApplyResources(this.colhAssignedDescription, "colhAssignedDescription");
            // 
            // btnHelp
            // 
            resources.ApplyResources(this.btnHelp, "btnHelp");
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // btnToggleFilter
            // 
            resources.ApplyResources(this.btnToggleFilter, "btnToggleFilter");
            this.btnToggleFilter.Name = "btnToggleFilter";
            this.btnToggleFilter.Click += new System.EventHandler(this.btnToggleFilter_Click);
            // 
            // frmAssignSsoObjects
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.btnToggleFilter);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.lvwSelectedSsoObjects);
            this.Controls.Add(this.lblSelectedSsoObjects);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.btnRemove);
            this.Controls.Add(this.grpFormSplitter);
            this.Controls.Add(this.lblAvailableObjects);
            this.Controls.Add(this.lvwSsoObjects);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAssignSsoObjects";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmAssignSsoObjects_Closing);
            this.Load += new System.EventHandler(this.frmAssignSsoObjects_Load);
            this.Resize += new System.EventHandler(this.frmAssignSsoObjects_Resize);
            this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Sets control sizes and locations
		/// </summary>
		private void InitializeControls()
		{
			// Initialize Objects' search filter
			m_refSsoFilter = new SsoFilter2();
			m_refSsoFilter.Initialize("*", true, true, m_aryProviders, true, true, true);

			m_refSsoFilterControl = new ctlSsoObjectFilter2(m_refSsoFilter, m_aryProviders);
			m_refSsoFilterControl.Search += new delegSearchSsoObjectFilter(SsoFilterControl_Search);
			m_refSsoFilterControl.EnterKeyReserved += new delegEnterKeyReserved(SsoFilterControl_EnterKeyReserved);
			m_refSsoFilterControl.EnterKeyReleased += new delegEnterKeyReleased(SsoFilterControl_EnterKeyReleased);

			m_refSsoFilterControl.Dock = DockStyle.Fill;
			// Copies the current flag; later changes reach the control through the ShowSystemUsers
			// setter.
			m_refSsoFilterControl.ShowSystemUserFilter = this.ShowSystemUsers;
			// Set dialog's max size depending on the size of the search coponent and current screem size
			this.MaximumSize = new Size (Screen.PrimaryScreen.Bounds.Width - (m_refSsoFilterControl.Width + 100), Screen.PrimaryScreen.Bounds.Height - 100);

			// Set button images
			btnAdd.ImageList = ImageManager.Singleton.ImageList;
			btnAdd.ImageIndex = (int)Images.Move_Right;

			btnRemove.ImageList = ImageManager.Singleton.ImageList;
			btnRemove.ImageIndex = (int)Images.Move_Left;

			// Persist and restore control positions
			m_PersistControlState = new PersistControlState(this.Name + lvwSsoObjects.Name, lvwSsoObjects, false);
			m_refListViewSorter1 = new ListViewItemSorter(0, true);
			m_refListViewSorter2 = new ListViewItemSorter(0, true);
			// Separate sorters keep each list's sort column and direction independent.
			lvwSsoObjects.ListViewItemSorter = m_refListViewSorter1;

			// Parameterize ListView column header click
			lvwSsoObjects.ColumnClick += new ColumnClickEventHandler(lvwSsoObjects_ColumnClick);

			m_PersistControlState.RestoreControlState();


			lvwSelectedSsoObjects.ListViewItemSorter = m_refListViewSorter2;

			// Parameterize ListView column header click
			lvwSelectedSsoObjects.ColumnClick += new ColumnClickEventHandler(lvwSelectedSsoObjects_ColumnClick);

			// Starts with the hidden-panel look, since m_ShowFilter is false at construction.
			ToggleDockableIndicator(true);
		}

        /// <summary>
        /// Set strings from resource manager
        /// </summary>
		private void LocalizeControls()
		{
			// Set strings from resource manager
			btnOK.Text = StringResource.Singleton.GetString( "Cap_OK" );
			btnCancel.Text = StringResource.Singleton.GetString( "Cap_Cancel" );
            btnHelp.Text = StringResource.Singleton.GetString( "Cap_Help" );
            toolTip.SetToolTip(this.btnToggleFilter, AlnoLix.Resource.StringResource.Singleton.GetString("Tip_ShowHide_Filters"));
		}

		/// <summary>
		/// Loads available SSO object in list view control
		/// </summary>
		/// <param name="bSearch">Search flag, if true do not bind selected SSo objects to the list view</param>
		private void LoadSsoObjects(bool bSearch)
		{
			try
			{
				DWFormsUtilities.SetClientBusy();
			
				// Clear associated objects currently loaded
				lvwSsoObjects.Items.Clear();

				// If search is performed on available objects perform search on user provided criteria
                m_refSsoObjects = (ArrayList) m_htAuth["unassigned"];

				// Loops and filter records from
				bool add = true;
				foreach (SsoObject ssoObject in m_refSsoObjects)
				{					
					add = true;   //flag if the item will be added to dropt GUI
					// Static objects are hidden from both lists when ShowSystemUsers is false, so
					// SsoObjects and SsoUnusedObjects then leave them out too.
					if (ssoObject.IsStatic && !ShowSystemUsers)
						add = false;   //don't add the SysAdmin user to the list if it is non system user

					// Skip if already part of selected SSO list
					if ( add && m_refSsoFilter.DoesMatch(ssoObject.Name, ssoObject.IsUser, ssoObject.Provider, ssoObject.IsStatic, ssoObject.IsInitial) )
					{
						// Matching is on the Name text alone, so an object is hidden when any
						// assigned item has the same name, whatever its type or provider.
						bool ItemNot_Exis = true;// true: The item/record is not exist, false: the item/record is already exist in the lower window
						foreach( ListViewItem item in lvwSelectedSsoObjects.Items )
						{
							if(item.Text == ssoObject.Name)
							{
								ItemNot_Exis = false;
								break;
							}
						}
						if(ItemNot_Exis)
						{
							lvwSsoObjects.Items.Add( this.CreateListViewItem(ssoObject) );
						}
					}
				}

				ListViewExtension.AdjustColumnWidth(lvwSsoObjects);

				// Bind selected SSO objects only if its not a search
				if ( !bSearch )
				{
                    foreach (SsoObject ssoObject in (ArrayList)m_htAuth["assigned"])
					{
						add = true;   //flag if the item will be added to dropt GUI
						if (ssoObject.IsStatic && !ShowSystemUsers)
							add = false;   //don't add the SysAdmin user to the list if it is non system user

						if(add)
							lvwSelectedSsoObjects.Items.Add( this.CreateListViewItem(ssoObject) );
					}

					ListViewExtension.AdjustColumnWidth(lvwSelectedSsoObjects);
				}
			}
			finally
			{
				DWFormsUtilities.SetClientReady();
			}
		}

		/// <summary>
		/// Adds SSO objects to selected SSO object list
		/// </summary>
		private void AddToSelection()
		{
			try
			{
				DWFormsUtilities.SetClientBusy();

				foreach ( ListViewItem item in lvwSsoObjects.SelectedItems )
				{
                    // The key is the name plus the type text, e.g. "admin|User", so equal names of
                    // different types count as distinct. Only items moved here in this session are
                    // recorded; items loaded from "assigned" are not in the table.
                    if (!m_hshSelectedItems.ContainsKey(item.Text + "|" + item.SubItems[1].Text))
                    {
                        ListViewItem cloneItem = CloneListViewItem(item);
                        lvwSsoObjects.Items.Remove(item);
                        lvwSelectedSsoObjects.Items.Add(cloneItem);
                        m_hshSelectedItems.Add(cloneItem.Text + "|" + cloneItem.SubItems[1].Text, cloneItem);
                    }
				}

				ListViewExtension.AdjustColumnWidth(lvwSelectedSsoObjects);
				ListViewExtension.AdjustColumnWidth(lvwSsoObjects);
			}
			finally
			{
				DWFormsUtilities.SetClientReady();
			}
		}

		/// <summary>
		/// Removes SSO objects from selected SSO objects list
		/// </summary>
		private void RemoveFromSelection()
		{
			try
			{
				DWFormsUtilities.SetClientBusy();

				foreach ( ListViewItem item in lvwSelectedSsoObjects.SelectedItems )
				{
					// Only available objects can be removed. Always assigned (i.e., static) objects are exceptions
					if ( item.Font.Style != FontStyle.Italic )
					{
						ListViewItem cloneItem = CloneListViewItem(item);
						lvwSsoObjects.Items.Add(cloneItem);
						m_hshSelectedItems.Remove(item.Text + "|" + item.SubItems[1].Text);
						item.Remove();
					}
				}

				ListViewExtension.AdjustColumnWidth(lvwSelectedSsoObjects);
				ListViewExtension.AdjustColumnWidth(lvwSsoObjects);
			}
			finally
			{
				DWFormsUtilities.SetClientReady();
			}
		}

		private System.Windows.Forms.ListViewItem CreateListViewItem(SsoObject ssoObject)
		{
			// Creates a ListViewItem using the incoming SsoObject

			ListViewItem listViewItem = new ListViewItem();
			listViewItem.Tag = ssoObject;
			// Set font to Italic if its a static object
			if ( m_bStatic )
			{
				// In static mode every created item is italic, and RemoveFromSelection never moves
				// italic items, so all initially loaded assigned objects stay fixed.
				listViewItem.Font = new Font(listViewItem.Font.FontFamily.Name, listViewItem.Font.Size, FontStyle.Italic);
			}

			// Name
			listViewItem.Text = ssoObject.Name;
			listViewItem.ImageIndex = ssoObject.SmallIconIndex;

			// Type
			listViewItem.SubItems.Add(ssoObject.TypeDisplayName);
			

			// Provider
			listViewItem.SubItems.Add(ssoObject.Provider.DisplayName);

			// Description
			listViewItem.SubItems.Add(ssoObject.Description);

			return listViewItem;
		}

		/// <summary>
		/// Creates clone list view items.
		/// </summary>
		/// <param name="listViewItem"></param>
		/// <returns></returns>
		private System.Windows.Forms.ListViewItem CloneListViewItem(System.Windows.Forms.ListViewItem listViewItem)
		{
			// The copy is needed because a ListViewItem can belong to only one ListView at a time.
			// The font is not copied, so a moved item never keeps the italic style and can always
			// be moved back. The source item must have at least four columns, as
			// CreateListViewItem builds them.
			return new ListViewItem(listViewItem.Text)
			{
				Tag = listViewItem.Tag,
				ImageIndex = listViewItem.ImageIndex,
				SubItems = { 
							listViewItem.SubItems[ 1 ].Text,
							listViewItem.SubItems[ 2 ].Text,
							listViewItem.SubItems[ 3 ].Text
				}
			}; 
		}

		#endregion

		#region Inherited Methods

		/// <summary>
		/// Both branches show the same image; only the flat style differs: Standard while the panel
		/// is hidden (true), Popup while it is shown.
		/// </summary>
		public override void ToggleDockableIndicator(bool bActive)
		{
			// Unpress accept filter button is query can be done by hitting the block button
			if ( bActive )
			{
				btnToggleFilter.ImageList = ImageManager.Singleton.ImageList;
				btnToggleFilter.ImageIndex = (int)Images.Filter_Active_Indicator;
				btnToggleFilter.FlatStyle = FlatStyle.Standard;
			}
			else
			{
				btnToggleFilter.ImageList = ImageManager.Singleton.ImageList;
				btnToggleFilter.ImageIndex = (int)Images.Filter_Active_Indicator;
				btnToggleFilter.FlatStyle = FlatStyle.Popup;
			}
		}

		#endregion

		#region Parent's Methods Implemention

		private void ToggleFilter()
		{
			if (frmDockChild == null || frmDockChild.IsDisposed)
			{
				// Recreated after the panel has been disposed, reusing the same filter control so
				// the criteria already entered survive.
				frmDockChild = new frmDockableChild(this, m_refSsoFilterControl, StringResource.Singleton.GetString("Sso_Toolbar_Objects_Search"));
			}

			if (m_ShowFilter == false)
			{
				frmDockChild.Show();
				m_ShowFilter = true;
				// The indicator takes the inverse of the new visibility state.
				ToggleDockableIndicator(!m_ShowFilter);
			}
			else
			{
				frmDockChild.Hide();
				m_ShowFilter = false;
				ToggleDockableIndicator(!m_ShowFilter);
			}
		}

	    /// <summary>
		/// Associated user security authentication object with parent
		/// </summary>
		/// <returns>User's edited user security authentication object</returns>
		public System.Collections.ArrayList SsoObjects
		{
			get
			{
				ArrayList ssoObjects = new ArrayList();

				foreach (ListViewItem item in this.lvwSelectedSsoObjects.Items)
				{
					// Every item's Tag is the SsoObject set in CreateListViewItem or carried over
					// by CloneListViewItem. A new list is built on each call, so editing it does
					// not change the dialog.
					ssoObjects.Add(item.Tag as SsoObject);
				}

				return ssoObjects;
			}
		}

        /// <summary>
        /// Associated user security authentication object with parent
        /// </summary>
        /// <returns>Available user security authentication object</returns>
        public System.Collections.ArrayList SsoUnusedObjects
        {
            get
            {
                ArrayList ssoObjects = new ArrayList();

                foreach (ListViewItem item in this.lvwSsoObjects.Items)
                {
                    // Holds only what is currently listed, so objects hidden by the last search
                    // are not returned.
                    ssoObjects.Add(item.Tag as SsoObject);
                }

                return ssoObjects;
            }
        }

        /// <summary>
        /// Show system user in list view
        /// </summary>
        /// <returns>true/false</returns>
        public bool ShowSystemUsers
        {
            get
            {
                return this.m_ShowSystemUser;
            }
            set
            {
                // The filter control exists only after InitializeControls; this keeps its system
                // user option in step with the flag.
                if (this.m_refSsoFilterControl != null)
                {
                    this.m_refSsoFilterControl.ShowSystemUserFilter = value;
                }
                this.m_ShowSystemUser = value;

            }
        }

		/// <summary>
		/// Show the dockable window
		/// </summary>
		/// <returns></returns>
		public override bool ShowDockableWindow
		{
			get
			{
				return m_ShowFilter;
			}
			set
			{
				m_ShowFilter = value;
			}
		}

		/// <summary>
		/// Get the AcceptButton
		/// </summary>
		/// <returns>AccpetButton</returns>
		public override Button Accept
		{
			get
			{
				// The dockable host uses the filter's search button as its accept button; it gets
				// no cancel or help button, hence the null returns below.
				return m_refSsoFilterControl.SearchButton;
			}
		}

		/// <summary>
		/// Get the CancelButton
		/// </summary>
		/// <returns>CancelButton</returns>
		public override Button Cancel
		{
			get
			{
				return null;
			}
		}
        /// <summary>
        /// Get the HelpButton
        /// </summary>
        /// <returns>Help</returns>
        public override Button Help
        {
            get
            {
                return null;
            }
        }
		#endregion

		#endregion

		#region Events

		#region Form Events

		private void frmAssignSsoObjects_Load(object sender, System.EventArgs e)
		{
			LoadSsoObjects(false);
		}

		private void frmAssignSsoObjects_Resize(object sender, System.EventArgs e)
		{
			// Adjust positions when the form is resized
			lvwSsoObjects.Height = btnAdd.Top - 8 - lvwSsoObjects.Top;

			lblSelectedSsoObjects.Top = btnAdd.Bottom + 8;
			lvwSelectedSsoObjects.Top = lblSelectedSsoObjects.Bottom;
			lvwSelectedSsoObjects.Height = grpFormSplitter.Top - 8 - lblSelectedSsoObjects.Bottom;

			ListViewExtension.AdjustColumnWidth(lvwSelectedSsoObjects);
			ListViewExtension.AdjustColumnWidth(lvwSsoObjects);
		}

		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			AddToSelection();
		}

		private void btnRemove_Click(object sender, System.EventArgs e)
		{
			RemoveFromSelection();
		}

		private void lvwSsoObjects_DoubleClick(object sender, System.EventArgs e)
		{
			AddToSelection();
		}


		/// <summary>
		/// Handles the keydown event of lvwSsoObjects: Ctrl+A selects all items.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void lvwSsoObjects_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Control && e.KeyCode == Keys.A)
			{
				ListViewUtils.SelectAll( lvwSsoObjects );
			}
		}

		private void lvwSelectedSsoObjects_DoubleClick(object sender, System.EventArgs e)
		{
			RemoveFromSelection();
		}
		/// <summary>
		/// Handles the keydown event of lvwSelectedSsoObjects: Ctrl+A selects all items.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void lvwSelectedSsoObjects_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Control && e.KeyCode == Keys.A)
			{
                ListViewUtils.SelectAll(lvwSelectedSsoObjects);
			}
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			DWFormsUtilities.SetClientBusy();

			DialogResult = DialogResult.OK;
			Close();

			DWFormsUtilities.SetClientReady();
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void btnHelp_Click(object sender, System.EventArgs e)
		{
		    if (this.HelpClicked != null)
		    {
		        // Raised only when a handler is attached; the dialog shows no help by itself.
		        this.HelpClicked(this, new EventArgs());
		    }
		}

        private void btnToggleFilter_Click(object sender, System.EventArgs e)
        {
            ToggleFilter();
        }

		#endregion

		#region User Control Events

		private void SsoFilterControl_Search(object sender, EventArgs e)
		{
			LoadSsoObjects(true);
		}

		private void SsoFilterControl_EnterKeyReserved(object sender, EventArgs e)
		{
			// Prevent OK action when the hitting the Enter key
			this.AcceptButton = null;
		}

		private void SsoFilterControl_EnterKeyReleased(object sender, EventArgs e)
		{
			this.AcceptButton = btnOK;
		}

		#endregion

		#region ListView Events

		private void lvwSsoObjects_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			// Set the ListViewItemSorter property to a new ListViewItemComparer object
			m_refListViewSorter1.ColumnIndex = e.Column;

			if ( m_refListViewSorter1.SortAscending == true )
				m_refListViewSorter1.SortAscending = false;
			else
				m_refListViewSorter1.SortAscending = true;

			// Call the Sort method to manually sort
			lvwSsoObjects.Sort();
		}

		private void lvwSelectedSsoObjects_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			// Set the ListViewItemSorter property to a new ListViewItemComparer object
			m_refListViewSorter2.ColumnIndex = e.Column;

			if ( m_refListViewSorter2.SortAscending == true )
				m_refListViewSorter2.SortAscending = false;
			else
				m_refListViewSorter2.SortAscending = true;

			// Call the Sort method to manually sort
			lvwSelectedSsoObjects.Sort();
		}
		#endregion

		private void frmAssignSsoObjects_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			m_PersistControlState.SaveControlState();
		}

		#endregion
	}
}
