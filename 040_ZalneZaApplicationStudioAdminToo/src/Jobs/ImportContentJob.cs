/*
 * Defines a command-line job that imports a content package file into a report catalog of a
 * repository project. It requires six arguments and has no optional ones. ExecuteImpl logs on to
 * the repository store, fetches or adds the project and a collaborative catalog, and opens an
 * application session bound to them. It then passes the file to a ContentPackageImporter, with
 * CanImportFolder as the per-folder check. A native bridge and subsystem callbacks are created on
 * the session before the import and are disposed in the finally block whatever the outcome. When
 * the import fails, the application's message stack is logged and a failure result is set.
 */
using ZalneZa.ApplicationStudio.AdminTools.Arguments;
using QuateTo.Tools;
using QuateTo.Tools.CliTools;
using QuateTo.Tools.CliTools.Common;
using QuateTo.Tools.CliTools.Help;
using QuateTo.Tools.CliTools.Jobs;
using QuateTo.Tools.CliTools.Logging;
using AlnoLix.ObjectModel;
using EvroLix.Application;
using EvroLix.Forms.Reporting;
using EvroLix.Panes;
using EvroLix.UIBridge;
using EltaNor.Common;
using EltaNor.ObjectModel;
using EltaNor.ObjectModel.bridaLor;
using IFolder = EltaNor.ObjectModel.bridaLor.IFolder; // the folder the content package importer hands over
using IReportCatalog = EltaNor.ObjectModel.IReportCatalog; // the catalog the reporting subsystem lists
using System;
using System.Collections.Generic;

namespace ZalneZa.ApplicationStudio.AdminTools.Jobs
{
    /// <summary>
    /// Represents a job to import a content package.
    /// </summary>
    internal class ImportContentJob : Job
    {
        /// <summary>
        /// The Job id.
        /// </summary>
        public static JobId ID = JobId.Create("Import-Content");

        /// <summary>
        /// Initializes the constant data.
        /// </summary>
        private static string[] _altNames = { "importcontent", "import-content" };

