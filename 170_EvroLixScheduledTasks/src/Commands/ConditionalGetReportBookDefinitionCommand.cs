/*
 * Fetches the task's report book definition from the service only when the task uses a global book
 * whose ID is not among the known global report books; in every other case it reports completion
 * at once, without a service call. GetCommand hides the base factory with new, so callers of this
 * class get the conditional command.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using EvroLix.ScheduledTasks.ViewModels;
using EvroLix.ScheduledTasks.ScheduledTasksService;

namespace EvroLix.ScheduledTasks.Commands
{
    public class ConditionalGetReportBookDefinitionCommand : GetReportBookDefinitionCommand
    {
        protected ConditionalGetReportBookDefinitionCommand(ScheduledTasksViewModel viewModel, ScheduledTasksServiceClient client, EventHandler<EventArgs> completed, EventHandler<AsyncCompletedEventArgs> failed)
            : base(viewModel, client, completed, failed)
        { }

        public new static ICommand GetCommand(ScheduledTasksViewModel viewModel, ScheduledTasksServiceClient client, EventHandler<EventArgs> completed, EventHandler<AsyncCompletedEventArgs> failed)
        {
            return new ConditionalGetReportBookDefinitionCommand(viewModel, client, completed, failed);
        }

        public override void Execute(object param)
        {
            try
            {
                ScheduledTaskDefinition taskDef = ViewModel.TaskDefinition;

                // The ID passed to base.Execute is not read there; the base command takes it from
                // ViewModel.TaskDefinition.ReportBook again.
                if (taskDef.BookType == ScheduledTaskBookType.GlobalBook
                    && taskDef.ReportBook != null
                    && !taskDef.HasGlobalReportBook(taskDef.ReportBook.ID)
                    )
                {
                    // We need to retrieve the book severside as it's not in the list of global report books
                    base.Execute(taskDef.ReportBook.ID);
                }
                else
                {
                    // Completion is raised synchronously inside Execute, so listeners must be
                    // attached before Execute is called.
                    OnExecuteCompleted();
                }
            }
            catch (Exception ex)
            {
                OnExecuteFailed(new AsyncCompletedEventArgs(ex, false, null));
            }
        }
    }
}
