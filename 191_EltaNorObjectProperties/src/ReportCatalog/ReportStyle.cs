using EltaNor.ObjectModel.bridaLor;

namespace EltaNor.ObjectProperties.ReportCatalog
{
    /// <summary>
    /// Report Style item class for display on Properties Pane.
    /// </summary>
    internal class ReportStyle : ReportBase
    {
        private readonly IReportStyle _report;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="report">An IReportStyle object.</param>
        public ReportStyle(IReportStyle report) : base(report)
        {
            // TheReport returns this field, so base members may use it only after construction
            // finishes.
            _report = report;
        }

        #region Overrides of ReportBase

        protected override IReportBase TheReport
        {
            get { return _report; }
        }

        #endregion
    }
}
