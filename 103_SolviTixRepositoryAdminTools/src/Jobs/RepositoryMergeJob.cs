/*
 * Imports objects from an export file into a connected repository as a merge, then synchronizes
 * authentication systems for that repository. IsExport being false sets the direction, and the
 * area argument selects what is imported.
 */
#region Usings

using System.Collections.Generic;
using ZalneZa.Common.Console;
using ZalneZa.Common.Console.ConsoleTools;
using SolviTix.Repository.AdminTools.Arguments.ImportExport;
using SolviTix.Repository.AdminTools.Arguments.Repository;
using SolviTix.Repository.AdminTools.Jobs.Internal;

#endregion

namespace SolviTix.Repository.AdminTools.Jobs
{
  internal class RepositoryMergeJob : RepositoryImpExJob
  {
    #region Overrides

    protected override bool IsExport => false;

    protected override IEnumerable<string> AlternateNames => AltNames;

    public override string HelpDescription => "Imports unknown objects from the export file and merge them into the database";

    protected override void ExecuteJob()
    {
      var connectedRepository = Connect(this);
      var repositoryName = GetValue(RepositoryNameArg.ID);
      var area = GetArgument<AreaArg>();
      // Only the first area item is imported. Passing false does not erase the target first,
      // unlike the replace job, which passes true.
      area.FirstItem.Import(connectedRepository, this, false);
      // Synchronization is reached only when the import returned without throwing.
      SsoProviderRegistrationHelper.SynchronizeAuthenticationSystems(repositoryName);
      Result = new SuccessResult("Repository was successfully imported");
    }

    #endregion

    #region Fields

    /// <summary>
    /// Identifies command.
    /// </summary>
    public static readonly JobId ID = JobId.Create("import-repository");

    /// <summary>
    /// Alternate names
    /// </summary>
    private static readonly string[] AltNames = { "merge-repository" };

    #endregion
  }
}
