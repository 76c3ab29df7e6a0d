/*
 * Creates a scheduled task for a report through the scheduled-tasks service client and puts the
 * returned task into the view model. Execute locks the view model, replaces any earlier completion
 * handler with a new one, then starts the asynchronous call with the command parameter as the
 * report argument. When the call completes, the handler adds the result to the task list, makes it
 * the task definition, sends errors to the failure callback and unlocks. Instances come from the
 * static GetCommand factory.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using EvroLix.ScheduledTasks.Resources;
using EvroLix.ScheduledTasks.ScheduledTasksService;
using EvroLix.ScheduledTasks.ViewModels;

namespace EvroLix.ScheduledTasks.Commands
{
    public class AddScheduledTaskForReportCommand : ServiceCommunicationCommandBase
    {
        protected AddScheduledTaskForReportCommand(ScheduledTasksViewModel viewModel,
            ScheduledTasksServiceClient client,
            EventHandler<EventArgs> completed,
            EventHandler<AsyncCompletedEventArgs> failed)
            : base(viewModel, client, completed, failed)
        {                
        }

        public static ICommand GetCommand(ScheduledTasksViewModel viewModel, ScheduledTasksServiceClient client,
            EventHandler<EventArgs> completed, EventHandler<AsyncCompletedEventArgs> failed)
        {
            return new AddScheduledTaskForReportCommand(viewModel, client, completed, failed);
        }

        /// <summary>
        /// Holds the handler last attached to the client's completion event so UnregisterEvent can
        /// detach it; it stays null until the first Execute.
        /// </summary>
        private EventHandler<AddScheduledTaskForReportCompletedEventArgs> _handler;

        public override void Execute(object param)
        {
            try 
            {
                // The lock stays set while the service call is in flight, and the handler's
                // finally clears it on every completion path.
                ViewModel.IsLocked = true;

                // The client is shared, so the earlier handler is removed before a new one is
                // attached; otherwise one completion would be handled once per past execution.
                UnregisterEvent();
                Client.AddScheduledTaskForReportCompleted += _handler = (s, e) =>
                    {
                        try
                        {
                            // The result is used only when the call was neither cancelled nor
                            // failed; a cancelled call with no error passes both checks silently
                            // and only unlocks.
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
                            // Exceptions thrown while applying the result are wrapped as not
                            // cancelled with no user state before reaching the failure callback.
                            OnExecuteFailed(new AsyncCompletedEventArgs(
                                ex, false, null));
                        }
                        finally
                        {
                            ViewModel.IsLocked = false;
                        }
                    };
                // call the web service
                Client.AddScheduledTaskForReportAsync(ViewModel.InstanceId,
                    (string)param);
            }
            catch (Exception ex)
            {
                // Exceptions raised before the asynchronous call starts, such as an
                // InvalidCastException when param is not a string, are reported here.
                OnExecuteFailed(new AsyncCompletedEventArgs(
                                    ex, false, null));
            }
        }

        public override void UnregisterEvent()
        {
            if(_handler != null)
            {
                Client.AddScheduledTaskForReportCompleted -= _handler;
            }
        }
    }
}
