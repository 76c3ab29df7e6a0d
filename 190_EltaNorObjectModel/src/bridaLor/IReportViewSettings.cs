/*
 * Extends the view settings for the report view with sheet protection and the display of
 * calculation errors.
 */
using EltaNor.Common;

namespace EltaNor.ObjectModel.bridaLor
{
    public interface IReportViewSettings : IViewSettings
    {
        #region Rendering

        bool ProtectSheet { get; set; }
        bool ShowCalculationErrors { get; set; }

        #endregion
    }
}
