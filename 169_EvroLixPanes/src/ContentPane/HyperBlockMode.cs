/*
 * Five hyperblock modes, numbered implicitly from zero with None first.
 */
namespace EvroLix.Panes.ContentPane
{
    public enum HyperBlockMode { None, Horizontal, Vertical, Color, All }
}
