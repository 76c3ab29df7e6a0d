#region Using directve.

#endregion

namespace EvroLix.WebExpert
{
    #region delegSelectedApplicationChanged

    /// <summary>
    /// Defines a method to handle a change of the selected application.
    /// </summary>
    public delegate void delegSelectedApplicationChanged();

    #endregion

    #region enum ImageIndex
    /// <summary>
    /// Defines the different ImageIndex.
    /// </summary>
    public enum ImageIndex
    {
        /// <summary>
        /// The order sets each member's numeric value from zero, so inserting a member shifts every
        /// later value.
        /// </summary>
        Copy,
        GearSuccess,
        GearError,
        GearInfo,
        FolderOpened,
        FolderClosed,
        GearWarning
    }
    #endregion
}
