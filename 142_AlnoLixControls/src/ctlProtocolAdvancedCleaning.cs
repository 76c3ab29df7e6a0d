/*
 * Shows the protocol entries of four cleaning modules as rows in a multi-column list view and can
 * export them to a tab-separated log file. Initialize must run first: it sets the string resource,
 * gets the data object from the Root through reflection, builds columns, context menu and toolbar,
 * and loads records only if that data object exists. RefreshControl is the single reload path. It
 * saves the expanded and selected state by node path name, clears the tree, queries the sProtocol
 * table, adds one root child per row, restores that state and recomputes the context menu. Toolbar
 * clicks and RecordsMenu commands both call back into ExportProtocol, RefreshControl and ShowHelp.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Reflection;

using QuateTo.Controls;
using QuateTo.Resources;
using QuateTo.Tools;
using AlnoLix.Resource;
using AlnoLix.Tools;
using AlnoLix.Tree;
using AlnoLix.ServerAPI.Database;
using QuaneRaControls;

namespace AlnoLix.Controls
{
    /// <summary>
    /// Summary description for ctlProtocol.
    /// </summary>
    public class ctlProtocolAdvancedCleaning : System.Windows.Forms.UserControl
    {
        private static string[] m_ObjectTypes = new string[] { "", "LANGUAGE", "USER", "ACTIONRELATIONGR", "ACTIONLANGUAGE", "USERFILE", "ACTION", "GROUP", "USERGROUP" };

        /// <summary>
        /// Stored in each toolbar button's Tag by InitializeToolbar and cast back in
        /// tbar_ButtonClick to choose the action.
        /// </summary>
        enum ToolbarButtonAction { ExportProtocol, Refresh, Help };
        enum SortOrder { User, Object };
        enum NodeType { User, ObjectType, Object, System };
        /// <summary>
        /// Indices of the view's columns. ColumnCountProtocol equals the number of entries before
        /// it (4) and is passed as the column count in InitializeControls, so a new column must be
        /// inserted before it.
        /// </summary>
        enum Columns { User, Module, Description, Status, ColumnCountProtocol };

        #region Private Member

        /// <summary>
        /// Set by Initialize before InitializeControls runs, because the column captions, toolbar
        /// tips and the RecordsMenu constructor all read captions from it.
        /// </summary>
        private StringResource m_refStrRes;
        /// <summary>
        /// Built in InitializeControls; GUI_UpdateRecords sets which of its items are visible.
        /// </summary>
        private RecordsMenu m_refRecordsMenu;

        /// <summary>
        /// Data object read from the Root by the FlatRoot property; when it is null, Initialize
        /// disables the view and RetrieveRecords does not query.
        /// </summary>
        private IDWCoreDataObject m_refFlatRoot;

        private ListViewTree tvwRecords;
        /// <summary>
        /// Document displayed by tvwRecords; created in InitializeControls, so every tree method
        /// needs Initialize to have run.
        /// </summary>
        private ListDocTree m_tdoc;

        private Root m_refRoot;

        private Icon m_DialogIcon;
        private System.Windows.Forms.ToolTip tipToolTip;
        private System.Windows.Forms.ToolBar tbar;
        private System.Windows.Forms.ToolBarButton tbtnExportProtocol;

        /// <summary>
        /// Result of the last successful query; RetrieveRecords sets it to null first, so it stays
        /// null when the permission check fails or the query throws.
        /// </summary>
        private System.Data.DataTable m_Records;

        /// <summary>
        /// Path names from GetNodeName, captured by RememberUIStates and matched by RestoreUIStates
        /// around a rebuild of the tree.
        /// </summary>
        private System.Collections.Generic.List<string> m_TmpExpanded = new System.Collections.Generic.List<string>();
        private System.Collections.Generic.List<string> m_TmpSelected = new System.Collections.Generic.List<string>();

        private System.Windows.Forms.ToolBarButton tbtnSeperator1;
        private System.Windows.Forms.ToolBarButton tbtnRefresh;
        private System.Windows.Forms.ToolBarButton tbtnHelp;
        private System.Windows.Forms.Panel pnlMembersFilter;
        #endregion

        #region Ctor, Dispose

        /// <summary>
        /// The image lists are assigned after InitializeComponent because the toolbar and view do
        /// not exist before it. Columns, data and menus are set up later by Initialize.
        /// </summary>
        public ctlProtocolAdvancedCleaning(Icon dialogIcon)
        {
            // This call is required by the Windows.Forms Designer.
            m_DialogIcon = dialogIcon;
            InitializeComponent();

            tbar.ImageList = ImageManager.Singleton.ImageList;
            tvwRecords.IconImageList = ImageManager.Singleton.ImageList;
            tvwRecords.MenuToolbarImageList = ImageManager.Singleton.ImageList;
        }


        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components owns the tooltip created in InitializeComponent; the other designer
            // controls are disposed as children of this control by the base call.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion


        #region InitializeControls
        internal void InitializeControls()
        {
            // The column count given here comes from the Columns enum, so the document and the
            // AddColumn calls below agree on the number of columns.
            m_tdoc = new ListDocTree(DocDataMode.Data, (int)Columns.ColumnCountProtocol);
            tvwRecords.UsedDocument = m_tdoc;
            tvwRecords.Show();

            // Internally Create the Columns
            m_tdoc.AllowSubControls = true;

            // The four data columns are added in the same order as the sub-item array built by
            // CreateUserNode: user, module, description, status.
            IColumnNode column = tvwRecords.Columns.AddColumn((int)Columns.User, m_refStrRes.GetString("Cap_User"), 100);
            column.IsSortable = true;
            column.HeaderColor = SystemColors.ControlText;

            column = tvwRecords.Columns.AddColumn((int)Columns.Module, m_refStrRes.GetString("Cap_Module"), 100);
            column.IsSortable = true;
            column.HeaderColor = SystemColors.ControlText;

            column = tvwRecords.Columns.AddColumn((int)Columns.Description, m_refStrRes.GetString("Cap_Description"), 100);
            column.IsSortable = true;
            column.HeaderColor = SystemColors.ControlText;

            column = tvwRecords.Columns.AddColumn((int)Columns.Status, m_refStrRes.GetString("Cap_Status"), 100);
            column.IsSortable = true;
            column.HeaderColor = SystemColors.ControlText;

            // Column 0 gets the timestamp caption after the data columns are added; CreateUserNode
            // puts the formatted time as each node's own text.
            column = tvwRecords.Columns[0];
            column.IsSortable = true;
            column.HeaderText = m_refStrRes.GetString("Cap_TimeStamp");
            column.HeaderColor = SystemColors.ControlText;
            
            // Every change of selection recomputes which context-menu items are visible.
            tvwRecords.SelectionChanged += new EventHandler<ListControlEventArgs>(tvwRecords_SelectionChanged);

            //
            // Create Context Menus
            //
            m_refRecordsMenu = new RecordsMenu(this);
            // RecordsMenu, as the attached local menu, hands its items out through GetEnumerator
            // and gets clicks in OnCommand.
            tvwRecords.AttachContextMenu(m_refRecordsMenu);

            tvwRecords.FitLastColumn = false;

            // The tree is still empty here, so this sets the nothing-selected menu state.
            GUI_UpdateRecords();
        }

        // Shows context menu for selected items
        private void GUI_UpdateRecords()
        {
            // Chooses the menu state from the selection: none, exactly one, or more than one. When
            // exactly one node is selected, it also checks whether the node carries a record. The
            // three count checks cannot both match, and the busy cursor is reset in finally even
            // if a menu call throws.
            try
            {
                DWFormsUtilities.SetClientBusy();

                int selectedCount = m_tdoc.GetSelection().Count;
                // the demanded action depends on the number
                // and type of selected nodes.
                if (selectedCount == 0)
                {
                    // 0 Nodes selected
                    // --> show ProtocolAdvancedCleaning root context menu
                    m_refRecordsMenu.ShowContextMenu_NothingSelected();
                }
                if (selectedCount == 1)
                {
                    ITreeNode node = m_tdoc.GetSelection()[0];
                    // UserData is set only by CreateUserNode, so a non-null value marks a node
                    // built from a protocol row.
                    bool bIsObject = (node.UserData != null);

                    if (bIsObject == true)
                    {
                        // 1 Object selected
                        // --> show object context menu
                        m_refRecordsMenu.ShowContextMenu_OneSelectedObject();
                    }
                    else
                    {
                        // 1 other Node selected
                        // --> show other node context menu
                        m_refRecordsMenu.ShowContextMenu_OneSelectedNotObject();
                    }
                }
                if (selectedCount > 1)
                {
                    // Multiple objects selected
                    // --> show multiple node context menu
                    m_refRecordsMenu.ShowContextMenu_ManySelected();
                }
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
        }

        #endregion


        #region InitializeToolbar, ShowHelp, Localize

        internal void InitializeToolbar()
        {
            // Create Button Export Protocol
            tbtnExportProtocol.ToolTipText = m_refStrRes.GetString("Tip_ProtocolAdvancedCleaning_BTN_ExportProtocol");
            // tbar_ButtonClick casts this Tag back to ToolbarButtonAction to decide what the
            // button does.
            tbtnExportProtocol.Tag = ToolbarButtonAction.ExportProtocol;
            tbtnExportProtocol.ImageIndex = (int)Images.Memo;

            tbtnRefresh.ToolTipText = m_refStrRes.GetString("Tip_ForceCheckin_BTN_Refresh");
            tbtnRefresh.Tag = ToolbarButtonAction.Refresh;
            tbtnRefresh.ImageIndex = (int)Images.Refresh;

            tbtnHelp.Tag = ToolbarButtonAction.Help;
            tbtnHelp.ImageIndex = (int)Images.HelpTopic;
        }

        internal void Localize()
        {
        }

        #endregion


        #region Controls Operation

        /// <summary>
        /// Only the records view is switched; the toolbar keeps its state.
        /// </summary>
        internal void EnableDisable(bool state)
        {
            tvwRecords.Enabled = state;
        }

        internal void LoadControl()
        {
            // Loading is a full refresh, so the first load takes the same remember, clear, fill
            // and restore path as later reloads.
            RefreshControl();
        }

        // Expands the complete Records Tree
        internal void ExpandTree()
        {
            m_tdoc.RootNode.ExpandChildren(3);
        }

        // Expands child node of selected node(s)
        internal void ExpandChildren()
        {
            try
            {
                DWFormsUtilities.SetClientBusy();

                ITreeNodeCollection collection;
                collection = m_tdoc.GetSelection();

                // Applies to every selected node, so with multiple selection each node expands on
                // its own.
                foreach (ITreeNode item in collection)
                {
                    item.ExpandChildren(3);
                }
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
        }

        // Collapses the complete Records Tree
        internal void CollapseTree()
        {
            m_tdoc.RootNode.CollapseChildren();

        }

        // Collapses child node of selected node(s)
        internal void CollapseChildren()
        {
            try
            {
                DWFormsUtilities.SetClientBusy();
                ITreeNodeCollection collection;
                collection = m_tdoc.GetSelection();

                foreach (ITreeNode item in collection)
                {
                    item.CollapseChildren();
                }
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
        }
        #endregion


        #region TreeView Operations

        // Retrieve Parent Name(s) of node recursively
        private string ParentName(ITreeNode parentnode)
        {
            // Builds the path of all ancestors, from the top down, each followed by '|'. For a
            // chain R > A it returns "R|A|": the call for A first recurses to R, whose null parent
            // gives an empty string, and then appends "R|" and "A|". If reading Text throws, that
            // level adds only the separator.
            string parentName = string.Empty;

            if (parentnode != null)
            {
                ITreeNode parent = parentnode.Parent as ITreeNode;
                parentName = ParentName(parent);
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
        /// A record node is named by its UserName, not its Text (which is the time), and then
        /// prefixed with its ancestors' path. Two records of the same user under the same parent
        /// therefore get the same name, so RestoreUIStates selects or opens all of them when one
        /// was.
        /// </summary>
        private string GetNodeName(ITreeNode node)
        {
            string Name = string.Empty;

            if (node != null)
            {
                if (node.UserData != null)
                {
                    ObjectData nodedata = (ObjectData)node.UserData;
                    Name = nodedata.UserName;
                }
                else
                {
                    Name = node.Text;
                }

                Name = ParentName(node.Parent as ITreeNode) + Name;
            }

            return Name;
        }

        // Eliminates problems after destroying and recreating tree e.g. after refresh
        internal void RememberUIStates()
        {
            // Remember Expanded Notes
            m_TmpExpanded.Clear();
            // Both lists are cleared so that only the state just before this refresh is restored.
            m_TmpSelected.Clear();

            // GetChilds(true) is used here and in RestoreUIStates, so both walk the same set of
            // nodes.
            INodeCollection Childs = m_tdoc.RootNode.GetChilds(true);

            for (int i = 0; i < Childs.Count; i++)
            {
                ITreeNode node = Childs[i] as ITreeNode;
                string names = GetNodeName(node);

                // Selected and opened are recorded independently; a node can be added to both
                // lists.
                if (node.Selected)
                {
                    m_TmpSelected.Add(names);
                }
                if (node.Opened)
                {
                    m_TmpExpanded.Add(names);
                }
            }
        }

        // Eliminates problems after destroying and recreating tree e.g. after refresh
        internal void RestoreUIStates()
        {
            // Restore Expanded Notes
            INodeCollection Childs = m_tdoc.RootNode.GetChilds(true);

            // A rebuilt node gets its old state back when its path name is found; a node whose
            // name is new keeps the default state. Contains is a linear search, so the work grows
            // with nodes times saved names.
            for (int i = 0; i < Childs.Count; i++)
            {
                ITreeNode node = Childs[i] as ITreeNode;
                string names = GetNodeName(node);

                if (m_TmpSelected.Contains(names))
                {
                    node.Selected = true;
                }
                if (m_TmpExpanded.Contains(names) == true)
                {
                    node.Opened = true;
                }
            }
        }

        // Refreshes the records tree; keeps the status of opened and selected nodes
        internal void RefreshControl()
        {
            // The order matters. State must be captured before ClearTree removes the nodes,
            // restored only after FillTree has made new ones, and the menu updated last because
            // restoring can change the selection.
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

        // Fills the tree with records (the tree must be empty)
        private void FillTree()
        {
            // Records are added as direct children of the root, so the tree is one level deep.
            ITreeNodeExt rootNode = m_tdoc.RootNode as ITreeNodeExt;

            if (m_Records != null)
            {
                ObjectData data;

                // Rows come in the query's order (Time, then Module), and that is the order the
                // nodes are added in.
                foreach (DataRow row in m_Records.Rows)
                {
                    data = new ObjectData();
                    // The column names User, Action, Module, Time and Status must exist in the
                    // result; indexing a missing column throws, and that is not caught here. The
                    // Action column is shown as the description.
                    data.UserName = row["User"].ToString();
                    data.Description = row["Action"].ToString();
                    data.Module = row["Module"].ToString();
                    // The fixed-width, largest-unit-first format makes the text sort
                    // chronologically when compared as a string. A DBNull Time makes
                    // Convert.ToDateTime throw.
                    data.Time = Convert.ToDateTime(row["Time"]).ToString("yyyy-MM-dd HH:mm:ss");
                    data.Status = row["Status"].ToString();

                    CreateUserNode(data, rootNode);
                }
            }
        }

        // Removes all nodes from the tree
        private void ClearTree()
        {
            // Removes every node, so FillTree always starts from an empty tree.
            m_tdoc.RootNode.RemoveChilds(true);
        }

        // Adds an ObjectData Item to the Tree and specifies the parent node
        private ITreeNodeExt CreateUserNode(ObjectData data, ITreeNodeExt Parent)
        {
            // The node text is the time, and the sub-items follow the Columns enum order.
            ITreeNodeExt node = Parent.AddChild(data.Time, new string[] { data.UserName, data.Module, data.Description, data.Status });
            // UserData marks the node as a record for GUI_UpdateRecords and ExportProtocol.
            node.UserData = data;
            return node;
        }
        #endregion


        #region Database Operations

        // Retrieves Records
        private void RetrieveRecords()
        {
            if (m_refFlatRoot != null)
            {
                // Reset first, so a failed or refused query leaves an empty tree instead of the
                // previous rows.
                m_Records = null;
                try
                {
                    // The query runs only when both permission checks pass on the same data
                    // object. The cast to IDWCoreSSO, and a null from the IDWCoreSQL cast, would
                    // throw and be swallowed by the catch below.
                    if (m_refFlatRoot.HasPermission("F79BFBC2-D0A9-4968-81C1-72779697845E")
                        && ((IDWCoreSSO)m_refFlatRoot).HasSsoPermission("62ABC862-6B5C-4174-8EDE-2CE541A2402E"))
                    {
                        IDWCoreSQL sSqlDoc = m_refFlatRoot as IDWCoreSQL;
                        // Only protocol rows from the four listed modules are read, ordered by
                        // time and then module.
                        string sSql = @"select * from sProtocol
                            where Module in ('MMC COS ForceCheckin', 'MMC COS ForceDeleteAfterCheckin', 'MMC COS ObsoleteUsersGroup', 'MMC COS ResetUserData')
                            order by Time, Module";
                        m_Records = sSqlDoc.Execute(sSql);
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        private void ExportProtocol()
        {
            // Cancelling the dialog returns before the busy cursor is set or any file is touched.
            SaveFileDialog dlg = new SaveFileDialog();

            dlg.Title = StringResource.Singleton.GetString("Tip_ProtocolAdvancedCleaning_BTN_ExportProtocol");
            dlg.Filter = "Log files (*.log)|*.log|All files (*.*)|*.*";
            // The default name is built from the current local time, so repeated exports suggest
            // different names.
            dlg.FileName = DateTime.Now.ToString("yyyyMMdd-HHmmss") + "-RepositoryCleaning";
            if (dlg.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            try
            {
                DWFormsUtilities.SetClientBusy();

                ITreeNode root = m_tdoc.RootNode;
                // GetChilds(false) is enough because FillTree puts every record directly under the
                // root.
                INodeCollection children = root.GetChilds(false);
                StringBuilder builder = new StringBuilder();

                ObjectData data = null;
                // FileMode.Create overwrites an existing file. An exception from opening or
                // writing is not caught and reaches the caller, and the finally still resets the
                // cursor.
                using (FileStream filestream = new FileStream(dlg.FileName, FileMode.Create, FileAccess.ReadWrite))
                {
                    #region Add to LogFile
                    foreach (ITreeNode child in children)
                    {
                        data = (ObjectData)child.UserData;
                        if (data != null)
                        {
                            // One line per record, tab-separated and ending in CRLF; Status comes
                            // before Description here, unlike the column order in the view.
                            builder.AppendFormat("{0}\t{1}\t{2}\t{3}\t{4}\r\n", data.Time, data.UserName, data.Module, data.Status, data.Description);

                            AddText(filestream, builder.ToString());
                            // The builder is emptied after each line so every AddText call writes
                            // only the current record.
                            builder.Length = 0;
                        }
                    }
                    #endregion
                }
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }

        }

        private static void AddText(FileStream fs, string value)
        {
            // GetBytes never emits the byte-order mark, so the file has no preamble even though
            // the encoding is created with one enabled.
            Byte[] info = new UTF8Encoding(true).GetBytes(value);
            fs.Write(info, 0, info.Length);
        }
        #endregion


        #region Event Handlers

        private void tvwRecords_SelectionChanged(object sender, ListControlEventArgs e)
        {
            GUI_UpdateRecords();
        }

        private void tbar_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
        {
            // The Tag was set by InitializeToolbar; the enum value, not the button object, decides
            // the action.
            ToolbarButtonAction tba = (ToolbarButtonAction)e.Button.Tag;
            switch (tba)
            {
                case ToolbarButtonAction.ExportProtocol:
                    // After an export the tree is reloaded, as also done by OnCommand for the same
                    // command.
                    ExportProtocol();
                    RefreshControl();
                    break;
                case ToolbarButtonAction.Refresh:
                    RefreshControl();
                    break;
                case ToolbarButtonAction.Help:
                    ShowHelp();
                    break;
                default:
                    break;
            }
        }
        #endregion


        #region Helper Functions and Properties

        /// <summary>
        /// The order is required: the string resource before anything that reads captions,
        /// m_refRoot before FlatRoot reads it, and InitializeControls before LoadControl because it
        /// creates m_tdoc and the menu.
        /// </summary>
        public void Initialize(Root refRoot)
        {
            m_refStrRes = StringResource.Singleton;

            m_refRoot = refRoot;
            m_refFlatRoot = FlatRoot;

            InitializeControls();
            InitializeToolbar();
            Localize();

            // Without a data object the view is disabled and left empty; no query is attempted.
            if (m_refFlatRoot != null)
            {
                EnableDisable(true);
                LoadControl();
            }
            else
            {
                EnableDisable(false);
            }

        }

        internal void ShowHelp()
        {
            QuateTo.Controls.HelpProvider.Singleton.ShowHelp(QuateTo.Controls.HelpTopics.ProtocolAdvancedCleaning);
        }

        /// <summary>
        /// Read by RecordsMenu to localise its item captions; null until Initialize has run.
        /// </summary>
        internal StringResource StringResource
        {
            get
            {
                return m_refStrRes;
            }
        }

        /// <summary> 
        /// Gets the FlatRoot wrapper
        /// </summary>
        /// <returns></returns>
        private IDWCoreDataObject FlatRoot
        {
            get
            {
                IDWCoreDataObject refFlatRoot = null;

                // Returns null when no Root is set or it is not connected.
                if (m_refRoot != null && m_refRoot.Connected)
                {
                    // Looks up the non-public instance property Data on the Root's runtime type; a
                    // private property declared only on a base class is not found this way.
                    PropertyInfo oPropertyInfo = m_refRoot.GetType().GetProperty("Data", BindingFlags.NonPublic | BindingFlags.Instance);
                    if (oPropertyInfo != null)
                    {
                        MethodInfo oGetMethodInfo = oPropertyInfo.GetGetMethod(true);
                        // The getter's result must be an IDWCoreDataObject, otherwise the cast
                        // throws; an exception inside the getter surfaces as
                        // TargetInvocationException.
                        refFlatRoot = (IDWCoreDataObject)oGetMethodInfo.Invoke(m_refRoot, null);
                    }
                }
                return refFlatRoot;
            }
        }
        #endregion


        #region Nested RecordsMenu class
        /// <summary>
        /// Context menu attached to the records view; it builds its items once and forwards clicks
        /// to the owning control.
        /// </summary>
        private class RecordsMenu : IListViewLocalMenu, ITreeItemLocalMenu
        {
            #region Public Constants

            /// <summary>
            /// Command ids passed to MenuBuilder.AddItem and compared in OnCommand; each must stay
            /// unique.
            /// </summary>
            public const int Mnu_ExportProtocol = 0;

            public const int Mnu_Refresh = 5;
            public const int Mnu_Help = 6;

            #endregion

            #region Private Member

            private ControlPart m_controlPart;

            private ctlProtocolAdvancedCleaning m_ctlProtocolAdvancedCleaning;

            private ToolStripMenuItem m_mnuExportProtocol;
            private ToolStripSeparator m_mnuSeparator1;

            private ToolStripMenuItem m_mnuRefresh;
            private ToolStripSeparator m_mnuSeparator4;
            private ToolStripMenuItem m_mnuHelp;

            private ArrayList m_MenuItems;

            #endregion

            #region Public Methods
            public RecordsMenu(ctlProtocolAdvancedCleaning ProtocolAdvancedCleaning)
            {
                m_ctlProtocolAdvancedCleaning = ProtocolAdvancedCleaning;
                CreateMenu();
            }

            private void CreateMenu()
            {
                MenuBuilder builder = new MenuBuilder();
                // m_MenuItems is the container that GetEnumerator later hands out as the menu's
                // items.
                m_MenuItems = builder.CreateContainer();

                #region Export Protocol

                m_mnuExportProtocol = builder.AddItem(m_ctlProtocolAdvancedCleaning.StringResource.GetString("Mnu_ProtocolAdvancedCleaning_ExportProtocol"), Mnu_ExportProtocol, (int)Images.Memo);

                #endregion

                m_mnuSeparator1 = builder.AddSeparator();

                #region Refresh

                m_mnuRefresh = builder.AddItem(m_ctlProtocolAdvancedCleaning.StringResource.GetString("Mnu_ProtocolAdvancedCleaning_Refresh"), Mnu_Refresh, (int)Images.Refresh);
                #endregion

                m_mnuSeparator4 = builder.AddSeparator();

                #region Help

                m_mnuHelp = builder.AddItem(m_ctlProtocolAdvancedCleaning.StringResource.GetString("Mnu_ProtocolAdvancedCleaning_Help"), Mnu_Help, (int)Images.HelpTopic);

                #endregion
            }

            /// <summary>
            /// Each of the four selection states sets the same three items visible, so the menu
            /// looks the same whatever is selected.
            /// </summary>
            public void ShowContextMenu_NothingSelected()
            {
                #region Export Protocol

                m_mnuExportProtocol.Visible = true;

                #endregion

                #region Refresh

                m_mnuRefresh.Visible = true;
                #endregion

                #region Help

                m_mnuHelp.Visible = true;
                #endregion
            }

            public void ShowContextMenu_OneSelectedObject()
            {
                #region Export Protocol

                m_mnuExportProtocol.Visible = true;

                #endregion

                #region Refresh

                m_mnuRefresh.Visible = true;
                #endregion

                #region Help

                m_mnuHelp.Visible = true;
                #endregion
            }

            public void ShowContextMenu_OneSelectedNotObject()
            {
                #region Export Protocol

                m_mnuExportProtocol.Visible = true;

                #endregion

                #region Refresh

                m_mnuRefresh.Visible = true;
                #endregion

                #region Help

                m_mnuHelp.Visible = true;
                #endregion
            }

            public void ShowContextMenu_ManySelected()
            {
                #region Export Protocol

                m_mnuExportProtocol.Visible = true;

                #endregion

                #region Refresh

                m_mnuRefresh.Visible = true;
                #endregion

                #region Help

                m_mnuHelp.Visible = true;
                #endregion
            }
            #endregion

            #region Public Properties
            public ControlPart ControlPart
            {
                set
                {
                    m_controlPart = value;
                }
            }

            public ITreeNodeCollection Nodes
            {
                set
                {
                }
            }

            /// <summary>
            /// Sets the ColumnID of the ProtocolAdvancedCleaning control.
            /// </summary>
            public int ColumnID
            {
                set
                {
                }
            }

            /// <summary>
            /// Returning false tells the view this menu does not route commands elsewhere.
            /// </summary>
            public bool RouteCommand
            {
                get { return false; }
            }
            #endregion

            #region Event Handlers
            /// <summary>
            /// Handles the menu events (mouse clicks).
            /// </summary>
            /// <param name="itemIndex"></param>
            /// <param name="y"></param>
            public bool OnCommand(int itemIndex, int y)
            {
                // Dispatches on the command id given to AddItem; unknown ids fall to default and
                // do nothing.
                int ItemIndexInt = itemIndex ;
                switch (ItemIndexInt)
                {
                    case Mnu_ExportProtocol:
                        // Export is followed by a full reload, the same as the toolbar button.
                        m_ctlProtocolAdvancedCleaning.ExportProtocol();
                        m_ctlProtocolAdvancedCleaning.RefreshControl(); 
                        break;

                    case Mnu_Refresh:
                        m_ctlProtocolAdvancedCleaning.RefreshControl(); 
                        break;

                    case Mnu_Help:
                        m_ctlProtocolAdvancedCleaning.ShowHelp();
                        break;

                    // do nothing
                    default:
                        break;
                }
                // Returns true for every id, including ones not handled.
                return true;
            }

            public IEnumerator GetEnumerator()
            {
                return m_MenuItems.GetEnumerator();
            }
            #endregion
        }
        #endregion


        #region Nested ObjectData class
        /// <summary>
        /// One protocol row as shown in the tree; Time already holds the formatted text, not a
        /// DateTime.
        /// </summary>
        internal class ObjectData
        {
            public string UserName;
            public string Description;
            public string Time;
            public string Status;
            public string Module;
        }
        #endregion

        #region Create Controls
        private IContainer components;

        /// <summary>
        /// Designer-built layout: the toolbar with its buttons and click handler, and the list view
        /// with its visual settings; columns and data are added later by InitializeControls.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ctlProtocolAdvancedCleaning));
            this.tipToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.tbar = new System.Windows.Forms.ToolBar();
            this.tbtnExportProtocol = new System.Windows.Forms.ToolBarButton();
            this.tbtnSeperator1 = new System.Windows.Forms.ToolBarButton();
            this.tbtnRefresh = new System.Windows.Forms.ToolBarButton();
            this.tbtnHelp = new System.Windows.Forms.ToolBarButton();
            this.pnlMembersFilter = new System.Windows.Forms.Panel();
            this.tvwRecords = new QuaneRaControls.ListViewTree();
            this.SuspendLayout();
            // 
            // tbar
            // 
            resources.ApplyResources(this.tbar, "tbar");
            this.tbar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.tbtnExportProtocol,
            this.tbtnSeperator1,
            this.tbtnRefresh});
            this.tbar.Divider = false;
            this.tbar.Name = "tbar";
            this.tbar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.tbar_ButtonClick);
            // 
            // tbtnExportProtocol
            // 
            resources.ApplyResources(this.tbtnExportProtocol, "tbtnExportProtocol");
            this.tbtnExportProtocol.Name = "tbtnExportProtocol";
            // 
            // tbtnSeperator1
            // 
            this.tbtnSeperator1.Name = "tbtnSeperator1";
            this.tbtnSeperator1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // tbtnRefresh
            // 
            resources.ApplyResources(this.tbtnRefresh, "tbtnRefresh");
            this.tbtnRefresh.Name = "tbtnRefresh";
            // 
            // tbtnHelp
            // 
            resources.ApplyResources(this.tbtnHelp, "tbtnHelp");
            this.tbtnHelp.Name = "tbtnHelp";
            // 
            // pnlMembersFilter
            // 
            resources.ApplyResources(this.pnlMembersFilter, "pnlMembersFilter");
            this.pnlMembersFilter.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pnlMembersFilter.Name = "pnlMembersFilter";
            // 
            // tvwRecords
            // 
            this.tvwRecords.AllowDrop = true;
            this.tvwRecords.AllowSubColumns = false;
            resources.ApplyResources(this.tvwRecords, "tvwRecords");
            this.tvwRecords.AutoFitRow = false;
            this.tvwRecords.BackColor = System.Drawing.SystemColors.Window;
            this.tvwRecords.BorderColor = System.Drawing.SystemColors.ControlText;
            this.tvwRecords.Caption = false;
            this.tvwRecords.CaptionBackColor = System.Drawing.SystemColors.ActiveCaption;
            this.tvwRecords.CaptionFont = new System.Drawing.Font("Tahoma", 8F);
            this.tvwRecords.CaptionText = "ad";
            this.tvwRecords.CaptionTextColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.tvwRecords.ColumnLinesColor = System.Drawing.Color.Empty;
            this.tvwRecords.CursorColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(255)))));
            this.tvwRecords.DisabledItemBackgroundColor = System.Drawing.SystemColors.Window;
            this.tvwRecords.EnableToolbar = false;
            this.tvwRecords.FirstVisibleNode = null;
            this.tvwRecords.FitLastColumn = true;
            this.tvwRecords.ForeColor = System.Drawing.SystemColors.WindowText;
            this.tvwRecords.FullRowSelect = true;
            this.tvwRecords.Header = true;
            this.tvwRecords.HyperLinkColor = System.Drawing.Color.Blue;
            this.tvwRecords.InvertHierarchy = false;
            this.tvwRecords.ItemFont = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.tvwRecords.ItemFontColor = System.Drawing.SystemColors.WindowText;
            this.tvwRecords.ItemFontColorSelected = System.Drawing.SystemColors.HighlightText;
            this.tvwRecords.Name = "tvwRecords";
            this.tvwRecords.RowHeight = 17;
            this.tvwRecords.RowLinesColor = System.Drawing.Color.FromArgb(((int)(((byte)(211)))), ((int)(((byte)(211)))), ((int)(((byte)(211)))));
            this.tvwRecords.RowLinesMode = QuaneRaControls.RowLinesMode.NONE;
            this.tvwRecords.SelectionColor = System.Drawing.SystemColors.Highlight;
            this.tvwRecords.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
            this.tvwRecords.ShowNodeIcon = true;
            this.tvwRecords.TreeLinesColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.tvwRecords.TreeLinesForRootItem = true;
            this.tvwRecords.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            // 
            // ctlProtocolAdvancedCleaning
            // 
            this.Controls.Add(this.tbar);
            this.Controls.Add(this.tvwRecords);
            this.Name = "ctlProtocolAdvancedCleaning";
            resources.ApplyResources(this, "$this");
            this.Load += new System.EventHandler(this.ctlProtocolAdvancedCleaning_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private void ctlProtocolAdvancedCleaning_Load(object sender, System.EventArgs e)
        {

        }

        private void m_MemberFilterControl_Save(object sender, System.EventArgs args)
        {
           
        }
    }
}
