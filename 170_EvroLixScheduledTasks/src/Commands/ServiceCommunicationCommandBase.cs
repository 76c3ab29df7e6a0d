/*
 * Adds a cleanup step to command completion: subclasses supply UnregisterEvent to detach their
 * service-client handler, and it runs before either outcome event is raised.
 */
using System;
using System.ComponentModel;
using EvroLix.ScheduledTasks.ScheduledTasksService;
using EvroLix.ScheduledTasks.ViewModels;

namespace EvroLix.ScheduledTasks.Commands
{
    public abstract class ServiceCommunicationCommandBase : CommandBase
    {
        public abstract void UnregisterEvent();

        public ServiceCommunicationCommandBase(ScheduledTasksViewModel viewModel, ScheduledTasksServiceClient client, EventHandler<EventArgs> completed, EventHandler<AsyncCompletedEventArgs> failed
                                            )
            :base( viewModel, client, completed, failed)
        { 
        }

        protected override void OnExecuteCompleted()
        {
            // Detaching first means that a subscriber that runs the command again from its handler
            // keeps the newly attached handler.
            UnregisterEvent();
            base.OnExecuteCompleted();
        }

        protected override void OnExecuteFailed(AsyncCompletedEventArgs e)
        {
            UnregisterEvent();
            base.OnExecuteFailed(e);
        }
    }
}
