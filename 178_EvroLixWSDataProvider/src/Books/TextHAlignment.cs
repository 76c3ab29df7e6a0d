/*
 * Horizontal text alignment; Left is the zero default.
 */
namespace EvroLix.WSDataProvider.Books
{
  public enum TextHAlignment  
  {
    Left,
    Center,
    Right,
  }
}
