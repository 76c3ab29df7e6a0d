/*
 * Asks the service to create a report book for one report and stores the returned book on the view
 * model's task definition. Execute locks the view model and replaces any earlier completion
 * handler on the shared client with a new one. It then starts the asynchronous call with the view
 * model's instance id and the parameter as the report id. When the response arrives, the handler
 * clears the lock and raises completed or failed.
 */
using System;
using EvroLix.ScheduledTasks.ScheduledTasksService;
using System.Windows.Input;
using EvroLix.ScheduledTasks.ViewModels;
using System.ComponentModel;
using System.Windows;

namespace EvroLix.ScheduledTasks.Commands
{
    public class CreateReportBookForSingleReportCommand : ServiceCommunicationCommandBase
    {
        /// <summary>
        /// Holds the current subscription so that the next Execute or UnregisterEvent can detach it
        /// from the client event.
        /// </summary>
        private EventHandler<CreateReportBookForSingleReportCompletedEventArgs> _handler;
        protected CreateReportBookForSingleReportCommand(ScheduledTasksViewModel viewModel, ScheduledTasksServiceClient client, EventHandler<EventArgs> completed, EventHandler<AsyncCompletedEventArgs> failed) : base(viewModel, client, completed, failed) { }
        public static ICommand GetCommand(ScheduledTasksViewModel viewModel, ScheduledTasksServiceClient client, EventHandler<EventArgs> completed, EventHandler<AsyncCompletedEventArgs> failed)
        {
            return new CreateReportBookForSingleReportCommand(viewModel, client, completed, failed) as ICommand;
        }
        public override void Execute(object param)
        {
            try
            {
                ViewModel.IsLocked = true;
                // Detaching first means one response runs only the newest handler, not one per
                // earlier execution.
                UnregisterEvent();
                Client.CreateReportBookForSingleReportCompleted += _handler = new EventHandler<CreateReportBookForSingleReportCompletedEventArgs>((s, e) =>
                {
                    try
                    {
                        // Completion needs a successful call with a non-null result. A cancelled
                        // call, or a null result with no error, raises neither completed nor
                        // failed.
                        if (!e.Cancelled && e.Error == null && e.Result != null)
                        {
                            ViewModel.TaskDefinition.Book = e.Result;
                            base.OnExecuteCompleted();
                        }
                        if (e.Error != null) OnExecuteFailed(e);
                    }
                    catch (Exception exception)
                    {
                        OnExecuteFailed(new AsyncCompletedEventArgs(exception, false, null));
                    }
                    finally
                    {
                        ViewModel.IsLocked = false;
                    }
                });
                // param as string gives null for any parameter that is not a string.
                Client.CreateReportBookForSingleReportAsync(ViewModel.InstanceId, param as string);
            }
            catch (Exception e)
            {
                OnExecuteFailed(new AsyncCompletedEventArgs(e, false, null));
            }
        }
        public override void UnregisterEvent()
        {
            // Does nothing before the first Execute, while _handler is still null.
            if (_handler != null) Client.CreateReportBookForSingleReportCompleted -= _handler;
        }
    }
}
