/*
 * Declares a void handler signature for the member property caption event's argument type.
 */
using System;

namespace AxEvroLix.InteropClientListDesigner
{
    public delegate void _DClientListDesignerEvents_GetMemberPropertyCaptionEventHandler(
        Object sender,
        _DClientListDesignerEvents_GetMemberPropertyCaptionEvent e
    );
}
