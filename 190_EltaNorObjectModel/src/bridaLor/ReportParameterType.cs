namespace EltaNor.ObjectModel.bridaLor
{
    /// <summary>
    /// Kind of value a report parameter takes; the numbers are part of the contract, so add new
    /// kinds at the end.
    /// </summary>
    public enum ReportParameterType
    {
        None = 0,
        Text = 1,
        Numeric = 2,
        Boolean = 3,
        Alias = 4,
        Cube = 5,
        Dimension = 6,
        MeasureDimension = 7,
        Hierarchy = 8,
        Level = 9,
        Set = 10,
        Member = 11,
        Operator = 12,
        ExportService = 13,
    }
}
