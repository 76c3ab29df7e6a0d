/*
 * Provides the view for the plain variant of the database pane, with its toolbar, context menu and
 * drag-and-drop behaviour. Drops coming through the list control's DataDropping event are always
 * cancelled, and the WinForms drag overrides keep two pieces of shared state: the drop target and
 * whether the dragged data counts as external. OnDragEnter and OnDragOver set that state,
 * OnGiveFeedback picks a cursor from it, and OnDragLeave and OnDragDrop clear it. Custom cursors
 * are read lazily from embedded resources the first time feedback needs them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using QuateTo.Controls;
using ToolbarBuilder = ZalneZa.Common.UserInterface.Controls.ToolbarBuilder;
using QuateTo.Tools;
using QuaneRaControls;
using EltaNor.ObjectModel;
using EltaNor.Panes.Resources;
using EltaNor.ViewExecutor.ViewObjectModel;

// ReSharper disable once CheckNamespace
namespace EltaNor.Panes.DatabasePane.Plain
{
    internal sealed class PlainDatabasePaneView : BaseDatabasePaneView
    {
        public PlainDatabasePaneView(BaseDatabasePane parent, PlainDatabasePaneDocument document)
            : base(parent, document)
        {
            // Every drop reported through DataDropping is cancelled by the handler, so this view
            // never takes items through that path; the handler is detached in Dispose.
            DataDropping += OnDataDropping;
        }

        protected override void Dispose(bool disposing)
        {
            // The _disposed flag lets Dispose run more than once while the handler is removed only
            // on the first call; the base Dispose still runs every time.
            if (!_disposed)
            {
                _disposed = true;
                DataDropping -= OnDataDropping;
            }
            base.Dispose(disposing);
        }

        private void OnDataDropping(object sender, ListControlDropEventArgs e)
        {
            e.CancelAction = true;
        }

        #region Public properties
        public PlainDatabasePaneDocument Document
        {
            get { return base.Document as PlainDatabasePaneDocument; }
        }           
        #endregion
        
        #region Public methods
        public override bool OnCommand(int itemCmd, int position)
        {
        	// Base commands take priority; only DatabasePaneOptions is handled here and any other
        	// unhandled id returns false.
        	if (base.OnCommand(itemCmd, position)) return true;
			switch (itemCmd)
			{
                case (int)CommandIndexes.DatabasePaneOptions:
                    Document.SetPaneOptions();
                    break;
                default:
                    return false;
			}
			return true;
        }
        #endregion
        
        #region Protected properties
        protected override IEnumerator ToolbarItems
        {
            get
            {
                // Buttons are created once; the enabled state of the options button is
                // re-evaluated on each read below.
                if (_toolBarItems == null)
                {
                    ToolbarBuilder toolbarBuilder = new ToolbarBuilder();
                    _toolBarItems = toolbarBuilder.CreateContainer();

                	toolbarBuilder.AddSeparator();
                	toolbarBuilder.AddButton(CommandIndexes.DatabasePaneOptions, IconCatalog.ApplicationConfig, Strings.TI_DP_Options);
                	toolbarBuilder.AddSeparator();
                	toolbarBuilder.AddButton(CommandIndexes.Help, IconCatalog.Help, Strings.TI_Help);
				}
                IEnumerable<ToolStripButton> toolStripButtons = _toolBarItems.Cast<ToolStripItem>().Where(x => x is ToolStripButton).Cast<ToolStripButton>();
                foreach (ToolStripButton toolStripButton in toolStripButtons)
				{
					// Relies on each button's Tag holding the CommandIndexes value passed to
					// AddButton.
					if ((CommandIndexes)toolStripButton.Tag == CommandIndexes.DatabasePaneOptions)
					{
                        // Options stay disabled until the view has an application connection,
                        // since the options dialog is opened through the document.
                        toolStripButton.Enabled = ApplicationConnection != null;                            		
                	}
                }

                return _toolBarItems.GetEnumerator();
            }
        }

        protected override IEnumerator ContextMenuItems
        {
            get
            {
                // Built once and reused; unlike the toolbar, these items carry no state that is
                // refreshed per request.
                if (_contextMenuItems == null)
                {
                    MenuBuilder menuBuilder = new MenuBuilder();
                    _contextMenuItems = menuBuilder.CreateContainer();
                    menuBuilder.AddSeparator();                    
                    menuBuilder.AddItem(Strings.TI_DP_Options, CommandIndexes.DatabasePaneOptions, IconCatalog.ApplicationConfig);
                    menuBuilder.AddSeparator();
                    menuBuilder.AddItem(Strings.TI_Help, CommandIndexes.Help, IconCatalog.Help);
                }
                return _contextMenuItems.GetEnumerator();
            }
        }        
        #endregion

        #region Public Methods
        /// <summary>
        /// Overrides the cursor already chosen in OnGiveFeedback with the remove cursor when this
        /// view is the drop target and the drag was classified as external in OnDragEnter.
        /// </summary>
        public void Feedback(GiveFeedbackEventArgs gfbevent)
        {
            if (_oDropTarget != null && _oDropTarget == this)
            {
                // Loading is retried whenever any cursor is still null, so a missing resource is
                // looked up again on later feedback calls.
                if (_dragDropList == null || _dragDropGlobalList == null || _curRemove == null)
                    LoadDragDropCursors();

                if (_bExternalData && _oDropTarget == this)
                {
                    gfbevent.UseDefaultCursors = false;
                    Cursor.Current = _curRemove;
                }
            }
        }
        #endregion

		#region Protected methods
		protected override void OnGiveFeedback(GiveFeedbackEventArgs gfbevent)
		{
			base.OnGiveFeedback (gfbevent);
			// Default cursors are turned off unconditionally, so one of the custom cursors, or the
			// stock No cursor, must be set on every path below.
			gfbevent.UseDefaultCursors = false;
			
			if (_dragDropList == null || _dragDropGlobalList == null || _curRemove == null)
				LoadDragDropCursors();

            if (gfbevent.Effect == DragDropEffects.None)
            {
                Cursor.Current = Cursors.No;
            }
			else
			{
				// select cursor depending on Move or Copy
				if (Document.GetSelection().ActiveNode.UserData.GetType().FullName.Contains("Torvodex.Olap.ObjectModel.ProjectListEx"))
				{
					// Move and Copy map to different cursors only when the active node's data type
					// name contains the ProjectListEx type name; if the wanted cursor did not
					// load, the cursor is left as it was.
					if ((gfbevent.Effect & DragDropEffects.Move) == DragDropEffects.Move && _dragDropList != null)
						Cursor.Current = _dragDropList;
					else if ((gfbevent.Effect & DragDropEffects.Copy) == DragDropEffects.Copy && _dragDropGlobalList != null)
						Cursor.Current = _dragDropGlobalList;
				}
				else
				{
					// Every other selection gets the global-list cursor, whatever the effect.
					Cursor.Current = _dragDropGlobalList;
				}
			}
            // Runs last so that the remove cursor for external data takes precedence over the
            // choice above.
            Feedback(gfbevent);
		}

        protected override void OnDragLeave(EventArgs e)
        {
            base.OnDragLeave(e);
            // Clearing both fields stops Feedback from showing the remove cursor once the drag has
            // left this view.
            _oDropTarget = null;
            _bExternalData = false;
        }

        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            try
            {
                // An ArgumentNullException from the base drop handling is swallowed, so the state
                // reset below always happens.
                base.OnDragDrop(drgevent);
            }
            catch (ArgumentNullException)
            { }

            _oDropTarget = null;
            _bExternalData = false;

            drgevent.Effect = DragDropEffects.Copy;
        }

        protected override void OnDragOver(DragEventArgs drgevent)
        {
            // The cursor position is checked against the client area; outside it, the effect and
            // the drop target are left as they were.
            Point pointOnClient = PointToClient(Cursor.Position);
            if (ClientRectangle.Contains(pointOnClient))
            {
                // Only data carrying the UniqueListPath format is accepted, as a copy; any other
                // payload is refused with None.
                if(drgevent.Data.GetDataPresent("UniqueListPath"))
                { 
                    _oDropTarget = this;
                    drgevent.Effect = DragDropEffects.Copy;
                }
                else
                { 
                    drgevent.Effect = DragDropEffects.None;
                }
            }
        }

        protected override void OnDragEnter(DragEventArgs drgevent)
        {
            base.OnDragEnter(drgevent);

            ITreeNodeExt2[] draggedNodes = drgevent.Data.GetData(typeof(ITreeNodeExt2[])) as ITreeNodeExt2[];
            // Data counts as internal only for exactly one dragged node whose UserData is non-null
            // and neither a DrilledList nor a Slicer; no node array, several nodes or those data
            // types all mark it external.
            if (draggedNodes != null && draggedNodes.GetLength(0) ==1)
            {
                object userData = draggedNodes[0].UserData;
                if (userData == null || userData is DrilledList || userData is EltaNor.ViewExecutor.ViewObjectModel.Slicer)
                    _bExternalData = true;
                else
                    _bExternalData = false;
            }
            else
                _bExternalData = true;

            _oDropTarget = this;
            // Move is only the initial effect; OnDragOver replaces it while the cursor is within
            // the client area.
            drgevent.Effect = DragDropEffects.Move;
        }

        #endregion
		
        #region Private methods
        private void LoadDragDropCursors()
        {
            Stream stream = null;
            System.Reflection.Assembly curAssy = null;

            // Get the assembly that holds the cursor resources.
            curAssy = this.GetType().Assembly;

            // Get the manifest resource streams. The resource names are
            // prepended by the default namespace.
            if (_dragDropList == null)
            {
                // Each cursor is read only while its field is still null, and a resource that
                // cannot be found leaves that field null.
                stream = curAssy.GetManifestResourceStream("EltaNor.Panes.Resources.DragDrop_copy.cur");
                if (stream != null)
                    _dragDropList = new Cursor(stream);
            }

            if (_dragDropGlobalList == null)
            {
                stream = curAssy.GetManifestResourceStream("EltaNor.Panes.Resources.DragDrop.cur");
                if (stream != null)
                    _dragDropGlobalList = new Cursor(stream);
            }

            if (_curRemove == null)
            {
                stream = curAssy.GetManifestResourceStream("EltaNor.Panes.Resources.Remove.cur");
                if (stream != null)
                    _curRemove = new Cursor(stream);
            }
        }
        #endregion
		
        #region Private members
        /// <summary>
        /// Cursor shown for copy effects and for drags whose active node is not a ProjectListEx;
        /// loaded from DragDrop.cur.
        /// </summary>
        private Cursor _dragDropGlobalList;
        /// <summary>
        /// Cursor shown for move effects on ProjectListEx nodes; loaded from DragDrop_copy.cur.
        /// </summary>
        private Cursor _dragDropList;
        /// <summary>
        /// Cursor that Feedback shows for external data over this view.
        /// </summary>
        private Cursor _curRemove;

        /// <summary>
        /// Set in OnDragEnter and cleared on leave or drop; true selects the remove cursor.
        /// </summary>
        private bool _bExternalData;
        private bool _disposed;
        /// <summary>
        /// Holds this view while a drag is over it and null otherwise; Feedback acts only when it
        /// is this view.
        /// </summary>
        private object _oDropTarget;

        #endregion
    }
}
