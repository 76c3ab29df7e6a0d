namespace QuaneRa.Designers
{
    /// <summary>
    /// Holds information about the <see cref="CustomBrowserItem"/> 
    /// and its checked state.
    /// </summary>
    public class CheckedCustomBrowserItemEventArgs : CustomBrowserItemEventArgs
    {
        #region Properties

        /// <summary>
        /// Determines whether the <see cref="CustomBrowserItem"/> is checked or not.
        /// </summary>
        public bool Checked { get; set; }

        #endregion
    }
}
