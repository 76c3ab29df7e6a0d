/*
 * Prepares the settings of a scheduled task bound to a single report, then assigns the task's
 * report book to the settings. If the task's single report has no report book yet,
 * CreateReportBookForSingleReportCommand runs first, and SetReportBookForSettingsCommand runs only
 * when that command completes. Otherwise SetReportBookForSettingsCommand runs at once. Completion
 * and failure then reach the CompletedEventHandler and FailedEventHandler this command was built
 * with.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;
using EvroLix.ScheduledTasks.ScheduledTasksService;
using EvroLix.ScheduledTasks.ViewModels;

namespace EvroLix.ScheduledTasks.Commands
{
    public class ReportTreeAcceptedItemSettingsCommand : CommandBase
    {
        protected ReportTreeAcceptedItemSettingsCommand(ScheduledTasksViewModel viewModel, ScheduledTasksServiceClient client,
                                          EventHandler<EventArgs> completed,
                                          EventHandler<AsyncCompletedEventArgs> failed)
            : base(viewModel, client, completed, failed)
        {
        }

        public static ICommand GetCommand(ScheduledTasksViewModel viewModel, ScheduledTasksServiceClient client,
                                          EventHandler<EventArgs> completed,
                                          EventHandler<AsyncCompletedEventArgs> failed)
        {
            return new ReportTreeAcceptedItemSettingsCommand(viewModel, client, completed, failed);
        }

        public override void Execute(object param)
        {
            EventHandler<EventArgs> completedEventHandler = null;
            EventHandler<AsyncCompletedEventArgs> failedEventHandler = null;

            try
            {
                // Outside edit mode, or with no task definition, the command does nothing and
                // raises neither completion nor failure.
                if (ViewModel.TaskDefinition != null && ViewModel.IsEditing)
                {
                    if (completedEventHandler == null)
                        completedEventHandler = delegate(object s, EventArgs e)
                        {
                            // This runs after any report-book creation, so the settings command
                            // receives TaskDefinition.Book as it stands at that point.
                            // CompletedEventHandler is raised even when the settings command's
                            // CanExecute returns false.
                            ICommand setReportBookForSettingsCommand = SetReportBookForSettingsCommand.GetCommand(ViewModel, Client, CompletedEventHandler, FailedEventHandler);

                            if (setReportBookForSettingsCommand.CanExecute(null))
                                setReportBookForSettingsCommand.Execute(ViewModel.TaskDefinition.Book);

                            CompletedEventHandler(this, EventArgs.Empty);
                        };

                    // Execute does not check BookType. Only CanExecute requires
                    // ScheduledTaskBookType.SingleReport.
                    if(ViewModel.TaskDefinition.SingleReport != null && !ViewModel.TaskDefinition.HasSingleReportReportBook(ViewModel.TaskDefinition.SingleReport.ID))
                    {
                        if (failedEventHandler == null)
                            failedEventHandler = delegate(object s, AsyncCompletedEventArgs e)
                                                     {
                                                         // A creation failure goes to this command's
                                                         // OnExecuteFailed and is also forwarded to
                                                         // FailedEventHandler.
                                                         OnExecuteFailed(e);
                                                         FailedEventHandler(this, e);
                                                     };

                        ICommand command = CreateReportBookForSingleReportCommand.GetCommand(ViewModel, Client, completedEventHandler, failedEventHandler);
                        // The report's ID identifies which report to create a book for. The
                        // chained completion handler above continues the work when creation
                        // succeeds.
                        command.Execute(ViewModel.TaskDefinition.SingleReport.ID);
                    }
                    else
                    {
                        // The report already has a book, or there is no single report, so the
                        // settings step runs synchronously.
                        completedEventHandler(this, EventArgs.Empty);
                    }
                }
            }
            catch (Exception ex)
            {
                // Only exceptions thrown while starting the chain are caught here. Failures inside
                // the creation command arrive through failedEventHandler instead.
                OnExecuteFailed(new AsyncCompletedEventArgs(ex, false, null));
            }
        }

        public override bool CanExecute(object parameter)
        {
            if (ViewModel.TaskDefinition != null && ViewModel.IsEditing
                && ViewModel.TaskDefinition.BookType == ScheduledTaskBookType.SingleReport
                && ViewModel.TaskDefinition.SingleReport != null)
            {
                return true;
            }

            return false;
        }
    }
}
