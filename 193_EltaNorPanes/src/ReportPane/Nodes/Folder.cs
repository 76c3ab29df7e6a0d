/*
 * Shows one IFolder as a node in the report pane tree. It supplies the node's text, icon, tooltip,
 * sort order and children (subfolders first, then reports). It also provides the commands for the
 * node, enabled by the folder's permissions, and handles adding, renaming and deleting. Each
 * instance subscribes to its folder's model events when it is built, and it must unsubscribe
 * before it is refreshed or deleted. AddFolder and DoAddReport set addInfo, which CanAddNode,
 * DoAddNode and GetErrorMessage later read to decide between a folder and a report. When a child
 * is added, saveStructure and loadStructure keep the expanded state of the subtree across a
 * rebuild, using TreeNodeWithOpenProperty snapshots.
 */
namespace EltaNor.Panes.ReportPane.Nodes
{
  using System;
  using System.Collections.Generic;
  using System.Threading;
  using System.Windows.Forms;
  using QuateTo.Controls;
  using QuateTo.Tools;
  using AlnoLix.ObjectModel;
  using QuaneRa.Executor;
  using QuaneRaControls;
  using EltaNor.Common;
  using EltaNor.Common.Exceptions;
  using EltaNor.Controls;
  using EltaNor.Forms;
  using EltaNor.ObjectModel;
  using EltaNor.ObjectModel.Events;
  using EltaNor.ObjectProperties;
  using EltaNor.ObjectProperties.Common;
  using EltaNor.Panes.Resources;

  class Folder : ReportPaneObject<IFolder>
  {
    #region Members

    /// <summary>
    /// Says whether the next add makes a folder or a report. Default has AddingFolder false, so an
    /// add not started by AddFolder creates a report.
    /// </summary>
    private FolderAddNodeInfo addInfo;

    #endregion

    #region Constructor

    public Folder(IFolder folder)
      : base(folder)
    {
      addInfo = FolderAddNodeInfo.Default;
      // Every Folder, including those built in GetChildren, listens to its model at once, so the
      // handlers must be removed with UnsubscribeEvents before the node is refreshed or dropped.
      SubscribeEvents();
    }

    #endregion

    #region Properties

    protected override Enum PaneObjectType
    {
      get { return ReportPaneObjectType.Folder; }
    }

    #endregion

    #region Methods

    protected override string GetNodeText()
    {
      try
      {
        // Reading the name throws NullReferenceException once DoDeleteNode has set inner to null;
        // the node then shows empty text.
        return inner.LocalizedName;
      }
      catch (NullReferenceException)
      {
        return string.Empty;
      }
    }

    protected override Images GetNodeIcon(IconType icon)
    {
      // Selected states use the open variant of the icon. Deleted folders show a recycle bin,
      // SystemBuiltInReport and Local folders show a data source, and every other type shows a
      // plain folder.
      if (icon == IconType.SelectedImage || icon == IconType.SelectedImageUnfocused)
      {
        if (inner.FolderType == FolderTypeEnum.Deleted)
          return Images.RecycleBinOpened;
        else if (inner.FolderType == FolderTypeEnum.SystemBuiltInReport || inner.FolderType == FolderTypeEnum.Local)
          return Images.openDataSource;
        return Images.openFolder;
      }

      if (inner.FolderType == FolderTypeEnum.Deleted)
        return Images.RecycleBinClosed;
      else if (inner.FolderType == FolderTypeEnum.SystemBuiltInReport || inner.FolderType == FolderTypeEnum.Local)
        return Images.dataSource;
      return Images.closedFolder;
    }

    protected override string GetNodeTooltip()
    {
      // Deleted folders show no tooltip, so their description is never read.
      if (inner.IsDeleted)
        return string.Empty;
      return inner.Description;
    }

    protected override bool CanHaveChildren()
    {
      return true;
    }

    protected override IEnumerator<ITreeItemData> GetChildren()
    {
      // Enumeration is lazy and builds a new Folder for each subfolder on every call, and each new
      // Folder subscribes to its model's events in its constructor.
      foreach (IFolder folder in inner.Folders)
        yield return new Folder(folder);

      foreach (IReport report in inner.Reports)
        yield return ReportBase.CreateReport(report);
    }

