/*
 * A Windows Forms dialog for choosing users and groups from a directory listing and collecting
 * them into a selection list. The constructor stores its arguments, builds the designer controls,
 * and replaces the designer list with a virtual list view. That view pulls each row's text, image
 * and item from m_UserGroupItems through query callbacks. Fill loads that array from
 * Ldap.GetAllMembers and sets the row count. Select copies entries, tagged with their SsoMember,
 * into lvwSelectedMembers, which the caller reads through SelectedMembers. ClearUsersGroup closes
 * the held DorverenMember objects before each reload and on OK or Cancel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using AlnoLix.LogAPI;
using AlnoLix.SsoProvider;
using Torvodex.Win32.VirtualListView;

namespace Torvodex.Dorveren.SsoProvider
{
	internal class frmProvider : Form
	{
		#region Enums

		/// <summary>
		/// Values double as image indexes: FillImageList adds the User image first and the Group
		/// image second, so User is 0 and Group is 1 in both image lists.
		/// </summary>
		internal enum EnumImage:int 
		{
			User,
			Group
		};

		#endregion

		#region Members

		/// <summary>
		/// Read only through the ProviderType property; nothing in this form uses it otherwise.
		/// </summary>
		private Guid m_ProviderType;

		/// <summary>
		/// Passed to frmSetting and replaced by that dialog's Parameter when it returns OK.
		/// </summary>
		private string m_Parameter = string.Empty;

		private ISsoProviderHelp m_ISsoProviderHelp;

		/// <summary>
		/// Backing store for the virtual list: row i shows m_UserGroupItems[i], and each item's Tag
		/// holds its DorverenMember. It starts empty so callbacks that fire before Fill see Length
		/// 0.
		/// </summary>
		private ListViewItem[] m_UserGroupItems = new ListViewItem[0];

		/// <summary>
		/// Supplies the Ldap source for Fill, the LOG calls used by the error handlers, and is
		/// passed on to frmGroups and frmUsers.
		/// </summary>
		private DorverenSsoProviderUI m_DorverenSsoProviderUI;

		#endregion


		#region Controls

		private System.Windows.Forms.Label lblSelectedMembers;
		private System.Windows.Forms.Label lblDomainMembers;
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
		private System.Windows.Forms.Button btnSetting;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button btnHelp;
		/// <summary>
		/// Created in code by InitializeVirtualListView rather than by the designer, so it stays
		/// null until the constructor reaches that call.
		/// </summary>
		private VirtualListView vlvwUsersGroups;
		private ContextMenuStrip ctxSelectedmembers;
		private ToolStripMenuItem mnuDeselect;
		private ContextMenuStrip ctxDomainMembers;
		private ToolStripMenuItem mnuSelect;
		private ToolStripMenuItem mnuShowGroups;
		private ToolStripMenuItem mnuShowUsers;
		private ColumnHeader vchName;

		#endregion Controls

		#region Constructor and destructor

		/// <summary>
		/// The order matters. FillImageList must run before any item uses an image index, and the
		/// virtual list must exist before FillData. Fill then finds lvwUsersGroups hidden and sets
		/// the virtual list's ItemCount instead of adding items.
		/// </summary>
		public frmProvider(string Parameter, Guid ProviderType, DorverenSsoProviderUI providerUI, ISsoProviderHelp providerHelp)
		{
			this.m_ProviderType = ProviderType;

			this.m_Parameter = Parameter;

			m_ISsoProviderHelp = providerHelp;

			m_DorverenSsoProviderUI = providerUI;

			InitializeComponent();

			FillImageList();
			InitializeVirtualListView();
			InitializeControls();
			Localize();
			FillData();
		}
		#endregion

		#region EventHandlers

		/// <summary>
		/// Copies column, layout and font settings from the designer list so the virtual list takes
		/// its place. The designer list is then disabled and hidden, which makes every
		/// lvwUsersGroups.Visible branch below take its virtual path.
		/// </summary>
		private void InitializeVirtualListView()
		{
			vlvwUsersGroups = new VirtualListView();
			vchName = new ColumnHeader();
			vchName.Text = this.chName.Text;
			vchName.TextAlign = this.chName.TextAlign;
			vchName.Width = this.chName.Width;
			this.vlvwUsersGroups.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] 
				{this.vchName}
				);
			this.vlvwUsersGroups.FullRowSelect = true;
			this.vlvwUsersGroups.HideSelection = false;
			// No rows are requested until Fill sets ItemCount to the filtered array length.
			this.vlvwUsersGroups.ItemCount = 0;
			this.vlvwUsersGroups.Visible = true;
			this.vlvwUsersGroups.Enabled = true;
			this.vlvwUsersGroups.Name = "vlvwUsersGroups";
			this.vlvwUsersGroups.SmallImageList = this.imageListSmall;
			this.vlvwUsersGroups.LargeImageList = this.imageListLarge;
			this.vlvwUsersGroups.Size = this.lvwUsersGroups.Size;
			this.vlvwUsersGroups.Location = this.lvwUsersGroups.Location;
			this.vlvwUsersGroups.TabIndex = this.lvwUsersGroups.TabIndex;
			this.vlvwUsersGroups.View = System.Windows.Forms.View.Details;
			this.vlvwUsersGroups.Anchor = this.lvwUsersGroups.Anchor;
			this.vlvwUsersGroups.RightToLeft = this.lvwUsersGroups.RightToLeft;
			this.vlvwUsersGroups.Alignment = this.lvwUsersGroups.Alignment;
			this.vlvwUsersGroups.Font = this.lvwUsersGroups.Font;
			this.vlvwUsersGroups.ImeMode = this.lvwUsersGroups.ImeMode;
			this.vlvwUsersGroups.Location = this.lvwUsersGroups.Location;
			this.vlvwUsersGroups.Dock = this.lvwUsersGroups.Dock;
			this.vlvwUsersGroups.Size = this.lvwUsersGroups.Size;
			this.vlvwUsersGroups.ContextMenuStrip = this.ctxDomainMembers;
			this.vlvwUsersGroups.DoubleClick += new EventHandler(vlvwUsersGroups_DoubleClick);
			// These handlers read only m_UserGroupItems, so that array and ItemCount must be
			// changed together.
			this.vlvwUsersGroups.QueryItemText +=new QueryItemTextHandler(vlvwUsersGroups_QueryItemText);
			this.vlvwUsersGroups.QueryItemIndent += new QueryItemIndentHandler(vlvwUsersGroups_QueryItemIndent);
			this.vlvwUsersGroups.SelectedIndexChanged += new EventHandler(vlvwUsersGroups_SelectedIndexChanged);
			this.vlvwUsersGroups.QueryItemImage += new QueryItemImageHandler(vlvwUsersGroups_QueryItemImage);
			this.vlvwUsersGroups.QueryItem += new QueryItemHandler(vlvwUsersGroups_QueryItem);

			this.lvwUsersGroups.Enabled = false;
			this.lvwUsersGroups.Visible = false;

			this.Controls.Add(this.vlvwUsersGroups);

		}

		private void InitializeControls()
		{
			// Column-click sorting is attached to the two designer lists; the virtual list gets no
			// ColumnClick handler here.
			this.lvwUsersGroups.ColumnClick += new ColumnClickEventHandler(ListViewSorter.Singleton.ColumnClickHandler);
			this.lvwSelectedMembers.ColumnClick += new ColumnClickEventHandler(ListViewSorter.Singleton.ColumnClickHandler);
		}

		private void FillImageList()
		{
			// Insertion order sets the indexes named by EnumImage; adding another image first
			// would shift them.
			this.imageListSmall.Images.Add(global::ZalneZa.Repository.SsoProvider.Images.User);
			this.imageListSmall.Images.Add(global::ZalneZa.Repository.SsoProvider.Images.Group);
			this.imageListLarge.Images.Add(global::ZalneZa.Repository.SsoProvider.Images.UserLarge);
			this.imageListLarge.Images.Add(global::ZalneZa.Repository.SsoProvider.Images.GroupLarge);

		}

		#endregion


		private void Localize()
		{
			// Overwrites the texts applied from resources in InitializeComponent with strings from
			// the embedded string resources.
			this.Text = EmbeddedStringResourceManager.Singleton.GetString("frmProvider");
			this.btnCancel.Text = EmbeddedStringResourceManager.Singleton.GetString("BTN_CANCEL");
			this.btnOK.Text = EmbeddedStringResourceManager.Singleton.GetString("BTN_OK");
			this.btnHelp.Text = EmbeddedStringResourceManager.Singleton.GetString("BTN_HELP");
			this.btnSetting.Text = EmbeddedStringResourceManager.Singleton.GetString("BTN_SETTING");
			this.btnRefresh.Text = EmbeddedStringResourceManager.Singleton.GetString("BTN_REFRESH");
			this.lblSelectedMembers.Text = EmbeddedStringResourceManager.Singleton.GetString("lblSelectedMembers");
			this.lblDomainMembers.Text = EmbeddedStringResourceManager.Singleton.GetString("lblDomainMembers");
			this.chName.Text = EmbeddedStringResourceManager.Singleton.GetString("chName");
			this.chNameSelected.Text = EmbeddedStringResourceManager.Singleton.GetString("chName");
			this.mnuDeselect.Text = EmbeddedStringResourceManager.Singleton.GetString("mnuDeselect");
			this.mnuSelect.Text = EmbeddedStringResourceManager.Singleton.GetString("mnuSelect");
			this.mnuShowGroups.Text = EmbeddedStringResourceManager.Singleton.GetString("mnuShowGroups");
		}

		/// <summary>
		/// Closes every DorverenMember held by the domain lists and empties them. Errors are logged,
		/// not thrown, so this can run from OK/Cancel without blocking the close.
		/// </summary>
		private void ClearUsersGroup()
		{
			this.lblDomainMembers.Text = EmbeddedStringResourceManager.Singleton.GetString("lblDomainMembers");

            try
            {
                if (lvwUsersGroups != null)
                {
                    // The designer list is hidden and left empty once the virtual list is in use,
                    // so normally this loop has nothing to close.
                    for (int i = 0; i < lvwUsersGroups.Items.Count; i++)
                    {
                        if (lvwUsersGroups.Items[i].Tag != null)
                        {
                            ((DorverenMember)lvwUsersGroups.Items[i].Tag).Close();
                            // Tag is cleared so a second call does not close the same member
                            // again.
                            lvwUsersGroups.Items[i].Tag = null;
                        }
                    }
                    lvwUsersGroups.Items.Clear();
                }

                if (m_UserGroupItems != null)
                {
                    for (int i = 0; i < m_UserGroupItems.Length; i++)
                    {
                        // These Tags are not cleared; the array is replaced just below, so a
                        // repeated call finds it empty.
                        if (m_UserGroupItems[i].Tag != null)
                        {
                            ((DorverenMember)m_UserGroupItems[i].Tag).Close();
                        }
                    }
                    m_UserGroupItems = new ListViewItem[0];
                    if (vlvwUsersGroups != null)
                    {
                        // Resetting the count stops the virtual list from asking for rows of the
                        // discarded array.
                        vlvwUsersGroups.ItemCount = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                if (m_DorverenSsoProviderUI != null)
                {
                    m_DorverenSsoProviderUI.LOG(ex);
                }
            }
		}

		/// <summary>
		/// A full reload. Unlike Refresh, it also empties the selected-members list and disables
		/// both buttons, and it logs anything Fill lets escape. Fill clears the domain lists again,
		/// which is harmless because they are already empty.
		/// </summary>
		private void FillData()
		{	
			ClearUsersGroup();
 
			this.lvwSelectedMembers.Items.Clear();
			this.btnSelect.Enabled = false;
			this.btnRemove.Enabled = false;

            try
            {
                Fill();
            }
            catch (Exception ex)
            {
                if (m_DorverenSsoProviderUI != null)
                {
                    m_DorverenSsoProviderUI.LOG(ex);
                }
            }
		}

		/// <summary>
		/// Reloads the domain list while keeping lvwSelectedMembers, so btnRefresh can use it
		/// directly. The finally block restores the cursor even when loading fails.
		/// </summary>
		private void Fill()
		{
			this.lblDomainMembers.Text = EmbeddedStringResourceManager.Singleton.GetString("lblDomainMembers");
			this.btnSelect.Enabled = false;

			Cursor previous = this.Cursor;
			this.Cursor = Cursors.WaitCursor;
			try
			{
				try 
				{

					ClearUsersGroup();

					// Every returned DorverenMember is either kept in an item Tag, to be closed by
					// ClearUsersGroup later, or left untouched when its type is skipped.
					DorverenMember[] users_and_groups=this.m_DorverenSsoProviderUI.Ldap.GetAllMembers();

					m_UserGroupItems = new ListViewItem[users_and_groups.Length];

					for(int i = 0; i < users_and_groups.Length; i++)
					{
						// A slot stays null for any member type other than User or Group. For
						// example, members of type User, other and Group give [u, null, g], which
						// filters to two rows and a label ending in 2.
						m_UserGroupItems[i] = null;
						string str=users_and_groups[i].Name;

						switch (users_and_groups[i].MemberType)
						{
							case SsoMemberType.User:
								m_UserGroupItems[i] = new ListViewItem(str, (int)EnumImage.User);
								m_UserGroupItems[i].Tag = users_and_groups[i];
								break;

							case SsoMemberType.Group:
								m_UserGroupItems[i] = new ListViewItem(str, (int)EnumImage.Group);
								m_UserGroupItems[i].Tag = users_and_groups[i];
								break;
							default:
								break;
						}
					}

					// Null slots are dropped so every row of the list has an item.
					m_UserGroupItems = Array.FindAll(m_UserGroupItems, delegate(ListViewItem lvi) { return lvi != null; });

					if (m_UserGroupItems != null)
					{
						// Only true while the designer list is in use. After
						// InitializeVirtualListView, the else branch sets ItemCount.
						if (lvwUsersGroups.Visible)
						{
							this.lvwUsersGroups.Items.AddRange(m_UserGroupItems);
						}
						else
						{
							if (vlvwUsersGroups != null)
							{
								vlvwUsersGroups.ItemCount = m_UserGroupItems.Length;
							}
						}

					    // The count includes every user and group the directory returned.
					    this.lblDomainMembers.Text = EmbeddedStringResourceManager.Singleton.GetString("lblDomainMembers") + " " + m_UserGroupItems.Length.ToString();
					}
				}
				catch (Exception ex) 
				{
					m_DorverenSsoProviderUI.LOG(ex);
				}
			}
			finally
			{
				this.Cursor = previous;
			}

		}

		/// <summary>
		/// components owns the image lists and both context menus created in InitializeComponent.
		/// </summary>
		protected override void Dispose(bool disposing)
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

		/// <summary>
		/// Applies localized sizes, positions and texts from the form's resources. Both lists sort
		/// ascending, OK and Cancel are the Accept and Cancel buttons, and the Load, SizeChanged,
		/// Resize and HelpRequested handlers are wired here.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmProvider));
            this.lblSelectedMembers = new System.Windows.Forms.Label();
            this.lblDomainMembers = new System.Windows.Forms.Label();
            this.btnSetting = new System.Windows.Forms.Button();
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
            this.btnHelp = new System.Windows.Forms.Button();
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
            this.mnuDeselect});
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
            // btnHelp
            // 
            resources.ApplyResources(this.btnHelp, "btnHelp");
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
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
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.btnSetting);
            this.Controls.Add(this.lblSelectedMembers);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.lblDomainMembers);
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
            this.Load += new System.EventHandler(this.frmProvider_Load);
            this.SizeChanged += new System.EventHandler(this.frmProvider_SizeChanged);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.frmProvider_HelpRequested);
            this.Resize += new System.EventHandler(this.frmProvider_Resize);
            this.ctxSelectedmembers.ResumeLayout(false);
            this.ctxDomainMembers.ResumeLayout(false);
            this.ResumeLayout(false);

		}

		#region EventHandlers

		/// <summary>
		/// Growing and then shrinking by one pixel raises the size events twice, so the layout code
		/// runs once the form has its loaded size.
		/// </summary>
		private void frmProvider_Load(object sender, EventArgs e)
		{
			// Force SizeChanged event
			this.Size = new Size(this.Width + 1, this.Height + 1);
			this.Size = new Size(this.Width - 1, this.Height - 1);
		}


		/// <summary>
		/// Any exception from the help provider is swallowed, so a missing help topic never
		/// disturbs the dialog.
		/// </summary>
		private void btnHelp_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (m_ISsoProviderHelp != null)
				{
					m_ISsoProviderHelp.ShowHelpTopic("DWCORE_DORVEREN_SETTING");
				}
			}
			catch (Exception)
			{

			}
		}

		/// <summary>
		/// Uses the same topic as btnHelp and also swallows failures.
		/// </summary>
		private void frmProvider_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
		{
			try
			{
				if (m_ISsoProviderHelp != null)
				{
					m_ISsoProviderHelp.ShowHelpTopic("DWCORE_DORVEREN_SETTING");
				}
			}
			catch (Exception)
			{

			}
		}


		/// <summary>
		/// lvwSelectedMembers is not cleared, so the chosen SsoMember values remain for
		/// SelectedMembers after the domain members are closed.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
			ClearUsersGroup();
			this.Close();
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			ClearUsersGroup();
			this.Close();
		}

		/// <summary>
		/// Calls Fill rather than FillData, so the current selection survives a refresh.
		/// </summary>
		private void btnRefresh_Click(object sender, System.EventArgs e)
		{
			Fill();
		}

		private void btnRemove_Click(object sender, System.EventArgs e)
		{
			this.lvwSelectedMembers.BeginUpdate();
			foreach(ListViewItem item in this.lvwSelectedMembers.SelectedItems)
			{
				this.lvwSelectedMembers.Items.Remove(item);
			}
			this.lvwSelectedMembers.EndUpdate();

			btnRemove.Enabled = false;

			// The label is reset to its base text, and the count is appended only when entries
			// remain, for example "<text> 3". An empty list shows the bare text.
			lblSelectedMembers.Text = EmbeddedStringResourceManager.Singleton.GetString("lblSelectedMembers");
			if (lvwSelectedMembers.Items.Count>0)
			{
			    lblSelectedMembers.Text = lblSelectedMembers.Text + " " + this.lvwSelectedMembers.Items.Count.ToString();
			}
		}

		/// <summary>
		/// Works from the designer list or from the virtual list's indices into m_UserGroupItems,
		/// whichever is visible. An empty selection adds nothing.
		/// </summary>
		private void btnSelect_Click(object sender, System.EventArgs e)
		{

			Cursor previous = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;

			try 
			{

				ListViewItem item=null;

				if (lvwUsersGroups.Visible)
				{
					foreach(ListViewItem select_item in lvwUsersGroups.SelectedItems)
					{
						bool already=false;
						foreach(ListViewItem selected_item in lvwSelectedMembers.Items)
						{
							// Duplicates are detected by display name, ignoring case, so a member
							// whose name matches an existing entry is skipped.
							if(string.Compare(select_item.Text, selected_item.Text, true)==0)
							{
								already=true;
								break;
							}
						}

						if (!already)
						{
							try
							{
								// Members of any other type match neither case and are not added.
								switch ( ((DorverenMember)select_item.Tag).MemberType )
								{
									case SsoMemberType.User:
										item=new ListViewItem(((DorverenMember)select_item.Tag).Name, (int)EnumImage.User);
										// The selection list stores the SsoMember, not the
										// DorverenMember. SelectedMembers casts Tag to SsoMember.
										item.Tag=((DorverenMember)select_item.Tag).SsoMember;
										this.lvwSelectedMembers.Items.Add(item);
										break;
									case SsoMemberType.Group:
										item=new ListViewItem(((DorverenMember)select_item.Tag).Name, (int)EnumImage.Group);
										item.Tag=((DorverenMember)select_item.Tag).SsoMember;
										this.lvwSelectedMembers.Items.Add(item);
										break;
								}
							}
							catch (Exception ex)
							{
								// item is logged only when one was built; the exception is then
								// logged and the loop moves on to the next selection.
								if (item != null)
								{
									m_DorverenSsoProviderUI.LOG(LogID.PROVIDER_SPECIFIC_INFORMATION, 
										LogLevelType.Error,
										"Problem with " + item.Text);
								}
								m_DorverenSsoProviderUI.LOG(ex);
							}
						}
					}
				}
				else
				{

					// SelectedIndices are virtual row numbers, which index m_UserGroupItems
					// directly.
					foreach (int idx in vlvwUsersGroups.SelectedIndices)
					{
						bool already=false;
						foreach(ListViewItem selected_item in lvwSelectedMembers.Items)
						{
							if(string.Compare(m_UserGroupItems[idx].Text, selected_item.Text, true)==0)
							{
								already=true;
								break;
							}
						}

						if (!already)
						{
							try
							{
								switch ( ((DorverenMember)m_UserGroupItems[idx].Tag).MemberType )
								{
									case SsoMemberType.User:
										item=new ListViewItem(((DorverenMember)m_UserGroupItems[idx].Tag).Name, (int)EnumImage.User);
										item.Tag=((DorverenMember)m_UserGroupItems[idx].Tag).SsoMember;
										this.lvwSelectedMembers.Items.Add(item);
										break;
									case SsoMemberType.Group:
										item=new ListViewItem(((DorverenMember)m_UserGroupItems[idx].Tag).Name, (int)EnumImage.Group);
										item.Tag=((DorverenMember)m_UserGroupItems[idx].Tag).SsoMember;
										this.lvwSelectedMembers.Items.Add(item);
										break;
								}
							}
							catch (Exception ex)
							{
								if (item != null)
								{
									m_DorverenSsoProviderUI.LOG(LogID.PROVIDER_SPECIFIC_INFORMATION, 
										LogLevelType.Error,
										"Problem with " + item.Text);
								}
								m_DorverenSsoProviderUI.LOG(ex);
							}
						}
					}
				}

				// Recomputes the count label the same way btnRemove_Click does.
				lblSelectedMembers.Text = EmbeddedStringResourceManager.Singleton.GetString("lblSelectedMembers");
				if (lvwSelectedMembers.Items.Count>0)
				{
					lblSelectedMembers.Text = lblSelectedMembers.Text + " " + this.lvwSelectedMembers.Items.Count.ToString();
				}
			}
			catch (Exception ex)
			{
				m_DorverenSsoProviderUI.LOG(ex);
			}
			finally
			{
				Cursor.Current = previous;
			}

		}

		private void lvwUsersGroups_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Enabled on any selection change, including one that leaves nothing selected.
			this.btnSelect.Enabled = true;
		}

		private void lvwUsersGroups_DoubleClick(object sender, System.EventArgs e)
		{
			// A double-click on a row acts as Select.
			btnSelect_Click(sender, e);
		}

		private void lvwSelectedMembers_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.btnRemove.Enabled = true;
		}

		#endregion

		internal AlnoLix.SsoProvider.ISsoProviderHelp ISsoProviderHelp
		{
			get
			{
				return this.m_ISsoProviderHelp;
			}
		}
	
		public string Parameter
		{
			get
			{
				return this.m_Parameter;
			}
		}
		
		public DorverenSsoProviderUI DorverenSsoProviderUI
		{
			get
			{ 
				return m_DorverenSsoProviderUI;
			}
		}

		/// <summary>
		/// Each Tag here is the SsoMember set by btnSelect_Click. The array follows the list's
		/// sorted display order and is empty when nothing is selected.
		/// </summary>
		public SsoMember[] SelectedMembers
		{
			get
			{
 
				int count=this.lvwSelectedMembers.Items.Count;
				SsoMember[] members = new SsoMember[count];
				for(int i=0;i<this.lvwSelectedMembers.Items.Count;i++)
				{
					members[i]=(SsoMember)this.lvwSelectedMembers.Items[i].Tag;
				}
				return members;
			}
		}
	
		/// <summary>
		/// Splits the width between the two lists around the button column. Example: Width 600,
		/// list Left 12 and button width 75 give formWidth 592, spacer2Width 24 and width
		/// 592-24-48-75=445, so each list is 222 wide. The buttons sit at Left 258 and the selected
		/// list at 357.
		/// </summary>
		private void frmProvider_SizeChanged(object sender, System.EventArgs e)
		{
			int formWidth=this.Width - 8;
			int spacer1=lvwUsersGroups.Left;
			int btnWidth=btnSelect.Width;
			int spacer2Width=2 * spacer1;
			int width=(formWidth - (2 * spacer1) -(2 * spacer2Width) - btnWidth);
			int membWidth=width / 2;

			lvwUsersGroups.Width=membWidth;

			if (vlvwUsersGroups != null)
			{
				vlvwUsersGroups.Width = membWidth;
			}
			btnSelect.Left=spacer1 + membWidth + spacer2Width;

			btnRemove.Left=spacer1+ membWidth + spacer2Width;

			lblSelectedMembers.Left=spacer1 + membWidth + spacer2Width + btnWidth + spacer2Width;
 
			lvwSelectedMembers.Left=lblSelectedMembers.Left;
			lvwSelectedMembers.Width=membWidth;
		}



		/// <summary>
		/// str keeps the old parameter. A reload, which also clears the selection, happens only
		/// when OK returns a different value.
		/// </summary>
		private void btnSetting_Click(object sender, System.EventArgs e)
		{
			string str=m_Parameter;
			frmSetting frm=new frmSetting(m_Parameter, m_ISsoProviderHelp);
			DialogResult dr = frm.ShowDialog();
			if (dr==DialogResult.OK)
			{
				m_Parameter=frm.Parameter;
				if (str != m_Parameter)
				{
					FillData();
				}
			}
		}


		public Guid ProviderType
		{
			get{return this.m_ProviderType;}
		}

		private void vlvwUsersGroups_DoubleClick(object sender, EventArgs e)
		{
			btnSelect_Click(sender, e);
		}


		private void vlvwUsersGroups_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.btnSelect.Enabled = true;
		}

		private void frmProvider_Resize(object sender, System.EventArgs e)
		{
			// Sizes are derived from btnSelect.Left. Example: Left 258 gives width 226, and the
			// selected list starts at 258+75+16 when the button is 75 wide.
			int formWidth=this.btnSelect.Left - 32;

			this.lblDomainMembers.Width=formWidth;
			this.lvwUsersGroups.Width=formWidth;
			if (vlvwUsersGroups != null)
			{
				vlvwUsersGroups.Width = formWidth;
			}
			this.lblSelectedMembers.Left=this.btnSelect.Left + this.btnSelect.Width +16;
			this.lblSelectedMembers.Width=formWidth;

			this.lvwSelectedMembers.Left=this.lblSelectedMembers.Left;
			this.lvwSelectedMembers.Width=this.lblSelectedMembers.Width;

			// The single column is stretched to the list's client width.
			this.lvwUsersGroups.Columns[0].Width=this.lvwUsersGroups.ClientSize.Width;
			this.lvwSelectedMembers.Columns[0].Width=this.lvwSelectedMembers.ClientSize.Width;
		}

		/// <summary>
		/// The length check covers requests for rows beyond the current array and answers them with
		/// empty text. subItem is ignored because there is one column.
		/// </summary>
		private void vlvwUsersGroups_QueryItemText(int item, int subItem, out string text)
		{
			if (m_UserGroupItems.Length > item)
			{
				text=m_UserGroupItems[item].Text;
			}
			else
			{
				text=string.Empty;
			}
		}

		/// <summary>
		/// Out-of-range rows fall back to index 0, the User image.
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
		/// Returns the prebuilt item, or null past the end of the array.
		/// </summary>
		private void vlvwUsersGroups_QueryItem(int idx, out ListViewItem item)
		{
			if (m_UserGroupItems.Length > idx)
			{
				item=m_UserGroupItems[idx];
			}
			else
			{
				item=null;
			}
		}

		/// <summary>
		/// Cancels the menu when nothing is selected. Select is enabled if at least one selected
		/// row is not yet in the selection list. Show Groups needs exactly one selected user and
		/// Show Users exactly one selected group; for example, a single group already selected
		/// enables only Show Users.
		/// </summary>
		private void ctxDomainMembers_Opening(object sender, CancelEventArgs e)
		{
			if (this.vlvwUsersGroups != null)
			{
				e.Cancel = this.vlvwUsersGroups.SelectedItems.Count<=0;
				if (!e.Cancel)
				{
					// check All SelectedItems already selected?
					bool bres=false;
					foreach (int idx in vlvwUsersGroups.SelectedIndices)
					{
						bool already=false;
						foreach(ListViewItem selected_item in lvwSelectedMembers.Items)
						{
							if(string.Compare(m_UserGroupItems[idx].Text, selected_item.Text, true)==0)
							{
								already=true;
								break;
							}
						}

						if (!already)
						{
							bres=true;
							break;
						}
					}
					this.mnuSelect.Enabled = bres;

					this.mnuShowGroups.Enabled = vlvwUsersGroups.SelectedIndices.Count == 1;
					if (this.mnuShowGroups.Enabled)
					{
						this.mnuShowGroups.Enabled = ((DorverenMember)m_UserGroupItems[vlvwUsersGroups.SelectedIndices[0]].Tag).MemberType == SsoMemberType.User;
					}

					this.mnuShowUsers.Enabled = vlvwUsersGroups.SelectedIndices.Count == 1;
					if (this.mnuShowUsers.Enabled)
					{
						this.mnuShowUsers.Enabled = ((DorverenMember)m_UserGroupItems[vlvwUsersGroups.SelectedIndices[0]].Tag).MemberType == SsoMemberType.Group;
					}
				}
			}
		}

		private void mnuSelect_Click(object sender, EventArgs e)
		{
			btnSelect_Click(sender, e);
		}

		/// <summary>
		/// The Deselect menu opens only when a selected member is highlighted.
		/// </summary>
		private void ctxSelectedmembers_Opening(object sender, CancelEventArgs e)
		{
			e.Cancel = this.lvwSelectedMembers.SelectedItems.Count <= 0;
		}

		private void mnuShowGroups_Click(object sender, EventArgs e)
		{
			// Relies on the Opening handler having enabled this item only when exactly one User
			// row is selected.
			DorverenMember member = (DorverenMember)m_UserGroupItems[vlvwUsersGroups.SelectedIndices[0]].Tag;
			frmGroups frm = new frmGroups(m_DorverenSsoProviderUI, this, member);
			frm.ShowDialog(this);
		}

		private void mnuShowUsers_Click(object sender, EventArgs e)
		{
			// Relies on the Opening handler having enabled this item only when exactly one Group
			// row is selected.
			DorverenMember member = (DorverenMember)m_UserGroupItems[vlvwUsersGroups.SelectedIndices[0]].Tag;
			frmUsers frm = new frmUsers(m_DorverenSsoProviderUI, this, member);
			frm.ShowDialog(this);
		}

		private void lvwSelectedMembers_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
		{
			// Enables Remove whenever an item's selection state changes, as SelectedIndexChanged
			// also does.
			this.btnRemove.Enabled = true;
		}

		private void lvwSelectedMembers_DoubleClick(object sender, EventArgs e)
		{
			// A double-click removes the selected entries, as btnRemove does.
			btnRemove_Click(sender, e);
		}

		private void mnuDeselect_Click(object sender, EventArgs e)
		{
			// The context-menu Deselect shares btnRemove's removal and label update.
			btnRemove_Click(sender, e);
		}


	}

}
