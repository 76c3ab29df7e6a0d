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
        SharedReport = Link,
        // The names the client's panes (169) use; LDB, caption generator, SQL script, query, script and message reports are kinds this model does not hold.
        Report = Standard, User = Standard, Statement = Style, ReportTemplate = Template, ReportLink = Link, ReportSnapshot = Snapshot,
        LDB = 9, CaptionGenerator = 10, SqlScript = 11, Query = 12, Script = 13, Message = 14
    }
}
