namespace EltaNor.ObjectModel.bridaLor
{
    // The built ReportCalculationMode stands in IReportSettings.cs.
#if REPEATED_ENUMS_190
    /// <summary>
    /// Whether a report is recalculated per its own settings or only when asked.
    /// </summary>
    public enum ReportCalculationMode
    {
        UseSettings = 0,
        OnRequest = 1,
    }
#endif

    public enum ReportCalculationArea
    {
        Full = 0,
        Visible = 1,
        // The names 191's report properties use.
        EachRow = Full,
        OnlyVisible = Visible,
    }
}
