using System;
using Ironring.Management.MMC;
using System.Collections.Generic;

namespace AlnoLix.Admin.SnapIn
{
    /// <summary>
    /// Manages an Administration extension.
    /// </summary>
    class AdminExtensionNode
    {
        /// <summary>
        /// Node parent to insert this extension.
        /// </summary>
        private UtilityNode m_parent;
        /// <summary>
        /// Contains the extension.
        /// </summary>
        private AlnoLix.Admin.SnapIn.Shared.IAdminExtension m_adminExtension;
        /// <summary>
        /// Node to insert in the tree
        /// </summary>
        private FormNode m_formNode;
        /// <summary>
        /// Image Index in the tree.
        /// </summary>
        private int m_treeImageIndex;
        /// <summary>
        /// Image Index in the result pane small icons.
        /// </summary>
        private int m_resultPaneImageIndexSmall;
        /// <summary>
        /// Image Index in the result pane large icons.
        /// </summary>
        private int m_resultPaneImageIndexLarge;

        /// <summary>
        /// Creates a new instance.
        /// </summary>
        /// <param name="parent">Utilities Node.</param>
        /// <param name="extension">The extension to add.</param>
        public AdminExtensionNode(UtilityNode parent, AlnoLix.Admin.SnapIn.Shared.IAdminExtension extension)
        {
            m_parent = parent;
            m_adminExtension = extension;

            CreateNode();           
        }

        /// <summary>
        /// Creates the node.
        /// </summary>
        private void CreateNode()
        {
            m_formNode = new FormNode(m_parent.BaseNode.Snapin); 
            m_formNode.Tag = this;

            ImageList images = m_parent.BaseNode.Snapin.Images;
            // The small icon is added to the snap-in's shared image list for the tree and to this
            // node's result pane list; each returned index points to its own list.
            m_treeImageIndex = images.Add(m_adminExtension.SmallIcon);

            ImageList resultPaneImages = m_formNode.ResultPaneImages;
            m_resultPaneImageIndexSmall = resultPaneImages.Add(m_adminExtension.SmallIcon);
            m_resultPaneImageIndexLarge = resultPaneImages.Add(m_adminExtension.LargeIcon);

            m_formNode.DisplayName = m_adminExtension.Text;
            // The same tree image is used whether the node is open or closed.
            m_formNode.ClosedImageIndex = m_treeImageIndex;
            m_formNode.OpenImageIndex = m_treeImageIndex;
            m_formNode.SmallImageIndex = m_resultPaneImageIndexSmall;
            m_formNode.LargeImageIndex = m_resultPaneImageIndexLarge;

            // The extension supplies the result pane control type; the show and hide handlers
            // forward to it only when it implements IAdminExtensionUserControl.
            m_formNode.ControlType = m_adminExtension.UserControlType;

            CreateMenu();

            m_formNode.OnShowEvent += new NodeNotificationHandler(m_formNode_OnShowEvent);
            m_formNode.OnHideEvent += new NodeNotificationHandler(m_formNode_OnHideEvent);

            // The node is added to the tree only after its icons, menu and handlers are set.
            m_parent.BaseNode.AddChild(m_formNode);
        }

        /// <summary>
        /// Node for the extension.
        /// </summary>
        public FormNode FormNode
        {
            get { return m_formNode; }
        }

        /// <summary>
        /// Create menu items for the extension.
        /// </summary>
        private void CreateMenu()
        {
            //Extension does not have menu
            if (m_adminExtension.ContextMenu == null)
            {
                return;
            }

            // Each key is the command ID passed back to the extension; int.MaxValue is reserved to
            // mean a separator, so it can never be a command.
            foreach (KeyValuePair<int, string> pair in m_adminExtension.ContextMenu)
            {
                //Test for separator
                if (pair.Key == int.MaxValue)
                {
                    m_formNode.AddTopMenuItem(MenuItem.CreateSeparator());
                }
                else
                {
                    //Create the MenuItem with the given parameters
                    MenuItem item = new MenuItem();
                    item.CommandId = pair.Key;
                    item.Name = pair.Value;
                    // All items share one handler, which tells them apart by CommandId.
                    item.Handler += new MenuCommandHandler(MenuCommandHandler);

                    m_formNode.AddTopMenuItem(item);
                }
            }           
        }

        /// <summary>
        /// Command handler for any menu item.
        /// </summary>
        /// <param name="item">Item.</param>
        /// <param name="node">Node.</param>
        private void MenuCommandHandler(object item, BaseNode node)
        {
            MenuItem menuitem = item as MenuItem;
            // Passes the clicked item's command ID, taken from the extension's own menu keys.
            m_adminExtension.OnCommand(menuitem.CommandId);
        }
        #region Events
        /// <summary>
        /// Event handler for OnHide.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="args">Event args.</param>
        private void m_formNode_OnHideEvent(object sender, NodeEventArgs args)
        {
            // Controls that do not implement IAdminExtensionUserControl get no hide or show
            // notice.
            Shared.IAdminExtensionUserControl ctrl = m_formNode.UserControl as Shared.IAdminExtensionUserControl;
            if (ctrl != null)
            {
                ctrl.OnHide();
            }
        }

        /// <summary>
        /// Event handler for OnShow.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="args">Event args.</param>
        private void m_formNode_OnShowEvent(object sender, NodeEventArgs args)
        {
            Shared.IAdminExtensionUserControl ctrl = m_formNode.UserControl as Shared.IAdminExtensionUserControl;
            if (ctrl != null)
            {
                ctrl.OnShow();
            }
        }
        #endregion
    }
}
