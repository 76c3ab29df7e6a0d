using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using QuaneRaControls;
using QuateTo.Controls;
using QuateTo.Resources;
using QuateTo.Tools;
using AlnoLix.Controls;
using AlnoLix.Resource;
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerLibrary;

namespace AlnoLix.Admin.SnapIn
{
    public partial class ctlObjectExtendedProperty : UserControl
    {
        #region Delegates

        public delegate void AddExtendedProperty(object sender, EventArgs e);

        #endregion

        #region Events

        /// <summary>
        /// Raised only after a new extended property was created through the dialog and saved.
        /// </summary>
        public event AddExtendedProperty OnAddExtendedProperty;

        #endregion

        #region Members

        private ListDocTree m_refListDoc = null;
        private ControlContextMenu m_refContextMenu = null;
        /// <summary>
        /// Properties waiting to be created. SaveData writes them and then always clears the list.
        /// </summary>
        private ArrayList m_NewExtendedProperties = new ArrayList();
        private RepositoryConnection m_refRepositoryConnection = null;
        /// <summary>
        /// Data types keyed by ID. The list is rebuilt on every LoadControl.
        /// </summary>
        private SortedList m_slDataTypes = null;
        private PersistControlState m_PersistControlState = null;

        #endregion

        #region Overridings & Overloadings

        /// <summary>
        /// Initializes a new instance of the <see cref="ctlObjectExtendedProperty"/> class.
        /// </summary>
        /// <param name="repositoryConnection">The repository connection.</param>
        public ctlObjectExtendedProperty(RepositoryConnection repositoryConnection)
        {
            // Must run first. It creates m_refListView and toolBar1 and sets Name, which
            // InitializeTreeListControl uses for the saved state.
            InitializeComponent();

            m_refRepositoryConnection = repositoryConnection;

            // Initialize Controls
            this.InitializeTreeListControl();
            this.InitializeToolbar();

            //nur die Buttons Refresh und Save sind aktiv, da keine Property ausgewählt
            tbNewExtProp.Enabled = false;
            tbDeleteExtProp.Enabled = false;

            // Load view content:
            LoadControl();
        }

        #endregion

        #region Methods

        #region Public properties
        
        /// <summary>
        /// Gets the new extended properties.
        /// </summary>
        /// <value>The new extended properties.</value>
        public ArrayList NewExtendedProperties
        {
            // Returns the live list rather than a copy, so items added by callers are written by
            // the next SaveData.
            get { return m_NewExtendedProperties; }
        }
        
        #endregion

        #region Initialization

        /// <summary>
        /// This method is used to initialize the table-like list control used to display the extended properties.
        /// </summary>
        private void InitializeTreeListControl()
        {
            // Create document:
            m_refListDoc = new ListDocTree(DocDataMode.Internal, 2);
            m_refListDoc.SortingOrder = QuaneRaControls.SortOrder.None;
            m_refListDoc.AllowSubControls = true;

            // Bind document to list control:
            m_refListView.UsedDocument = m_refListDoc;

            // Bind icons to list control:
            m_refListView.IconImageList = ImageManager.Singleton.ImageList;

            m_refListView.MenuToolbarImageList = ImageManager.Singleton.ImageList;

            // Configure static list columns:
            IColumnNode refColumn = m_refListView.Columns[0];
            refColumn.HeaderText = StringResource.Singleton.GetString("Dialog_ObjectExtendedProperty_ColumnObjectName");
            refColumn.Width = 150;
            refColumn.IsSizable = true;
            refColumn.IsSortable = true;
            refColumn.HeaderColor = SystemColors.ControlText;

            refColumn = m_refListView.Columns.AddColumn(1, StringResource.Singleton.GetString("Dialog_ObjectExtendedProperty_ColumnDataType"));
            refColumn.Width = 200;
            refColumn.IsSizable = true;
            refColumn.IsSortable = true;
            refColumn.HeaderColor = SystemColors.ControlText;

            refColumn = m_refListView.Columns.AddColumn(2, StringResource.Singleton.GetString("Dialog_ObjectExtendedProperty_ColumnObjectDescription"));
            refColumn.IsSortable = true;
            refColumn.HeaderColor = SystemColors.ControlText;

            m_refListView.SelectionChanged += new EventHandler<ListControlEventArgs>(m_refListView_SelectionChanged);

            m_refContextMenu = new ControlContextMenu(this);
            m_refListView.AttachContextMenu(m_refContextMenu);

            // The first argument joins the control's Name with a fixed suffix. Changing either
            // gives a different string.
            m_PersistControlState = new PersistControlState(this.Name + "InitializeTreeListControl", m_refListView, true);
            m_PersistControlState.RestoreControlState();
        }

