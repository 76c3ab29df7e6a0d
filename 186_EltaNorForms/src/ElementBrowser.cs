/*
 * Shows the items held by an ElementBrowserDocument in a ListViewBox tree, and hands the logic for
 * data, selection and search to that document. Nearly every public property and method forwards to
 * the document, so the control keeps almost no state of its own. Tree events (opening, closing,
 * checking, double-clicking, dragging, selection) flow down into the document. The document's
 * events flow back up in two ways: some reshape the tree (indent, tree lines, selection mode,
 * inversion), and the others are re-raised as this control's public events with the control as
 * sender.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using EltaNor.Common;
using Torvodex.Olap.ObjectModel;
using EltaNor.ObjectModel;
using QuaneRaControls;
using AlnoLix.ObjectModel;
using EltaNor.Controls;
using QuateTo.Controls;
using QuateTo.Tools;
using EltaNor.DatabaseInterfaces;

namespace EltaNor.Forms
{
    /// <summary>
    ///  The ElementBrowser is used to display hierarchies of members.
    /// </summary>
    public class ElementBrowser : UserControl
    {
        ///Component designer variable
        private ListViewBox treeMembers;

        /// <summary>
        /// Holds all browser state. The constructor creates it after InitializeComponent, so every
        /// forwarding property and handler below needs the constructor to have finished.
        /// </summary>
        private ElementBrowserDocument browserDocument;

        /// <summary>
        /// Set from the connection's Parent in Initalize. It stays null when Initalize is never
        /// called or is given a null connection.
        /// </summary>
        private IApplicationContext _applicationContext;

        /// <summary>
        /// The four public events are raised only from the handlers at the end of the class, always
        /// with this control as sender and never with the document.
        /// </summary>
        public event EventHandler MemberBrowserNodeDoubleClick;

        public event EventHandler MemberBrowserSelectionChanged;

        public event MemberBrowserMultipleSelectionChangedEvent MemberBrowserMultipleSelectionChanged;

        public event KeyEventHandler MemberBrowserKeyDown;
        #region Ermöglicht Zugriff auf Elemente

        /// <summary>
        ///  The list of members is displayed here.
        /// </summary>
        public ListViewBox TreeMembers
        {
            // Returns the inner tree itself, so callers can change its display settings directly
            // without going through the document.
            get
            {
                return this.treeMembers;
            }
        }

        /// <summary>
        /// Like most properties in this region, it keeps no field of its own and reads and writes
        /// the document's property, so the document is the single place this setting lives.
        /// </summary>
        public string MDXStatement
        {
            set { this.browserDocument.MDXStatement = value; }
            get
            {
                return this.browserDocument.MDXStatement;
            }
        }

        public ICOSConnection CommonObjectStore
        {
            set { this.browserDocument.CommonObjectStore = value; }
            get { return this.browserDocument.CommonObjectStore; }
        }

        public IProject Project
        {
            set { this.browserDocument.Project = value; }
            get { return this.browserDocument.Project; }
        }

        /// <summary>
        /// Write-only: there is no getter, so callers cannot read the value back through this
        /// control. The same holds for DriverType and OnlyAleaDatabases.
        /// </summary>
        public DatabaseAliasType DatabaseAliasType
        {
            set { this.browserDocument.DatabaseAliasType = value; }
        }

        public ProviderDriver DriverType
        {
            set { this.browserDocument.DriverType = value; }
        }

        /// <summary>
        ///  Get or sets the used report catalog.
        /// </summary>
        public IReportCatalog ReportCatalog
        {
            set { this.browserDocument.ReportCatalog = value; }
            get
            {
                return this.browserDocument.ReportCatalog;
            }
        }

        /// <summary>
        ///  Get or sets the used folder.
        /// </summary>
        public IFolder Folder
        {
            set { this.browserDocument.Folder = value; }
            get
            {
                return this.browserDocument.Folder;
            }
        }

        /// <summary>
        ///  Get or sets the used database.
        /// </summary>
        public IDatabaseAlias DatabaseAlias
        {
            set { this.browserDocument.DatabaseAlias = value; }
            get
            {
                return this.browserDocument.DatabaseAlias;
            }
        }

        /// <summary>
        ///  Get or sets the used Cube.
        /// </summary>
        public ICube Cube
        {
            set { this.browserDocument.Cube = value; }
            get
            {
                return this.browserDocument.Cube;
            }
        }

        /// <summary>
        ///  Get or sets the used Dimension.
        /// </summary>
        public IDimension Dimension
        {
            set { this.browserDocument.Dimension = value; }
            get
            {
                return this.browserDocument.Dimension;
            }
        }

        /// <summary>
        ///  Get or sets the Hierarchy.
        /// </summary>
        public IHierarchyBase Hierarchy
        {
            set { this.browserDocument.Hierarchy = value; }
            get
            {
                return this.browserDocument.Hierarchy;
            }
        }

        /// <summary>
        ///  Get or sets the Level.
        /// </summary>
        public ILevel Level
        {
            set { this.browserDocument.Level = value; }
            get
            {
                return this.browserDocument.Level;
            }
        }

        /// <summary>
        ///  Get or sets the List.
        /// </summary>
        public Torvodex.Olap.ObjectModel.IList List
        {
            set { this.browserDocument.List = value; }
            get
            {
                return this.browserDocument.List;
            }
        }

        /// <summary>
        ///  Sets the already selected members.
        /// </summary>
        public System.Collections.ArrayList SelectedElements
        {
            get
            {
                return this.browserDocument.SelectedElements;
            }
            set
            {
                this.browserDocument.SelectedElements = value;
            }
        }

        /// <summary>
        ///  Gets or sets the forbidden members.
        /// </summary>
        public System.Collections.ArrayList ForbiddenElements
        {
            get
            {
                return this.browserDocument.ForbiddenElements;
            }
            set
            {
                this.browserDocument.ForbiddenElements = value;
            }
        }

        /// <summary>
        ///  If 'CheckBoxes = false' this method returns only one node.
        /// </summary>
        public ITreeNodeCollection CheckedNodes
        {
            get
            {
                return this.browserDocument.CheckedNodes;
            }
        }

        /// <summary>
        ///  Returns true if sub folders should be shown.
        /// </summary>
        public bool ShowSubFolders
        {
            set { this.browserDocument.ShowSubFolders = value; }
            get
            {
                return this.browserDocument.ShowSubFolders;
            }
        }

        /// <summary>
        /// Returns true if Excel reports should be shown.
        /// </summary>
        public bool ShowExcelReports
        {
            set { this.browserDocument.ShowExcelReports = value; }
            get
            {
                return this.browserDocument.ShowExcelReports;
            }
        }

        /// <summary>
        /// Returns true if Excel ad hoc reports should be shown.
        /// </summary>
        public bool ShowExcelAdHocReports
        {
            set { this.browserDocument.ShowExcelAdHocReports = value; }
            get
            {
                return this.browserDocument.ShowExcelAdHocReports;
            }
        }

        /// <summary>
        ///  The member unique name need to be displayed instead of the caption.
        /// </summary>
        public bool ShowUniqueNames
        {
            set { this.browserDocument.ShowUniqueNames = value; }
            get
            {
                return this.browserDocument.ShowUniqueNames;
            }
        }

        /// <summary>
        ///  Indicates the behaviour of the members while selection changed.
        ///  
        ///  If this method returns 'false' the checkbox of each member is set to 'false'.
        /// </summary>
        public bool ShowCheckBoxes
        {
            // Unlike the other properties, this one also switches check boxes on the tree itself
            // before the document is told. The getter reports only the document's value, so
            // changing CheckBoxes through TreeMembers can make the two differ.
            set 
            {
                this.treeMembers.CheckBoxes = value;
                this.browserDocument.ShowCheckBoxes = value; 
            }
            get 
            { 
                return this.browserDocument.ShowCheckBoxes; 
            }
        }

        /// <summary>
        ///  true, if multiple selections should be allowed (only visual!).
        /// </summary>
        public bool MultipleSelection
        {
            set 
            { 
                this.browserDocument.MultipleSelection = value; 
            }
            get 
            { 
                return this.browserDocument.MultipleSelection; 
            }
        }

        /// <summary>
        ///  If true, only one element can by marked and the node gets marked and unmarked with doubleclicking.
        /// </summary>
        public bool CoupleCheckBoxesAndSingleSelection
        {
            get { return this.browserDocument.CoupleCheckBoxesAndSingleSelection; }
            set { this.browserDocument.CoupleCheckBoxesAndSingleSelection = value; }
        }

        /// <summary>
        ///  This property controls the behaviour of the initial expanding of the node.
        /// </summary>
        public bool InitiallyExpandToSelectedMembers
        {
            set { this.browserDocument.InitiallyExpandToSelectedMembers = value; }
            get
            {
                return this.browserDocument.InitiallyExpandToSelectedMembers;
            }
        }

        /// <summary>
        ///  If 'SearchViaRegularExpression' is true search syntax has regular expression.
        /// </summary>
        public bool SearchViaRegularExpression
        {
            set { this.browserDocument.SearchViaRegularExpression = value; }
            get
            {
                return this.browserDocument.SearchViaRegularExpression;
            }
        }

        /// <summary>
        ///  True, if expanding and collaping with mouse is disabled, otherwise false.
        /// </summary>
        public bool BlockExpandCollapse
        {
            get { return this.browserDocument.BlockExpandCollapse; }
            set { this.browserDocument.BlockExpandCollapse = value; }
        }

        /// <summary>
        /// True, if at least one element has to be selected otherwise false.
        /// A useful setting for single selection.
        /// </summary>
        public bool OneElementHasToBeSelected
        {
            get { return browserDocument.OneElementHasToBeSelected; }
            set { browserDocument.OneElementHasToBeSelected = value; }
        }

        /// <summary>
        ///  True, if only ALEA databases should be shown.
        /// </summary>
        public bool OnlyAleaDatabases
        {
            set { this.browserDocument.OnlyAleaDatabases = value; }
        }
        #endregion
        #region Konstruktoren und Destruktoren
        #region ElementBrowser()
        /// <summary>
        /// Order matters. InitializeComponent creates treeMembers and hooks its events, then the
        /// document is created and its events subscribed, and only after that is the tree bound to
        /// the document's member data.
        /// </summary>
        public ElementBrowser()
        {
            InitializeComponent();

            browserDocument = new ElementBrowserDocument();

            //Register event handling
            browserDocument.MemberBrowserMultipleSelectionChanged += new MemberBrowserMultipleSelectionChangedEvent(this.browserDocument_MemberBrowserMultipleSelectionChanged);
            // Each document event is handled near the end of the class. Selection and double-click
            // events are re-raised publicly, and the rest adjust the tree's layout, selection mode
            // or inversion.
            browserDocument.MemberBrowserSelectionChanged += new EventHandler(this.browserDocument_MemberBrowserSelectionChanged);
            browserDocument.MemberBrowserNodeDoubleClick += new EventHandler(this.browserDocument_MemberBrowserNodeDoubleClick);
            browserDocument.InvertHierarchy += new MemberBrowserBoolEvent(this.browserDocument_InvertHierarchy);
            browserDocument.EnableSelectionChanged += new MemberBrowserBoolEvent(this.browserDocument_EnableSelectionChanged);
            browserDocument.SetSelectionMode += new MemberBrowserSelectionMode(this.browserDocument_SetSelectionMode);
            browserDocument.LoadElementsEvent += new EventHandler(this.browserDocument_LoadElementsEvent);
            browserDocument.LoadAdHocReportsEvent += new EventHandler(this.browserDocument_LoadAdHocReportsEvent);
            browserDocument.CalculationError += new EventHandler(this.browserDocument_CalculationError);

            // Binds the tree to the document's member model. This needs both treeMembers and
            // browserDocument to exist, which is why it comes after both are created.
            this.treeMembers.UsedDocument = browserDocument.MembersDocument;

            // The tree starts with check boxes on and single selection. ShowCheckBoxes and the
            // document's SetSelectionMode event can change these later.
            this.treeMembers.CheckBoxes = true;
            this.treeMembers.SelectionMode = SelectionMode.One;
            // Icons come from the shared ImageManager image list, so every browser draws from the
            // same set.
            this.treeMembers.IconImageList = ImageManager.Singleton.ImageList;
        }
        #endregion
        #endregion
        /// <summary>
        /// Call this after construction and before loading data. A null connection leaves the
        /// context unset, as the document does.
        /// </summary>
        public void Initalize(BrowserType type, IApplicationConnection connection)
        {
            // A null connection is accepted: the context is left as it was, and the document still
            // receives the null.
            if (connection != null)
                this._applicationContext = connection.Parent;
            browserDocument.Initalize(type, connection);
        }

        #region override Dispose()
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
        #endregion
        #region private InitializeComponent()
        /// <summary>
        /// Builds the tree so it fills the whole control and wires all seven tree event handlers.
        /// SelectionChanged is wired here, and browserDocument_EnableSelectionChanged may later
        /// detach and reattach it.
        /// </summary>
        private void InitializeComponent()
        {
            this.treeMembers = new QuaneRaControls.ListViewBox();
            this.SuspendLayout();
            // 
            // treeMembers
            // 
            this.treeMembers.Caption = false;
            this.treeMembers.CaptionText = "";
            this.treeMembers.CheckBoxes = true;
            this.treeMembers.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeMembers.HeaderHeight = 0;
            this.treeMembers.HelpIcons = false;
            this.treeMembers.Location = new System.Drawing.Point(0, 0);
            this.treeMembers.Name = "treeMembers";
            this.treeMembers.Size = new System.Drawing.Size(160, 150);
            this.treeMembers.TabIndex = 0;
            this.treeMembers.TreeLines = true;
            this.treeMembers.SelectionChanged += new System.EventHandler<QuaneRaControls.ListControlEventArgs>(this.treeMembers_SelectionChanged);
            this.treeMembers.BranchOpening += new System.EventHandler<QuaneRaControls.ListControlCancelEventArgs>(this.treeMembers_BranchOpening);
            this.treeMembers.BranchClosing += new System.EventHandler<QuaneRaControls.ListControlCancelEventArgs>(this.treeMembers_BranchClosing);
            this.treeMembers.NodeCheckStateChanged += new System.EventHandler<QuaneRaControls.ListControlEventArgs>(this.treeMembers_NodeCheckStateChanged);
            this.treeMembers.NodeDragging += new System.EventHandler<QuaneRaControls.ListControlDragEventArgs>(this.treeMembers_NodeDragging);
            this.treeMembers.NodeDoubleClicked += new System.EventHandler<QuaneRaControls.ListControlEventArgs>(this.treeMembers_NodeDoubleClicked);
            this.treeMembers.KeyDown += new System.Windows.Forms.KeyEventHandler(this.treeMembers_KeyDown);
            // 
            // ElementBrowser
            // 
            this.Controls.Add(this.treeMembers);
            this.Name = "ElementBrowser";
            this.Size = new System.Drawing.Size(160, 150);
            this.ResumeLayout(false);

        }
        #endregion
        #region public ClearSelection()
        /// <summary>
        ///  After this function all member cells setting for marked are false.
        /// </summary>
        public void ClearSelection()
        {
            // Handled entirely by the document; this control changes no tree settings here.
            browserDocument.ClearSelection();
        }
        #endregion
        #region searching
        /// <summary>
        /// Moves to a match through the document. Unlike FindAll, it leaves the tree layout and the
        /// cursor as they are.
        /// </summary>
        public void FindNext(string searchText)
        {
            this.browserDocument.FindNext(searchText);
        }

        public void FindPrevious(string searchText)
        {
            this.browserDocument.FindPrevious(searchText);
        }

        /// <summary>
        /// Shows all matches as a flat list: the tree indent and lines are switched off before the
        /// document searches, and ShowAll restores them. searchInOldResult is passed to the
        /// document unchanged.
        /// </summary>
        public void FindAll(string searchText, bool searchInOldResult)
            {
                Cursor cur = Cursor.Current;
            
                try
                {
                    // Null or empty text does nothing: the layout stays untouched and the document
                    // is not asked to search.
                    if (searchText != null && searchText != "")
                    {
                        Cursor.Current = Cursors.WaitCursor;

                        // hide tree structure
                        this.treeMembers.Indent = 0;
                        // Indent 0 together with no tree lines is the flat layout. The same values
                        // appear in browserDocument_LoadAdHocReportsEvent.
                        this.treeMembers.TreeLines = false;
                        this.treeMembers.TreeLinesForRootItem = false;
                        this.treeMembers.HelpIcons = false;

                        // The layout is flattened before the search runs, so the results appear in
                        // the flat form under the wait cursor.
                        this.browserDocument.FindAll(searchText, searchInOldResult);
                    }
                }
                finally
                {
                    // This runs even when the search throws, so the caller's own cursor is shown
                    // afterwards rather than the wait cursor.
                    Cursor.Current = cur;
                }
            }

        /// <summary>
        /// Returns the tree to its structured layout, then lets the document show the full set of
        /// items again.
        /// </summary>
        public void ShowAll()
        {
            // show tree structure
            this.treeMembers.Indent = 19;
            // Indent 19 with tree lines is the structured layout used here, in
            // browserDocument_LoadElementsEvent and in browserDocument_LoadAdHocReportsEvent.
            this.treeMembers.TreeLines = true;
            this.treeMembers.TreeLinesForRootItem = true;

            this.browserDocument.ShowAll();
        }
        #endregion
        #region MarkSelectedMembers()
        /// <summary>
        ///  Mark now all selected members in the browser.
        /// </summary>
        public void MarkSelectedMembers(ITreeNode parentNode)
        {
            this.browserDocument.MarkSelectedMembers(parentNode);
        }
        #endregion
        #region RemoveSelectedMembers()
        /// <summary>
        ///  Remove all selected members of the browser.
        /// </summary>
        public void RemoveSelectedMembers(ITreeNode parentNode)
        {
            this.browserDocument.RemoveSelectedMembers(parentNode);
        }
        #endregion
        #region SelectAll()
        /// <summary>
        ///  Selectes all displayed ressources (only Visual).
        /// </summary>
        public void SelectAll()
        {
            this.browserDocument.SelectAll();
        }
        #endregion

        #region GetCaption()
        /// <summary>
        /// GetCaption, GetUniqueName and IsDoubleClickActiveNode answer only from the document, for
        /// a node that the tree supplies.
        /// </summary>
        public string GetCaption(ITreeNode node)
        {
            return this.browserDocument.GetCaption(node);
        }
        #endregion

        #region GetUniqueName()
        public string GetUniqueName(ITreeNode node)
        {
            return this.browserDocument.GetUniqueName(node);
        }
        #endregion
        #region IsDoubleClickActiveNode()
        public bool IsDoubleClickActiveNode(ITreeNode node)
        {
            return this.browserDocument.IsDoubleClickActiveNode(node);
        }
        #endregion
        #region ClearView()
        /// <summary>
        ///  Clero view with no updateing of model document.
        /// </summary>
        public void ClearView()
        {
            this.browserDocument.ClearView();
        }
        #endregion
        #region EnsureVisibilityOfFirstSelectedElement()
        /// <summary>
        /// Scroll the tree view to show the first selected element or the first marked branch.
        /// </summary>
        public void EnsureVisibilityOfFirstSelectedElement()
        {
            this.browserDocument.EnsureVisibilityOfFirstSelectedElement();
        }
        #endregion

        #region private treeMembers_BranchOpening
        /// <summary>
        /// Opening a branch is vetoed when BlockExpandCollapse is on, and only allowed openings
        /// reach the document.
        /// </summary>
        private void treeMembers_BranchOpening(object sender, QuaneRaControls.ListControlCancelEventArgs e)
        {
            //Event abbrechen falls nicht erlaubt
            if (this.browserDocument.BlockExpandCollapse)
            {
                // Flags the open as cancelled and returns early, so the document never sees the
                // node.
                e.CancelAction = true;
                return;
            }

            // The document gets the node only after the block check, so it sees only the openings
            // the tree will perform.
            this.browserDocument.BranchOpening(e.Node);
        }
        #endregion
        #region private treeMembers_NodeCheckStateChanged
        /// <summary>
        /// Every check and uncheck goes to the document, which is also where CheckedNodes is read
        /// from.
        /// </summary>
        private void treeMembers_NodeCheckStateChanged(object sender, QuaneRaControls.ListControlEventArgs e)
        {
            this.browserDocument.NodeCheckStateChanged(e.Node);
        }
        #endregion
        #region private treeMembers_NodeDoubleClicked
        /// <summary>
        /// The full event arguments go to the document. Any MemberBrowserNodeDoubleClick the
        /// document raises comes back through browserDocument_MemberBrowserNodeDoubleClick.
        /// </summary>
        private void treeMembers_NodeDoubleClicked(object sender, QuaneRaControls.ListControlEventArgs e)
        {
            this.browserDocument.NodeDoubleClicked(e);
        }
        #endregion
        #region private treeMembers_NodeDragging
        /// <summary>
        /// Drag events go to the document with their full arguments, so any drag handling happens
        /// there.
        /// </summary>
        private void treeMembers_NodeDragging(object sender, QuaneRaControls.ListControlDragEventArgs e)
        {
            browserDocument.NodeDragging(e);
        }
        #endregion
        #region private treeMembers_SelectionChanged
        /// <summary>
        /// Runs only while this handler is attached. browserDocument_EnableSelectionChanged can
        /// detach it, and then selection changes never reach the document.
        /// </summary>
        private void treeMembers_SelectionChanged(object sender, QuaneRaControls.ListControlEventArgs e)
        {
            browserDocument.SelectionChanged(e.Node);
        }
        #endregion

        /// <summary>
        /// Closing a branch can only be vetoed here. Unlike BranchOpening, the document is never
        /// told when a branch closes.
        /// </summary>
        private void treeMembers_BranchClosing(object sender, QuaneRaControls.ListControlCancelEventArgs e)
        {
            //Event abbrechen falls nicht erlaubt
            if (this.browserDocument.BlockExpandCollapse)
                e.CancelAction = true;
        }

        /// <summary>
        /// Key presses skip the document and go straight to MemberBrowserKeyDown, with this control
        /// as sender.
        /// </summary>
        private void treeMembers_KeyDown(object sender, KeyEventArgs e)
        {
            // With no subscribers the event is null and the key press is ignored.
            if (this.MemberBrowserKeyDown != null)
                this.MemberBrowserKeyDown(this, e);
        }

        /// <summary>
        /// Only the tree lines are turned off; the indent and root-item lines keep their current
        /// values until a load event restores the layout.
        /// </summary>
        private void browserDocument_CalculationError(object sender, EventArgs e)
        {
            // hide tree structure
            this.treeMembers.TreeLines = false;
        }

        /// <summary>
        /// Chooses the layout from Folder and ShowSubFolders. With a folder set, the tree form
        /// needs both a non-null Folders and ShowSubFolders; otherwise the list is flattened.
        /// Without a folder, ShowSubFolders true shows the tree, and false leaves the layout
        /// unchanged. For example, with Folder set, Folders null and ShowSubFolders true, the
        /// result is indent 0 and no lines.
        /// </summary>
        private void browserDocument_LoadAdHocReportsEvent(object sender, EventArgs e)
        {
            if (browserDocument.Folder != null)
            {
                if (browserDocument.Folder.Folders != null && browserDocument.ShowSubFolders)
                {
                    // show tree structure
                    this.treeMembers.Indent = 19;
                    this.treeMembers.TreeLines = true;
                    this.treeMembers.TreeLinesForRootItem = true;
                }
                else
                {
                    // hide tree structure
                    this.treeMembers.Indent = 0;
                    this.treeMembers.TreeLines = false;
                    this.treeMembers.TreeLinesForRootItem = false;
                }
            }
            else
            {
                // With no folder and ShowSubFolders false there is no else branch, so whatever
                // layout was in place is kept.
                if (browserDocument.ShowSubFolders)
                {
                    // show tree structure
                    this.treeMembers.Indent = 19;
                    this.treeMembers.TreeLines = true;
                    this.treeMembers.TreeLinesForRootItem = true;
                }
            }
        }

        /// <summary>
        /// Loading elements always restores the full tree layout. This undoes flattening by FindAll
        /// or the ad hoc report load, and the lines turned off by a calculation error.
        /// </summary>
        private void browserDocument_LoadElementsEvent(object sender, EventArgs e)
        {
            // show tree structure
            this.treeMembers.Indent = 19;
            this.treeMembers.TreeLines = true;
            this.treeMembers.TreeLinesForRootItem = true;
        }

        /// <summary>
        /// Lets the document switch the tree between selection modes, overriding the
        /// SelectionMode.One that the constructor sets.
        /// </summary>
        private void browserDocument_SetSelectionMode(object sender, SelectionMode selectionMode)
        {
            this.treeMembers.SelectionMode = selectionMode;
        }

        /// <summary>
        /// Attaches or detaches treeMembers_SelectionChanged. Removal works because a new delegate
        /// for the same method and target compares equal to the stored one.
        /// </summary>
        private void browserDocument_EnableSelectionChanged(object sender, bool value)
        {
            // Each true adds another subscription, so two trues in a row would pass each selection
            // change to the document twice. Calls must alternate true and false.
            if (value)
                this.treeMembers.SelectionChanged += new System.EventHandler<QuaneRaControls.ListControlEventArgs>(this.treeMembers_SelectionChanged);
            else
                this.treeMembers.SelectionChanged -= new System.EventHandler<QuaneRaControls.ListControlEventArgs>(this.treeMembers_SelectionChanged);
        }

        /// <summary>
        /// Copies the document's invert flag onto the tree, which does the visual inversion.
        /// </summary>
        private void browserDocument_InvertHierarchy(object sender, bool value)
        {
            this.treeMembers.InvertHierarchy = value;
        }

        /// <summary>
        /// Re-raised with this control as sender instead of the document, so subscribers see the
        /// browser. The event arguments pass through unchanged.
        /// </summary>
        private void browserDocument_MemberBrowserSelectionChanged(object sender, EventArgs e)
        {
            if (this.MemberBrowserSelectionChanged != null)
                this.MemberBrowserSelectionChanged(this, e);
        }

        /// <summary>
        /// The same relay for multiple selection, whose delegate carries only the sender.
        /// </summary>
        private void browserDocument_MemberBrowserMultipleSelectionChanged(object sender)
        {
            if (this.MemberBrowserMultipleSelectionChanged != null)
                this.MemberBrowserMultipleSelectionChanged(this);
        }

        /// <summary>
        /// The same relay for double clicks; nothing happens when no one has subscribed.
        /// </summary>
        private void browserDocument_MemberBrowserNodeDoubleClick(object sender, EventArgs e)
        {
            if (this.MemberBrowserNodeDoubleClick != null)
                this.MemberBrowserNodeDoubleClick(this, e);
        }
    }
}