        /// <summary>
        /// The JobId.
        /// </summary>
        public override JobId Id
        {
            get { return ID; }
        }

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
                // All six are required; FilenameArg accepts its value only when
                // ArgValueValidator.IsFileExist approves it.
                return new ArgId[] { RepositoryNameArg.ID, RepositoryUserArg.ID, RepositoryPasswordArg.ID,
                     RepositoryProjectArg.ID, RepositoryCatalogArg.ID, FilenameArg.ID };
            }
        }

        /// <summary>
        /// The optional arguments.
        /// </summary>
        protected override IEnumerable<ArgId> OptionalArgs
        {
            get
            {
                // An empty array, because this job takes no optional arguments.
                return new ArgId[0];
            }
        }

        /// <summary>
        /// The description.
        /// </summary>
        public override string HelpDescription
        {
            get
            {
                return "Imports a content package.";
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
            // These are declared outside the try block so that finally can dispose whichever of
            // the two was created before a failure or an early return.
            SubSystemCallbacks cb = null;
            NativeBridge bridge = null;

            try
            {
                string repository = base.GetValue(RepositoryNameArg.ID);
                string project = base.GetValue(RepositoryProjectArg.ID);
                // Unlike in the catalog job, the catalog is read without a default because it is
                // mandatory here.
                string catalog = base.GetValue(RepositoryCatalogArg.ID);
                string user = base.GetValue(RepositoryUserArg.ID);
                // The password is read from the argument object's Password property; the cast
                // assumes a RepositoryPasswordArg is stored under this ID.
                string password = (base.GetArgument(RepositoryPasswordArg.ID) as RepositoryPasswordArg).Password;
                string filename = base.GetValue(FilenameArg.ID);

                // The constructor shall be called in the main thread!
                OVApplication application = new OVApplication(ApplicationType.Miscellaneous, IntPtr.Zero);
                application.HideSplashScreen();
                application.Context.Messages.ShowMessages = false;

                // The null check below handles a repository name with no matching store.
                ICommonObjectStore repositoryStore = application.Context.CommonObjectStores[repository];

                if (repositoryStore == null)
                {
                    base.Result = new FailureResult("Repository {0} not found.", repository);
                    return;
                }

                ICOSConnection repositoryConnection = repositoryStore.Logon(user, password);

                if (repositoryConnection == null)
                {
                    base.Result = new FailureResult("Failed to login to repository {0}.", repository);
                    return;
                }

                // Fetch-or-add: an existing project is reused, otherwise it is added, and the
                // result is checked again for null.
                IProject prj = repositoryConnection.Projects[project];

                if (prj == null)
                {
                    prj = repositoryConnection.Projects.Add(project);
                }

                if (prj == null)
                {
                    base.Result = new FailureResult("Project {0} cannot be created in repository {1}.", project, repository);
                    return;
                }

                IReportingSubSystem subsystem = prj.SubSystems[SubSystemType.Reporting] as IReportingSubSystem;

                // The catalog is also fetched or added, so the import target exists before the
                // session is opened on it.
                IReportCatalog cat = subsystem.ReportCatalogs[catalog];

                if (cat == null)
                {
                    cat = subsystem.ReportCatalogs.Add(catalog, null, ReportCatalogType.Collaborative);
                }

                if (cat == null)
                {
                    base.Result = new FailureResult("Report catalog {0} cannot be created in project {1}.", catalog, project);
                    return;
                }

                // A second login at session level uses the same credentials plus the store's
                // single sign-on provider selected by SsoType. It binds the session to the project
                // and catalog names that were just ensured.
                OVSession session = application.Login(repository, user, password, repositoryStore.SsoProviders[SsoType.CognosRs], project, catalog);

                if (session == null)
                {
                    base.Result = new FailureResult("Failed to login to repository {0}, project {1} and catalog {2}.", repository, prj, cat);
                    return;
                }

                // The bridge and callbacks are built on the session before the importer runs;
                // finally disposes the callbacks first, then the bridge.
                bridge = new NativeBridge(application, session);
                cb = new SubSystemCallbacks(session);

                ContentPackageImporter importer = new ContentPackageImporter(session, CanImportFolder);
                // Both options are set before ImportPackageFromFile so that they apply to this
                // import.
                importer.ForceOverwrite = true;
                importer.CheckInAfterImport = true;

                // Any result other than Success counts as failure, Cancel included.
                if (importer.ImportPackageFromFile(filename) != ActionResult.Success)
                {
                    // Each message on the application's message stack is logged, Error and
                    // Critical levels as errors and all other levels as info; then a failure
                    // result naming the file is set.
                    foreach (IMessage msg in application.Context.MessageStack)
                    {
                        if (msg.Level == MessageLevel.Error || msg.Level == MessageLevel.Critical)
                        {
                            Logger.Error(msg.Text);
                        }
                        else
                        {
                            Logger.Info(msg.Text);
                        }
                    }

                    base.Result = new FailureResult("Import of the package '{0}' has failed.", filename);
                    return;
                }

                base.Result = new SuccessResult("Content package '{0}' has been imported successfully.", filename);

            }
            catch (Exception ex)
            {
                // An exception during setup or import becomes a failure result, and the finally
                // block still runs.
                base.Result = new FailureResult(ex);
            }
            finally
            {
                // The null checks cover early returns and exceptions that happen before these
                // objects were created.
                if (cb != null)
                {
                    cb.Dispose();
                }

                if (bridge != null)
                {
                    bridge.Dispose();
                }
            }
        }

        /// <summary>
        /// Decides for each folder whether the importer may write into it: Success allows it and
        /// Cancel refuses it. The checks run in order and the first match decides.
        /// </summary>
        private ActionResult CanImportFolder(IFolder folder)
        {
            // Tests the lowest bit of the Permission flags on the folder's Folders collection;
            // when that bit is clear, the folder is refused before its check status is examined.
            if (((int)folder.Folders.Permission & 1) != 1)
            {
                return ActionResult.Cancel;
            }

            // A folder whose subitem is checked out is refused.
            if (folder.CheckStatus == CheckStatus.SubitemCheckedOut)
            {
                return ActionResult.Cancel;
            }

            // A folder in the CheckedOutByUser state is accepted without a new checkout.
            if (folder.CheckStatus == CheckStatus.CheckedOutByUser)
            {
                return ActionResult.Success;
            }

            try
            {
                // Otherwise a checkout is tried with false as its argument, and a true return
                // allows the import.
                if (folder.CheckOut(false))
                {
                    return ActionResult.Success;
                }
            }
            catch { }

            // Reached when CheckOut returns false or throws, because the empty catch swallows the
            // exception; in both cases the folder is refused.
            return ActionResult.Cancel;
        }
    }
}
