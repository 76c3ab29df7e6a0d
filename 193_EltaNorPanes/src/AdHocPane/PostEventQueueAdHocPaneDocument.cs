/*
 * Post-event queue bound to one ad hoc document: when a calculation is added, the event object is
 * forwarded to that document's parent pane as a NodeAdded command, with the queue itself as
 * sender.
 */
using EltaNor.Panes.Events;


namespace EltaNor.Panes.AdHocPane
{
    internal class PostEventQueueAdHocPaneDocument : PostEventQueue
    {
        private AdHocPaneDocument _adhocPaneDocument;

        #region Constructors

        public PostEventQueueAdHocPaneDocument(AdHocPaneDocument adhocPaneDocument)
        {
            _adhocPaneDocument = adhocPaneDocument;
        }

        #endregion

        #region Overridden methods

        protected override void OnCalculationAdded(object e)
        {
            _adhocPaneDocument.ParentPane.OnCommand(this, new PaneCommandEventArgs(PaneCommand.NodeAdded, e));
        }

        #endregion
    }
}
