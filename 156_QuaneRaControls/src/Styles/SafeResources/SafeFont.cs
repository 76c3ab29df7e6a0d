using System.Drawing;

namespace QuaneRaControls.Styles.SafeResources
{
  #region SafeFont Class
  /// <summary>
  /// Provide safe usage of any Font object.
  /// </summary>
  internal class SafeFont : SafeResource<Font>
  {
    #region Initializers
    /// <summary>
    /// Instantiate a safe wrapper around the given <see cref="Font"/>.
    /// </summary>
    /// <param name="font">
    /// The font to be wrapped.
    /// </param>
    /// <param name="mutable">
    /// Whether the font should be disposed when the <see cref="SafeResource"/> is disposed.
    /// </param>
    public SafeFont(Font font, bool mutable = false) 
      : base(font, mutable) 
    {
    }
    #endregion
  } // class SafeFont
  #endregion
}
