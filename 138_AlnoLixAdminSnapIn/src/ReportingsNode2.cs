/*
 * Builds and maintains an MMC scope node that lists a project's reportings, each shown as a
 * ReportingNode child. Children are loaded lazily: the first expand, scope selection or refresh
 * calls FirstLoadReportings, which fills the node and a hashtable of loaded reportings keyed by ID
 * string, then raises LoadingComplete. Later refreshes run LoadReportings, which reloads from the
 * server and reconciles that table and the children by ID. AddNewReporting creates a reporting
 * through a dialog and inserts its node. Loading and adding wrap their work in SetClientBusy, with
 * SetClientReady in a finally block.
 */
using System;
using Ironring.Management.MMC;
using QuateTo.Controls;
using QuateTo.SplashScreen;
using AlnoLix.Controls;
using AlnoLix.Resource;
using AlnoLix.Tools;
using AlnoLix.Tree;

namespace AlnoLix.Admin.SnapIn 
{
	/// <summary>
	/// Scope node that holds the report catalogs of a project.
	/// </summary>
	public class ReportingsNode2
	{
		// private attributes
		private BaseNode m_nodReportingsNode = null;
		private ProjectNode		m_refProjectNode = null;
		private RepositoryConnection	m_refRepoConnection = null;
		/// <summary>
		/// Set only after a first load completes; until then expand, select and refresh all route
		/// to FirstLoadReportings.
		/// </summary>
		private bool m_ReportDataLoaded = false;
		/// <summary>
		/// True while FirstLoadReportings is running, so a nested or repeated call during that load
		/// does nothing.
		/// </summary>
		private bool m_FirstReportDataLoading= false;
		/// <summary>
		/// Null until the first load; afterwards maps ID.ToString() of each reporting shown as a
		/// child to its Reporting, and is the set LoadReportings compares the server list against.
		/// </summary>
		private System.Collections.Hashtable m_AllLoadedReportings=null;
		/// <summary>
		/// Kept in a field so FirstLoadReportings can enable it; CreateReportingsNode starts it
		/// disabled.
		/// </summary>
		private MenuItem		m_mnuRefresh = null;

		public ReportingsNode2(ProjectNode refProjectNode, RepositoryConnection refRepoConnection)
		{
			m_refProjectNode = refProjectNode;
			m_refRepoConnection = refRepoConnection;
			m_nodReportingsNode = CreateReportingsNode();
			// Puts a single child named "~" under the node before anything is loaded;
			// FirstLoadReportings calls RemoveChildren first, so this child is gone after the
			// first load.
			m_nodReportingsNode.AddChild(new FormNode(m_refProjectNode.MMCBaseNode.Snapin, "~"));
		}

		protected BaseNode CreateReportingsNode()
		{
			BaseNode retVal = new BaseNode(m_refProjectNode.MMCBaseNode.Snapin);
			retVal.SortChildrenAlphabetically = true;
			// Tag points back to this object, so the BaseNode can be mapped back to its
			// ReportingsNode2.
			retVal.Tag = this;
			retVal.DisplayName = StringResource.Singleton.GetString("Cap_Reportings");
			NodeImages.SetFolderIcon(retVal);

			MenuItem newReportingMenuItem = new MenuItem(StringResource.Singleton.GetString("Mnu_Snapin_ReportCatalogRootNode_New"), String.Empty, new MenuCommandHandler(NewReportingHandler));
			retVal.AddTopMenuItem(newReportingMenuItem);
			// New is enabled only if the connection grants insert-child permission on the project;
			// this is checked once, when the node is built.
			newReportingMenuItem.Enabled = m_refRepoConnection.HasPermission_InsertChild(m_refProjectNode.ProjectObject);

			retVal.AddTopMenuItem(MenuItem.CreateSeparator());

			m_mnuRefresh = new MenuItem(StringResource.Singleton.GetStringWithReplace("Mnu_Snapin_ReportCatalogRootNode_Refresh"), String.Empty, new MenuCommandHandler(RefreshReportingsHandler));
			retVal.AddTopMenuItem(m_mnuRefresh);
			// Refresh stays disabled until FirstLoadReportings succeeds.
			m_mnuRefresh.Enabled = false; 

			retVal.OnContextHelpEvent += new NodeNotificationHandler(nodReportingsNode_OnContextHelpEvent);
			retVal.OnDblClickEvent += new NodeNotificationHandler(nodReportingsNode_OnDblClickEvent);
			retVal.OnSelectScopeEvent += new NodeNotificationHandler(nodReportingsNode_OnSelectScopeEvent);
			retVal.OnExpandEvent +=new NodeNotificationHandler(nodReportingsNode_OnExpandEvent);

			return retVal;
		}

