/*
 * Presents one global list as a leaf node in the database pane tree and routes the node's
 * commands, clipboard, rename and delete actions to the wrapped IGlobalList. The constructor
 * subscribes to the list's Updated event. That subscription ends through UnsubscribeEvents, which
 * OnListUpdated also calls once the tree node is gone. Copy and Export serialize the list to XML
 * and pick one clipboard format from the variable flag and then the type flags. Both delete paths
 * snapshot the definition before calling Delete, and OnNodeDeleted later hands that snapshot to
 * the pane with the saved ID. After an update, subclasses decide through MustMove, FindNewParent
 * and SetPlacement whether the node must move to another parent.
 */
using System;
using INamedObject = AlnoLix.ObjectModel.INamedObject;
using QuateTo.Tools.Xml;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows.Forms;
using QuateTo.Controls;
using ToolbarBuilder = ZalneZa.Common.UserInterface.Controls.ToolbarBuilder;
using QuateTo.Tools;
using AlnoLix.ObjectModel;
using QuaneRaControls;
using Torvodex.Olap.ObjectModel;
using EltaNor.Common;
using EltaNor.Controls;
using EltaNor.ObjectModel;
using EltaNor.Panes.Resources;
using Cube = Torvodex.Olap.ObjectModel.ICube;
using EltaNor.Panes.Events;

namespace EltaNor.Panes.DatabasePane
{
	/// <summary>
	/// Subclasses decide where the node belongs. The remaining behaviour reads the wrapped list
	/// live, so permissions, names and the deleted state are never cached here.
	/// </summary>
	internal abstract class List : PaneObjectBase
	{
		private IGlobalList _globalList;           

		/// <summary>
		/// IsVariable as seen at the previous update. OnListUpdated compares it with the current
		/// value to choose a relocation path, then stores the new value.
		/// </summary>
		protected bool _wasVariableList;

		/// <summary>
		/// The ID is captured at construction so it can still be reported after the list has been
		/// deleted.
		/// </summary>
		private Guid _globalListID; // DW#225 - Generic solution for refreshing related reports
		/// <summary>
		/// Snapshot taken just before a delete attempt. It is reset to null when Delete returns
		/// false and is passed to the pane by OnNodeDeleted.
		/// </summary>
		private	DeletedListInfo _deletedGlobalListInfo; // DW#225 - Generic solution for refreshing related reports
       
        /// <summary>
        /// inherit this object and obtain the following method
        /// </summary>
		protected abstract void SetPlacement();
		/// <summary>
		/// Asked after every list update. Returning true makes OnListUpdated move the node and then
		/// call SetPlacement.
		/// </summary>
		protected abstract bool MustMove();
		/// <summary>
		/// RelocateList and MoveFromVariableLists refresh and expand the result directly. A null
		/// result throws there, and OnListUpdated reports that as an error.
		/// </summary>
		protected abstract PaneObjectBase FindNewParent();
		
		public List(PaneObjectBase parentPaneObject, IGlobalList globalList)
			:base(parentPaneObject)
		{
            _globalList = globalList;
			// This handler stays attached until UnsubscribeEvents runs.
			_globalList.Updated += OnListUpdated;

            _wasVariableList = _globalList.IsVariable;

			_globalListID = globalList.ID;			
		}

		public override object Object
		{
			get
			{
				return _globalList;
			}
		}

		/// <summary>
		/// Only selecting, deleting and editing are tested, all from the IsDeleted flag. Any other
		/// operation yields NotTested.
		/// </summary>
		public override ObjectDatabaseExistenceTestResult ExistsInDatabase(ObjectDatabaseExistenceTestOperation operation)
		{
			ObjectDatabaseExistenceTestResult result;

			result = ObjectDatabaseExistenceTestResult.NotTested;
			switch (operation)
			{
				case ObjectDatabaseExistenceTestOperation.Selecting:
				case ObjectDatabaseExistenceTestOperation.Deleting:
				case ObjectDatabaseExistenceTestOperation.Editing:
					if (_globalList.IsDeleted)			
					{
						result =  ObjectDatabaseExistenceTestResult.DoesNotExist;
					}
					else
					{
						result =  ObjectDatabaseExistenceTestResult.Exists;
					}
					break;				
			}

			return result;
		}

