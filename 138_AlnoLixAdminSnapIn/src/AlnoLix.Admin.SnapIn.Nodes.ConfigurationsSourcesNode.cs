/*
 * Shows the configuration sources under a configurations node in a management console snap-in,
 * both as child tree nodes and as a list in the result pane. The constructor builds a FormNode
 * with Add and Refresh menu items and a placeholder child, then hooks its show, expand and help
 * events. Expanding the node or double-clicking a list row rebuilds the children through
 * ReloadConfigurationsList, while showing the node fills the list view from the shared
 * DWCoreConfiguration singleton. The Add menu runs a creation wizard, registers the new
 * configuration, saves it and asks the root node to refresh it. Busy and ready calls bracket the
 * longer steps so the client shows its busy state.
 */
using System;
using ZalneZa.Common.Extenders;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using Ironring.Management.MMC;

using QuateTo.Tools;
using AlnoLix.Admin.SnapIn.Forms;
using AlnoLix.Resource;
using AlnoLix.Tools;
using AlnoLix.Tools.Configuration;

using MenuItem = Ironring.Management.MMC.MenuItem;

namespace AlnoLix.Admin.SnapIn
{
    public class ConfigurationsSourcesNode
    {
        public ConfigurationsSourcesNode(ConfigurationsNode configurationsNode)
        {
            // The root node is stored before CreateNode so the menu handlers and AddConfiguration
            // can reach it later through RootNode.
            _rootNode = configurationsNode.RootNode;
            CreateNode(configurationsNode);
        }

