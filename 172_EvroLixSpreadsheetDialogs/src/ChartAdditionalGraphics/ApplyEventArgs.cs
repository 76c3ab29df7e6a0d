using System;

namespace EvroLix.SpreadsheetDialogs.ChartAdditionalGraphics
{
    /// <summary>
    ///   Allows to cancel applying new form data.
    /// </summary>
    public class ApplyEventArgs : EventArgs
    {
        public ApplyEventArgs()
        {
            // By default the apply operation may still be cancelled.
            Handled = false;
        }

        /// <summary>
        ///   Indicates, that apply operation can't be cancelled.
        /// </summary>
        public bool Handled { get; set; }
    }
}
