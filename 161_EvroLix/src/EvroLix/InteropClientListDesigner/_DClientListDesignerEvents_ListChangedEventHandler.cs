/*
 * Handler signature for the ListChanged event, which carries no arguments.
 */
using System.Runtime.InteropServices;

namespace EvroLix.InteropClientListDesigner
{
    [ComVisible(false)]
    public delegate void _DClientListDesignerEvents_ListChangedEventHandler();
}
