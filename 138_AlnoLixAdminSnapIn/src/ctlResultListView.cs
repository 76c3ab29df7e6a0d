using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;
using AlnoLix.Resource;
using AlnoLix.Tools;
using QuateTo.Tools;
using QuateTo.Resources;
using QuateTo.Controls;
using AlnoLix.Controls;

namespace AlnoLix.Admin.SnapIn
{
    /// <summary>
    /// The ctl result list view.
    /// </summary>
    public class ctlResultListView : UserControl
    {
        /// <summary>
        /// The components.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.ListView lvwResult;
        private System.Windows.Forms.ContextMenu cmnuResult;
        /// <summary>
        /// Separator made from the "-" text. Its MergeOrder of 100 keeps it between the merged
        /// commands and the View submenu.
        /// </summary>
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem mnuView;
        private System.Windows.Forms.MenuItem mnuLargeIcon;
        private System.Windows.Forms.MenuItem mnuSmallIcon;
        private System.Windows.Forms.MenuItem mnuList;
        private System.Windows.Forms.MenuItem mnuDetail;
        private System.Windows.Forms.ContextMenu cmnuTopCommands;

        /// <summary>
        /// The m_ref list view sorter.
        /// </summary>
        private AlnoLix.Controls.ListViewItemSorter m_refListViewSorter;

        /// <summary>
        /// This event will be raised when adding a label for any item in the list.
        /// </summary>
        public event LabelEditHandler LabelEdit;

        /// <summary>
        /// This event will be raised when showing a context menu.
        /// </summary>
        public event ContextMenuShowingHandler ContextMenuShowing; 

        /// <summary>
        /// Initializes a new instance of the <see cref="ctlResultListView"/> class.
        /// </summary>
        public ctlResultListView()
        {
            InitializeComponent();
            // Assigning the sorter makes the ListView order its items through it. Later changes to
            // the sorter's column or direction take effect only when Sort is called.
            m_refListViewSorter = new AlnoLix.Controls.ListViewItemSorter(0, true);
            lvwResult.ListViewItemSorter = m_refListViewSorter;
        }

        /// <summary>
        /// Refreshes the list view when it gets the focus.
        /// </summary>
        /// <param name="sender">
        /// </param>
        /// <param name="e">
        /// </param>
        private void lvwResult_Enter(object sender, EventArgs e)
        {
            this.lvwResult.Refresh();
        }

        /// <summary>
        /// Refreshes the list view when it loses the focus.
        /// </summary>
        /// <param name="sender">
        /// </param>
        /// <param name="e">
        /// </param>
        private void lvwResult_Leave(object sender, EventArgs e)
        {
            this.lvwResult.Refresh();
        }

        /// <summary>
        /// Refreshes the list view after its layout changes.
        /// </summary>
        /// <param name="sender">
        /// </param>
        /// <param name="e">
        /// </param>
        private void lvwResult_Layout(object sender, LayoutEventArgs e)
        {
            this.lvwResult.Refresh();
        }

        /// <summary>
        /// Refreshes the list view when the mouse enters it.
        /// </summary>
        /// <param name="sender">
        /// </param>
        /// <param name="e">
        /// </param>
        private void lvwResult_MouseEnter(object sender, EventArgs e)
        {
            this.lvwResult.Refresh();
        }

        /// <summary>
        /// Switches the view to large icons.
        /// </summary>
        /// <param name="sender">
        /// </param>
        /// <param name="e">
        /// </param>
        private void mnuLargeIcon_Click(object sender, EventArgs e)
        {
            this.lvwResult.View = View.LargeIcon;
        }

        /// <summary>
        /// Switches the view to small icons.
        /// </summary>
        /// <param name="sender">
        /// </param>
        /// <param name="e">
        /// </param>
        private void mnuSmallIcon_Click(object sender, EventArgs e)
        {
            this.lvwResult.View = View.SmallIcon;
        }

        /// <summary>
        /// Switches the view to a list.
        /// </summary>
        /// <param name="sender">
        /// </param>
        /// <param name="e">
        /// </param>
        private void mnuList_Click(object sender, System.EventArgs e)
        {
            this.lvwResult.View = View.List;
        }

        /// <summary>
        /// Switches the view to details.
        /// </summary>
        /// <param name="sender">
        /// </param>
        /// <param name="e">
        /// </param>
        private void mnuDetail_Click(object sender, System.EventArgs e)
        {
            this.lvwResult.View = View.Details;
        }

