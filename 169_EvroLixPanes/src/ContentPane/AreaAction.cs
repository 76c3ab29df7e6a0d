/*
 * Lists the three area operations: add one, remove one, remove all.
 */
namespace EvroLix.Panes.ContentPane
{
    public enum AreaAction
    {
        Add,
        Remove,
        RemoveAll
    }
}
