/*
 * Lists how hyperlinks are shown: None, Hover or Underlined.
 */
namespace EvroLix.Forms
{
    public enum HyperLinkMode
    {
        None,
        Hover,
        Underlined,
    }
}
