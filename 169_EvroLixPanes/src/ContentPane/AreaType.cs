/*
 * Three area orientations: horizontal, vertical, or both at once.
 */
namespace EvroLix.Panes.ContentPane
{
    public enum AreaType { Horizontal, Vertical, Both }
}
