/*
 * Represents one repository configuration as a snap-in form node. The node's context menu depends
 * on the configuration's scope, and the node handles the remove, properties, refresh and
 * change-credentials commands. The constructor stores the configuration and the root node, then
 * CreateNode builds the node, wires its events, fills the menu and syncs the display name and
 * credentials item. Each command sets the client busy, does its work, reports any exception
 * through SnapinEnvironment messages and sets the client ready again. Removing a configuration
 * deletes its registry entry through DWCoreConfiguration, removes the node and makes the root
 * reload its common object stores.
 */
using System;
using ZalneZa.Common.Extenders;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using Ironring.Management.MMC;
using AlnoLix.Admin.SnapIn.Forms;
using AlnoLix.Admin.SnapIn.Properties;
using AlnoLix.Admin.SnapIn.User_Controls;
using AlnoLix.Controls;
using AlnoLix.Resource;
using AlnoLix.Tools;
using AlnoLix.Tools.Configuration;
using QuateTo.Controls;
using MenuItem = Ironring.Management.MMC.MenuItem;

namespace AlnoLix.Admin.SnapIn
{
    public class ManageRegistrationsNode
    {
        #region Member variables
        
        /// <summary>
        /// The configuration this node shows. CreateNode also puts it in the node's Tag, and every
        /// command and refresh reads or changes it.
        /// </summary>
        private readonly IRepositoryConfiguration _configuration;
        /// <summary>
        /// Built in CreateNode during construction and exposed through BaseNode, so it is never
        /// null once the constructor returns.
        /// </summary>
        private FormNode _formNode;
        /// <summary>
        /// Always created, even when the scope keeps it off the menu. UpdateControlsState can then
        /// set Enabled on it for any scope without a null check.
        /// </summary>
        private MenuItem _menuItemCredentials;
        /// <summary>
        /// Used by Refresh when no user control exists yet, and by RemoveConfiguration to reload
        /// the common object stores.
        /// </summary>
        private readonly RootNode _rootNode;

        #endregion

        #region Constructors

        /// <summary>
        /// Takes the snap-in instance and the root node from the configuration sources node, so
        /// that node must already belong to a snap-in.
        /// </summary>
        public ManageRegistrationsNode(IRepositoryConfiguration configuration, ConfigurationsSourcesNode configurationSourcesNode)
        {
            _configuration = configuration;
            // Read only after construction, by the command handlers, so setting it before
            // CreateNode is not required for node creation.
            _rootNode = configurationSourcesNode.RootNode;
            CreateNode(configurationSourcesNode);
        }

        #endregion

        #region Properties

        public BaseNode BaseNode
        {
            get { return _formNode; }
        }

        public RootNode RootNode
        {
            get { return _rootNode; }
        }
        
        #endregion

        #region View stuff
        
        /// <summary>
        /// Create node for repository configuration
        /// </summary>
        protected void CreateNode(ConfigurationsSourcesNode configurationSourcesNode)
        {
            _formNode = new FormNode(configurationSourcesNode.BaseNode.Snapin);
            _formNode.Tag = _configuration;
            _formNode.DisplayName = _configuration.Name;
            // The node builds this control type itself, and FormNodeOnShowEvent casts UserControl
            // back to it to load the registrations.
            _formNode.ControlType = typeof(ManageRepositoryRegistrations);

            NodeImages.SetIcon(_formNode, Images.DatabaseFourByTableNormal16X16);

            _formNode.OnShowEvent += FormNodeOnShowEvent;
            _formNode.OnContextHelpEvent += FormNodeOnContextHelpEvent;

            // CreateContextMenu must run before UpdateControlsState, which sets Enabled on the
            // credentials item that CreateContextMenu creates. Swapping the two calls would throw
            // a NullReferenceException.
            CreateContextMenu();
            UpdateControlsState();
        }

        private void CreateContextMenu()
        {
            MenuItem menuItemRemove = new MenuItem(Strings_Snapin.MenuText_Remove, string.Empty, FormNodeRemoveConfiguration);
            MenuItem menuItemProperties = new MenuItem(Strings_Snapin.MenuText_Properties, string.Empty, FormNodeProperties);
            MenuItem menuItemRefresh = new MenuItem(Strings_Snapin.MenuText_Refresh, string.Empty, FormNodeRefresh);

            _menuItemCredentials = new MenuItem(Strings_Snapin.MenuText_ChangeAdminCredentials, string.Empty, FormNodeChangeAdminCredentials);
            // Stays disabled until UpdateControlsState copies HasAdministrationAccess into it.
            _menuItemCredentials.Enabled = false;

            // Enterprise and Machine scopes get Properties and Remove, and only Machine also gets
            // the credentials item. Any other scope falls through and gets only the Refresh entry
            // added below.
            switch (_configuration.Type)
            {
                case ConfigurationScope.Enterprise:
                    _formNode.AddTopMenuItem(menuItemProperties);
                    _formNode.AddTopMenuItem(menuItemRemove);
                    break;

                case ConfigurationScope.Machine:
                    _formNode.AddTopMenuItem(menuItemProperties);
                    _formNode.AddTopMenuItem(menuItemRemove);
                    _formNode.AddTopMenuItem(MenuItem.CreateSeparator());
                    _formNode.AddTopMenuItem(_menuItemCredentials);
                    break;
            }
            
            // Every scope ends with the same separator, Refresh, separator block.
            _formNode.AddTopMenuItem(MenuItem.CreateSeparator());
            _formNode.AddTopMenuItem(menuItemRefresh);
            _formNode.AddTopMenuItem(MenuItem.CreateSeparator());
        }

