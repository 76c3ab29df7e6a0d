/*
 * Adds a form node for the web service settings under the utility node's console node and wires
 * its events. The node's control type is ctlWebServiceSettings and its tag points back to this
 * object. Each show event takes the control the node created, initialises it with the snap-in
 * message sink and attaches the control's three help events. Context help on the node and the
 * control's help buttons open help topics through the shared help provider.
 */
using Ironring.Management.MMC;
using QuateTo.Controls;
using QuateTo.Resources;
using AlnoLix.Controls;
using AlnoLix.Resource;
using AlnoLix.Tools;

namespace AlnoLix.Admin.SnapIn
{
	/// <summary>
	/// Console tree node showing the web service settings.
	/// </summary>
	public class WebServicesNode
	{
		/// <summary>
		/// Kept for reference; its BaseNode is stored as the parent that receives the new form
		/// node.
		/// </summary>
		UtilityNode m_refUtilityNode = null;
		BaseNode m_refParentBaseNode = null;
		FormNode m_refFormNode = null;
		/// <summary>
		/// Assigned only on a show event, from the form node's user control; null until the node
		/// has been shown.
		/// </summary>
		ctlWebServiceSettings m_ctlWebServiceSettings;

		public WebServicesNode(UtilityNode utilityNode)
		{
			this.m_refUtilityNode = utilityNode;
			this.m_refParentBaseNode = utilityNode.BaseNode;
			CreateBaseNode();

		}
		#region BASE NODE METHODS
		//*****************************************************************************
		//* CreateBaseNode
		//*****************************************************************************
		protected void CreateBaseNode()
		{
			// The node is fully set up, including show and context-help handlers, before it is
			// added to the parent.
			this.m_refFormNode = new FormNode(m_refParentBaseNode.Snapin);
			m_refFormNode.ControlType = typeof(ctlWebServiceSettings);
			m_refFormNode.Tag = this;
			m_refFormNode.DisplayName = ((UICultureResourceManager)StringResource.Singleton).GetString("Cap_WebService");
			NodeImages.SetIcon(m_refFormNode, Images.WebServices);
			m_refFormNode.OnShowEvent += new NodeNotificationHandler(this.OnShowEventHandler);
			m_refFormNode.OnContextHelpEvent += new NodeNotificationHandler(this.m_refFormNode_OnContextHelpEvent);
			m_refParentBaseNode.AddChild(m_refFormNode);
		}

		[GuiCommand]
		private void ShowEventHandler()
		{
			try
			{
				DWFormsUtilities.SetClientBusy();
				// The control instance comes from the form node, built from ControlType, so it is
				// read back here rather than constructed.
				this.m_ctlWebServiceSettings = (ctlWebServiceSettings) m_refFormNode.UserControl;
				this.m_ctlWebServiceSettings.Init(SnapinEnvironment.Singleton.Messages);
				this.m_ctlWebServiceSettings.OnGeneralHelpEvent += new ctlWebServiceSettings.HelpNotificationHandler(this.m_ctlWebServiceSettings_OnGeneralHelpEvent);
				this.m_ctlWebServiceSettings.OnLogonHelpEvent += new ctlWebServiceSettings.HelpNotificationHandler(this.m_ctlWebServiceSettings_OnLogonHelpEvent);
				this.m_ctlWebServiceSettings.OnHelpEvent += new ctlWebServiceSettings.HelpNotificationHandler(this.m_ctlWebServiceSettings_OnHelpEvent);
			}
			catch(System.Exception e)
			{
				// A failure is logged on the message stack and shown as a listing error; the
				// finally block resets the busy cursor either way.
				SnapinEnvironment.Singleton.MessageStack.Add(e);
				SnapinEnvironment.Singleton.Messages.Error(Strings_Snapin.Error_ListWebServices);
			}
			finally
			{
				DWFormsUtilities.SetClientReady();
			}
		}

		public FormNode BaseNode
		{
			get {return this.m_refFormNode;}
		}
		#endregion BASE NODE METHODS

		#region SHOW_EVENT_HANDLER
		private void OnShowEventHandler(object sender, NodeEventArgs args)
		{
			ShowEventHandler();
		}
        #endregion SHOW_EVENT_HANDLER

        #region Help
        private void m_ctlWebServiceSettings_OnLogonHelpEvent(object sender, System.EventArgs e)
        {
            HelpProvider.Singleton.ShowHelp(HelpTopics.DWAdmin_Web_Services_Logon);
        }

        private void m_ctlWebServiceSettings_OnGeneralHelpEvent(object sender, System.EventArgs e)
        {
            HelpProvider.Singleton.ShowHelp(HelpTopics.DWAdmin_Web_Services_General);
        }

        private void m_ctlWebServiceSettings_OnHelpEvent(object sender, System.EventArgs e)
        {
            HelpProvider.Singleton.ShowHelp(HelpTopics.DWAdmin_Web_Services);
        }

        /// <summary>
        /// Node context help opens the same topic as the control's own help event.
        /// </summary>
        private void m_refFormNode_OnContextHelpEvent(object sender, NodeEventArgs args)
        {
            HelpProvider.Singleton.ShowHelp(HelpTopics.DWAdmin_Web_Services);
        } 
        #endregion Help
    }
}
