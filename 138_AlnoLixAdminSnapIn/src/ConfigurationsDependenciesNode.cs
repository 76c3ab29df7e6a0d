using System;
using Ironring.Management.MMC;
using QuateTo.Controls;
using AlnoLix.Resource;

namespace AlnoLix.Admin.SnapIn
{
    /// <summary>
    /// Configurations Dependencies node.
    /// </summary>
    public class ConfigurationsDependenciesNode
    {
        /// <summary>
        /// The configurations parent node
        /// </summary>
        private readonly ConfigurationsNode _configurationNode;

        /// <summary>
        /// The configurations FormNode
        /// </summary>
        private FormNode _formNode;

        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigurationsDependenciesNode"/> class.
        /// </summary>
        /// <param name="configurationsNode">Selected configuration node.</param>		
        public ConfigurationsDependenciesNode(ConfigurationsNode configurationsNode)
        {
            // The parent must already exist with its BaseNode set, since CreateNode reads its
            // snap-in straight away.
            _configurationNode = configurationsNode;

            CreateNode();
        }
        /// <summary>
        /// Creates the node.
        /// </summary>
        protected void CreateNode()
        {
            // The form node shares the snap-in of the configurations node so it appears in the
            // same console tree.
            _formNode = new FormNode(_configurationNode.BaseNode.Snapin);
            // Tag points back to this wrapper so handlers holding only the MMC node can reach it.
            _formNode.Tag = this;
            _formNode.SortChildrenAlphabetically = true;
            _formNode.DisplayName = Strings_Snapin.NodeText_Dependencies;
            // The console creates the control from this type, so it must stay
            // ManageConfigurationDependencies for the refresh cast below to succeed.
            _formNode.ControlType = typeof(ManageConfigurationDependencies);

            NodeImages.SetIcon((BaseNode)_formNode, Images.Configurations);

            _formNode.OnShowEvent += FormNode_OnShowEvent;
            _formNode.OnContextHelpEvent += FormNode_OnContextHelpEvent;

            // The empty second argument leaves the menu item without status text.
            MenuItem itemRefresh = new MenuItem(Strings_Snapin.MenuText_Refresh, string.Empty, FormNodeRefresh);

            _formNode.AddTopMenuItem(itemRefresh);
            _formNode.AddTopMenuItem(MenuItem.CreateSeparator());
        }

        /// <summary>
        /// Gets the configurations dependencies node.
        /// </summary>
        /// <value>The configurations dependencies node.</value>
        public BaseNode BaseNode
        {
            get
            {
                return _formNode;
            }
        }

        /// <summary>
        /// Handles the OnShowEvent event of the Store FormNode.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="args">The <see cref="Ironring.Management.MMC.NodeEventArgs"/> instance containing the event data.</param>
        private void FormNode_OnShowEvent(object sender, NodeEventArgs args)
        {
            // Only the busy cursor is set here; finally always restores it, even when setting it
            // throws.
            try
            {
                Tools.DWFormsUtilities.SetClientBusy();
            }
            catch (Exception ex)
            {
                SnapinEnvironment.Singleton.MessageStack.Add(ex);
                SnapinEnvironment.Singleton.Messages.Error(Strings_Snapin.Error_ListConfigurations);
            }
            finally
            {
                Tools.DWFormsUtilities.SetClientReady();
            }
        }
		
        /// <summary>
        /// Handles the context help event of the form node.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="args">The <see cref="Ironring.Management.MMC.NodeEventArgs"/> instance containing the event data.</param>
        private void FormNode_OnContextHelpEvent(object sender, NodeEventArgs args)
        {
            HelpProvider.Singleton.ShowHelp(HelpTopics.TMD_Admin_Snapin_Config_Dependency);
        }
		
        /// <summary>
        /// Forms the node refresh.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="baseNode">The node that was passed to us.</param>
        private void FormNodeRefresh(object sender, BaseNode baseNode)
        {
            // UserControl is null until the console has created the control, so Refresh does
            // nothing before the node is first shown.
            var manageConfig = _formNode.UserControl as ManageConfigurationDependencies;
            if(manageConfig != null)
            {
                manageConfig.ReloadTable();
            }
        }
    }
}
