/*
 * Starts editing a new scheduled task. Execute puts a fresh ScheduledTaskDefinition, built on the
 * view model's TasksContext, into the view model, opens the editor and marks the view model as
 * editing. The protected constructor leaves GetCommand as the way to create the command, and
 * CanExecute blocks it while an edit is in progress.
 */
using System;
using System.Windows.Input;
using EvroLix.ScheduledTasks.ScheduledTasksService;
using EvroLix.ScheduledTasks.ViewModels;

namespace EvroLix.ScheduledTasks.Commands
{
    public class NewTaskCommand : CommandBase
    {

        protected NewTaskCommand(ScheduledTasksViewModel viewModel,
                                    ScheduledTasksServiceClient client,
                                    EventHandler<EventArgs> completed,
                                    EventHandler<System.ComponentModel.AsyncCompletedEventArgs> failed)
            : base(viewModel, client, completed, failed)
        {
        }


        public static ICommand GetCommand(ScheduledTasksViewModel viewModel,
                                            ScheduledTasksServiceClient client,
                                            EventHandler<EventArgs> completed,
                                            EventHandler<System.ComponentModel.AsyncCompletedEventArgs> failed)
        {
            return new NewTaskCommand(viewModel, client, completed, failed);
        }


        public override void Execute(object param)
        {
            try
            {
                // The new definition replaces whatever TaskDefinition was held before, with no
                // dirty check here.
                this.ViewModel.TaskDefinition = new ScheduledTaskDefinition(this.ViewModel.TasksContext);

                this.ViewModel.ActivateEditor();
                this.ViewModel.IsEditing = true;
                // Refresh command states after IsEditing changes, since this command's CanExecute
                // now returns false.
                ViewModel.InvalidateCommands();

            }
            catch (Exception ex)
            {
                // Errors go to the failure handler as not-cancelled AsyncCompletedEventArgs with
                // no user state, so they do not escape Execute.
                this.OnExecuteFailed(new System.ComponentModel.AsyncCompletedEventArgs(ex, false, null));
            }

        }


        public override bool CanExecute(object parameter)
        {
            if (this.ViewModel.IsEditing == true)
                return false;

            return true;

        }

    }
}
