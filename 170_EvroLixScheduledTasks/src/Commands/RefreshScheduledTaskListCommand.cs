/*
 * Reloads the scheduled task list through the GetScheduledTasksCommand base, passing the view
 * model, service client and completion and failure handlers straight through. Instances come only
 * from the static GetCommand factory, since the constructor is protected. The command is enabled
 * only while the view model is neither locked nor editing.
 */
using System;
using EvroLix.ScheduledTasks.ViewModels;
using EvroLix.ScheduledTasks.ScheduledTasksService;
using System.Windows.Input;
using System.ComponentModel;

namespace EvroLix.ScheduledTasks.Commands
{
    public class RefreshScheduledTaskListCommand : GetScheduledTasksCommand
    {
        protected RefreshScheduledTaskListCommand(ScheduledTasksViewModel viewModel, ScheduledTasksServiceClient client, EventHandler<EventArgs> completed, EventHandler<AsyncCompletedEventArgs> failed)
            : base(viewModel, client, completed, failed)
        {
        }

        public static ICommand GetCommand(ScheduledTasksViewModel viewModel, ScheduledTasksServiceClient client, EventHandler<EventArgs> completed, EventHandler<AsyncCompletedEventArgs> failed)
        {
            return new RefreshScheduledTaskListCommand(viewModel, client, completed, failed);
        }

        /// <summary>
        /// Whether a parameter is passed or not, the result depends only on the two view model
        /// flags, and the locked check comes first.
        /// </summary>
        public override bool CanExecute(object parameter)
        {
            if (this.ViewModel.IsLocked)
            {
                return false;
            }
            if (this.ViewModel.IsEditing)
            {
                return false;
            }
            return true;
        }
    }
}
