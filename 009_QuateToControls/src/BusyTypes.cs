using System;

namespace QuateTo.Controls
{
  /// <summary>
  /// Die Darstellungsarten der <see cref="BusyBar"/>.
  /// </summary>
  public enum BusyBarStyle
  {
    /// <summary>
    /// The only style. InitializeBusyBarControl sets it explicitly.
    /// </summary>
    Solid = 0,
  }

  /// <summary>
  /// Benachrichtigung, dass der Anwender die Operation abbrechen moechte.
  /// </summary>
  /// <param name="sender">
  /// Der Sender.
  /// </param>
  /// <param name="e">
  /// Die Argumente.
  /// </param>
  public delegate void BusyTerminatedHandler( object sender, EventArgs e );
}
