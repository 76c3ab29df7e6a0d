/*
 * Builds and drives the root scope node of the management console snap-in. The constructor creates
 * a FormNode with its menu and registers it as the snap-in root, then creates the common object
 * stores and utility child nodes. Each time the node is shown, OnShowEventHandler builds a task
 * view inside the node's ctlTaskView2 result control. Clicking a task selects the matching child
 * scope node. The refresh methods reload the shared configuration and then the child lists that
 * display it.
 */
using System;
using System.Drawing.Design;
using Ironring.Management.MMC;
using AlnoLix.Controls;
using AlnoLix.Resource;
using AlnoLix.Tools.Configuration;
using AlnoLix.Tools;


namespace AlnoLix.Admin.SnapIn
{
    public class RootNode
    {
        #region Attributes

        SnapinBase m_refSnapinBase;
        /// <summary>
        /// Static, so every RootNode shares one form node. Each construction replaces it, and the
        /// static BaseNode property returns the latest one.
        /// </summary>
        static FormNode m_refFormNode;
        ctlTaskView2 m_ctlTaskView2;
        ctlTaskView m_ctlTaskView;

        CommonObjectStoresNode m_refCommonObjectStoresNode = null;

        UtilityNode m_refUtilityNode = null;
        /// <summary>
        /// Gates OnShowEventHandler; while it is false, showing the node builds no task view.
        /// </summary>
        bool m_blnEnableOnShowEvent = true;
        #endregion

        #region Constructor

        public RootNode(SnapinBase snapinBase)
        {
            m_refSnapinBase = snapinBase;

            // Runs before the children are built, so the form node already exists and is set as
            // the snap-in root when they receive this instance.
            CreateNode();

            m_refCommonObjectStoresNode = new CommonObjectStoresNode(this);
            m_refUtilityNode = new UtilityNode(this);
        }

        #endregion

        #region Public Methodes

        public void RefreshAllRepositoryConfigurations()
        {
            // The global configuration is refreshed first so that the store list and the
            // configuration sources list reload from the new data.
            DWCoreConfiguration.Singleton.Refresh();
            m_refCommonObjectStoresNode.ReloadCommonObjectStores();

            m_refUtilityNode.Configurations.ConfigurationSources.ReloadConfigurationsList();
        }

        public void RefreshOneRepositoryConfiguration(IRepositoryConfiguration configuration)
        {
            // Refreshes only the given configuration and reloads the store list. The configuration
            // sources list under the utility node is not reloaded here.
            configuration.Refresh();
            m_refCommonObjectStoresNode.ReloadCommonObjectStores();
        }
        #endregion

        #region Private Methodes

