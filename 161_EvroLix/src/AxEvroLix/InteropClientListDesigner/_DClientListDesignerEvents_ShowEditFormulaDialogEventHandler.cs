/*
 * Declares a void handler signature taking a sender and the edit formula dialog event argument.
 */
using System;

namespace AxEvroLix.InteropClientListDesigner
{
    public delegate void _DClientListDesignerEvents_ShowEditFormulaDialogEventHandler(
        Object sender,
        _DClientListDesignerEvents_ShowEditFormulaDialogEvent e
    );
}
