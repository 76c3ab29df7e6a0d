/*
 * Represents one VisualFramework as an MMC scope node: the constructor builds a FormNode that
 * hosts a permission-management control and attaches it under the parent collection node. Showing
 * the node binds that control to the framework and loads its permission data, and deselecting the
 * scope stops the load. Double-click and the Properties menu item both open a name/description
 * dialog. The dialog edits under a checkout/checkin lock when the repository connection grants
 * Edit permission, and is read-only otherwise.
 */
using System;
using System.Text;

using Ironring.Management.MMC;

using QuateTo.Resources;

using AlnoLix.Controls;
using AlnoLix.Tree;
using AlnoLix.Tools;
using AlnoLix.Resource;

namespace AlnoLix.Admin.SnapIn
{
    public class VisualFrameworkNode
    {

        #region Members

        /// <summary>
        /// Parent collection node; it supplies the MMC node this one is added under, the snap-in,
        /// and the repository connection used for permission checks.
        /// </summary>
        private VisualFrameworksNode m_refVisualFrameworksNode = null;

        /// <summary>
        /// Scope node built in CreateBaseNode; null until then.
        /// </summary>
        private FormNode m_refFormNode = null;

        private VisualFramework m_refVisualFramework = null;

        /// <summary>
        /// Assigned only in OnShowEventHandler, so it stays null until the node has been shown
        /// once.
        /// </summary>
        private ctlPermissionManagement m_ctlPermissionManagement;

        #endregion

        #region  Constructor

        public VisualFrameworkNode(VisualFrameworksNode visualFrameworksNode, VisualFramework visualFramework)
        {
            m_refVisualFrameworksNode = visualFrameworksNode;
            m_refVisualFramework = visualFramework;
            // Must run before AddChild, because m_refFormNode is null until CreateBaseNode builds
            // it.
            CreateBaseNode();
            m_refVisualFrameworksNode.MMCNode.AddChild(m_refFormNode);
        }

        #endregion

        #region Methods

        protected void CreateBaseNode()
        {

            // ControlType tells the node which user control to host; OnShowEventHandler later
            // casts UserControl back to that same type.
            m_refFormNode = new FormNode(m_refVisualFrameworksNode.MMCNode.Snapin);
            m_refFormNode.Tag = this;
            m_refFormNode.DisplayName = m_refVisualFramework.Name;
            m_refFormNode.ControlType = typeof(ctlPermissionManagement);

            NodeImages.SetIcon(m_refFormNode, Images.VisualFramework);

            m_refFormNode.OnDblClickEvent += new NodeNotificationHandler(m_refFormNode_OnDblClickEvent);
            m_refFormNode.OnShowEvent += new NodeNotificationHandler(OnShowEventHandler);
            m_refFormNode.OnDeselectScopeEvent += new NodeNotificationHandler(m_refFormNode_OnDeselectScopeEvent);
            // The Properties menu item leads to the same dialog as a double-click.
            MenuItem refMenuItemProperties = new MenuItem(StringResource.Singleton.GetString("Mnu_Snapin_VisualFrameworkNode_Properties"), string.Empty, PropertiesHandler);
            m_refFormNode.AddTopMenuItem(refMenuItemProperties);
            m_refFormNode.OnContextHelpEvent += new NodeNotificationHandler(refFormNode_OnContextHelpEvent);

        }

