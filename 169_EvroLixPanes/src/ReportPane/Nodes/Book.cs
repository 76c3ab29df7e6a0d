using System;
using System.Collections.Generic;
using System.Windows.Forms;
using QuateTo.Controls;
using AlnoLix.ObjectModel;
using QuaneRaControls;
using EltaNor.Common;
using EltaNor.Forms;
using EltaNor.ObjectModel.bridaLor;
using EltaNor.Panes;
using EvroLix.Application;
using EvroLix.Forms;
using EvroLix.Forms.Reporting;
using EvroLix.Panes.Resources;
using PermissionMap = AlnoLix.ObjectModel.ObjectPermissionAccess;
using FormsResources = EvroLix.Forms.Resources;

namespace EvroLix.Panes.ReportPane.Nodes
{
  /// <summary>
  /// A node representing a report book.
  /// </summary>
  class Book : ReportPaneObject<IBook>
  {
    #region Constructors
    /// <summary>
    /// Creates a new instance of the <see cref="Book" /> class.
    /// </summary>
    /// <param name="book">The <see cref="IBook" /> represented by this node (value passed will initialize the <see cref="InnerObject" /> property of this node).</param>
    public Book(IBook book)
      : base(book)
    {
      book.Updated += OnBookUpdated;
    }
    #endregion

    #region Protected overrides
    /// <summary>
    /// Gets the type of this pane object (should not be <c>null</c> even if the object has no inner representation).
    /// </summary>
    protected override Enum PaneObjectType
    {
      get { return ReportPaneObjectType.Book; }
    }

    /// <summary>
    /// Gets the text of the tree node.
    /// </summary>
    /// <returns>The text of this item.</returns>
    protected override string GetNodeText()
    {
      return inner.LocalizedName;
    }

    /// <summary>
    /// Gets the tooltip for the node.
    /// </summary>
    /// <returns>The tooltip for the node.</returns>
    protected override string GetNodeTooltip()
    {
      return inner.Description;
    }

    /// <summary>
    /// Gets the icon of the tree node.
    /// </summary>
    /// <param name="icon">The name of the icon describing the current status of the node (for example the status of the dataset).</param>
    /// <returns>The icon of this item.</returns>
    protected override Images GetNodeIcon(IconType icon)
    {
      // Users who are not designers always see the plain checked-in icon without bursting,
      // whatever the real check state is.
      if (!Document.Session.IsDesignerUser)
      {
        return Images.Report_NoBurst_In_16;
      }
      // The icon encodes two things: who holds the check-out (own, other or nobody) and whether
      // the book can be used for bursting, which gives six combinations.
      switch (inner.CheckStatus)
      {
        case CheckStatus.CheckedOutOwn:
          return inner.CanUseForBursting ? Images.Report_Out_Own_16 : Images.Report_NoBurst_Out_Own_16;
        case CheckStatus.CheckedOutOther:
          return inner.CanUseForBursting ? Images.Report_Out_Other_16 : Images.Report_NoBurst_Out_Other_16;
        default:
          return inner.CanUseForBursting ? Images.Report_In_16 : Images.Report_NoBurst_In_16;
      }
    }

    /// <summary>
    /// Determines whether this node can have child nodes. If nodes are added or removed dynamically and this value changes, <see cref="ITreeNode.LoadChildNodes" /> should be called.
    /// </summary>
    /// <returns><c>true</c> if this node can have child nodes; <c>false</c> otherwise.</returns>
    protected override bool CanHaveChildren()
    {
      return false;
    }

    /// <summary>
    /// Gets the data of child nodes that should be added to the specified parent node.
    /// </summary>
    /// <returns>An enumerator where each item contains the data of one child node. If <c>null</c> is returned, the child nodes will not be loaded.</returns>
    protected override IEnumerator<ITreeItemData> GetChildren()
    {
      return null;
    }

    /// <summary>
    /// Compares the current object with another one that is of the same pane object type.
    /// </summary>
    /// <param name="other">The object to compare with.</param>
    /// <returns>A 32-bit signed integer that indicates the relative order of the objects being compared.</returns>
    protected override int Compare(PaneObject<ReportPaneDocument, ReportPaneCommands> other)
    {
      Book b = other as Book;
      if (b != null)
      {
        // Books are ordered among themselves by their stored Position. Against a BookFolder a book
        // returns 1, so books sort after folders; any other type compares as equal.
        return inner.Position.CompareTo(b.inner.Position);
      }
      if (other is BookFolder)
      {
        return 1;
      }
      return 0;
    }