		/// <summary>
		/// Lists a name and type for each of the project's current reportings; AddNewReporting
		/// passes this to the dialog together with the available type names and the length limits.
		/// </summary>
		private System.Collections.ArrayList GetAvailableReportingInfos()
		{
			System.Collections.ArrayList retVal = new System.Collections.ArrayList();
			
			foreach(Reporting refReporting in m_refProjectNode.ProjectObject.Reportings) 
				retVal.Add(new ReportingInfo(refReporting.Name, refReporting.Type));

			return retVal;
		}
		
		private void OnLoadingComplete()
		{
			// Raised only if someone subscribed; this fires after a successful first load, never
			// after later refreshes.
			if (LoadingComplete != null)
				LoadingComplete(this, new EventArgs());
		}

		[Ironring.Management.MMC.GuiCommand]
		protected void AddNewReporting()
		{
			Reporting newReporting = null;

			// Four stages (dialog creation, object creation, attributes with check-in, node
			// insertion) each catch their own failure, log it to MessageStack and show
			// Error_NewReporting; the finally resets the busy state even on these early returns
			// and on a cancelled dialog.
			try
			{
				DWFormsUtilities.SetClientBusy();

				// get user input
				frmNameDescriptionType frm;

				try
				{
					frm = new frmNameDescriptionType(StringResource.Singleton.GetString("Cap_New_Report_Management"), FormMode.Add, 
						GetAvailableReportingInfos(), m_refRepoConnection.GetAvailableReportingTypeNames(), 
						SnapinEnvironment.Singleton.ReportCatalogNameMaxLength, SnapinEnvironment.Singleton.ReportCatalogDescriptionMaxLength, null);
				}
				catch (Exception exc)
				{
					SnapinEnvironment.Singleton.MessageStack.Add(exc);
					SnapinEnvironment.Singleton.Messages.Error(Strings_Snapin.Error_NewReporting);
					return;
				}
				
				// Any result other than OK cancels silently, with nothing created.
				if(frm.ShowDialog()!=System.Windows.Forms.DialogResult.OK) return;

				// create object
				try
				{
					// The dialog's TypeName selects the reporting type by name, and that type's ID
					// is passed to Reportings.Add.
					newReporting = m_refProjectNode.ProjectObject.Reportings.Add(m_refProjectNode.ObjectTreeRoot.TypeInfo.ReportingTypes[frm.TypeName].ID);
				}
				catch (Exception exc)
				{
					SnapinEnvironment.Singleton.MessageStack.Add(exc);
					SnapinEnvironment.Singleton.Messages.Error(Strings_Snapin.Error_NewReporting);
					return;
				}								

				// set attributes
				try
				{
					newReporting.Name = frm.ObjectName;
					newReporting.Description = frm.ObjectDescription;
					newReporting.Checkin(true);
				}
				catch (Exception exc)
				{
					// If setting the name or description, or the check-in, throws,
					// UndoCheckout(false) is called on the new reporting before the error is
					// shown.
					newReporting.UndoCheckout(false);
					SnapinEnvironment.Singleton.MessageStack.Add(exc);
					SnapinEnvironment.Singleton.Messages.Error(Strings_Snapin.Error_NewReporting);
					return;
				}

				// add to list
				try
				{
					ReportingNode refReportingNode = new ReportingNode(this, newReporting);
					refReportingNode.BaseNode.Insert(m_nodReportingsNode);
					// Before the first load the table is null and nothing is recorded; the first
					// load rebuilds the table from the project's Reportings anyway.
					if (m_AllLoadedReportings != null && !m_AllLoadedReportings.ContainsKey(newReporting.ID.ToString()))
						m_AllLoadedReportings.Add(newReporting.ID.ToString(), newReporting);
				}
				catch (Exception exc)
				{
					SnapinEnvironment.Singleton.MessageStack.Add(exc);
					SnapinEnvironment.Singleton.Messages.Error(Strings_Snapin.Error_NewReporting);
				}
			}
			finally
			{
				DWFormsUtilities.SetClientReady();
			}
		}

