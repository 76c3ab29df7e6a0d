/*
 * Drives a full run: reads the optional log file setting, loads the tenant list from the config
 * database, and for each tenant migrates drillback links and then calls
 * ThumbnailGenerator.GenerateThumbnails. Each tenant gets a new SocialDrillback, so failure
 * tracking never carries over between tenants.
 */
using System.Collections.Generic;
using DraleDex.DrillbackMigrationTool.Data;
using DraleDex.DrillbackMigrationTool.Models;

namespace DraleDex.DrillbackMigrationTool
{
    public class SocialMigrationTool
    {
        public void Execute()
        {
            // Log file
            string logFile = Utilities.GetAppSettingValue(Constants.LogFile);

            if (logFile != null)
            {
                Utilities.LogFileName = logFile;
            }

            // Connection string
            TenantComponent tlc = new TenantComponent();
            List<TenantInfo> tenantInfoList = tlc.GetTenantInfoList();
            
            // An exception from any tenant leaves this loop, so later tenants are not processed;
            // Main then reports the error.
            foreach (TenantInfo tenantInfo in tenantInfoList)
            {
                SocialDrillback socialData = new DraleDex.DrillbackMigrationTool.SocialDrillback();
                socialData.UpdateSocialDrillback(tenantInfo);

                ThumbnailGenerator thumbnailGenerator = new ThumbnailGenerator();
                thumbnailGenerator.GenerateThumbnails(tenantInfo);
            }

            Utilities.LogTextAndConsole("\n\rDone");
        }
    }
}
