/*
 * Loads the full definition of the task's report book from the service and stores it in
 * ViewModel.TaskDefinition.Book before raising completion. Execute ignores its parameter; the book
 * ID always comes from TaskDefinition.ReportBook. Each Execute attaches a new reply handler to the
 * shared client, and UnregisterEvent can later detach it.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using EvroLix.ScheduledTasks.ViewModels;
using EvroLix.ScheduledTasks.ScheduledTasksService;

namespace EvroLix.ScheduledTasks.Commands
{
    public class GetReportBookDefinitionCommand : ServiceCommunicationCommandBase
    {
        /// <summary>
        /// Kept so that UnregisterEvent can detach the handler from the shared client; only the
        /// handler from the latest Execute call is held.
        /// </summary>
        private EventHandler<GetReportBookDefinitionCompletedEventArgs> _handler;
        protected GetReportBookDefinitionCommand(ScheduledTasksViewModel viewModel, ScheduledTasksServiceClient client, EventHandler<EventArgs> completed, EventHandler<AsyncCompletedEventArgs> failed)
            : base(viewModel, client, completed, failed)
        { }

        public static ICommand GetCommand(ScheduledTasksViewModel viewModel, ScheduledTasksServiceClient client, EventHandler<EventArgs> completed, EventHandler<AsyncCompletedEventArgs> failed)
        {
            return new GetReportBookDefinitionCommand(viewModel, client, completed, failed);
        }

        public override void Execute(object param)
        {
            try
            {
                // The lock lasts for the whole round trip and is released in the reply handler's
                // finally block, whatever the reply.
                ViewModel.IsLocked = true;

                // Succeeded
                Client.GetReportBookDefinitionCompleted += _handler = delegate (object s, GetReportBookDefinitionCompletedEventArgs e)
                {
                    try
                    {
                        // A cancelled reply without an error stores nothing and raises neither
                        // event, but the lock is still released.
                        if (e.Cancelled == false && e.Error == null)
                        {
                            ViewModel.TaskDefinition.Book = e.Result;

                            OnExecuteCompleted();
                        }

                        if (e.Error != null)
                        {
                            OnExecuteFailed(e);
                        }
                    }
                    catch (Exception ex)
                    {
                        OnExecuteFailed(new AsyncCompletedEventArgs(ex, false, null));
                    }
                    finally
                    {
                        ViewModel.IsLocked = false;
                    }
                };

                // Make the async call
                Client.GetReportBookDefinitionAsync(ViewModel.InstanceId, ViewModel.TaskDefinition.ReportBook.ID.ToString());
            }
            catch (Exception ex)
            {
                // A null TaskDefinition or ReportBook throws while the request is built and lands
                // here with the lock still held, so the lock is released before the failure is
                // reported.
                ViewModel.IsLocked = false;
                OnExecuteFailed(new AsyncCompletedEventArgs(ex, false, null));
            }
        }

        public override void UnregisterEvent()
        {
            if (_handler != null)
            {
                Client.GetReportBookDefinitionCompleted -= _handler;
            }
        }
    }
}
