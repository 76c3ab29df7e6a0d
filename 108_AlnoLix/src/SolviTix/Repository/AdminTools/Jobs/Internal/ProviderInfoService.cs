/*
 * Maps the selected database provider to the matching static ProviderInfo value, Microsoft or
 * Oracle.
 */
using SolviTix.Repository.AdminTools.Jobs.SqlExec;

namespace SolviTix.Repository.AdminTools.Jobs.Internal
{
    internal class ProviderInfoService : ProviderArgService<ProviderInfo>
    {
        public override void RunMicrosoft()
        {
            Result = ProviderInfo.Microsoft;
        }

        public override void RunOracle()
        {
            Result = ProviderInfo.Oracle;
        }
    }
}
