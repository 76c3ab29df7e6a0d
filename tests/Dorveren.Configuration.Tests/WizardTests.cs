/*
 * Drives the configuration wizard form and its user controls on the in-memory farm, without input
 * from a user. The helpers read private fields by name through reflection, raise Click and Load by
 * calling the protected OnClick and OnLoad, and pump the message queue after each click. One test
 * steps through the whole wizard to deploy a solution. Others use the feature page directly to
 * activate a feature and update the inventory, and call Helper's deployment-list methods, clearing
 * its static list so later tests start empty.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Dorveren.Configuration.classes;
using Dorveren.Configuration.Usercontrols;
using Dorveren.ElmeRio.ISA;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using Xunit;

namespace Dorveren.Configuration.Tests
{
    /// <summary>Drives the configuration wizard and its pages (under Xvfb) on the in-memory farm.</summary>
    public class WizardTests
    {
        private static T Field<T>(object owner, string name)
        {
            // Finds public or non-public instance fields by name; a name that doesn't exist leaves
            // GetField with null, and the GetValue call then throws.
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(owner);
        }

        private static void Click(object owner, string button)
        {
            // OnClick raises the button's Click event just as a user click would, and DoEvents
            // then processes the messages the handler queued.
            typeof(Button).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Field<Button>(owner, button), new object[] { EventArgs.Empty });
            Application.DoEvents();
        }

        private static SPWebApplication NewWebApplication()
        {
            string name = Guid.NewGuid().ToString("N");
            // A unique name and host keep each test's web application apart on the shared farm.
            return new SPWebApplication("Workspace - " + name, new Uri("http://wizard" + name + "/"));
        }

        /// <summary>
        /// Deploys the solution of the file and installs in it a Workspace feature of the id and display name, as the
        /// installation registers one (its farm property).
        /// </summary>
        private static void InstallWorkspaceFeature(string solutionFile, Guid featureId, string displayName)
        {
            SPSolution solution = SPFarm.Local.Solutions.Add(solutionFile);
            solution.Deploy(DateTime.Now, true, true);
            // The definition is site-scoped and tied to the deployed solution through SolutionId.
            SPFarm.Local.FeatureDefinitions.Add(new SPFeatureDefinition(featureId, displayName, SPFeatureScope.Site, null, null) { SolutionId = solution.SolutionId });
            // The value is a pipe-separated record under a key built from the feature id; the
            // wizard's feature page reads it.
            SPFarm.Local.Properties["Dorveren_Workspace_Feature_" + featureId] = featureId + "|Workspace|" + displayName + "|The workspace|MainCategory|/|lid://dorveren.workspace|dorveren";
        }

        private static void Load(UserControl control)
        {
            // Raises Load without putting the control on a shown form.
            typeof(UserControl).GetMethod("OnLoad", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
        }

        [Fact]
        public void TheWizardListsTheInstalledWebApplicationAndDeploysTheInstalledSolutionToIt()
        {
            // The farm as the installation leaves it, as the host the README starts the wizard through provisions it.
            SPWebApplication webApp = global::CompanyOn.Host.Program.ProvisionFarm().WebApplication;
            SPSolution solution = SPFarm.Local.Solutions.Single(s => s.Name == "dorveren.companyon.wsp");
            // The form is shown and the queue pumped so its controls are created and loaded before
            // they are read.
            Form wizard = new DorverenConfiguration();
            wizard.Show();
            Application.DoEvents();

            ComboBox webApps = Field<ComboBox>(Field<WebApplicationListing>(wizard, "ucWebApplicationListing"), "cmbWebApplication");
            Assert.Contains(webApps.Items.Cast<DorverenWebApplicationItem>(), i => i.WebApplicationName == webApp.Name);
            webApps.SelectedItem = webApps.Items.Cast<DorverenWebApplicationItem>().Single(i => i.WebApplicationGuid == webApp.Id);

            // The assertions expect Next to move on to the solutions step, Back to return to the
            // web application step, and Skip to leave the wizard on the solutions step.
            Click(wizard, "btnNext");
            Assert.Equal("Dorveren10 Workspace Solutions", Field<Label>(wizard, "lblStep").Text);
            Click(wizard, "btnBack");
            Assert.Equal("Select Sharepoint Web Application", Field<Label>(wizard, "lblStep").Text);
            Click(wizard, "btnNext");
            Click(wizard, "btnSkip");
            Assert.Equal("Dorveren10 Workspace Solutions", Field<Label>(wizard, "lblStep").Text);

            TreeView solutions = Field<TreeView>(Field<SolutionDeploymentListing>(wizard, "ucSolutionDeploymentListing"), "treeFeatures");
            // Checking the solution's node in the tree is what picks it for deployment when Next
            // is clicked.
            solutions.Nodes.Cast<TreeNode>().Single(n => n.Text == solution.Name).Checked = true;
            Click(wizard, "btnNext");

            // Once deployment is done the Next button reads "Finish", and the summary reports the
            // solution as Deployed.
            Assert.Equal("Finish", Field<Button>(wizard, "btnNext").Text);
            Assert.Contains(webApp, solution.DeployedWebApplications);
            ListView summary = Field<ListView>(Field<DeploymentSummary>(wizard, "ucDeploymentSummary"), "lvSummary");
            ListViewItem row = summary.Items.Cast<ListViewItem>().Single(i => i.Text == solution.Name);
            Assert.Equal("Deployed", row.SubItems[1].Text);
            wizard.Dispose();
        }

        [Fact]
        public void TheFeaturePageActivatesACheckedFeatureOnTheChosenSiteCollectionAndRecordsIt()
        {
            SPWebApplication webApp = NewWebApplication();
            SPSite site = webApp.Sites.Add("/", "owner", "owner@example.com");
            Guid featureId = Guid.NewGuid();
            InstallWorkspaceFeature(typeof(WizardTests).Assembly.Location, featureId, "Dorveren Workspace");

            SiteCollectionListing sites = new SiteCollectionListing { WebApplicationGuid = webApp.Id };
            // CreateControl makes the control's handle before Load fills its list from the web
            // application.
            sites.CreateControl();
            Load(sites);
            Assert.Equal(new[] { site.Url }, sites.SiteCollectionList.Select(s => s.SiteCollectionName));

            SiteCollectionFeatureListing features = new SiteCollectionFeatureListing { WebApplicationGuid = webApp.Id, SiteCollectionName = site.Url, SiteCollectionGuid = site.ID };
            Load(features);
            Field<TreeView>(features, "treeFeatures").Nodes.Cast<TreeNode>().Single(n => n.Text == "Dorveren Workspace").Checked = true;
            WorkSpaceApplicationType inventory = new WorkSpaceApplicationType();

            // The assertion expects "000" from a save that succeeds.
            Assert.Equal("000", features.saveInformation(ref inventory));

            // A new SPSite is opened by id so the check reads the activated feature back from the
            // farm.
            Assert.NotNull(new SPSite(site.ID).Features[featureId]);
            SiteCollectionTypeSiteCollection recorded = inventory.SiteCollections.Single(s => s.SiteCollectionName == site.Url);
            // The inventory keeps the feature id in "B" form, with braces around it.
            Assert.Equal(featureId.ToString("B"), recorded.Features.Single().FeatureGUID);
        }

        [Fact]
        public void SavingTheFeaturePageDropsARecordedSiteCollectionThatIsGoneFromTheFarm()
        {
            SPWebApplication webApp = NewWebApplication();
            SPSite site = webApp.Sites.Add("/", "owner", "owner@example.com");
            Guid featureId = Guid.NewGuid();
            InstallWorkspaceFeature(typeof(SiteCollectionFeatureListing).Assembly.Location, featureId, "Workspace " + featureId);
            SiteCollectionFeatureListing features = new SiteCollectionFeatureListing { WebApplicationGuid = webApp.Id, SiteCollectionName = site.Url, SiteCollectionGuid = site.ID };
            Load(features);
            Field<TreeView>(features, "treeFeatures").Nodes.Cast<TreeNode>().Single(n => n.Text == "Workspace " + featureId).Checked = true;
            WorkSpaceApplicationType inventory = new WorkSpaceApplicationType();
            // A recorded site collection that no longer exists in the farm; the save is expected
            // to drop it and leave only the real one.
            inventory.SiteCollections.Add(new SiteCollectionTypeSiteCollection { SiteCollectionName = "http://gone.example/sites/old" });

            Assert.Equal("000", features.saveInformation(ref inventory));

            Assert.Equal(new[] { site.Url }, inventory.SiteCollections.Select(s => s == null ? null : s.SiteCollectionName));
        }

        [Fact]
        public void ADeploymentRowWithoutASiteLookupNeitherStopsTheSaveNorHidesTheSavedRow()
        {
            SPSite site = global::CompanyOn.Host.Program.CreateWorkspace("/sites/deployments" + Guid.NewGuid().ToString("N"));
            SPWeb sales = site.RootWeb.Webs.Add("sales", "Sales", "", 1033, "STS#0", false, false);
            // A deployment row with no site lookup set, which AddToDeploymentList must get past.
            SPListItem loose = site.RootWeb.Lists[global::Dorveren.CompanyOn.Core.Constants.ApplicationDeploymentListName].Items.Add();
            loose["Title"] = "Another application";
            loose["Logical_x0020_ID"] = "lid://dorveren.other.1";
            loose.Update();
            // The deployment list is static, so it is cleared before the test and again after
            // AddToDeploymentList, leaving no entries behind for other tests.
            Helper.Dorveren10DeploymentList.Clear();
            Helper.Dorveren10DeploymentList.Add(new DeploymentDetails { FeatureId = Guid.NewGuid(), Title = "Sales", LogicalId = "lid://dorveren.xa.1", SiteUrl = sales.Url, ApplicationVersion = "9.1", HostName = "erp", Port = "80" });

            // The assertion expects an empty result, meaning the loose row didn't stop the save.
            Assert.Empty(Helper.AddToDeploymentList(site.Url));
            Helper.Dorveren10DeploymentList.Clear();

            // The saved row is found again by site URL, subsite name and logical id prefix, and
            // still carries its host name.
            Assert.Equal("erp", Helper.GetDeploymentmentListDetails(site.Url, "sales", "lid://dorveren.xa").HostName);
        }
    }
}
