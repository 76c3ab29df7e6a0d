using System.ComponentModel;
using AlnoLix.ObjectModel;
using EltaNor.ObjectModel.bridaLor;

namespace EltaNor.ObjectProperties
{
    /// <summary>
	/// Property page object for an onVision report template.
    /// </summary>
    [TypeConverter(typeof(OnVisionReportTemplateTypeConvertor))]
    sealed internal class OnVisionReportTemplateProperties : OnVisionReportBaseProperties
    {
        /// <summary>
        /// Typed view of the same template the base class holds, kept so callers need no cast.
        /// </summary>
        public IReportTemplate Report;

        /// <summary>
        /// The base constructor subscribes to the template's Refreshed and Updated events, which
        /// stay wired until Detach.
        /// </summary>
        public OnVisionReportTemplateProperties(IReportTemplate report)
            : base(report)
        {
            this.Report = report;
        }
    }

    /// <summary>
    /// TypeConverter that displays the report template's properties
    /// </summary>
    sealed internal class OnVisionReportTemplateTypeConvertor : OnVisionReportBaseTypeConverter
    {
    }
}