		public override string Name
		{
			get
			{
                return _globalList.UniqueName;
			}
		}

		public override string Description
		{
			get
			{
                return _globalList.Description;
			}
		}

		protected override int GetNodeIconIndex(IconType icon)
		{
			return (int)Images.List;
		}

		public override bool GetDataPresent(string format)
		{
			return GetDataPresent(format, false);
		}

		public override bool GetDataPresent(string format, bool autoConvert)
		{
			// The drag-and-drop format is claimed only when the application type is not Local. The
			// two text formats, ListID and UniqueListPath are always claimed, and every other
			// format is deferred to the base.
			if (ApplicationContext.ApplicationInfo.Type != ApplicationType.Local && format == CustomDataFormats.PaneDaDDataFormat)
			{
				return true;
			}
			else if (format == DataFormats.UnicodeText || format == DataFormats.Text || format == CustomDataFormats.ListID || format == CustomDataFormats.UniqueListPath)
			{
				return true;
			}
			else
			{
				return base.GetDataPresent(format, autoConvert); 
			}
		}

		public override string[] GetFormats()
		{
			return GetFormats(false);
		}

		/// <summary>
		/// Base formats come first, then the three list formats are appended regardless of
		/// application type.
		/// </summary>
		public override string[] GetFormats(bool autoConvert)
		{
			StringCollection stringCollection;
			string[] formats;

			stringCollection = new StringCollection();
			stringCollection.AddRange(base.GetFormats(autoConvert));

			stringCollection.Add(CustomDataFormats.ListID);
			stringCollection.Add(CustomDataFormats.UniqueListPath);
			stringCollection.Add(CustomDataFormats.PaneDaDDataFormat);
			formats = new string[stringCollection.Count];
			stringCollection.CopyTo(formats, 0);

			return formats;
		}

		public override object GetData(string format)
		{
			return GetData(format, false);
		}

		public override object GetData(string format, bool autoConvert)
		{
			object obj;

			// Text formats are answered before the base is asked, so they always return the unique
			// name.
			if (format == DataFormats.UnicodeText || format == DataFormats.Text)
			{
                return _globalList.UniqueName;
			}
			else 
			{
				// For any other format the base gets the first chance. A format that neither the
				// base nor the branches below supply yields null.
				obj = base.GetData(format, autoConvert);
				if (obj != null)
				{
					return obj;
				}
				else if (format == CustomDataFormats.ListID)
				{
                    return _globalList.ID;
				}
				else if (format == CustomDataFormats.PaneDaDDataFormat)
				{
                    // Drag-and-drop carries the list ID as a string, passed through
                    // CustomDataFormats.Encode.
                    return CustomDataFormats.Encode((_globalList.ID).ToString());
				}
				else
				{
					return null;
				}
			}
		}
		
		protected override int OnGetChildCount()
		{
			return 0;
		}
		
		protected override bool OnCommand(CommandIndexes cmdID, int position)
		{
			// Commands handled by the base class take precedence over the ones below.
			if (base.OnCommand(cmdID, position))
			{
				return true;
			}

			switch (cmdID)
			{
				case CommandIndexes.Refresh:
					// A deleted list only produces a warning. Otherwise the list object is
					// reloaded first and then the node is redrawn, so the redraw sees fresh data.
					if (ExistsInDatabase(ObjectDatabaseExistenceTestOperation.Editing) == ObjectDatabaseExistenceTestResult.DoesNotExist)
					{						
						ApplicationContext.Messages.Warning(Strings.MB_Message_Nonexistent_Object_Refreshing, m_treeNode.Text);

						return true;
					}

					RefreshInternal();
					Refresh();
																
					return true;
				case CommandIndexes.Edit:
					// Without edit permission the command is swallowed: returning true marks it
					// handled, but nothing happens.
					if ((_globalList.Permission & ObjectPermissionAccess.Edit) != ObjectPermissionAccess.Edit)
						return true;
					if (ExistsInDatabase(ObjectDatabaseExistenceTestOperation.Editing) == ObjectDatabaseExistenceTestResult.DoesNotExist)
					{						
						ApplicationContext.Messages.Warning(Strings.MB_Message_Nonexistent_Object_Editing, m_treeNode.Text);

						return true;
					}
					// The actual editor is opened by the parent pane, which receives the list in
					// the event arguments.
					Document.ParentPane.OnCommand((IPaneObject)this, new PaneCommandEventArgs(PaneCommand.NodeEditing, _globalList));
					return true;
				case CommandIndexes.Open:
					Document.ParentPane.OnCommand((IPaneObject)this, new PaneCommandEventArgs(PaneCommand.NodePreview, _globalList));
					return true;
				case CommandIndexes.NewAdhocReport:
					Document.ParentPane.OnCommand((IPaneObject)this, new PaneCommandEventArgs(PaneCommand.NewAdhocReport, _globalList));
					return true;
				case CommandIndexes.Export:
					return true;
				case CommandIndexes.Import:
					return true;
				case CommandIndexes.Properties:
					Document.ParentPane.OnCommand((IPaneObject)this, new PaneCommandEventArgs(PaneCommand.NodeProperties, _globalList));
					return true;
			}
			// False tells the caller the command was not handled here.
			return false;
		}

