/*
 * Base control for panes. It keeps the application context passed at construction, requires each
 * subclass to supply its view, and republishes pane activity as public events. Code in this
 * assembly calls the internal On and Invoke methods, and each one raises its event only when a
 * handler is attached. Clipboard and deselection hooks are virtual with inert defaults, so a
 * subclass opts in by overriding the matching Can and Do pair. On disposal, the document used by
 * the view is disposed after the control tree.
 */
using System;
using System.Windows.Forms;
using EltaNor.Panes.Events;
using EltaNor.Common;
using Torvodex.Olap.ObjectModel;

namespace EltaNor.Panes
{
    public abstract class Pane : UserControl
    {
        IApplicationContext _context;

        public event EventHandler<PaneEventArgs> PaneGotFocus;
        public event EventHandler<PaneSelectionChangingEventArgs> SelectionChanging;
        public event EventHandler<PaneEventArgs> SelectionChanged;
        public event EventHandler<PaneEventArgs> NodeEdited; 
        public event EventHandler<PaneCancelEventArgs> NodeDeleting;
        public event EventHandler<PaneNodeDeletedEventArgs> NodeDeleted;
        public event EventHandler<PaneCommandEventArgs> Command;
        public event EventHandler<PaneCancelEventArgs> GetCurrentAdHocCube;
        public event EventHandler<PaneAskForSaveReportEventArgs> AskForSaveReport;
        public event EventHandler RefreshGlobalVariables;
        public event EventHandler RefreshStringHierarchies;

        /// <summary>
        /// Dispose reads UsedDocument through this property, so a subclass must still return its
        /// view at disposal.
        /// </summary>
        public abstract PaneView PaneView
        {
            get;
        }

        public IApplicationContext ApplicationContext
        {
            get
            {
                return _context;
            }
        }

        public Pane(IApplicationContext context)
        {
            _context = context;
        }

        protected override void Dispose(bool disposing)
        {
            // The view lets go of its document when disposed, so the document is taken first.
            PaneDocument document = this.PaneView.UsedDocument as PaneDocument;
            // base.Dispose also disposes child controls, including a view added to Controls, so
            // the document captured above is disposed only after its view.
            base.Dispose(disposing);
            // Only an explicit Dispose passes true; when called from a finalizer, the document is
            // left alone, since managed objects may already be finalized.
            if (disposing)
            {
                document.Dispose();
            }
        }

        /// <summary>
        /// Passes this pane as sender, unlike the node, command and refresh raisers below, which
        /// forward the caller's sender.
        /// </summary>
        internal void InvokeAskForSaveReport(PaneAskForSaveReportEventArgs e)
        {
            if (AskForSaveReport != null)
            {
                AskForSaveReport(this, e);
            }
        }

        internal void OnGotFocus(object selection)
        {
            if (PaneGotFocus != null)
            {
                PaneGotFocus(this, new PaneEventArgs(selection));
            }
        }

        /// <summary>
        /// The sender parameter is ignored: handlers always see this pane as sender and get the
        /// caller's own args instance, so anything they set on it is visible to the caller after
        /// return.
        /// </summary>
        internal void OnSelectionChanging(object sender, PaneSelectionChangingEventArgs e)
        {
            if (SelectionChanging != null)
            {
                SelectionChanging(this, e);
            }
        }

        internal void OnSelectionChanged(object selection)
        {
            if (SelectionChanged != null)
            {
                SelectionChanged(this, new PaneEventArgs(selection));
            }
        }

        /// <summary>
        /// Forwards the caller's sender, so handlers may see an object other than this pane.
        /// </summary>
        internal void OnNodeEdited(object sender, PaneEventArgs e)
        {
            if (NodeEdited != null)
            {
                NodeEdited(sender, e);
            }
        }

        /// <summary>
        /// Every handler gets the same args instance, so a value one handler sets on it is visible
        /// to later handlers and to the caller.
        /// </summary>
        internal void OnNodeDeleting(object sender, PaneCancelEventArgs e)
        {
            if (NodeDeleting != null)
            {
                NodeDeleting(sender, e);
            }
        }

        internal void OnNodeDeleted(object sender, PaneNodeDeletedEventArgs e)
        {
            if (NodeDeleted != null)
            {
                NodeDeleted(sender, e);
            }
        }

        internal void OnCommand(object sender, PaneCommandEventArgs e)
        {
            if (Command != null)
            {
                Command(sender, e);
            }
        }

        /// <summary>
        /// Uses the same cancelable args type as NodeDeleting; handlers answer through e, and the
        /// caller reads it after the call.
        /// </summary>
        internal void OnGetCurrentAdHocCube(object sender, PaneCancelEventArgs e)
        {
            if (GetCurrentAdHocCube != null)
            {
                GetCurrentAdHocCube(sender, e);
            }
        }

        internal void OnRefreshGlobalVariables(object sender, EventArgs e)
        {
            if (RefreshGlobalVariables != null)
            {
                RefreshGlobalVariables(sender, e);
            }
        }

        internal void OnRefreshStringHierarchies(object sender, EventArgs e)
        {
            if (RefreshStringHierarchies != null)
            {
                RefreshStringHierarchies(sender, e);
            }
        }

        /// <summary>
        /// The defaults allow deselection, offer no copy, cut or paste, and make each Do method a
        /// no-op, so a subclass overrides only the operations it supports.
        /// </summary>
        public virtual bool CanDeselect()
        {
            return true;
        }

        public virtual void Deselect()
        {
        }

        public virtual bool CanCopyActiveNode()
        {
            return false;
        }

        public virtual bool CanCutActiveNode()
        {
            return false;
        }

        public virtual bool CanPasteOnActiveNode()
        {
            return false;
        }

        public virtual void DoCopyActiveNode()
        {
        }

        public virtual void DoCutActiveNode()
        {
        }

        public virtual void DoPasteOnActiveNode()
        {
        }
    }
}
