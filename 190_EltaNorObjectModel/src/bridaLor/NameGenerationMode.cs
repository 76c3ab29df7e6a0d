using System.Diagnostics.CodeAnalysis;
using EltaNor.Common;

namespace EltaNor.ObjectModel.bridaLor
{
    /// <summary>
    /// DateTime is 3, the sum of Date and Time, yet the enum has no Flags attribute.
    /// </summary>
    public enum NameGenerationMode
    {
        None = 0,
        Date = 1,
        Time = 2,
        DateTime = 3,
        // The client forms (160): the file named after the report's name, id or unique name.
        DisplayName = 4, Identifier = 5, UniqueName = 6,
        // The names the client's task and POV code (169) uses.
        Off = None, Day = Date, Hour = Time, DayAndTime = DateTime
    }
}
