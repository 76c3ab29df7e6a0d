/*
 * Loads the book tree from the scheduled-tasks service for the view model's instance. Execute
 * locks the view model, attaches a completion handler to the client and starts the asynchronous
 * call. When the reply arrives, the handler stores the first folder as BookTree, reports success
 * or failure, and unlocks the view model. The base class detaches the handler before raising
 * either outcome event.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;
using EvroLix.ScheduledTasks.ScheduledTasksService;
using EvroLix.ScheduledTasks.ViewModels;

namespace EvroLix.ScheduledTasks.Commands
{
    public class GetBookTreeCommand : ServiceCommunicationCommandBase
    {
        EventHandler<GetBookTreeCompletedEventArgs> _handler;


        protected GetBookTreeCommand(ScheduledTasksViewModel viewModel, ScheduledTasksServiceClient client, EventHandler<EventArgs> completed, EventHandler<AsyncCompletedEventArgs> failed)
            : base(viewModel, client, completed, failed)
        {

        }

        public static ICommand GetCommand(ScheduledTasksViewModel viewModel, ScheduledTasksServiceClient client, EventHandler<EventArgs> completed, EventHandler<AsyncCompletedEventArgs> failed)
        {
            return new GetBookTreeCommand(viewModel, client, completed, failed);
        }

        public override void Execute(object param)
        {
            try
            {
                this.ViewModel.IsLocked = true;

                Client.GetBookTreeCompleted += _handler = (s, e) =>
                    {
                        try
                        {
                            if (!e.Cancelled && e.Error == null)
                            {
                                // Only the first folder of the result is kept. An empty Folders
                                // list throws here and is reported as a failure through the catch
                                // below.
                                ViewModel.BookTree = e.Result.Folders[0];

                                this.OnExecuteCompleted();
                            }
                            // A cancelled call with no error raises neither event, but the finally
                            // block still unlocks the view model.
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

                // A parameter that is not a string passes a null author.
                var author = param as string;

                Client.GetBookTreeAsync(ViewModel .InstanceId, author);
            }
            catch (Exception ex)
            {
                OnExecuteFailed(new AsyncCompletedEventArgs(ex, false, null));
            }
        }

        public override void UnregisterEvent()
        {
            if (_handler != null)
                this.Client.GetBookTreeCompleted -= _handler;
        }
    }
}