    /// <summary>
    /// Indicates whether a new node can be added into this node. This method gets called on objects that can have children (see <see cref="CanHaveChildren" />). 
    /// On objects that cannot have children, the same method is called on the parent object.
    /// </summary>
    /// <param name="showMessage">When the method is called, this parameter tells whether a message should be displayed or not (it comes from the <c>showMessages</c> command parameter). The method has a chance to override this decision by setting this parameter if necessary. For example if a message is always required, then the method can always set this parameter to <c>true</c>.</param>
    /// <returns><c>true</c> if a new node can be added into this node; <c>false</c> otherwise.</returns>
    protected override bool CanAddNode(ref bool showMessage)
    {
      showMessage = false;
      // A book cannot hold children, so whether something can be added here depends on the folder
      // that contains it. No message is shown from this check.
      return (Parent as BookFolder).CanAddBook();
    }

    /// <summary>
    /// Adds a new child node into this node. If <see cref="Node.CanAddNode" /> returns <c>true</c>, this method must succeed, otherwise the command is considered failed.
    /// </summary>
    /// <param name="data">If the <paramref name="parent" /> parameter is not passed but an asynchronous operation needs to be performed (for example the user is asked to enter the name of the new node), then the new data can be returned via this parameter.</param>
    /// <param name="parent">If the operation is asynchronous and less specific data (the <paramref name="data" />) is returned, then the parent of the new node can be return via this parameter. The node or the pane object is responsible for inserting the return data into the parent node.</param>
    /// <param name="showMessage">When the method is called, this parameter tells whether a message should be displayed or not (it comes from the <c>showMessages</c> command parameter). The method has a chance to override this decision by setting this parameter if necessary.</param>
    /// <returns><c>true</c> if the new node was added; <c>false</c> otherwise.</returns>
    protected override bool DoAddNode(ref ITreeItemData data, ref ITreeNodeExt2 parent, ref bool showMessage)
    {
      // The new node belongs to the folder, not to this book, so the tree node's parent is handed
      // back as the insertion target.
      parent = treeNode.Parent as ITreeNodeExt2;
      return true;
    }

    /// <summary>
    /// Indicates whether a node can be duplicated. This method is called when there is no selection (there is no active object, the active object cannot be duplicated or multiple items are selected).
    /// If the node can be duplicated (in this case <c>true</c> is returned), the operation will be programmed to be performed asynchronously (in which case it is not guaranteed that the operation will be performed). 
    /// If the duplication can be done synchronously, then <see cref="Node.CopyNode" /> is called and the result is passed to <see cref="Node.PasteNode" /> for all instances.
    /// </summary>
    /// <param name="showMessage">When the method is called, this parameter tells whether a message should be displayed or not (it comes from the <c>showMessages</c> command parameter). The method has a chance to override this decision by setting this parameter if necessary. For example if a message is always required, then the method can always set this parameter to <c>true</c>.</param>
    /// <returns><c>true</c> if duplication can succeed or if the duplication can be done asynchronously; <c>false</c> otherwise.</returns>
    protected override bool CanDuplicateNode(ref bool showMessage)
    {
      // A duplicate is a new book in the same folder, so the same folder rule applies as for
      // adding.
      return CanAddNode(ref showMessage);
    }

    /// <summary>
    /// Duplicates the node. If <see cref="Node.CanDuplicateNode" /> returns <c>true</c>, this method must succeed (otherwise the command is considered failed), otherwise this node is the only one to perform the duplication (<see cref="Node.CopyNode" /> and <see cref="Node.PasteNode" /> won't be called).
    /// </summary>
    /// <param name="data">If the <paramref name="parent" /> parameter is not passed but an asynchronous operation needs to be performed (for example the user is asked to enter the name of the new node), then the new data can be returned via this parameter.</param>
    /// <param name="parent">If the operation is asynchronous and less specific data (the <paramref name="data" />) is returned, then the parent of the new node can be return via this parameter. The node or the pane object is responsible for inserting the return data into the parent node.</param>
    /// <param name="showMessage">When the method is called, this parameter tells whether a message should be displayed or not (it comes from the <c>showMessages</c> command parameter). The method has a chance to override this decision by setting this parameter if necessary.</param>
    /// <returns><c>true</c> if the node was duplicated; <c>false</c> otherwise.</returns>
    protected override bool DoDuplicateNode(ref ITreeItemData data, ref ITreeNodeExt2 parent, ref bool showMessage)
    {
      // Unsaved edits in the content pane must be resolved first, because Export below serialises
      // the stored book. If saving is declined, the user has already answered, so no further
      // message is shown.
      if (!Document.Panes.ContentPane.CheckForSaving(inner))
      {
        showMessage = false;
        return false;
      }
      // The copy is imported into the same parent folder, so the folder has to be checked out
      // before a new book can be added to it.
      if (Document.CheckOut(inner.Parent, false, true, false) != ActionResult.Success)
      {
        return false;
      }
      // Duplication is an export of this book followed by an import of that package into the same
      // folder; the import decides the name and position of the copy.
      PackageImporter<IBookFolder> importer = new BookPackageImporter(Document.Session, inner.Parent, null, true);
      return importer.ImportPackage(inner.Export()) == ActionResult.Success;
    }

