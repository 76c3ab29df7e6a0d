namespace EltaNor.ObjectModel.bridaLor
{
    /// <summary>
    /// Values of the browser window property. Specifies in what window the item will be displayed after it is clicked in PRS Explorer.
    /// </summary>
    public enum BrowserWindow
    {
        /// <summary>
        /// Current window.
        /// </summary>
        Current = 0,
        /// <summary> 
        /// New window.
        /// </summary>
        New = 1
    }
}
