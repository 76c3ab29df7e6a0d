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
        public SPSolutionCollection Solutions { get; } = new SPSolutionCollection();
        public SPServiceCollection Services { get; } = new SPServiceCollection();
        public List<SPWebApplication> WebApplications { get; } = new List<SPWebApplication>();
        internal List<SPSite> AllSites { get; } = new List<SPSite>();

        public void Update()
        {
        }
    }

    public partial class SPWebApplication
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
        public bool UseClaimsAuthentication { get; set; }
        /// <summary>The IIS settings of each zone; the Default zone is always there.</summary>
        public Dictionary<SPUrlZone, SPIisSettings> IisSettings { get; } = new Dictionary<SPUrlZone, SPIisSettings> { { SPUrlZone.Default, new SPIisSettings() } };

        /// <summary>The URL the web application answers at in the zone.</summary>
        public Uri GetResponseUri(SPUrlZone zone)
        {
            return Url;
        }
        /// <summary>True for Central Administration's web application, which SPWebService.AdministrationService lists.</summary>
        public bool IsAdministrationWebApplication { get; set; }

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

        /// <summary>The site collection at the URL, absolute or relative to the web application.</summary>
        public SPSite this[string url] =>
            Sites.FirstOrDefault(s => s.Url.Equals(new Uri(webApplication.Url, url).ToString().TrimEnd('/'), StringComparison.OrdinalIgnoreCase))
            ?? throw new ArgumentException("No site collection is at " + url + ".");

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
        GloballyAndWebApplicationDeployed,
        GlobalDeployed = GloballyDeployed,
        GlobalAndWebApplicationDeployed = GloballyAndWebApplicationDeployed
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
        public Guid Id => SolutionId;
        public bool Added { get; internal set; }
        public bool Deployed => DeploymentState != SPSolutionDeploymentState.NotDeployed;
        /// <summary>Deploy and retract run at once here, so no timer job is ever pending.</summary>
        public bool JobExists => false;
        public bool ContainsWebApplicationResource { get; set; }

        /// <summary>Replaces the deployed package with the one at the path; the deployment stays as it is.</summary>
        public void Upgrade(string wspPath)
        {
            if (!System.IO.File.Exists(wspPath))
            {
                throw new System.IO.FileNotFoundException("The solution file was not found.", wspPath);
            }
        }

        public void Deploy(DateTime jobTime, bool globalInstallWPPackDlls, bool force)
        {
            DeploymentState = SPSolutionDeploymentState.GloballyDeployed;
        }

        public void Deploy(DateTime jobTime, bool globalInstallWPPackDlls, ICollection<SPWebApplication> webApplications, bool force)
        {
            DeployedWebApplications.AddRange(webApplications.Where(w => w != null && !DeployedWebApplications.Contains(w)));
            DeploymentState = SPSolutionDeploymentState.WebApplicationDeployed;
        }

        public void Retract(DateTime jobTime)
        {
            DeployedWebApplications.Clear();
            DeploymentState = SPSolutionDeploymentState.NotDeployed;
        }

        public void Retract(DateTime jobTime, ICollection<SPWebApplication> webApplications)
        {
            DeployedWebApplications.RemoveAll(webApplications.Contains);
            if (DeployedWebApplications.Count == 0)
            {
                DeploymentState = SPSolutionDeploymentState.NotDeployed;
            }
        }
    }
}
