/*
 * Creates unbound reports from a full file path with no parent folder, and disposes reports of
 * that internal type for outside callers.
 */
namespace EltaNor.ObjectModel.Plain
{
    public sealed class UnboundReportFactory
    {
        public static EltaNor.ObjectModel.IReport CreateUnboundReportInstance(string path, ReportType type, bool forceFullPermissions = false)
        {
            // Unless forceFullPermissions is set and the file exists, construction probes
            // permissions by opening the file, creating and then deleting an empty test file if
            // none exists.
            return new EltaNor.ObjectModel.Plain.Internal.UnboundReportEx(null, path, type, forceFullPermissions);
        }

        public static void DisposeReport(EltaNor.ObjectModel.IReport report)
        {
            // Any other report type, or null, is left untouched.
            if (report is EltaNor.ObjectModel.Plain.Internal.UnboundReportEx)
            {
                (report as EltaNor.ObjectModel.Plain.Internal.UnboundReportEx).Dispose();
            }
        }
    }
}
