/*
 * Handler for ShowQuestionCancel; the answer is returned to the control through ResultYes.
 */
using System.Runtime.InteropServices;

namespace EvroLix.InteropClientListDesigner
{
    [ComVisible(false)]
    public delegate void _DClientListDesignerEvents_ShowQuestionCancelEventHandler([MarshalAs(UnmanagedType.BStr)] string Text, ref bool ResultYes);
}
