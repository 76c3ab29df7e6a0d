/*
 * Loads the children of a lazily loaded report tree node from the service. Execute acts only on a
 * node that still holds the LOADING placeholder. It attaches a handler to the client's completion
 * event and starts the asynchronous call. The handler finds the node again by ID in the current
 * tree, replaces its children and then raises completion. UnregisterEvent detaches that handler.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using EvroLix.ScheduledTasks.ViewModels;
using EvroLix.ScheduledTasks.ScheduledTasksService;

namespace EvroLix.ScheduledTasks.Commands
{
    public class ExpandReportTreeCommand : ServiceCommunicationCommandBase
    {
        /// <summary>
        /// Holds the handler most recently attached to the shared client so that UnregisterEvent
        /// can remove it; each Execute overwrites it.
        /// </summary>
        private EventHandler<ExpandReportTreeCompletedEventArgs> _handler;
        protected ExpandReportTreeCommand(ScheduledTasksViewModel viewModel, ScheduledTasksServiceClient client, EventHandler<EventArgs> completed, EventHandler<AsyncCompletedEventArgs> failed)
            : base(viewModel, client, completed, failed)
        { }

        public static ICommand GetCommand(ScheduledTasksViewModel viewModel, ScheduledTasksServiceClient client, EventHandler<EventArgs> completed, EventHandler<AsyncCompletedEventArgs> failed)
        {
            return new ExpandReportTreeCommand(viewModel, client, completed, failed);
        }

        public override void Execute(object param)
        {
            try
            {
                // Only a node whose single child is the LOADING placeholder is fetched. A null or
                // non-node parameter, or a node already loaded, makes no call, attaches no handler
                // and raises no event.
                LodReportTreeNode node = param as LodReportTreeNode;
                if (!(node != null && node.Children != null && node.Children.Count == 1 && node.Children[0] == LodReportTreeNode.LOADING))
                {
                    return;
                }

                Client.ExpandReportTreeCompleted += _handler = delegate (object s, ExpandReportTreeCompletedEventArgs e)
                {
                    try
                    {
                        // The user has hidden the report tree, abort...
                        if (ViewModel.ReportTree == null)
                        {
                            // Returning here calls neither OnExecuteCompleted nor OnExecuteFailed,
                            // so anything waiting on those events gets no signal.
                            return;
                        }

                        // A cancelled call with no error also calls neither OnExecuteCompleted nor
                        // OnExecuteFailed.
                        if (e.Cancelled == false && e.Error == null)
                        {
                            // A null result still counts as success and leaves the tree unchanged.
                            if (e.Result != null)
                            {
                                // The result's ID is parsed into a Guid; an unparsable value
                                // throws, and the catch below reports it as a failure.
                                Guid id = new Guid(e.Result.ID);
                                // The node is looked up again instead of reusing node, so the
                                // children land on the node in the current ViewModel.ReportTree;
                                // if FindNode returns null, the assignment throws and is reported
                                // as a failure.
                                LodReportTreeNode foundNode = LodReportTreeNode.FindNode(id, ViewModel.ReportTree);
                                foundNode.Children = e.Result.Children;
                            }

                            OnExecuteCompleted();
                        }

                        if (e.Error != null)
                        {
                            OnExecuteFailed(e);
                        }
                    }
                    catch (Exception ex)
                    {
                        OnExecuteFailed(new AsyncCompletedEventArgs(ex, false, null));
                    }
                };

                // Expand the node further, add async children...
                Client.ExpandReportTreeAsync(ViewModel.InstanceId, node.ID);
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
                Client.ExpandReportTreeCompleted -= _handler;
            }
        }
    }
}
