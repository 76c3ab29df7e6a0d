/*
 * Provides a scope node for one consolidation, an ApplicationBookingStore, together with an
 * event-args type that carries such a node and an ID. The node shows a permission management
 * control for the consolidation in its result pane, loading its data each time it is shown and
 * stopping the load when it is deselected. Double-clicking the node or choosing its Properties
 * menu item opens a name and description dialog. With Edit permission that dialog edits through a
 * checkout and checkin of the consolidation; otherwise it only displays the values.
 */
using System;
using System.Text;
using System.Windows.Forms;

using AlnoLix.Resource;
using AlnoLix.Tools;
using QuateTo.Resources;
using AlnoLix.Tree;
using AlnoLix.Controls;
using QuateTo.Controls;
using Ironring.Management.MMC;

namespace AlnoLix.Admin.SnapIn
{
    /// <summary>
    /// ConsolidationNodeEventArgs.
    /// </summary>
    public class ConsolidationNodeEventArgs : EventArgs
    {
        private string m_ConsolidationID;
        private ConsolidationNode m_oConsolidationNode;

        /// <summary>
        /// ConsolidationNode.
        /// </summary>
        public ConsolidationNodeEventArgs()
        {
            // The default constructor leaves the node null and the ID empty, so handlers reading
            // these properties must allow for both.
            m_oConsolidationNode = null;
            m_ConsolidationID = String.Empty;
        }

        /// <summary>
        /// ConsolidationNodeEventArgs.
        /// </summary>
        /// <param name="oConsolidationNode"></param>
        /// <param name="sConsolidationID"></param>
        public ConsolidationNodeEventArgs(ConsolidationNode oConsolidationNode, string sConsolidationID)
        {
            m_oConsolidationNode = oConsolidationNode;
            m_ConsolidationID = sConsolidationID;
        }

        /// <summary>
        /// ConsolidationNode (read-only).
        /// </summary>
        public ConsolidationNode ConsolidationNode
        {
            get { return m_oConsolidationNode; }
        }

        /// <summary>
        /// ConsolidationID (read-only).
        /// </summary>
        public string ConsolidationID
        {
            get { return m_ConsolidationID; }
        }
    }

    /// <summary>
    /// Node to manage information flows consolidations.
    /// There is a node instance per information flow consolidation.
    /// </summary>
    public class ConsolidationNode
    {
        private ConsolidationsNode m_refConsolidationsNode;
        private FormNode m_refFormNode;

        private ApplicationBookingStore m_refConsolidation;

        /// <summary>
        /// Set on each show from the form node's user control. It stays null until the node is
        /// first shown, and the deselect handler uses it to stop loading.
        /// </summary>
        private ctlPermissionManagement m_ctlPermissionManagement;

        public ConsolidationNode(ConsolidationsNode consolidationsNode, ApplicationBookingStore consolidation)
        {
            m_refConsolidationsNode = consolidationsNode;
            m_refConsolidation = consolidation;

            // The form node must be built before it is added below, because AddChild receives
            // m_refFormNode.
            CreateBaseNode();

            //Add the setsnode to the utilities node
            m_refConsolidationsNode.MMCNode.AddChild(m_refFormNode);
        }