		protected override IDataObject OnNodeCopying()
		{
			return Copy();
		}

		/// <summary>
		/// Writes the list into a "Clipboard" XML document. IsVariable is tested first, so a
		/// variable list always gets the VariableList format whatever its type flags. Otherwise the
		/// flags are tested in the order Tabular, Olap, Datalink, Bis, and the first match wins. If
		/// nothing matches, null is returned.
		/// </summary>
		protected internal IDataObject Copy()
		{
			IDataObject dataObject = null;
			XmlBuilder xmlBuilder = new XmlBuilder("Clipboard", 1);
		
			_copyPasteManager.CopyList(xmlBuilder, _globalList, Connection.OlapSubSystem, Connection.CommonSubSystem);

			if (_globalList.IsVariable)
			{
				dataObject = _copyPasteManager.Copy(xmlBuilder.Result, PanesDataFormats.VariableList);
			}
			else if ((_globalList.Type & ListType.TabularList) == ListType.TabularList)
			{
				dataObject = _copyPasteManager.Copy(xmlBuilder.Result, PanesDataFormats.RelationalList);
			}
			else if ((_globalList.Type & ListType.OlapList) == ListType.OlapList)
			{
				dataObject = _copyPasteManager.Copy(xmlBuilder.Result, PanesDataFormats.OlapList);
			}
			else if ((_globalList.Type & ListType.DatalinkList) == ListType.DatalinkList)
			{
				dataObject = _copyPasteManager.Copy(xmlBuilder.Result, PanesDataFormats.DatalinkList);
			}
			else if ((_globalList.Type & ListType.BisList) == ListType.BisList)
			{
				dataObject = _copyPasteManager.Copy(xmlBuilder.Result, PanesDataFormats.BisList);
			}

			if (dataObject != null)
			{
				// The plain-text formats let ordinary text targets receive the unique name
				// alongside the list XML.
				dataObject.SetData(DataFormats.Text, _globalList.UniqueName);
				dataObject.SetData(DataFormats.UnicodeText, _globalList.UniqueName);		
			}

			return dataObject;
		}	
	
		/// <summary>
		/// Uses the same format choice as Copy but returns the manager's export result directly,
		/// without adding text formats.
		/// </summary>
		protected internal override IDataObject Export()
		{
			XmlBuilder xmlBuilder = new XmlBuilder("Clipboard", 1);
		
			_copyPasteManager.CopyList(xmlBuilder, _globalList, Connection.OlapSubSystem, Connection.CommonSubSystem);

			if (_globalList.IsVariable)
			{
				return _copyPasteManager.Export(xmlBuilder.Result, PanesDataFormats.VariableList);
			}
			else if ((_globalList.Type & ListType.TabularList) == ListType.TabularList)
			{
				return _copyPasteManager.Export(xmlBuilder.Result, PanesDataFormats.RelationalList);
			}
			else if ((_globalList.Type & ListType.OlapList) == ListType.OlapList)
			{
				return _copyPasteManager.Export(xmlBuilder.Result, PanesDataFormats.OlapList);
			}
			else if ((_globalList.Type & ListType.DatalinkList) == ListType.DatalinkList)
			{
				return _copyPasteManager.Export(xmlBuilder.Result, PanesDataFormats.DatalinkList);
			}
			else if ((_globalList.Type & ListType.BisList) == ListType.BisList)
			{
				return _copyPasteManager.Export(xmlBuilder.Result, PanesDataFormats.BisList);
			}

			return null;
		}

