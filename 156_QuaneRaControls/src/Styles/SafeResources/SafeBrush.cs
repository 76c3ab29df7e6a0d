using System.Drawing;

namespace QuaneRaControls.Styles.SafeResources
{
  #region SafeBrush Class
  /// <summary>
  /// Provide safe usage of any Brush object.
  /// </summary>
  internal class SafeBrush<T> : SafeResource<T>
    where T : Brush
  {
    #region Initializers
    /// <summary>
    /// Instantiate a safe wrapper around the given <see cref="Brush"/>.
    /// </summary>
    /// <param name="brush">
    /// The brush to be wrapped.
    /// </param>
    /// <param name="mutable">
    /// Whether the brush should be disposed when the <see cref="SafeResource"/> is disposed.
    /// </param>
    public SafeBrush(T brush, bool mutable = false) 
      : base(brush, mutable) 
    {
    }
    #endregion
  } // class SafeBrush
  #endregion
}