        #region Helpers
        protected void CreateBaseNode()
        {
            m_refFormNode = new FormNode(m_refConsolidationsNode.MMCNode.Snapin);
            m_refFormNode.Tag = this;
            m_refFormNode.DisplayName = m_refConsolidation.Name;
            m_refFormNode.ControlType = typeof(ctlPermissionManagement);
            NodeImages.SetIcon(m_refFormNode, Images.ConsolidationImage);
            // Double-clicking the node and the Properties menu item both lead to
            // ConsolidationProperties.
            m_refFormNode.OnDblClickEvent += new NodeNotificationHandler(m_refFormNode_OnDblClickEvent);

            m_refFormNode.OnShowEvent += new NodeNotificationHandler(OnShowEventHandler);

            m_refFormNode.OnDeselectScopeEvent += new NodeNotificationHandler(m_refFormNode_OnDeselectScopeEvent);

            //Define Handler for the Menueepunkte
            //--------------------------------------------------------------------
            MenuCommandHandler PropertiesHandler = new MenuCommandHandler(this.PropertiesHandler);

            //Create Toprightmenu to the Node
            //--------------------------------------------------------------------	
            Ironring.Management.MMC.MenuItem mnuItem = new Ironring.Management.MMC.MenuItem(StringResource.Singleton.GetString("Mnu_Snapin_ConsolidationNode_Properties"), string.Empty, PropertiesHandler);
            // The menu item's command handler is PropertiesHandler, which ignores its arguments
            // and opens the properties dialog.
            m_refFormNode.AddTopMenuItem(mnuItem);
            //--------------------------------------------------------------------

            //Add Handler for Context Help Event
            m_refFormNode.OnContextHelpEvent += new Ironring.Management.MMC.NodeNotificationHandler(refFormNode_OnContextHelpEvent);
        }

