using System;

namespace QuaneRa.Designers
{
    /// <summary>
    /// Holds <see cref="CustomBrowserItem"/>.
    /// </summary>
    public class CustomBrowserItemEventArgs : EventArgs
    {
        #region Properties

        /// <summary>
        /// Represents <see cref="CustomBrowserItem"/> to which arguments belong.
        /// </summary>
        public CustomBrowserItem Item { get; set; }

        #endregion
    }
}
