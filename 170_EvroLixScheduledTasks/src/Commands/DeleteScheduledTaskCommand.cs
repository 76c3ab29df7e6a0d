/*
 * Deletes the selected scheduled task after the user confirms in a yes/no dialog. Execute captures
 * the current task and its list index before the dialog opens. Only a confirmed close locks the
 * view model, attaches a completion handler and starts the asynchronous delete by task ID. A true
 * result removes the task at the captured index and raises completion; a service error or a false
 * result goes to the failure callback. The view model is unlocked on every completion path.
 * CanExecute allows the command only when the view model is unlocked, not editing and has a
 * current task.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;
using Dorveren.Common.Controls;
using EvroLix.ScheduledTasks.Resources;
using EvroLix.ScheduledTasks.ScheduledTasksService;
using EvroLix.ScheduledTasks.ViewModels;

namespace EvroLix.ScheduledTasks.Commands
{
    public class DeleteScheduledTaskCommand : ServiceCommunicationCommandBase
    {
        protected DeleteScheduledTaskCommand(ScheduledTasksViewModel viewModel, 
            ScheduledTasksServiceClient client,
            EventHandler<EventArgs> completed,
            EventHandler<AsyncCompletedEventArgs> failed)
            :base(viewModel, client, completed, failed) 
        {
                
        }

        public static ICommand GetCommand(ScheduledTasksViewModel viewModel, ScheduledTasksServiceClient client,
            EventHandler<EventArgs> completed, EventHandler<AsyncCompletedEventArgs> failed) 
        {
            return new DeleteScheduledTaskCommand(viewModel, client, completed, failed);
        }

        /// <summary>
        /// Handler last attached to the client's delete-completed event, kept so UnregisterEvent
        /// can detach it.
        /// </summary>
        private EventHandler<DeleteScheduledTaskCompletedEventArgs> _handler;

        public override void Execute(object param)
        {
            try 
            {
                string title = ScheduledTasksEditorStrings.TITLE_CONFIRM_DELETION;
                // The dialog header reuses the same confirmation title string as the window title.
                string header = ScheduledTasksEditorStrings.TITLE_CONFIRM_DELETION;
                // This reads CurrentTask.LocalizedName, so a null CurrentTask throws here and the
                // outer catch reports it; CanExecute normally prevents that case.
                string message = string.Format(
                    ScheduledTasksEditorStrings.CONFIRM_DELETION_ARE_YOU_SURE,
                    ViewModel.CurrentTask.LocalizedName);
                // saving these values so that we can remove this specific task from the list, but leave
                // the current task selected.
                ScheduledTask task = ViewModel.CurrentTask;
                // If the task is not in Tasks, IndexOf gives -1, and the later RemoveAt(-1) throws
                // inside the handler, where it is reported as a failure.
                int idx = ViewModel.Tasks.IndexOf(task);

                var confirmDialog = new DialogBox();
                confirmDialog.Show(
                    title,
                    header,
                    message,
                    DialogType.YesNo);
                // Nothing happens when the dialog is cancelled or answered No; only an explicit
                // Yes proceeds.
                confirmDialog.Closed += (s, e) =>
                {
                    if (!confirmDialog.WasCanceled
                        && confirmDialog.DialogResult.HasValue
                        && confirmDialog.DialogResult.Value)
                    {
                        // Locking starts only after confirmation, so the command stays available
                        // while the dialog is open.
                        ViewModel.IsLocked = true;

                        Client.DeleteScheduledTaskCompleted += _handler = (se, ev) =>
                        {
                            try
                            {
                                // A true result means the service deleted the task.
                                if (!ev.Cancelled && ev.Error == null && ev.Result)
                                {
                                    ViewModel.Tasks.RemoveAt(idx);
                                    if (ViewModel.Tasks.Count == 0)
                                    {
                                        // An emptied list clears the selection.
                                        ViewModel.CurrentTask = null;
                                    }
                                    else 
                                    {
                                        // This clamps the index to the last remaining position;
                                        // for example, removing index 2 from 3 tasks leaves 2, and
                                        // idx becomes Math.Min(2, 1) = 1.
                                        idx = Math.Min(idx,
                                            ViewModel.Tasks.Count - 1);
                                    }
                                    OnExecuteCompleted();
                                }
                                else if (ev.Error != null)
                                {
                                    OnExecuteFailed(ev);
                                }
                                else if (!ev.Result)
                                {
                                    // A false result without an error is rebuilt as event args
                                    // carrying a "Deletion failed" exception, so the failure
                                    // callback always receives an Error.
                                    ev = new DeleteScheduledTaskCompletedEventArgs(
                                        new object[]{ev.Result},
                                        new Exception("Deletion failed"),
                                        ev.Cancelled,
                                        ev.UserState);
                                    OnExecuteFailed(ev);
                                }
                            }
                            catch (Exception ex) 
                            {
                                OnExecuteFailed(new AsyncCompletedEventArgs(
                                    ex, false, null));
                            }
                            finally 
                            {
                                ViewModel.IsLocked = false;
                            }
                        };
                        // The ID comes from the task captured before the dialog, not from
                        // CurrentTask, which may change while the dialog is open.
                        Client.DeleteScheduledTaskAsync(ViewModel.InstanceId, task.ID.ToString());
                    }
                };
            }
            catch (Exception ex) 
            {
                // This catches exceptions raised while building the message or showing the dialog,
                // before any service call exists.
                OnExecuteFailed(new AsyncCompletedEventArgs(
                                    ex, false, null));
            }
        }

        /// <summary>
        /// This blocks a second deletion while a call is in flight, blocks deletion during editing,
        /// and requires a selected task.
        /// </summary>
        public override bool CanExecute(object parameter)
        {
            // Check to see if the command is already executing and if the ViewModel is in edit mode
            if (ViewModel.IsLocked)
                return false;
            
            if (ViewModel.IsEditing)
                return false;

            if (ViewModel.CurrentTask != null)
                return true;

            return false;
        }

        public override void UnregisterEvent()
        {
            if(_handler != null)
            {
                Client.DeleteScheduledTaskCompleted -= _handler;
            }
        }
    }
}
