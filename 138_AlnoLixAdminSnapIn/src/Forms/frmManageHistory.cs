using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using QuateTo.Controls;
using QuateTo.Resources;
using QuateTo.Tools;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerLibrary;
using AlnoLix.Tools.Log;
using AlnoLix.Resource;
using AlnoLix.Tools;
using QuaneRaControls;

namespace AlnoLix.Admin.SnapIn.Forms
{
	/// <summary>
	/// Class that contains the dialog for managing the history of the objects
	/// </summary>
	public class frmManageHistory : System.Windows.Forms.Form
	{
		#region Private/Protected Fields

		/// <summary>
		/// The toolbar
		/// </summary>
		private ToolBar toolBar;

	
		/// <summary>
		/// The ListTime of the last refresh
		/// </summary>
		private DateTime m_dtRefreshTime;

		/// <summary>
		/// The imagelist for the toolbar and the listview
		/// </summary>
		private ImageList imageList;
		/// <summary>
		/// Standard-Container for Components
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Panel for the listview for the requests
		/// </summary>
		private System.Windows.Forms.Panel pnlHistoryObjects;
		/// <summary>
		/// Listviewcontrol with child controls for the requests
		/// </summary>
		private QuaneRaControls.ListDocTree m_refHistoryObjectsListDocTree;
		/// <summary>
		/// Listviewcontrol for the requests
		/// </summary>
		private QuaneRaControls.ListViewTree m_refHistoryObjectsListViewTree;
		/// <summary>
		/// Button to display the help file
		/// </summary>
		private System.Windows.Forms.Button btnHelp;
		/// <summary>
		/// Groupbox where the "Received"-Listviews are placed
		/// </summary>
		private System.Windows.Forms.GroupBox groupBox3;
		/// <summary>
		/// Button to close the dialog
		/// </summary>
		private System.Windows.Forms.Button btnClose;
		/// <summary>
		/// Toolbar button "Disable All"
		/// </summary>
		private System.Windows.Forms.ToolBarButton DisableAll;
		/// <summary>
		/// Toolbar button "Enable All"
		/// </summary>
		private System.Windows.Forms.ToolBarButton EnableAll;
		/// <summary>
		/// connection to the Database
		/// </summary>
		private RepositoryConnection m_repoConnection;
		/// <summary>
		/// Contains a tempory list with the expanded nodes
		/// </summary>
		private System.Collections.Generic.List<string> m_TmpExpanded = new System.Collections.Generic.List<string>();
		/// <summary>
		/// Contains a temporary list with the selected nodes
		/// </summary>
		private System.Collections.Generic.List<string> m_TmpSelected = new System.Collections.Generic.List<string>();
		/// <summary>
		/// depictes a user filter for the expiration date
		/// </summary>
		private System.Windows.Forms.DateTimePicker dtpDateTime;
		/// <summary>
		/// The search button.
		/// </summary>
		private System.Windows.Forms.Button btnSearch;
		/// <summary>
		/// contains the dbschema objects.
		/// </summary>
		private System.Collections.Generic.IEnumerable<AlnoLix.ServerAPI.Database.IObjectHistoryInfo> objects;
		/// <summary>
		/// The choose date
		/// </summary>
		private System.Windows.Forms.Label lblChooseDate;
		/// <summary>
		/// button to delete the history entries with the due time from the drop dialog
		/// </summary>
		private System.Windows.Forms.Button btnDropHistoryFinally;
		#endregion

		#region Public implementation

