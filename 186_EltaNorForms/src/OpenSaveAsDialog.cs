/*
 * Declares the fields, public properties and private constructor of a dialog form that browses
 * either a report catalog's folders or the file system to open or save a report. The current
 * folder lives in one object field that holds either a catalog IFolder or a DirectoryInfo, and two
 * typed properties read it back by type. The constructor records the save mode and format support,
 * looks up the report catalog service, and falls back to file-system-only mode when that service
 * is missing. It then runs the designer setup and the extension setup for that mode. Callers can
 * afterwards set Report, Cube, AdHocXml and DefaultExtension, which update the name box, the
 * default checkbox and the report type handling.
 */
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

using EltaNor.Controls;
using EltaNor.Common;
using AlnoLix;
using AlnoLix.ObjectModel;
using EltaNor.ObjectModel;
using EltaNor.OlapObjectModel;
using QuaneRa.Executor;

using AlnoLix.Controls;
using AlnoLix.Tools;
using Torvodex.Olap.ObjectModel;
using System.Xml;
using QuaneRaControls;
using System.IO;
using SortOrder = System.Windows.Forms.SortOrder;
using IList = System.Collections.IList;

namespace EltaNor.Forms
{	
    public partial class OpenSaveAsDialog : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.Label lblType;
        private System.Windows.Forms.ComboBox cbName;
        private System.Windows.Forms.ComboBox cbType;
        private System.Windows.Forms.Label lblLocation;
        private System.Windows.Forms.TextBox tbDescription;
        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.Button btnCancel;
        private ListView lvReports;
        private ToolTip toolTipButtons;
        private ToolStrip vToolStrip;
        private Panel pnlTools;
        private ToolStrip hToolStrip;
        private ToolStripSplitButton ddbtnBack;
        private ToolStripButton btnLevelUp;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton btnRefresh;
        private ToolStripButton btnDelete;
        private ToolStripButton btnNewFolder;
        private ToolStripDropDownButton ddbtnView;
        private ToolStripButton btnGlobal;
        private ToolStripButton btnLocal;
        private ToolStripButton btnTemplates;
        private ToolStripButton btnMyComp;
        private ToolStripButton btnMyNet;
        private ToolStripMenuItem ddbtnViewSmallIcons;
        private ToolStripMenuItem ddbtnViewLargeIcons;
        private ToolStripMenuItem ddbtnViewTile;
        private ToolStripMenuItem ddbtnViewList;
        private ToolStripMenuItem ddbtnViewDetails;
        private ToolStripButton btnMyDocs;
        private System.ComponentModel.IContainer components;
        private ContextMenuStrip mainContextMenu;
        private ToolStripMenuItem cmiRefresh;
        private ToolStripMenuItem cmiBack;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem cmiView;
        private ToolStripMenuItem cmiSmallIcons;
        private ToolStripMenuItem cmiLargeIcons;
        private ToolStripMenuItem cmiList;
        private ToolStripMenuItem cmiTile;
        private ToolStripMenuItem cmiDetails;
        private ToolStripMenuItem cmiNewFolder;
        private ToolStripMenuItem cmiDelete;
        private ToolStripSeparator toolStripSeparator3;
        private CheckBox checkDefault;
        private ContextMenuStrip appearanceContextMenu;
        private ToolStripMenuItem cmiAppearSmall;
        private ToolStripMenuItem cmiAppearLarge;
        private ToolStripMenuItem cmiAppearTree;
        private SplitContainer splitContainer1;
        private Button btnOpenSave;
        private ComboBox cbTreeLocations;
        private TextBox cbTreeLocationsTextBox;
        private PictureBox pbIcon;
        private ToolStripMenuItem cmiCopy;
        private ToolStripMenuItem cmiPaste;
        private ToolStripSeparator toolStripSeparator4;
        private TextBox tbLocationPath;
        private ListViewBase lvbTreeLocations;
        private const int STACK_SIZE = 20;

        private const string MY_COMPUTER = "My Computer";
        private const string MY_NETWORK = "My Network";
        private const string listViewType = "ListViewType";
        private const string selectedAppearance = "SelectedAppearance";
        private const string selectedLocation = "SelectedLocation";
        private const string selectedFolderUID = "SelectedFolderUID";
        private const string splitterLocation = "SplitterLocation";
        private const string formLocationX = "formLocationX";
        private const string formLocationY = "formLocationY";
        private const string formWidth = "formWidth";
        private const string formHeight = "formHeight";
        private const string column0Width = "Column0Width";
        private const string column1Width = "Column1Width";
        private const string column2Width = "Column2Width";
        private const string column3Width = "Column3Width";

