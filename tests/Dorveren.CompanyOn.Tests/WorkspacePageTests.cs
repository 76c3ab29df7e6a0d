/*
 * Tests for the workspace master page and navigation controls, using small subclasses to reach
 * their protected load and build methods. One test loads the master page with no current user. The
 * other puts two nodes on a workspace's top bar, then checks that both the workspace navigation
 * and the top navigation controls list the nodes in order and mark the current site. Dispose
 * clears SPContext.Current, which each test points at a root web.
 */
using System;
using System.Linq;
using Dorveren.CompanyOn.Core;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Navigation;
using Xunit;

namespace Dorveren.CompanyOn.Tests
{
    public class WorkspacePageTests : IDisposable
    {
        public void Dispose()
        {
            SPContext.Current = null;
        }

        private class Master : DorverenMaster
        {
            public void Load()
            {
                OnLoad(EventArgs.Empty);
            }
        }

        private class WorkspaceNavigation : WorkspaceNavigationUserControl
        {
            public TopNavInfo Build()
            {
                // The base build takes an argument here and is given null; its result is checked
                // the same way as the parameterless build below.
                return BuildSiteInfo(null);
            }
        }

        private class TopNavigation : TopNavigationUserControl
        {
            public TopNavInfo Build()
            {
                return BuildSiteInfo();
            }
        }

        [Fact]
        public void AnAnonymousVisitorGetsThePage()
        {
            SPSite site = CompanyOnFeatureTests.NewWorkspace();
            // Clearing the current user before the context is captured makes the page load see an
            // anonymous visitor.
            site.RootWeb.CurrentUser = null;
            SPContext.Current = SPContext.GetContext(site.RootWeb);

            Assert.Null(Record.Exception(() => new Master().Load()));
        }

        [Fact]
        public void TheNavigationShowsEverySiteCollectionAndMarksTheCurrentOne()
        {
            SPSite site = CompanyOnFeatureTests.NewWorkspace();
            SPSite other = CompanyOnFeatureTests.NewWorkspace();
            SPNavigationNodeCollection bar = site.RootWeb.Navigation.TopNavigationBar;
            bar.AddAsLast(new SPNavigationNode("Other workspace", other.ServerRelativeUrl, false));
            bar.AddAsLast(new SPNavigationNode("This workspace", site.ServerRelativeUrl, false));
            SPContext.Current = SPContext.GetContext(site.RootWeb);

            foreach (TopNavInfo navigation in new[] { new WorkspaceNavigation().Build(), new TopNavigation().Build() })
            {
                // Only titles ending in " workspace" are compared, so any other nodes the controls
                // list are ignored.
                Assert.Equal(new[] { "Other workspace", "This workspace" }, navigation.NavInfos.Select(n => n.Title).Where(t => t.EndsWith(" workspace")));
                Assert.Equal("This workspace", navigation.CurrentSiteName);
            }
        }
    }
}