		protected internal override bool CanExport
		{
			get
			{
                return Can(ObjectPermissionAccess.Access);
			}
		}

		protected override bool OnDataPasting()
		{
			Paste();
			return false;
		}
		
		protected internal override void Paste()
		{
			// Pasting onto a list node is forwarded to the parent, but only when the clipboard
			// holds one of these four list formats.
			if (_copyPasteManager.CanPaste(new PanesDataFormats[]{
								 PanesDataFormats.OlapList,
								 PanesDataFormats.RelationalList,
								 PanesDataFormats.DatalinkList,
								 PanesDataFormats.BisList}))
			{
				ParentPaneObject.Paste();
			}
		}

		/// <summary>
		/// The new node is attached under the parent's tree node with no item data.
		/// </summary>
		protected override bool OnNodeAdding(out ITreeItemData itemData, out ITreeNodeExt2 parent)
		{
			itemData = null;
			parent = ParentPaneObject.TreeNode;

			return true;
		}
        

		/// <summary>
		/// Follows the same steps as OnNodeDeleting except that no confirmation question is asked.
		/// recursive is set before any check, so it is true even when the cut is refused.
		/// </summary>
		protected override bool OnNodeCutting(ref bool recursive)
		{
			recursive = true;

			if ((_globalList.Permission & ObjectPermissionAccess.Remove) != ObjectPermissionAccess.Remove)
			{
				return false;
			}

			if (ExistsInDatabase(ObjectDatabaseExistenceTestOperation.Deleting) == ObjectDatabaseExistenceTestResult.DoesNotExist)
			{
				ApplicationContext.Messages.Warning(Strings.MB_Message_Nonexistent_Object_Deleting,m_treeNode.Text);
				return false;
			}

			// The pane may veto through e.Cancel, which stops the cut before anything is deleted.
			PaneCancelEventArgs e = new PaneCancelEventArgs(_globalList);
			Document.ParentPane.OnNodeDeleting(this,e);
			if (e.Cancel)
			{
				return false;
			}

			try
			{
				// The snapshot must exist before Delete so that OnNodeDeleted can report the
				// definition and type of the removed list.
				_deletedGlobalListInfo = new DeletedListInfo(this._globalList.Definition.InnerXml, this._globalList.Type);
                if (_globalList.Delete())
				{
					return true;
                }
                _deletedGlobalListInfo = null;
            }
			catch (ListStillUsedException lex)
			{
				this.Document.ApplicationContext.Messages.Error(string.Format(Strings.MB_ListStillUsedException, lex.List));
			}

			return false;
		}

		protected override bool OnNodeDeleting(ref bool recursive)
		{
			PaneCancelEventArgs e;
			recursive = true;

			if ((_globalList.Permission & ObjectPermissionAccess.Remove) != ObjectPermissionAccess.Remove)
				return false;
			if (ExistsInDatabase(ObjectDatabaseExistenceTestOperation.Deleting) == ObjectDatabaseExistenceTestResult.DoesNotExist)
			{
				ApplicationContext.Messages.Warning(Strings.MB_Message_Nonexistent_Object_Deleting, m_treeNode.Text);
				return false;
			}
			// The yes/no confirmation is asked only for Local applications. Elsewhere only the
			// pane's cancel event can stop the deletion.
			if (Document.ApplicationConnection.Parent.ApplicationInfo.Type == ApplicationType.Local)
			{
				if (ApplicationContext.Messages.Question(Strings.MB_Message_NodeDeleting, _globalList.UniqueName) != QuestionResult.Yes)
				{
					return false;
				}
			}
			e = new PaneCancelEventArgs(_globalList);
			Document.ParentPane.OnNodeDeleting(this, e);
			if (e.Cancel)
			{
				return false;
			}
			try
			{
				// Same snapshot-then-delete sequence as the cut path. A false result from Delete
				// clears the snapshot and leaves the node.
				_deletedGlobalListInfo = new DeletedListInfo(this._globalList.Definition.InnerXml, this._globalList.Type);
                if (_globalList.Delete())
				{
					return true;
                }
                _deletedGlobalListInfo = null;
            }
			catch (ListStillUsedException lex)
			{
				this.Document.ApplicationContext.Messages.Error(string.Format(Strings.MB_ListStillUsedException, lex.List));
			}
			return false;
		}		

