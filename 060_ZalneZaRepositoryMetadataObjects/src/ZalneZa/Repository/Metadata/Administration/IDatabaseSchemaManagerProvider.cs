/*
 * Builds a schema manager that uses the given callback for tenant credentials.
 */
using ZalneZa.Common.Database.Schema;

namespace ZalneZa.Repository.Metadata.Administration
{
    public interface IDatabaseSchemaManagerProvider
    {
        IDatabaseSchemaManager Create(IDatabaseSchemaManagerCallback callback);
    }
}
