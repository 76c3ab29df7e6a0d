/*
 * Loads one scheduled task definition from the service so it can be edited. Execute locks the view
 * model, attaches a completion handler to the client, then starts the async request using the view
 * model's instance id and the command parameter. The handler stores the result, initializes it,
 * copies printer data from the tasks context, resets the dirty flag, and then reports completion
 * or failure. The handler's finally block unlocks the view model. UnregisterEvent detaches the
 * stored handler.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;
using EvroLix.ScheduledTasks.Commands;
using EvroLix.ScheduledTasks.ScheduledTasksService;
using EvroLix.ScheduledTasks.ViewModels;

namespace EvroLix.ScheduledTasks.Commands
{
    public class GetScheduledTaskDefinitionCommand : ServiceCommunicationCommandBase
    {
        /// <summary>
        /// Keeps the delegate subscribed by the latest Execute, because a lambda can only be
        /// unsubscribed through the same delegate instance.
        /// </summary>
        private EventHandler<GetScheduledTaskDefinitionCompletedEventArgs> _handler;

        /// <summary>
        /// The constructor is protected, so callers create instances through GetCommand.
        /// </summary>
        protected GetScheduledTaskDefinitionCommand(ScheduledTasksViewModel viewModel, ScheduledTasksServiceClient client,
              EventHandler<EventArgs> completed, EventHandler<AsyncCompletedEventArgs> failed)
            : base(viewModel, client, completed, failed)
        {
        }

        public static ICommand GetCommand(ScheduledTasksViewModel viewModel, ScheduledTasksServiceClient client,
                  EventHandler<EventArgs> completed, EventHandler<AsyncCompletedEventArgs> failed)
        {
            return new GetScheduledTaskDefinitionCommand(viewModel, client, completed, failed);
        }

        public override void Execute(object param)
        {
            try
            {
                ViewModel.IsLocked = true;
                // The handler is attached before the request starts, so a completion raised at
                // once is not missed.
                Client.GetScheduledTaskDefinitionCompleted += _handler = (s, e) =>
                {
                    try
                    {
                        // A cancelled call reaches neither OnExecuteCompleted nor OnExecuteFailed.
                        // An error is routed to OnExecuteFailed below.
                        if (!e.Cancelled && e.Error == null)
                        {
                            ViewModel.TaskDefinition = e.Result;
                            if (ViewModel.TaskDefinition != null)
                            {
                                var taskDefinition = ViewModel.TaskDefinition;
                                taskDefinition.Initialize();
                                if (taskDefinition.Print != null)
                                {
                                    var tasksContext = ViewModel.TasksContext;
                                    if (tasksContext != null)
                                    {
                                        taskDefinition.Print.Printers = tasksContext.Printers;
                                        taskDefinition.Print.PaperSourcesPerPrinter = tasksContext.PrinterPaperSources;
                                        // Paper sources are chosen only for a printer that is
                                        // already set, and only after the lists are assigned, so
                                        // the lookup has data.
                                        if (!string.IsNullOrEmpty(taskDefinition.Print.Printer))
                                        {
                                            taskDefinition.Print.SetPaperSourceByPrinter(taskDefinition.Print.Printer);
                                        }
                                    }
                                }
                                // This runs after Initialize and the printer assignments, so any
                                // dirty state those steps set is cleared.
                                taskDefinition.ResetDirtyFlag();
                            }
                            ViewModel.IsEditing = true;
                            this.OnExecuteCompleted();
                        }
                        if (e.Error != null)
                        {
                            this.OnExecuteFailed(e);
                        }
                    }
                    catch (Exception ex)
                    {
                        this.OnExecuteFailed(new AsyncCompletedEventArgs(ex, false, null));
                    }
                    finally
                    {
                        ViewModel.IsLocked = false;
                    }
                };

                // A parameter that is not a string is passed as null.
                Client.GetScheduledTaskDefinitionAsync(ViewModel.InstanceId, param as string);
            }
            catch (Exception ex)
            {
                // Catches exceptions from subscribing or starting the request. Errors inside the
                // handler go to its own catch.
                this.OnExecuteFailed(new AsyncCompletedEventArgs(ex, false, null));
            }
        }

        public override void UnregisterEvent()
        {
            if (_handler != null)
            {
                Client.GetScheduledTaskDefinitionCompleted -= _handler;
            }
        }
    }
}
