namespace EltaNor.ObjectModel
{
    /// <summary>
    /// Values of the report type. 
    /// </summary>
    public enum ReportType
    {
        /// <summary>
        /// Undefined values.
        /// </summary>
        Unknown,
        /// <summary>
        /// Excel report.
        /// </summary>
        ExcelReport,
        /// <summary>
        /// Excel ad-hoc report.
        /// </summary>
        ExcelAdhocReport,
        /// <summary>
        /// BIS ad-hoc report.
        /// </summary>
        BISAdHocReport,
        /// <summary>
        /// Data link ad-hoc report.
        /// </summary>
        DataLinkAdHocReport,
        /// <summary>
        /// Kinds of onVision reports.
        /// </summary>
        OnVisionBinaryReport,
        OnVisionLink,
        OnVisionStyle,
        OnVisionTemplate,
        OnVisionSnapshot,
        AleaViewReport,
        /// <summary>
        /// A report whose kind is not supported by this model.
        /// </summary>
        Unsupported
    }
}