        protected void CreateNode()
        {
            m_refFormNode = new FormNode(m_refSnapinBase);

            // Node background
            m_refFormNode.ControlType = typeof(ctlTaskView2);

            // The Tag links the console node back to this RootNode. The ControlType set above is
            // the type OnShowEventHandler later expects when it casts the node's UserControl.
            m_refFormNode.Tag = this;

            m_refFormNode.DisplayName = SnapinEnvironment.Singleton.ProductName;
            NodeImages.SetIcon(m_refFormNode, AlnoLix.Resource.Images.Image_IRMMC);
            // Showing the node builds the task view, and context help opens the general help
            // topic.
            m_refFormNode.OnShowEvent += new NodeNotificationHandler(OnShowEventHandler);
            m_refFormNode.OnContextHelpEvent += new NodeNotificationHandler(m_refFormNode_OnContextHelpEvent);

            // Top menu order is About, a separator, Options, Language. The About and Options
            // captions get an ellipsis appended to the resource text.
            MenuItem mi;
            mi = new MenuItem(StringResource.Singleton.GetString("Mnu_Snapin_RootNode_About") + "...", String.Empty, new MenuCommandHandler(MenuHandler_About));
            m_refFormNode.AddTopMenuItem(mi);

            m_refFormNode.AddTopMenuItem(MenuItem.CreateSeparator());

            mi = new MenuItem(StringResource.Singleton.GetString("Mnu_Snapin_RootNode_Options") + "...", String.Empty, new MenuCommandHandler(MenuHandler_Options));
            m_refFormNode.AddTopMenuItem(mi);

            mi = new MenuItem(StringResource.Singleton.GetString("Mnu_Snapin_RootNode_Language"), String.Empty, new MenuCommandHandler(MenuHandler_Language));
            m_refFormNode.AddTopMenuItem(mi);

            // The node is registered as the snap-in root only after its icon, events and menu are
            // set up.
            m_refSnapinBase.RootNode = m_refFormNode;
        }
        private void CreateTaskViewControl()
        {
            m_ctlTaskView = new ctlTaskView();
            m_ctlTaskView.Visible = true;

            // Alignment is switched off while the header, description and tasks are filled, and
            // switched back on only after AddTasks.
            m_ctlTaskView.Align = false;

            m_ctlTaskView.InitializeTaskView(StringResource.Singleton.GetString("Cos_DefaultViewCheckbox"));
            m_ctlTaskView.IsHelpTopicDefaultView = true;
            m_ctlTaskView.HideDefaultCheckBox();
            m_ctlTaskView.TaskClicked += new ctlTaskView.delegTaskClick(m_ctlTaskView_TaskClicked);
            m_ctlTaskView.Header = SnapinEnvironment.Singleton.ProductName;
            m_ctlTaskView.Description = StringResource.Singleton.GetString("Administration_Description");
            AddTasks();
            m_ctlTaskView.Align = true;
        }
        /// <summary>
        /// Each task stores one of these values in its Tag, and m_ctlTaskView_TaskClicked casts the
        /// Tag back to choose the node to select.
        /// </summary>
        private enum TaskTypes
        {
            CommonObjectStores,
            Dependencies,
            ApplicationLog,
            ServerLog,
            WebService
        }
        private void AddTasks()
        {
            // Guard for calls made before CreateTaskViewControl has created the control.
            if (m_ctlTaskView == null)
                return;
            // Cleared first so a repeated call does not add the tasks twice.
            m_ctlTaskView.Tasks.Clear();

            m_ctlTaskView.Tasks.Add(new Task(StringResource.Singleton.GetStringWithReplace("Administration_Task_COS"), StringResource.Singleton.GetStringWithReplace("Administration_Task_COS_Description"), TaskTypes.CommonObjectStores));
            m_ctlTaskView.Tasks.Add(new Task(StringResource.Singleton.GetStringWithReplace("Administration_Task_ServerLog"), StringResource.Singleton.GetStringWithReplace("Administration_Task_ServerLog_Description"), TaskTypes.ServerLog));
            m_ctlTaskView.Tasks.Add(new Task(StringResource.Singleton.GetStringWithReplace("Administration_Task_ApplicationLog"), StringResource.Singleton.GetStringWithReplace("Administration_Task_ApplicationLog_Description"), TaskTypes.ApplicationLog));
            m_ctlTaskView.Tasks.Add(new Task(StringResource.Singleton.GetStringWithReplace("Administration_Task_Dependencies"), StringResource.Singleton.GetStringWithReplace("Administration_Task_Dependencies_Description"), TaskTypes.Dependencies));
            // The web service task is added only when the web service is installed, so the view
            // shows four or five tasks.
            if (WebServiceSetting.WSisInstalled())
                m_ctlTaskView.Tasks.Add(new Task(StringResource.Singleton.GetStringWithReplace("Administration_Task_WebService"), StringResource.Singleton.GetStringWithReplace("Administration_Task_WebService_Description"), TaskTypes.WebService));
        }

        private void SetHelpView()
        {
            m_ctlTaskView2.ShowTaskView();
        }
        #endregion


        #region Properties

        /// <summary>
        /// Static access to the shared form node; it is null until a RootNode has been constructed.
        /// </summary>
        public static BaseNode BaseNode
        {
            get { return m_refFormNode; }
        }

        public CommonObjectStoresNode CommonObjectStoresNode
        {
            get
            {
                return m_refCommonObjectStoresNode;
            }
        }