		/// <summary>
		/// Create a new ManageHistory admin dialog
		/// </summary>
		/// <param name="repositoryConnection">connection to the repository</param>
		public frmManageHistory(RepositoryConnection repositoryConnection)
		{
			// Save the given parameters
			m_repoConnection = repositoryConnection;

			// This is the date the delete button uses. Only the search button changes it
			// afterwards, so moving the date picker without searching does not change what gets
			// deleted.
			m_dtRefreshTime = DateTime.Now;

			// Initialize all controls
			InitializeComponent();

			// Get informations about the last position and the last size
			new FormsManager(this, SnapinEnvironment.Singleton.AdministrationFormsRegistryKey + @"\ManageHistory");

			#region Insert icons and images
			// The order fixes the indices: 0 is "enabled" and 1 is "disabled". InitializeToolbars
			// relies on them for EnableAll and DisableAll.
			imageList.Images.Add(ImageManager.Singleton.GetImage(Images.ObjectEnabled)); // 0: the object is enabled
			imageList.Images.Add(ImageManager.Singleton.GetImage(Images.ObjectDisabled)); // 1:the object is disabled
			#endregion Insert icons and images

			// localize the dialog
			Localize();

			// Initialize the ToolBars and define the Toolbarbuttons action
			InitializeToolbars();

			// Initializes the List control
			InitializeListControl();
			
			// Load the Data
			dtpDateTime.Value = DateTime.Now;

			// The constructor loads with the current time, the same value the picker was just
			// given.
			this.LoadData(DateTime.Now);

			// set the sort sequence
			this.m_refHistoryObjectsListDocTree.SortingOrder = QuaneRaControls.SortOrder.Descending;
			// Column 2 holds the total count, so the list opens with the largest histories on top.
			this.m_refHistoryObjectsListDocTree.SortColumnID = 2;
		}

		#endregion Public implementation

		#region Protected Methods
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
		#endregion Protected Methods

