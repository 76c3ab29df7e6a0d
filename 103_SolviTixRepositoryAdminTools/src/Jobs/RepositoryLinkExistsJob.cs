/*
 * Checks whether the machine configuration holds a link whose source matches the given value,
 * ignoring case, and reports the answer through the job result. The help text documents the error
 * level that goes with a found link and with a missing one.
 */
#region Usings

using System.Collections.Generic;
using System.Linq;
using ZalneZa.Common.Console;
using ZalneZa.Common.Console.ConsoleTools;
using ZalneZa.Common.Console.ConsoleTools.Help;
using ZalneZa.Common.Console.Help;
using ZalneZa.Repository.OldClient;
using SolviTix.Repository.AdminTools.Arguments.Repository;
using SolviTix.Repository.AdminTools.Help;

#endregion

namespace SolviTix.Repository.AdminTools.Jobs
{
  internal class RepositoryLinkExistsJob : AdminToolsBaseJob
  {
    #region Overrides of AdminToolsBaseJob

    protected override IEnumerable<string> AlternateNames => AltNames;

    protected override IEnumerable<ArgId> MandatoryArgs => new[] { LinkSourceArg.ID };

    public override string HelpDescription => "Checks for existing named dependency";

    public override GroupId Group => KnownGroups.Link;

    protected override void ExecuteJob()
    {
      var source = GetValue(LinkSourceArg.ID);
      // A new ClientConfiguration is created here instead of using ApplicationContext.
      // string.Compare with true ignores case, so a source of "Repo" matches "REPO", and Any stops
      // at the first match.
      var exists =
        new ClientConfiguration().MachineConfiguration.Links.Any(link => string.Compare(link.Configuration.Source, source, true) == 0);
        
      // A found link becomes a success result and a missing one a failure result, which the help
      // notes map to error levels 0 and 1.
      if (exists)
        Result = new SuccessResult("Link specified by source '{0}' has been found", source);
      else
        Result = new FailureResult("Link specified by source '{0}' doesn't exist", source);
    }

    protected override void DoBuildHelp(IJobDocument jobdoc)
        {
            base.DoBuildHelp(jobdoc);

            // The notes are one heading line followed by two lines indented one level.
            jobdoc.Notes.Add(new TextUnit("Error Level:"));
            jobdoc.Notes.Add(new[] { ZalneZa.Common.Console.Help.TextUnits.IndentUnit.One, new TextUnit("0: link has been found") });
            jobdoc.Notes.Add(new[] { ZalneZa.Common.Console.Help.TextUnits.IndentUnit.One, new TextUnit("1: link doesn't exist") });
        }

    #endregion

    #region Constructor

    public RepositoryLinkExistsJob()
    {}

    #endregion

    #region Fields

    /// <summary>
    ///   Identifies command.
    /// </summary>
    public static readonly JobId ID = JobId.Create("link-exists");

    /// <summary>
    ///   Alternate names
    /// </summary>
    private static readonly string[] AltNames = { "is-link", "ExistsLink", "IsLink" };

    #endregion
  }
}