		/// <summary>
		/// Reports the list as a GlobalList using the construction-time ID and the snapshot taken
		/// by the delete path.
		/// </summary>
		protected override void OnNodeDeleted()
		{
			// DW#225 - Generic solution for refreshing related reports
			Document.ParentPane.OnNodeDeleted(this, new PaneNodeDeletedEventArgs(PaneObjectType.GlobalList, _globalListID, _deletedGlobalListInfo));
			
			return;
		}

		protected override ListViewCommands OnNodeDoubleClick()
		{
			// Double-click reuses the Edit command, so it gets the same permission and existence
			// checks. None tells the list view to do nothing further.
			OnCommand(CommandIndexes.Edit, 0);
			return ListViewCommands.None;		
		}

		/// <summary>
		/// In-place rename is refused for a deleted list or one with pending modifications.
		/// Otherwise it is allowed exactly when the user has edit permission.
		/// </summary>
		protected override bool OnNodeEditing(int columnID)
		{
			if (ExistsInDatabase(ObjectDatabaseExistenceTestOperation.Editing) == ObjectDatabaseExistenceTestResult.DoesNotExist)
			{						
				ApplicationContext.Messages.Warning(Strings.MB_Message_Nonexistent_Object_Editing, m_treeNode.Text);
				return false;
			}
			if (_globalList.IsModified)
			{
				return false;
			}
			// Edit functionality from tree nodes are mapped to the standard ways. This is because otherwise
			// the edit functionality would not conform to the current user's permissions.
			return !OnIsNodeNameReadOnly();
		}

		protected override void OnNodeEdited(int columnID)
		{
			// The pane hears about the rename only with edit permission, but the base handler
			// always runs.
			if ((_globalList.Permission & ObjectPermissionAccess.Edit) == ObjectPermissionAccess.Edit)
			{
				Document.ParentPane.OnNodeEdited(this, new PaneEventArgs(_globalList));
			}

			base.OnNodeEdited(columnID);
		}

		protected override bool OnIsNodeNameReadOnly()
		{
			if ((_globalList.Permission & ObjectPermissionAccess.Edit) == ObjectPermissionAccess.Edit)
			{
				return false;
			}

			return true;
		}

		protected override bool RefreshInternal()
		{
            return _globalList.Refresh();
		}

		protected override bool OnValidateNodeNameAndChangeIt(int columnID, string name)
		{
			// Names are checked against a 50-character limit and the ListGroup naming rule. An
			// invalid name returns false and leaves the list untouched.
			if (!UniqueNameValidator.IsValid(ApplicationContext.Messages, name, 50, UniqueNameType.ListGroup))
			{
				return false;
			}

            // The new name is assigned and then persisted by Update, in that order.
            _globalList.UniqueName = name;
            _globalList.Update();
			return true;
		}

		/// <summary>
		/// The menu is built once and cached. The Enabled flags are recomputed on every access, so
		/// permission changes show the next time the menu opens.
		/// </summary>
		protected override IEnumerator ContextMenuItems
		{
			get
			{
				if (_contextMenuItems == null)
				{
					MenuBuilder menuBuilder = new MenuBuilder();

					_contextMenuItems = menuBuilder.CreateContainer();
					menuBuilder.AddItem(Strings.MI_Edit, CommandIndexes.Edit);
					menuBuilder.AddItem(Strings.MI_Preview, CommandIndexes.Open, (int)Images.Preview);
					menuBuilder.AddSeparator();
					menuBuilder.AddItem(Strings.MI_Rename, ListViewCommands.Rename, null, Keys.F2);
					menuBuilder.AddItem(Strings.MI_Delete, ListViewCommands.Delete, Images.Delete, Keys.Delete);
					menuBuilder.AddSeparator();
					menuBuilder.AddItem(Strings.MI_Cut, ListViewCommands.Cut, Images.Cut, Keys.Control | Keys.X);
					menuBuilder.AddItem(Strings.MI_Copy, ListViewCommands.Copy, Images.Copy, Keys.Control | Keys.C);
					menuBuilder.AddItem(Strings.MI_Duplicate, CommandIndexes.Duplicate, Images.DuplicateList, Keys.Control | Keys.D);
					menuBuilder.AddSeparator();
					menuBuilder.AddItem(Strings.MI_Refresh, CommandIndexes.Refresh, Images.Refresh, Keys.F5);
				}

				GetContextMenuItem(CommandIndexes.Edit).Enabled = 
					this.Can(ObjectPermissionAccess.Edit);
				GetContextMenuItem(ListViewCommands.Rename).Enabled = 
					this.Can(ObjectPermissionAccess.Edit);
				GetContextMenuItem(ListViewCommands.Delete).Enabled = 
					this.Can(ObjectPermissionAccess.Remove);
				GetContextMenuItem(ListViewCommands.Cut).Enabled = 
					this.CanCut;
				GetContextMenuItem(ListViewCommands.Copy).Enabled = 
					CanCopy;
				// Duplicate needs this list to be exportable and the parent to accept an import.
				GetContextMenuItem(CommandIndexes.Duplicate).Enabled = 
					CanExport && ParentPaneObject.CanImport;

				return _contextMenuItems.GetEnumerator();
			}
		}

