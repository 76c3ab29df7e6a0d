/*
 * Wraps an ICustomControl in a WinForms control. The wrapped object's child controls are added
 * here at construction, and painting and resizing are forwarded to it. Redraw on resize, user
 * painting and double buffering are switched on.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuaneRaControls
{
    internal class CustomControl : Control
    {
        private readonly ICustomControl _control;

        public CustomControl(ICustomControl control)
        {
            _control = control;
            foreach (Control subControl in control.Controls)
            {
                Controls.Add(subControl);
            }
            // ResizeRedraw makes every size change repaint, so the OnPaint forwarding runs after
            // each resize.
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.DoubleBuffer, true);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            _control.OnPaint(e.Graphics);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            _control.OnResize(Size);
        }
    }
}
