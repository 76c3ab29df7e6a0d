using System;
using System.Collections.Generic;
using QuaneRaControls;
using QuateTo.Controls;
using EltaNor.CommonObjectModel;
using EltaNor.OlapObjectModel;
using Torvodex.Olap.ObjectModel;

namespace EltaNor.Controls
{
    /// <summary>
    /// Represents a document for external use.
    /// </summary>
    /// <remarks>
    /// Checkboxes can be enabled or disabled. Without attaching an external
    /// tree view, it can be used as standard <typeref name="OlapBrowserDocument"/>.
    /// </remarks>
    public class OlapBrowserExternalDocument
        : OlapBrowserDocument
    {
        #region Fields

        /// <summary>
        /// This field backs CheckboxSelectionMode and is read by every selection call.
        /// </summary>
        private bool _checkboxSelectionMode;

        #endregion

        /// <summary>
        /// Gets or sets a flag indicating whether checkboxes are visible.
        /// </summary>
        public bool CheckboxSelectionMode { 
            get { 
                return _checkboxSelectionMode; 
            }

            set {
                this._checkboxSelectionMode = value;
                // This flag is also passed to SelectNode and GetActiveItem, so changing it alters
                // how items are selected and read, not only whether checkboxes show.
                this.AllowCheckboxes = value;
            } 
        }

        ListDocObserver _observer;

        /// <summary>
        /// Gets a flag indicating whether the document is attached.
        /// </summary>
        public bool Attached {
            // This is true from the first Attach until Detach.
            get { return (this._observer != null); }
        }

        /// <summary>
        /// Gets the observer.
        /// </summary>
        protected ListDocObserver Observer {
            get { return this._observer; }
        }
        
        /// <summary>
        /// Initializes a new instance of the OlapBrowserExternalDocument class.
        /// </summary>
        public OlapBrowserExternalDocument()
            : base(true, false) {
        }

        /// <summary>
        /// Initializes a new instance of the OlapBrowserExternalDocument class.
        /// </summary>
        /// <param name="allowVisualSelect">
        /// A flag indicating whether visual object selection is allowed.
        /// </param>
        public OlapBrowserExternalDocument(bool allowVisualSelect)
            : base(allowVisualSelect, false) {
        }

        /// <summary>
        /// Attaches a tree view.
        /// </summary>
        public void Attach() {
            if (this._observer == null) {
                // The observer wraps the inner list document, and its events are routed to this
                // class's handlers.
                this._observer = new ListDocObserver(this.ListViewDocument);
                this._observer.BranchOpeningEvent += this.OnEventBranchOpening;

                this._observer.TextChangingEvent += this.OnEventTextChanging;
                this._observer.TextChangedEvent += this.OnEventTextChanged;
            }
            // This runs even when the observer already exists, so calling Attach again hooks the
            // same observer back up without adding duplicate handlers.
            this.ListViewDocument.Events = this._observer;
        }

        /// <summary>
        /// Detaches the tree view.
        /// </summary>
        public virtual void Detach() {
            // Clearing Events before dropping the observer stops the list document from raising
            // events on it; Attached turns false and the next Attach builds a new observer.
            this.ListViewDocument.Events = null;
            if (this._observer != null) {
                this._observer.BranchOpeningEvent -= this.OnEventBranchOpening;
                this._observer = null;
            }
        }

        /// <summary>
        /// Select an extra item.
        /// </summary>
        /// <param name="extraItem">The extra item.</param>
        /// <returns>True, if item is found and selected.</returns>
        public bool SelectExtraItem(
            OlapBrowserExtraItems extraItem) {

            // When no node matches, false is returned and the current selection is left unchanged.
            // Every SelectItem overload below follows this pattern.
            var node = this.FindExtraItemNode(extraItem);
            if (node == null) return false;
            this.SelectNode(node, this._checkboxSelectionMode);
            return true;
        }

        /// <summary>
        /// Select an item.
        /// </summary>
        /// <param name="alias">The connection alias.</param>
        /// <returns>True, if item is found and selected.</returns>
        public bool SelectItem(IDatabaseAlias alias)
        {
            var node = this.FindNode(alias);
            if (node == null) return false;
            this.SelectNode(node, this._checkboxSelectionMode);
            return true;
        }

        /// <summary>
        /// Select an item.
        /// </summary>
        /// <param name="cube">The cube.</param>
        /// <returns>True, if item is found and selected.</returns>
        public bool SelectItem(ICube cube)
        {
            var node = this.FindNode(cube);
            if (node == null) return false;
            this.SelectNode(node, this._checkboxSelectionMode);
            return true;
        }

        /// <summary>
        /// Select an item.
        /// </summary>
        /// <param name="dimension">The dimension.</param>
        /// <returns>True, if item is found and selected.</returns>
        public bool SelectItem(IDimension dimension) {            
            var node = this.FindNode(dimension);
            if (node == null) return false;
            this.SelectNode(node, this._checkboxSelectionMode);
            return true;
        }

        /// <summary>
        /// Select an item.
        /// </summary>
        /// <param name="hierarchy">The hierarchy.</param>
        /// <returns>True, if item is found and selected.</returns>
        public bool SelectItem(IHierarchy hierarchy)
        {            
            var node = this.FindNode(hierarchy);
            if (node == null) return false;
            this.SelectNode(node, this._checkboxSelectionMode);
            return true;
        }

        /// <summary>
        /// Select an item.
        /// </summary>
        /// <param name="exportServiceGroup">The export service group.</param>
        /// <returns>True, if item is found and selected.</returns>
        public bool SelectItem(IExportServiceGroup exportServiceGroup) {
            var node = this.FindNode(exportServiceGroup);
            if (node == null) return false;
            this.SelectNode(node, this._checkboxSelectionMode);
            return true;
        }

        /// <summary>
        /// Select an item.
        /// </summary>
        /// <param name="exportService">The export service.</param>
        /// <returns>True, if item is found and selected.</returns>
        public bool SelectItem(IExportService exportService) {
            var node = this.FindNode(exportService);
            if (node == null) return false;
            this.SelectNode(node, this._checkboxSelectionMode);
            return true;
        }

        /// <summary>
        /// Select an item.
        /// </summary>
        /// <param name="level">The level.</param>
        /// <returns>True, if item is found and selected.</returns>
        public bool SelectItem(ILevel level) {
            var node = this.FindNode(level);
            if (node == null) return false;
            this.SelectNode(node, this._checkboxSelectionMode);
            return true;
        }

        /// <summary>
        /// Select an item.
        /// </summary>
        /// <param name="dimension">The dimension.</param>
        /// <param name="set">The set.</param>
        /// <returns>True, if item is found and selected.</returns>
        public bool SelectItem(IDimension dimension, ISet set) {
            var node = this.FindNode(dimension, set);
            if (node == null) return false;
            this.SelectNode(node, this._checkboxSelectionMode);
            return true;
        }

        /// <summary>
        /// Select an item.
        /// </summary>
        /// <param name="set">The set.</param>
        /// <returns>True, if item is found and selected.</returns>
        public bool SelectItem(ISet set) {
            var node = this.FindNode(set);
            if (node == null) return false;
            this.SelectNode(node, this._checkboxSelectionMode);
            return true;
        }

        /// <summary>
        /// Select an item.
        /// </summary>
        /// <param name="list">The list.</param>
        /// <returns>True, if item is found and selected.</returns>
        public bool SelectItem(IList list) {
            //  Is the associated connection connected?
            if (list.IsVariable == false) {
                // The type flags are tested in the order OLAP, relational, script, so when several
                // bits are set the first match supplies the alias.
                IDatabaseAlias alias = null;
                //  OLAP list            
                if ((list.Type & ListType.Olap) == ListType.Olap)
                    alias = ((IOlapList) list).Alias;
                //  Relational list
                else if ((list.Type & ListType.Relational) ==
                    ListType.Relational)
                    alias = ((IRelationalList) list).Alias;
                //  Script list            
                else if ((list.Type & ListType.DataLink) ==
                    ListType.DataLink)
                    alias = ((IDataLinkList) list).Alias;
                // A non-variable list whose connection is down is not searched for and reports
                // false. A list matching none of the three types keeps a null alias and goes on to
                // the tree search.
                if (alias != null && !alias.Connected) return false;
            }

            var node = this.FindNode(list);
            if (node == null) return false;
            this.SelectNode(node, this._checkboxSelectionMode);
            return true;
        }

        /// <summary>
        /// Select an item.
        /// </summary>
        /// <returns>True, if item is found and selected.</returns>
        public bool SelectLocalListItem()
        {
            var node = this.FindLocalListNode();
            if (node == null) return false;
            this.SelectNode(node, this._checkboxSelectionMode);
            return true;
        }

        #region Events

        /// <summary>
        /// Raised when the text has changed.
        /// </summary>
        public event EventHandler<TextChangedEventArgs> TextChanged;

        /// <summary>
        /// Raised when the text chages.
        /// </summary>
        public event EventHandler<TextChangedEventArgs> TextChanging;

        void OnEventTextChanged(
            object sender,
            ListDocObserverTextEventArgs e) {

            // The sender is replaced by this document, and only the text is passed on in fresh
            // args.
            if (this.TextChanged != null) this.TextChanged(this, new TextChangedEventArgs() { Text = e.Text });
        }

        void OnEventTextChanging(
            object sender, 
            ListDocObserverTextEventArgs e) {
            
            // Edits are refused by default, so with no TextChanging subscriber every text change
            // is rejected; with one, the Allow value it leaves on the args decides.
            e.Allow = false;
            if (this.TextChanging != null) {
                // Fresh args are handed to subscribers, so their Allow value has to be copied back
                // into the observer's args.
                var test = new TextChangedEventArgs() { Text = e.Text };
                this.TextChanging(this, test);
                e.Allow = test.Allow;
            }
        }

        void OnEventBranchOpening(
            object sender, 
            ListDocObserverEventArgs e) {
            
            var node = e.Node;
            if (node == null) return;
            // Only nodes carrying UserData are expanded through EnterBranch; a null node or one
            // without data is ignored.
            if (node.UserData != null) this.EnterBranch(node);
        }

        #endregion
        
        /// <summary>
        /// Gets the active item.
        /// </summary>
        public new object ActiveItem
        {
            // This hides the base ActiveItem with new, so code holding the document as
            // OlapBrowserDocument still reads the base property.
            get
            {
                bool checks;
                // The check state from the out parameter is not used; only the wrapped InnerObject
                // is returned, or null when nothing is active.
                var item = GetActiveItem(this._checkboxSelectionMode, out checks);
                if (item == null)
                    return null;
                return item.InnerObject;
            }
        }

        /// <summary>
        /// Gets or sets a flag indicating whether text changes are allowed
        /// </summary>
        public bool EditableText { get; set; }
    }
}
