/*
 * Creates a new schema-creation parameter object for the selected provider,
 * SqlSchemaCreationParameters or OracleRepositorySchemaCreationParameters. Both are returned
 * through Result as RepositorySchemaCreationParameters.
 */
using ZalneZa.Common.Console.Common;
using ZalneZa.Repository.Common.Metadata.Administration;

namespace SolviTix.Repository.AdminTools.Jobs.Repository
{
    internal class SchemaParametersService : ProviderArgService<RepositorySchemaCreationParameters>
    {
        public override void RunMicrosoft()
        {
            var result = new SqlSchemaCreationParameters();
            Result = result;
        }

        public override void RunOracle()
        {
            var result = new OracleRepositorySchemaCreationParameters();
            Result = result;
        }
    }
}
