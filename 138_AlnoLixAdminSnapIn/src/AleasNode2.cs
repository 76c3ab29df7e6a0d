/*
 * Builds and maintains the scope-pane folder node that lists a project's aleas, with New, Import
 * and Refresh menu items on it. The node starts with a "~" placeholder child. The first expand,
 * scope selection or refresh runs FirstLoadAleas, which clears the children, inserts one AleaNode
 * per alea and raises LoadingComplete. After that, LoadAleas re-reads the repository and
 * reconciles the children: it adds new IDs, drops vanished IDs and syncs renamed display names.
 * m_AllLoadedAleas, keyed by the alea ID string, is shared by the add, load, reload and delete
 * paths so that no alea gets a second node.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Ironring.Management.MMC;

using QuateTo.Controls;
using QuateTo.Resources;
using AlnoLix.Controls;
using AlnoLix.Resource;
using AlnoLix.Tools;
using AlnoLix.Tree;
using MenuItem = Ironring.Management.MMC.MenuItem;
using HelpProvider = QuateTo.Controls.HelpProvider;


namespace AlnoLix.Admin.SnapIn
{


	/// <summary>
	/// Wraps one BaseNode; that node's Tag points back here, so code holding only the MMC node can
	/// reach this wrapper, its project and its repository connection.
	/// </summary>
	public class AleasNode2
	{
       public delegate void LoadingCompleteHandler(object sender, EventArgs e);
	   /// <summary>
	   /// Raised only at the end of a successful FirstLoadAleas; later LoadAleas or LoadAlea calls
	   /// never raise it.
	   /// </summary>
	   public event LoadingCompleteHandler LoadingComplete;

        //---------------------------------
        //members
        private BaseNode m_nodAleasNode;
        private ProjectNode m_refProjectNode;
		private RepositoryConnection m_refRepoConnection;
        /// <summary>
        /// Stays false until FirstLoadAleas succeeds; while false, expand, scope selection, refresh
        /// and LoadAleas all route to FirstLoadAleas instead of reconciling.
        /// </summary>
        private bool m_AleaDataLoaded = false;
        /// <summary>
        /// Reentrancy guard: a FirstLoadAleas call made while another is still running returns at
        /// once instead of clearing and refilling the children a second time.
        /// </summary>
        private bool m_FirstAleaDataLoading;
        /// <summary>
        /// A hash table of all the loaded aleas...this is used to aviod loading the same alea twice 
        /// as refresh may cause duplicates to be passed into the index.
        /// </summary>
        private System.Collections.Hashtable m_AllLoadedAleas;

        /// <summary>
        /// Kept as fields so their Enabled state can be changed after the node is built; Refresh is
        /// switched on later by FirstLoadAleas.
        /// </summary>
        private MenuItem m_mnuNew;
        private MenuItem m_mnuRefresh;
        private MenuItem m_mnuImport;

        //---------------------------------
        //constructor
        public AleasNode2(ProjectNode refProjectNode, RepositoryConnection refRepoConnection)
        {
            m_refProjectNode = refProjectNode;
            m_refRepoConnection = refRepoConnection;
            // CreateAleasNode reads m_refProjectNode and m_refRepoConnection, so both must be
            // assigned before this call.
            m_nodAleasNode = CreateAleasNode();

            //Add temporary child to indicate that scope pane has not been populated yet.
            m_nodAleasNode.AddChild(new FormNode(m_refProjectNode.MMCBaseNode.Snapin, "~"));
        }

        //---------------------------------
        //methods
          protected BaseNode CreateAleasNode()
          {
              BaseNode nodAleasNode = new BaseNode(m_refProjectNode.MMCBaseNode.Snapin);
              nodAleasNode.SortChildrenAlphabetically = true;

              // Lets code that only has the BaseNode, such as the MMC event sender, get back to
              // this AleasNode2 instance.
              nodAleasNode.Tag = this;
              nodAleasNode.DisplayName = StringResource.Singleton.GetString("Ref_AleaRootNode");

              NodeImages.SetFolderIcon(nodAleasNode);

              m_mnuNew = new MenuItem(StringResource.Singleton.GetString("Mnu_Snapin_AleaRootNode_New"), string.Empty, NewAleaHandler);
              nodAleasNode.AddTopMenuItem(m_mnuNew);
              // New is enabled only if the connection grants insert-child on the project object;
              // this is checked once here and not re-evaluated later.
              m_mnuNew.Enabled = m_refRepoConnection.HasPermission_InsertChild(m_refProjectNode.ProjectObject);

              m_mnuImport = new MenuItem(StringResource.Singleton.GetString("Mnu_Snapin_AleaRootNode_Import"), string.Empty, ImportAleaHandler);
              nodAleasNode.AddTopMenuItem(m_mnuImport);
              // Import needs edit permission on the project rather than insert-child permission,
              // so the two items can differ in state.
              m_mnuImport.Enabled = m_refRepoConnection.HasPermission_Edit(m_refProjectNode.ProjectObject);

              nodAleasNode.AddTopMenuItem(MenuItem.CreateSeparator());
              m_mnuRefresh = new MenuItem(StringResource.Singleton.GetStringWithReplace("Mnu_Snapin_AleaRootNode_Refresh"), string.Empty, RefreshAleasHandler);
              nodAleasNode.AddTopMenuItem(m_mnuRefresh);

              // Disabled until FirstLoadAleas has filled the node, which prevents a refresh from
              // reconciling against a table that is still null.
              m_mnuRefresh.Enabled = false;
              nodAleasNode.OnContextHelpEvent += nodAleasNode_OnContextHelpEvent;
              nodAleasNode.OnDblClickEvent += nodAleasNode_OnDblClickEvent;
              nodAleasNode.OnSelectScopeEvent += nodAleasNode_OnSelectScopeEvent;
              // Expand and scope selection both trigger the lazy first load; whichever comes first
              // does the work, and the other then sees m_AleaDataLoaded already true.
              nodAleasNode.OnExpandEvent += nodAleasNode_OnExpandEvent;
              return nodAleasNode;
          }

          /// <summary>
          /// Collects the display names of the current children so the input dialog can reject
          /// duplicate names; before the first load, this list holds the "~" placeholder.
          /// </summary>
          private ArrayList GetAvailableAleaNames()
          {
              ArrayList ret = new ArrayList();

              foreach (BaseNode node in m_nodAleasNode.ChildrenCollection)
              {
                  ret.Add(node.DisplayName);
              }

              return ret;
          }

          private void OnLoadingComplete()
          {
              // Skips raising the event when nothing is subscribed.
              if (LoadingComplete != null)
              {
                  LoadingComplete(this, new EventArgs());
              }
          }

          [GuiCommand]
          protected void AddNewAlea()
          {
              Alea alea = null;

              // The dialog receives the existing names and the length limits from
              // SnapinEnvironment, so name validation happens before the repository is touched.
              frmNameDescription frmInput = new frmNameDescription(StringResource.Singleton.GetString("Cap_New_ALEA_Management"),	//Title
                  FormMode.Add,	//Mode
                  GetAvailableAleaNames(),	//List of existing names/						
                  SnapinEnvironment.Singleton.AleaNameMaxLength,	//Name character limit
                  SnapinEnvironment.Singleton.AleaDescriptionMaxLength,	//Description character limit
                  null);	//Icon

              DialogResult result = frmInput.ShowDialog();
              // Any result other than OK leaves the repository and the tree unchanged.
              if (result != DialogResult.OK)
                  return;

              try
              {
                  DWFormsUtilities.SetClientBusy();

                  try
                  {
                      // Creates the new alea in the project's collection; if this fails, the error
                      // is reported and nothing else runs.
                      alea = this.m_refProjectNode.ProjectObject.Aleas.Add();
                  }
                  catch (Exception ex)
                  {
                      SnapinEnvironment.Singleton.MessageStack.Add(ex);
                      SnapinEnvironment.Singleton.Messages.Error(Strings_Snapin.Error_NewAlea);
                      return;
                  }

                  alea.Name = frmInput.ObjectName;
                  alea.Description = frmInput.ObjectDescription;

                  try
                  {
                      // Checkin(true) persists the name and description; on failure,
                      // UndoCheckout(false) discards the pending object before the error is shown.
                      alea.Checkin(true);
                  }
                  catch (Exception ex)
                  {
                      alea.UndoCheckout(false);
                      SnapinEnvironment.Singleton.MessageStack.Add(ex);
                      SnapinEnvironment.Singleton.Messages.Error(Strings_Snapin.Error_NewAlea);
                      return;
                  }

                  try
                  {
                      AleaNode nodAlea = new AleaNode(this, alea);
                      nodAlea.BaseNode.Insert(m_nodAleasNode);
                      // m_AllLoadedAleas is null before the first load, hence the null check;
                      // recording the ID here stops a later LoadAleas from inserting a second node
                      // for this alea.
                      if (this.m_AllLoadedAleas != null && !this.m_AllLoadedAleas.ContainsKey(alea.ID.ToString()))
                      {
                          this.m_AllLoadedAleas.Add(alea.ID.ToString(), alea);
                      }
                  }
                  catch (Exception ex)
                  {
                      SnapinEnvironment.Singleton.MessageStack.Add(ex);
                      SnapinEnvironment.Singleton.Messages.Error(Strings_Snapin.Error_NewAlea);
                      return;
                  }
              }
              catch
              {
              }
              finally
              {
                  DWFormsUtilities.SetClientReady();
              }
          }

          [GuiCommand]
          protected void ImportAlea()
          {
              
              try
              {
                  DWFormsUtilities.SetClientBusy();



                  // Opens the transfer wizard in alea-permission mode, scoped to this project's
                  // ID, the project's object type and its alea collection's object type.
                  Admin.SnapIn.TransferWizard.TransferWizard wiz
                  	=
                  	new TransferWizard.TransferWizard(
                  		TransferWizard.TransferObjectType
                  			.AleaPerm,
                  		ProjectNode.ProjectObject.ID,
                  		ProjectNode.ProjectObject.
                  			ObjectType(),
                  		ProjectNode.ProjectObject.Aleas
                  			.ObjectType(),
                  		RepoConnection,
                  		ProjectNode.ProjectObject);
                  wiz.ShowDialog();
                  // Reloads after the wizard closes, whatever its result, so imported aleas
                  // appear; if nothing was loaded yet, LoadAleas falls through to FirstLoadAleas.
                  LoadAleas();
              }
              finally
              {
                  DWFormsUtilities.SetClientReady();
              }
          }


        [GuiCommand]
        public void FirstLoadAleas()
        {
            try
            {
                if (m_FirstAleaDataLoading) return;

                m_FirstAleaDataLoading = true;
                DWFormsUtilities.SetClientBusy();

                // Removes the "~" placeholder and any earlier children, so the node is rebuilt
                // from scratch.
                m_nodAleasNode.RemoveChildren();

                // A fresh table is built on every first load, so IDs from an earlier, failed
                // attempt do not linger.
                m_AllLoadedAleas = new Hashtable();

                AleaNode nodAlea;

                foreach (Alea alea in m_refProjectNode.ProjectObject.Aleas)
                {
                    // A zero HScopeItem means the node has no MMC scope item yet; such aleas are
                    // neither inserted nor recorded, and a later LoadAleas picks them up.
                    if (m_nodAleasNode.HScopeItem != 0)
                    {
                        if (!this.m_AllLoadedAleas.ContainsKey(alea.ID.ToString()))
                        {
                            this.m_AllLoadedAleas.Add(alea.ID.ToString(), alea);
                        }
                        nodAlea = new AleaNode(this, alea);
                        nodAlea.DeleteAlea += aleaNode_DeleteAlea;
                        nodAlea.BaseNode.Insert(m_nodAleasNode);
                    }
                }

                // Enables Refresh and sets the loaded flag before raising LoadingComplete, so
                // subscribers already observe the loaded state.
                this.m_mnuRefresh.Enabled = true;
                this.m_AleaDataLoaded = true;
                OnLoadingComplete();
                // If an exception escapes the loop, the catch below clears this flag so a later
                // first load can run again.
                m_FirstAleaDataLoading = false;
            }
            catch (Exception ex)
            {
                m_FirstAleaDataLoading = false;
                SnapinEnvironment.Singleton.MessageStack.Add(ex);
                SnapinEnvironment.Singleton.Messages.Error(Strings_Snapin.Error_RefreshAlea);
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
        }


        [GuiCommand]
		public void LoadAleas()
        {
            // Before a first load has succeeded there is nothing to reconcile against, so this
            // delegates instead.
            if (!m_AleaDataLoaded)
            {
                FirstLoadAleas();
                return;
            }

            try
            {
                DWFormsUtilities.SetClientBusy();

                // Refresh(true) re-reads the collection from the repository before the comparison,
                // so the diff reflects current repository contents.
                m_refProjectNode.ProjectObject.Aleas.Refresh(true);
                Hashtable currentLoadedAleas = new Hashtable();
                ArrayList toRemove = new ArrayList();

                foreach (Alea alea in m_refProjectNode.ProjectObject.Aleas)
                {
                    // currentLoadedAleas holds the IDs present in the repository right now;
                    // Hashtable.Add throws on a repeated ID, which the catch below would report.
                    currentLoadedAleas.Add(alea.ID.ToString(), alea);
                    // Example: tracked {1,2} and repository {2,3}; ID 3 gets a node here, node 1
                    // is removed below, and node 2 is left as it is.
                    if ((!m_AllLoadedAleas.ContainsKey(alea.ID.ToString())) && (m_nodAleasNode.HScopeItem != 0))
                    {
                        AleaNode newAleaNode = new AleaNode(this, alea);
                        newAleaNode.DeleteAlea += aleaNode_DeleteAlea;
                        newAleaNode.BaseNode.Insert(m_nodAleasNode);
                        m_AllLoadedAleas.Add(alea.ID.ToString(), alea);
                    }
                }
                // Nodes to drop are collected first and removed in a separate loop, so
                // ChildrenCollection is not changed while it is being enumerated.
                foreach (BaseNode nodAlea in m_nodAleasNode.ChildrenCollection)
                {
                    // Each child's Tag is expected to be its AleaNode, whose Alea supplies the ID
                    // used for the comparison.
                    Alea oneAlea = (nodAlea.Tag as AleaNode).Alea;
                    if (!currentLoadedAleas.ContainsKey(oneAlea.ID.ToString()))
                    {
                        toRemove.Add(nodAlea);
                    }
                }

                foreach (BaseNode handier in toRemove)
                {
                    if (m_nodAleasNode.HScopeItem != 0)
                    {
                        // Unhooks the delete handler and forgets the ID before removing the node,
                        // so the alea gets a fresh node if it reappears later.
                        Alea currentAlea = (handier.Tag as AleaNode).Alea;
                        (handier.Tag as AleaNode).DeleteAlea -= new AleaNode.DeleteAleaHandler(aleaNode_DeleteAlea);
                        m_AllLoadedAleas.Remove(currentAlea.ID.ToString());
                        //Remove child but DONT remove from repo!
                        handier.Remove(false);
                    }
                }

                //for every child checks if name has changed. if yes, refresh/rename
                foreach (BaseNode nodAlea in m_nodAleasNode.ChildrenCollection)
                {
                    Alea currentAlea = (nodAlea.Tag as AleaNode).Alea;
                    // Only the display name is synced for kept nodes; other alea properties are
                    // not compared here.
                    if (currentAlea.Name != nodAlea.DisplayName)
                    {
                        nodAlea.DisplayName = currentAlea.Name;
                    }
                }

                // Keeps the flag true after a successful reconciliation; the catch path does not
                // change it.
                m_AleaDataLoaded = true;
            }
            catch (Exception ex)
            {
                SnapinEnvironment.Singleton.MessageStack.Add(ex);
                SnapinEnvironment.Singleton.Messages.Error(Strings_Snapin.Error_RefreshAlea);
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
        }

        [GuiCommand]
        public void LoadAlea(Alea oAlea)
        {
            try
            {
                DWFormsUtilities.SetClientBusy();
                // Like LoadAleas, this records the ID and hooks the delete event, so a later
                // LoadAleas does not add a second node for the same area.
                m_refProjectNode.ProjectObject.Aleas.Refresh(true);
                AleaNode newAleaNode = new AleaNode(this, oAlea);
                // Inserts the node only once the parent has an MMC scope item, matching the check
                // used in FirstLoadAleas and LoadAleas.
                if (m_nodAleasNode.HScopeItem != 0)
                {
                    newAleaNode.DeleteAlea += aleaNode_DeleteAlea;
                    newAleaNode.BaseNode.Insert(m_nodAleasNode);
                    // The table is null until the first load has run, so LoadAlea can be called
                    // before it without failing.
                    if (m_AllLoadedAleas != null && !m_AllLoadedAleas.ContainsKey(oAlea.ID.ToString()))
                    {
                        m_AllLoadedAleas.Add(oAlea.ID.ToString(), oAlea);
                    }
                }
            }
            catch (Exception ex)
            {
                SnapinEnvironment.Singleton.MessageStack.Add(ex);
                SnapinEnvironment.Singleton.Messages.Error(Strings_Snapin.Error_RefreshAlea);
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
        }

        //---------------------------------
        //get- and set-properties

        public BaseNode MMCNode
        {
            get
            {
                return m_nodAleasNode;
            }
        }

        public StringResource StringResourceObject
        {
            get
            {
                return StringResource.Singleton;
            }
        }

        public RepositoryConnection RepoConnection
        {
            get
            {
                return m_refRepoConnection;
            }
        }

        public Root ObjectTreeRoot
        {
            get
            {
                return m_refProjectNode.ObjectTreeRoot;
            }
        }

        public ProjectNode ProjectNode
        {
            get
            {
                return m_refProjectNode;
            }
        }


        //---------------------------------
        //event handlers
        void aleaNode_DeleteAlea(object sender, AleaNodeEventArgs e)
        {
            // Unsubscribes from the deleted node and drops its ID, so a later LoadAleas treats the
            // alea as new if it exists again.
            e.AleaNode.DeleteAlea -= aleaNode_DeleteAlea;
            m_AllLoadedAleas.Remove(e.AleaID);
        }

        protected void nodAleasNode_OnExpandEvent(object sender, NodeEventArgs e)
        {
            // Lazy load on first expand; later expands do nothing, because the children are
            // already reconciled by refresh.
            if (!m_AleaDataLoaded)
            {
                FirstLoadAleas();
            }
        }
        protected void nodAleasNode_OnSelectScopeEvent(object sender, NodeEventArgs e)
        {
            // Same lazy trigger as expand, since the node can be selected without being expanded.
            if (!m_AleaDataLoaded)
            {
                FirstLoadAleas();
            }
        }

        protected void NewAleaHandler(object sender, BaseNode arg)
        {
            this.AddNewAlea();
        }

        protected void ImportAleaHandler(object sender, BaseNode arg)
        {
            this.ImportAlea();
        }

        protected void RefreshAleasHandler(object sender, BaseNode arg)
        {
            // Same routing as LoadAleas performs itself: the first load runs until
            // m_AleaDataLoaded is true, and reconciliation runs after that.
            if (!m_AleaDataLoaded)
            {
                FirstLoadAleas();
                return;
            }
            LoadAleas();
        }

        private void Help_MenuItemHandler(object sender, EventArgs e)
        {
        }

        private void nodAleasNode_OnContextHelpEvent(object sender, NodeEventArgs args)
        {
            // F1 or context help on this node opens the alea-permission topic.
            HelpProvider.Singleton.ShowHelp(HelpTopics.TMD_Admin_Snapin_ALEAPermission);
        }

        private void nodAleasNode_OnDblClickEvent(object sender, NodeEventArgs args)
        {
            // Double-clicking the folder runs the same add-alea dialog flow as the New menu item.
            this.AddNewAlea();
        }
	}
}