        /// <summary>
        /// The mnu large icon_ popup.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void mnuLargeIcon_Popup(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// The mnu view_ popup.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void mnuView_Popup(object sender, EventArgs e)
        {
            // Clicking a view item changes View but never sets Checked, so the radio marks are
            // rebuilt from the current view each time the View submenu opens. A view outside these
            // four, such as Tile, leaves the marks as they were.
            switch (this.lvwResult.View)
            {
                case View.LargeIcon:
                    this.mnuLargeIcon.Checked = true;
                    this.mnuSmallIcon.Checked = false;
                    this.mnuList.Checked = false;
                    this.mnuDetail.Checked = false;
                    break;
                case View.SmallIcon:
                    this.mnuLargeIcon.Checked = false;
                    this.mnuSmallIcon.Checked = true;
                    this.mnuList.Checked = false;
                    this.mnuDetail.Checked = false;
                    break;
                case View.List:
                    this.mnuLargeIcon.Checked = false;
                    this.mnuSmallIcon.Checked = false;
                    this.mnuList.Checked = true;
                    this.mnuDetail.Checked = false;
                    break;
                case View.Details:
                    this.mnuLargeIcon.Checked = false;
                    this.mnuSmallIcon.Checked = false;
                    this.mnuList.Checked = false;
                    this.mnuDetail.Checked = true;
                    break;
            }
        }

        /// <summary>
        /// This event will be fired after clicking on a single column header in the view.
        /// </summary>
        /// <param name="sender">
        /// </param>
        /// <param name="e">
        /// </param>
        private void lvwResult_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Sort by the clicked column and toggle the sort order.
            this.m_refListViewSorter.ColumnIndex = e.Column;
            // The direction flips on every click, even when a different column is clicked.
            // Example: with column 0 sorted ascending, a click on column 2 sorts column 2
            // descending.
            if (m_refListViewSorter.SortAscending)
            {
                m_refListViewSorter.SortAscending = false;
            }
            else
            {
                m_refListViewSorter.SortAscending = true;
            }
            // Changing the sorter's properties does not reorder the items by itself.
            this.lvwResult.Sort();
        }

        /// <summary>
        /// This event will be fired after editing an item's label.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lvwResult_AfterLabelEdit(object sender, LabelEditEventArgs e)
        {
            // Raised after the user finishes editing. e.Label is null when the edit ends without a
            // change, and a handler can set e.CancelEdit to reject the new name.
            if (this.LabelEdit != null)
                this.LabelEdit(this, e);
        }

        /// <summary>
        /// The initialize.
        /// </summary>
        public void Initialize()
        {
            // Must be called after construction: until then the list has no image lists and the
            // menus show their design-time names, such as "mnuView".
            ListViewControl.SmallImageList = ImageManager.Singleton.ImageList;
            ListViewControl.LargeImageList = ImageManager.Singleton.GetImageList(2); // the 32-pixel images

            this.lvwResult.Parent = this;

            Localize();
        }

        /// <summary>
        /// The add top menu.
        /// </summary>
        /// <param name="mnuItem">
        /// The mnu item.
        /// </param>
        public void AddTopMenu(MenuItem mnuItem)
        {
            // Only one top command is kept in cmnuTopCommands. Merged items are placed by
            // MergeOrder, so items with a lower MergeOrder, such as the default 0, appear above
            // the separator (100) and the View submenu (101).
            this.cmnuTopCommands.MenuItems.Clear();
            this.cmnuTopCommands.MenuItems.Add(mnuItem);
            cmnuResult.MergeMenu(this.cmnuTopCommands);
        }

