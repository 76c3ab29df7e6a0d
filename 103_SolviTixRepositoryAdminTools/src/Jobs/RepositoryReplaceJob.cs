/*
 * Replaces a repository area with the contents of an export file. It connects, takes the first
 * item of the area argument and imports it with the erase flag set, so the area is cleared before
 * the objects are loaded.
 */
#region Usings

using ZalneZa.Common.Console;
using ZalneZa.Common.Console.ConsoleTools;
using SolviTix.Repository.AdminTools.Arguments.ImportExport;

#endregion

namespace SolviTix.Repository.AdminTools.Jobs
{
  internal class RepositoryReplaceJob : RepositoryImpExJob
  {
    #region Overrides

    protected override bool IsExport => false;

    public override string HelpDescription => "Import objects from the export file into the database after erasing the target area";

    protected override void ExecuteJob()
    {
      var connectedRepository = Connect(this);
      var area = GetArgument<AreaArg>();
      // Passing true is the one difference from the merge job's import call. Unlike that job, no
      // authentication synchronization follows.
      area.FirstItem.Import(connectedRepository, this, true);
      Result = new SuccessResult("Repository was successfully replaced");
    }

    #endregion

    #region Fields

    /// <summary>
    /// Identifies command.
    /// </summary>
    public static readonly JobId ID = JobId.Create("replace-repository");

    #endregion
  }
}
