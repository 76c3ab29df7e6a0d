/*
 * Handler for ShowElemSelectorDialog; the cube, dimension and hierarchy names are inputs, while
 * ElemSelection and ResultOK are passed by reference so changes reach the control.
 */
using System.Runtime.InteropServices;

namespace EvroLix.InteropClientListDesigner
{
    [ComVisible(false)]
    public delegate void _DClientListDesignerEvents_ShowElemSelectorDialogEventHandler([MarshalAs(UnmanagedType.BStr)] string CubeName, [MarshalAs(UnmanagedType.BStr)] string DimensionName, [MarshalAs(UnmanagedType.BStr)] string HierarchyName, [MarshalAs(UnmanagedType.BStr)] ref string ElemSelection, ref bool ResultOK);
}