        private void InitializeToolbar()
        {
            toolBar1.ImageList = ImageManager.Singleton.ImageList;

            // These are the same image indexes as the New (91) and Delete (75) context menu items,
            // so the toolbar and the menu show the same icons.
            tbNewExtProp.ImageIndex = 91;
            tbNewExtProp.ToolTipText = StringResource.Singleton.GetString("Extended_Property_Toolbar_New");
            tbNewExtProp.Tag = ToolbarButtonAction.New;

            tbDeleteExtProp.ImageIndex = 75;
            tbDeleteExtProp.ToolTipText = StringResource.Singleton.GetString("Cap_Delete");
            tbDeleteExtProp.Tag = ToolbarButtonAction.Delete;

            tbExpandNodes.ImageIndex = 77;
            tbExpandNodes.ToolTipText = StringResource.Singleton.GetString("Cap_Expand");
            tbExpandNodes.Tag = ToolbarButtonAction.Expand;

            tbCollapsNodes.ImageIndex = 70;
            tbCollapsNodes.ToolTipText = StringResource.Singleton.GetString("Cap_Collapse");
            tbCollapsNodes.Tag = ToolbarButtonAction.Collapse;

            tbRefresh.ImageIndex = 102;
            tbRefresh.ToolTipText = StringResource.Singleton.GetString("Sso_Toolbar_Roles_Refresh");
            tbRefresh.Tag = ToolbarButtonAction.Refresh;
        }

        private enum ToolbarButtonAction
        {
            New = 0, Delete = 1, Save = 2, Expand = 3, Collapse = 4, Refresh = 5
        }

        #endregion

        #region Logics and actions

        /// <summary>
        /// Gets all data types of the database.
        /// </summary>
        /// <returns>SortedList with all data types.</returns>
        private SortedList GetDataTypes()
        {
            SortedList slDataTypes = new SortedList();
            // Without a FlatRoot the list stays empty, and so does the tree.
            if (m_refRepositoryConnection.FlatRoot != null)
            {
                DataTable dtTemp = m_refRepositoryConnection.FlatRoot.SelectObjects("MetaDataType", string.Empty, string.Empty, false);
                for (int i = 0; i < dtTemp.Rows.Count; i++)
                {
                    DataType tmpTypeDataType = new DataType();
                    tmpTypeDataType.Description = dtTemp.Rows[i]["Description"].ToString();
                    tmpTypeDataType.ID = dtTemp.Rows[i]["ID"].ToString();
                    tmpTypeDataType.Name = dtTemp.Rows[i]["Name"].ToString();
                    // Parsed as base 10. A non-numeric value, or one outside the Int16 range,
                    // throws, and nothing here catches it.
                    tmpTypeDataType.Enum = Convert.ToInt16(dtTemp.Rows[i]["Enum"].ToString(), 10);
                    // Keyed by ID. A duplicate ID makes Add throw out of GetDataTypes and stops
                    // LoadControl.
                    slDataTypes.Add(tmpTypeDataType.ID, tmpTypeDataType);
                }
            }

            return slDataTypes;
        }

