/*
 * Abstract base for items shown in a pane's tree control: each instance wraps a domain object,
 * supplies the node's text, tooltip, icon and children, and answers the tree's edit, delete, menu,
 * toolbar and clipboard events. The explicit interface members from the tree control wrap the
 * protected virtual On... hooks, usually with a wait cursor and error reporting, so derived
 * classes only override the hooks. Children load lazily: m_collectionLoaded, m_children and
 * m_treeNode are shared by BranchOpening, Refresh, RemoveCollapseChildren and the child search
 * helpers. Document, ApplicationContext and Connection are read through the parent chain. A tree
 * node must be bound through SetTreeNode before the refresh or search helpers are used.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows.Forms;
using System.Linq;

using QuateTo.Controls;
using ToolbarBuilder = ZalneZa.Common.UserInterface.Controls.ToolbarBuilder;
using QuateTo.Tools;

using QuaneRaControls;
using SortOrder = QuaneRaControls.SortOrder;

using EltaNor.ObjectProperties;

using EltaNor.OlapObjectModel;
using EltaNor.ObjectModel;
using EltaNor.DatabaseObjectModel;
using EltaNor.ViewExecutor;
using EltaNor.DatabaseInterfaces;

using EltaNor.Common;
using EltaNor.Controls;
using EltaNor.FormulaEditor;

namespace EltaNor.Panes
{
	internal abstract class PaneObjectBase : DataObject,
		ITreeItemData, ITreeItemEvent, ITreeItemEditEvents, ITreeItemLocalMenu, ITreeItemToolbar, ITreeItemCopyPasteEvents
	{
		#region Copy-Paste
		/// <summary>
		/// Static, so one manager keyed by string is shared by every pane object of every derived
		/// type.
		/// </summary>
		protected internal static CopyPasteManager<string> _copyPasteManager = new CopyPasteManager<string>();

		/// <summary>
		/// Export and Import are the pair Duplicate relies on; here export yields null and import
		/// ignores its data, and CanExport/CanImport are false, so Duplicate does nothing unless a
		/// derived class overrides both sides.
		/// </summary>
		protected internal virtual IDataObject Export()
		{
			return null;
		}
		protected internal virtual void Import(IDataObject data)
		{
		}
		protected internal virtual bool CanImport
		{
			get
			{
				return false;
			}
		}
		protected internal virtual bool CanExport
		{
			get
			{
				return false;
			}
		}
		/// <summary>
		/// CanCut, CanCopy and CanPaste drive FixCopyPasteToolbar, which enables the matching
		/// Designer toolbar buttons; all three are false here, so those buttons stay disabled
		/// unless overridden.
		/// </summary>
		protected internal virtual bool CanCopy
		{
			get
			{
				return false;
			}
		}

		protected internal virtual bool CanCut
		{
			get
			{
				return false;
			}
		}
		protected internal virtual bool CanPaste
		{
			get
			{
				return false;
			}
		}
		/// <summary>
		/// Sends Ctrl+C to the focused window with SendKeys.SendWait, but only when a tree node is
		/// bound; any exception from SendWait is swallowed, and no data object is returned.
		/// </summary>
		protected internal virtual IDataObject Copy()
		{
			try
			{
				//Simulate ctrl-c keypress
				if (m_treeNode != null) System.Windows.Forms.SendKeys.SendWait("^c");
			}
			catch { }

			return null;
		}
		protected internal virtual void Paste()
		{
		}
		/// <summary>
		/// Same as Copy but sends Ctrl+X; failures are swallowed and the result is always null.
		/// </summary>
		protected internal virtual IDataObject Cut()
		{
			try
			{
				//simulate ctrl-x keypress
				if (m_treeNode != null) System.Windows.Forms.SendKeys.SendWait("^x");
			}
			catch { }

			return null;
		}

		#endregion

		#region private class members
		/// <summary>
		/// Parent in the pane object tree. Document, ApplicationContext and Connection are read
		/// from it, so an object whose parent is null must override those properties or reading
		/// them throws NullReferenceException.
		/// </summary>
		protected PaneObjectBase m_parentPaneObject;
		/// <summary>
		/// Child pane objects in load order; AddChild appends and sets the child's parent,
		/// RemoveCollapseChildren empties it, and the tree enumerates it through
		/// ITreeItemData.GetEnumerator.
		/// </summary>
		protected ArrayList m_children = new ArrayList();
		/// <summary>
		/// Bound through ITreeItemData.SetTreeNode; null before that, and also null when the bound
		/// node does not implement ITreeNodeExt2.
		/// </summary>
		protected ITreeNodeExt2 m_treeNode;
		/// <summary>
		/// True once OnBranchOpening reported the children as loaded; RemoveCollapseChildren clears
		/// it so the next BranchOpening loads again.
		/// </summary>
		protected bool m_collectionLoaded;
		/// <summary>
		/// Raised only while NodeDeleting runs; it blocks label editing and tells
		/// RemoveChildByInternalObject to leave the tree node for the tree to remove.
		/// </summary>
		protected bool m_nodeDeletingInProgress;

		/// <summary>
		/// Searched by GetContextMenuItem and GetToolbarItem; each list must be assigned before
		/// those helpers run, since Cast on a null list throws ArgumentNullException.
		/// </summary>
		protected ArrayList _contextMenuItems;
		protected List<ToolStripItem> _toolbarItems;
		/// <summary>
		/// Cursor saved by BranchOpening and put back in BranchOpened, or at once when loading
		/// fails.
		/// </summary>
		protected Cursor _currentCursor;
		#endregion

		#region Construction, Properties
		protected abstract System.Collections.IEnumerator ContextMenuItems { get; }

		protected abstract System.Collections.IEnumerator ToolbarItems { get; }

		public PaneObjectBase(PaneObjectBase parentPaneObject)
		{
			m_parentPaneObject = parentPaneObject;
		}

		public virtual String Name
		{
			get
			{
				return this.ToString();
			}
		}
		public virtual String Description
		{
			get
			{
				return this.ToString();
			}
		}

        public abstract object Object
        {
            get;
        }

		public virtual PaneObjectBase ParentPaneObject
		{
			get
			{
				return m_parentPaneObject;
			}
			set
			{
				m_parentPaneObject = value;
			}
		}

		/// <summary>
		/// Resolved by walking up the parent chain until some class overrides it.
		/// </summary>
		protected virtual PaneDocument Document
		{
			get
			{
				return ParentPaneObject.Document;
			}
		}

		public virtual string ClipboardName
		{
			get { return Name; }
		}
		#endregion

		public ITreeNodeExt2 TreeNode
		{
			get { return m_treeNode; }
		}

		protected virtual IApplicationContext ApplicationContext
		{
			get
			{
				return m_parentPaneObject.ApplicationContext;
			}
		}

		protected virtual IApplicationConnection Connection
		{
			get { return m_parentPaneObject.Connection; }
		}

		public virtual object GetProxyObject()
		{
			return null;
		}

        /// <summary>
        /// Returns the text to be displayed on the treenode
        /// </summary>
        /// <returns></returns>
        protected virtual string GetTextInternal()
        {
            // A missing or closed connection gives an empty label; otherwise Name is shown, which
            // defaults to ToString().
            if (Connection != null && !Connection.IsClosed)
            {
                return this.Name;
            }
            else return string.Empty;
        }

        /// <summary>
        /// Returns the tooltip of a treenode
        /// </summary>
        /// <returns></returns>
        protected virtual string GetTooltipInternal()
        {
            if (Connection != null && !Connection.IsClosed)
            {
                return this.Description;
            }
            else return string.Empty;
        }

		protected virtual void UnsubscribeEvents()
		{
			//empty implementation
		}
		protected virtual void UnsubscribeEventsForChild(PaneObjectBase child)
		{
			//empty implementation
		}

		public virtual ObjectDatabaseExistenceTestResult ExistsInDatabase(ObjectDatabaseExistenceTestOperation operation)
		{
			return ObjectDatabaseExistenceTestResult.NotTested;
		}

		/// <summary>
		/// Until loading the count is 1 whatever the real number, so the node stays expandable.
		/// Example: a node with 5 children reports 1, then 5 after loading; a loaded node with no
		/// children reports 0.
		/// </summary>
		protected virtual int OnGetChildCount()
		{
			if (m_collectionLoaded)
				return m_children.Count;
			else
				return 1;
		}

		/// <summary>
		/// BranchOpening calls this only while m_collectionLoaded is false; returning false keeps
		/// it false, so the next expand calls this again.
		/// </summary>
		protected virtual bool OnBranchOpening()
		{
			//load child nodes
			//return true if collection is loaded
			return true;
		}

		/// <summary>
		/// Returns true when the command was handled. Help opens the topic matching the document's
		/// concrete type and still returns true if no type matches; Duplicate returns Duplicate()'s
		/// result; any other command returns false, so overrides can handle their own ids and fall
		/// back to this method.
		/// </summary>
		protected virtual bool OnCommand(CommandIndexes cmdID, int position)
		{
			switch (cmdID)
			{
				case CommandIndexes.Help:
					if (Document is Panes.DatabasePane.DatabasePaneDocument)
						Document.ApplicationContext.ApplicationHelp.Open(HelpIDs.ID_DPHelp);
					else if (Document is Panes.UtilityPane.UtilityPaneDocument)
						Document.ApplicationContext.ApplicationHelp.Open(HelpIDs.ID_UPHelp);
					else if (Document is Panes.AdHocPane.AdHocPaneDocument)
						Document.ApplicationContext.ApplicationHelp.Open(HelpIDs.ID_ADHOCPHelp);
					break;

				case CommandIndexes.DatabasePaneOptions:
					Document.SetPaneOptions();
					break;

				case CommandIndexes.Duplicate:
					return Duplicate();
				default:
					return false;
			}
			return true;
		}

        protected virtual void OnSetTreeNode(ITreeNodeExt2 treeNode)
        {
            m_treeNode = treeNode;
        }

		/// <summary>
		/// Adding is refused by default: both out values are null and false is returned.
		/// </summary>
		protected virtual bool OnNodeAdding(out ITreeItemData itemData, out ITreeNodeExt2 parent)
		{
			itemData = null; parent = null;
			return false;
		}

		protected virtual void OnNodeAdded(ITreeNodeExt2 node)
		{
		}
		/// <summary>
		/// Deletion is refused by default; NodeDeleting detaches events only when this returns
		/// true.
		/// </summary>
		protected virtual bool OnNodeDeleting(ref bool recursive)
		{
			return false;
		}
		protected virtual void OnNodeDeleted()
		{
		}
		/// <summary>
		/// Editing needs no delete in progress and a writable name; OnIsNodeNameReadOnly returns
		/// true here, so the base never allows editing.
		/// </summary>
		protected virtual bool OnNodeEditing(int columnID)
		{
			return !m_nodeDeletingInProgress && !OnIsNodeNameReadOnly();
		}
		protected virtual void OnNodeEdited(int columnID)
		{
		}
		/// <summary>
		/// The returned command goes back to the tree control through NodeDoubleClicked.
		/// </summary>
		protected virtual ListViewCommands OnNodeDoubleClick()
		{
			return ListViewCommands.BeginLabelEdit;
		}
		protected virtual bool OnIsNodeNameReadOnly()
		{
			return true;
		}

		/// <summary>
		/// Gets the new value already cast to string by ValidateNodeChange; returning false rejects
		/// the change.
		/// </summary>
		protected virtual bool OnValidateNodeNameAndChangeIt(int columnID, string name)
		{
			return false;
		}
		#region Interface ITreeItemData

		void ITreeItemData.SetTreeNode(ITreeNode treeNode)
		{
            // The as-cast stores null when the node does not implement ITreeNodeExt2.
            OnSetTreeNode(treeNode as ITreeNodeExt2);
		}

		#endregion

		#region Interface ITreeItemEvent
		void ITreeItemEvent.BranchClosed(ITreeNode node)
		{
		}
		void ITreeItemEvent.BranchClosing(ITreeNode node)
		{
		}
		void ITreeItemEvent.BranchOpened(ITreeNode node)
		{
		    // Puts back the cursor that BranchOpening saved.
		    Cursor.Current = _currentCursor;
		}
		/// <summary>
		/// Public so GetChildrenHelper can force a load with a null node, which this method never
		/// reads. Children load only while m_collectionLoaded is false, with Document.Update
		/// switched off; the old Update value comes back in finally even on error. Exceptions are
		/// reported, not thrown, and leave m_collectionLoaded false so a later call retries.
		/// </summary>
		public void BranchOpening(ITreeNode node)
		{
            _currentCursor = Cursor.Current;
            
		    Cursor.Current = Cursors.WaitCursor;
			bool oldUpdate = Document.Update;
			try
			{
				if (!m_collectionLoaded)
				{
					Document.Update = false;
					m_collectionLoaded = OnBranchOpening();
				}
			}
            catch (Exception e)
            {
                // On failure the saved cursor is put back here before the error message is shown.
                Cursor.Current = _currentCursor;
                ApplicationContext.Messages.Error(Resources.Strings.MB_Message_BranchOpeningError, e);
            }
			finally
			{
			    // Restoring Update is guarded on its own so an error here is reported instead of
			    // escaping the finally block.
			    try
			    {
			        Document.Update = oldUpdate;			        
			    }
                catch (Exception e)
                {
                    ApplicationContext.Messages.Error(Resources.Strings.MB_Message_BranchOpeningError, e);
                }
			}
		}
		void ITreeItemEvent.NeedDynamicData(ITreeNode node, int startIndex, int count, SortOrder sortOrder)
		{
		}
		#endregion
		#region Interface ITreeItemEditEvents
		void ITreeItemEditEvents.NodeAdded(ITreeNodeExt2 node)
		{
			OnNodeAdded(node);
		}
		/// <summary>
		/// If OnNodeAdding throws, the error is reported, both out values stay null and false is
		/// returned, so the tree adds nothing; the cursor is put back in every case.
		/// </summary>
		bool ITreeItemEditEvents.NodeAdding(out ITreeItemData itemData, out ITreeNodeExt2 parent)
		{
			itemData = null;
			parent = null;
            System.Windows.Forms.Cursor cursor = System.Windows.Forms.Cursor.Current;
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			try
			{
				return OnNodeAdding(out itemData, out parent);
            }
            catch (Exception e)
            {
                ApplicationContext.Messages.Error(Resources.Strings.MB_Message_NodeAddingError, e);
            }
            finally
            {
                System.Windows.Forms.Cursor.Current = cursor;
            }

			return false;
		}
		void ITreeItemEditEvents.NodeDeleted()
		{
			OnNodeDeleted();
		}
		bool ITreeItemEditEvents.NodeDeleting(ref bool recursive)
		{
            System.Windows.Forms.Cursor cursor = System.Windows.Forms.Cursor.Current;
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			try
			{
				// Raised before OnNodeDeleting so that code it triggers, such as a parent's
				// RemoveChildByInternalObject, sees the delete in progress; it is cleared in
				// finally whatever the outcome.
				m_nodeDeletingInProgress = true;
                bool result = OnNodeDeleting(ref recursive);
                // Only an approved delete detaches this object's event subscriptions, before the
                // node is removed.
                if (result)
                    HandsOfNodeEvents();
                return result;
            }
            catch (Exception e)
            {
                ApplicationContext.Messages.Error(Resources.Strings.MB_Message_NodeDeletingError, e);
            }
            finally
			{
				m_nodeDeletingInProgress = false;
				System.Windows.Forms.Cursor.Current = cursor;
			}
			return false;
		}
		/// <summary>
		/// Data deletion is always approved; the veto lives in NodeDeleting.
		/// </summary>
		bool ITreeItemEditEvents.NodeDataDeleting(ref bool recursive)
		{
			return true;
		}
		/// <summary>
		/// Command stays Unknown when OnNodeDoubleClick throws; the error is reported and the
		/// cursor put back.
		/// </summary>
		void ITreeItemEditEvents.NodeDoubleClicked(out ListViewCommands command)
		{
			command = ListViewCommands.Unknown;
            System.Windows.Forms.Cursor cursor = System.Windows.Forms.Cursor.Current;
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			try
			{
				command = OnNodeDoubleClick();
            }
            catch (Exception e)
            {
                ApplicationContext.Messages.Error(Resources.Strings.MB_Message_NodeExecuteError, e);
            }
            finally
            {
                System.Windows.Forms.Cursor.Current = cursor;
            }
		}
		void ITreeItemEditEvents.NodeEdited(int columnID)
		{
			OnNodeEdited(columnID);
		}
		bool ITreeItemEditEvents.NodeEditing(int columnID)
		{
			return OnNodeEditing(columnID);
		}
		void ITreeItemEditEvents.NodeMoved()
		{
		}
        bool ITreeItemEditEvents.NodeDataMoving(ITreeNodeExt2 targetNode, int targetPosition, ref ITreeItemData newProvider)
		{
			return false;
		}
        bool ITreeItemEditEvents.NodeMoving(ITreeNodeExt2 targetNode)
		{
			return false;
		}

		bool ITreeItemEditEvents.ValidateNodeChange(int columnID, ref object newValue)
		{
            System.Windows.Forms.Cursor cursor = System.Windows.Forms.Cursor.Current;
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			try
			{
				// A value that is not a string throws InvalidCastException here, which is reported
				// as a rename error and yields false.
				bool result = OnValidateNodeNameAndChangeIt(columnID, (string)newValue);
				Cursor.Current = cursor;
				return result;
			}
			catch (Exception ex)
			{
				ApplicationContext.Messages.Error(Resources.Strings.MB_Message_NodeRenameError, ex);
			}
			finally
			{
				System.Windows.Forms.Cursor.Current = cursor;
			}
			return false;
		}

		public virtual int CompareTo(PaneObjectBase paneObjectBase)
		{
			throw new NotImplementedException();
		}
		/// <summary>
		/// Hands the tree's comparison to the typed overload; an argument that is not a
		/// PaneObjectBase throws InvalidCastException.
		/// </summary>
		int ITreeItemData.CompareTo(ITreeItemData other)
		{
			return CompareTo((PaneObjectBase)other);
		}

		public override string[] GetFormats()
		{
			return GetFormats(false);
		}

		/// <summary>
		/// Advertises three text formats: the CLR string type name, Text and UnicodeText;
		/// autoConvert is ignored.
		/// </summary>
		public override string[] GetFormats(bool autoConvert)
		{
			StringCollection formats = new StringCollection();
			formats.Add(typeof(System.String).FullName);
			formats.Add(DataFormats.Text);
			formats.Add(DataFormats.UnicodeText);

			string[] format = new string[formats.Count];
			formats.CopyTo(format, 0);
			return format;
		}

		public override bool GetDataPresent(string format)
		{
			return GetDataPresent(format, false);
		}
		/// <summary>
		/// Text and UnicodeText are reported present directly; other formats, the string type name
		/// among them, are answered by the base DataObject.
		/// </summary>
		public override bool GetDataPresent(string format, bool autoConvert)
		{
			if (format == DataFormats.UnicodeText || format == DataFormats.Text)
				return true;

			return base.GetDataPresent(format, autoConvert);
		}

		public override object GetData(string format)
		{
			return GetData(format, false);
		}

		/// <summary>
		/// Each of the three text formats yields ClipboardName (Name by default); any other format
		/// yields null without consulting the base DataObject.
		/// </summary>
		public override object GetData(string format, bool autoConvert)
		{
			if (format == typeof(System.String).FullName
				|| format == DataFormats.Text
				|| format == DataFormats.UnicodeText)
			{
				return ClipboardName;
			}

			return null;
		}

		int ITreeItemData.GetChildCount()
		{
			return OnGetChildCount();
		}
		/// <summary>
		/// Enumerates m_children as they are; unlike GetChildrenHelper, nothing is loaded here.
		/// </summary>
		System.Collections.IEnumerator ITreeItemData.GetEnumerator()
		{
			return m_children.GetEnumerator();
		}

        /// <summary>
        /// Returns the icon index for a treenode depending on the control state.
        /// Returns -1 when no icon should be used for the state
        /// </summary>
        /// <param name="icon"></param>
        /// <returns></returns>
        protected virtual int GetIconIndexInternal(IconType icon)
        {
            // -1 means no icon; a missing or closed connection forces -1 whatever GetNodeIconIndex
            // would return.
            if (this.Connection != null && !Connection.IsClosed)
            {
                return GetNodeIconIndex(icon);
            }
            else return -1;
        }

        /// <summary>
        /// returns the index of the icon depending on the state
        /// </summary>
        /// <param name="icon"></param>
        /// <returns></returns>
        protected virtual int GetNodeIconIndex(IconType icon)
        {
            return -1;
        }

        /// <summary>
        /// Gets the index of the icon according to the treenode icon
        /// </summary>
        /// <param name="icon"></param>
        /// <returns></returns>
        int ITreeItemData.GetIconIndex(IconType icon)
        {
            return GetIconIndexInternal(icon);
        }

        string ITreeItemData.GetText()
        {
            return GetTextInternal();
        }

        string ITreeItemData.GetTooltip()
        {
            return GetTooltipInternal();
        }

        object ITreeItemData.GetUserData()
        {
            // The tree's user data is the wrapped domain object.
            return this.Object;
        }
		#endregion

        #region Interface ITreeItemMenu
        System.Collections.IEnumerator ITreeItemLocalMenu.GetEnumerator()
		{
			return ContextMenuItems;
		}
		/// <summary>
		/// itemIndex is cast to CommandIndexes without checks; an unknown value reaches OnCommand's
		/// default and returns false. Exceptions are reported and give false, and the cursor is put
		/// back in finally.
		/// </summary>
		bool ITreeItemLocalMenu.OnCommand(int itemIndex, int position)
		{
			Cursor cursor = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				return OnCommand((CommandIndexes)itemIndex, position);
			}
			catch (Exception e)
			{
				ApplicationContext.Messages.Error(Resources.Strings.MB_Message_NodeExecuteError, e);
			}
			finally
			{
				Cursor.Current = cursor;
			}

			return false;
		}
		int ITreeItemLocalMenu.ColumnID
		{
			set
			{
			}
		}
		bool ITreeItemLocalMenu.RouteCommand
		{
			get
			{
				return false;
			}
		}

		#endregion
		#region Interface ITreeItemToolbar
		System.Collections.IEnumerator ITreeItemToolbar.GetEnumerator()
		{
			return ToolbarItems;
		}
		/// <summary>
		/// Toolbar clicks go to the same OnCommand as context menu items, so one override serves
		/// both.
		/// </summary>
		bool ITreeItemToolbar.OnCommand(int command, int position)
		{
			Cursor cursor = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				return OnCommand((CommandIndexes)command, position);
			}
			catch (Exception e)
			{
				ApplicationContext.Messages.Error(Resources.Strings.MB_Message_NodeExecuteError, e);
			}
			finally
			{
				Cursor.Current = cursor;
			}
			return false;
		}
		int ITreeItemToolbar.ColumnID
		{
			set
			{
			}
		}
		bool ITreeItemToolbar.RouteCommand
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// By default cutting is approved, pasting refused and copying produces no data object; the
		/// pasted data is not handed to OnDataPasting.
		/// </summary>
		bool ITreeItemCopyPasteEvents.NodeCutting(ref bool recursive)
		{
			return OnNodeCutting(ref recursive);
		}

		bool ITreeItemCopyPasteEvents.DataPasting(System.Windows.Forms.IDataObject data)
		{
			return OnDataPasting();
		}
		IDataObject ITreeItemCopyPasteEvents.NodeCopying()
		{
			return OnNodeCopying();
		}
		protected virtual bool OnDataPasting()
		{
			return false;
		}
		protected virtual bool OnNodeCutting(ref bool recursive)
		{
			return true;
		}
		protected virtual IDataObject OnNodeCopying()
		{
			return null;
		}
		#endregion

        #region Helpers
        /// <summary>
        /// Gets the collection of children and performs callback if collapsed
        /// Loads the collection if it has never been loaded
        /// </summary>
        /// <returns></returns>
		public ArrayList GetChildrenHelper()
		{
			// Loads the children if not loaded yet, even when the branch is not expanded in the
			// tree.
			BranchOpening(null); // make sure collection is loaded
			return m_children;
        }

        /// <summary>
        /// Refresh the given node and if it was open even expand it
        /// </summary>
        /// <returns></returns>
        public void Refresh()
        {
            // Nothing happens without a bound node. The expanded state is read first because
            // RemoveCollapseChildren collapses the node; if it was open it is opened again, and
            // since m_collectionLoaded is now false the next BranchOpening reloads the children.
            if (m_treeNode != null)
            {
                bool open = m_treeNode.Opened;
                RemoveCollapseChildren();
                if (open) m_treeNode.Opened = true;
            }
        }

		/// <summary>
		/// Allows the derived classes to implement their own
		/// Refresh Method
		/// </summary>
		/// <returns></returns>
		protected virtual bool RefreshInternal()
		{
			//Should be overridden in derived classes

			//Return true if there were changes
			return true;
		}

        /// <summary>
        /// Needs a bound tree node, as m_treeNode is used without a check. Child events are
        /// detached before the child nodes are removed, and tree updates are off across the
        /// removal. Update is then set to true, not to its earlier value.
        /// </summary>
        public void RemoveCollapseChildren()
        {
            m_collectionLoaded = false; // treat as never loaded - to be reloaded next Expand
            m_treeNode.Document.Update = false;
            INodeCollection children = m_treeNode.GetChilds(true);
            // Every child node's provider is cast to PaneObjectBase; a provider of another type
            // throws InvalidCastException.
            foreach (ITreeNode node in children) ((PaneObjectBase)node.Provider).HandsOfNodeEvents();
            m_treeNode.RemoveChilds(true); // clear old content
            m_treeNode.Opened = false; // collapse after refresh to reload rekursively
            m_children.Clear(); //clear internal collection
            m_treeNode.Document.Update = true;
            m_treeNode.Refresh();
        }

        /// <summary>
        /// Sets the parent link before adding, so the child's Document, Connection and
        /// ApplicationContext resolve through this object; returns the same child for chaining.
        /// </summary>
        public PaneObjectBase AddChild(PaneObjectBase child)
        {
            child.ParentPaneObject = this;
            m_children.Add(child);
            return child;
        }
        /// <summary>
        /// Touches only the pane object list; the tree node stays, unlike in
        /// RemoveChildByInternalObject.
        /// </summary>
        public void RemoveChild(PaneObjectBase child)
        {
            m_children.Remove(child);
        }
        public PaneObjectBase FindChildByInternalObject(object @object)
        {
            return FindChildByInternalObject(@object, m_children);
        }
        public PaneObjectBase FindChildByInternalObject(object @object, bool recursive)
        {
            return FindChildByInternalObj(@object, m_children, recursive);
        }
        /// <summary>
        /// finds the PaneObjectBase child of this instance that is connected to the specified internal object
        /// </summary>
        /// <param name="object">internal object to look for</param>
        /// <param name="children">collection of PaneObjectBase objects as children</param>
        /// <returns>found PanneObject child or null</returns>
        protected PaneObjectBase FindChildByInternalObject(object @object, ArrayList children)
        {
            return FindChildByInternalObj(@object, children, false);
        }

        /// <summary>
        /// Expands this node first if it is closed, then scans the given list in order, and the
        /// first match wins. Equals is called on each child's Object, so a child whose Object is
        /// null throws. In recursive mode each child is searched depth-first through its own
        /// overload, which expands it; if nothing is found there the child is collapsed again, so
        /// only the path to a match stays open.
        /// </summary>
        private PaneObjectBase FindChildByInternalObj(object @object, ArrayList children, bool recursive)
        {
            if (!TreeNode.Opened) TreeNode.Opened = true;

            foreach (PaneObjectBase child in children)
            {
                if (child.Object.Equals(@object))
                    return child;

                if (recursive)
                {
                    PaneObjectBase obj = child.FindChildByInternalObject(@object, true);
                    if (obj != null)
                        return obj;
                    if (child.TreeNode != null)
                        child.TreeNode.Opened = false;
                }
            }

            return null;
        }

		/// <summary>
		/// Removes the pane child representing an internal object
		/// </summary>
		/// <param name="object">the object to search child pane object for</param>
		public void RemoveChildByInternalObject(object @object)
		{
			// Only direct children are searched; when no child matches, the method returns without
			// changes.
			PaneObjectBase child = FindChildByInternalObject(@object, m_children);
			if (child == null)
				return;

			// remove it from pane objects collection
			m_children.Remove(child);

			//if this routine is called in response to child node deleting than
			//the node needs not to be removed from tree
			//it will be removed when the node event returns
			if (!child.m_nodeDeletingInProgress)
			{
				//This may be a partially loaded branch of the tree
				m_treeNode.RemoveChild(child.m_treeNode.ID, false, true);
				// Events are detached only in this branch; during a delete NodeDeleting detaches
				// them itself once the delete is approved.
				child.HandsOfNodeEvents();
			}
		}
		#endregion

		// this is used to disconnect destructed objects from observation
		// mostly treenode adaptors need it but also parent nodes if the deleted node is not leaf
		internal void HandsOfNodeEvents()
		{
			// Drops this object's own subscriptions first, then lets the parent drop any it holds
			// for this child; with no parent only the first step runs.
			UnsubscribeEvents();
			if (ParentPaneObject != null)
				ParentPaneObject.UnsubscribeEventsForChild(this);
		}

		#region Helper Method
		protected Keys? GetNewItemShortcut()
		{
			Keys? displayShortcutKeys = null;

			// Ctrl+N is offered only when the application type is AdHocViewServer; in other cases
			// null means no shortcut. Connection and its Parent must not be null.
			ApplicationType executingApplicationType = this.Connection.Parent.ApplicationInfo.Type;
			if (executingApplicationType == ApplicationType.AdHocViewServer)
				displayShortcutKeys = (Keys.Control | Keys.N);

			return displayShortcutKeys;
		}

		protected void AddCopyPasteToToolbar(ToolbarBuilder toolbarBuilder, params ListViewCommands[] commands)
		{
			// Buttons are added only in Designer, each only if listed in commands and always in
			// Cut, Copy, Paste order; in Designer the separator is added even when commands is
			// empty.
			ApplicationType applicationType = this.Connection.Parent.ApplicationInfo.Type;
			if (applicationType == ApplicationType.Designer)
			{
				if (commands.Contains(ListViewCommands.Cut))
					toolbarBuilder.AddButton(ListViewCommands.Cut, 23, Resources.Strings.TI_Cut);

                if (commands.Contains(ListViewCommands.Copy))
					toolbarBuilder.AddButton(ListViewCommands.Copy, 21, Resources.Strings.TI_Copy);

                if (commands.Contains(ListViewCommands.Paste))
					toolbarBuilder.AddButton(ListViewCommands.Paste, 66, Resources.Strings.TI_Paste);

				toolbarBuilder.AddSeparator();
			}
		}
		protected void FixCopyPasteToolbar()
		{
			// Run after the toolbar items exist; buttons are found by command id, and any button
			// not present is skipped.
			ApplicationType applicationType = this.Connection.Parent.ApplicationInfo.Type;
			if (applicationType == ApplicationType.Designer)
			{
			    ToolStripButton button = GetToolbarItem(ListViewCommands.Cut);
				if (button != null) button.Enabled = this.CanCut; 
				button = GetToolbarItem(ListViewCommands.Copy);      
				if (button != null) button.Enabled = CanCopy;
				button = GetToolbarItem(ListViewCommands.Paste);        
				if (button != null) button.Enabled = CanPaste;
			}
		}
		protected ToolStripMenuItem GetContextMenuItem(object id)
		{
			// Both the id and each tag are unboxed to int, so both must be boxed ints or int-based
			// enums; otherwise InvalidCastException is thrown.
			return GetMenuItem<ToolStripMenuItem>(_contextMenuItems.Cast<ToolStripItem>(), delegate(object x){
			    return (int)x == (int)id;
			});
		}
		protected ToolStripButton GetToolbarItem(object id)
		{
			return GetMenuItem<ToolStripButton>(_toolbarItems.Cast<ToolStripItem>(), delegate(object x)
			{
			    return (int)x == (int)id;
			});
		}
		internal static void AddDefaultToolbarItems(ToolbarBuilder toolbarBuilder, bool dbPane)
		{
		    // DatabasePaneOptions is added only for a database pane, then Refresh, Properties and
		    // Help follow in that order.
		    if (dbPane)
		        toolbarBuilder.AddButton(CommandIndexes.DatabasePaneOptions, 391, Resources.Strings.TI_DP_Options);
		    toolbarBuilder.AddButton(CommandIndexes.Refresh,              74, Resources.Strings.TI_Refresh);
		    toolbarBuilder.AddButton(CommandIndexes.Properties,           71, Resources.Strings.TI_Properties);
		    toolbarBuilder.AddButton(CommandIndexes.Help,                 48, Resources.Strings.TI_Help);
		}

        #region private class methods
            
        /// <summary>
        /// Predicate applied to a ToolStripItem's Tag.
        /// </summary>
        delegate bool Is(object tag);

        /// <summary>
        /// Returns the drop-down items of a menu item that has any; for anything else, buttons
        /// included, it returns null, which ends the search there.
        /// </summary>
        static IEnumerable<ToolStripItem> GetChildren(IDisposable item)
        {
            ToolStripMenuItem tsmi = item as ToolStripMenuItem;
            if (tsmi != null && tsmi.HasDropDownItems)
                return tsmi.DropDownItems.Cast<ToolStripItem>();

            return null;
        }

        /// <summary>
        /// Depth-first: items of type T are tested by Tag, which must be non-null, and then their
        /// drop-downs are searched. The recursion filters by T too, and drop-downs come only from
        /// ToolStripMenuItem, so a search for ToolStripButton never goes below the top level.
        /// </summary>
        private static T GetMenuItem<T>(IEnumerable<ToolStripItem> toolStripItems, Is isDelegate) where T : ToolStripItem
        {
            foreach (T toolStripItem in toolStripItems.OfType<T>().Select(toolStripItem => toolStripItem))
            {
                if (toolStripItem.Tag != null && isDelegate(toolStripItem.Tag))
                    return toolStripItem;

                IEnumerable<ToolStripItem> children = GetChildren(toolStripItem);
                if (children != null)
                {
                    T o = GetMenuItem<T>(children, isDelegate);
                    if (o != null)
                        return o;
                }
            }
            return null;
        }
        #endregion
        #endregion

        #region Common commands - public interface
        public bool Duplicate()
        {
            // With a parent, the parent imports what this object exports; at the root the object
            // imports its own export. Both CanExport and the importer's CanImport must be true.
            // The result is always true, even when nothing was done, so OnCommand counts Duplicate
            // as handled.
            if (ParentPaneObject != null)
            {
                //Export the item from this node and import it in parent pane
                if (CanExport && ParentPaneObject.CanImport)
                    ParentPaneObject.Import(Export());
            }
            else
            {
                if (CanExport && CanImport)
                    Import(Export());
            }
            return true;
        }
        public bool Edit()
        {
            // Goes through OnCommand with position -1; the base has no case for Edit and returns
            // false, so only an override can handle it.
            return OnCommand(CommandIndexes.Edit, -1);
        }
        #endregion
    }
}
