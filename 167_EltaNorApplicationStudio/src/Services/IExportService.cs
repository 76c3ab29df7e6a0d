using System;

namespace EltaNor.ApplicationStudio.Services
{
    /// <summary>
    /// Interface which allow user to export specified report
    /// to selected type of file.
    /// </summary>
    public interface IExportService : IApplicationStudioService, IDisposable
    {
        /// <summary>
        /// Load and calculate report.
        /// </summary>
        /// <param name="reportUniqueName">Unique name of report which should be calculated.</param>
        /// <returns>
        /// True if report was loaded and calculated.
        /// False if report was not loaded or calculated.
        /// </returns>
        bool LoadReport(String reportUniqueName);

        /// <summary>
        /// Load and calculate report.
        /// </summary>
        /// <param name="reportID">Identification number of report which should be calculated.</param>
        /// <returns>
        /// True if report was loaded and calculated.
        /// False if report was not loaded or calculated.
        /// </returns>
        bool LoadReport(Guid reportID);

        /// <summary>
        /// Export active report.
        /// </summary>
        /// <param name="format">Format of exported report file.</param>
        /// <param name="path">Complete path of exported report file.</param>
        bool ExportReportToFile(ExportFormat format, String path);
    }
}
