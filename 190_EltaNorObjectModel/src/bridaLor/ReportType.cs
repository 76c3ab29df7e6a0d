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
        Snapshot = 5,
        // The kinds 036's convertors (the 5.2 and 10.1 steps) read, from another version of this enum.
        Menu = 6,
        TableBased = 7,
        Manipulation = 8,
        // The names the client's panes (193) test: a style report; a shared report, the link to another.
        ReportStyle = Style,
        SharedReport = Link
    }
}