    protected override int Compare(PaneObject<ReportPaneDocument, ReportPaneCommands> other)
    {
      // Folders compare by localized name, case-sensitive, in the current UI culture. A report
      // always returns -1, so folders sort before reports, and any other provider compares equal.
      if (other is Folder)
      {
        Folder f = other as Folder;
        return string.Compare(GetNodeText(), f.GetNodeText(), false, System.Threading.Thread.CurrentThread.CurrentUICulture);
      }

      if (other is ReportBase)
        return -1;

      return 0;
    }

    protected override bool OnRefreshNode()
    {
      try
      {
        // This folder's handlers and those of all child providers are detached before
        // inner.Refresh, so old child objects no longer call back into the tree. The folder then
        // subscribes again to the refreshed model.
        UnsubscribeEvents(true);

        // clear doc's loaded reports etc
        foreach (ITreeNodeExt2 node in treeNode.GetChilds(true))
        {
          Folder folder = node.Provider as Folder;
          if (folder != null)
            folder.UnsubscribeEvents(true);

          ReportBase report = node.Provider as ReportBase;
          if (report != null)
            report.UnsubscribeEvents();
        }

        inner.Refresh();
        SubscribeEvents();
      }
      catch { }

      // Any exception in the refresh is swallowed. The result depends only on whether the folder
      // is now deleted, and false is returned for a deleted folder.
      return !inner.IsDeleted;
    }

    protected override ListViewCommands OnNodeDoubleClicked()
    {
      return ListViewCommands.Expand;
    }

    protected override void RegisterMenuCommands(ICommandRegistrator<ReportPaneCommands> register)
    {
      // New Folder and New Formula Report go in a New submenu. The base class then appends its own
      // items after Manage Permissions.
      register.BeginSubMenu(Strings.MI_New);
      register.AddItem(ReportPaneCommands.NewFolder);
      register.AddItem(ReportPaneCommands.NewFormulaReport);
      register.EndSubMenu();
      register.AddItem(ReportPaneCommands.Import);
      register.AddSeparator();
      register.AddItem(ReportPaneCommands.Rename);
      register.AddItem(ListViewCommands.Cut);
      register.AddSeparator();
      register.AddItem(ReportPaneCommands.ManagePermissions);
      base.RegisterMenuCommands(register);
    }

    protected override void RegisterToolbarCommands(ICommandRegistrator<ReportPaneCommands> register)
    {
      register.AddItem(ReportPaneCommands.NewFolder);
      register.AddItem(ReportPaneCommands.NewFormulaReport);
      base.RegisterToolbarCommands(register);
    }

    protected override bool UpdateCommand(ReportPaneCommands command)
    {
      switch (command)
      {
        #region New

        case ReportPaneCommands.NewFolder:
          return CanAddFolder();

        case ReportPaneCommands.NewFormulaReport:
          return CanAddReport();

        #endregion
        case ReportPaneCommands.Import:
          // Import is enabled only when the Reports collection grants every Insert bit.
          return (inner.Reports.Permission & AlnoLix.ObjectModel.CollectionPermissionAccess.Insert) == AlnoLix.ObjectModel.CollectionPermissionAccess.Insert;


        case ReportPaneCommands.Rename:
          // Root folders, whose Parent is null, can't be renamed even with Modify permission.
          return (inner.Parent != null) && ((inner.Permission & AlnoLix.ObjectModel.ObjectPermissionAccess.Modify) == AlnoLix.ObjectModel.ObjectPermissionAccess.Modify);

        case ReportPaneCommands.Delete:
          return ((inner.Permission & AlnoLix.ObjectModel.ObjectPermissionAccess.Delete) == AlnoLix.ObjectModel.ObjectPermissionAccess.Delete);

        case ReportPaneCommands.ManagePermissions:
          // Local folders never offer permission management, even to a user who can Administer.
          return ((inner.Permission & AlnoLix.ObjectModel.ObjectPermissionAccess.Administer) == AlnoLix.ObjectModel.ObjectPermissionAccess.Administer) && (inner.FolderType != FolderTypeEnum.Local);

        default:
          return base.UpdateCommand(command);
      }
    }

