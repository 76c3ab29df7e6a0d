/*
 * Declares a void handler signature; nothing returns except through the question cancel event
 * argument.
 */
using System;

namespace AxEvroLix.InteropClientListDesigner
{
    public delegate void _DClientListDesignerEvents_ShowQuestionCancelEventHandler(
        Object sender,
        _DClientListDesignerEvents_ShowQuestionCancelEvent e
    );
}
