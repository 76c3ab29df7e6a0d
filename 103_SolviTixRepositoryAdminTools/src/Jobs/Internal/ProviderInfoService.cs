/*
 * Maps the selected database provider to ProviderInfo.Microsoft or ProviderInfo.Oracle, stored in
 * Result.
 */
using ZalneZa.Common.Console.Common;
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