    protected void ExecuteCommand(ListViewCommands command)
    {
      // Before the base class handles the refresh, each child Folder detaches all its handlers,
      // including the collection Added handlers.
      if (command == ListViewCommands.Refresh)
      {
        // clear doc's loaded reports etc
        foreach (ITreeNodeExt2 node in treeNode.GetChilds(true))
        {
          Folder folder = node.Provider as Folder;
          if (folder != null)
            folder.UnsubscribeEvents(true);
        }
      }

      base.ExecuteCommand(command);
    }

    protected override bool ExecuteCommand(ReportPaneCommands command)
    {
      switch (command)
      {
        #region New

        case ReportPaneCommands.NewFolder:
          AddFolder();
          break;

        case ReportPaneCommands.NewFormulaReport:
          DoAddReport();
          break;

        #endregion

        case ReportPaneCommands.Import:
          // Import is handed to pane listeners with this folder as the target. The node is then
          // refreshed to show what was imported.
          Document.ReportPane.FireEvent(this, new ReportPaneCommandEventArgs(ReportPaneCommands.Import, inner));
          ExecuteCommand(ListViewCommands.Refresh);
          break;
        
        case ReportPaneCommands.Rename:
          // Only Normal folders that aren't built in get the name and description dialog. Every
          // other folder falls back to inline editing through ListViewCommands.Edit.
          if (inner.FolderType == FolderTypeEnum.Normal && !(inner.RealFolder.IsBuiltIn))
          {
            using (TextsEditorForm form = new TextsEditorForm(Document.ApplicationConnection, EditedStringProperty.Both))
            {
              if (inner.LocalizedDescription == null)
                inner.Description = inner.Description;
              form.Initialize(inner.Name, inner.LocalizedDescription);
              if (form.ShowDialog() == DialogResult.OK)
              {
                // The form writes into the folder only when the user confirms with OK, and Update
                // then saves the name and description.
                form.SaveName(inner.Name);
                form.SaveDescription(inner.LocalizedDescription);
                inner.Update();
              }
            }
          }
          else
          {
            ExecuteCommand(ListViewCommands.Edit);
          }
          break;
        
        case ReportPaneCommands.ManagePermissions:
          // The dialog result is ignored, so this command always reports itself handled.
          ManagePermissionsForm form2 = new ManagePermissionsForm(Document.ApplicationConnection, inner);
          form2.ShowDialog();
          break;

        default:
          return base.ExecuteCommand(command);
      }

      return true;
    }

    protected override bool CanAddNode(ref bool showMessage)
    {
      // showMessage is always cleared, and addInfo selects which permission check applies.
      showMessage = false;
      if (!addInfo.AddingFolder)
        return CanAddReport();
      return CanAddFolder();
    }

    protected override bool DoAddNode(ref ITreeItemData data, ref ITreeNodeExt2 parent, ref bool showMessage)
    {
      if (addInfo.AddingFolder)
      {
        // unregister event handlers, will be dealt with individually
        inner.Folders.Added -= OnFolderAdded;

        try
        {
          // The new folder gets the default localized name, an empty second argument and this
          // folder as its parent.
          IFolder folder = inner.Folders.Add(Strings.Name_NewFolder, "", inner);
          data = new Folder(folder);
        }
        catch (CollectionAddException)
        {
          // A CollectionAddException is reported as the nesting-level error. Pending messages are
          // cleared first, and showMessage is set to false before returning failure.
          Document.ApplicationContext.MessageStack.Clear();
          Document.ApplicationContext.Messages.Error(Strings.Add_Folder_Error_Nesting_Level_Reached);
          showMessage = false;
          return false;
        }
        finally
        {
          inner.Folders.Added += OnFolderAdded;
        }

      }
      else
      {
        // unregister event handlers, will be dealt with individually
        inner.Reports.Added -= OnReportAdded;

        try
        {
          // The report path always creates an Excel report and wraps it in ExcelReport, with the
          // same handler swap and error handling as the folder path.
          IReport report = inner.Reports.AddExcelReport(Strings.Name_NewExcelReport, null, "", null);
          data = new ExcelReport(report);
        }

        catch (CollectionAddException)
        {
          Document.ApplicationContext.MessageStack.Clear();
          Document.ApplicationContext.Messages.Error(Strings.Add_Report_Error_Nesting_Level_Reached);
          showMessage = false;
          return false;
        }
        finally
        {
          inner.Reports.Added += OnReportAdded;
        }
      }
      return true;
    }

