namespace Ixritra.PM.CUXStyling
{
    /// <summary>
    /// The Dialog styles.
    /// </summary>
    public enum CUXDialogHeight
    {
        /// <summary>
        /// Tall Dialog
        /// </summary>
        DialogTall,

        /// <summary>
        /// Short dialog
        /// </summary>
        DialogShort
    }
}
