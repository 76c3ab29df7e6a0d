/*
 * Event data that carries a tree node plus a tooltip text that handlers can read and replace; only
 * code inside the assembly can create it.
 */
namespace QuaneRaControls
{
    public sealed class ListControlToolTipEventArgs : ListControlEventArgs
    {
        private string _toolTip;

        internal ListControlToolTipEventArgs(ITreeNode node, string toolTip)
            : base(node)
        {
            _toolTip = toolTip;
        }

        public string ToolTipText
        {
            get { return _toolTip; }
            set { _toolTip = value; }
        }
    }
}