    /// <summary>
    /// Indicates whether the node can be deleted. This method is called on nodes that are selected for deletion.
    /// If at least one of them returns <c>false</c> from this method, then the delete operation fails.
    /// </summary>
    /// <param name="showMessage">When the method is called, this parameter tells whether a message should be displayed or not (it comes from the <c>showMessages</c> command parameter). The method has a chance to override this decision by setting this parameter if necessary.</param>
    /// <returns><c>true</c> if this node can be deleted; <c>false</c> otherwise.</returns>
    protected override bool CanDeleteNode(ref bool showMessage)
    {
      if (!Document.CanDelete(inner, false))
      {
        return false;
      }
      // Confirmation is asked only when the command requested messages. Answering anything other
      // than Yes cancels the delete and suppresses a second message.
      if (showMessage)
      {
        if (Messages.Question(Strings.Question_DeleteBook, inner.LocalizedName) != QuestionResult.Yes)
        {
          showMessage = false;
          return false;
        }
      }
      return true;
    }

    /// <summary>
    /// Deletes a node. If <see cref="Node.CanDeleteNode" /> returns <c>true</c> for all affected nodes, this method must succeed (otherwise the command is considered failed).
    /// </summary>
    /// <param name="recursive">If a node is deleted, the delete function can be called recursively for the children of the node. 
    /// In this parameter an instance of <see cref="Boolean" /> is passed (initialized to <c>true</c>). The delete functions should set it to <c>false</c> (by un-referencing it - see examples in the <see cref="Node.Delete" /> method), 
    /// if the specific node will not call the children nodes (for example it intends to call the <see cref="ObjectModel.IRepositoryObject.Delete" /> with 
    /// the parameter <c>true</c> preventing us from having to call the children recursively). Otherwise the affected node's children will be affected too.</param>
    /// <returns><c>true</c> if the node was deleted; <c>false</c> otherwise.</returns>
    protected override bool DoDeleteNode(ref bool recursive)
    {
      // Checked again with the second argument true at the moment of deletion, after the
      // confirmation step in CanDeleteNode has passed with false.
      if (!Document.CanDelete(inner, true))
      {
        return false;
      }
      // The parent folder and then the book are checked out before deleting; if either check-out
      // fails, nothing has been removed.
      if (Document.CheckOut(inner.Parent, false, false, false) != ActionResult.Success)
      {
        return false;
      }
      if (Document.CheckOut(inner, false, false) != ActionResult.Success)
      {
        return false;
      }
      // The book has no child nodes, so the framework must not recurse; inner.Delete removes the
      // book itself.
      recursive = false;
      return inner.Delete();
    }

    protected override bool OnNodeEditing()
    {
      // Inline editing requires the Check permission bit and a book that is not checked out by
      // someone else. Starting the edit checks the book out, so the later Update runs on a book
      // held by this user.
      if ((inner.Permission & PermissionMap.Check) != PermissionMap.Check)
      {
        return false;
      }
      if (inner.CheckStatus == CheckStatus.CheckedOutOther)
      {
        return false;
      }
      if (Document.CheckOut(inner, true, true) != ActionResult.Success)
      {
        return false;
      }
      return true;
    }

    /// <summary>
    /// Set while this node writes the book itself, so that the Updated event raised by its own
    /// Update call does not trigger a second refresh; the caller runs ActiveObjectChanged once
    /// afterwards instead.
    /// </summary>
    bool _suspendUpdateHandler;