		/// <summary>
		/// The toolbar is built once. The Delete button's Enabled value is computed only at build
		/// time, while FixCopyPasteToolbar runs on every access.
		/// </summary>
		protected override IEnumerator ToolbarItems
		{
			get
			{
				if (_toolbarItems == null)
				{				
					ToolbarBuilder toolbarBuilder = new ToolbarBuilder();

					_toolbarItems = toolbarBuilder.CreateContainer();

					toolbarBuilder.AddButton(ListViewCommands.Delete, (int)Images.Delete, Strings.TI_Delete).Enabled =
						(_globalList.Permission & ObjectPermissionAccess.Remove) == ObjectPermissionAccess.Remove;
					toolbarBuilder.AddSeparator();
					toolbarBuilder.AddButton(CommandIndexes.Open, (int)Images.Preview, Strings.TI_ShowHierarchy);		
					toolbarBuilder.AddSeparator();
					AddCopyPasteToToolbar(toolbarBuilder, new ListViewCommands[]{ListViewCommands.Cut, ListViewCommands.Copy});
					AddDefaultToolbarItems(toolbarBuilder, true);            
				}

				FixCopyPasteToolbar();
				return _toolbarItems.GetEnumerator();
			}
		}

		/// <summary>
		/// Requires every requested bit. For example, with Permission = Access, Can(Access |
		/// Remove) is false because the masked value equals Access, not Access | Remove.
		/// </summary>
		protected bool Can(ObjectPermissionAccess what)
		{
			return (this._globalList.Permission & what) == what;
		}

		protected internal override bool CanCopy
		{
			get { return Can(ObjectPermissionAccess.Access); }
		}
		protected internal override bool CanCut
		{
			// Cutting removes the list from its old place and also reads it, so both rights are
			// needed.
			get { return Can(ObjectPermissionAccess.Remove) && Can(ObjectPermissionAccess.Access); }
		}
		protected internal override bool CanPaste
		{
			get { return ParentPaneObject.CanPaste; }
		}

		/// <summary>
		/// Lists sort after levels, calculations, named sets and hierarchy display folders
		/// (returning 1). Among themselves they sort by Name, case-sensitively, under the current
		/// UI culture. Any other type throws NotSupportedException.
		/// </summary>
		public override int CompareTo(PaneObjectBase paneObjectBase)
		{
			if (paneObjectBase is Level)
			{
				return 1;
			}
			if (paneObjectBase is List)
			{
				return String.Compare(this.Name, paneObjectBase.Name, false, System.Threading.Thread.CurrentThread.CurrentUICulture);
			}
			if (paneObjectBase is Calculations)
			{
				return 1;
			}
			if (paneObjectBase is NamedSets)
			{
				return 1;
			}
			if (paneObjectBase is HierarchyDisplayFolder)
			{
				return 1;
			}
			throw new NotSupportedException();
		}

		protected override void UnsubscribeEvents()
		{
            _globalList.Updated -= OnListUpdated;
		}

