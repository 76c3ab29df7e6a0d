using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Microsoft.SharePoint.Administration;
using Dorveren.Configuration.Usercontrols;
using Dorveren.Configuration.classes;
using System.Diagnostics;
using System.Data.SqlClient;

namespace Dorveren.Configuration
{
    /// <summary>
    /// Contains all methods for the configuration wizard post deployment
    /// </summary>
    public partial class DorverenConfiguration : Form
    {
        #region Variable declaration

        /// <summary>
        /// File name of the record of what was installed; it is read on load and rewritten on
        /// Finish, so an uninstall can see what the wizard deployed.
        /// </summary>
        private const string DORVEREN_ISA_XML = "workspace-isa.xml";

        /// <summary>
        /// Folder under the machine-wide application data folder. It is always concatenated with a
        /// file name, so it must keep its trailing backslash.
        /// </summary>
        private string xmlLocation = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData)
                                                    + @"\DorverenCompanyOn\";
        
        /// <summary>
        /// Holds the control for listing all the web applications that are deployed
        /// </summary>
        private WebApplicationListing ucWebApplicationListing;
        /// <summary>
        /// Holds the control for listing all the solutions that are deployed
        /// </summary>
        private SolutionDeploymentListing ucSolutionDeploymentListing;
        /// <summary>
        /// Holds the deployment summary user control
        /// </summary>
        private DeploymentSummary ucDeploymentSummary;
        private GroupBox gbxTop;
        private GroupBox gbxBottom;
        private GroupBox gbxMiddle;
        private Button btnNext;
        private Button btnBack;
        private Panel mainPanel;
        private Label lblStep;
        private Label lblStepDescription;
        private Button btnSkip;
        private Button btnAction;
        private Button btnCancel;
        private PictureBox pictureBox1;

        /// <summary>
        /// Holds the list of features that are ready for configuration
        /// </summary>
        private List<DorverenFeature> plugInList = null;
        /// <summary>
        /// Holds the list of features that are ready for configuration
        /// </summary>
        public List<DorverenFeature> Dorveren10WorkspacePlugInList
        {
            get { return this.plugInList; }
            set { this.plugInList = value; }
        }
        /// <summary>
        /// Holds the name of the web application for configuration
        /// </summary>
        private string webApplicationName = null;
        /// <summary>
        /// Holds the name of the web application to whwich the plugins are to be deployed
        /// </summary>
        public string WebApplicationName
        {
            get { return this.webApplicationName; }
            set { this.webApplicationName = value; }
        }
        /// <summary>
        /// Holds the name of the site collection
        /// </summary>
        private string siteCollectionName = null;
        /// <summary>
        /// Holds the name of the site collectoin to which the plug-in is to be deployed
        /// </summary>
        public string SiteCollectionName
        {
            get { return this.siteCollectionName; }
            set { this.siteCollectionName = value; }
        }
        /// <summary>
        /// Holds the GUID for the web application
        /// </summary>
        private Guid webApplicationGuid = Guid.Empty;
        /// <summary>
        /// Holds the Guid for the web application
        /// </summary>
        public Guid WebApplicationGuid
        {
            get { return this.webApplicationGuid; }
            set { this.webApplicationGuid = value; }
        }
        /// <summary>
        /// Holds the guid for the site collection
        /// </summary>
        private Guid siteCollectionGuid = Guid.Empty;
        /// <summary>
        /// Holds the GUID for the site collection to which the plug-in is to be deployed
        /// </summary>
        public Guid SiteCollectionGuid
        {
            get { return this.siteCollectionGuid; }
            set { this.siteCollectionGuid = value; }
        }

        /// <summary>
        /// Holds all features that are active within the site collection 
        /// </summary>
        public List<Guid> ActiveFeatureIds = new List<Guid>();

        /// <summary>
        /// Holds the current action represetnation of WF
        /// </summary>
        public ProgressAction CurrentAction = ProgressAction.Next;

        /// <summary>
        /// Holds the last action reperesentation of WF
        /// </summary>
        public ProgressAction LastAction = ProgressAction.Next;

        /// <summary>
        /// Holds a list of property bag information for different features
        /// </summary>
        public List<PropertyBagInformation> PropertyBagData = new List<PropertyBagInformation>();

