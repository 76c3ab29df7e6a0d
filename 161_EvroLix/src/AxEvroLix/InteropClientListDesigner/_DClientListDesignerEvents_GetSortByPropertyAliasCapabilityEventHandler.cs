/*
 * Defines a void delegate type taking a sender object and a
 * _DClientListDesignerEvents_GetSortByPropertyAliasCapabilityEvent argument.
 */
using System;

namespace AxEvroLix.InteropClientListDesigner
{
    public delegate void _DClientListDesignerEvents_GetSortByPropertyAliasCapabilityEventHandler(
        Object sender,
        _DClientListDesignerEvents_GetSortByPropertyAliasCapabilityEvent e
    );
}
