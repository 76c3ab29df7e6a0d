/*
 * Declares a void handler signature; nothing returns except through the don't repeat question
 * event argument.
 */
using System;

namespace AxEvroLix.InteropClientListDesigner
{
    public delegate void _DClientListDesignerEvents_ShowQuestionDontRepeatEventHandler(
        Object sender,
        _DClientListDesignerEvents_ShowQuestionDontRepeatEvent e
    );
}
