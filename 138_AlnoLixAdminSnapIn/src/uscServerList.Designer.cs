using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Security.Permissions;
using System.Collections.Generic;
using System.Linq;

using ZalneZa.Repository.SsoApi;
using QuaneRaControls;
using QuateTo.Tools.GUI;
using AlnoLix.Controls;
using AlnoLix.Resource;
using QuateTo.Tools;
using QuateTo.Controls;
using AlnoLix.ServerAPI;
using AlnoLix.Tools;

using AlnoLix.Tools.Configuration;

namespace AlnoLix.Admin.SnapIn
{
    public class uscServerList : UserControl
    {
        #region Private Fields

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lblHeader;
        private System.Windows.Forms.Panel plnToolBar;
        private System.Windows.Forms.ToolBar tbar;
        private System.Windows.Forms.ListView lvwServerNames;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ToolBarButton m_AddButton;
        private System.Windows.Forms.ToolBarButton m_DeleteButton;
        private System.Windows.Forms.ToolBarButton m_PropertiesButton;
        private PersistControlState m_PersistControlState;
        private ListViewItemSorter m_refListViewSorter;

        #endregion

        #region Public Construction

        public uscServerList()
        {
            InitializeComponent();

            this.InitializeForm();
            this.InitializeToolbar();

            this.LoadData();
        }

        #endregion

