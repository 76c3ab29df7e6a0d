/*
 * Defines the database port argument, reachable by three long names or by -P. Its default comes
 * from the chosen provider rather than a constant, and its values are checked by the shared port
 * validator.
 */
using System.Collections.Generic;
using SolviTix.Repository.AdminTools.Jobs.Internal;
using SolviTix.Repository.AdminTools.Jobs.SqlExec;
using QuateTo.Tools.CliTools.Arguments;
using QuateTo.Tools.CliTools.Common;

namespace SolviTix.Repository.AdminTools.Arguments.Database
{
  class DBServerPortArg : IntegerArgument
  {
    public static readonly ArgId ID = ArgId.Create("ServerPort");

    public override ArgId Id { get { return ID; } }

    private static readonly string[] longNames = new[] { "db-port", "port", "dbport" };
    protected override IEnumerable<string> LongNames { get { return longNames; } }

    private static readonly string[] shortNames = new[] { "P" };
    protected override IEnumerable<string> ShortNames
    {
        get { return shortNames; }
    }

    /// <summary>
    /// Evaluated on each read: it looks up the job's provider argument and runs a
    /// ProviderInfoService through it, so the default port follows whichever provider was selected.
    /// </summary>
    protected override string DefaultValue
    {
        get
        {
            var providerArg = Job.GetArgument<ProviderArg>();
            var providerInfo = providerArg.RunService<ProviderInfo>(new ProviderInfoService());

            return providerInfo.Port.ToString();
        }
    }

    protected override bool IsValueValid(string value)
    {
        return ArgValueValidator.IsServerPortValid(value);
    }
  }
}
