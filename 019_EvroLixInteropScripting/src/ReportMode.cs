/*
 * Two named modes numbered from 1, so the default value 0 has no name.
 */
namespace EvroLix.InteropScripting
{
    public enum ReportMode
    {
        rmDefinitionView = 1,
        rmReportView = 2
    }
}
