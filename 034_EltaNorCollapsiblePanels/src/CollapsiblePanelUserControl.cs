/*
 * Base user control for content shown in a collapsible panel. It stores a minimal size and raises
 * MinimalSizeChanged whenever that size is set. It turns a panel's expand-state change into a call
 * to one of three virtual hooks, which subclasses override.
 */
using System.Windows.Forms;
using System.Drawing;

namespace EltaNor.CollapsiblePanels
{
    public class CollapsiblePanelUserControl : UserControl
    {
        Size minimalSize = new Size(0, 0);

        public event MinimalSizeChangedEvent MinimalSizeChanged;
        public Size MinimalSize
        {
            get { return this.minimalSize; }
            set
            {
                minimalSize = value;
                // This is raised on every assignment, even when the value is unchanged. The field
                // is written first so that the event args read the new size.
                if (MinimalSizeChanged != null)
                {
                    MinimalSizeChanged(this, new MinimalSizeChangedEventArgs(this));
                }
            }
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public CollapsiblePanelUserControl()
        {}
        public void userControl_ExpandStateChanged(object sender, CollapsiblePanelEventArgs e)
        {
            // A collapsed PartiallyCollapse panel calls CollapsePartially, any other collapsed
            // panel calls Collapse, and every other state calls Expand.
            if (e.GetPanel.PanelExpandState == PanelExpandState.Collapsed)
            {
                if (e.GetPanel.PanelType == PanelType.PartiallyCollapse)
                    CollapsePartially();
                else
                    Collapse();
            }
            else
            {
                Expand();
            }
        }

        /// <summary>
        /// Returns null unless a subclass overrides it.
        /// </summary>
        public virtual ToolBar GetToolBar()
        {
            return null;
        }

        protected virtual void Expand()
        { }

        protected virtual void Collapse()
        { }

        protected virtual void CollapsePartially()
        { }
    }
}