        /// <summary>
        /// Edit properties of this consolidation.
        /// </summary>
        /// <exception cref="Exception">
        /// If values are not valid.
        /// </exception>
        [GuiCommand]
        private void ConsolidationProperties()
        {
            try
            {
                DWFormsUtilities.SetClientBusy();

                // Edit permission decides the path. With it the consolidation is checked out and
                // edited; without it the same dialog opens in View mode and nothing is written
                // back.
                frmNameDescription dlg;

                //Check if user have edit permission
                if (m_refConsolidationsNode.RepoConnection.HasPermission(m_refConsolidation, PermissionID.ObjectPermission.Edit))
                {
                    //Make sure that the user can check out this consolidation
                    try
                    {
                        // A failed checkout is reported and the method returns before any dialog
                        // opens.
                        m_refConsolidation.Checkout(true);
                    }
                    catch (Exception x)
                    {
                        SnapinEnvironment.Singleton.MessageStack.Add(x);
                        SnapinEnvironment.Singleton.Messages.Error(Strings_Snapin.Error_ConsolidationProperties);
                        return;
                    }

                    // The name and description lengths are limited by the maxima held in
                    // SnapinEnvironment.
                    dlg = new frmNameDescription(StringResource.Singleton.GetString("Cap_ConsolidationProperties"), FormMode.Edit, SnapinEnvironment.Singleton.ConsolidationNameMaxLength, SnapinEnvironment.Singleton.ConsolidationDescriptionMaxLength, null);
                    dlg.ObjectName = m_refConsolidation.Name;
                    dlg.ObjectDescription = m_refConsolidation.Description;

                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        // The edited values are copied onto the consolidation and then checked in.
                        // If checkin throws, the checkout is undone with false, the error is
                        // reported and the method returns.
                        m_refConsolidation.Name = dlg.ObjectName;
                        m_refConsolidation.Description = dlg.ObjectDescription;

                        try
                        {
                            m_refConsolidation.Checkin(true);
                        }
                        catch (Exception x)
                        {
                            m_refConsolidation.UndoCheckout(false);

                            SnapinEnvironment.Singleton.MessageStack.Add(x);
                            SnapinEnvironment.Singleton.Messages.Error(Strings_Snapin.Error_ConsolidationProperties);
                            return;
                        }
                    }
                    else
                    {
                        try
                        {
                            // Cancelling releases the checkout. Any failure in doing so is
                            // ignored, since nothing was changed.
                            m_refConsolidation.UndoCheckout(true);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                else
                {
                    dlg = new frmNameDescription(StringResource.Singleton.GetString("Cap_ConsolidationProperties"), FormMode.View, SnapinEnvironment.Singleton.ConsolidationNameMaxLength, SnapinEnvironment.Singleton.ConsolidationDescriptionMaxLength, null);
                    dlg.ObjectName = m_refConsolidation.Name;
                    dlg.ObjectDescription = m_refConsolidation.Description;
                    dlg.ShowDialog();
                }
                dlg.Dispose();
                dlg = null;
            }
            catch (Exception x)
            {
                // Any other exception, including one from the permission check or the dialog, is
                // added to the message stack and reported as a properties error. The busy state is
                // cleared in finally.
                SnapinEnvironment.Singleton.MessageStack.Add(x);
                SnapinEnvironment.Singleton.Messages.Error(Strings_Snapin.Error_ConsolidationProperties);
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
        }
        #endregion

        #region Properties
        public BaseNode BaseNode
        {
            get { return m_refFormNode; }
        }

		/// <summary>
		/// Returns the consolidation object passed to the constructor; the properties dialog makes
		/// its edits on this same object.
		/// </summary>
		public ApplicationBookingStore Consolidation
        {
            get 
            {
                return m_refConsolidation;
            }
        }
        #endregion

        #region Event Handlers
        private void OnShowEventHandler(object sender, NodeEventArgs args)
        {
            // The cast expects the result pane to host a ctlPermissionManagement, matching the
            // ControlType set in CreateBaseNode. On each show the control is configured from the
            // consolidation, the product name and the ShowSystemUser setting before LoadData runs.
            m_ctlPermissionManagement = (ctlPermissionManagement)m_refFormNode.UserControl;
            m_ctlPermissionManagement.ShowSystemUser = SnapinEnvironment.Singleton.ShowSystemUser;
            m_ctlPermissionManagement.InitializeFrom(m_refConsolidation, SnapinEnvironment.Singleton.ProductName, null);
            m_ctlPermissionManagement.HelpClicked += new ctlPermissionManagement.OnButtonHelp(ctlPermissionManagement_OnButtonHelp);
            try
            {
                DWFormsUtilities.SetClientBusy();

                // LoadData runs with the client marked busy, and the finally clears the busy state
                // even if loading throws. Such an exception is not caught here.
                m_ctlPermissionManagement.LoadData();
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
        }

        protected void PropertiesHandler(object sender, BaseNode arg)
        {
            ConsolidationProperties();
        }

        void refFormNode_OnContextHelpEvent(object sender, NodeEventArgs args)
        {
            QuateTo.Controls.HelpProvider.Singleton.ShowHelp(HelpTopics.Snapin_ConnectionNode);
        }

        void ctlPermissionManagement_OnButtonHelp(object sender, ctlPermissionManagement.PermissionEventArgs e)
        {
            try
            {
                DWFormsUtilities.SetClientBusy();

                // Each of the three tabs maps to its own help topic; any other tab value shows no
                // help.
                switch (e.PermissionControlTab)
                {
                    case ctlPermissionManagement.PermissionControlTab.Permissions:
                        QuateTo.Controls.HelpProvider.Singleton.ShowHelp(HelpTopics.Help_PermissionManagementDialog);
                        break;
                    case ctlPermissionManagement.PermissionControlTab.Ownership:
                        QuateTo.Controls.HelpProvider.Singleton.ShowHelp(HelpTopics.Help_PermissionManagementDialog_Ownership);
                        break;
                    case ctlPermissionManagement.PermissionControlTab.AdvancedPermissions:
                        QuateTo.Controls.HelpProvider.Singleton.ShowHelp(HelpTopics.Help_PermissionManagementDialog_Permissions);
                        break;
                }
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
        }

        private void RepositorySecurity_BeforeLoadStart()
        {
        }
        private void m_refFormNode_OnDblClickEvent(object sender, NodeEventArgs args)
        {
            ConsolidationProperties();  
        }
        private void m_refFormNode_OnDeselectScopeEvent(object sender, NodeEventArgs args)
        {
            try
            {
                // Any exception from StopLoad is swallowed so that deselection completes. This
                // includes the exception raised when no control has been captured because the node
                // was never shown.
                m_ctlPermissionManagement.StopLoad();
            }
            catch { }
        }
        #endregion
    }
}
