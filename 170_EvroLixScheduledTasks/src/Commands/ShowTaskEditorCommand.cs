/*
 * Opens the editor for a scheduled task. Execute makes the task the view model's current task and
 * runs GetScheduledTaskDefinitionCommand to load its definition. The caller's completed handler is
 * wrapped so that the editor is activated only when the loaded definition's ID matches the current
 * task. Load failures go straight to the caller's failed handler. The command cannot run while the
 * view model is locked.
 */
using System;
using System.Windows.Input;
using EvroLix.ScheduledTasks.ViewModels;
using EvroLix.ScheduledTasks.ScheduledTasksService;
using System.ComponentModel;

namespace EvroLix.ScheduledTasks.Commands
{
    public class ShowTaskEditorCommand : CommandBase
    {
        #region constructor
        protected ShowTaskEditorCommand(ScheduledTasksViewModel viewModel, ScheduledTasksServiceClient client, EventHandler<EventArgs> completed, EventHandler<AsyncCompletedEventArgs> failed) : base(viewModel, client, completed, failed) { }
        public static ICommand GetCommand(ScheduledTasksViewModel viewModel, ScheduledTasksServiceClient client, EventHandler<EventArgs> completed, EventHandler<AsyncCompletedEventArgs> failed)
        {
            return new ShowTaskEditorCommand(viewModel, client, completed, failed);
        }
        #endregion
        #region command's core task
        public override void Execute(object param)
        {
            try
            {
                // The exact type match means a null, a subclass or any other parameter is ignored
                // without raising either handler.
                if (param != null && param.GetType() == typeof(ScheduledTask))
                {
                    ViewModel.CurrentTask = param as ScheduledTask;
                    var c = new EventHandler<EventArgs>((s, e) =>
                    {
                        try
                        {
                            // If CurrentTask changed while the definition was loading, the IDs
                            // differ and the editor stays closed.
                            if (ViewModel.TaskDefinition.ID == ViewModel.CurrentTask.ID) ViewModel.ActivateEditor();
                        }
                        finally
                        {
                            // In finally, so the caller's completed handler runs even if
                            // activation throws.
                            this.CompletedEventHandler(s, e);
                        }
                    });
                    var cmd = GetScheduledTaskDefinitionCommand.GetCommand(ViewModel, Client, c, this.FailedEventHandler);
                    cmd.Execute(ViewModel.CurrentTask.ID.ToString());
                }
            }
            catch(Exception exception)
            {
                this.OnExecuteFailed(new AsyncCompletedEventArgs(exception, false, null));
            }
        }
        #endregion
        public override bool CanExecute(object parameter)
        {
            // IsLocked is set by service commands such as the report book creation while their
            // call is pending.
            if (ViewModel.IsLocked) return false;
            return true;
        }
    }
}
