/*
 * Provides the MMC scope folder that holds a project's visual frameworks and fills it lazily. The
 * constructor adds a placeholder child so the folder shows as expandable. The first select or
 * expand then calls LoadVisualFrameworks, which replaces all children with one VisualFrameworkNode
 * per framework and raises LoadingComplete. Later loads, started from the Refresh menu item, first
 * ask the project's collection to refresh itself.
 */
using System;

using AlnoLix.Resource;
using AlnoLix.Tools;
using AlnoLix.Tree;

using MMC=Ironring.Management.MMC;

namespace AlnoLix.Admin.SnapIn
{
	/// <summary>
	///		Scope node that lists the visual frameworks of a project (one VisualFrameworkNode each).
	/// </summary>
	public class VisualFrameworksNode
	{
		public delegate void LoadingCompleteHandler(object sender, System.EventArgs e);
		public event LoadingCompleteHandler LoadingComplete;

		private MMC.BaseNode m_nodVisualFrameworksNode = null;
		private ProjectNode m_refProjectNode = null;
		private RepositoryConnection m_refRepoConnection = null;
		/// <summary>
		/// This flag is false until a load has finished. It decides whether selecting or expanding
		/// triggers a load, and whether the collection is refreshed before reading.
		/// </summary>
		private bool m_DataLoaded = false;
		private MMC.MenuItem m_mnuRefresh;

		public VisualFrameworksNode(ProjectNode refProjectNode, RepositoryConnection refRepoConnection)
		{
			m_refProjectNode = refProjectNode;
			m_refRepoConnection = refRepoConnection;

			m_nodVisualFrameworksNode = new MMC.BaseNode( m_refProjectNode.MMCBaseNode.Snapin );
			m_nodVisualFrameworksNode.SortChildrenAlphabetically = true;
			// Tag holds this object, so code that receives only the MMC node can get back to it.
			m_nodVisualFrameworksNode.Tag = this;
			m_nodVisualFrameworksNode.DisplayName = StringResource.Singleton.GetString( "Cap_VisualFrameworks" );
			NodeImages.SetFolderIcon( m_nodVisualFrameworksNode );

			m_mnuRefresh = new MMC.MenuItem( StringResource.Singleton.GetString( "Mnu_Snapin_ConsolidationRootNode_Refresh" ), string.Empty, new MMC.MenuCommandHandler( RefreshHandler ) );
			m_nodVisualFrameworksNode.AddTopMenuItem( m_mnuRefresh );

			m_nodVisualFrameworksNode.OnSelectScopeEvent += new MMC.NodeNotificationHandler( this.OnSelectOrExpand );
			m_nodVisualFrameworksNode.OnExpandEvent += new MMC.NodeNotificationHandler( this.OnSelectOrExpand );
			// A placeholder child lets the node expand before the frameworks are loaded
			m_nodVisualFrameworksNode.AddChild( new MMC.FormNode( m_refProjectNode.MMCBaseNode.Snapin, "~" ) );
		}

		/// <summary>
		/// (Re)builds one child node per visual framework of the project.
		/// </summary>
		[GuiCommand()]
		public void LoadVisualFrameworks()
		{
			try
			{
				DWFormsUtilities.SetClientBusy();
				if ( m_DataLoaded )
					m_refProjectNode.ProjectObject.VisualFrameworks.Refresh(true);
				// The old children, the placeholder included, are removed before the new ones are
				// added.
				m_nodVisualFrameworksNode.RemoveChildren();
				foreach( VisualFramework vf in m_refProjectNode.ProjectObject.VisualFrameworks )
				{
					// Each VisualFrameworkNode is handed this node and its framework. The child
					// object is not kept in this class.
					new VisualFrameworkNode(this, vf);
				}
				m_DataLoaded = true;
				if( this.LoadingComplete != null )
					this.LoadingComplete(this, new EventArgs());
			}
			catch (Exception ex)
			{
				// On failure, m_DataLoaded stays as it was and LoadingComplete is not raised.
				// Before the first successful load, the next select or expand therefore tries
				// again.
				SnapinEnvironment.Singleton.MessageStack.Add(ex);
				SnapinEnvironment.Singleton.Messages.Error( Strings_Snapin.Error_RefreshVisualFrameworks );
			}
			finally
			{
				DWFormsUtilities.SetClientReady();
			}
		}

		public MMC.BaseNode MMCNode
		{
			get { return m_nodVisualFrameworksNode; }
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

		private void OnSelectOrExpand( object sender, MMC.NodeEventArgs e )
		{
			if ( m_DataLoaded == false )
				LoadVisualFrameworks();
		}

		private void RefreshHandler(object sender, MMC.BaseNode arg)
		{
			LoadVisualFrameworks();
		}
	}
}
