/*
 * Gives access to tenant records loaded through TenantInfoRepository, either as the whole list or
 * as one tenant by ID. The lookup reloads the full list from the config database on every call. It
 * matches TenantID with case-sensitive string equality and takes the first match; no match throws
 * an exception that names the ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DraleDex.DrillbackMigrationTool.Models;

namespace DraleDex.DrillbackMigrationTool.Data
{
    public class TenantComponent
    {
        public List<TenantInfo> GetTenantInfoList()
        {
            TenantInfoRepository tenantInfoRepo = new TenantInfoRepository();
            List<TenantInfo> tenatInfoList = tenantInfoRepo.GetTenantInfoList();

            return tenatInfoList;
        }

        public TenantInfo GetTenantInfoById(string tenantId)
        {
            TenantInfoRepository tenantInfoRepo = new TenantInfoRepository();
            List<TenantInfo> tenatInfoList = tenantInfoRepo.GetTenantInfoList();

            TenantInfo tenantInfo = tenatInfoList.Where(x => x.TenantID.Equals(tenantId)).FirstOrDefault();

            if (tenantInfo == null)
            {
                throw new Exception("Tenant with tenant Id '" + tenantId + "' not found");
            }

            return tenantInfo;
        }
    }
}
