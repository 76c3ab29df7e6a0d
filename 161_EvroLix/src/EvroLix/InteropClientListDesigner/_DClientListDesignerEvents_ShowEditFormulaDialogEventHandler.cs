/*
 * Handler for ShowEditFormulaDialog; Formula goes in and out by reference, along with ResultOK.
 */
using System.Runtime.InteropServices;

namespace EvroLix.InteropClientListDesigner
{
    [ComVisible(false)]
    public delegate void _DClientListDesignerEvents_ShowEditFormulaDialogEventHandler([MarshalAs(UnmanagedType.BStr)] ref string Formula, ref bool ResultOK);
}
