using System;

using EltaNor.Common;

namespace EltaNor.ObjectModel.bridaLor
{
    /// <summary>
    /// Settings of a single report.
    /// </summary>
    public interface IReportSettings
    {
        #region Calculation
        /// <summary>
        /// How and over which reports recalculation runs.
        /// </summary>
        ReportCalculationMode CalculationMode { get; set; }
        ReportCalculationArea CalculationArea { get; set; }
        #endregion
        #region Viewer
        /// <summary>
        /// Whether the report is hidden in the viewer.
        /// </summary>
        bool HideInViewer { get; set; }
        #endregion

        #region Action conditions

        /// <summary>
        /// Whether action conditions are calculated.
        /// </summary>
        bool CalculateActionConditions { get; set; }
        #endregion
        #region Parameter editor

        /// <summary>
        /// Whether parameter values can be edited.
        /// </summary>
        bool EditParameterValues { get; set; }
        #endregion
        #region Writeback

        /// <summary>
        /// UseImmediateWriteback is read-only and goes with the ImmediateWriteback mode.
        /// </summary>
        WritebackMode ImmediateWriteback { get; set; }
        bool UseImmediateWriteback { get; }

        /// <summary>
        /// WritebackBehaviorEffective is read-only and may differ from the stored
        /// WritebackBehavior.
        /// </summary>
        WritebackBehavior WritebackBehavior { get; set; }
        WritebackBehavior WritebackBehaviorEffective { get; }
        #endregion
    }

    // The built ReportCalculationArea stands in ReportCalculationOperations.cs.
#if REPEATED_ENUMS_190
    /// <summary>
    /// Which reports take part in recalculation; AllReports is 0 and the order gives the stored
    /// values.
    /// </summary>
    public enum ReportCalculationArea
    {
        AllReports,
        IgnoreLinks,
        ReportsAndBooks,
        ReportsWithBooks
    }
#endif

    /// <summary>
    /// NotSpecified is -1, so Never is 0; keep the order, since the values may be stored.
    /// </summary>
    public enum ReportCalculationMode
    {
        NotSpecified = -1,

        /// <summary> No automatic recalculation</summary>
        Never,

        /// <summary> Recalculation after parameter modification</summary>
        Always,

        /// <summary> Prompt for and recalculate, then ask again whenever values are changed</summary>
        AskPlusAlways,

        /// <summary> Prompt after parameter modification</summary>
        Ask
    }
}
