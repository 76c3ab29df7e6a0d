/*
 * Creates the database schema for a repository from command-line arguments. The constructor builds
 * a DatabaseArgumentsAdjuster with the SQL Server collation fixture and the shared
 * schema-and-system-users fixture. The job forwards argument listing, argument adjustment and help
 * building to that adjuster, each time after the base class has done its own part. ExecuteJob
 * turns the collected arguments into a descriptor through
 * RepositoryCreateDatabaseDescriptorFactory and passes it to the registrations to create the
 * schema.
 */
#region Usings

using System.Collections.Generic;
using ZalneZa.Common.Console;
using ZalneZa.Common.Console.ConsoleTools;
using ZalneZa.Common.Console.Help;
using ZalneZa.Common.Console.ConsoleTools.Help;
using SolviTix.Repository.AdminTools.Help;
using ZalneZa.Common.Console.Common;
using ZalneZa.Common.Console.Common.Database;
using DatabaseArgumentsAdjuster = ZalneZa.Common.Console.Common.Database.DatabaseArgumentsAdjuster;
using SolviTix.Repository.AdminTools.Common;
using ZalneZa.Common.Console.Arguments;
using ZalneZa.Common.Console.Arguments.Database;

#endregion

namespace SolviTix.Repository.AdminTools.Jobs
{
  internal class RepositoryCreateJob : AdminToolsBaseJob
  {
    #region Constructor, destructor

    public RepositoryCreateJob()
    {
      // The adjuster keeps this job and the two fixtures. It is built here because FillArguments,
      // AdjustArguments and DoBuildHelp all depend on it, and the constructor runs before any of
      // them.
      _argumentsAdjuster = new DatabaseArgumentsAdjuster(
        this,
        new ArgumentFixture[]
        {
          DbProviderFixture.SqlServer.Collation,
          DbProviderFixture.Shared.SchemaAndSystemUsers
        });
    }

    #endregion

    #region Overrides of AdminToolsBaseJob

    protected override IEnumerable<string> AlternateNames => AltNames;

    public override string HelpDescription => "Creates non-SOA repository";

    public override GroupId Group => KnownGroups.Repository;

    #endregion

    #region Overrides

    protected override void ExecuteJob()
    {
      var factory = new RepositoryCreateDatabaseDescriptorFactory(this);
      // Execute is generic over the factory type, and the Descriptor of its result describes the
      // schema to create.
      var scheme = factory.Execute<RepositoryCreateDatabaseDescriptorFactory>().Descriptor;
      // If schema creation throws, the success result below is never set.
      ApplicationContext.Registrations.CreateRepositorySchema(scheme);
      Result = new SuccessResult("Schema has been successfully created");
    }

    protected override void FillArguments(IArgumentCollection mandatoryArgs, IArgumentCollection optionalArgs)
    {
      base.FillArguments(mandatoryArgs, optionalArgs);
      // The base arguments are added first, then the database arguments that come from the
      // adjuster's fixtures.
      _argumentsAdjuster.FillArguments(mandatoryArgs, optionalArgs);

      // The database name and the create mode are added as optional on top of whatever the
      // adjuster contributed.
      optionalArgs.Add(DbDatabaseNameArg.ID);
      optionalArgs.Add(DbCreateModeArg.ID);
    }

    protected override void AdjustArguments(IArgumentLister argumentRegistry, IArgumentCollection mandatoryArgs, IArgumentCollection optionalArgs)
    {
      base.AdjustArguments(argumentRegistry, mandatoryArgs, optionalArgs);
      _argumentsAdjuster.AdjustArguments(argumentRegistry, mandatoryArgs, optionalArgs);
    }

    protected override void DoBuildHelp(IJobDocument jobdoc)
    {
      base.DoBuildHelp(jobdoc);

      // The adjuster's help for the database arguments is appended after the base help.
      _argumentsAdjuster.BuildHelp(jobdoc);
    }

    #endregion

    #region Fields

    /// <summary>
    /// Identifies command.
    /// </summary>
    public static readonly JobId ID = JobId.Create("create-repository");

    /// <summary>
    /// Alternate names
    /// </summary>
    private static readonly string[] AltNames = { "build-repository" };
    /// <summary>
    /// This one instance is shared by FillArguments, AdjustArguments and DoBuildHelp, so all three
    /// work from the same fixtures.
    /// </summary>
    private readonly DatabaseArgumentsAdjuster _argumentsAdjuster;

    #endregion
  }
}
