/*
 * Defines a console job that writes the registration of a named repository to a new file. The base
 * job collects the arguments, and Configure attaches a check to the file name. ExecuteJob then
 * hands the work to a RegistrationWorker built from this job and stores whatever the worker
 * returns as the job result.
 */
#region Usings

using System.Collections.Generic;
using ZalneZa.Common.Console;
using ZalneZa.Common.Console.Arguments;
using ZalneZa.Common.Console.ConsoleTools;
using ZalneZa.Common.Console.ConsoleTools.Help;
using SolviTix.Repository.AdminTools.Arguments.ImportExport;
using SolviTix.Repository.AdminTools.Arguments.Repository;
using SolviTix.Repository.AdminTools.Help;
using SolviTix.Repository.AdminTools.Jobs.Repository;

#endregion

namespace SolviTix.Repository.AdminTools.Jobs
{
  internal class RegistrationExportJob : AdminToolsBaseJob
  {
    #region Constructor

    public RegistrationExportJob()
    {}

    #endregion

    #region Overrides of AdminToolsBaseJob

    protected override IEnumerable<string> AlternateNames => AltNames;

    /// <summary>
    /// Both the repository name and the target file name must be supplied before the job can run.
    /// </summary>
    protected override IEnumerable<ArgId> MandatoryArgs => new[] { RepositoryNameArg.ID, FilenameArg.ID };

    public override string HelpDescription => "Exports local repository registration to a file.";
    public override GroupId Group => KnownGroups.Registration;

    protected override void Configure()
    {
      // Attaches the IsFileNotExist validator to the file name argument, the counterpart of the
      // IsFileExist check that the import job uses.
      SetArgValidator(FilenameArg.ID, ArgumentValueValidator.IsFileNotExist);
    }

    protected override void ExecuteJob()
    {
      // The worker is given the job itself rather than single values, and its return value becomes
      // the job result unchanged.
      var registrationWorker = new RegistrationWorker(this);
      Result = registrationWorker.ExportRegistration();
    }

    #endregion

    #region Fields

    /// <summary>
    /// Identifies command.
    /// </summary>
    public static readonly JobId ID = JobId.Create("export-registration");

    /// <summary>
    /// Alternate names
    /// </summary>
    private static readonly string[] AltNames = { "Registration-Export", "RegistrationExport" };

    #endregion
  }
}
