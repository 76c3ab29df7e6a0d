/*
 * Base for the view model's commands. Each instance holds a service client and a view model, and
 * the constructor hooks the caller's completed and failed handlers onto its ExecuteCompleted and
 * ExecuteFailed events. Subclasses implement Execute and call OnExecuteCompleted or
 * OnExecuteFailed when their work ends. Invalidate raises CanExecuteChanged so that bound controls
 * query CanExecute again.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;
using EvroLix.ScheduledTasks.Common.Commands;
using EvroLix.ScheduledTasks.ScheduledTasksService;
using EvroLix.ScheduledTasks.ViewModels;

namespace EvroLix.ScheduledTasks.Commands
{
    public abstract class CommandBase : IInvalidateCommand, ICommand
    {
        public abstract void Execute(object parameter);
        public event EventHandler<EventArgs> ExecuteCompleted;
        public event EventHandler<AsyncCompletedEventArgs> ExecuteFailed;
        public event EventHandler CanExecuteChanged;
        public ScheduledTasksServiceClient Client { get; private set; }
        public ScheduledTasksViewModel ViewModel { get; private set; }
        protected EventHandler<EventArgs> CompletedEventHandler { get; private set; }
        protected EventHandler<AsyncCompletedEventArgs> FailedEventHandler { get; private set; }
         
        /// <summary>
        /// Private, so every instance goes through the four-argument constructor and always
        /// receives the two handlers.
        /// </summary>
        private CommandBase( ScheduledTasksViewModel viewModel, ScheduledTasksServiceClient client)
        {
            Client = client;
            ViewModel = viewModel;
        }

        public CommandBase( ScheduledTasksViewModel viewModel, ScheduledTasksServiceClient client, EventHandler<EventArgs> completed, EventHandler<AsyncCompletedEventArgs> failed)
            : this( viewModel, client)
        {
            CompletedEventHandler = completed;
            FailedEventHandler = failed;
            // Subscribing here means the handlers passed in fire on every run of the command, not
            // only the first, and a null handler adds nothing.
            ExecuteCompleted += completed;
            ExecuteFailed += failed; 
        }

        protected virtual void OnExecuteCompleted()
        {
            if (ExecuteCompleted != null)
            {
                ExecuteCompleted.Invoke(this, EventArgs.Empty);
            }
        }

        protected virtual void OnExecuteFailed(AsyncCompletedEventArgs e)
        {
            if (ExecuteFailed != null)
            {
                ExecuteFailed.Invoke(this, e);
            }
        }

        protected void OnCanExecuteChanged()
        {
            if (CanExecuteChanged != null)
            {
                CanExecuteChanged.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Commands are always enabled unless a subclass overrides this.
        /// </summary>
        public virtual bool CanExecute(object parameter)
        {
            return true;
        }

        public void Invalidate()
        {
            OnCanExecuteChanged();     
        }
    }
}
