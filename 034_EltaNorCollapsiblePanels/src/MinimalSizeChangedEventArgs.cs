/*
 * Event data naming the control whose minimal size was set, along with that size as read when the
 * args were built.
 */
using System;

namespace EltaNor.CollapsiblePanels
{
    public class MinimalSizeChangedEventArgs : System.EventArgs
    {
        private CollapsiblePanelUserControl userControl;

        public CollapsiblePanelUserControl UserControl
        {
            get { return this.userControl; }
        }

        private System.Drawing.Size minimalSize;

        public System.Drawing.Size MinimalSize
        {
            get { return this.minimalSize; }
        }

        public MinimalSizeChangedEventArgs(CollapsiblePanelUserControl sender)
        {
            this.userControl = sender;
            // Size is a struct, so this keeps the value from construction time even if MinimalSize
            // is set again later.
            this.minimalSize = sender.MinimalSize;
        }
    }
}
