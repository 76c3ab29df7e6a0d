/*
 * A dialog with two list views lets the user move objects between an available list and a selected
 * list, with a name filter in a dockable child window narrowing the available one. Data arrives
 * either as one ArrayList or as a Hashtable holding ArrayLists under "unassigned" and "assigned".
 * On Load, LoadData fills the views, and AddToSelection and RemoveFromSelection move rows while
 * updating the Hashtable lists in place when one was given. Row text comes from special cases for
 * Permission and SsoGroup, or otherwise from reflection on Name and Description properties. Column
 * state of the available list is restored at start-up and saved on closing.
 */
namespace AlnoLix.Controls
{
	using System;
	using System.Drawing;
	using System.Reflection;
	using System.Collections;
	using System.Windows.Forms;
	using System.ComponentModel;
    using AlnoLix.Resource;
    using AlnoLix.Tree;
    using AlnoLix.Tools;
    using QuateTo.Tools.GUI;
	using QuateTo.Resources;
    
    public class frmSelectNameDescriptionObjects : DockableParent
    {
        #region These are are all GUI components that can activated from the others part of the program

        private System.Windows.Forms.Button btnRemove;
        private System.Windows.Forms.Label lblAvailableObjects;
        private System.Windows.Forms.ColumnHeader colhName;
        private System.Windows.Forms.ColumnHeader colhDescription;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.ColumnHeader colhAssignedName;
        private System.Windows.Forms.ColumnHeader colhAssignedDescription;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.Button btnToggleFilter;
        private System.Windows.Forms.Label lblSelectedSsoObjects;

        #endregion

        #region Datamembers

        /// <summary>
        /// Edits m_refNameFilter; it is created in InitializeControls and shown inside frmDockChild
        /// by ToggleFilter, and its Search event reloads the available list.
        /// </summary>
        private ctlNameFilter m_refNameFilterControl;
        /// <summary>
        /// Shared by LoadData and RemoveFromSelection, so a row only appears in the available view
        /// while its name passes the current filter.
        /// </summary>
        private NameFilter m_refNameFilter;
        /// <summary>
        /// Source of the available rows; with the Hashtable constructor each LoadData replaces it
        /// with the table's "unassigned" list, so both refer to the same ArrayList.
        /// </summary>
        private ArrayList m_alstObjects;
        private System.Windows.Forms.ListView lvwObjects;
        private System.Windows.Forms.ListView lvwSelectedObjects;
        /// <summary>
        /// One sorter per list view, so each view keeps its own sort column and direction.
        /// </summary>
        private ListViewItemSorter m_refListViewSorter1;
        private ListViewItemSorter m_refListViewSorter2;
        /// <summary>
        /// Keyed on this form's name plus lvwObjects' name; restored in InitializeControls and
        /// saved in the Closing handler, for lvwObjects only.
        /// </summary>
        private PersistControlState m_PersistControlState;
        /// <summary>
        /// Null after the ArrayList constructor, and every branch that touches it checks for null
        /// except GetSelectedItmes and GetUnSelectedItmes.
        /// </summary>
        private Hashtable m_htData;
        /// <summary>
        /// Created lazily by ToggleFilter and created again if the user has closed and disposed it.
        /// </summary>
        private frmDockableChild frmDockChild;
        /// <summary>
        /// True while the filter window is shown; ToggleFilter reads it to pick show or hide, and
        /// ShowDockableWindow exposes it.
        /// </summary>
        private bool m_ShowFilter;
        /// <summary>
        /// Maps "name|description" keys to rows added through AddToSelection, so the same pair
        /// cannot be added twice; rows placed in the selected list by LoadData are not entered
        /// here.
        /// </summary>
        private Hashtable m_hshSelectedItems = new Hashtable();
        /// <summary>
        /// Defaults to true, so static AuthorizationObjects are listed unless a caller turns this
        /// off.
        /// </summary>
        private bool m_ShowSystemUser = true;
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// One image index applied to every row, whatever the object's type.
        /// </summary>
        private AlnoLix.Resource.Images objectImage;

        #endregion
        
        #region Events

        public delegate void OnButtonHelp(object sender, System.EventArgs e);
        /// <summary>
        /// Raised by the Help button; the form shows no help of its own, so without a subscriber
        /// the button does nothing.
        /// </summary>
        public event OnButtonHelp HelpClicked;

        #endregion

