using System.ComponentModel;
using AlnoLix.ObjectModel;
using EltaNor.ObjectModel.bridaLor;

namespace EltaNor.ObjectProperties
{
    /// <summary>
    /// Property page object for an onVision report.
    /// </summary>
    [TypeConverter(typeof(OnVisionReportTypeConvertor))]
    sealed internal class OnVisionReportProperties : OnVisionReportBaseProperties
    {
        /// <summary>
        /// Typed view of the same object the base class holds, so callers get the report interface
        /// without casting.
        /// </summary>
        public IReport Report;

        /// <summary>
        /// Passing the report to the base subscribes this page to its Refreshed and Updated events
        /// until Detach is called.
        /// </summary>
        public OnVisionReportProperties(IReport report)
            : base(report)
        {
            this.Report = report;
        }
    }

    /// <summary>
    /// TypeConverter that displays the report's properties
    /// </summary>
    sealed class OnVisionReportTypeConvertor : OnVisionReportBaseTypeConverter
    {
    }
}
