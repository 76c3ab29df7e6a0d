/*
 * Shows every object that users hold checked out in the repository database as a tree, and lets an
 * administrator force a check-in or undo the checkout for selected objects or whole groups.
 * Initialize takes the data object from the given Root, builds the columns, context menu and
 * toolbar, and then calls RefreshControl. RefreshControl remembers the expanded and selected
 * nodes, clears the tree, queries the checkout table and rebuilds the tree, then restores those
 * states and updates the buttons. Commands run on the selection, use one transaction per object
 * and write an administration log entry. They collect failures, refresh the tree and then show all
 * errors in a single dialog. Initialize must run before any command or menu use, because the
 * string resource, tree document and menu are created there.
 */
#region Imports

using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;

using QuateTo.Tools;
using QuateTo.Resources;

using QuateTo.Controls;

using AlnoLix.Tools;
using AlnoLix.Resource;
using AlnoLix.Tree;

using AlnoLix.ServerAPI.Database;

using QuaneRaControls;

#endregion

namespace AlnoLix.Controls
{
    /// <summary>
    /// Holds the tree document, the last query result and the remembered UI state, all shared by
    /// refresh, tree building and the commands. The constructor only wires the designer controls
    /// and image lists. Everything that touches data waits for Initialize.
    /// </summary>
    public class ctlForceCheckin : UserControl
    {
        private const string Const_Checkin = "Checkin";

        #region Types

        private enum NodeType
        {
            User = 0, ObjectType, Object, System
        }

        /// <summary>
        /// Context menu attached to the tree. GUI_UpdateRecords changes which items are visible
        /// each time the selection changes, and OnCommand sends each chosen item back to a method
        /// of the owning control.
        /// </summary>
        private class RecordsMenu : IListViewLocalMenu, ITreeItemLocalMenu
        {
            /// <summary>
            /// Item ids passed to the builder and returned to OnCommand. They must stay distinct.
            /// The order of items on screen comes from the order of the AddItem calls, not from
            /// these values, so Properties (0) appears near the bottom.
            /// </summary>
            public const  int Mnu_Properties   = 0;
            public const  int Mnu_Checkin      = 1;
            public const  int Mnu_Undo         = 2;
            public const  int Mnu_Expand       = 3;
            public const  int Mnu_Collapse     = 4;
            public const  int Mnu_Refresh      = 5;
            public const  int Mnu_Help         = 6;

            #region Members

            private ControlPart             m_controlPart;

            private ctlForceCheckin         m_ctlForceCheckin;

            private ToolStripMenuItem       m_mnuCheckin;
            private ToolStripMenuItem       m_mnuUndo;
            private ToolStripSeparator      m_mnuSeparator1;

            private ToolStripMenuItem       m_mnuExpand;
            private ToolStripMenuItem       m_mnuCollapse;
            private ToolStripSeparator      m_mnuSeparator2;

            private ToolStripMenuItem       m_mnuRefresh;
            private ToolStripSeparator      m_mnuSeparator3;

            private ToolStripMenuItem       m_mnuProperties;
            private ToolStripSeparator      m_mnuSeparator4;

            private ToolStripMenuItem       m_mnuHelp;

            /// <summary>
            /// Container created by the menu builder. GetEnumerator returns its enumerator, so the
            /// list view sees the items in the order they were added.
            /// </summary>
            private ArrayList m_MenuItems;

            #endregion

            #region Constructor

            /// <summary>
            /// Creating the menu reads the owner's StringResource, which is null until Initialize
            /// has set it. InitializeControls therefore builds this menu only after Initialize has
            /// assigned the string resource.
            /// </summary>
            public RecordsMenu(ctlForceCheckin ForceCheckin)
            {
                m_ctlForceCheckin = ForceCheckin;
                CreateMenu();
            }

            private void CreateMenu()
            {
                // Items and separators are added in display order: check-in, undo, expand,
                // collapse, refresh, properties, help, with a separator between each group. The
                // Show… methods toggle each group together with the separator that follows it.
                MenuBuilder Builder = new MenuBuilder();
                m_MenuItems = Builder.CreateContainer();

                m_mnuCheckin    = Builder.AddItem( m_ctlForceCheckin.StringResource.GetString("Mnu_ForceCheckin_Checkin"),   Mnu_Checkin,   (int)Images.Common_Checkin      );
                m_mnuUndo       = Builder.AddItem( m_ctlForceCheckin.StringResource.GetString("Mnu_ForceCheckin_Undo"),      Mnu_Undo,      (int)Images.Common_Undo         );
                m_mnuSeparator1 = Builder.AddSeparator();
                m_mnuExpand     = Builder.AddItem( m_ctlForceCheckin.StringResource.GetString("Mnu_ForceCheckin_Expand"),    Mnu_Expand,    (int)Images.Common_Expand       );
                m_mnuCollapse   = Builder.AddItem( m_ctlForceCheckin.StringResource.GetString("Mnu_ForceCheckin_Collapse"),  Mnu_Collapse,  (int)Images.Common_Collapse     );
                m_mnuSeparator2 = Builder.AddSeparator();
                m_mnuRefresh    = Builder.AddItem( m_ctlForceCheckin.StringResource.GetString("Mnu_ForceCheckin_Refresh"),   Mnu_Refresh,   (int)Images.Common_Refresh      );
                m_mnuSeparator3 = Builder.AddSeparator();
                m_mnuProperties = Builder.AddItem( m_ctlForceCheckin.StringResource.GetString("Mnu_ForceCheckin_Properties"),Mnu_Properties,(int)Images.Common_Properties   );
                m_mnuSeparator4 = Builder.AddSeparator();
                m_mnuHelp       = Builder.AddItem( m_ctlForceCheckin.StringResource.GetString("Mnu_ForceCheckin_Help"),      Mnu_Help,      (int)Images.Common_Help       );
            }

            #endregion

            #region Menus
            /// <summary>
            /// With nothing selected, only Refresh and Help stay visible, with the third separator
            /// between them, because every other item acts on a selection.
            /// </summary>
            public void ShowContextMenu_NothingSelected()
            {
                m_mnuCheckin.Visible    = false;
                m_mnuUndo.Visible       = false;
                m_mnuSeparator1.Visible = false;

                m_mnuExpand.Visible     = false;
                m_mnuCollapse.Visible   = false;
                m_mnuSeparator2.Visible = false;

                m_mnuRefresh.Visible    = true;
                m_mnuSeparator3.Visible = true;

                m_mnuProperties.Visible = false;
                m_mnuSeparator4.Visible = false;

                m_mnuHelp.Visible       = true;
            }

            /// <summary>
            /// An object node is selected. All items are shown, and this is the only state that
            /// shows Properties, because ShowProperties needs the ObjectData held by the active
            /// node.
            /// </summary>
            public void ShowContextMenu_OneSelectedObject()
            {
                m_mnuCheckin.Visible    = true;
                m_mnuUndo.Visible       = true;
                m_mnuSeparator1.Visible = true;

                m_mnuExpand.Visible     = true;
                m_mnuCollapse.Visible   = true;
                m_mnuSeparator2.Visible = true;

                m_mnuRefresh.Visible    = true;
                m_mnuSeparator3.Visible = true;

                m_mnuProperties.Visible = true;
                m_mnuSeparator4.Visible = true;

                m_mnuHelp.Visible       = true;
            }

            /// <summary>
            /// A grouping node (user, type or System) is selected. Check-in and undo then act on
            /// every object below it, but Properties is hidden because a grouping node holds no
            /// ObjectData.
            /// </summary>
            public void ShowContextMenu_OneSelectedNotObject()
            {
                m_mnuCheckin.Visible    = true;
                m_mnuUndo.Visible       = true;
                m_mnuSeparator1.Visible = true;

                m_mnuExpand.Visible     = true;
                m_mnuCollapse.Visible   = true;
                m_mnuSeparator2.Visible = true;

                m_mnuRefresh.Visible    = true;
                m_mnuSeparator3.Visible = true;

                m_mnuProperties.Visible = false;
                m_mnuSeparator4.Visible = false;

                m_mnuHelp.Visible       = true;
            }

            /// <summary>
            /// Same visibility as a single grouping node. Properties is hidden because
            /// ShowProperties would act only on the active node, not on the whole selection.
            /// </summary>
            public void ShowContextMenu_ManySelected()
            {
                m_mnuCheckin.Visible    = true;
                m_mnuUndo.Visible       = true;
                m_mnuSeparator1.Visible = true;

                m_mnuExpand.Visible     = true;
                m_mnuCollapse.Visible   = true;
                m_mnuSeparator2.Visible = true;

                m_mnuRefresh.Visible    = true;
                m_mnuSeparator3.Visible = true;

                m_mnuProperties.Visible = false;
                m_mnuSeparator4.Visible = false;

                m_mnuHelp.Visible       = true;
            }

