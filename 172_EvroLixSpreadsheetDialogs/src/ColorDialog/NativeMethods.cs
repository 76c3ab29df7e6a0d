using System;
using System.Runtime.InteropServices;

namespace EvroLix.SpreadsheetDialogs.ColorDialog
{
  /// <summary>
  /// Laid out sequentially for passing to native icon calls; field order and types must stay as
  /// they are.
  /// </summary>
  [StructLayout(LayoutKind.Sequential)]
  public struct IconInfo
  {
    /// <summary>
    /// Marshalled as a 4-byte Win32 BOOL.
    /// </summary>
    public bool fIcon;
    public int xHotSpot;
    public int yHotSpot;
    public IntPtr hMask;
    public IntPtr hColor;
  }

  /// <summary>
  /// Event handler for notifying a change of the selected color.
  /// </summary>
  /// <remarks>Raised while the user is in color selection mode.</remarks>
  public delegate void colorEventDelegate(HLS c);
}
