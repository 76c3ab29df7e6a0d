using System;

namespace QuaneRa.Designers
{
    /// <summary>
    /// Carries a mutable count so handlers can add their errors to one shared total.
    /// </summary>
    internal class ErrorsCounterEventArgs : EventArgs
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ErrorsCounterEventArgs()
        {
            Counter = 0;
        }

        /// <summary>
        /// Counter container
        /// </summary>
        public int Counter { get; set; }
    }
}
