// Stand-in for SharePoint's server object model (Microsoft.SharePoint.dll, namespace
// Microsoft.SharePoint.Administration): the farm, its web applications and their property bags, kept
// in memory, and the trace and event severities of SharePoint's logs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.SharePoint.Administration
{
    public enum TraceSeverity
    {
        None = 0,
        Unexpected = 10,
        Monitorable = 15,
        High = 20,
        Medium = 50,
        Verbose = 100,
        VerboseEx = 200
    }

    public enum EventSeverity
    {
        None = 0,
        ErrorCritical = 30,
        Error = 40,
        Warning = 50,
        Information = 80,
        Verbose = 100
    }

    public class SPFarm
    {
        private static readonly SPFarm local = new SPFarm();

        public static SPFarm Local => local;

        public Hashtable Properties { get; } = new Hashtable();
        public SPFeatureDefinitionCollection FeatureDefinitions { get; } = new SPFeatureDefinitionCollection();
        public List<SPSolution> Solutions { get; } = new List<SPSolution>();
        public List<SPWebApplication> WebApplications { get; } = new List<SPWebApplication>();
        internal List<SPSite> AllSites { get; } = new List<SPSite>();

        public void Update()
        {
        }
    }

    public class SPWebApplication
    {
        /// <summary>A web application of the in-memory farm, serving the given root URL.</summary>
        public SPWebApplication(string name, Uri url)
        {
            Name = name;
            Url = url;
            Id = Guid.NewGuid();
            Sites = new SPSiteCollection(this);
            SPFarm.Local.WebApplications.Add(this);
        }

        public Guid Id { get; private set; }
        public string Name { get; private set; }
        public Uri Url { get; private set; }
        public SPFarm Farm => SPFarm.Local;
        public Hashtable Properties { get; } = new Hashtable();
        public SPSiteCollection Sites { get; private set; }

        public static SPWebApplication Lookup(Uri requestUri)
        {
            return SPFarm.Local.WebApplications.FirstOrDefault(w => w.Url.IsBaseOf(requestUri))
                   ?? throw new ArgumentException("No web application serves " + requestUri);
        }

        public void Update()
        {
        }
    }

    public class SPSiteCollection : IEnumerable
    {
        private readonly SPWebApplication webApplication;

        internal SPSiteCollection(SPWebApplication webApplication)
        {
            this.webApplication = webApplication;
        }

        private IEnumerable<SPSite> Sites => SPFarm.Local.AllSites.Where(s => s.WebApplication == webApplication);

        public int Count => Sites.Count();

        /// <summary>Creates a site collection at the server-relative URL, with the owner as its site administrator.</summary>
        public SPSite Add(string siteUrl, string ownerLogin, string ownerEmail)
        {
            string url = new Uri(webApplication.Url, siteUrl).ToString();
            if (Sites.Any(s => s.Url.Equals(url.TrimEnd('/'), StringComparison.OrdinalIgnoreCase)))
            {
                throw new SPException("Another site already exists at " + url + ".");
            }
            var site = new SPSite(webApplication, url, new SPUser(ownerLogin, ownerLogin, true));
            SPFarm.Local.AllSites.Add(site);
            return site;
        }

        public IEnumerator GetEnumerator()
        {
            return Sites.ToList().GetEnumerator();
        }
    }

    public enum SPSolutionDeploymentState
    {
        NotDeployed,
        GloballyDeployed,
        WebApplicationDeployed,
        GloballyAndWebApplicationDeployed
    }

    /// <summary>A solution package added to the farm.</summary>
    public class SPSolution
    {
        public SPSolution(string name, Guid solutionId)
        {
            Name = name;
            SolutionId = solutionId;
        }

        public string Name { get; private set; }
        public Guid SolutionId { get; private set; }
        public SPSolutionDeploymentState DeploymentState { get; set; }
        public List<SPWebApplication> DeployedWebApplications { get; } = new List<SPWebApplication>();
    }
}
