/*
 * Exposes scheduled-task operations over WCF: listing, reading, saving, deleting and creating
 * tasks, fetching report book definitions, and browsing book and report trees. ASP.NET
 * compatibility is required so the operations can use the HTTP session. Every public operation
 * first calls CheckSessionState, which abandons the session and faults with UserIsNotLoggedInFault
 * unless the session's connector reports its exe started and its user logged in. Most operations
 * then build a command, set its InstanceId from the int argument, execute it, and turn a
 * non-Success status into a CommandExecutionFault carrying the command's ErrorDescription,
 * wrapping other exceptions as UnhandledServiceFault. SetReportBookForSettings and
 * GetReportBookForSettings pass a ReportBook between calls through the session's
 * ReportBookForScheduler slot. Private helpers gather printers, paper sources and project
 * languages for GetScheduledTasksContext.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;

using Resources;
using EvroLix.WebServices.Services.Faults;
using EvroLix.WebServices.Application.Classes.ScheduledTasksObjectModel;
using EvroLix.WebServices.Commands.Schedules;
using EvroLix.WSDataProvider.Schedules;
using EvroLix.WSDataProvider.Books;
using EvroLix.WebServices.Commands;

namespace EvroLix.WebServices
{
    /// <summary>
    /// WCF Scheduled Tasks Service
    /// </summary>
    [System.ServiceModel.ServiceContract(Name = "ScheduledTasksService",
        Namespace = "http://SolviTix.ApplicationStudio.WebServices.ScheduledTasks")]
    [System.ServiceModel.Activation.AspNetCompatibilityRequirements(RequirementsMode = System.ServiceModel.Activation.AspNetCompatibilityRequirementsMode.Required)]
    public class ScheduledTasksService
    {
        /// <summary>
        /// Login gate called at the top of every public operation, outside their try blocks. It
        /// returns normally only when a session, a connector and both connector flags are present.
        /// Every other path throws UserIsNotLoggedInFault, so callers see that fault directly
        /// rather than wrapped as UnhandledServiceFault.
        /// </summary>
        private void CheckSessionState()
        {
            // The singleton for the current session holds the connector checked below.
            var session = TORVODEXSessionVariables.Instance;

            if (session != null)
            {
                var conn = session.CurrentTorvodexConnector;

                // Both flags must be true. A connector with its exe started but no logged-in user
                // still fails the check.
                if (conn != null
                    && conn.isExeStarted && conn.isUserLogedIn)
                {
                    return;
                }
            }

            // The throw sits inside try/finally so the session is abandoned before the fault
            // leaves the method. The finally does not catch anything, so the fault still reaches
            // the WCF caller.
            try
            {
                throw new System.ServiceModel.FaultException<UserIsNotLoggedInFault>(new UserIsNotLoggedInFault());
            }
            finally
            {
                // HttpContext.Current is only available because the contract demands
                // AspNetCompatibility. Both it and its Session are null-checked, so abandoning is
                // skipped rather than failing when either is missing.
                var ctx = System.Web.HttpContext.Current;
                
                if (ctx != null && ctx.Session != null)
                {
                    // Abandoning the session discards the per-session variables, including the
                    // cached report tree and any pending ReportBookForScheduler, so a later call
                    // starts from a fresh session.
                    ctx.Session.Abandon();
                }
            }
        }

        /// <summary>
        /// Gets the context used by the scheduled task settings UI.
        /// </summary>
        [System.ServiceModel.FaultContract(typeof(UserIsNotLoggedInFault))]
        [System.ServiceModel.FaultContract(typeof(CommandExecutionFault))]
        [System.ServiceModel.OperationContract]
        [System.ServiceModel.FaultContract(typeof(UnhandledServiceFault))]
        public ScheduledTasksContext GetScheduledTasksContext(int instanceId)
        {
          // The login check runs before the try, so its fault is not converted by the catch blocks
          // below.
          CheckSessionState();
            // FaultExceptions thrown inside, such as the CommandExecutionFaults below, pass
            // through the first catch unchanged. Any other exception is wrapped as
            // UnhandledServiceFault, so clients only ever receive declared fault types from this
            // block.
            try
            {
                #region time zones

                TimeZones timeZones;

                GetAvailableTimeZonesCommand getTimeZonesCommand = new GetAvailableTimeZonesCommand();

                // Each command reports a CommandStatus and hands its result through an out
                // parameter. Only Success lets execution continue; any other status raises a fault
                // with the command's ErrorDescription.
                if (getTimeZonesCommand.Execute(out timeZones) != CommandStatus.Success)
                {
                    throw new System.ServiceModel.FaultException<CommandExecutionFault>(
                        new CommandExecutionFault(Strings.ERROR_ST_GETTIMEZONES, getTimeZonesCommand.ErrorDescription));
                }

                #endregion
                #region ssoProviders

                SsoProviders ssoProviders;

                GetAvailableSsoProvidersCommand getSsoProvidersCommand =
                    new GetAvailableSsoProvidersCommand();

                // Both lookups run before the context object is built, so a failure in either one
                // aborts the call before any session data is read.
                if (getSsoProvidersCommand.Execute(out ssoProviders) != CommandStatus.Success)
                {
                    throw new System.ServiceModel.FaultException<CommandExecutionFault>(
                        new CommandExecutionFault(Strings.ERROR_ST_GETTIMEZONES, getSsoProvidersCommand.ErrorDescription));
                }

                #endregion
                #region create scheduledTaskContext

                ScheduledTasksContext stContext = new ScheduledTasksContext();

                // With NT authentication the connector's DisplayUser is shown as the current user;
                // otherwise its User value is used.
                if (TORVODEXSessionVariables.Instance.CurrentTorvodexConnector.useNTAuthentication)
                {
                    stContext.CurrentUser = TORVODEXSessionVariables.Instance.CurrentTorvodexConnector.DisplayUser;
                }
                else
                {
                    stContext.CurrentUser = TORVODEXSessionVariables.Instance.CurrentTorvodexConnector.User;
                }

                // The culture is lowercased before it is sent. A connector with no Culture would
                // throw here, and that is reported as UnhandledServiceFault.
                stContext.Culture = TORVODEXSessionVariables.Instance.CurrentTorvodexConnector.Culture.ToLower();
                // The printers are those installed on the machine running this service, not on the
                // client.
                stContext.Printers = GetPrinters();
                stContext.Languages = GetProjectLanguages();

                // call after stContext.Printers is populated
                stContext.DefaultPaperSource = GetDefaultPaperSource();

                // call after stContext.Printers && stContext.DefaultPaperSource is populated
                stContext.PrinterPaperSources = GetPrinterPaperSources(stContext.Printers, stContext.DefaultPaperSource);

                // Only the inner lists of the command results are copied into the context, not the
                // wrapper objects.
                stContext.SsoProviders = ssoProviders.Providers;
                stContext.TimeZones = timeZones.Zones;
                // The scheduler root folder's display name comes from the connector's repository
                // settings.
                stContext.SchedulerRootFolderDisplayName = TORVODEXSessionVariables.Instance.CurrentTorvodexConnector.RepositorySettings.SchedulerRootFolderDisplayName;

                return stContext;

                #endregion
            }
            catch (System.ServiceModel.FaultException)
            {
                throw;
            }
            catch (System.Exception ex)
            {
                throw new System.ServiceModel.FaultException<UnhandledServiceFault>(new UnhandledServiceFault(ex));
            }
        }

        /// <summary>
        /// Gets the list of scheduled tasks.
        /// </summary>
        [System.ServiceModel.OperationContract]
        [System.ServiceModel.FaultContract(typeof(UnhandledServiceFault))]
        [System.ServiceModel.FaultContract(typeof(UserIsNotLoggedInFault))]
        [System.ServiceModel.FaultContract(typeof(CommandExecutionFault))]
        public List<ScheduledTask> GetScheduledTasks(int instanceId)
        {
            CheckSessionState();
            try
            {
                #region get scheduled task list

                ScheduledTasks list;

                ScheduledTaskGetListCommand getListCommand = new ScheduledTaskGetListCommand();

                // The numeric instance id is passed to commands as a string, for example 3 becomes
                // "3". The same conversion is repeated in the other operations.
                getListCommand.InstanceId = Convert.ToString(instanceId);

                if (getListCommand.Execute(out list) != CommandStatus.Success)
                {
                    throw new System.ServiceModel.FaultException<CommandExecutionFault>(
                        new CommandExecutionFault(Strings.ERROR_ST_GETTASKLIST, getListCommand.ErrorDescription));
                }


                #endregion

                // The Tasks list is returned as the command filled it. An empty schedule gives
                // whatever list the command produced.
                return list.Tasks;
            }
            catch (System.ServiceModel.FaultException)
            {
                throw;
            }
            catch (System.Exception ex)
            {
                throw new System.ServiceModel.FaultException<UnhandledServiceFault>(new UnhandledServiceFault(ex));
            }
        }

        /// <summary>
        /// Prepares the environment for launching a scheduled task settings UI.
        /// </summary>
        /// <param name="book">The book to use in the settings.</param>
        [System.ServiceModel.FaultContract(typeof(UserIsNotLoggedInFault))]
        [System.ServiceModel.FaultContract(typeof(UnhandledServiceFault))]
        [System.ServiceModel.OperationContract]
        public void SetReportBookForSettings(int instanceId, ReportBook book)
        {
            CheckSessionState();
            try
            {
                // Stores the book for a later GetReportBookForSettings call in the same session.
                // If there is no session object the book is silently not stored.
                TORVODEXSessionVariables session = TORVODEXSessionVariables.Instance;
                if (session != null)
                {
                    session.ReportBookForScheduler = book;
                }
            }
            catch (System.ServiceModel.FaultException)
            {
                throw;
            }
            catch (System.Exception ex)
            {
                throw new System.ServiceModel.FaultException<UnhandledServiceFault>(new UnhandledServiceFault(ex));
            }
        }

        /// <summary>
        /// Gets the report book that was used to enter scheduled task settings (retrieved from the session var).
        /// </summary>
        /// <returns>A <see cref="ReportBook"/>.</returns>
        [System.ServiceModel.OperationContract]
        [System.ServiceModel.FaultContract(typeof(UnhandledServiceFault))]
        [System.ServiceModel.FaultContract(typeof(UserIsNotLoggedInFault))]
        public ReportBook GetReportBookForSettings(int instanceId)
        {
            CheckSessionState();
            try
            {
                TORVODEXSessionVariables session = TORVODEXSessionVariables.Instance;
                if (session != null)
                {
                    // The slot works as read-once: the book is taken and the slot cleared, so a
                    // second call returns null until SetReportBookForSettings runs again.
                    ReportBook book = session.ReportBookForScheduler;

                    // clear the session variable
                    session.ReportBookForScheduler = null;

                    return book;
                }
            }
            catch (System.ServiceModel.FaultException)
            {
                throw;
            }
            catch (System.Exception ex)
            {
                throw new System.ServiceModel.FaultException<UnhandledServiceFault>(new UnhandledServiceFault(ex));
            }

            // Reached only when there is no session object. In that case null is returned instead
            // of a fault.
            return null;
        }

        /// <summary>
        /// Gets a report book definition.
        /// </summary>
        /// <param name="bookId"></param>
        /// <returns>Returns a <see cref="ReportBook"/> instance.</returns>
        [System.ServiceModel.FaultContract(typeof(CommandExecutionFault))]
        [System.ServiceModel.FaultContract(typeof(UnhandledServiceFault))]
        [System.ServiceModel.OperationContract]
        [System.ServiceModel.FaultContract(typeof(UserIsNotLoggedInFault))]
        public ReportBook GetReportBookDefinition(int instanceId, string bookId)
        {
            CheckSessionState();
            try
            {
                ReportBook newRptBook;
                #region Get the ReportBook Defination

                // The book id goes to the command constructor, while the instance id is set
                // separately as a property.
                SerializeBookDefinition bookDefCmd = new SerializeBookDefinition(bookId);

                bookDefCmd.InstanceId = Convert.ToString(instanceId);

                // The definition comes back through the out parameter, and a non-Success status
                // raises ERROR_ST_GETBOOKDEFINITION.
                if (bookDefCmd.Execute(out newRptBook) != CommandStatus.Success)
                {
                    throw new System.ServiceModel.FaultException<CommandExecutionFault>(
                        new CommandExecutionFault(Strings.ERROR_ST_GETBOOKDEFINITION, bookDefCmd.ErrorDescription));
                }

                #endregion

                return newRptBook;
            }
            catch (System.ServiceModel.FaultException)
            {
                throw;
            }
            catch (System.Exception ex)
            {
                throw new System.ServiceModel.FaultException<UnhandledServiceFault>(new UnhandledServiceFault(ex));
            }
        }

        /// <summary>
        /// Gets a scheduled task defination.
        /// </summary>
        /// <param name="taskId"></param>
        /// <returns>Returns a <see cref="ScheduledTaskDefinition"/> instance.</returns>
        [System.ServiceModel.FaultContract(typeof(UnhandledServiceFault))]
        [System.ServiceModel.OperationContract]
        [System.ServiceModel.FaultContract(typeof(UserIsNotLoggedInFault))]
        [System.ServiceModel.FaultContract(typeof(CommandExecutionFault))]
        public ScheduledTaskDefinition GetScheduledTaskDefinition(int instanceId, string taskId)
        {
            CheckSessionState();
            try
            {
                ScheduledTaskDefinition newTaskDef;

                #region Get the Scheduled task definition

                // The task id is handed to the command as given. No format check happens at this
                // layer.
                ScheduledTaskGetDefinitionCommand getDefCommand = new ScheduledTaskGetDefinitionCommand(taskId);

                getDefCommand.InstanceId = Convert.ToString(instanceId);

                if (getDefCommand.Execute(out newTaskDef) != CommandStatus.Success)
                {
                    throw new System.ServiceModel.FaultException<CommandExecutionFault>(
                        new CommandExecutionFault(Strings.ERROR_ST_GETTASKDEFINITION, getDefCommand.ErrorDescription));
                }

                #endregion

                return newTaskDef;
            }
            catch (System.ServiceModel.FaultException)
            {
                throw;
            }
            catch (System.Exception ex)
            {
                throw new System.ServiceModel.FaultException<UnhandledServiceFault>(new UnhandledServiceFault(ex));
            }
        }

        /// <summary>
        /// Creates a new scheduled task or modifies an existing one.
        /// </summary>
        /// <param name="task"></param>
        [System.ServiceModel.FaultContract(typeof(UnhandledServiceFault))]
        [System.ServiceModel.OperationContract]
        [System.ServiceModel.FaultContract(typeof(UserIsNotLoggedInFault))]
        [System.ServiceModel.FaultContract(typeof(CommandExecutionFault))]
        public Guid? SaveScheduledTask(int instanceId, ScheduledTaskDefinition task)
        {
            CheckSessionState();
            try
            {
                Guid? newTaskCOSID;

                #region Save the Scheduled Task

                // The same command handles both creating and modifying a task; the definition
                // passed in decides which.
                ScheduledTaskSaveCommand saveCommand = new ScheduledTaskSaveCommand(task);

                saveCommand.InstanceId = Convert.ToString(instanceId);

                // The command yields a nullable Guid, and the caller receives it exactly as the
                // command set it, including null.
                if (saveCommand.Execute(out newTaskCOSID) != CommandStatus.Success)
                {
                    throw new System.ServiceModel.FaultException<CommandExecutionFault>(
                        new CommandExecutionFault(Strings.ERROR_ST_SAVETASK, saveCommand.ErrorDescription));
                }

                #endregion

                return newTaskCOSID;
            }
            catch (System.ServiceModel.FaultException)
            {
                throw;
            }
            catch (System.Exception ex)
            {
                throw new System.ServiceModel.FaultException<UnhandledServiceFault>(new UnhandledServiceFault(ex));
            }
        }

        /// <summary>
        /// Deletes a scheduled task.
        /// </summary>
        /// <param name="taskId"></param>
        /// <returns>true: success false: otherwise.</returns>
        [System.ServiceModel.FaultContract(typeof(UserIsNotLoggedInFault))]
        [System.ServiceModel.FaultContract(typeof(CommandExecutionFault))]
        [System.ServiceModel.FaultContract(typeof(UnhandledServiceFault))]
        [System.ServiceModel.OperationContract]
        public bool DeleteScheduledTask(int instanceId, string taskId)
        {
            CheckSessionState();
            try
            {
                // The initial true is replaced by the command's out value, so the returned flag is
                // whatever the delete command reports. A non-Success status faults instead of
                // returning false.
                bool retValue = true;

                #region Delete ScheduledTask

                ScheduledTaskDeleteCommand deleteCommand =
                    new ScheduledTaskDeleteCommand(taskId);

                deleteCommand.InstanceId = Convert.ToString(instanceId);

                if (deleteCommand.Execute(out retValue) != CommandStatus.Success)
                {
                    throw new System.ServiceModel.FaultException<CommandExecutionFault>(
                        new CommandExecutionFault(Strings.ERROR_ST_DELETETASK, deleteCommand.ErrorDescription));
                }

                #endregion

                return retValue;
            }
            catch (System.ServiceModel.FaultException)
            {
                throw;
            }
            catch (System.Exception ex)
            {
                throw new System.ServiceModel.FaultException<UnhandledServiceFault>(new UnhandledServiceFault(ex));
            }
        }

        /// <summary>
        /// Adds a new scheduled for book.
        /// </summary>
        /// <param name="bookId"></param>
        /// <returns>Returns a <see cref="ScheduledTaskDefinition"/> instance.</returns>
        [System.ServiceModel.OperationContract]
        [System.ServiceModel.FaultContract(typeof(UserIsNotLoggedInFault))]
        [System.ServiceModel.FaultContract(typeof(CommandExecutionFault))]
        [System.ServiceModel.FaultContract(typeof(UnhandledServiceFault))]
        public ScheduledTaskDefinition AddScheduledTaskForBook(int instanceId, string bookId)
        {
            CheckSessionState();
            try
            {
                ScheduledTaskDefinition retValue;

                #region Create New Scheduled Task

                // Builds a new task definition for the given book id and returns it to the caller.
                ScheduledTaskAddForBookCommand addCommand =
                    new ScheduledTaskAddForBookCommand(bookId);

                addCommand.InstanceId = Convert.ToString(instanceId);

                if (addCommand.Execute(out retValue) != CommandStatus.Success)
                {
                    throw new System.ServiceModel.FaultException<CommandExecutionFault>(
                        new CommandExecutionFault(Strings.ERROR_ST_CREATEBOOKTASK, addCommand.ErrorDescription));
                }

                #endregion

                return retValue;
            }
            catch (System.ServiceModel.FaultException)
            {
                throw;
            }
            catch (System.Exception ex)
            {
                throw new System.ServiceModel.FaultException<UnhandledServiceFault>(new UnhandledServiceFault(ex));
            }
        }

        /// <summary>
        /// Adds a new scheduled for report.
        /// </summary>
        /// <param name="reportId"></param>
        /// <returns>Returns a <see cref="ScheduledTaskDefinition"/> instance.</returns>
        [System.ServiceModel.OperationContract]
        [System.ServiceModel.FaultContract(typeof(UserIsNotLoggedInFault))]
        [System.ServiceModel.FaultContract(typeof(CommandExecutionFault))]
        [System.ServiceModel.FaultContract(typeof(UnhandledServiceFault))]
        public ScheduledTaskDefinition AddScheduledTaskForReport(int instanceId, string reportId)
        {
            CheckSessionState();
            try
            {
                ScheduledTaskDefinition retValue;

                #region Create New Scheduled Task

                // Mirrors AddScheduledTaskForBook, but the command takes a report id and failures
                // use ERROR_ST_CREATEREPORTTASK.
                ScheduledTaskAddForReportCommand addCommand =
                    new ScheduledTaskAddForReportCommand(reportId);

                addCommand.InstanceId = Convert.ToString(instanceId);

                if (addCommand.Execute(out retValue) != CommandStatus.Success)
                {
                    throw new System.ServiceModel.FaultException<CommandExecutionFault>(
                        new CommandExecutionFault(Strings.ERROR_ST_CREATEREPORTTASK, addCommand.ErrorDescription));
                }

                #endregion

                return retValue;
            }
            catch (System.ServiceModel.FaultException)
            {
                throw;
            }
            catch (System.Exception ex)
            {
                throw new System.ServiceModel.FaultException<UnhandledServiceFault>(new UnhandledServiceFault(ex));
            }
        }

        /// <summary>
        /// Creates a TaskBook for a single report. This object is used for showing the book version of report that the schedule will produce.
        /// </summary>
        /// <param name="guid"></param>
        [System.ServiceModel.FaultContract(typeof(UnhandledServiceFault))]
        [System.ServiceModel.OperationContract]
        [System.ServiceModel.FaultContract(typeof(UserIsNotLoggedInFault))]
        [System.ServiceModel.FaultContract(typeof(CommandExecutionFault))]
        public ReportBook CreateReportBookForSingleReport(int instanceId, string guid)
        {
          CheckSessionState();
            try
            {
                // The command turns the single report identified by guid into a ReportBook
                // definition.
                Commands.GetBookDefinitionForReport getBookDefinitionListCommand =
                    new Commands.GetBookDefinitionForReport(guid);

                // The command's InstanceId is the literal "-1" here, not the converted instanceId
                // argument.
                getBookDefinitionListCommand.InstanceId = "-1";
                ReportBook newRptBook;
                #region Get the book defination for Report


                CommandStatus status = getBookDefinitionListCommand.Execute(out newRptBook);

                if (status != CommandStatus.Success)
                {
                    throw new System.ServiceModel.FaultException<CommandExecutionFault>(
                        new CommandExecutionFault(Strings.ERROR_ST_CREATESINGLEREPORTBOOK, getBookDefinitionListCommand.ErrorDescription));
                }

                #endregion

                return newRptBook;
            }
            catch (System.ServiceModel.FaultException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new System.ServiceModel.FaultException<UnhandledServiceFault>(new UnhandledServiceFault(ex));
            }
        }


        #region some common methods
        /// <summary>
        /// Gets the book tree.
        /// </summary>
        /// <param name="guid">The folder to start building the tree from.</param>
        [System.ServiceModel.FaultContract(typeof(UserIsNotLoggedInFault))]
        [System.ServiceModel.FaultContract(typeof(UnhandledServiceFault))]
        [System.ServiceModel.FaultContract(typeof(CommandExecutionFault))]
        [System.ServiceModel.OperationContract]
        public BookTree GetBookTree(int instanceId, string guid)
        {
            CheckSessionState();
            // Declared outside the try so it can be returned after the try/catch completes.
            BookTree newBookTree = null;
            try
            {
                CommandStatus status = CommandStatus.Invalid;

                // Requests two levels from the starting folder; ExpandBookTree asks the same
                // command for one level.
                int levels = 2;
                SerializeBookTree commandBookTree = new SerializeBookTree(guid, levels);

                commandBookTree.InstanceId = Convert.ToString(instanceId);

                // Tree commands are run through ExecuteTree rather than Execute, but the same
                // status check applies.
                status = commandBookTree.ExecuteTree(out newBookTree);

                if (status != CommandStatus.Success)
                {
                    throw new System.ServiceModel.FaultException<CommandExecutionFault>(
                        new CommandExecutionFault(Strings.ERROR_ST_GETBOOKTREE, commandBookTree.ErrorDescription));
                }

            }
            catch (System.ServiceModel.FaultException)
            {
                throw;
            }
            catch (System.Exception ex)
            {
                throw new System.ServiceModel.FaultException<UnhandledServiceFault>(new UnhandledServiceFault(ex));
            }
            return newBookTree;
        }

        /// <summary>
        /// Expand a BookTree
        /// </summary>
        /// <param name="guid"></param>
        /// <returns>Returns a <see cref="BookFolder"/>.</returns>
        [System.ServiceModel.FaultContract(typeof(UserIsNotLoggedInFault))]
        [System.ServiceModel.FaultContract(typeof(CommandExecutionFault))]
        [System.ServiceModel.FaultContract(typeof(UnhandledServiceFault))]
        [System.ServiceModel.OperationContract]
        public BookFolder ExpandBookTree(int instanceId, string guid)
        {
            CheckSessionState();
            BookTree newBookTree = null;
            try
            {
                CommandStatus status = CommandStatus.Invalid;

                // A single level is enough because only the folder being expanded is returned.
                int levels = 1;
                SerializeBookTree commandBookTree = new SerializeBookTree(guid, levels);

                commandBookTree.InstanceId = Convert.ToString(instanceId);

                status = commandBookTree.ExecuteTree(out newBookTree);

                if (status != CommandStatus.Success)
                {
                    throw new System.ServiceModel.FaultException<CommandExecutionFault>(
                        new CommandExecutionFault(Strings.ERROR_ST_EXPANDBOOKTREE,
                                                  commandBookTree.ErrorDescription));
                }


                // Only the first folder of the returned tree is sent back. An empty Folders list
                // would throw here and be reported as UnhandledServiceFault.
                return newBookTree.Folders[0];
            }
            catch (System.Exception ex)
            {
                throw new System.ServiceModel.FaultException<UnhandledServiceFault>(new UnhandledServiceFault(ex));
            }
        }

        /// <summary>
        /// Gets the report tree.
        /// </summary>
        /// <param name="guid">The starting report model folder to start building the tree.</param>
        /// <returns>Returns a LodReportTree.Node instance. </returns>
        [System.ServiceModel.FaultContract(typeof(UserIsNotLoggedInFault))]
        [System.ServiceModel.OperationContract]
        [System.ServiceModel.FaultContract(typeof(UnhandledServiceFault))]
        public LodReportTree.Node GetReportTree(int instanceId, string guid)
        {
            CheckSessionState();
            try
            {
                // The report tree lives in the session, so nodes loaded by GetReportTree and
                // ExpandReportTree build up across calls in the same session.
                LodReportTree tree = TORVODEXSessionVariables.Instance.LodReportTree;

                // Looks up the node for guid in the session tree. ToString on the string argument
                // gives the same value.
                LodReportTree.Node node = tree.Load(guid.ToString());

                // Children are fetched only when none are loaded yet, so expanding the same folder
                // twice does not reload it. Nodes that are neither Folder nor Repository are never
                // loaded here.
                if (node.Children == null || node.Children.Count == 0)
                {
                    if (node.Type == LodReportTree.Node.NodeType.Folder ||
                        node.Type == LodReportTree.Node.NodeType.Repository)
                    {
                        tree.Load(node, false);
                    }
                }

                // Returns the whole tree from its root, with the requested node's children now
                // filled in; ExpandReportTree returns only the node.
                return tree.Root;
            }
            catch (System.Exception ex)
            {
                throw new System.ServiceModel.FaultException<UnhandledServiceFault>(new UnhandledServiceFault(ex));
            }
        }

        /// <summary>
        /// Expands a Report Folder.
        /// </summary>
        /// <param name="guid"></param>
        /// <returns>Returns a <see cref="LodReportTree.Node"/>.</returns>
        [System.ServiceModel.OperationContract]
        [System.ServiceModel.FaultContract(typeof(UnhandledServiceFault))]
        [System.ServiceModel.FaultContract(typeof(UserIsNotLoggedInFault))]
        public LodReportTree.Node ExpandReportTree(int instanceId, string guid)
        {
            CheckSessionState();
            try
            {
                LodReportTree tree = TORVODEXSessionVariables.Instance.LodReportTree;

                LodReportTree.Node node = tree.Load(guid.ToString());

                if (node.Children == null || node.Children.Count == 0)
                {
                    if (node.Type == LodReportTree.Node.NodeType.Folder ||
                        node.Type == LodReportTree.Node.NodeType.Repository)
                    {
                        tree.Load(node, false);
                    }
                }

                // Returns just the expanded node, so the client can attach its children under the
                // existing entry.
                return node;
            }
            catch (System.Exception ex)
            {
                throw new System.ServiceModel.FaultException<UnhandledServiceFault>(new UnhandledServiceFault(ex));
            }
        }

        /// <summary>
        /// Gets the languages that are defined for the current project.
        /// </summary>
        private List<CosProjectLanguage> GetProjectLanguages()
        {
            // Projects are read through the session's COSWrapper, and the one matching the
            // connector's project name is selected.
            COSWrapper client = TORVODEXSessionVariables.Instance.CurrentCOSWrapper;

            CosRoot root = client.getCosProjects();

            string proj = TORVODEXSessionVariables.Instance.CurrentTorvodexConnector.ProjectName;

            // Find returns the first project whose Name equals the connector's ProjectName, or
            // null. With no match the next line throws, which GetScheduledTasksContext reports as
            // UnhandledServiceFault.
            CosProject project = root.CosProjects.Find(delegate(CosProject loop) { return loop.Name.ToString() == proj; });

            return project.CosProjectLanguages;
        }

        /// <summary>
        /// Gets the list of printers.
        /// </summary>
        private List<string> GetPrinters()
        {
          // InstalledPrinters is a non-generic collection, so Cast<string> converts it to a list
          // of printer names.
          return System.Drawing.Printing.PrinterSettings.InstalledPrinters.Cast<string>().ToList();
        }

        /// <summary>
        /// Gets the paper sources for printers.
        /// </summary>
        /// <param name="printers"></param>
        private Dictionary<string, List<EvroLix.WSDataProvider.PaperSource>> GetPrinterPaperSources(List<string> printers, WSDataProvider.PaperSource defaultPaperSource)
        {
          #region build dictionary of printer paper sources

          // Keyed by printer name. Dictionary.Add throws on a repeated key, so each name in
          // printers must be distinct.
          Dictionary<string, List<EvroLix.WSDataProvider.PaperSource>> retValue = new Dictionary<string, List<EvroLix.WSDataProvider.PaperSource>>();


          List<EvroLix.WSDataProvider.PaperSource> theSources;
          System.Drawing.Printing.PrinterSettings ps;
          System.Drawing.Printing.PaperSource[] theData;
          EvroLix.WSDataProvider.PaperSource paperSource;

          foreach (string printerName in printers)
          {
            theSources = new List<EvroLix.WSDataProvider.PaperSource>();
            // Every printer's list begins with the shared default entry, followed by that
            // printer's named sources.
            theSources.Add(defaultPaperSource);

            // A fresh PrinterSettings is used for each printer. Setting PrinterName makes
            // PaperSources describe that printer's trays.
            ps = new System.Drawing.Printing.PrinterSettings();
            ps.PrinterName = printerName;

            // Sources with a null or empty SourceName are dropped. For example, a printer
            // reporting "Tray 1" and "" maps to [Default, Tray 1].
            theData = ps.PaperSources.OfType<System.Drawing.Printing.PaperSource>().Where(x => string.IsNullOrEmpty(x.SourceName) == false).ToArray();

            foreach (System.Drawing.Printing.PaperSource item in theData)
            {
              paperSource = new EvroLix.WSDataProvider.PaperSource();
              paperSource.Name = item.SourceName;
              // Value holds the driver's RawKind for the tray, while the leading default entry
              // carries DEFAULT_PAPERSOURCE instead.
              paperSource.Value = item.RawKind;

              theSources.Add(paperSource);
            }

            retValue.Add(printerName, theSources);
          }
          #endregion

          // Printers whose only source is the default still appear, with a one-item list.
          return retValue;
        }



        /// <summary>
        /// Gets the default paper source.
        /// </summary>
        private EvroLix.WSDataProvider.PaperSource GetDefaultPaperSource()
        {
            // The display name comes from the Strings.DEFAULT resource, and the value is the class
            // constant DEFAULT_PAPERSOURCE.
            return new WSDataProvider.PaperSource() { Name = Strings.DEFAULT, Value = DEFAULT_PAPERSOURCE };
        }


        /// <summary>
        /// Serializes an item for inspection.
        /// </summary>
        /// <param name="msg">An optional message.</param>
        /// <param name="item">The item to serialize.</param>
        [Conditional("DEBUG")]
        private void DumpItem(string msg, object item)
        {
            // dont continue if item is null
            if (item == null)
            {
                // Calls to this method are dropped from builds where DEBUG is not defined. When it
                // does run, a null item is ignored.
                return;
            }

            // serialize the item
            // get the data contract serializer for the type
            var ser = new System.Runtime.Serialization.DataContractSerializer(item.GetType());

            // The using block disposes the in-memory buffer that receives the serialized XML.
            using (var stm = new System.IO.MemoryStream())
            {
                // Any exception raised while writing or decoding is swallowed, so the debug dump
                // cannot change the outcome of the calling operation.
                try
                {
                    // A text XmlDictionaryWriter produces readable XML from the
                    // DataContractSerializer, using the serializer made for the item's runtime
                    // type.
                    var xdw = System.Xml.XmlDictionaryWriter.CreateTextWriter(stm);

                    ser.WriteObject(xdw, item);

                    // Flush pushes the writer's buffered output into the stream; without it,
                    // ToArray could return incomplete XML.
                    xdw.Flush();

                    // The stream bytes are decoded as UTF-8 into a local string, where the dump
                    // can be inspected.
                    string bookStr = Encoding.UTF8.GetString(stm.ToArray());
                }
                catch (Exception)
                {
                }
            }
        }
        #endregion

        /// <summary>
        /// Value given to the default paper-source entry that heads each printer's list in
        /// GetPrinterPaperSources.
        /// </summary>
        private const int DEFAULT_PAPERSOURCE = -1;
    }
}
