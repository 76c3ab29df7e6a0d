/*
 * Creates an Oracle user schema from a script file. MandatoryArgs adds the script file, tablespace
 * user name and tablespace user password to the catalog arguments from ArgumentsHelper. Execute
 * opens an admin connection, can drop the existing schema, and then runs the script. Any exception
 * becomes a FailureResult instead of propagating.
 */
using ZalneZa.Common.CommandLine;
using ZalneZa.Common.ConsoleTools;
using SolviTix.Repository.AdminTools.Arguments.Database;
using SolviTix.Repository.AdminTools.Arguments.SqlExec;
using SolviTix.Repository.AdminTools.Common;
using SolviTix.Repository.AdminTools.Jobs.AdminConnection;
using System.Collections.Generic;

namespace SolviTix.Repository.AdminTools.Jobs.SqlExec
{
	/// <summary>
	/// Creates user schema for Oracle database.
	/// </summary>
	class OracleRepositoryCreator : RepositoryCreator
	{
		public OracleRepositoryCreator(RepositoryCreateJob job)
			:base(job)
		{}

		#region Overrides of RepositoryCreator

		public override IEnumerable<ArgId> MandatoryArgs
		{
			get
			{
				var mandatoryArgs = new[]
									{
											ScriptFileArg.ID,
											TablespaceUserNameArg.ID,
											TablespaceUserPasswordArg.ID
									};

				var helper = new ArgumentsHelper(Job);
				// The three Oracle-specific IDs are passed to the helper, which returns the full
				// mandatory list.
				return helper.DBCatalogMandatoryArgs(mandatoryArgs);
			}
		}

		public override JobResult Execute()
		{
			try
			{
				string schemaName = Job.GetValue(TablespaceUserNameArg.ID);
				string tablespaceName = Job.GetValue(TablespaceArg.ID);
				Logger.Debug("Creating schema for user '{0}' in tablespace '{1}'...", schemaName, tablespaceName);

				// The using block disposes the connection whether creation succeeds or throws.
				using (var connection = CreateAdminConnection(Job, new SchemaArgumentsProvider(Job)))
				{
					// The drop runs only when the flag is both supplied and true; supplying it as
					// false keeps the existing schema.
					if (Job.IsPresent(DropExistingArg.ID) && Job.GetArgument<DropExistingArg>().IsTrue)
					{
						Logger.Debug("Dropping tablespace if exist...");
						connection.DropSchema();
						Logger.Debug("Dropping tablespace if exist... finished");
					}

					string scriptPath = Job.GetValue(ScriptFileArg.ID);
					connection.CreateSchema(scriptPath);
					return new SuccessResult("Schema successfully created");
				}

			}
			catch (System.Exception ex)
			{
				return new FailureResult(ex, "Failed to create schema");
			}
		}

		#endregion
	}

}
