/*
 * Leaves the task editor, returns to the task list and then refreshes that list through the
 * service client. When the current TaskDefinition is dirty, a Yes/No/Cancel dialog decides the
 * path. Cancelling stays in the editor. One answer runs ValidateAndSaveScheduledTaskCommand first
 * and switches only when it reports completion, and the other switches straight away. Each path
 * ends in RefreshScheduledTaskListCommand, whose completion raises this command's own completion,
 * and both chained commands report errors through this command's FailedEventHandler. CanExecute
 * allows the command only while editing and not locked.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using EvroLix.ScheduledTasks.Resources;
using EvroLix.ScheduledTasks.ScheduledTasksService;
using EvroLix.ScheduledTasks.ViewModels;

using Dorveren.Common.Controls;

namespace EvroLix.ScheduledTasks.Commands
{
    public class ShowTaskListCommand : CommandBase
    {
        protected ShowTaskListCommand(ScheduledTasksViewModel viewModel, ScheduledTasksServiceClient client, EventHandler<EventArgs> completed, EventHandler<AsyncCompletedEventArgs> failed)
            : base(viewModel, client, completed, failed)
        {
        }

        public static ICommand GetCommand(ScheduledTasksViewModel viewModel, ScheduledTasksServiceClient client, EventHandler<EventArgs> completed, EventHandler<AsyncCompletedEventArgs> failed)
        {
            return new ShowTaskListCommand(viewModel, client, completed, failed);
        }

        public override void Execute(object param)
        {

            try
            {
                // Both paths share this handler, so the command completes only when the list
                // refresh has finished, not when Execute returns.
                EventHandler<EventArgs> OnRefreshCompleted = (s, e) =>
                {
                    this.OnExecuteCompleted();
                };

                // These locals are captured and set inside the Closed handler, which runs after
                // Execute has returned.
                var activate = false;
                var saveBeforeActivate = false;

                if (this.ViewModel.TaskDefinition.IsDirty)
                {
                    var title = ScheduledTasksEditorStrings.MESSAGEBOX_CONFIRM_TITLE;
                    var shortMessage = ScheduledTasksEditorStrings.MESSAGEBOX_CONFIRM_SHORTMESSAGE;
                    var detailMessage = ScheduledTasksEditorStrings.MESSAGEBOX_CONFIRM_DETAILMESSAGE;

                    var dlg = new DialogBox();
                    dlg.Show(title, shortMessage, detailMessage, DialogType.YesNoCancel);

                    // The handler is attached after Show, and the surrounding try/catch does not
                    // cover code that runs inside it later.
                    dlg.Closed += new EventHandler((se, ev) =>
                     {
                         activate = !dlg.WasCanceled;

                         if (activate)
                         {

                             // With the dialog not cancelled, a true DialogResult means save
                             // before leaving, and false means switch without saving.
                             saveBeforeActivate = dlg.DialogResult.Value;

                             EventHandler<EventArgs> OnValidationCompleted = new EventHandler<EventArgs>(
                                      (s, e) =>
                                      {
                                          // Switching first clears IsEditing, and then the refresh
                                          // reloads the list.
                                          this.ActivateTaskList();
                                          ICommand cmd = RefreshScheduledTaskListCommand.GetCommand(this.ViewModel,
                                                                                                      this.Client,
                                                                                                      OnRefreshCompleted,
                                                                                                      this.FailedEventHandler);
                                          cmd.Execute(null);
                  }
                              );

                             // save current
                             if (saveBeforeActivate)
                             {
                                 // OnValidationCompleted is passed as the save's completion
                                 // handler, so the switch and refresh happen only once saving
                                 // reports completion.
                                 var cmdSave = ValidateAndSaveScheduledTaskCommand.GetCommand(this.ViewModel,
                                                                                              this.Client,
                                                                                              OnValidationCompleted,
                                                                                              this.FailedEventHandler);

                                 cmdSave.Execute(null);
                             }
                             else
                                 OnValidationCompleted(this, EventArgs.Empty);
                         }
                     });

                }
                else
                {

                    // With no unsaved changes there is no prompt, so the list is switched to and
                    // refreshed immediately.
                    this.ActivateTaskList();
                    ICommand cmd = RefreshScheduledTaskListCommand.GetCommand(this.ViewModel,
                                                                                this.Client,
                                                                                OnRefreshCompleted,
                                                                                this.FailedEventHandler);
                    cmd.Execute(null);

                }
            }
            catch (Exception ex)
            {
                this.OnExecuteFailed(new AsyncCompletedEventArgs(ex, false, null));
            }

        }


        public override bool CanExecute(object parameter)
        {
            // Locked takes precedence. Otherwise the command is available only while editing, the
            // opposite of the new-task command's rule.
            if (this.ViewModel.IsLocked == true)
                return false;

            if (this.ViewModel.IsEditing == true)
                return true;

            return false;

        }


        /// <summary>
        /// Clearing IsEditing and invalidating commands here re-enables the new-task command and
        /// disables this one once command states are re-checked.
        /// </summary>
        private void ActivateTaskList()
        {
            this.ViewModel.ActivateTaskList();
            this.ViewModel.IsEditing = false;
            this.ViewModel.InvalidateCommands();
        }

    }
}