        #region Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(uscServerList));
            this.lblHeader = new System.Windows.Forms.Label();
            this.plnToolBar = new System.Windows.Forms.Panel();
            this.tbar = new System.Windows.Forms.ToolBar();
            this.lvwServerNames = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.plnToolBar.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblHeader
            // 
            resources.ApplyResources(this.lblHeader, "lblHeader");
            this.lblHeader.BackColor = System.Drawing.SystemColors.ControlDark;
            this.lblHeader.Name = "lblHeader";
            // 
            // plnToolBar
            // 
            resources.ApplyResources(this.plnToolBar, "plnToolBar");
            this.plnToolBar.Controls.Add(this.tbar);
            this.plnToolBar.Name = "plnToolBar";
            // 
            // tbar
            // 
            resources.ApplyResources(this.tbar, "tbar");
            this.tbar.Divider = false;
            this.tbar.Name = "tbar";
            // 
            // lvwServerNames
            // 
            resources.ApplyResources(this.lvwServerNames, "lvwServerNames");
            this.lvwServerNames.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.lvwServerNames.FullRowSelect = true;
            this.lvwServerNames.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvwServerNames.Name = "lvwServerNames";
            this.lvwServerNames.UseCompatibleStateImageBehavior = false;
            this.lvwServerNames.View = System.Windows.Forms.View.Details;
            this.lvwServerNames.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lvwServerNames_DoubleClick);
            this.lvwServerNames.SelectedIndexChanged += new System.EventHandler(this.lvwServerNames_SelectedIndexChanged);
            this.lvwServerNames.SizeChanged += new System.EventHandler(this.lvwServerNames_SizeChanged);
            this.lvwServerNames.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvwServerNames_ColumnClick);
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // columnHeader2
            // 
            resources.ApplyResources(this.columnHeader2, "columnHeader2");
            // 
            // uscServerList
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.lvwServerNames);
            this.Controls.Add(this.plnToolBar);
            this.Controls.Add(this.lblHeader);
            resources.ApplyResources(this, "$this");
            this.MinimumSize = new System.Drawing.Size(300, 0);
            this.Name = "uscServerList";
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.uscServerList_HelpRequested);
            this.plnToolBar.ResumeLayout(false);
            this.plnToolBar.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        #region Private Methods

        private void InitializeForm()
        {
            this.lblHeader.Text += " [" + Environment.MachineName + "]";
            this.lvwServerNames.SmallImageList = ImageManager.Singleton.ImageList;
            this.lvwServerNames.Columns.Clear();
            System.Windows.Forms.ColumnHeader l_refColumnHeader = new System.Windows.Forms.ColumnHeader();
            l_refColumnHeader.Text = StringResource.Singleton.GetString("Cap_Name");
            l_refColumnHeader.Width = this.lvwServerNames.ClientSize.Width / 3;
            this.lvwServerNames.Columns.Add(l_refColumnHeader);
            l_refColumnHeader = new System.Windows.Forms.ColumnHeader();
            l_refColumnHeader.Text = StringResource.Singleton.GetString("Cap_Description");
            l_refColumnHeader.Width = this.lvwServerNames.ClientSize.Width * 2 / 3;
            this.lvwServerNames.Columns.Add(l_refColumnHeader);

            this.m_refListViewSorter = new ListViewItemSorter(0, true);
            this.lvwServerNames.ListViewItemSorter = this.m_refListViewSorter;

            this.m_PersistControlState = new PersistControlState(this.Name + this.lvwServerNames.Name, this.lvwServerNames, false);
            this.m_PersistControlState.RestoreControlState();
            this.lvwServerNames.AdjustColumnWidth();
        }

        private void InitializeToolbar()
        {
            this.tbar.ButtonClick += new ToolBarButtonClickEventHandler(this.tbar_ButtonClick);
            this.tbar.ImageList = ImageManager.Singleton.ImageList;
            this.tbar.AutoSize = true;

            this.m_AddButton = new System.Windows.Forms.ToolBarButton();
            m_AddButton.ImageIndex = (int)Images.AddItem;
            m_AddButton.ToolTipText = StringResource.Singleton.GetString("ServerList_Toolbar_New");
            m_AddButton.Tag = ToolbarButtonAction.Add;

            this.m_DeleteButton = new System.Windows.Forms.ToolBarButton();
            this.m_DeleteButton.ImageIndex = (int)Images.Deletesever;
            this.m_DeleteButton.ToolTipText = StringResource.Singleton.GetString("ServerList_Toolbar_Delete");
            this.m_DeleteButton.Tag = ToolbarButtonAction.Delete;
            this.m_DeleteButton.Enabled = false;


            this.m_PropertiesButton = new System.Windows.Forms.ToolBarButton();
            this.m_PropertiesButton.ImageIndex = (int)Images.TechProperties;
            this.m_PropertiesButton.ToolTipText = StringResource.Singleton.GetString("ServerList_Toolbar_Properties");
            this.m_PropertiesButton.Tag = ToolbarButtonAction.Properties;
            this.m_PropertiesButton.Enabled = false;

            System.Windows.Forms.ToolBarButton l_refDefaultButton = new System.Windows.Forms.ToolBarButton();
            l_refDefaultButton.ImageIndex = (int)Images.Default1;
            l_refDefaultButton.ToolTipText = StringResource.Singleton.GetString("ServerList_Toolbar_Default");
            l_refDefaultButton.Tag = ToolbarButtonAction.Default;

            System.Windows.Forms.ToolBarButton l_refDefaultAddButton = new System.Windows.Forms.ToolBarButton();
            l_refDefaultAddButton.ImageIndex = (int)Images.DefaultAdd;
            l_refDefaultAddButton.ToolTipText = StringResource.Singleton.GetString("ServerList_Toolbar_DefaultAdd");
            l_refDefaultAddButton.Tag = ToolbarButtonAction.DefaultAdd;
            
            System.Windows.Forms.ToolBarButton l_refRefreshButton = new System.Windows.Forms.ToolBarButton();
            l_refRefreshButton.ImageIndex = (int)Images.Refresh;
            l_refRefreshButton.ToolTipText = StringResource.Singleton.GetString("Cap_Refresh");
            l_refRefreshButton.Tag = ToolbarButtonAction.Refresh;

            System.Windows.Forms.ToolBarButton l_refHelpButton = new System.Windows.Forms.ToolBarButton();
            l_refHelpButton.ImageIndex = (int)Images.Help;
            l_refHelpButton.ToolTipText = StringResource.Singleton.GetString("Cap_Help");
            l_refHelpButton.Tag = ToolbarButtonAction.Help;

            System.Windows.Forms.ToolBarButton l_refDividerButton1 = new System.Windows.Forms.ToolBarButton();
            l_refDividerButton1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            System.Windows.Forms.ToolBarButton l_refDividerButton3 = new System.Windows.Forms.ToolBarButton();
            l_refDividerButton3.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;

            this.tbar.Buttons.Add(m_AddButton);
            this.tbar.Buttons.Add(m_DeleteButton);
            this.tbar.Buttons.Add(m_PropertiesButton);
            this.tbar.Buttons.Add(l_refDividerButton1);
            this.tbar.Buttons.Add(l_refDefaultButton);
            this.tbar.Buttons.Add(l_refDefaultAddButton);

            this.tbar.Buttons.Add(l_refDividerButton3);
            this.tbar.Buttons.Add(l_refRefreshButton);
            this.tbar.Buttons.Add(l_refHelpButton);

            this.SetButtonsState();
        }

        /// <summary>
        /// Fills the list with data and set button states.
        /// </summary>
        private void LoadData()
        {
            try
            {
                DWFormsUtilities.SetClientBusy();
                this.lvwServerNames.Items.Clear();
                foreach (var process in DWCoreConfiguration.Singleton.Processes)
                {
                    this.lvwServerNames.Items.Add(this.CreateListViewItem(process));
                }
                this.SetButtonsState();
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
        }

        private ListViewItem CreateListViewItem(AlnoLix.Tools.Configuration.Process process)
        {
            ListViewItem l_refNewItem = new ListViewItem(new string[] { process.Name, process.Description }, (int)Images.ServiceGroup);
            l_refNewItem.Tag = process;
            return l_refNewItem;
        }

        /// <summary>
        /// Updates the description column of the selected items.
        /// </summary>
        private void RefreshSelectedItems()
        {
            foreach (ListViewItem l_refItem in this.lvwServerNames.SelectedItems)
            {
                l_refItem.SubItems[1].Text = (l_refItem.Tag as AlnoLix.Tools.Configuration.Process).Description ;
            }
        }

        private void NewService()
        {
            try
            {
                DWFormsUtilities.SetClientBusy();
                var frmAddServer = new frmAddServer();
                frmAddServer.AllAddedServers = DWCoreConfiguration.Singleton.Processes.Select(p => p.Name).ToList();
                frmAddServer.LoadRunningProcesses();
                if (frmAddServer.ShowDialog() == DialogResult.OK)
                {
                    foreach (string process in frmAddServer.AddedServers)
                    {
                        this.lvwServerNames.Items.Add(CreateListViewItem(DWCoreConfiguration.Singleton.Processes.Add(process)));
                    }
                    this.SaveForm();
                    this.Refresh();
                }
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
        }

        private void SetDefault()
        {
            try
            {
                DWFormsUtilities.SetClientBusy();
                this.lvwServerNames.Items.Clear();
                DWCoreConfiguration.Singleton.Processes.AddDefaults(false);
                foreach (AlnoLix.Tools.Configuration.Process process in DWCoreConfiguration.Singleton.Processes)
                {
                    this.lvwServerNames.Items.Add(CreateListViewItem(process));
                }
                this.SetButtonsState();
                this.SaveForm();
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
        }

        private void DefaultAdd()
        {
            try
            {
                DWFormsUtilities.SetClientBusy();
                this.lvwServerNames.Items.Clear();
                DWCoreConfiguration.Singleton.Processes.AddDefaults(true);
                foreach (AlnoLix.Tools.Configuration.Process process in DWCoreConfiguration.Singleton.Processes)
                {
                    this.lvwServerNames.Items.Add(CreateListViewItem(process));
                }
                this.SetButtonsState();
                this.SaveForm();
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
        }

        private void ServiceProperties()
        {
            if (this.lvwServerNames.SelectedItems.Count == 0)
                return;

            try
            {
                DWFormsUtilities.SetClientBusy();
                var l_refProperties = this.lvwServerNames.SelectedItems[0].Tag as AlnoLix.Tools.Configuration.Process;


                FormMode l_eMode = FormMode.Edit;
                frmNameDescription l_refFrame = new frmNameDescription(StringResource.Singleton.GetString("Ref_Snapin_LocalMachine_ServiceProperties"),
                    l_eMode, SnapinEnvironment.Singleton.NameMaxLength, SnapinEnvironment.Singleton.DescriptionMaxLength, (Icon)null);
                l_refFrame.ObjectName = l_refProperties.Name;
                l_refFrame.ObjectDescription =  l_refProperties.Description;
                if (l_refFrame.ShowDialog() != DialogResult.OK) return;

                l_refProperties.Name = l_refFrame.ObjectName;
                l_refProperties.Description = l_refFrame.ObjectDescription;
                DWCoreConfiguration.Singleton.Processes.Save();
                this.RefreshSelectedItems();
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
        }

        private void DeleteService()
        {
            try
            {
                DWFormsUtilities.SetClientBusy();
                if (this.lvwServerNames.SelectedItems.Count == 0)
                    return;
                foreach (var item in this.lvwServerNames.SelectedItems.Cast<ListViewItem>().ToList())
                {
                    DWCoreConfiguration.Singleton.Processes.Remove((item.Tag as AlnoLix.Tools.Configuration.Process).Name);
                    this.lvwServerNames.Items.Remove(item);
                }
                this.SaveForm();
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
        }

        private void SaveForm()
        {
            try
            {
                DWFormsUtilities.SetClientBusy();
                DWCoreConfiguration.Singleton.Processes.Save();
                try
                {
                    this.m_PersistControlState.SaveControlState();
                }
                catch{}
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
        }

        private void SetButtonsState()
        {
            try
            {
                DWFormsUtilities.SetClientBusy();
                this.m_AddButton.Enabled = true;
                if (this.lvwServerNames.SelectedItems.Count == 0)
                {
                    this.m_PropertiesButton.Enabled = false;
                    this.m_DeleteButton.Enabled = false;
                }
                if (this.lvwServerNames.SelectedItems.Count == 1)
                {
                    this.m_PropertiesButton.Enabled = true;
                    this.m_DeleteButton.Enabled = true;
                }
                if (this.lvwServerNames.SelectedItems.Count > 1)
                {
                    this.m_PropertiesButton.Enabled = false;
                    this.m_DeleteButton.Enabled = true;
                }
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
        }

        private void ShowHelp()
        {
            QuateTo.Controls.HelpProvider.Singleton.ShowHelp(HelpTopics.HomeServerList);
        }

        #endregion

        #region Event Handling

        /// <summary>
        /// Handles the ButtonClick event of the toolbar.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">An ToolBarButtonClickEventArgs object that contains the event data.</param>
        private void tbar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {
            try
            {
                try
                {
                    DWFormsUtilities.SetClientBusy();
                    switch ((ToolbarButtonAction)e.Button.Tag)
                    {
                        case ToolbarButtonAction.Add:
                            this.NewService();
                            break;
                        case ToolbarButtonAction.Delete:
                            this.DeleteService();
                            break;
                        case ToolbarButtonAction.Properties:
                            this.ServiceProperties();
                            break;
                        case ToolbarButtonAction.Default:
                            this.SetDefault();
                            break;
                        case ToolbarButtonAction.DefaultAdd:
                            this.DefaultAdd();
                            break;
                        case ToolbarButtonAction.Refresh:
                            this.LoadData();
                            break;
                        case ToolbarButtonAction.Help:
                            this.ShowHelp();
                            break;
                    }
                }
                catch (Exception err)
                {
                    CommonBox.ShowCritical(SnapinEnvironment.Singleton.ProductName, err.Message, null);
                }
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
        }

        private void lvwServerNames_DoubleClick(object sender, EventArgs e)
        {
            this.ServiceProperties();
        }

        private void lvwServerNames_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.SetButtonsState();
        }

        private void lvwServerNames_SizeChanged(object sender, EventArgs e)
        {
            try
            {
                DWFormsUtilities.SetClientBusy();
                this.lvwServerNames.AdjustColumnWidth();
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
        }

        private void lvwServerNames_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            this.m_refListViewSorter.ColumnIndex = e.Column;
            if (this.m_refListViewSorter.SortAscending) { this.m_refListViewSorter.SortAscending = false; }
            else { this.m_refListViewSorter.SortAscending = true; }

            // Call the sort method to manually sort.
            this.lvwServerNames.Sort();
        }

        private void uscServerList_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            ShowHelp();
        }

        #endregion

        #region Private Enumerations

        private enum ToolbarButtonAction
        {
            Add = 0,
            Delete,
            Properties,
            Default,
            DefaultAdd,
            Refresh,
            Help
        }

        #endregion
    }
}