		/// <summary>
		/// If the tree node is gone, the handler only unsubscribes. Otherwise it redraws the node
		/// and, when MustMove says so, picks a move. If the list was not and is not variable, it
		/// relocates. If it is now variable, it moves to the variable lists. If it was variable and
		/// is no longer, it moves out of them.
		/// </summary>
		internal void OnListUpdated(object sender, EventArgs e)
		{
			try
			{
				if (m_treeNode != null)
				{
					Refresh();

					PaneObjectBase newPaneObject = null;

					if (MustMove())
					{
						if (!_wasVariableList && !_globalList.IsVariable)
						{
							newPaneObject = RelocateList();
						}
						else if (_globalList.IsVariable)
						{
							newPaneObject = MoveToVariableLists();
						}
						else
						{
							newPaneObject = MoveFromVariableLists();
						}

						SetPlacement();

						// Selection follows the list to its new node only if the old node was
						// selected and the new one was found.
						if (m_treeNode.Selected && newPaneObject != null)
						{
							try
							{
								((BaseDatabasePaneView) Document.ParentPane.PaneView).SuspendSelection = true;
								Document.SelectNode(newPaneObject.TreeNode.ID);
							}
							finally
							{
								((BaseDatabasePaneView) Document.ParentPane.PaneView).SuspendSelection = false;
							}
						}
					}
				}
				else
				{
					UnsubscribeEvents();
				}

				// This runs after both branches, so the next update compares against the current
				// state. An exception thrown earlier skips it.
				_wasVariableList = _globalList.IsVariable;
			}
			catch (Exception ex)
			{
				// Exceptions are reported to the user and not rethrown to the event source.
				Document.ApplicationContext.Messages.Error(Resources.Strings.DP_ListUpdateError, ex);
			}
		}

		/// <summary>
		/// The old parent is refreshed first so the node leaves it. Then the new parent is
		/// refreshed, expanded, and searched with the recursive flag set.
		/// </summary>
		protected virtual PaneObjectBase RelocateList()
		{
			ParentPaneObject.Refresh();
			PaneObjectBase newDB = FindNewParent();
			newDB.Refresh();
			newDB.TreeNode.Opened = true;
			return newDB.FindChildByInternalObject(_globalList, true);
		}

		/// <summary>
		/// If the parent wraps a hierarchy, that object is refreshed as well as the parent node.
		/// The first VariableLists node found is refreshed, expanded and searched. If there is
		/// none, the result is null.
		/// </summary>
		protected virtual PaneObjectBase MoveToVariableLists()
		{
			PaneObjectBase result = null;
			if (ParentPaneObject.Object is IHierarchy)
			{
				IHierarchy temp = ParentPaneObject.Object as IHierarchy;
				temp.Refresh();
			}
			ParentPaneObject.Refresh();
			foreach (ITreeNode iTreeNode in Document.GetNodes(0, 1))
			{
				if (iTreeNode.Provider is VariableLists)
				{
					PaneObjectBase paneObjectBase = (PaneObjectBase) iTreeNode.Provider;
					ILists newDB = (ILists) paneObjectBase.Object;
					newDB.Refresh();
					paneObjectBase.Refresh();
					paneObjectBase.TreeNode.Opened = true;
					result = paneObjectBase.FindChildByInternalObject(_globalList);
					break;
				}
			}

			return result;
		}

		/// <summary>
		/// The old parent's object is cast to ILists. If the cast fails, Refresh throws and
		/// OnListUpdated reports the error. Unlike RelocateList, the child search uses the
		/// single-argument overload.
		/// </summary>
		protected virtual PaneObjectBase MoveFromVariableLists()
		{
			ILists oldDB = ParentPaneObject.Object as ILists;
			oldDB.Refresh();
			ParentPaneObject.Refresh();
			PaneObjectBase newDB = FindNewParent();
			newDB.Refresh();
			newDB.TreeNode.Opened = true;
			return newDB.FindChildByInternalObject(_globalList);
		}
	}
	// DW#225 - Generic solution for refreshing related reports
	public class DeletedListInfo
	{
		/// <summary>
		/// Both values are set once by the constructor and exposed read-only.
		/// </summary>
		private string _xmlDefinition;
		private ListType _type;

		public DeletedListInfo(string xmlDefinition, ListType type)
		{
			_xmlDefinition = xmlDefinition;
			_type = type;
		}

		public string XmlDefinition
		{
			get { return _xmlDefinition; }
		}
		public ListType Type
		{
			get { return _type; }
		}
	}
}
