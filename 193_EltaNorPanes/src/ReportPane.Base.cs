/*
 * Adapts a document-backed object to a tree control. The tree calls the explicitly implemented
 * interface members, and each wraps an overridable hook: a Can* permission check, a Do* action and
 * an On* notification. Most of these wrappers show a wait cursor while the hook runs and report
 * exceptions through the document's message service. Menu and toolbar command ids are routed by
 * sign: negative ids become ListViewCommands and all others become TCommand. Menus and toolbars
 * are built once per concrete type in the document's command manager, and their enabled state is
 * recomputed on every request. SetTreeNode must run first, because Document, Messages and Parent
 * all reach the document through the stored tree node.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using EltaNor.Panes.Resources;
using EltaNor.CommonObjectModel;
using EltaNor.Common;
using QuaneRaControls;
using SortOrder = QuaneRaControls.SortOrder;
using QuateTo.Controls;
using EltaNor.OlapObjectModel;
using EltaNor.ObjectModel;

namespace EltaNor.Panes
{
	/// <summary>
	/// Subclasses supply the node text, tooltip, inner data and children. Every add, delete, move,
	/// duplicate, cut and paste hook refuses by default, so a subclass enables an operation by
	/// overriding its Can* and Do* pair.
	/// </summary>
	public abstract class PaneObject<TDocument, TCommand> : ITreeItemData, ITreeItemEvent, ITreeItemEditEvents, ITreeItemDuplicateEvents, ITreeItemCopyPasteEvents,
                                                                    ITreeItemLocalMenu, ITreeItemToolbar, IPaneObject , IPaneObjectAccessor<TCommand>
        where TDocument : PaneDocument<TCommand>
        where TCommand : struct
	{
		/// <summary>
		/// Set only by SetTreeNode, through an as-cast, so it stays null until the tree hands over
		/// a node of type ITreeNodeExt2.
		/// </summary>
		protected ITreeNodeExt2 treeNode;

        /// <summary>
        /// Pane object type
        /// </summary>
		protected abstract Enum PaneObjectType { get; }

        /// <summary>
        /// This method should return the node text
        /// </summary>
        /// <returns>node text</returns>
		protected abstract string GetNodeText();

        /// <summary>
        /// This method should return the node tooltip
        /// </summary>
        /// <returns>node tooltip</returns>
		protected abstract string GetNodeTooltip();

        /// <summary>
        /// This method should return the object that will be passed as UserData in TreeNode
        /// </summary>
        /// <returns>node inner data</returns>
        protected abstract object GetNodeInnerData();

        /// <summary>
        /// This method should return IEnumerator that contains PaneObjects, used to create node children
        /// </summary>
        /// <returns>children pane objects</returns>
		protected abstract IEnumerator<ITreeItemData> GetChildren();


        #region ITreeItemData members

        string ITreeItemData.GetText()
        {
            return GetNodeText();
        }

        /// <summary>
        /// When the subclass gives a null or empty tooltip, the node text is shown instead.
        /// </summary>
        string ITreeItemData.GetTooltip()
        {
            string tooltip = GetNodeTooltip();

            if (string.IsNullOrEmpty(tooltip) )
                tooltip = GetNodeText();

            return tooltip;
        }

        object ITreeItemData.GetUserData()
        {
            return GetNodeInnerData();
        }

        /// <summary>
        /// The Images value from GetNodeIcon is cast to its integer value and used as the icon
        /// index; the default icon is Images.Document.
        /// </summary>
        int ITreeItemData.GetIconIndex(IconType icon)
        {
            return (int)GetNodeIcon(icon);
        }

        void ITreeItemData.SetTreeNode(ITreeNode node)
        {
            treeNode = node as ITreeNodeExt2;

            // The node is flagged as a parent whenever the subclass allows children, before any
            // child has been enumerated.
            if (CanHaveChildren())
                treeNode.IsParent = true;
        }

        /// <summary>
        /// If other is not a PaneObject with the same type arguments, Compare receives null.
        /// </summary>
        int ITreeItemData.CompareTo(ITreeItemData other)
        {
            return this.Compare(other as PaneObject<TDocument, TCommand>);
        }
        #endregion

        #region ITreeItemEvent members

        /// <summary>
        /// The count comes from the tree node's current children, not from GetChildren.
        /// </summary>
        int ITreeItemData.GetChildCount()
        {
            return treeNode.ChildCount;
        }

        System.Collections.IEnumerator ITreeItemData.GetEnumerator()
        {
            return GetChildren();
        }

        void ITreeItemEvent.BranchOpening(ITreeNode node)
        {
            // Sets the wait cursor, which BranchOpened restores; the saved cursor lives in one
            // field, so these two events must come in pairs.
            StartOperation();
        }

		void ITreeItemEvent.BranchOpened(ITreeNode node)
		{
            EndOperation();
		}

		void ITreeItemEvent.BranchClosing(ITreeNode node)
		{
		}

		void ITreeItemEvent.BranchClosed(ITreeNode node)
		{
		}

        void ITreeItemEvent.NeedDynamicData( ITreeNode node, int startIndex, int count, SortOrder sortOrder )
        {
        }
		#endregion
		
        #region ITreeItemDuplicateEvents members
        /// <summary>
        /// The duplicate is taken to be the last child of the parent node after the parent
        /// refreshes. The loop just walks to the final element. If the parent has no children, null
        /// is passed to OnNodeDuplicated.
        /// </summary>
        public void InvokeDuplicateOperation()
        {
            ITreeItemData data;
            ITreeNodeExt2 newParentNode;
            // Runs through the same guarded path as a duplicate started by the tree, so permission
            // checks and error messages match. The data and parent returned are not used
            // afterwards.
            if (((ITreeItemDuplicateEvents)this).NodeDuplicating(out data, out newParentNode))
            {
                ITreeNodeExt2 currentNode = null;
                // Parent is null when the parent node's provider is not a PaneObject with the same
                // type arguments.
                PaneObject<TDocument, TCommand> parent = this.Parent;
                try
                {
                    // The parent is refreshed first, so the foreach enumerates the rebuilt
                    // children, which include the duplicate.
                    parent.Refresh(true);
                    foreach (ITreeNodeExt2 node in parent.treeNode.GetChilds(false))
                    {
                        currentNode = node;
                    }
                    this.OnNodeDuplicated(currentNode);
                }
                catch (Exception ex)
                {
                    // A failure while refreshing the parent or in OnNodeDuplicated is reported
                    // with the duplicate error message.
                    Messages.Stack.Add(ex);
                    Messages.Error(GetErrorMessage(Operation.Duplicate));
                }
            }
        }
        /// <summary>
        /// Duplicating node event
        /// </summary>
        /// <returns>
        /// true if success; otherwise false
        /// </returns>
        bool ITreeItemDuplicateEvents.NodeDuplicating(out ITreeItemData itemData, out ITreeNodeExt2 newParentNode)
        {
            // Both out values are assigned before the try, so every return path, including one
            // after an exception, leaves them null unless DoDuplicateNode sets them.
            itemData = null;
            newParentNode = null;

            try
            {
                // The flag starts true, and the default CanDuplicateNode clears it, so a node
                // without duplicate support refuses silently.
                bool showMessage = true;
                if (this.CanDuplicateNode(ref showMessage))
                {
                    try
                    {
                        StartOperation();
                        // DoDuplicateNode may clear showMessage to suppress the generic error when
                        // it has already reported its own.
                        if (this.DoDuplicateNode(ref itemData, ref newParentNode, ref showMessage))
                            return true;
                    }
                    finally
                    {
                        EndOperation();
                    }
                }

                // Reached when CanDuplicateNode refuses or DoDuplicateNode fails; the message
                // depends on what the hooks left in showMessage.
                if (showMessage)
                {
                    Messages.Error(GetErrorMessage(Operation.Duplicate));
                }
            }
            catch (Exception ex)
            {
                Messages.Stack.Add(ex);
                Messages.Error(GetErrorMessage(Operation.Duplicate));
            }
            return false;
        }
        void ITreeItemDuplicateEvents.NodeDuplicated(ITreeNodeExt2 node)
        {
            try
            {
                // The parent's structure is rebuilt before the hook runs, so the new node exists
                // among its children.
                this.Parent.Refresh(true);
                this.OnNodeDuplicated(node);
            }
            catch (Exception ex)
            {
                Messages.Stack.Add(ex);
                Messages.Error(GetErrorMessage(Operation.Duplicate));
            }
        }
        #endregion
        
		#region ITreeItemEditEvents members

		/// <summary>
		/// Adding nodes
		/// </summary>
		/// <returns>
		/// true if success; otherwise false
		/// </returns>
		bool ITreeItemEditEvents.NodeAdding(out ITreeItemData itemData, out ITreeNodeExt2 newParentNode)
		{
            itemData = null;
            newParentNode = null;

			try
			{
                bool showMessage = true;
				// Follows the duplicate pattern: a refusal from CanAddNode or a failure in
				// DoAddNode shows the add error only while showMessage is still true.
				if (this.CanAddNode(ref showMessage))
				{
					try
					{
						StartOperation();
   					    if (this.DoAddNode(ref itemData, ref newParentNode, ref showMessage))
						    return true;
					}
					finally
					{
						EndOperation();
					}
                        
					if (showMessage)
						Messages.Error(GetErrorMessage(Operation.Add));
				}
                else if (showMessage)
                {
                    Messages.Error(GetErrorMessage(Operation.Add));
                }
            }
			catch (Exception ex)
			{
				Messages.Stack.Add(ex);
				Messages.Error(GetErrorMessage(Operation.Add));
			}

			return false;
		}

		void ITreeItemEditEvents.NodeAdded(ITreeNodeExt2 node)
		{
			try
			{
				this.OnNodeAdded(node);
            }
			catch (Exception ex)
			{
				Messages.Stack.Add(ex);
				Messages.Error(GetErrorMessage(Operation.Add));
			}
		}

		/// <summary>
		/// Deleting nodes
		/// </summary>
		/// <returns>
		/// true if success; otherwise false
		/// </returns>
		bool ITreeItemEditEvents.NodeDeleting(ref bool recursive)
		{
			try
			{
				bool showMessage = true;
                // Only permission is checked here, and recursive is left untouched. The data is
                // removed by NodeDataDeleting through DoDeleteNode.
                if (this.CanDeleteNode(ref showMessage))
                    return true;
                    
                if (showMessage)
						Messages.Error(GetErrorMessage(Operation.Delete));
			}
			catch (Exception ex)
			{
				Messages.Stack.Add(ex);
				Messages.Error(GetErrorMessage(Operation.Delete));
			}

			return false;
		}

		bool ITreeItemEditEvents.NodeDataDeleting(ref bool recursive)
		{
            try
            {
                try
                {
                    StartOperation();

                    if (this.DoDeleteNode(ref recursive))
                        return true;
                }
                finally
                {
                    EndOperation();
                }
                    
                // Unlike the permission step, a failed DoDeleteNode always shows the error,
                // because there is no showMessage flag to clear it.
                Messages.Error(GetErrorMessage(Operation.Delete));
            }
            catch (Exception ex)
            {
                Messages.Stack.Add(ex);
                Messages.Error(GetErrorMessage(Operation.Delete));
            }

			return false;
		}

		void ITreeItemEditEvents.NodeDeleted()
		{
            try
            {
                this.OnNodeDeleted();
			}
			catch (Exception ex)
			{
				Messages.Stack.Add(ex);
				Messages.Error(GetErrorMessage(Operation.Delete));
			}
		}

		void ITreeItemEditEvents.NodeDoubleClicked(out ListViewCommands command)
		{
            // The default hook returns ListViewCommands.None.
            command = this.OnNodeDoubleClicked();
		}

		/// <summary>
		/// Editing node
		/// </summary>
		/// <param name="columnID">
		/// column id
		/// </param>
		/// <returns>
		/// true if success; otherwise false
		/// </returns>
		bool ITreeItemEditEvents.NodeEditing(Int32 columnID)
		{
			try
			{
				// columnID is ignored, and the default OnNodeEditing returns false, so editing
				// stays off unless a subclass overrides it.
				return this.OnNodeEditing();
			}
			catch (Exception ex)
			{
				Messages.Stack.Add(ex);
				Messages.Error(GetErrorMessage(Operation.Edit));
			}

			return false;
		}

		/// <summary>
		/// Editing node
		/// </summary>
		/// <param name="columnID">
		/// column id
		/// </param>
		/// <returns>
		/// true if success; otherwise false
		/// </returns>
		bool ITreeItemEditEvents.ValidateNodeChange(Int32 columnID, ref object newValue)
		{
			try
			{
				// The finally block restores the cursor on every return below, including the early
				// rejections.
				StartOperation();

				string newText = newValue as string;
						
				// A value that is not a string is rejected without a message. Empty names and
				// names longer than GetNameMaximumLength are rejected with a message; with the
				// default limit of 255, a 256-character name fails and the message includes 255.
				if (newText == null)
				{
					return false;
				}
				else if (newText.Length == 0)
				{
					Messages.Error(Strings.ReportPane_Error_EmptyName);
					return false;
				}
				else if (newText.Length > GetNameMaximumLength())
				{
					Messages.Error(Strings.ReportPane_Error_NameTooLong, GetNameMaximumLength());
					return false;
				}
				
				// The override may rewrite newText, and the change is copied back into
				// newValue.
				bool valid = this.OnValidateNodeChange(ref newText);
				// newValue is overwritten even when the override returns false.
				newValue = newText;
				return valid;
			}
			catch (Exception ex)
			{
				Messages.Stack.Add(ex);
				Messages.Error(GetErrorMessage(Operation.Edit));
			}
			finally
			{
				EndOperation();
			}

			return false;
		}
		
		void ITreeItemEditEvents.NodeEdited(Int32 columnID)
		{
            try
            {
                OnNodeEdited();

                // Listeners are notified only after OnNodeEdited, so they see the state after the
                // edit.
                this.Document.FireNodeEdited(this.treeNode);
            }
			catch (Exception ex)
			{
				Messages.Stack.Add(ex);
				Messages.Error(GetErrorMessage(Operation.Edit));
			}
        }

		/// <summary>
		/// Moving node
		/// </summary>
		/// <param name="targetNode">
		/// target node's data
		/// </param>
		/// <returns>
		/// true if success; otherwise false
		/// </returns>
		bool ITreeItemEditEvents.NodeMoving(ITreeNodeExt2 targetNode)
		{
			// A null target, or a drop onto this node's own tree node, is refused before the
			// subclass is asked. A provider that does not implement IPaneObjectAccessor<TCommand>
			// reaches CanMoveNode as null.
			if (targetNode == null)
				return false;

            try
            {
			    if (treeNode == targetNode)
				    return false;
                else
                    return this.CanMoveNode(targetNode.Provider as IPaneObjectAccessor<TCommand>);
            }
			catch (Exception ex)
			{
				Messages.Stack.Add(ex);
				Messages.Error(GetErrorMessage(Operation.Move));
			}

            return false;
		}

		/// <summary>
		/// Moving node
		/// </summary>
		/// <param name="targetNode">
		/// target node's data
		/// </param>
		/// <param name="targetPosition">
		/// target position
		/// </param>
		/// <returns>
		/// true if success; otherwise false
		/// </returns>
		bool ITreeItemEditEvents.NodeDataMoving(ITreeNodeExt2 targetNode, int targetPosition,ref ITreeItemData newProvider)
		{
			try
			{
                PaneObject<TDocument, TCommand> newImpl;
				// Unlike add and duplicate, the flag starts false here, so a failed move stays
				// silent unless DoMoveNode sets it to true.
				bool showMessage = false;

				try
				{
					StartOperation();
					if (this.DoMoveNode(targetNode.Provider as IPaneObjectAccessor<TCommand>, targetPosition, ref showMessage, out newImpl))
                    {
                        // The caller's provider is replaced only when DoMoveNode created a new
                        // implementation for the moved node; otherwise it is left as passed in.
                        if (newImpl != null)
                            newProvider = newImpl;

                        return true;
                    }
				}
				finally
				{
					EndOperation();
				}

				if (showMessage)
					Messages.Error(GetErrorMessage(Operation.Move));
			}
			catch (Exception ex)
			{
				Messages.Stack.Add(ex);
				Messages.Error(GetErrorMessage(Operation.Move));
			}
			
			return false;
		}

		void ITreeItemEditEvents.NodeMoved()
		{
            try
            {
                this.OnNodeMoved();
			}
			catch (Exception ex)
			{
				Messages.Stack.Add(ex);
				Messages.Error(GetErrorMessage(Operation.Move));
			}
        }

		#endregion

		#region ITreeItemCopyPaste members

		IDataObject ITreeItemCopyPasteEvents.NodeCopying()
		{
			try
			{
				StartOperation();

				if (this.CanCopy())
                {
                    IDataObject obj = this.DoCopy();

                    // Any entries on the message stack after DoCopy get a closing warning and are
                    // shown together. The copied object is still returned.
                    if (Messages.Stack.Count != 0)
                    {
                        Messages.Stack.Add(QuateTo.Tools.MessageLevel.Warning, Strings.Warning_CopyWarnings);
                        Messages.ShowStack();
                    }

                    return obj;
                }
			}
			catch (Exception ex)
			{
				Messages.Stack.Add(ex);
				Messages.Error(GetErrorMessage(Operation.Copy));
			}

			return null;
		}

		bool ITreeItemCopyPasteEvents.NodeCutting(ref bool recursive)
		{
			try
			{
				StartOperation();

				if (this.CanCut())
				{
					// A permitted cut is always made recursive, whatever the caller passed in.
					recursive = true;
					return true;
				}
			}
			catch (Exception ex)
			{
				Messages.Stack.Add(ex);
				Messages.Error(GetErrorMessage(Operation.Cut));
			}

			return false;
		}

		bool ITreeItemCopyPasteEvents.DataPasting(IDataObject data)
		{
			try
			{
				StartOperation();

				if (this.CanPaste(data))
                {
                    bool res = this.DoPaste(data);

                    // Queued messages are shown with a closing warning, as in NodeCopying, and the
                    // paste result is returned either way.
                    if (Messages.Stack.Count != 0)
                    {
                        Messages.Stack.Add(QuateTo.Tools.MessageLevel.Warning, Strings.Warning_PastleWarnings);
                        Messages.ShowStack();
                    }

                    return res;
                }
			}
			catch (Exception ex)
			{
				Messages.Stack.Add(ex);
				Messages.Error(GetErrorMessage(Operation.Paste));
			}

			return false;
		}

		#endregion

		#region ITreeItemLocalMenu members

		System.Collections.IEnumerator ITreeItemLocalMenu.GetEnumerator()
		{
			return this.GetOrCreateMenu().GetEnumerator();
		}

		/// <summary>
		/// GetErrorMessage maps only Add, Edit, Delete and Duplicate to text. Move, Copy, Cut and
		/// Paste get an empty string.
		/// </summary>
		protected enum Operation { Add, Edit, Delete, Move, Copy, Cut, Paste, Duplicate };

		bool ITreeItemLocalMenu.OnCommand(int itemCmd, int position)
		{
			// Negative ids are ListViewCommands and are handled with lvHandlerAvailable set, so
			// standard edit commands return false and are left to the caller. Any other id is
			// converted with Enum.ToObject, which does not check that a TCommand member with that
			// value exists; for example, 3 becomes the TCommand whose underlying value is 3.
			if (itemCmd < 0)
				return this.HandleCommand((ListViewCommands)itemCmd, true);
			else
				return this.HandleCommand((TCommand)Enum.ToObject(typeof(TCommand), itemCmd));
		}

		bool ITreeItemLocalMenu.RouteCommand
		{
			get { return false; }
        }

        int ITreeItemLocalMenu.ColumnID
        {
            set
            {
            }
        }

		#endregion

		#region ITreeItemToolbar members

		IEnumerator ITreeItemToolbar.GetEnumerator()
		{
			return this.GetOrCreateToolbar().GetEnumerator();
		}

		bool ITreeItemToolbar.OnCommand(int itemCmd, int position)
		{
			// Same routing as the local menu.
			if (itemCmd < 0)
				return this.HandleCommand((ListViewCommands)itemCmd, true);
			else
				return this.HandleCommand((TCommand)Enum.ToObject(typeof(TCommand), itemCmd));
		}

		bool ITreeItemToolbar.RouteCommand
		{
			get { return false; }
        }

        int ITreeItemToolbar.ColumnID
        {
            set
            {
            }
        }

		#endregion

        #region IPaneObject members

		Enum IPaneObject.GetPaneObjectType()
		{
			return PaneObjectType;
		}

		void IPaneObject.Refresh( bool refreshStructure )
		{
            this.Refresh(refreshStructure);
        }

		void IPaneObject.RefreshTexts()
		{
			// The tree node is redrawn first, and then listeners are told the node was edited.
			this.RefreshTexts();

            this.Document.FireNodeEdited(this.treeNode);
		}

		bool IPaneObject.Handle<TC>( TC command )
		{
			// Boxing and then unboxing to TCommand throws InvalidCastException when TC is not
			// exactly TCommand.
			return HandleCommand( (TCommand)(object)command );
		}

		bool IPaneObject.Handle( ListViewCommands command )
		{
            // Passes lvHandlerAvailable as false, so standard edit commands are executed by the
            // document's view rather than refused.
            return HandleCommand( command, false );
		}

		bool IPaneObject.Update<TC>( TC command )
		{
			return UpdateCommand( (TCommand)(object)command );
		}

		bool IPaneObject.Update( ListViewCommands command )
		{
			return this.UpdateCommand( command );
		}

        #endregion

        #region methods for inheriting classes

        protected virtual bool CanHaveChildren()
        {
            return true;
        }

        protected virtual Images GetNodeIcon(IconType icon)
        {
            return Images.Document;
        }

        protected virtual int Compare(PaneObject<TDocument, TCommand> other)
        {
            // Case-sensitive comparison under the current culture.
            return string.Compare(this.GetNodeText(), other.GetNodeText(), false, System.Globalization.CultureInfo.CurrentCulture);
        }

        protected virtual bool CanDuplicateNode(ref bool showMessage)
		{
            // The defaults for duplicate, add and delete clear showMessage, so the wrappers show
            // no error for an operation the node does not support.
            showMessage = false;
			return false;
		}

		protected virtual bool DoDuplicateNode(ref ITreeItemData data, ref ITreeNodeExt2 parent, ref bool showMessage)
		{
			return false;
        }

        protected virtual void OnNodeDuplicated(ITreeNodeExt2 node)
        { }


        protected virtual bool CanAddNode(ref bool showMessage)
		{
            showMessage = false;
			return false;
		}

		protected virtual bool DoAddNode(ref ITreeItemData data, ref ITreeNodeExt2 parent, ref bool showMessage)
		{
			return false;
        }

        protected virtual void OnNodeAdded(ITreeNodeExt2 node)
        { }

        protected virtual bool CanDeleteNode(ref bool showMessage)
        {
            showMessage = false;
            return false;
        }

		protected virtual bool DoDeleteNode(ref bool recursive)
		{
			return false;
		}

        protected virtual void OnNodeDeleted()
        { }

        protected virtual bool OnNodeEditing()
        {
            return false;
        }

        protected virtual int GetNameMaximumLength()
		{
			// Default limit used by ValidateNodeChange for both the check and the error text.
			return 255;
		}

		protected virtual bool OnValidateNodeChange(ref string value)
		{
			return false;
		}

        protected virtual void OnNodeEdited()
        { }

		protected virtual bool CanMoveNode(IPaneObjectAccessor<TCommand> target)
		{
			return false;
		}

		protected virtual bool DoMoveNode(IPaneObjectAccessor<TCommand> target, int position, ref bool showMessage, out PaneObject<TDocument, TCommand> newImplementation)
		{
            showMessage = false;
            newImplementation = null;

            return false;
        }

        protected virtual void OnNodeMoved()
        { }

        protected virtual ListViewCommands OnNodeDoubleClicked()
        {
            return ListViewCommands.None;
        }

        protected virtual bool CanCopy()
		{
            // Copying is permitted by default, but DoCopy returns null, so NodeCopying yields null
            // unless DoCopy is overridden.
            return true;
        }

		protected virtual IDataObject DoCopy()
		{
			return null;
		}

		protected virtual bool CanCut()
		{
			return false;
		}

		protected virtual bool CanPaste(IDataObject data)
		{
			return false;
		}

		protected virtual bool DoPaste(IDataObject data)
		{
			return false;
		}

		protected virtual void RegisterMenuCommands(ICommandRegistrator<TCommand> register)
		{ }

		protected virtual void RegisterToolbarCommands(ICommandRegistrator<TCommand> register)
		{ }

		protected virtual bool UpdateCommand( TCommand command )
		{
			return false;
		}

		protected virtual bool ExecuteCommand( TCommand command )
		{
			return false;
        }

        #endregion

        #region helper methods and properties for inheriting classes

        protected IApplicationMessages Messages
        {
            get
            {
                // Reached through Document, so it needs the tree node to be set.
                return this.Document.Messages;
            }
        }

        protected TDocument Document
        {
            get
            {
                // Null when the tree node's document is not a TDocument.
                return treeNode.Document as TDocument;
            }
        }

        protected PaneObject<TDocument, TCommand> Parent
        {
            get
            {
                // The parent tree node's provider is cast with as, so the result is null when that
                // provider is another kind of object.
                return ((ITreeNode)treeNode.Parent).Provider as PaneObject<TDocument, TCommand>;
            }
        }

        protected virtual String GetErrorMessage(Operation operation)
        {
            // Resolves the text for the Operation enum; operations without a case fall to
            // String.Empty.
            switch (operation)
            {
                case Operation.Add:
                    return Strings.MB_Message_NodeAddingError;
                case Operation.Edit:
                    return Strings.MB_Message_NodeRenameError;
                case Operation.Delete:
                    return Strings.MB_Message_NodeDeletingError;
                case Operation.Duplicate:
                    return Strings.MB_Message_NodeDuplicatingError;
                default:
                    return String.Empty;
            }
        }

        protected void StartOperation()
        {
            // Saves the current cursor in the single cursor field. Calls must pair with
            // EndOperation: a second StartOperation before the restore would save the wait cursor
            // itself.
            cursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
        }
        protected void EndOperation()
        {
            Cursor.Current = cursor;
        }
        private Cursor cursor;

        /// <summary>
        /// Refreshes node
        /// </summary>
		protected void RefreshTexts()
		{
            this.treeNode.Refresh();
        }

        /// <summary>
        /// Refreshes tree node and inner data
        /// </summary>
        /// <param name="refreshStructure"></param>
        protected void Refresh( bool refreshStructure )
		{
            // A false result means the node should no longer exist. It is removed, its parent is
            // selected, and no refresh follows.
            if ( !this.OnRefreshNode() )
            {
                ITreeNode parent = this.treeNode.Parent as ITreeNode;

                this.Document.RemoveNode( this.treeNode.ID, true );
                this.Document.SelectNode( parent.ID, true, 0 );

                return;
            }

            if ( refreshStructure )
            {
                // With updates suppressed, the node is closed and its children are dropped. The
                // previous update flag is restored in finally even if removal throws, and then the
                // node's open state is put back.
                bool opened = treeNode.Opened;
                bool updateState = Document.Update;

                try
                {
                    Document.Update = false;
                    treeNode.Opened = false;
                    treeNode.RemoveChilds( true );
                }
                finally
                {
                    this.Document.Update = updateState;
                }

                // The parent flag is set again after the children are removed, matching
                // SetTreeNode.
                if (CanHaveChildren())
                    this.treeNode.IsParent = true;

                treeNode.Opened = opened;
            }

			this.treeNode.Refresh();

			// Listeners hear about the refresh only after the node has been redrawn.
			this.Document.FireNodeRefreshed( treeNode );
		}
        
		protected void OpenActiveObject()
		{
			this.Document.FireOpenActiveObject(this.treeNode);
		}

		protected void ActiveObjectChanged()
		{
			this.Document.FireActiveObjectChanged(this.treeNode);
		}

		protected void ShowProperties()
		{
			this.Document.FireShowProperties(this.treeNode);
		}

		protected void ShowSettings()
		{
			this.Document.FireShowSettings(this.treeNode);
        }

        protected virtual bool OnRefreshNode()
        {
            return true;
        }
		
		protected void ExecuteCommand(ListViewCommands command)
		{
			this.Document.View.ExecuteCommand(command);
		}
		
		private List<ToolStripItem> GetOrCreateMenu()
		{
			// Menus are cached per concrete type in the document's command manager. The subclass
			// registers its items only on the first request between BeginMenu and EndMenu.
			CommandManager<TCommand> commands = this.Document.Commands;
			
			if (!commands.HasMenu(this.GetType()))
			{
				commands.BeginMenu();
				this.RegisterMenuCommands(commands);
				commands.EndMenu(this.GetType());
			}
			
			List<ToolStripItem> list = commands.GetMenu(this.GetType());
			
			// The cached items are shared by every instance of the type, so their enabled state
			// and text are recomputed for this instance on each request.
			UpdateCommands(list);

            return list;
		}

        private List<ToolStripItem> GetOrCreateToolbar()
        {
            // Built and cached like the menu, with the toolbar registration hook.
            CommandManager<TCommand> commands = this.Document.Commands;

            if (!commands.HasToolbar(this.GetType()))
            {
                commands.BeginToolbar();
                RegisterToolbarCommands(commands);
                commands.EndToolbar(this.GetType());
            }

            List<ToolStripItem> list = commands.GetToolbar(this.GetType());

            UpdateCommands(list);

            return list;
        }

        private void UpdateCommands(IEnumerable items)
        {
            string itemText;
            string itemTooltip;

            // Untagged menu items are treated as submenus and walked recursively. Items tagged
            // with any other type keep their current state.
            foreach (ToolStripItem item in items)
            {
                if (item.Tag == null)
                {
                    if (item is ToolStripMenuItem)
                        UpdateCommands((item as ToolStripMenuItem).DropDown.Items);
                    continue;
                }

                if (item.Tag is TCommand)
                {
                    item.Enabled = this.UpdateCommand((TCommand)item.Tag);

                    // Text and tooltip are replaced only when the override returns true; the
                    // defaults leave the registered text as it is.
                    if (UpdateCommandText((TCommand)item.Tag, out itemText, out itemTooltip))
                    {
                        item.Text = itemText;
                        item.ToolTipText = itemTooltip;
                    }
                }
                else if (item.Tag is ListViewCommands)
                {
                    item.Enabled = this.UpdateCommand((ListViewCommands)item.Tag);

                    if (UpdateCommandText((ListViewCommands)item.Tag, out itemText, out itemTooltip))
                    {
                        item.Text = itemText;
                        item.ToolTipText = itemTooltip;
                    }
                }
                    
            }
        }

        protected virtual bool UpdateCommandText(ListViewCommands command, out string text, out string tooltip)
        {
            text = tooltip = null;
            return false;
        }

        protected virtual bool UpdateCommandText(TCommand command, out string text, out string tooltip)
        {
            text = tooltip = null;
            return false;
        }

        /// <summary>
        /// The showMessage value from the Can* hooks is discarded. Paste is checked against the
        /// current clipboard contents, and Refresh, Help and Duplicate are always enabled.
        /// </summary>
        private bool UpdateCommand(ListViewCommands command)
        {
            bool dummy = false;

            switch (command)
            {
                case ListViewCommands.Paste:
                    return this.CanPaste(Clipboard.GetDataObject());
                case ListViewCommands.Cut:
                    return this.CanCut();
                case ListViewCommands.Copy:
                    return this.CanCopy();
                case ListViewCommands.Refresh:
                case ListViewCommands.Help:
                case ListViewCommands.Duplicate:
                    return true;
                case ListViewCommands.Delete:
                    return this.CanDeleteNode(ref dummy);
                case ListViewCommands.Edit:
                    return this.OnNodeEditing();
                case ListViewCommands.Add:
                    return this.CanAddNode(ref dummy);
                default:
                    return false;
            }
        }

		private bool HandleCommand(TCommand command)
		{
			bool retVal = false;
			
			try
			{
				// The node gets the first chance; only a false result passes the command on to the
				// document. An exception from either reports an error and returns false.
				retVal = this.ExecuteCommand(command);
				
				if (!retVal)
					retVal = this.Document.ExecuteCommand(command);
            }
			catch (Exception ex)
			{
				Messages.Stack.Add(ex);
				Messages.Error(Strings.Error_ExecutePaneObjectCommand);
				retVal = false;
			}
			
			return retVal;
		}

		private bool HandleCommand(ListViewCommands command, bool lvHandlerAvailable)
		{
			// Starts true, so Help, Refresh and any command not listed report as handled.
			bool retVal = true;
			
			try
			{
				switch (command)
				{
					case ListViewCommands.Paste:
					case ListViewCommands.Cut:
					case ListViewCommands.Copy:
					case ListViewCommands.Delete:
					case ListViewCommands.Edit:
					case ListViewCommands.Add:
					case ListViewCommands.Duplicate:
						// From a menu or toolbar the flag is true, and false is returned so the
						// caller handles the command. From IPaneObject.Handle the flag is false,
						// and the view executes it.
						if (lvHandlerAvailable)
							retVal = false;
						else
						{
							this.Document.View.ExecuteCommand(command);
							retVal = true;
						}
						break;
					case ListViewCommands.Help:
						this.Document.OnHelp();
						break;
					case ListViewCommands.Refresh:
						this.Refresh(true);
						break;
				}
			}
			catch (Exception ex)
			{
				Messages.Stack.Add(ex);
				Messages.Error(Strings.Error_ExecutePaneObjectCommand);
				retVal = false;
			}
			
			return retVal;
		}

        #endregion

        #region IPaneObjectAccessor<TCommand> Members

        System.Enum IPaneObjectAccessor<TCommand>.Type
        {
            get { return ((IPaneObject)this).GetPaneObjectType(); }
        }

        TPaneObject IPaneObjectAccessor<TCommand>.PaneObject<TPaneObject, TDocument2>()
        {
            // Null when this object is not a TPaneObject.
            return this as TPaneObject;
        }

        TInnerObject IPaneObjectAccessor<TCommand>.InnerObject<TInnerObject>()
        {
            // Read from the tree node's user data, which the tree obtained through
            // GetNodeInnerData; null if that data is not a TInnerObject.
            return treeNode.UserData as TInnerObject;
        }

        #endregion
    }
}