            #endregion

            #region IListViewLocalMenu Members

            public ControlPart ControlPart
            {
                // The value is only stored. The Nodes and ColumnID setters below discard theirs.
                set { m_controlPart = value; }
            }

            public ITreeNodeCollection Nodes
            {
                set { }
            }

            public int ColumnID
            {
                set { }
            }

            public bool RouteCommand
            {
                get { return false; }
            }

            /// <summary>
            /// The y argument is not read. The method returns true for every index, including any
            /// that matches no case, in which case nothing runs.
            /// </summary>
            public bool OnCommand(int itemIndex, int y)
            {
                switch (itemIndex)
                {
                case Mnu_Checkin:       m_ctlForceCheckin.Checkin           ();     break;
                case Mnu_Undo:          m_ctlForceCheckin.UndoCheckout      ();     break;
                case Mnu_Expand:        m_ctlForceCheckin.ExpandChildren    ();     break;
                case Mnu_Collapse:      m_ctlForceCheckin.CollapseChildren  ();     break;
                case Mnu_Refresh:       m_ctlForceCheckin.RefreshControl    ();     break;
                case Mnu_Properties:    m_ctlForceCheckin.ShowProperties    ();     break;
                case Mnu_Help:          m_ctlForceCheckin.ShowHelp          ();     break;
                }
                return true;
            }

            public IEnumerator GetEnumerator()
            {
                return m_MenuItems.GetEnumerator();
            }

            #endregion
        } // RecordsMenu

        /// <summary>
        /// Each toolbar button gets one of these values in its Tag in InitializeToolbar, and
        /// tbar_ButtonClick casts the Tag back to choose the action.
        /// </summary>
        private enum ToolbarButtonAction
        {
            User = 0,
            Object,
            Checkin,
            Undo,
            Properties,
            Expand,
            Collapse,
            Refresh,
            System,
            Help
        }

        /// <summary>
        /// Picks both the SQL "order by" and the nesting of grouping nodes in FillTree. The field
        /// starts at User, the zero member, so the first load groups by user and then by object
        /// type.
        /// </summary>
        private enum SortOrder
        {
            User, Object
        }

        /// <summary>
        /// One checkout row, filled by FillTree and CompleteObject. Because this is a class,
        /// passing it with ref or by value still changes the same instance held in FillTree's list
        /// and in the node's UserData.
        /// </summary>
        internal class ObjectData
        {
            /// <summary>
            /// Set to true by CompleteObject when a display name or a Name column was found. Only
            /// these objects are placed in FillTree's first pass. The others appear only in the
            /// system view.
            /// </summary>
            public bool                     UserObject;

            /// <summary>
            /// The ID fields are uppercased in FillTree so that they match the uppercased Guid
            /// strings that SearchForParentObject looks up in the sorted list.
            /// </summary>
            public string                   UserID;
            public string                   UserName;

            public string                   ObjectTypeID;
            public string                   ObjectTypeName;

            public string                   ObjectID;
            public string                   ObjectName;
            public string                   ObjectDescription;

            /// <summary>
            /// Read from the StampStatus column. It chooses the node icon, and a Deleted status
            /// lets a failed check-in fall back to ForceDeleteAfterCheckinObject.
            /// </summary>
            public EObjectStatus            Status;

            /// <summary>
            /// Stays null until CreateObjectNode runs. In FillTree's system pass, a null Node means
            /// the object is not placed yet.
            /// </summary>
            public ITreeNodeExt             Node;
            /// <summary>
            /// The single row returned for the private object. SearchForParentObject scans its Guid
            /// columns, and GetObjectName reads property fields from it by name.
            /// </summary>
            public DataRow                  Row;
        }

        #endregion

        #region Members
        private StringResource                  m_refStrRes;

        private RecordsMenu                     m_refRecordsMenu;
        /// <summary>
        /// Null when the Root was null or not connected at Initialize time. In that case the tree
        /// is disabled and RetrieveRecords does nothing.
        /// </summary>
        private IDWCoreDataObject               m_refFlatRoot;
        /// <summary>
        /// Result of the last query. RetrieveRecords sets it to null before querying, so a failed
        /// query leaves it null and FillTree then adds no objects.
        /// </summary>
        private DataTable                       m_Records;
        /// <summary>
        /// Toggled by the System button and true at start. When true, objects that were not placed
        /// in the first pass are hung under a parent object or under a System node. When false,
        /// they are not shown at all.
        /// </summary>
        private bool                            m_bSystemView       = true;
        private QuaneRaControls.ListViewTree   tvwRecords;
        /// <summary>
        /// Path keys from GetNodeName. RememberUIStates fills this list and the next one just
        /// before the tree is cleared, and RestoreUIStates matches them against the rebuilt nodes.
        /// </summary>
        private List<string>                    m_TmpExpanded       = new List<string>();
        private List<string>                    m_TmpSelected       = new List<string>();
        /// <summary>
        /// Document behind tvwRecords, created in InitializeControls. Every selection, expand and
        /// node operation in this control goes through it.
        /// </summary>
        private QuaneRaControls.ListDocTree    m_tdoc;
        private Root                            m_refRoot;
        private SortOrder                       m_eSortorder;

        /// <summary>
        /// Passed unchanged to the details dialog that ShowProperties opens.
        /// </summary>
        private Icon                            m_DialogIcon;

        #endregion

        private System.Windows.Forms.ToolTip tipToolTip;
        private System.Windows.Forms.ToolBar tbar;
        private System.Windows.Forms.ToolBarButton tbtnUser;
        private System.Windows.Forms.ToolBarButton tbtnObject;
        private System.Windows.Forms.ToolBarButton tbtnSeperator1;
        private System.Windows.Forms.ToolBarButton tbtnCheckin;
        private System.Windows.Forms.ToolBarButton tbtnUndo;
        private System.Windows.Forms.ToolBarButton tbtnProperties;
        private System.Windows.Forms.ToolBarButton tbtnSeperator2;
        private System.Windows.Forms.ToolBarButton tbtnExpand;
        private System.Windows.Forms.ToolBarButton tbtnCollapse;
        private System.Windows.Forms.ToolBarButton tbtnSeperator3;
        private System.Windows.Forms.ToolBarButton tbtnRefresh;
        private System.Windows.Forms.ToolBarButton tbtnSystem;
        private System.Windows.Forms.ToolBarButton tbtnHelp;
        private System.ComponentModel.IContainer components;

        #region Constructor/Destructor

