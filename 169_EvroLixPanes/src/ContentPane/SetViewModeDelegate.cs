/*
 * Callback type that receives the ViewMode to switch to and returns nothing.
 */
namespace EvroLix.Panes.ContentPane
{
#pragma warning disable 1591
    public delegate void SetViewModeDelegate(ViewMode newMode);
#pragma warning restore 1591
}
