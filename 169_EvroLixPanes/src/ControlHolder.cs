/*
 * Wraps one child control that fills its client area and reports when the holder becomes active or
 * inactive. Focus gain, focus loss, enter and leave each set the active flag, repaint, and raise
 * Activated or Deactivated. The Active setter raises the same events only on a real change and
 * does not repaint. A double-click on the holder is forwarded as ControlDoubleClick.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


namespace EvroLix.Panes
{
    public class ControlHolder : UserControl
    {
        private Control containedControl;
        private string name;
        private bool active;

        #region windows message

        private const int WM_LBUTTONDOWN = 0x201;
        private const int WM_RBUTTONDOWN = 0x204;
        private const int WM_MBUTTONDOWN = 0x207;
        private const int WM_XBUTTONDOWN = 0x20B;

        #endregion


        public ControlHolder(Control control, string title)
        {
            this.name = title;
            this.active = false;

            this.containedControl = control;
            // The child is added to Controls here, so the holder's Controls collection takes
            // ownership of it.
            this.containedControl.TabIndex = 1;
            Controls.Add(this.containedControl);

            this.DoubleClick += new EventHandler(Header_DoubleClick);
        }



        public bool Active
        {
            get { return this.active; }
            set
            {
                if (this.active != value)
                {
                    this.active = value;
                    if (value)
                        OnActivated();
                    else
                        OnDeactivated();
                }
            }
        }


        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);

            // The field is set directly rather than through Active, so Activated is raised on
            // every focus gain even when the holder was already active.
            this.active = true;
            Refresh();
            OnActivated();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);

            this.active = false;
            Refresh();
            OnDeactivated();
        }

        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);

            this.active = true;
            Refresh();
            OnActivated();
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);

            this.active = false;
            Refresh();
            OnDeactivated();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            // Keeps the child at the origin with the full client size; for example, a 300x200
            // client area gives the child 300x200.
            this.containedControl.Location = new System.Drawing.Point(0, 0);
            this.containedControl.Size = new System.Drawing.Size(ClientRectangle.Width,
                ClientRectangle.Height);
        }


        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            // While inactive, this message raises Activated when the low word of WParam equals one
            // of the four button-down constants, so a click into the child announces activation.
            // Active itself is not changed here, and the message always reaches the base handler.
            if (m.Msg == 0x210 && !Active)
            {
                // Despite its name, this holds the low 16 bits of WParam.
                ushort wHiParam = (ushort)(m.WParam.ToInt32() & 0xffff); 

                switch (wHiParam)
                { 
                    case WM_LBUTTONDOWN: 
                    case WM_RBUTTONDOWN: 
                    case WM_MBUTTONDOWN: 
                    case WM_XBUTTONDOWN: 
                        OnActivated();

                        break; 
                } 
            } 
            base.WndProc(ref m);
        }

        public event EventHandler<EventArgs> Closing;

        public event EventHandler<EventArgs> ControlDoubleClick;

        public event EventHandler<EventArgs> Activated;

        public event EventHandler<EventArgs> Deactivated;


        private void Header_Closing(object sender, EventArgs e)
        {
            if (this.Closing != null)
            {
                this.Closing(this, e);
            }
        }

        private void Header_DoubleClick(object sender, EventArgs e)  
        {
            if (this.ControlDoubleClick != null)
            {
                this.ControlDoubleClick(this, e);
            }
        }

        private void OnActivated()
        {
            if (this.Activated != null)
                this.Activated(this, EventArgs.Empty);
        }

        private void OnDeactivated()
        {
            if (this.Deactivated != null)
                this.Deactivated(this, EventArgs.Empty);
        }
    }
}
