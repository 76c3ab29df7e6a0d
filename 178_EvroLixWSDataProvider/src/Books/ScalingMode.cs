/*
 * Ways to scale output: by axis, by a fixed percent, or across a page.
 */
namespace EvroLix.WSDataProvider.Books
{
  public enum ScalingMode
  {
    Horizontal,
    Vertical,
    Both,
    FixedPercent,
    AcrossPageWidth,
    AcrossPageHeight,
  }
}