        /// <summary>
        /// Force a reloadof the configurations list in the form view
        /// </summary>
        public void ReloadConfigurationsList()
        {
            // The finally block puts the client back to ready even when a configuration fails to
            // load.
            try
            {
                DWFormsUtilities.SetClientBusy();
                // Clearing first also drops the placeholder child that CreateNode adds for the
                // expand sign.
                BaseNode.RemoveChildren();
                AddConfigurationsToList(DWCoreConfiguration.Singleton.UserConfiguration);
                AddConfigurationsToList(DWCoreConfiguration.Singleton.MachineConfiguration);
                // User and machine configurations are added first; the rest follow sorted by name,
                // so the tree order is user, machine, then the others alphabetically.
                var otherConfigurations = (from conf in DWCoreConfiguration.Singleton.Configurations
                                           where conf.Type != AlnoLix.Tools.Configuration.ConfigurationScope.User
                                                && conf.Type != AlnoLix.Tools.Configuration.ConfigurationScope.Machine
                                           orderby conf.Name
                                           select conf);
                foreach (IRepositoryConfiguration conf in otherConfigurations)
                {
                    AddConfigurationsToList(conf);
                }
                // The list in the result pane is rebuilt only while this node is the selected
                // scope node.
                if (BaseNode.Snapin.CurrentScopeNode == BaseNode)
                {
                    InitializeResultView();
                }
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
        }

        /// <summary>
        /// Refresh the node
        /// </summary>
        /// <param name="reload">True if the Registrations Repository has been updated</param>
        public void Refresh(bool reload)
        {
            // A true value refreshes every repository configuration through the root node, while
            // false only rebuilds this node's children from the configurations already loaded.
            if (reload)
            {
                RootNode.RefreshAllRepositoryConfigurations();
            }
            else
            {
                ReloadConfigurationsList();
            }
        }

        /// <summary>
        /// Create node
        /// </summary>
        /// <param name="configurationsNode"></param>
        protected void CreateNode(ConfigurationsNode configurationsNode)
        {
            // The node takes its snap-in from the parent node, and Tag holds this wrapper so code
            // that has the FormNode can get back to it.
            _formNode = new FormNode(configurationsNode.BaseNode.Snapin);
            _formNode.Tag = this;
            // Alphabetical sorting is turned off so the user, machine, then by-name order from
            // ReloadConfigurationsList is kept.
            _formNode.SortChildrenAlphabetically = false;
            _formNode.DisplayName = Strings_Snapin.NodeText_Sources;
            _formNode.ControlType = typeof(ctlResultListView);
            NodeImages.SetIcon(_formNode, Images.DataBaseTable);
            _formNode.OnShowEvent += FormNodeOnShowEvent;
            _formNode.OnContextHelpEvent += FormNodeOnContextHelpEvent;
            _formNode.OnExpandEvent += FormNodeOnExpandEventHandler;
            // Setting menu options
            MenuItem menuItem = new MenuItem(Strings_Snapin.MenuText_Add, String.Empty, FormNodeAddConfigurationSource);
            _formNode.AddTopMenuItem(menuItem);
            _formNode.AddTopMenuItem(MenuItem.CreateSeparator());
            menuItem = new MenuItem(Strings_Snapin.MenuText_Refresh, String.Empty, FormNodeRefresh);
            _formNode.AddTopMenuItem(menuItem);
            _formNode.AddTopMenuItem(MenuItem.CreateSeparator());

            // Add empty node to force + sign
            _formNode.AddChild(new BaseNode(configurationsNode.BaseNode.Snapin));
        }

        /// <summary>
        /// Initialize result View
        /// </summary>
        private void InitializeResultView()
        {
            // Runs again each time the node is shown, hooking the double-click handler and adding
            // the four columns on the same control.
            try
            {
                DWFormsUtilities.SetClientBusy();
                ctlResultListView control = (ctlResultListView)_formNode.UserControl;
                if (control != null)
                {
                    control.Initialize();
                    control.ShowContextMenu = false;
                    _listView = control.ListViewControl;
                    _listView.DoubleClick += ListViewDoubleClick;
                    _listView.MultiSelect = false;
                    // The rows are filled before the column headers are added.
                    LoadResultViewConfigurationsList();
                    ColumnHeader header;
                    // Add column headers
                    header = new ColumnHeader();
                    header.Text = StringResource.Singleton.GetStringWithReplace("Cap_Name");
                    _listView.Columns.Add(header);
                    header = new ColumnHeader();
                    header.Text = StringResource.Singleton.GetStringWithReplace("Cap_Type");
                    _listView.Columns.Add(header);
                    header = new ColumnHeader();
                    header.Text = Strings_Snapin.Label_AdministrationAccess;
                    _listView.Columns.Add(header);
                    header = new ColumnHeader();
                    header.Text = StringResource.Singleton.GetStringWithReplace("Cap_Description");
                    _listView.Columns.Add(header);
                    // Set Column width
                    _listView.Columns[0].Width = (int)(_listView.Width * .2);
                    _listView.Columns[1].Width = (int)(_listView.Width * .2);
                    _listView.Columns[2].Width = (int)(_listView.Width * .2);
                    _listView.Columns[3].Width = (int)(_listView.Width * .4);
                }
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
        }

        /// <summary>
        /// Create a view of a configuration
        /// </summary>
        /// <param name="configuration"></param>
        /// <returns></returns>
        private ListViewItem CreateListViewItem(IRepositoryConfiguration configuration)
        {
            // Tag keeps the configuration so the double-click handler can match the row to a tree
            // child by its Source.
            ListViewItem vi = new ListViewItem();
            vi.Tag = configuration;
            vi.Text = configuration.Name;
            vi.ImageIndex = (int)Images.Entities;
            // Sub-items follow the column order: type caption, then the yes/no administration
            // access text, then the description, with a null description shown as empty.
            string adminpriv = configuration.HasAdministrationAccess ? StringResource.Singleton.GetString("Cap_Yes") : StringResource.Singleton.GetString("Cap_No");
            string description = configuration.Description ?? String.Empty;
            vi.SubItems.Add(configuration.Type.Caption());
            vi.SubItems.Add(adminpriv);
            vi.SubItems.Add(description);

            return vi;
        }

        /// <summary>
        /// Add configuration to list
        /// </summary>
        /// <param name="configuration"></param>
        private void AddConfigurationsToList(IRepositoryConfiguration configuration)
        {
            // Each configuration gets its own ManageRegistrationsNode, whose BaseNode is attached
            // under this node's FormNode.
            ManageRegistrationsNode node = new ManageRegistrationsNode(configuration, this);
            node.BaseNode.Insert(_formNode, false);
            _formNode.AddChild(node.BaseNode);
        }

        /// <summary>
        /// Fills the result view with the configurations
        /// </summary>
        private void LoadResultViewConfigurationsList()
        {
            // Clear removes the rows; the list then shows every configuration in the singleton in
            // its own order, not the order used for the tree.
            _listView.Clear();
            foreach (IRepositoryConfiguration conf in DWCoreConfiguration.Singleton.Configurations)
            {
                _listView.Items.Add(CreateListViewItem(conf));
            }
        }

        /// <summary>
        /// Add a configuration
        /// </summary>
        private void AddConfiguration()
        {
            ConfigurationCreateWizard wizard = new ConfigurationCreateWizard();
            // Nothing happens unless the wizard returns true.
            if (wizard.Run(true) == true)
            {
                // Delete existing DWCoreConfigurationFile if
                if (wizard.ConfigurationData.ConfigurationType == AlnoLix.Tools.Configuration.ConfigurationScope.Enterprise
                    && wizard.ConfigurationData.OverwriteConfigFiles)
                {
                    // For an enterprise configuration whose overwrite option is set, the existing
                    // configuration file in the chosen source folder is deleted first; if the
                    // delete fails the error is shown and creation still goes on.
                    String fullConfigurationFile = System.IO.Path.Combine(wizard.ConfigurationData.Source, DWCoreConfiguration.ConfigurationFileName);
                    var fileExists = System.IO.File.Exists(fullConfigurationFile);
                    // Delete configuration file
                    if (fileExists)
                    {
                        try
                        {
                            System.IO.File.Delete(fullConfigurationFile);
                        }
                        catch (Exception ex)
                        {
                            String msg = Strings_Snapin.Error_DeleteEnterpriseConfigFiles.RFormat(wizard.ConfigurationData.Source);
                            SnapinEnvironment.Singleton.Messages.Error(msg, ex);
                        }
                    }
                }
                // Add configuration
                IRepositoryConfiguration config = null;
                try
                {
                    DWFormsUtilities.SetClientBusy();
                    config = DWCoreConfiguration.Singleton.AddConfiguration(wizard.ConfigurationData.ConfigurationType, wizard.ConfigurationData.Name, 
                        wizard.ConfigurationData.Description, wizard.ConfigurationData.Source);
                    // A null result means the configuration could not be added, which is reported
                    // without an exception.
                    if (config == null)
                    {
                        String msg = Strings_Snapin.Error_CreateConfiguration.RFormat(wizard.ConfigurationData.Name, wizard.ConfigurationData.Source);
                        SnapinEnvironment.Singleton.Messages.Error(msg);
                    }
                    else if (wizard.ConfigurationData.UseCredentials)
                    {
                        // Credentials from the wizard are applied only when a configuration was
                        // created and the user asked for them.
                        config.SetAdministrationAccess(wizard.ConfigurationData.UserName, wizard.ConfigurationData.Password);
                    }
                } catch (AlnoLix.Tools.SSO.Exceptions.WrongUsernamePasswordException ex)
                {
                    SnapinEnvironment.Singleton.Messages.Error(Strings_Snapin.Error_WrongServiceCredentials, ex);
                }
                catch (Exception ex)
                {
                    String msg = Strings_Snapin.Error_CreateConfiguration.RFormat(wizard.ConfigurationData.Name, wizard.ConfigurationData.Source);
                    SnapinEnvironment.Singleton.Messages.Error(msg, ex);
                }
                finally
                {
                    try
                    {
                        // This block runs even after an error above, so a configuration that was
                        // created is still added to the tree, saved and refreshed.
                        if (config != null)
                        {
                            AddConfigurationsToList(config);
                            config.Save();
                            RootNode.RefreshOneRepositoryConfiguration(config);
                        }
                    }
                    catch (NoAdministrationAccessToRegistrationServiceException)
                    { }
                    catch (UnauthorizedAccessException ex)
                    {
                        // Access denied is reported only when the configuration file does not
                        // exist at its full source path.
                        if (config != null && !System.IO.File.Exists(config.FullSourcePath))
                        {
                            String msg = Strings_Snapin.Error_CreateConfiguration.RFormat(wizard.ConfigurationData.Name, wizard.ConfigurationData.Source);
                            SnapinEnvironment.Singleton.Messages.Error(msg, ex);
                        }
                    }
                    catch (Exception ex)
                    {
                        String msg = Strings_Snapin.Error_CreateConfiguration.RFormat(wizard.ConfigurationData.Name, wizard.ConfigurationData.Source);
                        SnapinEnvironment.Singleton.Messages.Error(msg, ex);
                    }
                    finally
                    {
                        // Common object stores are reloaded in every case, and the client is set
                        // back to ready last.
                        RootNode.CommonObjectStoresNode.ReloadCommonObjectStores();
                        DWFormsUtilities.SetClientReady();
                    }
                }
            }
        }

        #region IConfigurationsSubNode Members

        public BaseNode BaseNode
        {
            get { return _formNode; }
        }

        #endregion

        public RootNode RootNode
        {
            get
            {
                return _rootNode;
            }
        }

        private void ListViewDoubleClick(Object sender, System.EventArgs e)
        {
            // Only a single selected row leads to a selection; MultiSelect is off in the list.
            ListView lv = (ListView)sender;
            if (lv.SelectedItems.Count == 1)
            {
                ListViewItem sitem = lv.SelectedItems[0];
                if (sitem != null)
                {
                    // One child or none means only the placeholder is there or nothing is loaded
                    // yet, so the tree is rebuilt before searching it.
                    if (_formNode.Children.Count <= 1)
                    {
                        ReloadConfigurationsList();
                    }
                    IRepositoryConfiguration conf = sitem.Tag as IRepositoryConfiguration;
                    if (conf != null)
                    {
                        // A child is matched by comparing its configuration's Source with the
                        // source of the clicked row, and the matching child becomes the selected
                        // scope node.
                        foreach (FormNode child in _formNode.Children)
                        {
                            IRepositoryConfiguration config = child.Tag as IRepositoryConfiguration;
                            if (config != null && config.Source == conf.Source)
                            {
                                _formNode.Snapin.SelectScopeNode(child);
                            }
                        }
                    }
                }
            }
        }

        private void FormNodeOnShowEvent(object sender, NodeEventArgs args)
        {
            try
            {
                DWFormsUtilities.SetClientBusy();
                InitializeResultView();
            }
            catch (Exception ex)
            {
                // The exception is pushed onto the message stack, and a general listing error is
                // shown to the user.
                SnapinEnvironment.Singleton.MessageStack.Add(ex);
                SnapinEnvironment.Singleton.Messages.Error(Strings_Snapin.Error_ListConfigurations);
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
        }

        private void FormNodeOnContextHelpEvent(object sender, NodeEventArgs args)
        {
        }

        private void FormNodeAddConfigurationSource(object sender, BaseNode baseNode)
        {
            AddConfiguration();
        }

        private void FormNodeRefresh(object sender, BaseNode baseNode)
        {
            // The menu Refresh always reloads every repository configuration through the root
            // node.
            this.Refresh(true);
        }

        private void FormNodeOnExpandEventHandler(object sender, NodeEventArgs args)
        {
            try
            {
                // Errors during expansion are shown as a listing error rather than passed to the
                // console.
                ReloadConfigurationsList();
            }
            catch (Exception ex)
            {
                SnapinEnvironment.Singleton.Messages.Error(Strings_Snapin.Error_ListConfigurations, ex);
            }
        }

        readonly RootNode _rootNode;

        // GUI
        FormNode _formNode;
        ListView _listView;
    }
}
