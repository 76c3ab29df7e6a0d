using ZalneZa.Common.Data;

namespace AlnoLix.Tree
{
    /// <summary>
    /// Collection of ReportingReportVariableVarHistory. You can use this class to find and return collection of ReportingReportVariableVarHistory.
    /// </summary>

    public class ReportingReportVariableVarHistories : HistoryCollectionBase<ReportingReportVariableVarHistory>
    {
        #region Methods

        /// <summary>
        /// Creates and returns new instances of ReportingReportVariableVarHistory.
        /// </summary>
        protected override ReportingReportVariableVarHistory CreateHistory()
        {
            // Instances are made by the root factory, bound to the root and the parent.
            return this.Root.Factory.CreateReportingReportVariableVarHistory(this.Root, this.Parent);
        }

        #endregion
    }
}
