/*
 * Asks the service for a report book chosen through a settings dialog and, when the dialog was
 * accepted, applies that book to the task definition. The dialog result arrives as the command
 * parameter and is captured by the reply handler. The view model is locked from before the call
 * until the reply handler's finally block.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using EvroLix.ScheduledTasks.ViewModels;
using EvroLix.ScheduledTasks.ScheduledTasksService;

namespace EvroLix.ScheduledTasks.Commands
{
    public class GetReportBookForSettingsCommand : ServiceCommunicationCommandBase
    {
        private EventHandler<GetReportBookForSettingsCompletedEventArgs> _handler;
        protected GetReportBookForSettingsCommand(ScheduledTasksViewModel viewModel, ScheduledTasksServiceClient client, EventHandler<EventArgs> completed, EventHandler<AsyncCompletedEventArgs> failed)
            : base(viewModel, client, completed, failed)
        { }

        public static ICommand GetCommand(ScheduledTasksViewModel viewModel, ScheduledTasksServiceClient client, EventHandler<EventArgs> completed, EventHandler<AsyncCompletedEventArgs> failed)
        {
            return new GetReportBookForSettingsCommand(viewModel, client, completed, failed);
        }

        public override void Execute(object param)
        {
            try
            {
                // The dialog's DialogResult after the value is selected. It's used to pass
                // state to an event handler.
                int dialogResult = Convert.ToInt32(param);

                // Convert.ToInt32 above turns a null parameter into 0, which counts as an accepted
                // dialog; a parameter it cannot convert throws before this lock is taken.
                ViewModel.IsLocked = true;

                // Succeeded
                Client.GetReportBookForSettingsCompleted += _handler = delegate (object s, GetReportBookForSettingsCompletedEventArgs e)
                {
                    try
                    {
                        if (e.Cancelled == false && e.Error == null)
                        {
                            ReportBook result = e.Result;

                            // Zero means accepted: the book is marked dirty and assigned to Book
                            // before the book type is considered.
                            if (dialogResult == 0)
                            {
                                result.IsDirty = true;
                                ViewModel.TaskDefinition.Book = result;

                                ScheduledTaskBookType type = ViewModel.TaskDefinition.BookType;
                                // Global and local books are both stored as local copies: for
                                // GlobalBook, SetReportBook receives (result, LocalBook), and
                                // LocalBook keeps its type. Other book types keep only the Book
                                // assignment above.
                                if ((type == ScheduledTaskBookType.GlobalBook) || (type == ScheduledTaskBookType.LocalBook))
                                {
                                    result.IsLocal = true;

                                    if (type == ScheduledTaskBookType.GlobalBook)
                                    {
                                        type = ScheduledTaskBookType.LocalBook;
                                    }
                                    ViewModel.TaskDefinition.SetReportBook(result, type);
                                }
                            }
                            else
                            {
                                // Operation is cancelled, set the state back to the way it was.
                                // Update only those properties that user can change...
                                result.IsDirty = ViewModel.TaskDefinition.IsDirty;
                            }
                            // Completion is raised whether or not the dialog was accepted; when it
                            // was not, the returned book is not assigned to the task definition,
                            // and only its IsDirty flag is copied from TaskDefinition.
                            OnExecuteCompleted();
                        }

                        // Errors are forwarded with the service's own event arguments; a cancelled
                        // reply without an error raises no event.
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

                // Make the async call
                Client.GetReportBookForSettingsAsync(ViewModel.InstanceId);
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
                Client.GetReportBookForSettingsCompleted -= _handler;
            }
        }
    }
}