    protected override bool OnNodeEditing()
    {
      // can't edit a root
      if (inner.Parent == null)
        return false;

      // check for permissions
      if ((inner.Permission & AlnoLix.ObjectModel.ObjectPermissionAccess.Modify) != AlnoLix.ObjectModel.ObjectPermissionAccess.Modify)
        return false;

      return true;
    }

    /// <summary>
    /// Trimming is used only for the emptiness check. For example, "   " is rejected, while " Sales
    /// " is stored with its spaces.
    /// </summary>
    protected override bool OnValidateNodeChange(ref string value)
    {
      // folders cannot have empty names
      if (value.Trim().Length == 0)
      {
        Document.ApplicationContext.Messages.Error(Strings.ReportPane_Err_EmptyObjectName);
        return false;
      }

      // set localized name and save

      inner.LocalizedName = value;
      // Update saves the new localized name at once, before the tree finishes its edit.
      // ActiveObjectChanged then tells the document that the active object changed.
      inner.Update();
      // display changes if localized
      ActiveObjectChanged();
      return true;
    }

    /// <summary>
    /// Walks the folder depth-first and fires a Delete command event for each report. If any
    /// listener sets Cancel, the walk stops and returns false. A folder with no reports anywhere
    /// returns true.
    /// </summary>
    private bool CheckIfAllOpenedReportsAreNotInDeletedFolder(IFolder folderToBeChecked)
    {
      bool wasAbleToDelete = true;
      foreach (IReport report in folderToBeChecked.Reports)
      {
        ReportPaneCommandEventArgs args = new ReportPaneCommandEventArgs(ReportPaneCommands.Delete, report);
        Document.ReportPane.FireEvent(report, args);
        wasAbleToDelete &= !(bool)args.Cancel;
        if (!wasAbleToDelete)
          return false;
      }

      foreach (IFolder folder in folderToBeChecked.Folders)
      {
        wasAbleToDelete &= CheckIfAllOpenedReportsAreNotInDeletedFolder(folder);
        if (!wasAbleToDelete)
          return false;
      }
      return wasAbleToDelete;
    }

    /// <summary>
    /// When showMessage is false, only the permission check applies. In interactive mode the method
    /// also checks for open reports and asks for confirmation, and every refusal sets showMessage
    /// to false after showing its own message.
    /// </summary>
    protected override bool CanDeleteNode(ref bool showMessage)
    {
      // check folder's permissions
      if (!Document.CanDelete(inner, inner.Parent, true))
        return false;
      if (showMessage)
      {
        if (!CheckIfAllOpenedReportsAreNotInDeletedFolder(inner))
        {
          Document.ApplicationContext.Messages.Error(Strings.MB_Message_FolderDeleteProblem);
          showMessage = false;
          return false;
        }
        if (Document.ApplicationContext.Messages.Question(Strings.MB_Message_NodeDeleting, inner.LocalizedName) ==
          QuestionResult.Yes)
        {
          return true;
        }
        showMessage = false;
        return false;
      }
      return true;
    }

