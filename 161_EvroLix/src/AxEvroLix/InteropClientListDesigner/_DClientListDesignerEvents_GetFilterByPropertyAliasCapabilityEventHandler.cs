/*
 * Defines a void delegate type taking a sender object and a
 * _DClientListDesignerEvents_GetFilterByPropertyAliasCapabilityEvent argument.
 */
using System;

namespace AxEvroLix.InteropClientListDesigner
{
    public delegate void _DClientListDesignerEvents_GetFilterByPropertyAliasCapabilityEventHandler(
        Object sender,
        _DClientListDesignerEvents_GetFilterByPropertyAliasCapabilityEvent e
    );
}
