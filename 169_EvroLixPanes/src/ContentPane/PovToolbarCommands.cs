/*
 * Internal list of twelve toolbar commands, numbered implicitly from zero in declaration order.
 */
namespace EvroLix.Panes.ContentPane
{
    internal enum PovToolbarCommands
    {
        Save,
        NewContainer,
        NewName,
        NewList,
        NewText,
        NewImage,
        Cut,
        Copy,
        Paste,
        Delete,
        UseGrid,
        Close
    }
}
