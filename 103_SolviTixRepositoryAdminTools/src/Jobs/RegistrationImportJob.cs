/*
 * Reads a registration file named on the command line and imports it into the machine
 * configuration. The whole file is read into a string and passed to Registrations.Import, and the
 * configuration is saved only after the import returns. An existing registration and a
 * configuration exception each become a specific failure result. Any other exception, including
 * errors while reading the file, is caught by the outer handler and reported with the file name.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.IO;
using ZalneZa.Common.Console;
using ZalneZa.Common.Console.Arguments;
using ZalneZa.Common.Console.ConsoleTools;
using ZalneZa.Common.Console.ConsoleTools.Help;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.OldClient;
using ZalneZa.Repository.OldClient.Configuration;
using SolviTix.Repository.AdminTools.Arguments.ImportExport;
using SolviTix.Repository.AdminTools.Help;

#endregion

namespace SolviTix.Repository.AdminTools.Jobs
{
  internal class RegistrationImportJob : AdminToolsBaseJob
  {
    #region Constructor, destructor

    public RegistrationImportJob()
    {}

    #endregion

    #region Overrides of AdminToolsBaseJob

    protected override IEnumerable<string> AlternateNames => AltNames;

    protected override IEnumerable<ArgId> MandatoryArgs => new[] { FilenameArg.ID };

    public override string HelpDescription => "Imports repository registration from a file.";
    public override GroupId Group => KnownGroups.Registration;


    protected override void Configure()
    {
      SetArgValidator(FilenameArg.ID, ArgumentValueValidator.IsFileExist);
    }

    protected override void ExecuteJob()
    {
      var filename = GetValue(FilenameArg.ID);
      try
      {
        // The file content is read in full and the reader disposed before the configuration is
        // touched, so no file handle stays open during the import.
        string config;
        using (var reader = File.OpenText(filename))
        {
          config = reader.ReadToEnd();
          reader.Close();
        }

        var configuration = ApplicationContext.Configuration.MachineConfiguration;
        try
        {
          // The second argument is passed as null, and the returned registration supplies the name
          // shown in the success message.
          var r = configuration.Registrations.Import(config, null);
          // Save is reached only when Import did not throw, so a rejected registration is never
          // saved.
          configuration.Save();
          Result = new SuccessResult(
            "Repository registration '{0}' was successfully imported from {1}.",
            r.Name, filename);
        }
        catch (RepositoryRegistrationAlreadyExistException ex)
        {
          Result = new FailureResult(ex, "Error: Repository registration '{0}' already exists.", ex.Name);
        }
        catch (RepositoryRegistrationConfigurationException ex)
        {
          // Any RepositoryRegistrationConfigurationException is reported as a file of newer
          // version, whatever its own message says.
          Result = new FailureResult(ex, "Error: file is of newer version.");
        }
      }
      catch (Exception ex)
      {
        // Catches everything the inner block does not handle, such as a file that cannot be opened
        // or a failing Save, and names the file in the message.
        Result = new FailureResult(ex,
          " Error: Failed to import repository registration from {0}", filename);
      }
    }

    #endregion

    #region Fields

    /// <summary>
    ///   Identifies command.
    /// </summary>
    public static readonly JobId ID = JobId.Create("import-registration");

    /// <summary>
    ///   Alternate names
    /// </summary>
    private static readonly string[] AltNames = { "RegistrationImport", "Registration-Import" };

    #endregion
  }
}