        private SortOrder lastSortingOrder = SortOrder.Ascending;

        protected bool StartedWithAlea { get; set; }

        private IApplicationContext appContext;
        private IReportCatalog reportCatalog;

        LinkedList<object> previousFolders = new LinkedList<object>();

        private ToolStripSeparator toolStripSeparator5;
        List<ListViewItem> listMyComputer = new List<ListViewItem>();
        List<ListViewItem> listMyNetwork = new List<ListViewItem>();
        private SharedNetwork.NetworkBrowser _netBrowser;
        private ITreeNode myCompNode;
        /// <summary>
        /// Sized to match the four column headers col0 to col3 and the four ColumnNWidth keys.
        /// </summary>
        private int[] columnsRealWidth = new int[4];
        private bool bJustOneRound = true;
        private ToolStripMenuItem cmiSorting;
        private ToolStripMenuItem cmiAscending;
        private ToolStripMenuItem cmiDescending;
        private Button btnHelp;
        private ToolStripMenuItem cmiFullPathCopy;

        /// <summary>
        /// The getter returns the combo text as typed, but the setter passes the value through
        /// ValidateName first, so reading back right after a set may not return exactly what was
        /// assigned.
        /// </summary>
        public string ReportName
        {
            get
            {
                return cbName.Text;
            }

            set
            {
                cbName.Text = ValidateName(value);
            }
        }

        /// <summary>
        /// Holds the report being saved; the setter also copies the report's localized name into
        /// the name box.
        /// </summary>
        public IReport Report
        {
            get { return newReport; }
            set
            {
                // A null assignment is ignored, so the previous report and the name already in the
                // box are kept.
                if (value == null)
                    return;

                this.newReport = value;
                
                // Any name the user typed is replaced by the validated localized name of the new
                // report.
                this.cbName.Text = ValidateName(newReport.LocalizedName);
            }
        }

        private string GlobalFolderLocalizedName = "Global Reports Folder";
        private string LocalFolderLocalizedName = "Local Reports Folder";
        private string TemplateFolderLocalizedName = "Templates Folder";

        private IReport newReport;

        private ErrorProvider epReport;
        private ErrorProvider epOpen;

        private object selectedFolder = null;   // contains an IFolder or a DirectoryInfo
        private object selectedComponent = null;
        private ITreeNode selectedNode = null;
        /// <summary>
        /// Because of the as-cast this is null both when nothing is selected and when the current
        /// folder is a DirectoryInfo; at most one of SelectedFolder and SelectedDirectory is
        /// non-null.
        /// </summary>
        public IFolder SelectedFolder
        {
            get
            {
                return selectedFolder as IFolder;
            }
        }

        /// <summary>
        /// File-system counterpart of SelectedFolder; null whenever the current folder is a catalog
        /// IFolder.
        /// </summary>
        public DirectoryInfo SelectedDirectory
        {
            get
            {
                return selectedFolder as DirectoryInfo;
            }
        }

        public ITreeNode SelectedNode
        {
            get
            {
                return selectedNode;
            }
        }

        /// <summary>
        /// Returns an item only when exactly one row is selected; zero or several selected rows
        /// give null.
        /// </summary>
        public ListViewItem SelectedItem
        {
            get
            {
                if (lvReports.SelectedItems.Count == 1)
                {
                    ListViewItem item = lvReports.SelectedItems[0];

                    if (item != null)
                        return item;
                }

                return null;
            }
        }

        private IFolder globalFolder;
        private IFolder localFolder;
        private IFolder templatesFolder;
        private DirectoryInfo documentsFolder;
        private DirectoryInfo desktopFolder;

        private int lastColumnIndexSort = 0;

        private ExploreLocation exploreLocation = ExploreLocation.Unknown;
        private AppearanceType appearanceType = AppearanceType.Unknown;
        private int splitterLoc = 109;

        #region [v8.1]
        private ICube _cube;
        
        /// <summary>
        /// Write-only; setting a cube labels the default checkbox with the cube name and may reveal
        /// it.
        /// </summary>
        public ICube Cube
        {
            set
            {
                _cube =  value;
                // The name is appended rather than assigned, so setting Cube twice adds the
                // display name twice.
                checkDefault.Text += " " + _cube.DisplayName;
                // Bit test on the parent's permission flags: a value that includes Modify
                // alongside other flags passes, while one lacking Modify leaves the checkbox as
                // the constructor left it.
                if ((_cube.Parent.Permission & ObjectPermissionAccess.Modify) == ObjectPermissionAccess.Modify)
                {
                    this.checkDefault.Visible = true;
                    this.checkDefault.Enabled = true;
                }
            }
        }