        /// <summary>
        /// The localize.
        /// </summary>
        protected void Localize()
        {
            mnuView.Text = StringResource.Singleton.GetString("Mnu_Snapin_ResultView_View");
            mnuLargeIcon.Text = StringResource.Singleton.GetString("Mnu_Snapin_ResultView_LargeIcons");
            mnuSmallIcon.Text = StringResource.Singleton.GetString("Mnu_Snapin_ResultView_SmallIcons");
            mnuList.Text = StringResource.Singleton.GetString("Mnu_Snapin_ResultView_List");
            mnuDetail.Text = StringResource.Singleton.GetString("Mnu_Snapin_ResultView_Details");
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">
        /// The disposing.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code generated by the Windows Form Designer

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lvwResult = new System.Windows.Forms.ListView();
            this.cmnuResult = new System.Windows.Forms.ContextMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.mnuView = new System.Windows.Forms.MenuItem();
            this.mnuLargeIcon = new System.Windows.Forms.MenuItem();
            this.mnuSmallIcon = new System.Windows.Forms.MenuItem();
            this.mnuList = new System.Windows.Forms.MenuItem();
            this.mnuDetail = new System.Windows.Forms.MenuItem();
            this.cmnuTopCommands = new System.Windows.Forms.ContextMenu();
            this.SuspendLayout();
            // 
            // lvwResult
            // 
            this.lvwResult.BackColor = System.Drawing.SystemColors.Window;
            this.lvwResult.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lvwResult.ContextMenu = this.cmnuResult;
            this.lvwResult.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvwResult.FullRowSelect = true;
            this.lvwResult.HideSelection = false;
            this.lvwResult.LabelEdit = true;
            this.lvwResult.Location = new System.Drawing.Point(0, 0);
            this.lvwResult.Name = "lvwResult";
            this.lvwResult.Size = new System.Drawing.Size(496, 464);
            this.lvwResult.TabIndex = 0;
            this.lvwResult.UseCompatibleStateImageBehavior = false;
            this.lvwResult.View = System.Windows.Forms.View.Details;
            this.lvwResult.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.lvwResult_AfterLabelEdit);
            this.lvwResult.Layout += new System.Windows.Forms.LayoutEventHandler(this.lvwResult_Layout);
            this.lvwResult.Leave += new System.EventHandler(this.lvwResult_Leave);
            this.lvwResult.Enter += new System.EventHandler(this.lvwResult_Enter);
            this.lvwResult.MouseEnter += new System.EventHandler(this.lvwResult_MouseEnter);
            this.lvwResult.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvwResult_ColumnClick);
            // 
            // cmnuResult
            // 
            this.cmnuResult.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem1,
            this.mnuView});
            this.cmnuResult.Popup += new System.EventHandler(this.cmnuResult_Popup);
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 0;
            this.menuItem1.MergeOrder = 100;
            this.menuItem1.Text = "-";
            // 
            // mnuView
            // 
            this.mnuView.Index = 1;
            this.mnuView.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuLargeIcon,
            this.mnuSmallIcon,
            this.mnuList,
            this.mnuDetail});
            this.mnuView.MergeOrder = 101;
            this.mnuView.RadioCheck = true;
            this.mnuView.Text = "mnuView";
            this.mnuView.Popup += new System.EventHandler(this.mnuView_Popup);
            // 
            // mnuLargeIcon
            // 
            this.mnuLargeIcon.Index = 0;
            this.mnuLargeIcon.MergeOrder = 101;
            this.mnuLargeIcon.RadioCheck = true;
            this.mnuLargeIcon.Text = "mnuLargeIcon";
            this.mnuLargeIcon.Popup += new System.EventHandler(this.mnuLargeIcon_Popup);
            this.mnuLargeIcon.Click += new System.EventHandler(this.mnuLargeIcon_Click);
            // 
            // mnuSmallIcon
            // 
            this.mnuSmallIcon.Index = 1;
            this.mnuSmallIcon.MergeOrder = 102;
            this.mnuSmallIcon.RadioCheck = true;
            this.mnuSmallIcon.Text = "mnuSmallIcon";
            this.mnuSmallIcon.Click += new System.EventHandler(this.mnuSmallIcon_Click);
            // 
            // mnuList
            // 
            this.mnuList.Index = 2;
            this.mnuList.MergeOrder = 103;
            this.mnuList.RadioCheck = true;
            this.mnuList.Text = "mnuList";
            this.mnuList.Click += new System.EventHandler(this.mnuList_Click);
            // 
            // mnuDetail
            // 
            this.mnuDetail.Index = 3;
            this.mnuDetail.MergeOrder = 104;
            this.mnuDetail.RadioCheck = true;
            this.mnuDetail.Text = "mnuDetail";
            this.mnuDetail.Click += new System.EventHandler(this.mnuDetail_Click);
            // 
            // ctlResultListView
            // 
            this.Controls.Add(this.lvwResult);
            this.MinimumSize = new System.Drawing.Size(300, 0);
            this.Name = "ctlResultListView";
            this.Size = new System.Drawing.Size(496, 464);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Gets list view control.
        /// </summary>
        public ListView ListViewControl
        {
            get
            {
                // Returns the inner ListView itself; callers add columns and items through it.
                return this.lvwResult;
            }
        }

        /// <summary>
        /// Gets top context menu.
        /// </summary>
        public ContextMenu TopContextMenu
        {
            get
            {
                return this.cmnuResult;
            }
        }

        /// <summary>
        /// Sets a value indicating whether show context menu.
        /// </summary>
        public bool ShowContextMenu
        {
            set
            {
                // Without a menu, a right-click shows nothing and ContextMenuShowing is not
                // raised. Setting true restores cmnuResult along with any merged commands.
                if (value)
                {
                    this.lvwResult.ContextMenu = TopContextMenu;
                }
                else
                {
                    this.lvwResult.ContextMenu = null;
                }
            }
        }

        private void cmnuTopCommands_Popup(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// cmnuResult_Popup() event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmnuResult_Popup(object sender, EventArgs e)
        {
            // Raised from Popup, before the menu is displayed, so subscribers can enable or hide
            // items for the current selection.
            if (this.ContextMenuShowing != null)
            this.ContextMenuShowing(this, new EventArgs());
        }

    }
}
