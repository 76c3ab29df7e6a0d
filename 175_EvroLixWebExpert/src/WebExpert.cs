#region Using directive.
#endregion

namespace EvroLix.WebExpert
{
    #region delgCloseClicked

    /// <summary>
    /// Defines a method to handle Close button clicked.
    /// </summary>
    public delegate void delgCloseClicked();
    #endregion

    #region delgStatusChanged

    /// <summary>
    /// Defines delegate for StatusChanged
    /// </summary>
    public delegate void delgStatusChanged();
    #endregion
}