		[Ironring.Management.MMC.GuiCommand]
		public void FirstLoadReportings()
		{
			try
			{
				// Skips the whole load while another first load is in progress.
				if (!m_FirstReportDataLoading)
				{
					m_FirstReportDataLoading = true;
					DWFormsUtilities.SetClientBusy();
					// Clears existing children, including the "~" child from the constructor, so
					// nodes are not added twice.
					m_nodReportingsNode.RemoveChildren();// sicherheitshalber

					// The table is recreated on every first load, so earlier contents are dropped.
					m_AllLoadedReportings = new System.Collections.Hashtable() ; 
					foreach(Reporting refReporting in m_refProjectNode.ProjectObject.Reportings)
					{
						// Reportings are added only while the scope node has a nonzero HScopeItem;
						// when it is zero they are skipped and also left out of the table.
						if (m_nodReportingsNode.HScopeItem != 0)
						{
							if (!m_AllLoadedReportings.ContainsKey(refReporting.ID.ToString()))
								m_AllLoadedReportings.Add(refReporting.ID.ToString(), refReporting);

							ReportingNode refReportingNode = new ReportingNode(this, refReporting);
							// Subscribes so that a deleted child removes its ID from the table.
							refReportingNode.DeleteReporting +=new ReportingNode.DeleteReportingHandler(reportingNode_DeleteReporting);
							refReportingNode.BaseNode.Insert(m_nodReportingsNode);
						}
					}

					m_mnuRefresh.Enabled = true;
					m_ReportDataLoaded = true;
					OnLoadingComplete();
					// If an exception escapes the loop, the catch clears this flag so a later
					// first load can run again, and m_ReportDataLoaded stays false.
					m_FirstReportDataLoading = false;
				}
			}
			catch (Exception exc)
			{
				SnapinEnvironment.Singleton.MessageStack.Add(exc);
				SnapinEnvironment.Singleton.Messages.Error(Strings_Snapin.Error_RefreshReporting);
				m_FirstReportDataLoading = false;
			}
			finally
			{
				DWFormsUtilities.SetClientReady();
			}
		}

		[Ironring.Management.MMC.GuiCommand]
		public void LoadReportings()
		{
			// Without a completed first load there is no table to compare against, so the first
			// load runs instead.
			if (!m_ReportDataLoaded) 
			{
				FirstLoadReportings();
				return;
			}

			try
			{
				DWFormsUtilities.SetClientBusy();

				// reload reportings from server
				m_refProjectNode.ProjectObject.Reportings.Refresh(true);

				// create list of all new reportings
				System.Collections.Hashtable AllInLoadedForms = new System.Collections.Hashtable();
				// Nodes to delete are gathered first and removed in a later loop, so
				// ChildrenCollection is not changed while it is being enumerated.
				System.Collections.ArrayList RemoveReportingNodes = new System.Collections.ArrayList();

				// Example: the table holds IDs 1, 2, 3 and the server now returns 1, 2, 4; this
				// loop adds a node for 4, the next two loops remove the node for 3, and the last
				// loop syncs the names of 1, 2 and 4.
				foreach(Reporting refReporting in m_refProjectNode.ProjectObject.Reportings)
				{
					// Hashtable.Add throws on a repeated key, so two reportings with the same ID
					// end the refresh in the catch block with Error_RefreshReporting.
					AllInLoadedForms.Add(refReporting.ID.ToString(), refReporting);
					//neue Reportings hinzufügen
					if( !m_AllLoadedReportings.ContainsKey(refReporting.ID.ToString()) && m_nodReportingsNode.HScopeItem != 0)
					{
						ReportingNode refReportingNode = new ReportingNode(this, refReporting);
						refReportingNode.DeleteReporting +=new ReportingNode.DeleteReportingHandler(reportingNode_DeleteReporting);
						refReportingNode.BaseNode.Insert(m_nodReportingsNode);
						m_AllLoadedReportings.Add(refReporting.ID.ToString(), refReporting);
					}
				}

				// search for removed forms and delete them
				foreach(BaseNode currNode in m_nodReportingsNode.ChildrenCollection) 
				{
					// The cast assumes every child's Tag holds a ReportingNode.
					Reporting currReporting = (currNode.Tag as ReportingNode).Reporting;
					if (!AllInLoadedForms.ContainsKey(currReporting.ID.ToString()))
						RemoveReportingNodes.Add(currNode);
				}

				foreach(BaseNode m_baseNode in RemoveReportingNodes) 
				{
					if (m_nodReportingsNode.HScopeItem != 0)
					{
						Reporting currReporting =(m_baseNode.Tag as ReportingNode).Reporting;
						(m_baseNode.Tag as ReportingNode).DeleteReporting -=new ReportingNode.DeleteReportingHandler(reportingNode_DeleteReporting);
						// The ID leaves the table too, so if the reporting reappears on the server
						// a later refresh adds it again.
						m_AllLoadedReportings.Remove(currReporting.ID.ToString());
						m_baseNode.Remove(false);
					}
				}

				// check for changes
				foreach(BaseNode currNode in m_nodReportingsNode.ChildrenCollection)
				{
					//Name neu setzen
					Reporting currReporting = (currNode.Tag as ReportingNode).Reporting;
					// Only the display name is synced; other changes to an existing reporting are
					// not reflected on its node.
					if (currReporting.Name != currNode.DisplayName)
						currNode.DisplayName = currReporting.Name;
				}
				m_ReportDataLoaded = true;
			}
			catch (Exception exc)
			{
				SnapinEnvironment.Singleton.MessageStack.Add(exc);
				SnapinEnvironment.Singleton.Messages.Error(Strings_Snapin.Error_RefreshReporting);
			}
			finally
			{
				DWFormsUtilities.SetClientReady();
			}
		}

