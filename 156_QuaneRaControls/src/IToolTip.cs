using System.Windows.Forms;

namespace QuaneRaControls
{
    /// <summary>
    /// ToolTip interface for retrieving a native tooltip
    /// </summary>
    public interface IToolTip
    {
        /// <summary>
        /// Wraps a native tooltip so views can use it without depending on one implementation.
        /// </summary>
        bool Active { get; set; }
        int AutoPopDelay { get; set; }
        void Hide(IWin32Window win);
        void SetToolTip(Control control, string caption);
        string GetToolTip(Control control);
        void Clear();
    }
}
