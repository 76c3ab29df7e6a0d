namespace EltaNor.Panes
{
    using System;
    using System.Windows.Forms;
    using QuateTo.Tools;
    using QuaneRaControls;
    using EltaNor.Common;
    using EltaNor.Panes.Events;
    using TWCommon = EltaNor.Common;

    /// <summary>
    /// Pane implements the functionality for a Report/Database Pane
    /// </summary>
    /// <typeparam name="TCommand">An <see langword="enum"/> of all commands for the derived pane. </typeparam>
    public abstract class Pane<TCommand> where TCommand : struct
    {
        /// <summary>
        /// Fires when the pane gets focus.
        /// </summary>
        public event EventHandler<EventArgs> GotFocus;

        /// <summary>
        /// Fires when the pane looses the focus
        /// </summary>
        public event EventHandler<EventArgs> LostFocus;

        /// <summary>
        /// Fires when the selected node in the pane is about to change.
        /// </summary>
        public event EventHandler<PaneCancelEventArgs<TCommand>> SelectionChanging;

        /// <summary>
        /// Fires when the selected node in the pane is changed.
        /// </summary>
        public event EventHandler<PaneEventArgs<TCommand>> SelectionChanged;

        /// <summary>
        /// Fires when the a node in the pane is double clicked.
        /// </summary>
        public event EventHandler<PaneEventArgs<TCommand>> NodeDoubleClicked;

        /// <summary>
        /// Fires when the selected node in the pane is refreshed.
        /// </summary>
        public event EventHandler<PaneEventArgs<TCommand>> NodeRefreshed;

        /// <summary>
        /// Fires when the properties of a node are modified.
        /// </summary>
        public event EventHandler<PaneEventArgs<TCommand>> NodeEdited;

        /// <summary>
        /// Fires when the focused node in the pane is changed.
        /// The focused node is the node in the pane that is the last used node in the object finder.
        /// </summary>
        public event EventHandler<PaneEventArgs<TCommand>> ActiveObjectChanged;

        /// <summary>
        /// Fires when the focused node is opened.
        /// </summary>
        public event EventHandler<PaneEventArgs<TCommand>> OpenActiveObject;

        /// <summary>
        /// Fires when properties are requested for the focused node (in the object finder).
        /// </summary>
        public event EventHandler<PaneEventArgs<TCommand>> ShowProperties;

        /// <summary>
        /// Fires when the settings are requested
        /// </summary>
        public event EventHandler<PaneEventArgs<TCommand>> ShowSettings;

        /// <summary>
        /// The UI view (a tree and local menus, etc.)
        /// </summary>
        protected PaneView<TCommand> view;
        /// <summary>
        /// The main controller object
        /// </summary>
        protected PaneDocument<TCommand> document;

        /// <summary>
        /// Create a new pane.
        /// </summary>
        /// <param name="appContext">The application context.</param>
        protected Pane(IApplicationContext appContext)
        {
            // The context is stored first because the Ctrl+N check at the end of the constructor
            // reads Context.ApplicationInfo.
            Context = appContext;

            // CreateDocument and CreateView are abstract and run from the base constructor, so
            // derived overrides run before derived constructors and must not depend on fields
            // those constructors set.
            document = CreateDocument();
            view = CreateView();
            // The view gets its document before the context menu and toolbar are attached, and
            // both attach calls are handed that same document.
            view.UsedDocument = document;

            view.AttachContextMenu(document);
            view.AttachToolbar(document);
            view.ToolbarVisible = true;
            view.Appearance = XPStyle.Flat;

            // Only double clicks are routed through the view here; the other Fire methods are
            // internal and have to be invoked by the document or view.
            view.NodeDoubleClicked += OnNodeDoubleClicked;
            // we will manage the enter button else we get an exception when in the edit mode
            view.KeyMapping.Remove(Keys.Return);

            // keyboard short cut to create instance (only in manage)
            if (Context.ApplicationInfo.Type == ApplicationType.Manage)
            {
                // Ctrl+N maps to CreateNewInstance only when the application type is Manage; other
                // application types get no such shortcut.
                view.KeyMapping.Add(Keys.Control | Keys.N, ListViewCommands.CreateNewInstance);
            }
        }

        /// <summary>
        /// Creates the document representing the UI (pane) view.
        /// </summary>
        protected abstract PaneDocument<TCommand> CreateDocument();

        /// <summary>
        /// Creates the pane view.
        /// </summary>
        protected abstract PaneView<TCommand> CreateView();

        /// <summary>
        /// Gets the application context.
        /// </summary>
        public IApplicationContext Context { get; private set; }

        /// <summary>
        /// Adds the pane to a parent container (control)
        /// </summary>
        /// <param name="parent">The parent container to add to.</param>
        public void AddToParent(Control parent)
        {
            // The view control is added directly, so a pane can sit in only one parent at a time;
            // adding it to a second container moves it there.
            parent.Controls.Add(view);
        }

        /// <summary>
        /// Returns true if the pane contains the focus.
        /// </summary>
        public bool ContainsFocus
        {
            get
            {
                return view.ContainsFocus;
            }
        }

        /// <summary>
        /// Internal access to the view lets the document and node classes reach the tree without
        /// exposing it publicly.
        /// </summary>
        internal PaneView<TCommand> View
        {
            get
            {
                return view;
            }
        }

        /// <summary>
        /// Refreshes the selection.
        /// </summary>
        public void RefreshSelection(bool refreshStructure)
        {
            // GetSelection() is dereferenced without a null check here, unlike OpenSelection, so
            // this assumes the document always returns a selection object.
            var activeNode = document.GetSelection().ActiveNode;

            if (activeNode == null)
            {
                return;
            }

            // The provider of every selectable node is expected to implement IPaneObject; a
            // provider that does not gives null and the next call throws.
            var paneObject = activeNode.Provider as IPaneObject;
            paneObject.Refresh(refreshStructure);
        }

        /// <summary>
        /// Refreshes the texts of the selected node.
        /// </summary>
        public void RefreshSelectionTexts()
        {
            var activeNode = document.GetSelection().ActiveNode;

            if (activeNode == null)
            {
                return;
            }

            var paneObject = activeNode.Provider as IPaneObject;
            paneObject.RefreshTexts();
        }

        /// <summary>
        /// Updates the state of the selected command (e.g. enable/disable).
        /// </summary>
        /// <param name="command">Command</param>
        /// <returns>
        /// <see langword="true"/> if the command is valid for the selected node else <see langword="false"/>.
        /// </returns>
        public bool UpdateCommandForSelection(TCommand command)
        {
            // Returns false for no selection, so callers can treat "nothing selected" the same as
            // "command not valid".
            var activeNode = document.GetSelection().ActiveNode;

            if (activeNode == null)
            {
                return false;
            }

            var paneObject = activeNode.Provider as IPaneObject;
            return paneObject.Update(command);
        }

        /// <summary>
        /// Updates the state of the command for the current selected node. Can be used 
        /// to set cmdState.Visible = false to hide a specific action in response to the current 
        /// selected node.
        /// </summary>
        /// <param name="command">The command to update.</param>
        public bool UpdateCommandForSelection(ListViewCommands command)
        {
            // Same rules as the TCommand overload, but for the shared list view commands common to
            // all panes.
            var activeNode = document.GetSelection().ActiveNode;

            if (activeNode == null)
            {
                return false;
            }

            var paneObject = activeNode.Provider as IPaneObject;
            return paneObject.Update(command);
        }

        /// <summary>
        /// Executes the command for the selected node.
        /// </summary>
        /// <param name="command">Command.</param>
        /// <returns>
        /// <see langword="true"/> if the command is handled by the selected node else <see langword="false"/>.
        /// </returns>
        public bool HandleCommandForSelection(TCommand command)
        {
            // Dispatch goes to the active node's provider only; with no active node the command is
            // reported as unhandled rather than raising.
            var activeNode = document.GetSelection().ActiveNode;

            if (activeNode == null)
            {
                return false;
            }

            var paneObject = activeNode.Provider as IPaneObject;
            return paneObject.Handle<TCommand>(command);
        }

        /// <summary>
        /// Responds to the default commands (list view commands).
        /// </summary>
        /// <param name="command">The list view command.</param>
        /// <returns>
        /// <see langword="true"/> if the command is handled by the selected node else <see langword="false"/>.
        /// </returns>
        public bool HandleCommandForSelection(ListViewCommands command)
        {
            var activeNode = document.GetSelection().ActiveNode;

            if (activeNode == null)
            {
                return false;
            }

            var paneObject = activeNode.Provider as IPaneObject;
            return paneObject.Handle(command);
        }

        /// <summary>
        /// Returns true to allow the change; it is false only when some handler sets Cancel. With
        /// no subscribers the change is always allowed.
        /// </summary>
        internal bool FireSelectionChanging(ITreeNode node)
        {
            var eventArgs = true;

            if (SelectionChanging != null)
            {
                // here we have a event handler
                var cancelArgs = new PaneCancelEventArgs<TCommand>(node.Provider as IPaneObjectAccessor<TCommand>);
                SelectionChanging(this, cancelArgs);
                // With several subscribers the shared args object is passed along, so any one
                // handler setting Cancel vetoes the change unless a later handler clears it.
                eventArgs = !cancelArgs.Cancel;
            }

            return eventArgs;
        }

        internal void FireSelectionChanged(ITreeNode node)
        {
            if (SelectionChanged != null)
            {
                // here we have a event handler
                SelectionChanged(this, new PaneEventArgs<TCommand>(node.Provider as IPaneObjectAccessor<TCommand>));
            }
        }

        internal void FireNodeDoubleClicked(ITreeNode node)
        {
            if (NodeDoubleClicked != null)
            {
                // here we have a event handler
                this.NodeDoubleClicked(this, new PaneEventArgs<TCommand>(node.Provider as IPaneObjectAccessor<TCommand>));
            }
        }

        internal void FireNodeRefreshed(ITreeNode node)
        {
            if (NodeRefreshed != null)
            {
                NodeRefreshed(this, new PaneEventArgs<TCommand>(node.Provider as IPaneObjectAccessor<TCommand>));
            }
        }

        internal void FireNodeEdited(ITreeNode node)
        {
            if (NodeEdited != null)
            {
                NodeEdited(this, new PaneEventArgs<TCommand>(node.Provider as IPaneObjectAccessor<TCommand>));
            }
        }

        internal void FireGotFocus()
        {
            if (GotFocus != null)
            {
                GotFocus(this, EventArgs.Empty);
            }
        }

        internal void FireLostFocus()
        {
            if (LostFocus != null)
            {
                LostFocus(this, EventArgs.Empty);
            }
        }

        internal void FireActiveObjectChanged(ITreeNode node)
        {
            if (ActiveObjectChanged != null)
            {
                ActiveObjectChanged(this, new PaneEventArgs<TCommand>(node.Provider as IPaneObjectAccessor<TCommand>));
            }
        }

        internal void FireOpenActiveObject(ITreeNode node)
        {
            if (OpenActiveObject != null)
            {
                OpenActiveObject(this, new PaneEventArgs<TCommand>(node == null ? null : node.Provider as IPaneObjectAccessor<TCommand>));
            }
        }

        internal void FireShowProperties(ITreeNode node)
        {
            if (ShowProperties != null)
            {
                ShowProperties(this, new PaneEventArgs<TCommand>(node.Provider as IPaneObjectAccessor<TCommand>));
            }
        }

        /// <summary>
        /// Like FireOpenActiveObject, this Fire method tolerates a null node; settings can be requested with
        /// nothing selected and then PaneObject is null.
        /// </summary>
        internal void FireShowSettings(ITreeNode node)
        {
            if (ShowSettings != null)
            {
                ShowSettings(this, new PaneEventArgs<TCommand>(node == null ? null : node.Provider as IPaneObjectAccessor<TCommand>));
            }
        }

        internal void OpenSelection()
        {
            // A missing selection or active node still raises OpenActiveObject, but the other Fire
            // methods read node.Provider and do not check for null.
            FireOpenActiveObject(document.GetSelection() != null ? document.GetSelection().ActiveNode : null);
        }

        private void OnNodeDoubleClicked(object sender, ListControlEventArgs e)
        {
            FireNodeDoubleClicked(e.Node);
        }

        /// <summary>
        /// Gets the selected node.
        /// </summary>
        /// <typeparam name="T">The type of the node provider.</typeparam>
        protected T GetSelectedNode<T>() where T : class
        {
            var activeNode = document.GetSelection().ActiveNode;
            // default(T) is null here because T is constrained to a class.
            return activeNode == null ? default(T) : activeNode.Provider as T;
        }

        /// <summary>
        /// Gets the selected node data.
        /// </summary>
        /// <typeparam name="T">The type of the data stored with the node.</typeparam>
        protected T GetSelectedNodeData<T>() where T : class
        {
            var activeNode = document.GetSelection().ActiveNode;
            return activeNode == null ? default(T) : activeNode.UserData as T;
        }

        /// <summary>
        /// Gets the type of the selected node. This is the same as PaneObjectType for report
        /// and database nodes and the same as ListNodeIds/ ActiveDirectoryNodeIds for list nodes.
        /// </summary>
        /// <returns>The type or <see langword="null" /> if there is no selected node.</returns>
        protected Enum GetSelectedNodeType()
        {
            var activeNode = document.GetSelection().ActiveNode;
            // Assumes the provider is an IPaneObject, as the Refresh and Handle methods do.
            return activeNode == null ? null : (activeNode.Provider as IPaneObject).GetPaneObjectType();
        }
    }
}