    protected override bool OnValidateNodeChange(ref string value)
    {
      inner.LocalizedName = value;
      try
      {
        // The flag is raised only around Update and cleared in finally, so an exception from
        // Update cannot leave the handler muted for later external changes.
        _suspendUpdateHandler = true;
        inner.Update();
      }
      finally
      {
        _suspendUpdateHandler = false;
      }
      ActiveObjectChanged();
      return true;
    }

    /// <summary>
    /// Indicates whether the node can be moved on this position. This method is called on nodes that are being moved.
    /// </summary>
    /// <param name="target">The target parent node (the node where this node is moved onto).</param>
    /// <returns><c>true</c> if this node can be moved on the specified position; <c>false</c> otherwise.</returns>
    protected override bool CanMoveNode(IPaneObjectAccessor<ReportPaneCommands> target)
    {
      // Books can only be dropped onto book folders; any other target type is refused before
      // permissions are looked at.
      if ((ReportPaneObjectType)target.Type != ReportPaneObjectType.BookFolder)
      {
        return false;
      }
      if ((inner.Permission & PermissionMap.Check) != PermissionMap.Check)
      {
        return false;
      }
      if (inner.CheckStatus == CheckStatus.CheckedOutOther)
      {
        return false;
      }
      return target.PaneObject<BookFolder, ReportPaneDocument>().CanAddBook();
    }

    /// <summary>
    /// Moves the node to a new position. If <see cref="Node.CanMoveNode" /> returns <c>true</c>, this method must succeed, otherwise the command is considered failed.
    /// </summary>
    /// <param name="target">The target parent node (the node where this node is moved onto).</param>
    /// <param name="position">The new position of the node. If the value is negative, the node will be added to the end of the collection (the default behaviour).</param>
    /// <param name="showMessage">When the method is called, this parameter tells whether a message should be displayed or not (it comes from the <c>showMessages</c> command parameter). The method has a chance to override this decision by setting this parameter if necessary.</param>
    /// <param name="newImplementation">With this parameter it is possible to indicate that after the move operation the pane object has to be refreshed. The new instance should be returned as an output parameter (<c>null</c>, if the current object doesn't need to be replaced). No parameter is passed, the instance of the pane object is the one on which the method is called.</param>
    /// <returns><c>true</c> if the node was moved; <c>false</c> otherwise.</returns>
    protected override bool DoMoveNode(IPaneObjectAccessor<ReportPaneCommands> target, int position, ref bool showMessage, out PaneObject<ReportPaneDocument, ReportPaneCommands> newImplementation)
    {
      BookFolder targetFolder = target.PaneObject<BookFolder, ReportPaneDocument>();
      showMessage = true;
      newImplementation = null;
      // The target folder is checked out before the book, and both must succeed before Move is
      // called. A negative position appends the book at the end of the folder.
      if (Document.CheckOut(targetFolder.InnerObject, false, false, false) != ActionResult.Success)
      {
        return false;
      }
      if (Document.CheckOut(inner, false, false) != ActionResult.Success)
      {
        return false;
      }
      return inner.Move(targetFolder.InnerObject, position);
    }

    /// <summary>
    /// Refreshes the node's properties. The default implementation calls this method on the <see cref="InnerObject">inner object</see> (if it is not <c>null</c>) and recursively on the children of the node.
    /// </summary>
    /// <returns><c>true</c> if the pane object still exists; <c>false</c> if the pane object was deleted.</returns>
    protected override bool OnRefreshNode()
    {
      try
      {
        // Any failure while refreshing is ignored; whether the node stays in the tree depends only
        // on IsDeleted afterwards.
        inner.Refresh();
      }
      catch
      {
      }
      return !inner.IsDeleted;
    }
    #endregion

    #region Clipboard operations
    /// <summary>
    /// Indicates whether the node can be copied. This method is called on nodes that are selected when the copy operation is requested.
    /// If at least one of them returns <c>false</c> from this method, then copy operation won't happen.
    /// </summary>
    /// <returns><c>true</c> if this node can be copied; <c>false</c> otherwise.</returns>
    protected override bool CanCopy()
    {
      return true;
    }

    /// <summary>
    /// Creates an object with a copy of the node's data. If <see cref="Node.CanCopy" /> returns <c>true</c> for all selected nodes, this method must succeed, otherwise copy operation will not happen.
    /// </summary>
    /// <returns>Returns a copy of the node's data, or <c>null</c>.</returns>
    protected override IDataObject DoCopy()
    {
      DataObject data = new DataObject();
      // The clipboard carries the exported package under BookFormatName, the same kind of data
      // that duplication imports.
      data.SetData(BookFormatName, inner.Export());
      return data;
    }

