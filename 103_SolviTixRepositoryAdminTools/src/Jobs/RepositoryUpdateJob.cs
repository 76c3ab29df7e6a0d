/*
 * Updates a registered repository's database schema only when its status reports an old schema,
 * and reports every outcome as a custom result with its own code.
 */
#region Usings

using ZalneZa.Common.Console;
using ZalneZa.Common.Console.ConsoleTools;
using ZalneZa.Common.Console.ConsoleTools.Help;
using SolviTix.Repository.AdminTools.Help;
using ZalneZa.Repository.Common.Metadata.Administration;
using SolviTix.Repository.AdminTools.Arguments.Repository;
using SolviTix.Repository.AdminTools.Jobs.Internal;

#endregion

namespace SolviTix.Repository.AdminTools.Jobs
{
  internal class RepositoryUpdateJob : RepositoryJob
  {
    #region Overrides of AdminToolsBaseJob

    public override string HelpDescription => "Updates repository. Login/password are used to verify you are allowed to do so";

    public override GroupId Group => KnownGroups.Repository;

    protected override void ExecuteJob()
    {
      var repositoryName = GetValue(RepositoryNameArg.ID);
      // A null registration is reported in the else branch with code 1, as no such repository.
      var registration = ApplicationContext.Registrations[repositoryName];
      if (registration != null)
      {
        // Status is read before any change; only an old schema leads to an update.
        var status = registration.GetDatabaseSchemaStatus();
        // Result codes are 0 updated, 1 no such repository, 2 already current, 3 newer schema, and
        // 4 for any other status, whose value is put into the message.
        switch (status)
	      {
          case RepositoryDatabaseSchemaStatus.OldSchema:
            registration.UpdateRepositorySchema();
            // Authentication systems are synchronized only after the schema update returned
            // without throwing.
            SsoProviderRegistrationHelper.SynchronizeAuthenticationSystems(repositoryName);
            Result = new CustomResult(0, "Schema has been successfully updated");
            break;

          case RepositoryDatabaseSchemaStatus.CreatedAndReady:
            Result = new CustomResult(2, "Schema is up to date. Nothing to update");
            break;

          case RepositoryDatabaseSchemaStatus.NewerSchema:
            Result = new CustomResult(3, "Schema has newer version. Will not update");
            break;

          default:
            // Every status not listed above lands here, and its value is formatted into the
            // message.
            Result = new CustomResult(4, "Cannot update. Repository status: {0}", status);
            break;
	      }
      } 
      else
      {
        Result = new CustomResult(1, "Cannot update '{0}'. No such repository", repositoryName);
      }
    }

    #endregion

    #region Fields

    /// <summary>
    /// Identifies command.
    /// </summary>
    public static readonly JobId ID = JobId.Create("update-repository");

    #endregion
  }
}
