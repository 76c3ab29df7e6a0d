using System;
using System.ComponentModel;
using Resources = EltaNor.Panes.Resources.Strings;

namespace EltaNor.Panes.Events
{
    /// <summary>
    /// Base event args for all pane events.
    /// </summary>
    public class PaneEventArgs : EventArgs
    {
        /// <summary>
        /// Constructor of abstract base class.
        /// </summary>
        /// <param name="currentObject">Export object or actual object.</param>
        internal PaneEventArgs(Object currentObject)
        {
            // The current object may be null; it is only stored and handed back.
            _currentObject = currentObject;
        }

        /// <summary>
        /// Current object (object before event). Usually its ObjectModel export object.
        /// </summary>
        public object CurrentObject
        {
            get { return _currentObject; }
        }

        #region Private Members
        private Object _currentObject;
        #endregion
    }
    /// <summary>
    /// Event arguments for pane events which can be cancelled (allows to ask user for something,
    /// e.g. save report before some operations).
    /// </summary>
    public class PaneAskForSaveReportEventArgs : EventArgs
    {
        /// <summary>
        /// Constructs <see cref="PaneAskForSaveReportEventArgs"/> object.
        /// </summary>
        public PaneAskForSaveReportEventArgs(EltaNor.ObjectModel.bridaLor.IReportBase report)
        {
            // ReportSaved starts false, so it stays false unless a handler sets it to true.
            this.ReportSaved = false;
            this.Report = report;
        }

        /// <summary>
        /// Gets or sets whether report was saved.
        /// </summary>
        public bool ReportSaved
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the report.
        /// </summary>
        public EltaNor.ObjectModel.bridaLor.IReportBase Report
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Event arguments for pane events which can be cancelled.
    /// </summary>
    public class PaneCancelEventArgs : CancelEventArgs
    {
        /// <summary>
        /// Constructor of abstract base class.
        /// </summary>
        /// <param name="currentObject">Export object or actual object.</param>
        internal PaneCancelEventArgs(Object currentObject)
        {
            _currentObject = currentObject;
        }

        /// <summary>
        /// Current object (object before event). Usually its ObjectModel export object.
        /// </summary>
        public object CurrentObject
        {
            get { return _currentObject; }
        }

        #region Private Members
        private Object _currentObject;
        #endregion
    }

    /// <summary>
    /// Event arguments for a deleted pane node.
    /// </summary>
    public class PaneNodeDeletedEventArgs : EventArgs
    {

        #region Constructors
        /// <summary>
        /// One event can stand for more than one deleted object, as with a report and its result,
        /// and objectType tells which kind was deleted.
        /// </summary>
        internal PaneNodeDeletedEventArgs(PaneObjectType objectType, Guid objectID, object deletedNodeInfo)
        {
            _id = objectID;
            _type = objectType;
            _deletedNodeInfo = deletedNodeInfo;
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets object ID of deleted pane object.
        /// </summary>
        public Guid ID
        {
            get { return _id; }
        }

        /// <summary>
        /// Pane object type.
        /// </summary>
        public PaneObjectType PaneObjectType
        {
            get { return _type; }
        }
        /// <summary>
        /// Information about deleted node. 
        /// </summary>
        public object DeletedNodeInfo
        {
            get { return _deletedNodeInfo; }
        }
        #endregion

        #region private members
        /// <summary>
        /// Object id of deleted pane object.
        /// </summary>
        private readonly Guid _id;
        /// <summary>
        /// Type of deleted (may be deleted more than one object, e.g. report with result) pane object.
        /// </summary>
        private readonly PaneObjectType _type;
        /// <summary>
        /// The node info is opaque here; only the receiver knows its shape.
        /// </summary>
        private object _deletedNodeInfo;
        #endregion
    }

    /// <summary>
    /// Changing selection event args.
    /// </summary>
    public class PaneSelectionChangingEventArgs : PaneCancelEventArgs
    {
        #region Constructors
        /// <summary>
        /// Constructor of abstract base class.
        /// </summary>
        /// <param name="currentObject">Current object.</param>
        /// <param name="newObject">Export object or actual object.</param>
        internal PaneSelectionChangingEventArgs(object currentObject, object newObject)
            : base(currentObject)
        {
            // Without a proxy, NewObjectProxy returns null and handlers must fall back to
            // NewObject.
            _newObject = newObject;
            _proxyObject = null;
        }

        /// <summary>
        /// Constructor of abstract base class.
        /// </summary>
        /// <param name="currentObject">Current object.</param>
        /// <param name="newObject">Export object or actual object.</param>
        internal PaneSelectionChangingEventArgs(object currentObject, object newObject, object proxyObject)
            : base(currentObject)
        {
            _newObject = newObject;
            _proxyObject = proxyObject;
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// New object (object after event - after changing). Usually its ObjectModel export object and can be retrieved through
        /// ExportSupport.
        /// </summary>
        public object NewObject
        {
            get { return _newObject; }
        }

        /// <summary>
        /// New Object proxy.
        /// </summary>
        public object NewObjectProxy
        {
            get { return _proxyObject; }
        }
        #endregion

        #region Private Members
        private Object _newObject;
        private Object _proxyObject;

        #endregion
    }

    /// <summary>
    /// Command event args.
    /// </summary>
    public class PaneCommandEventArgs : PaneEventArgs
    {
        #region Constructors
        /// <summary>
        /// Constructor for command event args.
        /// </summary>
        internal PaneCommandEventArgs(PaneCommand command, object currentObject)
            : base(currentObject)
        {
            _command = command;
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets pane command.
        /// </summary>
        public PaneCommand Command
        {
            get { return _command; }
        }
        #endregion

        #region Private Members
        private PaneCommand _command;
        #endregion
    }

    /// <summary>
    /// Event args for a changed document.
    /// </summary>
    public sealed class DocumentChangedEventArgs : EventArgs
    {
        #region Constructors
        internal DocumentChangedEventArgs(QuaneRaControls.IListBaseDocument document)
        {
            _document = document;
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets the document.
        /// </summary>
        public QuaneRaControls.IListBaseDocument Document
        {
            get { return _document; }
        }
        #endregion

        #region Private Members
        private QuaneRaControls.IListBaseDocument _document;
        #endregion
    }
}
