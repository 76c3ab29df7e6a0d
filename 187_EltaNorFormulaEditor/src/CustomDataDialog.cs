/*
 * Edits a collection of custom data entries (MDX or SQL text, XML, formulas, members) in a modal
 * dialog. The right panel shows one of three views: a text editor, a read-only XML viewer or an
 * entry list. The left panel holds up to three browsers (elements, variables, functions), chosen
 * from a toolbar; a double-click or drag in a browser inserts text through AddTextToResult into
 * whichever view is active. Assigning CustomDataCollection loads the entries through
 * InitializeDialogFormData. On an OK close, the Closing handler rebuilds the collection from the
 * editor or the list and validates it, then FormClosing checks list errors and the
 * OnValidateCustomData event. The SetStyle* methods change several flags between SuspendUpdate =
 * true and false, so the panel layout is refreshed once at the end.
 */
using System;
using System.Drawing;
using System.Text;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using QuaneRaControls;
using QuaneRa.Executor.ListObjectModel;
using Torvodex.Olap.ObjectModel;
using EltaNor.Controls;
using EltaNor.Common;
using EltaNor.ObjectModel.bridaLor;
using EltaNor.MdxEditor;

namespace EltaNor.FormulaEditor
{
    using ILevel = Torvodex.Olap.ObjectModel.ILevel;
    using System.Diagnostics;
    using QuateTo.Controls;
    using CustomParser = EltaNor.Common.IFormulaParser;