        /// <summary>
        /// This function removes a local enterprise configuration.
        /// </summary>
        /// <returns>true if the configuration has been removed successfully.</returns>
        private bool RemoveEnterpriseConfiguration()
        {
            bool flgRet = false;

            // Before removing the entry from Windows registry, ask the user 
            // whether the configuration files should be deleted as well.
            QuestionResult refResult = SnapinEnvironment.Singleton.Messages.Question(QuestionButtons.YesNoCancel,
                ZalneZa.Common.Extenders.StringExtender.RFormat(Strings_Snapin.Question_DeleteEnterpriseConfigurationFiles, _configuration.Source));

            // Yes and No both remove the registry entry, and only Cancel leaves everything
            // unchanged. Yes also deletes the files on disk.
            if (refResult != QuestionResult.Cancel)
            {
                // The registry entry is removed before any file deletion, so a failed file delete
                // still returns true and the node is still removed.
                DWCoreConfiguration.Singleton.RemoveConfiguration(_configuration.Type, _configuration.Name, true);
                flgRet = true;

                if (refResult != QuestionResult.No)
                {
                    try
                    {
                        // remove configuration file
                        File.Delete(_configuration.FullSourcePath);

                        // remove the configuration folder if it is empty
                        if (Directory.GetFiles(_configuration.Source).Length == 0 && Directory.GetDirectories(_configuration.Source).Length == 0)
                            Directory.Delete(_configuration.Source);
                    }
                    catch (Exception ex) 
                    {
                        // Reports the failed path but leaves flgRet true, because the registry
                        // entry is already gone.
                        SnapinEnvironment.Singleton.Messages.Error(
                            ZalneZa.Common.Extenders.StringExtender.RFormat(Strings_Snapin.Error_DeleteEnterpriseConfigFiles,
                                                              _configuration.FullSourcePath), ex);
                    }
                }
            }

            return flgRet;
        }

        private bool RemoveNonEnterpriseConfiguration()
        {
            QuestionResult refResult = SnapinEnvironment.Singleton.Messages.Question(
                ZalneZa.Common.Extenders.StringExtender.RFormat(Strings_Snapin.Question_DeleteConfiguration, _configuration.Name));

            // Any answer other than Yes, including a closed dialog, returns false and leaves the
            // configuration and its node in place.
            if (refResult == QuestionResult.Yes)
            {
                DWCoreConfiguration.Singleton.RemoveConfiguration(_configuration.Type, _configuration.Name, true);
                return true;
            }

            return false;
        }

        private void UpdateControlsState()
        {
            _formNode.DisplayName = _configuration.Name;
            // Called after construction and after every refresh, so changed access rights take
            // effect without rebuilding the menu.
            _menuItemCredentials.Enabled = _configuration.HasAdministrationAccess;
        }
        #endregion
      
        #region Functionaliy
        /// <summary>
        /// Change the repository administrator password.
        /// </summary>
        [GuiCommand]
        private void ChangeAdministrationCredentials()
        {
            ChangeServiceCredentialsForm refForm = new ChangeServiceCredentialsForm(_configuration.Name);
            // The dialog is shown before the busy state is set, so the user is not blocked while
            // typing. Cancel still toggles busy and ready once.
            DialogResult result = refForm.ShowDialog();

            try
            {
                Tools.DWFormsUtilities.SetClientBusy();

                if (result == DialogResult.OK)
                {
                    // Save runs only if the credential change returns without an exception. A
                    // failure skips Save and reports the error using the configuration's source.
                    _configuration.ChangeAdministrationCredentials(refForm.CurrentPassword, refForm.NewPassword);
                    _configuration.Save();
                }
            }
            catch (Exception ex)
            {
                SnapinEnvironment.Singleton.Messages.Error(ZalneZa.Common.Extenders.StringExtender.RFormat(Strings_Snapin.Error_ChangeServiceAdminCredentials, _configuration.Source), ex);
            }
            finally
            {
                Tools.DWFormsUtilities.SetClientReady();
            }
        }
        #endregion
        
        #region Event Handling

        /// <summary>
        /// (Re-)load repository data when selecting the form node.
        /// </summary>
        /// <param name="args">Additional event arguments.</param>
        private void FormNodeOnShowEvent(object sender, NodeEventArgs args)
        {
            try
            {
                Tools.DWFormsUtilities.SetClientBusy();

                // UserControl may not exist yet or may be another type. The as-cast with a null
                // check then skips loading instead of throwing.
                ManageRepositoryRegistrations refManageRepRegsUserControl = _formNode.UserControl as ManageRepositoryRegistrations;
                if (refManageRepRegsUserControl != null)
                    refManageRepRegsUserControl.LoadRepositories(_configuration, this);
            }
            catch (Exception ex)
            {
                // Loading errors are shown instead of propagated, and the finally block still
                // restores the ready state.
                SnapinEnvironment.Singleton.Messages.Error(Strings_Snapin.Error_ListConfigurations, ex);
            }
            finally
            {
                Tools.DWFormsUtilities.SetClientReady();
            }
        }

