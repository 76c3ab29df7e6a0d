/*
 * Component that disposes a wrapped ToolStrip when it is itself disposed, clearing the strip's
 * ImageList first; the strip passed in must be non-null by then.
 */
using System.Windows.Forms;

namespace QuateTo.Controls
{
    public class ToolStripDisposer : System.ComponentModel.Component
    {

        private ToolStrip _toolstrip = null;

        public ToolStripDisposer(ToolStrip toolstrip)
            : base()
        {
            _toolstrip = toolstrip;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _toolstrip.ImageList = null;
                _toolstrip.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