    /// <summary>
    /// Indicates whether the node can be cut.
    /// </summary>
    /// <returns><c>true</c> if the node can be cut; <c>false</c> otherwise.</returns>
    protected override bool CanCut()
    {
      // Cut removes the book from its current place, so it follows the same rule as deletion,
      // without the confirmation.
      return Document.CanDelete(inner, false);
    }
    #endregion

    /// <summary>
    /// Called when the <see cref="ITreeNode">node</see> was deleted. If the node had children, all children's <see cref="INode.Delete" /> method was called before this method to ensure that resources are freed correctly.
    /// </summary>
    protected override void OnNodeDeleted()
    {
      // Unsubscribes the handler attached in the constructor, so a deleted node no longer reacts
      // to updates from the book.
      inner.Updated -= OnBookUpdated;
    }

    void OnBookUpdated(object sender, EventArgs e)
    {
      // Ignores updates raised by this node's own rename, because those paths already call
      // ActiveObjectChanged after Update returns.
      if (_suspendUpdateHandler) return;
      RefreshTexts();
      ActiveObjectChanged();
    }

    protected override void RegisterMenuCommands(ICommandRegistrator<ReportPaneCommands> register)
    {
      // Non-designer users get no context menu entries and no toolbar commands from this node, not
      // even the ones from the base class.
      if (!Document.Session.IsDesignerUser)
      {
        return;
      }
      register.AddItem(ReportPaneCommands.Open);
      register.AddItem(ReportPaneCommands.Print);
      register.AddSeparator();
      register.BeginSubMenu(Strings.Command_Check);
      register.AddItem(ReportPaneCommands.CheckIn);
      register.AddItem(ReportPaneCommands.CheckOut);
      register.AddItem(ReportPaneCommands.UndoCheckOut);
      register.EndSubMenu();
      register.BeginSubMenu(Strings.Command_Export);
      register.AddItem(ReportPaneCommands.Export);
      register.AddItem(ReportPaneCommands.ExportOther);
      register.AddItem(ReportPaneCommands.ExportWizard);
      register.EndSubMenu();
      register.AddSeparator();
      register.AddItem(ListViewCommands.Cut);
      register.AddItem(ListViewCommands.Copy);
      register.AddItem(ReportPaneCommands.Duplicate);
      register.AddSeparator();
      register.AddItem(ReportPaneCommands.Rename);
      register.AddItem(ListViewCommands.Delete);
      register.AddSeparator();
      register.AddItem(ReportPaneCommands.Permissions);
      base.RegisterMenuCommands(register);
    }

    protected override void RegisterToolbarCommands(ICommandRegistrator<ReportPaneCommands> register)
    {
      if (!Document.Session.IsDesignerUser)
      {
        return;
      }
      base.RegisterToolbarCommands(register);
    }

    protected override bool UpdateCommand(ReportPaneCommands command)
    {
      // Check-out related commands require the Check permission bit. CheckOut is offered only for
      // checked-in books; CheckIn and UndoCheckOut only for books checked out by the current user.
      bool hasToCheck = (inner.Permission & PermissionMap.Check) == PermissionMap.Check;
      bool showMessage = false;
      switch (command)
      {
        case ReportPaneCommands.Open:
          // Open is enabled only when the pane's selection mode is Manual.
          return Document.Session.Connection.Connection.ReportCatalog.RealReporting.Settings.ReportPaneSelectionMode == ContentOpenMode.Manual;
        case ReportPaneCommands.Print:
          return true;
        case ReportPaneCommands.CheckOut:
          return hasToCheck && inner.CheckStatus == CheckStatus.CheckedIn;
        case ReportPaneCommands.CheckIn:
          return hasToCheck && inner.CheckStatus == CheckStatus.CheckedOutOwn;
        case ReportPaneCommands.UndoCheckOut:
          return hasToCheck && inner.CheckStatus == CheckStatus.CheckedOutOwn;
        case ReportPaneCommands.Export:
        case ReportPaneCommands.ExportOther:
        case ReportPaneCommands.ExportWizard:
          return true;
        case ReportPaneCommands.Rename:
          return hasToCheck && inner.CheckStatus != CheckStatus.CheckedOutOther;
        case ReportPaneCommands.Duplicate:
          return CanDuplicateNode(ref showMessage);
        case ReportPaneCommands.Permissions:
          // Managing permissions needs the Manage bit and a book that is not checked out by
          // another user.
          return inner.CheckStatus != CheckStatus.CheckedOutOther && (inner.Permission & PermissionMap.Manage) == PermissionMap.Manage;
      }
      return base.UpdateCommand(command);
    }

