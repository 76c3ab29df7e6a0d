/*
 * Looks up reporting POV settings that reference this project list, returned read-only.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
    public partial class ProjectList
    {
        public ReportingPOVSettings GetDependentReportingPovs()
        {
            ReportingPOVSettings reportingPOVSettings = Repository.Factory.CreateReportingPOVSettings(null, true);

            // Init is given the IDProjectList property paired with this list's Id rendered as a
            // string.
            reportingPOVSettings.Init(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingPOVSetting.Properties.IDProjectList, Id.ToString());
            reportingPOVSettings.IsReadOnly = true;

            return reportingPOVSettings;
        }
    }

}