        #region Constructor & Dispose
        /// <summary>
        /// Stores the list only. LoadData then shows this list as the available objects, and the
        /// Hashtable stays null after this constructor.
        /// </summary>
        public frmSelectNameDescriptionObjects(ArrayList objects, string dialogTitleText, string availableObjectsLabelText, string selectedObjectsLabeltext, Images objectIcon)
        {
            // Controls must exist before their texts are set just below, and before
            // InitializeControls wires them up.
            InitializeComponent();
            m_alstObjects = objects;
            m_htData = null;
            objectImage = objectIcon;

            this.Text = dialogTitleText;
            lblAvailableObjects.Text = availableObjectsLabelText;
            lblSelectedSsoObjects.Text = selectedObjectsLabeltext;

            InitializeControls();
            LocalizeForm();
        }

        /// <summary>
        /// The table's "unassigned" and "assigned" ArrayLists are changed in place as rows move, so
        /// the caller sees the result in its own lists even without reading SelectedObjects.
        /// </summary>
        public frmSelectNameDescriptionObjects(Hashtable htData, string dialogTitleText, string availableObjectsLabelText, string selectedObjectsLabeltext, Images objectIcon)
        {
            InitializeComponent();
            m_alstObjects = null;
            m_htData = htData;
            objectImage = objectIcon;

            this.Text = dialogTitleText;
            lblAvailableObjects.Text = availableObjectsLabelText;
            lblSelectedSsoObjects.Text = selectedObjectsLabeltext;

            InitializeControls();
            LocalizeForm();
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Builds the layout from the resource file; OK and Cancel carry DialogResult values and
        /// are made AcceptButton and CancelButton, so Enter and Escape close the dialog.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSelectNameDescriptionObjects));
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnRemove = new System.Windows.Forms.Button();
            this.lblAvailableObjects = new System.Windows.Forms.Label();
            this.lvwObjects = new System.Windows.Forms.ListView();
            this.colhName = new System.Windows.Forms.ColumnHeader();
            this.colhDescription = new System.Windows.Forms.ColumnHeader();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.lvwSelectedObjects = new System.Windows.Forms.ListView();
            this.colhAssignedName = new System.Windows.Forms.ColumnHeader();
            this.colhAssignedDescription = new System.Windows.Forms.ColumnHeader();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.btnHelp = new System.Windows.Forms.Button();
            this.btnToggleFilter = new System.Windows.Forms.Button();
            this.lblSelectedSsoObjects = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btnAdd
            // 
            resources.ApplyResources(this.btnAdd, "btnAdd");
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnRemove
            // 
            resources.ApplyResources(this.btnRemove, "btnRemove");
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // lblAvailableObjects
            // 
            resources.ApplyResources(this.lblAvailableObjects, "lblAvailableObjects");
            this.lblAvailableObjects.Name = "lblAvailableObjects";
            // 
            // lvwObjects
            // 
            resources.ApplyResources(this.lvwObjects, "lvwObjects");
            this.lvwObjects.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colhName,
            this.colhDescription});
            this.lvwObjects.FullRowSelect = true;
            this.lvwObjects.HideSelection = false;
            this.lvwObjects.Name = "lvwObjects";
            this.lvwObjects.UseCompatibleStateImageBehavior = false;
            this.lvwObjects.View = System.Windows.Forms.View.Details;
            this.lvwObjects.DoubleClick += new System.EventHandler(this.lvwObjects_DoubleClick);
            // 
            // colhName
            // 
            resources.ApplyResources(this.colhName, "colhName");
            // 
            // colhDescription
            // 
            resources.ApplyResources(this.colhDescription, "colhDescription");
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Name = "btnOK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // lvwSelectedObjects
            // 
            resources.ApplyResources(this.lvwSelectedObjects, "lvwSelectedObjects");
            this.lvwSelectedObjects.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colhAssignedName,
            this.colhAssignedDescription});
            this.lvwSelectedObjects.FullRowSelect = true;
            this.lvwSelectedObjects.HideSelection = false;
            this.lvwSelectedObjects.Name = "lvwSelectedObjects";
            this.lvwSelectedObjects.UseCompatibleStateImageBehavior = false;
            this.lvwSelectedObjects.View = System.Windows.Forms.View.Details;
            this.lvwSelectedObjects.DoubleClick += new System.EventHandler(this.lvwSelectedObjects_DoubleClick);
            // 
            // colhAssignedName
            // 
            resources.ApplyResources(this.colhAssignedName, "colhAssignedName");
            // 
            // colhAssignedDescription
            // 
            resources.ApplyResources(this.colhAssignedDescription, "colhAssignedDescription");
            // 
            // btnHelp
            // 
            resources.ApplyResources(this.btnHelp, "btnHelp");
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // btnToggleFilter
            // 
            resources.ApplyResources(this.btnToggleFilter, "btnToggleFilter");
            this.btnToggleFilter.Name = "btnToggleFilter";
            this.btnToggleFilter.Click += new System.EventHandler(this.btnToggleFilter_Click);
            // 
            // lblSelectedSsoObjects
            // 
            resources.ApplyResources(this.lblSelectedSsoObjects, "lblSelectedSsoObjects");
            this.lblSelectedSsoObjects.Name = "lblSelectedSsoObjects";
            // 
            // frmSelectNameDescriptionObjects
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.lblSelectedSsoObjects);
            this.Controls.Add(this.btnToggleFilter);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.lvwSelectedObjects);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.btnRemove);
            this.Controls.Add(this.lblAvailableObjects);
            this.Controls.Add(this.lvwObjects);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSelectNameDescriptionObjects";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmSelectNameDescriptionObjects_Closing);
            this.Load += new System.EventHandler(this.frmSelectNameDescriptionObjects_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #region initialize controls and localize

        private void InitializeControls()
        {
            m_refNameFilter = new NameFilter();
            // The filter starts from the "*" pattern; the meaning of the three flags is left to
            // NameFilter.
            m_refNameFilter.Initialize("*", true, true, true);

            m_refNameFilterControl = new ctlNameFilter(m_refNameFilter);
            m_refNameFilterControl.Search += new delegSearchNameFilter(NameFilterControl_Search);
            // These two handlers detach and restore the form's AcceptButton, so Enter pressed
            // inside the filter control does not also close the dialog.
            m_refNameFilterControl.EnterKeyReserved += new delegEnterKeyReserved(m_refNameFilterControl_EnterKeyReserved);
            m_refNameFilterControl.EnterKeyReleased += new delegEnterKeyReleased(m_refNameFilterControl_EnterKeyReleased);
            m_refNameFilterControl.Dock = System.Windows.Forms.DockStyle.Fill;
            m_refNameFilterControl.ShowSystemUserFilter = ShowSystemUsers;
            // Leaves room beside the form for the filter window: on a 1920 by 1080 primary screen
            // with a 300 pixel wide filter control, the limit is 1520 by 980.
            this.MaximumSize = new Size(Screen.PrimaryScreen.Bounds.Width - (m_refNameFilterControl.Width + 100), Screen.PrimaryScreen.Bounds.Height - 100);

            m_PersistControlState = new PersistControlState(this.Name + lvwObjects.Name, lvwObjects, false);
            m_refListViewSorter1 = new ListViewItemSorter(0, true);
            m_refListViewSorter2 = new ListViewItemSorter(0, true);

            // Both list views and both arrow buttons use the same singleton image list, so the
            // objectImage index and the Images values resolve the same way everywhere.
            lvwObjects.SmallImageList = ImageManager.Singleton.ImageList;
            lvwObjects.ListViewItemSorter = m_refListViewSorter1;
            lvwObjects.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(lvwObjects_ColumnClick);
            
            // Restores the saved state of lvwObjects after its sorter and column-click handler are
            // in place.
            m_PersistControlState.RestoreControlState();

            lvwSelectedObjects.SmallImageList = ImageManager.Singleton.ImageList;
            lvwSelectedObjects.ListViewItemSorter = m_refListViewSorter2;
            lvwSelectedObjects.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(lvwSelectedObjects_ColumnClick);


            btnAdd.ImageList = ImageManager.Singleton.ImageList;
            btnAdd.ImageIndex = (int)AlnoLix.Resource.Images.GO_NEXT;
            
            btnRemove.ImageList = AlnoLix.Resource.ImageManager.Singleton.ImageList;
            btnRemove.ImageIndex = (int)AlnoLix.Resource.Images.GO_PREVIOUS;

            // Starts the toggle button in the Standard style, matching the filter window being
            // hidden.
            ToggleDockableIndicator(true);
        }

        /// <summary>
        /// Runs after InitializeComponent, so these localized captions replace the ones from the
        /// resource file.
        /// </summary>
        private void LocalizeForm()
        {
            this.btnOK.Text = AlnoLix.Resource.StringResource.Singleton.GetString("Cap_OK");
            this.btnCancel.Text = AlnoLix.Resource.StringResource.Singleton.GetString("Cap_Cancel");
            this.btnHelp.Text = AlnoLix.Resource.StringResource.Singleton.GetString("Cap_Help");
            this.toolTip.SetToolTip(this.btnToggleFilter, AlnoLix.Resource.StringResource.Singleton.GetString("Tip_ShowHide_Filters"));
        }
        #endregion


        #region add remove

        /// <summary>
        /// Method GetObjectName
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        private string GetObjectName(object obj)
        {
            // Besides returning the text, a Permission or SsoGroup hides and disables the filter
            // toggle button, so the first such object loaded removes the filter button for the
            // rest of the dialog's life.
            if (obj is Permission)
            {
                this.btnToggleFilter.Enabled = false;
                this.btnToggleFilter.Visible = false;
                // The name is taken in the culture of the permission's root object.
                return ((Permission)obj).NameByCulture(((Permission)obj).Root().Culture);
            }
            else if (obj is ZalneZa.Repository.SsoApi.SsoGroup)
            {
                this.btnToggleFilter.Enabled = false;
                this.btnToggleFilter.Visible = false;
                // For an SsoGroup the description is the display name, falling back to Name when
                // Description is null.
                if (((ZalneZa.Repository.SsoApi.SsoGroup)obj).Description == null)
                {
                    return ((ZalneZa.Repository.SsoApi.SsoGroup)obj).Name;
                }
                else
                {
                    return ((ZalneZa.Repository.SsoApi.SsoGroup)obj).Description;
                }
            }

            // Any other type must expose a public Name property holding a string; it is read by
            // reflection.
            return (string) obj.GetType().GetProperty("Name").GetValue(obj, new object[] {});
        }

        /// <summary>
        /// Method GetObjectDescription
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        private string GetObjectDescription(object obj)
        {
            if (obj is Permission)
            {
                return ((Permission)obj).DescriptionByCulture(((Permission)obj).Root().Culture);
            }
            else if (obj is ZalneZa.Repository.SsoApi.SsoGroup)
            {
                // SsoGroup columns are swapped relative to GetObjectName, so the description
                // column shows the group's Name; with a null Description both columns show Name.
                return ((ZalneZa.Repository.SsoApi.SsoGroup)obj).Name;
            }
            // Other types must expose a public string Description property, read by reflection.
            return (string) obj.GetType().GetProperty("Description").GetValue(obj, new object[] {});
        }

        /// <summary>
        /// Method LoadData
        /// </summary>
        /// <param name="bSearch"></param>
        private void LoadData(bool bSearch)
        {
            try
            {
                // Shows the busy state for the whole load; the finally block always restores it.
                DWFormsUtilities.SetClientBusy();

                // Only the available list is cleared; the selected list is filled only on the
                // initial load below, so a search never rebuilds it.
                this.lvwObjects.Items.Clear();

                // With the Hashtable constructor, the table must hold ArrayLists under
                // "unassigned" and "assigned", and the available list is rebuilt from the table.
                // With the ArrayList constructor, the passed list is used as it is.
                if (this.m_htData != null)
                    this.m_alstObjects = (ArrayList)this.m_htData["unassigned"];

                // Despite its name, bStatic true means the object may be shown; it turns false
                // only for static AuthorizationObjects while ShowSystemUsers is false.
                bool bStatic = true;
                foreach (object obj in m_alstObjects)
                {
                    bStatic = true;
                    if (obj is AuthorizationObject && (obj as AuthorizationObject).IsStatic && !this.ShowSystemUsers)
                    {
                        bStatic = false;
                    }

                    if (bStatic == true)
                    {
                        bool bMatches = false;
                        // SsoGroups are tested with both flags false; every other object is cast
                        // to DataObjectBase to supply IsStatic and IsInitial, so it must derive
                        // from that type.
                        if (obj is ZalneZa.Repository.SsoApi.SsoGroup)
                        {
                            if (this.m_refNameFilter.DoesMatchFilter(this.GetObjectName(obj), false, false))
                                bMatches = true;
                        }
                        else
                        {
                            if (this.m_refNameFilter.DoesMatchFilter(this.GetObjectName(obj), ((DataObjectBase)obj).IsStatic, ((DataObjectBase)obj).IsInitial))
                                bMatches = true;
                        }
                        if (bMatches == true)
                        {
                            ListViewItem item = this.CreateListViewItem(obj, true);
                            bool bExists = false;
                            // Compares Tags by reference, so an object already shown in the
                            // selected list is not shown again in the available one after a
                            // search.
                            for (int i = 0; i < lvwSelectedObjects.Items.Count; i++)
                            {
                                if (lvwSelectedObjects.Items[i].Tag == item.Tag)
                                {
                                    bExists = true;
                                    break;
                                }
                            }
                            if (!bExists)
                                this.lvwObjects.Items.Add(item);
                        }
                    }
                }

                ListViewExtension.AdjustColumnWidth(this.lvwObjects);

                // The assigned rows are loaded once, on the Load call (bSearch false) and only
                // with the Hashtable constructor; with an ArrayList the selected list starts
                // empty.
                if (!bSearch && this.m_htData != null)
                {
                    foreach (object obj in (ArrayList) this.m_htData["assigned"])
                    {
                        bStatic = true;
                        if (obj is AuthorizationObject && (obj as AuthorizationObject).IsStatic && !this.ShowSystemUsers)
                        {
                            bStatic = false;
                        }

                        if (bStatic == true)
                        {
                            bool bMatches = false;
                            if (obj is ZalneZa.Repository.SsoApi.SsoGroup)
                            {
                                if (this.m_refNameFilter.DoesMatchFilter(this.GetObjectName(obj), false, false))
                                    bMatches = true;
                            }
                            else
                            {
                                if (this.m_refNameFilter.DoesMatchFilter(this.GetObjectName(obj), ((DataObjectBase)obj).IsStatic, ((DataObjectBase)obj).IsInitial))
                                    bMatches = true;
                            }
                            if (bMatches == true)
                            {
                                // A manual group whose ID, in upper case, equals the fixed value
                                // is created with bRemovable false, which gives it the italic font
                                // that RemoveFromSelection skips.
                                if (obj is SsoManualGroup)
                                {
                                    // Admin group is not removable
                                    if (((SsoManualGroup) obj).ID.ToString().ToUpper() == "D991D942-6FE6-4F29-9537-0D0B2095D4A9") 
                                        lvwSelectedObjects.Items.Add(CreateListViewItem(obj, false));
                                    else
                                        lvwSelectedObjects.Items.Add(CreateListViewItem(obj, true));
                                }
                                else
                                    lvwSelectedObjects.Items.Add(CreateListViewItem(obj, true));
                            }
                        }
                    }
                }
                ListViewExtension.AdjustColumnWidth(this.lvwSelectedObjects);
            }
            catch
            {
            }
            finally
            {
                // Any exception above ends loading early, leaving the rows added so far, but this
                // still returns the client to the ready state.
                DWFormsUtilities.SetClientReady();
            }
        }

        /// <summary>
        /// The Tag holds the object itself, which the reference checks in LoadData and the Remove
        /// calls on the Hashtable lists depend on.
        /// </summary>
        public ListViewItem CreateListViewItem(object obj, bool bRemovable)
        {
            ListViewItem item = new ListViewItem();
            item.Tag = obj;
            if (!bRemovable)
            {
                // Italic is the only mark of a non-removable row; RemoveFromSelection tests
                // Font.Style to leave it in place.
                item.Font = new System.Drawing.Font(item.Font.FontFamily.Name, item.Font.Size, System.Drawing.FontStyle.Italic);
            }
            item.Text = this.GetObjectName(obj);
            item.ImageIndex = (int) objectImage;

            // The description always becomes sub-item 1, which AddToSelection, RemoveFromSelection
            // and CloneListViewItem read without a check.
            ListViewItem.ListViewSubItem subItem = new ListViewItem.ListViewSubItem();
            subItem.Text = this.GetObjectDescription(obj);
            item.SubItems.Add(subItem);

            return item;
        }

        /// <summary>
        /// Returns the live "assigned" list, so the result reflects every move made so far; it
        /// needs the Hashtable constructor, because m_htData is null otherwise.
        /// </summary>
        public ArrayList GetSelectedItmes()
        {
            return (ArrayList)m_htData["assigned"];
        }

        public ArrayList GetUnSelectedItmes()
        {
            return (ArrayList)m_htData["unassigned"];
        }

        /// <summary>
        /// Add the selected items to the selection
        /// </summary>
        private void AddToSelection()
        {
            ListViewItem newListItem;
            foreach (ListViewItem listItem in lvwObjects.SelectedItems)
            {
                // For a row named "Readers" with description "Read access" the key is
                // "Readers|Read access"; a pair already added this session is skipped.
                if (!m_hshSelectedItems.ContainsKey(listItem.Text + "|" + listItem.SubItems[1].Text))
                {
                    // A ListViewItem can belong to only one ListView, so a copy goes to the
                    // selected list and the original is removed.
                    newListItem = CloneListViewItem(listItem);
                    lvwObjects.Items.Remove(listItem);
                    // Keeps the caller's Hashtable lists in step with the views by moving the same
                    // object reference between them.
                    if (m_htData != null)
                    {
                        ((ArrayList)this.m_htData["unassigned"]).Remove(listItem.Tag);
                        ((ArrayList)this.m_htData["assigned"]).Add(newListItem.Tag);
                    }
                    lvwSelectedObjects.Items.Add(newListItem);
                    m_hshSelectedItems.Add(newListItem.Text + "|" + newListItem.SubItems[1].Text, newListItem);
                }
            }

            // Reselects the first remaining row so the user can keep adding with the button or a
            // double-click.
            if (lvwObjects.Items.Count > 0)
            {
                lvwObjects.Focus();
                lvwObjects.Items[0].Selected = true;
            }
            
            ListViewExtension.AdjustColumnWidth(lvwSelectedObjects); 
            ListViewExtension.AdjustColumnWidth(lvwObjects);
        }

        /// <summary>
        /// Remove the selected items from the selection.
        /// </summary>
        private void RemoveFromSelection()
        {
            ListViewItem newListItem;
            bool bMatches;
            foreach (ListViewItem listItem in lvwSelectedObjects.SelectedItems)
            {
                // Italic rows, which LoadData makes for the fixed-ID manual group, stay in the
                // selected list.
                if (listItem.Font.Style != System.Drawing.FontStyle.Italic)
                {
                    newListItem = CloneListViewItem(listItem);
                    // The returning object is shown in the available list only if it passes the
                    // current filter, but it goes back into "unassigned" either way, so a later
                    // search can show it.
                    if (newListItem.Tag is ZalneZa.Repository.SsoApi.SsoGroup)
                    {
                        bMatches = this.m_refNameFilter.DoesMatchFilter(this.GetObjectName(newListItem.Tag), false, false);
                    }
                    else
                    {
                        bMatches = this.m_refNameFilter.DoesMatchFilter(this.GetObjectName(newListItem.Tag), ((DataObjectBase)newListItem.Tag).IsStatic, ((DataObjectBase)newListItem.Tag).IsInitial);
                    }
                    if (bMatches == true)
                    {
                        lvwObjects.Items.Add(newListItem);
                    }
                    if (m_htData != null)
                    {
                        ((ArrayList)this.m_htData["unassigned"]).Add(newListItem.Tag);
                        ((ArrayList)this.m_htData["assigned"]).Remove(listItem.Tag);
                    }
                    // Freeing the key lets the same name and description pair be added again
                    // later.
                    m_hshSelectedItems.Remove(listItem.Text + "|" + listItem.SubItems[1].Text);
                    listItem.Remove();
                }
            }

            // Reselects the first remaining row so removal can continue without clicking.
            if (lvwSelectedObjects.Items.Count > 0)
            {
                lvwSelectedObjects.Focus();
                lvwSelectedObjects.Items[0].Selected = true;
            }
            ListViewExtension.AdjustColumnWidth(lvwSelectedObjects);
            ListViewExtension.AdjustColumnWidth(lvwObjects);
        }

        /// <summary>
        /// Copies text, Tag, image index and the description sub-item but not the font, so a copy
        /// is always shown in the regular style.
        /// </summary>
        private ListViewItem CloneListViewItem(ListViewItem listViewItem)
        {
            ListViewItem newListItem = new ListViewItem(listViewItem.Text);
            newListItem.Tag = listViewItem.Tag;
            newListItem.ImageIndex = listViewItem.ImageIndex;
            newListItem.SubItems.Add(listViewItem.SubItems[1].Text);

            return newListItem;
	    }
	    #endregion

	    #region Show? & Hide? filter
	    /// <summary>
        /// Method ToggleDockableIndicator
        /// </summary>
        /// <param name="bActive"></param>
        public override void ToggleDockableIndicator(bool bActive)
        {
            // The image is FILTER_ON in both branches; only the flat style shows the state,
            // Standard for true and Popup for false.
            if (bActive)
            {
                this.btnToggleFilter.ImageList = ImageManager.Singleton.ImageList;
                this.btnToggleFilter.ImageIndex = (int)AlnoLix.Resource.Images.FILTER_ON;
                this.btnToggleFilter.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            }
            else
            {
                this.btnToggleFilter.ImageList = ImageManager.Singleton.ImageList;
                this.btnToggleFilter.ImageIndex = (int)AlnoLix.Resource.Images.FILTER_ON;
                this.btnToggleFilter.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            }
        }

        /// <summary>
        /// Method ToggleFilter
        /// </summary>
        private void ToggleFilter()
        {
            // A null or disposed child window is replaced, so the filter can be shown again after
            // its window was closed.
            if (this.frmDockChild == null || this.frmDockChild.IsDisposed == true)
            {
                this.frmDockChild = new frmDockableChild(this, m_refNameFilterControl, StringResource.Singleton.GetString("Sso_Toolbar_Objects_Search"));
            }
            // The indicator gets the negated flag, so a shown filter gives the Popup style and a
            // hidden one the Standard style.
            if (m_ShowFilter == false)
            {
                this.frmDockChild.Show();
                m_ShowFilter = true;
                ToggleDockableIndicator(!m_ShowFilter);
            }
            else
            {
                this.frmDockChild.Hide();
                m_ShowFilter = false;
                ToggleDockableIndicator(!m_ShowFilter);
            }
        }

        /// <summary>
        /// Method ShowFilter
        /// </summary>
        /// <param name="visible"></param>
        private void ShowFilter(bool visible)
        {
            if (visible == true)
            {
                this.lvwObjects.Width = this.lvwSelectedObjects.Width - 274 - 60;
                this.btnToggleFilter.ImageList = ImageManager.Singleton.ImageList;
                this.btnToggleFilter.ImageIndex = (int)AlnoLix.Resource.Images.FILTER_OFF;
                this.m_refNameFilterControl.Enabled = true;
            }
            else if (visible == false)
            {
                this.lvwObjects.Width = this.lvwSelectedObjects.Width;
                this.lvwObjects.BringToFront();
                this.btnToggleFilter.ImageList = ImageManager.Singleton.ImageList;
                this.btnToggleFilter.ImageIndex = (int)AlnoLix.Resource.Images.FILTER_ON;
                this.m_refNameFilterControl.Enabled = false;
            }
        }

	    #endregion

	    #region Public properties

        /// <summary>
        /// Proprety SelectedObjects
        /// </summary>
        public ArrayList SelectedObjects
        {
            get { return GetSelectedItmes(); }
        }

        public ArrayList UnSelectedObjects
        {
            get {return GetUnSelectedItmes(); }
        }

        /// <summary>
        /// Proprety ShowSystemUsers
        /// </summary>
        public bool ShowSystemUsers
        {
            // The setter passes the value on to the filter control once it exists but does not
            // reload; hidden or shown static objects change only on the next LoadData.
            get {return this.m_ShowSystemUser;}
            set
            {
                if (this.m_refNameFilterControl != null)
                {
                    this.m_refNameFilterControl.ShowSystemUserFilter = value;
                }
                this.m_ShowSystemUser = value;
            }

        }
	    #endregion

	    #region Overrides dockable child

	    /// <summary>
        /// Proprety ShowDockableWindow
        /// </summary>
        public override bool ShowDockableWindow
        {
            // A plain flag: setting it neither shows nor hides the window, it only decides which
            // branch the next ToggleFilter takes.
            get
            {
                return m_ShowFilter;
            }
            set
            {
                m_ShowFilter = value;
            }
        }

	    /// <summary>
	    /// Proprety Accept
	    /// </summary>
	    public override System.Windows.Forms.Button Accept
	    {
		    // Gives the filter control's search button; Cancel and Help below give null.
		    get {return m_refNameFilterControl.SearchButton;}
	    }

	    /// <summary>
	    /// Proprety Cancel
	    /// </summary>
        public override System.Windows.Forms.Button Cancel
	    {
		    get{return null;}
	    }

        public override System.Windows.Forms.Button Help
        {
            get { return null; }
        }

	    #endregion

		#region event handlers

		#region Init

		/// <summary>
		/// Method frmSelectNameDescriptionObjects_Load
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void frmSelectNameDescriptionObjects_Load(object sender, System.EventArgs e)
		{
			// The lists are filled only when the form loads, not in the constructor, so
			// ShowSystemUsers can still be set between construction and showing.
			LoadData(false);
		}

		/// <summary>
		/// Method btnToggleFilter_Click
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnToggleFilter_Click(object sender, System.EventArgs e)
		{
			ToggleFilter();
		}

		#endregion

		#region Move objects between the two lists

		/// <summary>
		/// Method btnAdd_Click
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			AddToSelection();
		}

		/// <summary>
		/// Method btnRemove_Click
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnRemove_Click(object sender, System.EventArgs e)
		{
			RemoveFromSelection();
		}

		/// <summary>
		/// Method lvwObjects_DoubleClick
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void lvwObjects_DoubleClick(object sender, System.EventArgs e)
		{
			AddToSelection();
		}

        /// <summary>
        /// Method lvwObjects_KeyDown
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lvwObjects_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.A)
            {
                ListViewUtils.SelectAll(lvwObjects);
            }
        }

		/// <summary>
		/// Method lvwSelectedObjects_DoubleClick
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void lvwSelectedObjects_DoubleClick(object sender, System.EventArgs e)
		{
			RemoveFromSelection();
		}

        /// <summary>
        /// Method lvwSelectedObjects_KeyDown
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lvwSelectedObjects_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.A)
            {
                ListViewUtils.SelectAll(lvwSelectedObjects);
            }
        }
        #endregion

		#region BaseComponent initiated

		/// <summary>
		/// Method btnOK_Click
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnOK_Click (object sender, System.EventArgs e)
		{
            // btnOK already carries DialogResult.OK from the designer; the busy state is held
            // while Close runs the Closing handler.
            DWFormsUtilities.SetClientBusy();
			this.DialogResult = DialogResult.OK;
			Close();
            DWFormsUtilities.SetClientReady();
		}

		/// <summary>
		/// Method btnCancel_Click
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnCancel_Click (object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			Close();
		}

		/// <summary>
		/// Method btnHelp_Click
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnHelp_Click (object sender, System.EventArgs e)
		{
			// Nothing happens when no handler is attached.
			if (HelpClicked != null)
                HelpClicked(this, new EventArgs());
		}

		#endregion

		#region Filter thing

		/// <summary>
        /// Event NameFilterControl_Search
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void NameFilterControl_Search(object sender, System.EventArgs args)
        {
            // bSearch true rebuilds only the available list, keeping the selected list and any
            // moves made so far.
            LoadData(true);
        }

        /// <summary>
        /// Method m_refNameFilterControl_EnterKeyReserved
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void m_refNameFilterControl_EnterKeyReserved(object sender, System.EventArgs args)
        {
            // While the filter control claims Enter, the dialog has no accept button, so Enter
            // does not press OK.
            this.AcceptButton = null;
        }

        /// <summary>
        /// Method m_refNameFilterControl_EnterKeyReleased
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void m_refNameFilterControl_EnterKeyReleased(object sender, System.EventArgs args)
        {
            // Restores OK as the accept button once the filter control releases Enter.
            this.AcceptButton = btnOK;
        }

		#endregion

		#region sorting on columnns

		/// <summary>
		/// Method lvwObjects_ColumnClick
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void lvwObjects_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			// The column is set before the direction flips, so from the initial column 0
			// ascending, a click on column 1 sorts column 1 descending.
			m_refListViewSorter1.ColumnIndex = e.Column;
			if (m_refListViewSorter1.SortAscending)
			{
				m_refListViewSorter1.SortAscending = false;				
			}
			else
			{
				m_refListViewSorter1.SortAscending = true;
			}
			// Sort applies the updated sorter to the current rows.
			lvwObjects.Sort();
		}

		/// <summary>
		/// Method lvwSelectedObjects_ColumnClick
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void lvwSelectedObjects_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			// Same toggle as for the available list, on its own sorter.
			m_refListViewSorter2.ColumnIndex = e.Column;
			if (m_refListViewSorter2.SortAscending)
			{
				m_refListViewSorter2.SortAscending = false;				
			}
			else
			{
				m_refListViewSorter2.SortAscending = true;
			}
			lvwSelectedObjects.Sort();
		}

		#endregion
       
        /// <summary>
        /// Method frmSelectNameDescriptionObjects_Closing
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmSelectNameDescriptionObjects_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Saves only the state of lvwObjects, the same control that InitializeControls
            // restored.
            m_PersistControlState.SaveControlState();
        }
        
		#endregion
    }
}