        public UtilityNode UtilityNode
        {
            get
            {
                return m_refUtilityNode;
            }
        }

        #endregion

        #region Menu handlers


        protected void MenuHandler_About(Object sender, BaseNode arg)
        {
            SnapinEnvironment.Singleton.ShowAboutDialog();
        }


        protected void MenuHandler_Language(Object sender, BaseNode arg)
        {
            SnapinEnvironment.Singleton.ShowLanguageDialog();
        }

        protected void MenuHandler_Options(Object sender, BaseNode arg)
        {
            SnapinEnvironment.Singleton.ShowOptionsDialog();
        }

        protected void TestMenuHandler(Object sender, BaseNode arg)
        {
            return;
        }

        void m_refFormNode_OnContextHelpEvent(object sender, NodeEventArgs args)
        {
            QuateTo.Controls.HelpProvider.Singleton.ShowHelp(QuateTo.Controls.HelpTopics.DotWareCore);
        }
        #endregion
        #region ctlTaskView2 events

        void m_ctlTaskView2_HelpClicked(object sender, EventArgs e)
        {
            QuateTo.Controls.HelpProvider.Singleton.ShowHelp(QuateTo.Controls.HelpTopics.DotWareCore_GettingStarted);
        }
        #endregion

        #region Event Handlers:
        private void OnShowEventHandler(Object sender, NodeEventArgs args)
        {
            if (!m_blnEnableOnShowEvent)
                return;

            if (m_refFormNode == null)
                return;

            // The node's result control must be a ctlTaskView2, as set through ControlType. If it
            // is missing or of another type, nothing is built.
            m_ctlTaskView2 = m_refFormNode.UserControl as ctlTaskView2;
            if (m_ctlTaskView2 == null)
                return;

            // A new task view is created on every show and handed to the result control. Its tasks
            // therefore reflect the current state, such as whether the web service is installed.
            CreateTaskViewControl();
            m_ctlTaskView2.InitializeControl(m_ctlTaskView, null);
            m_ctlTaskView2.HelpClicked += new ctlTaskView2.delegHelpClick(m_ctlTaskView2_HelpClicked);
            SetHelpView();
        }
        void m_ctlTaskView_TaskClicked(object sender, ctlTaskView.TaskClickEventArgs e)
        {

            try
            {
                // The client is marked busy around navigation, and the finally block resets it
                // even when selecting a node throws.
                DWFormsUtilities.SetClientBusy();
                // Tag holds a TaskTypes value set in AddTasks; a value that matches no case does
                // nothing.
                switch ((TaskTypes)e.Task.Tag)
                {
                    case TaskTypes.CommonObjectStores:
                        m_refSnapinBase.SelectScopeNode(m_refCommonObjectStoresNode.BaseNode);
                        break;

                    // For the utility tasks, the utility node is selected first, then the child
                    // node under it that the task refers to.
                    case TaskTypes.Dependencies:
                        m_refSnapinBase.SelectScopeNode(m_refUtilityNode.BaseNode);
                        m_refSnapinBase.SelectScopeNode(m_refUtilityNode.Configurations.BaseNode);
                        break;

                    case TaskTypes.ApplicationLog:
                        m_refSnapinBase.SelectScopeNode(m_refUtilityNode.BaseNode);
                        m_refSnapinBase.SelectScopeNode(m_refUtilityNode.ApplicationLogNode.BaseNode);
                        break;

                    case TaskTypes.ServerLog:
                        m_refSnapinBase.SelectScopeNode(m_refUtilityNode.BaseNode);
                        m_refSnapinBase.SelectScopeNode(m_refUtilityNode.ServerLogNode.BaseNode);
                        break;
                    case TaskTypes.WebService:
                        m_refSnapinBase.SelectScopeNode(m_refUtilityNode.BaseNode);
                        m_refSnapinBase.SelectScopeNode(m_refUtilityNode.WebServices.BaseNode);
                        break;
                }
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
        }
        #endregion
    }
}
