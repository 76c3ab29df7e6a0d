/*
 * Runs the single-report book creation only when the task definition on the shared view model is a
 * single-report book whose report has no book yet. It passes that report's ID to the base command
 * as its parameter. In every other case it signals completion at once, without a service call.
 */
using System;

using EvroLix.ScheduledTasks.ViewModels;
using EvroLix.ScheduledTasks.ScheduledTasksService;
using System.Windows.Input;
using System.ComponentModel;
namespace EvroLix.ScheduledTasks.Commands
{
    public class ConditionalCreateReportBookForSingleReportCommand : CreateReportBookForSingleReportCommand
    {
        #region constructor
        protected ConditionalCreateReportBookForSingleReportCommand(ScheduledTasksViewModel viewModel, ScheduledTasksServiceClient client, EventHandler<EventArgs> completed, EventHandler<AsyncCompletedEventArgs> failed) : base(viewModel, client, completed, failed) { }
        public static ICommand GetCommand(ScheduledTasksViewModel viewModel, ScheduledTasksServiceClient client, EventHandler<EventArgs> completed, EventHandler<AsyncCompletedEventArgs> failed)
        {
            return new ConditionalCreateReportBookForSingleReportCommand(viewModel, client, completed, failed);
        }
        #endregion
        #region command's core task
        public override void Execute(object param)
        {
            try
            {
                var definition = ViewModel.TaskDefinition;
                // The null test on SingleReport must come before the two reads of its ID. Example:
                // a SingleReport definition whose report already has a book takes the else branch.
                if (definition.BookType == ScheduledTaskBookType.SingleReport && definition.SingleReport != null && !definition.HasSingleReportReportBook(definition.SingleReport.ID))
                {
                    base.Execute(definition.SingleReport.ID);
                }
                else
                {
                    // Completing here lets a caller's chain carry on as if the book had been
                    // created.
                    base.OnExecuteCompleted();
                }
            }
            catch (Exception e)
            {
                OnExecuteFailed(new AsyncCompletedEventArgs(e, false, null));
            }
        }
        #endregion
    }
}
