/*
 * Defines a command-line job that makes sure a project, and optionally a report catalog inside it,
 * exist in a named repository. The framework requires the repository name, user, password and
 * project arguments and accepts the catalog as optional. ExecuteImpl starts an application
 * instance, looks up the repository store and logs on. It then fetches or adds the project and,
 * when a catalog name was given, fetches or adds a collaborative catalog in the project's
 * reporting subsystem. Each outcome, including a thrown exception, is reported by setting
 * base.Result instead of throwing.
 */
using ZalneZa.ApplicationStudio.AdminTools.Arguments;
using QuateTo.Tools.CliTools;
using QuateTo.Tools.CliTools.Common;
using QuateTo.Tools.CliTools.Help;
using QuateTo.Tools.CliTools.Jobs;
using AlnoLix.ObjectModel;
using EvroLix.Application;
using EltaNor.Common;
using EltaNor.ObjectModel;
using System;
using System.Collections.Generic;

namespace ZalneZa.ApplicationStudio.AdminTools.Jobs
{
    /// <summary>
    /// Represents a job to create project and/or report catalog.
    /// </summary>
    internal class CreateProjectCatalogJob : Job
    {
        /// <summary>
        /// The Job id.
        /// </summary>
        public static JobId ID = JobId.Create("Create-ProjectCatalog");

        /// <summary>
        /// Initializes the constant data.
        /// </summary>
        private static string[] _altNames = { "createprojectcatalog", "create-project-catalog" };

        /// <summary>
        /// The JobId.
        /// </summary>
        public override JobId Id
        {
            get { return ID; }
        }

        /// <summary>
        /// Extra names under which the framework also matches this job, besides its ID.
        /// </summary>
        protected override IEnumerable<string> AlternateNames
        {
            get
            {
                return _altNames;
            }
        }

        /// <summary>
        /// The mandatory arguments.
        /// </summary>
        protected override IEnumerable<ArgId> MandatoryArgs
        {
            get
            {
                // ExecuteImpl reads these four with the single-argument GetValue or GetArgument
                // and no fallback value.
                return new ArgId[] { RepositoryNameArg.ID, RepositoryUserArg.ID, RepositoryPasswordArg.ID, RepositoryProjectArg.ID };
            }
        }

        /// <summary>
        /// The optional arguments.
        /// </summary>
        protected override IEnumerable<ArgId> OptionalArgs
        {
            get
            {
                // ExecuteImpl reads the catalog with a null default and skips catalog creation
                // when it stays null.
                return new ArgId[] { RepositoryCatalogArg.ID };
            }
        }

        /// <summary>
        /// The description.
        /// </summary>
        public override string HelpDescription
        {
            get
            {
                return "Creates a project and/or catalog in the given repository.";
            }
        }

        /// <summary>
        /// The group id.
        /// </summary>
        public override GroupId Group
        {
            get
            {
                return KnownIds.AllGroup;
            }
        }

        /// <summary>
        /// The implementation of the Job.
        /// </summary>
        protected override void ExecuteImpl()
        {
            try
            {
                string repository = base.GetValue(RepositoryNameArg.ID);
                string newProject = base.GetValue(RepositoryProjectArg.ID);
                // With null as the default, a missing catalog argument yields null, which later
                // selects the project-only branch.
                string newCatalog = base.GetValue(RepositoryCatalogArg.ID, null);
                string logonUser = base.GetValue(RepositoryUserArg.ID);
                // The password comes from the argument object's Password property, not from
                // GetValue; the cast assumes a RepositoryPasswordArg is stored under this ID.
                string logonPassword = (base.GetArgument(RepositoryPasswordArg.ID) as RepositoryPasswordArg).Password;

                // The constructor shall be called in the main thread!
                OVApplication application = new OVApplication(ApplicationType.Miscellaneous, IntPtr.Zero);
                application.HideSplashScreen();
                // Messages are switched off so the application does not display them during this
                // command-line run.
                application.Context.Messages.ShowMessages = false;

                // The null check below handles a repository name with no matching store.
                ICommonObjectStore repositoryStore = application.Context.CommonObjectStores[repository];

                if (repositoryStore == null)
                {
                    base.Result = new FailureResult("Repository {0} not found.", repository);
                    return;
                }

                // A null connection counts as a failed login, and the job stops before it touches
                // any project.
                ICOSConnection repositoryConnection = repositoryStore.Logon(logonUser, logonPassword);

                if (repositoryConnection == null)
                {
                    base.Result = new FailureResult("Failed to login to repository {0}.", repository);
                    return;
                }

                // Fetch-or-add: an existing project is reused, so running the job twice with the
                // same name does not fail. For example, if 'Sales' exists it is reused, and if it
                // is absent Add('Sales') runs.
                IProject project = repositoryConnection.Projects[newProject];

                if (project == null)
                {
                    project = repositoryConnection.Projects.Add(newProject);
                }

                // This is checked again after Add because Add may also yield null.
                if (project == null)
                {
                    base.Result = new FailureResult("Project {0} cannot be created in repository {1}.", newProject, repository);
                    return;
                }

                if (newCatalog != null)
                {
                    // The reporting subsystem is fetched by type and cast, and the catalog lookup
                    // and Add below go through it.
                    IReportingSubSystem subSystem = project.SubSystems[SubSystemType.Reporting] as IReportingSubSystem;

                    IReportCatalog catalog = subSystem.ReportCatalogs[newCatalog];

                    if (catalog == null)
                    {
                        // A new catalog is added with null as its second argument and the
                        // Collaborative type; an existing catalog is left unchanged.
                        catalog = subSystem.ReportCatalogs.Add(newCatalog, null, ReportCatalogType.Collaborative);
                    }

                    if (catalog == null)
                    {
                        base.Result = new FailureResult("Report catalog {0} cannot be created in project {1}.", newCatalog, newProject);
                        return;
                    }

                    // Success is reported whether the project and catalog were newly created or
                    // already existed.
                    base.Result = new SuccessResult("Project {0} and/or catalog {1} have been successfully created in repository {2}.", newProject, newCatalog, repository);
                }
                else
                {
                    base.Result = new SuccessResult("Project {0} has been successfully created in repository {1}.", newProject, repository);
                }
            }
            catch (Exception ex)
            {
                // An exception from lookup, logon or creation becomes a failure result that
                // carries the exception, so ExecuteImpl does not throw.
                base.Result = new FailureResult(ex);
            }
        }
    }
}
