/*
 * Groups the settings of a report catalog: system variables, list presentation, check-in prompts
 * and auto-save, startup, rendering and PDF options, empty cell values, scheduled task logging and
 * mail, and the view and web service settings. Most members can be set, but the variables, the
 * list limits, the separator and the view settings objects have only getters, so view settings are
 * changed through the returned instances.
 */
using QuateTo.ObjectModel;

namespace EltaNor.ObjectModel.bridaLor
{
    public interface IReportCatalogSettings
    {
        #region Reporting.Application.Variables
        // For system variables
        IVariable GroupVariable { get; }
        /// <summary>
        /// These variables have only getters, so callers read them from the catalog and cannot
        /// replace them.
        /// </summary>
        IVariable RoleVariable { get; }
        IVariable UserVariable { get; }
        IVariable SystemUserVariable { get; }
        IVariable LanguageVariable { get; }
        #endregion
        #region Reporting.Application.General
        //Presentation Format
        int ConversionCodePage { get; set; }
        /// <summary>
        /// The list size settings and the list separator have only getters, unlike the other
        /// general settings, so they cannot be changed through this interface.
        /// </summary>
        bool RestrictListSize { get; }
        int RestrictedListSize { get; }
        string ListSeparator { get; }

        //view
        bool UseClientListCache { get; set; }
        bool UseVersionHistory { get; set; }

        //location
        bool AskForCheckIn { get; set; }
        bool AskForCheckOut { get; set; }
        bool AskForUndoCheckOut { get; set; }
        bool SaveListsAutomatically { get; set; }
        bool SaveReportsAutomatically { get; set; }
        #endregion
        #region Reporting.Application.Startup

        //show splash screen?
        bool EnableSplashing { get; set; }

        StartupMode StartupMode { get; set; }
        /// <summary>Report that is opened when StartupMode = "Fixed Report" </summary>
        string StartReportUName { get; set; }

        /// <summary>
        /// Default style for reports that are created and not based on a template
        /// </summary>
        string DefaultStyleUName { get; set; }
        #endregion
        #region Reporting.Application.VisualReportDesigner

        ContentOpenMode ReportPaneSelectionMode { get; set; }
        #endregion
        #region Rendering

        //Printing
        bool ShowPrintRangesForSingleReport { get; set; }

        //PDF profile
        string PDFImageCompression { get; set; }
        bool EmbedFontsIntoPDF { get; set; }
        bool MultilingualSupportForPDF { get; set; }

        //Engine
        bool SimulateOldComboboxes { get; set; }

        // "cellCursorMoveDirection"
        string CellCursorMoveDirection { get; set; }

        // "enableHyperBlockElementHeader"
        bool SetHyperblockElement { get; set; }

        bool CalculateROCFormulas { get; set; }

        CalculationMode CalculationMode { get; set; }

        CellReferenceMode CellReferenceMode { get; set; }

        /// <summary>
        /// DefaultReportExportType is a plain int rather than an enum, so the type system does not
        /// restrict its values.
        /// </summary>
        int DefaultReportExportType { get; set; }

        bool DrawFixedSplitters { get; set; }
        #endregion
        #region Engine
        /// <summary>
        /// Empty cell values come in separate data and string variants for each prefix, except
        /// RelationalEmptyCellValue, which is a single value.
        /// </summary>
        WritebackBehavior WritebackBehavior { get; set; }
        EmptyCellValue ODBOEmptyDataCellValue { get; set; }
        EmptyCellValue ODBOEmptyStringCellValue { get; set; }

        EmptyCellValue AleaEmptyDataCellValue { get; set; }
        EmptyCellValue AleaEmptyStringCellValue { get; set; }
        EmptyCellValue RelationalEmptyCellValue { get; set; }

        EmptyCellValue SAPEmptyDataCellValue { get; set; }
        EmptyCellValue SAPEmptyStringCellValue { get; set; }
        bool UseHashElementForSAP { get; set; }

        /// <summary> "aleaEmptyValuePresentation" / "aleaZeroValueSplashMode" </summary>
        string AleaZeroValueSplashMode { get; set; }
        #endregion

        #region Reporting.ScheduledTasks

        //registry
        bool EnableScheduledTaskProtocol { get; set; }
        ScheduledTaskProtocolLevel ScheduledTaskProtocolLevel { get; set; }
        int ScheduledTaskProtocolLimit { get; set; }

        //e-mail
        string SchedulerSmtpServer { get; set; }
        /// <summary>
        /// SMTP settings for scheduled task mail: server, port, user, password and sender, all
        /// strings except the integer port.
        /// </summary>
        int SchedulerSmtpPort { get; set; }
        string SchedulerSmtpUser { get; set; }
        string SchedulerSmtpPassword { get; set; }
        string SchedulerSmtpFrom { get; set; }

        string SchedulerRootFolder { get; set; }
        string SchedulerRootFolderDisplayName { get; set; }
        #endregion
        #region Application Views and Web services
        /// <summary>
        /// DefinitionView uses the base IViewSettings, while ReportView and QuickView return
        /// extended types.
        /// </summary>
        IReportViewSettings ReportView { get; }

        IQuickViewSettings QuickView { get; }

        IViewSettings DefinitionView { get; }

        IWebServicesSettings WebServices { get; }
        #endregion
    }
}
