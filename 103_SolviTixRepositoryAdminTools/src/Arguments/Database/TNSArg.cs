/*
 * Defines the tns argument naming a local Oracle Net entry; the only rule is that the value is not
 * null, empty or whitespace.
 */
using QuateTo.Tools.CliTools.Arguments;
using QuateTo.Tools.CliTools.Common;
using System;
using System.Collections.Generic;

namespace SolviTix.Repository.AdminTools.Arguments.Database
{
  class TNSArg : Argument
  {
    public static readonly ArgId ID = ArgId.Create("TNS");

    public override ArgId Id { get { return ID; } }

    static readonly string[] LongNamesList = new[] { "tns" };
    protected override IEnumerable<string> LongNames { get { return LongNamesList; } }

    public override string HelpDescription
    {
        get { return "Local Oracle Net name"; }
    }

    /// <summary>
    /// A value like " " fails; any other text is accepted, whether or not such an entry exists.
    /// </summary>
    protected override bool IsValueValid(string value)
    {
        return !String.IsNullOrWhiteSpace(value);
    }
  }
}
