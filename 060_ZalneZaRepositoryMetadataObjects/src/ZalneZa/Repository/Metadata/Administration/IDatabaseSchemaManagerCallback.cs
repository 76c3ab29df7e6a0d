/*
 * Returns an admin name and password for a tenant through out parameters.
 */
using ZalneZa.Common;


namespace ZalneZa.Repository.Metadata.Administration
{
    public interface IDatabaseSchemaManagerCallback
    {
        void OnUpdatingSchema(Tenant tenant, out string admin, out string password);
    }
}
