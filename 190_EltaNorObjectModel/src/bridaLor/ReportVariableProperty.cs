using System.Diagnostics.CodeAnalysis;

namespace EltaNor.ObjectModel.bridaLor
{
    /// <summary>
    /// Which property of a report variable is meant.
    /// </summary>
    public enum ReportVariableProperty
    {
        Name = 0,
        Description = 1,
        Value = 2,
        DefaultValue = 3,
        Persistency = 4,
        // The name the client's panes (193) use.
        UniqueName = Name
    }
}
