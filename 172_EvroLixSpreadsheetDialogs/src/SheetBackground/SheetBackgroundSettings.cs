using EltaNor.Common;

namespace EvroLix.SpreadsheetDialogs.SheetBackground
{
  /// <summary>
  /// Directions in which the background image is tiled; None means it is not repeated.
  /// </summary>
  public enum RepeatStyle
  {
    None,
    Vertical,
    Horizontal,
    Both
  }


  /// <summary>
  /// Source type of background images
  /// </summary>
  public enum SourceType
  {
    /// <summary>
    /// File is the default value (0).
    /// </summary>
    File,
    Media
  }
}
