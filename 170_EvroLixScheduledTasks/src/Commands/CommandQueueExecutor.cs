/*
 * Runs a list of commands one at a time, starting each only after the previous one reports
 * completion. Execute starts the first non-null command. Each completion dequeues the finished
 * command, detaches its handlers and starts the next one, or calls the completed callback once the
 * queue is empty. A command's failure, a refusal from CanExecute or an exception while starting
 * ends the run through the failed callback, and the commands behind it are never started.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using EvroLix.ScheduledTasks.ViewModels;

namespace EvroLix.ScheduledTasks.Commands
{
    public class CommandQueueExecutor
    {
        private ScheduledTasksViewModel ViewModel { get; set; }
        /// <summary>
        /// The command at the head stays queued while it runs, so the completion and failure
        /// handlers can Dequeue exactly that command.
        /// </summary>
        private Queue<CommandBase> _commands;
        private EventHandler<EventArgs> _viewModelCompleted;
        private EventHandler<AsyncCompletedEventArgs> _viewModelFailed;

        public CommandQueueExecutor(ScheduledTasksViewModel viewModel, CommandBase[] commands, EventHandler<EventArgs> completed, EventHandler<AsyncCompletedEventArgs> failed)
        {
            _commands = new Queue<CommandBase>(commands);
            ViewModel = viewModel;
            _viewModelCompleted = completed;
            _viewModelFailed = failed;
        }

        /// <summary>
        /// Drops null entries from the front and returns the first non-null command without
        /// removing it, or null once the queue is empty; for [null, A, B] it leaves [A, B] and
        /// returns A.
        /// </summary>
        private CommandBase Next()
        {
            CommandBase result = null;
            while (_commands.Count > 0)
            {
                result = _commands.Peek();
                if (result != null)
                {
                    break;
                }
                _commands.Dequeue();
            }
            return result;
        }

        public void Execute()
        {
            CommandBase command = null;
            try
            {
                command = Next();
                if (command != null)
                {
                    // Handlers are attached before Execute so that a command which completes
                    // synchronously still advances the queue.
                    RegisterEvents(command);
                    command.Execute(null);
                }
            }
            catch (Exception ex)
            {
                if (command != null)
                {
                    UnregisterEvents(command);
                }
                _viewModelFailed(this, new AsyncCompletedEventArgs(ex, true, null));
            }
        }

        private void ExecuteCompleted(object sender, EventArgs e)
        {
            CommandBase completedCommand = _commands.Dequeue();
            if (completedCommand != null)
            {
                UnregisterEvents(completedCommand);
            }
            CommandBase command = Next();
            if (command != null)
            {
                RegisterEvents(command);

                // Unlike the first command, later commands are checked with CanExecute; a refusal
                // is reported as a failure carrying a bare Exception, and that path also dequeues
                // the refused command.
                if (command.CanExecute(null))
                {
                    command.Execute(null);
                }
                else
                {
                    ExecuteFailed(this, new AsyncCompletedEventArgs(new Exception(), true, null));
                }
                
            }
            else
            {
                _viewModelCompleted(this, EventArgs.Empty);
            }
        }

        private void ExecuteFailed(object sender, AsyncCompletedEventArgs e)
        {
            CommandBase failedCommand = _commands.Dequeue();
            if (failedCommand != null)
            {
                UnregisterEvents(failedCommand);
            }
            _viewModelFailed(this, e);
        }

        private void RegisterEvents(CommandBase command)
        {
            command.ExecuteCompleted += this.ExecuteCompleted;
            command.ExecuteFailed += this.ExecuteFailed;
        }

        private void UnregisterEvents(CommandBase command)
        {
            command.ExecuteCompleted -= this.ExecuteCompleted;
            command.ExecuteFailed -= this.ExecuteFailed;
        }
    }
}