    protected override bool DoDeleteNode(ref bool recursive)
    {
      try
      {
        // The node and its parent are collapsed and the parent is selected before deletion, so the
        // tree no longer shows the node that is about to go away.
        treeNode.Opened = false;
        bool bOpenParentNodeInfo = treeNode.Parent.Opened;
        treeNode.Parent.Opened =false;

        Document.SelectNode(treeNode.Parent.ID);

        // recursive is always set to true for folders, so the caller treats the deletion as
        // covering the whole subtree.
        recursive = true;
        var test = inner.Folders;
        // The parent is captured first because a successful delete sets inner to null, and
        // parent.Refresh is still needed afterwards.
        IFolder parent = inner.Parent;
        // clear doc's loaded reports etc
        UnsubscribeEvents(true);
        foreach (ITreeNodeExt2 node in treeNode.GetChilds(true))
        {
          Folder folder = node.Provider as Folder;
          if (folder != null)
            folder.UnsubscribeEvents(true);
        }

        bool res = inner.Delete();
        if (!res)
        {
          treeNode.Opened = bOpenParentNodeInfo;
        }
        else
        {
          // After this, GetNodeText returns an empty string, and no other member should use inner.
          inner = null;
        }

        parent.Refresh();
        // The parent's original expanded state is restored after the refresh, whether or not the
        // delete succeeded. Any exception makes the method return false.
        treeNode.Parent.Opened = bOpenParentNodeInfo;

        return res;
      }
      catch (Exception)
      {
        return false;
      }
    }

    #endregion

    #region Private methods

    internal bool CanAddReport()
    {
      // check for permissions
      if ((inner.Reports.Permission & AlnoLix.ObjectModel.CollectionPermissionAccess.Insert) != AlnoLix.ObjectModel.CollectionPermissionAccess.Insert)
        return false;

      return true;
    }

    private void DoAddReport()
    {
      // The document flag is set before the try block and is not reset here. Only addInfo is reset
      // to Default when starting the add throws.
      Document.AddNodeAndEdit = true;
      try
      {
        // Report mode must be set before AddNodeAndEdit runs, because CanAddNode and DoAddNode
        // read addInfo.
        addInfo = new FolderAddNodeInfo(false);
        ExecuteCommand(ListViewCommands.AddNodeAndEdit);
      }
      catch
      {
        addInfo = FolderAddNodeInfo.Default;
      }
    }

    private bool CanAddFolder()
    {
      // check for permissions
      if ((inner.Folders.Permission & AlnoLix.ObjectModel.CollectionPermissionAccess.Insert) != AlnoLix.ObjectModel.CollectionPermissionAccess.Insert)
        return false;

      return true;
    }

    private void AddFolder()
    {
      Document.AddNodeAndEdit = true;
      try
      {
        // Same sequence as DoAddReport, but in folder mode.
        addInfo = new FolderAddNodeInfo(true);
        ExecuteCommand(ListViewCommands.AddNodeAndEdit);
      }
      catch
      {
        addInfo = FolderAddNodeInfo.Default;
      }
    }

    internal void OnFolderRefreshed(object sender, EventArgs e)
    {
      Refresh(false);
    }

    internal void OnFolderUpdated(object sender, EventArgs e)
    {
      // A null treeNode means the provider is no longer shown, so it drops every handler instead
      // of refreshing.
      if (treeNode != null)
        treeNode.Refresh();
      else
        UnsubscribeEvents(true);
    }

    /// <summary>
    /// OnFolderDeleting fills these fields and OnFolderDeleted reads them, so Deleting must fire
    /// before Deleted on the same instance.
    /// </summary>
    Boolean _openParentNodeInfo;
    ITreeNodeExt2 _parentNode;
    string _deleteFolderName;
    bool _WasLocal;
    internal void OnFolderDeleting(object sender, EventArgs e)
    {
      _openParentNodeInfo = treeNode.Parent.Opened;
      treeNode.Parent.Opened = false;
      
      treeNode.Opened = false;
      _parentNode = treeNode.Parent as ITreeNodeExt2;

      // The name is kept because OnFolderDeleted removes the child node from the parent by this
      // name.
      _deleteFolderName = inner.LocalizedName.ToString();

      Document.SelectNode(treeNode.Parent.ID);
      _WasLocal = false;
      // For Local and SystemBuiltInReport folders, the child providers' handlers are detached now.
      // OnFolderDeleted then also removes this folder's collection handlers.
      if (inner.FolderType == FolderTypeEnum.Local || inner.FolderType == FolderTypeEnum.SystemBuiltInReport)
      {
        _WasLocal = true;
        UnsubscribeEventsFromChildren();
      }
    }

