/*
 * Builds the Configurations scope node under a utility node, with a sources child and a
 * dependencies child, and fills its result pane with a list of those children. The constructor
 * creates the form node and both children at once. The list is rebuilt from the form node's
 * children each time the node is shown, and double-clicking a row selects the matching child in
 * the scope tree. The root node is taken from the utility node and exposed through RootNode.
 */
using System;
using System.Windows.Forms;

using Ironring.Management.MMC;
using AlnoLix.Resource;
using QuateTo.Resources;
using AlnoLix.Tools;
namespace AlnoLix.Admin.SnapIn
{
    /// <summary>
    /// Node to manage information flows configurations.
    /// There is a node instance per connected repository.
    /// </summary>
    public class ConfigurationsNode
    {
        private readonly RootNode _rootNode;
        private ConfigurationsSourcesNode _sourcesNode;
        private ConfigurationsDependenciesNode _dependenciesNode;
        private FormNode _formNode;
        /// <summary>
        /// Null until the node is first shown; it is set to the result control's list again on each
        /// show.
        /// </summary>
        private ListView _listView;

        public ConfigurationsNode(UtilityNode utilityNode)
        {
            _rootNode = utilityNode.RootNode;
            CreateNode(utilityNode);
        }

        #region Create node

        /// <summary>
        /// Creates the tree node.
        /// </summary>
        protected void CreateNode(UtilityNode utilityNode)
        {
            _formNode = new FormNode(utilityNode.BaseNode.Snapin);
            
            _formNode.Tag = this;
            _formNode.SortChildrenAlphabetically = true;
            _formNode.DisplayName = Strings_Snapin.NodeText_Configurations;
            _formNode.ControlType = typeof(ctlResultListView);

            _formNode.OnShowEvent += new NodeNotificationHandler(FormNode_OnShowEvent);
            _formNode.OnContextHelpEvent += new Ironring.Management.MMC.NodeNotificationHandler(FormNode_OnContextHelpEvent);

            NodeImages.SetIcon(_formNode, Images.ConfigurationImage);

            // Each child is given this configurations node, handed the form node through Insert,
            // and then added as a scope child. The result list later reads these children back, so
            // any child added here also becomes a row.
            _sourcesNode = new ConfigurationsSourcesNode(this);
            _sourcesNode.BaseNode.Insert(_formNode);

            _dependenciesNode = new ConfigurationsDependenciesNode(this);
            _dependenciesNode.BaseNode.Insert(_formNode);

            this._formNode.AddChild(_sourcesNode.BaseNode);
            this._formNode.AddChild(_dependenciesNode.BaseNode);


            //Add the Configurations node to the Utilities node
            utilityNode.BaseNode.AddChild(_formNode);
        }

        /// <summary>
        /// Runs on every show event, so the double-click handler is added again each time the node
        /// is shown, while the rows and both columns are rebuilt.
        /// </summary>
        private void InitializeResultView()
        {
            try
            {
                DWFormsUtilities.SetClientBusy();

                //Initialize the Resultlist
                ctlResultListView ctlResultView = (ctlResultListView)this._formNode.UserControl;
                ctlResultView.Initialize();
                ctlResultView.ShowContextMenu = false;

                this._listView = ctlResultView.ListViewControl;
                this._listView.DoubleClick += new EventHandler(ListViewDoubleClick);
                // With MultiSelect off, at most one row can be selected, which is the case the
                // double-click handler acts on.
                this._listView.MultiSelect = false;

                // Clear removes both items and columns, so the rows are loaded first and the two
                // columns are added afterwards on every show.
                this._listView.Clear();
                LoadResultViewTree();

                ColumnHeader h = new ColumnHeader();
                h.Text = StringResource.Singleton.GetStringWithReplace("Cap_Name");
                this._listView.Columns.Add(h);

                h = new ColumnHeader();
                h.Text = StringResource.Singleton.GetStringWithReplace("Cap_Description");
                this._listView.Columns.Add(h);

                // The widths split the list 30/70: a 500-pixel list gives columns of 150 and 350,
                // with the casts truncating any fraction.
                this._listView.Columns[0].Width = (int)(this._listView.Width * 0.3);
                this._listView.Columns[1].Width = (int)(this._listView.Width * 0.7);
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
        }

        private ListViewItem CreateListViewItem(FormNode node)
        {
            // Rows for nodes whose control type is ManageConfigurationDependencies use image index
            // 1, and any other node uses 15. The single empty sub-item gives each row a blank cell
            // under the second column.
            return new ListViewItem()
            {
                Tag = node,
                Text = node.DisplayName,
                ImageIndex = node.ControlType == typeof(ManageConfigurationDependencies) ? 1 : 15,
                SubItems = { string.Empty }
            };
        }

        private void LoadResultViewTree()
        {
            // The foreach casts every child to FormNode, so a child of another type throws, and
            // the show handler reports that as a listing error.
            foreach (FormNode node in this._formNode.Children)
            {
                _listView.Items.Add(CreateListViewItem(node));
            }   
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

        public ConfigurationsSourcesNode ConfigurationSources
        {
            get { return _sourcesNode; }
        }

        public ConfigurationsDependenciesNode ConfigurationDependencies
        {
            get { return _dependenciesNode; }
        }

        #endregion

        #region Event Handlers

        private void ListViewDoubleClick(object sender, EventArgs e)
        {
            ListView listView = (ListView)sender;
            // Acts only when exactly one row is selected and its Tag holds a FormNode. It then
            // selects that node in the scope tree, so double-clicking a row opens the matching
            // child.
            if (listView.SelectedItems.Count == 1)
            {
                var listViewItem = listView.SelectedItems[0];

                if (listViewItem != null)
                {
                    var node = listViewItem.Tag as FormNode;
                    if (node != null)
                    {
                        _formNode.Snapin.SelectScopeNode(node);
                    }
                }
            }
        }

        private void FormNode_OnShowEvent(object sender, NodeEventArgs args)
        {
            // Any exception while building the list is added to the message stack and reported as
            // a listing error rather than leaving the handler. The busy state is cleared in
            // finally either way.
            try
            {
                DWFormsUtilities.SetClientBusy();

                InitializeResultView();
            } 
            catch (Exception x)
            {
                SnapinEnvironment.Singleton.MessageStack.Add(x);
                SnapinEnvironment.Singleton.Messages.Error(Strings_Snapin.Error_ListConfigurations);
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }

        }

        private void FormNode_OnContextHelpEvent(object sender, NodeEventArgs args)
        {
        }
        #endregion
    }
}
