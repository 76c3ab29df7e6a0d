/*
 * Wraps an MMC form node that hosts the uscManageLanguages control for a project. The constructor
 * creates the node and tags it with this wrapper, whose properties expose the project, the
 * repository connection and the object tree. When the node is shown, the handler takes the hosted
 * control and hides it while initializing it with the snap-in messages and the project object. It
 * then shows the control again. Failures are pushed to the message stack and reported as a
 * language-list error.
 */
using System;
using Ironring.Management.MMC;
using System.Windows.Forms;
using AlnoLix.Controls;
using AlnoLix.Resource;
using QuateTo.Resources;
using AlnoLix.Tools;
using AlnoLix.Tree;
using QuateTo.Controls;
using HelpProvider = QuateTo.Controls.HelpProvider;
namespace AlnoLix.Admin.SnapIn
{
	public class ManageLanguagesNode
	{
		private ProjectNode m_refProjectNode;
		private RepositoryConnection m_refRepoConnection;
		private FormNode m_refManageLanguagesNode;
		private uscManageLanguages m_refManageLanguages;

		public ManageLanguagesNode(ProjectNode refProjectNode, RepositoryConnection refRepoConnection)
		{
			m_refProjectNode = refProjectNode;
			m_refRepoConnection = refRepoConnection;
			m_refManageLanguagesNode = CreateMangeLanguagesNode();
		}

		/// <summary>
		/// Stores the node in the field and also returns it. The node is not attached to a parent
		/// here; it is only exposed through MMCNode.
		/// </summary>
		protected FormNode CreateMangeLanguagesNode()
		{
			m_refManageLanguagesNode = new FormNode(m_refProjectNode.MMCBaseNode.Snapin);
			m_refManageLanguagesNode.ControlType = typeof(uscManageLanguages);
			m_refManageLanguagesNode.Tag = this;
			m_refManageLanguagesNode.DisplayName = StringResource.Singleton.GetString("Cap_ManageStrings");
			NodeImages.SetIcon(m_refManageLanguagesNode, Images.Properties);
			m_refManageLanguagesNode.OnShowEvent += new NodeNotificationHandler(m_refManageLanguagesNode_OnShowEvent);
			m_refManageLanguagesNode.OnContextHelpEvent += new NodeNotificationHandler(m_refManageLanguagesNode_OnContextHelpEvent);
			return m_refManageLanguagesNode;
		}

		public FormNode MMCNode
		{
			get { return m_refManageLanguagesNode; }
		}
		/// <summary>
		/// Returns the global StringResource singleton, not anything held per node.
		/// </summary>
		public StringResource StringResourceObject
		{
			get { return StringResource.Singleton; }
		}

		public RepositoryConnection RepoConnection
		{
			get { return m_refRepoConnection; }
		}

		public Root ObjectTreeRoot
		{
			get { return m_refProjectNode.ObjectTreeRoot; }
		}

		public ProjectNode ProjectNode
		{
			get { return m_refProjectNode; }
		}

		private void m_refManageLanguagesNode_OnShowEvent(object sender, NodeEventArgs args)
		{
			try
			{
				DWFormsUtilities.SetClientBusy();
				m_refManageLanguages = (uscManageLanguages)m_refManageLanguagesNode.UserControl;
				m_refManageLanguages.Title = SnapinEnvironment.Singleton.ProductName;
				m_refManageLanguages.Hide();
				m_refManageLanguages.Initialize(SnapinEnvironment.Singleton.Messages, this.ProjectNode.ProjectObject);
			}
			catch (Exception ex)
			{
				SnapinEnvironment.Singleton.MessageStack.Add(ex);
				SnapinEnvironment.Singleton.Messages.Error(Strings_Snapin.Error_ListLanguages);
			}
			finally
			{
				// Placed in finally so the control is shown and the client marked ready even when
				// initialization throws.
				m_refManageLanguages.Show();
				DWFormsUtilities.SetClientReady();
			}
		}

		private void m_refManageLanguagesNode_OnContextHelpEvent(object sender, NodeEventArgs args)
		{
			HelpProvider.Singleton.ShowHelp(HelpTopics.SnapIn_Project_ManageLanguages);
		}
	}
}
