/*
 * Handler for ShowMessage; it receives the text as a managed string converted from a BSTR.
 */
using System.Runtime.InteropServices;

namespace EvroLix.InteropClientListDesigner
{
    [ComVisible(false)]
    public delegate void _DClientListDesignerEvents_ShowMessageEventHandler([MarshalAs(UnmanagedType.BStr)] string Text);
}
