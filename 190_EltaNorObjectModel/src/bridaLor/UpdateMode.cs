/*
 * Internal flags in which XmlContext is zero, so OR-ing it into a value changes nothing.
 */
using System;

namespace EltaNor.ObjectModel.bridaLor
{
    [Flags]
    internal enum UpdateMode
    {
        XmlContext = 0,
        XmlTemplateContext = 1,
        XmlSnapshotDefinition = 2,
        All = 1
    }
}
