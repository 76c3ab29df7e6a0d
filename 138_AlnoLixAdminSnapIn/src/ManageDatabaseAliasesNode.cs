using System;
using System.Text;
using Ironring.Management.MMC;
using QuateTo.Controls;
using AlnoLix.Controls;
using AlnoLix.Resource;
using AlnoLix.Tools;
using AlnoLix.Tree;

namespace AlnoLix.Admin.SnapIn
{
    /// <summary>
    /// Create the Database Aliases Form Node and Add it as scope only to the SnapIn Node
    /// </summary>
    public class ManageDatabaseAliasesNode
    {
        #region Private Members

        /// <summary>
        /// Database aliases node under a reporting node; the aliases of m_refReporting are edited
        /// in the hosted container.
        /// </summary>
        private AlnoLix.Tree.Reporting m_refReporting = null;
        private ReportingNode m_refReportingNode = null;
        private FormNode m_refManageManageDatabaseAliasesNode;
        private uscManageDatabaseAliasesContainer m_refManageDatabaseAliasesContainer;

        #endregion

        #region Constructor

        /// <summary>
        /// Init all nodes
        /// </summary>
        /// <param name="oReportingNode">the parent reporting node</param>
        /// <param name="oReporting">the reporting whose database aliases are managed</param>
        public ManageDatabaseAliasesNode(ReportingNode oReportingNode, Reporting oReporting)
        {
            this.m_refReportingNode = oReportingNode;
            this.m_refReporting = oReporting;
            // The create method assigns the field itself and also returns it, so this assignment
            // stores the same node again.
            this.m_refManageManageDatabaseAliasesNode = CreateMangeLanguagesNode();
        }

        #endregion

        #region Protected Methods

        /// <summary>Create the Database Aliases Node</summary>
        /// <returns>FormNode</returns>
        protected FormNode CreateMangeLanguagesNode()
        {
            //Create new node
            m_refManageManageDatabaseAliasesNode = new FormNode(m_refReportingNode.BaseNode.Snapin);

            //define control
            m_refManageManageDatabaseAliasesNode.ControlType = typeof(uscManageDatabaseAliasesContainer);
            //define tag
            m_refManageManageDatabaseAliasesNode.Tag = this;

            //define value
            m_refManageManageDatabaseAliasesNode.DisplayName = StringResource.Singleton.GetString("Cap_ManageDatabaseAliases");

            //define icon
            NodeImages.SetIcon(m_refManageManageDatabaseAliasesNode, Images.dbalias);

            //register the show and hide events
            m_refManageManageDatabaseAliasesNode.OnShowEvent += new NodeNotificationHandler(m_refManageManageDatabaseAliasesNode_OnShowEvent);
            // Hiding the node is the only save point shown here; leaving the node writes changed
            // aliases.
            m_refManageManageDatabaseAliasesNode.OnHideEvent += new NodeNotificationHandler(m_refManageManageDatabaseAliasesNode_OnHideEvent);

            //F1 help is being moved to the Node Level for Conext Sensitive Help 
            m_refManageManageDatabaseAliasesNode.OnContextHelpEvent += new NodeNotificationHandler(m_refManageManageDatabaseAliasesNode_OnContextHelpEvent);

            return m_refManageManageDatabaseAliasesNode;
        }

        /// <summary>
        /// The container is set only when the node is shown, so a hide before any show would meet a
        /// null container.
        /// </summary>
        private void m_refManageManageDatabaseAliasesNode_OnHideEvent(object sender, NodeEventArgs args)
        {
            // Save changes upon hiding the control...
            m_refManageDatabaseAliasesContainer.SaveIfValuesHasChanged();
        }

        #endregion

        #region Properties

        /// <summary>Get the contained MMC-Form-Node</summary>
        public FormNode MMCNode
        {
            get
            {
                // returns the containers form node
                return m_refManageManageDatabaseAliasesNode;
            }
        }

        /// <summary>Shortcut to the StringResource-Singleton</summary>
        public StringResource StringResourceObject
        {
            get
            {
                return StringResource.Singleton;
            }
        }

        /// <summary>
        /// Get the ReportingNode
        /// </summary>
        public ReportingNode ReportingNode
        {
            get { return this.m_refReportingNode; }
        }

        #endregion

        #region Events

        /// <summary>Is called when the node control is loaded in mmc. require to add the control initialize code</summary>
        private void m_refManageManageDatabaseAliasesNode_OnShowEvent(object sender, NodeEventArgs args)
        {
            try
            {
                DWFormsUtilities.SetClientBusy();

                //get container
                m_refManageDatabaseAliasesContainer = (uscManageDatabaseAliasesContainer)m_refManageManageDatabaseAliasesNode.UserControl;
                m_refManageDatabaseAliasesContainer.Title = SnapinEnvironment.Singleton.ProductName;

                // Call the container's Initialize method to pass in the Reporting
                m_refManageDatabaseAliasesContainer.Initialize(m_refReporting);

                // F1 help is being moved to the Node Level for Context Sensitive Help
                m_refManageDatabaseAliasesContainer.HelpClicked += new uscManageDatabaseAliasesContainer.OnButtonHelp(refManageDatabaseAliasesContainer_HelpClicked);

            }
            catch (Exception e)
            {
                SnapinEnvironment.Singleton.MessageStack.Add(e);
                SnapinEnvironment.Singleton.Messages.Error(AlnoLix.Resource.Strings_Snapin.Error_ListDbAliases);
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
        }

        private void refManageDatabaseAliasesContainer_HelpClicked(object sender, EventArgs args)
        {
            HelpProvider.Singleton.ShowHelp(HelpTopics.Client_DatabaseAliases);
        }

        private void m_refManageManageDatabaseAliasesNode_OnContextHelpEvent(object sender, NodeEventArgs args)
        {
            HelpProvider.Singleton.ShowHelp(HelpTopics.Client_DatabaseAliases);
        }

        #endregion
    }
}
