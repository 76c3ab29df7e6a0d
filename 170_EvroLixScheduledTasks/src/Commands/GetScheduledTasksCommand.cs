/*
 * Loads the list of scheduled tasks for ViewModel.InstanceId from the service and stores it in
 * ViewModel.Tasks. Execute locks the view model, attaches a reply handler to the shared client and
 * starts the asynchronous call. The handler either stores the result and raises completion or
 * forwards the error, and it always unlocks. UnregisterEvent detaches the handler afterwards.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using EvroLix.ScheduledTasks.ViewModels;
using EvroLix.ScheduledTasks.ScheduledTasksService;

namespace EvroLix.ScheduledTasks.Commands
{
    public class GetScheduledTasksCommand : ServiceCommunicationCommandBase
    {
        /// <summary>
        /// Latest handler attached by Execute, held so that UnregisterEvent can remove it from the
        /// client's event.
        /// </summary>
        private EventHandler<GetScheduledTasksCompletedEventArgs> _handler;
        protected GetScheduledTasksCommand(ScheduledTasksViewModel viewModel, ScheduledTasksServiceClient client, EventHandler<EventArgs> completed, EventHandler<AsyncCompletedEventArgs> failed)
            : base(viewModel, client, completed, failed)
        { }

        public static ICommand GetCommand(ScheduledTasksViewModel viewModel, ScheduledTasksServiceClient client, EventHandler<EventArgs> completed, EventHandler<AsyncCompletedEventArgs> failed)
        {
            return new GetScheduledTasksCommand(viewModel, client, completed, failed);
        }

        public override void Execute(object param)
        {
            try
            {
                // The lock stays on for the whole round trip: the reply handler's finally block
                // releases it, or the catch below if the call cannot be started.
                ViewModel.IsLocked = true;

                // Succeeded
                Client.GetScheduledTasksCompleted += _handler = delegate (object s, GetScheduledTasksCompletedEventArgs e)
                {
                    try
                    {
                        // Result is read only when the call was neither cancelled nor failed; a
                        // cancellation without an error raises no event at all.
                        if (e.Cancelled == false && e.Error == null)
                        {
                            ViewModel.Tasks = e.Result;

                            OnExecuteCompleted();
                        }

                        if (e.Error != null)
                        {
                            OnExecuteFailed(e);
                        }
                    }
                    catch (Exception ex)
                    {
                        // An exception thrown while storing the result, or by OnExecuteCompleted
                        // itself, is reported here as a failure, so a command can raise completion
                        // and then failure.
                        OnExecuteFailed(new AsyncCompletedEventArgs(ex, false, null));
                    }
                    finally
                    {
                        ViewModel.IsLocked = false;
                    }
                };

                // Make the async call
                Client.GetScheduledTasksAsync(ViewModel.InstanceId);
            }
            catch (Exception ex)
            {
                ViewModel.IsLocked = false;
                OnExecuteFailed(new AsyncCompletedEventArgs(ex, false, null));
            }
        }

        public override void UnregisterEvent()
        {
            if (_handler != null)
            {
                Client.GetScheduledTasksCompleted -= _handler;
            }
        }
    }
}
