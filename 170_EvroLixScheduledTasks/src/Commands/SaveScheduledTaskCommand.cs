/*
 * Saves the view model's current task definition through the service client. Execute locks the
 * view model, replaces its completion handler on the shared client and starts the asynchronous
 * save. The reply handler copies the returned ID back into the definition, clears its dirty flag
 * and reports through the completed or failed callbacks supplied to the base class. IsLocked is
 * cleared on every path that ends the call.
 */
using System;
using System.Windows.Input;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

using EvroLix.ScheduledTasks.Common.Helpers;
using EvroLix.ScheduledTasks.Common.Commands;
using EvroLix.ScheduledTasks.ViewModels;
using EvroLix.ScheduledTasks.ScheduledTasksService;
using EvroLix.ScheduledTasks.Validators;
using EvroLix.ScheduledTasks.Resources;

namespace EvroLix.ScheduledTasks.Commands
{
    /// <summary>
    /// Instances come only from GetCommand, because the constructor is protected.
    /// </summary>
    public class SaveScheduledTaskCommand: ServiceCommunicationCommandBase
    {
        #region Members

        /// <summary>
        /// Holds the reply handler attached on the most recent Execute, so UnregisterEvent can
        /// detach that exact delegate from the client.
        /// </summary>
        private EventHandler<SaveScheduledTaskCompletedEventArgs> _handler;

        #endregion Members

        #region Constructors

        protected SaveScheduledTaskCommand(ScheduledTasksViewModel viewModel,
                    ScheduledTasksServiceClient client,
                    EventHandler<EventArgs> completed,
                    EventHandler<AsyncCompletedEventArgs> failed)
                    : base(viewModel, client, completed, failed) { }

        #endregion Constructors

        #region ICommand Members

        /// <summary>
        /// Returns the command typed as ICommand. Each call builds a new instance with its own
        /// handler field.
        /// </summary>
        public static ICommand GetCommand(ScheduledTasksViewModel viewModel,
            ScheduledTasksServiceClient client,
            EventHandler<EventArgs> completed,
            EventHandler<AsyncCompletedEventArgs> failed)
        {
            return new SaveScheduledTaskCommand(viewModel, client, completed, failed);
        }

        public override void Execute(object param)
        {
            try
            {
                // Stays set until the reply handler's finally block runs, or until the outer catch
                // runs if sending fails.
                ViewModel.IsLocked = true;
                // A new handler is attached on every Execute, and _handler keeps only the latest
                // one. The earlier handler is detached before the new one is attached.
                UnregisterEvent();
                // The lambda is stored in _handler and attached to the client in the same
                // expression, so the stored delegate is the attached one.
                Client.SaveScheduledTaskCompleted += _handler = (object s, SaveScheduledTaskCompletedEventArgs e) =>
                {
                    try
                    {
                        if (!e.Cancelled)
                            if (e.Error == null && e.Result != null)
                            {
                                // The returned value becomes the definition's ID, so a first save
                                // of a new task gives it the server-assigned ID. The setter is
                                // called only when the value differs.
                                if (ViewModel.TaskDefinition.ID != e.Result.Value)
                                    ViewModel.TaskDefinition.ID = e.Result.Value;
                                // The dirty flag is cleared only after the ID is copied, and only
                                // on a successful, uncancelled reply.
                                ViewModel.TaskDefinition.ResetDirtyFlag();
                                OnExecuteCompleted();
                            }
                        // This check does not look at Cancelled. A cancelled reply with an error
                        // or no result still reports failure, while a cancelled reply with a
                        // result and no error reports neither outcome.
                        if (e.Error != null || e.Result == null)
                        {
                            OnExecuteFailed(e);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Exceptions thrown while applying the reply are wrapped so they reach the
                        // same failure callback as service errors.
                        OnExecuteFailed(new AsyncCompletedEventArgs(ex, false, null));
                    }
                    finally
                    {
                        ViewModel.IsLocked = false;
                    }
                };
                // The instance ID is sent with the definition on each save.
                Client.SaveScheduledTaskAsync(ViewModel.InstanceId, ViewModel.TaskDefinition);
            }
            catch (Exception e)
            {
                // Failures raised before the call is sent clear IsLocked here.
                ViewModel.IsLocked = false;
                OnExecuteFailed(new AsyncCompletedEventArgs(e, false, null));
            }
        }
        
        /// <summary>
        /// Enabled only while a definition is loaded and IsEditing is true.
        /// </summary>
        public override bool CanExecute(object parameter)
        {
            if (ViewModel.TaskDefinition != null && ViewModel.IsEditing)
                return true;
            else
                return false;
        }

        #endregion ICommand Members

        /// <summary>
        /// Does nothing before the first Execute, because _handler is still null.
        /// </summary>
        public override void UnregisterEvent()
        {
            if (_handler != null)
                Client.SaveScheduledTaskCompleted -= _handler;
        }
    }
}
