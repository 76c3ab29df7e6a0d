/*
 * A WinForms user control that lists the repository registrations of one IRepositoryConfiguration
 * in a five-column tree list and lets the user add, delete, edit and refresh them. The constructor
 * builds the list view and toolbar, and LoadRepositories must then supply the configuration and
 * its owning node before any toolbar or list event can run. RefreshRegistrations then rebuilds
 * every row from the configuration's Registrations. Each row carries its registration as user
 * data, which the event handlers read back to open dialogs, change the registration and call Save
 * on the configuration. The configuration's HasAdministrationAccess flag decides both which
 * columns are editable and whether Add and Delete are enabled.
 */
using System;
using ZalneZa.Common.Extenders;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Resource = AlnoLix.Resource;
using Messages = AlnoLix.Resource.Strings_Snapin;
using System.Linq;
using AlnoLix.Tools.Configuration;
using QuateTo.Controls;
using ZalneZa.Repository.Sso;
using AlnoLix.Controls;
using AlnoLix.Tools;
using AlnoLix.Resource;

namespace AlnoLix.Admin.SnapIn.User_Controls
{
    /// <summary>
    /// Contains methods to display and manage a list of repository registrations.
    /// </summary>
    public class ManageRepositoryRegistrations : UserControl
    {
        #region Private classes

        /// <summary>
        /// Each toolbar button stores one of these values in its Tag, and ToolbarButtonClick casts
        /// the Tag back to choose the action.
        /// </summary>
        private enum ToolbarButtonAction
        {
            Add = 0,
            Delete = 1,
            Edit = 2,
            Refresh = 3
        }
      
        /// <summary>
        /// These values are the column IDs passed to AddColumn, SetColumnText and Columns[...], and
        /// compared with CurrentColumnID in the list event handlers, so they must stay in step with
        /// the column order built in InitializeListView.
        /// </summary>
        private enum AttributeColumn
        {
            Name = 0,
            Tenant= 1,
            Applications = 2,
            Authentications = 3,
            Default = 4,
        }

        #endregion

        #region Private fields

        /// <summary>
        /// The Add and Delete buttons are kept as fields so RefreshControlsState can switch them on
        /// and off after each refresh.
        /// </summary>
        private ToolBarButton _addButton;
        private ToolBarButton _deleteButton;
        private ToolBarButton _editButton;
        private ToolBarButton _refreshButton;
        
        #endregion

        #region Private bindings
        private const string AssertMessageNoRegistration = "Node doesnt contain RepositoryRegistration.";

        /// <summary>
        /// Passed to the ListDocTree constructor as its column count.
        /// </summary>
        private const int ColumnsCount = 4;
        
        /// <summary>
        /// The view is built around _listDocRegistrations: rows are added to and removed from the
        /// document, and the view displays them.
        /// </summary>
        private QuaneRaControls.ListViewTree _listViewRegistrations;
        private QuaneRaControls.ListDocTree _listDocRegistrations;

        /// <summary>
        /// Null until LoadRepositories runs; nearly every method reads it, so no refresh, edit or
        /// save can happen before that call.
        /// </summary>
        private IRepositoryConfiguration _configuration;
        /// <summary>
        /// Gives access to the root node, which reloads the configuration and creates or reloads
        /// the common object store registrations.
        /// </summary>
        private ManageRegistrationsNode _manageRegistrationsNode;
        #endregion


        /// <summary>
        /// Class initializer.
        /// </summary>
        public ManageRepositoryRegistrations()
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();

            // Both calls depend on InitializeComponent having run first: the list view is added to
            // _panelRegistrations and the buttons to _toolbar, and both controls are created
            // there.
            this.InitializeListView();
            this.InitializeToolbar();
        }

        /// <summary>
        /// Loads data.
        /// </summary>
        public void LoadRepositories(IRepositoryConfiguration configuration, ManageRegistrationsNode manageRegistrationsNode)
        {
            // The configuration and node must be set before RefreshRegistrations, which reads
            // both.
            this._configuration = configuration;

            _manageRegistrationsNode = manageRegistrationsNode;

            // The Tenant column is hidden for the Machine and User scopes; every other scope keeps
            // it visible.
            if (this._configuration.Type == ConfigurationScope.Machine || this._configuration.Type == ConfigurationScope.User)
            {

                this._listViewRegistrations.Columns[(int)AttributeColumn.Tenant].Visible = false;
            }

            // Passing false fills the list from the configuration as it already is in memory,
            // without asking the root node to reload it first.
            this.RefreshRegistrations(false);
        }

