/*
 * A ListView that double-buffers its drawing and ignores left- and right-button down and
 * double-click messages that fall outside any item. Those messages are dropped before the base
 * control sees them.
 */
using System.Windows.Forms;

namespace EvroLix.SpreadsheetDialogs.ChartForms
{
    public class LayersListView : ListView
    {
        /// <summary>
        /// Standard Win32 mouse message ids for left and right button down and double-click.
        /// </summary>
        private const int WM_LBUTTONDOWN = 0x0201;
        private const int WM_LBUTTONDBLCLK = 0x0203;
        private const int WM_RBUTTONDOWN = 0x0204;
        private const int WM_RBUTTONDBLCLK = 0x0206;

        public LayersListView()
        {
            // We don't want flicker 
            this.DoubleBuffered = true;
        }

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_LBUTTONDOWN
                || m.Msg == WM_LBUTTONDBLCLK
                || m.Msg == WM_RBUTTONDOWN
                || m.Msg == WM_RBUTTONDBLCLK)
            {

                // Get the (x-y) coordinates of the mouse pointer.
                System.Drawing.Point mousePosition = new System.Drawing.Point(m.LParam.ToInt32() & 0xffff, m.LParam.ToInt32() >> 16);

                // LParam packs x in the low 16 bits and y in the high 16. For example, 0x00320014
                // gives x = 20 and y = 50.
                ListViewHitTestInfo info = this.HitTest(mousePosition);
                switch (info.Location)
                { 
                    // These hit locations mean the click wasn't on an item, so the message is
                    // dropped without reaching base.WndProc.
                    case ListViewHitTestLocations.None:
                    case ListViewHitTestLocations.BelowClientArea:
                    case ListViewHitTestLocations.RightOfClientArea:
                    case ListViewHitTestLocations.LeftOfClientArea:
                    case ListViewHitTestLocations.AboveClientArea:
                    // Do nothing on the message
                       return;
                    default: break; 
                }
            }

            // Other messages, and clicks that land on an item, go on to the normal ListView
            // handling.
            base.WndProc(ref m);
        }
    }
}