        /// <summary>
        /// Handle the Help.
        /// </summary>
        /// <param name="args">Additional event arguments.</param>
        private void FormNodeOnContextHelpEvent(object sender, NodeEventArgs args)
        {
        }
        #endregion

        #region Menu handling

        /// <summary>
        /// Handles the MMC subitem item of "ChangeAdminCredentials"
        /// </summary>
        /// <param name="sender">MenuItem that has been choosen</param>
        /// <param name="baseNode"></param>
        private void FormNodeChangeAdminCredentials(object sender, BaseNode baseNode)
        {
            ChangeAdministrationCredentials();
        }

        /// <summary>
        /// Handles the MMC subitem item of "RemoveConfiguration"
        /// </summary>
        /// <param name="sender">MenuItem that has been choosen</param>
        /// <param name="args"></param>
        private void FormNodeRemoveConfiguration(object sender, BaseNode args)
        {
            RemoveConfiguration();
        }

        /// <summary>
        /// Remove the configuration from the admin tool GUI and from the registry.
        /// </summary>
        [GuiCommand]
        private void RemoveConfiguration()
        {
            try
            {
                Tools.DWFormsUtilities.SetClientBusy();

                bool remove = false;
                // Only Enterprise configurations offer deleting their files. Other scopes only ask
                // to confirm removal of the registration.
                if (_configuration.Type == ConfigurationScope.Enterprise)
                {
                    remove = RemoveEnterpriseConfiguration();
                }
                else 
                {
                    remove = RemoveNonEnterpriseConfiguration();
                }

                // On a false result, meaning cancel or no, the node stays and the object store
                // list is not reloaded.
                if (remove) 
                {
                    _formNode.Remove(false);
                    // The common object stores are reloaded after the node is removed, so they no
                    // longer list repositories from the removed configuration.
                    this.RootNode.CommonObjectStoresNode.ReloadCommonObjectStores();
                }
            }
            catch (Exception ex)
            {
                SnapinEnvironment.Singleton.Messages.Error(ZalneZa.Common.Extenders.StringExtender.RFormat(Strings_Snapin.Error_DeleteConfiguration, _configuration.Name), ex);
            }
            finally
            {
                Tools.DWFormsUtilities.SetClientReady();
            }
        }

        /// <summary>
        /// This method handles the MMC formNodes menu item 'Refresh'.
        /// </summary>
        /// <param name="sender">Instance that sends this event.</param>
        /// <param name="args">Additional event arguments.</param>
        private void FormNodeRefresh(object sender, BaseNode args)
        {
            Refresh();
        }

        private void Refresh()
        {
            // When the user control has been created, the refresh goes through it. Otherwise the
            // root node refreshes just this configuration.
            if (_formNode.UserControl != null)
            {
                (_formNode.UserControl as ManageRepositoryRegistrations).RefreshRegistrations(true);
            }
            else
            {
                RootNode.RefreshOneRepositoryConfiguration(_configuration);
            }
		
			// Runs after either path so the display name and the credentials item reflect any
			// rename or access change.
			UpdateControlsState();
        }

        /// <summary>
        /// This method handles the menu item 'Properties' of the form node.
        /// </summary>
        /// <param name="sender">Instance that sends this event.</param>
        /// <param name="args">Additional event arguments.</param>
        private void FormNodeProperties(object sender, BaseNode args)
        {
            ShowProperties();
        }

        /// <summary>
        /// Shows the properties for a configuration.
        /// </summary>
        [GuiCommand]
        private void ShowProperties()
        {
            ConfigurationPropertiesForm refConfigurationPropertiesForm = new ConfigurationPropertiesForm(_configuration);
            // As with the credentials dialog, the busy state starts only after the modal
            // properties form closes.
            DialogResult result = refConfigurationPropertiesForm.ShowDialog();

            try
            {
                Tools.DWFormsUtilities.SetClientBusy();

                if (result == DialogResult.OK)
                {
                    // The form saves the edited configuration, then Refresh updates the node name
                    // and menu state. Both run only when the dialog returns OK.
                    refConfigurationPropertiesForm.SaveConfiguration();
                    Refresh();
                }
            }
            catch (Exception ex)
            {
                // Save or refresh failures are reported with the configuration's name, which may
                // already be the edited one.
                SnapinEnvironment.Singleton.Messages.Error(ZalneZa.Common.Extenders.StringExtender.RFormat(Strings_Snapin.Error_SaveConfiguration, _configuration.Name),
                                                           ex);
            }
            finally
            {
                Tools.DWFormsUtilities.SetClientReady();
            }
        }

        #endregion
    }
}