    internal void OnFolderDeleted(object sender, EventArgs e)
    {
      // The parent node's provider must be a Folder, or the cast throws.
      _parentNode.RemoveChild(_deleteFolderName , true);
      ((Folder)_parentNode.Provider).Refresh(false);
      treeNode.Parent.Opened = _openParentNodeInfo;
      if (_WasLocal)
        UnsubscribeEvents(true);
      else UnsubscribeEvents(false);
    }

    internal void OnFolderAdded(object sender, FolderEventArgs e)
    {
      // Collapsed folders ignore additions. Open ones record which subfolders are expanded,
      // rebuild with Refresh(true), then expand the same subfolders again.
      if (treeNode.Opened)
      {
        // save the opened/closed status
        TreeNodeWithOpenProperty temp = new TreeNodeWithOpenProperty(treeNode.Opened, inner.UniqueName, inner.LocalizedName);
        saveStructure(ref temp, this);
        
        // do the structure refresh
        Refresh(true);

        // now load the structure
        loadStructure(temp, this);
      }
    }

    internal void OnReportAdded(object sender, ReportEventArgs e)
    {
      if (treeNode.Opened)
      {
        // save the opened/closed status
        TreeNodeWithOpenProperty temp = new TreeNodeWithOpenProperty(treeNode.Opened, inner.UniqueName, inner.LocalizedName);
        saveStructure(ref temp, this);

        // do the structure refresh
        Refresh(true);

        // now load the structure
        loadStructure(temp, this);
      }
    }

    /// <summary>
    /// Passing true also removes the Reports and Folders Added handlers. Passing false leaves them
    /// attached.
    /// </summary>
    public void UnsubscribeEvents(bool deleteFoldersAndReportsEvents)
    {
      inner.Updated -= OnFolderUpdated;
      inner.Deleted -= OnFolderDeleted;
      inner.Deleting -= OnFolderDeleting;
      
      if (deleteFoldersAndReportsEvents)
      {
        inner.Reports.Added -= OnReportAdded;
        inner.Folders.Added -= OnFolderAdded;
      }
    }

    public void UnsubscribeEventsFromChildren()
    {
      foreach (ITreeNodeExt2 node in treeNode.GetChilds(true))
      {
        Folder folder = node.Provider as Folder;
        if (folder != null)
          folder.UnsubscribeEvents(true);

        ReportBase report = node.Provider as ReportBase;
        if (report != null)
          report.UnsubscribeEvents();
      }
    }

    public void SubscribeEvents()
    {
      // C# events accept the same delegate more than once, so calling this twice without
      // UnsubscribeEvents would make every handler run twice.
      inner.Updated += OnFolderUpdated;
      inner.Deleted += OnFolderDeleted;
      inner.Deleting += OnFolderDeleting;
      inner.Reports.Added += OnReportAdded;
      inner.Folders.Added += OnFolderAdded;
    }

    #region Error messages

    protected override string GetErrorMessage(Operation operation)
    {
      switch (operation)
      {
        case Operation.Add:
          // Add errors depend on addInfo, so they name a folder only when AddFolder started the
          // add.
          return addInfo.AddingFolder ? ("Error creating folder.") : ("Error creating report.");
        case Operation.Edit:
          return string.Format("Error renaming folder '{0}'.", inner.LocalizedName);
        case Operation.Delete:
          return string.Format("Error deleting folder '{0}'.", inner.LocalizedName);
        case Operation.Move:
          return string.Format("Error moving folder '{0}'.", inner.LocalizedName);
        case Operation.Copy:
          return string.Format("Error copying folder '{0}'.", inner.LocalizedName);
        case Operation.Cut:
          return string.Format("Error cutting folder '{0}'.", inner.LocalizedName);
        case Operation.Paste:
          return string.Format("Error pasting clipboard content on to folder '{0}'.", inner.LocalizedName);
        default:
          return string.Empty;
      }
    }
    #endregion

