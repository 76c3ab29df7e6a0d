using System.ComponentModel;
using AlnoLix.ObjectModel;
using EltaNor.ObjectModel.bridaLor;

namespace EltaNor.ObjectProperties
{
    /// <summary>
	/// Property page object for an onVision report style.
    /// </summary>
    [TypeConverter(typeof(OnVisionReportStyleTypeConvertor))]
    sealed internal class OnVisionReportStyleProperties : OnVisionReportBaseProperties
    {
        /// <summary>
        /// Typed view of the same style the base class holds, kept so callers need no cast.
        /// </summary>
        public IReportStyle Report;

        /// <summary>
        /// The base constructor subscribes to the style's Refreshed and Updated events, which stay
        /// wired until Detach.
        /// </summary>
        public OnVisionReportStyleProperties(IReportStyle report)
            : base(report)
        {
            this.Report = report;
        }
    }

    /// <summary>
    /// TypeConverter that displays the report style's properties
    /// </summary>
    sealed class OnVisionReportStyleTypeConvertor : OnVisionReportBaseTypeConverter
    {
    }
}