        /// <summary>
        /// Holds the step number within the wizard
        /// </summary>
        int wizardStepNumber = 0;
        /// <summary>
        /// Holds the step number of the configuration of the callable feature
        /// </summary>
        int configurationStepNumber = 0;

        /// <summary>
        /// Flag to start deployment configuration
        /// </summary>
        private bool startDeployConfig = false;

        /// <summary>
        /// Holds the user control for the configuration of the plug-in
        /// </summary>
        public List<object> iPlugInConfig = new List<object>();

        #region Plugin Configuration Source
        /// <summary>
        /// Holds the flag for the startup of the callable plugin configuration screen
        /// </summary>
        public Boolean startConfigurations = false;

        /// <summary>
        /// Holds the index of the loaded control
        /// </summary>
        public int currentLoadedControlIndex = 0;
        /// <summary>
        /// Flag that will indicate if the plugin must be configured
        /// </summary>
        public Boolean configurePlugin = false;

        /// <summary>
        /// Reserved flag; no shown path reads or writes it.
        /// </summary>
        private Boolean onlyDorveren10WorkspaceConfiguration = false;

        /// <summary>
        /// Install record shared by load, deployment and Finish. It is never null after a
        /// successful load, because a missing or unreadable file falls back to an empty instance.
        /// </summary>
        private WorkSpaceApplicationType applicationType = null;
        
        #endregion
        #endregion

        /// <summary>
        /// Initializes the configuration wizard application
        /// </summary>
        public DorverenConfiguration()
        {
            // Controls must exist before the Load event shows the first step.
            InitializeComponent();
        }

      

