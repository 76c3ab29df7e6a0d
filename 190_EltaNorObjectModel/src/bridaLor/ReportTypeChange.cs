/*
 * Flags whose From values use the low bits and whose To values use bits 8 to 10, so FromStyle |
 * ToStandard is 0x102.
 */
using System;

namespace EltaNor.ObjectModel.bridaLor
{
    [Flags]
    internal enum ReportTypeChange
    {
        NoChange = 0x000,
        FromStandard = 0x001,
        FromStyle = 0x002,
        FromTemplate = 0x004,
        ToStandard = 0x100,
        ToStyle = 0x200,
        ToTemplate = 0x400
    }
}
