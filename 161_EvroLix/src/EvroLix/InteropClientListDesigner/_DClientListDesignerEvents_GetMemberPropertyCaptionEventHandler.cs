/*
 * Handler for GetMemberPropertyCaption; given UniqueName, it returns Caption and Result to the
 * control by reference.
 */
using System.Runtime.InteropServices;

namespace EvroLix.InteropClientListDesigner
{
    [ComVisible(false)]
    public delegate void _DClientListDesignerEvents_GetMemberPropertyCaptionEventHandler([MarshalAs(UnmanagedType.BStr)] string UniqueName, [MarshalAs(UnmanagedType.BStr)] ref string Caption, ref bool Result);
}
