/*
 * Builds and manages an MMC scope node that lists log filters in a result list and lets the user
 * add, edit, delete, enable and disable them. The constructors record the parent node, the scope
 * and whether the node shows log-service filters, then call CreateNode to attach a FormNode with
 * its menus and events. The result list and its context menu exist only after the node's show
 * event has run InitializeResultView, so list-dependent code checks or assumes m_refListView is
 * set. Filters come from the Configuration and Filters properties, chosen by scope and by the
 * log-service flag. Edits to filters are followed by Configuration.Save and LoadFilters, which
 * syncs the list with the collection by name and then updates the scope-node menu state.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Ironring.Management.MMC;
using Microsoft.Win32;
using QuateTo.Controls;
using QuateTo.Tools;
using AlnoLix.Controls;
using AlnoLix.Replication;
using AlnoLix.ServerLibrary;
using AlnoLix.Tools;
using AlnoLix.Resource;
using AlnoLix.Tools.Configuration;

namespace AlnoLix.Admin.SnapIn
{
	/// <summary>
	/// Holds no list data of its own: every row's Tag is a Filter from the Filters collection, and
	/// the list is rebuilt from that collection by name.
	/// </summary>
	public class LogFiltersNode
	{
    #region Private Members

    /// <summary>
    /// The node to display the filters
    /// </summary>
    private FormNode m_refFormNode;

    /// <summary>
    ///     The reference to the result view.
    /// </summary>
    private ListView m_refListView = null;

    /// <summary>
    /// The parent node.
    /// </summary>
    BaseNode m_refParentBaseNode = null;

    /// <summary>
    /// True iff the filter should be show on the log service.
    /// </summary>
    private bool m_blnLogServiceFilter;

    /// <summary>
    /// Whether configuration should use the user or machine scope.
    /// </summary>
    private ConfigurationScope m_configurationType;

    /// <summary>
    /// Scope-node menu items for enabling or disabling all filters;
    /// RefreshBaseNodeContextMenuStatus toggles their Enabled state from the filters shown in the
    /// list.
    /// </summary>
    private Ironring.Management.MMC.MenuItem m_refFiltersNode_EnableMenuItem;
    private Ironring.Management.MMC.MenuItem m_refFiltersNode_DisableMenuItem;

    /// <summary>
    /// Result-view context menu items, created in InitializeResultView and shown or hidden per
    /// selection in refResultListView_MenuShowing; they stay null until the view has been shown
    /// once.
    /// </summary>
    private System.Windows.Forms.MenuItem m_refEnableMenuItem;
    private System.Windows.Forms.MenuItem m_refDisableMenuItem;
    private System.Windows.Forms.MenuItem m_refEnableDisableSeparatorMenuItem;
    private System.Windows.Forms.MenuItem m_refDeleteMenuItem;
    private System.Windows.Forms.MenuItem m_refRenameMenuItem;
    private System.Windows.Forms.MenuItem m_refPropertiesMenuItem;
    private System.Windows.Forms.MenuItem m_refDeleteRenameSeparatorMenuItem;
    private System.Windows.Forms.MenuItem m_refPropertiesSeparatorMenuItem;

		#endregion

    #region Constructor

    /// <summary>
    /// Create a new instance.
    /// </summary>
    /// <param name="utilityNode">The parent of thew log filter node.</param>
    /// <param name="configurationType">Whether configuration should use the user or machine scope.</param>
    /// <param name="sDisplayName">The name of this node.</param>
    /// <param name="bLogServiceFilter">True iff the filter should be show on the log service.</param>
    public LogFiltersNode(UtilityNode utilityNode, ConfigurationScope configurationType, string sDisplayName, bool bLogServiceFilter)
    {
      // Exceptions thrown while building, including from CreateNode, are caught and discarded, so
      // the constructor returns even when the node was not added to its parent.
      try
      {
        // Only the parent's BaseNode is kept; the UtilityNode itself is not stored.
        m_refParentBaseNode = utilityNode.BaseNode;

        m_blnLogServiceFilter = bLogServiceFilter;

        m_configurationType = configurationType;

        // Runs last because CreateNode reads m_blnLogServiceFilter and m_configurationType to pick
        // the icon.
        CreateNode(sDisplayName);
      }
      catch (System.Exception)
      {
      }
    }

    /// <summary>
    /// Create a new instance.
    /// </summary>
    /// <param name="utilityNode">The parent of this node.</param>
    /// <param name="sDisplayName">The name of this node.</param>
    /// <param name="bLogServiceFilter">True iff the filter should be show on the log service.</param>
    public LogFiltersNode(UtilityNode utilityNode, string sDisplayName, bool bLogServiceFilter)
    {
      // Same sequence as the other constructor, including discarding any exception.
      try
      {
        m_refParentBaseNode = utilityNode.BaseNode;

        m_blnLogServiceFilter = bLogServiceFilter;

        // This overload always uses the machine scope: the log service reads its filters from the machine's file.
        m_configurationType = ConfigurationScope.Machine;

        // The scope must be set before this call, since CreateNode reads it for the icon.
        CreateNode(sDisplayName);
      }
      catch (System.Exception)
      {
      }
    }

    #endregion

    #region Implementation
    /// <summary>
    /// Creates this node and its associated underlying data.
    /// </summary>
    /// <param name="sDisplayName">The name of this node.</param>
    protected void CreateNode(string sDisplayName)
    {
      // The Tag points back to this object, so code holding only the FormNode can reach this
      // class.
      m_refFormNode = new FormNode(m_refParentBaseNode.Snapin);
      m_refFormNode.Tag = this;

      // Init the display-name
      if (sDisplayName.Length == 0)
      {
        // An empty name falls back to the resource caption; a null name throws on Length, which
        // the calling constructor catches.
        m_refFormNode.DisplayName = StringResource.Singleton.GetString("Cap_Filters");
      }
      else
      {
        m_refFormNode.DisplayName = sDisplayName;
      }

      // The control type is only recorded here; the uscFilterView instance is read later through
      // UserControl in InitializeResultView.
      m_refFormNode.ControlType = typeof(uscFilterView);

      // Set icons
      if (m_blnLogServiceFilter)
      {
        // The log-service flag takes priority over scope: a log-service node gets its icon
        // whatever the scope, and only the rest split into machine or user icons.
        NodeImages.SetIcon(m_refFormNode, Images._32X32_Log_Service_Filters);
      }
      else if (m_configurationType == ConfigurationScope.Machine)
      {
        NodeImages.SetIcon(m_refFormNode, Images._32X32_Filters_System_Scope);
      }
      else
      {
        NodeImages.SetIcon(m_refFormNode, Images._32X32_Filters);
      }

      // Create top menu items
      Ironring.Management.MMC.MenuItem refNewItem = new Ironring.Management.MMC.MenuItem(StringResource.Singleton.GetString("Mnu_Snapin_FiltersRootNode_New"),
                                                                              string.Empty, 
                                                                      new MenuCommandHandler(NewFilterHandler));
      // The New item has no field because its state never changes, unlike the enable and disable
      // items stored below.
      m_refFormNode.AddTopMenuItem(refNewItem);

      m_refFormNode.AddTopMenuItem(Ironring.Management.MMC.MenuItem.CreateSeparator());

      // Kept in a field so RefreshBaseNodeContextMenuStatus can enable or disable it after each
      // reload.
      m_refFiltersNode_EnableMenuItem  = new Ironring.Management.MMC.MenuItem(StringResource.Singleton.GetString("Mnu_Snapin_FiltersRootNode_EnableFilters"),
                                                                        string.Empty, 
                                                                      new MenuCommandHandler(EnableFiltersHandler));
      m_refFormNode.AddTopMenuItem(m_refFiltersNode_EnableMenuItem);

      m_refFiltersNode_DisableMenuItem  = new Ironring.Management.MMC.MenuItem(StringResource.Singleton.GetString("Mnu_Snapin_FiltersRootNode_DisableFilters"),
                                                                        string.Empty, 
                                                                      new MenuCommandHandler(DisableFiltersHandler));
      m_refFormNode.AddTopMenuItem(m_refFiltersNode_DisableMenuItem);

      m_refFormNode.AddTopMenuItem(Ironring.Management.MMC.MenuItem.CreateSeparator());

      // Create baseNode event handler.
      m_refFormNode.OnShowEvent     += new NodeNotificationHandler(OnShowEventHandler);
			// These handlers drive the node's life: show builds and fills the list, double-click
			// opens the new-filter dialog, selecting the node repaints the list.
			m_refFormNode.OnContextHelpEvent += new NodeNotificationHandler(m_refFormNode_OnContextHelpEvent);
      m_refFormNode.OnDblClickEvent += new NodeNotificationHandler(m_refFormNode_OnDblClickEvent);
      m_refFormNode.OnSelectScopeEvent += new NodeNotificationHandler(m_refFormNode_OnSelectScopeEvent);

      // Add this node to the tree node.
      m_refParentBaseNode.AddChild(m_refFormNode);
    }

    /// <summary>
    /// Creates the result view.
    /// </summary>
    protected void InitializeResultView()
    {
      // The busy indicator is cleared in finally so an exception here still leaves the client
      // ready; the exception itself reaches OnShowEventHandler.
      try
      {
        DWFormsUtilities.SetClientBusy();

        // Get reference to the view.
        uscFilterView uscView = (uscFilterView)m_refFormNode.UserControl;

		    // Regular log filters give the view this node's Configuration, while log-service
		    // filters pass only the display name.
		    if(!m_blnLogServiceFilter) 
        {
			    uscView.InitializeLogProperties(this.Configuration, BaseNode.DisplayName);
        }
		    else
        {
			    uscView.InitializeLogServiceProperties(BaseNode.DisplayName);
        }

        // Get reference to the resultlistview and listview.
        ctlResultListView refResultListView = uscView.ResultListView;

        // Create ID for the state registry.
        string sPersistID = (BaseNode.ParentNode.ParentNode.Tag).ToString() + 
                            (BaseNode.ParentNode.Tag).ToString() +
                             refResultListView.ListViewControl.Name;

        // Restore the view state.
        PersistControlState pcsListView = new PersistControlState(sPersistID, refResultListView.ListViewControl, true);
        // Restores saved layout before the columns are rebuilt below.
        pcsListView.RestoreControlState();

        // In-place label editing is turned off, so renaming goes through the menu handler rather
        // than editing the row text.
        refResultListView.ListViewControl.LabelEdit = false;
        
        refResultListView.ContextMenuShowing                     += new ContextMenuShowingHandler(refResultListView_MenuShowing);

        // Setting this field is what lets LoadFilters, RefreshBaseNodeContextMenuStatus and the
        // selection handlers run; before this line they return early or cannot work.
        m_refListView                                             = refResultListView.ListViewControl;

        ListView lvChildren                                       = refResultListView.ListViewControl;
        lvChildren.DoubleClick                                   += new EventHandler(lvw_DoubleClick);

        // Clear removes both items and columns, so each show rebuilds the six columns from
        // scratch.
        lvChildren.Clear();

        // Column order must match CreateListViewItem and RefreshListViewItem: Name, Enabled,
        // Level, Type, IDs, Description at sub-item indexes 0 to 5.
        ColumnHeader chdResult = new ColumnHeader();
			  chdResult.Text = StringResource.Singleton.GetStringWithReplace("Cap_Name");
			  lvChildren.Columns.Add(chdResult);

        chdResult = new ColumnHeader();
			  chdResult.Text = StringResource.Singleton.GetString("Cap_Enabled");
			  lvChildren.Columns.Add(chdResult);

        chdResult = new ColumnHeader();
        chdResult.Text = StringResource.Singleton.GetString("Cap_Level");
        lvChildren.Columns.Add(chdResult);

        chdResult = new ColumnHeader();
        chdResult.Text = StringResource.Singleton.GetString("Cap_Type");
        lvChildren.Columns.Add(chdResult);

        chdResult = new ColumnHeader();
			  chdResult.Text = StringResource.Singleton.GetString("Cap_IDs");
			  lvChildren.Columns.Add(chdResult);

        chdResult = new ColumnHeader();
			  chdResult.Text = StringResource.Singleton.GetStringWithReplace("Cap_Description");
			  lvChildren.Columns.Add(chdResult);

        // Each column gets a sixth of the client width using integer division; a 600-pixel-wide
        // list gives 100 per column, and 605 still gives 100.
        lvChildren.Columns[0].Width = m_refListView.ClientSize.Width / 6;
        lvChildren.Columns[1].Width = m_refListView.ClientSize.Width / 6;
        lvChildren.Columns[2].Width = m_refListView.ClientSize.Width / 6;
        lvChildren.Columns[3].Width = m_refListView.ClientSize.Width / 6;
        lvChildren.Columns[4].Width = m_refListView.ClientSize.Width / 6;
        lvChildren.Columns[5].Width = m_refListView.ClientSize.Width / 6;

        System.Windows.Forms.MenuItem item = null;
        item = new System.Windows.Forms.MenuItem();
        item.Text      = StringResource.Singleton.GetString("Mnu_Snapin_ResultView_Filter_New");
        item.Click    += new EventHandler(Add_MenuItemHandler);
        // MergeOrder values come from the ContextMenuItems declaration order, New being 0 and Help
        // 10, so reordering the enum changes every item's MergeOrder.
        item.MergeOrder = (int) ContextMenuItems.New;
        refResultListView.AddTopMenu(item);

        item = new System.Windows.Forms.MenuItem("-");
        item.MergeOrder = (int) ContextMenuItems.NewSeparator;
        refResultListView.AddTopMenu(item);

        // Enable and Disable are stored so refResultListView_MenuShowing can show the one matching
        // the selection.
        m_refEnableMenuItem = new System.Windows.Forms.MenuItem(StringResource.Singleton.GetString("Mnu_Snapin_ResultView_Filter_Enable"));
        m_refEnableMenuItem.MergeOrder = (int) ContextMenuItems.Enable;
        m_refEnableMenuItem.Click += new EventHandler(Enable_MenuHandler);
        refResultListView.AddTopMenu(m_refEnableMenuItem);

        m_refDisableMenuItem = new System.Windows.Forms.MenuItem(StringResource.Singleton.GetString("Mnu_Snapin_ResultView_Filter_Disable"));
        m_refDisableMenuItem.MergeOrder = (int)ContextMenuItems.Disable;
        m_refDisableMenuItem.Click += new EventHandler(Disable_MenuHandler);
        refResultListView.AddTopMenu(m_refDisableMenuItem);

        m_refEnableDisableSeparatorMenuItem = new System.Windows.Forms.MenuItem("-");
        m_refEnableDisableSeparatorMenuItem.MergeOrder = (int)ContextMenuItems.EnableDisableSeparator;
        refResultListView.AddTopMenu(m_refEnableDisableSeparatorMenuItem);

        m_refDeleteMenuItem = new System.Windows.Forms.MenuItem();
        m_refDeleteMenuItem.Text = StringResource.Singleton.GetStringWithReplace("Mnu_Snapin_ResultView_Filter_Delete");
        m_refDeleteMenuItem.Click += new EventHandler(Delete_MenuItemHandler);
        m_refDeleteMenuItem.MergeOrder = (int)ContextMenuItems.Delete;
        refResultListView.AddTopMenu(m_refDeleteMenuItem);

        m_refRenameMenuItem = new System.Windows.Forms.MenuItem();
        m_refRenameMenuItem.Text = StringResource.Singleton.GetString("Mnu_Snapin_ResultView_Filter_Rename");
        m_refRenameMenuItem.Click += new EventHandler(Rename_MenuItemHandler);
        m_refRenameMenuItem.MergeOrder = (int)ContextMenuItems.Rename;
        refResultListView.AddTopMenu(m_refRenameMenuItem);

        m_refDeleteRenameSeparatorMenuItem = new System.Windows.Forms.MenuItem("-");
        m_refDeleteRenameSeparatorMenuItem.MergeOrder = (int)ContextMenuItems.RenameSeparator;
        refResultListView.AddTopMenu(m_refDeleteRenameSeparatorMenuItem);

        m_refPropertiesMenuItem = new System.Windows.Forms.MenuItem();
        m_refPropertiesMenuItem.Text = StringResource.Singleton.GetStringWithReplace("Mnu_Snapin_ResultView_Filter_Properties");
        // Marks Properties as the default item of the menu, matching the list's double-click,
        // which also opens the properties dialog.
        m_refPropertiesMenuItem.DefaultItem = true;
        m_refPropertiesMenuItem.Click += new EventHandler(Edit_MenuItemHandler);
        m_refPropertiesMenuItem.MergeOrder = (int)ContextMenuItems.Properties;
        refResultListView.AddTopMenu(m_refPropertiesMenuItem);

        m_refPropertiesSeparatorMenuItem = new System.Windows.Forms.MenuItem("-");
        m_refPropertiesSeparatorMenuItem.MergeOrder = (int)ContextMenuItems.PropertiesSeparator;
        refResultListView.AddTopMenu(m_refPropertiesSeparatorMenuItem);

        // Help and New have no fields, so they are never hidden and remain in the menu whatever
        // the selection.
        item = new System.Windows.Forms.MenuItem();
        item.Text = StringResource.Singleton.GetString("Mnu_Snapin_ResultView_Filter_Help");
        item.Click += new EventHandler(Help_MenuItemHandler);
        item.MergeOrder = (int)ContextMenuItems.Help;
        refResultListView.AddTopMenu(item);
      }
      finally
      {
        // Runs even when any earlier step threw, pairing with SetClientBusy above.
        DWFormsUtilities.SetClientReady();
      }
    }

    /// <summary>
    /// The list of context menu items
    /// </summary>
    private enum ContextMenuItems
    {
      /// <summary>
      /// Declaration order sets the numeric MergeOrder given to each result-view menu item.
      /// </summary>
      New,
      NewSeparator,

      Enable,
      Disable,
      EnableDisableSeparator,

      Delete,
      Rename,

      RenameSeparator,

      Properties,

      PropertiesSeparator,

      Help
    }

    /// <summary>
    /// Sub-items follow the column order built in InitializeResultView; the Tag keeps the Filter so
    /// handlers can act on it directly.
    /// </summary>
    private ListViewItem CreateListViewItem(Filter filter)
    {
      return new ListViewItem
             {
        Tag         = filter,
        ImageIndex  = (int)Images._16X16_Filter,
        Text        = filter.Name,
        SubItems    =
                      {
                        StringResource.Singleton.GetString(filter.Enabled ? "Cap_Yes" : "Cap_No"),
                        filter.LogLevel.Caption(),
                        filter.LogType.Caption(),
                        filter.IDs.DisplayName,
                        filter.Description
                      }
      };
    }

    /// <summary>
    /// Updates an existing row in place using fixed sub-item indexes 1 to 5; a Tag that is not a
    /// Filter makes filter null and throws on the first access.
    /// </summary>
    private void RefreshListViewItem(ListViewItem lviItem)
    {
      Filter filter = lviItem.Tag as Filter;

      lviItem.Text           = filter.Name;
      lviItem.SubItems[1].Text = StringResource.Singleton.GetString(filter.Enabled ? "Cap_Yes" : "Cap_No");
      lviItem.SubItems[2].Text = filter.LogLevel.Caption();
      lviItem.SubItems[3].Text = filter.LogType.Caption();
      lviItem.SubItems[4].Text = filter.IDs.DisplayName;
      lviItem.SubItems[5].Text = filter.Description;
    }

    /// <summary>
    /// Does nothing until InitializeResultView has set the list, so a reload before the node is
    /// first shown is skipped.
    /// </summary>
    private void LoadFilters()
    {
      if (m_refListView == null)
      {
        return;
      }

      try
      {
        DWFormsUtilities.SetClientBusy();

        bool bFound = false;
        // First pass updates or adds: each filter is matched to a row by case-insensitive name, so
        // a row "Errors" is refreshed by a filter named "errors" rather than duplicated.
        foreach (Filter filter in this.Filters)
        {
          bFound = false;
          foreach (ListViewItem lviItem in m_refListView.Items)
          {
            if (string.Compare(filter.Name, lviItem.Text, true) == 0)
            {
              RefreshListViewItem(lviItem);
              bFound = true;
              break;
            }
          }

          if (!bFound) 
          {
            m_refListView.Items.Add(CreateListViewItem(filter));
          }
        }

        // Second pass gathers rows whose names no longer match any filter; removal waits until the
        // scan over Items is finished.
        ArrayList refArrayList = new ArrayList();
        foreach (ListViewItem lviItem in m_refListView.Items) 
        {
          bFound = false;
          foreach (Filter filter in this.Filters)
          {
            // Example: rows "A" and "b" with filters "a" and "C" ends with "A" refreshed, "C"
            // added and "b" removed.
            if (string.Compare(filter.Name, lviItem.Text, true) == 0)
            {
              bFound = true;
              break;
            }
          }

          if (!bFound)
          {
            refArrayList.Add(lviItem);
          }
        }

        foreach (ListViewItem lviItem in refArrayList) 
        {
          m_refListView.Items.Remove(lviItem);
        }

        // Runs after the list matches the collection, so the scope menu reflects the reloaded
        // rows.
        RefreshBaseNodeContextMenuStatus();
      }
      finally
      {
        DWFormsUtilities.SetClientReady();
      }
    }

    /// <summary>
    /// Counts enabled and disabled rows by each row's Filter and sets the scope-node Enable all and
    /// Disable all items from those counts.
    /// </summary>
    private void RefreshBaseNodeContextMenuStatus()
    {
      if (m_refListView == null)
      {
        return;
      }

      Int32 nEnabled  = 0;
      Int32 nDisabled = 0;
      foreach (ListViewItem lviItem in m_refListView.Items)
      {
        Filter filter = lviItem.Tag as Filter;

        if (filter.Enabled)
        {
          nEnabled++;
        }
        else
        {
          nDisabled++;
        }
      }

      // Empty list disables both items; all enabled leaves only Disable; all disabled leaves only
      // Enable; a mix, such as 2 of 3 enabled, enables both.
      if (m_refListView.Items.Count == 0) 
      {
        m_refFiltersNode_EnableMenuItem.Enabled  = false;
        m_refFiltersNode_DisableMenuItem.Enabled = false;
      }
      else if (nEnabled == m_refListView.Items.Count)
      {
        m_refFiltersNode_EnableMenuItem.Enabled  = false;
        m_refFiltersNode_DisableMenuItem.Enabled = true;
      }
      else if (nDisabled == m_refListView.Items.Count)
      {
        m_refFiltersNode_EnableMenuItem.Enabled  = true;
        m_refFiltersNode_DisableMenuItem.Enabled = false;
      }
      else
      {
        m_refFiltersNode_EnableMenuItem.Enabled  = true;
        m_refFiltersNode_DisableMenuItem.Enabled = true;
      }
    }

    #region Functions for context menu
    /// <summary>
    /// Sets every selected filter to the given state, then saves and reloads; any error from the
    /// loop, the save or the reload is shown in a message box.
    /// </summary>
    private void SetSelectedFilters(bool enabled)
    {
      try
      {
        DWFormsUtilities.SetClientBusy();

        // check if log service is running fine.
        foreach (ListViewItem item in m_refListView.SelectedItems)
        {
          if (item.Tag is Filter) 
          {
            Filter filter = item.Tag as Filter;
            // Only when enabling a filter of the log-service type is the service contacted;
            // disabling never tests it.
            if (enabled && filter.LogType == AlnoLix.LogAPI.LogType.LogService)
            {
              try
              {
                Configuration.Log.Sinks.LogServiceSink.TestLogService();
              }
              catch (System.Exception exp)
              {
                // A failed test is reported, but the filter is still enabled on the next line and
                // saved with the rest.
                SnapinEnvironment.Singleton.MessageStack.Add(exp);
						    SnapinEnvironment.Singleton.Messages.Error(Strings_Snapin.Error_CouldNotContactLogService);
              }
            }
            filter.Enabled = enabled;
          }
        }
      
        // Saves once after all selected filters are changed, then LoadFilters refreshes the rows
        // and the scope menu.
        Configuration.Save();
        LoadFilters();
      }
      catch (System.Exception exp)
      {
        UIExceptionHandler.ShowMessageBox(exp, null);
      }
      finally
      {
        DWFormsUtilities.SetClientReady();
      }
    }

    [GuiCommand]
    private void NewFilter()
    {
      try
      {
        DWFormsUtilities.SetClientBusy();

        // Add mode passes no filter; the dialog receives this node's Configuration and log-service
        // flag.
        frmLogFilter frmFilter = new frmLogFilter(FormMode.Add, null, Configuration, m_blnLogServiceFilter);
        frmFilter.ShowDialog();
        // Reloads after the dialog closes whatever its result, so the list shows what the dialog
        // left in the collection.
        LoadFilters();
      }
      catch (System.Exception exp)
      {
        SnapinEnvironment.Singleton.MessageStack.Add(exp);
		    SnapinEnvironment.Singleton.Messages.Error(Strings_Snapin.Error_NewFilter);
      }
      finally
      {
        // Reselects this node in the scope tree whether or not the dialog succeeded.
        this.BaseNode.Snapin.SelectScopeNode(BaseNode);
        DWFormsUtilities.SetClientReady();
      }
    }

    [GuiCommand]
    private void FilterProperties()
    {
      // Returns at once with nothing selected; with several selected, only the first is edited.
      if (m_refListView.SelectedItems.Count == 0)
      {
        return;
      }

      // There is no catch here, so an exception from the dialog reaches the caller after the
      // finally block runs.
      try
      {
        DWFormsUtilities.SetClientBusy();

        frmLogFilter frmFilter = new frmLogFilter(FormMode.Edit, m_refListView.SelectedItems[0].Tag as Filter, Configuration, m_blnLogServiceFilter);
        if (frmFilter.ShowDialog() == DialogResult.OK)
        {
          // Only an OK result refreshes the row and the scope menu; the list is not reloaded from
          // the collection.
          RefreshListViewItem(m_refListView.SelectedItems[0]); 
          RefreshBaseNodeContextMenuStatus();
        }
      }
      finally
      {
        this.BaseNode.Snapin.SelectScopeNode(BaseNode);
        DWFormsUtilities.SetClientReady();
      }
    }

    [GuiCommand]
    private void DeleteFilter()
    {
      if (m_refListView.SelectedItems.Count == 0)
      {
        return;
      }

      // Asks once for the whole selection; any answer but Yes leaves everything untouched.
      if (SnapinEnvironment.Singleton.Messages.Question(Strings_Snapin.Question_DeleteFilters) != QuestionResult.Yes)
        return;

      try
      {
        DWFormsUtilities.SetClientBusy(); 

        // Removes every selected row's Filter from the collection; the rows themselves go when
        // LoadFilters finds no matching name.
        foreach (ListViewItem item in m_refListView.SelectedItems)
        {
          Filters.Remove(item.Tag as Filter);
        }

        // Save and reload each have their own catch, so a failed save still reloads the list and
        // each failure shows its own message.
        try 
        {
          Configuration.Save();
        } 
        catch (System.Exception exp)
        {
          SnapinEnvironment.Singleton.MessageStack.Add(exp);
		      SnapinEnvironment.Singleton.Messages.Error(Strings_Snapin.Error_SaveConfiguration, Configuration.Source);
        }

        try 
        {
          LoadFilters();
        } 
        catch (System.Exception exp)
        {
          SnapinEnvironment.Singleton.MessageStack.Add(exp);
		      SnapinEnvironment.Singleton.Messages.Error(Strings_Snapin.Error_ListFilters);
        }
      }
      finally
      {
        DWFormsUtilities.SetClientReady();
      }
    }

    /// <summary>
    /// Enables every filter in the collection, not just the rows shown or selected; no log-service
    /// test is made here, unlike SetSelectedFilters.
    /// </summary>
    [GuiCommand]
    private void EnableAllFilters()
    {
      try
      {
        DWFormsUtilities.SetClientBusy();

        // Set filters to enabled.
        foreach (Filter filter in Filters)
        {
          filter.Enabled = true;
        }

        // save & reload
        Configuration.Save();
        // Reload leaves Enable all greyed out and Disable all active once every row is enabled.
        LoadFilters();
      }
      catch (System.Exception exp)
      {
        UIExceptionHandler.ShowMessageBox(exp, null);
      }
      finally
      {
        DWFormsUtilities.SetClientReady();
      }
    }

    /// <summary>
    /// Mirrors EnableAllFilters, clearing Enabled on every filter before a single save and reload.
    /// </summary>
    [GuiCommand]
    private void DisableAllFilters()
    {
      try
      {
        DWFormsUtilities.SetClientBusy();

        // set filters to disbled.
        foreach (Filter filter in Filters)
        {
          filter.Enabled = false;
        }

        // save & reload
        Configuration.Save();
        LoadFilters();
      }
      catch (System.Exception exp)
      {
        UIExceptionHandler.ShowMessageBox(exp, null);
      }
      finally
      {
        DWFormsUtilities.SetClientReady();
      }
    }

    /// <summary>
    /// A null Label means the edit was cancelled, so the edit is cancelled and nothing changes.
    /// </summary>
    [GuiCommand]
    private void RenameFilter(LabelEditEventArgs item)
    {
      if (item.Label == null)
      {
        item.CancelEdit = true;
        return;
      }

      // The row is found by the index in the event arguments, and its Tag gives the filter to
      // rename.
      Filter refFilter = m_refListView.Items[item.Item].Tag as Filter;

      // Check the filter exists.
      if (refFilter.Name != item.Label && Filters[item.Label] != null)
      {
        SnapinEnvironment.Singleton.Messages.Information(Strings_Controls.Error_NameAlreadyExists);
        item.CancelEdit = true;
        return;
      }

      // The new name is applied in memory before saving; if the save fails, an error is shown but
      // the name stays changed.
      refFilter.Name = item.Label;

      // Save the configuration.
      try
      {
        Configuration.Save();
      }
      catch (System.Exception exp)
      {
        SnapinEnvironment.Singleton.MessageStack.Add(exp);
		    SnapinEnvironment.Singleton.Messages.Error(Strings_Snapin.Error_SaveConfiguration, Configuration.Source);
      }
    }
    #endregion

    #region Properties
    /// <summary>
    /// Returns the configuration that should be used when accessing the filters.
    /// Note that whether a user or machine configuration is supplied and returned
    /// depends upon the ConfigurationScope.Machine flag.
    /// </summary>
    /// <value>
    /// The configuration whose filters should be used.
    /// </value>
    public AlnoLix.Tools.Configuration.IRepositoryConfiguration Configuration
    {
      // The scope field picks machine or user configuration from the DWCoreConfiguration
      // singleton.
      get
      {
        // Any scope other than Machine or User yields null, and callers that use Configuration
        // would then throw.
        switch(m_configurationType) 
        {
          case (ConfigurationScope.Machine):
            return AlnoLix.Tools.Configuration.DWCoreConfiguration.Singleton.MachineConfiguration;

          case (ConfigurationScope.User):
            return AlnoLix.Tools.Configuration.DWCoreConfiguration.Singleton.UserConfiguration;

          default:
            return null;
        }
      }
    }

    /// <summary>
    /// Exposes the FormNode as a BaseNode; it is null if CreateNode did not get past its first
    /// line.
    /// </summary>
    public BaseNode BaseNode
    {
      get
      {
        return m_refFormNode;
      }
    }

    /// <summary>
    /// Return the filter collection.
    /// </summary>
    internal Filters Filters
    {
      // Log-service nodes read the LogService section, other nodes the Log section, both from the
      // scope chosen by Configuration.
      get
      {
        if (!m_blnLogServiceFilter)
        {
          return Configuration.Log.Filters;
        }
        else
        {
          return Configuration.LogService.Filters;
        }  
      }
    }
    #endregion

    #region Events

    /// <summary>
    /// Repaints the list when the node is selected again; skipped until the view has been built.
    /// </summary>
    private void m_refFormNode_OnSelectScopeEvent(object sender, NodeEventArgs args)
    {
      if (m_refListView != null) 
        m_refListView.Refresh();
    }

    /// <summary>
    /// Event handler
    /// </summary>
    /// <param name="args">The action context.</param>
    private void OnShowEventHandler(object sender, NodeEventArgs args)
    {
      // Builds the view before loading because LoadFilters returns early while m_refListView is
      // still null.
      try
      {
        InitializeResultView();
        LoadFilters();
      }
      catch (System.Exception exp)
      {
        // Any failure in building or filling is logged to the message stack and shown as a list
        // error.
        SnapinEnvironment.Singleton.MessageStack.Add(exp);
		    SnapinEnvironment.Singleton.Messages.Error(Strings_Snapin.Error_ListFilters);
      }
    }

    private void m_refFormNode_OnContextHelpEvent(object sender, NodeEventArgs args)
    {
			// Help topic depends on the log-service flag; the result-view menu uses a separate
			// pair of topics.
			if (m_blnLogServiceFilter)
      {
        QuateTo.Controls.HelpProvider.Singleton.ShowHelp(HelpTopics.LSNSFTV);
      }
      else
      {
        QuateTo.Controls.HelpProvider.Singleton.ShowHelp(HelpTopics.LSFTV);
      }
    }

    private void m_refFormNode_OnDblClickEvent(object sender, NodeEventArgs args)
    {
      // Double-clicking the scope node opens the new-filter dialog, not the properties of a row.
      NewFilter();
    }

    /// <summary>
    /// New menu handler.
    /// </summary>
    /// <param name="sender">Sender</param>
    /// <param name="baseNode">BaseNode event came from.</param>
    private void NewFilterHandler(object sender, BaseNode baseNode)
    {
      // Create new instance
      NewFilter();
    }

    /// <summary>
    /// Both scope-node handlers ignore their arguments and act on the whole collection.
    /// </summary>
    private void EnableFiltersHandler(object sender, BaseNode baseNode)
    {
      EnableAllFilters();
    }

    private void DisableFiltersHandler(object sender, BaseNode baseNode)
    {
      DisableAllFilters();
    }

    /// <summary>
    /// Menu event handler for result view.
    /// </summary>
    private void refResultListView_MenuShowing(object sender, EventArgs e)
    {
      // Every selection-dependent item is hidden first, so with nothing selected only New, its
      // separator and Help remain.
      try
      {
        DWFormsUtilities.SetClientBusy();

        m_refEnableMenuItem.Visible  = false;
        m_refDisableMenuItem.Visible = false;
        m_refEnableDisableSeparatorMenuItem.Visible = false;
        m_refRenameMenuItem.Visible  = false;
        m_refDeleteMenuItem.Visible  = false;
        m_refDeleteRenameSeparatorMenuItem.Visible = false;
        m_refPropertiesMenuItem.Visible     = false;
        m_refPropertiesSeparatorMenuItem.Visible    = false;

        // One selected row shows exactly one of Enable or Disable, the opposite of its state, plus
        // Rename, Delete and Properties.
        if (m_refListView.SelectedItems.Count == 1)
        {
          m_refEnableMenuItem.Visible  = (m_refListView.SelectedItems[0].Tag as Filter).Enabled == false;
          m_refDisableMenuItem.Visible = !m_refEnableMenuItem.Visible;
          m_refEnableDisableSeparatorMenuItem.Visible = true;
          m_refRenameMenuItem.Visible  = true;
          m_refDeleteMenuItem.Visible  = true;
          m_refDeleteRenameSeparatorMenuItem.Visible = true;
          m_refPropertiesMenuItem.Visible     = true;
          m_refPropertiesSeparatorMenuItem.Visible    = true;
        }
        else if (m_refListView.SelectedItems.Count > 1)
        {
          Int32 nEnabled  = 0;
          Int32 nDisabled = 0;

          foreach (ListViewItem lviItem in m_refListView.SelectedItems)
          {
            if ((lviItem.Tag as Filter).Enabled)
            {
              nEnabled++;
            }
            else
            {
              nDisabled++;
            }
          }

          // Example: three selected with one enabled is a mix, so both Enable and Disable appear.
          if (nEnabled == m_refListView.SelectedItems.Count)
          {
            m_refEnableMenuItem.Visible  = false;
            m_refDisableMenuItem.Visible = true;
          }
          else if (nDisabled == m_refListView.SelectedItems.Count)
          {
            m_refEnableMenuItem.Visible  = true;
            m_refDisableMenuItem.Visible = false;
          }
          else
          {
            m_refEnableMenuItem.Visible  = true;
            m_refDisableMenuItem.Visible = true;
          }
          m_refEnableDisableSeparatorMenuItem.Visible = true;
          m_refDeleteMenuItem.Visible  = true;
          m_refDeleteRenameSeparatorMenuItem.Visible = true;
        }
      }
      finally
      {
        DWFormsUtilities.SetClientReady();
      }
    }

    private void refResultListView_LabelEdit(object sender, LabelEditEventArgs e)
    {
      // Opens the properties dialog for the first selected row.
      FilterProperties();
    }

    /// <summary>
    ///		Item has been double clicked.
    /// </summary>
    /// <param name="sender">The coming object.</param>
    /// <param name="e">Event arguments.</param>
    private void lvw_DoubleClick(object sender, EventArgs e)
    {
      // Double-clicking a row opens its properties, the same as the default Properties menu item.
      FilterProperties();
    }

    /// <summary>
    ///		Event handler for add menu.
    /// </summary>
    private void Add_MenuItemHandler(object sender, EventArgs e)
    {
      // Shares NewFilter with the scope-node menu and double-click, so all three reload and
      // reselect the node the same way.
      NewFilter();
    }

    private void Enable_MenuHandler(object sender, EventArgs e)
    {
      // Enabling goes through SetSelectedFilters, which tests the log service for log-service-type
      // filters.
      SetSelectedFilters(true);
    }

    private void Disable_MenuHandler(object sender, EventArgs e)
    {
      // Disabling skips the log-service test and only clears Enabled on each selected filter.
      SetSelectedFilters(false);
    }

    /// <summary>
    ///		Event handler for edit menu.
    /// </summary>
    private void Edit_MenuItemHandler(object sender, EventArgs e)
    {
      // Edits only the first selected row, as FilterProperties does for every caller.
      FilterProperties();
    }

    /// <summary>
    ///		Event handler for delete menu.
    /// </summary>
    private void Delete_MenuItemHandler(object sender, EventArgs e)
    {
      // Confirms before removing every selected filter, then saves and reloads.
      DeleteFilter();
    }

    /// <summary>
    ///		Event handler for rename menu.
    /// </summary>
    private void Rename_MenuItemHandler(object sender, EventArgs e)
    {
      // Routes to FilterProperties, so the properties dialog opens.
      FilterProperties();
    }

    /// <summary>
    ///		Event handler for help menu.
    /// </summary>
    private void Help_MenuItemHandler(object sender, EventArgs e)
    {
      // Result-view help uses different topics from the scope-node context help, again chosen by
      // the log-service flag.
      if (m_blnLogServiceFilter)
      {
        QuateTo.Controls.HelpProvider.Singleton.ShowHelp(HelpTopics.LSNSFRV);
      }
      else
      {
        QuateTo.Controls.HelpProvider.Singleton.ShowHelp(HelpTopics.LSFRV);
      }
    }
    #endregion

    #endregion
  }
}
