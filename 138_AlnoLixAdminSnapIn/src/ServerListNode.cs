/*
 * Creates an MMC form node that hosts uscServerList and adds it as a child of the utility node's
 * base node, with a caption that includes the local machine name. The show handler only fetches
 * the hosted control between busy and ready calls and records any failure in the message stack.
 * The help handler opens the server settings topic.
 */
using System;
using Ironring.Management.MMC;
using QuateTo.Controls;
using HelpProvider = QuateTo.Controls.HelpProvider;
using AlnoLix.Resource;
using AlnoLix.Tools.Configuration;
using QuateTo.Resources;
using QuateTo.Tools;
using System.Windows.Forms;
using AlnoLix.Tools;

namespace AlnoLix.Admin.SnapIn
{
    public class ServerListNode
    {
        private FormNode m_refFormNode;
        private BaseNode m_refParentBaseNode;
        private UtilityNode m_refUtilityNode;
        private uscServerList m_refServerList;

        /// <summary>
        /// The parent base node must be stored before CreateNode runs, because CreateNode uses its
        /// Snapin and adds the new node to it.
        /// </summary>
        public ServerListNode(UtilityNode utilityNode)
        {
            m_refUtilityNode = utilityNode;
            m_refParentBaseNode = utilityNode.BaseNode;
            CreateNode();
        }

        protected void CreateNode()
        {
            m_refFormNode = new FormNode(m_refParentBaseNode.Snapin);
            m_refFormNode.Tag = this;
            // Environment.MachineName is passed as the replacement value for the caption resource.
            m_refFormNode.DisplayName = StringResource.Singleton.GetStringWithReplace("Cap_ServerList", Environment.MachineName);
            m_refFormNode.ControlType = typeof(uscServerList);
            NodeImages.SetIcon(m_refFormNode, Images.Security_Drive);
            m_refFormNode.OnShowEvent += new NodeNotificationHandler(m_refFormNode_OnShowEvent);
            m_refFormNode.OnContextHelpEvent += new NodeNotificationHandler(m_refFormNode_OnContextHelpEvent);
            m_refParentBaseNode.AddChild(m_refFormNode);
        }

        /// <summary>
        /// Exposes the form node itself, typed as BaseNode.
        /// </summary>
        public BaseNode BaseNode
        {
            get { return m_refFormNode; }
        }
        private void m_refFormNode_OnShowEvent(object sender, NodeEventArgs args)
        {
            try
            {
                DWFormsUtilities.SetClientBusy();
                m_refServerList = (uscServerList)m_refFormNode.UserControl;
            }
            catch (Exception ex)
            {
                SnapinEnvironment.Singleton.MessageStack.Add(ex);
                SnapinEnvironment.Singleton.Messages.Error(Strings_Snapin.Error_ListConfigurations);
            }
            finally
            {
                // Clears the busy state on both success and failure.
                DWFormsUtilities.SetClientReady();
            }
        }
        private void m_refFormNode_OnContextHelpEvent(object sender, NodeEventArgs args)
        {
            HelpProvider.Singleton.ShowHelp(HelpTopics.SnapInUtilitiesServerSettings);
        }
    }
}