    protected override bool ExecuteCommand(ReportPaneCommands command)
    {
      switch (command)
      {
        case ReportPaneCommands.CheckOut:
          Document.CheckOut(inner, true, true);
          ActiveObjectChanged();
          return true;
        case ReportPaneCommands.CheckIn:
          // An open book is saved before check-in, so its pending edits are included in what is
          // checked in.
          if (Document.Panes.ContentPane.IsSelected(inner))
          {
            Document.Panes.ContentPane.Save();
          }
          Document.CheckIn(inner, true);
          ActiveObjectChanged();
          // Checked after check-in: if the book is still shown, the view is switched to
          // ReportView.
          if (Document.Panes.ContentPane.IsSelected(inner))
          {
            Document.Panes.Mode = ViewMode.ReportView;
          }
          return true;
        case ReportPaneCommands.UndoCheckOut:
          // The node is refreshed only when the undo succeeded, so that it reloads the server copy
          // and drops the local changes.
          if (Document.UndoCheckOut(inner, true) == ActionResult.Success)
          {
            if (Document.Panes.ContentPane.IsSelected(inner))
            {
              Document.Panes.Mode = ViewMode.ReportView;
            }
            Refresh(true);
            ActiveObjectChanged();
          }
          return true;
        case ReportPaneCommands.Export:
          // The Export command opens the export wizard with PDF preselected, while ExportWizard
          // passes null and leaves the format to the user.
          Document.ExportWizard(inner, ScheduleOutputFormat.PDF);
          return true;
        case ReportPaneCommands.ExportOther:
          Document.Export(inner);
          return true;
        case ReportPaneCommands.ExportWizard:
          Document.ExportWizard(inner, null);
          return true;
        case ReportPaneCommands.Duplicate:
          InvokeDuplicateOperation();
          return true;
        case ReportPaneCommands.Open:
          OpenActiveObject();
          return true;
        case ReportPaneCommands.Print:
          Document.Print(inner);
          return true;
        case ReportPaneCommands.Rename:
          // Renaming needs the book checked out first; if check-out fails, the command still
          // reports itself as handled and no dialog opens.
          if (Document.CheckOut(inner, true, true) == ActionResult.Success)
          {
            using (RenameForm f = new RenameForm(Document.Session.Connection.Connection))
            {
              f.Id = inner.ID.ToString();
              f.UniqueName = inner.UniqueName;
              if (inner.LocalizedDescription == null)
              {
                inner.Description = inner.Description;
              }
              f.SetLocalizedNameAndDescription(inner.Name, inner.LocalizedDescription);
              if (f.ShowDialog(Document.Session.Application.Context.MainWindow) == DialogResult.OK)
              {
                bool changed = false;
                // The comparison is case-sensitive (ignoreCase is false), so a change in letter
                // case alone counts as a rename.
                if (String.Compare(inner.UniqueName, f.UniqueName, false) != 0)
                {
                  inner.UniqueName = f.UniqueName;
                  changed = true;
                }
                if (f.UpdateLocalizedName(inner.Name))
                {
                  changed = true;
                }
                if (f.UpdateLocalizedDescription(inner.LocalizedDescription))
                {
                  changed = true;
                }
                // Update is called only when the unique name, localized name or localized
                // description actually changed.
                if (changed)
                {
                  try
                  {
                    // Same suppression as in OnValidateNodeChange: the single ActiveObjectChanged
                    // below replaces the one the Updated handler would fire.
                    _suspendUpdateHandler = true;
                    inner.Update();
                  }
                  finally
                  {
                    _suspendUpdateHandler = false;
                  }
                  ActiveObjectChanged();
                }
              }
            }
          }
          return true;
        case ReportPaneCommands.Permissions:
          using (ManagePermissionsForm f = new ManagePermissionsForm(Document.Session.Connection.Connection, inner))
          {
            if (f.ShowDialog(Document.Session.Application.Context.MainWindow) == DialogResult.OK)
            {
              // After permissions change, the parent folder is refreshed as well as this node.
              inner.Parent.Refresh();
              Refresh(true);
              ActiveObjectChanged();
            }
          }
          return true;
      }
      return base.ExecuteCommand(command);
    }
  }
}