    public class CustomDataDialog :
        Form,
        EltaNor.Controls.ICustomDataDialog
    {
        /// <summary>
        /// UpdateRightPanel picks the mode from _showEditor and then _showXmlViewer, with the
        /// editor taking priority; when neither flag is set the list is shown.
        /// </summary>
        private enum EditorMode
        {
            MultipleListView,
            XmlViewer,
            MdxEditor
        }

        private const int GUIDlength = 45;

        /// <summary>
        /// Raised by CustomDataDialog_FormClosing only on an OK close whose list has no node
        /// errors; a handler that sets Valid to false cancels the close, and its ErrorMessage (or
        /// ERROR_NOVAR when empty) is shown.
        /// </summary>
        public event EventHandler<CustomDataValidationEventArgs> OnValidateCustomData;

        /// <summary>
        /// The single text editor shared by the MDX, SQL, formula and calculation styles;
        /// InitializeDialogFormData fills it and CustomDataDialog_Closing reads it back when
        /// _showEditor is set.
        /// </summary>
        ColouredMDXEditor mdxEditor;

        #region Controls

        /// <summary>
        /// Shows one node per entry, backed by _docMultipleTree; each node's UserData holds an
        /// STreeDataType with the entry type, unique name and display name.
        /// </summary>
        private ListViewTree listViewMultiple = null;
        /// <summary>
        /// Tree of MDX function categories and function names built once by InitFunctionTreeView
        /// from the StringsMDX resources.
        /// </summary>
        private ListViewTree functionsBrowser = null;

        private EltaNor.XMLViewer.XMLViewer xmlViewer;
        private EltaNor.Controls.ContextBrowser variablesBrowser;
        /// <summary>
        /// Document behind functionsBrowser, created once in InitFunctionTreeView.
        /// </summary>
        private ListDocTree _docFunctionTree;
        /// <summary>
        /// Document behind listViewMultiple; InitMultipleTreeView creates or empties it, and
        /// InitializeDialogFormData and AddTextToResult fill it.
        /// </summary>
        private ListDocTree _docMultipleTree;
        /// <summary>
        /// Reads the function counts, category captions and function names for the functions tree.
        /// </summary>
        private System.Resources.ResourceManager _mdxResourceManager;

        #endregion Controls

        #region Member Variables

        /// <summary>
        ///  The Count of the tabs currently enabled
        /// </summary>
        private int _enabledTabsCount = 0;
        /// <summary>
        /// Chooses the editor as the right panel; CustomDataDialog_Closing also uses it to decide
        /// whether results come from the editor text or from the list nodes.
        /// </summary>
        private bool _showEditor = false;
        /// <summary>
        /// Only takes effect while _showEditor is false, because UpdateRightPanel and OnShown test
        /// the editor flag first.
        /// </summary>
        private bool _showXmlViewer = false;
        /// <summary>
        /// When set, CustomDataDialog_Closing in editor mode accepts only text that starts with '='
        /// and resolves to a non-empty unique name.
        /// </summary>
        private bool _resultOnlyVar = false;

        protected IHierarchyBase _hierarchy;
        /// <summary>
        /// Passed to the parser in every ToUniqueName and ToCaption call, so formula resolution
        /// depends on the context assigned here.
        /// </summary>
        protected IContextObject _context;

        /// <summary>
        /// May be null when the parameterless constructor is used; InitializeDialogFormData and the
        /// EnabledTabVariables setter return early without it.
        /// </summary>
        private IApplicationConnection appConnection;
        /// <summary>
        /// Comes from the connection's FormulaParser unless the three-argument constructor replaces
        /// it; it is used without a null check wherever formulas are resolved.
        /// </summary>
        private CustomParser parser;

        // Define if the Editor or Multiple Boxes is Readonly
        private bool _readOnlyMode = false;

        // Define if is possible to enter multiple entries in the List
        // By default MultipleSelection is false this value will be update if we want access this property
        private bool _bMultipleSelection = false;

        // Define if ContextBrowser display or not all existing variables
        private bool _bShowAllVariables = true;

        // Define if ContextBrowser display or not elements of type CalculatedMember
        private bool _bShowCalculatedMembers = true;

        /// <summary>
        /// Created lazily by the CustomDataCollection getter or by CustomDataDialog_Closing, and in
        /// both places its Added event is wired to rebuild the dialog contents.
        /// </summary>
        private CustomDataCollection _customDataCollection;

        /// <summary>
        /// While true, UpdateLeftPanel and UpdateRightPanel return at once; the SuspendUpdate
        /// property applies both updates when it returns to false.
        /// </summary>
        private bool _suspendUpdate = false;
        /// <summary>
        /// This flag and the next two are each counted in _enabledTabsCount while true.
        /// </summary>
        private bool _tabFunctionsEnabled = false;
        private bool _tabVariablesEnabled = false;
        private bool _tabElementsEnabled = false;
        private ContextMenu contextMenu1;
        private MenuItem menuItem1;
        private MenuItem menuItem2;
        private MenuItem menuItem3;
        private SplitContainer container;
        private ToolStrip tsMain;
        private ToolStripButton tsbElements;
        private ToolStripButton tsbVariables;
        private Button buttonCancel;
        private Button buttonOK;
        private Panel panel1;
        private ElementPreview elementsBrowser;
        private ToolStripButton tsbFunctions;
        /// <summary>
        /// Control that had focus when the mouse was pressed on the split container; restored and
        /// cleared on mouse up.
        /// </summary>
        private Control _focused;

        #endregion

        #region Properties

        public IHierarchyBase Hierarchy
        {
            get { return _hierarchy; }
            // Passes the hierarchy to the elements browser and recalculates it at once, so each
            // assignment reloads the member view.
            set 
            { 
                _hierarchy = value;
                elementsBrowser.Hierarchy = value;
                elementsBrowser.Calculate();
            }
        }

        /// <summary>
        /// Kept in the variables browser's document rather than in a field of this class; setting
        /// it reloads that browser.
        /// </summary>
        public IReportContext LocalContext
        {
            get { return variablesBrowser.Document.LocalContext; }
            set 
            { 
                variablesBrowser.Document.LocalContext = value;
                variablesBrowser.Reload();
            }

        }
        /// <summary>
        /// Sets or gets the listContext existing in the system.
        /// </summary>
        public IContextObject Context
        {
            get { return _context; }
            // Stored both here and as the variables browser's StructureContext, then the browser
            // is reloaded so it shows the new context.
            set
            {
                _context = value;
                variablesBrowser.Document.StructureContext = _context;
                variablesBrowser.Reload();
            }
        }

        /// <summary>
        /// Determines if the ContextBrowser shows all the variables registered.
        /// </summary>
        public bool ShowAllVariables
        {
            get { return _bShowAllVariables; }
            set 
            { 
                _bShowAllVariables = value; 
            }
        }

        /// <summary>
        /// Determines if the ContextBrowser shows calculated members.
        /// </summary>
        public bool ShowCalculatedMembers
        {
            get { return _bShowCalculatedMembers; }
            set 
            { 
                _bShowCalculatedMembers = value; 
            }
        }


        /// <summary>
        /// Sets or gets MultipleSelection property. If MultipleSelection = true user can enter
        /// MultipleEntires in the ListBox else user only allow to enter a single Entrie.
        /// </summary>
        public bool MultipleSelection
        {
            get { return _bMultipleSelection; }
            set { _bMultipleSelection = value; }
        }

        /// <summary>
        /// Sets or gets CustomDataCollection which stores all available formulas
        /// </summary>
        public ICustomDataCollection CustomDataCollection
        {
            // The first read creates an empty collection, wires its Added event and runs
            // InitializeDialogFormData, which clears the list and editor when a connection exists.
            get
            {
                if (_customDataCollection == null)
                {
                    _customDataCollection = new CustomDataCollection();
                    _customDataCollection.Added += new DataAdded(_customDataCollection_Added);
                    InitializeDialogFormData();
                }

                return _customDataCollection;
            }
            set
            {
                // The value is cast to the concrete CustomDataCollection, so another
                // ICustomDataCollection implementation raises InvalidCastException; null is
                // accepted and makes InitializeDialogFormData return at once.
                _customDataCollection = (CustomDataCollection)value;
                InitializeDialogFormData();
            }
        }

        /// <summary>
        /// Acts only on real changes; a change from true to false runs UpdateLeftPanel then
        /// UpdateRightPanel, so flags set while suspended are applied in one pass.
        /// </summary>
        private bool SuspendUpdate
        {
            get { return _suspendUpdate; }
            set
            {
                if (_suspendUpdate != value)
                {
                    _suspendUpdate = value;
                    if (!_suspendUpdate)
                    {
                        UpdateLeftPanel();
                        UpdateRightPanel();
                    }
                }
            }
        }

        /// <summary>
        /// Changes _enabledTabsCount only when the flag really flips, which keeps the count equal
        /// to the number of enabled tabs; for example, enabling members and functions gives 2, so
        /// UpdateLeftPanel shows the toolbar.
        /// </summary>
        public bool EnabledTabMDXFunction
        {
            get { return _tabFunctionsEnabled; }
            set
            {
                if (_tabFunctionsEnabled != value)
                {
                    if (value)
                    {
                        _enabledTabsCount++;
                    }
                    else
                    {
                        _enabledTabsCount--;
                    }
                    _tabFunctionsEnabled = value;
                    UpdateLeftPanel();
                }
            }
        }

        /// <summary>
        /// Without a connection the setter does nothing, so the variables tab stays disabled and
        /// the tab count is unchanged; enabling it also reloads the variables browser.
        /// </summary>
        public bool EnabledTabVariables
        {
            get { return _tabVariablesEnabled; }
            set
            {
                if (appConnection == null)
                {
                    return;
                }

                if (_tabVariablesEnabled != value)
                {
                    if (value)
                    {
                        _enabledTabsCount++;
                    }
                    else
                    {
                        _enabledTabsCount--;
                    }
                    _tabVariablesEnabled = value;
                    UpdateLeftPanel();
                    if (value)
                    {
                        variablesBrowser.Reload();
                    }
                }
            }
        }

        /// <summary>
        /// When true, CustomDataDialog_Closing accepts after rebuilding the collection, skipping
        /// the unresolved-formula check; CustomDataDialog_FormClosing still checks list errors and
        /// raises OnValidateCustomData.
        /// </summary>
        public bool SkipInternalValidation { get; set; }

        public bool EnabledTabMembers
        {
            get { return _tabElementsEnabled; }
            set
            {
                if (_tabElementsEnabled != value)
                {
                    if (value)
                    {
                        _enabledTabsCount++;
                    }
                    else
                    {
                        _enabledTabsCount--;
                    }
                    _tabElementsEnabled = value;
                    UpdateLeftPanel();
                }
            }
        }

        /// <summary>
        /// Sets or gets max lentgh of editor
        /// </summary>
        public int MdxEditorMaxLength
        {
            get { return mdxEditor.MaxLength; }
            // Zero or negative values are ignored and keep the current limit; equal values skip
            // the assignment.
            set
            {
                if (value > 0)
                {
                    if (value != mdxEditor.MaxLength)
                    {
                        mdxEditor.MaxLength = value;
                    }
                }
            }
        }

        #endregion    

        /// <summary>
        /// Switches the right panel to the editor; if updates are suspended, the switch shows only
        /// when SuspendUpdate returns to false.
        /// </summary>
        public void ShowEditor()
        {
            if (_showEditor == false)
            {
                _showEditor = true;
            }
            UpdateRightPanel();
        }

        /// <summary>
        /// Selects the list view and sets whether it keeps several entries; if _showXmlViewer was
        /// set earlier, UpdateRightPanel shows the XML viewer instead.
        /// </summary>
        public void ShowListBox(bool MultipleEdit)
        {
            if (_showEditor == true || _bMultipleSelection != MultipleEdit)
            {
                _bMultipleSelection = MultipleEdit;
                _showEditor = false;
            }
            UpdateRightPanel();
        }

        /// <summary>
        /// Sets the behavior when user interacts with the editor 
        /// </summary>
        /// <param name="readOnly">Determines if the Editor should be in readonly or Edit mode.</param>
        public void SetStyleEditor(bool readOnly)
        {
            // Word wrap follows the read-only flag, so read-only text wraps and editable text does
            // not.
            _readOnlyMode = readOnly;
            mdxEditor.ReadOnly = _readOnlyMode;
            mdxEditor.WordWrap = _readOnlyMode;
            // Setting SuspendUpdate to true and then false always ends in one UpdateLeftPanel and
            // UpdateRightPanel pass, whether or not updates were already suspended.
            SuspendUpdate = true;
            _showEditor = true;
            SuspendUpdate = false;
        }


        /// <summary>
        /// Sets the Caption of the form and determines if the Editor should be in readonly or Edit mode.
        /// </summary>
        /// <param name="readOnly">Determines if the Editor should be in readonly or Edit mode.</param>
        public void SetStyleMDXEditor(bool readOnly)
        {
            // Same as SetStyleEditor, and also sets a read-only or editable MDX caption.
            _readOnlyMode = readOnly;
            if (_readOnlyMode)
            {
                this.Text = EltaNor.FormulaEditor.Resources.Strings.READONLY_MDX_DEFINITION;
            }
            else
            {
                this.Text = EltaNor.FormulaEditor.Resources.Strings.EDIT_CUSTOM_MDX;
            }
            mdxEditor.ReadOnly = _readOnlyMode;
            mdxEditor.WordWrap = _readOnlyMode;
            SuspendUpdate = true;
            _showEditor = true;
            SuspendUpdate = false;
        }

        public void SetStyleSQLEditor(bool readOnly)
        {
            // Uses the same editor control as the MDX styles; only the caption differs.
            _readOnlyMode = readOnly;
            if (_readOnlyMode)
            {
                this.Text = EltaNor.FormulaEditor.Resources.Strings.READONLY_SQL_DEFINITION;
            }
            else
            {
                this.Text = EltaNor.FormulaEditor.Resources.Strings.EDIT_CUSTOM_SQL;
            }
            mdxEditor.ReadOnly = _readOnlyMode;
            mdxEditor.WordWrap = _readOnlyMode;
            SuspendUpdate = true;
            _showEditor = true;
            SuspendUpdate = false;
        }

        /// <summary>
        /// Clears _showEditor so the XML viewer wins in UpdateRightPanel; _readOnlyMode is not
        /// changed here.
        /// </summary>
        public void SetStyleXmlViewer()
        {
            this.Text = EltaNor.FormulaEditor.Resources.Strings.READONLY_XML_DEFINITION;
            SuspendUpdate = true;
            _showEditor = false;
            _showXmlViewer = true;
            SuspendUpdate = false;
        }

        /// <summary>
        /// Sets all necessary information and the behavior when user just edit variables.
        /// </summary>
        /// <param name="listContext">Existing listContext in the system.</param>
        /// <param name="MultipleEdit">Sets if the customDataDialog should be use in
        ///                            MultipleSelection or SingleSelection mode.</param>
        public void SetStyleVariable(IContextObject listContext, bool MultipleEdit)
        {
            // EnabledTabVariables is set while updates are suspended, so its UpdateLeftPanel call
            // is postponed; without a connection the tab stays off and the left panel collapses
            // when no other tab is enabled.
            this.Text = EltaNor.FormulaEditor.Resources.Strings.EDIT_FORMULA;
            _bMultipleSelection = MultipleEdit;
            SuspendUpdate = true;
            EnabledTabVariables = true;
            _showEditor = false;
            Context = listContext;
            SuspendUpdate = false;
        }

        /// <summary>
        /// Sets all necessary information and the behavior when user want to edit formulas
        /// and variables.
        /// </summary>
        /// <param name="listContext">Existing listContext in the system.</param>

        public void SetStyleMDXEditing(IContextObject listContext, IHierarchy hierarchy)
        {
            // Enables all three browser tabs; UpdateLeftPanel checks elements first, so the
            // elements browser is the one shown at the start.
            this.Text = EltaNor.FormulaEditor.Resources.Strings.EDIT_CUSTOM_MDX;
            SuspendUpdate = true;
            EnabledTabVariables = true;
            EnabledTabMembers = true;
            EnabledTabMDXFunction = true;
            _showEditor = true;
            Context = listContext;
            Hierarchy = hierarchy;
            SuspendUpdate = false;
        }

        /// <summary>
        /// Sets all necessary information and the behavior when user want to edit formulas
        /// and variables.
        /// </summary>
        /// <param name="calculation">Existing calculation in the system.</param>

        public void SetStyleCalculation(ICalculation calculation)
        {
            // The calculation must not be null because its Hierarchy is read; the variables tab is
            // not enabled by this style.
            this.Text = EltaNor.FormulaEditor.Resources.Strings.EDIT_CALCULATION;
            SuspendUpdate = true;
            EnabledTabMembers = true;
            EnabledTabMDXFunction = true;
            _showEditor = true;
            Hierarchy = calculation.Hierarchy;
            SuspendUpdate = false;
        }

        /// <summary>
        /// Sets the caption of the customDataDialog
        /// </summary>
        /// <param name="text">The Caption that will be displayed in the customDataDialog.</param>
        public void SetEditCaption(string text)
        {
            // Places the given text into the EditValueCaption format string from the resources.
            this.Text = string.Format(EltaNor.FormulaEditor.Resources.Strings.EditValueCaption, text);
        }

        /// <summary>
        /// Determines if the result of the dialog must be a variable
        /// </summary>
        public bool ResultMustBeVariable
        {
            // Read by CustomDataDialog_Closing only in editor mode.
            get { return _resultOnlyVar; }
            set { _resultOnlyVar = value; }
        }


        /// <summary>
        /// Builds the dialog without a connection, which leaves the parser null and the variables
        /// tab unavailable.
        /// </summary>
        public CustomDataDialog()
            : this(null)
        {
        }

        public CustomDataDialog(IApplicationConnection connection)
            : base()
        {
            appConnection = connection;
            // The parser comes from the connection's parent; with no connection it stays null
            // until the three-argument constructor sets one.
            parser = (appConnection != null) ? appConnection.Parent.FormulaParser : null;

            // Must run before the browser setup below, because it creates the browsers, editors
            // and toolbar.
            InitializeComponent();   
            

            // Formats the calls of the FormulaEditor
            variablesBrowser.ApplicationConnection = appConnection;                            // initializes the contextBrowser
            // Shows every context structure kind except custom attributes, by clearing that flag
            // from All.
            variablesBrowser.Document.StructureMode = ContextStructureMode.All & ~ContextStructureMode.CustomAttribute;
            variablesBrowser.SelectionMode = SelectionMode.One;

            elementsBrowser.ApplicationContext = (appConnection != null) ? appConnection.Parent : null;
            elementsBrowser.ApplicationConnection = appConnection;
            elementsBrowser.DialogMode = true;

            // Creates _docMultipleTree, which InitializeDialogFormData and AddTextToResult use
            // without a null check.
            InitMultipleTreeView();
            InitFunctionTreeView();
            // Overrides the TopMost = true set in InitializeComponent.
            TopMost = false;

            mdxEditor.HideSelection = false;

            // Clicking or dragging the splitter can take focus; these handlers give it back to the
            // control that had it.
            this.container.MouseDown += new MouseEventHandler(_splitContainer_MouseDown);
            this.container.MouseUp += new MouseEventHandler(_splitContainer_MouseUp);

            ToolStripImageListAssigner.AssignImageListSingleton(this.tsMain);
            tsMain.Renderer = new BrowsersToolStripRenderer();
            // Button icons come from the shared image list assigned on the line above.
            tsbElements.ImageIndex = (int)QuaneRaControls.SharedList.ListImages.Dimension;
            tsbVariables.ImageIndex = (int)QuaneRaControls.SharedList.ListImages.Variable;
            tsbFunctions.ImageIndex = (int)QuaneRaControls.SharedList.ListImages.Method;

            // Double-clicks and drags in the browsers feed AddTextToResult or
            // variablesBrowser_NodeDragging.
            this.variablesBrowser.ActiveItemDoubleClick += new EventHandler(OnEventVariablesBrowserActiveItemDoubleClick);
            this.variablesBrowser.NodeDragging += new EventHandler<ListControlDragEventArgs>(variablesBrowser_NodeDragging);
            this.elementsBrowser.ElementDoubleClick += new EventHandler(OnEventElementDoubleClick);
            
            // A FormsManager is created for this form with a key built from the registry root and
            // short version; the object is not stored in a field.
            if (connection != null)
            {
                IApplicationInfo info = connection.Parent.ApplicationInfo;
                FormsManager fm = new FormsManager(this, info.RegistryRoot + info.ShortVersion); 
            }
        }

        /// <summary>
        /// Runs the connection constructor first, then replaces the parser it chose, so the given
        /// parser is used even when the connection is null.
        /// </summary>
        public CustomDataDialog(IApplicationConnection connection, CustomParser customParser)
            :this(connection)
        {
            parser = customParser;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }        

        #region Windows Form Designer generated code
        /// <summary>
        /// Designer layout: Panel1 holds the three browsers and Panel2 holds the list, editor and
        /// XML viewer, all present at once; UpdateCurrentBrowser and UpdateRightPanel later choose
        /// which one is visible. OK and Cancel set the dialog result, and both Closing and
        /// FormClosing are subscribed for validation.
        /// </summary>
        private void InitializeComponent()
        {
           System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CustomDataDialog));
            this.container = new System.Windows.Forms.SplitContainer();
            this.elementsBrowser = new EltaNor.Controls.ElementPreview();
            this.variablesBrowser = new EltaNor.Controls.ContextBrowser();
            this.functionsBrowser = new ListViewTree();
            this.listViewMultiple = new ListViewTree();
            this.mdxEditor = new EltaNor.MdxEditor.ColouredMDXEditor();
            this.contextMenu1 = new System.Windows.Forms.ContextMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.xmlViewer = new EltaNor.XMLViewer.XMLViewer();
            this.tsMain = new System.Windows.Forms.ToolStrip();
            this.tsbElements = new System.Windows.Forms.ToolStripButton();
            this.tsbVariables = new System.Windows.Forms.ToolStripButton();
            this.tsbFunctions = new System.Windows.Forms.ToolStripButton();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.container)).BeginInit();
            this.container.Panel1.SuspendLayout();
            this.container.Panel2.SuspendLayout();
            this.container.SuspendLayout();
            this.tsMain.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // container
            // 
           resources.ApplyResources(this.container, "container");
            this.container.Name = "container";
            // 
            // container.Panel1
            // 
           this.container.Panel1.BackColor = System.Drawing.SystemColors.Control;
            this.container.Panel1.Controls.Add(this.elementsBrowser);
            this.container.Panel1.Controls.Add(this.variablesBrowser);
            this.container.Panel1.Controls.Add(this.functionsBrowser);
            // 
            // container.Panel2
            // 
            this.container.Panel2.Controls.Add(this.listViewMultiple);
            this.container.Panel2.Controls.Add(this.mdxEditor);
            this.container.Panel2.Controls.Add(this.xmlViewer);
            // 
            // elementsBrowser
            // 
           this.elementsBrowser.AllowToolbar = false;
           this.elementsBrowser.ApplicationConnection = null;
           this.elementsBrowser.DialogMode = false;
           this.elementsBrowser.Hierarchy = null;
           this.elementsBrowser.Level = null;
           this.elementsBrowser.List = null;
            resources.ApplyResources(this.elementsBrowser, "elementsBrowser");
            this.elementsBrowser.Name = "elementsBrowser";
           this.elementsBrowser.Recalculable = false;
           this.elementsBrowser.SelectionMode = System.Windows.Forms.SelectionMode.One;
           this.elementsBrowser.SuspendReload = false;
            // 
            // variablesBrowser
            // 
           resources.ApplyResources(this.variablesBrowser, "variablesBrowser");
           this.variablesBrowser.Name = "variablesBrowser";
            // 
            // functionsBrowser
            // 
           this.functionsBrowser.Caption = false;
            resources.ApplyResources(this.functionsBrowser, "functionsBrowser");
            this.functionsBrowser.Name = "functionsBrowser";
           this.functionsBrowser.NodeDragging += new System.EventHandler<QuaneRaControls.ListControlDragEventArgs>(this.listViewFunctions_NodeDragging);
            this.functionsBrowser.DoubleClick += new System.EventHandler(this.listViewFunctions_DoubleClick);
            // 
            // listViewMultiple
            // 
           this.listViewMultiple.Caption = false;
            resources.ApplyResources(this.listViewMultiple, "listViewMultiple");
            this.listViewMultiple.Name = "listViewMultiple";
           this.listViewMultiple.NodeEditing += new System.EventHandler<QuaneRaControls.ListControlTreeCancelEventArgs>(this.listViewMultiple_NodeEditing);
           this.listViewMultiple.ValidateNodeChange += new System.EventHandler<QuaneRaControls.ListControlValidateEventArgs>(this.listViewMultiple_ValidateNodeChange);
            // 
            // mdxEditor
            // 
           this.mdxEditor.AcceptsReturn = true;
           this.mdxEditor.AllowDrop = true;
           this.mdxEditor.CausesValidation = false;
           this.mdxEditor.ContextMenu = this.contextMenu1;
           this.mdxEditor.DetectUrls = false;
           this.mdxEditor.FunctionsColor = System.Drawing.Color.FromArgb(192, 0, 0);
           this.mdxEditor.HideSelection = false;
           this.mdxEditor.IdentifiersColor = System.Drawing.SystemColors.ControlText;
           this.mdxEditor.KeywordsColor = System.Drawing.Color.Blue;
            resources.ApplyResources(this.mdxEditor, "mdxEditor");
            this.mdxEditor.Name = "mdxEditor";
           this.mdxEditor.NumbersColor = System.Drawing.SystemColors.ControlText;
           this.mdxEditor.PropertiesColor = System.Drawing.Color.FromArgb(192, 0, 0);
           this.mdxEditor.SymbolsColor = System.Drawing.SystemColors.ControlText;
           this.mdxEditor.DragDrop += new System.Windows.Forms.DragEventHandler(this.colouredMDXEditor1_DragDrop);
           this.mdxEditor.DragEnter += new System.Windows.Forms.DragEventHandler(this.colouredMDXEditor1_DragEnter);
            // 
            // contextMenu1
            // 
            this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem1,
            this.menuItem2,
            this.menuItem3});
            this.contextMenu1.Popup += new System.EventHandler(this.contextMenu1_Popup);
            // 
            // menuItem1
            // 
           this.menuItem1.Index = 0;
            resources.ApplyResources(this.menuItem1, "menuItem1");
           this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
            // 
            // menuItem2
            // 
           this.menuItem2.Index = 1;
            resources.ApplyResources(this.menuItem2, "menuItem2");
           this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
            // 
            // menuItem3
            // 
           this.menuItem3.Index = 2;
            resources.ApplyResources(this.menuItem3, "menuItem3");
           this.menuItem3.Click += new System.EventHandler(this.menuItem3_Click);
            // 
            // xmlViewer
            // 
           this.xmlViewer.ColorAttribute = System.Drawing.Color.Red;
           this.xmlViewer.ColorAttributeText = System.Drawing.Color.Blue;
           this.xmlViewer.ColorCdata = System.Drawing.Color.Black;
           this.xmlViewer.ColorComment = System.Drawing.Color.Gray;
           this.xmlViewer.ColorSymbol = System.Drawing.Color.Blue;
           this.xmlViewer.ColorTag = System.Drawing.Color.Maroon;
           this.xmlViewer.ColorTagText = System.Drawing.Color.Black;
           this.xmlViewer.IndetTags = true;
            resources.ApplyResources(this.xmlViewer, "xmlViewer");
            this.xmlViewer.Name = "xmlViewer";
            // 
            // tsMain
            // 
            this.tsMain.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbElements,
            this.tsbVariables,
            this.tsbFunctions});
            resources.ApplyResources(this.tsMain, "tsMain");
            this.tsMain.Name = "tsMain";
            this.tsMain.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            // 
            // tsbElements
            // 
            resources.ApplyResources(this.tsbElements, "tsbElements");
            this.tsbElements.Margin = new System.Windows.Forms.Padding(2, 1, 0, 2);
            this.tsbElements.Name = "tsbElements";
            this.tsbElements.Click += new System.EventHandler(this.OnShowBrowserButtonClicked);
            // 
            // tsbVariables
            // 
            resources.ApplyResources(this.tsbVariables, "tsbVariables");
            this.tsbVariables.Margin = new System.Windows.Forms.Padding(2, 1, 0, 2);
            this.tsbVariables.Name = "tsbVariables";
            this.tsbVariables.Click += new System.EventHandler(this.OnShowBrowserButtonClicked);
            // 
            // tsbFunctions
            // 
            resources.ApplyResources(this.tsbFunctions, "tsbFunctions");
            this.tsbFunctions.Margin = new System.Windows.Forms.Padding(2, 1, 0, 2);
            this.tsbFunctions.Name = "tsbFunctions";
            this.tsbFunctions.Click += new System.EventHandler(this.OnShowBrowserButtonClicked);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
           this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
           this.buttonCancel.Click += new System.EventHandler(this.Cancel_Click);
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
           this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Name = "buttonOK";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.buttonOK);
            this.panel1.Controls.Add(this.buttonCancel);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // CustomDataDialog
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.container);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.tsMain);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CustomDataDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.TopMost = true;
            this.Closing += new System.ComponentModel.CancelEventHandler(this.CustomDataDialog_Closing);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CustomDataDialog_FormClosing);
            this.Resize += new System.EventHandler(this.CustomDataDialog_Resize);
            this.container.Panel1.ResumeLayout(false);
            this.container.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.container)).EndInit();
            this.container.ResumeLayout(false);
            this.tsMain.ResumeLayout(false);
            this.tsMain.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion


        /// <summary>
        /// Inicialize the Function Tree and all children.
        /// </summary>
        private void InitFunctionTreeView()
        {
            // Each row gives three resource keys: the number of functions, the category caption
            // and the prefix of the numbered function-name keys.
            string[,] resourceInteger = {
                {"numberOfArrayFunctions", "strCategoryArray", "strArray"},
                {"numberOfDimensionFunctions", "strCategoryDimension", "strDimension"},
                {"numberOfHierarchyFunctions", "strCategoryHierarchy", "strHierarchy" },
                { "numberOfLevelFunctions", "strCategoryLevel", "strLevel"},
                { "numberOfLogicalFunctions", "strCategoryLogical", "strLogical" },
                { "numberOfMemberFunctions", "strCategoryMember", "strMember"},
                { "numberOfNumericalFunctions", "strCategoryNumeric", "strNumeric" },
                {"numberOfOtherFunctions", "strCategoryOther", "strOther"},
                { "numberOfSetFunctions", "strCategorySet", "strSet" },
                {"numberOfStringFunctions", "strCategoryString", "strString"},
                {"numberOfTupleFunctions", "strCategoryTuple", "strTuple" }
            };

            _mdxResourceManager = new System.Resources.ResourceManager("EltaNor.FormulaEditor.Resources.StringsMDX",
                                                        typeof(CustomDataDialog).Assembly);

            // Edit-mode document with no columns beyond the default, set as the tree's document
            // before nodes are added.
            _docFunctionTree = new ListDocTree(DocDataMode.Edit, 0);
            functionsBrowser.UsedDocument = _docFunctionTree;
            // en-US number formatting makes "d2" produce the same two ASCII digits in every UI
            // culture, so the resource keys match.
            System.Globalization.NumberFormatInfo NInfo = new System.Globalization.CultureInfo("en-US", false).NumberFormat;

            for (int FunctionNode = 0; FunctionNode < resourceInteger.GetLength(0); FunctionNode++)
            {
                string str = null, resName = null, strCategory = null;
                // Convert.ToInt32 of a null string returns 0, so a missing count key gives an
                // empty category instead of an exception.
                int numberOfFunctions = Convert.ToInt32(_mdxResourceManager.GetString(resourceInteger[FunctionNode, 0]));
                
                strCategory = _mdxResourceManager.GetString(resourceInteger[FunctionNode, 1]);
                // Category nodes use the method icon for all four states, while function nodes
                // below use the dimension icon.
                ITreeNodeExt itnCategory = (ITreeNodeExt)functionsBrowser.UsedDocument.RootNode.AddChild(strCategory);
                itnCategory.StandardIcon = (int)QuaneRaControls.SharedList.ListImages.Method;
                itnCategory.HighlightIcon = (int)QuaneRaControls.SharedList.ListImages.Method;
                itnCategory.OpenedIcon = (int)QuaneRaControls.SharedList.ListImages.Method;
                itnCategory.OpenedHighlightIcon = (int)QuaneRaControls.SharedList.ListImages.Method;

                // Keys are numbered from 1; for example, prefix "strArray" and item 3 give the key
                // "strArray03", and items past 99 get three digits.
                for (int functionItem = 1; functionItem <= numberOfFunctions; functionItem++)
                {
                    resName = resourceInteger[FunctionNode, 2] + functionItem.ToString("d2", NInfo);
                    str = _mdxResourceManager.GetString(resName);
                    ITreeNodeExt itn = (ITreeNodeExt)itnCategory.AddChild(str);
                    itn.StandardIcon = (int)QuaneRaControls.SharedList.ListImages.Dimension;
                    itn.HighlightIcon = (int)QuaneRaControls.SharedList.ListImages.Dimension;
                    itn.OpenedIcon = (int)QuaneRaControls.SharedList.ListImages.Dimension;
                    itn.OpenedHighlightIcon = (int)QuaneRaControls.SharedList.ListImages.Dimension;
                }
            }
        }

        /// <summary>
        /// Inicialize the Multiple List and all children.
        /// </summary>
        private void InitMultipleTreeView()
        {
            // The same document is reused and emptied on later calls, so listViewMultiple keeps
            // its document reference.
            if (_docMultipleTree == null)
            {
                _docMultipleTree = new ListDocTree(DocDataMode.Edit, 0);
            }
            else
            {
                _docMultipleTree.RemoveAll();
            }

            // Selection edit mode; listViewMultiple_NodeEditing still blocks editing of member
            // nodes.
            _docMultipleTree.NodeEditMode = EditMode.Selection;

            this.listViewMultiple.UsedDocument = _docMultipleTree;
            this.listViewMultiple.FitLastColumn = true;
            this.listViewMultiple.HorizontalScrollBar = false;
        }


        /// <summary>
        /// Inicialize the Dialog
        /// </summary>
        private void InitializeDialogFormData()
        {
            // Does nothing until both a collection and a connection exist; after that, each call
            // rebuilds the list and editor from every entry.
            if (_customDataCollection == null)
            {
                return;
            }

            if (appConnection == null)
            {
                return;
            }
            // The list is rebuilt from the collection on every call, which includes every Added
            // event. Editor text is cleared first, so each call rebuilds the entries once.
            _docMultipleTree.RemoveAll();
            mdxEditor.Text = "";
            bool bFoundViewer = false;
            for (int counter = 0; counter < _customDataCollection.Count; counter++)
            {
                CustomData customData = (CustomData)_customDataCollection[counter];

                // Attribute formulas get their missing half from the other through the parser:
                // empty ID with text gives ID = ToUniqueName(Text), empty text with ID gives Text
                // = ToCaption(ID), and neither gives two empty strings. These values are written
                // back into the collection's entries.
                if (customData.Type == CustomDataType.AttributeFormula)
                {
                    if((customData.ID == null) || (customData.ID.Length == 0))
                    {
                        if((customData.Text != null) && (customData.Text.Length > 0))
                        {
                            customData.ID = parser.ToUniqueName(customData.Text, _context);
                        }
                        else
                        {
                            customData.ID = "";
                        }
                    }

                    if((customData.Text == null) || (customData.Text.Length == 0))
                    {
                        if((customData.ID != null) && (customData.ID.Length > 0))
                        {
                            customData.Text = parser.ToCaption(customData.ID, _context);
                        }
                        else
                        {
                            customData.Text = "";
                        }
                    }
                }

                // Every entry's text, whatever its type, is appended with a newline; for example,
                // entries "A" and "B" give editor text "A\nB\n".
                mdxEditor.Text += customData.Text +"\n";

                if (customData.Type == CustomDataType.XML)
                {
                    // With several XML entries, the viewer ends up showing the last one.
                    xmlViewer.SetXmlDocument(customData.Text);
                    bFoundViewer = true;
                }
                else if (customData.Type == CustomDataType.MDX)
                {
                    bFoundViewer = true;
                }

                // MDX entries appear only in the editor; every other entry with non-null ID and
                // text becomes a list node carrying its type and names.
                if (customData.Type != CustomDataType.MDX)
                {
                    if ((customData.ID != null) && (customData.Text != null))
                    {
                        ITreeNodeExt itn = (ITreeNodeExt)listViewMultiple.UsedDocument.RootNode.AddChild(customData.Text);
                        STreeDataType tmpData;

                        tmpData.dataType = customData.Type;
                        tmpData.strUniqueName = customData.ID;
                        tmpData.strDisplayName = customData.Text;
                        itn.UserData = tmpData;
                    }
                }
            }

            // When any XML or MDX entry is present, Cancel is hidden, OK takes its place and
            // becomes the CancelButton, so Escape also closes with an OK result.
            if (bFoundViewer)
            {
                this.buttonOK.Location = this.buttonCancel.Location;
                this.buttonCancel.Visible = false;
                this.CancelButton = this.buttonOK;
            }


            // Selecting the whole text lets the first inserted item replace it; AddTextToResult
            // treats a full selection like an empty editor when deciding on the '=' prefix.
            mdxEditor.SelectionStart = 0;
            mdxEditor.SelectionLength = mdxEditor.Text.Length;

            // Formula nodes are validated only when the list is the active view.
            if (!_showEditor)
            {
                CheckListViewMultipleFormulas();
            }

            // All three right-panel views fill the panel; only visibility tells them apart.
            mdxEditor.Dock = DockStyle.Fill;
            xmlViewer.Dock = DockStyle.Fill;
            listViewMultiple.Dock = DockStyle.Fill;

        }

        /// <summary>
        /// Sets the focus in the visible container at showing time
        /// </summary>

        protected override void OnShown(System.EventArgs e)
        {
            // Gives focus to the visible editor or XML viewer; the list gets no explicit focus.
            base.OnShown (e);

            if (_showEditor)
            {
                mdxEditor.Focus();
            }
            else if (_showXmlViewer)
            {
                xmlViewer.Focus();
            }
        }

        /// <summary>
        /// Turns the visible editor text or list nodes back into the collection and rejects
        /// unresolved formulas by cancelling the close.
        /// </summary>
        private void CustomDataDialog_Closing(object sender, CancelEventArgs e)
        {
            // A Cancel result leaves the collection unchanged.
            if (DialogResult == DialogResult.Cancel)
            {
                // nothing to save
                return;
            }

            // Read-only mode accepts without rebuilding the collection, so the entries stay as
            // they were loaded.
            if (_readOnlyMode)
            {
                this.DialogResult = DialogResult.OK;
                return;
            }


            // Set CustomDataCollection to return
            bool varResult = false;

            // The same collection object is reused and cleared, so references held by the caller
            // see the new entries.
            if (_customDataCollection == null)
            {
                _customDataCollection = new CustomDataCollection();
                _customDataCollection.Added += new DataAdded(_customDataCollection_Added);
            }
            else
            {
                _customDataCollection.Clear();
            }

            // Events are switched off while the collection is rebuilt, because each Added event
            // calls InitializeDialogFormData, which would clear the list and rewrite the editor
            // text while it is being read.
            _customDataCollection.FireEvent = false;

            // Editor mode turns the whole text into one entry: MDX by default, or an attribute
            // formula when the first non-blank character is '='.
            if (_showEditor)
            {
                CustomData tmpData = new CustomData();
                int FirstNonEmptyCharacter = 0;
                tmpData.Type = CustomDataType.MDX;

                if (mdxEditor.Text.Length > 0)
                {
                    // Determine if first char is '=' <=> attributeFormula
                    while (mdxEditor.Text.Length > FirstNonEmptyCharacter && (mdxEditor.Text[FirstNonEmptyCharacter] == ' ' || mdxEditor.Text[FirstNonEmptyCharacter] == '\t' || mdxEditor.Text[FirstNonEmptyCharacter] == '\n'))
                    {
                        FirstNonEmptyCharacter++;
                    }

                    if (mdxEditor.Text.Length > FirstNonEmptyCharacter && mdxEditor.Text[FirstNonEmptyCharacter] == '=')
                    {
                        tmpData.Type = CustomDataType.AttributeFormula;
                        // The unique name is resolved from the whole editor text, including
                        // leading blanks and the '='.
                        tmpData.ID = parser.ToUniqueName(mdxEditor.Text, _context);
                    }
                }

                tmpData.Text = mdxEditor.Text;
                _customDataCollection.Add(tmpData);
                // varResult marks a rejection: with ResultMustBeVariable set, plain MDX text or a
                // formula that resolves to an empty or null ID fails.
                varResult = _resultOnlyVar && (tmpData.Type != CustomDataType.AttributeFormula || tmpData.ID == "" || tmpData.ID == null);
            }
            else
            {
                // List mode makes one entry per top-level node, using the node's current text
                // because the user may have edited it.
                INodeCollection nodes = _docMultipleTree.RootNode.GetChilds(false);
                if (nodes != null)
                {
                    for (int i = 0; i < nodes.Count; i++)
                    {
                        ITreeNodeExt temp = (ITreeNodeExt)nodes[i];
                        if (temp != null)
                        {
                            // Every node added by this class stores an STreeDataType, which this
                            // unboxing cast relies on.
                            STreeDataType tempStruct = (STreeDataType)temp.UserData;
                            CustomData tmpData= new CustomData();
                            tmpData.Type = tempStruct.dataType;

                            // Formulas are resolved again from the edited text; other types keep
                            // their stored unique name, or fall back to the node text when it is
                            // empty.
                            if ((tmpData.Type == CustomDataType.Formula) || (tmpData.Type == CustomDataType.AttributeFormula))
                            {
                                tmpData.ID = parser.ToUniqueName(temp.Text, _context);
                                tmpData.Text = temp.Text;
                            }
                            else
                            {
                                tmpData.Text = temp.Text;
                                tmpData.ID = string.IsNullOrEmpty(tempStruct.strUniqueName) ? temp.Text : tempStruct.strUniqueName;
                            }

                            _customDataCollection.Add(tmpData);
                        }
                    }
                }
            }

            _customDataCollection.FireEvent = true;

            // Accepts without the unresolved-formula check below.
            if (SkipInternalValidation)
            {
                this.DialogResult = DialogResult.OK;
                return;
            }

            // Any attribute formula whose ID resolved to empty rejects the whole result, even when
            // ResultMustBeVariable is off.
            if (!varResult)
            {
                foreach (CustomData cdTmp in _customDataCollection.Datas)
                {
                    if (cdTmp.Type == CustomDataType.AttributeFormula && string.IsNullOrEmpty(cdTmp.ID))
                    {
                        varResult = true;
                        break;
                    }
                }
            }

            if (varResult)
            {
                // Shows an information message and cancels, so the dialog stays open for
                // corrections.
                appConnection.Parent.Messages.Information(EltaNor.FormulaEditor.Resources.Strings.Message_Formula_Contains_Errors);
                e.Cancel = true;
                return;
            }
            this.DialogResult = DialogResult.OK;
        }

        private void Cancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }


        /// <summary>
        /// AddTextToResult at DoubleClick of the the functionBrowser
        /// </summary>
        private void listViewFunctions_DoubleClick(object sender, System.EventArgs e)
        {
            // Only leaf nodes with text are inserted; double-clicking a category does nothing.
            ITreeNode itn = functionsBrowser.UsedDocument.GetSelection().ActiveNode;

            // Just add the function Text if it is not a parent node
            if (itn != null && !itn.IsParent && !string.IsNullOrEmpty(itn.Text))
            {
                // Function text is used as both display and unique name, with MDX type, so no '='
                // is added.
                this.AddTextToResult(itn.Text, itn.Text, CustomDataType.MDX);
            }
        }

        private string RemoveEqual(string text)
        {
            if (text.Length > 1)
            {
                return text.Substring(1, text.Length - 1);
            }
            return text;
        }

        private string RemoveGUID(string text)
        {
            if (text.Length > GUIDlength)
            {
                // First GUID Characther consume the first GUIDLength
                return text.Substring(GUIDlength, text.Length - GUIDlength);
            }
            return text;
        }

        /// <summary>
        /// AddTextToResult at DoubleClick of the the MemberBrowser
        /// </summary>
        private void OnEventElementDoubleClick(object sender, System.EventArgs e)
        {
            // A null selection is ignored; otherwise the caption is the display name and the value
            // is the unique name.
            TypedString member = elementsBrowser.SelectedElement;
            if (member == null)
            {
                return;
            }

            // As a member, the unique value goes into the editor and the caption goes into the
            // list.
            this.AddTextToResult(member.Caption, member.Value, CustomDataType.Member);
        }
        /// <summary>
        /// AddTextToResult method. If using multiple selection will save one formula
        /// and element per node in the ListView. If just one selection will save one formula
        /// or element per dialog.
        /// </summary>
        /// <param name="strDisplayName">The formula caption that user sees.</param>
        /// <param name="strUniqueName">Real formula.</param>
        /// <param name="dataType"></param>
        private void AddTextToResult(string strDisplayName, string strUniqueName, CustomDataType dataType)
        {
            // In editor mode the text replaces the current selection; for a formula, '=' is added
            // only when the editor is empty, blank or fully selected. For example, double-clicking
            // variable Sales in an empty editor inserts "=Sales.Text".
            if (_showEditor)
            {
                if (dataType == CustomDataType.Formula)
                {
                    if (
                        string.IsNullOrEmpty(mdxEditor.Text)
                        ||
                        (
                        (mdxEditor.SelectedText.Length == mdxEditor.Text.Length)
                        ||
                        (mdxEditor.Text.Trim().Length == 0)
                        )
                    )
                    {
                        strDisplayName = "=" + strDisplayName;
                    }
                    mdxEditor.SelectedText = strDisplayName;
                }
                else
                {
                    // Non-formula types insert the unique name, not the caption.
                    mdxEditor.SelectedText = strUniqueName;
                }

            }
            else
            {
                // In list mode, formulas always get '=' on both names, whatever the list already
                // holds.
                if (dataType == CustomDataType.Formula)
                {
                    strDisplayName = "=" + strDisplayName;
                    strUniqueName = "=" + strUniqueName;
                }

                if (_bMultipleSelection)
                {
                    // Duplicates are detected by looking up either name among the root's children;
                    // an item already present is not added again.
                    if ((listViewMultiple.UsedDocument.RootNode.GetChild(strDisplayName) == null) &&
                        (listViewMultiple.UsedDocument.RootNode.GetChild(strUniqueName) == null))
                    {
                        ITreeNodeExt itn = (ITreeNodeExt)listViewMultiple.UsedDocument.RootNode.AddChild(strDisplayName);
                        STreeDataType tmpData;

                        tmpData.strDisplayName = strDisplayName;
                        tmpData.strUniqueName = strUniqueName;
                        tmpData.dataType = dataType;
                        itn.UserData = tmpData;
                    }
                }
                else
                {
                    // Single-entry mode replaces the whole list with the new item; if the item is
                    // already there, nothing changes at all.
                    if ((listViewMultiple.UsedDocument.RootNode.GetChild(strDisplayName) == null) &&
                        (listViewMultiple.UsedDocument.RootNode.GetChild(strUniqueName) == null))
                    {
                        // Remove all items in the ListView
                        if (listViewMultiple.UsedDocument.Count > 0)
                        {
                            listViewMultiple.UsedDocument.RemoveAll();
                        }


                        ITreeNodeExt itn = (ITreeNodeExt)listViewMultiple.UsedDocument.RootNode.AddChild(strDisplayName);
                        STreeDataType tmpData;

                        tmpData.strDisplayName = strDisplayName;
                        tmpData.strUniqueName = strUniqueName;
                        tmpData.dataType = dataType;
                        itn.UserData = tmpData;
                    }
                }
            }
        }

        /// <summary>
        /// Don't allow NodeEditing if the current node is of type element
        /// </summary>
        private void listViewMultiple_NodeEditing(object sender, ListControlTreeCancelEventArgs e)
        {
            // Nodes whose UserData marks a member cannot be edited; for other types editing is
            // allowed, and with no active node the event is left as it came.
            ITreeNodeCollection nodes = this.listViewMultiple.UsedDocument.GetSelection();
            if ((nodes != null) && (nodes.Count > 0))
            {
                if ((nodes.ActiveNode != null) && (nodes.ActiveNode.UserData != null))

                    if (((STreeDataType)nodes.ActiveNode.UserData).dataType == CustomDataType.Member)
                    {
                        e.CancelAction = true;
                    }
                    else
                    {
                        e.CancelAction = false;
                    }
            }
        }

        private bool AllowFormulas
        {
            // True only for one application type; for every other type, IsValidFormula rejects all
            // formulas.
            get { return appConnection.Parent.ApplicationInfo.Type == ApplicationType.onVisionDesk; }
        }

        private bool IsValidFormula(string text)
        {
            // The parser is called even when formulas are not allowed; a formula is valid only if
            // it is allowed and resolves to a non-empty unique name.
            string uniqueName = parser.ToUniqueName(text, _context);
            if(AllowFormulas && !string.IsNullOrEmpty(uniqueName))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Verifies if the user is typing a correct variable
        /// </summary>
        private void listViewMultiple_ValidateNodeChange(object sender, ListControlValidateEventArgs e)
        {
            // Nodes that are not ITreeNodeExt2 are skipped.
            ITreeNodeExt2 node = e.Node as ITreeNodeExt2;
            if (node == null)
            {
                return;
            }

            string newvalue = (string)e.NewObject;

            bool correctFormat = true;

            if (string.IsNullOrEmpty(newvalue))
            {
                // An empty edit is replaced by the column's current text, so clearing a cell keeps
                // and revalidates the old value.
                e.NewObject = newvalue = node.GetColumnText(e.CurrentColumnID);
            }

            STreeDataType nodeValue = (STreeDataType)node.UserData;
            // Only formula nodes are checked; for other types the column's error is always
            // removed.
            if(nodeValue.dataType == CustomDataType.AttributeFormula || nodeValue.dataType == CustomDataType.Formula)
            {
                correctFormat = IsValidFormula(newvalue);
            }

            if (!correctFormat)
            {
                node.AddError(e.CurrentColumnID, EltaNor.FormulaEditor.Resources.Strings.ERROR_NOVAR);
            }
            else
            {
                node.RemoveError(e.CurrentColumnID);
            }
        }

        /// <summary>
        /// Marks or clears the column-0 error on each formula node, so ListViewMultipleHasErrors
        /// reflects the loaded entries before any edit.
        /// </summary>
        private void CheckListViewMultipleFormulas()
        {
            if (_showEditor)
            {
                // No list in this mode
                return;
            }

            INodeCollection nodes = _docMultipleTree.RootNode.GetChilds(false);
            foreach (ITreeNodeExt2 node in nodes)
            {
                STreeDataType data = (STreeDataType)node.UserData;
                if (data.dataType == CustomDataType.AttributeFormula || data.dataType == CustomDataType.Formula)
                {
                    if (!IsValidFormula(node.GetColumnText(0)))
                    {
                        node.AddError(0, EltaNor.FormulaEditor.Resources.Strings.ERROR_NOVAR);
                    }
                    else
                    {
                        node.RemoveError(0);
                    }
                }
            }
        }

        /// <summary>
        /// AddTextToResult at DoubleClick of the the variablesBrowser
        /// </summary>
        private void OnEventVariablesBrowserActiveItemDoubleClick(object sender, System.EventArgs e)
        {
            // The display name is the context name followed by ".Text" and the unique name is the
            // item's ID as a string, both passed as a formula.
            IContextObject itn = variablesBrowser.ActiveItem;
            if (itn != null)
            {
                string strDisplayName = itn.ContextName + ".Text";
                string strUniqueName = itn.ID.ToString();
                this.AddTextToResult(strDisplayName, strUniqueName, CustomDataType.Formula);
            }
        }

        /// <summary>
        /// Sets DragDropData to functionsBrowser.
        /// </summary>
        private void listViewFunctions_NodeDragging(object sender, ListControlDragEventArgs e)
        {

            // Drags without an active node are ignored.
            if (e.DragDropNodes == null || e.DragDropNodes.ActiveNode == null)
            {
                return;
            }

            // Only nodes below level 0 provide text data; at level 0 the dragged nodes are cleared
            // so nothing is carried.
            if (e.DragDropNodes.ActiveNode.Level > 0)
            {
                // DataObject returned by ListViews must be a string.
                Debug.Assert(e.DragDropNodes.ActiveNode.Text != null);

                DataObject newDataObect = new DataObject(DataFormats.Text, e.DragDropNodes.ActiveNode.Text);
                e.DragDropData = newDataObect;
            }
            else
            {
                if (e.DragDropNodes != null)
                {
                    e.DragDropNodes.RemoveAll();
                }
            }
        }

        /// <summary>
        /// Sets DragDropData to variablesBrowser.
        /// </summary>
        private void variablesBrowser_NodeDragging(object sender, ListControlDragEventArgs e)
        {

            // Drags without an active node are ignored.
            if (e.DragDropNodes == null || e.DragDropNodes.ActiveNode == null)
            {
                return;
            }

            if (e.DragDropNodes.ActiveNode.Level > 0)
            {
                // The active item is used without a null check, so the browser's active item must
                // exist during a drag.
                IContextObject activeItem = variablesBrowser.ActiveItem;

                string strDisplayName = activeItem.ContextName + ".Text";
                string strUniqueName = activeItem.ID.ToString();

                // The dragged text gets '=' under the same rule as AddTextToResult uses for the
                // editor: empty, blank or fully selected text.
                if (
                    string.IsNullOrEmpty(mdxEditor.Text)
                    ||
                    (
                    (mdxEditor.SelectedText.Length == mdxEditor.Text.Length)
                    ||
                    (mdxEditor.Text.Trim().Length == 0)
                    )
                )
                {
                    strDisplayName = "=" + strDisplayName;
                }

                DataObject newDataObect = new DataObject(DataFormats.Text, strDisplayName);
                e.DragDropData = newDataObect;

                // Starting a drag also adds the variable to the list, with a single "=" like a
                // double-click entry. This happens even if the drop never takes place.
                strDisplayName = "=" + activeItem.ContextName + ".Text";
                // The unique name gets the '=' as well, so duplicate checks compare the prefixed
                // names.
                strUniqueName = "=" + strUniqueName;

                // From here the list is updated the same way as in AddTextToResult for a formula,
                // but unconditionally, even in editor mode.
                if (_bMultipleSelection)
                {
                    if ((listViewMultiple.UsedDocument.RootNode.GetChild(strDisplayName) == null) &&
                        (listViewMultiple.UsedDocument.RootNode.GetChild(strUniqueName) == null))
                    {
                        ITreeNodeExt itn = (ITreeNodeExt)listViewMultiple.UsedDocument.RootNode.AddChild(strDisplayName);
                        STreeDataType tmpData;

                        tmpData.strDisplayName = strDisplayName;
                        tmpData.strUniqueName = strUniqueName;
                        tmpData.dataType = CustomDataType.Formula;
                        itn.UserData = tmpData;
                    }
                }
                else
                {
                    if ((listViewMultiple.UsedDocument.RootNode.GetChild(strDisplayName) == null) &&
                        (listViewMultiple.UsedDocument.RootNode.GetChild(strUniqueName) == null))
                    {
                        // Remove all items in the ListView
                        if (listViewMultiple.UsedDocument.Count > 0)
                        {
                            listViewMultiple.UsedDocument.RemoveAll();
                        }

                        ITreeNodeExt itn = (ITreeNodeExt)listViewMultiple.UsedDocument.RootNode.AddChild(strDisplayName);
                        STreeDataType tmpData;

                        tmpData.strDisplayName = strDisplayName;
                        tmpData.strUniqueName = strUniqueName;
                        tmpData.dataType = CustomDataType.Formula;
                        itn.UserData = tmpData;
                    }
                }
            }
            else
            {
                if (e.DragDropNodes != null)
                {
                    e.DragDropNodes.RemoveAll();
                }
            }
        }

        /// <summary>
        /// Only text drops are accepted, and they are offered as a copy.
        /// </summary>
        private void colouredMDXEditor1_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.Text))
            {
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        private void colouredMDXEditor1_DragDrop(object sender, DragEventArgs e)
        {
            // The dropped text replaces the current selection, not the text at the point where the
            // mouse was released.
            this.mdxEditor.SelectedText = e.Data.GetData(DataFormats.Text).ToString();
        }

        private void CustomDataDialog_Resize(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Every Added event rebuilds the whole list and editor text; for example, adding three
        /// entries one by one rebuilds three times.
        /// </summary>
        private void _customDataCollection_Added(object sender, EventArgs e)
        {
            InitializeDialogFormData();
        }

        private void contextMenu1_Popup(object sender, EventArgs e)
        {
            // In read-only mode the cut and paste items are hidden, and copy stays visible.
            if (mdxEditor.ReadOnly)
            {
                menuItem1.Visible = false;
                menuItem3.Visible = false;
            }
        }

        private void menuItem1_Click(object sender, EventArgs e)
        {
            mdxEditor.Cut();
        }

        private void menuItem2_Click(object sender, EventArgs e)
        {
            mdxEditor.Copy();
        }

        private void menuItem3_Click(object sender, EventArgs e)
        {
            mdxEditor.Paste();
        }

        /// <summary>
        /// True when any top-level list node carries an error set by
        /// listViewMultiple_ValidateNodeChange or CheckListViewMultipleFormulas.
        /// </summary>
        private bool ListViewMultipleHasErrors
        {
            get
            {
                foreach (ITreeNodeExt2 node in _docMultipleTree.RootNode.GetChilds(false))
                {
                    if (node.HasErrors)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// WinForms raises Closing before FormClosing with the same arguments, so a close already
        /// cancelled by CustomDataDialog_Closing stops here, as does any result other than OK.
        /// </summary>
        private void CustomDataDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.Cancel ||
                DialogResult != DialogResult.OK)
            {
                return;
            }

            string message = null;

            // List errors are checked first, and the validation event is raised only when there
            // are none.
            bool isOk = !ListViewMultipleHasErrors;
            if (isOk && OnValidateCustomData != null)
            {
                CustomDataValidationEventArgs args = new CustomDataValidationEventArgs(_customDataCollection);
                OnValidateCustomData(this, args);
                // The handler's answer decides; its message is used only if it is non-empty.
                isOk = args.Valid;
                message = args.ErrorMessage;
            }

            if (!isOk)
            {
                e.Cancel = true;
                appConnection.Parent.Messages.Error(
                    string.IsNullOrEmpty(message) ? EltaNor.FormulaEditor.Resources.Strings.ERROR_NOVAR : message);
            }
        }

        /// <summary>
        /// Makes the three toolbar buttons act like radio buttons; a sender other than these three
        /// raises ArgumentOutOfRangeException.
        /// </summary>
        private void OnShowBrowserButtonClicked(object sender, EventArgs e)
        {
            if (sender == tsbElements)
            {
                tsbVariables.Checked = false;
                tsbFunctions.Checked = false;
            }
            else if (sender == tsbVariables)
            {
                tsbElements.Checked = false;
                tsbFunctions.Checked = false;
            }
            else if (sender == tsbFunctions)
            {
                tsbElements.Checked = false;
                tsbVariables.Checked = false;
            }
            else
            {
                throw new ArgumentOutOfRangeException();
            }

            // If the click left all three unchecked, the clicked button is checked again, so a
            // click never leaves all three unchecked.
            if ((tsbElements.Checked == false) && (tsbVariables.Checked == false) && (tsbFunctions.Checked == false)) 
            {
                ToolStripButton stripButton = sender as ToolStripButton;
                if (stripButton == null)
                {
                    throw new InvalidOperationException();
                }
                stripButton.Checked = true;
            }

            UpdateCurrentBrowser();
        }

        /// <summary>
        /// Shows the toolbar only with two or more enabled tabs and collapses the panel when none
        /// is enabled; otherwise it selects the first enabled tab in the order elements, variables,
        /// functions, dropping any earlier user choice.
        /// </summary>
        private void UpdateLeftPanel()
        {

            if (_suspendUpdate)
            {
                return;
            }

            this.SuspendLayout();

            // If there are more than one enabled tabs
            this.tsMain.Visible = _enabledTabsCount > 1;
            if (_enabledTabsCount == 0)
            {
                this.container.Panel1Collapsed = true;
            }
            else
            {
                this.container.Panel1Collapsed = false;
                this.tsbElements.Visible = _tabElementsEnabled;
                this.tsbVariables.Visible = _tabVariablesEnabled;
                this.tsbFunctions.Visible = _tabFunctionsEnabled;

                this.tsbElements.Checked = false;
                this.tsbVariables.Checked = false;
                this.tsbFunctions.Checked = false;
                if (_tabElementsEnabled)
                {
                    this.tsbElements.Checked = true;
                }
                else if (_tabVariablesEnabled)
                {
                    this.tsbVariables.Checked = true;
                }
                else if (_tabFunctionsEnabled)
                {
                    this.tsbFunctions.Checked = true;
                }
                else
                {
                    throw new ArgumentOutOfRangeException();
                }
            }

            UpdateCurrentBrowser();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Hides all three right-panel views, then shows the one chosen by the flags and docks it
        /// to fill.
        /// </summary>
        private void UpdateRightPanel()
        {
            if (_suspendUpdate)
            {
                return;
            }

            this.SuspendLayout();

            EditorMode editorMode;
            if (_showEditor)
            {
                editorMode = EditorMode.MdxEditor;
            }
            else if (_showXmlViewer)
            {
                editorMode = EditorMode.XmlViewer;
            }
            else
            {
                editorMode = EditorMode.MultipleListView;
            }

            listViewMultiple.Visible = false;
            xmlViewer.Visible = false;
            mdxEditor.Visible = false;

            Control current;
            switch (editorMode)
            {
                case (EditorMode.MultipleListView):
                    current = listViewMultiple;
                    break;
                case (EditorMode.XmlViewer):
                    current = xmlViewer;
                    break;
                case (EditorMode.MdxEditor):
                    current = mdxEditor;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
            current.Visible = true;
            if (current.Dock != DockStyle.Fill)
            {
                current.Dock = DockStyle.Fill;
            }

            this.ResumeLayout(true);

        }

        /// <summary>
        /// With no button checked, as when the left panel is collapsed, all three browsers stay
        /// hidden.
        /// </summary>
        private void UpdateCurrentBrowser()
        {
            elementsBrowser.Visible = false;
            variablesBrowser.Visible = false;
            functionsBrowser.Visible = false;

            Control current = null;
            if (tsbElements.Checked)
            {
                current = this.elementsBrowser;
            }
            else if (tsbVariables.Checked)
            {
                current = this.variablesBrowser;
            }
            else if (tsbFunctions.Checked)
            {
                current = this.functionsBrowser;
            }
            if (current != null)
            {
                current.Visible = true;

                if (current.Dock != DockStyle.Fill)
                {
                    current.Dock = DockStyle.Fill;
                }
            }
        }

        /// <summary>
        /// Public refresh of both panels; it has no effect while updates are suspended.
        /// </summary>
        public void FixLayout()
        {
            UpdateLeftPanel();
            UpdateRightPanel();
        }

        private void _splitContainer_MouseDown(object sender, MouseEventArgs e)
        {
            _focused = getFocused(this.Controls);
        }

        private void _splitContainer_MouseUp(object sender, MouseEventArgs e)
        {
            if (_focused != null)
            {
                _focused.Focus();
                _focused = null;
            }
        }

        /// <summary>
        /// Searches depth-first and descends into the first control that contains focus; for
        /// example, a focused editor inside the split container is found through the container and
        /// then its panel.
        /// </summary>
        private Control getFocused(Control.ControlCollection controls)
        {
            foreach (Control c in controls)
            {
                if (c.Focused)
                {
                    return c;
                }
                if (c.ContainsFocus)
                {
                    return getFocused(c.Controls);
                }
            }
            return null;
        }

        #region ICustomDataDialog Members

        /// <summary>
        /// The explicit interface member forwards to Form.ShowDialog with the given owner.
        /// </summary>
        DialogResult ICustomDataDialog.ShowDialog(System.Windows.Forms.IWin32Window owner)
        {
            return this.ShowDialog(owner);
        }

        #endregion
    }
}
