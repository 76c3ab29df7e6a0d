/*
 * Shows a dialog for choosing Windows users and groups, which are returned as SsoMember objects.
 * The constructor builds the controls, puts a virtual list in place of the designer's members list
 * and fills the domain combo through HelperClass.GetAllDomains, using the credentials from
 * ConnectInfo. Refresh loads the chosen domain's members into m_UserGroupItems, and the virtual
 * list pulls its rows from that array through its query events. Select, double-click and the
 * context menus copy members into lvwSelectedMembers, and btnAddManually adds members from
 * frmManually; both skip duplicates. After the dialog closes, the caller reads SelectedMembers and
 * Parameter.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Security.Principal;
using ZalneZa.Repository.SsoProvider;

using Torvodex.Win32.VirtualListView;
using QuateTo.Controls;
using QuateTo.Tools.GUI;
using AlnoLix.LogAPI;
using AlnoLix.SsoProvider;

namespace AlnoLix.WindowsSsoProvider
{
	internal class frmProvider : System.Windows.Forms.Form
	{
		#region members
		// user/group/parameters
		private Guid m_ProviderType;
		/// <summary>
		/// Settings string parsed by Parameters. It can supply connect credentials and the domain
		/// controller, and it is replaced when the settings dialog returns OK with a new value.
		/// </summary>
		private string m_Parameter = String.Empty;

		// interfaces
		private ISsoProviderHelp m_ISsoProviderHelp;
		/// <summary>
		/// Logging sink used by every catch block. Its LOG calls are made without a null check in
		/// several handlers.
		/// </summary>
		private WindowsSsoProviderUI m_WindowsSsoProviderUI;
		#endregion

		#region controls
		private System.Windows.Forms.Label lblSelectedMembers;
		private System.Windows.Forms.Label lblDomainMembers;
		private System.Windows.Forms.Button btnSetting;
		private System.Windows.Forms.ComboBox cboDomains;
		private System.Windows.Forms.Label lblDomains;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button btnRefresh;
		private System.Windows.Forms.ListView lvwUsersGroups;
		private System.Windows.Forms.Button btnSelect;
		private System.Windows.Forms.Button btnRemove;
		private System.Windows.Forms.ListView lvwSelectedMembers;
		private System.Windows.Forms.ImageList imageListSmall;
		private System.Windows.Forms.ImageList imageListLarge;
		private System.Windows.Forms.ColumnHeader chName;
		private System.Windows.Forms.ColumnHeader chNameSelected;
		private System.Windows.Forms.Button btnHelp;
		private System.Windows.Forms.Button btnAddManually;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		// enums
		internal enum EnumImage
		{
			/// <summary>
			/// The values are image indexes and must match the order in which FillImageList adds
			/// the images: user first, then group.
			/// </summary>
			User = 0,
			Group = 1
		}

		// class members for display
		private string m_Username;
		/// <summary>
		/// Fallback credentials, used only when the parameter string gives no account name (see
		/// ConnectType).
		/// </summary>
		private string m_Password;

		/// <summary>
		/// Virtual list that takes the place of lvwUsersGroups at run time. It holds no items of
		/// its own and asks the query handlers for each row.
		/// </summary>
		private VirtualListView vlvwUsersGroups;
		private ContextMenuStrip ctxSelectedmembers;
		private ToolStripMenuItem mnuDeselect;
		private ContextMenuStrip ctxDomainMembers;
		private ToolStripMenuItem mnuSelect;
		private ToolStripMenuItem mnuShowGroups;
		private ToolStripMenuItem mnuShowUsers;
		private ToolStripMenuItem mnuShowGroupsSelected;
		private ToolStripMenuItem mnuShowUsersSelected;

		private ColumnHeader vchName;
		/// <summary>
		/// Backing store for vlvwUsersGroups: the row index equals the array index. Each item's Tag
		/// is the WinMember it came from.
		/// </summary>
		private ListViewItem[] m_UserGroupItems = new ListViewItem[] { };
		#endregion

		#region constructor
		public frmProvider(string Username, string Password, string Parameter, Guid ProviderType, ISsoProviderHelp providerHelp, WindowsSsoProviderUI providerUI)
		{
			// data
			m_Username = Username;
			m_Password = Password;
			m_ProviderType = ProviderType;
			m_Parameter = Parameter;
			m_ISsoProviderHelp = providerHelp;
			m_WindowsSsoProviderUI = providerUI;

			// Order matters: the image lists must be filled before the virtual list takes them,
			// and the combo is filled last, once every control exists.
			InitializeComponent();

			FillImageList();
			InitializeVirtualListView();
			InitializeControls();
			Localize();
			FillData();
		}

		/// <summary>
		/// Builds the virtual list by copying the designer list's layout and column, wires the
		/// query and input events, then hides and disables the designer list. This makes the later
		/// lvwUsersGroups.Visible checks take the virtual branch.
		/// </summary>
		private void InitializeVirtualListView()
		{
			vlvwUsersGroups = new VirtualListView();
			vchName = new ColumnHeader();
			// The header copies chName here, before Localize runs, so it gets the text from the
			// designer resources.
			vchName.Text = chName.Text;
			vchName.TextAlign = chName.TextAlign;
			vchName.Width = chName.Width;
			vlvwUsersGroups.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { vchName });

			vlvwUsersGroups.FullRowSelect = true;
			vlvwUsersGroups.HideSelection = false;
			// Starts empty; btnRefresh_Click sets the row count once members are loaded.
			vlvwUsersGroups.ItemCount = 0;
			vlvwUsersGroups.Visible = true;
			vlvwUsersGroups.Enabled = true;
			vlvwUsersGroups.Name = "vlvwUsersGroups";
			vlvwUsersGroups.SmallImageList = this.imageListSmall;
			vlvwUsersGroups.LargeImageList = this.imageListLarge;
			vlvwUsersGroups.Size = lvwUsersGroups.Size;
			vlvwUsersGroups.Location = lvwUsersGroups.Location;
			vlvwUsersGroups.TabIndex = lvwUsersGroups.TabIndex;
			vlvwUsersGroups.View = System.Windows.Forms.View.Details;
			vlvwUsersGroups.Anchor = lvwUsersGroups.Anchor;
			vlvwUsersGroups.RightToLeft = lvwUsersGroups.RightToLeft;
			vlvwUsersGroups.Alignment = lvwUsersGroups.Alignment;
			vlvwUsersGroups.Font = lvwUsersGroups.Font;
			vlvwUsersGroups.ImeMode = lvwUsersGroups.ImeMode;
			vlvwUsersGroups.Location = lvwUsersGroups.Location;
			vlvwUsersGroups.Dock = lvwUsersGroups.Dock;
			vlvwUsersGroups.Size = lvwUsersGroups.Size;
			// Shares the domain-members menu, whose Opening handler reads the virtual list's
			// selection.
			vlvwUsersGroups.ContextMenuStrip = ctxDomainMembers;

			vlvwUsersGroups.DoubleClick += new EventHandler(vlvwUsersGroups_DoubleClick);
			vlvwUsersGroups.QueryItemText += new QueryItemTextHandler(vlvwUsersGroups_QueryItemText);
			vlvwUsersGroups.QueryItemIndent += new QueryItemIndentHandler(vlvwUsersGroups_QueryItemIndent);
			vlvwUsersGroups.SelectedIndexChanged += new EventHandler(vlvwUsersGroups_SelectedIndexChanged);
			vlvwUsersGroups.QueryItemImage += new QueryItemImageHandler(vlvwUsersGroups_QueryItemImage);
			vlvwUsersGroups.QueryItem += new QueryItemHandler(vlvwUsersGroups_QueryItem);
			vlvwUsersGroups.KeyDown += new KeyEventHandler(vlvwUsersGroups_KeyDown);

			lvwUsersGroups.Enabled = false;
			lvwUsersGroups.Visible = false;
			Controls.Add(vlvwUsersGroups);
		}

		private void InitializeControls()
		{
			// Both lists sort on column click through a shared sorter; the virtual list gets no
			// such handler.
			lvwUsersGroups.ColumnClick += new ColumnClickEventHandler(ListViewSorter.Singleton.ColumnClickHandler);
			lvwSelectedMembers.ColumnClick += new ColumnClickEventHandler(ListViewSorter.Singleton.ColumnClickHandler);
		}

		private void FillImageList()
		{
			// Adds the small and large images in the same order so that one EnumImage index works
			// for both image lists.
			imageListSmall.Images.Add(ZalneZa.Repository.SsoProvider.Images.User);
			imageListSmall.Images.Add(ZalneZa.Repository.SsoProvider.Images.Group);
			imageListLarge.Images.Add(ZalneZa.Repository.SsoProvider.Images.UserLarge);
			imageListLarge.Images.Add(ZalneZa.Repository.SsoProvider.Images.GroupLarge);
		}

		private void Localize()
		{
			this.ShowIcon = false;
			// Every caption comes from the embedded string resources by key; the two Name headers
			// and the two show-menus of each context menu share keys.
			this.Text = EmbeddedStringResourceManager.Singleton.GetString("frmProvider");

			btnCancel.Text = EmbeddedStringResourceManager.Singleton.GetString("BTN_CANCEL");
			btnOK.Text = EmbeddedStringResourceManager.Singleton.GetString("BTN_OK");
			btnHelp.Text = EmbeddedStringResourceManager.Singleton.GetString("btnHelp");
			btnSetting.Text = EmbeddedStringResourceManager.Singleton.GetString("btnSetting");
			btnRefresh.Text = EmbeddedStringResourceManager.Singleton.GetString("BTN_REFRESH");

			lblSelectedMembers.Text = EmbeddedStringResourceManager.Singleton.GetString("lblSelectedMembers");
			lblDomainMembers.Text = EmbeddedStringResourceManager.Singleton.GetString("lblDomainMembers");
			lblDomains.Text = EmbeddedStringResourceManager.Singleton.GetString("lblDomains");

			chName.Text = EmbeddedStringResourceManager.Singleton.GetString("chName");
			chNameSelected.Text = EmbeddedStringResourceManager.Singleton.GetString("chName");

			btnAddManually.Text = EmbeddedStringResourceManager.Singleton.GetString("btnAddManually");

			mnuDeselect.Text = EmbeddedStringResourceManager.Singleton.GetString("mnuDeselect");
			mnuSelect.Text = EmbeddedStringResourceManager.Singleton.GetString("mnuSelect");
			mnuShowGroups.Text = EmbeddedStringResourceManager.Singleton.GetString("mnuShowGroups");
			mnuShowUsers.Text = EmbeddedStringResourceManager.Singleton.GetString("mnuShowUsers");
			mnuShowGroupsSelected.Text = EmbeddedStringResourceManager.Singleton.GetString("mnuShowGroups");
			mnuShowUsersSelected.Text = EmbeddedStringResourceManager.Singleton.GetString("mnuShowUsers");
		}

		#region Display Data
		/// <summary>
		/// Closes every WinMember held in the designer list's tags and in m_UserGroupItems, then
		/// empties both and sets the virtual row count to zero. This runs before each reload and
		/// when the dialog closes.
		/// </summary>
		private void ClearUsersGroup()
		{
			// Resets the member caption, dropping the count that btnRefresh_Click appends.
			lblDomainMembers.Text = EmbeddedStringResourceManager.Singleton.GetString("lblDomainMembers");

			try
			{
				if (lvwUsersGroups != null)
				{
					for (int i = 0; i < lvwUsersGroups.Items.Count; i++)
					{
						if (lvwUsersGroups.Items[i].Tag != null)
						{
							((WinMember)lvwUsersGroups.Items[i].Tag).Close();
							lvwUsersGroups.Items[i].Tag = null;
						}
					}
					lvwUsersGroups.Items.Clear();
				}
				if (m_UserGroupItems != null)
				{
					for (int i = 0; i < m_UserGroupItems.Length; i++)
					{
						if (m_UserGroupItems[i].Tag != null)
						{
							((WinMember)m_UserGroupItems[i].Tag).Close();
						}
					}
					// Replaced with an empty array rather than null, because the query handlers
					// read Length with no null check.
					m_UserGroupItems = new ListViewItem[0];
					if (vlvwUsersGroups != null)
					{
						vlvwUsersGroups.ItemCount = 0;
					}
				}
			}
			catch (Exception e)
			{
				// Failures are logged when a logger exists; with no logger they are dropped
				// silently.
				if (m_WindowsSsoProviderUI != null)
				{
					((ILog)m_WindowsSsoProviderUI).LOG(e);
					return;
				}
			}
		}

		/// <summary>
		/// Clears the domain list, both member lists and the button states, then asks for all
		/// domains using the current connect info. Members are not loaded here; the combo's change
		/// handler is empty, so members only appear after Refresh.
		/// </summary>
		private void FillData()
		{
			cboDomains.Items.Clear();

			ClearUsersGroup();
			lvwSelectedMembers.Items.Clear();
			ShowSelectedMembersCount();
			btnSelect.Enabled = false;
			btnRemove.Enabled = false;

			try
			{
				string User; string Password; string GlobalPDC; int authtypes;
				ConnectInfo(out User, out Password, out GlobalPDC, out authtypes);

				// Domains
				string[] domains = HelperClass.GetAllDomains(null, GlobalPDC, User, Password, authtypes);
				int SelectedItem = 0;
				// The local machine name is compared with each domain name so that a matching
				// entry can be preselected; otherwise index 0 is used.
				string computerDomain = System.Environment.MachineName;
				foreach (string s in domains)
				{
					cboDomains.Items.Add(s);
					if (computerDomain == s)
					{
						SelectedItem = cboDomains.Items.Count - 1;
					}
				}

				// With no domains returned, setting index 0 throws, and the catch below logs the
				// error.
				cboDomains.SelectedIndex = SelectedItem;
			}
			catch (Exception e)
			{
				if (m_WindowsSsoProviderUI != null)
				{
					((ILog)m_WindowsSsoProviderUI).LOG(e);
					return;
				}
			}
		}
		#endregion

		#region Handlers
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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
		#endregion
		#endregion

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmProvider));
			this.lblSelectedMembers = new System.Windows.Forms.Label();
			this.lblDomainMembers = new System.Windows.Forms.Label();
			this.btnSetting = new System.Windows.Forms.Button();
			this.cboDomains = new System.Windows.Forms.ComboBox();
			this.lblDomains = new System.Windows.Forms.Label();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.btnRefresh = new System.Windows.Forms.Button();
			this.lvwUsersGroups = new System.Windows.Forms.ListView();
			this.chName = new System.Windows.Forms.ColumnHeader();
			this.imageListLarge = new System.Windows.Forms.ImageList(this.components);
			this.imageListSmall = new System.Windows.Forms.ImageList(this.components);
			this.btnSelect = new System.Windows.Forms.Button();
			this.btnRemove = new System.Windows.Forms.Button();
			this.lvwSelectedMembers = new System.Windows.Forms.ListView();
			this.chNameSelected = new System.Windows.Forms.ColumnHeader();
			this.ctxSelectedmembers = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.mnuDeselect = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuShowGroupsSelected = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuShowUsersSelected = new System.Windows.Forms.ToolStripMenuItem();
			this.btnHelp = new System.Windows.Forms.Button();
			this.btnAddManually = new System.Windows.Forms.Button();
			this.ctxDomainMembers = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.mnuSelect = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuShowGroups = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuShowUsers = new System.Windows.Forms.ToolStripMenuItem();
			this.ctxSelectedmembers.SuspendLayout();
			this.ctxDomainMembers.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblSelectedMembers
			// 
			resources.ApplyResources(this.lblSelectedMembers, "lblSelectedMembers");
			this.lblSelectedMembers.Name = "lblSelectedMembers";
			// 
			// lblDomainMembers
			// 
			resources.ApplyResources(this.lblDomainMembers, "lblDomainMembers");
			this.lblDomainMembers.Name = "lblDomainMembers";
			// 
			// btnSetting
			// 
			resources.ApplyResources(this.btnSetting, "btnSetting");
			this.btnSetting.Name = "btnSetting";
			this.btnSetting.Click += new System.EventHandler(this.btnSetting_Click);
			// 
			// cboDomains
			// 
			this.cboDomains.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.cboDomains, "cboDomains");
			this.cboDomains.Name = "cboDomains";
			this.cboDomains.Sorted = true;
			this.cboDomains.SelectedIndexChanged += new System.EventHandler(this.cboDomains_SelectedIndexChanged);
			// 
			// lblDomains
			// 
			resources.ApplyResources(this.lblDomains, "lblDomains");
			this.lblDomains.Name = "lblDomains";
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
			// groupBox1
			// 
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// btnRefresh
			// 
			resources.ApplyResources(this.btnRefresh, "btnRefresh");
			this.btnRefresh.Name = "btnRefresh";
			this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
			// 
			// lvwUsersGroups
			// 
			resources.ApplyResources(this.lvwUsersGroups, "lvwUsersGroups");
			this.lvwUsersGroups.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chName});
			this.lvwUsersGroups.FullRowSelect = true;
			this.lvwUsersGroups.HideSelection = false;
			this.lvwUsersGroups.LargeImageList = this.imageListLarge;
			this.lvwUsersGroups.Name = "lvwUsersGroups";
			this.lvwUsersGroups.SmallImageList = this.imageListSmall;
			this.lvwUsersGroups.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.lvwUsersGroups.UseCompatibleStateImageBehavior = false;
			this.lvwUsersGroups.View = System.Windows.Forms.View.Details;
			this.lvwUsersGroups.SelectedIndexChanged += new System.EventHandler(this.lvwUsersGroups_SelectedIndexChanged);
			this.lvwUsersGroups.DoubleClick += new System.EventHandler(this.lvwUsersGroups_DoubleClick);
			// 
			// chName
			// 
			resources.ApplyResources(this.chName, "chName");
			// 
			// imageListLarge
			// 
			this.imageListLarge.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			resources.ApplyResources(this.imageListLarge, "imageListLarge");
			this.imageListLarge.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// imageListSmall
			// 
			this.imageListSmall.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			resources.ApplyResources(this.imageListSmall, "imageListSmall");
			this.imageListSmall.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// btnSelect
			// 
			resources.ApplyResources(this.btnSelect, "btnSelect");
			this.btnSelect.Name = "btnSelect";
			this.btnSelect.Click += new System.EventHandler(this.btnSelect_Click);
			// 
			// btnRemove
			// 
			resources.ApplyResources(this.btnRemove, "btnRemove");
			this.btnRemove.Name = "btnRemove";
			this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
			// 
			// lvwSelectedMembers
			// 
			resources.ApplyResources(this.lvwSelectedMembers, "lvwSelectedMembers");
			this.lvwSelectedMembers.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chNameSelected});
			this.lvwSelectedMembers.ContextMenuStrip = this.ctxSelectedmembers;
			this.lvwSelectedMembers.FullRowSelect = true;
			this.lvwSelectedMembers.HideSelection = false;
			this.lvwSelectedMembers.LargeImageList = this.imageListLarge;
			this.lvwSelectedMembers.Name = "lvwSelectedMembers";
			this.lvwSelectedMembers.SmallImageList = this.imageListSmall;
			this.lvwSelectedMembers.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.lvwSelectedMembers.UseCompatibleStateImageBehavior = false;
			this.lvwSelectedMembers.View = System.Windows.Forms.View.Details;
			this.lvwSelectedMembers.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.lvwSelectedMembers_ItemSelectionChanged);
			this.lvwSelectedMembers.SelectedIndexChanged += new System.EventHandler(this.lvwSelectedMembers_SelectedIndexChanged);
			this.lvwSelectedMembers.DoubleClick += new System.EventHandler(this.lvwSelectedMembers_DoubleClick);
			// 
			// chNameSelected
			// 
			resources.ApplyResources(this.chNameSelected, "chNameSelected");
			// 
			// ctxSelectedmembers
			// 
			this.ctxSelectedmembers.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuDeselect,
            this.mnuShowGroupsSelected,
            this.mnuShowUsersSelected});
			this.ctxSelectedmembers.Name = "ctxSelectedmembers";
			resources.ApplyResources(this.ctxSelectedmembers, "ctxSelectedmembers");
			this.ctxSelectedmembers.Opening += new System.ComponentModel.CancelEventHandler(this.ctxSelectedmembers_Opening);
			// 
			// mnuDeselect
			// 
			this.mnuDeselect.Name = "mnuDeselect";
			resources.ApplyResources(this.mnuDeselect, "mnuDeselect");
			this.mnuDeselect.Click += new System.EventHandler(this.mnuDeselect_Click);
			// 
			// mnuShowGroupsSelected
			// 
			this.mnuShowGroupsSelected.Name = "mnuShowGroupsSelected";
			resources.ApplyResources(this.mnuShowGroupsSelected, "mnuShowGroupsSelected");
			this.mnuShowGroupsSelected.Click += new System.EventHandler(this.mnuShowGroupsSelected_Click);
			// 
			// mnuShowUsersSelected
			// 
			this.mnuShowUsersSelected.Name = "mnuShowUsersSelected";
			resources.ApplyResources(this.mnuShowUsersSelected, "mnuShowUsersSelected");
			this.mnuShowUsersSelected.Click += new System.EventHandler(this.mnuShowUsersSelected_Click);
			// 
			// btnHelp
			// 
			resources.ApplyResources(this.btnHelp, "btnHelp");
			this.btnHelp.Name = "btnHelp";
			this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
			// 
			// btnAddManually
			// 
			resources.ApplyResources(this.btnAddManually, "btnAddManually");
			this.btnAddManually.Name = "btnAddManually";
			this.btnAddManually.Click += new System.EventHandler(this.btnAddManually_Click);
			// 
			// ctxDomainMembers
			// 
			this.ctxDomainMembers.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuSelect,
            this.mnuShowGroups,
            this.mnuShowUsers});
			this.ctxDomainMembers.Name = "ctxDomainMembers";
			resources.ApplyResources(this.ctxDomainMembers, "ctxDomainMembers");
			this.ctxDomainMembers.Opening += new System.ComponentModel.CancelEventHandler(this.ctxDomainMembers_Opening);
			// 
			// mnuSelect
			// 
			this.mnuSelect.Name = "mnuSelect";
			resources.ApplyResources(this.mnuSelect, "mnuSelect");
			this.mnuSelect.Click += new System.EventHandler(this.mnuSelect_Click);
			// 
			// mnuShowGroups
			// 
			this.mnuShowGroups.Name = "mnuShowGroups";
			resources.ApplyResources(this.mnuShowGroups, "mnuShowGroups");
			this.mnuShowGroups.Click += new System.EventHandler(this.mnuShowGroups_Click);
			// 
			// mnuShowUsers
			// 
			this.mnuShowUsers.Name = "mnuShowUsers";
			resources.ApplyResources(this.mnuShowUsers, "mnuShowUsers");
			this.mnuShowUsers.Click += new System.EventHandler(this.mnuShowUsers_Click);
			// 
			// frmProvider
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.CancelButton = this.btnCancel;
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.btnAddManually);
			this.Controls.Add(this.btnHelp);
			this.Controls.Add(this.lblSelectedMembers);
			this.Controls.Add(this.lblDomainMembers);
			this.Controls.Add(this.btnSetting);
			this.Controls.Add(this.cboDomains);
			this.Controls.Add(this.lblDomains);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.btnRefresh);
			this.Controls.Add(this.lvwUsersGroups);
			this.Controls.Add(this.btnSelect);
			this.Controls.Add(this.btnRemove);
			this.Controls.Add(this.lvwSelectedMembers);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmProvider";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.Load += new EventHandler(this.frmProvider_Load);
			this.SizeChanged += new EventHandler(frmProvider_SizeChanged);
			this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.frmProvider_HelpRequested);
			this.Resize += new EventHandler(frmProvider_Resize);
			this.ctxSelectedmembers.ResumeLayout(false);
			this.ctxDomainMembers.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Handlers
		/// <summary>
		/// resize form because of windows servers
		/// </summary>
		private void frmProvider_Load(object sender, EventArgs e)
		{
			// force it to send resize message
			Size = new Size(Width + 1, Height + 1);
			// Growing and then shrinking by one pixel raises the size events, so the layout
			// handlers run once at start-up.
			Size = new Size(Width - 1, Height - 1);
		}

		private void btnHelp_Click(object sender, EventArgs e)
		{
			try
			{
				if (m_ISsoProviderHelp != null)
				{
					// Both the button and F1 open the same provider help topic; errors from the
					// help system are ignored.
					m_ISsoProviderHelp.ShowHelpTopic(SsoDefinition.GetProviderHelpTopic(SsoDefinition.Provider.Windows, SsoDefinition.ProviderHelpTopic.Provider));
				}
			}
			catch (Exception)
			{
			}
		}

		private void frmProvider_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
		{
			try
			{
				if (m_ISsoProviderHelp != null)
				{
					m_ISsoProviderHelp.ShowHelpTopic(SsoDefinition.GetProviderHelpTopic(SsoDefinition.Provider.Windows, SsoDefinition.ProviderHelpTopic.Provider));
				}
			}
			catch (Exception)
			{
			}
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			DialogResult = System.Windows.Forms.DialogResult.OK;

			// Closes the loaded WinMember objects before the form closes. The selected members
			// survive because they hold SsoMember tags, not WinMember tags.
			ClearUsersGroup();
			Close();
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			DialogResult = System.Windows.Forms.DialogResult.Cancel;

			ClearUsersGroup();
			Close();
		}

		/// <summary>
		/// Loads the members of the selected domain with a wait cursor, turning each user or group
		/// into a list item. Members of any other type are dropped, and the caption shows the
		/// resulting count.
		/// </summary>
		private void btnRefresh_Click(object sender, System.EventArgs e)
		{
			lblDomainMembers.Text = EmbeddedStringResourceManager.Singleton.GetString("lblDomainMembers");
			// dont have a selected item so just return
			if (cboDomains.SelectedIndex <= -1)
			{
				return;
			}

			btnSelect.Enabled = false;
			System.Windows.Forms.Cursor cursor = this.Cursor;
			this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
			try
			{
				string selectedDomain = (string)cboDomains.SelectedItem;
				ClearUsersGroup();
				string User; string Password; string GlobalPDC; int authtypes;
				ConnectInfo(out User, out Password, out GlobalPDC, out authtypes);
				// Uses the same credentials as the domain lookup and passes m_ProviderType through
				// to the member query.
				WinMember[] winmembers = HelperClass.GetDomainMembers(null, m_ProviderType, selectedDomain, GlobalPDC, User, Password, authtypes);
				m_UserGroupItems = new ListViewItem[winmembers.Length];
				for (int i = 0; i < winmembers.Length; i++)
				{
					// Slots left null by an unknown member type are removed after the loop.
					m_UserGroupItems[i] = null;
					string member = winmembers[i].Name;
					// Strips the domain prefix and one separator character from names. For
					// example, domain "CORP" and name "CORP\alice" give the display text "alice".
					if (member.StartsWith(selectedDomain))
					{
						member = member.Substring(selectedDomain.Length + 1);
					}
					switch (winmembers[i].MemberType)
					{
						case SsoMemberType.User:
							m_UserGroupItems[i] = new ListViewItem(member, (int)EnumImage.User);
							m_UserGroupItems[i].Tag = winmembers[i];
							break;
						case SsoMemberType.Group:
							m_UserGroupItems[i] = new ListViewItem(member, (int)EnumImage.Group);
							m_UserGroupItems[i].Tag = winmembers[i];
							break;
						default:
							break;
					}
				}
				// Null slots are dropped so every row of the list has an item.
				m_UserGroupItems = Array.FindAll(m_UserGroupItems, delegate(ListViewItem lvi) { return lvi != null; });
				if (m_UserGroupItems != null)
				{
					// After InitializeVirtualListView the designer list is hidden, so the virtual
					// branch runs: setting ItemCount makes the list query the rows.
					if (lvwUsersGroups.Visible)
					{
						lvwUsersGroups.Items.AddRange(m_UserGroupItems);
					}
					else if (vlvwUsersGroups != null)
					{
						vlvwUsersGroups.ItemCount = m_UserGroupItems.Length;
					}
					// The count shown is the number of users and groups returned.
					lblDomainMembers.Text = EmbeddedStringResourceManager.Singleton.GetString("lblDomainMembers") + " " + m_UserGroupItems.Length.ToString();
				}
			}
			catch (Exception exception)
			{
				m_WindowsSsoProviderUI.LOG(exception);
			}
			finally
			{
				this.Cursor = cursor;
			}
		}

		/// <summary>
		/// Shows the plain caption when the list is empty, and the caption followed by the count
		/// otherwise, e.g. "caption 3".
		/// </summary>
		private void ShowSelectedMembersCount()
		{
			lblSelectedMembers.Text = EmbeddedStringResourceManager.Singleton.GetString("lblSelectedMembers");
			if (lvwSelectedMembers.Items.Count > 0)
			{
				lblSelectedMembers.Text = lblSelectedMembers.Text + " " + lvwSelectedMembers.Items.Count.ToString();
			}
		}

		private void btnRemove_Click(object sender, System.EventArgs e)
		{
			// BeginUpdate and EndUpdate stop the list from redrawing once per removed item.
			lvwSelectedMembers.BeginUpdate();
			foreach (System.Windows.Forms.ListViewItem item in lvwSelectedMembers.SelectedItems)
			{
				lvwSelectedMembers.Items.Remove(item);
			}
			lvwSelectedMembers.EndUpdate();

			// Disabled right away, because removed items leave nothing selected.
			btnRemove.Enabled = false;
			ShowSelectedMembersCount();
		}

		/// <summary>
		/// Copies the selected domain members into lvwSelectedMembers as SsoMember tags, with a
		/// wait cursor. A member counts as already chosen when "domain\displayText" matches an
		/// entry's text, ignoring case. The first branch serves the designer list and the second
		/// the virtual list, where indices are looked up in m_UserGroupItems.
		/// </summary>
		private void btnSelect_Click(object sender, System.EventArgs e)
		{
			System.Windows.Forms.Cursor cursor = System.Windows.Forms.Cursor.Current;
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			try
			{
				ListViewItem item = null;
				if (lvwUsersGroups.Visible)
				{
					foreach (ListViewItem lvwItem in this.lvwUsersGroups.SelectedItems)
					{
						bool found = false;
						foreach (ListViewItem entry in lvwSelectedMembers.Items)
						{
							if (0 == String.Compare(cboDomains.Text + @"\" + lvwItem.Text, entry.Text, true))
							{
								found = true;
								break;
							}
						}
						if (!found)
						{
							try
							{
								switch (((WinMember)lvwItem.Tag).MemberType)
								{
									case SsoMemberType.User:
										// The new entry shows the WinMember's full Name rather
										// than the shortened display text, and this is the text
										// later duplicate checks compare against.
										item = new ListViewItem(((WinMember)lvwItem.Tag).Name, (int)EnumImage.User);
										item.Tag = ((WinMember)lvwItem.Tag).SsoMember;
										lvwSelectedMembers.Items.Add(item);
										break;
									case SsoMemberType.Group:
										item = new ListViewItem(((WinMember)lvwItem.Tag).Name, (int)EnumImage.Group);
										item.Tag = ((WinMember)lvwItem.Tag).SsoMember;
										lvwSelectedMembers.Items.Add(item);
										break;
								}
							}
							catch (Exception exception)
							{
								if (item != null)
								{
									// A member whose SsoMember cannot be read is logged as a
									// warning together with the exception, and the loop continues
									// with the next member.
									m_WindowsSsoProviderUI.LOG(LogID.FRAMEWORK_ExternalProblem, LogLevelType.Warning, "Problem with " + item.Text);
								}
								m_WindowsSsoProviderUI.LOG(exception);
							}
						}
					}
				}
				else
				{
					foreach (int idx in vlvwUsersGroups.SelectedIndices)
					{
						bool found = false;
						foreach (ListViewItem entry in lvwSelectedMembers.Items)
						{
							if (0 == String.Compare(cboDomains.Text + @"\" + m_UserGroupItems[idx].Text, entry.Text, true))
							{
								found = true;
								break;
							}
						}
						if (!found)
						{
							try
							{
								switch (((WinMember)m_UserGroupItems[idx].Tag).MemberType)
								{
									case SsoMemberType.User:
										item = new ListViewItem(((WinMember)m_UserGroupItems[idx].Tag).Name, (int)EnumImage.User);
										item.Tag = ((WinMember)m_UserGroupItems[idx].Tag).SsoMember;
										lvwSelectedMembers.Items.Add(item);
										break;
									case SsoMemberType.Group:
										item = new ListViewItem(((WinMember)m_UserGroupItems[idx].Tag).Name, (int)EnumImage.Group);
										item.Tag = ((WinMember)m_UserGroupItems[idx].Tag).SsoMember;
										lvwSelectedMembers.Items.Add(item);
										break;
								}
							}
							catch (Exception exception)
							{
								// In the virtual-list branch the failure is also shown to the user
								// in an error box before it is logged.
								CommonBox.ShowCritical(EmbeddedStringResourceManager.Singleton.GetString("frmProvider"), EmbeddedStringResourceManager.Singleton.GetString("ErrorGettingSID"), exception, null);
								if (item != null)
								{
									m_WindowsSsoProviderUI.LOG(LogID.FRAMEWORK_ExternalProblem, LogLevelType.Warning, "Problem with " + item.Text);
								}
								m_WindowsSsoProviderUI.LOG(exception);
							}
						}
					}
				}
				ShowSelectedMembersCount();
			}
			catch (Exception exception)
			{
				m_WindowsSsoProviderUI.LOG(exception);
			}
			finally
			{
				System.Windows.Forms.Cursor.Current = cursor;
			}
		}

		/// <summary>
		/// Empty: changing the domain does not reload members; the user must press Refresh.
		/// </summary>
		private void cboDomains_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Any selection change enables Select; the button is disabled again only by FillData and
		/// btnRefresh_Click.
		/// </summary>
		private void lvwUsersGroups_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			btnSelect.Enabled = true;
		}

		private void lvwUsersGroups_DoubleClick(object sender, System.EventArgs e)
		{
			btnSelect_Click(sender, e);
		}

		private void lvwSelectedMembers_ItemSelectionChanged(object sender, System.Windows.Forms.ListViewItemSelectionChangedEventArgs e)
		{
			// Both selection events keep Remove enabled only while at least one selected entry
			// exists.
			btnRemove.Enabled = lvwSelectedMembers.SelectedItems.Count > 0;
		}

		private void lvwSelectedMembers_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			btnRemove.Enabled = lvwSelectedMembers.SelectedItems.Count > 0;
		}

		private void lvwSelectedMembers_DoubleClick(object sender, System.EventArgs e)
		{
			btnRemove_Click(sender, e);
		}

		/// <summary>
		/// Opens frmManually and, on OK, adds each returned member that is not already present.
		/// Here duplicates are found by Identifier, not by display text. Every existing entry's tag
		/// must be an SsoMember for the cast to succeed.
		/// </summary>
		private void btnAddManually_Click(object sender, System.EventArgs e)
		{
			frmManually frm = new frmManually(m_WindowsSsoProviderUI, this);
			if (frm.ShowDialog() == DialogResult.OK)
			{
				SsoMember[] m_Tags = frm.SelectedMembers;
				for (int i = 0; i < m_Tags.Length; i++)
				{
					bool found = false;
					foreach (System.Windows.Forms.ListViewItem tag in lvwSelectedMembers.Items)
					{
						if (m_Tags[i].Identifier == ((SsoMember)tag.Tag).Identifier)
						{
							found = true;
							break;
						}
					}
					if (!found)
					{
						switch (m_Tags[i].MemberType)
						{
							case SsoMemberType.User:
								// The switch shares one item variable between its cases, so the
								// Group case reuses it without a new declaration.
								ListViewItem item = new ListViewItem(m_Tags[i].Name, (int)EnumImage.User);
								item.Tag = m_Tags[i];
								lvwSelectedMembers.Items.Add(item);
								break;
							case SsoMemberType.Group:
								item = new ListViewItem(m_Tags[i].Name, (int)EnumImage.Group);
								item.Tag = m_Tags[i];
								lvwSelectedMembers.Items.Add(item);
								break;
						}
					}
				}
				ShowSelectedMembersCount();
			}
		}

		/// <summary>
		/// Splits the width into two equal lists with the Select and Remove buttons between them.
		/// The gap between controls is twice the left margin. For example, Width 600, left 8 and
		/// button width 80 give width 592, space 16, workWidth 592-16-32-80 = 464 and listWidth
		/// 232; the buttons sit at x=256 and the right column starts at x=352.
		/// </summary>
		private void frmProvider_SizeChanged(object sender, System.EventArgs e)
		{
			int width = Width - 8;

			int left = lvwUsersGroups.Left;
			int buttonWidth = btnSelect.Width;
			int space = 2 * left;

			int workWidth = width - 2 * left - 2 * space - buttonWidth;

			int listWidth = workWidth / 2;
			lvwUsersGroups.Width = listWidth;
			if (vlvwUsersGroups != null)
			{
				vlvwUsersGroups.Width = listWidth;
			}

			btnSelect.Left = left + listWidth + space;
			btnRemove.Left = left + listWidth + space;

			lblSelectedMembers.Left = left + listWidth + space + buttonWidth + space;
			lvwSelectedMembers.Left = lblSelectedMembers.Left;
			lvwSelectedMembers.Width = listWidth;

			btnAddManually.Left = lblSelectedMembers.Left;
			btnAddManually.Width = listWidth;
			// Keeps the bottom of Add Manually level with the bottom of the domain combo.
			btnAddManually.Top = cboDomains.Bottom - btnAddManually.Height;
		}

		/// <summary>
		/// Opens the settings dialog with the current parameter. Only when OK returns a different
		/// value are the domains reloaded, and the domain chosen before is selected again if it is
		/// still in the list.
		/// </summary>
		private void btnSetting_Click(object sender, System.EventArgs e)
		{
			string OldParameter = m_Parameter;
			string selectedDomain = (string)cboDomains.SelectedItem;
			frmSettings frm = new frmSettings(m_WindowsSsoProviderUI, m_ISsoProviderHelp);
			frm.Parameter = m_Parameter;
			DialogResult __ret = frm.ShowDialog();
			if (__ret == System.Windows.Forms.DialogResult.OK)
			{
				m_Parameter = frm.Parameter;
				if (OldParameter != m_Parameter)
				{
					FillData();
					cboDomains.SelectedItem = selectedDomain;
				}
			}
		}

		/// <summary>
		/// A second layout pass from the Select button's position: each column is 32 pixels
		/// narrower than the button's left edge, and the right column starts 16 pixels after the
		/// button. It sets the same widths that frmProvider_SizeChanged sets, so whichever handler
		/// runs last decides them. It also stretches each list's single column to the list's client
		/// width.
		/// </summary>
		private void frmProvider_Resize(object sender, EventArgs e)
		{
			int minwidth = btnSelect.Left - 32;

			lblDomains.Width = minwidth + 8;
			cboDomains.Width = minwidth + 8;

			lblDomainMembers.Width = minwidth;
			lvwUsersGroups.Width = minwidth;
			if (vlvwUsersGroups != null)
			{
				vlvwUsersGroups.Width = minwidth;
			}

			lblSelectedMembers.Left = btnSelect.Left + btnSelect.Width + 16;
			lblSelectedMembers.Width = minwidth;
			lvwSelectedMembers.Left = lblSelectedMembers.Left;
			lvwSelectedMembers.Width = lblSelectedMembers.Width;

			btnAddManually.Left = lblSelectedMembers.Left;
			btnAddManually.Width = lblSelectedMembers.Width;
			btnAddManually.Top = cboDomains.Bottom - btnAddManually.Height;

			lvwUsersGroups.Columns[0].Width = lvwUsersGroups.ClientSize.Width;
			lvwSelectedMembers.Columns[0].Width = lvwSelectedMembers.ClientSize.Width;
		}

		/// <summary>
		/// Row text for the virtual list. An index beyond the array gives an empty string rather
		/// than throwing.
		/// </summary>
		private void vlvwUsersGroups_QueryItemText(int item, int subItem, out string text)
		{
			if (m_UserGroupItems.Length > item)
			{
				text = m_UserGroupItems[item].Text;
			}
			else
			{
				text = string.Empty;
			}
		}

		/// <summary>
		/// Row image for the virtual list; an out-of-range index falls back to image 0, the user
		/// image.
		/// </summary>
		private void vlvwUsersGroups_QueryItemImage(int item, int subItem, out int imageIndex)
		{
			if (m_UserGroupItems.Length > item)
			{
				imageIndex = m_UserGroupItems[item].ImageIndex;
			}
			else
			{
				imageIndex = 0;
			}
		}

		private void vlvwUsersGroups_QueryItemIndent(int item, out int itemIndent)
		{
			itemIndent = 0;
		}

		/// <summary>
		/// Returns the stored item for a row, or null past the end of the array.
		/// </summary>
		private void vlvwUsersGroups_QueryItem(int idx, out ListViewItem item)
		{
			if (m_UserGroupItems.Length > idx)
			{
				item = m_UserGroupItems[idx];
			}
			else
			{
				item = null;
			}
		}

		/// <summary>
		/// Jumps to a row by typed character. Letter and top-row digit keys give their own key code
		/// as the character, and keypad digits are mapped to the top-row codes, so NumPad3 searches
		/// for '3'. The scan stops at the first row whose uppercased first character is a letter or
		/// digit at or after the key. For example, 'M' over "alice", "bob", "mary" stops at row 2.
		/// </summary>
		private void vlvwUsersGroups_KeyDown(object sender, KeyEventArgs e)
		{
			try
			{
				bool bValidKey = false;
				char cSearchKey = ' ';

				if (e.KeyCode >= Keys.A && e.KeyCode <= Keys.Z)
				{
					bValidKey = true;
					cSearchKey = (char)e.KeyValue;
				}
				if (e.KeyCode >= Keys.D0 && e.KeyCode <= Keys.D9)
				{
					bValidKey = true;
					cSearchKey = (char)e.KeyValue;
				}
				if (e.KeyCode >= Keys.NumPad0 && e.KeyCode <= Keys.NumPad9)
				{
					bValidKey = true;
					cSearchKey = (char)(e.KeyValue - (int)Keys.NumPad0 + (int)Keys.D0);
				}

				// Any other key leaves iItem at 0, so row 0 is scrolled into view. When no row
				// matches, iItem ends on the last row scanned.
				int iItem = 0;
				if (bValidKey)
				{
					for (int i = 0; i < vlvwUsersGroups.ItemCount; i++)
					{
						string s = m_UserGroupItems[i].Text;
						// An empty name makes index 0 throw here, and the catch below swallows the
						// error.
						char cChrStart = s.ToUpperInvariant()[0];
						iItem = i;
						if (((cChrStart >= (char)Keys.D0 && cChrStart <= (char)Keys.D9) ||
							 (cChrStart >= (char)Keys.A && cChrStart <= (char)Keys.Z)) && cSearchKey <= cChrStart)
							break;
					}
				}
				vlvwUsersGroups.EnsureVisibleItem(iItem);
			}
			catch (Exception)
			{
			}
		}

		private void vlvwUsersGroups_DoubleClick(object sender, EventArgs e)
		{
			btnSelect_Click(sender, e);
		}

		private void vlvwUsersGroups_SelectedIndexChanged(object sender, EventArgs e)
		{
			btnSelect.Enabled = true;
		}
		#endregion

		#region properties
		internal ISsoProviderHelp ISsoProviderHelp
		{
			get
			{
				return m_ISsoProviderHelp;
			}
		}

		public string Parameter
		{
			get
			{
				return m_Parameter;
			}
		}

		/// <summary>
		/// Builds the result from the selected list in display order; every entry's tag must be an
		/// SsoMember.
		/// </summary>
		public SsoMember[] SelectedMembers
		{
			get
			{
				int idx = lvwSelectedMembers.Items.Count;
				SsoMember[] m_UserGroups = new SsoMember[idx];
				for (int i = 0; i < lvwSelectedMembers.Items.Count; i++)
				{
					m_UserGroups[i] = (SsoMember)lvwSelectedMembers.Items[i].Tag;
				}
				return m_UserGroups;
			}
		}

		/// <summary>
		/// Picks where the credentials come from: a non-empty account name in the parameter string
		/// comes first, then the constructor user name and password when both are non-empty.
		/// Otherwise it returns Null, and ConnectInfo leaves User and Password null.
		/// </summary>
		private ConnectType ConnectType
		{
			get
			{
				Parameters m_Parameters = new Parameters(m_Parameter);
				if (m_Parameters.Name != null && m_Parameters.Name.Length > 0)
				{
					return ConnectType.Parameter;
				}
				else if (m_Username != null && m_Password != null && m_Username.Length > 0 && m_Password.Length > 0)
				{
					return ConnectType.User;
				}
				else
				{
					return ConnectType.Null;
				}
			}
		}

		public Guid ProviderType
		{
			get
			{
				return m_ProviderType;
			}
		}

		/// <summary>
		/// Always takes the domain controller and the access flags from the parameter string; only
		/// the account and password depend on ConnectType.
		/// </summary>
		internal void ConnectInfo(out string User, out string Password, out string GlobalPDC, out int authtypes)
		{
			User = null;
			Password = null;
			Parameters m_Parameters = new Parameters(m_Parameter);
			authtypes = Convert.ToInt16(m_Parameters.Access);
			GlobalPDC = m_Parameters.Domain;
			switch (ConnectType)
			{
				case ConnectType.User:
					User = m_Username;
					Password = m_Password;
					break;
				case ConnectType.Parameter:
					User = m_Parameters.Name;
					Password = m_Parameters.Password;
					break;
			}
		}
		#endregion

		/// <summary>
		/// Cancels the menu when nothing is selected. Otherwise it enables Select if any selected
		/// row is not yet chosen, using the same "domain\text" comparison as btnSelect_Click. "Show
		/// groups" stays enabled only for one selected user, and "Show users" only for one selected
		/// group.
		/// </summary>
		private void ctxDomainMembers_Opening(object sender, CancelEventArgs e)
		{
			if (vlvwUsersGroups != null)
			{
				e.Cancel = vlvwUsersGroups.SelectedItems.Count <= 0;
				if (!e.Cancel)
				{
					bool notselected = false;
					foreach (int idx in vlvwUsersGroups.SelectedIndices)
					{
						bool found = false;
						foreach (ListViewItem entry in lvwSelectedMembers.Items)
						{
							if (0 == String.Compare(cboDomains.Text + @"\" + m_UserGroupItems[idx].Text, entry.Text, true))
							{
								found = true;
								break;
							}
						}
						if (!found)
						{
							notselected = true;
							break;
						}
					}
					mnuSelect.Enabled = notselected;

					mnuShowGroups.Enabled = vlvwUsersGroups.SelectedIndices.Count == 1;
					if (mnuShowGroups.Enabled)
					{
						mnuShowGroups.Enabled = (((WinMember)m_UserGroupItems[vlvwUsersGroups.SelectedIndices[0]].Tag).MemberType == SsoMemberType.User);
						mnuShowGroups.Visible = mnuShowGroups.Enabled;
					}
					mnuShowUsers.Enabled = vlvwUsersGroups.SelectedIndices.Count == 1;

					if (mnuShowUsers.Enabled)
					{
						mnuShowUsers.Enabled = (((WinMember)m_UserGroupItems[vlvwUsersGroups.SelectedIndices[0]].Tag).MemberType == SsoMemberType.Group);
						mnuShowUsers.Visible = mnuShowUsers.Enabled;
					}
				}
			}
		}

		private void mnuSelect_Click(object sender, EventArgs e)
		{
			btnSelect_Click(sender, e);
		}

		private void ctxSelectedmembers_Opening(object sender, CancelEventArgs e)
		{
			// Cancels the menu with no selection. The show-menus need exactly one selected entry,
			// and the tag's member type picks which of them stays enabled.
			e.Cancel = lvwSelectedMembers.SelectedItems.Count <= 0;
			if (!e.Cancel)
			{
				mnuShowGroupsSelected.Enabled = lvwSelectedMembers.SelectedIndices.Count == 1;
				if (mnuShowGroupsSelected.Enabled)
				{
					SsoMember entry = (SsoMember)lvwSelectedMembers.SelectedItems[0].Tag;
					mnuShowGroupsSelected.Enabled = entry.MemberType == SsoMemberType.User;
					mnuShowGroupsSelected.Visible = mnuShowGroupsSelected.Enabled;
				}
				mnuShowUsersSelected.Enabled = lvwSelectedMembers.SelectedIndices.Count == 1;
				if (mnuShowUsersSelected.Enabled)
				{
					SsoMember entry = (SsoMember)lvwSelectedMembers.SelectedItems[0].Tag;
					mnuShowUsersSelected.Enabled = entry.MemberType == SsoMemberType.Group;
					mnuShowUsersSelected.Visible = mnuShowUsersSelected.Enabled;
				}
			}
		}

		private void mnuShowGroups_Click(object sender, EventArgs e)
		{
			// Uses the single selected row; ctxDomainMembers_Opening enables this item only when
			// exactly one row is selected.
			WinMember winmember = (WinMember)m_UserGroupItems[vlvwUsersGroups.SelectedIndices[0]].Tag;
			// The last argument picks the view in frmGroups: true opens it from a user (show
			// groups), false from a group (show users).
			frmGroups frm = new frmGroups(m_WindowsSsoProviderUI, this, winmember, true);
			frm.ShowDialog(this);
		}

		private void mnuShowUsers_Click(object sender, EventArgs e)
		{
			WinMember winmember = (WinMember)m_UserGroupItems[vlvwUsersGroups.SelectedIndices[0]].Tag;

			frmGroups frm = new frmGroups(m_WindowsSsoProviderUI, this, winmember, false);
			frm.ShowDialog(this);
		}

		private void mnuDeselect_Click(object sender, EventArgs e)
		{
			btnRemove_Click(sender, e);
		}

		private void mnuShowGroupsSelected_Click(object sender, EventArgs e)
		{
			SsoMember entry = (SsoMember)lvwSelectedMembers.SelectedItems[0].Tag;
			// A selected entry holds only an SsoMember, so it is wrapped in a new WinMember with a
			// null first argument before being passed to frmGroups.
			WinMember winmember = new WinMember(null, entry);

			frmGroups frm = new frmGroups(m_WindowsSsoProviderUI, this, winmember, true);
			frm.ShowDialog(this);
		}

		private void mnuShowUsersSelected_Click(object sender, EventArgs e)
		{
			SsoMember entry = (SsoMember)lvwSelectedMembers.SelectedItems[0].Tag;
			WinMember winmember = new WinMember(null, entry);

			frmGroups frm = new frmGroups(m_WindowsSsoProviderUI, this, winmember, false);
			frm.ShowDialog(this);
		}
	}
}