        /// <summary>
        /// Gets all objects with extended properties (they must have a primary key).
        /// </summary>
        /// <returns>SortedList with all object having extended properties.</returns>
        private SortedList GetObjectWithExtendedProperties()
        {
            SortedList slObjects = new SortedList();
            if (m_refRepositoryConnection.FlatRoot != null)
            {
                // Only tables flagged to use extended properties are considered.
                DataTable dtTemp = m_refRepositoryConnection.FlatRoot.SelectObjects("MetaTable", "(@@UseExtendedProperty='1')", string.Empty, false);
                for (int i = 0; i < dtTemp.Rows.Count; i++)
                {
                    // A failure for one table skips only that table, so the remaining tables are
                    // still listed.
                    try
                    {
                        string strMetaTableID = dtTemp.Rows[i]["ID"].ToString();
                        DataTable dtTemp1 = m_refRepositoryConnection.FlatRoot.SelectObjects("MetaField", "(@@IsPrimaryKey='1' AND @@IDMetaTable='" + strMetaTableID + "')", string.Empty, false);
                        // Only the first primary key row is used. A table without a primary key
                        // field is not listed.
                        if (dtTemp1.Rows.Count > 0)
                        {
                            string strMetaFieldID = dtTemp1.Rows[0]["ID"].ToString();
                            DataTable dtTemp2 = m_refRepositoryConnection.FlatRoot.SelectObjects("MetaProperty", "(@@IDMetaField='" + strMetaFieldID + "')", string.Empty, false);
                            // The owning MetaObject is taken from the first MetaProperty row of
                            // that field.
                            if (dtTemp2.Rows.Count > 0)
                            {
                                string strMetaObjectID = dtTemp2.Rows[0]["IDMetaObject"].ToString();
                                DataTable dtTemp3 = m_refRepositoryConnection.FlatRoot.SelectObject("MetaObject", strMetaObjectID, false);
                                // Exactly one MetaObject row is required. Zero rows or several
                                // leave the table out.
                                if (dtTemp3.Rows.Count == 1)
                                {
                                    ObjectInfo objInfo = new ObjectInfo();
                                    objInfo.Description = dtTemp3.Rows[0]["Description"].ToString();
                                    objInfo.ID = dtTemp3.Rows[0]["ID"].ToString();
                                    // Name takes the LongName column and SqlName takes the Name
                                    // column. The tree label and the list key use the long name.
                                    objInfo.Name = dtTemp3.Rows[0]["LongName"].ToString();
                                    objInfo.SqlName = dtTemp3.Rows[0]["Name"].ToString(); 
                                    if (objInfo.Name != "Test")
                                    {
                                        // Keys are long names, so objects come out sorted by them.
                                        // A second table resolving to the same long name makes Add
                                        // throw, and the catch skips it. Objects whose long name
                                        // is "Test" are never listed.
                                        slObjects.Add(objInfo.Name, objInfo);
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception)
                    { }
                }
            }

            return slObjects;
        }

        /// <summary>
        /// Gets all extended properties (propertyName and datatype) of an object.
        /// </summary>
        /// <param name="ObjectID">ID of the object.</param>
        /// <returns>SortedList with all extended properties of an object.</returns>
        private SortedList GetExtPropertiesOfObject(string ObjectID)
        {
            SortedList slProperties = new SortedList();
            if (m_refRepositoryConnection.FlatRoot != null)
            {
                DataTable dtTemp1 = m_refRepositoryConnection.FlatRoot.SelectObjects("MetaObjectExtendedProperty", "(@@IDMetaObject='" + ObjectID + "')", string.Empty, false);
                for (int i = 0; i < dtTemp1.Rows.Count; i++)
                {
                    try
                    {
                        PropInfo tmpPropInfo = new PropInfo();
                        tmpPropInfo.ID = dtTemp1.Rows[i]["ID"].ToString();
                        tmpPropInfo.Name = dtTemp1.Rows[i]["Name"].ToString();
                        tmpPropInfo.Description = dtTemp1.Rows[i]["Description"].ToString();

                        string strIDMetaExtendedProperty = dtTemp1.Rows[i]["IDMetaExtendedProperty"].ToString();
                        DataTable dtTemp2 = m_refRepositoryConnection.FlatRoot.SelectObject("MetaExtendedProperty", strIDMetaExtendedProperty, false);
                        if (dtTemp2.Rows.Count > 0)
                        {
                            tmpPropInfo.IDDataType = dtTemp2.Rows[0]["IDMetaDataType"].ToString();
                            // DataType.ToString returns the type's Name, so the data type column
                            // shows the name. An ID missing from m_slDataTypes makes the lookup
                            // null and ToString throw, and the catch below then drops just that
                            // property.
                            tmpPropInfo.DataType = m_slDataTypes[tmpPropInfo.IDDataType].ToString();
                            // A duplicate name within one object makes Add throw. The catch keeps
                            // the first property and drops the later one.
                            slProperties.Add(tmpPropInfo.Name, tmpPropInfo);
                        }
                    }
                    catch (Exception)
                    { }
                }
            }

            return slProperties;
        }

        /// <summary>
        /// Loads the content of the control into memory.
        /// </summary>
        protected void LoadControl()
        {
            // Data types must be loaded before the objects, because GetExtPropertiesOfObject
            // resolves each property's type through m_slDataTypes.
            m_slDataTypes = GetDataTypes();
            SortedList oeps = GetObjectWithExtendedProperties();
            foreach (ObjectInfo objInfo in oeps.Values)
            {
                SortedList ext = GetExtPropertiesOfObject(objInfo.ID);
                CreateObjectNode(objInfo, ext);
            }
        }

        /// <summary>
        /// Updates the state of the 'New', 'Delete' button (enabled or disabled).
        /// </summary>
        private void UpdateState()
        {
            // Get selected nodes:
            try
            {
                // Busy and ready are paired through finally, so the busy state is reset even when
                // a step throws.
                DWFormsUtilities.SetClientBusy();
                ITreeNodeCollection refSelection = m_refListDoc.GetSelection();
                // With no selection, or with more than one node selected, both New and Delete stay
                // off.
                if (refSelection.Count == 1)
                {
                    // Any single selected node that does not hold an ObjectInfo is treated as a
                    // property.
                    if (refSelection[0].UserData is ObjectInfo)
                    {
                        tbNewExtProp.Enabled = true;
                        tbDeleteExtProp.Enabled = false;
                        m_refContextMenu.m_mnuAddNew.Enabled = true;
                        m_refContextMenu.m_mnuDelete.Enabled = false;
                    }
                    else
                    {
                        tbNewExtProp.Enabled = false;
                        tbDeleteExtProp.Enabled = true;
                        m_refContextMenu.m_mnuAddNew.Enabled = false;
                        m_refContextMenu.m_mnuDelete.Enabled = true;
                    }
                }
                else
                {
                    //keine Property selected => new und delete nicht anklickbar
                    tbNewExtProp.Enabled = false;
                    tbDeleteExtProp.Enabled = false;
                    m_refContextMenu.m_mnuAddNew.Enabled = false;
                    m_refContextMenu.m_mnuDelete.Enabled = false;
                }
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
        }

        /// <summary>
        /// Opens the dialog to create a new extended property and update the view..
        /// </summary>
        private void NewExtendedProperty()
        {
            if (m_refListDoc.GetSelection().Count != 1)
            {
                return;
            }

            // act on selection
            ITreeNodeExt refNode = m_refListDoc.GetSelection()[0] as ITreeNodeExt;
            if (refNode.UserData is ObjectInfo)
            {
                frmExtendedProperty frmExtProp = new frmExtendedProperty((refNode.UserData as ObjectInfo).Name, this.m_slDataTypes, new SortedList(), m_refRepositoryConnection);
                if (frmExtProp.ShowDialog() == DialogResult.OK)
                {
                    CreatePropertyNode(refNode, frmExtProp.ExtendedProperty);
                    this.m_NewExtendedProperties.Add(frmExtProp.ExtendedProperty);
                    // Writes the queued property to the repository and empties the queue. The tree
                    // is then rebuilt from the repository.
                    bool bSaved = this.SaveData();
                    m_refListDoc.RemoveAll();
                    LoadControl();

                    UpdateState();

                    if (bSaved)
                    {
                        // 'Refresh' muss deaktiviert werden, denn sonst wird nach SavenDatenWerden noch einmal Data geladen
                        tbRefresh.Enabled = false;

                        if (OnAddExtendedProperty != null)
                        {
                            OnAddExtendedProperty(this, new EventArgs());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Drops the marked extended property and update the view.
        /// </summary>
        private void DeleteExtendedProperty()
        {
            if (m_refListDoc.GetSelection().Count != 1)
            {
                return;
            }

            // act on selection
            try
            {
                DWFormsUtilities.SetClientBusy();
                // Only property nodes carry a PropInfo. If an object node is selected this cast
                // throws, and the catch shows the message as a warning.
                PropInfo pI = (PropInfo)m_refListDoc.GetSelection()[0].UserData;
                // Property nodes sit one level below their object node, so the ancestor at Level -
                // 1 holds the ObjectInfo.
                ObjectInfo oi = (ObjectInfo)m_refListDoc.GetSelection()[0].GetParentAtLevel(m_refListDoc.GetSelection()[0].Level - 1).UserData;
                IDWCoreAdministration tmpAdmin = m_refRepositoryConnection.FlatRoot as IDWCoreAdministration;
                // pI.ID must be a GUID string, or the Guid constructor throws. The object is named
                // by its long name, not by SqlName.
                tmpAdmin.DropExtendedProperty(new Guid(pI.ID), oi.Name, pI.Name);
                // Also writes out any properties still queued, before the tree is rebuilt from the
                // repository.
                SaveData();
                m_refListDoc.RemoveAll();
                LoadControl();
                UpdateState();
            }
            catch (Exception x)
            {
                CommonBox.ShowWarning(SnapinEnvironment.Singleton.ProductName, x.Message, null);
            }
        }

        /// <summary>
        /// Saves the data of the control.
        /// </summary>
        /// <returns>
        /// Returns true if save was successful, else false.
        /// </returns>
        public bool SaveData()
        {
            bool bResult = true;
            try
            {
                DWFormsUtilities.SetClientBusy();
                // Every queued item must be a PropInfoExt, since foreach casts each element. Any
                // other type throws, and the catch reports failure.
                foreach (PropInfoExt pi in this.m_NewExtendedProperties)
                {
                    IDWCoreAdministration tmpAdmin = m_refRepositoryConnection.FlatRoot as IDWCoreAdministration;
                    tmpAdmin.CreateExtendedProperty(pi.ObjectName, pi.Name, pi.DataType, pi.Name, pi.Description);
                }
                this.m_NewExtendedProperties.Clear();

                // Refresh is enabled again only after every queued property was written.
                tbRefresh.Enabled = true;
            }
            catch
            {
                bResult = false;
                // The queue is emptied on failure as well, so properties not yet written are not
                // tried again by the next SaveData.
                this.m_NewExtendedProperties.Clear();
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
            return bResult;
        }

        /// <summary>
        /// Creates the root node for an object.
        /// </summary>
        /// <param name="objectInfo">Information about the object.</param>
        /// <param name="objectProperties">Extended properties of the object.</param>
        /// <returns>ObjectNode</returns>
        private ITreeNodeExt CreateObjectNode(ObjectInfo objectInfo, SortedList objectProperties)
        {
            // Object nodes leave the data type column empty. The second entry fills the
            // description column.
            ITreeNodeExt refObjectNode = (m_refListDoc.RootNode as ITreeNodeExt).AddChild(objectInfo.Name,
                new string[] { string.Empty, objectInfo.Description });
            refObjectNode.UserData = objectInfo;

            refObjectNode.StandardIcon = 95;
            refObjectNode.OpenedIcon = 95;
            refObjectNode.OpenedHighlightIcon = 95;
            refObjectNode.HighlightIcon = 95;

            foreach (PropInfo pi in objectProperties.Values)
            {
                CreatePropertyNode(refObjectNode, pi);
            }
            return refObjectNode;
        }

        /// <summary>
        /// Create the child node of an object node (Property).
        /// </summary>
        /// <param name="objectNode">The parent node.</param>
        /// <param name="propertyInfo">Information about the property.</param>
        /// <returns>PropertyNode</returns>
        private ITreeNodeExt CreatePropertyNode(ITreeNodeExt objectNode, PropInfo propertyInfo)
        {
            // The sub-items fill the data type column (1) and the description column (2), in that
            // order.
            ITreeNodeExt refPropNode = objectNode.AddChild(propertyInfo.Name,
                new string[] { propertyInfo.DataType, propertyInfo.Description });
            refPropNode.UserData = propertyInfo;

            refPropNode.StandardIcon = 93;
            refPropNode.OpenedIcon = 93;
            refPropNode.OpenedHighlightIcon = 93;
            refPropNode.HighlightIcon = 93;

            return refPropNode;
        }

        /// <summary>
        /// Sets all the nodes to expanded state.
        /// </summary>
        private void ExpandTree()
        {
            m_refListDoc.RootNode.ExpandChildren(1);
        }

        /// <summary>
        /// Sets all the nodes to collapsed state.
        /// </summary>
        private void CollapseTree()
        {
            m_refListDoc.RootNode.CollapseChildren();
            m_refListView.Refresh();
        }
        #endregion

        #endregion

        #region Events handling & Eventhandlers

        /// <summary>
        /// Handler for SelectionChanged-Events from the list control. Called when a record is selected.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">Event information.</param>
        void m_refListView_SelectionChanged(object sender, global::QuaneRaControls.ListControlEventArgs e)
        {
            UpdateState();
        }

        private void toolBar1_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
        {
            // Every clickable button needs a ToolbarButtonAction in its Tag. Unboxing a null Tag
            // or one of another type throws here.
            switch ((ToolbarButtonAction)e.Button.Tag)
            {
                case ToolbarButtonAction.New:
                    NewExtendedProperty();
                    break;
                case ToolbarButtonAction.Delete:
                    DeleteExtendedProperty();
                    break;
                case ToolbarButtonAction.Expand:
                    ExpandTree();
                    break;
                case ToolbarButtonAction.Collapse:
                    CollapseTree();
                    break;
                case ToolbarButtonAction.Refresh:
                    // LoadControl only appends nodes, so the tree is emptied first. Without
                    // RemoveAll every object would appear twice.
                    m_refListDoc.RemoveAll();
                    LoadControl();
                    break;
            }
        }
        #endregion

        #region Classes

        /// <summary>
        /// The list's context menu. UpdateState enables and disables its New and Delete items
        /// together with the toolbar buttons.
        /// </summary>
        private class ControlContextMenu : IListViewLocalMenu, ITreeItemLocalMenu
        {
            #region Constants

            /// <summary>
            /// Identifier of the add new menu.
            /// </summary>
            public const int Mnu_AddNew = 0;

            /// <summary>
            /// Identifier of the delete menu.
            /// </summary>
            public const int Mnu_Delete = 1;

            /// <summary>
            /// Identifier of the help menu.
            /// </summary>
            public const int Mnu_Help = 2;
            #endregion

            #region Members

            /// <summary>
            /// Specifies which part of the control this execution controller is responsible for.
            /// </summary>
            private ControlPart m_controlPart;
            /// <summary>
            /// A reference to the parent extended property control.
            /// </summary>
            private ctlObjectExtendedProperty m_refExtendedPropertyControl = null;

            #region Menus
            /// <summary>
            /// AddNew menu.
            /// </summary>
            public ToolStripMenuItem m_mnuAddNew = null;
            /// <summary>
            /// Help menu.
            /// </summary>
            public ToolStripMenuItem m_mnuHelp = null;
            /// <summary>
            /// Delete menu.
            /// </summary>
            public ToolStripMenuItem m_mnuDelete = null;

            /// <summary>
            /// Container for the menu items.
            /// </summary>
            private ArrayList m_MenuItems = null;
            #endregion
            #endregion

            #region Overridings & Overloadings

            /// <summary>
            /// Initializes a new instance of the <see cref="ControlContextMenu"/> class.
            /// </summary>
            /// <param name="objectExtendedProperty">The bound control.</param>
            public ControlContextMenu(ctlObjectExtendedProperty objectExtendedProperty)
            {
                m_refExtendedPropertyControl = objectExtendedProperty;
                CreateMenu();
            }
            #endregion

            #region IListViewLocalMenu Member

            #region Methods

            /// <summary>
            /// Creates the context menu.
            /// </summary>
            private void CreateMenu()
            {
                MenuBuilder menuBuilder = new MenuBuilder();
                m_MenuItems = menuBuilder.CreateContainer();
                // The second argument is the identifier OnCommand receives, matching the constants
                // above.
                m_mnuAddNew = menuBuilder.AddItem(StringResource.Singleton.GetString("Mnu_Snapin_ResultView_Filter_New"), Mnu_AddNew, 91);
                m_mnuDelete = menuBuilder.AddItem(StringResource.Singleton.GetString("Mnu_Snapin_ResultView_Filter_Delete"), Mnu_Delete, 75);
                menuBuilder.AddSeparator();
                m_mnuHelp = menuBuilder.AddItem(StringResource.Singleton.GetString("Mnu_Snapin_ResultView_Filter_Help"), Mnu_Help, 83);
            }
            #endregion

            #region Properties

            /// <summary>
            /// Sets the control part.
            /// </summary>
            /// <value>The control part.</value>
            public QuaneRaControls.ControlPart ControlPart
            {
                set
                {
                    m_controlPart = value;
                }
            }

            /// <summary>
            /// Sets the nodes.
            /// </summary>
            /// <value>The nodes.</value>
            public ITreeNodeCollection Nodes
            {
                set { }
            }

            /// <summary>
            /// Sets the column ID.
            /// </summary>
            /// <value>The column ID.</value>
            public int ColumnID
            {
                set { }
            }

            /// <summary>
            /// Gets a value indicating whether [route command].
            /// </summary>
            /// <value><c>true</c> if [route command]; otherwise, <c>false</c>.</value>
            /// <returns>Returns the member's value.</returns>
            public bool RouteCommand
            {
                get
                {
                    return false;
                }
            }

            /// <summary>
            /// Called when a menu item was selected (in this case or any other, if the item was added by this
            /// controller).
            /// </summary>
            /// <param name="itemIndex">The selected item's identifier</param>
            /// <param name="y">The y coordinate of the mouse click</param>
            /// <returns>
            /// Returns whether the item was handled or not.
            /// </returns>
            public bool OnCommand(int itemIndex, int y)
            {
                switch (itemIndex)
                {
                    case ControlContextMenu.Mnu_AddNew:
                        // A nested class may call the control's private methods directly.
                        m_refExtendedPropertyControl.NewExtendedProperty();
                        break;
                    case ControlContextMenu.Mnu_Delete:
                        m_refExtendedPropertyControl.DeleteExtendedProperty();
                        break;
                    case ControlContextMenu.Mnu_Help:
                        break;
                }
                // Always reports the command as handled.
                return true;
            }

            /// <summary>
            /// Returns an enumerator that can iterate through the items.
            /// </summary>
            /// <returns>
            /// A <see cref="T:System.Collections.IEnumerator"></see> for the items.
            /// </returns>
            public System.Collections.IEnumerator GetEnumerator()
            {
                return (m_MenuItems.GetEnumerator());
            }
            #endregion
            #endregion
        }

        #region Extended property runtime objects

        internal class BaseInfo
        {
            #region Fields (3)

            internal string Description;
            internal string ID;
            internal string Name;

            #endregion Fields
        }

        internal class ObjectInfo : BaseInfo
        {
            #region Fields (1)

            internal string SqlName;

            #endregion Fields
        }

        internal class PropInfo : BaseInfo
        {
            #region Fields (2)

            internal string IDDataType;
            internal string DataType;

            #endregion Fields
        }

        internal class PropInfoExt : PropInfo
        {
            #region Fields (1)

            internal string ObjectName;

            #endregion Fields
        }

        internal class DataType : BaseInfo
        {
            #region Fields (1)

            internal int Enum;

            #endregion Fields

            #region Methods (1)

            /// <summary>
            /// Lets a DataType be shown by its name wherever it is turned into text, as in
            /// GetExtPropertiesOfObject.
            /// </summary>
            public override string ToString()
            {
                return Name;
            }

            #endregion Methods
        }

        #endregion

        #endregion
    }
}