        /// <summary>
        /// Refreshes the list view.
        /// </summary>
        public void RefreshRegistrations(bool reload)
        {
            // SetClientBusy is matched by SetClientReady in the finally block, so the ready state
            // comes back even when loading fails and the error is only shown as a message.
            try
            {
                DWFormsUtilities.SetClientBusy();

                // The list is cleared before rows are added, so repeated calls never show the same
                // registration twice.
                _listDocRegistrations.RemoveAll();

                // Only the Refresh toolbar button passes true; the reload runs before the loop so
                // the rows come from the reloaded registrations.
                if (reload)
                    _manageRegistrationsNode.RootNode.RefreshOneRepositoryConfiguration(_configuration);

                foreach (IRepositoryRegistration r in _configuration.Registrations)
                    this.ListViewAddRegistration(r);

                // Toolbar state is recomputed on every refresh because the access rights are read
                // from the configuration, which the reload above may replace.
                this.RefreshControlsState();
            }
            catch (Exception exception)
            {
                SnapinEnvironment.Singleton.Messages.Error(Messages.Error_ListRegistrations, exception);
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
        }

        #region Private implementation

        /// <summary>
        /// Add new node to ListView.
        /// </summary>
        private void ListViewAddRegistration(IRepositoryRegistration registration)
        {
            // A null registration adds no row; this covers the Add button when AddRegistration
            // yields null.
            if (registration == null)
                return;

            QuaneRaControls.ColumnType[] columnType;

            // With administration access the Tenant cell is a plain edit box, the Applications and
            // Default cells get an edit box with a button that raises ButtonSubControlClick, and
            // the Authentications cell takes the enum's default type. Without access all four
            // cells are read-only text.
            if (_configuration.HasAdministrationAccess)
            {
                columnType = new[] { QuaneRaControls.ColumnType.EditBox ,
                                              QuaneRaControls.ColumnType.EditBoxWithButton,
                                              default(QuaneRaControls.ColumnType), QuaneRaControls.ColumnType.EditBoxWithButton
                };
            }
            else
            {
                columnType = new[] {  QuaneRaControls.ColumnType.Text ,
                                              QuaneRaControls.ColumnType.Text,
                                              QuaneRaControls.ColumnType.Text, QuaneRaControls.ColumnType.Text
                };
            }

            // These four texts fill the Tenant, Applications, Authentications and Default columns
            // in that order. The Name column gets its text from the first argument of AddChild.
            string[] column ={
                                    ReadTenant(registration),
                                    ReadApplications(registration),
                                    ReadAuthenticationSystems(registration),
                                    ReadDefaultSettings(registration)
                                    };

            // The registration is passed as the node's user data, which UpdateColumn,
            // ToolbarButtonClick and the list event handlers read back with "as
            // IRepositoryRegistration".
            QuaneRaControls.ITreeNodeExt2 listNode = (_listDocRegistrations.RootNode as QuaneRaControls.ITreeNodeExt2).AddChild(
                        registration.Name,
                        column,
                        columnType,
                        false, // "expandable"
                        0,   // image index
                        registration);

            // Both the normal and highlighted icons are set to the Stores image, so the row icon
            // stays the same when it is selected.
            listNode.StandardIcon = (int)Resource.Images.Stores;
            listNode.HighlightIcon = (int)Resource.Images.Stores;
        }
        
        /// <summary>
        /// Updates a specified column if the list view
        /// </summary>
        private void UpdateColumn(QuaneRaControls.ITreeNodeExt2 node, AttributeColumn column)
        {
            
            IRepositoryRegistration registration;

            // The switch below has no Name case, so a request for the Name column changes nothing.
            registration = node.UserData as IRepositoryRegistration;

            try
            {
                switch (column)
                {
                    case AttributeColumn.Tenant:

                        // The Tenant case writes the raw Tenant value, without the access check or
                        // null replacement that ReadTenant applies.
                        node.SetColumnText((int)AttributeColumn.Tenant, registration.Tenant);
                        break;
                    case AttributeColumn.Applications:
                        {
                            node.SetColumnText((int)AttributeColumn.Applications, ReadApplications(registration));

                        } break;

                    case AttributeColumn.Authentications:
                        {
                            node.SetColumnText((int)AttributeColumn.Authentications, this.ReadAuthenticationSystems(registration));

                        } break;

                    case AttributeColumn.Default:
                        {
                            node.SetColumnText((int)AttributeColumn.Default, this.ReadDefaultSettings(registration));

                        } break;
                }
            }
            catch (Exception exception)
            {
                // Any failure while reading or writing a cell is reported with the registration's
                // name instead of being thrown to the event handler.
                SnapinEnvironment.Singleton.Messages.Error(Messages
                    .Error_ReadingRegistrationAttributes.RFormat(registration.Name), exception);
            }
        }
        
        /// <summary>
        /// Initializes the list view.
        /// </summary>
        private void InitializeListView()
        {
            // There is no catch here, so a failure while building the list view leaves the
            // constructor after SetClientReady has run.
            try
            {
                DWFormsUtilities.SetClientBusy();
                // Internal mode lets the document hold each row's column data itself.
                _listDocRegistrations = new QuaneRaControls.ListDocTree(QuaneRaControls.DocDataMode.Internal, ColumnsCount);

                _listViewRegistrations = new QuaneRaControls.ListViewTree(_listDocRegistrations);

                _listViewRegistrations.Dock = DockStyle.Fill;

                _panelRegistrations.Controls.Add(_listViewRegistrations);

                // Set General Style For The Listview
                _listViewRegistrations.Caption = false;
                _listViewRegistrations.HelpIcons = false;
                _listViewRegistrations.UseStandardHelpIcons = true;
                _listViewRegistrations.Appearance = QuaneRaControls.XPStyle.No;
                _listViewRegistrations.BorderColor = SystemColors.MenuText;
                _listViewRegistrations.BorderStyle = BorderStyle.Fixed3D;
                _listViewRegistrations.BackColor = SystemColors.Window;
                _listViewRegistrations.Header = true;
                _listViewRegistrations.SelectionMode = SelectionMode.One;
                _listViewRegistrations.FitLastColumn = true;
                _listViewRegistrations.FullRowSelect = false;
                _listViewRegistrations.AllowSubColumns = true;
                _listViewRegistrations.InitialIndent = 0;
                _listViewRegistrations.TreeLinesForRootItem = false;
                _listViewRegistrations.ShowNodeIcon = true;

                _listViewRegistrations.IconImageList = Resource.ImageManager.Singleton.ImageList;

                _listDocRegistrations.AllowSubControls = true;
                _listDocRegistrations.AllowColumnEdit = true;

                // Column 0 already exists on the root column and becomes the Name column. The
                // others are added with their AttributeColumn IDs, giving the five columns Name,
                // Tenant, Applications, Authentications and Default.
                QuaneRaControls.IColumnNode columnNode = _listViewRegistrations.RootColumn[0];

                columnNode.HeaderText = Resource.Strings_Snapin.Label_Repository;
                columnNode.Width = 200;
                columnNode.IsSortable = true;
                columnNode.IsSizable = true;
                
                columnNode = _listViewRegistrations.RootColumn.AddColumn((int)AttributeColumn.Tenant, Resource.Strings_Snapin.Label_Tenant, 100);
                columnNode.IsSortable = true;
                columnNode.IsSizable = true;

                columnNode = _listViewRegistrations.RootColumn.AddColumn((int)AttributeColumn.Applications, Resource.Strings_Snapin.Label_Applications, 200);
                columnNode.IsSortable = false;
                columnNode.IsSizable = true;

                columnNode = _listViewRegistrations.RootColumn.AddColumn((int)AttributeColumn.Authentications, Resource.Strings_Snapin.Label_Authentications, 200);
                columnNode.IsSortable = false;
                columnNode.IsSizable = true;


                columnNode = _listViewRegistrations.RootColumn.AddColumn((int)AttributeColumn.Default, Resource.Strings_Snapin.Label_DefaultRepository, 200);
                columnNode.IsSortable = false;
                columnNode.IsSizable = true;

                // Rows are kept in ascending order of the Name column, so new rows from Add appear
                // in sorted position rather than at the end.
                _listDocRegistrations.SortColumnID = (int)AttributeColumn.Name;
                _listDocRegistrations.SortingOrder = QuaneRaControls.SortOrder.Ascending;

                // Button clicks in a cell open the Applications or Default dialogs, and finished
                // cell edits write Tenant back. Both handlers only act on specific column IDs.
                _listViewRegistrations.ButtonSubControlClick += this.ListViewButtonClick;
                _listViewRegistrations.NodeEdited += this.ListViewItemEdited;

            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
        }
        
        /// <summary>
        /// Initializes the toolbar.
        /// </summary>
        private void InitializeToolbar()
        {
            // ToolbarButtonClick relies on the Tag of each clicked button holding a
            // ToolbarButtonAction.
            _toolbar.ButtonClick += this.ToolbarButtonClick;

            _toolbar.ImageList = Resource.ImageManager.Singleton.ImageList;

            _toolbar.AutoSize = true;

            _addButton = new ToolBarButton();
            _addButton.ImageIndex = (int)Resource.Images.MenuItem_AddRepositoryRegistration;
            _addButton.ToolTipText = Resource.Strings_Snapin.MenuText_AddRepositoryRegistration;
            _addButton.Tag = ToolbarButtonAction.Add;
            // Add and Delete start disabled, and RefreshControlsState enables them only when the
            // configuration grants administration access. Edit and Refresh stay enabled regardless
            // of access.
            _addButton.Enabled = false;

            _deleteButton = new ToolBarButton();
            _deleteButton.ImageIndex = (int)Resource.Images.MenuItem_RemoveRepositoryRegistration;
            _deleteButton.ToolTipText = Resource.Strings_Snapin.MenuText_RemoveRepositoryRegistration;
            _deleteButton.Tag = ToolbarButtonAction.Delete;
            _deleteButton.Enabled = false;

            _editButton = new ToolBarButton();
            _editButton.ImageIndex = (int)Resource.Images.MenuItem_EditRepositoryRegistration;
            _editButton.ToolTipText = Resource.Strings_Snapin.MenuText_EditRepositoryRegistration;
            _editButton.Tag = ToolbarButtonAction.Edit;
            _editButton.Enabled = true;

            _refreshButton = new ToolBarButton();
            _refreshButton.ImageIndex = (int)Resource.Images.MenuItem_Refresh;
            _refreshButton.ToolTipText = Resource.Strings_Snapin.MenuText_Refresh;
            _refreshButton.Tag = ToolbarButtonAction.Refresh;
            _refreshButton.Enabled = true;

            // The separator has no Tag and sets Refresh apart from the three editing buttons.
            var btnSeparator = new ToolBarButton();
            btnSeparator.Style = ToolBarButtonStyle.Separator;

            _toolbar.Buttons.Add(_addButton);
            _toolbar.Buttons.Add(_deleteButton);
            _toolbar.Buttons.Add(_editButton);
            _toolbar.Buttons.Add(btnSeparator);

            _toolbar.Buttons.Add(_refreshButton);

            
        }

        /// <summary>
        /// Refreshes the state of the controls.
        /// </summary>
        private void RefreshControlsState()
        {
            // Only Add and Delete follow the access flag; Edit stays enabled, and the column types
            // set in ListViewAddRegistration already decide whether cells can be edited.
            if (_configuration.HasAdministrationAccess)
            {
                _addButton.Enabled = true;
                _deleteButton.Enabled = true;
            }
            else
            {
                _addButton.Enabled = false;
                _deleteButton.Enabled = false;
            }

        }
       
        #region Gather information (read) from the Registration..
        
        /// <summary>
        /// Retrieves the text to display for the Authentication Systems.
        /// </summary>
        private string ReadAuthenticationSystems(IRepositoryRegistration registration)
        {
            // Any number of custom providers shows up as a single Custom entry. Providers whose
            // name is null or empty are left out.
            bool customUsed = false;
            List<string> systems = new List<string>();

            foreach (Guid assemblyId in registration.AuthenticationSystems)
            {
                var provider = SsoDefinition.GetProvider(assemblyId);

                if (provider == SsoDefinition.Provider.Custom)
                {
                    customUsed = true;
                }
                else
                {
                    string providerName = SsoDefinition.GetProviderName(provider);
                    if (!string.IsNullOrEmpty(providerName))
                    {
                        systems.Add(providerName);
                    }
                }
            }

            if (customUsed)
            {
                systems.Add(Resource.Strings_Snapin.Label_Custom);
            }

            // Sorting uses the default string comparer, and the names are joined with a bare
            // comma. For example, two custom systems and one provider named "P" give a Custom
            // label and "P" in sorted order, such as "Custom,P" when the Custom label is "Custom".
            systems.Sort();
            return String.Join(",", systems);
        }

        /// <summary>
        /// Gets Tenant information.
        /// </summary>
        private string ReadTenant(IRepositoryRegistration registration)
        {
            // Without administration access the tenant is shown as the not-available label wrapped
            // in angle brackets, whatever the registration holds.
            if (!_configuration.HasAdministrationAccess)
            {
                return $"<{Resource.Strings_Snapin.Label_NotAvailable}>";
            }

            // A null tenant shows as an empty cell.
            return registration.Tenant ?? String.Empty;
        }

        /// <summary>
        /// Gets Application Information.
        /// </summary>
        private string ReadApplications(IRepositoryRegistration registration)
        {

            // The access check runs before the null check, so a null registration without access
            // still gets the bracketed not-available label.
            if (!_configuration.HasAdministrationAccess)
            {
                return $"<{Resource.Strings_Snapin.Label_NotAvailable}>";
            }

            if(registration != null)
            {
                // When the registration has at least as many applications as the full application
                // list, the cell shows the bracketed All label instead of names. Otherwise the
                // names are sorted and joined with commas, so applications "B" and "A" give "A,B".
                if (registration.Applications.Count >= ZalneZa.Common.Applications.All.Count())
                {
                    return $"<{Resource.Strings_Snapin.Label_All}>";
                }
                else
                {
                    IEnumerable<string> appNames =
                    registration.Applications.OrderBy(a => a.Name).Select(a => a.Name);

                    return String.Join(",", appNames);
                }
            }

            return String.Empty;
        }

        /// <summary>
        /// Returns Default Registration Settings.
        /// </summary>
        private string ReadDefaultSettings(IRepositoryRegistration registration)
        {
            // Result: Yes/No  (default project / default catalog)

            var isDefault = (registration.IsDefault) ? Resource.StringResource.Singleton.GetString("Cap_Yes") :
                                      Resource.StringResource.Singleton.GetString("Cap_No");

            // A default registration also shows its default project and catalog in parentheses,
            // and an empty Guid stands for all projects or all catalogs. For example, IsDefault
            // true, DefaultProject empty and catalog name "C" give "<Yes text> (<all projects
            // text>/C)". A non-default registration shows only the No text.
            if (registration.IsDefault)
            {
                var defaultProject = (registration.DefaultProject == Guid.Empty) ?
                    Resource.Strings_Snapin_Forms.Label_AllProjects :
                    registration.DefaultProjectName;

                var defaultCatalog = (registration.DefaultReportCatalog == Guid.Empty) ?
                    Resource.Strings_Snapin_Forms.Label_AllCatalogs :
                    registration.DefaultReportCatalogName;

                return $"{isDefault} ({defaultProject}/{defaultCatalog})";
            }

            return isDefault;
        }
        #endregion

        #region Edit registrations..
                
        /// <summary>
        /// Perform registration edit.
        /// </summary>
        private void EditRegistration(IRepositoryRegistration registration)
        {
            // The connection starts with an empty Guid and empty strings; its credentials are then
            // filled from what the authentication registry manager holds for this registration.
            var repositoryConnection = new RepositoryConnection(registration, System.Guid.Empty, string.Empty, string.Empty);
            AuthenticationRegistryManager manager = new AuthenticationRegistryManager();

            var credential = manager.GetAuthenticationCredentials(registration);

            repositoryConnection.UserName = credential.UserName;
            repositoryConnection.Password = credential.Password;
            repositoryConnection.SsoProviderID = credential.SsoProviderType;
            repositoryConnection.SavePassword = credential.SavePassword;

            // The dialog runs modally in Edit mode, and its result is ignored, so the list row is
            // not refreshed here after editing.
            frmCosRegistration managedDialog = new frmCosRegistration(FormMode.Edit, repositoryConnection);
            
            managedDialog.ShowDialog();
        }

        /// <summary>
        /// Deletes a registration from both the list view and the snap-in.
        /// </summary>
        /// <param name="registrationName">The name of the registration to delete.</param>
        private bool DeleteRegistration(string registrationName)
        {
            // Nothing is removed unless the user answers Yes to the confirmation naming the
            // registration.
            if (SnapinEnvironment.Singleton.Messages.Question(
                Resource.Strings_Snapin.Question_DeleteRepository.RFormat(registrationName)) == QuestionResult.Yes)
            {
                try
                {
                    DWFormsUtilities.SetClientBusy();

                    // Removal is by name and is saved at once. True is returned only when both
                    // Remove and Save succeed, which is what lets the caller drop the list row.
                    _configuration.Registrations.Remove(registrationName);
                    _configuration.Save();

                    return true;
                }
                catch (Exception exception)
                {
                    // On failure the error is shown and control falls through to return false, so
                    // the row stays in the list.
                    SnapinEnvironment.Singleton.Messages.Error(Messages
                        .Error_DeleteRegistration.RFormat(registrationName), exception);
                }
                finally
                {
                    DWFormsUtilities.SetClientReady();
                }
            }

            return false;
        }
        
        /// <summary>
        /// Adds a new registration to both the list view and the snap-in..
        /// </summary>
        /// <returns>The new registration (repository connection).</returns>
        private IRepositoryRegistration AddRegistration()
        {
            // The root node's common object store node creates the new registration for this
            // configuration; the list row is added by the caller.
            return _manageRegistrationsNode.RootNode.CommonObjectStoresNode.CreateCommonObjectStoreRegistration(_configuration, false);
        }

        /// <summary>
        /// Allows the user to select a default project and report catalog for this registration.
        /// </summary>
        /// <param name="registration">The registration to edit.</param>
        private void EditRegistrationDefault(IRepositoryRegistration registration)
        {
            Forms.RepositoryDefaultProjectForm managedDialog = new Forms.RepositoryDefaultProjectForm(registration);
            
            // Cancelling the dialog leaves the registration untouched and skips the save.
            if (managedDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    DWFormsUtilities.SetClientBusy();

                    // All five default fields are copied before a single Save, so a failed save
                    // leaves the in-memory registration changed but not persisted.
                    registration.IsDefault = managedDialog.UseAsDefault;
                    registration.DefaultProject = managedDialog.SelectedProject;
                    registration.DefaultProjectName =   managedDialog.SelectedProjectName;

                    registration.DefaultReportCatalog = managedDialog.SelectedCatalog;
                    registration.DefaultReportCatalogName = managedDialog.SelectedCatalogName;

                    _configuration.Save();
                    
                }
                catch (Exception exception)
                {
                    SnapinEnvironment.Singleton.Messages.Error(Messages
                        .Error_EditRegistrationDefault.RFormat(registration.Name), exception);
                }
                finally
                {
                    DWFormsUtilities.SetClientReady();
                }
            }


        }

        /// <summary>
        /// Allows the user to select which applications can use this registration.
        /// </summary> 
        private void EditRegistrationApplications(IRepositoryRegistration registration)
        {

            // The dialog starts from the registration's current applications.
            Forms.ApplicationsListForm managedDialog = new Forms.ApplicationsListForm(registration.Applications, registration.Name);

            if (managedDialog.ShowDialog() == DialogResult.OK)
            {

                try
                {
                    DWFormsUtilities.SetClientBusy();

                    // The list is cleared and refilled with the dialog's selection, which replaces
                    // it rather than merging into it; this happens before Save, so a failed save
                    // still leaves the in-memory list replaced.
                    registration.Applications.Clear();
                    registration.Applications.AddRange(managedDialog.SelectedApplications);
                    
                    _configuration.Save();

                }
                catch (Exception exception)
                {
                    SnapinEnvironment.Singleton.Messages.Error(Messages
                        .Error_EditRegistrationApplications.RFormat(registration.Name), exception);
                }
                finally
                {
                    DWFormsUtilities.SetClientReady();
                }
            }

        }
        #endregion

        #endregion

        #region Event handlers

        private void ToolbarButtonClick(object sender, ToolBarButtonClickEventArgs e)
        {
            // Add and Refresh work without a selection; every other action falls to the default
            // branch, which needs a selected row.
            switch ((ToolbarButtonAction)e.Button.Tag)
            {
                case ToolbarButtonAction.Add:
                    {
                        // Whatever AddRegistration returns is shown at once as a new row;
                        // ListViewAddRegistration ignores null.
                        ListViewAddRegistration(this.AddRegistration());

                    } break;

                case ToolbarButtonAction.Refresh:
                    RefreshRegistrations(true);
                    break;

                default:
                    {

                        // With no row selected, Delete and Edit do nothing. Only the first
                        // selected node is used, which matches the single-selection mode set on
                        // the list view.
                        if (_listDocRegistrations.GetSelection().Count > 0)
                        {
                            var node = _listDocRegistrations.GetSelection()[0] as QuaneRaControls.ITreeNodeExt2;
                            var registration = node.UserData as IRepositoryRegistration;

                            switch ((ToolbarButtonAction)e.Button.Tag)
                            {
                                case ToolbarButtonAction.Delete:

                                    // The row is removed and the common object stores are reloaded
                                    // only after DeleteRegistration reports a saved removal.
                                    if (DeleteRegistration(registration.Name))
                                    {
                                        _listDocRegistrations.RemoveNode(node.ID, true);

                                        _manageRegistrationsNode.RootNode.CommonObjectStoresNode.ReloadCommonObjectStores();


                                    }

                                    break;

                                case ToolbarButtonAction.Edit:
                                    this.EditRegistration(registration);
                                    break;


                            }
                        }
                    } break;

            }
        }

        /// <summary>
        /// Handles the Edited event of the ListViewRegistrations control.
        /// </summary>
        private void ListViewItemEdited(object sender, QuaneRaControls.ListControlTreeEventArgs e)
        {
            // Only edits to the Tenant column are written back and saved right away; finished
            // edits in any other column are not stored in the registration.
            var registration = e.Node.UserData as IRepositoryRegistration;

            if (e.CurrentColumnID == (int)AttributeColumn.Tenant)
            {
                registration.Tenant = ((QuaneRaControls.ITreeNodeExt2)e.Node).GetColumnText((int)AttributeColumn.Tenant);
                _configuration.Save();
            }

        }


        /// <summary>
        /// Handles the Clicked event of the ListViewRegistrations control.
        /// </summary>
        private void ListViewButtonClick(object sender, QuaneRaControls.ListControlTreeEventArgs e)
        {
            var registration = e.Node.UserData as IRepositoryRegistration;

            // Only the Applications and Default cells react to button clicks. After the dialog
            // closes the cell is redrawn from the registration, whether the user confirmed or
            // cancelled.
            if (e.CurrentColumnID == (int)AttributeColumn.Applications)
            {
                this.EditRegistrationApplications(registration);
                this.UpdateColumn((QuaneRaControls.ITreeNodeExt2) e.Node, AttributeColumn.Applications);
                

            }
            else if (e.CurrentColumnID == (int)AttributeColumn.Default)
            {
                this.EditRegistrationDefault(registration);
                this.UpdateColumn((QuaneRaControls.ITreeNodeExt2)e.Node, AttributeColumn.Default);
            }
        }
        
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only when disposing is true, and the base
            // disposal runs in every case.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(ManageRepositoryRegistrations));

            this._labelHeader = new System.Windows.Forms.Label();
            this._panelToolBar = new System.Windows.Forms.Panel();
            this._toolbar = new System.Windows.Forms.ToolBar();
            this._panelRegistrations = new System.Windows.Forms.Panel();
            this._panelToolBar.SuspendLayout();
            this.SuspendLayout();

            resources.ApplyResources(this._labelHeader, "_labelHeader");
            this._labelHeader.BackColor = System.Drawing.SystemColors.ControlDark;
            this._labelHeader.Name = "_labelHeader";
            resources.ApplyResources(this._panelToolBar, "_panelToolBar");
            this._panelToolBar.Controls.Add(this._toolbar);
            this._panelToolBar.Name = "_panelToolBar";
            resources.ApplyResources(this._toolbar, "_toolbar");
            this._toolbar.Divider = false;
            this._toolbar.Name = "_toolbar";
            resources.ApplyResources(this._panelRegistrations, "_panelRegistrations");
            this._panelRegistrations.Name = "_panelRegistrations";
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this._panelRegistrations);
            this.Controls.Add(this._panelToolBar);
            this.Controls.Add(this._labelHeader);
            this.Name = "ManageRepositoryRegistrations";
            this._panelToolBar.ResumeLayout(false);
            this._panelToolBar.PerformLayout();
            this.ResumeLayout(false);
        }


       
        /// <summary>
        /// Disposed in Dispose when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Label _labelHeader;
        private System.Windows.Forms.Panel _panelToolBar;
        private System.Windows.Forms.ToolBar _toolbar;
        private System.Windows.Forms.Panel _panelRegistrations;

        #endregion
    }
}