        [GuiCommand]
        private void VisualFrameworkProperties()
        {
            try
            {
                // The busy state is cleared in the finally block on every path, including the
                // early returns after a failed checkout or checkin.
                DWFormsUtilities.SetClientBusy();

                frmNameDescription refPropForm;
                // Edit permission decides the path: an editable dialog under an exclusive lock, or
                // a read-only view with no lock taken.
                if (m_refVisualFrameworksNode.RepoConnection.HasPermission(m_refVisualFramework, AlnoLix.Tree.PermissionID.ObjectPermission.Edit ))
                {
                    // get exclusive lock
                    try
                    {
                        // If the checkout fails, the error is reported and no dialog is opened.
                        m_refVisualFramework.Checkout(true);
                    }
                    catch (Exception refException)
                    {
                        SnapinEnvironment.Singleton.MessageStack.Add(refException);
                        SnapinEnvironment.Singleton.Messages.Error( Strings_Snapin.Error_VisualFrameworkProperties );
                        return;
                    }

                    refPropForm = new frmNameDescription(StringResource.Singleton.GetString("Cap_VisualFrameworkProperties"), FormMode.Edit, SnapinEnvironment.Singleton.VisualFrameworkNameMaxLength, SnapinEnvironment.Singleton.VisualFrameworkDescriptionMaxLength, null);
                    refPropForm.ObjectName = m_refVisualFramework.Name;
                    refPropForm.ObjectDescription = m_refVisualFramework.Description;

                    // On OK the edited values are written to the object and checked in. On any
                    // other result the checkout is released instead.
                    if (refPropForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        m_refVisualFramework.Name = refPropForm.ObjectName;
                        m_refVisualFramework.Description = refPropForm.ObjectDescription;

                        try
                        {
                            m_refVisualFramework.Checkin(true);
                        }
                        catch (Exception refException)
                        {
                            // A failed checkin releases the lock with UndoCheckout(false), while a
                            // cancel uses UndoCheckout(true).
                            m_refVisualFramework.UndoCheckout(false);
                            SnapinEnvironment.Singleton.MessageStack.Add(refException);
                            SnapinEnvironment.Singleton.Messages.Error(Strings_Snapin.Error_VisualFrameworkProperties);
                            return;
                        }
                    }
                    else
                    {
                        try
                        {
                            // Failures while releasing the lock after a cancel are ignored.
                            m_refVisualFramework.UndoCheckout(true);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                else
                {
                    refPropForm = new frmNameDescription(StringResource.Singleton.GetString("Cap_VisualFrameworkProperties"), FormMode.View, SnapinEnvironment.Singleton.VisualFrameworkNameMaxLength, SnapinEnvironment.Singleton.VisualFrameworkDescriptionMaxLength, null);
                    refPropForm.ObjectName = m_refVisualFramework.Name;
                    refPropForm.ObjectDescription = m_refVisualFramework.Description;
                    refPropForm.ShowDialog();
                }

                refPropForm.Dispose();
                refPropForm = null;
            }
            catch (Exception refException)
            {
                // Exceptions from the permission check or the dialog are pushed onto the message
                // stack and shown as the generic properties error.
                SnapinEnvironment.Singleton.MessageStack.Add(refException);
                SnapinEnvironment.Singleton.Messages.Error(Strings_Snapin.Error_VisualFrameworkProperties);
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
        }
        #endregion

        #region Events

        private void m_refFormNode_OnDblClickEvent(object sender, NodeEventArgs args)
        {
            VisualFrameworkProperties();
        }

        private void m_refFormNode_OnDeselectScopeEvent(object sender, NodeEventArgs args)
        {
            try
            {
                // If the node was never shown, the control field is still null. That exception,
                // like any from StopLoad, is swallowed.
                m_ctlPermissionManagement.StopLoad();
            }
            catch {}
        }

        #endregion


        #region Properties

        public BaseNode BaseNode
        {
            get { return m_refFormNode; }
        }

        public VisualFramework VisualFramework
        {
            get { return m_refVisualFramework; }
        }

        #endregion

        void OnShowEventHandler(object sender, NodeEventArgs args)
        {
            // The cast matches the ControlType set in CreateBaseNode.
            m_ctlPermissionManagement = (ctlPermissionManagement)m_refFormNode.UserControl;
            m_ctlPermissionManagement.ShowSystemUser = SnapinEnvironment.Singleton.ShowSystemUser;
            // The control is initialized from the framework object before any data load starts.
            m_ctlPermissionManagement.InitializeFrom(m_refVisualFramework, SnapinEnvironment.Singleton.ProductName, null);
            m_ctlPermissionManagement.HelpClicked += new ctlPermissionManagement.OnButtonHelp(ctlPermissionManagement_OnButtonHelp);
            try
            {
                // Busy covers only LoadData. It is cleared even if the load throws, and the
                // exception then propagates to the caller.
                DWFormsUtilities.SetClientBusy();
                m_ctlPermissionManagement.LoadData();
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
        }

        protected void PropertiesHandler(object sender, BaseNode arg)
        {
            VisualFrameworkProperties();
        }

        private void refFormNode_OnContextHelpEvent(object sender, NodeEventArgs args)
        {}

        /// <summary>
        /// The help button only resets the client to ready; the try block is empty.
        /// </summary>
        private void ctlPermissionManagement_OnButtonHelp(object sender, ctlPermissionManagement.PermissionEventArgs e)
        {
            try
            {

            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
        }

        private void RepositorySecurity_BeforeLoadStart()
        {
        }
    }
}
