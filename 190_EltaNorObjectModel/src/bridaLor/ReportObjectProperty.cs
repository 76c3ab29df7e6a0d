using System.Diagnostics.CodeAnalysis;

namespace EltaNor.ObjectModel.bridaLor
{
    /// <summary>
    /// Which property of a report object is meant.
    /// </summary>
    public enum ReportObjectProperty
    {
        Name = 0,
        List = 1,
        Selection = 2,
        // The property the client's panes (193) name.
        Alias
    }
}
