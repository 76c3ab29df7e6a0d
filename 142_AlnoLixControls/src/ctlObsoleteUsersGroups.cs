/*
 * Shows a flat list of users, groups and authorization objects in a tree-list control, taken from
 * a SQL query, and deletes all of them on request. Initialize must be called after construction:
 * it reads the core data object from the supplied root, builds the columns, the toolbar and the
 * context menu, and fills the list if a connection exists. Every refresh saves the selected and
 * expanded nodes by path name, rebuilds the tree from a fresh query and then restores those
 * states. Deletion goes through the toolbar or the context menu, runs one transaction per listed
 * row, and is followed by a refresh.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

using QuateTo.Controls;
using QuateTo.Resources;
using QuateTo.Tools;
using AlnoLix.Resource;
using QuaneRaControls;
using AlnoLix.Tools;
using AlnoLix.Tree;
using AlnoLix.ServerAPI.Database;
using System.Collections.Generic;

namespace AlnoLix.Controls
{
    public class ctlObsoleteUsersGroups : System.Windows.Forms.UserControl
    {
        #region controls
        private System.Windows.Forms.ToolTip tipToolTip;
        private QuaneRaControls.ListViewTree tvwRecords;

        private System.Windows.Forms.ToolBar tbar;
        private System.Windows.Forms.ToolBarButton tbtnDeleteAll;
        private System.Windows.Forms.ToolBarButton tbtnSeperator1;
        private System.Windows.Forms.ToolBarButton tbtnRefresh;
        private System.Windows.Forms.ToolBarButton tbtnHelp;

        #endregion

        #region Member-Variablen
        private StringResource m_refStrRes;
        private RecordsMenu m_refRecordsMenu;
        /// <summary>
        /// Core data object read once in Initialize; null when the root is missing or not
        /// connected, and then loading and deletion are skipped.
        /// </summary>
        private IDWCoreDataObject m_refFlatRoot;

        ListDocTree m_tdoc;
        Root m_refRoot;
        Icon m_DialogIcon;

        private System.ComponentModel.IContainer components;
        private DataTable m_Records;
        /// <summary>
        /// Path-style node names saved by RememberUIStates and matched again by RestoreUIStates
        /// after the tree has been rebuilt.
        /// </summary>
        private List<string> m_TmpExpanded = new List<string>();
        private List<string> m_TmpSelected = new List<string>();
        #endregion

        private enum NodeType
        {
            User = 0,
            ObjectType,
            Object,
            System
        }

        private enum SortOrder
        {
            User = 0,
            Object
        }

        private enum ToolbarButtonAction
        {
            DeleteAll,
            Refresh,
            Help
        }

        #region Construktor

        /// <summary>
        /// The image lists can only be assigned once InitializeComponent has created the controls;
        /// the tree document, the menu and the data stay null until Initialize runs.
        /// </summary>
        public ctlObsoleteUsersGroups(Icon dialogIcon)
        {
            m_DialogIcon = dialogIcon;

            InitializeComponent();

            tvwRecords.IconImageList = AlnoLix.Resource.ImageManager.Singleton.ImageList;
            tvwRecords.MenuToolbarImageList = AlnoLix.Resource.ImageManager.Singleton.ImageList;
            tbar.ImageList = AlnoLix.Resource.ImageManager.Singleton.ImageList;
        }

        #endregion

        #region VS-Generated
        /// <summary>
        /// Die verwendeten Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code
        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ctlObsoleteUsersGroups));
            this.tipToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.tvwRecords = new QuaneRaControls.ListViewTree();
            this.tbar = new System.Windows.Forms.ToolBar();
            this.tbtnDeleteAll = new System.Windows.Forms.ToolBarButton();
            this.tbtnSeperator1 = new System.Windows.Forms.ToolBarButton();
            this.tbtnRefresh = new System.Windows.Forms.ToolBarButton();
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
            this.tbtnDeleteAll,
            this.tbtnSeperator1,
            this.tbtnRefresh});
            this.tbar.Divider = false;
            this.tbar.Name = "tbar";
            this.tbar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.tbar_ButtonClick);
            // 
            // tbtnDeleteAll
            // 
            resources.ApplyResources(this.tbtnDeleteAll, "tbtnDeleteAll");
            this.tbtnDeleteAll.Name = "tbtnDeleteAll";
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
            // ctlObsoleteUsersGroups
            // 
            this.Controls.Add(this.tbar);
            this.Controls.Add(this.tvwRecords);
            this.Name = "ctlObsoleteUsersGroups";
            resources.ApplyResources(this, "$this");
            this.Load += new System.EventHandler(this.ctlObsoleteUsersGroups_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        #endregion

        #region Member-Properties
        /// <summary>
        /// Reads the non-public instance property "Data" of the root by reflection, and only while
        /// the root reports it is connected; GetGetMethod(true) also returns a non-public accessor.
        /// If the root is null, not connected or has no such property, the result is null.
        /// </summary>
        private IDWCoreDataObject FlatRoot
        {
            get
            {
                IDWCoreDataObject FlatRoot = null;
                if (m_refRoot != null)
                {
                    if (m_refRoot.Connected)
                    {
                        PropertyInfo prop = m_refRoot.GetType().GetProperty("Data", BindingFlags.Instance | BindingFlags.NonPublic);
                        if (prop != null)
                        {
                            MethodInfo getMethod = prop.GetGetMethod(true);
                            FlatRoot = (IDWCoreDataObject)getMethod.Invoke(m_refRoot, null);
                        }
                    }
                }
                return FlatRoot;
            }
        }

        #endregion
       
        #region Methoden: Init, Localize, Load, Enable/Disable, Tree
        /// <summary>
        /// The order matters: the string resource must be set before the controls and toolbar are
        /// built, because their captions and tooltips come from it.
        /// </summary>
        public void Initialize(Root refRoot)
        {
            m_refStrRes = StringResource.Singleton;
            m_refRoot = refRoot;
            m_refFlatRoot = FlatRoot;

            InitializeControls();
            InitializeToolbar();
            Localize();

            // Nur wenn vorhanden...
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

        internal void InitializeControls()
        {
            // Static document that holds every node the control shows; ClearTree, FillTree, the
            // selection queries and the expand and collapse methods all work on it.
            m_tdoc = new ListDocTree(DocDataMode.Static, 5);
            tvwRecords.UsedDocument = m_tdoc;
            m_tdoc.AllowSubControls = true;

            // Columns 1 to 5 follow the same order as the value array that CreateUserNode passes
            // to AddChild: description, SSO type name, identifier, object type and object ID,
            // while column 0 shows the node text, which is the user name.
            IColumnNode col1 = tvwRecords.Columns.AddColumn(1, m_refStrRes.GetString("Cap_Description"), 250);
            col1.IsSortable = true;
            col1.HeaderColor = SystemColors.ControlText;
            IColumnNode col2 = tvwRecords.Columns.AddColumn(2, m_refStrRes.GetString("Cap_SSOTypeName"), 100);
            col2.IsSortable = true;
            col2.HeaderColor = SystemColors.ControlText;
            IColumnNode col3 = tvwRecords.Columns.AddColumn(3, m_refStrRes.GetString("Cap_Identifier"), 300);
            col3.IsSortable = true;
            col3.HeaderColor = SystemColors.ControlText;
            IColumnNode col4 = tvwRecords.Columns.AddColumn(4, m_refStrRes.GetString("Cap_ObjectType"), 100);
            col4.IsSortable = true;
            col4.HeaderColor = SystemColors.ControlText;
            IColumnNode col5 = tvwRecords.Columns.AddColumn(5, m_refStrRes.GetString("Cap_ObjectID"), 100);
            col5.IsSortable = true;
            col5.HeaderColor = SystemColors.ControlText;

            // Name Spalte (Pflicht)
            IColumnNode col0 = tvwRecords.Columns[0];
            col0.IsSortable = true;
            col0.HeaderText = m_refStrRes.GetString("Cap_Name");
            col0.HeaderColor = SystemColors.ControlText;

            tvwRecords.SelectionChanged += new EventHandler<ListControlEventArgs>(tvwRecords_SelectionChanged);

            // The menu has to exist before GUI_UpdateRecords below, since that method calls it to
            // set which entries are visible.
            m_refRecordsMenu = new RecordsMenu(this);
            tvwRecords.AttachContextMenu(m_refRecordsMenu);

            tvwRecords.FitLastColumn = false;

            GUI_UpdateRecords();
        }

        internal void InitializeToolbar()
        {
            tbtnDeleteAll.ToolTipText = m_refStrRes.GetString("Tip_ObsoleteUsersGroups_BTN_DeleteAll");
            tbtnDeleteAll.Tag = ToolbarButtonAction.DeleteAll;
            // The Tag values set here are what tbar_ButtonClick casts back to ToolbarButtonAction
            // to choose an action.
            tbtnDeleteAll.ImageIndex = (int)AlnoLix.Resource.Images.obsoleteusr;

            // Help & Refresh
            tbtnRefresh.ToolTipText = m_refStrRes.GetString("Tip_ForceCheckin_BTN_Refresh");
            tbtnRefresh.Tag = ToolbarButtonAction.Refresh;
            tbtnRefresh.ImageIndex = (int)AlnoLix.Resource.Images.refresh;
            tbtnHelp.Tag = ToolbarButtonAction.Help;
            tbtnHelp.ImageIndex = (int)AlnoLix.Resource.Images.help;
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
            // refresh refreshes everything...
            RefreshControl();
        } 
        #endregion

        #region Records, ContextMenu and Tree
        /// <summary>
        /// Picks the context menu variant from the size of the selection: none, exactly one, or
        /// more than one. With a single node it checks whether UserData holds an ObjectData, which
        /// is true for every row added by CreateUserNode. The busy cursor is reset in finally, even
        /// if a menu call throws.
        /// </summary>
        private void GUI_UpdateRecords()
        {
            try
            {
                DWFormsUtilities.SetClientBusy();
                ITreeNodeCollection selection = m_tdoc.GetSelection();
                int selCount = selection.Count;

                if (selCount == 0)
                    m_refRecordsMenu.ShowContextMenu_NothingSelected();

                if (selCount == 1)
                {
                    ITreeNode node = selection[0];
                    bool isObject = (node.UserData != null);

                    if (isObject)
                        m_refRecordsMenu.ShowContextMenu_OneSelectedObject();
                    else
                        m_refRecordsMenu.ShowContextMenu_OneSelectedNotObject();
                }

                if (selCount > 1)
                    m_refRecordsMenu.ShowContextMenu_ManySelected();
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
        }

        /// <summary>
        /// Deletes every listed row, not only the selected ones, by walking the direct children of
        /// the root. A failure on one row is caught and its message kept, so the remaining rows are
        /// still tried; all collected messages appear together in one critical box once the busy
        /// cursor has been reset. Callers refresh the tree afterwards.
        /// </summary>
        private void DeleteAll()
        {
            List<string> Errors = new List<string>();
            try
            {
                DWFormsUtilities.SetClientBusy();
                ITreeNode Root = m_tdoc.RootNode;
                INodeCollection rootNodes = Root.GetChilds(false);
                foreach(ITreeNode node in rootNodes)
                {
                    if (node.UserData != null)
                    {
                        try
                        {
                            DeleteObject((ObjectData)node.UserData);
                        }
                        catch (Exception ex)
                        {
                            Errors.Add(ex.Message);
                        }
                    }
                }
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
            if (Errors.Count>0)
                CommonBox.ShowCritical(tbtnDeleteAll.ToolTipText, m_refStrRes.GetString("Msg_Error_ForceUndoCheckout"),  Errors.ToArray(), null);
        }

        internal void ExpandTree()
        {
            m_tdoc.RootNode.ExpandChildren(3);
        }

        internal void ExpandChildren()
        {
            try
            {
                DWFormsUtilities.SetClientBusy();
                ITreeNodeCollection Selection = m_tdoc.GetSelection();
                foreach (ITreeNode node in Selection)
                {
                    node.ExpandChildren(3);
                }
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
        }

        internal void CollapseTree()
        {
            m_tdoc.RootNode.CollapseChildren();
        }

        internal void CollapseChildren()
        {
            try
            {
                DWFormsUtilities.SetClientBusy();
                ITreeNodeCollection Selection = m_tdoc.GetSelection();
                foreach (ITreeNode node in Selection)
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
        /// Builds the ancestor path from the top down by recursing before it appends, and ends each
        /// level with "|". For a node N under P under the root R the result is R's text, "|", "P",
        /// "|", to which GetNodeName then appends N. If reading Text throws, that level adds only
        /// the separator.
        /// </summary>
        private string ParentName(ITreeNode parentnode)
        {
            string strText = String.Empty;
            if (parentnode != null)
            {
                ITreeNode iParent = (ITreeNode)parentnode.Parent;
                strText = ParentName(iParent);
                try
                {
                    strText += parentnode.Text;
                }
                catch (Exception)
                {
                }
                strText += "|";
            }
            return strText;
        }

        /// <summary>
        /// Object nodes use the stored user name, other nodes use their text, and the parent path
        /// is put in front. Two rows with the same name under the same parent give the same key, so
        /// restoring the state of one also selects or opens the other.
        /// </summary>
        private string GetNodeName(ITreeNode node)
        {
            string strNodeName = String.Empty;
            if (node != null)
            {
                if (node.UserData != null)
                {
                    ObjectData data = (ObjectData)node.UserData;
                    strNodeName = data.UserName;
                }
                else
                {
                    strNodeName = node.Text;
                }
                strNodeName = ParentName((ITreeNode)node.Parent) + strNodeName;

            }
            return strNodeName;
        }

        /// <summary>
        /// Save expanded and selected nodes to restore them later.
        /// Needed when Tree ist refreshed.
        /// </summary>
        internal void RememberUIStates()
        {
            // Both lists are cleared first so that states from an earlier refresh cannot come
            // back.
            m_TmpExpanded.Clear();
            m_TmpSelected.Clear();
            // All Nodes
            INodeCollection nodes = m_tdoc.RootNode.GetChilds(true);
            for (int i = 0; i < nodes.Count; i++)
            {
                ITreeNode iNode = (ITreeNode)nodes[i];
                string strNodeName = GetNodeName(iNode);

                if (iNode.Selected)
                {
                    m_TmpSelected.Add(strNodeName);
                }
                if (iNode.Opened)
                {
                    m_TmpExpanded.Add(strNodeName);
                }
            }
        }

        /// <summary>
        /// Restore expanded and selected nodes. Needed when Tree ist refreshed.
        /// </summary>
        internal void RestoreUIStates()
        {
            // All Nodes
            INodeCollection nodes = m_tdoc.RootNode.GetChilds(true);
            // Rebuilt nodes are matched only by name, so a saved name that no longer appears after
            // the refresh is ignored.
            for (int i = 0; i < nodes.Count; i++)
            {
                ITreeNode iNode = (ITreeNode)nodes[i];
                string strNodeName = GetNodeName(iNode);

                if (m_TmpSelected.Contains(strNodeName))
                {
                    iNode.Selected = true;
                }
                if (m_TmpExpanded.Contains(strNodeName))
                {
                    iNode.Opened = true;
                }
            }

        }

        /// <summary>
        /// States have to be saved before ClearTree removes the nodes, and restored only after
        /// FillTree has created the new ones. GUI_UpdateRecords then runs because the restored
        /// selection can change which menu variant applies.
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
        #endregion

        /// <summary>
        /// One row of the query result, attached to its tree node as UserData; DeleteAll and
        /// DeleteObject use its object type name and ID to find what to delete.
        /// </summary>
        internal class ObjectData
        {
            public string UserName;
            public string ObjectTypeName;
            public string ObjectID;
            public string SSOTypeName;
            public string Description;
            public string Identifier;

            public ITreeNodeExt Node;
            public DataRow Row;

            public ObjectData()
            {
            }
        }

        #region Events
        private void tvwRecords_SelectionChanged(object sender, ListControlEventArgs e)
        {
            GUI_UpdateRecords();
        }

        private void tbar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {
            // Assumes that the clicked button's Tag was set in InitializeToolbar.
            switch ((ToolbarButtonAction)(e.Button.Tag))
            {
                case ToolbarButtonAction.DeleteAll:
                    DeleteAll();
                    // The refresh removes the deleted rows from the view and shows any rows whose
                    // deletion failed.
                    RefreshControl();
                    break;

                case ToolbarButtonAction.Refresh:
                    RefreshControl();
                    break;

                case ToolbarButtonAction.Help:
                    ShowHelp();
                    break;
            }
        }

        internal AlnoLix.Resource.StringResource StringResource
        {
            get { return m_refStrRes; }
        }

        #endregion

        #region Records and Tree handling

        /// <summary>
        /// Clear Tree
        /// </summary>
        private void ClearTree()
        {
            m_tdoc.RootNode.RemoveChilds(true);
        }

        /// <summary>
        /// Fills the Tree with the data.
        /// </summary>
        private void FillTree()
        {
            // When the last retrieval failed or was not permitted, m_Records is null and the tree
            // stays empty.
            ITreeNodeExt Root = m_tdoc.RootNode as ITreeNodeExt;
            if (m_Records != null)
            {
                foreach (DataRow dr in m_Records.Rows)
                {
                    ObjectData data = new ObjectData();
                    // A DBNull column value becomes an empty string through ToString.
                    data.UserName = dr["Name"].ToString();
                    data.Description = dr["Description"].ToString();
                    data.SSOTypeName = dr["SSOTypeName"].ToString();
                    data.Identifier = dr["Identifier"].ToString();
                    data.ObjectTypeName = dr["ObjectTypeName"].ToString();
                    data.ObjectID = dr["ObjectID"].ToString();
                    CreateUserNode(data, Root);
                }
            }
        }

        /// <summary>
        /// Every node added here sits directly under the root, carries its ObjectData and gets the
        /// same icon, which is why DeleteAll only needs to walk the root's direct children.
        /// </summary>
        private ITreeNodeExt CreateUserNode(ObjectData data, ITreeNodeExt Parent)
        {
            ITreeNodeExt node = Parent.AddChild(data.UserName, new string[] { data.Description, data.SSOTypeName, data.Identifier, data.ObjectTypeName, data.ObjectID });
            node.SetNodeIcon((int)Images.obsoleteusr);
            node.UserData = data;
            return node;
        }

        private void RetrieveRecords()
        {
            if (m_refFlatRoot != null)
            {
                // Reset first, so that a missing permission or a failed query leaves an empty list
                // and no rows from an earlier load.
                m_Records = null;
                try
                {
                    // Both permission checks must pass; otherwise nothing is queried. Any
                    // exception is swallowed and leaves m_Records null.
                    if (
                        m_refFlatRoot.HasPermission("F79BFBC2-D0A9-4968-81C1-72779697845E") &&
                        ((IDWCoreSSO)m_refFlatRoot).HasSsoPermission("62ABC862-6B5C-4174-8EDE-2CE541A2402E"))
                        {
                        // Combines three sets ordered by name: groups and users whose SSO type is
                        // not in oCustomSSO, and authorization objects whose type is not tied to
                        // such an SSO type, except for two excluded type IDs. The literal
                        // ObjectTypeName column is what DeleteObject later passes to the data
                        // object as the object type.
                        IDWCoreSQL sql = (IDWCoreSQL)m_refFlatRoot;
                        // Try to get all custom users and groups, which dont have a corresponding user or group in the SSO DB
                        string strSql = @"select IDNTGroup as ObjectID, g.Name as Name, g.Description, g.SID as Identifier, t.Name as SSOTypeName, 'SsoCustomGroup' as ObjectTypeName 
                        from oNTGroup g, cAuthObjType t
                            where g.SSOType not in (select distinct SSOType from oCustomSSO)
                            and g.SSOType=t.SSOType
                            and t.Type=2
                        union
                        select IDNTUser as ObjectID, u.Name as Name, u.Description, u.SID as Identifier, t.Name as SSOTypeName, 'SsoCustomUser' as ObjectTypeName 
                        from oNTUser u, cAuthObjType t
                            where u.SSOType not in (select distinct SSOType from oCustomSSO)
                            and u.SSOType=t.SSOType
                            and t.Type=1
                            --and u.SID not in (select Identifier from cAuthObj)
                        union
                        select IDAuthObj as ObjectID, ao.Name as Name, ao.Description, ao.Identifier, t.Name as SSOTypeName, 'AuthorizationObject' as ObjectTypeName 
                        from cAuthObj ao, cAuthObjType t
                            where ao.IDAuthObjType not in (
                                select IDAuthObjType from cAuthObjType
                                    where SSOType in (select distinct SSOType from oCustomSSO)
                            )
                            and ao.IDAuthObjType <> 'CBDF3849-24F6-4162-A1CF-40820E174BFA' -- ManualUser
                            and ao.IDAuthObjType <> '57E2F1AA-9E96-46B4-9E11-C437711F1A98' -- ManualGroup
                            and t.IDAuthObjType=ao.IDAuthObjType
                        order by Name";

                        m_Records = sql.Execute(strSql);
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        #endregion

        #region Loeschfunktionen
        private void DeleteObject(ObjectData data)
        {
            // Log text used for both outcomes; for type SsoCustomUser, ID 42 and user x it reads
            // "Delete(recursive) SsoCustomUser<42> for user <x>".
            string action = "Delete(recursive) " + data.ObjectTypeName + "<" + data.ObjectID + "> for user <" + data.UserName + ">";
            try
            {
                // Checkout, recursive delete and checkin all run inside one transaction, and the
                // success entry is logged only after the commit.
                m_refFlatRoot.BeginTransaction();
                m_refFlatRoot.Checkout(data.ObjectTypeName, data.ObjectID, true, false);
                m_refFlatRoot.Delete(data.ObjectTypeName, data.ObjectID, true);
                m_refFlatRoot.Checkin(data.ObjectTypeName, data.ObjectID, true, "Deletion of obsolete users and groups");
                m_refFlatRoot.CommitTransaction();
                m_refFlatRoot.ProtocolAdministrationAction(m_refFlatRoot.Username(), action, "MMC COS ObsoleteUsersGroups", "ok");
            }
            catch (Exception e)
            {
                // On any failure the transaction is rolled back and a failed entry is logged, then
                // the exception is thrown again so that DeleteAll can collect its message.
                m_refFlatRoot.RollbackTransaction();
                m_refFlatRoot.ProtocolAdministrationAction(m_refFlatRoot.Username(), action, "MMC COS ObsoleteUsersGroups", "failed");
                // Global Exception Handling
                throw e;
            }
        }
        #endregion

        #region KontextMenue
        /// <summary>
        /// Kontextmenu
        /// </summary>
        private class RecordsMenu : IListViewLocalMenu, ITreeItemLocalMenu
        {
            #region Menu-Indizes
            /// <summary>
            /// OnCommand compares the item index against these constants, so the values passed to
            /// AddItem in CreateMenu must match the cases there.
            /// </summary>
            public const int Mnu_DeleteAll = 0;
            public const int Mnu_Refresh = 5;
            public const int Mnu_Help = 6;

            #endregion

            #region Member-Variablen
            private ControlPart m_controlPart;
            private ctlObsoleteUsersGroups m_ctlObsoleteUsersGroups;

            // Kontext-Menüeinträge
            private ToolStripMenuItem m_mnuDeleteAll = null;
            private ToolStripSeparator m_mnuSeparator1 = null;
            private ToolStripMenuItem m_mnuRefresh = null;
            private ToolStripSeparator m_mnuSeparator4 = null;
            private ToolStripMenuItem m_mnuHelp = null;
            #endregion

            /// <summary>
            /// Container created by MenuBuilder that holds the built items; GetEnumerator hands it
            /// to the tree-list control.
            /// </summary>
            private System.Collections.ArrayList m_MenuItems;

            #region Ct'or
            /// <summary>
            /// Ct'or.
            /// </summary>
            public RecordsMenu(ctlObsoleteUsersGroups ObsoleteUsersGroups)
            {
                m_ctlObsoleteUsersGroups = ObsoleteUsersGroups;
                CreateMenu();
            }
            #endregion

            #region CreateMenu
            /// <summary>
            /// Kontextmenü erzeugen
            /// </summary>
            private void CreateMenu()
            {
                // The separators are added between the items, so the menu shows delete, refresh
                // and help as three groups.
                MenuBuilder mb = new MenuBuilder();
                m_MenuItems = mb.CreateContainer();

                m_mnuDeleteAll = mb.AddItem(m_ctlObsoleteUsersGroups.StringResource.GetString("Mnu_ObsoleteUsersGroups_Delete"), Mnu_DeleteAll, (int)AlnoLix.Resource.Images.obsoleteusr);

                m_mnuSeparator1 = mb.AddSeparator();

                m_mnuRefresh = mb.AddItem(m_ctlObsoleteUsersGroups.StringResource.GetString("Mnu_ObsoleteUsersGroups_Refresh"), Mnu_Refresh, (int)AlnoLix.Resource.Images.refresh);

                m_mnuSeparator4 = mb.AddSeparator();

                m_mnuHelp = mb.AddItem(m_ctlObsoleteUsersGroups.StringResource.GetString("Mnu_ObsoleteUsersGroups_Help"), Mnu_Help, (int)AlnoLix.Resource.Images.help);
            }
            #endregion

            #region Versteckte Bereiche ein-/ausblenden
            /// <summary>
            /// Es ist weder ein Objekt, noch ein Objekttyp ausgewählt.
            /// </summary>
            public void ShowContextMenu_NothingSelected()
            {
                // Makes the delete, refresh and help entries visible.
                m_mnuDeleteAll.Visible = true;
                m_mnuRefresh.Visible = true;
                m_mnuHelp.Visible = true;
            }

            /// <summary>
            /// Es ist genau ein Objekt selektiert.
            /// </summary>
            public void ShowContextMenu_OneSelectedObject()
            {
                m_mnuDeleteAll.Visible = true;
                m_mnuRefresh.Visible = true;
                m_mnuHelp.Visible = true;
            }

            /// <summary>
            /// Es ist ein Objekttyp selektiert.
            /// </summary>
            public void ShowContextMenu_OneSelectedNotObject()
            {
                m_mnuDeleteAll.Visible = true;
                m_mnuRefresh.Visible = true;
                m_mnuHelp.Visible = true;
            }

            /// <summary>
            /// Es sind mehrere Objekte selektiert.
            /// </summary>
            public void ShowContextMenu_ManySelected()
            {
                m_mnuDeleteAll.Visible = true;
                m_mnuRefresh.Visible = true;
                m_mnuHelp.Visible = true;
            }
            #endregion

            #region ITreeItemLocalMenu Member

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

            public int ColumnID
            {
                set
                {
                }
            }

            /// <summary>
            /// Returns false, so the control hands commands to this menu's OnCommand.
            /// </summary>
            public bool RouteCommand
            {
                get { return false; }
            }

            /// <summary>
            /// Runs the action for the chosen item and reports the command as handled in every
            /// case, including an index that does not match. As with the toolbar, deleting is
            /// followed by a refresh.
            /// </summary>
            public bool OnCommand(int itemIndex, int y)
            {
                switch (itemIndex)
                {
                    case Mnu_DeleteAll:
                        m_ctlObsoleteUsersGroups.DeleteAll();
                        m_ctlObsoleteUsersGroups.RefreshControl();
                        break;

                    case Mnu_Refresh:
                        // Refresh des Objekts
                        m_ctlObsoleteUsersGroups.RefreshControl();
                        break;

                    case Mnu_Help:
                        // Hilfe anzeigen
                        m_ctlObsoleteUsersGroups.ShowHelp();
                        break;
                }

                return true;
            }

            #endregion

            #region IEnumerable Member

            /// <summary>
            /// Lets the tree-list control enumerate the items built in CreateMenu.
            /// </summary>
            public IEnumerator GetEnumerator()
            {
                return m_MenuItems.GetEnumerator();
            }

            #endregion
        }
        #endregion

        #region Help

        /// <summary>
        /// Opens the help topic for this control; both the toolbar and the context menu call it.
        /// </summary>
        internal void ShowHelp()
        {
            QuateTo.Controls.HelpProvider.Singleton.ShowHelp(HelpTopics.ObsoleteUsersGroups);
        }

        #endregion

        private void ctlObsoleteUsersGroups_Load(object sender, EventArgs e)
        {

        }

    }
}
