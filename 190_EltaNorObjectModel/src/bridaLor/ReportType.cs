namespace EltaNor.ObjectModel.bridaLor
{
    /// <summary>
    /// Link and Snapshot stand beside the three kinds that ReportTypeChange tracks.
    /// </summary>
    public enum ReportType
    {
        Unknown = 0,
        Standard = 1,
        Style = 2,
        Template = 3,
        Link = 4,
        Snapshot = 5
    }
}
