/*
 * Declares a void handler signature taking a sender and a show message event argument.
 */
using System;

namespace AxEvroLix.InteropClientListDesigner
{
    public delegate void _DClientListDesignerEvents_ShowMessageEventHandler(
        Object sender,
        _DClientListDesignerEvents_ShowMessageEvent e
    );
}
