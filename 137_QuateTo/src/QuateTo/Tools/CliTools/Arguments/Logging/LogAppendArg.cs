/*
 * Boolean switch that decides whether the log file is appended to; Setup copies IsTrue into
 * Settings.AppendFile, so leaving the switch out gives false and passing it bare gives true.
 */
using System.Collections.Generic;
using QuateTo.Tools.CliTools.Help;
using QuateTo.Tools.CliTools.Logging;

// ReSharper disable once CheckNamespace
namespace QuateTo.Tools.CliTools.Arguments.Logging
{
  class LogAppendArg : BooleanArgument, ILogArgument
  {
    public static readonly Common.ArgId ID = Common.ArgId.Create("LogAppend");
    
    public override Common.ArgId Id
    {
      get
      {
        return ID;
      }
    }
    
    protected override IEnumerable<string> LongNames
    {
      get
      {
        return new[] { "log-append", "log-force", "logappend", "logforce" };
      }
    }

    protected override IEnumerable<string> ShortNames
    {
      get
      {
        // Argument matches short names case-sensitively, unlike the long names above.
        return new[] { "la", "lf" };
      }
    }
    
    public override string HelpDescription
    {
      get
      {
        return "Create or overwrite existent log file";
      }
    }

    public void Setup(Settings settings)
    {
      settings.AppendFile = IsTrue;
    }
  }
}