    /// <summary>
    /// Records the expanded state of each child folder and only recurses into expanded ones. Report
    /// nodes are skipped, because only Folder providers are recorded.
    /// </summary>
    public void saveStructure(ref TreeNodeWithOpenProperty oResult, Folder root)
    {
      TreeNodeWithOpenProperty temp;
      Folder data;

      // ready to refresh, repopulate with saved data
      foreach (object o in root.treeNode.GetChilds(false))
        if ((o as ITreeNodeExt2).Provider is Folder)
        {
          data = (o as ITreeNodeExt2).Provider as Folder;
          temp = new TreeNodeWithOpenProperty(data.treeNode.Opened, data.inner.UniqueName, data.inner.LocalizedName);
          oResult.addTreeNode(temp);
          if (data.treeNode.Opened)
          {
            saveStructure(ref temp, data);
          }
        }
    }

    /// <summary>
    /// Does nothing unless the snapshot says this folder was open. Children are matched to saved
    /// entries by LocalizedName, not UniqueName. Every matching entry is applied in turn, so if
    /// several match, the last one decides the state.
    /// </summary>
    public void loadStructure(TreeNodeWithOpenProperty oLayout, Folder root)
    {
      if (oLayout.Opened)
      {
        root.treeNode.Opened = true;

        TreeNodeWithOpenProperty temp;
        Folder data;

        // ready to refresh, repopulate with saved data
        foreach (object o in root.treeNode.GetChilds(false))
          if ((o as ITreeNodeExt2).Provider is Folder)
          {
            data = (o as ITreeNodeExt2).Provider as Folder;
            foreach (object tempNode in oLayout.Children)
            {
              temp = tempNode as TreeNodeWithOpenProperty;
              if (temp.LocalizedName == data.inner.LocalizedName)
              {
                data.treeNode.Opened = temp.Opened;
                if (temp.Opened)
                {
                  loadStructure(temp, data);
                }
              }
            }
          }
      }
    }    
   #endregion
  }

  /// <summary>
  /// Carries the kind of node the next folder add should create. The second constructor instead
  /// records an already created report.
  /// </summary>
  internal class FolderAddNodeInfo
  {
    #region Members

    /// <summary>
    /// One shared instance with AddingFolder false, so resetting to Default selects report mode.
    /// </summary>
    private static FolderAddNodeInfo defaultInfo = new FolderAddNodeInfo(false);

    #endregion

    #region Constructor

    public FolderAddNodeInfo(bool folder)
    {
      AddingFolder = folder;
    }

    /// <summary>
    /// AddingFolder stays false here, so this instance is treated as report mode wherever
    /// AddingFolder is read.
    /// </summary>
    public FolderAddNodeInfo(IReport report)
    {
      UseCreatedReport = true;
      CreatedReport = report;
    }

    #endregion

    #region Properties

    public static FolderAddNodeInfo Default { get { return defaultInfo; } }

    public bool AddingFolder { get; private set; }

    public bool UseCreatedReport { get; private set; }

    public IReport CreatedReport { get; private set; }

    #endregion
  }
  /// <summary>
  /// Snapshot of one folder node's expanded state and names, with child snapshots, used to restore
  /// the layout after Refresh(true).
  /// </summary>
  internal class TreeNodeWithOpenProperty
  {
    private bool bOpen;
    private int iChildrenCount;
    private System.Collections.ArrayList arrChildern = new System.Collections.ArrayList();
    private string sUniqueName;
    private string sLocalizedName;

    public TreeNodeWithOpenProperty(bool openState, string treeNodeName, string treeNodeLocalizedName)
    {
      bOpen = openState;
      sUniqueName = treeNodeName;
      sLocalizedName = treeNodeLocalizedName;
    }

    public void addTreeNode(TreeNodeWithOpenProperty node)
    {
              arrChildern.Add(node);
              // The counter rises by one for each addTreeNode call, so ChildrenCount equals the
              // number of snapshots added this way.
              iChildrenCount++;       
    }

    public System.Collections.ArrayList Children
    {
      get { return arrChildern; }
    }

    public int ChildrenCount
    {
      get { return iChildrenCount; }
    }

    public bool Opened
    {
      get { return bOpen; }
    }

    public string LocalizedName
    {
      get { return sLocalizedName; }
    }

    public string UniqueName
    {
      get { return sUniqueName; }
    }
  }
}
