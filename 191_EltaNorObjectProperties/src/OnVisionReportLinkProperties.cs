using System.ComponentModel;
using EltaNor.ObjectModel;
using EltaNor.ObjectModel.bridaLor;

namespace EltaNor.ObjectProperties
{
    /// <summary>
	/// Property page object for an onVision report link.
	/// </summary>
    [TypeConverter(typeof(OnVisionReportLinkTypeConvertor))]
	sealed class OnVisionReportLinkProperties : OnVisionReportBaseProperties
	{
        /// <summary>
        /// Typed view of the same link the base class holds, kept so callers need no cast.
        /// </summary>
        public IReportLink Report;

		/// <summary>
		/// The base constructor subscribes to the link's Refreshed and Updated events.
		/// </summary>
		public OnVisionReportLinkProperties( IReportLink report)
			: base(report)
		{
            this.Report = report;
		}
	}
}
