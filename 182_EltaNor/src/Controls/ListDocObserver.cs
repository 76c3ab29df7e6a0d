/*
 * Turns the callbacks a list document makes through IEventCallback into .NET events on this class.
 * Each event is raised with the stored list document as its sender, not the observer. Callbacks
 * that only have a comment body, or return a fixed value, raise no event. Only SelectionChanging
 * and TextChanging pass a handler's answer back to the caller, and they differ in what they return
 * when nobody is subscribed.
 */
using System;
using System.Linq;
using QuaneRaControls;
using System.Windows.Forms;

namespace EltaNor.Controls
{
    /// <summary>
    /// Carries the node a callback was made for. Only SelectionChanging reads Cancel back, so
    /// setting it in any other handler has no effect.
    /// </summary>
    public class ListDocObserverEventArgs : EventArgs
    {
        #region Attributes
        private ITreeNode node;
        /// <summary>
        /// Starts false, so a selection change goes ahead unless a handler sets it.
        /// </summary>
        bool cancel;
        #endregion

        #region Constructors
        public ListDocObserverEventArgs(ITreeNode node)
        {
            this.node = node;
        }
        #endregion

        #region Properties
        public ITreeNode Node
        {
          get { return this.node; }
        }

        public bool Cancel
        {
            get { return this.cancel; }
            set { this.cancel = value; }
        }
        #endregion
    }

    /// <summary>
    /// Allow starts false, so a TextChangingEvent handler has to set it to true for TextChanging to
    /// return true.
    /// </summary>
    public class ListDocObserverTextEventArgs : EventArgs
    {
        public string Text { get; set; }
        public bool Allow { get; set; }
    }

    public class ListDocObserver : IEventCallbackCombo, IEventCallback
    {
        #region Attributes
        private IListBaseDocument _sender;
        #endregion

        #region Events
        public event EventHandler<ListDocObserverEventArgs> BranchOpeningEvent;
        public event EventHandler<ListDocObserverEventArgs> SelectionChangingEvent;
        public event EventHandler<ListDocObserverEventArgs> SelectionChangedEvent;
        public event EventHandler<ListDocObserverEventArgs> NodeCheckStateChangedEvent;
        public event EventHandler<ListDocObserverTextEventArgs> TextChangingEvent;
        public event EventHandler<ListDocObserverTextEventArgs> TextChangedEvent;
        #endregion

        #region IEventCallbackCombo Members

        /// <summary>
        /// Write-only: replaces the document passed to the constructor, and events raised after the
        /// change carry the new document as their sender.
        /// </summary>
        public IListBaseDocument Sender
        {
            set { this._sender = value; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="sender">list document, from where the event arrive</param>
        public ListDocObserver(IListBaseDocument sender)
        {
            this._sender = sender;
        }

        #endregion

        #region IEventCallback Members

        public void BranchClosed(ITreeNode node)
        {
            // Unused
        }

        public void BranchClosing(ITreeNode node)
        {
            // Unused
        }

        public void BranchOpened(ITreeNode node)
        {
            // Unused
        }

        /// <summary>
        /// Cancel on these arguments is never read, so a BranchOpeningEvent handler cannot stop the
        /// branch from opening.
        /// </summary>
        public void BranchOpening(ITreeNode node)
        {
            if (this.BranchOpeningEvent != null)
                this.BranchOpeningEvent(this._sender, new ListDocObserverEventArgs(node));
        }

        public void NodeCheckStateChanged(ITreeNode node)
        {
            if (this.NodeCheckStateChangedEvent != null)
                this.NodeCheckStateChangedEvent(this._sender, new ListDocObserverEventArgs(node));
        }

        public void SelectionChanged(ITreeNode newNode)
        {
            if (this.SelectionChangedEvent != null)
                this.SelectionChangedEvent(this._sender, new ListDocObserverEventArgs(newNode));
        }

        /// <summary>
        /// All subscribed handlers share one argument object, so the value of Cancel left by the
        /// last handler decides the result. For example, if a handler sets Cancel to true, this
        /// returns false.
        /// </summary>
        public bool SelectionChanging(ITreeNode newNode)
        {
            if (this.SelectionChangingEvent != null)
            {
                ListDocObserverEventArgs e = new ListDocObserverEventArgs(newNode);
                this.SelectionChangingEvent(this._sender, e);
                return !e.Cancel;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Always reports zero items, whatever node is passed.
        /// </summary>
        public int NeedDynamicCount(ITreeNode node)
        {
            // Unused
            return 0;
        }

        public void NeedDynamicData(ITreeNode node, int startIndex, int count, QuaneRaControls.SortOrder sortOrder)
        {
            // Unused
        }

        public string NeedTooltip(ITreeNode node)
        {
            // Unused
            return string.Empty;
        }

        public void NodeDragged(ITreeNodeCollection nodes)
        {
            // Unused
        }

        public IDataObject NodeDragging(ITreeNodeCollection nodes)
        {
            // Unused
            return null;
        }

        public void NodeAdded(ITreeNode node)
        {
            // Unused
        }

        public void TextChanged(string newText)
        {
            if (this.TextChangedEvent != null)
                this.TextChangedEvent(this._sender, new ListDocObserverTextEventArgs { Text = newText });
        }

        /// <summary>
        /// The caller's string goes to handlers as Text, and the result is whatever Allow holds
        /// after every handler has run.
        /// </summary>
        public bool TextChanging(ref string newText)
        {
            if (this.TextChangingEvent != null)
            {
                ListDocObserverTextEventArgs e = new ListDocObserverTextEventArgs { Text = newText };
                this.TextChangingEvent(this._sender, e);
                return e.Allow;
            }
            else
            {
                // With no subscriber the change is refused, which is the opposite of
                // SelectionChanging.
                return false;
            }
        }

        #endregion
    }
}
