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
        Unsupported,
        /// <summary>
        /// Excel application and Excel sheet reports.
        /// </summary>
        ExcelApp,
        ExcelSheet,
        /// <summary>
        /// The object properties' (191) name of the onVision report.
        /// </summary>
        onVision = OnVisionBinaryReport,
        // The names the client forms (186) use.
        Excel = ExcelReport,
        rtExcelReport = ExcelReport,
        Adhoc = ExcelAdhocReport,
        AdHoc = ExcelAdhocReport,
        DataLinkAdhoc = DataLinkAdHocReport,
        DataLinkAdHoc = DataLinkAdHocReport,
        AleaAdhoc = AleaViewReport,
        AleaView = AleaViewReport,
        BISR = BISAdHocReport,
        OnVision = OnVisionBinaryReport,
        Undefined = Unknown,
        Template = OnVisionTemplate,
        AleaReport = 100,
        Query,
        Formula,
        OlapReport,
        Table,
        ComplexTable,
        Strings,
        RPTDesign,
        GridAndChart,
        Crystal,
        Matrix,
        forData,
        forFiles,
        forDescriptions,
        forRegisterOfDocuments,
        rtGridReport,
        rtChartReport,
        rtMultiReport,
    }
}
