/*
 * Bit flags whose power-of-two values let several argument members be combined in one value.
 */
using System;

namespace EvroLix.SpreadsheetDialogs.Actions
{
    [Flags()]
    internal enum ActionEventArgsMembers
    {
        Undefined = 0,
        Node = 1,
        ColumnID = 2,
        NewValue = 4,
        Recursive = 8,
    }
}