		public BaseNode MMCNode 
		{
			get { return m_nodReportingsNode; }
		}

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
			get {return m_refProjectNode.ObjectTreeRoot;}
		}

		public ProjectNode ProjectNode
		{
			get { return m_refProjectNode; }

		}

		// event from ReportingNode is fired for deleting it from ReportContainer
		private void reportingNode_DeleteReporting(object sender, ReportingNodeEventArgs e)
		{
			// Unsubscribes and drops the ID so the table matches the remaining children;
			// e.ReportingID is used as the key directly, so it must be in the same ID.ToString()
			// form used when adding.
			e.ReportingNode.DeleteReporting -=new ReportingNode.DeleteReportingHandler(reportingNode_DeleteReporting);
			m_AllLoadedReportings.Remove(e.ReportingID);
		}

		// THE EVENT !!!
		public event LoadingCompleteHandler LoadingComplete;
		public delegate void LoadingCompleteHandler(object sender, EventArgs e);

		#region Event Handler
		protected void nodReportingsNode_OnExpandEvent(object sender, NodeEventArgs e)
		{
			// Expanding or selecting triggers only the first load; once loaded, these handlers do
			// nothing and refreshing is left to the Refresh menu item.
			if (!m_ReportDataLoaded) 
			{
				FirstLoadReportings();
				return;
			}
		}

		protected void nodReportingsNode_OnSelectScopeEvent(object sender, NodeEventArgs e)
		{
			if (!m_ReportDataLoaded)
			{
				// make visible
				FirstLoadReportings();
				return;
			}
		}

		protected void NewReportingHandler(object sender, BaseNode arg)
		{
			AddNewReporting();
		}

		protected void RefreshReportingsHandler(object sender, BaseNode arg)
		{
			// Same outcome as calling LoadReportings directly, which makes the same check itself.
			if (!m_ReportDataLoaded) 
			{
				FirstLoadReportings();
				return;
			}
			LoadReportings();
		}

		private void Help_MenuItemHandler(object sender, EventArgs e)
		{
		}

		private void nodReportingsNode_OnContextHelpEvent(object sender, NodeEventArgs args)
		{
			// Context help opens the ProjectWebAccessOverview topic.
			HelpProvider.Singleton.ShowHelp(HelpTopics.ProjectWebAccessOverview);
		}

		private void nodReportingsNode_OnDblClickEvent(object sender, NodeEventArgs args)
		{
			// Double-click runs the same add flow as the New menu item.
			AddNewReporting();
		}
		#endregion
	}
}
