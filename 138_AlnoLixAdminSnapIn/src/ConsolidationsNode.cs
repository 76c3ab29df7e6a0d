using System;
using System.Collections;

using AlnoLix.Resource;
using AlnoLix.Tools;
using AlnoLix.Tree;

using MMC=Ironring.Management.MMC;

namespace AlnoLix.Admin.SnapIn
{
	/// <summary>
	///		Scope node that lists the consolidations of a project.
	/// </summary>
	public class ConsolidationsNode
	{
		public delegate void LoadingCompleteHandler(object sender, System.EventArgs e);
		public event LoadingCompleteHandler LoadingComplete;

		#region Private Member
		// This nodes instance
		private MMC.BaseNode m_nodConsolidationsNode = null;
		private ProjectNode m_refProjectNode = null;
		private RepositoryConnection m_refRepoConnection = null;
		/// <summary>
		/// Set once the first load succeeds; until then expand, select and refresh all run the
		/// first load.
		/// </summary>
		private bool m_ConsolidationDataLoaded = false;
		/// <summary>
		/// Guards against re-entry while a first load is in progress, for example an expand event
		/// arriving during the load.
		/// </summary>
		private bool m_FirstConsolidationDataLoading = false;
		/// <summary>
		/// Keyed by the booking store ID as a string; it tracks which stores already have a tree
		/// node so a refresh adds only new ones.
		/// </summary>
		private Hashtable m_AllLoadedConsolidations = null;

		// Menuentries
		private MMC.MenuItem m_mnuRefresh;
		#endregion

		#region Constructor
		public ConsolidationsNode(ProjectNode refProjectNode, RepositoryConnection refRepoConnection)
		{
			// Store pass by param values in members
			m_refProjectNode = refProjectNode;
			m_refRepoConnection = refRepoConnection;

			// Create MMC-tree node
			m_nodConsolidationsNode = CreateConsolidationsNode();
			// Add a placeholder child so the node can be expanded before the consolidations are loaded
			m_nodConsolidationsNode.AddChild( new MMC.FormNode( m_refProjectNode.MMCBaseNode.Snapin, "~" ) );

		}
		#endregion

		#region Custom Methodes
		/// <summary>
		/// Returns the ConsolidationsNode as BaseNode
		/// </summary>
		/// <returns></returns>
		protected MMC.BaseNode CreateConsolidationsNode()
		{
			MMC.BaseNode nodResultNode = new MMC.BaseNode( m_refProjectNode.MMCBaseNode.Snapin );

			nodResultNode.SortChildrenAlphabetically = true;

			// Create an entry to refernce back to the management instance
			nodResultNode.Tag = this;
			// Assign the display name
			nodResultNode.DisplayName = StringResourceObject.GetString( "Cap_Consolidations" );

			NodeImages.SetFolderIcon( nodResultNode );

			m_mnuRefresh = new MMC.MenuItem( StringResourceObject.GetStringWithReplace( "Mnu_Snapin_ConsolidationRootNode_Refresh", new string[0] ), string.Empty, new MMC.MenuCommandHandler( RefreshConsolidationsHandler ) );
			nodResultNode.AddTopMenuItem( m_mnuRefresh );
			// Refresh stays disabled until the first load has filled the node.
			m_mnuRefresh.Enabled = false;


			// Create event handlers for MMCNode (=BaseNode Custom=GUI-Interface)
			nodResultNode.OnContextHelpEvent += new MMC.NodeNotificationHandler( this.nodConsolidationsNode_OnContextHelpEvent );
			nodResultNode.OnSelectScopeEvent += new MMC.NodeNotificationHandler( this.nodConsolidationsNode_OnSelectScopeEvent );
			nodResultNode.OnExpandEvent += new MMC.NodeNotificationHandler ( this.nodConsolidationsNode_OnExpandEvent );


			return nodResultNode;
		}

		private void OnLoadingComplete()
		{
			if( this.LoadingComplete != null )
				this.LoadingComplete(this, new EventArgs());
		}
		/// <summary>
		/// GuiCommand for loading the consolidations into the treeview
		/// </summary>
		[GuiCommand()]
		public void FirstLoadConsolidations()
		{
			try
			{
				// The flag is reset on success and on an exception, so a failed first load can
				// be retried.
				if ( m_FirstConsolidationDataLoading == false )
				{
					m_FirstConsolidationDataLoading = true;
					DWFormsUtilities.SetClientBusy();
					// Removes the placeholder child added in the constructor, along with any
					// earlier nodes.
					m_nodConsolidationsNode.RemoveChildren();
					m_AllLoadedConsolidations = new Hashtable();
					// Create and attach a subnode for every booking store found
					foreach( ApplicationBookingStore bookingStoreTmp in m_refProjectNode.ProjectObject.ApplicationBookingStores )
					{
						// Nodes are inserted only once MMC has given the node a scope item handle;
						// with a zero handle the store is skipped and not recorded.
						if ( m_nodConsolidationsNode.HScopeItem != 0 )
						{
							// Duplicate IDs are recorded once, but a node is still created for
							// each occurrence.
							if ( ! m_AllLoadedConsolidations.ContainsKey( bookingStoreTmp.ID.ToString() ) )
							{
								m_AllLoadedConsolidations.Add( bookingStoreTmp.ID.ToString(), bookingStoreTmp);
							}

							ConsolidationNode consoNode = new ConsolidationNode(this, bookingStoreTmp);
							consoNode.BaseNode.Insert(m_nodConsolidationsNode);
						}
					}
					m_mnuRefresh.Enabled = true;
					m_ConsolidationDataLoaded = true;
					// Raised only on success; after an exception listeners are not notified.
					OnLoadingComplete();

					m_FirstConsolidationDataLoading = false;
				}
			}
			catch (Exception ex)
			{
				m_FirstConsolidationDataLoading = false;
				SnapinEnvironment.Singleton.MessageStack.Add(ex);
				SnapinEnvironment.Singleton.Messages.Error( Strings_Snapin.Error_RefreshConsolidations );
			}
			finally
			{
				// Runs even when the load is skipped or fails, so the busy state is always
				// cleared.
				DWFormsUtilities.SetClientReady();
			}
		}