        /// <summary>
        /// Loads the configuration of the application on the application load event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Dorveren10Configuration_Load(object sender, EventArgs e)
        {
            // A null local farm means the process cannot reach the farm, so the wizard cannot do
            // any work.
            if (SPFarm.Local != null)
            {
                // Shows step 0, the web application list. On the first step there is nothing to go
                // back to and nothing to deploy, so those buttons start disabled.
                LoadUserControl();

                btnBack.Enabled = false;
                btnAction.Enabled = false;

                // Reusing the existing record means a repeat run adds to what an earlier run saved
                // instead of overwriting it with only this run's solutions.
                applicationType = WorkSpaceApplicationType.LoadFromFile( xmlLocation + DORVEREN_ISA_XML);
                if ( applicationType == null )
                {
                    applicationType = new WorkSpaceApplicationType();
                }
            }
            else
            {
                MessageBox.Show("Please check you are running this application as Farm Administrator",
                   "Dorveren Workspace Configuration Wizard",
                   MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Exit alone only closes the message loop after this handler returns. Killing the
                // process ends it at once so nothing further runs against the farm.
                Application.Exit();
                Process.GetCurrentProcess().Kill();
            }
        }

        /// <summary>
        /// Loads the user control on the call from to the wizard
        /// </summary>
        private void LoadUserControl()
        {
            // Shows the control for the current wizardStepNumber. Every failure is logged and
            // shown to the user rather than thrown, so a faulting step leaves the wizard open on
            // the previous screen.
            try
            {
                switch (wizardStepNumber)
                {
                    case 0:
                        lblStep.Text = "Select Sharepoint Web Application";
                        lblStepDescription.Text = "Select the Web application that you have created for the deployment of Dorveren Workspace.";
                        // Returning to step 0 discards any solution selection gathered on a later
                        // step.
                        Helper.Dorveren10DeployedSolutionList.Clear();

                        // The web application list is created once and reused, so the user's
                        // selection survives going back and forward.
                        if (mainPanel.Controls.Contains(ucWebApplicationListing))
                        {
                            ucWebApplicationListing.BringToFront();
                        }
                        else
                        {
                            this.ucWebApplicationListing = new WebApplicationListing();
                            this.ucWebApplicationListing.Dock = DockStyle.Fill;


                            mainPanel.Controls.Add(this.ucWebApplicationListing);
                            ucWebApplicationListing.BringToFront();
                        }
                        break;
                    case 1:
                        lblStep.Text = "Dorveren10 Workspace Solutions";
                        lblStepDescription.Text = "Select the solutions that you want to deploy in Web Application - '" + this.WebApplicationName + "' ";

                        // The solution list is rebuilt every time, because it depends on the web
                        // application picked in step 0.
                        if (mainPanel.Controls.Contains(ucSolutionDeploymentListing))
                        {
                            mainPanel.Controls.Remove(ucSolutionDeploymentListing);
                        }
                        this.ucSolutionDeploymentListing = new SolutionDeploymentListing();
                        this.ucSolutionDeploymentListing.WebApplicationName = this.WebApplicationName;
                        this.ucSolutionDeploymentListing.WebApplicationGuid = this.WebApplicationGuid;
                        this.ucSolutionDeploymentListing.SiteCollectionName = this.SiteCollectionName;
                        this.ucSolutionDeploymentListing.SiteCollectionGuid = this.SiteCollectionGuid;
                        this.ucSolutionDeploymentListing.Dock = DockStyle.Fill;


                        mainPanel.Controls.Add(this.ucSolutionDeploymentListing);
                        ucSolutionDeploymentListing.BringToFront();

                        btnNext.Text = "Next";
                        break;
                    case 2:
                        // Deployment happens here, not in the Next handler. On failure the step
                        // number is rolled back to 1, so the next click on Next retries the
                        // deployment. The record is passed by ref so deployment can record what it
                        // installed.
                        if (ucSolutionDeploymentListing.DeploySolutions(ref applicationType))
                        {
                            lblStep.Text = "Dorveren10 Workspace Solution Deployment Summary";
                            lblStepDescription.Text = "";

                            if (mainPanel.Controls.Contains(ucDeploymentSummary))
                            {
                                mainPanel.Controls.Remove(ucDeploymentSummary);
                            }
                            this.ucDeploymentSummary = new DeploymentSummary();
                            this.ucDeploymentSummary.Dock = DockStyle.Fill;


                            mainPanel.Controls.Add(this.ucDeploymentSummary);
                            ucDeploymentSummary.BringToFront();
                            // Cleared once the summary exists, so a later pass cannot reuse the
                            // list.
                            Helper.Dorveren10DeployedSolutionList.Clear();

                            btnNext.Text = "Finish";
                        }
                        else
                        {
                            btnNext.Text = "Next";
                                wizardStepNumber--;
                        }
                        break;
                    // No shown path moves wizardStepNumber past 2, so this branch only sets the
                    // labels.
                    default:
                        this.lblStep.Text = "Configure Dorveren Workspace Plug-in";
                        this.lblStepDescription.Text = "Provide the information about the deployment of the Dorveren application plug-in. You may need to refer to theapplication integration guide for the details on teh information you must enter here.";  
                        break;
                }
            }
            catch (SqlException ex)
            {
                Cursor = Cursors.Default;

                Logger.WriteLogFile("LoadUserControl", ex.Message, ex.StackTrace);
                var errormessage = "Please ensure that you have used SPFarm account to launch Dorveren Workspace Configuration Wizard.\n\n" + ex.Message + "\n" + ex.StackTrace;
                MessageBox.Show(errormessage, "Dorveren Workspace Configuration Wizard", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                Logger.WriteLogFile("LoadUserControl", ex.Message, ex.StackTrace);
                Cursor = Cursors.Default;
                MessageBox.Show(ex.Message + "\n" + ex.StackTrace, "Dorveren Workspace Configuration Wizard", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Writes each active feature id to the debug log. For every plug-in category feature that
        /// is active, it queues a configuration control. Throws if the plug-in list is null or a
        /// FeatureId is not a valid GUID.
        /// </summary>
        private void ConfigurationDtls()
        {
            foreach (var f in ActiveFeatureIds)
            {
                Logger.WriteLogFile("ConfigurationDtls", "Active Feature ID From UI:" + f.ToString(), "---- Debug ----");
            }

            foreach (DorverenFeature checkFeature in Dorveren10WorkspacePlugInList.Where(o => o.CategoryType == Dorveren10Category.PluginCategory))
            {
                if (ActiveFeatureIds.Contains(new Guid(checkFeature.FeatureId)))
                {
                    Logger.WriteLogFile("ConfigurationDtls", "Added to Deployment Configuration:" + checkFeature.FeatureId, "---- Debug ----");
                    
                    LoadDeploymentConfiguration(checkFeature);
                }
            }
         }

        /// <summary>
        /// Loads the deployment configuration information on the feature that was deployed as part of the Dorveren10 Workspace
        /// deployment - the deployed
        /// </summary>
        /// <param name="checkFeature">Feature checker for the feature that will be configured during deployment</param>
        public void LoadDeploymentConfiguration(DorverenFeature checkFeature)
        {
            try
            {

                // Parsed before the special case, so a malformed id throws here and is only logged
                // by the catch below.
                Guid currentFeatureId = new Guid(checkFeature.FeatureId);
                // This one feature gets a web part configuration control instead of the plug-in
                // form. The comparison is an exact string match, so the id must be in braces and
                // in this letter case.
                if (checkFeature.FeatureId.Equals("{16991d39-cb0e-4f19-928d-b0b2f7f0f2f1}"))
                {
                    WebPartConfiguration wpConfig = new WebPartConfiguration();

                    wpConfig.Dock = DockStyle.Fill;

                    iPlugInConfig.Add(wpConfig);
                    return;
                }

                PluginConfiguration userControlPluginConfiguartion = new PluginConfiguration();
                userControlPluginConfiguartion.SiteCollectionName = SiteCollectionName;

                // Load the information from the property bag information
                var pbi = Helper.GetPropertybagInformation("Dorveren_Workspace_Feature_" + currentFeatureId);
                // Without property bag data there are no defaults, so the form is queued with only
                // the feature name and an information message.
                if (pbi == null)
                {
                    userControlPluginConfiguartion.Dock = DockStyle.Fill;
                    userControlPluginConfiguartion.PluginFeatureName = checkFeature.FeatureName;
                    userControlPluginConfiguartion.OperationMessage = "Information: No Property Bag setting matching the Feature Id was found";
                    
                    iPlugInConfig.Add(userControlPluginConfiguartion);
                    return;
                }
                // An existing deployment list entry means the feature was configured before, so
                // its saved values take precedence over the property bag defaults.
                var pla = Helper.GetDeploymentmentListDetails(SiteCollectionName, pbi.DefaultSite, pbi.Logicalid);

                if (pla != null)
                {
                    pla.FeatureId = currentFeatureId;

                    userControlPluginConfiguartion.PluginFeatureId = pla.FeatureId;
                    userControlPluginConfiguartion.PluginFeatureName = checkFeature.FeatureName;
                    userControlPluginConfiguartion.Title = pla.Title;
                    userControlPluginConfiguartion.SiteUrl = pla.SiteUrl;
                    userControlPluginConfiguartion.HostName = pla.HostName;
                    userControlPluginConfiguartion.Port = pla.Port;
                    userControlPluginConfiguartion.ApplicationVersion = pla.ApplicationVersion;
                    userControlPluginConfiguartion.DefaultTenant = pla.DefaultTenant;
                    userControlPluginConfiguartion.Context = pla.Context;
                    userControlPluginConfiguartion.LogicalId = pla.LogicalId;
                    userControlPluginConfiguartion.UseHttps = pla.UseHttps;                    
                }
                else
                {
                    // This is the first time the feature is deployed: 

                    userControlPluginConfiguartion.PluginFeatureId = new Guid(checkFeature.FeatureId);
                    userControlPluginConfiguartion.PluginFeatureName = checkFeature.FeatureName;
                    userControlPluginConfiguartion.Title = pbi.Title;
                    userControlPluginConfiguartion.SiteUrl = SiteCollectionName + pbi.DefaultSite;
                    userControlPluginConfiguartion.LogicalId = pbi.Logicalid + ".1";
                    userControlPluginConfiguartion.DefaultTenant = pbi.DefaultTenant;
                    userControlPluginConfiguartion.Context = string.Empty;
                }

                // The property bag logical id is always kept as the default, whichever branch
                // filled the form.
                userControlPluginConfiguartion.DefaultLogicalId = pbi.Logicalid;
                userControlPluginConfiguartion.Dock = DockStyle.Fill;
                iPlugInConfig.Add(userControlPluginConfiguartion);
            }
            catch (Exception ex)
            {

                // Errors are only logged, so a failing feature just has no configuration control
                // in iPlugInConfig.
                Logger.WriteLogFile("LoadDeploymentConfiguration", ex.Message, ex.StackTrace);
            }
        }

        /// <summary>
        /// Same hard exit as the load failure, so nothing saves the install record.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            Application.Exit();
            Process.GetCurrentProcess().Kill();
        }

        /// <summary>
        /// Only moves the plug-in configuration counters; the main wizard step is unchanged.
        /// </summary>
        private void btnSkip_Click(object sender, EventArgs e)
        {
            if (startDeployConfig)
            {
                LastAction = CurrentAction;
                CurrentAction = ProgressAction.Next;
                configurationStepNumber++;
            }
        }

        private void btnAction_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Step 0 moves forward only once a web application is selected. Step 1 goes to 2, which
        /// triggers deployment inside LoadUserControl. Step 2 is Finish.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            btnAction.Enabled = false;
            btnBack.Enabled = false;
            btnNext.Enabled = true;
            switch (wizardStepNumber)
            {
                case 0:
                    if (string.IsNullOrEmpty(ucWebApplicationListing.WebApplicationName))
                    {
                        this.Cursor = Cursors.Default;
                        return;
                    }

                    this.WebApplicationName = ucWebApplicationListing.WebApplicationName;
                    this.WebApplicationGuid = ucWebApplicationListing.WebApplicationNameGuid;
                    btnBack.Enabled = true;
                    this.wizardStepNumber++;
                    LoadUserControl();
                    // Shows Deploy only when the solution list reports its control as visible.
                    if (!ucSolutionDeploymentListing.ControlVisible)
                    {

                        btnAction.Enabled = false;
                        btnAction.Update();
                    }
                    else
                        btnAction.Enabled = true;
                    btnNext.Enabled = true;
                    btnBack.Enabled = true;
                    break;
                case 1:
                    if (string.IsNullOrEmpty(ucSolutionDeploymentListing.WebApplicationName))
                    {
                        btnNext.Enabled = false;
                        btnBack.Enabled = true;
                        this.Cursor = Cursors.Default;
                        return;
                    }
                    wizardStepNumber++;
                    LoadUserControl();

                    btnAction.Enabled = true;
                    btnNext.Visible = true;
                    btnBack.Enabled = true;
                    // Reads back the GUID from the solution list control after deployment.
                    this.WebApplicationGuid = ucSolutionDeploymentListing.WebApplicationGuid;
                    btnNext.Enabled = true;
                    btnAction.Enabled = false;
                    break;
                case 2:
                    // Save the ISA so that in the case of an uninstallation we know what needs to be uninstalled
                    try
                    {
                        // The record is saved only on Finish. Exit skips it, and a failed save is
                        // just logged, so the uninstall information may be missing.
                        applicationType.SaveToFile( xmlLocation + DORVEREN_ISA_XML);
                    }
                    catch (Exception ex)
                    { 
                        Logger.WriteLogFile("ISA: SaveToFile", ex.Message, ex.StackTrace);
                    }
                    // The user has clicked the finish button
                    Application.Exit();
                    Process.GetCurrentProcess().Kill();
                    break;
            }
            // Runs only when the handler did not return early; step 2 never reaches it, because
            // the process is killed first.
            if (startDeployConfig)
            {
                LastAction = CurrentAction;
                CurrentAction = ProgressAction.Next;
                configurationStepNumber++;
            }
            this.Cursor = Cursors.Default;
            
        }

        /// <summary>
        /// Moves back one step, but not from step 0 and not while plug-in configuration is in
        /// progress. Leaving step 1 reaches the first step, so Previous is disabled there.
        /// </summary>
        private void btnBack_Click(object sender, EventArgs e)
        {
            btnNext.Enabled = true;
            btnAction.Enabled = false;
            if (wizardStepNumber != 0)
            {
                if (!startDeployConfig)
                {
                    if (wizardStepNumber == 1)
                    {
                        btnBack.Enabled = false;
                    }
                    else
                    {
                        btnBack.Enabled = true;
                    }
                    wizardStepNumber--;

                    LoadUserControl();
                }
            }
        }
    }
}
