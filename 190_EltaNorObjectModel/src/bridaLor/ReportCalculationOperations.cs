namespace EltaNor.ObjectModel.bridaLor
{
    /// <summary>
    /// Whether a report is recalculated per its own settings or only when asked.
    /// </summary>
    public enum ReportCalculationMode
    {
        UseSettings = 0,
        OnRequest = 1,
    }

    public enum ReportCalculationArea
    {
        Full = 0,
        Visible = 1,
    }
}
