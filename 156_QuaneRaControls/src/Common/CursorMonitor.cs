using System.Windows.Forms;

namespace QuaneRaControls.Common
{
    /// <summary>
    /// Helper that owns <see cref="ToolTip"/> to display debug info (Control-Location).
    /// </summary>
    public class CursorMonitor
    {
        private readonly ToolTip _tt;
        private readonly Control _parent;

        /// <summary>
        /// Creates <see cref="ToolTip"/> to display debug info.
        /// </summary>
        /// <param name="parent">
        /// Control that owns <see cref="ToolTip"/>
        /// </param>
        public CursorMonitor(Control parent)
        {
            _parent = parent;
            _parent.MouseMove +=  OnMouseMove;
            _parent.MouseLeave += OnMouseLeave;
            _tt = new ToolTip();
        }

        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            // Shows the formatted cursor position next to the pointer on every mouse move.
            _tt.Show(DebugUtils.Format(e.Location), _parent,
                    e.X + 10 /* a bit down of cursor */, e.Y - 20 /* up of tooltip bottom right corner */);
        }

        private void OnMouseLeave(object sender, System.EventArgs e)
        {
            _tt.Hide(_parent);
        }
    }
}
