/*
 * Loads the scheduled tasks context for the view model's instance from the service and stores it
 * in ViewModel.TasksContext. It follows the same sequence as the other service commands: lock,
 * attach a reply handler to the shared client and start the asynchronous call. The handler then
 * stores the result and raises completion, or forwards the error, and unlocks. The parameter is
 * ignored.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using EvroLix.ScheduledTasks.ViewModels;
using EvroLix.ScheduledTasks.ScheduledTasksService;

namespace EvroLix.ScheduledTasks.Commands
{
    public class GetScheduledTasksContextCommand : ServiceCommunicationCommandBase
    {
        /// <summary>
        /// Holds only the most recent handler attached by Execute, for UnregisterEvent to remove.
        /// </summary>
        private EventHandler<GetScheduledTasksContextCompletedEventArgs> _handler;
        protected GetScheduledTasksContextCommand(ScheduledTasksViewModel viewModel, ScheduledTasksServiceClient client, EventHandler<EventArgs> completed, EventHandler<AsyncCompletedEventArgs> failed)
            : base(viewModel, client, completed, failed)
        { }

        public static ICommand GetCommand(ScheduledTasksViewModel viewModel, ScheduledTasksServiceClient client, EventHandler<EventArgs> completed, EventHandler<AsyncCompletedEventArgs> failed)
        {
            return new GetScheduledTasksContextCommand(viewModel, client, completed, failed);
        }

        public override void Execute(object param)
        {
            try
            {
                // Unlocked in the reply handler's finally block, or below if the call cannot start.
                ViewModel.IsLocked = true;

                // Succeeded
                Client.GetScheduledTasksContextCompleted += _handler = delegate (object s, GetScheduledTasksContextCompletedEventArgs e)
                {
                    try
                    {
                        // A cancelled reply with no error leaves TasksContext unchanged and raises
                        // neither event.
                        if (e.Cancelled == false && e.Error == null)
                        {
                            // The whole context object is replaced; values from the previous
                            // context are not merged into it.
                            ViewModel.TasksContext = e.Result;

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
                Client.GetScheduledTasksContextAsync(ViewModel.InstanceId, ViewModel.InstanceId);
            }
            catch (Exception ex)
            {
                ViewModel.IsLocked = false;
                OnExecuteFailed(new AsyncCompletedEventArgs(ex, false, null));
            }
        }

        /// <summary>
        /// Detaches the reply handler from the client, and does nothing if Execute has not attached
        /// one.
        /// </summary>
        public override void UnregisterEvent()
        {
            if (_handler != null)
            {
                Client.GetScheduledTasksContextCompleted -= _handler;
            }
        }
    }
}