        private XmlDocument _adHocXml;

        /// <summary>
        /// Write-only; the document is only stored here.
        /// </summary>
        public XmlDocument AdHocXml
        {
            set
            {
                _adHocXml = value;
            }
        }


        private bool _checkSpecialCharacters;

        /// <summary>
        /// Write-only; the flag is only stored here.
        /// </summary>
        public bool CheckSpecialCaracters
        {
            set
            {
                _checkSpecialCharacters = value;
            }
        }
        #endregion

        #region [#23.157.00]

        private IDictionary<string, string> _mapSharedFolders = null;
        /// <summary>
        /// Set by the constructor when no IReportCatalog service is available, and passed on to
        /// InitializeExt.
        /// </summary>
        private bool bFileSystemOnly = false;
        private bool bAlreadySaving = false;
        #endregion

        private bool bSupportXL2k7Formats = false;

        /// <summary>
        /// Setting an extension immediately re-runs fillReportType with the report type stored by
        /// the constructor.
        /// </summary>
        public string DefaultExtension { get { return defaultExt; } set { defaultExt = value; fillReportType(reportType); } }
        private string defaultExt = null;
        private ArrayList extenstions;
        private EltaNor.ObjectModel.ReportType reportType;

        #region [#26.20798 Save As: Improve Save As flow]
        /// <summary>
        /// Fixed at construction from the isSavingDlg argument.
        /// </summary>
        private bool IsSavingDialog { get; set; }
        /// <summary>
        /// Readable by callers, but only code in this class can set it.
        /// </summary>
        public bool CreateBackup { get; private set; }
        #endregion

        int iViewType;

        QuaneRaControls.ListDocBase ldbLocations;

        int iLastWidth = 0;

        int[] repositoryIconList;
        int[] globalIconList;
        int[] localIconList;
        int[] templatesIconList;
        int[] desktopIconList;
        int[] folderIconList;
        int[] myCompIconList;
        int[] myDocsIconList;
        int[] myNetIconList;
        int[] hddIconList;
        int[] lanIconListOnline;
        int[] lanIconListOffline;
        int[] dvdIconList;
        int[] flashIconList;

        private Microsoft.Win32.RegistryKey rkGeneral;
        private ColumnHeader col0;
        private ColumnHeader col1;
        private ColumnHeader col2;
        private ColumnHeader col3;
        private IList mainTreeItemsList;
        private Button btnFullPathCopy;
        private IList finalTreeList;

        /// <summary>
        /// Private, so instances can only be created from inside this class.
        /// </summary>
        private OpenSaveAsDialog(IApplicationContext context, ReportType reportType, bool supportsXL2k7Format, bool isSavingDlg) 
        {
            // These two flags are stored before the null check, so they hold even when no context
            // is supplied.
            IsSavingDialog = isSavingDlg;

            bSupportXL2k7Formats = supportsXL2k7Format;

            // With a null context the constructor stops here, before any service lookup, designer
            // setup or icon setup runs.
            if (context == null)
                return;

            appContext = context;
            this._netBrowser = new SharedNetwork.NetworkBrowser(appContext);

            // A missing catalog service yields null, which switches the dialog to file-system-only
            // mode below.
            reportCatalog = (IReportCatalog)appContext.GetService(typeof(IReportCatalog));
            if(reportCatalog == null)
                bFileSystemOnly = true;

            // Runs after bFileSystemOnly is known but before reportType, appearance and location
            // are assigned, so it sees those fields at their initial values.
            GetMainFolders();

            this.reportType = reportType;
            // Large icons and the global folder replace the Unknown initial values before the
            // controls are created.
            this.appearanceType = AppearanceType.LargeIcons;

            this.exploreLocation = ExploreLocation.GlobalFolder;

            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // Extension setup runs after the designer setup and receives the file-system-only flag
            // chosen above.
            InitializeExt(bFileSystemOnly);

            // The checkbox starts hidden, and only the RPTDesign type shows it here, relabelled
            // for backups; the Cube setter can also show it later.
            checkDefault.Visible = false;
            if (reportType == ReportType.RPTDesign)
            {
                checkDefault.Text = Forms.Resources.Strings.UIOpenSave_CreateBackup;
                this.checkDefault.Visible = true;
            }

            // Button icons are applied last, once the controls exist.
            SetButtonIcons(true);
        }
    }
}
