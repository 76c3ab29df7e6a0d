/*
 * Adds a scheduled task for a book through an asynchronous service call. Execute locks the view
 * model, attaches a completion handler to the client's AddScheduledTaskForBookCompleted event, and
 * then starts the call with the view model's InstanceId and the command parameter. On success the
 * returned task is appended to Tasks and made the current TaskDefinition. Errors go to
 * OnExecuteFailed. The handler always clears IsLocked when it finishes.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;
using EvroLix.ScheduledTasks.Common.Helpers;
using EvroLix.ScheduledTasks.ScheduledTasksService;
using EvroLix.ScheduledTasks.ViewModels;
using System.Windows;

namespace EvroLix.ScheduledTasks.Commands
{
    public class AddScheduledTaskForBookCommand : ServiceCommunicationCommandBase
    {
        private EventHandler<AddScheduledTaskForBookCompletedEventArgs> _handler;

        protected AddScheduledTaskForBookCommand(ScheduledTasksViewModel viewModel, ScheduledTasksServiceClient client, EventHandler<EventArgs> completed, EventHandler<AsyncCompletedEventArgs> failed)
            : base(viewModel, client, completed, failed)
        { }

        public static ICommand GetCommand(ScheduledTasksViewModel viewModel, ScheduledTasksServiceClient client, EventHandler<EventArgs> completed, EventHandler<AsyncCompletedEventArgs> failed)
        {
            return new AddScheduledTaskForBookCommand(viewModel, client, completed, failed);
        }

        public override void Execute(object param)
        {
            try
            {
                ViewModel.IsLocked = true;

                // Detaches the handler left by an earlier Execute, so that one completion does not
                // fire several stacked handlers.
                UnregisterEvent();
                // Storing the lambda in _handler gives UnregisterEvent the exact delegate instance
                // it needs in order to remove it later.
                Client.AddScheduledTaskForBookCompleted += _handler = (s, e) =>
                    {
                        try
                        {
                            // If the call was cancelled and has no error, nothing is added and no
                            // failure is reported. The view model is only unlocked.
                            if (!e.Cancelled && e.Error == null)
                            {
                                ViewModel.Tasks.Add(e.Result);
                                ViewModel.TaskDefinition = e.Result;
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

                // The parameter must be a string. Any other type makes the cast throw, and the
                // catch below reports that through OnExecuteFailed.
                Client.AddScheduledTaskForBookAsync(ViewModel.InstanceId, (string)param);
            }
            catch (Exception ex)
            {
                OnExecuteFailed(new AsyncCompletedEventArgs(ex, false, null));
            }
        }

        public override void UnregisterEvent()
        {
            if (_handler != null)
            {
                Client.AddScheduledTaskForBookCompleted -= _handler;
            }
        }
    }
}
