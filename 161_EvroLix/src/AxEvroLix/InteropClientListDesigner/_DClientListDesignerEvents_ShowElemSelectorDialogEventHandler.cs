/*
 * Declares a void handler signature taking a sender and the element selector dialog event
 * argument.
 */
using System;

namespace AxEvroLix.InteropClientListDesigner
{
    public delegate void _DClientListDesignerEvents_ShowElemSelectorDialogEventHandler(
        Object sender,
        _DClientListDesignerEvents_ShowElemSelectorDialogEvent e
    );
}
