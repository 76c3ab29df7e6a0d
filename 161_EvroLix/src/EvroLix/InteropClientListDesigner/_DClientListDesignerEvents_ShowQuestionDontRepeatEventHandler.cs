/*
 * Handler for ShowQuestionDontRepeat; ResultYes and DontRepeat are both returned to the control by
 * reference.
 */
using System.Runtime.InteropServices;

namespace EvroLix.InteropClientListDesigner
{
    [ComVisible(false)]
    public delegate void _DClientListDesignerEvents_ShowQuestionDontRepeatEventHandler([MarshalAs(UnmanagedType.BStr)] string Text, ref bool ResultYes, ref bool DontRepeat);
}
