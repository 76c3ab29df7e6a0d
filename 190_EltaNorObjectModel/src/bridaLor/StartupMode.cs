/*
 * Startup choice: none, a chosen start report, or the report used last.
 */
namespace EltaNor.ObjectModel.bridaLor
{
    public enum StartupMode
    {
        None = 0,
        StartReport = 1,
        LastUsedReport = 2
    }
}