        /// <summary>
        /// Both the tree and the toolbar share the image list of the ImageManager singleton, so the
        /// Images enum values used as ImageIndex and in SetNodeIcon point to the same pictures.
        /// </summary>
        public ctlForceCheckin(Icon dialogIcon)
        {
            m_DialogIcon = dialogIcon; 
            
            InitializeComponent();
            
            tvwRecords.IconImageList = ImageManager.Singleton.ImageList;
            tvwRecords.MenuToolbarImageList = ImageManager.Singleton.ImageList;
            tbar.ImageList = ImageManager.Singleton.ImageList;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #endregion

        #region Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ctlForceCheckin));
            this.tipToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.tvwRecords = new ListViewTree();
            this.tbar = new System.Windows.Forms.ToolBar();
            this.tbtnUser = new System.Windows.Forms.ToolBarButton();
            this.tbtnObject = new System.Windows.Forms.ToolBarButton();
            this.tbtnSeperator1 = new System.Windows.Forms.ToolBarButton();
            this.tbtnCheckin = new System.Windows.Forms.ToolBarButton();
            this.tbtnUndo = new System.Windows.Forms.ToolBarButton();
            this.tbtnProperties = new System.Windows.Forms.ToolBarButton();
            this.tbtnSeperator2 = new System.Windows.Forms.ToolBarButton();
            this.tbtnExpand = new System.Windows.Forms.ToolBarButton();
            this.tbtnCollapse = new System.Windows.Forms.ToolBarButton();
            this.tbtnSeperator3 = new System.Windows.Forms.ToolBarButton();
            this.tbtnRefresh = new System.Windows.Forms.ToolBarButton();
            this.tbtnSystem = new System.Windows.Forms.ToolBarButton();
            this.tbtnHelp = new System.Windows.Forms.ToolBarButton();
            this.SuspendLayout();
            // 
            // tvwRecords
            // 
            resources.ApplyResources(this.tvwRecords, "tvwRecords");
            this.tvwRecords.AutoFitRow = false;
            this.tvwRecords.BackColor = System.Drawing.SystemColors.Window;
            this.tvwRecords.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.tvwRecords.Caption = false;
            this.tvwRecords.CaptionFont = new System.Drawing.Font("Tahoma", 8F);
            this.tvwRecords.CaptionText = "ad";
            this.tvwRecords.ColumnLinesColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.tvwRecords.FitLastColumn = true;
            this.tvwRecords.ForeColor = System.Drawing.SystemColors.WindowText;
            this.tvwRecords.FullRowSelect = true;
            this.tvwRecords.Header = true;
            this.tvwRecords.ItemFont = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.tvwRecords.ItemFontColor = System.Drawing.SystemColors.WindowText;
            this.tvwRecords.Name = "tvwRecords";
            this.tvwRecords.RowLinesColor = System.Drawing.Color.FromArgb(((int)(((byte)(211)))), ((int)(((byte)(211)))), ((int)(((byte)(211)))));
            this.tvwRecords.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
            // 
            // tbar
            // 
            resources.ApplyResources(this.tbar, "tbar");
            this.tbar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.tbtnUser,
            this.tbtnObject,
            this.tbtnSeperator1,
            this.tbtnCheckin,
            this.tbtnUndo,
            this.tbtnProperties,
            this.tbtnSeperator2,
            this.tbtnExpand,
            this.tbtnCollapse,
            this.tbtnSeperator3,
            this.tbtnRefresh,
            this.tbtnSystem});
            this.tbar.Divider = false;
            this.tbar.Name = "tbar";
            this.tbar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.tbar_ButtonClick);
            // 
            // tbtnUser
            // 
            resources.ApplyResources(this.tbtnUser, "tbtnUser");
            this.tbtnUser.Name = "tbtnUser";
            // 
            // tbtnObject
            // 
            resources.ApplyResources(this.tbtnObject, "tbtnObject");
            this.tbtnObject.Name = "tbtnObject";
            // 
            // tbtnSeperator1
            // 
            this.tbtnSeperator1.Name = "tbtnSeperator1";
            this.tbtnSeperator1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // tbtnCheckin
            // 
            resources.ApplyResources(this.tbtnCheckin, "tbtnCheckin");
            this.tbtnCheckin.Name = "tbtnCheckin";
            // 
            // tbtnUndo
            // 
            resources.ApplyResources(this.tbtnUndo, "tbtnUndo");
            this.tbtnUndo.Name = "tbtnUndo";
            // 
            // tbtnProperties
            // 
            resources.ApplyResources(this.tbtnProperties, "tbtnProperties");
            this.tbtnProperties.Name = "tbtnProperties";
            // 
            // tbtnSeperator2
            // 
            this.tbtnSeperator2.Name = "tbtnSeperator2";
            this.tbtnSeperator2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // tbtnExpand
            // 
            resources.ApplyResources(this.tbtnExpand, "tbtnExpand");
            this.tbtnExpand.Name = "tbtnExpand";
            // 
            // tbtnCollapse
            // 
            resources.ApplyResources(this.tbtnCollapse, "tbtnCollapse");
            this.tbtnCollapse.Name = "tbtnCollapse";
            // 
            // tbtnSeperator3
            // 
            this.tbtnSeperator3.Name = "tbtnSeperator3";
            this.tbtnSeperator3.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // tbtnRefresh
            // 
            resources.ApplyResources(this.tbtnRefresh, "tbtnRefresh");
            this.tbtnRefresh.Name = "tbtnRefresh";
            // 
            // tbtnSystem
            // 
            resources.ApplyResources(this.tbtnSystem, "tbtnSystem");
            this.tbtnSystem.Name = "tbtnSystem";
            this.tbtnSystem.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
            // 
            // tbtnHelp
            // 
            resources.ApplyResources(this.tbtnHelp, "tbtnHelp");
            this.tbtnHelp.Name = "tbtnHelp";
            // 
            // ctlForceCheckin
            // 
            this.Controls.Add(this.tbar);
            this.Controls.Add(this.tvwRecords);
            this.Name = "ctlForceCheckin";
            resources.ApplyResources(this, "$this");
            this.Load += new System.EventHandler(this.ctlForceCheckin_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        /// <summary>
        /// Reads the non-public instance property "Data" of the Root by reflection. It returns null
        /// when there is no root, the root is not connected, or no such non-public property exists.
        /// A public property of that name is not found with these binding flags.
        /// </summary>
        private IDWCoreDataObject FlatRoot
        {
            get
            {
                IDWCoreDataObject flatRoot = null;

                if ((m_refRoot != null) && (m_refRoot.Connected))
                {
                    PropertyInfo pi = m_refRoot.GetType().GetProperty("Data", BindingFlags.NonPublic | BindingFlags.Instance);
                    if (pi != null)
                    {
                        // GetGetMethod(true) also returns a non-public getter. The result is cast
                        // to IDWCoreDataObject, so a getter of another type throws here.
                        MethodInfo mi = pi.GetGetMethod(true);
                        flatRoot = (IDWCoreDataObject)mi.Invoke(m_refRoot, null);
                    }
                }
                return flatRoot;
            }
        }

        #region Initialization

        /// <summary>
        /// The order matters. The string resource must be set before InitializeControls, because
        /// the column headers and RecordsMenu read it. The flat root must be resolved before
        /// deciding between loading data and disabling the tree.
        /// </summary>
        public void Initialize(Root refRoot)
        {
            m_refStrRes = StringResource.Singleton;
            m_refRoot = refRoot;
            // Evaluated only once. If the Root connects later, nothing is picked up until
            // Initialize runs again.
            m_refFlatRoot = FlatRoot;

            InitializeControls();
            InitializeToolbar();
            Localize();

            if (m_refFlatRoot != null)
            {
                // EnableDisable only changes the tree. The toolbar stays usable in both branches.
                EnableDisable(true);
                LoadControl();
            }
            else
            {
                EnableDisable(false);
            }
        }

        internal void InitializeControls()
        {
            m_tdoc = new ListDocTree(DocDataMode.Fill, 1);
            tvwRecords.UsedDocument = m_tdoc;
            m_tdoc.AllowSubControls = true;

            IColumnNode column = null;
            // Adds the description column at index 1, 300 pixels wide. The existing column 0,
            // which holds the node text, is renamed to Name below. The string array passed to
            // AddChild fills column 1.
            column = tvwRecords.Columns.AddColumn(1, m_refStrRes.GetString("Cap_Description"), 300);
            column.IsSortable = true;
            column.HeaderColor = SystemColors.ControlText;

            column = tvwRecords.Columns[0];
            column.IsSortable = true;
            column.HeaderText = m_refStrRes.GetString("Cap_Name");
            column.HeaderColor = SystemColors.ControlText;

            tvwRecords.SelectionChanged += new EventHandler<ListControlEventArgs>(tvwRecords_SelectionChanged);

            // Built here because m_refStrRes is already set by this point, and GUI_UpdateRecords
            // below needs the menu.
            m_refRecordsMenu = new RecordsMenu(this);
            tvwRecords.AttachContextMenu(m_refRecordsMenu);

            // The tree is still empty, so the selection count is 0. Check-in, Undo and Properties
            // start disabled, and the menu shows only Refresh and Help.
            GUI_UpdateRecords();
        }

        /// <summary>
        /// Each Tag set here is the value tbar_ButtonClick switches on. The Check-in and Undo
        /// tooltips are reused as the titles of the error dialogs.
        /// </summary>
        internal void InitializeToolbar()
        {
            tbtnUser.ToolTipText     = m_refStrRes.GetString("Tip_ForceCheckin_BTN_User");
            tbtnUser.Tag             = ToolbarButtonAction.User;
            tbtnUser.ImageIndex      = (int)Images.Common_Users;

            tbtnObject.ToolTipText   = m_refStrRes.GetString("Tip_ForceChechin_BTN_Object");
            tbtnObject.Tag           = ToolbarButtonAction.Object;
            tbtnObject.ImageIndex    = (int)Images.Common_Data;

            tbtnCheckin.ToolTipText  = m_refStrRes.GetString("Tip_ForceCheckin_BTN_Checkin");
            tbtnCheckin.Tag          = ToolbarButtonAction.Checkin;
            tbtnCheckin.ImageIndex   = (int)Images.Common_Checkin;

            tbtnUndo.ToolTipText     = m_refStrRes.GetString("Tip_ForceCheckin_BTN_Undo");
            tbtnUndo.Tag             = ToolbarButtonAction.Undo;
            tbtnUndo.ImageIndex      = (int)Images.Common_Undo;

            tbtnProperties.ToolTipText = m_refStrRes.GetString("Tip_ForceCheckin_BTN_Properties");
            tbtnProperties.Tag         = ToolbarButtonAction.Properties;
            tbtnProperties.ImageIndex  = (int)Images.Common_Properties;

            tbtnCollapse.ToolTipText = m_refStrRes.GetString("Cap_Collapse");
            tbtnCollapse.Tag         = ToolbarButtonAction.Collapse;
            tbtnCollapse.ImageIndex  = (int)Images.Common_Collapse;

            tbtnExpand.ToolTipText   = m_refStrRes.GetString("Cap_Expand");
            tbtnExpand.Tag           = ToolbarButtonAction.Expand;
            tbtnExpand.ImageIndex    = (int)Images.Common_Expand;

            tbtnRefresh.ToolTipText  = m_refStrRes.GetString("Tip_ForceCheckin_BTN_Refresh");
            tbtnRefresh.Tag          = ToolbarButtonAction.Refresh;
            tbtnRefresh.ImageIndex   = (int)Images.Common_Refresh;

            tbtnSystem.ToolTipText   = m_refStrRes.GetString("Tip_ForceCheckin_BTN_System");
            tbtnSystem.Tag           = ToolbarButtonAction.System;
            tbtnSystem.ImageIndex    = (int)Images.Common_System;

            tbtnHelp.ToolTipText     = m_refStrRes.GetString("Tip_ForceCheckin_BTN_Help");
            tbtnHelp.Tag             = ToolbarButtonAction.Help;
            tbtnHelp.ImageIndex      = (int)Images.Common_Help;
        }

        internal void Localize()
        {
        }

        internal void EnableDisable(bool state)
        {
            tvwRecords.Enabled = state;
        }

        internal void LoadControl()
        {
            RefreshControl();
        }

        /// <summary>
        /// The three selection-dependent buttons are disabled first and turned back on by whichever
        /// single branch matches the selection count. For example, a selection of 2 enables
        /// Check-in and Undo but leaves Properties disabled.
        /// </summary>
        private void GUI_UpdateRecords()
        {
            tbtnCheckin.Enabled = false;
            tbtnUndo.Enabled = false;
            tbtnProperties.Enabled = false;

            try
            {
                DWFormsUtilities.SetClientBusy();
                int selectionCount = m_tdoc.GetSelection().Count;

                if (selectionCount == 0)
                {
                    m_refRecordsMenu.ShowContextMenu_NothingSelected();
                }

                if (selectionCount == 1)
                {
                    ITreeNode selNode = m_tdoc.GetSelection()[0];
                    // Only object nodes carry ObjectData in UserData. The Create…Node methods set
                    // UserData to null on grouping nodes, so this tells an object apart from a
                    // group.
                    bool sky = selNode.UserData != null;

                    tbtnCheckin.Enabled = true;
                    tbtnUndo.Enabled = true;
                    if (sky)
                    {
                        tbtnProperties.Enabled = true;
                        m_refRecordsMenu.ShowContextMenu_OneSelectedObject();
                    }
                    else
                    {
                        m_refRecordsMenu.ShowContextMenu_OneSelectedNotObject();
                    }
                }

                if (selectionCount > 1)
                {
                    tbtnCheckin.Enabled = true;
                    tbtnUndo.Enabled = true;
                    m_refRecordsMenu.ShowContextMenu_ManySelected();
                }
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
        }
        #endregion
        #region Commands
        /// <summary>
        /// Handles each selected node. An object node is checked in directly. A grouping node has
        /// every object below it checked in. When a check-in throws for an object whose status is
        /// Deleted, the forced delete path is tried, and the error is kept only if that also fails.
        /// Nodes are not de-duplicated, so an object selected together with one of its ancestors
        /// goes to CheckinObject once for each.
        /// </summary>
        internal void Checkin()
        {
            List<Exception> exceptionList = new List<Exception>();

            try
            {
                DWFormsUtilities.SetClientBusy();
                ITreeNodeCollection list = m_tdoc.GetSelection();
                foreach (ITreeNode node in list)
                {
                    if (node.UserData != null)
                    {
                        try
                        {
                            CheckinObject((ObjectData)node.UserData);
                        }
                        catch (Exception ex)
                        {
                            bool forced = false;
                            // CheckinObject re-reads the object into the same ObjectData instance
                            // before it fails, so this Status is the freshly read one, not the one
                            // from the last refresh.
                            if (((ObjectData)node.UserData).Status == EObjectStatus.Deleted)
                            {
                                forced = ForceDeleteAfterCheckinObject((ObjectData)node.UserData);
                            }
                            if (!forced)
                            {
                                exceptionList.Add(ex);
                            }
                        }
                    }
                    else if (node.HasChildren)
                    {
                        // GetChilds(true) is the form RememberUIStates uses to reach every node
                        // under the root, so here it covers all descendants, not only direct
                        // children.
                        ITreeNodeCollection childlist = (ITreeNodeCollection)node.GetChilds(true);
                        foreach (ITreeNode childnode in childlist)
                        {
                            if (childnode.UserData != null)
                            {
                                try
                                {
                                    CheckinObject((ObjectData)childnode.UserData);
                                }
                                catch (Exception ex)
                                {
                                    bool forced = false;
                                    if (((ObjectData)childnode.UserData).Status == EObjectStatus.Deleted)
                                    {
                                        forced = ForceDeleteAfterCheckinObject((ObjectData)childnode.UserData);
                                    }
                                    if (!forced)
                                    {
                                        exceptionList.Add(ex);
                                    }
                                }
                            }
                        }
                    }
                }
                // Runs even when some objects failed, so the tree shows the check-ins that did
                // succeed. An exception outside the per-object try blocks skips both the refresh
                // and the error dialog.
                RefreshControl();
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }

            // Errors are shown only after the busy state ends.
            ShowErrors(tbtnCheckin.ToolTipText, "Msg_Error_ForceCheckin", exceptionList);
        }

        /// <summary>
        /// Same processing as Checkin, but over every node that m_tdoc.GetNodes returns for a
        /// predicate that accepts everything, instead of over the selection.
        /// </summary>
        internal void CheckinAll()
        {
            List<Exception> exceptionList = new List<Exception>();
            try
            {
                DWFormsUtilities.SetClientBusy();
                ITreeNodeCollection list = m_tdoc.GetNodes(n => true);
                foreach (ITreeNode node in list)
                {
                    if (node.UserData != null)
                    {
                        try
                        {
                            CheckinObject((ObjectData)node.UserData);
                        }
                        catch (Exception ex)
                        {
                            bool forced = false;
                            if (((ObjectData)node.UserData).Status == EObjectStatus.Deleted)
                            {
                                forced = ForceDeleteAfterCheckinObject((ObjectData)node.UserData);
                            }
                            if (!forced)
                            {
                                exceptionList.Add(ex);
                            }
                        }
                    }
                    else if (node.HasChildren)
                    {
                        ITreeNodeCollection childlist = (ITreeNodeCollection)node.GetChilds(true);
                        foreach (ITreeNode childnode in childlist)
                        {
                            if (childnode.UserData != null)
                            {
                                try
                                {
                                    CheckinObject((ObjectData)childnode.UserData);
                                }
                                catch (Exception ex)
                                {
                                    bool forced = false;
                                    if (((ObjectData)childnode.UserData).Status == EObjectStatus.Deleted)
                                    {
                                        forced = ForceDeleteAfterCheckinObject((ObjectData)childnode.UserData);
                                    }
                                    if (!forced)
                                    {
                                        exceptionList.Add(ex);
                                    }
                                }
                            }
                        }
                    }
                }
                RefreshControl();
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }

            ShowErrors(tbtnCheckin.ToolTipText, "Msg_Error_ForceCheckin", exceptionList);
        }

        /// <summary>
        /// Same walk over the selection as Checkin, but without the deleted-object fallback. Every
        /// failure is collected.
        /// </summary>
        internal void UndoCheckout()
        {
            List<Exception> exceptionList = new List<Exception>();
            try
            {
                DWFormsUtilities.SetClientBusy();
                ITreeNodeCollection list = m_tdoc.GetSelection();
                foreach (ITreeNode node in list)
                {
                    if (node.UserData != null)
                    {
                        try
                        {
                            UndoCheckoutObject((ObjectData)node.UserData);
                        }
                        catch (Exception ex)
                        {
                            exceptionList.Add(ex);
                        }
                    }
                    else if (node.HasChildren)
                    {
                        ITreeNodeCollection childlist = (ITreeNodeCollection)node.GetChilds(true);
                        foreach (ITreeNode childnode in childlist)
                        {
                            if (childnode.UserData != null)
                            {
                                try
                                {
                                    UndoCheckoutObject((ObjectData)childnode.UserData);
                                }
                                catch (Exception ex)
                                {
                                    exceptionList.Add(ex);
                                }
                            }
                        }
                    }
                }
                RefreshControl();
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }

            ShowErrors(tbtnUndo.ToolTipText, "Msg_Error_ForceUndoCheckout", exceptionList);
        }

        /// <summary>
        /// Shows the errors collected by a command, if any. One error shows the whole exception;
        /// several show only their messages, in a single dialog.
        /// </summary>
        private void ShowErrors(string title, string messageKey, List<Exception> exceptionList)
        {
            if (exceptionList.Count == 1)
            {
                // A single failure passes the whole exception to the dialog. The text comes from
                // the resource key, and the title is the calling button's tooltip.
                CommonBox.ShowCritical(title, this.StringResource.GetString(messageKey), exceptionList[0], null);
            }
            else if (exceptionList.Count > 1)
            {
                string[] messages = new string[exceptionList.Count];
                for (int i = 0; i < exceptionList.Count; i++)
                {
                    messages[i] = exceptionList[i].Message;
                }
                CommonBox.ShowCritical(title, this.StringResource.GetString(messageKey), messages, null);
            }
        }

        /// <summary>
        /// The toolbar Expand acts on the whole tree from the root. The context-menu version,
        /// ExpandChildren, acts only on the selected nodes, with the same argument of 3.
        /// </summary>
        internal void ExpandTree()
        {
            m_tdoc.RootNode.ExpandChildren(3);
        }

        internal void ExpandChildren()
        {
            try
            {
                DWFormsUtilities.SetClientBusy();
                ITreeNodeCollection list = m_tdoc.GetSelection();
                foreach (ITreeNode node in list)
                {
                    node.ExpandChildren(3);
                }
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
        }

        /// <summary>
        /// The toolbar Collapse acts on the whole tree. CollapseChildren below is the context-menu
        /// version for the selection only.
        /// </summary>
        internal void CollapseTree()
        {
            m_tdoc.RootNode.CollapseChildren();
        }

        internal void CollapseChildren()
        {
            try
            {
                DWFormsUtilities.SetClientBusy();
                ITreeNodeCollection list = m_tdoc.GetSelection();
                foreach (ITreeNode node in list)
                {
                    node.CollapseChildren();
                }
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
        }

        /// <summary>
        /// Builds the path of ancestor texts, each followed by "|", from the top down. Example: for
        /// a type node "T1" under user node "U1" under the root, the result is the root's text,
        /// then "|U1|T1|". If reading a node's Text throws, its part is empty but the "|" is still
        /// added.
        /// </summary>
        private string ParentName(ITreeNode parentnode)
        {
            string parentName = string.Empty;

            if (parentnode != null)
            {
                ITreeNode grandparentnode = (ITreeNode)parentnode.Parent;
                parentName = ParentName(grandparentnode);
                try
                {
                    parentName += parentnode.Text;
                }
                catch (Exception)
                {
                }
                parentName += "|";
            }

            return parentName;
        }

        /// <summary>
        /// Object nodes are keyed by ObjectID, and grouping nodes by their text, both prefixed with
        /// ParentName of the parent. Example: "&lt;root&gt;|U1|T1|" followed by the ObjectID.
        /// Object keys stay stable across rebuilds even if the displayed name is resolved
        /// differently.
        /// </summary>
        private string GetNodeName(ITreeNode node)
        {
            string name = string.Empty;

            if (node != null)
            {
                if (node.UserData != null)
                {
                    ObjectData data = (ObjectData)node.UserData;
                    name = data.ObjectID;
                }
                else
                {
                    name = node.Text;
                }

                name = ParentName((ITreeNode)node.Parent) + name;
            }
            return name;
        }

        /// <summary>
        /// Must run before ClearTree, because it reads the live nodes. Both lists are cleared
        /// first, so only the state of the latest refresh is kept.
        /// </summary>
        internal void RememberUIStates()
        {
            m_TmpExpanded.Clear();
            m_TmpSelected.Clear();

            INodeCollection allNodes = m_tdoc.RootNode.GetChilds(true);
            for (int i = 0; i < allNodes.Count; i++)
            {
                ITreeNode node = (ITreeNode)allNodes[i];
                string name = GetNodeName(node);

                if (node.Selected)
                {
                    m_TmpSelected.Add(name);
                }
                if (node.Opened)
                {
                    m_TmpExpanded.Add(name);
                }
            }
        }

        /// <summary>
        /// Reselects and reopens every rebuilt node whose path key was recorded. After a change of
        /// sort order the paths differ, so most states no longer match.
        /// </summary>
        internal void RestoreUIStates()
        {
            INodeCollection allNodes = m_tdoc.RootNode.GetChilds(true);
            for (int i = 0; i < allNodes.Count; i++)
            {
                ITreeNode node = (ITreeNode)allNodes[i];
                string name = GetNodeName(node);

                if (m_TmpSelected.Contains(name))
                {
                    node.Selected = true;
                }
                if (m_TmpExpanded.Contains(name))
                {
                    node.Opened = true;
                }
            }
        }

        /// <summary>
        /// The order is essential: state is captured before the nodes are removed, the tree is
        /// rebuilt from a fresh query, and state is restored before the buttons and menu are
        /// updated for the new selection.
        /// </summary>
        internal void RefreshControl()
        {
            try
            {
                DWFormsUtilities.SetClientBusy();
                RememberUIStates();
                ClearTree();
                RetrieveRecords();
                FillTree();
                RestoreUIStates();
                GUI_UpdateRecords();
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
        }

        internal void ShowProperties()
        {
            try
            {
                DWFormsUtilities.SetClientBusy();
                // Only the active node is used, even when several nodes are selected.
                ITreeNode node = m_tdoc.GetSelection().ActiveNode;
                if ((node != null) && (node.UserData != null))
                {
                    ObjectData data = (ObjectData)node.UserData;
                    DataRow privateRow = null;
                    string privateName = null;
                    DataTable table = RetrievePrivateObject(data, out privateName);
                    // A row is passed only when exactly one came back. Otherwise the dialog gets
                    // null for that side, and it opens even when both sides are null.
                    if ((table != null) && (table.Rows.Count == 1))
                    {
                        privateRow = table.Rows[0];
                    }
                    DataRow publicRow = null;
                    string publicName = null;
                    table = RetrievePublicObject(data, out publicName);
                    if ((table != null) && (table.Rows.Count == 1))
                    {
                        publicRow = table.Rows[0];
                    }
                    // An exception anywhere in this block ends the method without showing a
                    // dialog. The finally block still resets the busy state.
                    frmForceCheckinDetail dialog = new frmForceCheckinDetail(data, privateRow, privateName, publicRow, publicName, m_DialogIcon);
                    dialog.ShowDialog(this);
                }
            }
            catch
            {
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
        }

        internal void ShowHelp()
        {
            QuateTo.Controls.HelpProvider.Singleton.ShowHelp(HelpTopics.Depot_ForceCheckin);
        }
        #endregion
        #region Events
        private void tvwRecords_SelectionChanged(object sender, QuaneRaControls.ListControlEventArgs e)
        {
            GUI_UpdateRecords();
        }

        private void tbar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {
            switch ((ToolbarButtonAction)e.Button.Tag)
            {
            case ToolbarButtonAction.User:
                // The User and Object buttons refresh only when they actually change the sort
                // order, so pressing the active one again does nothing.
                if (m_eSortorder != SortOrder.User)
                {
                    m_eSortorder = SortOrder.User;
                    RefreshControl();
                }
                break;
            case ToolbarButtonAction.Object:
                if (m_eSortorder != SortOrder.Object)
                {
                    m_eSortorder = SortOrder.Object;
                    RefreshControl();
                }
                break;
            case ToolbarButtonAction.Checkin:
                Checkin();
                break;
            case ToolbarButtonAction.Undo:
                UndoCheckout();
                break;
            case ToolbarButtonAction.Properties:
                ShowProperties();
                break;
            case ToolbarButtonAction.Expand:
                ExpandTree();
                break;
            case ToolbarButtonAction.Collapse:
                CollapseTree();
                break;
            case ToolbarButtonAction.Refresh:
                RefreshControl();
                break;
            case ToolbarButtonAction.System:
                // Flips between showing and hiding the objects that the first pass could not
                // place, then rebuilds the tree.
                m_bSystemView = !m_bSystemView;
                RefreshControl();
                break;
            case ToolbarButtonAction.Help:
                ShowHelp();
                break;
            }
        }
        #endregion
        #region Properties
        /// <summary>
        /// Read by RecordsMenu and ShowErrors. It is null until Initialize has run.
        /// </summary>
        internal StringResource StringResource
        {
            get { return m_refStrRes; }
        }
        #endregion
        #region Tree
        private void ClearTree()
        {
            m_tdoc.RootNode.RemoveChilds(true);
        }

        /// <summary>
        /// Builds an ObjectData for each record, keeping only those that CompleteObject accepts.
        /// That call may also delete stale checkout rows. The first pass nests the named objects by
        /// user and type, or by type and user. The system pass then attaches unnamed objects under
        /// objects they reference. Anything still unplaced goes under a System node. The sorted
        /// list maps each placed ObjectID to its data and serves as the parent index.
        /// </summary>
        private void FillTree()
        {
            ArrayList list = new ArrayList();
            if (m_Records != null)
            {
                foreach (DataRow row in m_Records.Rows)
                {
                    ObjectData data = new ObjectData();
                    data.UserObject = false;
                    // IDs are uppercased so they compare equal to the uppercased Guid strings
                    // produced in SearchForParentObject.
                    data.UserID = row["IDUser"].ToString().ToUpper();
                    data.UserName = row["Username"].ToString();
                    data.ObjectTypeID = row["IDObjType"].ToString().ToUpper();
                    data.ObjectTypeName = row["TypeName"].ToString();
                    data.ObjectID = row["IDObject"].ToString().ToUpper();
                    data.ObjectName = string.Empty;
                    data.ObjectDescription = string.Empty;
                    if (CompleteObject(ref data))
                    {
                        list.Add(data);
                    }
                }
            }
            // Create SortList for System view
            SortedList sortedList = new SortedList();

            ITreeNodeExt root = m_tdoc.RootNode as ITreeNodeExt;
            string parentValue = null;
            ITreeNodeExt node = null;
            string grandparentValue = null;
            ITreeNodeExt parent = null;

            switch (m_eSortorder)
            {
            case SortOrder.User:
                // First iteration for all assigned objects
                for (int i = 0; i < list.Count; i++)
                {
                    ObjectData data = (ObjectData)list[i];
                    if (data.UserObject)
                    {
                        // A new grouping node is created only when the key changes from the
                        // previous object. This depends on the query's "order by" matching the
                        // grouping. Example: (U1,T1),(U1,T1),(U1,T2),(U2,T1) becomes
                        // U1{T1{a,b},T2{c}} and U2{T1{d}}.
                        if ((parentValue == null) || (parentValue != data.UserID))
                        {
                            parentValue = data.UserID;
                            node = CreateUserNode(data.UserName, parentValue, root);
                            // Reset so that each new user node gets its own type node, even when
                            // its first type equals the last type under the previous user.
                            grandparentValue = null;
                        }
                        if ((grandparentValue == null) || (grandparentValue != data.ObjectTypeID))
                        {
                            grandparentValue = data.ObjectTypeID;
                            parent = CreateTypeNode(data.ObjectTypeName, grandparentValue, node);
                        }
                        CreateObjectNode(ref data, parent);
                        // SortedList.Add throws on a duplicate key, and the same ObjectID can
                        // occur in several checkout rows. The first placement stays the one used
                        // as a parent.
                        if (!sortedList.ContainsKey(data.ObjectID))
                        {
                            sortedList.Add(data.ObjectID, data);
                        }
                    }
                }
                break;
            case SortOrder.Object:
                // First iteration for all assigned objects
                for (int i = 0; i < list.Count; i++)
                {
                    ObjectData data = (ObjectData)list[i];
                    if (data.UserObject)
                    {
                        if ((parentValue == null) || (parentValue != data.ObjectTypeID))
                        {
                            parentValue = data.ObjectTypeID;
                            node = CreateTypeNode(data.ObjectTypeName, parentValue, root);
                            grandparentValue = null;
                        }
                        if ((grandparentValue == null) || (grandparentValue != data.UserID))
                        {
                            grandparentValue = data.UserID;
                            parent = CreateUserNode(data.UserName, grandparentValue, node);
                        }
                        CreateObjectNode(ref data, parent);
                        if (!sortedList.ContainsKey(data.ObjectID))
                        {
                            sortedList.Add(data.ObjectID, data);
                        }
                    }
                }
                break;
            }

            // **********************************************************************************
            // **** System Tree ! ***************************************************************
            // **********************************************************************************
            if (m_bSystemView)
            {
                bool objectMissed = false;

                bool again = true;
                // Repeats passes while the last pass placed anything, because an object placed in
                // one pass can be the parent of another. Example: for C→B→A with A already placed,
                // pass 1 places B, pass 2 places C, and pass 3 places nothing and ends the loop.
                while (again)
                {
                    // Reset on every pass, so after the loop it reports only the final pass, which
                    // placed nothing. It is therefore true exactly when some unplaced objects
                    // remain.
                    objectMissed = false;
                    again = false;
                    for (int i = 0; i < list.Count; i++)
                    {
                        ObjectData data = (ObjectData)list[i];
                        if (!data.UserObject && (data.Node == null))
                        {
                            ObjectData parentData = SearchForParentObject(sortedList, data);
                            if (parentData != null)
                            {
                                ITreeNodeExt tempnode = null;
                                INodeCollection childs = parentData.Node.GetChilds(false);
                                for (int t = 0; t < childs.Count; t++)
                                {
                                    // Reuses an existing type node under the parent whose column-0
                                    // text equals the type name, so siblings of one type share a
                                    // group.
                                    if (data.ObjectTypeName == ((ITreeNodeExt)childs[t]).GetColumnText(0))
                                    {
                                        tempnode = (ITreeNodeExt)childs[t];
                                        break;
                                    }
                                }
                                if (tempnode == null)
                                {
                                    tempnode = CreateTypeNode(data.ObjectTypeName, data.ObjectTypeID, parentData.Node);
                                }
                                CreateObjectNode(ref data, tempnode);
                                if (!sortedList.ContainsKey(data.ObjectID))
                                {
                                    sortedList.Add(data.ObjectID, data);
                                }
                                again = true;
                            }
                            else
                            {
                                objectMissed = true;
                            }
                        }
                    }
                }

                if (objectMissed)
                {
                    // Leftovers go under a System node and are grouped the same way as in the
                    // first pass. Their order comes from the list, which follows the query order.
                    ITreeNodeExt systemNode = CreateSystemNode("System", string.Empty, root);
                    parentValue = null;
                    grandparentValue = null;
                    switch (m_eSortorder)
                    {
                    case SortOrder.User:
                        for (int i = 0; i < list.Count; i++)
                        {
                            ObjectData data = (ObjectData)list[i];
                            // All named objects were placed in the first pass, so only unnamed,
                            // unplaced objects reach this point.
                            if (data.Node == null)
                            {
                                if ((parentValue == null) || (parentValue != data.UserID))
                                {
                                    parentValue = data.UserID;
                                    node = CreateUserNode(data.UserName, parentValue, systemNode);
                                    grandparentValue = null;
                                }
                                if ((grandparentValue == null) || (grandparentValue != data.ObjectTypeID))
                                {
                                    grandparentValue = data.ObjectTypeID;
                                    parent = CreateTypeNode(data.ObjectTypeName, grandparentValue, node);
                                }
                                CreateObjectNode(ref data, parent);
                                if (!sortedList.ContainsKey(data.ObjectID))
                                {
                                    sortedList.Add(data.ObjectID, data);
                                }
                            }
                        }
                        break;
                    case SortOrder.Object:
                        for (int i = 0; i < list.Count; i++)
                        {
                            ObjectData data = (ObjectData)list[i];
                            if (data.Node == null)
                            {
                                if ((parentValue == null) || (parentValue != data.ObjectTypeID))
                                {
                                    parentValue = data.ObjectTypeID;
                                    node = CreateTypeNode(data.ObjectTypeName, parentValue, systemNode);
                                    grandparentValue = null;
                                }
                                if ((grandparentValue == null) || (grandparentValue != data.UserID))
                                {
                                    grandparentValue = data.UserID;
                                    parent = CreateUserNode(data.UserName, grandparentValue, node);
                                }
                                CreateObjectNode(ref data, parent);
                                if (!sortedList.ContainsKey(data.ObjectID))
                                {
                                    sortedList.Add(data.ObjectID, data);
                                }
                            }
                        }
                        break;
                    }
                }
            }
        }
        
        /// <summary>
        /// The grouping-node helpers differ only in their icon. Each uses Name as the text and
        /// leaves the description column empty. The null UserData is what marks a grouping node for
        /// the menu, the commands and GetNodeName.
        /// </summary>
        private ITreeNodeExt CreateSystemNode(string Name, string ID, ITreeNodeExt Parent)
        {
            ITreeNodeExt node = Parent.AddChild(Name, new string[] { string.Empty });

            node.SetNodeIcon((int)Images.Common_System);
            node.UserData = null;
            return node;
        }

        private ITreeNodeExt CreateUserNode(string Name, string ID, ITreeNodeExt Parent)
        {
            ITreeNodeExt node = Parent.AddChild(Name, new string[] { string.Empty });

            node.SetNodeIcon((int)Images.Common_Users);
            node.UserData = null;
            return node;
        }

        private ITreeNodeExt CreateTypeNode(string Name, string ID, ITreeNodeExt Parent)
        {
            ITreeNodeExt node = Parent.AddChild(Name, new string[] { string.Empty });

            node.SetNodeIcon((int)Images.Common_Data);
            node.UserData = null;
            return node;
        }

        /// <summary>
        /// Creates the node for one object and links both ways: data.Node points to the node, and
        /// UserData points to the data. FillTree uses the first link to tell placed objects apart,
        /// and the commands use the second.
        /// </summary>
        private void CreateObjectNode(ref ObjectData data, ITreeNodeExt Parent)
        {
            #region Node icon
            int icon = -1;

            switch (data.Status)
            {
            case EObjectStatus.Created: icon = (int)Images.Common_NewObj; break;
            case EObjectStatus.Modified: icon = (int)Images.Common_ModifiedObj; break;
            // A Deleted object is shown with the undo image. Statuses not listed here keep the
            // default node icon.
            case EObjectStatus.Deleted: icon = (int)Images.Common_Undo; break;
            default: icon = -1; break;
            }
            #endregion

            string name = data.ObjectName;
            // The name falls back in order: ObjectName, then names from referenced rows via
            // GetObjectName (which issues database queries), then "ID: " followed by the ObjectID.
            if (name.Length <= 0)
            {
                name = GetObjectName(ref data);
            }
            if (name.Length <= 0)
            {
                name = "ID: " + data.ObjectID;
            }
            ITreeNodeExt node = Parent.AddChild(name, new string[] { data.ObjectDescription });
            if (icon != -1)
            {
                node.SetNodeIcon(icon);
            }
            data.Node = node;
            node.UserData = data;
        }

        /// <summary>
        /// Goes through the Guid columns of the object's row in table column order and returns the
        /// first placed object whose ID matches a value. It returns null when the row is null or
        /// nothing matches. Guid.ToString gives lowercase, hence the ToUpper.
        /// </summary>
        private ObjectData SearchForParentObject(SortedList list, ObjectData data)
        {
            if (data.Row != null)
            {
                foreach (DataColumn column in data.Row.Table.Columns)
                {
                    if ((column.DataType == typeof(Guid)) && (data.Row[column] != DBNull.Value))
                    {
                        string id = data.Row[column].ToString().ToUpper();
                        if (list.ContainsKey(id))
                        {
                            return (ObjectData)list[id];
                        }
                    }
                }
            }
            return null;
        }
        #endregion
        #region Functions
        /// <summary>
        /// Fills m_Records with one row per checkout: the object, the user, the user's name, the
        /// object type and the type name. The "order by" matches the grouping FillTree builds. If
        /// the query throws, m_Records stays null.
        /// </summary>
        private void RetrieveRecords()
        {
            if (m_refFlatRoot != null)
            {
                m_Records = null;
                try
                {
                    IDWCoreSQL adoSql = (IDWCoreSQL)m_refFlatRoot;
                    string sqlCommand = "select sCheckout.IDObject, sCheckout.IDUser as IDUser, cAuthObj.Name Username, sCheckout.IDObjType as IDObjType, sObjType.Name TypeName from sCheckout #NOLOCKHINT#, cAuthObjUser #NOLOCKHINT#, cAuthObj #NOLOCKHINT#, sObjType #NOLOCKHINT#, cUser #NOLOCKHINT# where (sCheckout.IDUser=cAuthObjUser.IDUser) and   (cAuthObjUser.IDAuthObj=cAuthObj.IDAuthObj) and   (cAuthObjUser.IDUser=cUser.IDUser) and   (Upper(cUser.Name)=Upper(cAuthObj.Identifier) or cUser.IDUser=cAuthObj.IDAuthObj) and   (sCheckout.IDObjType=sObjType.IDObjType) ";
                    // With this permission, a union adds checkouts by users who match no
                    // authorization object, named from the user table. Without it, the first
                    // select is limited to the current user's authorization object.
                    if (m_refFlatRoot.HasPermission("F79BFBC2-D0A9-4968-81C1-72779697845E"))
                    {
                        sqlCommand += "union select sCheckout.IDObject, sCheckout.IDUser, cUser.Name Username, sCheckout.IDObjType, sObjType.Name TypeName from sCheckout #NOLOCKHINT#, sObjType #NOLOCKHINT#, cUser #NOLOCKHINT# where (sCheckout.IDUser not in ( select distinct cAuthObjUser.IDUser from cAuthObjUser #NOLOCKHINT#,cAuthObj #NOLOCKHINT#,cUser #NOLOCKHINT# where (cAuthObjUser.IDAuthObj=cAuthObj.IDAuthObj) and   (cAuthObjUser.IDUser=cUser.IDUser) and   (Upper(cUser.Name)=Upper(cAuthObj.Identifier) or cUser.IDUser=cAuthObj.IDAuthObj) ))and   (sCheckout.IDUser =cUser.IDUser) and   (sCheckout.IDObjType=sObjType.IDObjType) ";
                    }
                    else
                    {
                        sqlCommand = sqlCommand + "and (cAuthObj.IDAuthObj='" + m_refFlatRoot.UserID().ToString().ToUpper().Replace("'", "''") + "') ";
                    }

                    // The "order by" comes after the union, so it sorts the combined result by the
                    // aliased IDUser and IDObjType columns.
                    switch (m_eSortorder)
                    {
                    case SortOrder.User: 
                        sqlCommand += "order by IDUser, IDObjType";
                        m_Records = adoSql.Execute(sqlCommand);
                        break;
                    case SortOrder.Object: 
                        sqlCommand += "order by IDObjType, IDUser";
                        m_Records = adoSql.Execute(sqlCommand);
                        break;
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Looks up the properties of the object's type whose field is a non-key reference field
        /// flagged U1, U2 or U3. For each one it reads the value from data.Row, fetches the
        /// referenced row and takes its Name. The names are joined with " - ", so "A" and "B" give
        /// "A - B". An exception returns the parts collected so far, and a null Row returns an
        /// empty string.
        /// </summary>
        private string GetObjectName(ref ObjectData data)
        {
            string name = string.Empty;
            if (m_refFlatRoot != null)
            {
                try
                {
                    string sql = "select sObjProp.Name, f2.Name as RefField, t2.Name as RefTable from sObjType #NOLOCKHINT#, sObjProp #NOLOCKHINT#, sField #NOLOCKHINT#, sField as f2 #NOLOCKHINT#, sTable as t2 #NOLOCKHINT# where sObjType.IDObjType = '{0}' and sObjType.IDObjType=sObjProp.IDObjType and sObjProp.IDField = sField.IDField and f2.IDField = sField.IDReferencedField and f2.IDTable = t2.IDTable and sField.PK = '0' and (sField.U1 = '1' or sField.U2 = '1' or sField.U3 = '1')";
                    sql = string.Format(sql, data.ObjectTypeID.ToUpper().Replace("'", "''"));
                    IDWCoreSQL adoSql = (IDWCoreSQL)m_refFlatRoot;
                    using (DataTable table = adoSql.Execute(sql))
                    {
                        for (int i = 0; i < table.Rows.Count; i++)
                        {
                            string fieldName = table.Rows[i]["Name"].ToString();
                            string referenceField = table.Rows[i]["RefField"].ToString();
                            string referenceTable = table.Rows[i]["RefTable"].ToString();
                            string fieldValue = data.Row[fieldName].ToString().ToUpper();
                            // Empty values, including DBNull (whose ToString is empty), are
                            // skipped, so no lookup is made for them.
                            if (fieldValue.Length > 0)
                            {
                                string sqlCommand = string.Format("select * from {0} #NOLOCKHINT# where {1} = '{2}'", referenceTable, referenceField, fieldValue.Replace("'", "''"));
                                using (DataTable result = adoSql.Execute(sqlCommand))
                                {
                                    if ((result.Rows.Count > 0) && (result.Columns.Contains("Name")))
                                    {
                                        string componentName = result.Rows[0]["Name"].ToString();
                                        if (componentName.Length > 0)
                                        {
                                            if (name.Length > 0)
                                            {
                                                name += " - ";
                                            }
                                            name += componentName;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
            return name;
        }

        /// <summary>
        /// For the three Reporting types and ProjectSharedString, a shared-string ID is read from
        /// the named column and resolved in the current culture. Every other type uses the Name
        /// column. The result is empty when the table is null or has no rows.
        /// </summary>
        private string GetDisplayName(ObjectData data, DataTable table)
        {
            string name = string.Empty;
            if ((table != null) && (table.Rows.Count > 0))
            {
                string columnname = null;
                switch (data.ObjectTypeName)
                {
                case "ReportingReport": columnname = "IDProjectNameSharedString"; break;
                case "ReportingFolder": columnname = "IDProjectNameSharedString"; break;
                case "ReportingPOVSetting": columnname = "IDProjectNameSharedString"; break;
                case "ProjectSharedString":
                    {
                        columnname = "ID";
                        break;
                    }
                }
                if (columnname != null)
                {
                    try
                    {
                        string id = table.Rows[0][columnname].ToString().ToUpper();
                        name = m_refFlatRoot.GetStringValue(id, m_refFlatRoot.Culture());
                    }
                    catch (Exception)
                    {
                    }
                }
                else
                {
                    if (table.Columns.Contains("Name"))
                    {
                        name = table.Rows[0]["Name"].ToString();
                    }
                }
            }
            return name;
        }

        private DataTable RetrievePrivateObject(ObjectData data, out string DisplayName)
        {
            DisplayName = null;
            DataTable result = null;
            try
            {
                ((IDWCoreAdmin)m_refFlatRoot).SetNextUserID(data.UserID);
                result = m_refFlatRoot.SelectObject(data.ObjectTypeName, data.ObjectID, false);
                // An empty result from the first select triggers the fallback to the checked-out
                // private objects, filtered on the object's ID. A null result skips the fallback.
                if ((result != null) && (result.Rows.Count == 0))
                {
                    result = null;
                    ((IDWCoreAdmin)m_refFlatRoot).SetNextUserID(data.UserID);
                    string filter = "@@ID='" + data.ObjectID + "'";
                    result = m_refFlatRoot.SelectCheckedOutObjects(data.ObjectTypeName, ECheckoutType.CheckinPrivateObjects, filter, false);
                }
                // Any exception leaves whatever result was assigned before it, possibly null, and
                // DisplayName stays null.
                DisplayName = GetDisplayName(data, result);
            }
            catch (Exception)
            {
            }
            return result;
        }

        /// <summary>
        /// Refreshes the ObjectData from the private object. It returns false, and deletes the
        /// checkout rows, when no row is found or the status is NotExists. It returns true when the
        /// lookup failed (table null) or found several rows, and in those cases the data is left as
        /// it was.
        /// </summary>
        private bool CompleteObject(ref ObjectData data)
        {
            bool rightData = true;
            string DisplayName = null;
            DataTable table = RetrievePrivateObject(data, out DisplayName);
            if (table != null)
            {
                if (table.Rows.Count == 1)
                {
                    DataRow row = table.Rows[0];

                    data.Row = row;
                    // StampStatus is converted without a check, so a DBNull value or a missing
                    // column throws out of this method to its caller.
                    data.Status = (EObjectStatus)Convert.ToInt32(row["StampStatus"]);

                    if ((DisplayName != null) && (DisplayName.Length > 0))
                    {
                        data.ObjectName = DisplayName;
                        data.UserObject = true;
                    }
                    else if (table.Columns.Contains("Name"))
                    {
                        data.ObjectName = row["Name"].ToString();
                        data.UserObject = true;
                    }
                    if (table.Columns.Contains("Description"))
                    {
                        if (row["Description"] != null)
                        {
                            // A DBNull description becomes an empty string through ToString.
                            data.ObjectDescription = row["Description"].ToString();
                        }
                    }
                    // The name fields above are already set at this point, but the object is still
                    // dropped.
                    if (data.Status == EObjectStatus.NotExists)
                    {
                        DeleteInvalidObject(data.ObjectID);
                        rightData = false;
                    }
                }
                else if (table.Rows.Count == 0)
                {
                    DeleteInvalidObject(data.ObjectID);
                    rightData = false;
                }
            }
            return rightData;
        }

        /// <summary>
        /// Removes every checkout row for this object ID, whichever user holds it. Errors are not
        /// caught, so they reach FillTree or the command that called it.
        /// </summary>
        private void DeleteInvalidObject(string objID)
        {
            IDWCoreSQL adoSql = (IDWCoreSQL)m_refFlatRoot;
            string command = "delete from sCheckout where IDObject='" + objID.Replace("'", "''") + "'";
            adoSql.ExecuteNonQuery(command);
        }

        private DataTable RetrievePublicObject(ObjectData data, out string DisplayName)
        {
            DisplayName = null;
            DataTable result = null;
            try
            {
                ((IDWCoreAdmin)m_refFlatRoot).SetNextUserID(data.UserID);
                result = m_refFlatRoot.SelectPublicObject(data.ObjectTypeName, data.ObjectID);
                DisplayName = GetDisplayName(data, result);
            }
            catch (Exception)
            {
            }
            return result;
        }

        /// <summary>
        /// Re-reads the object first. If it no longer exists, it is skipped without an error. The
        /// check-in runs in its own transaction. The log entry is written after commit or after
        /// rollback, and a failure is rethrown so that Checkin can collect it.
        /// </summary>
        private void CheckinObject(ObjectData data)
        {
            if (CompleteObject(ref data))
            {
                string protocollMessage = "Checkin(recursive) " + data.ObjectTypeName + "<" + data.ObjectID + "> for user <" + data.UserName + ">";
                try
                {
                    m_refFlatRoot.BeginTransaction();
                    ((IDWCoreAdmin)m_refFlatRoot).SetNextUserID(data.UserID);
                    m_refFlatRoot.Checkin(data.ObjectTypeName, data.ObjectID, true, "Forced Checkin");
                    m_refFlatRoot.CommitTransaction();
                    ((IDWCoreAdministration)m_refFlatRoot).ProtocolAdministrationAction(m_refFlatRoot.Username(), protocollMessage, "MMC COS ForceCheckin", "ok");
                }
                catch (Exception e)
                {
                    m_refFlatRoot.RollbackTransaction();
                    ((IDWCoreAdministration)m_refFlatRoot).ProtocolAdministrationAction(m_refFlatRoot.Username(), protocollMessage, "MMC COS ForceCheckin", "failed");
                    throw e;
                }
            }
        }

        /// <summary>
        /// Same pattern as CheckinObject, with UndoCheckout in place of Checkin.
        /// </summary>
        private void UndoCheckoutObject(ObjectData data)
        {
            if (CompleteObject(ref data))
            {
                string protocollMessage = "UndoCheckout(recursive) " + data.ObjectTypeName + "<" + data.ObjectID + "> for user <" + data.UserName + ">";
                try
                {
                    m_refFlatRoot.BeginTransaction();
                    ((IDWCoreAdmin)m_refFlatRoot).SetNextUserID(data.UserID);
                    m_refFlatRoot.UndoCheckout(data.ObjectTypeName, data.ObjectID, true);
                    m_refFlatRoot.CommitTransaction();
                    ((IDWCoreAdministration)m_refFlatRoot).ProtocolAdministrationAction(m_refFlatRoot.Username(), protocollMessage, "MMC COS ForceCheckin", "ok");
                }
                catch (Exception e)
                {
                    m_refFlatRoot.RollbackTransaction();
                    ((IDWCoreAdministration)m_refFlatRoot).ProtocolAdministrationAction(m_refFlatRoot.Username(), protocollMessage, "MMC COS ForceCheckin", "failed");
                    throw e;
                }
            }
        }

        /// <summary>
        /// Recovery for deleted objects whose check-in failed. It undoes the checkout, checks the
        /// object out again, deletes it and checks it in, all in one transaction. It returns true
        /// on success or when the object is already gone. On failure it rolls back, logs, and
        /// returns false without throwing, so the caller keeps the original check-in error.
        /// </summary>
        private bool ForceDeleteAfterCheckinObject(ObjectData data)
        {
            bool done = false;
            if (CompleteObject(ref data))
            {
                string protocollMessage = "ForceDeleteAfterCheckinObject(recursive) " + data.ObjectTypeName + "<" + data.ObjectID + "> for user <" + data.UserName + ">";
                try
                {
                    m_refFlatRoot.BeginTransaction();
                    ((IDWCoreAdmin)m_refFlatRoot).SetNextUserID(data.UserID);
                    m_refFlatRoot.UndoCheckout(data.ObjectTypeName, data.ObjectID, true);
                    m_refFlatRoot.Checkout(data.ObjectTypeName, data.ObjectID, true, true);
                    m_refFlatRoot.Delete(data.ObjectTypeName, data.ObjectID, true);
                    m_refFlatRoot.Checkin(data.ObjectTypeName, data.ObjectID, true, "Forced Checkin");
                    m_refFlatRoot.CommitTransaction();
                    done = true;
                    ((IDWCoreAdministration)m_refFlatRoot).ProtocolAdministrationAction(m_refFlatRoot.Username(), protocollMessage, "MMC COS ForceDeleteAfterCheckin", "ok");
                }
                catch (Exception)
                {
                    m_refFlatRoot.RollbackTransaction();
                    ((IDWCoreAdministration)m_refFlatRoot).ProtocolAdministrationAction(m_refFlatRoot.Username(), protocollMessage, "MMC COS ForceDeleteAfterCheckin", "failed");
                }
            }
            else
            {
                done = true;
            }
            return done;
        }
        #endregion

        private void ctlForceCheckin_Load(object sender, EventArgs e)
        {

        }
    }
}