		#region Windows Form Designer generated code
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmManageHistory));
			this.toolBar = new System.Windows.Forms.ToolBar();
			this.EnableAll = new System.Windows.Forms.ToolBarButton();
			this.DisableAll = new System.Windows.Forms.ToolBarButton();
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.pnlHistoryObjects = new System.Windows.Forms.Panel();
			this.btnHelp = new System.Windows.Forms.Button();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.btnClose = new System.Windows.Forms.Button();
			this.btnDropHistoryFinally = new System.Windows.Forms.Button();
			this.dtpDateTime = new System.Windows.Forms.DateTimePicker();
			this.btnSearch = new System.Windows.Forms.Button();
			this.lblChooseDate = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// toolBar
			// 
			resources.ApplyResources(this.toolBar, "toolBar");
			this.toolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.EnableAll,
            this.DisableAll});
			this.toolBar.Divider = false;
			this.toolBar.ImageList = this.imageList;
			this.toolBar.Name = "toolBar";
			this.toolBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar_ButtonClick);
			// 
			// EnableAll
			// 
			this.EnableAll.Name = "EnableAll";
			resources.ApplyResources(this.EnableAll, "EnableAll");
			// 
			// DisableAll
			// 
			this.DisableAll.Name = "DisableAll";
			resources.ApplyResources(this.DisableAll, "DisableAll");
			// 
			// imageList
			// 
			this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			resources.ApplyResources(this.imageList, "imageList");
			this.imageList.TransparentColor = System.Drawing.Color.Magenta;
			// 
			// pnlHistoryObjects
			// 
			resources.ApplyResources(this.pnlHistoryObjects, "pnlHistoryObjects");
			this.pnlHistoryObjects.Name = "pnlHistoryObjects";
			// 
			// btnHelp
			// 
			resources.ApplyResources(this.btnHelp, "btnHelp");
			this.btnHelp.Name = "btnHelp";
			this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
			// 
			// groupBox3
			// 
			resources.ApplyResources(this.groupBox3, "groupBox3");
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.TabStop = false;
			// 
			// btnClose
			// 
			resources.ApplyResources(this.btnClose, "btnClose");
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnClose.Name = "btnClose";
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// btnDropHistoryFinally
			// 
			resources.ApplyResources(this.btnDropHistoryFinally, "btnDropHistoryFinally");
			this.btnDropHistoryFinally.Name = "btnDropHistoryFinally";
			this.btnDropHistoryFinally.Click += new System.EventHandler(this.btnDropHistoryFinally_Click);
			// 
			// dtpDateTime
			// 
			resources.ApplyResources(this.dtpDateTime, "dtpDateTime");
			this.dtpDateTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dtpDateTime.Name = "dtpDateTime";
			this.dtpDateTime.Value = new System.DateTime(2005, 4, 26, 23, 11, 0, 0);
			// 
			// btnSearch
			// 
			resources.ApplyResources(this.btnSearch, "btnSearch");
			this.btnSearch.Name = "btnSearch";
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			// 
			// lblChooseDate
			// 
			resources.ApplyResources(this.lblChooseDate, "lblChooseDate");
			this.lblChooseDate.Name = "lblChooseDate";
			// 
			// frmManageHistory
			// 
			this.AcceptButton = this.btnClose;
			resources.ApplyResources(this, "$this");
			this.CancelButton = this.btnClose;
			this.Controls.Add(this.lblChooseDate);
			this.Controls.Add(this.btnSearch);
			this.Controls.Add(this.dtpDateTime);
			this.Controls.Add(this.btnDropHistoryFinally);
			this.Controls.Add(this.btnHelp);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.pnlHistoryObjects);
			this.Controls.Add(this.toolBar);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmManageHistory";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.frmManageHistory_HelpRequested);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion Windows Form Designer generated code

		#region Private/Protected Methods
		
		/// <summary>
		/// Initializes the List control
		/// </summary>
		private void InitializeListControl()
		{
			try
			{
				DWFormsUtilities.SetClientBusy();

				this.m_refHistoryObjectsListDocTree = new QuaneRaControls.ListDocTree(DocDataMode.Internal, 3);
				this.m_refHistoryObjectsListViewTree = new QuaneRaControls.ListViewTree(this.m_refHistoryObjectsListDocTree);
				this.m_refHistoryObjectsListDocTree.AllowSubControls = true;

				this.m_refHistoryObjectsListViewTree.Dock = System.Windows.Forms.DockStyle.Fill;
				pnlHistoryObjects.Controls.Add(this.m_refHistoryObjectsListViewTree);

				this.m_refHistoryObjectsListViewTree.UseStandardHelpIcons = true;
				this.m_refHistoryObjectsListViewTree.Caption = false;
				this.m_refHistoryObjectsListViewTree.Appearance = XPStyle.Gradient;
				this.m_refHistoryObjectsListViewTree.BorderColor = System.Drawing.SystemColors.MenuText;
				this.m_refHistoryObjectsListViewTree.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
				this.m_refHistoryObjectsListViewTree.BackColor = System.Drawing.SystemColors.Window;

				this.m_refHistoryObjectsListViewTree.ClientAreaColumnSizing = true;
				this.m_refHistoryObjectsListViewTree.Header = true;
				this.m_refHistoryObjectsListViewTree.CheckBoxes = true;
				this.m_refHistoryObjectsListViewTree.HelpIcons = false;
				this.m_refHistoryObjectsListViewTree.SelectionMode = System.Windows.Forms.SelectionMode.One;
				this.m_refHistoryObjectsListViewTree.FullRowSelect = true;
				this.m_refHistoryObjectsListViewTree.FitLastColumn = false;
				this.m_refHistoryObjectsListViewTree.AutoFitRow = true;

				this.m_refHistoryObjectsListViewTree.IconImageList = imageList;
				this.m_refHistoryObjectsListViewTree.ColumnImageList = imageList;

				this.m_refHistoryObjectsListDocTree.SortingOrder = QuaneRaControls.SortOrder.None;
				this.m_refHistoryObjectsListDocTree.AllowNodeEdit = false;
				this.m_refHistoryObjectsListDocTree.AllowColumnEdit = false;
				this.m_refHistoryObjectsListDocTree.AllowSubControls = true; // this allows the items to have checkboxes and icons

				// define the nodes
				IColumnNode column = this.m_refHistoryObjectsListViewTree.Columns[0];
				column.HeaderText = string.Empty;
				column.IsSortable = true;
				// The first column only holds the checkbox and icon, so it has a fixed width and
				// cannot be resized.
				column.Width = 45;
				column.IsSizable = false;
				column.HeaderColor = System.Drawing.SystemColors.ControlText;
					
				// the name of the object
				column = this.m_refHistoryObjectsListViewTree.Columns.AddColumn(1,StringResource.Singleton.GetString("Cap_Name"),200);
				column.Width = 200;
				column.IsSortable = true;
				column.HeaderColor = System.Drawing.SystemColors.ControlText;
					
				// the number of the records in table
				column = this.m_refHistoryObjectsListViewTree.Columns.AddColumn(2,StringResource.Singleton.GetString("History_ColumnHeader_Number"),100);
				// The width set here overrides the 100 passed to AddColumn.
				column.Width = 140;
				column.ItemFont = new Font(System.Drawing.FontFamily.GenericMonospace,10.0f);
				column.IsSortable = true;
				column.IsSizable = false;
				column.HeaderColor = System.Drawing.SystemColors.ControlText;

				// the number of the records up to the chosen date
				column = this.m_refHistoryObjectsListViewTree.Columns.AddColumn(3,StringResource.Singleton.GetString("History_ColumnHeader_DropNumber"),100);
				column.Width = 140;
				column.ItemFont = new Font(System.Drawing.FontFamily.GenericMonospace,10.0f);
				column.IsSortable = true;
				column.IsSizable = false;
				column.HeaderColor = System.Drawing.SystemColors.ControlText;

				// The handler is attached only after the columns exist, so setting up the list
				// cannot trigger database writes.
				this.m_refHistoryObjectsListViewTree.NodeCheckStateChanged += new EventHandler<ListControlEventArgs>(m_refHistoryObjectsListViewTree_NodeCheckStateChanged);
			}
			finally
			{
				// The finally block ends the busy state even if building the list throws.
				DWFormsUtilities.SetClientReady();
			}
		}

		/// <summary>
		/// Defines the Action for both Toolbarbuttons
		/// </summary>
		private void InitializeToolbars()
		{
			this.toolBar.ImageList = this.imageList;

			// Create the "EnableAll" button
			EnableAll.ImageIndex = 0;
			EnableAll.Text = StringResource.Singleton.GetString("Tip_ManageHistory_EnableAll");
			EnableAll.Tag = ToolbarButtonAction.EnableAll;

			// Create the "DisableAll" button
			DisableAll.ImageIndex = 1;
			DisableAll.Text = StringResource.Singleton.GetString("Tip_ManageHistory_DisableAll");
			DisableAll.Tag = ToolbarButtonAction.DisableAll;
		}

		/// <summary>
		/// Localize the Dialog
		/// </summary>
		private void Localize()
		{
			this.btnClose.Text = StringResource.Singleton.GetString("Btn_Close");
			this.btnHelp.Text = StringResource.Singleton.GetString("Btn_Help");
		}

		/// <summary>
		/// Get the full name for the node (recursive) including all its parent nodes
		/// </summary>
		/// <param name="parentnode"></param>
		/// <returns></returns>
		private string ParentName(ITreeNode parentnode)
		{
			string name = string.Empty;
			if (parentnode != null)
			{
				// The recursion builds the prefix from the root down. For node "B" under "A",
				// ParentName(A) returns "A|", and GetNodeName(B) returns "A|B".
				ITreeNode lastnode = (QuaneRaControls.ITreeNode)parentnode.Parent;
				name = this.ParentName(lastnode);
				try
				{
					// If Text throws, that segment stays empty but the "|" separator is still
					// appended, so the nesting depth is kept.
					name +=parentnode.Text;
				}
				catch(Exception)
				{
				}
				name +="|";
			}
			return name;
		}

		/// <summary>
		/// get the name of a node to compare nodes
		/// </summary>
		/// <param name="node"></param>
		/// <returns></returns>
		private string GetNodeName(ITreeNode node)
		{
			string name = string.Empty;
			if (node != null)
			{
				if (node.UserData != null)
				{
					// UserData is preferred over Text because LoadData stores the object name
					// there.
					name = node.UserData as string;
				}
				else
				{
					name = node.Text;
				}
				name = this.ParentName((QuaneRaControls.ITreeNode)node.Parent) + name;
			}
			return name;
		}

		/// <summary>
		/// Remembers all nodes with their status (unfortunately the index changes while sorting)
		/// </summary>
		internal void RememberUIStates()
		{
			m_TmpExpanded.Clear();
			m_TmpSelected.Clear();
			// Nodes are identified by name rather than by index, because sorting changes the
			// indices. Two nodes with the same full name both get the remembered state.
			INodeCollection childs = m_refHistoryObjectsListDocTree.RootNode.GetChilds(true);
			for (int i = 0; i < childs.Count; i ++)
			{
				ITreeNode node = (ITreeNode)childs[i];
				string name = this.GetNodeName(node);

				if (node.Selected)
				{
					m_TmpSelected.Add(name);
				}
				if (node.Opened)
				{
					m_TmpExpanded.Add(name);
				}
			}
		}

		/// <summary>
		/// Restores the states (expanded and selected) of the nodes recursive
		/// </summary>
		internal void RestoreUIStates()
		{
			INodeCollection childs = m_refHistoryObjectsListDocTree.RootNode.GetChilds(true);
			for (int i = 0; i < childs.Count; i ++)
			{
				ITreeNode node = (ITreeNode)childs[i];
				string name = this.GetNodeName(node);

				if (this.m_TmpSelected.Contains(name))
				{
					node.Selected = true;
				}
				if (m_TmpExpanded.Contains(name))
				{
					node.Opened = true;
				}
			}
		}


		/// <summary>
		/// Load the Data of the DB in the ListView
		/// </summary>
		private void LoadData(DateTime time)
		{
			// States must be captured before RemoveAll, because the nodes no longer exist
			// afterwards.
			this.RememberUIStates();

			// Redrawing stays off during RemoveAll and the rebuild, and is switched back on at the
			// end on both the success and the failure path.
			m_refHistoryObjectsListDocTree.Update = false;
			m_refHistoryObjectsListDocTree.RemoveAll();
			try 
			{
				DWFormsUtilities.SetClientBusy();

				objects = GetObjectTypes(time);

				foreach (IObjectHistoryInfo objectHistoryInfo in objects)
				{
					ITreeNodeExt nodeTable = m_refHistoryObjectsListDocTree.RootNode as ITreeNodeExt;
					// The counts are padded to ten characters so that the text sort matches the
					// numeric order: "        42" sorts before "       100", while the bare "42"
					// would sort after "100". The monospace font keeps the padded digits aligned.
					// Counts longer than ten digits stay unpadded.
					ITreeNodeExt node = nodeTable.AddChild(objectHistoryInfo.Enabled.ToString(), new string[] { objectHistoryInfo.Name, objectHistoryInfo.CountAll.ToString().PadLeft(10), objectHistoryInfo.CountDate.ToString().PadLeft(10) });
					// The object name is stored here so that GetNodeName can match nodes by name
					// across a reload, since indices change when the list is sorted.
					node.UserData = objectHistoryInfo.Name;
					node.HasCheckBox = true;
					node.CheckState = objectHistoryInfo.Enabled ? CheckboxState.Checked : CheckboxState.Unchecked;
					node.Level = 0;
				}

				// SetClientReady is called separately in the success path and in the catch, so the
				// busy state ends either way.
				DWFormsUtilities.SetClientReady();
			} 
			catch (Exception ex) 
			{
				// DWCoreException counts as an expected error. It is shown to the user but not
				// logged.
				if (!(ex is DWCoreException)) 
				{
					LOG.WriteError(ex);  // Write only not expected errors which are real errors.
				}
				
				DWFormsUtilities.SetClientReady();
				CommonBox.ShowWarning(
					SnapinEnvironment.Singleton.ProductName,
					StringResource.Singleton.GetString("Msg_ObjectHistory_Failed"),
					ex,
					CommonBoxButtons.OK
					, null);
			}
			// This runs on the failure path too; names that are no longer present are simply not
			// matched.
			this.RestoreUIStates();

			m_refHistoryObjectsListDocTree.Update = true;
			m_refHistoryObjectsListViewTree.Update();
		}

		/// <summary>
		/// get the history information of the object types from the repository connection.
		/// </summary>
		/// <param name="time">user filter for the optional time markér</param>
		/// <returns>The history information of the DW-Object types</returns>
		private IEnumerable<IObjectHistoryInfo> GetObjectTypes(DateTime? time)
		{
				// Request the List with the object names
				return ((IDWCoreAdministration)m_repoConnection.FlatRoot).GetHistoryInformation(time);

		}

		/// <summary>
		/// Update Enable Historie-Properties in the DB Schema
		/// </summary>
		/// <param name="name">Name of the Table (the DWObject)</param>
		/// <param name="enable">True if the properties should enabled</param>
		private void SetDBValue(string name, bool enable)
		{
			if(enable)
			{
				((IDWCoreAdministration)this.m_repoConnection.FlatRoot).EnableHistory(name);
			}
			else
			{
				((IDWCoreAdministration)this.m_repoConnection.FlatRoot).DisableHistory(name);
			}
		}

		/// <summary>
		/// Enable the Historie-Properties for all object types
		/// </summary>
		private void EnableHistoryAll()
		{
			ChangeUseHistory(true);
		}

		/// <summary>
		/// Disable the Historie-Properties for all object types
		/// </summary>
		private void DisableHistoryAll()
		{
			ChangeUseHistory(false);
		}

		/// <summary>
		/// Deletes all history entries for all object types
		/// </summary>
		private void DeleteHistory(DateTime time)
		{
			// The query is evaluated lazily over the objects from the last LoadData. Only types
			// whose count up to that date is above zero get a drop call. The drop call receives
			// TableName, not the Name shown in the list.
			var filteredObjects = from  objectHistoryInfo in objects
								  where objectHistoryInfo.CountDate > 0
				                  select objectHistoryInfo;
			
			foreach (IObjectHistoryInfo objectHistoryInfo in filteredObjects)
			{
				m_repoConnection.FlatRoot.DropHistory(objectHistoryInfo.TableName, time);
			}
		}		

		private void ChangeUseHistory(bool val)
		{
		
			try
			{
				Cursor.Current = Cursors.WaitCursor;
				ITreeNodeCollection nodes = (ITreeNodeCollection)this.m_refHistoryObjectsListDocTree.GetNodes(0, this.m_refHistoryObjectsListDocTree.Count);
				// Redrawing is suspended while every node is changed, then resumed once with a
				// single Update call.
				m_refHistoryObjectsListDocTree.Update = false;
				foreach (ITreeNodeExt node in nodes)
				{
					// Column 1 holds the object name, which is the key passed to EnableHistory and
					// DisableHistory.
					SetDBValue(node.GetColumnText(1), val);
					node.SetColumnText(0, val.ToString());
					node.CheckState = val ? CheckboxState.Checked : CheckboxState.Unchecked;
				}
			}
			catch (Exception ex)
			{
				if (!(ex is DWCoreException))
				{
					LOG.WriteError(ex);  // Write only not expected errors which are real errors.
				}
				CommonBox.ShowWarning(
					SnapinEnvironment.Singleton.ProductName,
					StringResource.Singleton.GetString("Msg_ObjectHistory_Failed"),
					ex,
					CommonBoxButtons.OK,
					null);
			}
			finally
			{
				// The cursor is reset on both success and failure.
				Cursor.Current = Cursors.Default;
				m_refHistoryObjectsListDocTree.Update = true;
				m_refHistoryObjectsListViewTree.Update();
			}
		}

		private void ChangeUseHistory()
		{
			ITreeNodeCollection nodes = m_refHistoryObjectsListDocTree.GetSelection();
			m_refHistoryObjectsListDocTree.Update = false;
			foreach (ITreeNodeExt node in nodes)
			{
				SetDBValue(node.GetColumnText(1), node.CheckState == CheckboxState.Checked ? false : true);
				node.SetColumnText(0, node.CheckState == CheckboxState.Unchecked ? "True" : "False");
				node.CheckState = node.CheckState == CheckboxState.Unchecked ? CheckboxState.Checked : CheckboxState.Unchecked;
			}
			m_refHistoryObjectsListDocTree.Update = true;
			m_refHistoryObjectsListViewTree.Update();
		}
		#endregion Private/Protected Methods

		#region EventHandler


		/// <summary>
		/// Occurs when user clicked the button to return to the snap-in
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnClose_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.OK;
			Close();
		}

		/// <summary>
		/// Occurs when the user clicked the enable or disable button
		/// </summary>
		/// <param name="sender">state button (Disable/Enable Historie)</param>
		/// <param name="e">parameter</param>
		private void m_refHistoryObjectsListViewTree_NodeCheckStateChanged(object sender, ListControlEventArgs e)
		{
			// The clicked node is selected so that GetSelection includes it. With
			// SelectionMode.One it is the only node in the selection. It is deselected again
			// afterwards.
			e.Node.Selected = true;

			ITreeNodeCollection nodes = m_refHistoryObjectsListDocTree.GetSelection();
			m_refHistoryObjectsListDocTree.Update = false;
			foreach (ITreeNodeExt node in nodes)
			{
				// Every selected node takes the clicked node's new check state in the database, in
				// column 0 and in its checkbox.
				SetDBValue(node.GetColumnText(1), e.Node.CheckState == CheckboxState.Checked);
				// "True"/"False" matches Enabled.ToString() in LoadData, so column 0 sorts the
				// same way after a change.
				node.SetColumnText(0, e.Node.CheckState == CheckboxState.Unchecked ? "False" : "True");
				node.CheckState = e.Node.CheckState == CheckboxState.Unchecked ? CheckboxState.Unchecked : CheckboxState.Checked;
			}
			m_refHistoryObjectsListDocTree.Update = true;
			m_refHistoryObjectsListViewTree.Update();

			e.Node.Selected = false;
		}
	
		/// <summary>
		/// The actions of the toolbar buttons
		/// </summary>
		enum ToolbarButtonAction
		{
			EnableAll,
			DisableAll,
		}

		/// <summary>
		/// handles the click for each toolbar buttons
		/// </summary>
		/// <param name="sender">the toolbar button</param>
		/// <param name="e">parameter</param>
		private void toolBar_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
		{
			// The cast relies on every toolbar button carrying a ToolbarButtonAction in its Tag,
			// as set in InitializeToolbars. A button with no Tag would throw here.
			switch ((ToolbarButtonAction)e.Button.Tag)
			{ 
				case ToolbarButtonAction.EnableAll:
					this.EnableHistoryAll();
					break;
				case ToolbarButtonAction.DisableAll:
					this.DisableHistoryAll();
					break;
			}
		}

		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			this.LoadData(dtpDateTime.Value);
			// This is set after LoadData, so the stored date always belongs to the counts that are
			// on screen.
			this.m_dtRefreshTime = dtpDateTime.Value;
		}

		private void btnDropHistoryFinally_Click(object sender, System.EventArgs e)
		{
			// The confirmation shows m_dtRefreshTime, the date of the last search, not the
			// picker's current value. That makes the message agree with the counts in the list.
			if (CommonBox.ShowInfo(
				StringResource.Singleton.GetString("Cap_Delete_History_Entries"),
				string.Format(StringResource.Singleton.GetString("Msg_Delete_History_Entries"),m_dtRefreshTime),
				CommonBoxButtons.YesNo, null) ==
				CommonBoxResult.Yes)
			{
				this.DeleteHistory(m_dtRefreshTime);
				// The list is reloaded so that both count columns reflect the deleted entries.
				this.LoadData(m_dtRefreshTime);
			}
		}
		#endregion EventHandler

		private void btnHelp_Click(object sender, EventArgs e)
		{
			QuateTo.Controls.HelpProvider.Singleton.ShowHelp(HelpTopics.ManageHistory);
		}

		private void frmManageHistory_HelpRequested(object sender, HelpEventArgs hlpevent)
		{
			QuateTo.Controls.HelpProvider.Singleton.ShowHelp(HelpTopics.ManageHistory);
		}
	}
}
