/*
 * Shows an ErrorProvider icon beside any target control by moving an invisible 1x1 host control,
 * which carries the error, next to that target. Set records the target and text, then either hides
 * the host or shows and positions it. Later Alignment or Offset changes reposition it against the
 * last recorded target. Positions are worked out in the coordinates of the target's container and
 * then shifted into those of this control's own container through screen coordinates.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ZalneZa.Common.UserInterface.Controls {
    public class ErrorControl : ContainerControl {
        private ErrorProvider _provider;
        private ErrorAlignment _alignment;
        private int _offset;
        /// <summary>
        /// The control the error is about, which is different from the inherited Parent that hosts
        /// this control.
        /// </summary>
        private Control _parent;

        public ErrorControl(Control parent) {
            this.Parent = parent;
            this.Visible = false;
            this.Size = new System.Drawing.Size(1, 1);
            _provider = new ErrorProvider(this);
            _provider.SetIconAlignment(this, ErrorIconAlignment.TopRight);
            _parent = null;
            _alignment = ErrorAlignment.VCenter | ErrorAlignment.Right | ErrorAlignment.Outer;
            _offset = 2;
        }

        public ErrorAlignment Alignment {
            get { return _alignment; }
            set {
                _alignment = value;
                DoAlignment();
            }
        }

        public int Offset {
            get { return _offset; }
            set {
                _offset = value;
                DoAlignment();
            }
        }

        public void Set(Control control, string text) {
            // The target is stored before the empty check, so a null control also stops later
            // Alignment or Offset changes from moving anything.
            _parent = control;
            if (control == null || string.IsNullOrWhiteSpace(text)) {
                _provider.SetError(this, string.Empty);
                this.Visible = false;
                return;
            }
            _provider.SetError(this, text);
            this.Visible = true;
            DoAlignment();
        }

        private void DoAlignment() {
            if (_parent == null)
                return;
            // Left is tested before Right, and Top before Bottom; with neither flag of a pair set,
            // the icon is centered on that axis. Inner keeps the icon inside the target's edge by
            // the offset, and Outer puts it beyond the edge, also clearing the icon size on the
            // left and top sides.
            Point pnt = new Point();
            if ((_alignment & ErrorAlignment.Left) == ErrorAlignment.Left)
                pnt.X = (_alignment & ErrorAlignment.Inner) == ErrorAlignment.Inner 
                    ? _parent.Left + _offset 
                    : _parent.Left - _offset - _provider.Icon.Width;
            else if ((_alignment & ErrorAlignment.Right) == ErrorAlignment.Right)
                pnt.X = (_alignment & ErrorAlignment.Inner) == ErrorAlignment.Inner 
                    ? _parent.Right - _offset - _provider.Icon.Width
                    : _parent.Right + _offset;
            else
                pnt.X = _parent.Left + _parent.Width / 2 - _provider.Icon.Width / 2;
            if ((_alignment & ErrorAlignment.Top) == ErrorAlignment.Top)
                pnt.Y = (_alignment & ErrorAlignment.Inner) == ErrorAlignment.Inner
                    ? _parent.Top + _offset
                    : _parent.Top - _offset - _provider.Icon.Height;
            else if ((_alignment & ErrorAlignment.Bottom) == ErrorAlignment.Bottom)
                pnt.Y = (_alignment & ErrorAlignment.Inner) == ErrorAlignment.Inner
                    ? _parent.Bottom - _offset - _provider.Icon.Height
                    : _parent.Bottom + _offset;
            else
                pnt.Y = _parent.Top + _parent.Height / 2 - _provider.Icon.Height / 2;

            // Both containers must be non-null. Example: target Right 100 and offset 2 with outer
            // right gives X 102; if the target's container is at screen X 50 and the host's is at
            // 10, the host lands at X 142.
            Point loc1 = this.Parent.PointToScreen(new Point());
            Point loc2 = _parent.Parent.PointToScreen(new Point());
            pnt.X += loc2.X - loc1.X;
            pnt.Y += loc2.Y - loc1.Y;
            this.Location = pnt;
        }
    }
}
