/*
 * One tenant record from the config database, joined with its provider. ConnectionString is what
 * the migration uses to open the tenant's own database.
 */
namespace DraleDex.DrillbackMigrationTool.Models
{
    public class TenantInfo
    {
        public string TenantID { get; set; }
        public string TenantName { get; set; }
        public int ProviderId { get; set; }
        public string ConnectionString { get; set; }
        public string ProviderName { get; set; }
        public string VersionNo { get; set; }
        public string DBVersionNo { get; set; }
        public string UserContentFolderPath { get; set; }
        public string LuceneIndexFolderPath { get; set; }
    }
}
