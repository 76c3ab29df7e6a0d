namespace Ixritra.PM.CUXStyling
{
    /// <summary>
    /// The title bar types.
    /// </summary>
    public enum CUXTitleBarStyle
    {
        /// <summary>
        /// Title bar using module colors.
        /// </summary>
        ModuleStyle,

        /// <summary>
        /// Title bar using dialog colors.
        /// </summary>
        DialogStyle,

        /// <summary>
        /// Title bar using error dialog colors.
        /// </summary>
        ErrorDialogStyle
    }
}
