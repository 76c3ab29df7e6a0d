// Stand-in for SharePoint's server object model (Microsoft.SharePoint.dll, namespace
// Microsoft.SharePoint.Administration): the farm's solution store and its web services, kept in memory.
// A solution's timer jobs (deploy, retract) run at once, so no job is ever left pending.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Microsoft.SharePoint.Administration
{
    /// <summary>The farm's solution store: solutions added from .wsp files, found by their id.</summary>
    public class SPSolutionCollection : List<SPSolution>
    {
        public SPSolution this[Guid id] => this.FirstOrDefault(s => s.SolutionId == id);

        /// <summary>Adds the solution package at the path, under its file name in lower case.</summary>
        public SPSolution Add(string wspPath)
        {
            if (!File.Exists(wspPath))
            {
                throw new FileNotFoundException("The solution file was not found.", wspPath);
            }
            string name = Path.GetFileName(wspPath).ToLowerInvariant();
            if (this.Any(s => s.Name == name))
            {
                throw new SPException("A solution with the same name \"" + name + "\" already exists in the solution store.");
            }
            var solution = new SPSolution(name, Guid.NewGuid()) { Added = true };
            Add(solution);
            return solution;
        }

        /// <summary>Removes a solution; a deployed one must be retracted first.</summary>
        public void Remove(Guid id)
        {
            SPSolution solution = this[id] ?? throw new ArgumentException("No solution with id " + id + " is in the solution store.");
            if (solution.Deployed)
            {
                throw new SPException("The solution \"" + solution.Name + "\" is deployed; retract it before removing it.");
            }
            Remove(solution);
            solution.Added = false;
        }
    }

    /// <summary>The web application service: the content web applications of the farm, or Central Administration's.</summary>
    public partial class SPWebService
    {
        private readonly bool administration;

        private SPWebService(bool administration)
        {
            this.administration = administration;
        }

        public static SPWebService ContentService { get; } = new SPWebService(false);
        public static SPWebService AdministrationService { get; } = new SPWebService(true);

        public SPWebApplicationCollection WebApplications =>
            new SPWebApplicationCollection(SPFarm.Local.WebApplications.Where(w => w.IsAdministrationWebApplication == administration));
    }

    public class SPWebApplicationCollection : List<SPWebApplication>
    {
        internal SPWebApplicationCollection(IEnumerable<SPWebApplication> webApplications) : base(webApplications)
        {
        }

        public SPWebApplication this[Guid id] => this.FirstOrDefault(w => w.Id == id);
        public SPWebApplication this[string name] => this.FirstOrDefault(w => w.Name == name);
    }

    /// <summary>The farm's services; the web application service stands under the empty name.</summary>
    public partial class SPServiceCollection
    {
        public T GetValue<T>(string name) where T : class
        {
            return string.IsNullOrEmpty(name) && typeof(T) == typeof(SPWebService) ? SPWebService.ContentService as T : null;
        }
    }
}
