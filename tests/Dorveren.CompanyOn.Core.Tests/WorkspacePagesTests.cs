using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Dorveren.CompanyOn.Core.Impl;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint.Navigation;
using Xunit;

namespace Dorveren.CompanyOn.Core.Tests
{
    public class WorkspacePagesTests : IDisposable
    {
        private readonly SPSite site;

        public WorkspacePagesTests()
        {
            SPWebApplication webApplication = SPFarm.Local.WebApplications.FirstOrDefault() ?? new SPWebApplication("SharePoint - 80", new Uri("http://localhost/"));
            site = webApplication.Sites.Add("/sites/p" + Guid.NewGuid().ToString("N"), @"WORKSPACE\administrator", "administrator@workspace.example");
            SPContext.Current = SPContext.GetContext(site.RootWeb);
        }

        public void Dispose()
        {
            SPContext.Current = null;
        }

        private class NewPage : NewWorkspacePage
        {
            public void Check(SPFolder folder, string fileName)
            {
                CheckIfFileExists(folder, fileName);
            }
        }

        [Fact]
        public void SavingTheNavigationKeepsTheNodesOfTheKnownApplicationsInTheirNewOrder()
        {
            SPNavigationNodeCollection bar = site.RootWeb.Navigation.TopNavigationBar;
            bar.AddAsLast(new SPNavigationNode("Apps", site.ServerRelativeUrl + "/apps", false));
            bar.AddAsLast(new SPNavigationNode("Reports", site.ServerRelativeUrl + "/reports", false));
            var settings = new CustomUISettings
            {
                applications = new List<Applicaiton>
                {
                    new Applicaiton { Title = "Reports", Url = site.ServerRelativeUrl + "/reports" },
                    new Applicaiton { Title = "Removed", Url = site.ServerRelativeUrl + "/removed" },
                    new Applicaiton { Title = "Apps", Url = site.ServerRelativeUrl + "/apps" },
                },
            };

            new UICustomizationImpl().SaveNavigationItems(settings);

            Assert.Equal(new[] { "Reports", "Apps" }, site.RootWeb.Navigation.TopNavigationBar.Cast<SPNavigationNode>().Select(n => n.Title));
        }

        private class Manager : ScriptManager
        {
            public void Start()
            {
                OnInit(EventArgs.Empty);
            }
        }

        private class CustomizePage : CustomizeWorkspaceUserInterface
        {
            public string Load()
            {
                var manager = new Manager();
                Controls.Add(manager);
                manager.Start();
                OnLoad(EventArgs.Empty);
                var form = new HtmlForm();
                Controls.Add(form);
                var html = new StringWriter();
                form.RenderControl(new HtmlTextWriter(html));
                return html.ToString();
            }
        }

        [Fact]
        public void TheCustomizationPageListsTheSitesOfTheNavigationBesideAnExternalLink()
        {
            SPNavigationNodeCollection bar = site.RootWeb.Navigation.TopNavigationBar;
            bar.AddAsLast(new SPNavigationNode("Example", "http://www.example.com/", true));
            bar.AddAsLast(new SPNavigationNode("Workspace", site.ServerRelativeUrl, false));

            string html = new CustomizePage().Load();

            Assert.Contains("\"applications\":{\"info\":[{\"Title\":\"Workspace\"", html);
        }

        [Fact]
        public void ANewPageNamedAsAnExistingOneInOtherLetterCaseIsRefused()
        {
            SPList pages = site.RootWeb.Lists[site.RootWeb.Lists.Add("Workspace Pages", "", SPListTemplateType.DocumentLibrary)];
            pages.RootFolder.Files.Add("Home.aspx", Encoding.UTF8.GetBytes("<html/>"), true);

            Assert.Throws<CompanyOnException>(() => new NewPage().Check(pages.RootFolder, "home.aspx"));
        }

        [Fact]
        public void TheLogicalIdPrefixRightAfterTheQuestionMarkEndsAtTheNextParameter()
        {
            string prefix;

            Assert.True(new ContextHelpHandler().CheckIfLogicalIdExists("/_layouts/Dorveren.CompanyOn/ASP/Help.aspx?logicalIdPrefix=lid://dorveren.xm&view=Home", out prefix));
            Assert.Equal("lid://dorveren.xm", prefix);
        }

        [Fact]
        public void NoScriptBlockIsLeftOpenWhenTheSiteCannotBeRead()
        {
            SPContext.Current = null;
            var html = new StringWriter();

            new CompanyOnConfigurationInclude().RenderControl(new HtmlTextWriter(html));

            Assert.DoesNotContain("<script", html.ToString());
        }
    }
}
