/*
 * Opens the book settings for the task definition being edited. For a global book that has a
 * ReportBook, it first fetches the report book definition by ReportBook.ID. When that fetch
 * completes, it runs SetReportBookForSettingsCommand with TaskDefinition.Book. For other books it
 * runs that step at once. CanExecute is true only while editing a definition of type GlobalBook or
 * LocalBook that has a ReportBook, and it is false for a global book whose ReportBook has
 * CanUseForBursting set.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;
using EvroLix.ScheduledTasks.Common.Helpers;
using EvroLix.ScheduledTasks.ScheduledTasksService;
using EvroLix.ScheduledTasks.ViewModels;

namespace EvroLix.ScheduledTasks.Commands
{
    public class BookTreeAcceptedItemSettingsCommand : CommandBase
    {
        protected BookTreeAcceptedItemSettingsCommand(ScheduledTasksViewModel viewModel, 
            ScheduledTasksServiceClient client, EventHandler<EventArgs> completed, 
            EventHandler<AsyncCompletedEventArgs> failed)
            : base(viewModel, client, completed, failed)
        {
        }

        public static ICommand GetCommand(ScheduledTasksViewModel viewModel, 
            ScheduledTasksServiceClient client, EventHandler<EventArgs> completed, 
            EventHandler<AsyncCompletedEventArgs> failed)
        {
            return new BookTreeAcceptedItemSettingsCommand(viewModel, client, completed, failed);
        }

        public override void Execute(object param)
        {
            try
            {
                // Execute repeats the editing check itself, so calling it while not editing does
                // nothing.
                if (ViewModel.TaskDefinition != null && ViewModel.IsEditing)
                {
                    // This is the follow-up step shared by both branches. It passes this command's
                    // own completed and failed handlers to the settings command, so the caller is
                    // notified when the whole chain ends.
                    EventHandler<EventArgs> completed = (s, e) =>
                        {
                            var getBookDefinitionCommand = SetReportBookForSettingsCommand.GetCommand(
                                    ViewModel,
                                    Client,
                                    CompletedEventHandler,
                                    FailedEventHandler);

                            // If the settings command refuses to run, the chain stops without
                            // raising any event.
                            if (getBookDefinitionCommand.CanExecute(null))
                            {
                                getBookDefinitionCommand.Execute(ViewModel.TaskDefinition.Book);
                            }
                        };

                    if (ViewModel.TaskDefinition.ReportBook != null && ViewModel.TaskDefinition.BookType == ScheduledTaskBookType.GlobalBook)
                    {
                        // Failures of the definition fetch are passed on as failures of this
                        // command.
                        EventHandler<AsyncCompletedEventArgs> failed = (s, e) =>
                            {
                                OnExecuteFailed(e);
                            };
                        var command = GetReportBookDefinitionCommand.GetCommand(
                            ViewModel, 
                            Client, 
                            completed, 
                            failed);

                        command.Execute(ViewModel.TaskDefinition.ReportBook.ID);
                    }
                    else
                    {
                        // A local book, or a book with no ReportBook, skips the fetch and runs the
                        // follow-up step directly.
                        completed(this, EventArgs.Empty);
                    }
                }
            }
            catch (Exception ex)
            {
                OnExecuteFailed(new AsyncCompletedEventArgs(ex, false, null));
            }
        }

        public override bool CanExecute(object parameter)
        {
            if (ViewModel.TaskDefinition != null && ViewModel.IsEditing)
            {
                // Examples: a LocalBook with a ReportBook gives true. A GlobalBook whose
                // ReportBook can be used for bursting gives false. Any book with no ReportBook
                // gives false.
                if ((ViewModel.TaskDefinition.BookType == ScheduledTaskBookType.GlobalBook
                     || ViewModel.TaskDefinition.BookType == ScheduledTaskBookType.LocalBook)
                    && ViewModel.TaskDefinition.ReportBook != null)
                {
                    if (ViewModel.TaskDefinition.BookType == ScheduledTaskBookType.GlobalBook
                        && ViewModel.TaskDefinition.ReportBook.CanUseForBursting)
                    {
                        return false;
                    }

                    return true;
                }
            }

            return false;
        }
    }
}