		[GuiCommand()]
		public void LoadConsolidations()
		{
			if ( m_ConsolidationDataLoaded == false )
			{
				FirstLoadConsolidations();
			}
			else
			{
				try
				{
					DWFormsUtilities.SetClientBusy();
					// Reloads the booking store list from the repository before the tree is
					// compared against it.
					m_refProjectNode.ProjectObject.ApplicationBookingStores.Refresh(true);
					Hashtable h = new Hashtable();
					ArrayList removelist = new ArrayList();

					// Backup all booking stores in a hashtable
					foreach( ApplicationBookingStore bookingStoreTmp in m_refProjectNode.ProjectObject.ApplicationBookingStores )
					{
						// Hashtable.Add throws on a duplicate ID, which aborts the refresh into
						// the error handler.
						h.Add( bookingStoreTmp.ID.ToString(), bookingStoreTmp );
						if ( ! m_AllLoadedConsolidations.ContainsKey( bookingStoreTmp.ID.ToString() ) && m_nodConsolidationsNode.HScopeItem != 0)
						{
							ConsolidationNode consoNode = new ConsolidationNode(this,bookingStoreTmp);
							consoNode.BaseNode.Insert( m_nodConsolidationsNode );
							m_AllLoadedConsolidations.Add( bookingStoreTmp.ID.ToString(), bookingStoreTmp );
						}
					}

					// Isolate the consolidations currently found in the treeview which are no longer found in the project
					foreach( MMC.BaseNode consoNodeTmp in m_nodConsolidationsNode.ChildrenCollection )
					{
						// Every child must carry a ConsolidationNode in Tag; any other child
						// causes a NullReferenceException here.
						ApplicationBookingStore bookingStore = (consoNodeTmp.Tag as ConsolidationNode).Consolidation;
						if ( ! h.ContainsKey( bookingStore.ID.ToString() ) )
						{
							// Put the unused node to a different collection so in the next step they can be removed
							removelist.Add(consoNodeTmp);
						}
					}

					// Finally remove the no longer used consolidation items
					foreach (MMC.BaseNode unusedConso in removelist)
					{

						if ( m_nodConsolidationsNode.HScopeItem != 0 )
						{
							ApplicationBookingStore bookingStore =
								(unusedConso.Tag as ConsolidationNode).Consolidation;
							m_AllLoadedConsolidations.Remove( bookingStore.ID.ToString() );
							// The ID is removed from the tracking table together with the node, so
							// the store is added again if it reappears.
							unusedConso.Remove(false);
						}
							
					}

					// Finally refresh the Displayname of the consdolidations
					foreach( MMC.BaseNode consoNodeTmp in m_nodConsolidationsNode.ChildrenCollection )
					{
						// Read out the consolidation that belongs to the node
						ApplicationBookingStore bookingStore = (consoNodeTmp.Tag as ConsolidationNode).Consolidation;
						// Compare the DisplayName vs. the originate consolidation name and update if necessary
						if ( bookingStore.Name != consoNodeTmp.DisplayName )
						{
							// Picks up renames made elsewhere without rebuilding the node.
							consoNodeTmp.DisplayName = bookingStore.Name;
						}
					}

					m_ConsolidationDataLoaded = true;
				}
				catch (Exception ex)
				{
					SnapinEnvironment.Singleton.MessageStack.Add(ex);
					SnapinEnvironment.Singleton.Messages.Error( Strings_Snapin.Error_RefreshConsolidations );
				}
				finally
				{
					DWFormsUtilities.SetClientReady();
				}
			}
		}
		#endregion

		#region Public Custom Properties
		public MMC.BaseNode MMCNode
		{
			get { return m_nodConsolidationsNode; }
		}

		public Resource.StringResource StringResourceObject
		{
			get	{ return AlnoLix.Resource.StringResource.Singleton; }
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
		#endregion

		#region Custom Methodes
		private void nodConsolidationsNode_OnExpandEvent( object sender, MMC.NodeEventArgs e )
		{
			// Load the consolidations when the node is expanded for the first time
			if ( this.m_ConsolidationDataLoaded == false )
			{
				FirstLoadConsolidations();
			}
		}

		private void nodConsolidationsNode_OnSelectScopeEvent( object sender, MMC.NodeEventArgs e )
		{
			// Consolidations are loaded on demand only
			if (m_ConsolidationDataLoaded == false)
			{
				FirstLoadConsolidations();
			}
		}

		/// <summary>
		/// A refresh before the first load does a full first load instead of a diff.
		/// </summary>
		private void RefreshConsolidationsHandler(object sender, MMC.BaseNode arg)
		{
			if (this.m_ConsolidationDataLoaded == false)
			{
				FirstLoadConsolidations();
			}
			else
			{
				LoadConsolidations();
			}
		}

		private void Help_MenuItemHandler( object sender, EventArgs e )
		{
		}

		private void nodConsolidationsNode_OnContextHelpEvent( object sender, MMC.NodeEventArgs args )
		{
			QuateTo.Controls.HelpProvider.Singleton.ShowHelp( QuateTo.Controls.HelpTopics.ConsolidateData );
		}
		#endregion
	}
}
